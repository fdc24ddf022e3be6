/*
 * A user control that keeps a stack of filter rows inside a scrolling panel, each row one
 * condition, with one blank row at the end. Typing into an empty row adds a new blank row, and
 * removing a row disposes it and raises Changed and FilterHightChanged. Where joins the rows'
 * conditions with AND or OR, depending on the All/Any combo. The XML property saves the rows that
 * have a field name under one wrapper element, and rebuilds the rows from that element.
 * ResetCriteria sets a flag so that removing many rows at once raises no Changed events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Text;

namespace SYTAREX.UI.Graphite
{
    [ToolboxBitmap(@"P:\SYTAREX\Library\Data\UI\FilterBuilder\Resources\Toolbox.png")]
    public class FilterBuilderOLD : UserControl
    {
        /// <summary>
        /// Name of the wrapper element that XmlNodeSave writes. XmlNodeLoad ignores any node with a
        /// different name.
        /// </summary>
        private const string XML_NODE_NAME = "FilterBuilderCriteria";
        /// <summary>
        /// True only while ResetCriteria removes rows, so OnChanged stays silent during that bulk
        /// removal.
        /// </summary>
        private bool _blnSuspended = false;
        /// <summary>
        /// The row that AddCriteria keeps after newly added criteria. LastFilterItem sets it to the
        /// first row on demand, and AddFilterItem and ResetCriteria reassign it.
        /// </summary>
        private FilterItem _LastFilterItem = null;
        private SQLModes _SQLMode = SQLModes.SQL;
        private System.Windows.Forms.Layout.LayoutEngine _layoutEngine = null;

        /// <summary>
        /// A subscriber sets Items to the list values for FieldName.
        /// </summary>
        public delegate void GetListItemsHandler(string FieldName,out string[] Items);
        public enum SQLModes { SQL, DataView }

        /// <summary>
        /// The combo gets its two choices and defaults to All, clearing Fields is wired to reset
        /// the rows, and the control starts with one blank row.
        /// </summary>
        public FilterBuilderOLD()
        {
            InitializeComponent();
            cboAND.ListItems.Add("All");
            cboAND.ListItems.Add("Any");
            cboAND.Text = "All";
            _Fields.Cleared += new BasicEventHandler(_Fields_Cleared);
            this.AddFilterItem();
        }

        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get
            {
                if (_layoutEngine == null) 
                    _layoutEngine = new StackLayoutEngine();

                return _layoutEngine;
            }
        }

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler EnterPressed;

        public event SimpleEventHandler FilterHightChanged;

        public event GetListItemsHandler GetListItems;

        private void _Fields_Cleared()
        {
            this.ResetCriteria();
        }

        internal void FilterItemEnterPressed(object sender)
        {
            if (this.EnterPressed != null) this.EnterPressed(this);
        }

        internal FilterFieldList _Fields = new FilterFieldList();
        public FilterFieldList Fields
        {
            get { return _Fields; }
        }

        public int FilterHeight
        {
            // Counts every row, the blank one too, as 24 pixels, plus the padding and 1. For
            // example, three rows with zero padding give 3*24+0+0+1 = 73.
            get { return panelFields.Controls.Count * 24 + this.Padding.Top + this.Padding.Bottom + 1; }
        }

        public string Where
        {
            get
            {
                StringBuilder sb = new StringBuilder("");
                // Any combo text other than "Any" gives AND. The extra space before OR lines it up
                // with AND.
                string strAndOr = "\r\n  AND ";
                if (cboAND.Text == "Any") strAndOr = "\r\n   OR ";
                bool blnFirst = true;
                // The cast expects panelFields to hold only FilterItem controls.
                foreach (FilterItem fi in panelFields.Controls)
                {
                    string strWhere = fi.Where;
                    // Rows whose Where has two characters or fewer are skipped, and a separator
                    // goes only before the second and later kept conditions. With Any and rows
                    // "A=1", "", "B=2" the result is "A=1\r\n   OR B=2".
                    if (strWhere.Length > 2)
                    {
                        if (blnFirst) blnFirst = false; else sb.Append(strAndOr);
                        sb.Append(strWhere);
                    }
                }
                return sb.ToString();
            }
        }

        public bool ShowHeader
        {
            get { return panelHeader.Visible; }
            set { panelHeader.Visible = value; }
        }

        public void AddCriteria(string Field, string Value = "")
        {
            // The row that was last is captured before AddFilterItem replaces _LastFilterItem with
            // the new row.
            FilterItem fiLast = this.LastFilterItem();
            FilterItem fiNew = AddFilterItem();
            fiNew.FieldName = Field;
            fiNew.Value1 = Value;
            // Bringing the new row to the front and then fiLast puts fiLast ahead of it in
            // z-order. With top docking, the earlier trailing row therefore stays below the added
            // criterion and remains the last item.
            fiNew.BringToFront();
            fiLast.BringToFront();
            _LastFilterItem = fiLast;
        }

        public void ResetCriteria()
        {
            _blnSuspended = true;
            // Removes rows from the end of the collection until one is left. That row, at index 0,
            // is cleared and becomes the trailing row. FilterHightChanged still fires for each
            // removal.
            while (panelFields.Controls.Count > 1)
            {
                RemoveFilterItem((FilterItem)panelFields.Controls[panelFields.Controls.Count - 1]);
            }
            _LastFilterItem = this.FirstFilterItem();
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

        private void AddFilterItem(object sender, EventArgs e)
        {
            this.AddFilterItem();
        }

        private FilterItem AddFilterItem()
        {
            panelFields.SuspendLayout();
            // A lone first row gets its remove button once a second row joins it.
            if (panelFields.Controls.Count == 1)
            {
                _LastFilterItem = (FilterItem)panelFields.Controls[0];
                _LastFilterItem.ShowRemove = true;
            }
            _LastFilterItem = new FilterItem(this);
            _LastFilterItem.ShowRemove = true;
            _LastFilterItem.UpdateCriteria();
            _LastFilterItem.Dock = DockStyle.Top;
            panelFields.Controls.Add(_LastFilterItem);
            _LastFilterItem.BringToFront();
            // Raised before ResumeLayout, and FilterHeight already counts the new row.
            if (this.FilterHightChanged != null) this.FilterHightChanged(this);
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

        private void GetFieldListItems(string FieldName,out string[] Items)
        {
            // Left null when no handler is attached.
            Items = null;
            if (this.GetListItems != null) this.GetListItems(FieldName, out Items);
        }

        internal void FilterItemChanged(object sender)
        {
            OnChanged();
        }

        /// <summary>
        /// Collects only the fields whose caption no row shows, sorted by Name. Two fields with the
        /// same Name make SortedDictionary.Add throw ArgumentException.
        /// </summary>
        internal void GetAvailableFields(out SortedDictionary<string,FilterField> Fields)
        {
            Fields = new SortedDictionary<string,FilterField>();

            foreach (FilterField ff in _Fields.Values)
            {
                if (GetFilterItemByCaption(ff.Caption) == null)
                {
                    Fields.Add(ff.Name, ff);
                }
            }
        }

        internal FilterItem GetFilterItemByCaption(string Caption)
        {
            // Returns the first matching row, or null when no row matches.
            foreach (FilterItem fi in panelFields.Controls)
            {
                if (fi.Caption == Caption) return fi;
            }
            return null;
        }

        internal void RemoveFilterItem(FilterItem Item)
        {
            // The row is taken out of the panel before Terminate and Dispose, so the collection
            // never holds a disposed row. Changed follows, except during ResetCriteria, and the
            // height event comes after layout resumes.
            panelFields.SuspendLayout();
            panelFields.Controls.Remove(Item);
            if (_LastFilterItem == Item) _LastFilterItem = null;
            Item.Terminate();
            Item.Dispose();
            OnChanged();
            panelFields.ResumeLayout();
            if (this.FilterHightChanged != null) this.FilterHightChanged(this);
        }

        private void panelHeader_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            // Vertical gradient across the header height, from light gray at the top to darker
            // gray at the bottom.
            System.Drawing.Drawing2D.LinearGradientBrush gbrush =
                new System.Drawing.Drawing2D.LinearGradientBrush
                    (       new System.Drawing.Point(0, 0),
                            new System.Drawing.Point(0, panelHeader.Height),
                            System.Drawing.Color.FromArgb(249, 249, 249),
                            System.Drawing.Color.FromArgb(200, 200, 200)
                    );
            e.Graphics.FillRectangle(gbrush, panelHeader.ClientRectangle);
            gbrush.Dispose();


            e.Graphics.DrawLine(System.Drawing.Pens.DarkGray, 0, 0, this.Width, 0);
            using (System.Drawing.Font font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold))
            {
                // The combo sits at x=164 and is 42 wide, ending at 206, so the second phrase at
                // x=208 continues the sentence just after the All/Any choice.
                e.Graphics.DrawString("Display records which match", font, System.Drawing.Brushes.Black,4, 5f);
                e.Graphics.DrawString("of the following conditions", font, System.Drawing.Brushes.Black, 208, 5f);
            }
        }

        internal void FilterItemValueChanged(FilterItem sender, string OldText, string NewText)
        {
            // Only the change from empty to non-empty adds a row. Further edits, or clearing the
            // text, add nothing.
            if (OldText.Length == 0 && NewText.Length > 0)
            {
                this.AddFilterItem();
            }
        }

        private void OnChanged()
        {
            if (this.Changed != null && !_blnSuspended) this.Changed(this);
        }

        public string XML
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                // The wrapper element becomes the document root.
                doc.AppendChild(this.XmlNodeSave(doc));
                return doc.OuterXml;
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws XmlException on malformed text. If the root has another name,
                // SelectSingleNode returns null and XmlNodeLoad leaves the rows as they are.
                doc.LoadXml(value);
                XmlElement node = (XmlElement)doc.SelectSingleNode(FilterBuilderOLD.XML_NODE_NAME);
                this.XmlNodeLoad(node);
            }
        }
        /// <summary>
        /// Controls what SQL output we will provide
        /// </summary>
        public FilterBuilderOLD.SQLModes SqlMode { get { return _SQLMode; } set { _SQLMode = value; } }

        /// <summary>
        /// Load XML
        /// </summary>
        public void XmlNodeLoad(XmlElement node)
        {
            if (node == null) return;
            if (node.Name != FilterBuilderOLD.XML_NODE_NAME) return;
            // Add Fields
            this.SuspendLayout();
            // Resetting first leaves one blank row. Each Field element then adds a row, loads its
            // settings, and is sent to the back of the z-order.
            this.ResetCriteria();
            FilterItem fiLast = this.LastFilterItem();
            foreach (XmlNode Field in node.SelectNodes("Field"))
            {
                SYTAREX.UI.Graphite.FilterItem fdrNew = AddFilterItem();
                fdrNew.XmlLoad((XmlElement)Field);
                fdrNew.SendToBack();
            }
            _LastFilterItem = fiLast;
            this.ResumeLayout();
        }

        /// <summary>
        /// Save XML
        /// </summary>
        public XmlElement XmlNodeSave(XmlDocument doc)
        {
            XmlElement wrapperElm = doc.CreateElement(FilterBuilderOLD.XML_NODE_NAME);
            // Rows are written in the panel's collection order. Rows without a field name, such as
            // the trailing blank row, are left out.
            foreach (FilterItem fi in panelFields.Controls)
            {
                if (fi.FieldName.Length > 0)
                {
                    XmlElement fieldNode = doc.CreateElement("Field");
                    fi.XmlSave(fieldNode);
                    wrapperElm.AppendChild(fieldNode);
                }
            }
            return wrapperElm;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelFields;
        private FilterCombo cboAND;
        private System.Windows.Forms.Panel panelHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header is 24 high, docked at the top and hidden until ShowHeader is set. The fields
        /// panel fills the rest and scrolls when the rows overflow.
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
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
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
