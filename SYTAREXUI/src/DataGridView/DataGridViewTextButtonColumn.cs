/*
 * Declares a button column that sets a fresh DataGridViewButtonCell as its template, which the
 * grid copies to make the cell for each new row.
 */
namespace SYTAREX.UI.DataGridView
{
    /// <summary>
    /// An alternate to the standard <see cref="System.Windows.Forms.DataGridViewButtonColumn"/> column.
    /// </summary>
    /// <remarks>Standard button column will cause the CellValueChangedEvent to fire whenever it redraws.</remarks>
    public class DataGridViewTextButtonColumn : System.Windows.Forms.DataGridViewButtonColumn
    {
        public DataGridViewTextButtonColumn()
        {
            this.CellTemplate = new System.Windows.Forms.DataGridViewButtonCell();
        }
    }
}
