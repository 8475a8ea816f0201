/*
 * Prints the tree, table, list view and rich text documents onto bitmaps through the chaining
 * interface and checks the pages by counting pixel colours. Support.PrintChained calls
 * ChainBeginPrint and then ChainPrintPage once per bitmap until HasMorePages is false.
 * LinesPerPage and the table test call Draw directly to read back the rectangle each page used. A
 * job begins with ChainBeginPrint, which the tests rely on to start a document over so a second
 * job prints the same pages. The last test chains a table and a tree behind a master PrintDocument
 * through PageManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using BrariRen.PrintAdapters;
using Xunit;
using BorderStyle = BrariRen.Drawing.BorderStyle;
using ColumnHeader = BrariRen.PrintAdapters.ColumnHeader;
using RowStyle = BrariRen.PrintAdapters.RowStyle;

namespace BrariRen.Tests
{
	public class PrintingTests
	{
		/// <summary>
		/// One pixel inside the margins on every side, so counts leave out the one-pixel border
		/// drawn along the margin edge.
		/// </summary>
		private static readonly Rectangle Inside = Rectangle.Inflate(Support.MarginBounds, -1, -1);

		#region trees
		/// <summary>
		/// 3 roots, each with 4 children of 3 children of 3 leaves: 159 nodes. The third child of
		/// each root is collapsed; the first child of the first root is red and in another font.
		/// </summary>
		private static TreeView SampleTree()
		{
			// The node counts are 3 roots + 12 children + 36 grandchildren + 108 leaves = 159.
			TreeView tree = new TreeView { CheckBoxes = true };
			for (int r = 0; r < 3; r++)
			{
				TreeNode root = tree.Nodes.Add("Root " + r);
				for (int a = 0; a < 4; a++)
				{
					TreeNode child = root.Nodes.Add("Node " + a);
					for (int b = 0; b < 3; b++)
					{
						TreeNode grandchild = child.Nodes.Add("Node " + b);
						grandchild.Checked = b == 1;
						for (int c = 0; c < 3; c++)
							grandchild.Nodes.Add("Leaf " + c);
					}
					// Child 2 of each root stays collapsed, which the as-shown test depends on.
					if (a != 2)
						child.Expand();
				}
				root.Expand();
			}
			tree.Nodes[0].Nodes[0].NodeFont = new Font("DejaVu Serif", 9f, FontStyle.Italic);
			tree.Nodes[0].Nodes[0].ForeColor = Color.Red;
			return tree;
		}

		/// <summary>
		/// Draws every page of a job and gives the number of node lines on each.
		/// </summary>
		private static List<int> LinesPerPage(PrintTreeView document)
		{
			List<int> lines = new List<int>();
			// ChainBeginPrint starts the job over, so calling this method twice gives the same
			// list.
			document.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
			using (Bitmap bitmap = new Bitmap(Support.PageBounds.Width, Support.PageBounds.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				bool more = true;
				// The cap of 50 pages ends the loop if more never turns false.
				while (more && lines.Count < 50)
				{
					document.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle used, out more);
					// The used height divided by ItemHeight gives the node lines; for example, a
					// used height of 880 with an ItemHeight of 16 gives 55 lines.
					lines.Add(used.Height / document.TreeViewControl.ItemHeight);
				}
			}
			return lines;
		}

		[Fact]
		public void ATreePrintsEveryNodeExpandedOnPagesWithABorder()
		{
			PrintTreeView document = Support.Licensed(() => new PrintTreeView { TreeViewControl = SampleTree() });
			int begun = 0;
			// BeginPrint is counted to show that a chained print raises it once per job, not once
			// per page.
			document.BeginPrint += (s, e) => begun++;
			List<Bitmap> pages = Support.PrintChained(document);
			Assert.Equal(1, begun);
			Assert.True(pages.Count > 1);
			// The red pixels on page 1 come from the first root's first child.
			Assert.True(Support.Count(pages[0], Color.Red, Inside) > 20);
			foreach (Bitmap page in pages)
			{
				// Row y=100 is the top margin edge, and all 650 pixels from x=100 are black, so
				// every page has its top border across the full width.
				Assert.Equal(Support.MarginBounds.Width, Support.Count(page, Color.Black, new Rectangle(100, 100, 650, 1)));
				Assert.True(Support.Count(page, Color.Black, Inside) > 500);
			}

			List<int> lines = LinesPerPage(document);
			// All 159 nodes print even though child 2 of each root is collapsed, because the tree
			// is printed expanded here.
			Assert.Equal(159, lines.Sum());
			Assert.Equal(pages.Count, lines.Count);
			// Every page except the last holds the same number of lines.
			Assert.True(lines.Take(lines.Count - 1).All(n => n == lines[0]));
			Assert.Equal(lines, LinesPerPage(document));

			// The registration constructor's document prints the same pages.
			List<string> notices;
			PrintTreeView registered;
			using (Support.AnswerDialogs(form => Support.Click(form, "OK"), out notices))
			{
				// Constructing with true opens a notice that must be answered, so it happens
				// inside AnswerDialogs.
				registered = new PrintTreeView(true) { TreeViewControl = document.TreeViewControl };
			}
			Assert.Equal(lines, LinesPerPage(registered));
		}

		[Fact]
		public void ATreePrintedAsShownLeavesOutTheChildrenOfCollapsedNodes()
		{
			PrintTreeView document = Support.Licensed(() => new PrintTreeView { TreeViewControl = SampleTree(), PrintTreeExpanded = false });
			// 3 roots, their 12 children, and the 3 grandchildren of the 9 expanded children.
			Assert.Equal(3 + 12 + 27, LinesPerPage(document).Sum());

			Bitmap page = Support.PrintChained(document).Single();
			TreeView tree = document.TreeViewControl;
			int Ink(int column, int line, int dy, int height)
			{
				Rectangle r = new Rectangle(Inside.Left + column * tree.Indent + tree.Indent / 2, Inside.Top + line * tree.ItemHeight + dy, 1, height);
				return height - Support.Count(page, Color.White, r);
			}
			// Lines 0-13 are the first root: its child 0 (line 1) with children, child 2 (line 9)
			// collapsed, and its last child 3 (line 10) with children; the last root is line 28.
			Assert.True(Ink(0, 27, 0, tree.ItemHeight) > 0);
			Assert.Equal(0, Ink(0, 29, 0, tree.ItemHeight * 13));
			Assert.True(Ink(1, 2, 0, tree.ItemHeight * 3) > 0);
			Assert.Equal(0, Ink(1, 11, 0, tree.ItemHeight * 3));
			Assert.Equal(1, Ink(1, 9, tree.ItemHeight / 2 - 3, 1));
			Assert.Equal(0, Ink(1, 1, tree.ItemHeight / 2 - 3, 1));
		}

		[Fact]
		public void ChosenRootNodesPrintOnlyTheirSubtrees()
		{
			TreeView tree = SampleTree();
			// With AutoDetectRootNodes off, only the chosen node is a root: child 3 of root 1, its
			// 3 children and their 9 leaves give 13 lines.
			PrintTreeView document = Support.Licensed(() => new PrintTreeView { TreeViewControl = tree, AutoDetectRootNodes = false });
			document.RootNodes.Add(tree.Nodes[1].Nodes[3]);
			Assert.Equal(1 + 3 + 9, LinesPerPage(document).Sum());
		}
		#endregion

		#region tables
		private static DataTable People(int rows)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Name");
			table.Columns.Add("Age");
			table.Columns.Add("Phone");
			for (int i = 0; i < rows; i++)
				table.Rows.Add("Person " + i, (20 + i % 50).ToString(), "555-" + i);
			return table;
		}

		private static CellStyle Plain(string name, Color back)
		{
			// The border is built with Visible false, so only the background colour and the text
			// mark each cell.
			return new CellStyle(name, new Font("DejaVu Sans", 8f), back, Color.Black, new BorderStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1f));
		}

		private static PrintDataTable TableDocument(int rows)
		{
			PrintDataTable document = Support.Licensed(() => new PrintDataTable { DataSource = People(rows) });
			// Distinct plain defaults let ColoursDown tell the heading from the body.
			document.TableStyle.HeadingRowStyle.CellStyleDefault = Plain("", Color.Khaki);
			document.TableStyle.BodyRowStyle.CellStyleDefault = Plain("", Color.Honeydew);
			return document;
		}

		/// <summary>
		/// The colours down a column of a page, each run of one colour once, borders and text left out.
		/// </summary>
		private static List<Color> ColoursDown(Bitmap page, int x, params Color[] colours)
		{
			List<Color> runs = new List<Color>();
			for (int y = Inside.Top; y < Inside.Bottom; y++)
			{
				Color c = page.GetPixel(x, y);
				Color known = colours.FirstOrDefault(k => k.ToArgb() == c.ToArgb());
				// A known colour starts a run only when it differs from the previous run. An
				// unknown non-white pixel after a run adds a black marker, so two same-coloured
				// rows split by a line or text count as two runs. For example, Honeydew, grey,
				// Honeydew gives Honeydew, Black, Honeydew, which becomes Honeydew, Honeydew once
				// the markers are dropped. White pixels never split a run.
				if (!known.IsEmpty && (runs.Count == 0 || runs[runs.Count - 1] != known))
					runs.Add(known);
				else if (known.IsEmpty && c.ToArgb() != Color.White.ToArgb() && runs.Count > 0 && runs[runs.Count - 1] != Color.Black)
					runs.Add(Color.Black);
			}
			return runs.Where(c => c != Color.Black).ToList();
		}

		[Fact]
		public void ADataTablePrintsPagedUnderItsHeadingWithTheMappedLastColumnAndTheWatermark()
		{
			PrintDataTable document = TableDocument(120);
			RowStyle body = document.TableStyle.BodyRowStyle;
			// Index 0 counted FromRight maps the "last" style to the last column, Phone.
			body.CellStyles.Add(Plain("last", Color.PapayaWhip));
			body.CellStyleMappings.Add(new CellStyleMapping(0, ColumnIndexNumbering.FromRight, "last"));
			int begun = 0;
			document.BeginPrint += (s, e) => begun++;

			List<Bitmap> pages = Support.PrintChained(document);
			Assert.Equal(1, begun);
			Assert.True(pages.Count > 1);
			foreach (Bitmap page in pages)
			{
				// Columns are 70 wide from the inner edge of the page border.
				Assert.Equal(Color.Khaki, ColoursDown(page, Inside.Left + 66, Color.Khaki, Color.Honeydew, Color.PapayaWhip)[0]);
				// Inside.Left + 66 lies in the first column (0 to 70), which never takes the
				// mapped colour.
				Assert.DoesNotContain(Color.PapayaWhip, ColoursDown(page, Inside.Left + 66, Color.Khaki, Color.Honeydew, Color.PapayaWhip));
				// Inside.Left + 206 lies in the third and last column (140 to 210), where the body
				// rows are PapayaWhip.
				Assert.Equal(new[] { Color.Khaki, Color.PapayaWhip }, ColoursDown(page, Inside.Left + 206, Color.Khaki, Color.Honeydew, Color.PapayaWhip).Distinct());
				// The grey pixels in the middle of the page come from the watermark.
				Assert.True(Support.Count(page, Color.Gray, new Rectangle(325, 450, 200, 200)) > 100);
			}
		}

		[Fact]
		public void TableRowsContinueOnTheNextPageOnceEachAndANewJobStartsAgain()
		{
			PrintDataTable document = TableDocument(120);
			document.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
			List<int> heights = new List<int>();
			using (Bitmap bitmap = new Bitmap(Support.PageBounds.Width, Support.PageBounds.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				bool more = true;
				while (more && heights.Count < 50)
				{
					document.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle used, out more);
					heights.Add(used.Height);
				}
				// A Draw after the last page starts the job over: it reports more pages and uses
				// the height of the first page.
				document.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle again, out more);
				Assert.True(more);
				Assert.Equal(heights[0], again.Height);

				// The heading alone, and the heading with one row, give the heights to count by.
				PrintDataTable small = TableDocument(1);
				small.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
				// Drawing one row and then no rows gives the heading and row heights; for example,
				// one = 40 and none = 18 give a heading of 18 and a row of 22.
				small.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle one, out more);
				small.DataSource.Rows.Clear();
				small.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
				small.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle none, out more);
				int heading = none.Height;
				int row = one.Height - heading;
				Assert.True(heights.Count > 1);
				// Each page is the heading plus a whole number of rows, and the rows on all pages
				// add up to 120, so no row is split, lost or printed twice.
				Assert.All(heights, h => Assert.Equal(0, (h - heading) % row));
				Assert.Equal(120, heights.Sum(h => (h - heading) / row));
				Assert.True(heights.All(h => h <= Support.MarginBounds.Height));

				// The rows stay inside a thick page border on every side.
				document.TableStyle.BorderStyle = new BorderStyle(Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, true, 10f);
				document.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
				Rectangle inner = Rectangle.Inflate(Support.MarginBounds, -10, -10);
				do
				{
					document.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle used, out more);
					Assert.True(inner.Contains(used), used.ToString());
				} while (more);

				// A page too short for any row still takes one.
				PrintDataTable three = TableDocument(3);
				three.ChainBeginPrint(new PrintDocument(), new PrintEventArgs());
				for (int i = 0; i < 3; i++)
				{
					// The margin rectangle is only 5 pixels high, yet each call draws the heading
					// and one row, and more turns false only after the third row.
					three.Draw(g, Support.PageBounds, new Rectangle(100, 100, 650, 5), out Rectangle used, out more);
					Assert.Equal(heading + row, used.Height);
					Assert.Equal(i < 2, more);
				}
			}
		}

		[Fact]
		public void TableRowStylesTakeTurnsAndColumnHeadersSetTheWidths()
		{
			PrintDataTable document = TableDocument(6);
			// The two row styles alternate over the six body rows (Blue, Pink three times) under
			// the Khaki heading.
			document.TableStyle.RowStyles.Add(new RowStyle(Plain("", Color.LightBlue)));
			document.TableStyle.RowStyles.Add(new RowStyle(Plain("", Color.LightPink)));
			// With AutoDetectHeadings off, the single 200-wide header sets the first column, and
			// the other two columns are 70 wide each up to 340. So Inside.Left + 336 is in the
			// last column and Inside.Left + 346 is past the table.
			document.TableStyle.Columns.Add(new ColumnHeader("Who", 200));
			document.TableStyle.AutoDetectHeadings = false;

			Bitmap page = Support.PrintChained(document).Single();
			Color[] expected = { Color.Khaki, Color.LightBlue, Color.LightPink, Color.LightBlue, Color.LightPink, Color.LightBlue, Color.LightPink };
			Assert.Equal(expected, ColoursDown(page, Inside.Left + 196, Color.Khaki, Color.LightBlue, Color.LightPink, Color.Honeydew));
			Assert.Equal(expected, ColoursDown(page, Inside.Left + 336, Color.Khaki, Color.LightBlue, Color.LightPink, Color.Honeydew));
			Assert.Empty(ColoursDown(page, Inside.Left + 346, Color.Khaki, Color.LightBlue, Color.LightPink, Color.Honeydew));
		}

		[Fact]
		public void AListViewPrintsItsColumnsAndItemsWithTheFirstItemsStyle()
		{
			ListView view = new ListView { View = View.Details, Name = "people" };
			view.Columns.Add("Name", 150);
			view.Columns.Add("City", 100);
			view.Columns.Add("Phone", 120);
			for (int i = 0; i < 80; i++)
				view.Items.Add(new ListViewItem(new[] { "Name " + i, "City " + i, "555-" + i }));
			view.Items[0].BackColor = Color.LightYellow;
			view.Items[0].ForeColor = Color.DarkBlue;

			PrintListView document = Support.Licensed(() => new PrintListView());
			document.EndInit();
			document.ListViewControl = view;
			List<Bitmap> pages = Support.PrintChained(document);
			Assert.True(pages.Count > 1);
			int drawn = 0;
			using (Bitmap bitmap = new Bitmap(Support.PageBounds.Width, Support.PageBounds.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				bool more = true;
				while (more && drawn < 50)
				{
					document.Draw(g, Support.PageBounds, Support.MarginBounds, out Rectangle used, out more);
					drawn++;
				}
			}
			Assert.Equal(pages.Count, drawn);
			// Without a custom style, the style comes from the list view: it is named after the
			// control in parentheses and takes its columns from the view's headers.
			Assert.Equal("(people)", document.TableStyle.Name);
			Assert.Equal(new[] { "Name 150", "City 100", "Phone 120" }, document.TableStyle.Columns.Cast<ColumnHeader>().Select(c => c.Text + " " + c.Width));
			foreach (Bitmap page in pages)
			{
				// x = Left + 145 lies in the 150-wide Name column, which shows the first item's
				// back colour.
				Assert.Contains(Color.LightYellow, ColoursDown(page, Support.MarginBounds.Left + 145, Color.LightYellow));
				Assert.True(Support.Count(page, Color.DarkBlue, new Rectangle(100, 100, 150, 900)) > 100);
				// The sub-items keep their own colours.
				Assert.Empty(ColoursDown(page, Support.MarginBounds.Left + 365, Color.LightYellow));
			}

			TableStyle mine = new TableStyle { Name = "mine" };
			mine.BodyRowStyle.CellStyleDefault = Plain("", Color.Honeydew);
			document.TableStyle = mine;
			// With CustomStyle set, the assigned style is kept as it is: its name stays and no
			// columns are copied into it.
			document.CustomStyle = true;
			pages = Support.PrintChained(document);
			Assert.Equal("mine", document.TableStyle.Name);
			Assert.Empty(mine.Columns);
			Assert.Contains(Color.Honeydew, ColoursDown(pages[0], Inside.Left + 66, Color.Honeydew));
		}
		#endregion

		[Fact]
		public void ARichTextBoxPrintsItsTextToTheEndInsideABorder()
		{
			RichTextBox box = new RichTextBox { Text = "The first paragraph.\n\nThe second paragraph.\n\nThe third paragraph." };
			PrintRichTextBox document = Support.Licensed(() => new PrintRichTextBox { RichTextBoxControl = box });
			Bitmap page = Support.PrintChained(document).Single();
			// All 651 pixels of row y=100 from x=100 to x=750 are black, so the border reaches one
			// pixel past the right edge of the margin.
			Assert.Equal(Support.MarginBounds.Width + 1, Support.Count(page, Color.Black, new Rectangle(100, 100, 651, 1)));
			// A second job again prints a single page, so printing starts over each time.
			Assert.Single(Support.PrintChained(document));

			List<string> notices;
			PrintRichTextBox registered;
			using (Support.AnswerDialogs(form => Support.Click(form, "OK"), out notices))
			{
				registered = new PrintRichTextBox(true) { RichTextBoxControl = box };
			}
			page = Support.PrintChained(registered).Single();
			Assert.Equal(Support.MarginBounds.Width + 1, Support.Count(page, Color.Black, new Rectangle(100, 100, 651, 1)));
		}

		/// <summary>
		/// A document whose own PrintPage draws one page, and whose pages can be raised one by one.
		/// </summary>
		private class MasterDocument : PrintDocument
		{
			/// <summary>
			/// OnPrintPage is protected; exposing it lets the test raise PrintPage without a
			/// printer or a print controller.
			/// </summary>
			public void RaisePrintPage(PrintPageEventArgs e)
			{
				this.OnPrintPage(e);
			}
		}

		[Fact]
		public void APageManagerPrintsTheMastersPageAndThenEachChainedDocument()
		{
			List<string> printed = new List<string>();
			MasterDocument master = new MasterDocument();
			// The master draws its gold page only once; every later page comes from the chained
			// documents.
			master.PrintPage += (s, e) =>
			{
				if (!printed.Contains("master"))
				{
					e.Graphics.FillRectangle(Brushes.Gold, Support.MarginBounds);
					printed.Add("master");
				}
			};
			PageManager manager = new PageManager();
			manager.Reset();
			// Handlers run in the order they were added, so the master's own handler fills page 1
			// before ChainPages runs.
			master.PrintPage += manager.ChainPages;

			PrintDataTable table = TableDocument(120);
			table.PrintPage += (s, e) => printed.Add("table");
			TreeView tree = SampleTree();
			PrintTreeView treeDocument = Support.Licensed(() => new PrintTreeView { TreeViewControl = tree, AutoDetectRootNodes = false });
			// Only root 2 is printed: 1 + 4 + 9 = 14 lines, which fit on one page.
			treeDocument.RootNodes.Add(tree.Nodes[2]);
			treeDocument.PrintPage += (s, e) => printed.Add("tree");
			manager.ChainedDocuments.Add(table);
			manager.ChainedDocuments.Add(treeDocument);

			bool more = true;
			List<Bitmap> pages = new List<Bitmap>();
			// The cap of 20 pages stops the loop if HasMorePages never turns false.
			while (more && pages.Count < 20)
			{
				Bitmap bitmap = new Bitmap(Support.PageBounds.Width, Support.PageBounds.Height);
				PrintPageEventArgs e = Support.NewPage(bitmap);
				master.RaisePrintPage(e);
				e.Graphics.Dispose();
				pages.Add(bitmap);
				more = e.HasMorePages;
			}
			Assert.False(more);
			// Page 1 is the master's, the 120-row table takes pages 2 and 3, and the tree ends the
			// job on page 4.
			Assert.Equal(new[] { "master", "table", "table", "tree" }, printed);
			Assert.True(Support.Count(pages[0], Color.Gold, Support.MarginBounds) > 1000);
			Assert.Equal(0, Support.Count(pages[1], Color.Gold, Support.MarginBounds));

			// With nothing chained, after a Reset or never set, the master's page ends the job.
			manager.Reset();
			// A reset manager and a new one both end the job on the master's page.
			foreach (PageManager alone in new[] { manager, new PageManager() })
			{
				master = new MasterDocument();
				master.PrintPage += alone.ChainPages;
				using (Bitmap bitmap = new Bitmap(Support.PageBounds.Width, Support.PageBounds.Height))
				{
					PrintPageEventArgs e = Support.NewPage(bitmap);
					master.RaisePrintPage(e);
					e.Graphics.Dispose();
					Assert.False(e.HasMorePages);
				}
			}
		}
	}
}
