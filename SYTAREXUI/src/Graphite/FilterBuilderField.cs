/*
 * Describes one filterable field: the Name used in conditions, a display Caption, its FieldTypes
 * value and optional fixed list choices. A null ListItems keeps the empty list the field starts
 * with.
 */
using System;
using System.Collections.Generic;
namespace SYTAREX.UI.Graphite
{
    public class FilterBuilderField
    {
        public string Name = "";

        public string Caption = "";

        public FieldTypes Type;

        public List<string> ListItems = new List<string>();

        public FilterBuilderField(string Name, FieldTypes Type, List<string> ListItems = null)
        {
            this.Name = Name;
            this.Caption = Name;
            this.Type = Type;
            if (ListItems != null)
            {
                this.ListItems = ListItems;
            }
        }

        public FilterBuilderField(string Name, string Caption, FieldTypes Type, List<string> ListItems = null)
        {
            this.Name = Name;
            this.Caption = Caption;
            this.Type = Type;
            if (ListItems != null)
            {
                this.ListItems = ListItems;
            }
        }

        /// <summary>
        /// A name that contains a space and does not already start with "[" comes back wrapped in
        /// brackets, "Order Date" as "[Order Date]"; Name itself stays as it is, and names without
        /// spaces come back unchanged.
        /// </summary>
        public string WhereName
        {
            get
            {
                if (Name.Contains(" ") && !Name.StartsWith("["))
                    return string.Format("[{0}]", Name);

                return string.Format("{0}", Name);
            }
        }
    }
}
