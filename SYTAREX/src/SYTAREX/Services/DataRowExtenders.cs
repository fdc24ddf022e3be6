using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SYTAREX.Services
{
	/// <summary>
	/// Typed readers over DataRow and DataRowView that fall back to a caller default instead of
	/// throwing when a column is absent; conversion of the cell value itself is left to
	/// SafeDataCaster.
	/// </summary>
	public static class DataRowExtenders
	{
		public static string GetUUID(this DataRow dr)
		{
			return GetString(dr, "UUID");
		}
		/// <summary>
		/// Name-based readers check the column first, so a missing column returns Default rather
		/// than raising an ArgumentException from the indexer.
		/// </summary>
		public static bool GetBool(this DataRow dr, string ColumnName, bool Default = false)
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToBool(dr[ColumnName], Default);
			}
			return Default;
		}
		public static float GetFloat(this DataRow dr, string ColumnName, float Default = 0)
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToFloat(dr[ColumnName], Default);
			}
			return Default;
		}
		public static double GetDouble(this DataRow dr, string ColumnName, double Default = 0)
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToDouble(dr[ColumnName], Default);
			}
			return Default;
		}
		/// <summary>
		/// Unlike the other name-based readers this has no column check and no default, so a
		/// missing column throws from the row indexer.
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
			return Default;
		}
		public static long GetLong(this DataRow dr, string ColumnName, long Default = 0)
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToLong(dr[ColumnName], Default);
			}
			return Default;
		}
		public static string GetString(this DataRow dr, string ColumnName, string Default = "")
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToString(dr[ColumnName], Default);
			}
			return Default;
		}
		/// <summary>
		/// This overload indexes the row directly, so a missing column throws; the overload taking
		/// a Color default checks the column first.
		/// </summary>
		public static Color GetColor(this DataRow dr, string ColumnName)
		{
			return SafeDataCaster.ToColor(dr[ColumnName]);
		}
		public static Color GetColor(this DataRow dr, string ColumnName, Color Default)
		{
			if (dr.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToColor(dr[ColumnName], Default);
			}
			return Default;
		}
		/// <summary>
		/// Index-based readers do no range check, so an index outside the column count throws from
		/// the row indexer.
		/// </summary>
		public static bool GetBool(this DataRow dr, int ColumnIndex, bool Default = false)
		{
			return SafeDataCaster.ToBool(dr[ColumnIndex], Default);
		}
		public static float GetFloat(this DataRow dr, int ColumnIndex, float Default = 0)
		{
			return SafeDataCaster.ToFloat(dr[ColumnIndex], Default);
		}
		public static double GetDouble(this DataRow dr, int ColumnIndex, double Default = 0)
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
		public static Color GetColor(this DataRow dr, int ColumnIndex)
		{
			return SafeDataCaster.ToColor(dr[ColumnIndex]);
		}
		public static Color GetColor(this DataRow dr, int ColumnIndex, Color Default)
		{
			return SafeDataCaster.ToColor(dr[ColumnIndex], Default);
		}
		/// <summary>
		/// Builds one INSERT statement from the row's table name, every column name in table order
		/// and the row's values in the same order.
		/// </summary>
		public static string ScriptInsert(this DataRow Row)
		{
			StringBuilder TemSB = new StringBuilder();
			// The table name is inserted as it stands, with no brackets or escaping, while each
			// column name is wrapped in square brackets.
			TemSB.AppendFormat("INSERT INTO {0} ([", Row.Table.TableName);
			bool First = true;
			foreach (DataColumn Col in Row.Table.Columns)
			{
				if (First)
				{
					First = false;
				}
				else
				{
					TemSB.Append("], [");
				}
				TemSB.Append(Col.ColumnName);
			}
			TemSB.Append("]) values (");
			First = true;
			// Values are written in the same column order as the name list, which keeps each value
			// lined up with its column.
			foreach (DataColumn Col in Row.Table.Columns)
			{
				if (First)
				{
					First = false;
				}
				else
				{
					TemSB.Append(", ");
				}

				// DBNull is tested before the type checks so that a null cell in any column type
				// is written as the NULL keyword.
				if (Row[Col.ColumnName] == System.DBNull.Value)
				{
					TemSB.Append("NULL");
				}
				else if (Col.IsNumeric())
				{
					// Numeric values go in unquoted, exactly as SafeDataCaster.ToString renders
					// them, so that text must form a valid SQL number.
					TemSB.Append(Row.GetString(Col.ColumnName));
				}
				else if (Col.IsDate())
				{
					// Dates keep only minutes; seconds and fractions are dropped, so 2021-03-04
					// 10:15:59 is written as '2021-03-04 10:15'.
					TemSB.Append(string.Format("'{0:yyyy-MM-dd HH:mm}'", Row.GetDateTime(Col.ColumnName)));
				}
				else
				{
					// Any other type is written as a quoted literal, with each single quote
					// doubled so it ends up inside the literal: O'Brien becomes 'O''Brien'.
					TemSB.Append(string.Format("'{0}'", Row.GetString(Col.ColumnName).Replace("'", "''")));
				}
			}
			TemSB.Append(");");
			return TemSB.ToString();
		}

		public static bool GetBool(this DataRowView dr, string ColumnName, bool Default = false)
		{
			if (dr.DataView.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToBool(dr[ColumnName], Default);
			}
			return Default;
		}
		public static float GetFloat(this DataRowView dr, string ColumnName, float Default = 0)
		{
			if (dr.DataView.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToFloat(dr[ColumnName], Default);
			}
			return Default;
		}
		public static double GetDouble(this DataRowView dr, string ColumnName, double Default = 0)
		{
			if (dr.DataView.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToDouble(dr[ColumnName], Default);
			}
			return Default;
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
			return Default;
		}
		public static long GetLong(this DataRowView dr, string ColumnName, long Default = 0)
		{
			if (dr.DataView.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToLong(dr[ColumnName], Default);
			}
			return Default;
		}

		public static string GetUUID(this DataRowView dr)
		{
			return GetString(dr, "UUID");
		}
		public static string GetString(this DataRowView dr, string ColumnName, string Default = "")
		{
			if (dr.DataView.Table.Columns.Contains(ColumnName))
			{
				return SafeDataCaster.ToString(dr[ColumnName], Default);
			}
			return Default;
		}
		public static Color GetColor(this DataRowView dr, string ColumnName)
		{
			return SafeDataCaster.ToColor(dr[ColumnName]);
		}
		/// <summary>
		/// Unlike the DataRow version this does not check that the column exists, so a missing
		/// column throws instead of returning Default.
		/// </summary>
		public static Color GetColor(this DataRowView dr, string ColumnName, Color Default)
		{
			return SafeDataCaster.ToColor(dr[ColumnName], Default);
		}

		public static bool GetBool(this DataRowView dr, int ColumnIndex, bool Default = false)
		{
			return SafeDataCaster.ToBool(dr[ColumnIndex], Default);
		}
		public static float GetFloat(this DataRowView dr, int ColumnIndex, float Default = 0)
		{
			return SafeDataCaster.ToFloat(dr[ColumnIndex], Default);
		}
		public static double GetDouble(this DataRowView dr, int ColumnIndex, double Default = 0)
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
		public static Color GetColor(this DataRowView dr, int ColumnIndex)
		{
			return SafeDataCaster.ToColor(dr[ColumnIndex]);
		}
		public static Color GetColor(this DataRowView dr, int ColumnIndex, Color Default)
		{
			return SafeDataCaster.ToColor(dr[ColumnIndex], Default);
		}

		/// <summary>
		/// Only these seven types count as numeric; for example, uint, ulong, sbyte and ushort
		/// columns fall through to the quoted-string branch of ScriptInsert.
		/// </summary>
		public static bool IsNumeric(this DataColumn col)	{ return (col.DataType == typeof(float)
																	|| col.DataType == typeof(double)
																	|| col.DataType == typeof(decimal)
																	|| col.DataType == typeof(byte)
																	|| col.DataType == typeof(short)
																	|| col.DataType == typeof(int)
																	|| col.DataType == typeof(long));
		}

		public static bool IsDate(this DataColumn col) { return (col.DataType == typeof(DateTime)); }
		public static bool IsString(this DataColumn col) { return (col.DataType == typeof(string)); }
	}
}
