/*
 * Older filter editor that stacks FilterItem rows in panelFields and always keeps one blank row
 * ready. Typing a first value into a row adds another row, and ResetCriteria cuts the rows back to
 * a single cleared one. _LastFilterItem tracks the row treated as the blank one, and AddCriteria
 * inserts filled rows ahead of it. Where joins each row's condition with AND, or with OR when the
 * header combo shows "Any". The XML property writes and reads a FilterBuilderCriteria element with
 * one Field element per named row, and clearing _Fields resets the rows while _blnSuspended keeps
 * Changed quiet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
using System.Xml;
using SYTAREX.UI.Properties;
using SYTAREX.Services;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Text;
using System.Management;
using System.Security.Principal;
using System.IO.Compression;

namespace SYTAREX.UI.Graphite
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\Data\\UI\\FilterBuilder\\Resources\\Toolbox.png")]
    public class FilterBuilderOLD : UserControl
    {

        /// <summary>
        /// Set only while ResetCriteria runs, so OnChanged raises nothing while rows are removed
        /// one by one.
        /// </summary>
        private bool _blnSuspended;
        /// <summary>
        /// Row treated as the blank one. LastFilterItem falls back to Controls[0] when it is null,
        /// and AddFilterItem points it at each new row.
        /// </summary>
        private FilterItem _LastFilterItem;
        private SQLModes _SQLMode;
        /// <summary>
        /// Field definitions. The constructor wires its Cleared event so that clearing the list
        /// also resets every row.
        /// </summary>
        internal FilterFieldList _Fields = new FilterFieldList();

        private LayoutEngine _layoutEngine;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelFields;
        private FilterCombo cboAND;
        private System.Windows.Forms.Panel panelHeader;

        /// <summary>
        /// Replaces the default layout of the control itself with a StackLayoutEngine, created on
        /// first request and then reused.
        /// </summary>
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

        public FilterBuilderOLD()
        {
            this.InitializeComponent();

            // The two matching modes. Where switches from AND to OR only when the combo text is
            // exactly "Any", so "All" is the default.
            cboAND.ListItems.Add("All");
            cboAND.ListItems.Add("Any");
            cboAND.Text = "All";

            _Fields.Cleared += _Fields_Cleared;
            // Starts with one blank row, so panelFields is never empty; FirstFilterItem and
            // LastFilterItem read Controls[0] without checking.
            AddFilterItem();
        }

        private void _Fields_Cleared()
        {
            ResetCriteria();
        }

        /// <summary>
        /// Called by a row when Enter is pressed, and re-raised with this control rather than the
        /// row as sender.
        /// </summary>
        internal void FilterItemEnterPressed(object sender)
        {
            if (EnterPressed != null)
                EnterPressed(this);
        }

        public FilterFieldList Fields
        {
            get
            {
                return _Fields;
            }
        }

        /// <summary>
        /// Each row counts as 24 pixels, plus the control's vertical padding and one extra pixel;
        /// three rows with no padding give 3 * 24 + 0 + 0 + 1 = 73. The header height is not
        /// included.
        /// </summary>
        public int FilterHeight
        {
            get
            {
                return (panelFields.Controls.Count * 24) + this.Padding.Top + this.Padding.Bottom + 1;
            }
        }

        public event GetListItemsHandler GetListItems;

        public delegate void GetListItemsHandler(string FieldName, out string[] Items);

        /// <summary>
        /// Rows are read in Controls order, and a row whose condition is two characters or shorter,
        /// such as the blank row, is left out. With rows "A = 1" and "B = 2" in "Any" mode the
        /// result is "A = 1", a line break, then "   OR B = 2"; the extra space before OR lines it
        /// up with "  AND ".
        /// </summary>
        public string Where
        {
            get
            {
                StringBuilder SB = new StringBuilder("");
                string TextAnd = "\r\n  AND ";
                if (cboAND.Text == "Any")
                {
                    TextAnd = "\r\n   OR ";
                }
                bool first = true;

                string strWhere;
                foreach (FilterItem item in panelFields.Controls)
                {
                    strWhere = item.Where;
                    if (strWhere.Length > 2)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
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
        /// The header holding the All/Any combo starts hidden, so the OR mode is only offered once
        /// this is set to true.
        /// </summary>
        public bool ShowHeader
        {
            get
            {
                return panelHeader.Visible;
            }
            set
            {
                panelHeader.Visible = value;
            }
        }

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler EnterPressed;

        public event SimpleEventHandler FilterHightChanged;

        /// <summary>
        /// Adds a row for Field with an optional first value while keeping the blank row below it.
        /// The new row is brought to front first and the previous blank row after it, so the top
        /// docking of panelFields places the blank row last. _LastFilterItem is then pointed back
        /// at the blank row, because AddFilterItem had moved it to the new row.
        /// </summary>
        public void AddCriteria(string Field, string Value = "")
        {
            FilterItem LastItem = this.LastFilterItem();
            FilterItem Item = this.AddFilterItem();
            Item.FieldName = Field;
            Item.Value1 = Value;
            Item.BringToFront();
            LastItem.BringToFront();
            _LastFilterItem = LastItem;
        }

        /// <summary>
        /// Removes rows from the end of the Controls collection until only Controls[0] is left,
        /// then clears that row and makes it the blank one. With the flag set, none of these
        /// removals raise Changed.
        /// </summary>
        public void ResetCriteria()
        {
            _blnSuspended = true;
            while (panelFields.Controls.Count > 1)
            {
                RemoveFilterItem((FilterItem)panelFields.Controls[panelFields.Controls.Count - 1]);
            }
            _LastFilterItem = FirstFilterItem();
            _LastFilterItem.Clear();
            _blnSuspended = false;
        }

        private FilterItem LastFilterItem()
        {
            if (_LastFilterItem == null)
            {
                _LastFilterItem = (FilterItem)panelFields.Controls[0];
            }
            return _LastFilterItem;
        }

        private FilterItem FirstFilterItem()
        {
            return (FilterItem)panelFields.Controls[0];
        }

        /// <summary>
        /// Event-handler signature around the row-adding overload below.
        /// </summary>
        private void AddFilterItem(object sender, EventArgs e)
        {
            this.AddFilterItem();
        }

        /// <summary>
        /// Every row added beside another gets a remove button, and a single existing row is given
        /// one too once a second row joins it.
        /// </summary>
        private FilterItem AddFilterItem()
        {
            panelFields.SuspendLayout();

            if (panelFields.Controls.Count == 1)
            {
                _LastFilterItem = (FilterItem)panelFields.Controls[0];
                _LastFilterItem.ShowRemove = true;
            }

            _LastFilterItem = new FilterItem(this);
            _LastFilterItem.ShowRemove = panelFields.Controls.Count > 0;
            _LastFilterItem.UpdateCriteria();
            _LastFilterItem.Dock = DockStyle.Top;
            panelFields.Controls.Add(_LastFilterItem);
            // Bringing the new row to front puts it at index 0, which the top docking of
            // panelFields places below the other rows.
            _LastFilterItem.BringToFront();
            // Lets the host resize to the new FilterHeight.
            if (FilterHightChanged != null)
                FilterHightChanged(this);

            panelFields.ResumeLayout();
            return _LastFilterItem;
        }

        internal FilterField GetFieldInfoByName(string key)
        {
            return _Fields.GetFieldInfoByName(key);
        }

        internal FilterField GetFieldInfoByCaption(string key)
        {
            return _Fields.GetFieldInfoByCaption(key);
        }

        /// <summary>
        /// Items is set to null first because an out parameter must be assigned; with no
        /// GetListItems handler, the caller gets null.
        /// </summary>
        private void GetFieldListItems(string FieldName, out string[] Items)
        {

            Items = null;

            if (GetListItems != null)
                GetListItems(FieldName, out Items);
        }

        internal void FilterItemChanged(object sender)
        {
            this.OnChanged();
        }

        /// <summary>
        /// Lists fields that no row uses yet, matched by caption. They are keyed by Name in a
        /// SortedDictionary, so they come out sorted by name, and two fields with the same Name
        /// would make Add throw ArgumentException.
        /// </summary>
        internal void GetAvailableFields(out SortedDictionary<string, FilterField> Fields)
        {

            Fields = new SortedDictionary<string, FilterField>();

            foreach (FilterField fieldInfo in _Fields.Values)
            {
                if (GetFilterItemByCaption(fieldInfo.Caption) == null)
                    Fields.Add(fieldInfo.Name, fieldInfo);
            }
        }

        /// <summary>
        /// Returns the first row in Controls order whose Caption equals the given text, or null
        /// when none does.
        /// </summary>
        internal FilterItem GetFilterItemByCaption(string Caption)
        {
            foreach (FilterItem Item in panelFields.Controls)
            {
                if (Item.Caption == Caption)
                    return Item;
            }
            return null;
        }

        /// <summary>
        /// The row is removed, terminated and disposed before Changed is raised, unless suspended.
        /// FilterHightChanged is raised only after layout resumes, so the host sees the new
        /// FilterHeight.
        /// </summary>
        internal void RemoveFilterItem(FilterItem Item)
        {
            panelFields.SuspendLayout();
            panelFields.Controls.Remove(Item);
            if (_LastFilterItem == Item)
                _LastFilterItem = null;
            Item.Terminate();
            Item.Dispose();
            OnChanged();
            panelFields.ResumeLayout();
            if (FilterHightChanged != null)
                FilterHightChanged(this);
        }

        /// <summary>
        /// Paints a vertical gradient and a top border line. The two halves of the header sentence
        /// are drawn at fixed positions on either side of cboAND, which sits at x = 164 with width
        /// 42.
        /// </summary>
        private void panelHeader_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (LinearGradientBrush l = new LinearGradientBrush(new Point(0, 0), new Point(0, panelHeader.Height), Color.FromArgb(249, 249, 249), Color.FromArgb(200, 200, 200)))
            {
                e.Graphics.FillRectangle(l, panelHeader.ClientRectangle);
            }
            e.Graphics.DrawLine(Pens.DarkGray, 0, 0, this.Width, 0);

            using (Font f = new Font("Arial", 8.25f, FontStyle.Bold))
            {
                e.Graphics.DrawString("Display records which match", f, Brushes.Black, 4, 5);
                e.Graphics.DrawString("of the following conditions", f, Brushes.Black, 208, 5);
            }

        }

        /// <summary>
        /// A row's value going from empty to non-empty means the blank row has just been used, so a
        /// fresh blank row is appended. Clearing a value never removes rows here.
        /// </summary>
        internal void FilterItemValueChanged(FilterItem sender, string OldText, string NewText)
        {
            // Add new criteria.
            if (OldText.Length == 0 && NewText.Length > 0)
                AddFilterItem();
        }

        private void OnChanged()
        {
            if (Changed != null && _blnSuspended == false)
                Changed(this);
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
            // SelectSingleNode on the document matches only a root element named
            // FilterBuilderCriteria; any other root yields null, and XmlNodeLoad then leaves the
            // rows as they are. Malformed text makes LoadXml throw before anything is reset.
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                XmlElement node = (XmlElement)doc.SelectSingleNode(XML_NODE_NAME);

                XmlNodeLoad(node);
            }
        }

        public SQLModes SqlMode
        {
            get
            {
                return _SQLMode;
            }
            set
            {
                _SQLMode = value;
            }
        }

        public enum SQLModes
        {
            SQL,
            DataView
        }

        /// <summary>
        /// Rows are reset first, so loading replaces the rows instead of merging with them. Each
        /// Field element gets its own new row, filled by XmlLoad and sent to the back of Controls.
        /// </summary>
        public void XmlNodeLoad(XmlElement node)
        {

            if (node == null)
                return;

            if (node.Name != XML_NODE_NAME)
                return;

            this.SuspendLayout();
            ResetCriteria();

            XmlNodeList nodes = node.SelectNodes("Field");

            FilterItem Item;
            FilterItem LastItem = LastFilterItem();
            foreach (XmlElement Field in nodes)
            {
                Item = AddFilterItem();
                Item.XmlLoad(Field);
                Item.SendToBack();
            }
            _LastFilterItem = LastItem;

            this.ResumeLayout();
        }

        /// <summary>
        /// Rows with an empty FieldName, such as the blank row, are not written.
        /// </summary>
        public XmlElement XmlNodeSave(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement(XML_NODE_NAME);

            XmlElement field = null;
            foreach (FilterItem Item in panelFields.Controls)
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header panel starts hidden, and panelFields fills the rest of the control and
        /// scrolls once the rows overflow it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFields = new System.Windows.Forms.Panel();
            this.cboAND = new FilterCombo();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFields
            // 
            this.panelFields.AutoScroll = true;
            this.panelFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFields.Location = new System.Drawing.Point(0, 24);
            this.panelFields.Margin = new System.Windows.Forms.Padding(0);
            this.panelFields.Name = "panelFields";
            this.panelFields.Padding = new System.Windows.Forms.Padding(1);
            this.panelFields.Size = new System.Drawing.Size(898, 130);
            this.panelFields.TabIndex = 1;
            // 
            // cboAND
            // 
            this.cboAND.BackColor = System.Drawing.Color.Transparent;
            this.cboAND.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboAND.Location = new System.Drawing.Point(164, 4);
            this.cboAND.MaximumSize = new System.Drawing.Size(43227, 17);
            this.cboAND.Name = "cboAND";
            this.cboAND.Size = new System.Drawing.Size(42, 17);
            this.cboAND.TabIndex = 0;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.panelHeader.Controls.Add(this.cboAND);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(898, 24);
            this.panelHeader.TabIndex = 2;
            this.panelHeader.Visible = false;
            this.panelHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHeader_Paint);
            // 
            // FilterBuilder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.panelFields);
            this.Controls.Add(this.panelHeader);
            this.Name = "FilterBuilder";
            this.Size = new System.Drawing.Size(898, 154);
            this.panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
