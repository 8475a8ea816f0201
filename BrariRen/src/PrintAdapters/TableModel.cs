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
		private DataTable datasource;
		private int rowcount;
		private int startrow;
		private Rectangle rectRender;
		private TableStyle _tablestyle;
		private TableRenderer renderer;

		public TableModel()
		{
		}

		public TableModel(DataTable table, TableStyle tablestyle)
		{
			this.datasource = table;
			this._tablestyle = tablestyle;
		}

		/// <summary>
		/// The rows to print; the heading row comes from its columns.
		/// </summary>
		public DataTable DataSource
		{
			get{ return this.datasource; }
			set{ this.datasource = value; }
		}

		public int RowCount
		{
			// The count and bounds have no setters here; only code inside this class sets them.
			get{ return this.rowcount; }
		}

		/// <summary>
		/// This is the index of the first row drawn on the next page.
		/// </summary>
		public int StartRow
		{
			get{ return this.startrow; }
			set{ this.startrow = value; }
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

		/// <summary>
		/// Draws the heading row and then as many rows from StartRow as fit into margins.
		/// </summary>
		public override void DrawPage(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
		{
			int columns = this.datasource.Columns.Count;
			this.rectRender = margins;
			this.renderer = new TableRenderer(this.datasource, this._tablestyle);
			this.renderer.Canvas = g;
			this.renderer.BeginTable();

			int width = 0;
			object[] headings = new object[columns];
			for (int i = 0; i < columns; i++)
			{
				ColumnHeader colhead = this.renderer.GetColumnHeaderByIndex(i);
				headings[i] = this._tablestyle.AutoDetectHeadings ? this.datasource.Columns[i].ColumnName : colhead.Text;
				width += colhead.Width;
			}
			int top = margins.Top;
			top += this.DrawRow(this._tablestyle.HeadingRowStyle, headings, new Rectangle(margins.Left, top, width, this.renderer.MeasureRow(this._tablestyle.HeadingRowStyle, headings)), -1, 0);

			this.rowcount = 0;
			while (this.startrow < this.datasource.Rows.Count)
			{
				RowStyle rowstyle = this._tablestyle.BodyRowStyle;
				if (this._tablestyle.RowStyles.Count > 0)
				{
					rowstyle = this._tablestyle.RowStyles[this.startrow % this._tablestyle.RowStyles.Count];
				}
				object[] contents = this.datasource.Rows[this.startrow].ItemArray;
				Rectangle rectRow = new Rectangle(margins.Left, top, width, this.renderer.MeasureRow(rowstyle, contents));
				// A row that does not fit waits for the next page, unless the page has no row yet.
				if (this.rowcount > 0 && rectRow.Bottom > margins.Bottom)
				{
					break;
				}
				top += this.DrawRow(rowstyle, contents, rectRow, this.startrow, this.rowcount + 1);
				this.startrow++;
				this.rowcount++;
			}
			this.renderer.EndTable();

			hasmorepages = this.startrow < this.datasource.Rows.Count;
			rused = new Rectangle(margins.Left, margins.Top, width, top - margins.Top);
			if (!hasmorepages)
			{
				// The next job, or the next repaint of a preview, starts from the first row.
				this.startrow = 0;
			}
		}

		private int DrawRow(RowStyle rowstyle, object[] contents, Rectangle rectRow, int rowtotal, int rowonpage)
		{
			this.renderer.RowBounds = rectRow;
			this.renderer.BeginRow(rowtotal, rowonpage);
			for (int i = 0; i < contents.Length; i++)
			{
				this.renderer.DrawCell(rowstyle, i, contents[i]);
			}
			this.renderer.EndRow(rowtotal, rowonpage);
			rowstyle.BorderStyle.Draw(this.renderer.Canvas, rectRow);
			return rectRow.Height;
		}
	}
}
