/*
 * Supplies a fixed drop-down of cell style names for a string property. The default name comes
 * first, then the name of each style in the collection owned by the object found through the
 * edited item's ContextInstance property.
 */
namespace BrariRen.PrintAdapters
{
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Collections;

	internal class CellStyleNameConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return RetrieveCurrentStyles(context);
		}

		private StandardValuesCollection RetrieveCurrentStyles(ITypeDescriptorContext context)
		{
			ArrayList styleNames= new ArrayList(new string[] { CellStyleMapping.DefaultName });

			// retrive the object this converter is working on
			int ctr;
			// The lookup is by property name, through reflection; if no ContextInstance property
			// exists or it is null, the list holds only the default name.
			PropertyInfo[] props= context.Instance.GetType().GetProperties();
			for( ctr= 0; ctr < props.Length; ++ctr )
			{
				if( props[ctr].Name == "ContextInstance" )
				{
					object owner = props[ctr].GetValue(context.Instance, null);
					if( owner == null )
					{
						break;
					}

					// now search for a property called
					// CellStyles, collection of type CellStyleCollection
					int ctr2;
					PropertyInfo[] props2= owner.GetType().GetProperties();
					for( ctr2= 0; ctr2 < props2.Length; ++ctr2 )
					{
						// this should be our CellStyles object
						if( props2[ctr2].PropertyType == typeof(CellStyleCollection) )
						{
							CellStyleCollection cellStyles= props2[ctr2].GetValue(owner, null) as CellStyleCollection;
							if( cellStyles == null )
							{
								break;
							}

							// Found the CellStyleCollection
							foreach(CellStyle cs in cellStyles)
							{
								styleNames.Add(cs.Name);
							}
							break;
						}
					}
					break;
				}
			}

			return new StandardValuesCollection(styleNames);
		}
	}
}
