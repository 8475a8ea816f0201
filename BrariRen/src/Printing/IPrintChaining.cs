/*
 * Receives forwarded begin, per-page and end print events; only ChainBeginPrint also gets the
 * PrintDocument.
 */
using System.Drawing.Printing;

namespace BrariRen.Printing
{
	public interface IPrintChaining
	{
		void ChainBeginPrint(PrintDocument pd, PrintEventArgs e);
		void ChainPrintPage(PrintPageEventArgs e);
		void ChainEndPrint(PrintEventArgs e);
	}
}
