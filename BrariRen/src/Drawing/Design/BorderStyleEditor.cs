using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace BrariRen.Drawing.Design
{
	/// <summary>
	/// Provides a UITypeEditor for the BorderStyle
	/// </summary>
	public class BorderStyleEditor : System.Drawing.Design.UITypeEditor
	{

		#region Methods

		/// <summary>
		/// Edits the specified value using the specified service.
		/// </summary>
		/// <param name="context">The ITypeDescriptorContext.</param>
		/// <param name="provider">The IServicesProvider which is used to get the IWindowsFormsEditorService.</param>
		/// <param name="value">The specified object to show the UI element for.</param>
		/// <returns>The new BorderStyle.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{			
			// The dialog edits a clone, so a cancelled dialog leaves the original untouched.
			BorderStyle newBorderStyle = ((BorderStyle)value).Clone() as BorderStyle;

			if (provider != null)
			{
				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService) provider.GetService( typeof (IWindowsFormsEditorService));
				
				if (editorService != null)
				{
					BorderStyleEditorUI borderStyleUIEditor = new BorderStyleEditorUI(editorService);
					borderStyleUIEditor.BorderStyle = newBorderStyle;
					DialogResult dr = borderStyleUIEditor.ShowDialog();
					// The form is closed and its result read, so its window handles can go.
					borderStyleUIEditor.Dispose();

					if (dr == DialogResult.OK)
					{
						// This is reached only on OK; context is used without a null check here.
						context.OnComponentChanged();
						return newBorderStyle;
					}
				}
			}
			
			// Without a provider, an editor service or an OK result, the original object is
			// returned unchanged.
			return value;
		}

		/// <summary>
		/// Gets the edit style used by the EditValue method.
		/// </summary>
		/// <param name="context">The ITypeDescriptorContext.</param>
		/// <returns>The DialogEditor UI style.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Indicates whether the UITypeEditor provides a custom representation - always true.
		/// </summary>
		/// <param name="context">specified - this is not used in the method.</param>
		/// <returns>True/always - for UI presentation.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Paints a representative value for the specified BorderStyle using the specified graphics context.
		/// </summary>
		/// <param name="e">A PaintValueEventArgs, which indicates the context, the value to paint and the graphics context to use.</param>
		public override void PaintValue(PaintValueEventArgs e)
		{	
			BorderStyle borderStyle = (BorderStyle)e.Value;
			Rectangle rect = e.Bounds;
			// The border is shrunk 2 pixels on each side, and then 1 more in width and height, so
			// the pens stay inside the preview box. A 20 by 14 box becomes a 15 by 9 rectangle at
			// offset 2.
			rect.Inflate(-2,-2);
			rect.Width = rect.Width - 1;
			rect.Height = rect.Height - 1;

			// This assumes a non-null BorderStyle value; the cast above throws for other types.
			borderStyle.Draw(e.Graphics, rect);
		}
		#endregion
	}
}
