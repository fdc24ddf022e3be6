namespace SYTAREX.UI.DataGridView
{
    /// <summary>A grid that paints through a back buffer, so scrolling large tables does not flicker.</summary>
    public class DataGridViewDoubleBuffered : System.Windows.Forms.DataGridView
    {
        public DataGridViewDoubleBuffered()
        {
            DoubleBuffered = true;
        }

        // Mono adds an item to the bound list as soon as the current cell enters the new row; on an empty
        // list it re-enters and commits that item unfilled (a required GUID throws), so there it is not added.
        protected override void OnUserAddedRow(System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            if (RowCount > 1 || System.Type.GetType("Mono.Runtime") == null)
                base.OnUserAddedRow(e);
        }
    }
}
