using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BrariRen.Printing;
using BrariRen.Licensing;
namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Implements a PrintDocument to control printing a RichTextBox.
	/// </summary>
	[LicenseProvider(typeof(BrariRen.Licensing.ELNEROLicenseProvider))]
	[ToolboxItemFilter("System.Windows.Forms",ToolboxItemFilterType.Allow )]
	[ToolboxBitmap(typeof(PrintRichTextBox))]
	public class PrintRichTextBox : PrintDocument, ICustDlg, IPrintChaining
	{
        /// <summary>
        /// The container is created in InitializeComponent and is not disposed in Dispose.
        /// </summary>
        private Container components = null;
		private System.Windows.Forms.RichTextBox _richtextbox = null;
		/// <summary>
		/// This starts with an adapter bound to no control; it is replaced whenever
		/// RichTextBoxControl is set.
		/// </summary>
		private RichTextBoxAdapter _adapter = new RichTextBoxAdapter(null);
		private BrariRen.Drawing.BorderStyle _borderstyles = null;

        private ELNEROLicense License = null;

		#region NULL Constructors
		/// <summary>
		/// Initializes a new instance of the PrintRichTextBox class.
		/// </summary>
		/// <param name="container">For support with the Forms edit window</param>
		public PrintRichTextBox(System.ComponentModel.IContainer container)
		{
            // Validation throws if no valid licence is granted, so the object is never added to
            // the container or initialised without one.
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintRichTextBox), this);
            ///
			/// For supporting with the Windows.Forms.Design, whereby the
			/// Document is added to a container by the time the Windows.Forms DesignTime
			/// engine properly sets all the properties, as opposed to doing it after implementation
			/// or during runtime.
			///
			if(container != null)
				container.Add(this);
			InitializeComponent();
			// The border style is created after InitializeComponent; Draw needs it.
			this._borderstyles = new BrariRen.Drawing.BorderStyle();
		}

		/// <summary>
		/// Default Contstructor
		/// </summary>
		public PrintRichTextBox()
		{
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintRichTextBox), this);
            InitializeComponent();
			this._borderstyles = new BrariRen.Drawing.BorderStyle();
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
        public PrintRichTextBox(bool register)
        {
            // This constructor leaves License and components null.
            if (register)
            {
                ELNEROLicenseProvider p = new ELNEROLicenseProvider();
                p.GetLicense(null, typeof(PrintRichTextBox), this, false);
            }
            this._borderstyles = new BrariRen.Drawing.BorderStyle();

        }
		#endregion NULL Constructors

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

		#region RichTextBox-specific property
		/// <summary>
		/// The RichTextBox control to be printed.
		/// </summary>
		[Description("The RichTextBox control to be printed.")]
		public System.Windows.Forms.RichTextBox RichTextBoxControl
		{
			get{ return this._richtextbox; }
			set
			{
				this._richtextbox = value;
				// Each assignment starts a new adapter, so any printing position from an earlier
				// job is dropped.
				this._adapter = new RichTextBoxAdapter(this._richtextbox);
			}
		}
		#endregion RichTextBox-specific property

		#region Custom Properties
		/// <summary>
		/// Specifies the Border Styles for each page of output. This must be set before each print.
		/// </summary>
		public BrariRen.Drawing.BorderStyle BorderStyles
		{
			get{ return this._borderstyles;	}
			// Setting this to null makes Draw throw.
			set{ this._borderstyles = value; }
		}
		#endregion Custom Properties

		#region Methods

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
        /// PrintRichTextBox printrtb1;
        /// 
        /// while (hasmorepages)
        /// {
        ///       Rectangle rused, page, margins;
        ///       page = this.e.PageBounds;
        ///       margins = this.e.MarginBounds;
        ///       hasmorepages = false;
        ///       printrtb1.Draw(this.CreateGraphics(), page, margins, out rused, out hasmorepages);
        /// }
        /// </remarks>
        [Description("Render a portion of the tree into the given Rectangle. Call this function again with the next pages' rectangle to print the next set of nodes into it.")]
		public void Draw(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
		{
			// The border is drawn around the full margins first, and the text is then laid out
			// inside the margins less the border widths.
			this._borderstyles.Draw(g, margins);
			// The adapter continues from where the previous call stopped, so calls must come in
			// page order after a Reset.
			this._adapter.DrawPage(g, page, this._borderstyles.SubtractBorders(margins), out rused, out hasmorepages);
		}
		#endregion Methods

		#region (final)overrides
		/// <summary>
		/// This corresponds to the PrintDocument.PrintPage event
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			bool hasmorepages = false;
			this.Draw(e.Graphics, e.PageBounds, e.MarginBounds, out Rectangle used, out hasmorepages);
			// PrintDocument keeps raising PrintPage while this is true.
			e.HasMorePages = hasmorepages;
			base.OnPrintPage(e);
		}

		/// <summary>
		/// (This is final) -> tells the PrintMrg to reset the DOCUMENT to pagenumber one, and start from there
		/// note: this corresponds to the PrintDocument.BeginPrint event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
            // Resetting sets the text position back to the start so that each job prints from the
            // first character.
            this._adapter.Reset();
            base.OnBeginPrint(e);
		}

        protected override void Dispose(bool disposing)
        {
            // The licence is released only on an explicit Dispose, not from a finaliser.
            if (disposing && License != null)
            {
                License.Dispose();
                License = null;

            }

            base.Dispose(disposing);
        }

		#endregion (final)overrides

		#region IPrintChaining Members
		/// <summary>
		/// Implements IPrintChaining.ChainBeginPrint
		/// </summary>
		public void ChainBeginPrint(PrintDocument pd, PrintEventArgs e)
		{
			if(pd == null)
			{
				throw new NullReferenceException("Reference to calling PrintDocument must be passed, when chaining " +
					"to subsequent IPrintChaining.ChainBeginPrint calls.");
			}
			
			// Using the caller's controller and settings makes these pages part of the caller's
			// print job.
			this.PrintController = pd.PrintController;
			this.PrinterSettings = pd.PrinterSettings;
			this.OnBeginPrint(e);

		}

		/// <summary>
		/// Implements IPrintChaining.ChainPrintPage
		/// </summary>
		/// <param name="e"></param>
		public void ChainPrintPage(PrintPageEventArgs e)
		{
			// OnPrintPage draws the page through the adapter and then raises PrintPage.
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
        public Color GetDlgBackCol()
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
            // Each call creates a new Icon, which the caller must dispose.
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
    }

}
