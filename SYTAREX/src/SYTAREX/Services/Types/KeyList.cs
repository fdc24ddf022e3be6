/*
 * Holds key strings that can be read or written as one comma-separated string, and renders them as
 * a quoted, parenthesised list for an SQL IN clause.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;

#endregion

namespace SYTAREX.Services.Types
{
    /// <summary>
    /// Simple List<string> for managing lists of keys
    /// </summary>
    public class KeyList : List<string>
    {
        /// <summary>
        /// Key list can be referenced as a CSV string.
        /// </summary>
        public string KeyListString
        {
            // Setting clears the list first, and null leaves it empty. Empty items are skipped, so
            // "a,,b" gives two keys. Items are not trimmed, so "a, b" keeps " b".
            set
            {
                this.Clear();

                if (value == null)
                    return;

                foreach (string item in value.Split(new char[] { ',' }))
                {
                    if (item.Length > 0)
                        this.Add(item);
                }
            }
            get
            {
                return (string.Join(",", this.ToArray()));
            }
        }

        public string SQLIN()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in this)
            {
                if (sb.Length > 0)
                    sb.Append(",");
                // Single quotes are doubled: "a" and "o'k" give ('a','o''k'), and an empty list
                // gives ().
                sb.AppendFormat("'{0}'", s == null ? null : s.Replace("'", "''"));
            }

            return string.Format("({0})", sb);
        }
    }
}
