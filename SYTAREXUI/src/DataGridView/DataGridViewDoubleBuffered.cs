using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SYTAREX.UI.DataGridView
{
    /// <summary>A grid that paints through a back buffer, so scrolling large tables does not flicker.</summary>
    public class DataGridViewDoubleBuffered : System.Windows.Forms.DataGridView
    {
        private static readonly bool Mono = System.Type.GetType("Mono.Runtime") != null;

        // Values of the row added on entering the new row, while it is untouched.
        private object[] _fresh;

        // Set while the current cell moves in a grid that does not have the focus (Mono).
        private bool _unfocused;

        // The row the current cell moves to, and whether a click moves it, while it moves.
        private int _toRow;
        private bool _click;

        // Set while the grid handles a key.
        private bool _key;

        public DataGridViewDoubleBuffered()
        {
            DoubleBuffered = true;
        }

        private CurrencyManager List => (CurrencyManager)BindingContext[DataSource, DataMember];

        // Mono writes an open edit back even when nothing was typed, on leaving the cell or the grid: that marks the data
        // changed and, when the list has changed under the current cell (a reset, a removed item), overwrites the item that
        // now has its row index; such an edit is dropped instead.
        private void DropUntypedEdit()
        {
            if (Mono && IsCurrentCellInEditMode && EditingControl is IDataGridViewEditingControl ec && !ec.EditingControlValueChanged && CurrentCell.RowIndex != NewRowIndex)
                CancelEdit();
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            bool unfocused = _unfocused, click = _click;
            int toRow = _toRow;
            _unfocused = Mono && !ContainsFocus;
            _click = throughMouseClick;
            _toRow = rowIndex;
            DropUntypedEdit();
            // A key move out of a row commits it first, as a click does (OnMouseDown); a sort may move it, and the move goes on
            // to the same row index.
            if (Mono && _key && DataSource != null && CurrentCell != null && rowIndex >= 0 && rowIndex != CurrentCell.RowIndex && CurrentCell.RowIndex != NewRowIndex && EndEdit())
            {
                List.EndCurrentEdit();
                rowIndex = System.Math.Min(rowIndex, RowCount - 1);
            }
            try
            {
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            finally
            {
                _unfocused = unfocused;
                _click = click;
                _toRow = toRow;
            }
        }

        // Mono begins an edit on every move of the current cell, also in a grid without the focus (on each rebinding, a hidden
        // one too), and its editing control takes the keyboard; .NET does so in the focused grid only.
        // An edit begun in the new row by a key adds its row first (a check box cell toggles itself after this call, so its
        // row is left to the click).
        public override bool BeginEdit(bool selectAll)
        {
            if (Mono && DataSource != null && CurrentCell?.RowIndex == NewRowIndex && CurrentCell.EditType != null)
                AddRow();
            if (_unfocused || !base.BeginEdit(selectAll))
                return false;
            // Mono does not hold the bound item in edit, so each value written sorts its row at once, and the reset of the rows
            // under the open edit writes that value into the row that comes in its place, again and again. As on .NET, the
            // item is held in edit until its row is left.
            if (Mono && DataSource != null)
                (CurrentRow.DataBoundItem as System.ComponentModel.IEditableObject)?.BeginEdit();
            return true;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            _key = true;
            try
            {
                return base.ProcessDataGridViewKey(e);
            }
            finally
            {
                _key = false;
            }
        }

        // Mono gives the grid no focus on a click while its container still has it as its active control (after the focus
        // went to a control outside), so the grid takes it. Mono commits the row a click leaves while already moving to the
        // clicked one, and a commit that sorts the row elsewhere resets the rows under that move; so the row is committed first.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Mono && !ContainsFocus)
                Focus();
            DropUntypedEdit();
            if (Mono && DataSource != null && CurrentCell != null && CurrentCell.RowIndex != NewRowIndex && HitTest(e.X, e.Y).RowIndex != CurrentCell.RowIndex && EndEdit())
                List.EndCurrentEdit();
            // A click on the new row while it is current already (after binding an empty list, or a key move into it) is no
            // move, on which Mono would enter it; it is entered here, and the edit it begins is left to the click (the grid takes
            // back the focus that ending it takes away).
            else if (Mono && DataSource != null && CurrentCell?.RowIndex == NewRowIndex && HitTest(e.X, e.Y).RowIndex == NewRowIndex)
            {
                AddRow();
                DropUntypedEdit();
                Focus();
            }
            base.OnMouseDown(e);
        }

        // Mono keeps the sorted column when the grid is bound to a new list, where .NET takes it from the list's first
        // sort column; so when a rebinding puts another column first, a header click after it sorts ascending, as on .NET.
        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            if (Mono && SortedColumn != null)
            {
                SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                typeof(System.Windows.Forms.DataGridView).GetField("sortedColumn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, null);
            }
            base.OnDataSourceChanged(e);
            // With an empty list Mono leaves no current cell, where .NET has the new row's first one (Paste starts there).
            if (Mono && CurrentCell == null && RowCount > 0)
                CurrentCell = Rows[0].Cells[Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).First().Index];
        }

        protected override void OnLeave(System.EventArgs e)
        {
            DropUntypedEdit();
            base.OnLeave(e);
        }

        // Mono raises no DefaultValuesNeeded, and once a cell of the item it adds on entering the new row is committed it
        // moves on to a further new row, cancels the item and fails. So the row is added here when the user clicks into the
        // new row or types there (unless the move follows a change of the list, which the grid has not caught up with); a
        // new row entered by a key move stays out of the list until a key is typed there, so it leaves no blank row behind.
        // It is committed at once, held in edit so that a sort moves it only when it is left, and dropped again if left
        // untouched. The refresh takes the focus away with the editing control, so the grid takes it back for the typing.
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            if (!Mono || DataSource == null)
                base.OnUserAddedRow(e);
            else if (_click)
                AddRow();
        }

        private void AddRow()
        {
            if (List.Count == RowCount - 1 && !_unfocused)
            {
                int col = CurrentCell.ColumnIndex;
                List.AddNew();
                var item = List.Current;
                OnDefaultValuesNeeded(new DataGridViewRowEventArgs(Rows[List.Position]));
                List.EndCurrentEdit();
                List.Refresh();
                Focus();
                CurrentCell = Rows[List.List.IndexOf(item)].Cells[col];
                (item as System.ComponentModel.IEditableObject)?.BeginEdit();
                _fresh = Values(CurrentRow);
            }
        }

        protected override void OnRowLeave(DataGridViewCellEventArgs e)
        {
            base.OnRowLeave(e);
            // Mono raises RowLeave on a move to another cell of the same row too.
            if (_toRow == e.RowIndex)
                return;
            if (_fresh != null && Values(Rows[e.RowIndex]).SequenceEqual(_fresh))
            {
                var list = List.List;
                var item = Rows[e.RowIndex].DataBoundItem;
                BeginInvoke((MethodInvoker)(() => { if (list.Contains(item)) list.Remove(item); }));
            }
            _fresh = null;
        }

        private static object[] Values(DataGridViewRow row) => row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();

        protected override DataGridViewRowCollection CreateRowsInstance() => new RowCollection(this);

        // Mono takes a bound row out of the grid only, so the grid loses step with the list; it is taken out of the list
        // instead, which the grid then follows.
        private class RowCollection : DataGridViewRowCollection
        {
            public RowCollection(System.Windows.Forms.DataGridView grid) : base(grid) { }

            public override void Remove(DataGridViewRow row)
            {
                if (Mono && DataGridView.DataSource != null && !row.IsNewRow)
                    ((DataGridViewDoubleBuffered)DataGridView).List.RemoveAt(row.Index);
                else
                    base.Remove(row);
            }
        }
    }
}
