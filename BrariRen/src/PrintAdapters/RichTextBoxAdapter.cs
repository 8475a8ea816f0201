/*
 * Prints a RichTextBox page by page through the Win32 EM_FORMATRANGE message. DrawPage converts
 * the page and margin rectangles to twips and asks the control to render from charstart to the end
 * of the text. It keeps the index the control returns, so the next call carries on from there.
 * Once the text is used up, Reset sets charstart back to zero for the next job. A RichTextBox must
 * be set as Control before DrawPage runs, since DrawPage casts it and reads it directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// A printing adapter for drawing RichTextBox contents to printers.
	/// </summary>
	internal class RichTextBoxAdapter : PrintAdapterBase
	{
        #region UnsafeNativeMethods
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CharRange
        {
            public int Min;
            public int Max;
        }

        /// <summary>
        /// Field order must match the Win32 FORMATRANGE layout, because StructureToPtr copies it
        /// field by field into the buffer sent with the message.
        /// </summary>
        private struct FormatRange
        {
            public IntPtr Hdc;
            public IntPtr HdcTarget;
            public NativeRect Rect;
            public NativeRect PageRect;
            public CharRange Range;
        }

        /// <summary>
        /// Page coordinates come in hundredths of an inch; EM_FORMATRANGE takes twips, 14.4 to each.
        /// </summary>
        private int HundredthInchToTwips(int hundredths)
        {
            // One inch is 100 hundredths and 1440 twips, so 100 gives 1440 and a margin of 25
            // gives 360. The cast truncates any fraction.
            return (int)(hundredths * 14.4);
        }

        private const int WM_USER = 1024;
        private const int EM_FORMATRANGE = WM_USER + 57;
        private const int EM_SETTARGETDEVICE = WM_USER + 72;
        #endregion

        #region Constructors
        public RichTextBoxAdapter(RichTextBox rtb)
        {
            this.m_isprintingcompletelyselectedrtbcontent = false;
            this.charstart = 0;
            this.Reset();
            Control = rtb as Control;
        }
        #endregion



		#region Private decl
		private bool m_isprintingcompletelyselectedrtbcontent;
		private int charstart;
		#endregion Private decl


		public override void Reset()
		{
			this.m_isprintingcompletelyselectedrtbcontent = false;
			this.charstart = 0;
			this.isReady = true;
		}

		/// <summary>
		/// Formats the text from charstart into margins through EM_FORMATRANGE, continuing from
		/// the first character the previous page left out.
		/// </summary>
		public override void DrawPage(System.Drawing.Graphics g, System.Drawing.Rectangle page, System.Drawing.Rectangle margins, out System.Drawing.Rectangle rused, out bool hasmorepages)
		{
			RichTextBox rtb = (RichTextBox)this.Control;
			FormatRange fmt = new FormatRange();
			fmt.Range.Min = this.charstart;
			fmt.Range.Max = rtb.TextLength;
			fmt.Rect.Left = this.HundredthInchToTwips(margins.Left);
			fmt.Rect.Top = this.HundredthInchToTwips(margins.Top);
			fmt.Rect.Right = this.HundredthInchToTwips(margins.Right);
			fmt.Rect.Bottom = this.HundredthInchToTwips(margins.Bottom);
			fmt.PageRect.Left = this.HundredthInchToTwips(page.Left);
			fmt.PageRect.Top = this.HundredthInchToTwips(page.Top);
			fmt.PageRect.Right = this.HundredthInchToTwips(page.Right);
			fmt.PageRect.Bottom = this.HundredthInchToTwips(page.Bottom);

			// The same device context serves as both the render and the target device, so the text
			// is laid out for the device it is drawn on. The Graphics must not be used again until
			// ReleaseHdc.
			IntPtr hdc = g.GetHdc();
			fmt.Hdc = hdc;
			fmt.HdcTarget = hdc;
			IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmt));
			Marshal.StructureToPtr(fmt, lParam, false);
			// A nonzero wParam makes the control render rather than only measure. The result is
			// the index of the first character that did not fit.
			int next = SendMessage(rtb.Handle, EM_FORMATRANGE, new IntPtr(1), lParam).ToInt32();
			Marshal.FreeCoTaskMem(lParam);
			g.ReleaseHdc(hdc);
			// A null lParam frees the control's formatting cache.
			SendMessage(rtb.Handle, EM_FORMATRANGE, IntPtr.Zero, IntPtr.Zero);

			this.charstart = next;
			// With 5000 characters, a page that ends at 3100 sets hasmorepages to true, and the
			// next call starts at 3100.
			hasmorepages = next < rtb.TextLength;
			rused = margins;
			if (!hasmorepages)
			{
				this.Reset();
			}
		}
	}
}
