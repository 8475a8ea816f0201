/*
 * Holds the four settings of a drawn line: colour, dash style, visibility and width. The field
 * initial values match the DefaultValue attributes, so the parameterless constructor yields black,
 * solid, visible, width 1.
 */
namespace BrariRen.Drawing
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using BrariRen.Drawing.Design;

	[Serializable()]
	[TypeConverter(typeof(LineStyleConverter))]
	public class LineStyle : ICloneable
	{
		public LineStyle( Color color, DashStyle dashStyle,
			bool visible, float width )
		{
			// Rebuilding the colour from its ARGB value keeps the components but drops any colour
			// name; CopyFrom and Clone do the same, while the Color setter stores the value as
			// given.
			m_Color = Color.FromArgb(color.ToArgb());
			m_lineStyle = dashStyle;
			m_lineVisible = visible;
			m_lineWidth = width;
		}

		public LineStyle()
		{
		}

		[
			DefaultValue( typeof(Color), "Black" )
		]
		public Color Color
		{
			get{ return m_Color; }
			set{ m_Color = value; }
		}

		[
			DefaultValue( typeof(DashStyle), "Solid" )
		]
		public DashStyle Style
		{
			get{ return m_lineStyle; }
			set{ m_lineStyle = value; }
		}

		[
			DefaultValue( true )
		]
		public bool Visible
		{
			get{ return m_lineVisible; }
			set{ m_lineVisible = value; }
		}

		[
			DefaultValue(1f)
		]
		public float Width
		{
			get{ return m_lineWidth; }
			set{ m_lineWidth = value; }
		}

		public void CopyFrom( LineStyle lsSrc )
		{
			Color= Color.FromArgb(lsSrc.Color.ToArgb());
			Style= lsSrc.Style;
			Visible = lsSrc.Visible;
			Width= lsSrc.Width;
		}

		#region ICloneable Members

		public object Clone()
		{
			return new LineStyle(this.Color, this.Style, this.Visible, this.Width);
		}

		#endregion

		private Color m_Color= Color.Black;
		private DashStyle m_lineStyle= DashStyle.Solid;
		private bool m_lineVisible= true;
		private float m_lineWidth = 1.0f;
	}


}
