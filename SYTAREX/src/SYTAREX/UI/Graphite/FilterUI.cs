/*
 * Describes the fields a user can filter on. Each FilterField pairs a name with a display caption,
 * a FieldTypes kind and an optional list of choices. FilterFieldList keeps these fields sorted by
 * name and can work out a field's kind from a DataColumn's type and column name. When a name is
 * already present, the first field added under it stays in the list. Clearing the list raises
 * Cleared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public class FilterField
    {
        /// <summary>
        /// When no caption is given, the constructors set Caption to Name.
        /// </summary>
        public string Caption = "";
        public string Name = "";
        public FieldTypes Type;

        /// <summary>
        /// Stays null unless a constructor that takes a list is used.
        /// </summary>
        public List<string> ListItems;

        public FilterField(string Name, FieldTypes Type)
        {
            this.Name = Name;
            this.Caption = Name;
            this.Type = Type;
        }

        public FilterField(string Name, string Caption, FieldTypes Type)
        {
            this.Name = Name;
            this.Caption = Caption;
            this.Type = Type;
        }

        public FilterField(string Name, FieldTypes Type, List<string> ListItems)
        {
            this.Name = Name;
            this.Caption = Name;
            this.Type = Type;
            this.ListItems = ListItems;
        }

        public FilterField(string Name, string Caption, FieldTypes Type, List<string> ListItems)
        {
            this.Name = Name;
            this.Caption = Caption;
            this.Type = Type;
            this.ListItems = ListItems;
        }

        public string WhereName
        {
            // Returns Name as it is, and gives an empty string when Name is null.
            get { return string.Format("{0}", Name); }
        }

    }

    /// <summary>
    /// Keys are field names compared case-sensitively, while caption lookup below ignores case.
    /// </summary>
    public class FilterFieldList : SortedDictionary<string, FilterField>
    {
        public event BasicEventHandler Cleared;

        public FilterField AddField(DataColumn Column)
        {
            FieldTypes t;

            // The order of the checks matters. An int, short or long column whose name contains
            // "date" in any case becomes DateType before the Number check is reached. For example,
            // int "StartDate" gives DateType, while int "Count" gives Number. Types not listed,
            // such as decimal, fall through to Text.
            if (Column.DataType == typeof(DateTime))
            {
                t = FieldTypes.DateInt;
            }

            else if ((Column.ColumnName.ToLower().Contains("date")) && (
                (Column.DataType == typeof(Int16)) || (Column.DataType == typeof(long)) || (Column.DataType == typeof(int))))
            {
                t = FieldTypes.DateType;
            }

            else if (Column.DataType == typeof(bool))
            {
                t = FieldTypes.Bool;
            }

            else if ((Column.DataType == typeof(Int16)) || (Column.DataType == typeof(short)) || (Column.DataType == typeof(int))
                || (Column.DataType == typeof(Int64)) || (Column.DataType == typeof(float)) || (Column.DataType == typeof(double)))
            {
                t = FieldTypes.Number;
            }

            else
            {
                t = FieldTypes.Text;
            }

            return AddField(Column.ColumnName, t);
        }

        public FilterField AddField(string Name, FieldTypes Type)
        {
            FilterField f;
            f = new FilterField(Name, Type);
            try
            {
                // A duplicate or null name makes Add throw, and the exception is swallowed. The
                // existing entry then stays, and the returned field is not in the list.
                this.Add(Name, f);
            }
            catch
            { }
            return f;
        }

        public FilterField AddField(string Name, string Caption, FieldTypes Type)
        {
            FilterField f;
            f = new FilterField(Name, Caption, Type);
            try
            {
                this.Add(Name, f);
            }
            catch
            { }
            return f;
        }

        public FilterField AddField(string Name, FieldTypes Type, List<string> ListItems)
        {
            FilterField f;
            f = new FilterField(Name, Type, ListItems);
            try
            {
                this.Add(Name, f);
            }
            catch
            { }
            return f;
        }

        public FilterField AddField(string Name, string Caption, FieldTypes Type, List<string> ListItems)
        {
            FilterField f;
            f = new FilterField(Name, Caption, Type, ListItems);
            try
            {
                this.Add(Name, f);
            }
            catch
            { }
            return f;
        }

        public FilterField GetFieldInfoByName(string FieldName)
        {
            // Gives null for a missing name instead of throwing.
            if (this.ContainsKey(FieldName))
            {
                return this[FieldName];
            }

            else return null;
        }

        public FilterField GetFieldInfoByCaption(string Caption)
        {
            // Scans the values in key order, so the first matching caption wins when captions
            // repeat.
            foreach (FilterField fs in this.Values)
            {
                if (string.Compare(fs.Caption, Caption, true) == 0)
                {
                    return fs;
                }
            }

            return null;
        }

        /// <summary>
        /// Hides the base Clear, so a call made through a SortedDictionary reference does not raise
        /// Cleared.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            if (Cleared != null) Cleared();
        }
    }
}
