/*
 * Maps the first selected grid row back to its DataRow, unwrapping a DataRowView when the grid is
 * bound through a table or view, and reads its UUID through the row helpers.
 */
using System.Data;
using System.Windows.Forms;


namespace SYTAREX.Services
{
    public static class DataGridViewExtenders
    {
        public static DataRow SelectedDataRow(this System.Windows.Forms.DataGridView grid)
        {
            if (grid.SelectedRows.Count > 0)
            {
                DataGridViewRow r = grid.SelectedRows[0];

                // Any bound item that is neither a DataRow nor a DataRowView falls through to the
                // null at the end.
                if (r.DataBoundItem is System.Data.DataRow)
                    return (System.Data.DataRow)r.DataBoundItem;
                else if (r.DataBoundItem is System.Data.DataRowView)
                    return (r.DataBoundItem as DataRowView).Row;
            }

            return null;
        }

        /// <summary>
        /// Checks for a UUID column before calling GetUUID, so GetString's missing-column debug
        /// note never fires; "" means no selection, no table-backed row, or no UUID column.
        /// </summary>
        public static string SelectedUUID(this System.Windows.Forms.DataGridView grid)
        {
            if (grid.SelectedRows.Count > 0)
            {
                DataGridViewRow r = grid.SelectedRows[0];

                if (r.DataBoundItem is System.Data.DataRow)
                {
                    DataRow dr = (System.Data.DataRow)r.DataBoundItem;
                    if (dr.Table.Columns.Contains("UUID"))
                    {
                        return dr.GetUUID();
                    }
                }
                else if (r.DataBoundItem is System.Data.DataRowView)
                {
                    DataRow dr = (r.DataBoundItem as DataRowView).Row;
                    if (dr.Table.Columns.Contains("UUID"))
                    {
                        return dr.GetUUID();
                    }
                }
            }

            return "";
        }


    }
}
