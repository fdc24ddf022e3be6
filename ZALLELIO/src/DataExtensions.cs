/*
 * Helpers for WinForms grids that list columns, find a column's position overall or among visible
 * columns, and map the visible columns to their bound data names in display order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZALLELIO
{
	public static class DataExtensions
	{
        public static List<DataGridViewColumn> ColumnList(this DataGridView dg)
        {
            List<DataGridViewColumn> result = new List<DataGridViewColumn>();
            for (int i = 0; i < dg.ColumnCount; i++)
            {
                result.Add(dg.Columns[i]);
            }
            return result;
        }

        public static List<DataGridViewColumn> VisibleColumns(this DataGridView dg)
        {
            return ColumnList(dg).Where(x => x.Visible).ToList();
        }

        /// <summary>
        /// Matches by reference and returns -1 when the column is not in the grid.
        /// </summary>
        public static int ColumnIndex(this DataGridView dg, DataGridViewColumn column)
        {
            for (int i = 0; i < dg.ColumnCount; i++)
            {
                if (dg.Columns[i] == column)
                    return i;
            }
            return -1;
        }

        public static int VisibleColumnOffset(this DataGridView dg, DataGridViewColumn column)
        {
            // Returns -1 for a hidden column or one not in the grid.
            return dg.VisibleColumns().IndexOf(column);
        }

        public static List<string> VisibleColumnToDTColumnName(this DataGridView dg)
        {
            List<DataGridViewColumn> visibleCols = dg.VisibleColumns();
            // Each visible name goes into the slot of its DisplayIndex, and the empty slots are
            // then dropped. For example, visible columns with DisplayIndex 2 and 0 come out in the
            // order 0, 2.
            string[] result = new string[dg.ColumnCount];
            for (int i = 0; i < visibleCols.Count; i++)
            {
                var col = visibleCols[i];
                result[col.DisplayIndex] = col.DataPropertyName;
            }
            return result.Where(x => x != null).ToList();
        }
        
        public static string ToStringWithBlankNull(this object o)
        {
            // Null becomes an empty string, never an exception.
            if (o == null)
                return "";

            return o.ToString();
        }
        
	}
}
