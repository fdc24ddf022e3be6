/*
 * Imports rows from a chosen worksheet into the inspection table through a column mapping that the
 * user builds by drag and drop. ImportExcel hands over the workbook, and Init fills the sheet
 * list; selecting a sheet reads its used range into _sheetData. RefreshAll then rebuilds the whole
 * preview from _sheetData, _firstRowContainsHeaders and _gridToSheet. Dragging a sheet heading
 * onto an inspection column records a pair in _gridToSheet. OK reapplies the same mapping to the
 * main form's grid and Model.DataInspection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlRangeValueDataType = Microsoft.Office.Interop.Excel.XlRangeValueDataType;

namespace ZALLELIO
{
    public class frmImportExcel : Form
    {
        /// <summary>
        /// Set by ImportExcel before Init runs; Init needs it to list the sheets.
        /// </summary>
        Workbook _exWorkbook;
        /// <summary>
        /// Excel's value array, indexed by [row, column]. Every loop reads its bounds with
        /// GetLowerBound and GetUpperBound instead of assuming they start at 0.
        /// </summary>
        object[,] _sheetData;
        const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private IContainer components;
        private ComboBox cboSheet;
        private Label lblSheet;
        private Button cmdOK;
        private Button cmdCancel;
        private Label label1;
        private SYTAREX.UI.Plastic.ToolButton cmdR1Cols;
        private SYTAREX.UI.Plastic.ToolButton cmdR1Data;
        private ViewInspectionData viewInspection;
        private Panel panel1;
        private DataGridView SheetDG;
        private Panel panel2;
        /// <summary>
        /// Starts true to match cmdR1Cols being checked in the designer. When true, GetColumnValues
        /// and RefreshSheetDataTable skip the first sheet row.
        /// </summary>
        bool _firstRowContainsHeaders = true;

        /// <summary>
        /// Returns null while nothing is selected (SelectedIndex -1) or when the index falls
        /// outside _sheets.
        /// </summary>
        private Worksheet CurrentSheet
        {
            get
            {
                if (cboSheet.SelectedIndex >= _sheets.Count || cboSheet.SelectedIndex < 0)
                {
                    return null;
                }
                return _sheets[cboSheet.SelectedIndex];
            }
        }

        string GetSheetDataString(object[,] data, int i, int j)
        {
            if (data[i, j] == null)
            {
                return "";
            }
            return data[i, j].ToString();
        }

        object[,] SheetData
        {
            get { return _sheetData; }
        }
        /// <summary>
        /// Kept parallel to cboSheet.Items, so a combo index is also an index into this list.
        /// </summary>
        List<Worksheet> _sheets = new List<Worksheet>();

        /// <summary>
        /// Copies the sheet's top row into a list indexed from 0, whatever the array's own lower
        /// bound is. Returns null when no sheet data is loaded, and RefreshAll then stops early.
        /// </summary>
        List<object> GetFirstRow()
        {
            if (SheetData == null)
            {
                return null;
            }
            List<object> first = new List<object>();
            for (int i = SheetData.GetLowerBound(1); i <= SheetData.GetUpperBound(1); i++)
            {
                first.Add(SheetData[SheetData.GetLowerBound(0), i]);
            }
            return first;
        }

        public frmImportExcel()
        {
            InitializeComponent();

            viewInspection.DataGrid.DragOver += (sender, args) => { args.Effect = DragDropEffects.Copy; };
            viewInspection.DataGrid.DragDrop += (sender, args) => { this.viewInspectionData1_DragDrop(sender, args); };

            // DataTable.Clone copies only the schema, so the preview grid starts with the
            // inspection columns and no rows.
            var bs = new BindingSource() { DataSource = Model.DataInspection.Clone() };
            viewInspection.DataGrid.DataSource = bs;
            viewInspection.DataGrid.AllowDrop = true;
            viewInspection.AllowDrop = true;
        }

        public static void ImportExcel(Workbook exWorkbook)
        {
            using (frmImportExcel f = new frmImportExcel())
            {
                f._exWorkbook = exWorkbook;
                f.Init();
                f.ShowDialog(Controller.MainForm);
            }
        }

        void Init()
        {
            foreach (Worksheet ws in _exWorkbook.Worksheets)
            {
                cboSheet.Items.Add(ws.Name);
                _sheets.Add(ws);
            }
            // Setting the index fires cboSheet_SelectedIndexChanged, which loads the first sheet
            // and refreshes the preview before the dialog is shown.
            cboSheet.SelectedIndex = 0;
        }


        void cboSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            _gridToSheet.Clear();
            Worksheet sheet = CurrentSheet;
            if (sheet == null)
            {
                _sheetData = null;
                return;
            }

            var range = sheet.UsedRange;
            object rangeValue = range.Value[XlRangeValueDataType.xlRangeValueDefault];
            object[,] titles = rangeValue as object[,];
            if (titles == null && rangeValue != null)
            {
                titles = new object[,] { { rangeValue } };
            }
            if (titles == null)
            {
                // Empty sheet
                _sheetData = null;
                return;
            }

            // Null cells become "" so that the later ToString calls in GetColumnValues,
            // RefreshSheetDataTable and RefreshSheetDataGrid get a value to work on.
            for (int i = titles.GetLowerBound(0); i <= titles.GetUpperBound(0); i++)
            {
                for (int j = titles.GetLowerBound(1); j <= titles.GetUpperBound(1); j++)
                {
                    if (titles[i, j] == null)
                    {
                        titles[i, j] = "";
                    }
                }
            }

            _sheetData = titles;
            RefreshAll();
        }

        void cmdOK_Click(object sender, EventArgs e)
        {
            Model.New();

            var visible = VisibleColumns();
            var cacheVisible = new Dictionary<string, bool>();

            Controller.ReBindGrid();
            foreach (string col in visible.Keys)
            {
                // Make sure that grid contains all columns included in visible variable. DataSource.Clone is missing not-displayed columns.
                // Ghosty, but we'll hide them once done.
                cacheVisible[col] = Controller.MainForm.DataViewInspection.DataGrid.Columns[col].Visible;
                Controller.MainForm.DataViewInspection.DataGrid.Columns[col].Visible = true;
            }

            // Uses the same mapping as the preview, but pastes into the main view and
            // Model.DataInspection and draws no buttons.
            RefreshColumnHeaderButtons(Controller.MainForm.DataViewInspection, GetFirstRow(), Model.DataInspection, false);

            foreach (string col in visible.Keys)
            {
                Controller.MainForm.DataViewInspection.DataGrid.Columns[col].Visible = cacheVisible[col];
            }

            Close();
        }

        void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only the keys are read here. They name the main grid columns made visible while pasting.
        /// </summary>
        Dictionary<string, string> VisibleColumns()
        {
            return new Dictionary<string, string>()
            {
                { "IndicationID", "ID" },
                { "Operator", "Operator" },
                { "Hit", "Hit/Miss" },
                { "Amplitude", "Amplitude/Percent" },
                { "AUTPosition", "Position" },
                { "AUTLength", "Length" },
                { "AUTDepth", "Depth" },
                { "AUTHeight", "Height" },
                { "DTPosition", "Height" },
                { "DTLength", "Length" },
                { "DTDepth", "Depth" },
                { "DTHeight", "Height" },
                { "Side", "Side" },
                { "Zone", "Zone" },
                { "Type", "Type" }
            };
        }

        private DataGridView ViewInspectionDG { get { return viewInspection.DataGrid; } }

        /// <summary>
        /// sourceCol is an offset from 0, added to the array's lower bound. For example, sourceCol
        /// 2 on a 1-based array reads array column 3, from row 2 onward when headers are on.
        /// </summary>
        private List<string> GetColumnValues(int sourceCol, int maxCount = 10)
        {
            List<string> result = new List<string>();
            int start = (_firstRowContainsHeaders ? 1 : 0);
            int limit = 0;
            for (int i = start + SheetData.GetLowerBound(0); i <= SheetData.GetUpperBound(0); i++)
            {
                result.Add(SheetData[i, sourceCol + SheetData.GetLowerBound(1)].ToString());
                if (limit >= maxCount)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// For each mapped pair, the first PasteRows call (last argument true) decides two things:
        /// whether the second call (false) runs, and whether that column's button is drawn red.
        /// </summary>
        private void RefreshColumnHeaderButtons(ViewInspectionData view, List<object> firstRow, DataTable dt, bool drawButtons)
        {
            panel1.Controls.Clear();
            foreach (var pair in _gridToSheet)
            {
                int gridCol = pair.Key;
                int sheetCol = pair.Value;
                string delimitedRows = string.Join("\n", GetColumnValues(sheetCol));
                bool ok = view.PasteRows(view.DataGrid, dt, delimitedRows, 0, gridCol, true);
                if (ok)
                {
                    view.PasteRows(view.DataGrid, dt, delimitedRows, 0, gridCol, false);
                }

                if (drawButtons)
                {
                    SYTAREX.UI.Graphite.FieldListItem b = new SYTAREX.UI.Graphite.FieldListItem();
                    if (_firstRowContainsHeaders && firstRow[sheetCol] != null)
                    {
                        b.Text = firstRow[sheetCol].ToString();
                    }
                    else
                    {
                        b.Text = MakeExcelColName(sheetCol);
                    }
                    if (!ok)
                    {
                        b.BackColor = Color.Red;
                    }
                    // Lines each button up with its inspection column's on-screen cell, so it sits
                    // above the column it feeds.
                    b.Left = ViewInspectionDG.GetCellDisplayRectangle(ViewInspectionDG.Columns[gridCol].DisplayIndex, 0, false).Left;
                    b.Width = ViewInspectionDG.GetCellDisplayRectangle(ViewInspectionDG.Columns[gridCol].DisplayIndex, 0, false).Width;
                    // Clicking a mapped button deletes that mapping and rebuilds the preview.
                    b.Click += new EventHandler((s, ppp) => { _gridToSheet.Remove(gridCol); RefreshAll(); });
                    panel1.Controls.Add(b);
                }
            }
        }

        /// <summary>
        /// Key is an inspection grid column index and value is a sheet column offset from 0. A drop
        /// on an already mapped grid column replaces its sheet column.
        /// </summary>
        private Dictionary<int, int> _gridToSheet = new Dictionary<int, int>();

        /// <summary>
        /// Table columns are added only while the first data row is processed. If the headers flag
        /// leaves no data rows, the table gets no columns.
        /// </summary>
        private void RefreshSheetDataTable(object[,] sheetData, DataTable sheetDt)
        {
            int start = (_firstRowContainsHeaders ? 1 : 0);

            // Populate sheet DataTable
            for (int i = start + sheetData.GetLowerBound(0); i <= sheetData.GetUpperBound(0); i++)
            {
                object[] row = new object[sheetData.GetUpperBound(1) - sheetData.GetLowerBound(1) + 1];
                List<string> columnTitles = new List<string>();
                for (int j = sheetData.GetLowerBound(1); j <= sheetData.GetUpperBound(1); j++)
                {
                    columnTitles.Add(sheetData[i, j].ToString());
                    row[j - sheetData.GetLowerBound(1)] = sheetData[i, j];
                    if (i == start + sheetData.GetLowerBound(0))
                    {
                        string col = MakeExcelColName(j);
                        sheetDt.Columns.Add(col);
                    }
                }
                sheetDt.LoadDataRow(row, true);
            }
        }

        private void RefreshSheetDataGrid(List<object> firstRow, DataTable sheetDt)
        {
            SheetDG.DataSource = sheetDt;
            SheetDG.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SheetDG.RowHeadersVisible = false;
            SheetDG.ColumnHeadersVisible = false;

            ViewInspectionDG.RowHeadersVisible = false;
            viewInspection.UpdateGroupCaptions();

            panel2.Controls.Clear();
            for (int i = 0; i < firstRow.Count; i++)
            {
                var item = new SYTAREX.UI.Graphite.FieldListItem();
                if (_firstRowContainsHeaders && !string.IsNullOrWhiteSpace(firstRow[i].ToString()))
                {
                    item.Text = firstRow[i].ToString();
                }
                else
                {
                    item.Text = MakeExcelColName(i);
                }

                panel2.Controls.Add(item);

                // Sheet columns that are already mapped stay in panel2 but are hidden, so they
                // cannot be dragged again.
                if (_gridToSheet.ContainsValue(i))
                {
                    item.BackColor = Color.White;
                    item.Visible = false;
                }

                if (i < SheetDG.ColumnCount && SheetDG.RowCount > 0)
                {
                    item.Left = SheetDG.GetCellDisplayRectangle(i, 0, false).Left;
                    item.Width = SheetDG.GetCellDisplayRectangle(i, 0, false).Width;
                }

                // Copied per iteration because a lambda would otherwise capture the shared loop
                // variable i and every item would drag the last index.
                int sheetCol = i;
                item.MouseDown += (sender, args) =>
                {
                    // The payload is the sheet column offset as a string, which
                    // viewInspectionData1_DragDrop parses back.
                    item.DoDragDrop(sheetCol.ToString(), DragDropEffects.Copy);
                };
            }
        }

        /// <summary>
        /// Rebinding a fresh empty clone first throws away values pasted earlier, so every mapping
        /// is reapplied from scratch on each refresh.
        /// </summary>
        private void RefreshAll()
        {
            List<object> firstRow = GetFirstRow();
            if (firstRow == null)
            {
                return;
            }

            BindingSource bs = new BindingSource() { DataSource = Model.DataInspection.Clone() };
            viewInspection.DataGrid.DataSource = bs;

            DataTable sheetDt = new DataTable();
            RefreshColumnHeaderButtons(viewInspection, firstRow, bs.DataSource as DataTable, true);
            RefreshSheetDataTable(SheetData, sheetDt);
            RefreshSheetDataGrid(firstRow, sheetDt);
        }

        /// <summary>
        /// Converts a column number, counted from 0, to letters. For num 0 the remainder 0 gives
        /// "A" and num becomes 0, so the loop stops. For num 26: remainder 0 gives "A", num/26=1,
        /// and the decrement makes it 0; the next pass prepends "A", giving "AA".
        /// </summary>
        private string MakeExcelColName(int num)
        {
            int radix = alphabet.Length;
            int power = 1;
            int add = 0;
            string colName = "";
            do
            {
                power *= radix;
                int modulo = (num % radix);
                colName = alphabet[modulo] + colName;
                num /= radix;
                if (num <= 0)
                {
                    break;
                }
                num--;
                add += power;
            }
            while (true);
            return colName;
        }

        /// <summary>
        /// The two toggles are set so that only one of them is ever checked. The preview is rebuilt
        /// to move or keep the header row.
        /// </summary>
        void cmdR1Cols_Click(object sender, EventArgs e)
        {
            _firstRowContainsHeaders = true;
            cmdR1Cols.Checked = true;
            cmdR1Data.Checked = false;
            RefreshAll();
        }

        void cmdR1Data_Click(object sender, EventArgs e)
        {
            _firstRowContainsHeaders = false;
            cmdR1Cols.Checked = false;
            cmdR1Data.Checked = true;
            RefreshAll();
        }

        private void viewInspectionData1_DragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates; they must be turned into grid client coordinates
            // before the hit test.
            Point clientPoint = viewInspection.DataGrid.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo hit = viewInspection.DataGrid.HitTest(clientPoint.X, clientPoint.Y);
            // A drop outside any column (ColumnIndex -1) is ignored.
            if (hit.ColumnIndex < 0)
            {
                return;
            }
            int sheetCol;
            if (!int.TryParse(e.Data.GetData(typeof(string)) as string, out sheetCol) || SheetData == null
                || sheetCol < 0 || sheetCol > SheetData.GetUpperBound(1) - SheetData.GetLowerBound(1))
            {
                return;
            }
            _gridToSheet[hit.ColumnIndex] = sheetCol;
            RefreshAll();
        }

        private void viewInspectionData1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void viewInspectionData1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the preview again once the form loads, because the refresh triggered from Init
        /// ran before the dialog was shown.
        /// </summary>
        private void frmImportExcel_Load(object sender, EventArgs e)
        {
            RefreshAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the grid handlers added in the constructor, drops are also hooked on the
        /// viewInspection control itself. Cancel doubles as the form's CancelButton, so Esc closes
        /// the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboSheet = new ComboBox();
            this.lblSheet = new Label();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.label1 = new Label();
            this.cmdR1Data = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdR1Cols = new SYTAREX.UI.Plastic.ToolButton();
            this.panel1 = new Panel();
            this.SheetDG = new DataGridView();
            this.panel2 = new Panel();
            this.viewInspection = new ViewInspectionData();
            ((ISupportInitialize)(this.SheetDG)).BeginInit();
            this.SuspendLayout();
            // 
            // cboSheet
            // 
            this.cboSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSheet.FormattingEnabled = true;
            this.cboSheet.Location = new Point(120, 12);
            this.cboSheet.Name = "cboSheet";
            this.cboSheet.Size = new Size(202, 22);
            this.cboSheet.TabIndex = 0;
            this.cboSheet.SelectedIndexChanged += new EventHandler(this.cboSheet_SelectedIndexChanged);
            // 
            // lblSheet
            // 
            this.lblSheet.AutoSize = true;
            this.lblSheet.Location = new Point(12, 15);
            this.lblSheet.Name = "lblSheet";
            this.lblSheet.Size = new Size(108, 14);
            this.lblSheet.TabIndex = 1;
            this.lblSheet.Text = "Import from sheet";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdOK.Location = new Point(12, 651);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(1076, 651);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(439, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "First row contains";
            // 
            // cmdR1Data
            // 
            this.cmdR1Data.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdR1Data.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdR1Data.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdR1Data.Checked = false;
            this.cmdR1Data.CustomDraw = null;
            this.cmdR1Data.DialogResult = DialogResult.None;
            this.cmdR1Data.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdR1Data.DropDownControl = null;
            this.cmdR1Data.DropDownMenu = null;
            this.cmdR1Data.Font = new Font("Tahoma", 8.25F);
            this.cmdR1Data.Image = null;
            this.cmdR1Data.Location = new Point(650, 11);
            this.cmdR1Data.Margin = new Padding(2);
            this.cmdR1Data.MaximumSize = new Size(200, 22);
            this.cmdR1Data.MinimumSize = new Size(24, 22);
            this.cmdR1Data.Name = "cmdR1Data";
            this.cmdR1Data.ShowArrow = false;
            this.cmdR1Data.ShowDisabledBackground = true;
            this.cmdR1Data.Size = new Size(99, 22);
            this.cmdR1Data.TabIndex = 4;
            this.cmdR1Data.Text = "Data Values";
            this.cmdR1Data.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdR1Data.Click += new EventHandler(this.cmdR1Data_Click);
            // 
            // cmdR1Cols
            // 
            this.cmdR1Cols.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdR1Cols.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdR1Cols.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            this.cmdR1Cols.Checked = true;
            this.cmdR1Cols.CustomDraw = null;
            this.cmdR1Cols.DialogResult = DialogResult.None;
            this.cmdR1Cols.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdR1Cols.DropDownControl = null;
            this.cmdR1Cols.DropDownMenu = null;
            this.cmdR1Cols.Font = new Font("Tahoma", 8.25F);
            this.cmdR1Cols.Image = null;
            this.cmdR1Cols.Location = new Point(547, 11);
            this.cmdR1Cols.Margin = new Padding(2);
            this.cmdR1Cols.MaximumSize = new Size(200, 22);
            this.cmdR1Cols.MinimumSize = new Size(24, 22);
            this.cmdR1Cols.Name = "cmdR1Cols";
            this.cmdR1Cols.ShowArrow = false;
            this.cmdR1Cols.ShowDisabledBackground = true;
            this.cmdR1Cols.Size = new Size(99, 22);
            this.cmdR1Cols.TabIndex = 4;
            this.cmdR1Cols.Text = "Column Headings";
            this.cmdR1Cols.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdR1Cols.Click += new EventHandler(this.cmdR1Cols_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(12, 219);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1068, 24);
            this.panel1.TabIndex = 11;
            // 
            // SheetDG
            // 
            this.SheetDG.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SheetDG.Location = new Point(12, 128);
            this.SheetDG.Name = "SheetDG";
            this.SheetDG.Size = new Size(1068, 75);
            this.SheetDG.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Location = new Point(12, 92);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1068, 30);
            this.panel2.TabIndex = 13;
            // 
            // viewInspection
            // 
            this.viewInspection.FilterVisible = false;
            this.viewInspection.Location = new Point(12, 247);
            this.viewInspection.Name = "viewInspection";
            this.viewInspection.Size = new Size(1136, 214);
            this.viewInspection.TabIndex = 8;
            this.viewInspection.Load += new EventHandler(this.viewInspectionData1_Load);
            this.viewInspection.DragDrop += new DragEventHandler(this.viewInspectionData1_DragDrop);
            this.viewInspection.DragOver += new DragEventHandler(this.viewInspectionData1_DragOver);
            // 
            // frmImportExcel
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(1163, 686);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.SheetDG);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.viewInspection);
            this.Controls.Add(this.cmdR1Data);
            this.Controls.Add(this.cmdR1Cols);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblSheet);
            this.Controls.Add(this.cboSheet);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmImportExcel";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Excel";
            this.Load += new EventHandler(this.frmImportExcel_Load);
            ((ISupportInitialize)(this.SheetDG)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
