/*
 * Keeps an ordered, typed list of RowStyle objects by routing every operation through
 * CollectionBase's List, so its validation hooks apply.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BrariRen.PrintAdapters
{
	[Serializable()]
	public sealed class RowStyleCollection:CollectionBase
	{
		public RowStyle Add(RowStyle item){
			List.Add(item);
			return item;
		}

		/// <summary>
		/// Adds the elements one at a time, so if one of them fails, the ones before it stay in the
		/// list.
		/// </summary>
		public void AddRange(RowStyle[] value){
			foreach (RowStyle t in value){
				List.Add(t);
			}
		}

		public bool Contains(RowStyle value){
			return List.Contains(value);
		}

		public void CopyTo(RowStyle[] array,int index){
			List.CopyTo(array,index);
		}

		public int IndexOf(RowStyle value){
			return List.IndexOf(value);
		}
		public void Insert(int index,RowStyle value){
			List.Insert(index,value);
		}
		public RowStyle this[int index]{
			get{
				return (RowStyle) List[index];
			}
			set{
				List[index]=value;
			}
		}

		/// <summary>
		/// Through CollectionBase, removing a style that is not in the list throws
		/// ArgumentException.
		/// </summary>
		public void Remove(RowStyle value){
			List.Remove(value);
		}
	}
}
