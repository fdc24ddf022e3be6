using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class ImportExportTests
    {
        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static void Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        static frmMain MainForm()
        {
            var frm = new frmMain();
            Controller.MainForm = frm;
            frm.Show();
            return frm;
        }

        static void AddRow(string id, float amplitude, float height, string side)
        {
            Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), id, null, null, amplitude, null, null, null, null, height, null, null, null, height + 1, side);
        }

        [Fact]
        public void CsvImportGivesThreeRows()
        {
            using (MainForm())
            {
                string f = Temp(".csv");
                File.WriteAllLines(f, new[] { "A1,1.5,20", "A2,2.5,40", "A3,3.5,60" });
                Controller.Import(f);
                var rows = Model.DataInspection.Rows.Cast<DataRow>().ToList();
                Assert.Equal(new[] { "A1", "A2", "A3" }, rows.Select(r => (string)r["IndicationID"]));
                Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, rows.Select(r => (float)r["AUTHeight"]));
                Assert.Equal(new[] { 20f, 40f, 60f }, rows.Select(r => (float)r["Amplitude"]));
            }
        }

        [Fact]
        public void CsvExportWritesTheChosenColumns()
        {
            Model.New();
            AddRow("A1", 20f, 1.5f, "L");
            AddRow("A2", 40f, 2.5f, "R");
            using (var dlg = new frmExportColumns())
            {
                var list = (CheckedListBox)Field(dlg, "lstColumns");
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, new[] { "IndicationID", "Amplitude", "DTHeight" }.Contains(list.Items[i]));
                string f = Temp(".csv");
                Model.ExportCSV(f, dlg.GetSelectedColumns());
                Assert.Equal(new[] { "IndicationID,Amplitude,DTHeight", "A1,20,2.5", "A2,40,3.5" }, File.ReadAllLines(f));
            }
        }

        [Fact]
        public void ExcelExportReadsBack()
        {
            using (MainForm())
            {
                Model.New();
                AddRow("A1", 20f, 1.5f, "L");
                AddRow("A2", 40f, 2.5f, "R");
                var columns = Model.DataInspection.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                string f = Temp(".xlsx");
                Model.ExportXLS(f, columns);
                Controller.Import(f);
                var rows = Model.DataInspection.Rows.Cast<DataRow>().ToList();
                Assert.Equal(new[] { "A1", "A2" }, rows.Select(r => (string)r["IndicationID"]));
                Assert.Equal(new[] { 20f, 40f }, rows.Select(r => (float)r["Amplitude"]));
                Assert.Equal(new[] { 1.5f, 2.5f }, rows.Select(r => (float)r["AUTHeight"]));
                Assert.Equal(new[] { 2.5f, 3.5f }, rows.Select(r => (float)r["DTHeight"]));
                Assert.Equal(new[] { "L", "R" }, rows.Select(r => (string)r["Side"]));
            }
        }

        // A plain workbook goes to the mapping dialog: sheet column chips dropped onto grid columns, then OK.
        // Gives the texts of the chips the dialog draws red.
        static string[] ImportMapped(string[][] sheet, bool headings, params (int sheetCol, string gridCol)[] drops)
        {
            string f = Temp(".xlsx");
            var wb = new XSSFWorkbook();
            ISheet s = wb.CreateSheet("Data");
            for (int r = 0; r < sheet.Length; r++)
            {
                IRow row = s.CreateRow(r);
                for (int c = 0; c < sheet[r].Length; c++)
                    if (double.TryParse(sheet[r][c], out double d))
                        row.CreateCell(c).SetCellValue(d);
                    else
                        row.CreateCell(c).SetCellValue(sheet[r][c]);
            }
            using (var fs = File.Create(f))
                wb.Write(fs);
            string[] red = null;
            EventHandler drive = null;
            drive = (o, e) =>
            {
                var dlg = Application.OpenForms.OfType<frmImportExcel>().FirstOrDefault();
                if (dlg == null)
                    return;
                Application.Idle -= drive;
                if (!headings)
                    Call(dlg, "cmdR1Data_Click", null, EventArgs.Empty);
                var grid = ((ViewInspectionData)Field(dlg, "viewInspection")).DataGrid;
                foreach (var d in drops)
                {
                    Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[d.gridCol].Index, -1, false);
                    Point p = grid.PointToScreen(new Point(cell.Left + cell.Width / 2, cell.Top + cell.Height / 2));
                    Call(dlg, "viewInspectionData1_DragDrop", grid, new DragEventArgs(new DataObject(d.sheetCol.ToString()), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                }
                red = ((Panel)Field(dlg, "panel1")).Controls.Cast<Control>().Where(c => c.BackColor == Color.Red).Select(c => c.Text).ToArray();
                ((Button)Field(dlg, "cmdOK")).PerformClick();
            };
            Application.Idle += drive;
            Controller.Import(f);
            return red;
        }

        [Fact]
        public void MappedWorkbookFillsTheMappedColumns()
        {
            using (MainForm())
            {
                Assert.Empty(ImportMapped(new[] { new[] { "Name", "Amp", "Size" }, new[] { "X1", "15", "1.25" }, new[] { "X2", "35", "2.75" } }, true,
                    (0, "IndicationID"), (1, "Amplitude"), (2, "DTHeight")));
                var rows = Model.DataInspection.Rows.Cast<DataRow>().ToList();
                Assert.Equal(new[] { "X1", "X2" }, rows.Select(r => (string)r["IndicationID"]));
                Assert.Equal(new[] { 15f, 35f }, rows.Select(r => (float)r["Amplitude"]));
                Assert.Equal(new[] { 1.25f, 2.75f }, rows.Select(r => (float)r["DTHeight"]));
            }
        }

        [Fact]
        public void TextMappedOntoANumberColumnIsLeftOut()
        {
            using (MainForm())
            {
                // No heading row: the sheet's first row is data.
                var red = ImportMapped(new[] { new[] { "X1", "15" }, new[] { "X2", "35" } }, false, (1, "Amplitude"), (0, "DTHeight"));
                Assert.Equal(new[] { "A" }, red);
                var rows = Model.DataInspection.Rows.Cast<DataRow>().ToList();
                Assert.Equal(new[] { 15f, 35f }, rows.Select(r => (float)r["Amplitude"]));
                Assert.All(rows, r => Assert.Equal(DBNull.Value, r["DTHeight"]));
            }
        }
    }
}
