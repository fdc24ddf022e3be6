/*
 * A Windows Forms user control that shows inspection indications in a grid, with a filter panel
 * and a caption strip above it. Changes to the filter, pressing Enter in it and clicking a column
 * header all call Controller.ReBindGrid, and the outside code reads the filter's Where text. Row
 * painting greys out rows whose bound Filtered value is true and draws a 1-based number in each
 * row header. PasteRows writes tab- and newline-separated text onto the visible columns, starting
 * at the current cell, and links grid rows to table rows through the GUID column. The pasting flag
 * is set by DataError, cleared by the next dirty-state change, and read by CellParsing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.DataGridView;
using SYTAREX.UI.Graphite;
using MathNet.Numerics.Statistics;
using ErrorEventArgs = System.IO.ErrorEventArgs;

namespace ZALLELIO
{

    public class ViewInspectionData : UserControl
    {
        /// <summary>
        /// Set by CellParsing to the last cell text that contains a tab or a newline.
        /// </summary>
        private string pasteData = "";
        /// <summary>
        /// Static, so every instance of the control shares it; it is overwritten each time a new
        /// grid row gets its default values.
        /// </summary>
        private static Guid lastGuid;
        /// <summary>
        /// True from a DataError until the next CurrentCellDirtyStateChanged; while it is true,
        /// CellParsing does nothing.
        /// </summary>
        private bool pasting = false;

        private IContainer components = null;
        private DataGridViewDoubleBuffered gvData;
        private Panel panel3;
        private Label lblDT;
        private Label lblAUTData;
        internal FilterBuilder filter;
        private DataGridViewTextBoxColumn IndicationID;
        private DataGridViewTextBoxColumn Operator;
        private DataGridViewCheckBoxColumn Hit;
        private DataGridViewTextBoxColumn Amplitude;
        private DataGridViewTextBoxColumn AUTPosition;
        private DataGridViewTextBoxColumn AUTLength;
        private DataGridViewTextBoxColumn AUTDepth;
        private DataGridViewTextBoxColumn AUTHeight;
        private DataGridViewTextBoxColumn DTPosition;
        private DataGridViewTextBoxColumn DTLength;
        private DataGridViewTextBoxColumn DTDepth;
        private DataGridViewTextBoxColumn DTHeight;
        private DataGridViewTextBoxColumn Side;
        private DataGridViewTextBoxColumn Zone;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn GUID;
        private DataGridViewCheckBoxColumn Filtered;

        public ViewInspectionData()
        {
            InitializeComponent();
            // Only the columns built in InitializeComponent are shown; they bind through
            // DataPropertyName, so a table column with no matching designed column gets no grid
            // column.
            gvData.AutoGenerateColumns = false;


            // Must run after InitializeComponent, because filter is created there.
            InitFilter();
        }
        /// <summary>
        /// Each field name matches a bound table column, so the text in filter.Where can be used
        /// against that table; Noise can be filtered on even though it has no grid column.
        /// </summary>
        private void InitFilter()
        {
            filter.AddField("IndicationID", FieldTypes.String, "ID");
            filter.AddField("Amplitude", FieldTypes.Float, "Amplitude");
            filter.AddField("Noise", FieldTypes.Float, "Noise");
            filter.AddField("AUTPosition", FieldTypes.Float, "Inspected Position");
            filter.AddField("AUTLength", FieldTypes.Float, "Inspected Length");
            filter.AddField("AUTDepth", FieldTypes.Float, "Inspected Depth");
            filter.AddField("AUTHeight", FieldTypes.Float, "Inspected Height");
            filter.AddField("DTPosition", FieldTypes.Float, "Actual Position");
            filter.AddField("DTLength", FieldTypes.Float, "Actual Length");
            filter.AddField("DTDepth", FieldTypes.Float, "Actual Depth");
            filter.AddField("DTHeight", FieldTypes.Float, "Actual Height");
            filter.AddField("Side", FieldTypes.String, "Side");
            filter.AddField("Zone", FieldTypes.String, "Zone");
            filter.AddField("Type", FieldTypes.String, "Type");
            filter.AddField("Operator", FieldTypes.String, "Operator");
            filter.AddField("Hit", FieldTypes.Boolean, "Hit");
            filter.ClearCriteria();
        }

        public void DeleteRow()
        {
            if (DataGrid.CurrentRow == null) return;
            if (DataGrid.CurrentRow.DataBoundItem == null) return;
            // The DataRowView is captured before the grid row is removed, because CurrentRow moves
            // to another row after the removal.
            DataRowView drv = (DataRowView)DataGrid.CurrentRow.DataBoundItem;
            if (drv == null) return;

            DataGrid.Rows.Remove(DataGrid.CurrentRow);
            
            try
            {
                // Rows.Remove drops the DataRow outright rather than marking it Deleted; any
                // failure here is swallowed, and the grid row is already gone.
                drv.Row.Table.Rows.Remove(drv.Row);

            }
            catch { /* ignored */ }
        }

        internal DataGridView DataGrid
        {
            get { return gvData; }
        }

        internal string FilterWhere
        {
            get
            {
                return filter.Where;
            }
        }

        public bool FilterVisible
        {
            get {  return filter.Visible; }
            set {  filter.Visible = value; }
        }

        private void gvData_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // A DBNull Filtered value fails the Boolean test, so such a row paints with its normal
            // colour.
            var drv = (DataRowView)gvData.Rows[e.RowIndex].DataBoundItem;
            if (drv != null && drv.ContainsColumn("Filtered") && drv["Filtered"] is Boolean && (bool)drv["Filtered"])
            {
                gvData.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.LightGray;
            }
        }

        /// <summary>
        /// The number comes from the display index, not from the data, so after a sort the rows
        /// still read 1, 2, 3 from the top; for example, RowIndex 0 draws "1", right-aligned 3 px
        /// in from the header edge.
        /// </summary>
        private void gvData_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var dg = sender as DataGridView;
            string rowIdx = (e.RowIndex + 1).ToString();
            StringFormat centerFormat = new StringFormat()
            {
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Center
            };
            Rectangle headerBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dg.RowHeadersWidth - 3, e.RowBounds.Height);
            e.Graphics.DrawString(rowIdx, this.Font, SystemBrushes.ControlText, headerBounds, centerFormat);
            centerFormat.Dispose();
            
        }

        private void gvData_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            UpdateGroupCaptions();
        }

        /// <summary>
        /// Each caption starts at the left edge of the first column of its block in row 0 and spans
        /// the four column widths; at the designer widths the inspection caption is 4×60+1 = 241 px
        /// wide. With no row 0 the call throws, and the captions keep their old place.
        /// </summary>
        internal void UpdateGroupCaptions()
        {
            try
            {
                lblAUTData.Left = gvData.GetCellDisplayRectangle(gvData.Columns["AUTPosition"].DisplayIndex, 0, false).Left;
                lblAUTData.Width = gvData.Columns["AUTPosition"].Width + gvData.Columns["AUTLength"].Width + gvData.Columns["AUTDepth"].Width + gvData.Columns["AUTHeight"].Width + 1;

                lblDT.Left = gvData.GetCellDisplayRectangle(gvData.Columns["DTPosition"].DisplayIndex, 0, false).Left;
                lblDT.Width = gvData.Columns["DTPosition"].Width + gvData.Columns["DTLength"].Width + gvData.Columns["DTDepth"].Width + gvData.Columns["DTHeight"].Width;
            }
            catch { /* ignored */}

        }

        private void gvData_Resize(object sender, EventArgs e)
        {
            UpdateGroupCaptions();
		}

        private void filter_EnterPressed(object Sender)
        {
            // The Enter key and the Changed event run the same two calls.
            Controller.ReBindGrid();
            Controller.RefreshCurrentProcessor(false);
        }
        private void filter_Changed(object Sender)
        {
            Controller.ReBindGrid();
            Controller.RefreshCurrentProcessor(false);
        }

        private void gvData_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // A fresh Guid lets PasteRows and RemoveUnsavedRows link this grid row to its DataRow;
            // setting Filtered to false keeps the new row from painting grey.
            lastGuid = Guid.NewGuid();

            e.Row.Cells["GUID"].Value = lastGuid;
            e.Row.Cells["Filtered"].Value = false;
        }

        private void gvData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Controller.ReBindGrid();
        }

        private void filter_FilterHightChanged(object Sender)
        {
            // The filter is docked to the top, so the grid, which fills the rest, shrinks or grows
            // with it.
            filter.Height = filter.FilterHeight;
            
        }

        public void ClearCriteria()
        {
            filter.ClearCriteria();
        }


        /// <summary>
        /// Moves CurrentCell to (row, col) first, because the static overload takes its start
        /// position from CurrentCell; it always works on this control's grid, whatever dg is.
        /// </summary>
        public bool PasteRows(DataGridView dg, DataTable dt, string data, int row, int col, bool validateOnly = false)
        {
            DataGrid.CurrentCell = DataGrid.Rows[row].Cells[col];
            return PasteRows(DataGrid, dt, data, validateOnly);
        }

        /// <summary>
        /// Walks backwards so that rows removed by Delete (those in the Added state) do not shift
        /// the indexes still to be visited; values are compared by their ToString text.
        /// </summary>
        public static void DeleteRowsByKey(DataTable dt, string colName, string val)
        {
            for (int r = dt.Rows.Count - 1; r >= 0; r--)
            {
                DataRow dr = dt.Rows[r];
                if (dr[colName].ToString() == val) dr.Delete();
            }
        }
        /// <summary>
        /// Removes every grid row whose GUID matches no table row, except the new-row placeholder;
        /// the loop runs backwards so that each removal leaves the lower indexes valid.
        /// </summary>
        public static void RemoveUnsavedRows(DataGridView dg, DataTable dt)
        {
            var rows = dt.Rows.Cast<DataRow>().ToList();
            for (int r = dg.Rows.Count - 1; r >= 0; r--)
            {
                var dgRow = dg.Rows[r];

                if (!rows.Where(x => x["GUID"].ToStringWithBlankNull() == dgRow.Cells["GUID"].Value.ToStringWithBlankNull()).Any())
                    if (!dgRow.IsNewRow)
                        dg.Rows.Remove(dgRow);
            }
        }
        /// <summary>
        /// Takes clipboard string and pastes the rows in the DataGrid into the DataTable
        /// </summary>
        /// <param name="dg">DataGrid where the current cell for pasting (Indices) needs to be determined</param>
        /// <param name="dt">DataTable to paste the data in</param>
        /// <param name="data">Data being pasted</param>
        /// <param name="validateOnly"> True to validate paste, no actual pasting</param>
        public static bool PasteRows(DataGridView dg, DataTable dt, string data, bool validateOnly = false)
        {
            // The first non-blank line fixes the column count, and every later line must have the
            // same count.
            int? expectedCols = null;
            try
            {
                int colOffset = dg.VisibleColumnOffset(dg.CurrentCell.OwningColumn);

                List<string> colNames = dg.VisibleColumnToDTColumnName();

                // Lines are split on '\n' only; a trailing newline gives a last empty line, which
                // is skipped below.
                string[] lines = data.Replace("\r\n", "\n").Split('\n');

                Dictionary<int, string> affectedRows = new Dictionary<int, string>();

                //Collect the rows affected
                for (var j = 0; j < lines.Count(); j++) //rows
                {
                    if (j + dg.CurrentCell.RowIndex >= dg.Rows.Count - 1)
                        affectedRows[j] = null;
                    else if (dg.Rows[j + dg.CurrentCell.RowIndex].Cells["GUID"].Value == null)
                        affectedRows[j] = null;
                    else
                        affectedRows[j] = (string)dg.Rows[j + dg.CurrentCell.RowIndex].Cells["GUID"].Value;
                }
                foreach (KeyValuePair<int, string> kv in affectedRows)
                {
                    int i = kv.Key;
                    string guid = kv.Value;
                    // A blank line leaves its target row unchanged.
                    if (!string.IsNullOrWhiteSpace(lines[i]))
                    {
                        DataRow foundRow = null;
                        if (!validateOnly)
                        {
                            for (var j = 0; j < dt.Rows.Count; j++)
                            {
                                var row = dt.Rows[j];
                                var rowGuid = row["GUID"];
                                // Matches either the stored string form or a Guid value whose text
                                // equals the grid GUID.
                                if ((rowGuid == null ? "" : rowGuid.ToString()) == guid || (rowGuid is Guid && rowGuid.ToString() == guid))
                                {
                                    foundRow = row;
                                    break;
                                }
                            }

                            // New table rows are made only for lines with no grid row; a grid GUID
                            // that is missing from the table throws below, and that exception is
                            // not caught by the FormatException handler.
                            if (foundRow == null && guid == null)
                            {
                                foundRow = dt.NewRow();
                                foundRow["GUID"] = Guid.NewGuid();
                                foundRow["Filtered"] = false;
                                dt.Rows.Add(foundRow);
                            }

                            if (foundRow == null)
                                throw new ApplicationException("Pasting error, foundRow=null");
                        }

                        var cols = lines[i].Split('\t');

                        // For example, a first line "1\t2\t3" sets expectedCols to 3, and a later
                        // line with 2 fields makes the method return false.
                        expectedCols = expectedCols ?? cols.Count();

                        if (cols.Count() != expectedCols)
                            return false;

                        // colOffset indexes into colNames; with colOffset 14, 3 fields and 16
                        // names, 14+3 > 16, so the paste is refused.
                        if (colOffset + expectedCols > colNames.Count())
                            return false;

                        for (var k = 0; k < expectedCols; k++)
                        {
                            string colName = colNames[k + colOffset];
                            // The conversion runs even in validate-only mode, so bad text shows up
                            // as a FormatException and a false result. Lines already written are
                            // not undone when a later line fails, so a validate-only pass before
                            // the real one avoids half-done pastes.
                            object test = Convert.ChangeType(cols[k], dt.Columns[colName].DataType);

                            if (!validateOnly)
                            {
                                foundRow[colName] = test;
                            }
                        }

                        if (!validateOnly)
                            RemoveUnsavedRows(dg, dt);
                    }
                }
            }
            catch (FormatException)
            {
                return false;
            }
            return true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Does nothing when the grid is not bound through a BindingSource.
            var bs = DataGrid.DataSource as BindingSource;
            if (bs == null) return;
            bs.RemoveSort();
        }

        private void gvData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void gvData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

        }

        private void gvData_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var val = DataGrid.CurrentCell.Value;
            // Commits on every dirty change, so edits such as ticking Hit reach the bound row at
            // once instead of waiting until the cell is left.
            DataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            val = DataGrid.CurrentCell.Value;

            if (pasting)
                pasting = false;
        }

        private void gvData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var val = DataGrid.CurrentCell.Value;

        }

        private void gvData_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Skipped while the pasting flag is set by DataError.
            if (pasting)
                return;

            String val;

            val = e.Value as String;
            if (val == null) return;
            if (val.Contains("\t") || val.Contains("\n"))
            {
                pasteData = val;
            }

            val = DataGrid.CurrentCell.Value as string;
        }

        private void gvData_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancelling stops the grid's default error dialog, and CancelEdit brings back the
            // cell's last committed value.
            e.Cancel = true;
            pasting = true;
            DataGrid.CancelEdit();
        }

        private void gvData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void gvData_NewRowNeeded(object sender, DataGridViewRowEventArgs e)
        {

        }

        private void gvData_CellErrorTextChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        public void sortCompare(object sender, DataGridViewSortCompareEventArgs args)
        {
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
        /// The grid is added first, with Dock Fill, so the later top-docked filter and caption
        /// panel take their space first and the grid fills what is left. The column order here is
        /// the visible order that paste offsets count from.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            this.gvData = new DataGridViewDoubleBuffered();
            this.IndicationID = new DataGridViewTextBoxColumn();
            this.Operator = new DataGridViewTextBoxColumn();
            this.Hit = new DataGridViewCheckBoxColumn();
            this.Amplitude = new DataGridViewTextBoxColumn();
            this.AUTPosition = new DataGridViewTextBoxColumn();
            this.AUTLength = new DataGridViewTextBoxColumn();
            this.AUTDepth = new DataGridViewTextBoxColumn();
            this.AUTHeight = new DataGridViewTextBoxColumn();
            this.DTPosition = new DataGridViewTextBoxColumn();
            this.DTLength = new DataGridViewTextBoxColumn();
            this.DTDepth = new DataGridViewTextBoxColumn();
            this.DTHeight = new DataGridViewTextBoxColumn();
            this.Side = new DataGridViewTextBoxColumn();
            this.Zone = new DataGridViewTextBoxColumn();
            this.Type = new DataGridViewTextBoxColumn();
            this.GUID = new DataGridViewTextBoxColumn();
            this.Filtered = new DataGridViewCheckBoxColumn();
            this.panel3 = new Panel();
            this.lblDT = new Label();
            this.lblAUTData = new Label();
            this.filter = new FilterBuilder();
            ((ISupportInitialize)(this.gvData)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gvData
            // 
            this.gvData.BackgroundColor = Color.White;
            this.gvData.BorderStyle = BorderStyle.None;
            this.gvData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvData.Columns.AddRange(new DataGridViewColumn[] {
            this.IndicationID,
            this.Operator,
            this.Hit,
            this.Amplitude,
            this.AUTPosition,
            this.AUTLength,
            this.AUTDepth,
            this.AUTHeight,
            this.DTPosition,
            this.DTLength,
            this.DTDepth,
            this.DTHeight,
            this.Side,
            this.Zone,
            this.Type,
            this.GUID,
            this.Filtered});
            this.gvData.Dock = DockStyle.Fill;
            this.gvData.EditMode = DataGridViewEditMode.EditOnEnter;
            this.gvData.Location = new Point(0, 70);
            this.gvData.Name = "gvData";
            this.gvData.Size = new Size(1012, 672);
            this.gvData.TabIndex = 6;
            this.gvData.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.gvData_CellBeginEdit);
            this.gvData.CellEndEdit += new DataGridViewCellEventHandler(this.gvData_CellEndEdit);
            this.gvData.CellErrorTextChanged += new DataGridViewCellEventHandler(this.gvData_CellErrorTextChanged);
            this.gvData.CellParsing += new DataGridViewCellParsingEventHandler(this.gvData_CellParsing);
            this.gvData.CellValidating += new DataGridViewCellValidatingEventHandler(this.gvData_CellValidating);
            this.gvData.CellValueChanged += new DataGridViewCellEventHandler(this.gvData_CellValueChanged);
            this.gvData.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.gvData_ColumnHeaderMouseClick);
            this.gvData.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.gvData_ColumnWidthChanged);
            this.gvData.CurrentCellDirtyStateChanged += new EventHandler(this.gvData_CurrentCellDirtyStateChanged);
            this.gvData.DataError += new DataGridViewDataErrorEventHandler(this.gvData_DataError);
            this.gvData.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.gvData_DefaultValuesNeeded);
            this.gvData.NewRowNeeded += new DataGridViewRowEventHandler(this.gvData_NewRowNeeded);
            this.gvData.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.gvData_RowPostPaint);
            this.gvData.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.gvData_RowPrePaint);
            this.gvData.Resize += new EventHandler(this.gvData_Resize);
            // 
            // IndicationID
            // 
            this.IndicationID.DataPropertyName = "IndicationID";
            this.IndicationID.HeaderText = "ID";
            this.IndicationID.MinimumWidth = 75;
            this.IndicationID.Name = "IndicationID";
            this.IndicationID.Width = 75;
            // 
            // Operator
            // 
            this.Operator.DataPropertyName = "Operator";
            this.Operator.HeaderText = "Operator";
            this.Operator.Name = "Operator";
            this.Operator.Width = 75;
            // 
            // Hit
            // 
            this.Hit.DataPropertyName = "Hit";
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.LightYellow;
            dataGridViewCellStyle1.NullValue = false;
            this.Hit.DefaultCellStyle = dataGridViewCellStyle1;
            this.Hit.HeaderText = "Hit";
            this.Hit.Name = "Hit";
            this.Hit.Width = 30;
            // 
            // Amplitude
            // 
            this.Amplitude.DataPropertyName = "Amplitude";
            dataGridViewCellStyle2.BackColor = Color.LightYellow;
            this.Amplitude.DefaultCellStyle = dataGridViewCellStyle2;
            this.Amplitude.HeaderText = "Amplitude";
            this.Amplitude.Name = "Amplitude";
            this.Amplitude.Width = 67;
            // 
            // AUTPosition
            // 
            this.AUTPosition.DataPropertyName = "AUTPosition";
            dataGridViewCellStyle3.BackColor = Color.Honeydew;
            this.AUTPosition.DefaultCellStyle = dataGridViewCellStyle3;
            this.AUTPosition.HeaderText = "Position";
            this.AUTPosition.Name = "AUTPosition";
            this.AUTPosition.Width = 60;
            // 
            // AUTLength
            // 
            this.AUTLength.DataPropertyName = "AUTLength";
            dataGridViewCellStyle4.BackColor = Color.Honeydew;
            this.AUTLength.DefaultCellStyle = dataGridViewCellStyle4;
            this.AUTLength.HeaderText = "Length";
            this.AUTLength.Name = "AUTLength";
            this.AUTLength.Width = 60;
            // 
            // AUTDepth
            // 
            this.AUTDepth.DataPropertyName = "AUTDepth";
            dataGridViewCellStyle5.BackColor = Color.Honeydew;
            this.AUTDepth.DefaultCellStyle = dataGridViewCellStyle5;
            this.AUTDepth.HeaderText = "Depth";
            this.AUTDepth.Name = "AUTDepth";
            this.AUTDepth.Width = 60;
            // 
            // AUTHeight
            // 
            this.AUTHeight.DataPropertyName = "AUTHeight";
            dataGridViewCellStyle6.BackColor = Color.Honeydew;
            this.AUTHeight.DefaultCellStyle = dataGridViewCellStyle6;
            this.AUTHeight.HeaderText = "Height";
            this.AUTHeight.Name = "AUTHeight";
            this.AUTHeight.Width = 60;
            // 
            // DTPosition
            // 
            this.DTPosition.DataPropertyName = "DTPosition";
            dataGridViewCellStyle7.BackColor = Color.AliceBlue;
            this.DTPosition.DefaultCellStyle = dataGridViewCellStyle7;
            this.DTPosition.HeaderText = "Position";
            this.DTPosition.Name = "DTPosition";
            this.DTPosition.Width = 60;
            // 
            // DTLength
            // 
            this.DTLength.DataPropertyName = "DTLength";
            dataGridViewCellStyle8.BackColor = Color.AliceBlue;
            this.DTLength.DefaultCellStyle = dataGridViewCellStyle8;
            this.DTLength.HeaderText = "Length";
            this.DTLength.Name = "DTLength";
            this.DTLength.Width = 60;
            // 
            // DTDepth
            // 
            this.DTDepth.DataPropertyName = "DTDepth";
            dataGridViewCellStyle9.BackColor = Color.AliceBlue;
            this.DTDepth.DefaultCellStyle = dataGridViewCellStyle9;
            this.DTDepth.HeaderText = "Depth";
            this.DTDepth.Name = "DTDepth";
            this.DTDepth.Width = 60;
            // 
            // DTHeight
            // 
            this.DTHeight.DataPropertyName = "DTHeight";
            dataGridViewCellStyle10.BackColor = Color.AliceBlue;
            this.DTHeight.DefaultCellStyle = dataGridViewCellStyle10;
            this.DTHeight.HeaderText = "Height";
            this.DTHeight.Name = "DTHeight";
            this.DTHeight.Width = 60;
            // 
            // Side
            // 
            this.Side.DataPropertyName = "Side";
            this.Side.HeaderText = "Side";
            this.Side.Name = "Side";
            // 
            // Zone
            // 
            this.Zone.DataPropertyName = "Zone";
            this.Zone.HeaderText = "Zone";
            this.Zone.Name = "Zone";
            // 
            // Type
            // 
            this.Type.DataPropertyName = "Type";
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            // 
            // GUID
            // 
            this.GUID.DataPropertyName = "GUID";
            this.GUID.HeaderText = "GUID";
            this.GUID.Name = "GUID";
            this.GUID.Visible = false;
            // 
            // Filtered
            // 
            this.Filtered.DataPropertyName = "Filtered";
            this.Filtered.HeaderText = "Filtered";
            this.Filtered.Name = "Filtered";
            this.Filtered.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Controls.Add(this.lblDT);
            this.panel3.Controls.Add(this.lblAUTData);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1012, 21);
            this.panel3.TabIndex = 5;
            // 
            // lblDT
            // 
            this.lblDT.BackColor = Color.AliceBlue;
            this.lblDT.BorderStyle = BorderStyle.FixedSingle;
            this.lblDT.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDT.Location = new Point(242, -1);
            this.lblDT.Name = "lblDT";
            this.lblDT.Size = new Size(184, 23);
            this.lblDT.TabIndex = 0;
            this.lblDT.Text = "Actual Test Data";
            this.lblDT.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblAUTData
            // 
            this.lblAUTData.BackColor = Color.Honeydew;
            this.lblAUTData.BorderStyle = BorderStyle.FixedSingle;
            this.lblAUTData.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblAUTData.Location = new Point(166, -1);
            this.lblAUTData.Name = "lblAUTData";
            this.lblAUTData.Size = new Size(70, 23);
            this.lblAUTData.TabIndex = 0;
            this.lblAUTData.Text = "Inspection Data";
            this.lblAUTData.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // filter
            // 
            this.filter.BackColor = Color.WhiteSmoke;
            this.filter.Dock = DockStyle.Top;
            this.filter.Location = new Point(0, 0);
            this.filter.Name = "filter";
            this.filter.Padding = new Padding(1);
            this.filter.Size = new Size(1012, 49);
            this.filter.TabIndex = 7;
            this.filter.Visible = false;
            this.filter.XML = "<FilterBuilderCriteria />";
            this.filter.Changed += new SimpleEventHandler(this.filter_Changed);
            this.filter.EnterPressed += new SimpleEventHandler(this.filter_EnterPressed);
            this.filter.FilterHightChanged += new SimpleEventHandler(this.filter_FilterHightChanged);
            // 
            // ViewInspectionData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gvData);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.filter);
            this.Name = "ViewInspectionData";
            this.Size = new Size(1012, 742);
            ((ISupportInitialize)(this.gvData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
