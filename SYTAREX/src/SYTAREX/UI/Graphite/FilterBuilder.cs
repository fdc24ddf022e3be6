using SYTAREX.Services;
using SYTAREX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// Dynamic SQL Filter Builder Component
    /// </summary>
    public class FilterBuilder : UserControl
    {
        private const string XML_NODE_NAME = "FilterBuilderCriteria";

        internal Dictionary<string, FilterBuilderField> _colFields = new Dictionary<string, FilterBuilderField>();

        /// <summary>
        /// Event is raised when any value in filter is changed
        /// </summary>
        public event SimpleEventHandler Changed;

        /// <summary>
        /// Occurs when the enter key is pressed while the focus is in any of the filter controls
        /// </summary>
        public event SimpleEventHandler EnterPressed;

        /// <summary>
        /// Event is raised when height of the filter area is changed
        /// </summary>
        public event SimpleEventHandler FilterHightChanged;

        public FilterBuilder() {
            InitializeComponent();
            
            _docOperators = new XmlDocument();
            _docOperators.LoadXml(Resources.OperatorsXML);

            // ClearCriteria creates the add-new row; UpdateListState and FilterHeight dereference
            // it, so the constructor must run this before any criteria are added.
            ClearCriteria();
        }

        private void InitializeComponent() {
            this.SuspendLayout();

            this.BackColor = Color.Silver;
            this.Name = "FilterBuilder";
            this.Padding = new Padding(1);
            this.Size = new Size(1011, 150);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing) {
            // Passing Disposing true clears the children without creating a new add-new row on a
            // control being torn down.
            ClearCriteria(Disposing: true);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns StackLayoutEngine that arranges the control's children in a stack from top to bottom
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine {
            get {
                if (_layoutEngine == null) {
                    _layoutEngine = new StackLayoutEngine();
                }
                return _layoutEngine;
            }
        }
        private System.Windows.Forms.Layout.LayoutEngine _layoutEngine;

        /// <summary>
        /// Adds new field to the list of available fields
        /// </summary>
        /// <param name="Column">The column to get the field information from. If nothing is provided for the caption, the column name is used there as well.</param>
        /// <param name="Caption">The display name for the field in the filter window</param>
        /// <returns>The new created FilterBuilderField object</returns>
        public FilterBuilderField AddField(DataColumn Column, string Caption = "") {
            FieldTypes vtyFieldType;

            // DateTime wins first; integer columns whose name contains "date" in any case are
            // treated as dates stored as integers, before the plain numeric check.
            if (Column.DataType == typeof(DateTime)) {
                vtyFieldType = FieldTypes.DateType;
            } else if (Column.ColumnName.ToLower().Contains("date") && (Column.DataType == typeof(Int32) | Column.DataType == typeof(Int16) | Column.DataType == typeof(Int32) | Column.DataType == typeof(Int64))) {
                vtyFieldType = FieldTypes.DateInt;
            } else if (Column.DataType == typeof(bool)) {
                vtyFieldType = FieldTypes.Bool;
            } else if (Column.DataType == typeof(Int32) | Column.DataType == typeof(Int16)| Column.DataType == typeof(Int32) | Column.DataType == typeof(Int64) | Column.DataType == typeof(Single) | Column.DataType == typeof(Double)) {
                vtyFieldType = FieldTypes.Number;
            } else {
                vtyFieldType = FieldTypes.Text;
            }

            return AddField(Column.ColumnName, vtyFieldType, Caption, null);
        }

        /// <summary>
        /// Adds new field to the list of available fields
        /// </summary>
        /// <param name="Name">Name of the field, which is used in the WHERE clause when the filter is generated</param>
        /// <param name="Type">The type of the field, which is used to properly display and format the value</param>
        /// <param name="Caption">The display name for the field in the filter window</param>
        /// <param name="ListItems">Only used for fields of FieldType = List, provides the items for the drop down list of the field</param>
        /// <returns>The new created FilterBuilderField object</returns>
        public FilterBuilderField AddField(string Name, FieldTypes Type = FieldTypes.Text, string Caption = "", List<string> ListItems = null) {
            // An empty caption falls back to the field name.
            if (Caption.Length == 0) {
                Caption = Name;
            }
            FilterBuilderField NewField = new FilterBuilderField(Name, Caption, Type, ListItems);
            // Dictionary.Add throws ArgumentException if a field with the same name was already
            // added.
            _colFields.Add(NewField.Name, NewField);
            return NewField;
        }

        /// <summary>
        /// Returns a collection of FilterBuilderField that are not yet used in a filter criterion.
        /// </summary>
        /// <returns></returns>
        internal List<FilterBuilderField> GetAvailableFields() {
            List<FilterBuilderField> list = new List<FilterBuilderField>();
            foreach (FilterBuilderField field in _colFields.Values) {
                if (!FieldInUse(field)) {
                    list.Add(field);
                }
            }
            return list;
        }

        /// <summary>
        /// Determines if a given field is currently used in a filter criterion
        /// </summary>
        /// <param name="Field">Field to check for</param>
        /// <returns>True if the field is in use. False if not.</returns>
        internal bool FieldInUse(FilterBuilderField Field) {
            // The add-new row has a null Field, so it never matches a real field.
            foreach(FilterBuilderItem item in this.Controls) {
                if (item.Field == Field) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all previously defined filter fields
        /// </summary>
        public void ClearFields() {
            _colFields.Clear();
        }

        /// <summary>
        /// Adds a criteria section based on the given field
        /// </summary>
        /// <param name="Field">Field Object which is used to get the filter fields and types from</param>
        /// <returns>Filter Item which defines that single filter criteria part</returns>
        public FilterBuilderItem AddCriteria(FilterBuilderField Field) {
            FilterBuilderItem NewItem = new FilterBuilderItem(this, Field);
            this.Controls.Add(NewItem);
            UpdateListState();
            NewItem.Focus();
            return NewItem;
        }

        /// <summary>
        /// Adds a criteria section based on the given field name
        /// </summary>
        /// <param name="FieldName">Name of the filter field, only works for fields with own name</param>
        /// <returns>Filter Item which defines that single filter criteria part</returns>
        public FilterBuilderItem AddCriteria(string FieldName) {
            // Returns null both for an unknown name and for a field already in use, so callers
            // must check for null.
            if (_colFields.TryGetValue(FieldName, out var Field)) {
                FilterBuilderItem NewItem = new FilterBuilderItem(this, Field);
                foreach (FilterBuilderItem UsedItem in this.Controls) {
                    if((UsedItem.FieldName == NewItem.FieldName)) {
                        // Dont Add if field is already in use
                        return null;
                    }
                }
                this.Controls.Add(NewItem);
                UpdateListState();
                return NewItem;
            }
            return null;
        }

        /// <summary> Adds a criteria section based on the given XML node </summary>
        /// <param name="node">Node is expected that to be an CriteriaCtrl section</param>
        /// <returns>Filter Item which defines that single filter criteria part</returns>
        public FilterBuilderItem AddCriteria(XmlElement node) {
            FilterBuilderField Field;

            if (_colFields.TryGetValue(node.GetAttribute("FieldName"), out Field)) {
                FilterBuilderItem NewItem = new FilterBuilderItem(this, Field);
                NewItem.XmlLoad(node);
                this.Controls.Add(NewItem);
                UpdateListState();
                return NewItem;
            }
            return null;
        }

        /// <summary>Manually inserts a value into a filter field</summary>
        /// <param name="fieldName">: The field name</param>
        /// <param name="fieldValue">: The field Value</param>
        /// <returns>True when successful. False if the Field Name is misspelled. </returns>
        public bool SetCriteria(string fieldName, string fieldValue) {
            if (!_colFields.ContainsKey(fieldName)) return false;
            FilterBuilderField Field = _colFields[fieldName];
            // This overload does not check whether the field is already in use, so repeated calls
            // add duplicate rows for one field.
            var theItem = AddCriteria(Field);
            theItem.Value = fieldValue;
            return true;
        }

        /// <summary>
        /// Manually removes a criteria section that was added via AddCriteria()
        /// </summary>
        /// <param name="filterBuilderItem"></param>
        public void RemoveCriteria(FilterBuilderItem filterBuilderItem) {
            this.Controls.Remove(filterBuilderItem);
            UpdateListState();
            RaiseChanged();
        }

        private FilterBuilderItem _itemAddNew;

        /// <summary>
        /// Should be called everytime the UI is changed.
        /// </summary>
        public void UpdateListState() {
            // SendToBack moves the add-new row to the last stacked position so it renders below
            // every criterion.
            _itemAddNew.SendToBack();
            // The add-new row is itself a child control, so Count - 1 is the number of real
            // criteria; the row stays visible only while some field is still unused.
            _itemAddNew.Visible = (this.Controls.Count - 1) < _colFields.Count;
            RaiseFilterHightChanged();
        }


        /// <summary>
        /// RaiseChanged Wrapper for Filter Items to use it
        /// </summary>
        /// <param name="sender"></param>
        internal void FilterItemChanged(object sender) {
            RaiseChanged();
        }

        /// <summary>
        /// Removes all criteria from the filter
        /// </summary>
        public void ClearCriteria(bool Disposing= false) {
            // Every child, including the add-new row, is cast to FilterBuilderItem here; adding
            // any other control type to this panel makes these loops throw.
            foreach (FilterBuilderItem UsedItem in this.Controls) {
                // Detaching the back-reference before removal keeps cleared items from calling
                // back into this builder.
                UsedItem._filterBuilder = null;
            }
            FilterBuilderItem[] removedItems = new FilterBuilderItem[this.Controls.Count];
            this.Controls.CopyTo(removedItems, 0);
            this.Controls.Clear();
            foreach (FilterBuilderItem UsedItem in removedItems) {
                UsedItem.Dispose();
            }
            if (!Disposing) {
                _itemAddNew = new FilterBuilderItem(this, null);
                this.Controls.Add(_itemAddNew);
                RaiseFilterHightChanged();
            }
        }

        /// <summary>
        /// Removes all values from the filter
        /// </summary>
        public void ClearValues() {
            foreach (FilterBuilderItem UsedItem in this.Controls) {
                UsedItem.Value = "";
            }
        }

        /// <summary>
        /// Raised the Changed event
        /// </summary>
        internal void RaiseChanged() {
            Changed?.Invoke(this);
        }

        /// <summary>
        /// Raised the FilterHightChanged event
        /// </summary>
        internal void RaiseFilterHightChanged() {
            FilterHightChanged?.Invoke(this);
        }

        /// <summary>
        /// Raised the EnterPressed event
        /// </summary>
        internal void RaiseEnterPressed() {
            EnterPressed?.Invoke(this);
        }

        /// <summary>
        /// Returns the current Filter as a SQL  "WHERE" Clause
        /// </summary>
        public string Where {
            get {
                StringBuilder Where = new StringBuilder("");
                // Criteria are always joined with AND; there is no OR between items.
                string Sep = "\r\n  AND ";

                foreach (FilterBuilderItem item in this.Controls) {
                    string tmp = item.Where.Trim();
                    // Fragments of two characters or fewer are treated as empty and skipped, so an
                    // item with no value adds no AND.
                    if (tmp.Length > 2) {
                        if (Where.Length > 0) {
                            Where.Append(Sep);
                        }
                        Where.Append(tmp);
                    }
                }
                return Where.ToString();
            }
        }

        /// <summary>
        /// Returns the current the height of the filter area
        /// </summary>
        public int FilterHeight {
            get {
                // Each child row is assumed 24 pixels high. Example: 3 criteria plus the add-new
                // row with padding 1 gives 4*24 + 1 + 1 - 1 = 97.
                int H = (this.Controls.Count * 24) + Padding.Top + Padding.Bottom - 1;
                // When every field is used the add-new row is hidden, so its height is taken off
                // again.
                if ((this.Controls.Count - 1) >= _colFields.Count) {
                    H -= _itemAddNew.Height;
                }
                return H;
            }
        }

        /// <summary>
        /// Returns the number of fields that are available to filter on
        /// </summary>
        public int NumFields {
            get {
                return _colFields.Count;
            }
        }

        /// <summary>
        /// XML
        /// </summary>
        public string XML {
            get {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(XmlNodeSave(doc));
                return doc.OuterXml;
            }
            set {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities while
                // loading.
                doc.XmlResolver = null;
                doc.LoadXml(value);
                // SelectSingleNode on the document matches only the root element, so the root must
                // be named exactly FilterBuilderCriteria or Criteria.
                XmlElement node = (XmlElement)doc.SelectSingleNode(XML_NODE_NAME);
                if (node != null) {
                    XmlNodeLoad(node);
                } else {
                    // The simpler Criteria format is accepted as a fallback when the full format
                    // root is absent.
                    node = (XmlElement)doc.SelectSingleNode("Criteria");
                    if (node != null) {
                        XmlNodeLoadSimpleFilter(node);
                    }
                }
                UpdateListState();
            }
        }

        public void XmlNodeLoadSimpleFilter(XmlElement node) {
            if (node == null) {
                return;
            }
            if (node.Name != "Criteria") {
                return;
            }
            // Layout is suspended so the stack is arranged once after all rows are added, not once
            // per row.
            this.SuspendLayout();
            // Loading replaces all current criteria instead of merging.
            ClearCriteria();
            foreach (XmlElement element in node.SelectNodes("Field")) {
                FilterBuilderItem tmp = AddCriteria(element.GetAttributeString("Name"));

                if (tmp != null) {
                    tmp.Operator = element.GetAttributeString("Operator");
                    // Both "&&" and "||" in stored values become ";", so AND and OR combinations
                    // load as the same separator.
                    tmp.Value = element.GetAttributeString("Value").Replace("&&", ";").Replace("||", ";");
                    // Each loaded item is sent to the back so the rows keep the XML order.
                    tmp.SendToBack();
                }
            }
            // The add-new row must end up last again after the loaded items have been reordered.
            _itemAddNew.SendToBack();
            this.ResumeLayout();
        }


        public void XmlNodeLoad(XmlElement node) {
            if (node == null) {
                return;
            }
            if (node.Name != XML_NODE_NAME) {
                return;
            }
            this.SuspendLayout();
            ClearCriteria();
            // Loading stops at the first element that fails, such as one whose field name is
            // unknown, because AddCriteria returns null; items loaded before it are kept.
            try {
                foreach (XmlElement element in node.SelectNodes("Field")) {
                    FilterBuilderItem tmp = AddCriteria(element);
                    tmp.SendToBack();
                }
            } catch {
            }
            _itemAddNew.SendToBack();
            this.ResumeLayout();
        }

        public XmlElement XmlNodeSave(XmlDocument doc) {
            XmlElement root = doc.CreateElement(XML_NODE_NAME);

            foreach (FilterBuilderItem item in this.Controls) {
                // The add-new row has no field name and is left out of the saved XML.
                if (item.FieldName.Length > 0) {
                    XmlElement tmp = doc.CreateElement("Field");
                    item.XmlSave(tmp);
                    root.AppendChild(tmp);
                }
            }

            return root;
        }

        /// <summary>
        /// Focuses the first filter field in the view.
        /// </summary>
        public void FocusFirstFilterField() {
            // Focuses whichever child comes first in the collection and returns right away; with
            // no children nothing happens.
            foreach (FilterBuilderItem UsedItem in this.Controls) {
                UsedItem.Focus();
                return ;
            }            
        }

        internal XmlDocument _docOperators;

    }

    /// <summary>
    /// Used for the definition of filter fields
    /// </summary>
    public class FilterBuilderField {
        /// <summary>Type of the field</summary>
        public FieldTypes Type;
        /// <summary>Name of the field, used in SQL query</summary>
        public string Name = "";
        /// <summary>Caption of the field, used in the UI</summary>
        public string Caption = "";
        /// <summary>Only used for fields of FieldType = List, provides the items for the drop down list of the field</summary>
        public List<string> ListItems = new List<string>();

        /// <summary>
        /// Without a caption the name is used as the caption.
        /// </summary>
        public FilterBuilderField(string Name, FieldTypes Type, List<string> ListItems = null) {
            this.Name = Name;
            this.Caption = Name;
            this.Type = Type;
            // A null list keeps the empty default, so ListItems is never null after construction.
            if (ListItems != null) {
                this.ListItems = ListItems;
            }
        }

        public FilterBuilderField(string Name, string Caption, FieldTypes Type, List<string> ListItems = null) {
            this.Name = Name;
            this.Caption = Caption;
            this.Type = Type;
            if (ListItems != null) {
                this.ListItems = ListItems;
            }
        }

        /// <summary>
        /// Returns the Field-Name as it can be used in a SQL-Statement
        /// </summary>
        public string WhereName {
            get {
                // Names containing spaces are bracketed for SQL; Name itself stays as it is, so
                // lookups by name in _colFields still match.
                if (Name.Contains(" ") && !Name.StartsWith("[")) {
                    return ("[" + Name + "]");
                }
                return ("" + Name + "");

            }
        }
    }
}
