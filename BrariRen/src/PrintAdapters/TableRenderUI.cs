/*
 * Base class for table renderers. It keeps the TableStyle it is given and declares table, row,
 * cell and border hooks that do nothing by default, with DrawCell returning an empty size, for
 * subclasses to override.
 */
namespace BrariRen.PrintAdapters
{
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Security.Cryptography;

	public abstract class TableRenderUI
	{
		protected TableStyle _tablestyle = null;

		public TableRenderUI(TableStyle tableStyle)
		{
			_tablestyle = tableStyle;
		}
		public virtual void BeginTable()
		{
		}
		public virtual void EndTable()
		{
		}
		public virtual void BeginRow(int currentrowtotal, int currentrowonpage)
		{
		}
		public virtual void EndRow(int currentrowtotal, int currentrowonpage)
		{
		}
		public virtual Size DrawCell(RowStyle rowstyle, int index, object content)
		{
			return new Size(0, 0);
		}
		public virtual void DrawBorder()
		{
		}
	}
}
