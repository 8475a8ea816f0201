/*
 * Makes every CellStyleMapping the collection editor creates or loads point its ContextInstance at
 * the object being edited, which CellStyleNameConverter reads by reflection to list style names.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel.Design;
	
	public class CellStyleMappingCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public CellStyleMappingCollectionEditor(Type type) : base(type)
		{}

		protected override object CreateInstance(Type itemType)
		{
			CellStyleMapping value= base.CreateInstance(itemType) as CellStyleMapping;

			if( value != null )
			{
				value.ContextInstance= Context.Instance;
			}

			return value;
		}

		protected override object[] GetItems(object editValue)
		{
			// Existing items get the same link as new ones.
			object[] objects= base.GetItems(editValue);

			for( int ctr= 0; ctr < objects.Length; ++ctr )
			{
				CellStyleMapping value= objects[ctr] as CellStyleMapping;

				if( value != null )
				{
					value.ContextInstance= Context.Instance;
				}
			}

			return objects;
		}
	}
}
