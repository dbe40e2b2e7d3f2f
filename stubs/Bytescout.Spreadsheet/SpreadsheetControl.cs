// A stand-in for the outside spreadsheet library's viewer: a tab for each worksheet,
// holding a read-only grid of its cells.
using System.Windows.Forms;

namespace Bytescout.Spreadsheet
{
    public class SpreadsheetControl : UserControl
    {
        private readonly TabControl _tabs = new TabControl();
        private Spreadsheet _spreadsheet;

        public SpreadsheetControl()
        {
            _tabs.Dock = DockStyle.Fill;
            Controls.Add(_tabs);
        }

        public Spreadsheet Spreadsheet
        {
            get { return _spreadsheet; }
            set
            {
                _spreadsheet = value;
                _tabs.TabPages.Clear();
                if (value == null)
                    return;

                foreach (Worksheet worksheet in value.Worksheets)
                {
                    DataGridView grid = new DataGridView();
                    grid.Dock = DockStyle.Fill;
                    grid.ReadOnly = true;
                    grid.AllowUserToAddRows = false;

                    int columnCount = worksheet.NotEmptyColumnMax + 1;
                    for (int col = 0; col < columnCount; col++)
                    {
                        int index = grid.Columns.Add("", ColumnName(col));
                        if (worksheet.Columns[col].Width > 0)
                            grid.Columns[index].Width = (int)worksheet.Columns[col].Width;
                    }

                    // a grid without columns takes no rows
                    for (int r = 0; r < worksheet.Rows.Count && columnCount > 0; r++)
                    {
                        object[] values = worksheet.Rows[r];
                        DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                        for (int col = 0; col < columnCount && col < values.Length; col++)
                            row.Cells[col].Value = values[col];
                        row.HeaderCell.Value = (r + 1).ToString();
                    }

                    TabPage page = new TabPage(worksheet.Name);
                    page.Controls.Add(grid);
                    _tabs.TabPages.Add(page);
                }
            }
        }

        private static string ColumnName(int index)
        {
            string name = "";
            for (index++; index > 0; index = (index - 1) / 26)
                name = (char)('A' + (index - 1) % 26) + name;
            return name;
        }
    }
}
