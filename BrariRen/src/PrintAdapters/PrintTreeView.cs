using System;
using System.Collections;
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
    /// Implements a PrintDocument to control printing a TreeView.
    /// </summary>
    [LicenseProvider(typeof(BrariRen.Licensing.ELNEROLicenseProvider))]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
    [ToolboxBitmap(typeof(PrintTreeView))]
    public class PrintTreeView : PrintDocument, ICustDlg, IPrintChaining
    {
        private System.Windows.Forms.TreeView _treeview = null;
        /// <summary>
        /// This starts with an adapter bound to no control, shown expanded; it is replaced when
        /// TreeViewControl is set.
        /// </summary>
        private TreeViewAdapter _printadapter = new TreeViewAdapter(null, true);
        private bool _printexpanded = true;
        /// <summary>
        /// Created by every constructor; Draw needs it.
        /// </summary>
        private BrariRen.Drawing.BorderStyle _borderstyles = null;
        private Container components = null;

        private ELNEROLicense License = null;

        #region NULL Constructors
        /// <summary>
        /// Initializes a new instance of the PrintTreeView class.
        /// </summary>
        /// <param name="container">For support with the Forms edit window</param>
        public PrintTreeView(System.ComponentModel.IContainer container)
        {
            // Validation throws if no valid licence is granted, so the object is never added to
            // the container or initialised without one.
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintTreeView), this);
            ///
            /// For supporting with the Windows.Forms.Design, whereby the
            /// Document is added to a container by the time the Windows.Forms DesignTime
            /// engine properly sets all the properties, as opposed to doing it after implementation
            /// or during runtime.
            ///
            if (container != null)
                container.Add(this);
            InitializeComponent();
            // Created after InitializeComponent; Draw needs this to be set.
            this._borderstyles = new BrariRen.Drawing.BorderStyle();
        }

        /// <summary>
        /// Default Contstructor
        /// </summary>
        public PrintTreeView()
        {
            License = (ELNEROLicense)LicenseManager.Validate(typeof(PrintTreeView), this);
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
        public PrintTreeView(bool register)
        {
            // This constructor leaves License and components null.
            if (register)
            {
                ELNEROLicenseProvider p = new ELNEROLicenseProvider();
                p.GetLicense(null, typeof(PrintTreeView), this, false);
            }
            this._borderstyles = new BrariRen.Drawing.BorderStyle();

        }
        #endregion NULL Constructors

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

        #region TreeView-specific property
        /// <summary>
        /// The TreeView control to be printed.
        /// </summary>
        [Description("The TreeView control to be printed.")]
        public System.Windows.Forms.TreeView TreeViewControl
        {
            get { return this._treeview; }
            // A new adapter takes the current expand setting, but AutoDetectRootNodes returns to
            // its default of true and RootNodes returns to an empty list.
            set { this._treeview = value; this._printadapter = new TreeViewAdapter(this._treeview, this._printexpanded); }
        }
        #endregion TreeView-specific property

        #region Custom Properties
        /// <summary>
        /// Specifies whether to print the tree in its current state, or to fully expand
        /// every node on the printout.
        /// </summary>
        [DefaultValue(true), Description("Specifies whether to print the tree in its current state, or to fully expand every node on the printout.")]
        public bool PrintTreeExpanded
        {
            get { return this._printexpanded; }
            set
            {
                this._printexpanded = value;

                // Without a tree the value is only stored; it reaches the adapter when
                // TreeViewControl is set.
                if (this._treeview != null)
                {
                    this._printadapter.TreeExpanded = this._printexpanded;
                }
            }
        }

        /// <summary>
        /// Specifies whether root nodes are automatically detected, or are specied by the user.
        /// </summary>
        [DefaultValue(true), Description("Specifies whether root nodes are automatically detected, or are specied by the user.")]
        public bool AutoDetectRootNodes
        {
            get { return this._printadapter.AutoDetectRootNodes; }
            // Changing this resets the adapter's printing position.
            set { this._printadapter.AutoDetectRootNodes = value; }
        }

        /// <summary>
        /// Gets the root nodes collection to be used when rendering the TreeView to a printout.
        /// </summary>
        [Browsable(false), Description("Gets the root nodes collection to be used when rendering the TreeView to a printout.")]
        public ArrayList RootNodes
        {
            // This is the current adapter's list, so entries added here are lost when
            // TreeViewControl is set again.
            get { return this._printadapter.RootNodes; }
        }

        /// <summary>
        /// Specifies the Border Styles for each page of output. This must be set before each print.
        /// </summary>
        public BrariRen.Drawing.BorderStyle BorderStyles
        {
            get { return this._borderstyles; }
            set { this._borderstyles = value; }
        }
        #endregion Custom Properties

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
        /// PrintTreeView printtreeview;
        /// 
        /// while (hasmorepages)
        /// {
        ///       Rectangle rused, page, margins;
        ///       page = this.e.PageBounds;
        ///       margins = this.e.MarginBounds;
        ///       hasmorepages = false;
        ///       printtreeview.Draw(this.CreateGraphics(), page, margins, out rused, out hasmorepages);
        /// }
        /// </remarks>
        [Description("Render a portion of the tree into the given Rectangle. Call this function again with the next pages' rectangle to print the next set of nodes into it.")]
        public void Draw(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
        {
            // The border is drawn around the full margins, and the tree is laid out inside the
            // margins less the border widths.
            this._borderstyles.Draw(g, margins);
            // The adapter continues from the last node it printed, so calls must come in page
            // order after a Reset.
            this._printadapter.DrawPage(g, page, this._borderstyles.SubtractBorders(margins), out rused, out hasmorepages);
        }

        #region (final)overrides
        /// <summary>
        /// This corresponds to the PrintDocument.PrintPage event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            bool hasmorepages = false;
            // The used area is not needed here, because the border has already been drawn inside
            // Draw.
            this.Draw(e.Graphics, e.PageBounds, e.MarginBounds, out Rectangle used, out hasmorepages);
            // PrintDocument keeps raising PrintPage while this is true.
            e.HasMorePages = hasmorepages;
            base.OnPrintPage(e);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // This returns the adapter to the first node for each job.
            this._printadapter.Reset();
            base.OnBeginPrint(e);
        }


        protected override void Dispose(bool disposing)
        {
            // The licence is released only on an explicit Dispose.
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
            if (pd == null)
            {
                throw new NullReferenceException("Reference to calling PrintDocument must be passed, when chaining " +
                    "to subsequent IPrintChaining.ChainBeginPrint calls.");
            }

            // Using the caller's controller and settings makes these pages part of the caller's
            // job.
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
