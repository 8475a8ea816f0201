/*
 * Checks the design-time support of the table styles: type converters that write styles as
 * InstanceDescriptor constructor calls and as text, the list of names offered for a cell style
 * mapping, the border UITypeEditor and the EditStyle preset dialog. Rebuilt round-trips a value
 * through its converter's InstanceDescriptor, and the AssertSame overloads compare the result part
 * by part, nesting from line style up to row style. The dialog tests use Support.AnswerDialogs to
 * click through the modal forms the editors open, so each editor call must sit inside that using
 * block.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BrariRen.Drawing;
using BrariRen.Drawing.Design;
using BrariRen.PrintAdapters;
using Xunit;
using BorderStyle = BrariRen.Drawing.BorderStyle;
using ColumnHeader = BrariRen.PrintAdapters.ColumnHeader;
using RowStyle = BrariRen.PrintAdapters.RowStyle;

namespace BrariRen.Tests
{
	public class DesignTests
	{
		/// <summary>
		/// Asks the value's TypeConverter for an InstanceDescriptor, the form a designer writes out
		/// as code, and invokes it. The result is a new object built only from the constructor
		/// arguments the converter chose, so any property it leaves out comes back at its default
		/// and fails the comparisons.
		/// </summary>
		private static T Rebuilt<T>(T value)
		{
			InstanceDescriptor descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(InstanceDescriptor));
			return (T)descriptor.Invoke();
		}

		private static void AssertSame(LineStyle expected, LineStyle actual)
		{
			// Colours are compared by ToArgb because Color equality also compares names, so
			// Color.Navy and the same ARGB value built from numbers would not be equal.
			Assert.Equal(expected.Color.ToArgb(), actual.Color.ToArgb());
			Assert.Equal(expected.Style, actual.Style);
			Assert.Equal(expected.Visible, actual.Visible);
			Assert.Equal(expected.Width, actual.Width);
		}

		private static void AssertSame(BorderStyle expected, BorderStyle actual)
		{
			AssertSame(expected.TopLineStyle, actual.TopLineStyle);
			AssertSame(expected.BottomLineStyle, actual.BottomLineStyle);
			AssertSame(expected.LeftLineStyle, actual.LeftLineStyle);
			AssertSame(expected.RightLineStyle, actual.RightLineStyle);
		}

		private static void AssertSame(CellStyle expected, CellStyle actual)
		{
			Assert.Equal(expected.Name, actual.Name);
			// Font equality compares family, size, style and unit rather than identity, so a
			// rebuilt Font passes even though it is a new object.
			Assert.Equal(expected.Font, actual.Font);
			Assert.Equal(expected.BackColor.ToArgb(), actual.BackColor.ToArgb());
			Assert.Equal(expected.ForeColor.ToArgb(), actual.ForeColor.ToArgb());
			AssertSame(expected.BorderStyles, actual.BorderStyles);
		}

		private static void AssertSame(RowStyle expected, RowStyle actual)
		{
			AssertSame(expected.CellStyleDefault, actual.CellStyleDefault);
			AssertSame(expected.BorderStyle, actual.BorderStyle);
			// The counts are checked first so the indexed loop cannot run past the end of the
			// shorter list.
			Assert.Equal(expected.CellStyles.Count, actual.CellStyles.Count);
			for (int i = 0; i < expected.CellStyles.Count; i++)
				AssertSame(expected.CellStyles[i], actual.CellStyles[i]);
			// Each mapping is flattened to an "index numbering name" string, so the sample mapping
			// becomes "0 FromRight last" and the two sequences are compared element by element.
			Assert.Equal(expected.CellStyleMappings.Cast<CellStyleMapping>().Select(m => m.ColumnIndex + " " + m.ColumnIndexNumbering + " " + m.CellStyleName),
				actual.CellStyleMappings.Cast<CellStyleMapping>().Select(m => m.ColumnIndex + " " + m.ColumnIndexNumbering + " " + m.CellStyleName));
		}

		/// <summary>
		/// Builds a style in which nearly every part differs from its default: a navy dashed
		/// border, a body row with a named extra cell style and a FromRight mapping to it, a
		/// heading row built from a font alone, one cloned row style, two column headers and
		/// AutoDetectHeadings off. The same dashed BorderStyle instance is shared by the cell
		/// default, the body row and the table.
		/// </summary>
		private static TableStyle SampleStyle()
		{
			BorderStyle dashed = new BorderStyle(Color.Navy, DashStyle.Dash, true, 2f);
			// Hiding only the left side makes the four sides differ, so a converter that wrote one
			// line style for all four sides would fail the comparison.
			dashed.LeftLineStyle.Visible = false;
			RowStyle body = new RowStyle(new CellStyle("plain", new Font("DejaVu Sans", 9f), Color.Honeydew, Color.Maroon, dashed),
				dashed, new[] { new CellStyle("last", new Font("DejaVu Sans", 8f, FontStyle.Bold), Color.PapayaWhip, Color.Black, new BorderStyle()) },
				new[] { new CellStyleMapping(0, ColumnIndexNumbering.FromRight, "last") });
			return new TableStyle("sample", body, new RowStyle(new Font("DejaVu Sans", 10f)), new[] { (RowStyle)body.Clone() },
				new[] { new ColumnHeader("Name", 120), new ColumnHeader("Age", 40) }, dashed, false);
		}

		[Fact]
		public void StylesAreWrittenAsConstructorCallsThatRebuildTheSameValues()
		{
			TableStyle style = SampleStyle();
			// Rebuilding the whole table tests the nested converters too, because the table's
			// constructor arguments must themselves come back as rows, cell styles, borders and
			// column headers.
			TableStyle table = Rebuilt(style);
			Assert.Equal("sample", table.Name);
			Assert.False(table.AutoDetectHeadings);
			AssertSame(style.BorderStyle, table.BorderStyle);
			AssertSame(style.BodyRowStyle, table.BodyRowStyle);
			AssertSame(style.HeadingRowStyle, table.HeadingRowStyle);
			AssertSame(style.RowStyles[0], table.RowStyles[0]);
			Assert.Equal(new[] { "Name 120", "Age 40" }, table.Columns.Cast<ColumnHeader>().Select(c => c.Text + " " + c.Width));

			// Each nested type is also round-tripped on its own, since a designer can write any of
			// them as a separate property value.
			AssertSame(style.BorderStyle, Rebuilt(style.BorderStyle));
			AssertSame(style.BodyRowStyle, Rebuilt(style.BodyRowStyle));
			AssertSame(style.BodyRowStyle.CellStyleDefault, Rebuilt(style.BodyRowStyle.CellStyleDefault));
			Assert.Equal("Age", Rebuilt(style.Columns[1]).Text);
			CellStyleMapping mapping = Rebuilt(style.BodyRowStyle.CellStyleMappings[0]);
			Assert.Equal(new object[] { 0, ColumnIndexNumbering.FromRight, "last" }, new object[] { mapping.ColumnIndex, mapping.ColumnIndexNumbering, mapping.CellStyleName });

			// As display text the converter gives only the type name in parentheses, not the
			// style's contents.
			Assert.Equal("(TableStyle)", TypeDescriptor.GetConverter(style).ConvertToString(style));
		}

		[Fact]
		public void LineAndBorderStyleTextRoundTrips()
		{
			// The invariant culture is used in both directions so the width 2.5 is written and
			// read with a dot whatever the culture of the machine running the test.
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(LineStyle));
			LineStyle style = new LineStyle(Color.Teal, DashStyle.DashDot, false, 2.5f);
			string text = converter.ConvertToString(null, CultureInfo.InvariantCulture, style);
			AssertSame(style, (LineStyle)converter.ConvertFromString(null, CultureInfo.InvariantCulture, text));
			// Blank text converts to null rather than throwing.
			Assert.Null(converter.ConvertFromString(null, CultureInfo.InvariantCulture, "  "));

			BorderStyle border = new BorderStyle(Color.Navy, DashStyle.Dash, true, 2f);
			// One side gets a different colour, dash, visibility and width, so the border's text
			// must keep each side apart to round-trip.
			border.LeftLineStyle = style;
			converter = TypeDescriptor.GetConverter(typeof(BorderStyle));
			text = converter.ConvertToString(null, CultureInfo.InvariantCulture, border);
			AssertSame(border, (BorderStyle)converter.ConvertFromString(null, CultureInfo.InvariantCulture, text));
		}

		[Fact]
		public void AMappingListsDefaultAndThenItsOwnersCellStyleNames()
		{
			// The body row already holds the cell style "last"; adding "second" gives the
			// converter two names to offer.
			RowStyle owner = SampleStyle().BodyRowStyle;
			owner.CellStyles.Add(new CellStyle("second", new Font("DejaVu Sans", 8f), Color.White, Color.Black, new BorderStyle()));
			CellStyleMapping mapping = owner.CellStyleMappings[0];
			// The names offered follow ContextInstance: with the owner set they are the owner's
			// cell style names, and with null only "(default)" is offered.
			mapping.ContextInstance = owner;
			PropertyDescriptor name = TypeDescriptor.GetProperties(mapping)["CellStyleName"];
			// A property grid passes a context like this one, which is how the converter reaches
			// the mapping being edited.
			TypeDescriptorContext context = new TypeDescriptorContext(mapping, name);

			// Exclusive standard values make the grid offer a drop-down list only, so a name that
			// is not in the list cannot be typed in.
			Assert.True(name.Converter.GetStandardValuesExclusive(context));
			// "(default)" comes first, followed by the owner's cell style names in list order.
			Assert.Equal(new[] { "(default)", "last", "second" }, name.Converter.GetStandardValues(context).Cast<string>());

			mapping.ContextInstance = null;
			Assert.Equal(new[] { "(default)" }, name.Converter.GetStandardValues(context).Cast<string>());
		}

		/// <summary>
		/// The context a property grid gives a converter: the object and the property.
		/// </summary>
		private class TypeDescriptorContext : ITypeDescriptorContext
		{
			private readonly object instance;
			private readonly PropertyDescriptor property;
			/// <summary>
			/// Only Instance and PropertyDescriptor carry data; there is no container and no
			/// services, and OnComponentChanging always allows the change.
			/// </summary>
			public TypeDescriptorContext(object instance, PropertyDescriptor property) { this.instance = instance; this.property = property; }
			public IContainer Container { get { return null; } }
			public object Instance { get { return this.instance; } }
			public PropertyDescriptor PropertyDescriptor { get { return this.property; } }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
			public object GetService(System.Type serviceType) { return null; }
		}

		[Fact]
		public void TheBorderEditorReturnsAnEditedCopyOnOkAndTheOriginalOtherwise()
		{
			BorderStyle original = new BorderStyle();
			// The same object is passed to EditValue as both the context and the service provider.
			RuntimeContext context = new RuntimeContext(null, null);
			List<string> seen;
			object edited;
			using (Support.AnswerDialogs(form =>
			{
				// The top-side check box is found by its control name and toggled, so OK should
				// return a border whose top side alone has changed.
				CheckBox top = Support.All(form).OfType<CheckBox>().First(c => c.Name == "btnTop");
				top.Checked = !top.Checked;
				Support.Click(form, "OK");
			}, out seen))
			{
				// EditValue blocks in the modal dialog until the timer callback answers it, which
				// is why the call sits inside the using block.
				edited = new BorderStyleEditor().EditValue(context, context, original);
			}
			// OK returns a new object and leaves the original's top side visible.
			Assert.NotSame(original, edited);
			Assert.False(((BorderStyle)edited).TopLineStyle.Visible);
			Assert.True(((BorderStyle)edited).BottomLineStyle.Visible);
			Assert.True(original.TopLineStyle.Visible);

			// Closing the form without OK returns the very same instance.
			using (Support.AnswerDialogs(form => form.Close(), out seen))
			{
				Assert.Same(original, new BorderStyleEditor().EditValue(context, context, original));
			}

			using (Bitmap swatch = new Bitmap(20, 14))
			using (Graphics g = Graphics.FromImage(swatch))
			{
				g.Clear(Color.White);
				new BorderStyleEditor().PaintValue(new PaintValueEventArgs(null, edited, g, new Rectangle(0, 0, 20, 14)));
				// The swatch spans (2, 2) to (17, 11): no top side, a bottom side.
				Assert.Equal(0, Support.Count(swatch, Color.Black, new Rectangle(4, 2, 10, 1)));
				// On the bottom row every one of the ten pixels from x=4 to x=13 is black, so the
				// bottom side is drawn solid across the swatch.
				Assert.Equal(10, Support.Count(swatch, Color.Black, new Rectangle(4, 11, 10, 1)));
			}
		}

		[Fact]
		public void EditStyleAppliesAPresetOnOkAndKeepsTheOldStyleOtherwise()
		{
			// Support.Licensed builds the document under the designer's licence context, which
			// grants the trial.
			PrintDataTable document = Support.Licensed(() => new PrintDataTable());
			TableStyle old = document.TableStyle;
			List<string> seen;
			// A column is added to the old style to show that applying a preset carries the
			// existing column headers over.
			old.Columns.Add(new ColumnHeader("Who", 200));
			using (Support.AnswerDialogs(form =>
			{
				ListBox presets = Support.All(form).OfType<ListBox>().Single();
				// The order of the presets fixes the index, so index 3 selects "Highlight 1".
				Assert.Equal(new[] { "Basic", "Standard 1", "Standard 2", "Highlight 1" }, presets.Items.Cast<object>().Select(o => o.ToString()));
				presets.SelectedIndex = 3;
				Support.Click(form, "OK");
			}, out seen))
			{
				document.EditStyle();
			}
			// The old style is replaced rather than edited, and it still has its own name
			// afterwards.
			Assert.NotSame(old, document.TableStyle);
			Assert.Equal("Highlight 1", document.TableStyle.Name);
			Assert.Equal("styleRHcolumn", document.TableStyle.BodyRowStyle.CellStyles[0].Name);
			Assert.Equal("Who 200", document.TableStyle.Columns.Cast<ColumnHeader>().Select(c => c.Text + " " + c.Width).Single());
			Assert.Equal("(default)", old.Name);

			PrintListView list = Support.Licensed(() => new PrintListView());
			old = list.TableStyle;
			using (Support.AnswerDialogs(form =>
			{
				Support.All(form).OfType<ListBox>().Single().SelectedIndex = 1;
				// Cancel with a preset selected leaves the document holding the old style
				// instance.
				Support.Click(form, "&Cancel");
			}, out seen))
			{
				list.EditStyle();
			}
			Assert.Same(old, list.TableStyle);
			Assert.Equal("(default)", old.Name);
		}
	}
}
