using System;
using System.Globalization;
using SYTAREX.Services;

namespace SYTAREX
{
    public static class Extensions
    {
        /// <summary>
        /// The week number of the current culture's calendar, weeks starting on Monday and the
        /// first week being the first with four days of the year.
        /// </summary>
        public static int WeekOfYear(this DateTime value)
        {
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(value, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Splits "key=value" at the first separator; without one the whole text is the key and
        /// the value is empty.
        /// </summary>
        public static void ParseKey(this string line, ref string key, ref string value, string separator)
        {
            int index = line.IndexOf(separator, StringComparison.Ordinal);
            key = index < 0 ? line : line.Substring(0, index);
            value = index < 0 ? "" : line.Substring(index + separator.Length);
        }

        public static string TrimCRLF(this string text)
        {
            return text.Trim('\r', '\n');
        }

        public static bool Contains(this string text, string value, bool IgnoreCase)
        {
            return text.IndexOf(value, IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0;
        }

        public static DateTime ToDateTime(this object value)
        {
            return SafeDataCaster.ToDateTime(value);
        }
    }
}
