using System.Drawing;
using System.Windows.Forms;

namespace BrariRen.PrintAdapters
{
    /// <summary>
    /// The base of the print adapters, which are designed to interact with control handles.
    /// </summary>
    internal class PrintAdapterBase
    {
        /// <summary>
        /// The control that this adapter is associated with.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get;
            set;
        }

        protected bool isReady;

        /// <summary>
        /// Subclasses override this to go back to the start of their content for a new print job.
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Draws a portion of the control into the given page area.
        /// </summary>
        public virtual void DrawPage(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
        {
            // The base version draws nothing, reports the full margins as used and reports no more
            // pages, which ends printing after one page.
            rused = margins;
            hasmorepages = false;
        }

        ///----------------------------------------------------------------
        /// Pagination Info
        ///----------------------------------------------------------------

        /// <summary>
        /// Must be used internally whilst Draw operates, so as it knows when
        /// its finished drawing the document. PrintDocument checks this itself.
        /// </summary>
        public bool IsReady
        {
            get { return isReady; }
        }
    }
}
