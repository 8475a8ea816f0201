using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace BrariRen.Drawing
{
	#region BorderStyle

	/// <summary>
	/// Represents a type for the border style
	/// </summary>
	[Serializable]
	[ToolboxItem(false)]
	[TypeConverter(typeof(BrariRen.Drawing.Design.BorderStyleConverter))]
	[Editor(typeof(BrariRen.Drawing.Design.BorderStyleEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[DesignTimeVisible(false)]
	public class BorderStyle : ICloneable
	{

		private LineStyle topLineStyle;
		private LineStyle bottomLineStyle;
		private LineStyle leftLineStyle;
		private LineStyle rightLineStyle;

		/// <summary>
		/// Creates a new BorderStyle object
		/// </summary>
		/// <param name="topLineStyle">Style to use at top</param>
		/// <param name="bottomLineStyle">Style to use at bottom</param>
		/// <param name="leftLineStyle">Style to use at left</param>
		/// <param name="rightLineStyle">Style to use at right</param>
		public BorderStyle(LineStyle topLineStyle,
							   LineStyle bottomLineStyle,
							   LineStyle leftLineStyle,
							   LineStyle rightLineStyle)
		{
			// Each side keeps its own clone, so later edits to the passed-in styles do not reach
			// this border.
			this.topLineStyle = topLineStyle.Clone() as LineStyle;
			this.bottomLineStyle = bottomLineStyle.Clone() as LineStyle;
			this.leftLineStyle = leftLineStyle.Clone() as LineStyle;
			this.rightLineStyle = rightLineStyle.Clone() as LineStyle;
		}
		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="color">Line color</param>
		/// <param name="dashStyle">Line style</param>
		/// <param name="visible">Visibility</param>
		/// <param name="width">Line width in pixels</param>
		public BorderStyle(Color color, DashStyle dashStyle, bool visible, float width)
		{
			// Four separate instances are created so that a change to one side never alters
			// another.
			this.topLineStyle		= new LineStyle(color, dashStyle, visible, width);
			this.bottomLineStyle	= new LineStyle(color, dashStyle, visible, width);
			this.leftLineStyle		= new LineStyle(color, dashStyle, visible, width);
			this.rightLineStyle		= new LineStyle(color, dashStyle, visible, width);
		}
		/// <summary>
		/// Creates a new instance
		/// </summary>
		public BorderStyle()
		{
			this.topLineStyle		= new LineStyle();
			this.bottomLineStyle	= new LineStyle();
			this.leftLineStyle		= new LineStyle();
			this.rightLineStyle		= new LineStyle();
		}


		
		/// <summary>
		/// Gets or sets the 'Top' line style
		/// </summary>
		[DesignerSerializationVisibility((DesignerSerializationVisibility.Hidden))]
		public LineStyle TopLineStyle { get { return topLineStyle;} set{ topLineStyle = value; } }

		/// <summary>
		/// Gets or sets the 'Bottom' line style
		/// </summary>
		[DesignerSerializationVisibility((DesignerSerializationVisibility.Hidden))]
		public LineStyle BottomLineStyle { get{return this.bottomLineStyle;} set { this.bottomLineStyle = value; } }

		/// <summary>
		/// Gets or sets the 'Left' line style
		/// </summary>
		[DesignerSerializationVisibility((DesignerSerializationVisibility.Hidden))]
		public LineStyle LeftLineStyle { get { return this.leftLineStyle; } set { this.leftLineStyle = value; } }

		/// <summary>
		/// Gets or sets the 'Right' line style
		/// </summary>
		[DesignerSerializationVisibility((DesignerSerializationVisibility.Hidden))]
		public LineStyle RightLineStyle { get { return this.rightLineStyle; } set { this.rightLineStyle = value; } }


		/// <summary>
		/// Draws the border
		/// </summary>
		/// <param name="graphics">Graphics object to use</param>
		/// <param name="rectangle">Rectangle to draw in</param>
		public void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle rectangle)
		{
			// BorderGeometry supplies the start and end points of each edge for this rectangle and
			// border.
			BorderGeometry geometry = new BorderGeometry(rectangle, this);

			if (this.leftLineStyle.Visible) 
			{
				// Each side has its own pen because colour, width and dash pattern can differ per
				// side.
				using(Pen p = new Pen(this.leftLineStyle.Color, this.leftLineStyle.Width ) )
				{
					// With right alignment the left edge's width is drawn to one side of its line
					// and not centred on it.
					p.Alignment = PenAlignment.Right;
					p.DashStyle = this.leftLineStyle.Style;
					graphics.DrawLine( p, geometry.LeftEdgeStart, geometry.LeftEdgeEnd);
				}
			}

			if (this.rightLineStyle.Visible) 
			{
				using(Pen p = new Pen(this.rightLineStyle.Color, this.rightLineStyle.Width ) ) 
				{
					// The right edge is aligned to the opposite side from the left edge.
					p.Alignment = PenAlignment.Left;
					p.DashStyle = this.rightLineStyle.Style;
					graphics.DrawLine( p, geometry.RightEdgeStart, geometry.RightEdgeEnd );
				}
			}

			if ( this.bottomLineStyle.Visible) 
			{
				using(Pen p = new Pen(this.bottomLineStyle.Color, this.bottomLineStyle.Width ) ) 
				{
					p.Alignment = PenAlignment.Inset;
					p.DashStyle = this.bottomLineStyle.Style;
					graphics.DrawLine( p, geometry.BottomEdgeStart, geometry.BottomEdgeEnd );
				}
			}

			//Draw Top Line
			if ( this.topLineStyle.Visible ) 
			{
				// The top edge is drawn last, so it paints over any other edge where they overlap,
				// and its pen keeps the default centred alignment.
				using( Pen p = new Pen(this.topLineStyle.Color, this.topLineStyle.Width ) ) 
				{
					p.DashStyle = this.topLineStyle.Style;
					graphics.DrawLine( p, geometry.TopEdgeStart, geometry.TopEdgeEnd );
				}
			}
		}

		/// <summary>
		/// Returns a rectangle adjusted by the visible border widths
		/// </summary>
		/// <param name="rectTarget">Target rectangle</param>
		/// <returns></returns>
		public System.Drawing.Rectangle SubtractBorders(System.Drawing.Rectangle rectTarget)
		{
			// A copy is adjusted so the caller's rectangle stays unchanged.
			Rectangle rectNew = new Rectangle(rectTarget.Location, rectTarget.Size);

			// The left side moves in and the width shrinks with it, so the right side stays. For
			// example, a rectangle at x 0 with width 100, a left width of 2 and a right width of 3
			// ends up at x 2 with width 95.
			if ( this.LeftLineStyle.Visible )
			{
				rectNew.Offset((int)LeftLineStyle.Width, 0 );
				rectNew.Width -= (int)LeftLineStyle.Width;
			}

			if ( this.RightLineStyle.Visible )
				rectNew.Width -= (int)RightLineStyle.Width;

			// Top is handled like left: it moves the rectangle down and reduces the height.
			if ( this.TopLineStyle.Visible )
			{
				rectNew.Offset(0, (int)TopLineStyle.Width );
				rectNew.Height -= (int)TopLineStyle.Width;
			}

			if ( this.BottomLineStyle.Visible )
				rectNew.Height -= (int)BottomLineStyle.Width;
			
			return rectNew;
		}

		/// <summary>
		/// Copies all the settings from the given object
		/// </summary>
		public void CopyFrom(BorderStyle bsSrc)
		{
			// This copies values into the existing side objects, so references to them held
			// elsewhere see the new settings.
			this.TopLineStyle.CopyFrom( bsSrc.TopLineStyle );
			this.BottomLineStyle.CopyFrom( bsSrc.BottomLineStyle );
			this.LeftLineStyle.CopyFrom( bsSrc.LeftLineStyle );
			this.RightLineStyle.CopyFrom( bsSrc.RightLineStyle );
		}

		#region ICloneable Members

		/// <summary>
		/// Copies the object
		/// </summary>
		/// <returns>A clone of itself</returns>
		public object Clone()
		{
			// The new LineStyle objects are cloned again by the constructor, so the copy shares no
			// side object with this one.
			return new BorderStyle(
					new LineStyle(this.TopLineStyle.Color, this.TopLineStyle.Style , this.TopLineStyle.Visible,this.TopLineStyle.Width), 
					new LineStyle(this.BottomLineStyle.Color, this.BottomLineStyle.Style, this.BottomLineStyle.Visible, this.BottomLineStyle.Width) , 
					new LineStyle(this.LeftLineStyle.Color, this.LeftLineStyle.Style, this.LeftLineStyle.Visible, this.LeftLineStyle.Width), 
					new LineStyle(this.RightLineStyle.Color, this.RightLineStyle.Style, this.RightLineStyle.Visible, this.RightLineStyle.Width));
		}

		#endregion
	}

	#endregion
}
