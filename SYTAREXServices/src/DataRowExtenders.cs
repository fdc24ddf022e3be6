/*
 * Typed readers for DataRow and DataRowView cells pass the raw cell to SafeDataCaster along with a
 * caller default. Alongside them are column-type tests, an INSERT scripter, and storage of whole
 * DataTables as compressed XML in byte-array cells. Most name-based readers check the column
 * first; when it is missing they write a debug note and return the default instead of throwing.
 * Index-based readers go straight to the indexer. ScriptInsert relies on IsNumeric and IsDate to
 * choose how each value is written, and GetDataTable/SetDataTable rely on the two compression
 * methods, which must stay symmetric: one writes schema-bearing XML through GZip and the other
 * reads it back.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Diagnostics;

namespace SYTAREX.Services
{
    public static class DataRowExtenders
    {
        /// <summary>
        /// Reads the "UUID" column through GetString, so a table without that column yields "" plus
        /// a debug note.
        /// </summary>
        public static string GetUUID(this DataRow dr)
        {
            return dr.GetString("UUID");
        }

        #region Data Row Methods

        /// <summary>
        /// This is the pattern the name-based readers below share. The Contains check turns a
        /// missing column into Default plus a Debug.Print naming the column and table. A present
        /// cell, DBNull included, goes to SafeDataCaster with the same Default.
        /// </summary>
        public static bool GetBool(this DataRow dr, string ColumnName, bool Default = false)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToBool(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        public static float GetFloat(this DataRow dr, string ColumnName, float Default = 0)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToFloat(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// Decodes a cell written by SetDataTable. The as-cast turns DBNull or any non-byte[] value
        /// into null, and DataTableFromCompressedByteArray passes that null straight back.
        /// </summary>
        public static DataTable GetDataTable(this DataRow dr, string ColumnName)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return DataTableFromCompressedByteArray(dr[ColumnName] as byte[]); 
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return null;
            }
        }

        /// <summary>
        /// No column check here: an out-of-range index throws from the DataRow indexer instead of
        /// returning null.
        /// </summary>
        public static DataTable GetDataTable(this DataRow dr, int ColumnIndex)
        {
            return DataTableFromCompressedByteArray(dr[ColumnIndex] as byte[]);
        }

        /// <summary>
        /// Stores the table as gzip-compressed XML with its schema, so GetDataTable on the same
        /// column can rebuild it with its column types. A missing column only produces a debug note
        /// and leaves the row unchanged.
        /// </summary>
        public static void SetDataTable(this DataRow dr, string ColumnName, DataTable Table)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                dr[ColumnName] = DataTableToCompressedByteArray(Table);
            }
            else
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
        }

        public static Double GetDouble(this DataRow dr, string ColumnName, Double Default = 0)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToDouble(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// The date readers skip the Contains check and take no default, so an unknown column name
        /// throws from the DataRow indexer instead of falling back.
        /// </summary>
        public static Date GetDate(this DataRow dr, string ColumnName)
        {
            return SafeDataCaster.ToDate(dr[ColumnName]);
        }

        public static DateTime GetDateTime(this DataRow dr, string ColumnName)
        {
            return SafeDataCaster.ToDateTime(dr[ColumnName]);
        }

        public static int GetInt(this DataRow dr, string ColumnName, int Default = 0)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToInt(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        public static long GetLong(this DataRow dr, string ColumnName, long Default = 0)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToLong(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// Default is returned both for a missing column and through SafeDataCaster; GetUUID
        /// depends on the "" default here.
        /// </summary>
        public static string GetString(this DataRow dr, string ColumnName, string Default = "")
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToString(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// Like GetDate, this overload has no existence check, so an unknown column throws; the
        /// overload with a Default gives the debug-note fallback.
        /// </summary>
        public static System.Drawing.Color GetColor(this DataRow dr, string ColumnName)
        {
            return SafeDataCaster.ToColor(dr[ColumnName]);
        }

        public static System.Drawing.Color GetColor(this DataRow dr, string ColumnName, System.Drawing.Color Default)
        {
            if (dr.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToColor(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// Index-based overloads skip the existence check entirely: a bad index throws from the
        /// indexer, and only the cell conversion can fall back to Default.
        /// </summary>
        public static bool GetBool(this DataRow dr, int ColumnIndex, bool Default = false)
        {
            return SafeDataCaster.ToBool(dr[ColumnIndex], Default);
        }


        public static float GetFloat(this DataRow dr, int ColumnIndex, float Default = 0)
        {
            return SafeDataCaster.ToFloat(dr[ColumnIndex], Default);
        }

        public static Double GetDouble(this DataRow dr, int ColumnIndex, Double Default = 0)
        {
            return SafeDataCaster.ToDouble(dr[ColumnIndex], Default);
        }

        public static Date GetDate(this DataRow dr, int ColumnIndex)
        {
            return SafeDataCaster.ToDate(dr[ColumnIndex]);
        }

        public static DateTime GetDateTime(this DataRow dr, int ColumnIndex)
        {
            return SafeDataCaster.ToDateTime(dr[ColumnIndex]);
        }

        public static int GetInt(this DataRow dr, int ColumnIndex, int Default = 0)
        {
            return SafeDataCaster.ToInt(dr[ColumnIndex], Default);
        }

        public static long GetLong(this DataRow dr, int ColumnIndex, long Default = 0)
        {
            return SafeDataCaster.ToLong(dr[ColumnIndex], Default);
        }

        public static string GetString(this DataRow dr, int ColumnIndex, string Default = "")
        {
            return SafeDataCaster.ToString(dr[ColumnIndex], Default);
        }

        public static System.Drawing.Color GetColor(this DataRow dr, int ColumnIndex)
        {
            return SafeDataCaster.ToColor(dr[ColumnIndex]);
        }

        public static System.Drawing.Color GetColor(this DataRow dr, int ColumnIndex, System.Drawing.Color Default)
        {
            return SafeDataCaster.ToColor(dr[ColumnIndex], Default);
        }

        /// <summary>
        /// Builds one INSERT statement from the row's current values, listing every column in table
        /// order. For example, table T with Id (int) = 5 and Note (string) = it's gives INSERT INTO
        /// T ([Id], [Note]) values (5, 'it''s');
        /// </summary>
        public static string ScriptInsert(this System.Data.DataRow Row)
        {
            StringBuilder sb = new StringBuilder();

            // Column names are wrapped in square brackets, but the table name is inserted as it
            // stands.
            sb.AppendFormat("INSERT INTO {0} ([", Row.Table.TableName);

            // The first flag puts "], [" only between names, so the opening "([" above and the
            // "])" after the loop frame the whole list.
            bool first = true;
            foreach (DataColumn col in Row.Table.Columns)
            {
                if (first)
                    first = false;
                else
                    sb.Append("], [");

                sb.Append(col.ColumnName);
            }

            sb.Append("]) values (");

            // The values must line up with the names, so the same Columns collection is walked
            // again in the same order.
            first = true;
            foreach (DataColumn col in Row.Table.Columns)
            {
                // DBNull becomes NULL. Numeric columns are written unquoted in invariant culture.
                // DateTime columns are quoted as yyyy-MM-dd HH:mm, so seconds are dropped.
                // Everything else, bool and Guid included, is quoted with any single quotes
                // doubled.
                if (first)
                    first = false;
                else
                    sb.Append(", ");

                // Quote values if necessary
                if (Row[col.ColumnName] == DBNull.Value)
                    sb.Append("NULL");

                else if (col.IsNumeric())
                    sb.Append(Convert.ToString(Row[col.ColumnName], System.Globalization.CultureInfo.InvariantCulture));

                else if (col.IsDate())
                    sb.Append(string.Format("'{0:yyyy-MM-dd HH:mm}'", Row.GetDateTime(col.ColumnName)));
                else
                {
                    // Write string, replacing ' (single quote) with '' (2 single quotes) for SQL
                    sb.Append(string.Format("'{0}'", Row.GetString(col.ColumnName).Replace("'", "''")));
                }
            }

            // Closes the values list and terminates the statement with a semicolon.
            sb.Append(");");

            return sb.ToString();
        }

        #endregion
        #region Data RowView Methods

        /// <summary>
        /// The DataRowView readers mirror the DataRow ones, but they check columns on
        /// dr.DataView.Table, the table the view is built over.
        /// </summary>
        public static bool GetBool(this DataRowView dr, string ColumnName, bool Default = false)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToBool(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        public static float GetFloat(this DataRowView dr, string ColumnName, float Default = 0)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToFloat(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        public static Double GetDouble(this DataRowView dr, string ColumnName, Double Default = 0)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToDouble(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        public static Date GetDate(this DataRowView dr, string ColumnName)
        {
            return SafeDataCaster.ToDate(dr[ColumnName]);
        }

        public static DateTime GetDateTime(this DataRowView dr, string ColumnName)
        {
            return SafeDataCaster.ToDateTime(dr[ColumnName]);
        }

        public static int GetInt(this DataRowView dr, string ColumnName, int Default = 0)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToInt(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        public static long GetLong(this DataRowView dr, string ColumnName, long Default = 0)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToLong(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// Same as the DataRow GetUUID: it returns "" plus a debug note when the view's table has
        /// no UUID column.
        /// </summary>
        public static string GetUUID(this DataRowView dr)
        {
            return dr.GetString("UUID");
        }

        public static string GetString(this DataRowView dr, string ColumnName, string Default = "")
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToString(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        public static System.Drawing.Color GetColor(this DataRowView dr, string ColumnName)
        {
            return SafeDataCaster.ToColor(dr[ColumnName]);
        }

        public static System.Drawing.Color GetColor(this DataRowView dr, string ColumnName, System.Drawing.Color Default)
        {
            if (dr.DataView.Table.Columns.Contains(ColumnName))
            {
                return SafeDataCaster.ToColor(dr[ColumnName], Default);
            }
            else
            {
                Debug.Print("ERROR Getting column value.\r\n      Column '{0}' does not exist on {1}", ColumnName, dr.DataView.Table.TableName);
                return Default;
            }
        }

        /// <summary>
        /// The view's index overloads pass the index straight to the DataRowView indexer, with no
        /// range check of their own.
        /// </summary>
        public static bool GetBool(this DataRowView dr, int ColumnIndex, bool Default = false)
        {
            return SafeDataCaster.ToBool(dr[ColumnIndex], Default);
        }

        public static float GetFloat(this DataRowView dr, int ColumnIndex, float Default = 0)
        {
            return SafeDataCaster.ToFloat(dr[ColumnIndex], Default);
        }

        public static Double GetDouble(this DataRowView dr, int ColumnIndex, Double Default = 0)
        {
            return SafeDataCaster.ToDouble(dr[ColumnIndex], Default);
        }

        public static Date GetDate(this DataRowView dr, int ColumnIndex)
        {
            return SafeDataCaster.ToDate(dr[ColumnIndex]);
        }

        public static DateTime GetDateTime(this DataRowView dr, int ColumnIndex)
        {
            return SafeDataCaster.ToDateTime(dr[ColumnIndex]);
        }

        public static int GetInt(this DataRowView dr, int ColumnIndex, int Default = 0)
        {
            return SafeDataCaster.ToInt(dr[ColumnIndex], Default);
        }

        public static long GetLong(this DataRowView dr, int ColumnIndex, long Default = 0)
        {
            return SafeDataCaster.ToLong(dr[ColumnIndex], Default);
        }

        public static string GetString(this DataRowView dr, int ColumnIndex, string Default = "")
        {
            return SafeDataCaster.ToString(dr[ColumnIndex], Default);
        }

        public static System.Drawing.Color GetColor(this DataRowView dr, int ColumnIndex)
        {
            return SafeDataCaster.ToColor(dr[ColumnIndex]);
        }

        public static System.Drawing.Color GetColor(this DataRowView dr, int ColumnIndex, System.Drawing.Color Default)
        {
            return SafeDataCaster.ToColor(dr[ColumnIndex], Default);
        }
        #endregion

        /// <summary>
        /// Only these seven CLR types count as numeric. Unsigned types, sbyte and bool return
        /// false, so ScriptInsert quotes their values as text.
        /// </summary>
        public static bool IsNumeric(this DataColumn col)
        {
            if (col.DataType == typeof(float) ||
               col.DataType == typeof(double) ||
               col.DataType == typeof(decimal) ||
               col.DataType == typeof(byte) ||
               col.DataType == typeof(short) ||
               col.DataType == typeof(int) ||
               col.DataType == typeof(long))
                return true;
            else
                return false;
        }

        /// <summary>
        /// This is an exact match on DateTime, so DateTimeOffset columns or dates held in string
        /// columns return false and ScriptInsert quotes them as plain text.
        /// </summary>
        public static bool IsDate(this DataColumn col)
        {
            return (col.DataType == typeof(DateTime));
        }

        /// <summary>
        /// ScriptInsert does not consult this test; its final branch handles string columns along
        /// with every other non-numeric, non-date type.
        /// </summary>
        public static bool IsString(this DataColumn col)
        {
            return (col.DataType == typeof(string));
        }

        /// <summary>
        /// Lets callers test for a column before reading, which avoids the debug note the readers
        /// print for a missing column.
        /// </summary>
        public static bool ContainsColumn(this DataRow dr, string ColumnName)
        {
            return dr.Table.Columns.Contains(ColumnName);
        }

        public static bool ContainsColumn(this DataRowView dr, string ColumnName)
        {
            return dr.DataView.Table.Columns.Contains(ColumnName);
        }

        /// <summary>
        /// WriteXml with a schema is a DataSet method, so a table with no DataSet is first added to
        /// a new one. The table's name, column types and rows all go into the compressed stream.
        /// </summary>
        public static byte[] DataTableToCompressedByteArray(DataTable table)
        {
            // can't write schema unless the table is in a dataset, so temporarily create a dataset and add the table
            DataSet ds = null;
            if (table.DataSet == null)
            {
                ds = new DataSet();
                ds.Tables.Add(table);
            }
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // Closing zip before ms.ToArray flushes the final compressed block and the gzip
            // footer; ToArray still works after the GZipStream has closed the MemoryStream beneath
            // it.
            System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress);
            // This writes every table in table.DataSet. If the table already belongs to a DataSet
            // with several tables, its siblings are stored too, while
            // DataTableFromCompressedByteArray returns only the first.
            table.DataSet.WriteXml(zip, XmlWriteMode.WriteSchema);
            if (ds != null)
                ds.Tables.Remove(table);
            zip.Close();
            // convert to byte array and return
            byte[] data = ms.ToArray();
            ms.Close();
            return data;
        }
        /// <summary>
        /// Compressed counterpart to DataTableToCompressedByteArray using GZipStream
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataTable DataTableFromCompressedByteArray(byte[] data)
        {
            // Null input, such as a DBNull cell cast by GetDataTable, returns null before any
            // stream is opened.
            if (data == null)
                return null;

            System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
            System.IO.Compression.GZipStream z2 = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);

            DataSet ds = new DataSet();
            // ReadSchema takes column types from the embedded schema written by WriteSchema rather
            // than inferring them from the XML.
            ds.ReadXml(z2, XmlReadMode.ReadSchema);

            z2.Close();
            ms.Close();
            // Only the first table of the rebuilt DataSet is returned, and it still belongs to ds,
            // so adding it to another DataSet requires removing it from ds first.
            return ds.Tables[0];
        }

    }
}
