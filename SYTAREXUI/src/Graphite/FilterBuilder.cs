/*
 * Current filter editor: fields are registered in _colFields by name, and each condition is a
 * FilterBuilderItem child stacked by StackLayoutEngine. One extra item with no field, _itemAddNew,
 * is rebuilt by every ClearCriteria and kept as the last child by UpdateListState. It is hidden
 * once every field has a condition, and FilterHeight then leaves out its height. Where joins the
 * items' conditions with AND. Conditions are saved as a FilterBuilderCriteria element and can be
 * loaded from it, from a simpler Criteria element or from a semicolon-separated string, and every
 * load clears the conditions first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Xml;
using SYTAREX.UI.Properties;
using SYTAREX.Services;

namespace SYTAREX.UI.Graphite
{
    public class FilterBuilder : UserControl
    {

        private LayoutEngine _layoutEngine;

        /// <summary>
        /// Item with a null field, used to start a new condition; every other child has a real
        /// field.
        /// </summary>
        private FilterBuilderItem _itemAddNew;

        /// <summary>
        /// Operator definitions, parsed once from the resource in the constructor.
        /// </summary>
        internal XmlDocument _docOperators;

        /// <summary>
        /// Registered fields keyed by Name; adding the same name twice throws.
        /// </summary>
        internal Dictionary<string, FilterBuilderField> _colFields = new Dictionary<string, FilterBuilderField>();

        public FilterBuilder()
        {

            InitializeComponent();

            _docOperators = new XmlDocument();
            _docOperators.LoadXml(Resources.OperatorsXML);

            // Creates the first _itemAddNew, so outside disposal the control always has one.
            ClearCriteria();
        }

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler FilterHightChanged;

        public event SimpleEventHandler EnterPressed;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FilterBuilder
            // 
            this.BackColor = System.Drawing.Color.Silver;
            this.Name = "FilterBuilder";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(1011, 150);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            // Passing true detaches and removes every item without creating a new _itemAddNew.
            ClearCriteria(true);
            base.Dispose(disposing);
        }

        public override LayoutEngine LayoutEngine
        {
            get
            {
                if (_layoutEngine == null)
                {
                    _layoutEngine = new StackLayoutEngine();
                }
                return _layoutEngine;
            }
        }

        /// <summary>
        /// Chooses the field type from the column. DateTime gives DateType, and an integer column
        /// whose name contains "date" in any case gives DateInt. Bool gives Bool, other int, short,
        /// long, float and double columns give Number, and anything else, decimal included, gives
        /// Text. For example, an int column "StartDate" becomes DateInt and a long column "Total"
        /// becomes Number.
        /// </summary>
        public FilterBuilderField AddField(DataColumn Column, string Caption = "")
        {
            FieldTypes type;

            if (Column.DataType == typeof(DateTime))
            {
                type = FieldTypes.DateType;
            }
            else if (Column.ColumnName.ToLower().Contains("date") && (Column.DataType == typeof(int) || Column.DataType == typeof(short) || Column.DataType == typeof(int) || Column.DataType == typeof(long)))
            {
                type = FieldTypes.DateInt;
            }
            else if (Column.DataType == typeof(bool))
            {
                type = FieldTypes.Bool;
            }
            else if (Column.DataType == typeof(int) || Column.DataType == typeof(short) || Column.DataType == typeof(int) || Column.DataType == typeof(long) || Column.DataType == typeof(float) || Column.DataType == typeof(double))
            {
                type = FieldTypes.Number;
            }
            else
            {
                type = FieldTypes.Text;
            }
            return this.AddField(Column.ColumnName, type, Caption);
        }

        public void ClearFields()
        {
            _colFields.Clear();
        }

        /// <summary>
        /// Caption falls back to Name when empty and must not be null, since its Length is read. A
        /// Name that is already registered makes Dictionary.Add throw ArgumentException. The new
        /// field is returned so the caller can adjust it.
        /// </summary>
        public FilterBuilderField AddField(string Name, FieldTypes Type = FieldTypes.Text, string Caption = "", List<string> ListItems = null)
        {
            if (Caption.Length == 0)
            {
                Caption = Name;
            }
            FilterBuilderField FieldInfo = new FilterBuilderField(Name, Caption, Type, ListItems);
            _colFields.Add(FieldInfo.Name, FieldInfo);
            return FieldInfo;
        }

        /// <summary>
        /// Returns the registered fields that have no condition yet, in the dictionary's
        /// enumeration order.
        /// </summary>
        internal List<FilterBuilderField> GetAvailableFields()
        {
            List<FilterBuilderField> Result = new List<FilterBuilderField>();

            foreach (FilterBuilderField FieldInfo in _colFields.Values)
            {
                if (!FieldInUse(FieldInfo))
                {
                    Result.Add(FieldInfo);
                }
            }
            return Result;
        }

        /// <summary>
        /// Compares each child's Field by reference. Every child is cast to FilterBuilderItem, so
        /// no other control type may be added here. _itemAddNew has a null Field and so never
        /// matches a real field.
        /// </summary>
        internal bool FieldInUse(FilterBuilderField Field)
        {
            foreach (Control Item in this.Controls)
            {
                if (((FilterBuilderItem)Item).Field == Field)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the name overload, this adds a condition even when Field is already in use. It
        /// then refreshes the add-new item and focuses the new condition.
        /// </summary>
        public FilterBuilderItem AddCriteria(FilterBuilderField Field)
        {

            FilterBuilderItem Result = new FilterBuilderItem(this, Field);

            this.Controls.Add(Result);

            UpdateListState();

            Result.Focus();

            return Result;
        }

        /// <summary>
        /// Returns null when FieldName is not registered or a condition for it already exists. In
        /// the duplicate case the item just built is not added.
        /// </summary>
        public FilterBuilderItem AddCriteria(string FieldName)
        {

            FilterBuilderField Field;

            if (_colFields.TryGetValue(FieldName, out Field))
            {

                FilterBuilderItem Item = new FilterBuilderItem(this, Field);

                foreach (FilterBuilderItem c in this.Controls)
                {
                    if (c.FieldName == Item.FieldName)
                        return null; // Already added.
                }
                this.Controls.Add(Item);
                UpdateListState();

                return Item;
            }
            else
                return null;
        }

        /// <summary>
        /// Looks up the field from the FieldName attribute, and the item reads its own settings
        /// before it is added. Unknown names give null, so saved conditions for fields that are no
        /// longer registered are dropped.
        /// </summary>
        public FilterBuilderItem AddCriteria(XmlElement node)
        {
            FilterBuilderField Field;

            if (_colFields.TryGetValue(node.GetAttribute("FieldName"), out Field))
            {
                FilterBuilderItem c = new FilterBuilderItem(this, Field);
                c.XmlLoad(node);
                this.Controls.Add(c);
                UpdateListState();
                return c;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns false for an unregistered name. Otherwise it always adds a new condition through
        /// the Field overload, so calling it twice for one field gives two conditions.
        /// </summary>
        public bool SetCriteria(string fieldName, string fieldValue)
        {
            if (!_colFields.ContainsKey(fieldName))
                return false;

            var Field = _colFields[fieldName];

            var item = AddCriteria(Field);
            item.Value = fieldValue;

            return true;
        }

        /// <summary>
        /// Removes the item, re-checks whether the add-new item should show, then raises Changed.
        /// </summary>
        public void RemoveCriteria(FilterBuilderItem filterBuilderItem)
        {
            this.Controls.Remove(filterBuilderItem);
            UpdateListState();
            RaiseChanged();
        }

        /// <summary>
        /// Controls.Count - 1 is the number of conditions, leaving out _itemAddNew. With 3 fields
        /// and 4 children (3 conditions) the add-new item hides, and with 2 conditions it shows.
        /// SendToBack keeps it as the last child.
        /// </summary>
        public void UpdateListState()
        {
            this._itemAddNew.SendToBack();
            _itemAddNew.Visible = (this.Controls.Count - 1) < _colFields.Count;
            RaiseFilterHightChanged();
        }

        internal void FilterItemChanged(object sender)
        {
            this.RaiseChanged();
        }

        /// <summary>
        /// Each item's _filterBuilder link is cut before Controls.Clear, so detached items stop
        /// reaching this control. Outside disposal, a fresh _itemAddNew replaces the old one.
        /// </summary>
        public void ClearCriteria(bool Disposing = false)
        {
            List<FilterBuilderItem> removedItems = new List<FilterBuilderItem>();
            foreach (FilterBuilderItem Item in this.Controls)
            {
                Item._filterBuilder = null;
                removedItems.Add(Item);
            }

            this.Controls.Clear();

            foreach (FilterBuilderItem Item in removedItems)
            {
                Item.Dispose();
            }

            if (!Disposing)
            {
                _itemAddNew = new FilterBuilderItem(this, null);
                this.Controls.Add(_itemAddNew);
                RaiseFilterHightChanged();
            }
        }

        /// <summary>
        /// Blanks Value on every child, _itemAddNew included, but keeps the conditions and their
        /// fields.
        /// </summary>
        public void ClearValues()
        {
            foreach (FilterBuilderItem Item in this.Controls)
            {
                Item.Value = "";
            }
        }

        internal void RaiseChanged()
        {
            if (Changed != null)
                Changed(this);
        }

        internal void RaiseFilterHightChanged()
        {
            if (FilterHightChanged != null)
                FilterHightChanged(this);
        }

        internal void RaiseEnterPressed()
        {
            if (EnterPressed != null)
                EnterPressed(this);
        }

        /// <summary>
        /// Each item's condition is trimmed and skipped when it is two characters or shorter. The
        /// separator is added only once SB already holds text, so a skipped first item leaves no
        /// leading AND. Conditions "A = 1" and "B = 2" give "A = 1", a line break, then "  AND B =
        /// 2".
        /// </summary>
        public string Where
        {
            get
            {
                StringBuilder SB = new StringBuilder("");
                string TextAnd = "\r\n  AND ";
                string strWhere;

                foreach (FilterBuilderItem Item in this.Controls)
                {
                    strWhere = Item.Where.Trim();

                    if (strWhere.Length > 2)
                    {
                        if (SB.Length > 0)
                        {
                            SB.Append(TextAnd);
                        }
                        SB.Append(strWhere);
                    }
                }

                return SB.ToString();
            }
        }

        /// <summary>
        /// Every child counts 24 pixels, plus vertical padding, minus one. With Padding 1, two
        /// fields and three children (two conditions and _itemAddNew) this is 3 * 24 + 1 + 1 - 1 =
        /// 73. Because the conditions then cover every field, the hidden add-new item's Height is
        /// also subtracted.
        /// </summary>
        public int FilterHeight
        {
            get
            {
                int Height = (this.Controls.Count * 24) + this.Padding.Top + this.Padding.Bottom - 1;

                if ((this.Controls.Count - 1) >= _colFields.Count)
                {
                    Height -= _itemAddNew.Height;
                }
                return Height;
            }
        }

        public int NumFields
        {
            get
            {
                return _colFields.Count;
            }
        }

        private const string XML_NODE_NAME = "FilterBuilderCriteria";

        public string XML
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(XmlNodeSave(doc));
                return doc.OuterXml;
            }
            // A root named FilterBuilderCriteria loads through XmlNodeLoad; otherwise a root named
            // Criteria loads in the simple format, and any other root loads nothing.
            // UpdateListState runs in every case once LoadXml has parsed without throwing.
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                XmlElement node = (XmlElement)doc.SelectSingleNode(XML_NODE_NAME);

                if (node != null)
                {
                    XmlNodeLoad(node);
                }
                else
                {
                    node = (XmlElement)doc.SelectSingleNode("Criteria");
                    if (node != null)
                        XmlNodeLoadSimpleFilter(node);
                }
                UpdateListState();
            }
        }

        /// <summary>
        /// Reads the simple format from each Field element's Name, Operator and Value attributes.
        /// AddCriteria skips names that are unregistered or already used. "&amp;&amp;" and "||" in
        /// a value both become ";".
        /// </summary>
        public void XmlNodeLoadSimpleFilter(XmlElement node)
        {

            if (node == null)
                return;

            if (node.Name != "Criteria")
                return;

            this.SuspendLayout();
            ClearCriteria();

            XmlNodeList nodes = node.SelectNodes("Field");

            FilterBuilderItem Item;
            foreach (XmlElement Field in nodes)
            {
                Item = AddCriteria(Field.GetAttributeString("Name"));
                if (Item != null)
                {
                    Item.Operator = Field.GetAttributeString("Operator");
                    Item.Value = Field.GetAttributeString("Value").Replace("&&", ";").Replace("||", ";");
                    Item.SendToBack();
                }
            }
            // Every loaded item was sent to the back, so _itemAddNew is sent back last to end up
            // as the last child again.
            this._itemAddNew.SendToBack();
            this.ResumeLayout();
        }

        public void XmlNodeLoad(XmlElement node)
        {

            if (node == null)
                return;

            if (node.Name != XML_NODE_NAME)
                return;

            this.SuspendLayout();
            ClearCriteria();

            // Any exception while reading Field elements is caught. The items added before it
            // stay, and the add-new item and layout are still restored below.
            try
            {
                XmlNodeList nodes = node.SelectNodes("Field");
                FilterBuilderItem Item;

                foreach (XmlElement Field in nodes)
                {
                    Item = AddCriteria(Field);
                    if (Item != null)
                    {
                        Item.SendToBack();
                    }
                }
            }
            catch
            {

            }

            this._itemAddNew.SendToBack();
            this.ResumeLayout();
        }

        /// <summary>
        /// Children with an empty FieldName are not written; every other child writes its own Field
        /// element.
        /// </summary>
        public XmlElement XmlNodeSave(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement(XML_NODE_NAME);

            XmlElement field = null;
            foreach (FilterBuilderItem Item in this.Controls)
            {
                if (Item.FieldName.Length > 0)
                {
                    field = doc.CreateElement("Field");
                    Item.XmlSave(field);
                    node.AppendChild(field);
                }
            }

            return node;
        }

        /// <summary>
        /// Entries are separated by ";" and empty ones are dropped. Within each entry, ParseKey
        /// with a space separator is applied twice, giving the field name, an operator code and the
        /// remaining value text. The code is matched against the ShortName attribute of an Operator
        /// element under the item's type node, and that element's Name becomes the operator. With
        /// no code or no match, the item keeps its defaults and gets no value. Because ";"
        /// separates entries, multiple values are written with "&amp;&amp;" or "||" and turned back
        /// into ";".
        /// </summary>
        public void LoadCriteriaString(string Criteria)
        {
            this.SuspendLayout();
            this.ClearCriteria();

            FilterBuilderItem Item;
            string strField;
            string strOperatorCode;
            string strOperatorCodeText;
            foreach (string s in Criteria.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                strOperatorCodeText = "";
                s.ParseKey(out strField, out strOperatorCodeText, " ");
                strOperatorCodeText.ParseKey(out strOperatorCode, out strOperatorCodeText, " ");
                if (!string.IsNullOrEmpty(strField))
                {
                    Item = this.AddCriteria(strField);
                    if (Item != null)
                    {
                        if (!string.IsNullOrEmpty(strOperatorCode))
                        {
                            var NodeOperator = (XmlElement)Item.GetTypeNode().SelectSingleNode("Operator[@ShortName='" + strOperatorCode + "']");
                            if (NodeOperator != null)
                            {
                                Item.Operator = NodeOperator.GetString("Name");
                                Item.Value = strOperatorCodeText.Replace("&&", ";").Replace("||", ";");
                            }
                        }
                    }
                }
            }

            this._itemAddNew.SendToBack();
            this.ResumeLayout();
        }

        /// <summary>
        /// Focuses the first child in Controls order, which may be _itemAddNew, and returns at
        /// once; with no children it does nothing.
        /// </summary>
        public void FocusFirstFilterField()
        {
            foreach (FilterBuilderItem Item in this.Controls)
            {
                Item.Focus();
                return;
            }

        }

    }

}
