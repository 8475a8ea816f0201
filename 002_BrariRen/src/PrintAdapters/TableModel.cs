using System.Data;
using System.Drawing;
using BrariRen.Drawing;
namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Holds the row position, area and style of a table being printed.
	/// </summary>
	internal class TableModel : PrintAdapterBase
	{
		private DataTable headingrowtbl;
		private int line;
		private int lineindex;
		private Rectangle rectRender;
		private TableStyle _tablestyle;
		private TableRenderer owner;

		public int RowCount
		{
			// The count and bounds have no setters here; only code inside this class sets them.
			get{ return this.line; }
		}

		/// <summary>
		/// This is the index of the first row drawn on the next page.
		/// </summary>
		public int StartRow
		{
			get{ return this.lineindex; }
			set{ this.lineindex = value; }
		}

		public Rectangle Bounds
		{
			get{ return this.rectRender; }
		}

		public TableStyle TableStyle
		{
			get{ return this._tablestyle; }
			set{ this._tablestyle = value; }
		}
	}
}
