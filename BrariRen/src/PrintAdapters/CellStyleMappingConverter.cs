/*
 * Lets designers write a CellStyleMapping as a call to its constructor taking column index,
 * numbering and style name. It also lets a property grid expand a mapping and rebuild it from
 * edited property values. As a string it only shows the type name in parentheses, and no
 * conversion from a string is defined here.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Reflection;
	using System.Collections;

	internal class CellStyleMappingConverter : TypeConverter
	{
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// ColumnIndex and ColumnIndexNumbering are unboxed directly, so each needs a value of
			// exactly that type.
			return new CellStyleMapping((int)propertyValues["ColumnIndex"],
										(ColumnIndexNumbering) propertyValues["ColumnIndexNumbering"],
										(string)propertyValues["CellStyleName"]);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties (ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}


		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if( type == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) )
			{
				return true;
			}
			else if( type == typeof(string) )
			{
				return true;
			}

			return base.CanConvertTo (context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
		{
			object retVal= null;
			CellStyleMapping mapping= (CellStyleMapping)value;
		
			if( type == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				Type[] ctorParams= new Type[] { typeof(int), 
												typeof(ColumnIndexNumbering),
												typeof(string) };

				ConstructorInfo info= typeof(CellStyleMapping).GetConstructor(ctorParams);

				object[] ctorValues= new object[] {	mapping.ColumnIndex,
													mapping.ColumnIndexNumbering,
													mapping.CellStyleName };


				// The two-argument form marks the description as complete, so only the constructor
				// call is serialized.
				retVal= new InstanceDescriptor(info, ctorValues);
			}
			else if( type == typeof(string) )
			{
				// Uses the runtime type name, so the grid shows "(CellStyleMapping)" for a plain
				// mapping.
				retVal = string.Format("({0})", value.GetType().Name);
			}
			else
			{
				retVal = base.ConvertTo(context, culture, value, type);
			}

			return retVal;
		}
	}
}
