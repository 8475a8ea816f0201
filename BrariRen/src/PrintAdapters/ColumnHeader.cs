/*
 * Holds a column's caption and width in a cloneable object, starting with an empty caption and
 * width 80.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;

	[Serializable]
	[TypeConverter(typeof(BrariRen.PrintAdapters.ColumnHeaderConverter))]
	[DefaultProperty("Text")]
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class ColumnHeader : ICloneable
	{
		public ColumnHeader()
		{
		}

		public ColumnHeader( string text, int width )
		{
			this.text = text;
			this.width = width;
		}

		/// <summary>
		/// Both properties are hidden from designer serialization, so generated code carries them
		/// only as arguments to the (text, width) constructor that ColumnHeaderConverter describes.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			DefaultValue(null)
		]
		public string Text
		{
			get{ return text; }
			set{ text = value; }
		}

		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			DefaultValue(80)
		]
		public int Width
		{
			get{ return width; }
			set{ width = value; }
		}

		#region ICloneable Members

		public object Clone()
		{
			ColumnHeader retVal= new ColumnHeader();

			retVal.Text= this.Text;
			retVal.Width = this.Width;

			return retVal;
		}

		#endregion

		private string text= string.Empty;
		private int width= 80;
	}
}
