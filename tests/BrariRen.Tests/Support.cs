using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrariRen.Printing;
using Microsoft.Win32;
using Xunit;

namespace BrariRen.Tests
{
	/// <summary>
	/// What the tests share: a temporary registry store, the licence context of the designer, pages
	/// drawn on bitmaps, and modal dialogs answered from a timer.
	/// </summary>
	internal static class Support
	{
		public static readonly Rectangle PageBounds = new Rectangle(0, 0, 850, 1100);
		public static readonly Rectangle MarginBounds = new Rectangle(100, 100, 650, 900);

		// The registry store of the tests lies in their output folder. Mono reads
		// MONO_REGISTRY_PATH when it first opens the registry, so this runs first.
		static Support()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
		}

		/// <summary>
		/// Empties the temporary store, so the licence provider finds no trial record.
		/// </summary>
		public static void FreshRegistry()
		{
			using (RegistryKey software = Registry.LocalMachine.CreateSubKey("Software"))
			{
				foreach (string name in software.GetSubKeyNames())
				{
					software.DeleteSubKeyTree(name);
				}
			}
		}

		/// <summary>
		/// Constructs a licensed document the way the designer does, which grants the trial.
		/// </summary>
		public static T Licensed<T>(Func<T> create)
		{
			FreshRegistry();
			LicenseContext old = LicenseManager.CurrentContext;
			LicenseManager.CurrentContext = new System.ComponentModel.Design.DesigntimeLicenseContext();
			try
			{
				return create();
			}
			finally
			{
				LicenseManager.CurrentContext = old;
			}
		}

		public static PrintPageEventArgs NewPage(Bitmap bitmap)
		{
			Graphics g = Graphics.FromImage(bitmap);
			g.Clear(Color.White);
			return new PrintPageEventArgs(g, MarginBounds, PageBounds, new PageSettings());
		}

		/// <summary>
		/// Prints a chained document as PageManager does, one bitmap a page, at most max pages.
		/// </summary>
		public static List<Bitmap> PrintChained(IPrintChaining document, int max = 50)
		{
			List<Bitmap> pages = new List<Bitmap>();
			document.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
			bool more = true;
			while (more && pages.Count < max)
			{
				Bitmap bitmap = new Bitmap(PageBounds.Width, PageBounds.Height);
				PrintPageEventArgs e = NewPage(bitmap);
				document.ChainPrintPage(e);
				e.Graphics.Dispose();
				pages.Add(bitmap);
				more = e.HasMorePages;
			}
			Assert.False(more, "the document kept asking for pages");
			return pages;
		}

		public static int Count(Bitmap bitmap, Color color, Rectangle area)
		{
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						count++;
			return count;
		}

		public static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control inner in All(c))
					yield return inner;
			}
		}

		/// <summary>
		/// Hands each modal dialog that opens, once, to answer; the messages of the dialogs it saw
		/// are kept in the list it returns.
		/// </summary>
		public static IDisposable AnswerDialogs(Action<Form> answer, out List<string> messages)
		{
			List<string> seen = new List<string>();
			HashSet<Form> answered = new HashSet<Form>();
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (!form.Visible || !form.Modal || !answered.Add(form))
						continue;
					RichTextBox message = All(form).OfType<RichTextBox>().FirstOrDefault();
					seen.Add(message != null ? message.Text : form.Text);
					answer(form);
				}
			};
			timer.Start();
			messages = seen;
			return timer;
		}

		public static void Click(Form form, string text)
		{
			All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
		}
	}
}
