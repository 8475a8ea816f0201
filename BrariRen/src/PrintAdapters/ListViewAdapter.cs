using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BrariRen.Drawing;

namespace BrariRen.PrintAdapters
{
    /// <summary>
    /// A printing adapter for drawing ListView contents to printers.
    /// </summary>
    internal class ListViewAdapter : PrintAdapterBase
    {
        #region - property inputs -
        private System.Windows.Forms.ListView _listview;
        private TableModel tablemodel;
        #endregion - property inputs -

        public ListViewAdapter(System.Windows.Forms.ListView listview, TableStyle tablestyle)
        {
            this._listview = listview;
            // The base Control is set as well, so code working only with the base type can reach
            // the ListView.
            this.Control = listview;
            this.tablemodel = new TableModel();
            // The style is shared by reference, so later changes made by ApplyTableStyle also
            // reach this model.
            this.tablemodel.TableStyle = tablestyle;
            // EndInit builds an adapter in the designer before a ListView is set.
            if (listview != null)
            {
                DataTable table;
                this.LoadListViewIntoData(listview, out table);
                this.tablemodel.DataSource = table;
            }
        }

        /// <summary>
        /// Draws the table into the given page area.
        /// </summary>
        public override void DrawPage(Graphics g, Rectangle page, Rectangle margins, out Rectangle rused, out bool hasmorepages)
        {
            tablemodel.DrawPage(g, page, margins, out rused, out hasmorepages);
        }

        /// <summary>
        /// Loads the columns and the cell styles of the first item of a ListView into a TableStyle.
        /// </summary>
        /// <param name="listview"></param>
        /// <param name="tablestyle"></param>
        public void ApplyTableStyle(System.Windows.Forms.ListView listview, TableStyle tablestyle)
        {
            //
            // Clear all the previous styles first.
            //
            tablestyle.RowStyles.Clear();
            // Both styles and mappings are cleared so that no mapping refers to a style that no
            // longer exists.
            tablestyle.HeadingRowStyle.CellStyles.Clear();
            tablestyle.HeadingRowStyle.CellStyleMappings.Clear();
            tablestyle.BodyRowStyle.CellStyles.Clear();
            tablestyle.BodyRowStyle.CellStyleMappings.Clear();

            // Headings are detected by the table rather than taken from a separate heading row.
            tablestyle.AutoDetectHeadings = true;
            tablestyle.BorderStyle = new BrariRen.Drawing.BorderStyle();
            // The font is cloned so that the style does not share the control's Font, which could
            // be disposed with the control.
            tablestyle.HeadingRowStyle.CellStyleDefault.Font = listview.Font.Clone() as Font;
            tablestyle.HeadingRowStyle.CellStyleDefault.BackColor = Color.FromKnownColor(KnownColor.Control);
            tablestyle.Columns.Clear();

            //
            // Columns
            //
            foreach (System.Windows.Forms.ColumnHeader c in listview.Columns)
            {
                tablestyle.Columns.Add(new BrariRen.PrintAdapters.ColumnHeader(c.Text, c.Width));
            }

            //
            // Body rows
            //
            bool bDoStyle = true;
            // Only the first item is examined, because of the break at the end of the loop body.
            // With no items, body styles stay cleared.
            foreach (System.Windows.Forms.ListViewItem i in listview.Items)
            {
                int x = 0;
                foreach (System.Windows.Forms.ListViewItem.ListViewSubItem s in i.SubItems)
                {
                    // only do one collection as it would be stylish overkill to do it for each row.

                    //
                    // Make use of the special case that every cell in the row is the same, because that's
                    // more realistic, and we can achieve a faster execution in one of those cases.
                    //
                    if (bDoStyle == true)
                    {
                        // When the item styles all its sub-items, its font and colours become the
                        // default for all cells. Any other item adds one mapped style for each
                        // sub-item column.
                        if (i.UseItemStyleForSubItems && x == 0)	// legacy compatibility will do cell 0
                        {
                            tablestyle.BodyRowStyle.CellStyleDefault = new CellStyle("lvi_default",
                                    i.Font.Clone() as Font,
                                    i.BackColor,
                                    i.ForeColor,
                                    new BrariRen.Drawing.BorderStyle(System.Drawing.Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1));
                        }
                        else
                        {
                            // Names are made unique by column index, and each mapping points to
                            // its style by that name.
                            string tmp = "bodyStyle" + x.ToString();
                            CellStyle _tmpstyle = new CellStyle(tmp,
                                s.Font.Clone() as Font,
                                s.BackColor,
                                s.ForeColor,
                                new BrariRen.Drawing.BorderStyle(System.Drawing.Color.Black, System.Drawing.Drawing2D.DashStyle.Solid, false, 1));

                            tablestyle.BodyRowStyle.CellStyles.Add(_tmpstyle);
                            CellStyleMapping _tmpmap = new CellStyleMapping(x,
                                ColumnIndexNumbering.FromLeft,
                                tmp);

                            tablestyle.BodyRowStyle.CellStyleMappings.Add(_tmpmap);
                        }
                    }
                    x++;
                }
                bDoStyle = false;
                break;
            }
        }

        private void LoadListViewIntoData(System.Windows.Forms.ListView listview, out DataTable table)
        {
            table = new DataTable();
            foreach (System.Windows.Forms.ColumnHeader h in listview.Columns)
            {
                // Every column is stored as text, because only the sub-item text is copied.
                table.Columns.Add(h.Text, typeof(string));
            }

            DataRow r;
            int i;
            foreach (System.Windows.Forms.ListViewItem x in listview.Items)
            {
                r = table.NewRow();
                i = 0;
                foreach (System.Windows.Forms.ListViewItem.ListViewSubItem s in x.SubItems)
                {
                    // If an item has more sub-items than there are columns, this indexer throws.
                    r[i] = s.Text;
                    i++;
                }
                table.Rows.Add(r);
            }
        }
    }
}
