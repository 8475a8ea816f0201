/*
 * Converts a LineStyle to and from one culture-separated string for property grids, and into an
 * InstanceDescriptor so designer code recreates it through the four-argument constructor. The
 * string holds colour, dash style, visibility and width in that order, and ConvertFrom reads the
 * same order back, rejoining a colour that was itself written as several components.
 * CreateInstance and GetProperties let a grid expand a style into its four properties and rebuild
 * it when one of them is edited.
 */
namespace BrariRen.Drawing.Design
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Globalization;
	using System.Collections;

	public class LineStyleConverter : TypeConverter
	{
		#region Converter implementation

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if( sourceType == typeof(string) )
			{
				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if( destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) ) 
			{
				return true;
			}

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text= value as string;
			object retVal= null;

			if( text != null )
			{
				text= text.Trim();

				if( text.Length != 0 )
				{
					if( culture == null )
					{
						culture= CultureInfo.CurrentCulture;
					}

					// Only the first character of the list separator splits the text, and each
					// entry keeps any spaces around it.
					string[]values= text.Split(culture.TextInfo.ListSeparator[0]);
					// A colour without a name is written as a list of its own ("R, G, B"), so the
					// colour is all but the last three entries.
					if( values.Length > 4 )
					{
						// Example with separator ",": "255, 0, 0, Dash, True, 2" splits into six
						// entries; the first three are joined back into "255, 0, 0" and the last
						// three become dash style, visibility and width. A colour written with
						// four components, when alpha is below 255, works the same way because
						// only the last three entries are fixed.
						values= new string[] { string.Join(culture.TextInfo.ListSeparator.Substring(0, 1), values, 0, values.Length - 3),
												 values[values.Length - 3], values[values.Length - 2], values[values.Length - 1] };
					}

					// we should have at 4 split entries at this point
					if( values.Length == 4 )
					{
						// Reached only with exactly four entries; fewer, like blank text, leave
						// retVal null, so the method returns null instead of throwing.
						retVal= new LineStyle(
							(Color) TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString(context, culture, values[0]),
							(DashStyle) TypeDescriptor.GetConverter(typeof(DashStyle)).ConvertFromString(context, culture, values[1]),
							Convert.ToBoolean(values[2]),
							Convert.ToSingle(values[3], culture)
							);
					}
				}
			}
			else
			{
				retVal= base.ConvertFrom(context, culture, value);
			}


			return retVal;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object retVal= null;
			LineStyle lineStyle= (LineStyle)value;

			if( destinationType == typeof(InstanceDescriptor) )
			{
				Type[] ctorParams= new Type[] { typeof(Color), typeof(DashStyle), typeof(bool), typeof(float) };
				ConstructorInfo info= typeof(LineStyle).GetConstructor(ctorParams);

				object[] ctorValues= new object[] {
													  lineStyle.Color,
													  lineStyle.Style,
													  lineStyle.Visible,
													  lineStyle.Width
												  };


				retVal= new InstanceDescriptor(info, ctorValues, true);
			}
			else if( destinationType == typeof(string) )
			{
				if( culture == null )
				{
					culture= CultureInfo.CurrentCulture;
				}

				string[] vals= new string[] {
												TypeDescriptor.GetConverter(typeof(Color)).
												ConvertToString(context, culture, lineStyle.Color),
												TypeDescriptor.GetConverter(typeof(DashStyle)).
												ConvertToString(context, culture, lineStyle.Style),
												TypeDescriptor.GetConverter(typeof(bool)).
												ConvertToString(context, culture, lineStyle.Visible),
												TypeDescriptor.GetConverter(typeof(float)).
												ConvertToString(context, culture, lineStyle.Width)
											};

				// The LineStyle constructor stores the colour without its name, so a constructed
				// black style is written as "0, 0, 0, Solid, True, 1", which ConvertFrom handles
				// by rejoining the leading entries.
				retVal = string.Join(culture.TextInfo.ListSeparator + " ", vals);
			}
			else
			{
				retVal = base.ConvertTo(context, culture, value, destinationType);
			}

			return retVal;
		}
		#endregion

		#region CreateInstance Implementation

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// Each of the four keys must hold a value of the matching type, since the casts unbox
			// directly.
			return new LineStyle((Color) propertyValues["Color"],
									(DashStyle) propertyValues["Style"],
									(bool) propertyValues["Visible"],
									(float) propertyValues["Width"]
									);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion
	}
}
