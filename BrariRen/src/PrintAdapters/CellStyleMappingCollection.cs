/*
 * Holds CellStyleMapping items in a CollectionBase, adds a typed indexer and Add, and names an
 * editor for design-time editing.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Summary description for CellStyleMappingCollection.
	/// </summary>
	[Serializable()]
	[Editor(typeof(CellStyleMappingCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class CellStyleMappingCollection : CollectionBase
	{
		public CellStyleMappingCollection()
		{
		}

		public CellStyleMapping this[int index]
		{
			get
			{
				return (CellStyleMapping)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(CellStyleMapping Item)
		{
			// Returns the new item's position; the same mapping may be added twice, while
			// CollectionBase rejects null.
			return List.Add(Item);
		}
	}
}
