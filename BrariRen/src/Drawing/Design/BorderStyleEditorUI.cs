/*
 * A modal dialog that edits the four sides of a BorderStyle and previews the result. The caller
 * assigns the BorderStyle property, which turns the side toggles on or off. On Load the style list
 * and thickness combo are refilled with typed values and their first entries are selected, which
 * sets TheDashStyle and Thickness. The colour drop-down sets currColor. Turning a side on copies
 * currColor, Thickness and TheDashStyle into that side's LineStyle and repaints the preview, which
 * draws mBorderStyles itself. Changes are made on the caller's object as each toggle changes, not
 * when OK is pressed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace BrariRen.Drawing.Design
{
	/// <summary>
	/// Summary description for BorderStyleEditorUI.
	/// </summary>
	public class BorderStyleEditorUI : System.Windows.Forms.Form
	{
		#region ControlDeclarations

		private System.Windows.Forms.CheckBox btnTop;
		private System.Windows.Forms.CheckBox btnBottom;
		private System.Windows.Forms.CheckBox btnRight;
		private System.Windows.Forms.CheckBox btnLeft;
		private System.Windows.Forms.Panel pnlPreview;
		private System.Windows.Forms.CheckBox btnBottomRight;
		private System.Windows.Forms.CheckBox btnBottomLeft;
		private System.Windows.Forms.CheckBox btnTopRight;
		private System.Windows.Forms.CheckBox btnTopLeft;
		private System.Windows.Forms.ListBox listStyle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlColor;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Button btnDropdown;
		private System.Windows.Forms.ComboBox cmbThickness;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button button1;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IWindowsFormsEditorService edSvc = null;

		/// <summary>
		/// Colour given to a side when it is switched on. It starts black, changes only through the
		/// colour drop-down, and is what pnlContent shows.
		/// </summary>
		private Color currColor = Color.Black;

		/// <summary>
		/// Set while controls are changed from code, so the CheckedChanged handlers do not write
		/// those changes back into mBorderStyles.
		/// </summary>
		private bool StopFiringEvents = false;

		/// <summary>
		/// Width given to a side when it is switched on, kept in step with cmbThickness by its
		/// selection handler. The default 1.0 matches the first item Load selects.
		/// </summary>
		private float Thickness = 1.0f;
		/// <summary>
		/// Dash pattern given to a side when it is switched on, set by listStyle's selection
		/// handler. Solid matches the first item Load selects.
		/// </summary>
		private DashStyle TheDashStyle = DashStyle.Solid;

		/// <summary>
		/// Null until the BorderStyle property is set. The side handlers and the preview paint
		/// dereference it, so it must be assigned before the form is shown.
		/// </summary>
		private BorderStyle mBorderStyles = null;

		#region Constructors

		public BorderStyleEditorUI()
		{
			// The guard covers InitializeComponent, where mBorderStyles is still null, so any
			// CheckedChanged raised while the controls are built is ignored instead of throwing.
			StopFiringEvents = true;
			InitializeComponent();
			StopFiringEvents = false;
		}

		public BorderStyleEditorUI(IWindowsFormsEditorService svc)
		{
			StopFiringEvents = true;
			InitializeComponent();
			StopFiringEvents = false;

			// Kept only in this field; the colour drop-down builds its own editor service.
			edSvc = svc;
		}

		#endregion

		#region Properties

		public BorderStyle BorderStyle
		{
			get
			{
				return mBorderStyles;
			}
			set
			{
				// Only each side's visibility is copied into the buttons. Colour, thickness and
				// dash pattern in the dialog keep their own values. A null value throws here.
				mBorderStyles = value;

				// Setting Checked raises CheckedChanged, so without the guard each handler would
				// overwrite that side's colour, width and pattern with the dialog's current
				// values.
				StopFiringEvents = true;
				btnLeft.Checked = mBorderStyles.LeftLineStyle.Visible;
				btnRight.Checked = mBorderStyles.RightLineStyle.Visible;
				btnTop.Checked = mBorderStyles.TopLineStyle.Visible;
				btnBottom.Checked = mBorderStyles.BottomLineStyle.Visible;
				StopFiringEvents = false;
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnTop = new System.Windows.Forms.CheckBox();
			this.btnBottom = new System.Windows.Forms.CheckBox();
			this.btnRight = new System.Windows.Forms.CheckBox();
			this.btnLeft = new System.Windows.Forms.CheckBox();
			this.pnlPreview = new System.Windows.Forms.Panel();
			this.btnBottomRight = new System.Windows.Forms.CheckBox();
			this.btnBottomLeft = new System.Windows.Forms.CheckBox();
			this.btnTopRight = new System.Windows.Forms.CheckBox();
			this.btnTopLeft = new System.Windows.Forms.CheckBox();
			this.listStyle = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pnlColor = new System.Windows.Forms.Panel();
			this.btnDropdown = new System.Windows.Forms.Button();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.cmbThickness = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.pnlColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnTop
			// 
			this.btnTop.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnTop.BackColor = System.Drawing.SystemColors.Control;
			this.btnTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTop.Location = new System.Drawing.Point(240, 32);
			this.btnTop.Name = "btnTop";
			this.btnTop.Size = new System.Drawing.Size(88, 16);
			this.btnTop.TabIndex = 0;
			this.btnTop.CheckedChanged += new System.EventHandler(this.btnTop_CheckedChanged);
			// 
			// btnBottom
			// 
			this.btnBottom.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnBottom.BackColor = System.Drawing.SystemColors.Control;
			this.btnBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBottom.Location = new System.Drawing.Point(240, 160);
			this.btnBottom.Name = "btnBottom";
			this.btnBottom.Size = new System.Drawing.Size(88, 16);
			this.btnBottom.TabIndex = 1;
			this.btnBottom.CheckedChanged += new System.EventHandler(this.btnBottom_CheckedChanged);
			// 
			// btnRight
			// 
			this.btnRight.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnRight.BackColor = System.Drawing.SystemColors.Control;
			this.btnRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRight.Location = new System.Drawing.Point(336, 56);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new System.Drawing.Size(16, 96);
			this.btnRight.TabIndex = 2;
			this.btnRight.CheckedChanged += new System.EventHandler(this.btnRight_CheckedChanged);
			// 
			// btnLeft
			// 
			this.btnLeft.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnLeft.BackColor = System.Drawing.SystemColors.Control;
			this.btnLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnLeft.Location = new System.Drawing.Point(216, 56);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(16, 96);
			this.btnLeft.TabIndex = 3;
			this.btnLeft.CheckedChanged += new System.EventHandler(this.btnLeft_CheckedChanged);
			// 
			// pnlPreview
			// 
			this.pnlPreview.BackColor = System.Drawing.Color.White;
			this.pnlPreview.Location = new System.Drawing.Point(240, 56);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Size = new System.Drawing.Size(88, 96);
			this.pnlPreview.TabIndex = 4;
			this.pnlPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPreview_Paint);
			// 
			// btnBottomRight
			// 
			this.btnBottomRight.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnBottomRight.BackColor = System.Drawing.SystemColors.Control;
			this.btnBottomRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBottomRight.Location = new System.Drawing.Point(336, 160);
			this.btnBottomRight.Name = "btnBottomRight";
			this.btnBottomRight.Size = new System.Drawing.Size(16, 16);
			this.btnBottomRight.TabIndex = 5;
			// 
			// btnBottomLeft
			// 
			this.btnBottomLeft.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnBottomLeft.BackColor = System.Drawing.SystemColors.Control;
			this.btnBottomLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBottomLeft.Location = new System.Drawing.Point(216, 160);
			this.btnBottomLeft.Name = "btnBottomLeft";
			this.btnBottomLeft.Size = new System.Drawing.Size(16, 16);
			this.btnBottomLeft.TabIndex = 6;
			// 
			// btnTopRight
			// 
			this.btnTopRight.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnTopRight.BackColor = System.Drawing.SystemColors.Control;
			this.btnTopRight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTopRight.Location = new System.Drawing.Point(336, 32);
			this.btnTopRight.Name = "btnTopRight";
			this.btnTopRight.Size = new System.Drawing.Size(16, 16);
			this.btnTopRight.TabIndex = 7;
			// 
			// btnTopLeft
			// 
			this.btnTopLeft.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnTopLeft.BackColor = System.Drawing.SystemColors.Control;
			this.btnTopLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTopLeft.Location = new System.Drawing.Point(216, 32);
			this.btnTopLeft.Name = "btnTopLeft";
			this.btnTopLeft.Size = new System.Drawing.Size(16, 16);
			this.btnTopLeft.TabIndex = 8;
			// 
			// listStyle
			// 
			this.listStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listStyle.ItemHeight = 20;
			this.listStyle.Items.AddRange(new object[] {
														   "1",
														   "2",
														   "3"});
			this.listStyle.Location = new System.Drawing.Point(24, 32);
			this.listStyle.Name = "listStyle";
			this.listStyle.ScrollAlwaysVisible = true;
			this.listStyle.Size = new System.Drawing.Size(152, 104);
			this.listStyle.TabIndex = 9;
			this.listStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listStyle_DrawItem);
			this.listStyle.SelectedIndexChanged += new System.EventHandler(this.listStyle_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Style";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Preview";
			// 
			// pnlColor
			// 
			this.pnlColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlColor.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.btnDropdown,
																				   this.pnlContent});
			this.pnlColor.Location = new System.Drawing.Point(24, 168);
			this.pnlColor.Name = "pnlColor";
			this.pnlColor.Size = new System.Drawing.Size(152, 24);
			this.pnlColor.TabIndex = 15;
			// 
			// btnDropdown
			// 
			this.btnDropdown.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnDropdown.Location = new System.Drawing.Point(124, 0);
			this.btnDropdown.Name = "btnDropdown";
			this.btnDropdown.Size = new System.Drawing.Size(24, 20);
			this.btnDropdown.TabIndex = 1;
			this.btnDropdown.Text = "d";
			this.btnDropdown.Click += new System.EventHandler(this.btnDropdown_Click);
			// 
			// pnlContent
			// 
			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(148, 20);
			this.pnlContent.TabIndex = 0;
			this.pnlContent.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContent_Paint);
			// 
			// cmbThickness
			// 
			this.cmbThickness.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbThickness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbThickness.ItemHeight = 16;
			this.cmbThickness.Items.AddRange(new object[] {
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10"});
			this.cmbThickness.Location = new System.Drawing.Point(24, 232);
			this.cmbThickness.Name = "cmbThickness";
			this.cmbThickness.Size = new System.Drawing.Size(152, 22);
			this.cmbThickness.TabIndex = 16;
			this.cmbThickness.SelectedIndexChanged += new System.EventHandler(this.cmbThickness_SelectionChanged);
			this.cmbThickness.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbThickness_DrawItem);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 17;
			this.label3.Text = "Color";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 208);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 18;
			this.label4.Text = "Thickness";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(264, 232);
			this.button1.Name = "button1";
			this.button1.TabIndex = 19;
			this.button1.Text = "OK";
			// 
			// BorderStyleEditorUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 269);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.label4,
																		  this.label3,
																		  this.cmbThickness,
																		  this.pnlColor,
																		  this.label2,
																		  this.label1,
																		  this.listStyle,
																		  this.btnTopLeft,
																		  this.btnTopRight,
																		  this.btnBottomLeft,
																		  this.btnBottomRight,
																		  this.pnlPreview,
																		  this.btnLeft,
																		  this.btnRight,
																		  this.btnBottom,
																		  this.btnTop});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BorderStyleEditorUI";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Border Style Editor";
			this.Load += new System.EventHandler(this.BorderStyleEditorUI_Load);
			this.pnlColor.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Various_Events

		private void btnDropdown_Click(object sender, System.EventArgs e)
		{
			ServiceContainer MyServiceProvider = new ServiceContainer();
			// ColorEditor shows its drop-down only through an IWindowsFormsEditorService, so one
			// is supplied here, anchored to pnlColor.
			RuntimeContext context = new RuntimeContext(this, pnlColor);
			MyServiceProvider.AddService(typeof(IWindowsFormsEditorService), context);
			ColorEditor MyColorEditor = new ColorEditor();
			// EditValue returns the edited value as object, so it is cast back to Color, and
			// pnlContent is then repainted so the swatch and name show the new colour.
			currColor = (Color)MyColorEditor.EditValue(context, MyServiceProvider, currColor);
			pnlContent.Invalidate();
		}

		/// <summary>
		/// The designer fills the lists with strings. They are replaced with DashStyle values and
		/// boxed floats because the draw and selection handlers unbox items to exactly those types.
		/// Setting SelectedIndex to 0 raises SelectedIndexChanged, which initialises TheDashStyle
		/// and Thickness.
		/// </summary>
		private void BorderStyleEditorUI_Load(object sender, System.EventArgs e)
		{
			listStyle.Items.Clear();
			foreach (DashStyle item in
				new DashStyle[] { DashStyle.Solid, DashStyle.Dash, 
									DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Dot })
			{
				listStyle.Items.Add(item);
			}
			listStyle.SelectedIndex = 0;

			cmbThickness.Items.Clear();
			// The int literals convert to float, so each combo item is added as a boxed float.
			float[] sizes = {1,2,3,4,5,6,7,8,9,10};
			foreach (float i in sizes)
			{
				cmbThickness.Items.Add(i);
			}
			cmbThickness.SelectedIndex = 0;
		}
		#endregion

		#region More_Paint_Events

		/// <summary>
		/// Only the side being switched on takes the current colour, thickness and pattern. Other
		/// sides keep theirs until toggled again, and switching a side off leaves its old values in
		/// place.
		/// </summary>
		private void btnTop_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!StopFiringEvents)
			{
				LineStyle lc = mBorderStyles.TopLineStyle;
				lc.Visible = btnTop.Checked;
				if (lc.Visible)
				{
					lc.Color = currColor;
					lc.Width = Thickness;
					lc.Style = TheDashStyle;
				}
				// Written back through the setter so the change holds even if the getter hands out
				// a copy.
				mBorderStyles.TopLineStyle = lc;

				// The preview paints straight from mBorderStyles, so it is invalidated after every
				// stored change.
				pnlPreview.Invalidate();
			}
		}

		/// <summary>
		/// Same steps as the top handler, applied to BottomLineStyle.
		/// </summary>
		private void btnBottom_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!StopFiringEvents)
			{
				LineStyle lc = mBorderStyles.BottomLineStyle;
				lc.Visible = btnBottom.Checked;
				if (lc.Visible)
				{
					lc.Color = currColor;
					lc.Width = Thickness;
					lc.Style = TheDashStyle;
				}
				mBorderStyles.BottomLineStyle = lc;

				pnlPreview.Invalidate();
			}
		}

		/// <summary>
		/// Same steps as the top handler, applied to RightLineStyle.
		/// </summary>
		private void btnRight_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!StopFiringEvents)
			{
				LineStyle lc = mBorderStyles.RightLineStyle;
				lc.Visible = btnRight.Checked;
				if (lc.Visible)
				{
					lc.Color = currColor;
					lc.Width = Thickness;
					lc.Style = TheDashStyle;
				}
				mBorderStyles.RightLineStyle = lc;

				pnlPreview.Invalidate();
			}
		}

		/// <summary>
		/// Same steps as the top handler, applied to LeftLineStyle.
		/// </summary>
		private void btnLeft_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!StopFiringEvents)
			{
				LineStyle lc = mBorderStyles.LeftLineStyle;
				lc.Visible = btnLeft.Checked;
				if (lc.Visible)
				{
					lc.Color = currColor;
					lc.Width = Thickness;
					lc.Style = TheDashStyle;
				}
				mBorderStyles.LeftLineStyle = lc;

				pnlPreview.Invalidate();
			}
		}

		private void pnlPreview_Paint(object sender, PaintEventArgs e)
		{
			Rectangle r = pnlPreview.ClientRectangle;
			// Shrinks by 10 on each side so thick lines stay inside the panel: 88x96 becomes 68x76
			// at (10,10).
			r.Inflate(-10, -10);
			// BorderStyle.Draw renders every side inside the shrunken rectangle; a null
			// mBorderStyles throws here.
			mBorderStyles.Draw(e.Graphics, r);
		}
		#endregion

		private void cmbThickness_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// A selected item gets a black and white focus rectangle, and any other item is
			// cleared to white first.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				ControlPaint.DrawFocusRectangle(e.Graphics,e.Bounds,Color.Black,Color.White);
			else
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			int startx = 5;
			// The sample line is centred vertically and inset 5 pixels at both ends: for bounds at
			// (0,32) sized 148x16 it runs from (5,40) to (143,40).
			int starty = e.Bounds.Height/2;
			// A new pen is made for each item and disposed after drawing. Its width is the item's
			// own thickness, so each entry previews its line weight.
			Pen p = new Pen(Color.Black);
			// Items must be boxed floats, because an int item would fail this unboxing cast.
			p.Width = (float)cmbThickness.Items[e.Index];
			e.Graphics.DrawLine(p,new Point(e.Bounds.X+startx,e.Bounds.Y+starty),new Point(e.Bounds.X+e.Bounds.Width-startx,e.Bounds.Y+starty));
			p.Dispose();
		}

		private void cmbThickness_SelectionChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is unboxed to float; with no selection it is null and this cast throws.
			Thickness = (float)cmbThickness.SelectedItem;
		}

		/// <summary>
		/// Draws each entry as a one-pixel black line in that entry's dash pattern, laid out the
		/// same way as in the thickness combo.
		/// </summary>
		private void listStyle_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				ControlPaint.DrawFocusRectangle(e.Graphics,e.Bounds,Color.Black,Color.White);
			else
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			int startx = 5;
			int starty = e.Bounds.Height/2;
			Pen p = new Pen(Color.Black);
			p.DashStyle = (DashStyle)listStyle.Items[e.Index];
			e.Graphics.DrawLine(p,new Point(e.Bounds.X+startx,e.Bounds.Y+starty),new Point(e.Bounds.X+e.Bounds.Width-startx,e.Bounds.Y+starty));
			p.Dispose();
		}

		private void listStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Unboxes the selected DashStyle, which the next side switched on takes.
			TheDashStyle = (DashStyle)listStyle.SelectedItem;
		}

		private void pnlContent_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Clears the area being repainted to white before the swatch and text are drawn over
			// it.
			e.Graphics.FillRectangle(Brushes.White, e.ClipRectangle);
			ColorEditor ce = new ColorEditor();
			// The swatch is sized from the panel height: a height of 20 gives 22x15 at (2,2), and
			// the colour name then starts at x = 26.
			Rectangle r = new Rectangle(new Point(2, 2), new Size((int)(pnlContent.Height*1.1), pnlContent.Height-5));
			// PaintValue fills r with currColor, and the black outline is then drawn over its
			// edge.
			ce.PaintValue(currColor, e.Graphics, r);
			e.Graphics.DrawRectangle(Pens.Black, r);
			Brush b2 = new SolidBrush(ForeColor);
			// Color.ToString gives text such as Color [Black] for a named colour, or the A, R, G
			// and B values for a colour built from numbers.
			e.Graphics.DrawString(currColor.ToString(), Font, b2, 4+r.Width, 2);
			b2.Dispose();
		}
	}
}
