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
		private ArrayList trrs;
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
            this.trrs = new ArrayList();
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
			get{ return this.trrs; }
		}
	}
}
