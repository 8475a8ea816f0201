/*
 * A Windows Forms dialog for editing a table style. The user either picks one of four preset
 * styles from a list or edits the current style's properties in a property grid, and a preview
 * panel draws sample data with that style. The edited style lives in one field that the grid, the
 * list handler and the preview all share. Picking a preset copies its settings into that same
 * object rather than replacing it, and any grid edit renames the object to the custom style name.
 * The Load handler creates a default style if none was given, so handlers that run after the form
 * is shown can use a non-null style. Hidden Load and Save buttons read and write the style by
 * binary serialization to a fixed path.
 */
namespace BrariRen.PrintAdapters
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Drawing.Design;
	using System.Web;
	using System.Security;
	using System.Collections;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.IO;
	using System.Security.Cryptography;
	using BrariRen.Drawing;
	using BorderStyle = BrariRen.Drawing.BorderStyle;

	/// <summary>
	/// A user-interface for editing table styles.
	/// </summary>
	public class TableStyleEditorUI : System.Windows.Forms.Form {
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PropertyGrid pgdTableStyle;
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.TabControl tabControlStyles;
		private System.Windows.Forms.TabPage tabStyles;
		private System.Windows.Forms.TabPage tabAdvanced;
		private System.Windows.Forms.ListBox lstStyles;
		private System.Windows.Forms.Label labInstructions;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Panel panelOuter;
		private System.Windows.Forms.Panel panelLHS;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelRHS;

		/// <summary>
		/// The style being edited; every handler reads or changes this one instance, and the
		/// preview model keeps a reference to it.
		/// </summary>
		private TableStyle tableStyle = null;
		/// <summary>
		/// The table style to edit. This may be null.
		/// </summary>
		public TableStyle TableStyle {
			// Only a non-null value reaches the property grid, so setting null leaves the grid
			// showing the previous object while the field becomes null.
			set {
				this.tableStyle = value;
				if (tableStyle != null) {
					pgdTableStyle.SelectedObject = tableStyle;
				}
			}
			get {
				return tableStyle;
			}
		}

		private System.ComponentModel.Container components = null;
		private IWindowsFormsEditorService editorService = null;
		/// <summary>
		/// While true, the list's selection handler ignores changes; only the editor-service
		/// constructor raises it around InitializeForm, and in the other constructors clearing the
		/// selection yields a null item, which the handler also ignores.
		/// </summary>
		private bool gridUpdating = false;
		/// <summary>
		/// The preset styles shown in the list, built once per form in InitializeForm.
		/// </summary>
		private ArrayList styles = null;
		/// <summary>
		/// Preview model built on first paint over the current style; null means it is rebuilt on
		/// the next paint.
		/// </summary>
		private TableModel grid = null;

		/// <summary>
		/// Creates a new instance of the TableStyleEditorUI class.
		/// </summary>
		/// <param name="tableStyle">A standard table style.</param>
		public TableStyleEditorUI(TableStyle tableStyle) {
			InitializeForm();
			// Assigned after the grid is built, so the property grid receives this style only when
			// the Load handler runs.
			this.tableStyle = tableStyle;
		}
		/// <summary>
		/// Creates a new instance of the TableStyleEditorUI class.
		/// </summary>
		public TableStyleEditorUI() {
			// The style stays null until the Load handler substitutes a new default TableStyle.
			InitializeForm();
		}
		/// <summary>
		/// Creates a new instance of the TableStyleEditorUI class to edit a TableStyle.
		/// </summary>
		public TableStyleEditorUI(IWindowsFormsEditorService svc) {
			gridUpdating = true;
			InitializeForm();
			gridUpdating = false;
			editorService = svc;
		}

		/// <summary>
		/// Order matters: InitializeComponent must create the list box before the presets are built
		/// and added to it. Setting the index to -1 starts the dialog with no preset highlighted.
		/// </summary>
		private void InitializeForm() {
			InitializeComponent();
			styles = InitializeStyles();
			InitializeList();
			lstStyles.SelectedIndex = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates, lays out and wires every control with anonymous handlers. A grid edit clears
		/// the list selection, renames the style to the custom name and repaints the preview. A
		/// list pick applies the preset silently when the current name is empty or a preset name,
		/// but asks for confirmation when it is the custom name; answering No clears the selection
		/// again. The file Load handler nulls the preview model because the loaded object replaces
		/// the one the model references.
		/// </summary>
		private void InitializeComponent() {
			this.pgdTableStyle = new System.Windows.Forms.PropertyGrid();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.tabControlStyles = new System.Windows.Forms.TabControl();
			this.tabStyles = new System.Windows.Forms.TabPage();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnLoad = new System.Windows.Forms.Button();
			this.labInstructions = new System.Windows.Forms.Label();
			this.lstStyles = new System.Windows.Forms.ListBox();
			this.tabAdvanced = new System.Windows.Forms.TabPage();
			this.panelOuter = new System.Windows.Forms.Panel();
			this.panelRHS = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelLHS = new System.Windows.Forms.Panel();
			this.tabControlStyles.SuspendLayout();
			this.tabStyles.SuspendLayout();
			this.tabAdvanced.SuspendLayout();
			this.panelOuter.SuspendLayout();
			this.panelRHS.SuspendLayout();
			this.panelLHS.SuspendLayout();
			this.SuspendLayout();
			// 
			// pgdTableStyle
			// 
			this.pgdTableStyle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.pgdTableStyle.CommandsForeColor = System.Drawing.SystemColors.Desktop;
			this.pgdTableStyle.CommandsVisibleIfAvailable = true;
			this.pgdTableStyle.HelpVisible = false;
			this.pgdTableStyle.LargeButtons = false;
			this.pgdTableStyle.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgdTableStyle.Location = new System.Drawing.Point(8, 8);
			this.pgdTableStyle.Name = "pgdTableStyle";
			this.pgdTableStyle.Size = new System.Drawing.Size(200, 256);
			this.pgdTableStyle.TabIndex = 0;
			this.pgdTableStyle.Text = "Table Style";
			this.pgdTableStyle.ToolbarVisible = false;
			this.pgdTableStyle.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pgdTableStyle.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.pgdTableStyle.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(
				delegate(object s, PropertyValueChangedEventArgs e) {
					this.lstStyles.SelectedIndex = -1;
					tableStyle.Name = TableStyle.CustomStyleName;
					this.panelPreview.Invalidate();
				}
			);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(62, 325);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(150, 325);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			//
			// panelPreview
			//	
			this.panelPreview.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panelPreview.BackColor = System.Drawing.Color.White;
			this.panelPreview.Location = new System.Drawing.Point(16, 40);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(230, 269);
			this.panelPreview.TabIndex = 3;
			this.panelPreview.Resize += new System.EventHandler(
				delegate(object sender, EventArgs e) {
					this.panelPreview.Invalidate();
				}
			);
			this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(
				delegate(object sender, PaintEventArgs e) {
					RenderPreview();
				}
			);
			// 
			// tabControlStyles
			// 
			this.tabControlStyles.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tabControlStyles.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.tabStyles,
																						   this.tabAdvanced});
			this.tabControlStyles.Location = new System.Drawing.Point(8, 16);
			this.tabControlStyles.Name = "tabControlStyles";
			this.tabControlStyles.SelectedIndex = 0;
			this.tabControlStyles.Size = new System.Drawing.Size(240, 296);
			this.tabControlStyles.TabIndex = 4;
			// 
			// tabStyles
			// 
			this.tabStyles.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btnSave,
																					this.btnLoad,
																					this.labInstructions,
																					this.lstStyles});
			this.tabStyles.Location = new System.Drawing.Point(4, 22);
			this.tabStyles.Name = "tabStyles";
			this.tabStyles.Size = new System.Drawing.Size(232, 270);
			this.tabStyles.TabIndex = 0;
			this.tabStyles.Text = "Styles";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(120, 232);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Visible = false;
			this.btnSave.Click += new System.EventHandler(
				delegate(object sender, EventArgs e) {
					Stream stream = null;
					try {
						stream = File.Open(@"c:\tablestyle.xml", FileMode.Create, FileAccess.ReadWrite);
						BinaryFormatter f = new BinaryFormatter();
						f.Serialize(stream, this.TableStyle);
					}
					catch (Exception ex) {
						MessageBox.Show(ex.ToString());
					}
					finally {
						if (stream != null) {
							stream.Close();
						}
					}
				}
			);
			// 
			// btnLoad
			// 
			this.btnLoad.Location = new System.Drawing.Point(24, 232);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.TabIndex = 2;
			this.btnLoad.Text = "Load";
			this.btnLoad.Visible = false;
			this.btnLoad.Click += new System.EventHandler(
				delegate(object sender, EventArgs e) {
					Stream stream = null;
					try {
						stream = File.Open(@"c:\tablestyle.xml", FileMode.Open, FileAccess.Read);
						BinaryFormatter f = new BinaryFormatter();
						this.TableStyle = (TableStyle)f.Deserialize(stream);
						this.grid = null;
						this.panelPreview.Invalidate();
					}
					catch (Exception ex) {
						MessageBox.Show(ex.ToString());
					}
					finally {
						if (stream != null) {
							stream.Close();
						}
					}
				}
			);
			// 
			// labInstructions
			// 
			this.labInstructions.Location = new System.Drawing.Point(16, 8);
			this.labInstructions.Name = "labInstructions";
			this.labInstructions.Size = new System.Drawing.Size(192, 40);
			this.labInstructions.TabIndex = 1;
			this.labInstructions.Text = "Select from one of the preset styles below, or click Advanced to create a custom" +
				" style";
			// 
			// lstStyles
			// 
			this.lstStyles.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lstStyles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstStyles.Location = new System.Drawing.Point(16, 56);
			this.lstStyles.Name = "lstStyles";
			this.lstStyles.Size = new System.Drawing.Size(200, 184);
			this.lstStyles.TabIndex = 0;
			this.lstStyles.SelectedIndexChanged += new System.EventHandler(
				delegate(object sender, EventArgs e) {
					bool cont = true;
					if (!gridUpdating) {
						TableStyle ts = this.lstStyles.SelectedItem as TableStyle;
						if (ts != null) {
							if (tableStyle.Name.Length == 0) {
								cont = true;
							}
							else if (tableStyle.Name == TableStyle.CustomStyleName) {
								cont = (MessageBox.Show("Selecting a preset style will overwrite your current style settings. Are you sure you want to do this?", "Apply Style",
									MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
							}
							if (cont) {
								tableStyle.CopyFrom(ts);
								pgdTableStyle.SelectedObject = tableStyle;
								this.panelPreview.Invalidate();
							}
							else {
								this.lstStyles.SelectedIndex = -1;
							}
						}
					}
				}
			);
			// 
			// tabAdvanced
			// 
			this.tabAdvanced.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.pgdTableStyle});
			this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
			this.tabAdvanced.Name = "tabAdvanced";
			this.tabAdvanced.Size = new System.Drawing.Size(216, 270);
			this.tabAdvanced.TabIndex = 1;
			this.tabAdvanced.Text = "Advanced";
			// 
			// panelOuter
			// 
			this.panelOuter.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.panelRHS,
																					 this.splitter1,
																					 this.panelLHS});
			this.panelOuter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelOuter.Name = "panelOuter";
			this.panelOuter.Size = new System.Drawing.Size(520, 365);
			this.panelOuter.TabIndex = 5;
			// 
			// panelRHS
			// 
			this.panelRHS.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.panelPreview,
																				   this.btnOK,
																				   this.btnCancel});
			this.panelRHS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRHS.Location = new System.Drawing.Point(261, 0);
			this.panelRHS.Name = "panelRHS";
			this.panelRHS.Size = new System.Drawing.Size(259, 365);
			this.panelRHS.TabIndex = 2;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Location = new System.Drawing.Point(256, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 365);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panelLHS
			// 
			this.panelLHS.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.tabControlStyles});
			this.panelLHS.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLHS.Name = "panelLHS";
			this.panelLHS.Size = new System.Drawing.Size(256, 365);
			this.panelLHS.TabIndex = 0;
			// 
			// TableStyleEditorUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 365);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelOuter});
			this.MinimizeBox = false;
			this.Name = "TableStyleEditorUI";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TableStyle Editor";
			this.Load += new System.EventHandler(
				delegate(object sender, EventArgs e) {
					if (tableStyle == null) {
						tableStyle = new TableStyle();
					}
					this.pgdTableStyle.SelectedObject = tableStyle;
				}
			);
			this.tabControlStyles.ResumeLayout(false);
			this.tabStyles.ResumeLayout(false);
			this.tabAdvanced.ResumeLayout(false);
			this.panelOuter.ResumeLayout(false);
			this.panelRHS.ResumeLayout(false);
			this.panelLHS.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clears first so a repeat call does not duplicate entries. The items are the TableStyle
		/// objects themselves, so the selection handler can cast SelectedItem back to a style.
		/// </summary>
		private void InitializeList() {
			lstStyles.Items.Clear();
			foreach (TableStyle ts in styles) {
				lstStyles.Items.Add(ts);
			}
		}


		/// <summary>
		/// For a style named "Standard 1" this gives "TableStyle Editor - Standard 1"; with no
		/// style it gives just "TableStyle Editor". It runs after each preview paint, so the title
		/// follows renames such as the switch to the custom name.
		/// </summary>
		private void UpdateTitle() {
			string title = "";
			if (tableStyle != null) {
				title = @" - " + tableStyle.Name;
			}
			this.Text = string.Format("TableStyle Editor{0}", title);
		}

		/// <summary>
		/// Draws one page of sample data with the current style, building the model only once and
		/// then updating the title.
		/// </summary>
		private void RenderPreview() {
			const int PAD = 10;
			// Five rows of three string columns are enough to show header, body and last-column
			// styling together.
			if (grid == null) {
				// create some demo data...
				DataTable dtb = new DataTable();
				dtb.Columns.Add("Name", typeof(string));
				dtb.Columns.Add("Age", typeof(string));
				dtb.Columns.Add("Telephone", typeof(string));
				DataRow row = dtb.NewRow();
				row["Name"] = "Fred";
				row["Age"] = "22";
				row["Telephone"] = "5434567";
				dtb.Rows.Add(row);
				row = dtb.NewRow();
				row["Name"] = "Bill";
				row["Age"] = "65";
				row["Telephone"] = "0546234567";
				dtb.Rows.Add(row);
				row = dtb.NewRow();
				row["Name"] = "Jane";
				row["Age"] = "23";
				row["Telephone"] = "234567";
				dtb.Rows.Add(row);
				row = dtb.NewRow();
				row["Name"] = "Annie";
				row["Age"] = "03";
				row["Telephone"] = "0132467";
				dtb.Rows.Add(row);
				row = dtb.NewRow();
				row["Name"] = "Danny";
				row["Age"] = "01";
				row["Telephone"] = "234234567";
				dtb.Rows.Add(row);
				// The model holds the current style object, so in-place changes made by CopyFrom
				// or the property grid appear on the next repaint without a rebuild.
				grid = new TableModel(dtb, tableStyle);
			}
			// Draws with its own Graphics from CreateGraphics rather than the paint event's, and
			// disposes it after drawing.
			Graphics gr = this.panelPreview.CreateGraphics();
			Rectangle mr = new Rectangle();
			Rectangle r = this.panelPreview.ClientRectangle;
			// Shrinks the area by 10 on each side; a 230x269 client area becomes 210x249 starting
			// at (10,10).
			r.Inflate(-PAD, -PAD);
			bool finished = false;
			// DrawPage receives both the full panel bounds and the padded area inside it.
			grid.DrawPage(gr, this.panelPreview.ClientRectangle, r, out mr, out finished);
			gr.Dispose();
			UpdateTitle();
		}

		/// <summary>
		/// The order here sets the list order, with Basic first and Highlight 1 last.
		/// </summary>
		private ArrayList InitializeStyles() {
			ArrayList ss = new ArrayList();
			ss.Add(Basic());
			ss.Add(Standard1());
			ss.Add(Standard2());
			ss.Add(Highlight1());
			return ss;
		}

		#region Pre-defined styles
		/// <summary>
		/// A default TableStyle with only its name changed.
		/// </summary>
		private TableStyle Basic() {
			TableStyle ts = new TableStyle();
			ts.Name = "Basic";
			return ts;
		}
		private TableStyle Standard1() {
			// Body grid lines mix black and light-gray strokes, while the row, header-row and
			// table borders are all solid black at width 1.
			BorderStyle gridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle topBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingTopBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle tableBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			// cell data
			CellStyle cellStyle = new CellStyle("", new Font("Microsoft Sans Serif", 8.25f), Color.WhiteSmoke, Color.Black, gridLines);
			// The header uses the same face and size as the body but bold, on Silver instead of
			// WhiteSmoke.
			CellStyle headerStyle = new CellStyle("", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold), Color.Silver, Color.Black, headingGridLines);
			// create style
			return new TableStyle("Standard 1",
				new RowStyle(cellStyle, topBottomBorders, new CellStyle[] {}, new CellStyleMapping[] {}),
				new RowStyle(headerStyle, headingTopBottomBorders, new CellStyle[] {}, new CellStyleMapping[] {}), new RowStyle[] {}, new ColumnHeader[] {},
				tableBorders, true);
		}
		/// <summary>
		/// Differs from Standard 1 only in the body cell lines: all four are light gray, and the
		/// boolean flags are reversed between the first and last pairs.
		/// </summary>
		private TableStyle Standard2() {
			BorderStyle altGridLines = new BorderStyle(new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f));
			BorderStyle topBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingTopBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle tableBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			// cell data
			CellStyle cellStyle = new CellStyle("", new Font("Microsoft Sans Serif", 8.25f), Color.WhiteSmoke, Color.Black, altGridLines);
			CellStyle headerStyle = new CellStyle("", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold), Color.Silver, Color.Black, headingGridLines);
			// create style
			return new TableStyle("Standard 2",
				new RowStyle(cellStyle, topBottomBorders, new CellStyle[] {}, new CellStyleMapping[] {}),
				new RowStyle(headerStyle, headingTopBottomBorders, new CellStyle[] {}, new CellStyleMapping[] {}), new RowStyle[] {}, new ColumnHeader[] {},
				tableBorders, true);
		}
		/// <summary>
		/// Uses Verdana throughout with a larger bold header. Each row style adds one named cell
		/// style and maps it to column 0 counted from the right, which is the last column. In the
		/// three-column preview that is Telephone, drawn in PapayaWhip in body rows and BurlyWood
		/// in the header.
		/// </summary>
		private TableStyle Highlight1() {
			BorderStyle altGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle topBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle rhColumnGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingTopBottomBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle headingRHColumnGridLines = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f),
				new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.LightGray, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			BorderStyle tableBorders = new BorderStyle(new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f),
				new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f), new LineStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 1f));
			// cell data
			CellStyle cellStyle = new CellStyle("", new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0), Color.WhiteSmoke, Color.Black, altGridLines);
			// The mapping names the extra cell style by the same string it was created with,
			// "styleRHcolumn".
			RowStyle normalRow = new RowStyle(cellStyle, topBottomBorders,
				new CellStyle[] {
									new CellStyle("styleRHcolumn", new Font("Verdana", 8.25f), Color.PapayaWhip, Color.Black, rhColumnGridLines)},
				new CellStyleMapping[] {
										   new CellStyleMapping(0, ColumnIndexNumbering.FromRight, "styleRHcolumn")});
			CellStyle headerStyle = new CellStyle("", new Font("Verdana", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0), Color.Silver, Color.Black, headingGridLines);
			// The header row uses its own named extra style, "headingRHcolumn", mapped to the same
			// rightmost column as the body.
			RowStyle headerRow = new RowStyle(headerStyle, headingTopBottomBorders, new CellStyle[] {
																								   new CellStyle("headingRHcolumn", new Font("Verdana", 9.75f, FontStyle.Bold),
																								   Color.BurlyWood, Color.Black, headingRHColumnGridLines)},
				new CellStyleMapping[] {
										   new CellStyleMapping(0, ColumnIndexNumbering.FromRight, "headingRHcolumn")});
			// create style
			return new TableStyle("Highlight 1", normalRow, headerRow, new RowStyle[] {}, new ColumnHeader[] {},
				tableBorders, true);
		}
		#endregion
	}
}
