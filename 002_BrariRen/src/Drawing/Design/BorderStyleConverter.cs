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
					// The separator is only the first character of the culture's list separator,
					// which matches what ConvertTo writes for single-character separators.
					char separator = culture.TextInfo.ListSeparator[0];				
					string[] strArray=s.Split(new char[] { separator });
					// Any other count of parts, and an empty or blank string, gives null and not
					// an exception.
					if (strArray.Length==4)
					{						
						// Each part is converted through Convert.ChangeType, so a part it cannot
						// convert throws.
						LineStyle topLineStyle = (LineStyle)Convert.ChangeType(strArray[0], typeof(LineStyle));
						LineStyle bottomLineStyle = (LineStyle)Convert.ChangeType(strArray[1], typeof(LineStyle));						
						LineStyle leftLineStyle = (LineStyle)Convert.ChangeType(strArray[2], typeof(LineStyle));
						LineStyle rightLineStyle = (LineStyle)Convert.ChangeType(strArray[3], typeof(LineStyle));
						result = new BorderStyle(topLineStyle,bottomLineStyle,leftLineStyle,rightLineStyle);
					}
				}
			}
			else
			{
				// Non-string input is passed to the base converter, which throws for types it
				// cannot convert.
				result = base.ConvertFrom(context, culture, value);
			}
			return result;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object result=null;

			// The cast throws for a null value or one that is not a BorderStyle, before the
			// destination type is checked.
			BorderStyle system=(BorderStyle)value;

			if (destinationType==typeof(InstanceDescriptor))
			{
				// The signature must match the four-LineStyle constructor, or GetConstructor
				// returns null.
				Type [] signature=new Type[]{typeof(LineStyle),typeof(LineStyle),typeof(LineStyle),typeof(LineStyle)};
				ConstructorInfo ci=typeof(BorderStyle).GetConstructor(signature);
				object [] constructorValues=new object[]{system.TopLineStyle,system.BottomLineStyle,system.LeftLineStyle,system.RightLineStyle};				
				// false marks the descriptor as not a complete description, so the designer may
				// still serialise further members.
				result=new InstanceDescriptor(ci, constructorValues, false);
			}
			else if (destinationType==typeof(string))
			{
				if (culture == null)
					culture = CultureInfo.CurrentCulture;	
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(LineStyle));
				string[] borders =	{
							converter.ConvertToString(context, culture,system.TopLineStyle),
							converter.ConvertToString(context,culture,system.BottomLineStyle), 
							converter.ConvertToString(context, culture,system.LeftLineStyle),
							converter.ConvertToString(context,culture,system.RightLineStyle)};
				// A space follows each separator; ConvertFrom trims only the whole string, not
				// each part.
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
			// Missing keys give null casts, and the constructor then throws when it clones them.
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
			// The properties of the value itself are returned, so the four sides expand in a
			// property grid.
			PropertyDescriptorCollection props=TypeDescriptor.GetProperties(value, attributes);	
			return props;
		}


		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
