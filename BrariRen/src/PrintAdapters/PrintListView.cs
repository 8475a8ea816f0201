using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BrariRen.Printing;		
using BrariRen.Drawing;
using BrariRen.Licensing;
namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Implements a PrintDocument to control printing a ListView.
	/// </summary>
	[LicenseProvider(typeof(BrariRen.Licensing.ELNEROLicenseProvider))]
	[ToolboxItemFilter("System.Windows.Forms",ToolboxItemFilterType.Allow )]
	[ToolboxBitmap(typeof(PrintListView))]
	public class PrintListView : PrintDocument, ICustDlg, IPrintChaining, ISupportInitialize
	{
        /// <summary>
        /// The container is created in InitializeComponent and is not disposed anywhere in this
        /// class.
        /// </summary>
        private Container components = null;
		private System.Windows.Forms.ListView _listview = null;
		private ListViewAdapter _printview = null;
        private TableStyle _tablestyle = new TableStyle();
		private bool _custstyle = false;
		/// <summary>
		/// True while Draw has pages left to print.
		/// </summary>
		private bool _drawing = false;

        /// <summary>
        /// Holds the licence granted at construction; stays null when the bool constructor is used.
        /// </summary>
        private ELNEROLicense License = null;

		#region NULL Constructors
		/// <summary>
		/// Initializes a new instance of the PrintListView class.
		/// </summary>
		/// <param name="container">For support with the Forms edit window</param>
		public PrintListView(System.ComponentModel.IContainer container)
		{
            // Validation throws if no valid licence is granted, so the object is never added to
            // the container or initialised without one.
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintListView), this);
            ///
			/// For supporting with the Windows.Forms.Design, whereby the
			/// Document is added to a container by the time the Windows.Forms DesignTime
			/// engine properly sets all the properties, as opposed to doing it after implementation
			/// or during runtime.
			///
			if(container != null)
				container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Default Contstructor
		/// </summary>
		public PrintListView()
		{
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintListView), this);
            InitializeComponent();
		}

        /// <summary>
        /// Use this constructor to validate the license in the form it is instantiated.
        /// </summary>
        /// <param name="register"></param>
        /// <remarks>
        /// Due to the way visual studio instantiates its classes, after calling the 
        /// EditLicense function, the license does not validate properly as it is being 
        /// validated on a copy of the instance, so we will use this to force the validation
        /// on this instance.
        /// </remarks>
        public PrintListView(bool register)
        {
            // This constructor skips LicenseManager.Validate and InitializeComponent, so License
            // and components both stay null.
            if (register)
            {
                ELNEROLicenseProvider p = new ELNEROLicenseProvider();
                // The licence returned here is not stored on this instance.
                p.GetLicense(null, typeof(PrintListView), this, false);
            }

        }
		#endregion NULL Constructors

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }



		#region (final)overrides
		/// <summary>
		/// (This is final) -> tells the IPrintChaining interface: Please register this
		/// object to modify the StandardPrintController
		/// note: this corresponds to the PrintDocument.BeginPrint event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			// A fresh adapter is built for each print job, so each job starts from the first row
			// and uses the current ListView and style.
			this._printview = new ListViewAdapter(this._listview, this._tablestyle);

			// A custom style is left as it is; otherwise the style is rebuilt from the ListView's
			// columns and first item each time.
			if(!this.CustomStyle)
			{
				// LoadTableStyle uses _printview, so the adapter must be created before this call.
				this.LoadTableStyle();
			}
			
			base.OnBeginPrint (e);
		}

		/// <summary>
		/// This corresponds to the PrintDocument.PrintPage event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			// The unused area is discarded here; only Draw uses it to place the page border.
			Rectangle remainder;
            bool bMorePages = false;
			this._printview.DrawPage(  e.Graphics,
									 e.PageBounds,
									 e.MarginBounds, 
									 out remainder, out bMorePages		);

			// PrintDocument keeps raising PrintPage while this is true, so the adapter must report
			// false once the last row is printed.
			e.HasMorePages = bMorePages;

			base.OnPrintPage (e);
		}
		#endregion (final)overrides

		/// <summary>
		/// Render a portion of the tree into the given Rectangle. Call this function again 
		/// with the next pages' rectangle to print the next set of nodes into it.
		/// </summary>
		/// <param name="g">Graphics Object to draw to</param>
		/// <param name="page">Rectangle respresenting the page area</param>
		/// <param name="margins">Rectangle representing the margins for the page</param>
		/// <param name="rused">Rectangle representing the area to be used</param>
		/// <param name="hasmorepages">Whether or not the document has been completely printed</param>
        /// <remarks>
        /// Use this to manually draw the printout like this:
        ///
        /// PrintListView printlistview1;
        /// 
        /// while (hasmorepages)
        /// {
        ///       Rectangle rused, page, margins;
        ///       page = this.e.PageBounds;
        ///       margins = this.e.MarginBounds;
        ///       hasmorepages = false;
        ///       printlistview1.Draw(this.CreateGraphics(), page, margins, out rused, out hasmorepages);
        /// }
        /// </remarks>
        [Description("Render a portion of the tree into the given Rectangle. Call this function again with the next pages' rectangle to print the next set of nodes into it.")]
		public void Draw(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
		{
			// The adapter is rebuilt only for the first page, so the next calls continue from the
			// row the previous page stopped at.
			if(!this._drawing)
				this._printview = new ListViewAdapter(this._listview, this._tablestyle);

			if(!this._drawing && !this.CustomStyle)
			{
				this.LoadTableStyle();
			}
			
			// The table is laid out inside the margins less the border widths, so the border drawn
			// after it does not overlap the rows.
			this._printview.DrawPage(g, page, this.TableStyle.BorderStyle.SubtractBorders(margins), out rused, out hasmorepages);
			this._drawing = hasmorepages;
            // The border is drawn around the area the table actually used, not the whole margin
            // area, so it follows the printed content.
            this.TableStyle.BorderStyle.Draw(g, rused);
		}

		/// <summary>
		/// Shows the Default TableStyle Editor
		/// </summary>
		/// <remarks>
		/// This needs to be modal, as we cannot edit the style other than through the UITypeEditor
		/// while the user is selecting a ListView to print.
		/// You can pass this to the PrintPreviewDialog via Document.TableStyle
		/// to get the same effect.
		/// </remarks>
		public void EditStyle()
		{
			// The editor is used only when it reports a modal style, because a drop-down editor
			// would need a designer host to show it.
			TableStyleEditor ed = new TableStyleEditor();
			if(ed.GetEditStyle(null) == UITypeEditorEditStyle.Modal)
			{
                System.ComponentModel.Design.ServiceContainer services = new System.ComponentModel.Design.ServiceContainer();
				// The runtime context stands in for the designer's editor service so that the
				// editor can run outside Visual Studio.
				BrariRen.Drawing.Design.RuntimeContext context = new BrariRen.Drawing.Design.RuntimeContext(null, null);
				services.AddService(typeof(IWindowsFormsEditorService), context);
				// If the editor returns something other than a TableStyle, the style becomes null.
				this._tablestyle = ed.EditValue(context, services, this._tablestyle) as TableStyle;
			}
			else
			{
				MessageBox.Show("This editor cannot be started modally.");
			}
		}

		/// <summary>
		/// A helper function to load the table style from the ListViewControl.
		/// </summary>
		private void LoadTableStyle()
		{
			// Without a ListView the existing style is kept unchanged.
			if(this._listview != null)
			{
				// ApplyTableStyle clears the style's columns and row styles first, so any edits
				// made to this style are replaced.
				this._printview.ApplyTableStyle(this._listview, this._tablestyle);
				// The name in brackets marks the style as derived from this ListView.
				this._tablestyle.Name = "(" + this._listview.Name + ")";
			}		
		}


		#region IPrintChaining Members
		/// <summary>
		/// Implements IPrintChaining.ChainBeginPrint
		/// </summary>
		public void ChainBeginPrint(PrintDocument pd, PrintEventArgs e)
		{
			// Only a null document is rejected; e may be passed through as null.
			if(pd == null)
			{
				throw new NullReferenceException("Reference to calling PrintDocument must be passed, when chaining " +
					"to subsequent IPrintChaining.ChainBeginPrint calls.");
			}
			
			// Taking the caller's controller and settings lets this document print its pages into
			// the caller's job rather than start its own.
			this.PrintController = pd.PrintController;
			this.PrinterSettings = pd.PrinterSettings;
			// OnBeginPrint is called directly, so the BeginPrint event of this document is raised
			// inside the chained job.
			this.OnBeginPrint(e);

		}

		/// <summary>
		/// Implements IPrintChaining.ChainPrintPage
		/// </summary>
		/// <param name="e"></param>
		public void ChainPrintPage(PrintPageEventArgs e)
		{
			this.OnPrintPage(e);
		}


		/// <summary>
		/// Implements IPrintChaining.ChainEndPrint
		/// </summary>
		/// <param name="e"></param>
		public void ChainEndPrint(PrintEventArgs e)
		{
			this.OnEndPrint(e);
		}
		#endregion

        #region ICustDlg Members

        /// <summary>
        /// ICustDlg.GetDlgBackCol
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.Drawing.Color GetDlgBackCol()
        {
            return System.Drawing.Color.White;
        }


        /// <summary>
        /// ICustDlg.GetIcon
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Icon GetIcon()
        {
            // Each call creates a new Icon, which the caller must dispose. The resource name must
            // match the embedded file exactly, or the stream is null.
            return new Icon(this.GetType().Module.Assembly.GetManifestResourceStream("BrariRen.PrintAdapters.tmglogo.ico"));
        }

        /// <summary>
        /// ICustDlg.GetLogo
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Bitmap GetLogo()
        {
            // Each call creates a new Bitmap, which the caller must dispose.
            return new Bitmap(this.GetType().Module.Assembly.GetManifestResourceStream("BrariRen.PrintAdapters.printadapters title.gif"));
        }

        /// <summary>
        /// ICustDlg.GetLogoBackCol
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color GetLogoBackCol()
        {
            return System.Drawing.Color.FromArgb(222, 231, 237);
        }

        /// <summary>
        /// ICustDlg.GetProductUri
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Uri GetProductUri()
        {
            return new Uri("http://www.productsite.example");
        }

        #endregion

		#region Custom Properties
		/// <summary>
		/// Specifies the ListView to print.
		/// </summary>
		[Category("Data")]
		[Description("Specifies the source of data for the component.")]
		[DefaultValue((System.Windows.Forms.ListView)null)]
		[ImmutableObject(true)]
		public System.Windows.Forms.ListView ListViewControl
		{
			get{ return this._listview; }
			// Setting the control does not rebuild the adapter; the new control is used from the
			// next BeginPrint, Draw or EndInit.
			set{ this._listview = value; }
		}

		/// <summary>
		/// Specifies the TableStyle to use when printing the ListView.
		/// </summary>
		[Category("Appearance")]
		[Description("Specifies the TableStyle to use when printing the ListView.")]
		[DefaultValue((BrariRen.PrintAdapters.TableStyle)null)]
		public BrariRen.PrintAdapters.TableStyle TableStyle
		{
			get{ return this._tablestyle; }
			// Setting the style to null makes the next print, Draw or EndInit fail when the style
			// is used.
			set{ this._tablestyle = value; }
		}

		/// <summary>
		/// Specifies whether the PrintListView has been set with a CustomStyle
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool CustomStyle
		{
			get{ return this._custstyle; }
			set{ this._custstyle = value; }
		}
		#endregion Custom Properties

        #region ISupportInitialize Members

        /// <summary>
        /// Implements ISupportInitialize.Begin;
        /// </summary>
        public void BeginInit() { }

        /// <summary>
        /// Impliemnts ISupportInitialize.End;
        /// </summary>
        public void EndInit()
        {
            this._printview = new ListViewAdapter(this._listview, this._tablestyle);
            // A style still named "(default)" is reloaded from the ListView even when CustomStyle
            // is set, so a style that was never edited follows the control.
            if (!this.CustomStyle || this._tablestyle.Name == TableStyle.DefaultStyleName)
            {
                this.LoadTableStyle();
            }
        }

        #endregion
    }
}
