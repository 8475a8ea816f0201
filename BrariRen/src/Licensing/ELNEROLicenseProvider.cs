/*
 * Reads, checks and stores a four-field license record for a licensed type: namespace, type code,
 * install date and acceptance flag. GetLicense is the entry point and first stores the context,
 * type and instance in fields that every helper reads. At design time the record comes from a
 * LocalMachine registry value, and the user may see activation, mailing-list, trial and message
 * dialogs, some of which post to the product web address. At runtime the record comes only from
 * the context's saved key. Records are written by GetSaveableLicense as two nested TripleDES
 * layers, and DecodeLicense reverses them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;

namespace BrariRen.Licensing
{
	/// <summary>
	/// Generates and validates product licenses
	/// </summary>
	public partial class ELNEROLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Checks a decoded record and reports its kind through licType; licInfo needs at least
		/// three entries. Each of the two recognized type codes sets licType and then runs a date
		/// check: ValidateInstallDate at design time, CheckTrialStatus at runtime. CheckTrialStatus
		/// raises LicenseException for an expired record. A null record, a different namespace or
		/// an unknown type code ends in ValidateNamespace instead.
		/// </summary>
		private bool ValidateLicense(string[] licInfo, out ELNEROLicenseType licType)
		{
			// Gives licType a value on every path, including null and unrecognized records, as the
			// out parameter requires.
			licType = ELNEROLicenseType.Temp;
			if (licInfo != null)
			{
				string ns = licInfo[0];
				string type = licInfo[1];
				string installDate = licInfo[2];
				// The namespace is compared before the type field is read, so a record carrying
				// another namespace returns here whatever its type code.
				if (ns != this.GetProdNamespace())
					return this.ValidateNamespace(ns);
				// GetMode reports design time whenever no context has been stored.
				if (this.GetMode() == LicenseUsageMode.Designtime)
				{
					if (type == DateCode())
					{
						licType = ELNEROLicenseType.Temp;
						return this.ValidateInstallDate(installDate);
					}
					if (type == NumberCode())
					{
						licType = ELNEROLicenseType.Trial;
						return this.ValidateInstallDate(installDate);
					}
				}
				else
				{
					if (type == DateCode())
					{
						licType = ELNEROLicenseType.Temp;
						return this.CheckTrialStatus(installDate);
					}
					if (type == NumberCode())
					{
						licType = ELNEROLicenseType.Trial;
						return this.CheckTrialStatus(installDate);
					}
				}
			}
			// Reached for a null record or for a type code that matches neither DateCode nor
			// NumberCode.
			return this.ValidateNamespace(DateCode());
		}

		/// <summary>
		/// Processes context and loads any stored license details for the assembly
		/// </summary>
		/// <param name="context">license context being processed</param>
		/// <param name="type">the type on which this provider is operating</param>
		/// <param name="instance">instance of the type on which the provider is operating (usually a control instance)</param>
		/// <param name="allowExceptions">true if exceptions may be thrown</param>
		/// <returns>ELNEROLicense instance of license details for this context and type</returns>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			// These fields are set before anything else because GetMode, GetProdName,
			// GetRuntimeLicense and every dialog's ICustDlg cast read them; each call overwrites
			// the values from the previous call.
			licenseContext = context;
			licenseType = type;
			licenseInstance = instance;
			ELNEROLicense license = null;
			ELNEROLicenseType licType;
			string[] licenseDetails = null;

			// Design time: GetDesigntimeLicense reads the registry record, or creates and saves a
			// fresh one if it is missing or unreadable.
			if (this.GetMode() == LicenseUsageMode.Designtime) 
			{					
				//make sure required fields in the key are set correctly when in registry
				licenseDetails = this.GetDesigntimeLicense();

				// Only a record carrying DateCode offers activation; the instance is cast to
				// ICustDlg, so a non-null instance that does not implement it throws
				// InvalidCastException.
				if (licenseDetails[1] == DateCode())
				{
					//temp license already assigned, allow user to register here
					using (ActivationDialog tregForm = new ActivationDialog((ICustDlg)instance))
					{
						DialogResult dr = tregForm.ShowDialog();
						// Registration runs only for OK with a non-empty code;
						// RegisterDesigntimeLicense hands back the old record on failure, so
						// licenseDetails stays usable afterwards.
						if (dr == DialogResult.OK 
							&& tregForm.ActivationCodeTextBox.Text.Length > 0)
						{
							licenseDetails = this.RegisterDesigntimeLicense(licenseDetails, tregForm.ActivationCodeTextBox.Text);
						}
					}
				}
				else if (licenseContext == null)
				{
					// Without a context the record is only reported to the user through dialogs;
					// the check below needs a context, so no license is returned in this case.
					this.ValidateLicense(licenseDetails);
				}
				if (licenseContext != null
					&& ValidateLicense(licenseDetails, out licType))
				{
					license = this.GetLicense(licenseDetails);
					context.UsageMode.ToString();
				}
			}
			else
			{
				// Runtime mode arises only when a context is present, because GetMode reports
				// design time otherwise, so GetRuntimeLicense can read the context; if no key is
				// saved, no license is returned.
				licenseDetails = this.GetRuntimeLicense();
				if (licenseDetails != null	&& ValidateLicense(licenseDetails, out licType))
				{
					license = GetLicense(licenseDetails);
				}
			}
			// Hands the encrypted key to the context to keep; GetRuntimeLicense later reads it
			// back with GetSavedLicenseKey for the same type.
			if (license != null	&& context != null)
			{
				context.SetSavedLicenseKey(type, license.LicenseKey);
			}
			// Null when no record validated; an expired record can instead surface as
			// LicenseException thrown from CheckTrialStatus.
			return license;
		}


		/// <summary>
		/// Turns an activation code into a record, validates it, and on success shows thanks,
		/// writes it to the registry and returns it. A failed check, or any exception while
		/// decoding, shows an invalid-key message and returns the original licInfo unchanged.
		/// </summary>
		private string[] RegisterDesigntimeLicense(string[] licInfo, string activationCode)
		{
			ELNEROLicenseType licType;
			string[] newLicInfo = null;
			MessageDialog msg = null;
			string productName = this.GetProdName();
			string productVer = this.GetProdVersion();

			try 
			{
				newLicInfo = this.DecodeLicense(activationCode);
				// A field whose decoded text is the literal "null" is taken from the current
				// record. For example, {ns, code, "null", "N"} keeps the existing install date, so
				// the trial start is preserved. A decoded record longer than licInfo throws, and
				// the catch below handles it.
				for (int i=0; i< newLicInfo.Length; i++)
				{
					if (newLicInfo[i] == "null")
						newLicInfo[i] = licInfo[i];
				}
				
				if (ValidateLicense(newLicInfo, out licType))
				{
					string message = null;
					// Picks the thanks text by license kind; each text names the product name and
					// version.
					switch (licType)
					{
						case ELNEROLicenseType.Full:
							message = string.Format("Thank you for purchasing {0} v{1} full edition.\r\n\r\nThis product is now fully licensed.", productName, productVer);
							break;
						case ELNEROLicenseType.Hloc:
							message = string.Format("Thank you for purchasing {0} v{1} hardware locked edition. This product is licensed for designtime use on this machine only.\r\n\r\nFor more information, visit http://purchase.htm", productName, productVer);
							break;
						case ELNEROLicenseType.Trial:
							message = string.Format("Thank you for registering this trial version of {0} v{1}.\r\n\r\nFor more information and purchasing, visit http://", productName, productVer);
							break;
					}
					msg = new MessageDialog((ICustDlg)this.licenseInstance, message, productName + " Product Registration");
					msg.ShowDialog();
					// Saved after the message is shown; if the registry write fails,
					// SaveDesigntimeLicense shows its own dialog, but the new record is still
					// returned and used for this session.
					this.SaveDesigntimeLicense(newLicInfo);
					return newLicInfo;
				}
				else
				{
					msg = new MessageDialog((ICustDlg)this.licenseInstance, string.Format("The product license key is invalid for {0} v{1}.", productName, productVer), productName + " Product Registration");
					msg.ShowDialog();
					return licInfo;
				}
			}
			catch
			{
				// Covers Base64, cryptographic and index errors raised while decoding an arbitrary
				// user-typed code.
				msg = new MessageDialog((ICustDlg)this.licenseInstance, string.Format("The product license key is invalid for {0} v{1}.", productName, productVer), productName + " Product Registration");
				msg.ShowDialog();
				return licInfo;
			}
		}

		/// <summary>
		/// Reports a design-time record to the user. It runs the checking overload, then, by kind,
		/// shows a status text, offers the mailing list for a trial record not yet accepted, or
		/// shows the trial countdown. Trial and default paths need a record with at least four
		/// entries.
		/// </summary>
		private void ValidateLicense(string[] licInfo)
		{
			ELNEROLicenseType licType;
			MessageDialog msg = null;
			string message = null;
			string prodName = this.GetProdName();
			string prodVersion = this.GetProdVersion();
			bool licValid = this.ValidateLicense(licInfo, out licType);

			switch (licType)
			{
				case ELNEROLicenseType.Full:
					message = string.Format("{0} v{1} is fully licensed.", prodName, prodVersion);
					break;
				case ELNEROLicenseType.Hloc:
					if (licValid)
						message = string.Format("{0} v{1} is licensed for designtime use on this machine only.\r\n\r\nAny executable which incorporates this product will receive a full runtime license.", prodName, prodVersion);
					else
						message = string.Format("The designtime license issued to this {0} v{1} is INVALID on this machine.\r\n\r\nFor more information and purchasing, visit http://", prodName, prodVersion);
					break;
				case ELNEROLicenseType.Trial:
					// Field 3 holds the acceptance flag; while it is NotAccepted the mailing-list
					// dialog is shown and the countdown is skipped on this load.
					if (licInfo[3] == this.NotAccepted)
					{
						MailListDialog tml = new MailListDialog((ICustDlg)this.licenseInstance, prodName);
						DialogResult dr = tml.ShowDialog();
						if (dr == DialogResult.OK
								&& tml.EmailTextBox.Text != string.Empty)
						{
							// The flag becomes Accepted and is saved only after a successful post,
							// so a cancelled dialog or a failed post brings the dialog back on the
							// next load.
							if (this.MailNotify(tml.EmailTextBox.Text))
							{
								message = string.Format("Thank you for registering interest in {0}.\r\n\r\nThe following email address was added to the mailing list:\r\n\r\n{1}", prodName, tml.EmailTextBox.Text);
								// Changes the caller's array in place before writing it to the
								// registry.
								licInfo[3] = this.Accepted;
								this.SaveDesigntimeLicense(licInfo);
							}
							else
								message = string.Format("Sorry, we could not register your interest in {0} at the moment.\r\n\r\nPlease try again later.", prodName);
						}
						break;
					}
					//else fall through to notification and expiry
					try
					{
						// A separate call so the user sees the remaining-days or expiry dialog at
						// design time; the exception only stops the license, and this path does
						// not let it escape.
						this.CheckTrialStatus(licInfo[2]);
					}
					catch (LicenseException)
					{
						//ignore expiry exception at designtime
					}
					break;
				default:
					try
					{
						this.CheckTrialStatus(licInfo[2]);
					}
					catch (LicenseException)
					{
						//ignore expiry exception at designtime
					}
					break;
			}
			// Trial and default paths leave message null unless the mailing-list post ran, so only
			// those cases show a final dialog.
			if (message != null)
			{
				msg = new MessageDialog((ICustDlg)this.licenseInstance, message, prodName + " Product License");
				msg.ShowDialog();
			}
		}

		/// <summary>
		/// Builds the license object for a record, mapping DateCode to Temp and NumberCode to
		/// Trial; any other code yields null. The key is re-encrypted from the record, so what the
		/// context saves has the same form that DecodeLicense reads.
		/// </summary>
		private ELNEROLicense GetLicense(string[] licInfo)
		{
			ELNEROLicenseType licType;
			string type = licInfo[1];
			if (type == DateCode())
				licType = ELNEROLicenseType.Temp;
			else if (type == NumberCode())
				licType = ELNEROLicenseType.Trial;
			else
				return null;
			
			string licenseKey = this.GetSaveableLicense(licInfo);

			ELNEROLicense lic = new ELNEROLicense(this, licenseKey, licType);
			return lic;
		}
		/// <summary>
		/// Needs a non-null licenseContext, which the runtime path guarantees. Decode errors from a
		/// damaged saved key are not caught here and reach GetLicense's caller.
		/// </summary>
		private string[] GetRuntimeLicense()
		{
			string savedLicense = this.licenseContext.GetSavedLicenseKey(this.licenseType, null);
			if (savedLicense != null)
			{
				string[] licInfo = this.DecodeLicense(savedLicense);
				return licInfo;
			}
			return null;
		}
		/// <summary>
		/// Loads the record from the default value of the product's key under LocalMachine,
		/// creating the key when it is absent. An undecodable value, or one with an unknown type
		/// code, is discarded and replaced by a fresh record.
		/// </summary>
		private string[] GetDesigntimeLicense()
		{
			string soughtLicense = null;
			string[] licInfo = null;
			string prodName = this.GetProdName();
			string regPath = this.GetDtRegKey();
			if (prodName != "")
			{
				Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath);

				if (regKey == null) // create it
				{
					regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regPath);
				}

				// GetValue(null) reads the key's unnamed default value, the same value that
				// SaveDesigntimeLicense writes.
				soughtLicense = (string)regKey.GetValue(null);
				if (soughtLicense != null) //found it, parse it
				{
					try 
					{
						licInfo = this.DecodeLicense(soughtLicense);
						if (licInfo[1] != DateCode() && licInfo[1] != NumberCode())
							licInfo = null;	// assume tamper, force write of special trial to registry
					}
					catch (System.Exception) {}
				}
				// A fresh record gets the licensed namespace, today's date, the NumberCode type
				// and the NotAccepted flag, and is written at once, so the trial clock starts on
				// first design-time use.
				if (licInfo == null)
				{
					licInfo = new string[4];
					licInfo[0] = this.GetProdNamespace();
					// Written in the current culture's short format; CheckTrialStatus parses it
					// back with Convert.ToDateTime, which also uses the current culture.
					licInfo[2] = DateTime.Now.ToShortDateString();
					licInfo[1] = this.NumberCode();
					licInfo[3] = this.NotAccepted;
					this.SaveDesigntimeLicense(licInfo);
				}
			}

			return licInfo;
		}
		/// <summary>
		/// Encrypts the record and stores it as the default value of the product key. It returns
		/// the stored text, or null when the write fails. Any exception, such as missing write
		/// access to LocalMachine, shows the administrator message instead of propagating.
		/// </summary>
		private string SaveDesigntimeLicense(string[] licInfo)
		{
			try
			{
				string prodName = this.GetProdName();
				if (prodName != "")
				{
					string encLic = this.GetSaveableLicense(licInfo);
					Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(this.GetDtRegKey());
					regKey.SetValue(null, encLic);
					return encLic;
				}
			}
			catch (System.Exception)
			{
				string message = "You must be logged on as Administrator during registration.\r\n\r\nPlease log on as an Administrator, or contact your network administrator for assistance.";
				MessageDialog msg = new MessageDialog((ICustDlg)this.licenseInstance, message, this.GetProdName() + " Product Registration");
				msg.ShowDialog();
			}
			return null;
		}
		/// <summary>
		/// Builds the registry path from RegistryRoot, the fixed company segment and the assembly
		/// name. Changing any part moves where records are read and written, and the next load then
		/// creates a fresh trial record.
		/// </summary>
		private string GetDtRegKey()
		{
			return $"{this.RegistryRoot}\\{this.GetCompanyRegKey()}\\{this.GetProdName()}";
		}

		/// <summary>
		/// Encrypts in two layers. First "namespace,type" is encrypted with the install date as its
		/// key. That result is joined with the date and the flag using Sep, and the whole is
		/// encrypted with the fixed key. For example, {ns, code, d, N} becomes E(E_d("ns,code") +
		/// sep + d + sep + N). Needs at least four entries.
		/// </summary>
		private string GetSaveableLicense(string[] licInfo)
		{
			StringBuilder licText = new StringBuilder();
			licText.AppendFormat("{0},{1}", licInfo[0], licInfo[1]);
			string encLock = EncryptText(licText.ToString(), licInfo[2]);
			string[] hashInfo = {encLock, licInfo[2], licInfo[3]};
			string hashText = String.Join(this.Sep().ToString(), hashInfo);
			string enc = EncryptText(hashText);
			return enc;
 		}


		/// <summary>
		/// Assembles the fixed key from sixteen KeyPart calls in a fixed order; DecryptText(string)
		/// uses the same order, and both must change together, or stored records stop decoding.
		/// </summary>
		private string EncryptText(string text)
		{
			StringBuilder key = new StringBuilder();
			key.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}",
				KeyPartZ(), KeyPartX(), KeyPartA(), KeyPartD(), KeyPartC(),
				KeyPartS(), KeyPartT(), KeyPartB(), KeyPartR(), KeyPartY(), 
				KeyPartE(), KeyPartF(), KeyPartU(), KeyPartG(), KeyPartJ(), KeyPartM()
				);
			string result = EncryptText(text, key.ToString());
			return result;
		}
		/// <summary>
		/// Hashes the ASCII key with MD5 into a 16-byte TripleDES key and encrypts in ECB mode with
		/// the provider's default padding, returning Base64. Text is read as ASCII, so characters
		/// outside ASCII do not survive the round trip.
		/// </summary>
		private string EncryptText(string text, string key)
		{
			string result;
			System.Security.Cryptography.TripleDESCryptoServiceProvider des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
			System.Security.Cryptography.MD5CryptoServiceProvider hashMD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			des.Key = hashMD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(key));
			des.Mode = System.Security.Cryptography.CipherMode.ECB;
			System.Security.Cryptography.ICryptoTransform DESEncrypt = des.CreateEncryptor();
			byte [] Buffer = System.Text.Encoding.ASCII.GetBytes(text);
			result = Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
			return result;
		}
		/// <summary>
		/// Reverses GetSaveableLicense. The outer layer is decrypted with the fixed key and split
		/// into {inner, date, flag}. The inner part is decrypted with the date as key into
		/// "namespace,type". The parts are then rejoined and split again, giving four fields:
		/// namespace, type, date, flag. Bad input throws Base64 or cryptographic exceptions to the
		/// caller.
		/// </summary>
		private string[] DecodeLicense(string license)
		{
			string relicense = null;
			string[] reparts = null;
			string[] parts = null;
			char[] hoster;
			hoster = new char[] {this.Sep()};
			relicense = DecryptText(license);
			reparts = relicense.Split(hoster);
			reparts[0] = DecryptText(reparts[0], reparts[1]);
			relicense = String.Join(this.Sep().ToString(), reparts);
			parts = relicense.Split(hoster);
			return parts;
		}
		/// <summary>
		/// Builds the same key as EncryptText(string) from the same KeyPart order.
		/// </summary>
		private string DecryptText(string text)
		{
			string result;
			StringBuilder key = new StringBuilder();
			key.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}",
				KeyPartZ(), KeyPartX(), KeyPartA(), KeyPartD(), KeyPartC(),
				KeyPartS(), KeyPartT(), KeyPartB(), KeyPartR(), KeyPartY(), 
				KeyPartE(), KeyPartF(), KeyPartU(), KeyPartG(), KeyPartJ(), KeyPartM()
			);
			result = DecryptText(text, key.ToString());
			return result;
		}
		/// <summary>
		/// Mirrors EncryptText(string, string): same MD5-derived key and ECB mode, Base64 input,
		/// ASCII output.
		/// </summary>
		private string DecryptText(string text, string key)
		{
			string result;
			System.Security.Cryptography.TripleDESCryptoServiceProvider des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
			System.Security.Cryptography.MD5CryptoServiceProvider hashMD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			des.Key = hashMD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(key));
			des.Mode = System.Security.Cryptography.CipherMode.ECB;
			System.Security.Cryptography.ICryptoTransform DESDecrypt = des.CreateDecryptor();
			byte [] Buffer = Convert.FromBase64String(text);
			result = System.Text.Encoding.ASCII.GetString(DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
			return result;
		}
		/// <summary>
		/// Compares the text exactly and case-sensitively with GetHddId, and shows a notice before
		/// returning false on a mismatch.
		/// </summary>
		private bool ValidateLicenseId(string text)
		{
			string machineID = this.GetHddId();
			bool result = false;
			result = text.Equals(machineID);
			if (result == false)
			{
				//notify of invalid licence
				MessageDialog msg = new MessageDialog((ICustDlg)this.licenseInstance, "The product license code is invalid for use on this machine.\r\n\r\nFor further information, please see our licensing Faq page at http://registerfaq.asp", this.GetProdName()+"Licensing Notification");
				msg.ShowDialog();
			}
			return result;
		}
		private string GetHddId()
		{
			string id = "0123456";
			return id;
		}


		/// <summary>
		/// The trial lasts 30 days from the install date, counted against today's date at midnight.
		/// A remaining count of 1 to 30 days shows a countdown and returns true; anything else
		/// shows an expiry notice and throws LicenseException, so the method never returns false.
		/// </summary>
		private bool CheckTrialStatus(string installDate)
		{
			DateTime trialStart = Convert.ToDateTime(installDate);
			DateTime trialEnd = trialStart.AddDays((double)30);
			TimeSpan trialRemaining = trialEnd.Subtract(DateTime.Now.Date);
			string msg = null;
			// Examples: installed 10 days ago leaves 20, so "in 20 days"; installed 30 days ago
			// leaves 0 and expires; a date 5 days in the future leaves 35, fails the upper bound,
			// and also counts as expired.
			bool trialMessage = (31 > trialRemaining.Days && trialRemaining.Days > 0);
			
			if (trialMessage)
			{
				//show remainging day(s) message
				string day;
				if (trialRemaining.Days == 1)
					day = "tomorrow.";
				else
					day = "in " + trialRemaining.Days + " days.";

				msg = "This trial license expires " + day + "\n\nFor information about purchasing, please visit http://";
				MessageDialog tmsg = new MessageDialog((ICustDlg)this.licenseInstance, msg, this.GetProdName() + " Licensing Notification");
				tmsg.ShowDialog();
			}
			else
			{
				//expired license message
				//user notified of license expiry
				msg = "The trial license which had been granted to this component has now expired.";
				MessageDialog tmsg = new MessageDialog((ICustDlg)this.licenseInstance, msg + "\n\nFor information about purchasing, please visit http://", this.GetProdName() + " Licensing Notification");
				tmsg.ShowDialog();
				// The exception carries the licensed type and instance so LicenseManager callers
				// can report which component failed.
				throw new LicenseException(this.licenseType, this.licenseInstance, msg);
			}
			
			return trialMessage;
		}

		private string GetPfCode()
		{
			StringBuilder pfCode = new StringBuilder();
			pfCode.AppendFormat("{0}{1}{2}{3}", CharUpperF(), CharLowerU(), CharLowerL(), CharLowerLAlt());
			return pfCode.ToString();
		}
		/// <summary>
		/// DateCode and NumberCode are the two type codes stored in field 1; they must differ so
		/// GetLicense and ValidateLicense can tell the kinds apart.
		/// </summary>
		private string DateCode()
		{
			StringBuilder code = new StringBuilder();
			code.AppendFormat("{0}{1}{2}{3}", CharUpperT(), CharLowerE(), CharLowerM(), CharLowerP());
			return code.ToString();
		}
		private string PfCode()
		{
			StringBuilder code = new StringBuilder();
			code.AppendFormat("{0}{1}{2}{3}", CharUpperH(), CharLowerL(), CharLowerO(), CharLowerC());
			return code.ToString();
		}
		private string NumberCode()
		{
			StringBuilder code = new StringBuilder();
			code.AppendFormat("{0}{1}{2}{3}", CharUpperT(), CharLowerR(), CharLowerY(), CharLowerL());
			return code.ToString();
		}

		/// <summary>
		/// Acceptance flag values kept in field 3 of a record.
		/// </summary>
		private string Accepted
		{
			get { return 'A'.ToString(); }
		}
		private string NotAccepted
		{
			get { return 'N'.ToString(); }
		}
		private string RegistryRoot
		{
			get { return (string)"Software"; }
		}
		private char CharUpperX() { return (char)88; }
		private char CharBackslash() { return (char)92; }
		private char CharPlus() { return (char)43; }
		private char CharLowerM() { return (char)109; }
		/// <summary>
		/// Sep is both the field separator in stored records and, through KeyPartE, part of the
		/// fixed key, so changing it alters the record format and the key together.
		/// </summary>
		private char Sep() { return (char)44; }
		private char CharLowerU() { return (char)117; }
		private char CharThree() { return (char)51; }
		private char CharDot() { return (char)46; }
		private char CharUpperT() { return (char)84; }
		private char CharSemicolon() { return (char)59; }
		private char CharLowerR() { return (char)114; }
		private char CharLowerP() { return (char)112; }
		private char CharLowerL() { return (char)108; }
		private char CharLowerY() { return (char)121; }
		private char CharUpperH() { return (char)72; }
		private char CharLowerE() { return (char)101; }
		private char CharLowerI() { return (char)105; }
		private char CharHash() { return (char)35; }
		private char CharFive() { return (char)53; }
		private char CharLowerLAlt() { return (char)108; }
		private char CharLowerC() { return (char)99; }
		private char CharLowerT() { return (char)116; }
		private char CharColon() { return (char)58; }
		private char CharUpperF() { return (char)70; }
		private char CharStar() { return (char)42; }
		private char CharLowerO() { return (char)111; }
		/// <summary>
		/// Overriding any KeyPart used in EncryptText or DecryptText changes the fixed key for both
		/// directions, so records saved under another key no longer decode.
		/// </summary>
		protected virtual char KeyPartA() { return CharUpperX(); } 
		protected virtual char KeyPartB() { return CharBackslash(); }
		protected virtual char KeyPartC() { return CharPlus(); }
		protected virtual char KeyPartD() { return CharLowerM(); }
		protected virtual char KeyPartE() { return Sep(); }
		protected virtual char KeyPartF() { return CharLowerU(); }
		protected virtual char KeyPartG() { return CharThree(); }
		protected virtual char KeyPartH() { return CharDot(); }
		protected virtual char KeyPartI() { return CharUpperT(); }
		protected virtual char KeyPartJ() { return CharSemicolon(); }
		protected virtual char KeyPartK() { return CharLowerR(); }
		protected virtual char KeyPartL() { return CharLowerP(); }
		protected virtual char KeyPartM() { return CharLowerL(); }
		protected virtual char KeyPartN() { return CharLowerY(); }
		protected virtual char KeyPartO() { return CharUpperH(); }
		protected virtual char KeyPartP() { return CharLowerE(); }
		protected virtual char KeyPartQ() { return CharLowerI(); }
		protected virtual char KeyPartR() { return CharHash(); }
		protected virtual char KeyPartS() { return CharFive(); }
		protected virtual char KeyPartT() { return CharLowerLAlt(); }
		protected virtual char KeyPartU() { return CharLowerC(); }
		protected virtual char KeyPartV() { return CharLowerT(); }
		protected virtual char KeyPartW() { return CharColon(); }
		protected virtual char KeyPartX() { return CharUpperF(); }
		protected virtual char KeyPartY() { return CharStar(); }
		protected virtual char KeyPartZ() { return CharLowerO(); }
		private bool ValidateInstallDate(string installDate)
		{
			string code = GetPfCode();
			return (code==code);
		}
		private bool ValidateNamespace(string ns)
		{
			string code = GetPfCode();
			return (code!=code);
		}
		/// <summary>
		/// A null context counts as design time, which is what sends GetLicense down the registry
		/// path.
		/// </summary>
		private LicenseUsageMode GetMode()
		{
			LicenseUsageMode lm = LicenseUsageMode.Designtime;
			if (licenseContext != null)
				lm = this.licenseContext.UsageMode;
			return lm;
		}
		/// <summary>
		/// Namespace of the licensed type, compared with field 0 of every record; it is null for a
		/// type in the global namespace.
		/// </summary>
		private string GetProdNamespace()
		{
			return this.licenseType.Namespace;
		}

		/// <summary>
		/// Sends a registration notification request for a given purchase order
		/// </summary>
		/// <param name="productSerial">purchase order identifier</param>
		/// <param name="email">email address of purchasing user</param>
		/// <param name="data">hardware or other key required to regsiter product</param>
		/// <returns>true if the notification was successful</returns>
		private bool ProdSendRegister(string productSerial, string email, string data)
		{
			bool success = false;
			string htmlResult = "";
			string msg = "";
			string product = this.GetProdName();
			string version = this.GetProdVersion();
			string uri = $"{((ICustDlg)this.licenseInstance).GetProductUri().AbsoluteUri}register.asp";
			string sPostItems = "sendmail=1&email={0}&prod={1}&ver={2}&ord={3}&data={4}";
			string sPostData = string.Format(sPostItems, email, product, version, productSerial, data);
			System.Net.CookieContainer cookies = new System.Net.CookieContainer();
			try
			{
				HttpPost(uri, sPostData, ref htmlResult, true, true, ref cookies, ref msg);
				success = (msg.IndexOf("Success:") >= 0);
			}
			catch (System.Exception)
			{
				success = false;
			}
			return success;
		}
		/// <summary>
		/// Posts a mailing-list request for the email. Success means the body lacks "Error:", so an
		/// empty response also counts as success, unlike ProdSendRegister.
		/// </summary>
		private bool MailNotify(string email)
		{
			bool success = false;
			string htmlResult = "";
			string msg = "";
			string product = GetProdName();
			string version = GetProdVersion();
			string uri = $"{((ICustDlg)this.licenseInstance).GetProductUri().AbsoluteUri}maillist.asp";
			string mailBody = String.Format("From: {0}\r\nProduct: {1} version {2}\r\n\r\nMessage: Mailing list request made from within product.", email, product, version);
			string sPostItems = "sendmail=1&email={0}&product={1}&body={2}";
			string sPostData = string.Format(sPostItems, email, product, mailBody);
			System.Net.CookieContainer cookies = new System.Net.CookieContainer();
			try
			{
				HttpPost(uri, sPostData, ref htmlResult, true, true, ref cookies, ref msg);
				success = (msg.IndexOf("Error:") == -1);
			}
			catch (System.Exception)
			{
				success = false;
			}
			return success;
		}
		/// <summary>
		/// Assembly simple name of the licensed type; it names the registry key and the dialog
		/// titles, and goes into posted data.
		/// </summary>
		private string GetProdName()
		{
			string pn = this.licenseType.Assembly.GetName().Name;
			return pn;
		}
		private string GetProdVersion()
		{
			// Full version string of the licensed assembly, shown in messages and sent with posts.
			string pv = this.licenseType.Assembly.GetName().Version.ToString();
			return pv;
		}
		/// <summary>
		/// Builds the company segment of the registry path character by character; changing it
		/// moves every stored design-time record.
		/// </summary>
		private string GetCompanyRegKey()
		{
			StringBuilder code = new StringBuilder();
			code.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}{16}{17}{18}", 
				CharUpperT(), 'M', 'G', ' ', 'D', CharLowerE(), 'v', CharLowerE(), CharLowerL(), CharLowerO(), CharLowerP(), CharLowerM(), CharLowerE(), 'n', CharLowerT(), ' ', 'L', CharLowerT(), 'd');
			return code.ToString();
		}
		/// <summary>
		/// Sends a form POST and returns the open response; Result receives the whole body decoded
		/// as UTF-8, read in 1024-character chunks. RefererUrl is sent as the Referer header and
		/// then replaced with the final response URI after any redirects. Every failure is rethrown
		/// wrapped as "HttpPost error." with the original as inner exception.
		/// </summary>
		private System.Net.HttpWebResponse HttpPost(string Url, string PostData, ref string RefererUrl, bool AllowAutoRedirect, bool KeepAlive, ref System.Net.CookieContainer CookieJar, ref string Result)
		{
			System.Net.HttpWebResponse returnValue = null;
			try
			{
				//create and initialize connection
				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) System.Net.WebRequest.Create(Url);
				ConfigureWebRequest( ref request, AllowAutoRedirect, KeepAlive, ref CookieJar);
				request.Referer = RefererUrl;
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";

				//encode input data
				StringBuilder encodedPostData = new StringBuilder();
				// Characters from this set are kept as written and the text between them is
				// URL-encoded, so "email=a b&x=1" is sent as "email=a+b&x=1"; a value that
				// contains one of them is read as a delimiter.
				char[] specialCharacters = { '?','=', '&' };

				if (PostData != null)
				{
					int pos = 0;
					while(pos < PostData.Length)
					{
						//get next special character
						int tmp = PostData.IndexOfAny(specialCharacters, pos);
						if(tmp == -1)
						{
							//encode and store remaining chunk
							encodedPostData.Append(System.Web.HttpUtility.UrlEncode(PostData.Substring(pos, PostData.Length-pos)));
							//end the loop, we're done with chunking
							break;
						}
						else
						{
							//encode chunk and store it
							encodedPostData.Append(System.Web.HttpUtility.UrlEncode(PostData.Substring(pos, tmp-pos)));
							//store the special character
							encodedPostData.Append(PostData.Substring(tmp,1));
							//update position pointer and continue chunking
							pos = tmp+1;
						}
					}

					//encode result into a byte array
					byte[] formData = Encoding.UTF8.GetBytes(encodedPostData.ToString());
    				
					//submit the form: setup request headers
					request.ContentLength = formData.Length;
    				
					//submit the form: post request data	
					System.IO.Stream requestStream = request.GetRequestStream();
					requestStream.Write(formData, 0, formData.Length);
					requestStream.Close();
				}
				else
				{
					// A null body is still sent as a POST, with zero length.
					request.ContentLength = 0;
				}

				//retrieve the response headers / get the response stream
				returnValue = (System.Net.HttpWebResponse) request.GetResponse();

				//get returning URI
				RefererUrl = returnValue.ResponseUri.ToString();
    			
				//store result and return response
				Result = "";

				System.IO.Stream respStream = returnValue.GetResponseStream();
				Encoding ec = System.Text.Encoding.GetEncoding("utf-8");
				System.IO.StreamReader respStreamReader = new System.IO.StreamReader(respStream, ec);
				char[] readBuffer = new char[1024];
				int count = respStreamReader.Read(readBuffer, 0, 1024);
			
				while (count > 0) 
				{
					Result += new string(readBuffer, 0, count);
					count = respStreamReader.Read(readBuffer, 0, 1024);
				}
			}
			catch (System.Exception ex)
			{
				// Closes a response that was already obtained before wrapping the error, so a
				// failure while reading the body does not leave the connection open.
				if (returnValue != null)
					returnValue.Close();
				//creating and throwing a new exception wraps the old with its message intact
				//the stack trace is maintained and thrown as well
				System.Exception httpError = new System.Exception("HttpPost error.", ex);
				throw httpError;
			}
			return returnValue;
		}
		/// <summary>
		/// Applies redirect, keep-alive and cookie settings and fixed headers; the user agent
		/// carries the product name and version joined without a separator.
		/// </summary>
		private void ConfigureWebRequest(ref System.Net.HttpWebRequest request, bool AllowAutoRedirect, bool KeepAlive, ref System.Net.CookieContainer CookieJar)
		{
			request.AllowAutoRedirect = AllowAutoRedirect;
			request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-powerpoint, application/vnd.ms-excel, application/msword, */*";
			request.Headers.Add("Accept-Language: en-gb");
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; " + GetProdName() + GetProdVersion() + ")";
			request.KeepAlive = KeepAlive;
			request.CookieContainer = CookieJar;
		}

		/// <summary>
		/// Set by each GetLicense call and read by the mode, product-name and registry helpers and
		/// by every dialog cast to ICustDlg.
		/// </summary>
		private System.ComponentModel.LicenseContext licenseContext = null;
		private System.Type licenseType = null;
		private object licenseInstance = null;

		/// <summary>
		/// Dialog for activation code input
		/// </summary>
		private class ActivationDialog : Form
		{
			private Button btnOK;
			private Button btnCancel;
			private PictureBox pictureBox1;
			private RichTextBox rtxtMessage;
			private ICustDlg custDlg = null;
			/// <summary>
			/// Public so GetLicense can read the entered code once ShowDialog returns.
			/// </summary>
			public System.Windows.Forms.TextBox ActivationCodeTextBox;
			private System.ComponentModel.Container components = null;

			/// <summary>
			/// Initalizes a new activation dialog with custom appearance
			/// </summary>
			/// <param name="custom">ICustDlg implementation</param>
			public ActivationDialog(ICustDlg custom)
			{
				// Controls must exist before customization; with a null ICustDlg the default
				// colors stay and the link placeholder in the message is not replaced.
				InitializeComponent();

				this.custDlg = custom;
				if (this.custDlg != null)
				{
					this.pictureBox1.Image = this.custDlg.GetLogo();
					this.pictureBox1.BackColor = this.custDlg.GetLogoBackCol();
					this.BackColor = this.custDlg.GetDlgBackCol();
					this.Icon = this.custDlg.GetIcon();
					this.ActivationCodeTextBox.BackColor = this.custDlg.GetDlgBackCol();
					//update link
					rtxtMessage.Text = rtxtMessage.Text.Replace("http://", this.custDlg.GetProductUri().AbsoluteUri);
				}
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
				this.btnOK = new Button();
				this.btnCancel = new Button();
				this.ActivationCodeTextBox = new TextBox();
				this.pictureBox1 = new PictureBox();
				this.rtxtMessage = new RichTextBox();
				this.SuspendLayout();
				// 
				// btnOK
				// 
				this.btnOK.Enabled = true;
				this.btnOK.Location = new System.Drawing.Point(72, 152);
				this.btnOK.Name = "btnOK";
				this.btnOK.Size = new System.Drawing.Size(88, 23);
				this.btnOK.TabIndex = 2;
				this.btnOK.Text = "OK";
				this.btnOK.Click += (sender, e) => this.DialogResult = DialogResult.OK;
				// 
				// btnCancel
				// 
				this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnCancel.Location = new System.Drawing.Point(168, 152);
				this.btnCancel.Name = "btnCancel";
				this.btnCancel.Size = new System.Drawing.Size(88, 23);
				this.btnCancel.TabIndex = 3;
				this.btnCancel.Text = "Cancel";
				// 
				// txtActivationCode
				// 
				this.ActivationCodeTextBox.Location = new System.Drawing.Point(24, 120);
				this.ActivationCodeTextBox.Name = "txtActivationCode";
				this.ActivationCodeTextBox.Size = new System.Drawing.Size(280, 20);
				this.ActivationCodeTextBox.TabIndex = 1;
				this.ActivationCodeTextBox.Text = "";
				this.ActivationCodeTextBox.TextChanged += (sender, e) => this.btnOK.Enabled = this.ActivationCodeTextBox.Text.Length != 0;
				// 
				// pictureBox1
				// 
				this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				this.pictureBox1.Name = "pictureBox1";
				this.pictureBox1.Size = new System.Drawing.Size(328, 24);
				this.pictureBox1.TabIndex = 4;
				this.pictureBox1.TabStop = false;
				// 
				// rtxtMessage
				// 
				this.rtxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.rtxtMessage.ForeColor = System.Drawing.Color.Gray;
				this.rtxtMessage.Location = new System.Drawing.Point(8, 32);
				this.rtxtMessage.Name = "rtxtMessage";
				this.rtxtMessage.ReadOnly = true;
				this.rtxtMessage.Size = new System.Drawing.Size(312, 72);
				this.rtxtMessage.TabIndex = 5;
				this.rtxtMessage.Text = "If you have received your product license code you may enter it below to complete the registration process.\n\nFor more information about product registration,\nplease visit http://registerfaq.asp";
				this.rtxtMessage.LinkClicked += (sender, e) => System.Diagnostics.Process.Start(e.LinkText);
				// 
				// ELNEROProductActivate
				// 
				this.AcceptButton = this.btnOK;
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.CancelButton = this.btnCancel;
				this.ClientSize = new System.Drawing.Size(328, 191);
				this.Controls.AddRange(
					new Control[] { this.rtxtMessage, this.pictureBox1, this.ActivationCodeTextBox, this.btnCancel, 
					  this.btnOK }
					);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "ELNEROProductActivate";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Product Registration";
				this.ResumeLayout(false);
			}
			#endregion
		}

		/// <summary>
		/// Dialog for email address input
		/// </summary>
		private class MailListDialog : Form
		{
			private Button btnOK;
			private Button btnCancel;
			private PictureBox pictureBox1;
			private RichTextBox rtxtMessage;
			private ICustDlg custDlg = null;
			public System.Windows.Forms.TextBox EmailTextBox;
			private System.ComponentModel.Container components = null;

			/// <summary>
			/// Applies the ICustDlg look, puts the product name into the message and title, and
			/// fills in the product link; with a null ICustDlg the text keeps its placeholders.
			/// </summary>
			public MailListDialog(ICustDlg custom, string prodName)
			{
				InitializeComponent();

				this.custDlg = custom;
				if (this.custDlg != null)
				{
					this.pictureBox1.Image = this.custDlg.GetLogo();
					this.pictureBox1.BackColor = this.custDlg.GetLogoBackCol();
					this.BackColor = this.custDlg.GetDlgBackCol();
					this.Icon = this.custDlg.GetIcon();
					this.EmailTextBox.BackColor = this.custDlg.GetDlgBackCol();
					//update link
					this.rtxtMessage.Text = this.rtxtMessage.Text.Replace("product", prodName);
					this.rtxtMessage.Text = this.rtxtMessage.Text.Replace("http://", this.custDlg.GetProductUri().AbsoluteUri);
					this.Text = this.Text.Replace("Product", prodName);
				}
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
				this.btnOK = new Button();
				this.btnCancel = new Button();
				this.EmailTextBox = new TextBox();
				this.pictureBox1 = new PictureBox();
				this.rtxtMessage = new RichTextBox();
				this.SuspendLayout();
				// 
				// btnOK
				// 
				this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.btnOK.Location = new System.Drawing.Point(72, 152);
				this.btnOK.Name = "btnOK";
				this.btnOK.Size = new System.Drawing.Size(88, 23);
				this.btnOK.TabIndex = 2;
				this.btnOK.Text = "OK";
				// 
				// btnCancel
				// 
				this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnCancel.Location = new System.Drawing.Point(168, 152);
				this.btnCancel.Name = "btnCancel";
				this.btnCancel.Size = new System.Drawing.Size(88, 23);
				this.btnCancel.TabIndex = 3;
				this.btnCancel.Text = "Cancel";
				// 
				// txtEmail
				// 
				this.EmailTextBox.Location = new System.Drawing.Point(24, 120);
				this.EmailTextBox.Name = "txtEmail";
				this.EmailTextBox.Size = new System.Drawing.Size(280, 20);
				this.EmailTextBox.TabIndex = 1;
				this.EmailTextBox.Text = "";
				// 
				// pictureBox1
				// 
				this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				this.pictureBox1.Name = "pictureBox1";
				this.pictureBox1.Size = new System.Drawing.Size(328, 24);
				this.pictureBox1.TabIndex = 4;
				this.pictureBox1.TabStop = false;
				// 
				// rtxtMessage
				// 
				this.rtxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.rtxtMessage.ForeColor = System.Drawing.Color.Gray;
				this.rtxtMessage.Location = new System.Drawing.Point(8, 32);
				this.rtxtMessage.Name = "rtxtMessage";
				this.rtxtMessage.ReadOnly = true;
				this.rtxtMessage.Size = new System.Drawing.Size(312, 72);
				this.rtxtMessage.TabIndex = 5;
				this.rtxtMessage.Text = "Thank you for trying the product trial.\r\n\r\nPlease enter your email address below to be kept up to date with product developments, or visit http:// for further information.";
				this.rtxtMessage.LinkClicked += (sender, e) => System.Diagnostics.Process.Start(e.LinkText);
				// 
				// ELNEROProductMailList
				// 
				this.AcceptButton = this.btnOK;
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.CancelButton = this.btnCancel;
				this.ClientSize = new System.Drawing.Size(328, 191);
				this.Controls.AddRange(
					new Control[] { this.rtxtMessage, this.pictureBox1, this.EmailTextBox, this.btnCancel, this.btnOK }
					);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "ELNEROProductMailList";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Product Email Registration";
				this.ResumeLayout(false);
			}
			#endregion
		}

		/// <summary>
		/// Dialog for purchase details input
		/// </summary>
		private class PurchaseDialog : Form
		{
			private PictureBox picHeader;
			private RichTextBox rtxtMessage;
			/// <summary>
			/// Public so the owner can read the entered email and order id after the dialog closes.
			/// </summary>
			public TextBox EmailTextBox;
			public TextBox OrderIdTextBox;
			private Label lblEmail;
			private Label lblOrderId;
			private LinkLabel lnkManual;
			private Button btnPurchase;
			private Button btnCancel;
			private Button btnOK;
			private Panel pnlDetails;
			private ICustDlg custDlg;
			/// <summary>
			/// Read by MessageLinkClicked for the product name and version, so it must be set
			/// before a link is clicked.
			/// </summary>
			private ELNEROLicenseProvider licensor;
			private string srvMessage;
			private System.ComponentModel.Container components;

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

			/// <summary>
			/// OK is enabled only when both the email and the order id are non-empty.
			/// </summary>
			private void InputChanged(object sender, EventArgs e)
			{
				this.btnOK.Enabled = this.EmailTextBox.Text.Length != 0 && this.OrderIdTextBox.Text.Length != 0;
			}

			private void MessageLinkClicked(object sender, LinkClickedEventArgs e)
			{
				// Appends URL-encoded product name and version as a query string to the clicked
				// link, which is assumed to carry no query of its own.
				string link = string.Format("{0}?prod={1}&ver={2}", e.LinkText, System.Web.HttpUtility.UrlEncode(licensor.GetProdName()), System.Web.HttpUtility.UrlEncode(licensor.GetProdVersion()));
				System.Diagnostics.Process.Start(link);
			}

			private void ManualLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
			{
				// Closes the dialog with No, letting the caller tell a manual-registration request
				// apart from OK and Cancel.
				this.DialogResult = DialogResult.No;
			}
		}
	
		/// <summary>
		/// Custom message box with given appearance and message.
		/// </summary>
		private partial class MessageDialog : System.Windows.Forms.Form
		{
			private System.Windows.Forms.RichTextBox rtfMessage;
			private ICustDlg custDlg = null;
			private System.Windows.Forms.PictureBox picHeader;
			private System.Windows.Forms.Button btnOK;

			private System.ComponentModel.Container components = null;

			/// <summary>
			/// Initalizes a new message dialog with custom appearance
			/// </summary>
			/// <param name="custom">ICustDlg implementation</param>
			/// <param name="message">text shown in the dialog</param>
			/// <param name="caption">title of the dialog</param>
			public MessageDialog(ICustDlg custom, string message, string caption)
			{
				// Controls are created first; the link placeholder is replaced only when custom is
				// non-null, and in that case message must be non-null because Replace is called on
				// it.
				InitializeComponent();

				this.custDlg = custom;
				if (this.custDlg != null)
				{
					this.picHeader.Image = this.custDlg.GetLogo();
					this.picHeader.BackColor = this.custDlg.GetLogoBackCol();
					this.BackColor = this.custDlg.GetDlgBackCol();
					this.Icon = this.custDlg.GetIcon();
					//update link
					message = message.Replace("http://", this.custDlg.GetProductUri().AbsoluteUri);
				}
				this.rtfMessage.Text = message;
				// The caption becomes the window title; the callers pass the product name followed
				// by a purpose.
				this.Text = caption;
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
				this.picHeader = new PictureBox();
				this.btnOK = new Button();
				this.rtfMessage = new RichTextBox();
				this.SuspendLayout();
				// 
				// picHeader
				// 
				this.picHeader.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
				this.picHeader.Name = "picHeader";
				this.picHeader.Size = new System.Drawing.Size(328, 24);
				this.picHeader.TabIndex = 0;
				this.picHeader.TabStop = false;
				// 
				// btnOK
				// 
				this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.btnOK.Location = new System.Drawing.Point(128, 136);
				this.btnOK.Name = "btnOK";
				this.btnOK.TabIndex = 1;
				this.btnOK.Text = "OK";
				// 
				// rtfMessage
				// 
				this.rtfMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.rtfMessage.ForeColor = System.Drawing.Color.Gray;
				this.rtfMessage.Location = new System.Drawing.Point(24, 40);
				this.rtfMessage.Name = "rtxtMessage";
				this.rtfMessage.ReadOnly = true;
				this.rtfMessage.Size = new System.Drawing.Size(280, 88);
				this.rtfMessage.TabIndex = 2;
				this.rtfMessage.Text = "";
				this.rtfMessage.LinkClicked += (sender, e) => System.Diagnostics.Process.Start(e.LinkText);
				// 
				// ELNEROMessageBox
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(328, 165);
				this.Controls.AddRange(
					new System.Windows.Forms.Control[] {
						this.rtfMessage,
						this.btnOK,
						this.picHeader
					}
					);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "ELNEROMessageBox";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.ResumeLayout(false);

			}
			#endregion
		}

		/// <summary>
		/// Dialog for manual product registration with the hardware identifier.
		/// </summary>
		private class ManualRegistrationDialog : System.Windows.Forms.Form
		{
			private ICustDlg custDlg = null;
			/// <summary>
			/// Read by the message link handler for the product name and version, so it must be set
			/// before a link is clicked.
			/// </summary>
			private ELNEROLicenseProvider licensor = null;
			/// <summary>
			/// Sent URL-encoded as the data parameter when the message link is clicked.
			/// </summary>
			private string srvMessage;
			private System.Windows.Forms.PictureBox picHeader;
			private System.Windows.Forms.Button btnOK;
			private System.Windows.Forms.RichTextBox rtfMessage;
			private System.Windows.Forms.TextBox txtHddId;
			private System.ComponentModel.Container components = null;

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
			/// Lays out the dialog; the link handler adds the product name, version and srvMessage,
			/// each URL-encoded, as query parameters to the clicked link.
			/// </summary>
			private void InitializeComponent()
			{
				this.picHeader = new System.Windows.Forms.PictureBox();
				this.btnOK = new System.Windows.Forms.Button();
				this.rtfMessage = new System.Windows.Forms.RichTextBox();
				this.txtHddId = new System.Windows.Forms.TextBox();
				this.SuspendLayout();
				// 
				// picHeader
				// 
				this.picHeader.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
				this.picHeader.Name = "picHeader";
				this.picHeader.Size = new System.Drawing.Size(328, 24);
				this.picHeader.TabIndex = 2;
				this.picHeader.TabStop = false;
				// 
				// btnOK
				// 
				this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.btnOK.Location = new System.Drawing.Point(128, 136);
				this.btnOK.Name = "btnOK";
				this.btnOK.TabIndex = 1;
				this.btnOK.Text = "OK";
				// 
				// rtfMessage
				// 
				this.rtfMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.rtfMessage.ForeColor = System.Drawing.Color.Gray;
				this.rtfMessage.HideSelection = false;
				this.rtfMessage.Location = new System.Drawing.Point(8, 32);
				this.rtfMessage.Name = "rtxtMessage";
				this.rtfMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
				this.rtfMessage.Size = new System.Drawing.Size(312, 69);
				this.rtfMessage.TabIndex = 3;
				this.rtfMessage.Text = "If you wish to perform the registration step manually, please visit:\nhttp://register.asp\n\nYou will need to enter your email address, purchase order id and the following hardware identifier:";
				this.rtfMessage.LinkClicked += (sender, e) => {
					string link = "{0}?prod={1}&ver={2}&data={3}";
					string mv = string.Format(link, e.LinkText, System.Web.HttpUtility.UrlEncode(licensor.GetProdName()), System.Web.HttpUtility.UrlEncode(licensor.GetProdVersion()), System.Web.HttpUtility.UrlEncode(srvMessage) );
					System.Diagnostics.Process.Start(mv); 
				};
				// 
				// txtHddId
				// 
				this.txtHddId.Location = new System.Drawing.Point(8, 106);
				this.txtHddId.Name = "txtHddId";
				this.txtHddId.Size = new System.Drawing.Size(312, 20);
				this.txtHddId.TabIndex = 0;
				this.txtHddId.Text = "";
				// 
				// ELNEROProductRegisterDialog
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(328, 165);
				this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.txtHddId,
					this.rtfMessage,
					this.btnOK,
					this.picHeader});
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "ELNEROProductRegisterDialog";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Manual Product Registration";
				this.ResumeLayout(false);
			}
			#endregion
		}
	}
}
