using System.Collections;
using System.Windows.Forms;
namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// A printing adapter for drawing TreeView contents to printers.
	/// </summary>
	internal class TreeViewAdapter : PrintAdapterBase
	{
		#region - properties -
		private ArrayList rootnodes;
		private ArrayList printnodes;
		private bool showexp = true;
		private int nodeindex;
		private bool drawing;
		private bool autodetectroots = true;
		#endregion - properties -

		public TreeViewAdapter(TreeView tview, bool showexpand)
		{
			this.Control = tview;
			this.showexp = showexpand;
            // The root list starts empty, and a new adapter never inherits roots from an earlier
            // one.
            this.rootnodes = new ArrayList();
		}

		public bool TreeExpanded
		{
			get{ return this.showexp; }
			set{ this.showexp = value; }
		}

		public bool AutoDetectRootNodes
		{
			get{ return this.autodetectroots; }
			set
			{
				// The reset happens before the value changes, so the change always takes effect
				// from the first node.
				this.Reset();
				this.autodetectroots = value;
			}
		}

		public ArrayList RootNodes
		{
			get{ return this.rootnodes; }
		}

		/// <summary>
		/// Goes back to the first node for a new print job.
		/// </summary>
		public override void Reset()
		{
			this.nodeindex = 0;
			this.drawing = false;
		}

		/// <summary>
		/// Draws one line per node from the top of margins, continuing from the last node drawn.
		/// </summary>
		public override void DrawPage(System.Drawing.Graphics g, System.Drawing.Rectangle page, System.Drawing.Rectangle margins, out System.Drawing.Rectangle rused, out bool hasmorepages)
		{
			TreeView tree = (TreeView)this.Control;
			if (!this.drawing)
			{
				// The nodes to print are listed once per job, in the order the tree shows them.
				this.printnodes = new ArrayList();
				foreach (TreeNode node in this.autodetectroots ? (IEnumerable)tree.Nodes : this.rootnodes)
				{
					this.AddPrintNodes(node);
				}
				this.drawing = true;
			}

			System.Drawing.Point location = margins.Location;
			int right = margins.Left;
			// Each page takes at least one node, so a page shorter than a line still advances.
			while (this.nodeindex < this.printnodes.Count
				&& (location.Y + tree.ItemHeight <= margins.Bottom || location.Y == margins.Top))
			{
				TreeNodePainter painter = (TreeNodePainter)this.printnodes[this.nodeindex];
				right = System.Math.Max(right, painter.Draw(g, location));
				location.Y += tree.ItemHeight;
				this.nodeindex++;
			}

			hasmorepages = this.nodeindex < this.printnodes.Count;
			rused = new System.Drawing.Rectangle(margins.Left, margins.Top, right - margins.Left, location.Y - margins.Top);
			if (!hasmorepages)
			{
				this.Reset();
			}
		}

		private void AddPrintNodes(TreeNode node)
		{
			this.printnodes.Add(new TreeNodePainter(this, node, node.Level));
			if (this.showexp || node.IsExpanded)
			{
				foreach (TreeNode child in node.Nodes)
				{
					this.AddPrintNodes(child);
				}
			}
		}
	}
}
