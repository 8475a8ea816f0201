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

		public TableModel()
		{
		}

		public TableModel(DataTable table, TableStyle tablestyle)
		{
			this.headingrowtbl = table;
			this._tablestyle = tablestyle;
		}

		/// <summary>
		/// The rows to print; the heading row comes from its columns.
		/// </summary>
		public DataTable DataSource
		{
			get{ return this.headingrowtbl; }
			set{ this.headingrowtbl = value; }
		}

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

		/// <summary>
		/// Draws the heading row and then as many rows from StartRow as fit into margins.
		/// </summary>
		public override void DrawPage(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
		{
			int columns = this.headingrowtbl.Columns.Count;
			this.rectRender = margins;
			this.owner = new TableRenderer(this.headingrowtbl, this._tablestyle);
			this.owner.Canvas = g;
			this.owner.BeginTable();

			int width = 0;
			object[] headings = new object[columns];
			for (int i = 0; i < columns; i++)
			{
				ColumnHeader colhead = this.owner.GetColumnHeaderByIndex(i);
				headings[i] = this._tablestyle.AutoDetectHeadings ? this.headingrowtbl.Columns[i].ColumnName : colhead.Text;
				width += colhead.Width;
			}
			int top = margins.Top;
			top += this.DrawRow(this._tablestyle.HeadingRowStyle, headings, new Rectangle(margins.Left, top, width, this.owner.MeasureRow(this._tablestyle.HeadingRowStyle, headings)), -1, 0);

			this.line = 0;
			while (this.lineindex < this.headingrowtbl.Rows.Count)
			{
				RowStyle rowstyle = this._tablestyle.BodyRowStyle;
				if (this._tablestyle.RowStyles.Count > 0)
				{
					rowstyle = this._tablestyle.RowStyles[this.lineindex % this._tablestyle.RowStyles.Count];
				}
				object[] contents = this.headingrowtbl.Rows[this.lineindex].ItemArray;
				Rectangle rectRow = new Rectangle(margins.Left, top, width, this.owner.MeasureRow(rowstyle, contents));
				// A row that does not fit waits for the next page, unless the page has no row yet.
				if (this.line > 0 && rectRow.Bottom > margins.Bottom)
				{
					break;
				}
				top += this.DrawRow(rowstyle, contents, rectRow, this.lineindex, this.line + 1);
				this.lineindex++;
				this.line++;
			}
			this.owner.EndTable();

			hasmorepages = this.lineindex < this.headingrowtbl.Rows.Count;
			rused = new Rectangle(margins.Left, margins.Top, width, top - margins.Top);
			if (!hasmorepages)
			{
				// The next job, or the next repaint of a preview, starts from the first row.
				this.lineindex = 0;
			}
		}

		private int DrawRow(RowStyle rowstyle, object[] contents, Rectangle rectRow, int rowtotal, int rowonpage)
		{
			this.owner.RowBounds = rectRow;
			this.owner.BeginRow(rowtotal, rowonpage);
			for (int i = 0; i < contents.Length; i++)
			{
				this.owner.DrawCell(rowstyle, i, contents[i]);
			}
			this.owner.EndRow(rowtotal, rowonpage);
			rowstyle.BorderStyle.Draw(this.owner.Canvas, rectRow);
			return rectRow.Height;
		}
	}
}
