using System.Linq;
using System.Windows.Forms;

namespace ZALLELIO
{
    /// <summary>
    /// The inspection view showing only the given columns of the table Controller.ReBindGrid binds
    /// (by default the noise table's ID and Noise), without the caption strip; new rows still get
    /// their GUID key, and DeleteRow removes from the bound table.
    /// </summary>
    public class ViewNoiseData : ViewInspectionData
    {
        public ViewNoiseData() : this("IndicationID", "Noise")
        {
        }

        protected ViewNoiseData(params string[] columns)
        {
            Controls["panel3"].Visible = false;
            // A hidden column keeps only its least width: Mono counts hidden columns as shown when it scrolls to the
            // current cell, and would scroll the first columns out of sight.
            foreach (DataGridViewColumn c in DataGrid.Columns)
            {
                c.Visible = columns.Contains(c.Name);
                if (!c.Visible)
                    c.Width = c.MinimumWidth;
            }
            foreach (var name in columns.Where(n => !DataGrid.Columns.Contains(n)))
                DataGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = Model.FieldCaption(name) });
        }
    }
}
