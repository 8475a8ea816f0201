/*
 * Keeps a serializable list of ColumnHeader items on CollectionBase, storing them in its inner
 * List and casting them back when read by index.
 */
using System;
using System.Collections;

namespace BrariRen.PrintAdapters {

	[Serializable]
	public class ColumnHeaderCollection:CollectionBase {

		public void Add (ColumnHeader value) {
			this.List.Add(value);
		} // Add

		/// <summary>
		/// Appends items one at a time in array order, after any already stored.
		/// </summary>
		public void AddRange (ColumnHeader[] values) {
			foreach(ColumnHeader item in values) {
				this.List.Add(item);
			} //for
		} // AddRange
		
		public ColumnHeader this[int index] {
			get {
				return (ColumnHeader)this.List[index];
			} // get
			set {
				this.List[index] = value;
			} // set
		} // ColumnHeader this
	} // ColumnHeaderCollection

}
