/*
 * Lets a UITypeEditor drop-down run outside the designer. GetService hands back this object as the
 * IWindowsFormsEditorService. DropDownControl places the editor's control on a borderless
 * RuntimeContextUI form, positions that form under a reference control in screen coordinates of
 * the owning form, and shows it modally. CloseDropDown closes the form and detaches the control.
 * The ITypeDescriptorContext members report no container, instance or descriptor,
 * OnComponentChanging always approves, and ShowDialog displays nothing and returns
 * DialogResult.None.
 */
namespace BrariRen.Drawing.Design
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	public class RuntimeContext : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
	{
		private Control _control = null;
		private Form _form = null;
		private RuntimeContextUI _runtimeContextUI = null;
		private Control _controlReference = null;

		public RuntimeContext(Form f, Control c)
		{
			_form = f;
			_runtimeContextUI = new RuntimeContextUI();
			_controlReference = c;
		}
		public void OnComponentChanged()
		{
		}
		public bool OnComponentChanging()
		{
			return true;
		}
		public IContainer Container
		{
			get
			{
				return null;
			}
		}
		public object Instance
		{
			get
			{
				return null;
			}
		}
		public PropertyDescriptor PropertyDescriptor
		{
			get
			{
				return null;
			}
		}
		public object GetService(Type serviceType)
		{
			// Only the editor service is provided; a request for any other service type gets null.
			if (serviceType == typeof(IWindowsFormsEditorService))
			{
				return this;
			}
			else
			{
				return null;
			}
		}
		public void DropDownControl(Control control)
		{
			_control = control;
			// The popup takes the control's size, and with no border it is no larger than the
			// control.
			_runtimeContextUI.Size = _control.Size;
			_runtimeContextUI.Controls.Add(_control);
			
			// Display it below and to the left of the control that has focus
			_runtimeContextUI.Top = _controlReference.Top + _controlReference.Height;
			// Example: reference Left 100 and Width 80 with a 246-wide popup gives Left = 100 + 80
			// - 246 = -66, so the right edges of popup and reference control line up.
			_runtimeContextUI.Left = _controlReference.Left + _controlReference.Width - _runtimeContextUI.Width;
			// Top and Left were computed as client coordinates of the owning form, so they must be
			// converted to screen coordinates before the popup is shown.
			_runtimeContextUI.Location = _form.PointToScreen(_runtimeContextUI.Location);
			_control.Show();
			
			// ShowDialog blocks, so DropDownControl returns only after the popup is closed, for
			// instance through CloseDropDown.
			_runtimeContextUI.ShowDialog(_form);
		}
		public void CloseDropDown()
		{	
			// close the dialog
			_runtimeContextUI.Close();
			// The editor's control is removed after closing, so the popup form no longer keeps it
			// as a child.
			_runtimeContextUI.Controls.Remove(_control);
		}
		public DialogResult ShowDialog(Form dialog)
		{
			return DialogResult.None;
		}
	}

	/// <summary>
	/// Borderless form with no control box, no taskbar entry and a manual start position, so the
	/// Location set in DropDownControl is used as given.
	/// </summary>
	public class RuntimeContextUI : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RuntimeContextUI()
		{
			//
			// Required for Windows Form Designer support
			//  
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(246, 254);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RuntimeContextUI";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

		}
		#endregion
	}
}
