/*
 * Checks the trial licensing of the print documents: registering interest by running the Register
 * program's Main through reflection, and how the licence provider behaves under design-time and
 * run-time licence contexts. Each test calls Support.FreshRegistry first so no trial record is
 * left over from another test. RunRegister points the default web proxy at a local port, answers
 * each dialog, and returns the dialog texts in the order they appeared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrariRen.PrintAdapters;
using Xunit;

namespace BrariRen.Tests
{
	public class LicensingTests
	{
		/// <summary>
		/// A licence context whose saved key is the one its provider last saved.
		/// </summary>
		private class KeyContext : LicenseContext
		{
			/// <summary>
			/// Mode can be switched within one test to move from design time to run time. Key holds
			/// whatever the provider last saved, and setting it to null makes the saved key
			/// missing.
			/// </summary>
			public LicenseUsageMode Mode;
			public string Key;
			public override LicenseUsageMode UsageMode { get { return this.Mode; } }
			public override string GetSavedLicenseKey(Type type, Assembly resourceAssembly) { return this.Key; }
			public override void SetSavedLicenseKey(Type type, string key) { this.Key = key; }
		}

		private static List<string> RunRegister(string email, string proxy)
		{
			// The default proxy is shared by the whole process, so it is restored in finally even
			// when an assertion or the invoked Main throws.
			IWebProxy oldProxy = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy(proxy);
			List<string> messages;
			try
			{
				using (Support.AnswerDialogs(form =>
				{
					// The first text box gets the address; a dialog with no text box is simply
					// confirmed with OK.
					TextBox box = Support.All(form).OfType<TextBox>().FirstOrDefault();
					if (box != null)
						box.Text = email;
					Support.Click(form, "OK");
				}, out messages))
				{
					// Main is looked up as a non-public static method and invoked with an empty
					// argument array.
					MethodInfo main = Assembly.Load("Register").GetType("Register.DoRegister").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
					main.Invoke(null, new object[] { new string[0] });
				}
			}
			finally
			{
				WebRequest.DefaultWebProxy = oldProxy;
			}
			return messages;
		}

		private static int FreePort()
		{
			// Port 0 lets the system pick a free port. Stopping the listener releases the port for
			// the script, and in the unreachable case leaves nothing listening on it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void RegisterRecordsTheTrialAndSendsTheAddressToTheMailingList()
		{
			Support.FreshRegistry();
			int port = FreePort();
			string list = Path.GetTempFileName();
			string script = Path.Combine(Path.GetDirectoryName(typeof(LicensingTests).Assembly.Location), "maillist.py");
			using (Process standIn = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{list}\"") { UseShellExecute = false }))
			{
				try
				{
					// Waits up to about ten seconds, 100 tries 100 ms apart, for the script to
					// accept connections before registering.
					for (int i = 0; i < 100; i++)
					{
						try { using (new TcpClient("localhost", port)) break; }
						catch (SocketException) { Thread.Sleep(100); }
					}

					List<string> first = RunRegister("reader@example.org", "http://localhost:" + port);
					// The first run shows a dialog asking for the address and then a thank-you,
					// and the address ends up in the list file.
					Assert.Equal(2, first.Count);
					Assert.Contains("email address below", first[0]);
					Assert.Contains("Thank you for registering interest", first[1]);
					Assert.Equal("reader@example.org", File.ReadAllText(list).Trim());

					// With the trial now recorded, the second run asks for no address and shows
					// only the trial notice.
					List<string> next = RunRegister("", "http://localhost:" + port);
					Assert.Equal(new[] { "This trial license expires in 30 days." }, next.Select(m => m.Split('\n')[0]));
				}
				finally
				{
					if (!standIn.HasExited)
						standIn.Kill();
					File.Delete(list);
				}
			}
		}

		[Fact]
		public void AnUnreachableMailingListSaysSorryAndAsksAgainNextTime()
		{
			Support.FreshRegistry();
			string nobody = "http://localhost:" + FreePort();

			List<string> first = RunRegister("reader@example.org", nobody);
			Assert.Equal(2, first.Count);
			Assert.StartsWith("Sorry, we could not register your interest", first[1]);

			// Because the first attempt failed, the next run asks for the address again.
			List<string> next = RunRegister("", nobody);
			Assert.Single(next);
			Assert.Contains("email address below", next[0]);
		}

		[Fact]
		public void DesignTimeGrantsTheTrialAndRunTimeChecksItsSavedKey()
		{
			Support.FreshRegistry();
			LicenseContext old = LicenseManager.CurrentContext;
			try
			{
				LicenseManager.CurrentContext = new System.ComponentModel.Design.DesigntimeLicenseContext();
				new PrintListView().Dispose();
				new PrintDataTable().Dispose();
				new PrintRichTextBox().Dispose();

				KeyContext context = new KeyContext { Mode = LicenseUsageMode.Designtime };
				LicenseManager.CurrentContext = context;
				// Under a design-time context the provider saves a key into the context.
				new PrintTreeView().Dispose();
				Assert.NotNull(context.Key);

				context.Mode = LicenseUsageMode.Runtime;
				List<string> messages;
				// At run time with the saved key, one trial notice opens and must be answered.
				using (Support.AnswerDialogs(form => Support.Click(form, "OK"), out messages))
				{
					new PrintTreeView().Dispose();
				}
				Assert.StartsWith("This trial license expires in 30 days.", Assert.Single(messages));

				// With no saved key, construction at run time throws LicenseException.
				context.Key = null;
				Assert.Throws<LicenseException>(() => new PrintTreeView());
			}
			finally
			{
				LicenseManager.CurrentContext = old;
			}
		}
	}
}
