/*
 * Describes the fields a filter row can use and keeps them in a list keyed by field name. The
 * AddField overloads build a FilterField and store it under its Name, and the DataColumn overload
 * first picks a FieldTypes value from the column. Names are looked up by exact key and captions by
 * a case-insensitive scan. Clearing the list raises Cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace SYTAREX.UI.Graphite
{
    public class FilterField
    {
        /// <summary>
        /// Returns Name unchanged through a one-placeholder format; the list-operator branch of the
        /// row's where-clause builder uses it as the field placeholder.
        /// </summary>
        public string WhereName
        {
            get
            {
                return string.Format("{0}", Name);
            }
        }

        public string Caption = "";
        public string Name = "";
        public FieldTypes Type;
        public List<string> ListItems;

        /// <summary>
        /// Caption falls back to Name when none is given, and ListItems stays null unless passed
        /// in.
        /// </summary>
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

    }

    public class FilterFieldList : SortedDictionary<string, FilterField>
    {
        public event BasicEventHandler Cleared;

        /// <summary>
        /// Tests run in order, so the first match wins: DateTime gives DateInt, an integer column
        /// whose name contains "date" in any case gives DateType, bool gives Bool, other integer
        /// and floating types give Number, and anything else gives Text. For example, an Int32
        /// column named OrderDate becomes DateType, not Number.
        /// </summary>
        public FilterField AddField(DataColumn Column)
        {
            FieldTypes Type;
            if (Column.DataType == typeof(DateTime)) Type = FieldTypes.DateInt;
            else if (Column.ColumnName.ToLower().Contains("date") &&
                (Column.DataType == typeof(System.Int32) || Column.DataType == typeof(Int16) || Column.DataType == typeof(long)))
                Type = FieldTypes.DateType;
            else if (Column.DataType == typeof(bool)) Type = FieldTypes.Bool;
            else if (Column.DataType == typeof(Int32) || Column.DataType == typeof(Int16) || Column.DataType == typeof(System.Int32) || Column.DataType == typeof(long) || Column.DataType == typeof(Single) || Column.DataType == typeof(Double))
                Type = FieldTypes.Number;
            else Type = FieldTypes.Text;
            return this.AddField(Column.ColumnName, Type);

        }

        public FilterField AddField(string Name, FieldTypes Type)
        {
            FilterField F = new FilterField(Name, Type);
            // A duplicate name makes Add throw and the exception is swallowed, so the existing
            // entry stays and the new, unstored FilterField is still returned.
            try
            {
                this.Add(Name, F);
            }
            catch { }
            return F;
        }
        public FilterField AddField(string Name, string Caption, FieldTypes Type)
        {
            FilterField F = new FilterField(Name, Caption, Type);
            try
            {
                this.Add(Name, F);
            }
            catch { }
            return F;
        }
        public FilterField AddField(string Name, FieldTypes Type, List<string> ListItems)
        {
            FilterField F = new FilterField(Name, Type, ListItems);
            try
            {
                this.Add(Name, F);
            }
            catch { }
            return F;
        }
        public FilterField AddField(string Name, string Caption, FieldTypes Type, List<string> ListItems)
        {
            FilterField F = new FilterField(Name, Caption, Type, ListItems);
            try
            {
                this.Add(Name, F);
            }
            catch { }
            return F;
        }

        /// <summary>
        /// Returns null rather than throwing when the name is not a key.
        /// </summary>
        public FilterField GetFieldInfoByName(string FieldName)
        {
            if (this.ContainsKey(FieldName))
                return this[FieldName];

            return null;
        }
        /// <summary>
        /// Case-insensitive match; if captions repeat, the first in key order wins, and null comes
        /// back when none match.
        /// </summary>
        public FilterField GetFieldInfoByCaption(string Caption)
        {
            foreach (FilterField F in this.Values)
            {
                if (string.Compare(F.Caption, Caption, true) == 0)
                    return F;
            }
            return null;
        }

        /// <summary>
        /// Hides the base Clear, so Cleared fires only when the call goes through a FilterFieldList
        /// reference.
        /// </summary>
        new public void Clear()
        {
            base.Clear();
            if (Cleared != null) Cleared();
        }

    }
}
