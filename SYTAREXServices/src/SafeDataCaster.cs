/*
 * Converts loosely typed values, such as DataRow cells that may be null or DBNull, into strings,
 * numbers, booleans, colours and dates, returning a default instead of throwing. Each To method
 * checks null and DBNull first and returns a value of the target type unchanged. Otherwise it
 * parses Value.ToString(), and a catch maps any failure to the fallback. Colours are packed
 * integers, and dates are yyyyMMdd integers.
 */
using System;
using System.Data;
using System.Drawing;

namespace SYTAREX.Services
{
    public static class SafeDataCaster
    {

        /// <summary>
        /// A missing column gives null, while an existing column may hold DBNull; the To methods
        /// treat both as missing.
        /// </summary>
        public static object GetColumnValue(DataRow dr, string Col)

        {
            if (dr.Table.Columns.Contains(Col))
                return dr[Col];
            return null;
        }

        public static object GetColumnValue(DataRowView dr, string Col)
        {
            if (dr.DataView.Table.Columns.Contains(Col))
                return dr[Col];
            return null;
        }

        /// <summary>
        /// Non-null values are trimmed, so "  abc " becomes "abc".
        /// </summary>
        public static string ToString(object Value, string Default = "")
        {
            try
            {
                if (Value is DBNull || Value == null)
                    return Default;
                else
                    return Value.ToString().Trim();
            }
            catch
            {
                return Default;
            }
        }

        public static float ToFloat(object Value, float Default = 0)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is float)
                    return (float)Value;
                else
                {
                    // Only the exact empty string short-circuits here. Whitespace or unparsable
                    // text reaches float.Parse, which uses the current culture, and the catch
                    // returns Default.
                    if (Value as string == "")
                        return Default;
                    return float.Parse(Value.ToString());
                }
            }
            catch
            {
                return Default;
            }
        }

        public static decimal ToDecimal(object Value, decimal Default = 0)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is decimal)
                    return (decimal)Value;
                else
                {
                    if (Value as string == "")
                        return Default;
                    return decimal.Parse(Value.ToString());
                }
            }
            catch
            {
                return Default;
            }
        }

        public static long ToLong(object Value, long Default = 0)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is long)
                    return (long)Value;
                else if (Value is short)
                    return (short)Value;
                else
                {
                    if (Value as string == "")
                        return Default;
                    return long.Parse(Value.ToString());
                }
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// Int64 values are narrowed with an unchecked cast, keeping the low 32 bits. Other types,
        /// such as decimal or string, go through int.Parse on their text, so "12.5" gives Default.
        /// </summary>
        public static int ToInt(object Value, int Default = 0)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is int)
                    return (int)Value;
                else if (Value is short)
                    return (short)Value;
                else if (Value is Int16)
                    return (Int16)Value;
                else if (Value is Int32)
                    return (int)(Int32)Value;
                else if (Value is Int64)
                    return (int)(Int64)Value;
                else if (Value.ToString().Length == 0)
                    return Default;
                else
                {
                    if (Value as string == "")
                        return Default;
                    return int.Parse(Value.ToString());
                }

            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// Int16, Int32 and Int64 count as integers; byte, unsigned types and decimal do not.
        /// </summary>
        public static bool IsInt(object Value)
        {
            return (Value is Int64 || Value is Int32 || Value is Int16 || Value is int || Value is long);
        }

        public static bool IsInt(Type Value)
        {
            return (Value == typeof(Int64) || Value == typeof(Int32) || Value == typeof(Int16) || Value == typeof(int) || Value == typeof(long));
        }

        public static double ToDouble(object Value, double Default = 0)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is Double || Value is double)
                    return (Double)Value;
                else
                {
                    if (Value as string == "")
                        return Default;
                    return double.Parse(Value.ToString());
                }
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// Integers are true only when positive, so -1 is false. Text is trimmed and judged by its
        /// first character, so "10" is true and "0.5" is false; any other text must be "true" or
        /// "false" in any letter case.
        /// </summary>
        public static bool ToBool(object Value, bool Default = false)
        {
            try
            {
                if (Value == null || Value is DBNull)
                    return Default;
                else if (Value is bool || Value is Boolean)
                    return (bool)Value;
                else if (Value is long)
                    return (long)Value > 0;
                else if (Value is int)
                    return (int)Value > 0;
                else
                {
                    string VStr = Value.ToString().Trim();
                    if (VStr.Length == 0)
                        return Default;
                    if (VStr[0] == '0') return false;
                    if (VStr[0] == '1') return true;
                    return bool.Parse(Value.ToString());
                }
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// Integers pass through ToInt to the int overload of UIntToColor, so the top byte is
        /// dropped and the colour is opaque. Strings and other types give Color.Empty.
        /// </summary>
        public static Color ToColor(object Value)
        {
            if (Value == null || Value is DBNull)
                return Color.Empty;
            if (Value is Color)
                return (Color)Value;
            if (IsInt(Value))
                return UIntToColor(ToInt(Value));
            return Color.Empty;
        }

        /// <summary>
        /// Unlike the one-argument overload, null and DBNull reach Default, since neither is a
        /// Color nor an integer.
        /// </summary>
        public static Color ToColor(object Value, Color Default)
        {
            if (Value is Color)
                return (Color)Value;
            if (IsInt(Value))
                return UIntToColor(ToInt(Value));
            return Default;
        }

        /// <summary>
        /// Red is in the low byte: 0x563412 gives red 0x12, green 0x34 and blue 0x56. Bits above 23
        /// are ignored.
        /// </summary>
        public static Color ToColorVB(object Value)
        {
            if (IsInt(Value))
            {
                int I = ToInt(Value);
                byte R = (byte)I;
                byte G = (byte)((I >> 8));
                byte B = (byte)((I >> 16));
                return Color.FromArgb(R, G, B);
            }
            else
                return Color.Empty;
        }

        public static Date ToDate(object Value)
        {
            return (Date)ToDateTime(Value);
        }

        /// <summary>
        /// Only DateTime and integer values convert; strings are not parsed and give
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(object Value)
        {
            if (Value is DateTime)
                return (DateTime)Value;
            if (IsInt(Value))
                return DateFromValue(ToInt(Value));
            return DateTime.MinValue;
        }

        /// <summary>
        /// The decimal digits read yyyyMMdd, and the time of day is dropped.
        /// </summary>
        public static int DateToValue(DateTime value)
        {
            return int.Parse(value.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Padding on the left to eight digits ensures there are always eight characters to slice:
        /// digits 1–4 are the year, 5–6 the month and 7–8 the day. A value such as 5 pads to
        /// "00000005", giving year 0, and the DateTime constructor throws.
        /// </summary>
        public static DateTime DateFromValue(int value)
        {
            string ValueGo = value.ToString("00000000");
            int Year = int.Parse(ValueGo.Substring(0, 4));
            int Month = int.Parse(ValueGo.Substring(4, 2));
            int Day = int.Parse(ValueGo.Substring(6, 2));
            return new DateTime(Year, Month, Day);
        }

        /// <summary>
        /// Alpha, red, green and blue go into bits 24–31, 16–23, 8–15 and 0–7; UIntToColor(uint)
        /// reverses this.
        /// </summary>
        public static uint ColorToUInt(Color color)
        {
            return (uint)((color.A << 24) | (color.R << 16) |
                (color.G << 8) | (color.B << 0));
        }

        /// <summary>
        /// This is the inverse of ToColorVB: red goes in the low byte, blue in bits 16–23, and
        /// alpha is dropped.
        /// </summary>
        public static int ColorToVBInt(Color color)
        {
            return (int)((color.R) | (color.G << 8) | (color.B << 16));
        }

        public static Color UIntToColor(uint color)
        {
            var a = (byte)(color >> 24);
            var r = (byte)(color >> 16);
            var g = (byte)(color >> 8);
            var b = (byte)(color >> 0);
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Bits 24–31 are ignored and the colour is opaque, so 0x00FF8040 and 0x7FFF8040 both give
        /// red 0xFF, green 0x80 and blue 0x40.
        /// </summary>
        public static Color UIntToColor(int color)
        {
            var r = (byte)(color >> 16);
            var g = (byte)(color >> 8);
            var b = (byte)(color >> 0);
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Null and DBNull become an empty string, so two missing values compare equal and a
        /// missing value never equals a present one. Comparison is to the second; milliseconds are
        /// ignored.
        /// </summary>
        public static bool DateTimeSame(object Date1, object Date2)
        {
            string V1 = "";
            string V2 = "";
            if (Date1 != null && Date1 != DBNull.Value)
            {
                V1 = ToDateTime(Date1).ToString("yyyyMMddHHmmss");
            }
            if (Date2 != null && Date2 != DBNull.Value)
            {
                V2 = ToDateTime(Date2).ToString("yyyyMMddHHmmss");
            }
            return String.Compare(V1, V2) == 0;
        }

        /// <summary>
        /// It follows the same rule as DateTimeSame but formats each value through ToDate with the
        /// yyyyMMdd pattern.
        /// </summary>
        public static bool DateSame(object Date1, object Date2)
        {
            string V1 = "";
            string V2 = "";
            if (Date1 != null && Date1 != DBNull.Value)
            {
                V1 = ToDate(Date1).ToString("yyyyMMdd");
            }
            if (Date2 != null && Date2 != DBNull.Value)
            {
                V2 = ToDate(Date2).ToString("yyyyMMdd");
            }
            return String.Compare(V1, V2) == 0;
        }

    }
}
