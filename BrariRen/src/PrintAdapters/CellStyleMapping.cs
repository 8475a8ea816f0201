/*
 * Links one grid column to a named cell style: the column is given by an index and the side it is
 * counted from, and the style by name, starting at "(default)". A design-time object can be
 * attached through ContextInstance, which is hidden from browsing and from designer serialization.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing.Design;

namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// allows matching a cell style to a specified grid
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(CellStyleMappingConverter))]
	public class CellStyleMapping
	{
		public const string DefaultName = "(default)";

		private int mColumnIndex = 0;
		private ColumnIndexNumbering mColumnIndexNumbering = ColumnIndexNumbering.FromLeft;
		/// <summary>
		/// A new mapping refers to the default style.
		/// </summary>
		private string mCellStyleName = DefaultName;

		/// <summary>
		/// Not copied by Clone, so a cloned mapping starts with no context object.
		/// </summary>
		private object mContextInstance = null;

		public CellStyleMapping()
		{
		}

		public CellStyleMapping(int ColumnIndex, ColumnIndexNumbering Side, string CellStyleName)
		{
			mColumnIndex = ColumnIndex;
			mColumnIndexNumbering = Side;
			mCellStyleName = CellStyleName;
		}

		public int ColumnIndex
		{
			get
			{
				return mColumnIndex;
			}
			set
			{
				mColumnIndex = value;
			}
		}

		public ColumnIndexNumbering ColumnIndexNumbering
		{
			get
			{
				return mColumnIndexNumbering;
			}
			set
			{
				mColumnIndexNumbering = value;
			}
		}

		[TypeConverter(typeof(CellStyleNameConverter))]
		public string CellStyleName
		{
			get
			{
				return mCellStyleName;
			}
			set
			{
				mCellStyleName = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ContextInstance
		{
			get
			{
				return mContextInstance;
			}
			set
			{
				mContextInstance = value;
			}
		}

		/// <summary>
		/// Returns a new mapping with the same index, side and style name.
		/// </summary>
		public object Clone()
		{
			return new CellStyleMapping(ColumnIndex, ColumnIndexNumbering, CellStyleName);
		}
	}
}
