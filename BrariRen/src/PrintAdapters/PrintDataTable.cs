/*
 * Prints a DataTable as a paged table. OnBeginPrint builds a TableModel from the current
 * DataSource and TableStyle. Each OnPrintPage then draws the style's border, the next part of the
 * table inside it and a diagonal trial watermark, and reports whether pages remain. The chaining
 * methods let another document's page loop drive this one after copying that document's print
 * controller and printer settings. The constructors that go through CommonConstruct validate a
 * license before the component joins a container.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using BrariRen.Licensing;
	using BrariRen.Printing;
	using System.Windows.Forms.Design;
	using System.Windows.Forms;
	using System.Data;

	[ToolboxItemFilter("System.Windows.Forms")]
	[LicenseProvider(typeof(ELNEROLicenseProvider))]
	[ToolboxBitmap(typeof(PrintDataTable))]
	public class PrintDataTable : System.Drawing.Printing.PrintDocument, ICustDlg, IPrintChaining
	{
		private System.ComponentModel.Container components = null;   
		private System.Data.DataTable dataTable= null;
		private TableModel tableModel= null;
		private TableStyle tableStyle= new TableStyle();
		private ELNEROLicense runtimeLicense= null;	

		#region Constructors
		public PrintDataTable(System.ComponentModel.IContainer container)
		{
			CommonConstruct(container);	
		}

		public PrintDataTable()
		{
			CommonConstruct(null);
		}

		/// <summary>
		/// Unlike the other two constructors this one skips CommonConstruct, so runtimeLicense
		/// stays null, the component joins no container and components stays null.
		/// </summary>
		public PrintDataTable(bool register)
		{
			if( register )
			{
				ELNEROLicenseProvider l = new ELNEROLicenseProvider();
				l.GetLicense(null, typeof(PrintDataTable), this, false);
			}
		}

		#endregion


		#region Constructor initializations

		private void CommonConstruct( System.ComponentModel.IContainer container )
		{
			// Validate throws a LicenseException when no valid license is granted, so a failing
			// construction never reaches container.Add.
			runtimeLicense = (ELNEROLicense)
				System.ComponentModel.LicenseManager.Validate(typeof(PrintDataTable), this);
	
			if( container != null )
				container.Add(this);

			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Public Interface

		/// <summary>
		/// tableModel is only created in OnBeginPrint, so Draw must not be called before printing
		/// has begun.
		/// </summary>
		[Description("Render a portion of the tree into the given Rectangle. Call this function again with the next pages' rectangle to print the next set of nodes into it.")]
		public void Draw(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)	
		{
			// draw the page borders
			tableStyle.BorderStyle.Draw(g, margins);

			// adjust to exclude an inner border from the margins
			tableModel.DrawPage(g, page, tableStyle.BorderStyle.SubtractBorders(margins),
				out rused, out hasmorepages);

			// Saving the graphics state lets Restore undo the translation, rotation and text hint
			// set below, so they do not affect later drawing on the same Graphics.
			System.Drawing.Drawing2D.GraphicsState gs = g.Save();
			string text = "TRIAL VERSION";
			Font f = new Font("Arial", 60);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			SizeF size = g.MeasureString(text, f);
			Point center = new Point(page.Width/2, page.Height/2);
			g.TranslateTransform(center.X, center.Y);
			g.RotateTransform(315);
			// With the origin moved to the page centre and the axes turned 315 degrees, offsetting
			// by half the measured size puts the middle of the text on the centre.
			Point p = new Point(-(int)(size.Width/2),-(int)(size.Height/2));
			g.DrawString(text, f, Brushes.Gray, p);
			f.Dispose();
			g.Restore(gs);
		}

		[DefaultValue(null),
		Category("Data"),
		Description("Specifies the source of data for the component.")
		]
		public DataTable DataSource
		{
			get{ return dataTable; }
			set{ dataTable = value; }
		}

		[Category("Appearance"),
		DefaultValue(null),
		Description("Specifies the TableStyle to use when printing the table.")
		]
		public TableStyle TableStyle
		{
			get{ return tableStyle; }
			set{ tableStyle = value; }
		}

		public void EditStyle()
		{
			TableStyleEditor editor= new TableStyleEditor();

			if( editor.GetEditStyle(null) == System.Drawing.Design.UITypeEditorEditStyle.Modal )
			{
				// A RuntimeContext registered as IWindowsFormsEditorService lets the editor open
				// its dialog without a designer host.
				System.ComponentModel.Design.ServiceContainer services= new System.ComponentModel.Design.ServiceContainer();

				BrariRen.Drawing.Design.RuntimeContext context= new BrariRen.Drawing.Design.RuntimeContext(null, null);
				services.AddService(typeof(IWindowsFormsEditorService), context);

				// The result replaces tableStyle through an as-cast, so anything other than a
				// TableStyle sets it to null.
				tableStyle= editor.EditValue(context, services, tableStyle) as TableStyle;
			}
			else
			{
				// A non-modal editor leaves tableStyle unchanged.
				MessageBox.Show("This editor cannot be started modally.");
				return;
			}
		}

		#endregion

		#region PrintDocument overrides

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			Rectangle rused;
			bool morepages = false;
			Draw(e.Graphics, e.PageBounds, e.MarginBounds, out rused, out morepages);
			e.HasMorePages= morepages;

			// The PrintPage event is raised after HasMorePages is set, so a handler such as
			// PageManager.ChainPages sees this page's result.
			base.OnPrintPage (e);
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			// The model is rebuilt on every print run from the DataSource and TableStyle current
			// at that moment; later changes wait for the next run.
			tableModel = new TableModel(dataTable, tableStyle);
			base.OnBeginPrint(e);
		}

		#endregion PrintDocument overrides

		#region IPrintChaining Members

		/// <summary>
		/// Should be called by the Parent PrintDocument object to pass in its
		/// reference.
		/// </summary>
		/// <param name="pd">On the call of IPrintChaining::ChainBeginPrint, pass in the parent PrintDocument reference</param>
		/// <param name="e">Pass along this. Don't change it.</param>
		public void ChainBeginPrint(PrintDocument pd, PrintEventArgs e)
		{
			if(pd == null)
			{
				throw new NullReferenceException("Reference to calling PrintDocument must be passed, when chaining to subsequent IPrintChaining.ChainBeginPrint calls.");
			}
			// Copying the master's controller and settings sends this document's pages to the same
			// output before OnBeginPrint builds the model.
			PrintController = pd.PrintController;		
			PrinterSettings = pd.PrinterSettings;
			OnBeginPrint(e);
		}

		/// <summary>
		/// Renders this page in the chain of PrintDocuments
		/// </summary>
		/// <param name="e"></param>
		public void ChainPrintPage(PrintPageEventArgs e)
		{
			OnPrintPage(e);
		}

		/// <summary>
		/// Ends the Print() method call.
		/// </summary>
		/// <param name="e"></param>
		public void ChainEndPrint(PrintEventArgs e)
		{
			OnEndPrint(e);
		}

		#endregion IPrintChaining Members 

		#region ICustDlg Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Bitmap GetLogo()
		{
			// The bitmap is read from a resource embedded in the assembly of this type's module.
			return new Bitmap (
				GetType().Module.Assembly.GetManifestResourceStream(
					"BrariRen.PrintAdapters.printadapters title.gif" ) );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color GetLogoBackCol()
		{
			return Color.FromArgb(222, 231, 237);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Icon GetIcon()
		{
			return new Icon( GetType().Module.Assembly.GetManifestResourceStream(
				"BrariRen.PrintAdapters.tmglogo.ico" ) );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Uri GetProductUri()
		{
			return new Uri("http://www.product.example");
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color GetDlgBackCol()
		{
			return Color.White;
		}

		#endregion

	}
}
