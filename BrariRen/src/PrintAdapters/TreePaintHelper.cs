namespace BrariRen.PrintAdapters
{
	#region enumerations
	public enum TreeLineElements
	{
		OnlyChild,
		FirstChild,
		MiddleChild,
		LastChild,
		NoChild,
		None
	}

	public enum TreePlusMinusElements
	{
		Plus = 1,
		Minus = 2,
		None = 3
	}
	#endregion

	/// <summary>
	/// Summary description for TreeNodePainter.
	/// </summary>
	internal partial class TreeNodePainter
	{
		#region member variables
		private TreeViewAdapter m_owner;
		private System.Windows.Forms.TreeNode m_node;
		private int m_level;
		private System.Drawing.Font m_font;
		private System.Drawing.Color m_color;
		#endregion

		#region constructor
		public TreeNodePainter(TreeViewAdapter owner, System.Windows.Forms.TreeNode node, int level)
		{
			m_owner = owner;
			m_node = node;
			m_level = level;
			m_font = node.NodeFont != null ? node.NodeFont : node.TreeView.Font;
			m_color = node.ForeColor != System.Drawing.Color.Empty ? node.ForeColor : node.TreeView.ForeColor;
		}
		#endregion

		#region accessors
        public System.Windows.Forms.TreeNode Node
		{
			get { return m_node; }
			set { m_node = value; }
		}

		public int Level
		{
			get { return m_level; }
			set { m_level = value; }
		}
		#endregion

		#region public routines
		// Draws the node's line at location: indent, connector with its +/- box, check box and
		// text. Returns the right edge of the text.
		public int Draw(System.Drawing.Graphics g, System.Drawing.Point location)
		{
			System.Windows.Forms.TreeView tree = m_node.TreeView;
			using(System.Drawing.Brush brush = new System.Drawing.SolidBrush(m_color))
			{
				DrawIndent(g, ref location, brush);

				if(m_level > 0 || tree.ShowRootLines)
				{
					TreePlusMinusElements plusMinus = TreePlusMinusElements.None;
					if(tree.ShowPlusMinus && m_node.Nodes.Count > 0)
					{
						plusMinus = (m_owner.TreeExpanded || m_node.IsExpanded) ? TreePlusMinusElements.Minus : TreePlusMinusElements.Plus;
					}
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(location, new System.Drawing.Size(tree.Indent, tree.ItemHeight));
					DrawLine(g, r, brush, tree.ShowLines ? LineElement() : TreeLineElements.None, plusMinus);
					location.X += tree.Indent;
				}

				if(tree.CheckBoxes)
				{
					int size = System.Math.Min(13, tree.ItemHeight);
					DrawCheckBox(g, new System.Drawing.Rectangle(location.X, location.Y + (tree.ItemHeight - size) / 2, size, size), brush);
					location.X += size + 3;
				}

				System.Drawing.SizeF text = g.MeasureString(m_node.Text, m_font);
				g.DrawString(m_node.Text, m_font, brush, location.X, location.Y + (tree.ItemHeight - text.Height) / 2);
				return location.X + (int)System.Math.Ceiling(text.Width);
			}
		}
		#endregion

		#region protected routines
		// The connector of a node: the first root has nothing above it, and a node with no
		// later sibling has nothing below it.
		protected TreeLineElements LineElement()
		{
			bool first = m_node.Parent == null && m_node.PrevNode == null;
			if(m_node.NextNode != null)
				return first ? TreeLineElements.FirstChild : TreeLineElements.MiddleChild;
			return first ? TreeLineElements.OnlyChild : TreeLineElements.LastChild;
		}

		// Answers whether the ancestor drawn in the column levels up from node (node itself
		// when levels is 1) is the last of its siblings, so no line passes down that column.
		protected bool IsLastSibling(int levels, System.Windows.Forms.TreeNode node)
		{
			for(int i = 1; i < levels; i++)
			{
				node = node.Parent;
			}
			return node.NextNode == null;
		}

		// This routine draws the indent lines for the node
		// and moves the location passed as parameter
		// past the indent.
		protected virtual void DrawIndent(System.Drawing.Graphics g, ref System.Drawing.Point location, System.Drawing.Brush brush)
		{
			System.Windows.Forms.TreeView tree = m_node.TreeView;

			if(tree.ShowLines)
			{
				for(int i = 0; i < m_level; i++)
				{
					// The sibling check walks from the node's parent, with m_level - i giving how
					// many levels up the column sits.
					bool lastSibling = IsLastSibling(m_level - i, m_node.Parent);

					System.Drawing.Rectangle r = new System.Drawing.Rectangle(location, new System.Drawing.Size(tree.Indent, tree.ItemHeight));
					// Column 0 gets a line only when root lines are shown; deeper columns always
					// may.
					if((i == 0 && tree.ShowRootLines)
						|| i > 0)
					{
						// A vertical pass-through line is drawn only where the ancestor in that
						// column has a later sibling.
						if(!lastSibling)
						{
							DrawLine(g, r, brush, TreeLineElements.NoChild, TreePlusMinusElements.None);
						}
					}

					// Each column advances by exactly tree.Indent, so with lines on or off the
					// total shift is m_level * Indent.
					location.X += r.Width;
				}
			}
			else
			{
				location.X += m_level * tree.Indent;
			}
		}

		protected virtual void DrawCheckBox(System.Drawing.Graphics g, System.Drawing.Rectangle r, System.Drawing.Brush brush)
		{
			System.Windows.Forms.ControlPaint.DrawCheckBox(g, r, m_node.Checked ? System.Windows.Forms.ButtonState.Checked : System.Windows.Forms.ButtonState.Normal);
		}

		protected virtual void DrawLine(System.Drawing.Graphics g, System.Drawing.Rectangle r, System.Drawing.Brush brush, TreeLineElements treeLineElements, TreePlusMinusElements plusMinusElements)
		{
			System.Windows.Forms.TreeView tree = m_node.TreeView;

			// This member indicates that there's an item or subitem drawn after this one, which
			// will need to have a line drawn through it, vertically.
			bool verticalMember = false;

			// This member indicates that there's an item or child that has been drawn
			// before this one, so that this item will need to have a line pointing to it.
			bool horizontalMember = false;

			// This member indicates whether or not there's a sibling item or child
			// right after this one, that will need to have a line pointing to it.
			bool nextMember = false;
			// NoChild sets vertical and horizontal but not next, giving a full-height vertical
			// line with no horizontal stub.
			verticalMember = treeLineElements == TreeLineElements.MiddleChild || treeLineElements == TreeLineElements.LastChild || treeLineElements == TreeLineElements.NoChild;
			horizontalMember = treeLineElements == TreeLineElements.MiddleChild || treeLineElements == TreeLineElements.FirstChild || treeLineElements == TreeLineElements.NoChild;
			nextMember = treeLineElements == TreeLineElements.MiddleChild || treeLineElements == TreeLineElements.FirstChild || treeLineElements == TreeLineElements.LastChild;

			// moves the coordinates to the rectangle where the lines take place
			g.TranslateTransform(r.Location.X, r.Location.Y);
            
			// calculates the mid-points.
			int middleX = r.Width / 2;
			// Integer halves: with ItemHeight 17 the midpoint is 8.
			int middleY = r.Height / 2;

			// Creates the pen that will be used for the drawing of the line pieces
            System.Drawing.Pen linePen = new System.Drawing.Pen(m_color);
            linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			if(verticalMember) // draws one line running vertically
			{
				g.DrawLine(linePen, middleX, 0, middleX, middleY);
			}

			if(horizontalMember) // the line cuts the middle of the vertical line
			{
				g.DrawLine(linePen, middleX, middleY, middleX, r.Height);
			}

			if(nextMember) // there's an item or child after this one, wo the line passes all the way through it.
			{
				g.DrawLine(linePen, middleX, middleY, r.Width, middleY);
			}

			// draws the + and - elements if that's the case.
			if(plusMinusElements != TreePlusMinusElements.None)
			{
				// Calculate the variables used in both the positive and negative elements

				// The variable that contains the size of the element as a whole.
				int plusminusSize = (System.Math.Min(tree.ItemHeight, tree.Indent) - 2) / 2;
				// The box never gets smaller than 12, so with Indent 19 and ItemHeight 16 the
				// formula gives 7 and 12 is used, wider than half the cell.
				if(plusminusSize < 12)
					plusminusSize = 12;

				// Distance from the length between the position in x and the car (+ or -).
				int plusminusGap = plusminusSize / 6;

				// Position of the sign element in the middle of the lines. Top Left corner.
				int plusminusX = middleX - (plusminusSize / 2);
				int plusminusY = middleY - (plusminusSize / 2);

				// Elements used for filling the element and drawing a border
                g.FillRectangle(System.Drawing.Brushes.White, plusminusX, plusminusY, plusminusSize, plusminusSize);

                // The box border is solid, unlike the dotted connecting lines.
                linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                g.DrawRectangle(linePen, plusminusX, plusminusY, plusminusSize, plusminusSize);

                // The border pen is released here because a new pen in the text colour replaces it
                // for the sign.
                linePen.Dispose();

                linePen = new System.Drawing.Pen(tree.ForeColor);
                linePen.Width = plusminusGap - 1;

				if(plusMinusElements == TreePlusMinusElements.Plus)
				{
					// Horizontal Symbol
					g.DrawLine(linePen, 
						plusminusX + plusminusGap, middleY, // top left
						plusminusX + plusminusSize - plusminusGap, middleY); // top right

					// Vertical Symbol
					g.DrawLine(linePen, 
						middleX, plusminusY + plusminusGap, // top left
						middleX, plusminusY + plusminusSize - plusminusGap); // top right
				}
				else
				{
					// Horizontal Symbol

					g.DrawLine(linePen, 
						plusminusX + plusminusGap, middleY, // top left
						plusminusX + plusminusSize - plusminusGap, middleY); // top right
				}
			}            

            // Destroy all the objects that were used.
            linePen.Dispose();

			// restores the coordinates settings.
			g.TranslateTransform(-r.Location.X, -r.Location.Y);
		}		
		#endregion
	}
}
