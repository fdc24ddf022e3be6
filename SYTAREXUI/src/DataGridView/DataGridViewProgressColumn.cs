/*
 * Declares a grid column whose cell template is a DataGridViewProgressCell, so each new row's cell
 * in this column is copied from that template.
 */
namespace SYTAREX.UI.DataGridView
{
    /// <summary>
    /// Column that displays as a progress-bar in a grid
    /// </summary>
    /// <remarks>This <see cref="System.Windows.Forms.DataGridViewImageColumn"/> class that has a cell template set to a new <see cref="DataGridViewProgressCell"/> object.</remarks>
    public class DataGridViewProgressColumn : System.Windows.Forms.DataGridViewImageColumn
    {
        public DataGridViewProgressColumn()
        {
            this.CellTemplate = new DataGridViewProgressCell();
        }
    }
}
