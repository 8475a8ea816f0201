namespace BrariRen.Licensing
{
	/// <summary>
	/// Kind of license stored in a ELNEROLicense.
	/// </summary>
	public enum ELNEROLicenseType
	{
		Trial,
		Temp,
		Hloc,
		Full
	}
}
