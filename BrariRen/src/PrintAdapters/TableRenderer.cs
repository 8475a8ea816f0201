namespace BrariRen.PrintAdapters
{
	using System.Data;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Security.Cryptography;

	internal class TableRenderer : TableRenderUI
	{
		private DataTable _table = null;
		private Graphics _graphics = null;
		private TableModel _tablemodel = null;
		private ArrayList _columnwidths = null;
		private Brush _brush = null;
		private Brush _brushBackground = null;
		private CellStyle _celstyleLast = null;

		private Rectangle _rowbounds = Rectangle.Empty;
		private int _cellleft = 0;

		public TableRenderer(TableStyle tableStyle) : base(tableStyle)
		{
		}
		public TableRenderer(DataTable table, TableStyle tableStyle) : base(tableStyle)
		{
			_table = table;
		}
		/// <summary>
		/// Caches the width of every column of the table for the rows that follow.
		/// </summary>
		public override void BeginTable()
		{
			_columnwidths = new ArrayList();
			for (int i = 0; i < _table.Columns.Count; i++)
			{
				_columnwidths.Add(GetColumnHeaderByIndex(i).Width);
			}
		}
		public override void BeginRow(int currentrowtotal, int currentrowonpage)
		{
			_cellleft = _rowbounds.Left;
		}
		/// <summary>
		/// Draws one cell of the current row, right of the previous one, as tall as the row.
		/// </summary>
		public override Size DrawCell(RowStyle rowstyle, int index, object content)
		{
			CellStyle celstyle = rowstyle.GetCellStyle(index, _columnwidths.Count);
			Rectangle rectCell = new Rectangle(_cellleft, _rowbounds.Top, (int)_columnwidths[index], _rowbounds.Height);
			Brush brushForeground = null;
			Brush brushBackground = null;
			GetBrushesForCellStyle(celstyle, ref brushForeground, ref brushBackground);
			_graphics.FillRectangle(brushBackground, rectCell);
			_graphics.DrawString(System.Convert.ToString(content), celstyle.Font, brushForeground, rectCell);
			celstyle.BorderStyles.Draw(_graphics, rectCell);
			_cellleft += rectCell.Width;
			return rectCell.Size;
		}
		public override void EndRow(int currentrowtotal, int currentrowonpage)
		{
		}
		/// <summary>
		/// The height of a row is the height of its tallest cell text, wrapped to its column.
		/// </summary>
		public int MeasureRow(RowStyle rowstyle, object[] contents)
		{
			int height = 0;
			for (int i = 0; i < contents.Length; i++)
			{
				CellStyle celstyle = rowstyle.GetCellStyle(i, contents.Length);
				SizeF size = _graphics.MeasureString(System.Convert.ToString(contents[i]), celstyle.Font, (int)_columnwidths[i]);
				height = System.Math.Max(height, (int)System.Math.Ceiling(size.Height));
			}
			return height;
		}
		/// <summary>
		/// Brushes are cached for the last cell style and rebuilt only when a different style
		/// object comes in. The old brushes are disposed first, so callers must not keep the
		/// returned brushes after the style changes.
		/// </summary>
		private void GetBrushesForCellStyle(CellStyle celstyle, ref Brush brushForeground, ref Brush brushBackground)
		{
			if (celstyle != _celstyleLast)
			{
				if (_brush != null) _brush.Dispose();
				_celstyleLast = celstyle;
				_brush = new SolidBrush(celstyle.ForeColor);
				if (_brushBackground != null) _brushBackground.Dispose();
				_brushBackground = new SolidBrush(celstyle.BackColor);
			}
			brushForeground = _brush;
			brushBackground = _brushBackground;
		}
		/// <summary>
		/// d is the size of the corner ellipse. The straight edges stop half of d from each corner,
		/// stretched by one pixel of overlap so no gap shows where lines meet arcs.
		/// </summary>
		private void DrawRoundedRectangle(Graphics g, Pen p, Rectangle r, Size d)
		{
			int semicircle = d.Width / 2;
			int semislantheight = d.Height / 2;
			int wiggle = 1;

			g.DrawLine(p, r.Left + semicircle - wiggle, r.Top, r.Right - semicircle + wiggle, r.Top);	// Top
			g.DrawArc(p, r.Right - d.Width, r.Top, d.Width, d.Height, 270, 90);							// Upper Right corner
			g.DrawLine(p, r.Right, r.Top + semislantheight - wiggle, r.Right, r.Bottom - semislantheight + wiggle);		// Right
			g.DrawArc(p, r.Right - d.Width, r.Bottom - d.Height, d.Width, d.Height, 360, 90);			// Lower Right corner
			g.DrawLine(p, r.Right - semicircle + wiggle, r.Bottom, r.Left + semicircle - wiggle, r.Bottom);	// Bottom
			g.DrawArc(p, r.Left, r.Bottom - d.Height, d.Width, d.Height, 90, 90);						// Lower Left corner
			g.DrawLine(p, r.Left, r.Bottom - semislantheight + wiggle, r.Left, r.Top + semislantheight - wiggle);		// Left
			g.DrawArc(p, r.Left, r.Top, d.Width, d.Height, 180, 90);									// Upper Left corner
		}
		/// <summary>
		/// Columns past the defined headers get a made-up header. Its text is the default header
		/// text plus the index, and its width is the default width.
		/// </summary>
		public ColumnHeader GetColumnHeaderByIndex(int index)
		{
			ColumnHeader colheadCurrentRow = null;
			if (_tablestyle.Columns.Count > index)
			{
				colheadCurrentRow = _tablestyle.Columns[index];
			}
			else
			{
				colheadCurrentRow = new ColumnHeader(_tablestyle.ColumnHeaderDefault.Text + index.ToString(), _tablestyle.ColumnHeaderDefault.Width);			// Create 'default' column
			}
			return colheadCurrentRow;
		}
		public Graphics Canvas
		{
			get { return _graphics; }
			set { _graphics = value; }
		}
		/// <summary>
		/// The area of the row being drawn; its cells are laid out from its left edge.
		/// </summary>
		public Rectangle RowBounds
		{
			get { return _rowbounds; }
			set { _rowbounds = value; }
		}
	}
}
