namespace BrariRen.PrintAdapters
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using BrariRen.Printing;
	using System.Collections;

	/// <summary>
	/// Prints a list of chained documents after the master document, within the master's single
	/// print job.
	/// </summary>
	[ToolboxItem(false)]
 	[DesignTimeVisible(false) ]
	public class PageManager : System.ComponentModel.Component
	{
		public PageManager(System.ComponentModel.IContainer container) : base()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
			InitializeComponent();
		}

		public PageManager()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		#region implementation

		private PrintDocument currentDocument= null;	// current IPrintChaining being processed
		private int currentChainIndex= 0;	// current index we're on
		private bool chainBeginPrintCalled= false;
		private System.ComponentModel.Container components = null;
		private ArrayList chainedDocumentslist = null;  // PrintDocuments to print
		private PrintDocument masterDocument = null;	// refers to the calling PrintDocument

		public System.Collections.ArrayList ChainedDocuments
		{
			get{ return chainedDocumentslist; }
			set{ chainedDocumentslist= value; }
		}

		public PrintDocument MasterDocument
		{
			get{ return masterDocument; } 
			set{ masterDocument= value; }
		}

		/// <summary>
		/// PrintPage handler for the master document. It must be attached after the master's own
		/// OnPrintPage runs so that e.HasMorePages reflects the master's pages.
		/// </summary>
		public void ChainPages(object sender, PrintPageEventArgs e)
		{
			masterDocument= (PrintDocument)sender;

			// this only gets maipulated by this class. 
			// to start things off, we set it here.
			if( currentDocument == null )
			{
				currentDocument= masterDocument;
			}

			// the master document still has pages of its own. Allow printing
			if( e.HasMorePages && currentDocument == masterDocument )
			{
				return;
			}

			// the master document is done, set up the chaining call
			if( currentDocument == masterDocument )
			{
				// With nothing chained the job ends with the master's last page.
				if( chainedDocumentslist == null || chainedDocumentslist.Count == 0 )
				{
					currentDocument= null;
					return;
				}

				// This page event is only used for switching. HasMorePages is forced to true so
				// the next page event starts the first chained document.
				currentChainIndex= 0;
				currentDocument= (PrintDocument)chainedDocumentslist[currentChainIndex];
				e.HasMorePages = true;

				return;
			}

			// now perfor the chain call
			IPrintChaining chainDoc = currentDocument as IPrintChaining;

			if( chainDoc != null )
			{
				PrintEventArgs printArgs= new PrintEventArgs();
				printArgs.Cancel=false;

				// The begin call runs once for each chained document, on its first page, and
				// reuses the master's controller and printer settings.
				if( !chainBeginPrintCalled )
				{
					// pass in the masters reference to print controller
					// and such.  Allows our chained documents to have
					// an identical print controller
					chainDoc.ChainBeginPrint(masterDocument, printArgs);
					chainBeginPrintCalled = true;
				}

				if( !printArgs.Cancel )
				{
					chainDoc.ChainPrintPage(e);
				}

				// The end call runs once, after the document's last page, and only when the page
				// was not cancelled.
				if( !e.Cancel && !e.HasMorePages )
				{
					chainDoc.ChainEndPrint(printArgs);
				}

				if( !e.HasMorePages )
				{
					currentChainIndex += 1;
					if( currentChainIndex < chainedDocumentslist.Count )
					{
						currentDocument = (PrintDocument)chainedDocumentslist[currentChainIndex];
						chainBeginPrintCalled= false;
						e.HasMorePages = true;
					}
					else
					{
						// Once the whole chain is done, currentDocument is cleared so the next job
						// starts again from the master.
						currentDocument= null;
						e.HasMorePages = false;
					}
				}
			}
		}

		/// <summary>
		/// Use after all pages are printed and PrintDocument.Print() is called again.
		/// </summary>
		public void Reset()
		{
			currentDocument= null;
			chainBeginPrintCalled= false;
			currentChainIndex= 0;
			// Reset also replaces the chained list with an empty one, so the documents must be
			// added again after each reset.
			chainedDocumentslist = new ArrayList();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

	}
}
