/*
 * Holds the whole look of a printed table: a name, default body and heading row styles, extra row
 * styles, a border, a heading-detection flag, column headers, and a fallback header for columns
 * past that list. Clone and the full constructors build deep copies, while CopyFrom updates this
 * instance in place. TableStyleConverter lets the designer emit a TableStyle as a call to the
 * seven-argument constructor and shows it as its type name. TableStyleEditor edits a clone in a
 * modal dialog and returns the clone only when the dialog ends with OK; otherwise it returns the
 * original value.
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

	[TypeConverter(typeof(TableStyleConverter))]
	[Editor(typeof(TableStyleEditor), typeof(UITypeEditor))]
	[Serializable()]
	public class TableStyle : IDisposable, ICloneable
	{
		/// <summary>
		/// This is the initial name of every table style. RowStyle skips cell-style mappings that
		/// name it, so in a mapping it means "use the row's default cell style".
		/// </summary>
		public const string DefaultStyleName = "(default)";
		public const string CustomStyleName = "(custom)";

		private string _name = TableStyle.DefaultStyleName;
		private bool _autodetectheadings = true;
		private ColumnHeaderCollection _colheadscoll = new ColumnHeaderCollection();
		private RowStyle _rowstylBodyDefault = new RowStyle();
		private RowStyleCollection _rowstylecoll = new RowStyleCollection();
		private RowStyle _rowstylHeadingDefault = new RowStyle();
		private BrariRen.Drawing.BorderStyle _borderstyle = new BrariRen.Drawing.BorderStyle();
		/// <summary>
		/// This is the fallback for a column index past Columns; the renderer builds such a header
		/// from this one's Text plus the index and its Width.
		/// </summary>
		private ColumnHeader _colheadColumnHeaderDefault = new ColumnHeader("column", 70);


		/// <summary>
		/// Body rows get a regular 8.25-point font and heading rows get a bold one.
		/// </summary>
		public TableStyle()
		{
			_rowstylBodyDefault = new RowStyle(new Font("Microsoft Sans Serif", 8.25F));
			_rowstylHeadingDefault = new RowStyle(new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold));
			_rowstylecoll = new RowStyleCollection();
		}
		/// <summary>
		/// Body and heading rows get the same font.
		/// </summary>
		public TableStyle(Font defaultFont)
		{
			_rowstylBodyDefault = new RowStyle(defaultFont);
			_rowstylHeadingDefault = new RowStyle(defaultFont);
			_rowstylecoll = new RowStyleCollection();
		}
		/// <summary>
		/// This constructor leaves the name at DefaultStyleName. Every argument is cloned, and both
		/// arrays must be non-null because they are enumerated.
		/// </summary>
		public TableStyle(RowStyle bodyRowStyle, RowStyle headingRowStyle, RowStyle[] rowStyles, ColumnHeader[] columns, BrariRen.Drawing.BorderStyle borderStyle, bool autoDetectHeadings)
		{
			_autodetectheadings = autoDetectHeadings;
			_rowstylBodyDefault = (RowStyle)bodyRowStyle.Clone();
			_borderstyle = (BrariRen.Drawing.BorderStyle)borderStyle.Clone();
			_rowstylHeadingDefault = (RowStyle)headingRowStyle.Clone();
			_rowstylecoll = new RowStyleCollection();
			foreach (RowStyle rst in rowStyles)
			{
				_rowstylecoll.Add((RowStyle)rst.Clone());
			}
			_colheadscoll = new ColumnHeaderCollection();
			foreach (ColumnHeader tempColHeader in columns)
			{
				_colheadscoll.Add((ColumnHeader)tempColHeader.Clone());
			}
		}
		/// <summary>
		/// This is the seven-argument constructor named by TableStyleConverter. It clones its
		/// arguments like the constructor above and also sets the name.
		/// </summary>
		public TableStyle(string name, RowStyle bodyRowStyle, RowStyle headingRowStyle, RowStyle[] rowStyles, ColumnHeader[] columns, BrariRen.Drawing.BorderStyle borderStyle, bool autoDetectHeadings)
		{
			this.Name = name;
			_autodetectheadings = autoDetectHeadings;
			_rowstylBodyDefault = (RowStyle)bodyRowStyle.Clone();
			_borderstyle = (BrariRen.Drawing.BorderStyle)borderStyle.Clone();
			_rowstylHeadingDefault = (RowStyle)headingRowStyle.Clone();
			_rowstylecoll = new RowStyleCollection();
			foreach (RowStyle rst in rowStyles)
			{
				_rowstylecoll.Add((RowStyle)rst.Clone());
			}
			_colheadscoll = new ColumnHeaderCollection();
			foreach (ColumnHeader tempColHeader in columns)
			{
				_colheadscoll.Add((ColumnHeader)tempColHeader.Clone());
			}
		}

		[Browsable(false)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		[DefaultValue(null)]
		public RowStyle BodyRowStyle
		{
			get { return _rowstylBodyDefault; }
			set { _rowstylBodyDefault = value; }
		}
		[DefaultValue(null)]
		public RowStyle HeadingRowStyle
		{
			get { return _rowstylHeadingDefault; }
			set { _rowstylHeadingDefault = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnHeaderCollection Columns
		{
			// Columns and RowStyles have no setters; with Content serialization, generated code
			// fills the existing collections.
			get { return _colheadscoll; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RowStyleCollection RowStyles
		{
			get	{ return _rowstylecoll; }
		}
		[DefaultValue(true)]
		public bool AutoDetectHeadings
		{
			get { return _autodetectheadings; }
			set	{ _autodetectheadings = value; }
		}
		public BrariRen.Drawing.BorderStyle BorderStyle
		{
			get { return _borderstyle; }
			set { _borderstyle = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColumnHeader ColumnHeaderDefault
		{
			get { return _colheadColumnHeaderDefault; }
			set { _colheadColumnHeaderDefault = value; }
		}

		/// <summary>
		/// The row styles and border are updated through their own CopyFrom, and RowStyles is
		/// refilled with clones. Columns and ColumnHeaderDefault are left as they are.
		/// </summary>
		public void CopyFrom(TableStyle tsSrc)
		{
			this.Name = tsSrc.Name;
			this.AutoDetectHeadings = tsSrc.AutoDetectHeadings;
			this.BodyRowStyle.CopyFrom(tsSrc.BodyRowStyle);
			this.BorderStyle.CopyFrom(tsSrc.BorderStyle);
			this.HeadingRowStyle.CopyFrom(tsSrc.HeadingRowStyle);
			this.RowStyles.Clear();
			foreach (RowStyle rstyl in tsSrc.RowStyles)
			{
				this.RowStyles.Add((RowStyle)rstyl.Clone());
			}
		}

		public override string ToString()
		{
			// An empty name falls back to Object.ToString, which gives the full type name.
			if (_name != string.Empty)
			{
				return _name;
			}
			return base.ToString();
		}
		public void Dispose()
		{
		}
		/// <summary>
		/// Deep copy of the name, flags, row styles, border and columns.
		/// </summary>
		public object Clone()
		{
			// The new instance's collections start empty, so the cloned row styles and columns are
			// not added to leftovers. The defaults it creates are overwritten below.
			TableStyle clone = new TableStyle();
			clone.Name = this.Name;
			clone.AutoDetectHeadings = this.AutoDetectHeadings;
			clone.BodyRowStyle = (RowStyle)this.BodyRowStyle.Clone();
			clone.BorderStyle = (BrariRen.Drawing.BorderStyle)this.BorderStyle.Clone();
			clone.HeadingRowStyle = (RowStyle)this.HeadingRowStyle.Clone();
			foreach(RowStyle rstyl in this.RowStyles)
			{
				clone.RowStyles.Add((RowStyle)rstyl.Clone());
			}
			foreach(ColumnHeader colhead in this.Columns)
			{
				clone.Columns.Add((ColumnHeader)colhead.Clone());
			}
			clone.ColumnHeaderDefault = (ColumnHeader)this.ColumnHeaderDefault.Clone();
			return clone;
		}
	}

	public class TableStyleConverter : TypeConverter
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
			TableStyle tstylValue = (TableStyle)value;
			if (destinationType == typeof(InstanceDescriptor))
			{
				// These must match the seven-argument constructor's parameter types and order,
				// because GetConstructor looks it up by signature.
				Type[] tTypes = new Type[] { typeof(string), typeof(RowStyle), typeof(RowStyle), typeof(RowStyle[]), typeof(ColumnHeader[]), typeof(BrariRen.Drawing.BorderStyle), typeof(bool) };
				ConstructorInfo ctorTableStyle = typeof(TableStyle).GetConstructor(tTypes);

				object[] oParameters = new object[7];
				// The arrays reference the style's live objects; copies are made only when the
				// generated constructor call runs.
				RowStyle[] rstylArray = new RowStyle[tstylValue.RowStyles.Count];
				int i;
				for (i = 0; i < tstylValue.RowStyles.Count; i++)
				{
					rstylArray[i] = tstylValue.RowStyles[i];
				}
				ColumnHeader[] chArray = new ColumnHeader[tstylValue.Columns.Count];
				for (i = 0; i < tstylValue.Columns.Count; i++)
				{
					chArray[i] = tstylValue.Columns[i];
				}
				oParameters[0] = tstylValue.Name;
				oParameters[1] = tstylValue.BodyRowStyle;
				oParameters[2] = tstylValue.HeadingRowStyle;
				oParameters[3] = rstylArray;
				oParameters[4] = chArray;
				oParameters[5] = tstylValue.BorderStyle;
				oParameters[6] = tstylValue.AutoDetectHeadings;

				oReturn = new InstanceDescriptor(ctorTableStyle, oParameters);
			}
			else if (destinationType == typeof(string))
			{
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
			bool bSupported = true;
			// Without a context instance, properties are reported as supported; with one, only
			// when its type is exactly TableStyle, so subclasses get false.
			if (context != null && context.Instance != null)
			{
				bSupported = (context.Instance.GetType() == typeof(TableStyle));
			}
			return bSupported;
		}
	}

	public class TableStyleEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The dialog edits a clone, so a cancelled edit leaves the caller's object unchanged.
			TableStyle tstyleEdited = (TableStyle)((TableStyle)value).Clone();
			if (provider != null)
			{
				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (editorService != null)
				{
					// The UI receives the editor service, which at run time can be a
					// RuntimeContext.
					TableStyleEditorUI ui = new TableStyleEditorUI(editorService);
					// set data in editor
					ui.TableStyle = tstyleEdited;
					// show editor UI
					DialogResult dr = ui.ShowDialog();
					if (dr == DialogResult.OK)
					{
						// The context is notified before the edited clone replaces the old value.
						context.OnComponentChanged();
						// return updated value
						return tstyleEdited;
					}
				}
			}
			// The original value comes back when there is no provider, no editor service, or the
			// dialog does not end with OK.
			return value;
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// With Modal edit style, the property grid offers a button that opens this editor's
			// dialog.
			return UITypeEditorEditStyle.Modal;
		}
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
		public override void PaintValue(PaintValueEventArgs e)
		{
			base.PaintValue(e);
		}
	}
}
