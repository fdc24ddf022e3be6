/*
 * Provides one row of the filter builder: a field combo, an operator combo and up to two value
 * boxes, all driven by operator definitions read from an XML resource. Choosing a field sets
 * _CurrentField, and UpdateOpertor fills the operator list for that field's type. UpdateCriteria
 * then shows or hides the value boxes and tags each box with its value type, taken from the chosen
 * Operator element. Typing restarts a timer whose tick validates and colours the boxes and
 * notifies the parent builder, and Where formats the operator's Criteria template with the field
 * and cleaned values. XmlSave and XmlLoad persist the field name, the operator and both values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text;


namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// Paints its own borders and a remove glyph at the right edge; a press and a release must both
    /// land on the glyph to remove the row.
    /// </summary>
    internal class FilterItem : UserControl
    {
        private FilterCombo cboField;
        private FilterCombo cboOperator;
        private ComboBox txtValue1;
        private ComboBox txtValue2;
        private Label lblValue2;
        private System.ComponentModel.IContainer components;
        private Timer timerTypeChange;
        private bool _blnShowRemove = false;
        /// <summary>
        /// Owning builder; it supplies field lookups and receives change, Enter and remove
        /// notifications.
        /// </summary>
        private FilterBuilderOLD _Parent;
        private FilterField _CurrentField;
        /// <summary>
        /// Reset to (-1,-1) after each release so a stale press cannot match the remove box.
        /// </summary>
        private Point _ptMouseDown;
        private Point _ptMouseLocation;
        /// <summary>
        /// True while the current operator uses the first value box; Where insists on text in it
        /// only while this holds.
        /// </summary>
        private bool _blnShowField1 = true;

        /// <summary>
        /// Operator definitions: Type elements named after FieldTypes values, each holding Operator
        /// elements whose attributes drive the layout and the criteria text.
        /// </summary>
        XmlDocument doc = new XmlDocument();

        /// <summary>
        /// New filter item control
        /// </summary>
        public FilterItem(FilterBuilderOLD Parent)
        {
            _Parent = Parent;
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // Each row parses its own copy of the operator XML.
            doc.LoadXml(SYTAREX.UI.Properties.Resources.OperatorsXML);
        }

        /// <summary>
        /// After this call the row should not be used, since most members go through doc or
        /// _Parent.
        /// </summary>
        public void Terminate()
        {
            doc = null;
            _Parent = null;
        }

        /// <summary>
        /// Determines if the remove delete button is shown
        /// </summary>
        public bool ShowRemove
        {
            get { return _blnShowRemove; }
            // Repaints; MouseUp only removes the row while this flag is set.
            set { _blnShowRemove = value; this.Invalidate(); }
        }

        /// <summary>
        /// Get/Set Caption of the field control
        /// </summary>
        public string Caption
        {
            get { return cboField.Text; }
            set
            {
                // An unknown caption leaves _CurrentField null and the text unchanged, and
                // UpdateOpertor then just empties the operator list; a thrown lookup clears the
                // text.
                try
                {
                    _CurrentField = _Parent.GetFieldInfoByCaption(value);
                    if (_CurrentField != null)
                        cboField.Text = _CurrentField.Caption;
                }
                catch { cboField.Text = ""; }
                UpdateOpertor();
            }
        }


        /// <summary>
        /// Get/Set fieldName of the field control
        /// </summary>
        public string FieldName
        {
            get
            {
                // Gives an empty string, not null, when no field is chosen, so XmlSave always has
                // a value to write.
                if (_CurrentField == null) return "";
                return _CurrentField.Name;
            }
            set
            {
                try
                {
                    _CurrentField = _Parent.GetFieldInfoByName(value);
                    if (_CurrentField != null)
                        cboField.Text = _CurrentField.Caption;
                }
                catch { cboField.Text = ""; }
                UpdateOpertor();
            }
        }
        /// <summary>
        /// Get/Set value 1 of the field control
        /// </summary>
        public string Value1
        {
            get { return txtValue1.Text; }
            set { txtValue1.Text = value; }
        }
        /// <summary>
        /// Get/Set value 2 of the field control
        /// </summary>
        public string Value2
        {
            get { return txtValue2.Text; }
            set { txtValue2.Text = value; }
        }
        /// <summary>
        /// Get/Set operator of the field control
        /// </summary>
        public string Operator
        {
            get { return cboOperator.Text; }
            // Calls UpdateCriteria directly so the box visibility and value tags follow the new
            // operator.
            set { cboOperator.Text = value; UpdateCriteria(); }
        }

        /// <summary>
        /// Gets a string value for the where statement of the items field, operator, and values
        /// </summary>
        public string Where
        {
            get
            {
                // Gives an empty string when no field is chosen, when either visible value fails
                // validation, or when the first box is in use but empty.
                if (_CurrentField == null || !Value1Valid() || !Value2Valid() || (txtValue1.Text.Length == 0 && _blnShowField1))
                    return "";

                // Looks up the Type element named after the enum value, for example Number, and
                // then the Operator named by the combo text. Non-list operators format Criteria
                // once, with {0} as the field Name, {1} as value 1 and {2} as value 2, each value
                // passed through TextValue.
                XmlElement node = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + _CurrentField.Type + "']");
                if (node != null)
                {
                    XmlElement OP = (XmlElement)node.SelectSingleNode("Operator[@Name='" + cboOperator.Text + "']");
                    if (OP == null) return "";
                    // List operators split value 1 on semicolons, skip blank items, and join one
                    // Criteria fragment per item with ListOp. For example, with Criteria {0}='{1}'
                    // and ListOp OR, the value "a; ;b" on field Qty gives (Qty='a' OR Qty='b').
                    if (OP.GetAttribute("ValueList") == "1")
                    {
                        StringBuilder SB = new StringBuilder("(");
                        string strFilter;
                        string strOp = OP.GetAttribute("ListOp");
                        foreach (string strItem in TextValue(txtValue1).Split(new char[] { ';' }))
                        {
                            if (strItem.Trim().Length > 0)
                            {
                                // The builder starts as "(", so a length over 2 is taken to mean
                                // that a fragment is already present and a separator is needed.
                                if (SB.Length > 2) SB.Append(string.Format(" {0} ", strOp));
                                strFilter = OP.GetAttribute("Criteria");
                                // {NOW} is replaced with today's date as eight digits in yyyyMMdd
                                // order before the format placeholders are filled.
                                strFilter = strFilter.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));
                                SB.Append(string.Format(strFilter, _CurrentField.WhereName, strItem.Trim()));
                            }
                        }
                        SB.Append(")");

                        return SB.ToString();
                    }
                    else
                        return string.Format(OP.GetAttribute("Criteria").Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd")), _CurrentField.WhereName, TextValue(txtValue1), TextValue(txtValue2));
                }
                else
                    return "";
            }
        }


        /// <summary>
        /// Gets/Sets the number of miliseconds to wait before asking for new records in AutoFilter
        /// </summary>
        public int AutoFilterTimerInterval
        {
            // Sets the pause between the last keystroke and the change notification; the designer
            // default is 1000 ms.
            get { return timerTypeChange.Interval; }
            set { timerTypeChange.Interval = value; }
        }

        /// <summary>
        /// Resets only the texts; _CurrentField, the operator list and the box visibility keep
        /// their current state.
        /// </summary>
        public void Clear()
        {
            cboField.Text = "";
            cboOperator.Text = "";
            txtValue1.Text = "";
            txtValue2.Text = "";
        }

        /// <summary>
        /// Rebuilds the operator list in document order for the field's type, selects the first
        /// entry and reapplies the layout; with no field or no matching Type element, the list is
        /// left empty.
        /// </summary>
        private void UpdateOpertor()
        {
            cboOperator.ListItems.Clear();
            if (_CurrentField == null) return;
            XmlElement node = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + _CurrentField.Type + "']");
            if (node == null) return;

            foreach (XmlElement op in node.SelectNodes("Operator"))
            {
                cboOperator.ListItems.Add(op.GetAttribute("Name"));
            }
            cboOperator.Text = cboOperator.ListItems[0];
            UpdateCriteria();
        }
        internal void UpdateCriteria()
        {
            // With no field, the operator combo and the first box are hidden, while the second box
            // and its label keep their current visibility.
            if (_CurrentField == null)
            {
                cboOperator.Visible = false;
                txtValue1.Visible = false;
                _blnShowField1 = false;
                return;
            }
            cboOperator.Visible = true;
            txtValue1.Visible = true;
            _blnShowField1 = true;
            XmlElement node = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + _CurrentField.Type + "']");
            if (node != null)
            {
                XmlElement OP = (XmlElement)node.SelectSingleNode("Operator[@Name='" + cboOperator.Text + "']");
                if (OP != null)
                {
                    // A HideText operator takes no value, so every value input is hidden and Where
                    // stops requiring value 1.
                    if (OP.GetAttribute("HideText") == "1")
                    {
                        txtValue1.Visible = false;
                        lblValue2.Visible = false;
                        txtValue2.Visible = false;
                        _blnShowField1 = false;
                    }
                    else
                    {
                        txtValue1.Visible = true;
                        _blnShowField1 = true;
                        // Text2Label supplies the label text and shows the label only when it is
                        // non-empty; Text2Visible controls the second box on its own.
                        string lbl = OP.GetAttribute("Text2Label");
                        lblValue2.Visible = (lbl.Length > 0);
                        lblValue2.Text = lbl;
                        txtValue2.Visible = (OP.GetAttribute("Text2Visible") == "1");
                    }
                    // Each box's Tag holds its value type: Text1Type or Text2Type from the
                    // operator, falling back to the field type's name. A Date tag switches
                    // validation and output to date parsing.
                    string strType = OP.GetAttribute("Text1Type");
                    if (strType.Length == 0)
                        strType = node.GetAttribute("Name");
                    txtValue1.Tag = strType;

                    strType = OP.GetAttribute("Text2Type");
                    if (strType.Length == 0)
                        strType = node.GetAttribute("Name");
                    txtValue2.Tag = strType;

                    // Reset to a plain text box every time; it becomes a drop-down only for a list
                    // operator on a field that has list items.
                    txtValue1.DropDownStyle = ComboBoxStyle.Simple;
                    if (OP.GetAttribute("ValueList") == "1")
                    {
                        txtValue1.Items.Clear();
                        if (_CurrentField.ListItems != null)
                        {
                            string[] Items = _CurrentField.ListItems.ToArray();
                            if (Items != null && Items.Length > 0)
                            {
                                txtValue1.Items.AddRange(Items);
                                txtValue1.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Hidden or invalid boxes give an empty string. Date-tagged text is rewritten as yyyyMMdd,
        /// and any other text has its single quotes doubled, so it's becomes it''s.
        /// </summary>
        private string TextValue(ComboBox value)
        {
            if (!ValidateTextValue(value) || !value.Visible)
                return "";
            else
            {
                if ((string)value.Tag == "Date")
                    return DateTime.Parse(value.Text).ToString("yyyyMMdd");
                else
                    return value.Text.Replace("'", "''");
            }
        }


        /// <summary>
        /// Hidden or empty boxes count as valid. A Date tag needs DateTime.Parse to succeed,
        /// otherwise a Number field needs double.Parse to succeed, both using the current culture;
        /// every other case passes.
        /// </summary>
        private bool ValidateTextValue(ComboBox value)
        {
            if (!value.Visible)
                return true;

            if (value.Text.Length == 0) return true;

            try
            {
                if ((string)value.Tag == "Date")
                {
                    DateTime T = DateTime.Parse(value.Text);
                    return true;
                }
                else if (_CurrentField.Type == FieldTypes.Number)
                {
                    double N1 = double.Parse(value.Text);
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        private bool Value1Valid()
        {
            return (ValidateTextValue(txtValue1));
        }
        private bool Value2Valid()
        {
            return (ValidateTextValue(txtValue2));
        }

        /// <summary>
        /// Colours each visible box white when it is valid and MistyRose when it is not, then
        /// notifies the parent; hidden boxes keep their last colour.
        /// </summary>
        private void OnChanged()
        {
            if (txtValue1.Visible)
            {
                if (ValidateTextValue(txtValue1))
                    txtValue1.BackColor = Color.White;
                else
                    txtValue1.BackColor = Color.MistyRose;
            }
            if (txtValue2.Visible)
            {
                if (ValidateTextValue(txtValue2))
                    txtValue2.BackColor = Color.White;
                else
                    txtValue2.BackColor = Color.MistyRose;
            }

            _Parent.FilterItemChanged(this);
        }

        /// <summary>
        /// Wired to both value boxes, so Enter in either one notifies the parent.
        /// </summary>
        private void txtValue1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _Parent.FilterItemEnterPressed(this);
            }
        }

        private void FilterItem_MouseMove(object sender, MouseEventArgs e)
        {
            _ptMouseLocation = e.Location;
            this.Invalidate();
        }
        private void FilterItem_MouseDown(object sender, MouseEventArgs e)
        {
            _ptMouseDown = e.Location;
            this.Invalidate();
        }
        private void FilterItem_MouseUp(object sender, MouseEventArgs e)
        {
            Rectangle RectRemove = LocationRemove();
            // Removal needs the press and the release inside the glyph, the ShowRemove flag set
            // and a field chosen.
            if (RectRemove.Contains(_ptMouseDown) && RectRemove.Contains(e.Location) && _blnShowRemove && cboField.Text.Length > 0)
            {
                _Parent.RemoveFilterItem(this);
            }
            _ptMouseDown = new Point(-1, -1);
            this.Invalidate();
        }

        private void cboField_Changed(FilterCombo sender, string OldText, string NewText)
        {
            // Resolves the caption through Parent.Parent cast to the builder rather than through
            // _Parent, so the row must sit two levels below a FilterBuilderOLD.
            FilterBuilderOLD F = (FilterBuilderOLD)(Parent.Parent);
            _CurrentField = F.Fields.GetFieldInfoByCaption(cboField.Text);
            // The operators and layout are rebuilt before the parent hears of the value change,
            // and OnChanged then validates and notifies the parent again.
            UpdateOpertor();

            _Parent.FilterItemValueChanged(this, OldText, NewText);

            this.Invalidate();
            OnChanged();
        }

        /// <summary>
        /// Rebuilds the list each time it opens, from the parent's available fields, as captions
        /// sorted alphabetically.
        /// </summary>
        private void cboField_BeforeDropDown(object sender, EventArgs e)
        {
            cboField.ListItems.Clear();
            System.Collections.Generic.SortedDictionary<string, FilterField> Fields;
            _Parent.GetAvailableFields(out Fields);

            System.Collections.Generic.List<string> oFields = new System.Collections.Generic.List<string>();
            foreach (FilterField F in Fields.Values)
            {
                oFields.Add(F.Caption);
            }
            oFields.Sort();
            cboField.ListItems = oFields;
        }

        private void cboOperator_Changed(FilterCombo sender, string OldText, string NewText)
        {
            // Reapplies the layout for the new operator, validates, resizes, and then moves the
            // focus to value 1.
            UpdateCriteria();
            OnChanged();
            OnResize();
            txtValue1.Focus();
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            // Switching Enabled off and on restarts the countdown, so a burst of typing produces a
            // single OnChanged once the pause has elapsed.
            timerTypeChange.Enabled = false;
            timerTypeChange.Enabled = true;
        }

        private void FilterItem_Resize(object sender, EventArgs e)
        {
            OnResize();
        }
        private void OnResize()
        {
            // Shares the width to the right of value 1 equally between the two boxes after setting
            // aside 75 px. For example, a width of 886 and a Left of 262 give (886-262-75)/2 = 274
            // for each box.
            txtValue1.Width = (Width - txtValue1.Left - 75) / 2;
            lblValue2.Left = txtValue1.Right + 4;
            txtValue2.Left = lblValue2.Right + 4;
            txtValue2.Width = txtValue1.Width;
        }

        private void timerTypeChange_Tick(object sender, EventArgs e)
        {
            // Stops the timer so that each pause produces only one tick.
            timerTypeChange.Enabled = false;
            OnChanged();
        }

        public void XmlLoad(XmlElement node)
        {
            // The field must be set first because it rebuilds the operator list and picks a
            // default operator, which Operator then overrides. Restoring the values starts the
            // debounce timer, so the parent is notified after the delay.
            this.FieldName = node.GetAttribute("FieldName");
            this.Operator = node.GetAttribute("Operator");
            txtValue1.Text = node.GetAttribute("Value1");
            txtValue2.Text = node.GetAttribute("Value2");
        }

        /// <summary>
        /// Writes the raw box text rather than the TextValue form, so quotes and dates come back
        /// exactly as they were typed.
        /// </summary>
        public void XmlSave(XmlElement node)
        {
            node.SetAttribute("FieldName", this.FieldName);
            node.SetAttribute("Operator", this.Operator);
            node.SetAttribute("Value1", txtValue1.Text);
            node.SetAttribute("Value2", txtValue2.Text);
        }

        private void FilterItem_Paint(object sender, PaintEventArgs e)
        {
            using (Pen PenTop = new Pen(Color.FromArgb(248, 248, 248)))
                e.Graphics.DrawLine(PenTop, 0, 0, Width, 0);
            using (Pen PenBottom = new Pen(Color.FromArgb(168, 168, 168)))
                e.Graphics.DrawLine(PenBottom, 0, Height - 1, Width, Height - 1);

            int Offset = 0;
            // The glyph image holds two 16-pixel frames stacked vertically, and the lower frame is
            // drawn while the pointer is held down over the glyph; with no field chosen, a hint is
            // drawn instead.
            if (cboField.Text.Length > 0)
            {
                Rectangle RectRemove = LocationRemove();
                if (RectRemove.Contains(_ptMouseDown) && RectRemove.Contains(_ptMouseLocation))
                    Offset = 1;
                else Offset = 0;
                using (Bitmap ImgRemove = SYTAREX.UI.Properties.Resources.FitlerRemove)
                    e.Graphics.DrawImage(ImgRemove, LocationRemove(), new Rectangle(0, 16 * Offset, 16, 16), GraphicsUnit.Pixel);
            }
            else
            {
                e.Graphics.DrawString("Select field to add criteria", this.Font, Brushes.DimGray, 130, 5);
                using (Font GlyphFont = new Font("Marlett", 10f))
                    e.Graphics.DrawString("3", GlyphFont, Brushes.DimGray, 120, 5);
            }

        }

        /// <summary>
        /// A 16 px square sitting 22 px in from the right edge, shared by painting and hit testing
        /// so that both follow resizes.
        /// </summary>
        private Rectangle LocationRemove()
        {
            return new Rectangle(Width - 22, 3, 16, 16);
        }

        #region " Windows Form"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblValue2 = new System.Windows.Forms.Label();
            this.timerTypeChange = new System.Windows.Forms.Timer(this.components);
            this.txtValue2 = new System.Windows.Forms.ComboBox();
            this.txtValue1 = new System.Windows.Forms.ComboBox();
            this.cboOperator = new SYTAREX.UI.Graphite.FilterCombo();
            this.cboField = new SYTAREX.UI.Graphite.FilterCombo();
            this.SuspendLayout();
            // 
            // lblValue2
            // 
            this.lblValue2.AutoSize = true;
            this.lblValue2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValue2.Location = new System.Drawing.Point(453, 5);
            this.lblValue2.Name = "lblValue2";
            this.lblValue2.Size = new System.Drawing.Size(19, 13);
            this.lblValue2.TabIndex = 4;
            this.lblValue2.Text = "to";
            this.lblValue2.Visible = false;
            // 
            // timerTypeChange
            // 
            this.timerTypeChange.Interval = 1000;
            this.timerTypeChange.Tick += new System.EventHandler(this.timerTypeChange_Tick);
            // 
            // txtValue2
            // 
            this.txtValue2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.txtValue2.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Bold);
            this.txtValue2.Location = new System.Drawing.Point(477, 2);
            this.txtValue2.Name = "txtValue2";
            this.txtValue2.Size = new System.Drawing.Size(188, 20);
            this.txtValue2.TabIndex = 3;
            this.txtValue2.Visible = false;
            this.txtValue2.TextChanged += new System.EventHandler(this.ValueChanged);
            this.txtValue2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue1_KeyDown);
            // 
            // txtValue1
            // 
            this.txtValue1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.txtValue1.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Bold);
            this.txtValue1.Location = new System.Drawing.Point(262, 2);
            this.txtValue1.Name = "txtValue1";
            this.txtValue1.Size = new System.Drawing.Size(188, 20);
            this.txtValue1.TabIndex = 2;
            this.txtValue1.TextChanged += new System.EventHandler(this.ValueChanged);
            this.txtValue1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue1_KeyDown);
            // 
            // cboOperator
            // 
            this.cboOperator.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboOperator.Location = new System.Drawing.Point(127, 3);
            this.cboOperator.MaximumSize = new System.Drawing.Size(20000, 17);
            this.cboOperator.Name = "cboOperator";
            this.cboOperator.Size = new System.Drawing.Size(129, 17);
            this.cboOperator.TabIndex = 1;
            this.cboOperator.Changed += new SYTAREX.UI.Graphite.FilterCombo.ValueChangedEventHandler(this.cboOperator_Changed);
            // 
            // cboField
            // 
            this.cboField.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboField.Location = new System.Drawing.Point(3, 3);
            this.cboField.MaximumSize = new System.Drawing.Size(20000, 17);
            this.cboField.Name = "cboField";
            this.cboField.Size = new System.Drawing.Size(118, 17);
            this.cboField.TabIndex = 0;
            this.cboField.BeforeDropDown += new System.EventHandler(this.cboField_BeforeDropDown);
            this.cboField.Changed += new SYTAREX.UI.Graphite.FilterCombo.ValueChangedEventHandler(this.cboField_Changed);
            // 
            // FilterItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.Controls.Add(this.lblValue2);
            this.Controls.Add(this.txtValue2);
            this.Controls.Add(this.txtValue1);
            this.Controls.Add(this.cboOperator);
            this.Controls.Add(this.cboField);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(20000, 24);
            this.Name = "FilterItem";
            this.Size = new System.Drawing.Size(886, 24);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FilterItem_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FilterItem_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FilterItem_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FilterItem_MouseUp);
            this.Resize += new System.EventHandler(this.FilterItem_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

    }
}
