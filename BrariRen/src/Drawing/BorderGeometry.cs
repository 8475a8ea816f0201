/*
 * Turns a border rectangle into drawing coordinates. Each edge property returns a start and an end
 * point pulled inward by half that side's line width, so a wide stroke stays inside the rectangle.
 * The widths come from the parent BorderStyle at the moment of each call. The four corner
 * properties return the plain rectangle corners.
 */
using System.Drawing;

namespace BrariRen.Drawing
{
	/// <summary>
	/// A Border line that has been stripped of its properties and can be used to pass around
	/// easily.
	/// </summary>
	internal class BorderGeometry
	{
		#region Private declarations
		/// <summary>
		/// Outer bounds of the border. Rectangle is a value type, so later changes to the caller's
		/// copy are not seen here.
		/// </summary>
		private Rectangle rectangle;
		/// <summary>
		/// Supplies the per-side line widths, which the edge properties read on every get rather
		/// than caching.
		/// </summary>
		private BorderStyle parent;
		#endregion Private declarations

		#region Constructor
		public BorderGeometry(Rectangle rectangle, BorderStyle parent)
		{
			this.rectangle = rectangle;
			this.parent = parent;
		}
		#endregion Constructor

		#region Properties
		public Point TopEdgeStart
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X, this.rectangle.Location.Y);
				// Half the top width is truncated to an int. For a rectangle at (10,20) sized
				// 100x50 with a top width of 3, this start becomes (10,21) and TopEdgeEnd becomes
				// (110,21).
				tmp.Y = tmp.Y + (int)(this.parent.TopLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point TopEdgeEnd
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y);
				tmp.Y = tmp.Y + (int)(this.parent.TopLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point LeftEdgeStart
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X, this.rectangle.Location.Y);
				tmp.X = tmp.X + (int)(this.parent.LeftLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point LeftEdgeEnd
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X, this.rectangle.Location.Y + this.rectangle.Height);
				tmp.X = tmp.X + (int)(this.parent.LeftLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point RightEdgeStart
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y);
				// Right and bottom edges move the opposite way, back toward the inside. With X 10,
				// Width 100 and a right width of 4, both right points get X 108.
				tmp.X = tmp.X - (int)(this.parent.RightLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point RightEdgeEnd
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y + this.rectangle.Height);
				tmp.X = tmp.X - (int)(this.parent.RightLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point BottomEdgeStart
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X, this.rectangle.Location.Y + this.rectangle.Height);
				tmp.Y = tmp.Y - (int)(this.parent.BottomLineStyle.Width / 2);
				return tmp;
			}
		}

		public Point BottomEdgeEnd
		{
			get
			{
				Point tmp = new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y + this.rectangle.Height);
				tmp.Y = tmp.Y - (int)(this.parent.BottomLineStyle.Width / 2);
				return tmp;
			}
		}

		/// <summary>
		/// Corner points are not inset, so they stay on the outer rectangle even when the edges
		/// move in.
		/// </summary>
		public Point TopLeftCorner
		{
			get
			{
                return this.rectangle.Location;
			}
		}

		public Point TopRightCorner
		{
			get
			{
                return new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y);
			}
		}

		public Point BottomLeftCorner
		{
			get
			{
                return new Point(this.rectangle.Location.X, this.rectangle.Location.Y + this.rectangle.Height);
			}
		}

		public Point BottomRightCorner
		{
			get
			{
                return new Point(this.rectangle.Location.X + this.rectangle.Width, this.rectangle.Location.Y + this.rectangle.Height);
			}
		}
		#endregion Properties

	}
}
