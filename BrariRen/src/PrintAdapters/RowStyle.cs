/*
 * Describes how the cells of one table row are styled: a default cell style, a border, named cell
 * styles, and mappings that tie a column position, counted from the left or from the right, to one
 * of those names. GetCellStyle takes the first matching mapping that does not name
 * TableStyle.DefaultStyleName. It then looks up the style with that name and falls back to the
 * default cell style when either lookup fails. Clone and the four-argument constructor build deep
 * copies, while CopyFrom overwrites this instance in place. RowStyleConverter lets the designer
 * emit a RowStyle as a call to that constructor and shows it as its type name in parentheses.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	[TypeConverter(typeof(RowStyleConverter))]
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[DefaultProperty("CellStyleDefault")]
	[Serializable()]
	public class RowStyle : ICloneable
	{
		private CellStyle _celstyledefault = null;
		private BrariRen.Drawing.BorderStyle _borderstyle = new BrariRen.Drawing.BorderStyle();
		private CellStyleCollection _cellstylecoll = new CellStyleCollection();
		private CellStyleMappingCollection _cellstylemapcoll = new CellStyleMappingCollection();

		public RowStyle()
		{
			// Without arguments the default cell style uses an 8-point font.
			_celstyledefault = new CellStyle(new Font("Microsoft Sans Serif", 8));
		}
		public RowStyle(Font defaultfont)
		{
			_celstyledefault = new CellStyle(defaultfont);
		}
		public RowStyle(CellStyle defaultCellStyle)
		{
			_celstyledefault = defaultCellStyle;
		}
		/// <summary>
		/// This is the constructor named by RowStyleConverter's InstanceDescriptor. Every argument
		/// is cloned, so the new row style shares no objects with the caller, and both arrays must
		/// be non-null because they are enumerated.
		/// </summary>
		public RowStyle(CellStyle defaultCellStyle, BrariRen.Drawing.BorderStyle borderStyle, CellStyle[] cellStyles, CellStyleMapping[] cellStyleMappings)
		{
			_celstyledefault = (CellStyle)defaultCellStyle.Clone();
			_borderstyle = (BrariRen.Drawing.BorderStyle)borderStyle.Clone();
			_cellstylecoll = new CellStyleCollection();
			foreach (CellStyle tempCellStyle in cellStyles)
			{
				_cellstylecoll.Add((CellStyle)tempCellStyle.Clone());
			}
			_cellstylemapcoll = new CellStyleMappingCollection();
			foreach (CellStyleMapping tempCellStyleMapping in cellStyleMappings)
			{
				_cellstylemapcoll.Add((CellStyleMapping)tempCellStyleMapping.Clone());
			}
		}

		public CellStyle CellStyleDefault
		{
			get { return _celstyledefault; }
			set { _celstyledefault = value; }
		}
		[Browsable(false)]
		public BrariRen.Drawing.BorderStyle BorderStyle
		{
			get { return _borderstyle; }
			set { _borderstyle = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CellStyleCollection CellStyles
		{
			get { return _cellstylecoll; }
			set { _cellstylecoll = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CellStyleMappingCollection CellStyleMappings
		{
			get { return _cellstylemapcoll; }
			set { _cellstylemapcoll = value; }
		}

		/// <summary>
		/// i is the zero-based column index and columncount is the number of columns in the row.
		/// Example: with 5 columns and a FromRight mapping at 0 naming "Total", cell 4 matches; if
		/// no cell style is named "Total", the default cell style is returned.
		/// </summary>
		public CellStyle GetCellStyle(int i, int columncount)
		{
			CellStyle celstyle = null;

			CellStyleMapping celstylemap = GetCellStyleMappingForCell(i, columncount);
			if (celstylemap != null) celstyle = GetCellStyle(celstylemap);
			if (celstyle == null) celstyle = _celstyledefault;

			return celstyle;
		}

		public void CopyFrom(RowStyle rsSrc)
		{
			// The border and the default cell style are updated through their own CopyFrom, so the
			// existing objects stay the same. The two collections are emptied and refilled with
			// copies.
			this.BorderStyle.CopyFrom(rsSrc.BorderStyle);
			this.CellStyleDefault.CopyFrom(rsSrc.CellStyleDefault);
			this.CellStyles.Clear();
			foreach (CellStyle cstylSrc in rsSrc.CellStyles)
			{
				this.CellStyles.Add((CellStyle)cstylSrc.Clone());
			}
			this.CellStyleMappings.Clear();
			foreach (CellStyleMapping cstymapSrc in rsSrc.CellStyleMappings)
			{
				// Each mapping is rebuilt from its index, numbering and style name rather than
				// shared with the source.
				this.CellStyleMappings.Add(new CellStyleMapping(cstymapSrc.ColumnIndex, cstymapSrc.ColumnIndexNumbering, cstymapSrc.CellStyleName));
			}
		}

		private CellStyleMapping GetCellStyleMappingForCell(int index, int columncount)
		{
			int iFromLeft = index;
			// Example: columncount 5 and index 1 give iFromLeft 1 and iFromRight 3.
			int iFromRight = columncount - 1 - index;
			foreach (CellStyleMapping tempCellStyleMapping in CellStyleMappings)
			{
				if ((tempCellStyleMapping.ColumnIndexNumbering == ColumnIndexNumbering.FromLeft && iFromLeft == tempCellStyleMapping.ColumnIndex)
					|| (tempCellStyleMapping.ColumnIndexNumbering == ColumnIndexNumbering.FromRight && iFromRight == tempCellStyleMapping.ColumnIndex))
				{
					// A mapping naming the default style is passed over and the search continues,
					// so a later mapping for the same cell can still apply. Otherwise the first
					// match in collection order wins.
					if (tempCellStyleMapping.CellStyleName != TableStyle.DefaultStyleName) return tempCellStyleMapping;
				}
			}
			return null;
		}
		private CellStyle GetCellStyle(CellStyleMapping cellstylemap)
		{
			foreach (CellStyle tempCellStyle in this.CellStyles)
			{
				// If several cell styles share a name, the first one in the collection is used.
				if (cellstylemap != null && cellstylemap.CellStyleName == tempCellStyle.Name) return tempCellStyle;
			}
			return null;
		}

		public object Clone()
		{
			// The parameterless constructor's default cell style is replaced just below, and its
			// collections start empty, so the copied items are not added to leftovers.
			RowStyle clone = new RowStyle();
			clone.BorderStyle = (BrariRen.Drawing.BorderStyle)this.BorderStyle.Clone();
			clone.CellStyleDefault = (CellStyle)this.CellStyleDefault.Clone();
			foreach (CellStyle cstylOrig in this.CellStyles)
			{
				clone.CellStyles.Add((CellStyle)cstylOrig.Clone());
			}
			foreach (CellStyleMapping cstymapOrig in this.CellStyleMappings)
			{
				clone.CellStyleMappings.Add(new CellStyleMapping(cstymapOrig.ColumnIndex, cstymapOrig.ColumnIndexNumbering, cstymapOrig.CellStyleName));
			}
			return clone;
		}
	}

	/// <summary>
	/// Converts a RowStyle to an InstanceDescriptor for designer code generation or to a display
	/// string, and exposes its properties so a property grid can expand it.
	/// </summary>
	public class RowStyleConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			object oReturn = null;
			RowStyle rstylValue = (RowStyle)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// These types must match the four-argument constructor exactly, because
				// GetConstructor looks it up by signature.
				Type[] tTypes = new Type[] { typeof(CellStyle), typeof(BrariRen.Drawing.BorderStyle), typeof(CellStyle[]), typeof(CellStyleMapping[]) };
				ConstructorInfo ctorRowStyle = typeof(RowStyle).GetConstructor(tTypes);

				object[] oParameters = new object[4];
				// The arrays hold the row style's own objects; copies are made only when the
				// generated constructor call runs.
				CellStyle[] cstylArray = new CellStyle[rstylValue.CellStyles.Count];
				int j;
				for (j = 0; j < rstylValue.CellStyles.Count; j++)
				{
					cstylArray[j] = rstylValue.CellStyles[j];
				}
				CellStyleMapping[] mapArray = new CellStyleMapping[rstylValue.CellStyleMappings.Count];
				for (int i = 0; i < rstylValue.CellStyleMappings.Count; i++)
				{
					mapArray[i] = rstylValue.CellStyleMappings[i];
				}
				oParameters[0] = rstylValue.CellStyleDefault;
				oParameters[1] = rstylValue.BorderStyle;
				oParameters[2] = cstylArray;
				oParameters[3] = mapArray;

				oReturn = new InstanceDescriptor(ctorRowStyle, oParameters);
			}
			else if (destinationType == typeof(string))
			{
				// The string form is the runtime type name in parentheses, such as "(RowStyle)".
				oReturn = string.Format("({0})", value.GetType().Name);
			}
			else
			{
				oReturn = base.ConvertTo(context, culture, value, destinationType);
			}
			return oReturn;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		}
}
