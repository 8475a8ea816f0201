/*
 * Describes how a printed grid cell looks: a name, a font, background and foreground colors, and a
 * BorderStyle. The constructors, CopyFrom and Clone call Clone on the font and border object they
 * are given instead of keeping the caller's instances. They also rebuild each color from its ARGB
 * value. CellStyleConverter lets a designer show a style as expandable properties and display it
 * as "(CellStyle)". It also writes a style out as a call to the five-argument constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using BrariRen.Drawing;

namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Summary description for CellStyle.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(CellStyleConverter))]
	public class CellStyle : ICloneable, IDisposable
	{
		/// <summary>
		/// Stays empty unless a name comes through the five-argument constructor, CopyFrom or the
		/// Name setter.
		/// </summary>
		private string mName = "";
		private Font mFont = null;
		private Color mBackColor = Color.White;
		private Color mForeColor = Color.Black;
		private BorderStyle mBorderStyles = new BorderStyle();

		public CellStyle()
		{
			// Same face and size as the DefaultValue declared on the Font property below.
			mFont = new Font("Microsoft Sans Serif", 8.25f);
		}

		public CellStyle(Font defaultFont)
		{
			// Clone gives the style its own Font object, which Dispose later releases; a null
			// defaultFont throws NullReferenceException here.
			mFont = defaultFont.Clone() as Font;
		}

		public CellStyle(Font defaultFont, Color backgroundColor, Color foregroundColor)
		{
			// Rebuilding from ToArgb keeps the ARGB value but drops any known-color identity, e.g.
			// Color.Red becomes an unnamed color with the same value that no longer compares equal
			// to Color.Red.
			mBackColor = Color.FromArgb(backgroundColor.ToArgb());
			mFont = defaultFont.Clone() as Font;
			mForeColor = Color.FromArgb(foregroundColor.ToArgb());
		}

		public CellStyle(Font defaultFont, Color backgroundColor, Color foregroundColor, BorderStyle borderStyles)
		{
			mBackColor = Color.FromArgb(backgroundColor.ToArgb());
			mFont = defaultFont.Clone() as Font;
			mForeColor = Color.FromArgb(foregroundColor.ToArgb());
			// The caller's BorderStyle is cloned, not stored directly.
			mBorderStyles = borderStyles.Clone() as BorderStyle;
		}

		/// <summary>
		/// Used by Clone, by the converter's InstanceDescriptor and by CreateInstance, so its
		/// parameter list must stay in step with the GetConstructor lookup in ConvertTo.
		/// </summary>
		public CellStyle(string name, Font defaultFont, Color backgroundColor, Color foregroundColor, BorderStyle borderStyles)
		{
			mName = name;
			mBackColor = Color.FromArgb(backgroundColor.ToArgb());
			mFont = defaultFont.Clone() as Font;
			mForeColor = Color.FromArgb(foregroundColor.ToArgb());
			mBorderStyles = borderStyles.Clone() as BorderStyle;
		}

		/// <summary>
		/// Overwrites this style with copies of csSrc's values; borders are copied into the
		/// existing BorderStyles object instead of replacing it.
		/// </summary>
		public void CopyFrom(CellStyle csSrc)
		{
			Name = csSrc.Name;
			Font = csSrc.Font.Clone() as Font;
			BackColor = Color.FromArgb(csSrc.BackColor.ToArgb());
			ForeColor = Color.FromArgb(csSrc.ForeColor.ToArgb());
			BorderStyles.CopyFrom(csSrc.BorderStyles);
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Releases the held font; the Font property still returns that disposed object
			// afterwards.
			mFont.Dispose();
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// Goes through the five-argument constructor, so the copy gets its own cloned font and
			// border object.
			return new CellStyle(Name, Font, BackColor, ForeColor, BorderStyles);
		}

		#endregion

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		[DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt")]
		public Font Font
		{
			get
			{
				return mFont;
			}
			set
			{
				// Stores the given Font itself, without cloning it.
				mFont = value;
			}
		}

		[DefaultValue(typeof(Color), "White")]
		public Color BackColor
		{
			get
			{
				return mBackColor;
			}
			set
			{
				mBackColor = value;
			}
		}

		[DefaultValue(typeof(Color), "Black")]
		public Color ForeColor
		{
			get
			{
				return mForeColor;
			}
			set
			{
				mForeColor = value;
			}
		}

		public BorderStyle BorderStyles
		{
			get
			{
				return mBorderStyles;
			}
			set
			{
				mBorderStyles = value;
			}
		}
	}

	public class CellStyleConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
		   // Returns whether this converter can convert the object
		   // to the specified type, using the specified context.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
				destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			object theObject = null;
			CellStyle cs = (CellStyle)value;

			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				// get the constructor
				ConstructorInfo ci = typeof(CellStyle).GetConstructor(new Type[] {typeof(string), typeof(Font), typeof(Color), typeof(Color), typeof(BorderStyle)});
				// Designer code is generated as a call to the five-argument constructor, passing
				// the current name, font, colors and borders.
				theObject = new InstanceDescriptor(ci, new object[] {cs.Name, cs.Font, cs.BackColor, cs.ForeColor, cs.BorderStyles});
			}
			else if (destinationType == typeof(string))
			{
				// Shows only the runtime type name in parentheses, e.g. "(CellStyle)", with no
				// property values.
				theObject = string.Format("({0})", value.GetType().Name);
			}
			else
			{
				theObject = base.ConvertTo(context, culture, value, destinationType);
			}
			return theObject;
		}

		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			// Rebuilds a style from values edited in a property grid; the keys must match the
			// property names, and a missing color entry fails the unboxing cast while a missing
			// font fails on Clone.
			return new CellStyle((string)propertyValues["Name"],
								  (Font)propertyValues["Font"],
								  (Color )propertyValues["BackColor"],
								  (Color)propertyValues["ForeColor"],
								  (BorderStyle)propertyValues["BorderStyles"]);
		}


		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
		{
			return true;
		}


		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Returns the style's own properties filtered by the given attributes, so the grid can
			// expand it into Name, Font, colors and BorderStyles.
			return System.ComponentModel.TypeDescriptor.GetProperties(value, attributes);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
