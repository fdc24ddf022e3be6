namespace SYTAREX.UI.DataGridView
{
    /// <summary>A grid that paints through a back buffer, so scrolling large tables does not flicker.</summary>
    public class DataGridViewDoubleBuffered : System.Windows.Forms.DataGridView
    {
        public DataGridViewDoubleBuffered()
        {
            DoubleBuffered = true;
        }
    }
}
