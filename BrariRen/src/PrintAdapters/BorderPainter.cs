/*
 * Strokes a plain or round-cornered rectangle with one pen, which is rebuilt whenever its width or
 * color changes. Draw does nothing until one of those setters has created the pen. Draw uses only
 * the size of the rectangle it is given and places the shape at the graphics origin, inset by half
 * the pen width.
 */
using System.Drawing;

namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Draws a plain or round-cornered rectangle with a single pen.
	/// </summary>
	internal class BorderPainter
	{
		private bool bCanDraw;
		private bool bEnabled;
		private float fPenWidth;
		private Color clr;
		/// <summary>
		/// Owned here: LoadPen disposes the previous pen before it makes a new one.
		/// </summary>
		private Pen p;
		private Size sz;

		#region Properties
		public float PenWidth
		{
			// Draw uses the pen width as the inset as well.
			get{ return this.fPenWidth; }
			set
			{ 
				this.fPenWidth = value;
				this.LoadPen();
			}
		}

		public Color PenColor
		{
			get{ return this.clr; }
			set
			{
				this.clr = value;
				this.LoadPen();
			}
		}

		public Size CornerSize
		{
			get{ return this.sz; }
			set{ this.sz = value; }
		}

		public bool IsEnabled
		{ 
			get{ return this.bEnabled; }
			set
			{ 
				this.bEnabled = value;
				this.LoadResize();
			}
		}
		#endregion Properties

		#region Methods
		private void LoadPen()
		{
			if(this.p != null)
			{
				this.p.Dispose();
			}
			this.p = new Pen(this.clr, this.fPenWidth); 
			LoadResize();
			this.bCanDraw = true;
		}

		private void LoadResize()
		{
		}

		/// <summary>
		/// Draws clockwise from the top edge. Each straight side starts half a corner in from the
		/// bounds and is lengthened by one pixel at both ends, so it overlaps the quarter arcs. The
		/// arcs sit in cornerSize boxes at the corners and sweep 90 degrees from 270, 0, 90 and
		/// 180. With cornerSize 20x10, the top line runs from Left+9 to Right-9.
		/// </summary>
		private void DoCornerRectangle(Graphics g, Pen pen, Rectangle  bounds, Size cornerSize)
		{
			int iCornerWidth = cornerSize.Width/2;
			int iCornerHeight = cornerSize.Height/2;

			int iLineFix = 1;
			g.DrawLine(pen,
				bounds.Left + iCornerWidth - iLineFix,
				bounds.Top,
				bounds.Right - iCornerWidth + iLineFix,
				bounds.Top);

			g.DrawArc(pen,
				bounds.Right - cornerSize.Width,
				bounds.Top,
				cornerSize.Width,
				cornerSize.Height,
				270,
				90);

			g.DrawLine(pen,
				bounds.Right,
				bounds.Top + iCornerHeight - iLineFix,
				bounds.Right,
				bounds.Bottom - iCornerHeight + iLineFix);

			g.DrawArc(pen,
				bounds.Right - cornerSize.Width,
				bounds.Bottom - cornerSize.Height,
				cornerSize.Width,
				cornerSize.Height,
				0,
				90);

			g.DrawLine(pen,
				bounds.Right - iCornerWidth + iLineFix,
				bounds.Bottom,
				bounds.Left + iCornerWidth - iLineFix,
				bounds.Bottom);

			g.DrawArc(pen,
				bounds.Left,
				bounds.Bottom - cornerSize.Height,
				cornerSize.Width,
				cornerSize.Height,
				90,
				90);

			g.DrawLine(pen,
				bounds.Left,
				bounds.Bottom - iCornerHeight + iLineFix,
				bounds.Left,
				bounds.Top + iCornerHeight - iLineFix);

			g.DrawArc(pen,
				bounds.Left,
				bounds.Top,
				cornerSize.Width,
				cornerSize.Height,
				180,
				90);
		}

		public void Draw(Graphics g, Rectangle  r)
		{
			if(this.bCanDraw)
			{
				// The inset is half the pen width, but it becomes zero below one. A pen of 4 on a
				// 200x100 area gives (2,2,196,96), and a pen of 1 gives (0,0,199,99).
				float fpad = this.fPenWidth / 2;
				if(fpad < 1)
				{
					fpad = 0;
				}
				float fwid = r.Width - this.fPenWidth;
				float fhgt = r.Height - this.fPenWidth;
				Rectangle rect = new Rectangle(
					(int)fpad,
					(int)fpad,
					(int)fwid,
					(int)fhgt);
				// A zero corner width or height falls back to a plain rectangle drawn with the
				// float values. The rounded path uses the truncated int rectangle instead.
				if(this.sz.Width == 0 || this.sz.Height == 0)
				{
					g.DrawRectangle(this.p, fpad, fpad, fwid, fhgt);
				}
				else
				{
					DoCornerRectangle(g, this.p, rect, this.sz);
				}
			}
		}
		#endregion Methods
	}
}
