/*
 * Supplies two back colors, an icon, a logo bitmap and a product Uri.
 */
namespace BrariRen.Licensing
{
	public interface ICustDlg
	{
		System.Drawing.Color GetDlgBackCol();
		System.Drawing.Icon GetIcon();
		System.Drawing.Bitmap GetLogo();
		System.Drawing.Color GetLogoBackCol();
		System.Uri GetProductUri();
	}
}
