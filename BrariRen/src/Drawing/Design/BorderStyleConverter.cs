/*
 * Converts a BorderStyle to a string and back, and to an InstanceDescriptor for designer code, and
 * lets a property grid expand and rebuild its four sides. Each side's text is produced and parsed
 * by the converter registered for LineStyle, so this class only joins and splits the four pieces.
 * The order is always top, bottom, left, right.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;


namespace BrariRen.Drawing.Design
{
	/// <summary>
	/// Converts BorderStyle objects to and from strings and instance descriptors.
	/// </summary>
	public class BorderStyleConverter : TypeConverter
	{
		// overrides

		

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType==typeof(string))
				return true;
			return base.CanConvertFrom (context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType==typeof(InstanceDescriptor))
				return true;
			if (destinationType==typeof(string))
				return true;
			return base.CanConvertTo (context, destinationType);
		}
		

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			object result = null;
			if (s != null)
			{	
				s = s.Trim();			
				if (s.Length > 0)
				{
					if (culture == null)
						culture = CultureInfo.CurrentCulture;
					// Only the first character of the separator splits the text, so pieces keep
					// any leading space that ConvertTo's join added.
					char separator = culture.TextInfo.ListSeparator[0];				
					string[] strArray=s.Split(new char[] { separator });
					// Each side is written as a LineStyle list of its own, which ends with its
					// visible flag and its width, so the parts are joined back into the sides.
					ArrayList sides = new ArrayList();
					string side = null;
					bool visible;
					for (int i = 0; i < strArray.Length; i++)
					{
						side = side == null ? strArray[i] : side + separator + strArray[i];
						// A piece closes a side when the piece before it parses as a bool, so the
						// piece after the flag ends the side. With pieces "p0", " p1", " True", "
						// 2", the test passes at i = 3 and "p0, p1, True, 2" becomes one side. The
						// i > 0 check keeps the index in range.
						if (i > 0 && bool.TryParse(strArray[i - 1].Trim(), out visible))
						{
							sides.Add(side);
							side = null;
						}
					}
					// Trailing pieces without a flag-and-width end still count as a side, so extra
					// text after four sides gives five and the result is null.
					if (side != null)
						sides.Add(side);
					strArray = (string[])sides.ToArray(typeof(string));
					// Any other count of sides, and an empty or blank string, gives null and not
					// an exception.
					if (strArray.Length==4)
					{						
						// Each side is converted by the LineStyle converter, so a side it cannot
						// convert throws.
						TypeConverter converter = TypeDescriptor.GetConverter(typeof(LineStyle));
						LineStyle topLineStyle = (LineStyle)converter.ConvertFromString(context, culture, strArray[0]);
						LineStyle bottomLineStyle = (LineStyle)converter.ConvertFromString(context, culture, strArray[1]);						
						LineStyle leftLineStyle = (LineStyle)converter.ConvertFromString(context, culture, strArray[2]);
						LineStyle rightLineStyle = (LineStyle)converter.ConvertFromString(context, culture, strArray[3]);
						result = new BorderStyle(topLineStyle,bottomLineStyle,leftLineStyle,rightLineStyle);
					}
				}
			}
			else
			{
				result = base.ConvertFrom(context, culture, value);
			}
			return result;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object result=null;

			BorderStyle borderStyle=(BorderStyle)value;

			if (destinationType==typeof(InstanceDescriptor))
			{
				// This picks the four-LineStyle constructor, which clones each argument.
				Type [] signature=new Type[]{typeof(LineStyle),typeof(LineStyle),typeof(LineStyle),typeof(LineStyle)};
				ConstructorInfo ci=typeof(BorderStyle).GetConstructor(signature);
				object [] constructorValues=new object[]{borderStyle.TopLineStyle,borderStyle.BottomLineStyle,borderStyle.LeftLineStyle,borderStyle.RightLineStyle};				
				// The false argument marks the descriptor as incomplete, so a serializer may write
				// the object's properties after construction.
				result=new InstanceDescriptor(ci, constructorValues, false);
			}
			else if (destinationType==typeof(string))
			{
				if (culture == null)
					culture = CultureInfo.CurrentCulture;	
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(LineStyle));
				string[] borders =	{
							converter.ConvertToString(context, culture,borderStyle.TopLineStyle),
							converter.ConvertToString(context,culture,borderStyle.BottomLineStyle), 
							converter.ConvertToString(context, culture,borderStyle.LeftLineStyle),
							converter.ConvertToString(context,culture,borderStyle.RightLineStyle)};
				result = string.Join(culture.TextInfo.ListSeparator + " ", borders);				
			}
			else
			{
				result=base.ConvertTo(context, culture, value, destinationType);
			}
			return result;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{			
			// The keys are the property names that GetProperties exposes. This lets the grid build
			// a new BorderStyle after one side is edited.
			return new BorderStyle((LineStyle)propertyValues["TopLineStyle"],
				(LineStyle)propertyValues["BottomLineStyle"],
				(LineStyle)propertyValues["LeftLineStyle"],
				(LineStyle)propertyValues["RightLineStyle"]);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The value's own properties, filtered by the given attributes, are what the grid
			// shows and what CreateInstance reads back by name.
			return TypeDescriptor.GetProperties(value, attributes);
		}


		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
