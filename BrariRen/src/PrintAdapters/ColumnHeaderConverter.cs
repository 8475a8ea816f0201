/*
 * Describes a ColumnHeader to designer code as a call to its (string, int) constructor, and shows
 * it in a property grid as its type name in parentheses. It also lets the grid expand Text and
 * Width and rebuild the header from edited values through that same constructor.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel.Design.Serialization;
	using System.ComponentModel;
	using System.Reflection;
	using System.Globalization;
	using System.Collections;

	public class ColumnHeaderConverter : TypeConverter
	{
		#region implemented virtual methods

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if( destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) ) 
			{
				return true;
			}

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object retVal= null;
			ColumnHeader columnHeader= (ColumnHeader)value;

			if(  destinationType == typeof(InstanceDescriptor) )
			{
				Type[] ctorParams= new Type[] {	typeof(string), typeof(int) };
				ConstructorInfo info= typeof(ColumnHeader).GetConstructor(ctorParams);

				object[] ctorValues= new object[] { columnHeader.Text, columnHeader.Width };


				// Passing false marks the description as incomplete, so the serializer may also
				// write property assignments; Text and Width are hidden from serialization and so
				// travel only as constructor arguments.
				retVal= new InstanceDescriptor(info, ctorValues, false);
			}
			else if( destinationType == typeof(string) )
			{
				retVal = string.Format("({0})", value.GetType().Name);
			}
			else
			{
				retVal = base.ConvertTo(context, culture, value, destinationType);
			}

			return retVal;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// Width is unboxed directly and must be an int; Text is a reference cast and may be
			// null.
			return new ColumnHeader((string) propertyValues["Text"],
									(int) propertyValues["Width"]);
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

		#endregion implemented virtual methods
	}
}
