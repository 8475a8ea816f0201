/*
 * Holds a license value for the System.ComponentModel licensing model: the owning provider, the
 * key string and the license kind. All three are set once in the constructor and exposed
 * read-only, and Dispose releases nothing.
 */
namespace BrariRen.Licensing
{
	#region License
	/// <summary>
	/// Summary description for ELNEROLicense.
	/// </summary>
	public class ELNEROLicense : System.ComponentModel.License
	{
		#region member variables
		private ELNEROLicenseProvider owner;
		private string key;
		private ELNEROLicenseType type;
		#endregion

		#region constructor
		/// <summary>
		/// ELNEROLicense Constructor
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="key"></param>
		/// <param name="type"></param>
		public ELNEROLicense(ELNEROLicenseProvider owner, string key, ELNEROLicenseType type)
		{
			this.owner = owner;
			this.key = key;
			this.type = type;
		}
		#endregion

		#region accessors
		/// <summary>
		/// Overrides the base LicenseKey, so code holding only a License sees the key given to the
		/// constructor, unchanged.
		/// </summary>
		public override string LicenseKey
		{
			get { return this.key; }
		}

		public ELNEROLicenseProvider LicenseProvider
		{
			get { return this.owner; }
		}

		public ELNEROLicenseType LicenseType
		{
			get { return this.type; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Implements IDisposable.Dispose
		/// </summary>
		public override void Dispose()
		{
		}
		#endregion
	}
	#endregion
}
