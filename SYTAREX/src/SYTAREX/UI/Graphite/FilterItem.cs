/*
 * One row of a filter editor, where the user picks a field, an operator and up to two values, and
 * the row turns them into a criteria string. Operator definitions come from an XML resource loaded
 * into doc and are looked up by the current field's type and the operator text. Setting the field
 * through Caption, FieldName or the field combo rebuilds the operator list via UpdateOpertor. That
 * calls UpdateCriteria, which shows or hides the value boxes and tags each one with a value type.
 * TextValue and ValidateTextValue later read that tag, and Where combines everything. Edits reach
 * the parent through OnChanged, which the timer delays while the user is typing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.UI.Properties;



namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// One row of filter criteria, owned by the FilterBuilderOLD passed to the constructor, which
    /// it notifies of changes, Enter presses and removal requests.
    /// </summary>
    internal class FilterItem : UserControl
    {
        /// <summary>
        /// MouseUp removes the row only while this is true; painting the remove glyph does not
        /// check it.
        /// </summary>
        private bool _blnShowRemove = false;
        XmlDocument doc = new System.Xml.XmlDocument();
        /// <summary>
        /// Null means no usable field is chosen; Where then returns "" and UpdateCriteria hides the
        /// operator and first value box.
        /// </summary>
        private FilterField _CurrentField;
        /// <summary>
        /// True while the first value box is in use; Where requires non-empty Value1 only in that
        /// case, so HideText operators produce criteria without a value.
        /// </summary>
        private bool _blnShowField1 = true;
        /// <summary>
        /// Reset to (-1,-1) on release, which lies outside the remove rectangle, so the pressed
        /// image shows only during a press.
        /// </summary>
        private Point _ptMouseDown = new Point();
        private Point _ptMouseLocation;
        private FilterBuilderOLD _Parent;

        /// <summary>
        /// The XML is loaded after InitializeComponent; ResizeRedraw makes the top and bottom
        /// border lines repaint when the width changes.
        /// </summary>
        public FilterItem(FilterBuilderOLD Parent)
        {
            _Parent = Parent;
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            doc.LoadXml(SYTAREX.UI.Properties.Resources.OperatorsXML);

        }
        public void Terminate()
        {
            doc = null;
            _Parent = null;
        }

        #region Public:Properties
        public bool ShowRemove
        {
            get
            {
                return _blnShowRemove;
            }
            set
            {
                _blnShowRemove = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The lookup goes through the parent. A null result leaves the combo text as it was with
        /// no field set, while an exception clears the text; either way the operator list is
        /// rebuilt.
        /// </summary>
        public string Caption
        {
            get
            {
                return cboField.Text;
            }
            set
            {
                try
                {
                    _CurrentField = _Parent.GetFieldInfoByCaption(value);
                    if (_CurrentField != null)
                        cboField.Text = _CurrentField.Caption;
                }
                catch
                {
                    // Field not in current list
                    cboField.Text = "";
                }
                UpdateOpertor();
            }
        }
        /// <summary>
        /// Returns "" when no field is set.
        /// </summary>
        public string FieldName
        {
            get
            {
                if (_CurrentField == null)
                    return "";
                else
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
                catch
                {
                    // Field not in current list
                    cboField.Text = "";
                }
                UpdateOpertor();
            }
        }
        public string Value1
        {
            get
            {
                return txtValue1.Text;
            }
            set
            {
                txtValue1.Text = value;
            }
        }
        public string Value2
        {
            get
            {
                return txtValue2.Text;
            }
            set
            {
                txtValue2.Text = value;
            }
        }
        /// <summary>
        /// The text is not checked against the XML; if no operator matches, UpdateCriteria only
        /// applies the field-level visibility.
        /// </summary>
        public string Operator
        {
            get
            {
                return cboOperator.Text;
            }
            set
            {
                cboOperator.Text = value;
                UpdateCriteria();
            }
        }
        /// <summary>
        /// For a template such as "{0} BETWEEN {1} AND {2}", {0} becomes the field's WhereName and
        /// {1} and {2} the formatted values from TextValue.
        /// </summary>
        public string Where
        {
            get
            {
                if (_CurrentField == null)
                    return "";
                // No criteria is produced while a value fails validation, or while the first box
                // is in use but empty.
                if (!Value1Valid() || !Value2Valid() || (this.txtValue1.Text.Length == 0 && _blnShowField1))
                    return "";
                XmlElement xType = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + (_CurrentField.Type).ToString() + "']");
                if (xType != null)
                {
                    XmlElement xOperator = (XmlElement)xType.SelectSingleNode("Operator[@Name='" + cboOperator.Text + "']");
                    if (xOperator == null)
                        return "";

                    // Handle Value list operator
                    if (xOperator.GetAttribute("ValueList") == "1")
                    {
                        StringBuilder sb = new StringBuilder("(");
                        string lstOp = xOperator.GetAttribute("ListOp");
                        foreach (string strValue in this.TextValue(this.txtValue1).Split(';'))
                            if (strValue.Trim().Length > 0)
                            {
                                // sb starts as "(" (length 1), so the separator goes only before
                                // the second and later terms, provided each formatted term is at
                                // least two characters.
                                if (sb.Length > 2)
                                    sb.Append(string.Format(" {0} ", lstOp));
                                string strFormat = xOperator.GetAttribute("Criteria");
                                // {NOW} must be replaced before string.Format, which would
                                // otherwise reject it as an invalid placeholder.
                                strFormat = strFormat.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));

                                sb.Append(string.Format(strFormat, _CurrentField.WhereName, strValue.Trim()));
                            }
                        // Input made only of separators, such as "; ;", yields "()".
                        sb.Append(")");
                        return sb.ToString();
                    }
                    else
                    {
                        // Normal handling
                        string strFormat = xOperator.GetAttribute("Criteria");
                        strFormat = strFormat.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));
                        // A hidden box contributes "" through TextValue.
                        return string.Format(strFormat, _CurrentField.WhereName, this.TextValue(this.txtValue1), this.TextValue(this.txtValue2));
                    }

                }
                return "";
            }
        }
        /// <summary>
        /// The delay between the last keystroke and the change notification; the designer sets it
        /// to 1000 ms.
        /// </summary>
        public int AutoFilterTimerInterval
        {
            get { return timerTypeChange.Interval; }
            set { timerTypeChange.Interval = value; }
        }
        #endregion

        /// <summary>
        /// Only the texts are cleared; _CurrentField and the operator list stay as they are.
        /// </summary>
        public void Clear()
        {
            this.cboField.Text = "";
            this.cboOperator.Text = "";
            this.txtValue1.Text = "";
            this.txtValue2.Text = "";
        }
        /// <summary>
        /// Fills the operator combo from the field type's Operator elements and selects the first
        /// one. With no field, or no matching type, the list stays empty and UpdateCriteria is not
        /// called here.
        /// </summary>
        private void UpdateOpertor()
        {
            cboOperator.ListItems.Clear();
            if (_CurrentField != null)
            {
                XmlElement xmlType = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + (_CurrentField.Type).ToString() + "']");
                if (xmlType != null)
                {
                    foreach (XmlElement xmlOp in xmlType.SelectNodes("Operator"))
                    {
                        this.cboOperator.ListItems.Add(xmlOp.GetAttribute("Name"));
                    }

                    cboOperator.Text = cboOperator.ListItems[0];
                    UpdateCriteria();
                }
            }
        }
        /// <summary>
        /// Shows or hides the operator and value controls for the current field and operator, and
        /// stores in each value box's Tag the type that validation and formatting use.
        /// </summary>
        internal void UpdateCriteria()
        {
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
            XmlElement xType = (XmlElement)doc.SelectSingleNode("//Type[@Name='" + (_CurrentField.Type).ToString() + "']");
            if (xType != null)
            {
                XmlElement xOperator = (XmlElement)xType.SelectSingleNode("Operator[@Name='" + cboOperator.Text + "']");
                if (xOperator != null)
                {
                    // HideText hides both value boxes and the "to" label.
                    if (xOperator.GetAttribute("HideText") == "1")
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
                        // An empty Text2Label hides the label; Text2Visible controls the second
                        // box on its own.
                        string strLabel = xOperator.GetAttribute("Text2Label");
                        lblValue2.Visible = strLabel.Length > 0;
                        lblValue2.Text = strLabel;
                        txtValue2.Visible = ((xOperator.GetAttribute("Text2Visible")) == "1");
                    }
                    // Set value tag type for use later
                    string strType = xOperator.GetAttribute("Text1Type");
                    if ((strType.Length == 0))
                        strType = xType.GetAttribute("Name");
                    txtValue1.Tag = strType;
                    strType = xOperator.GetAttribute("Text2Type");
                    if ((strType.Length == 0))
                        strType = xType.GetAttribute("Name");
                    txtValue2.Tag = strType;

                    // Reset to Simple on every call; it becomes a drop-down only for a ValueList
                    // operator whose field supplies list items.
                    txtValue1.DropDownStyle = ComboBoxStyle.Simple;
                    if (xOperator.GetAttribute("ValueList") == "1")
                    {
                        txtValue1.Items.Clear();
                        if (_CurrentField.ListItems != null)
                        {
                            string[] itemsArray = _CurrentField.ListItems.ToArray();
                            if (itemsArray != null && itemsArray.Length > 0)
                            {
                                txtValue1.Items.AddRange(itemsArray);
                                txtValue1.DropDownStyle = ComboBoxStyle.DropDown;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns "" for an invalid or hidden box. Dates become yyyyMMdd, and other text has its
        /// apostrophes doubled, so O'Brien becomes O''Brien.
        /// </summary>
        private string TextValue(ComboBox value)
        {
            if (!ValidateTextValue(value) || !value.Visible)
                return "";
            var strType = (string)value.Tag;
            if ((strType == "Date"))
                return DateTime.Parse(value.Text).ToString("yyyyMMdd");
            else
                return value.Text.Replace("'", "''");
        }
        /// <summary>
        /// Hidden or empty boxes count as valid. Date checks use the Tag, while numeric checks use
        /// the field's type, so "1;2" on a Number field fails. Both parses use the current culture.
        /// </summary>
        private bool ValidateTextValue(ComboBox value)
        {
            if (!value.Visible)
                return true;
            if ((value.Text.Length == 0))
                return true;
            string strType = ((string)(value.Tag));
            if ((strType == "Date"))
            {
                try
                {
                    DateTime tmpDate = DateTime.Parse(value.Text);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else if ((_CurrentField.Type == FieldTypes.Number))
            {
                try
                {
                    double tmpNumber = double.Parse(value.Text);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
                return true;
        }
        private bool Value1Valid()
        {
            return ValidateTextValue(this.txtValue1);
        }
        private bool Value2Valid()
        {
            return ValidateTextValue(this.txtValue2);
        }
        /// <summary>
        /// Tints each visible box that fails validation MistyRose, then notifies the parent
        /// regardless of validity.
        /// </summary>
        private void OnChanged()
        {
            if (txtValue1.Visible)
            {
                if (ValidateTextValue(txtValue1)) txtValue1.BackColor = Color.White; else txtValue1.BackColor = Color.MistyRose;
            }
            if (txtValue2.Visible)
            {
                if (ValidateTextValue(txtValue2)) txtValue2.BackColor = Color.White; else txtValue2.BackColor = Color.MistyRose;
            }

            _Parent.FilterItemChanged(this);
        }
        /// <summary>
        /// Also wired to txtValue2, so Enter in either value box notifies the parent.
        /// </summary>
        private void txtValue1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _Parent.FilterItemEnterPressed(this);
            }
        }
        #region Events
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

        /// <summary>
        /// Removal needs the press and the release both inside the glyph, ShowRemove set, and a
        /// field chosen.
        /// </summary>
        private void FilterItem_MouseUp(object sender, MouseEventArgs e)
        {
            Rectangle rc = LocationRemove();
            if (rc.Contains(_ptMouseDown) && rc.Contains(e.Location) && _blnShowRemove == true && cboField.Text.Length > 0)
            {

                _Parent.RemoveFilterItem(this);

            }
            _ptMouseDown = new Point(-1, -1);
            this.Invalidate();
        }

        /// <summary>
        /// The field is resolved through the grandparent control's Fields, not through _Parent, so
        /// this control must sit two levels below a FilterBuilderOLD. The operator list is rebuilt
        /// before the parent hears of the change.
        /// </summary>
        private void cboField_Changed(FilterCombo sender, string OldText, string NewText)
        {
            FilterBuilderOLD FB = (FilterBuilderOLD)this.Parent.Parent;
            _CurrentField = FB.Fields.GetFieldInfoByCaption(cboField.Text);
            UpdateOpertor();
            _Parent.FilterItemValueChanged(this, OldText, NewText);
            this.Invalidate();
            OnChanged();
        }

        /// <summary>
        /// The list is rebuilt from the parent's available fields each time it opens, sorted by
        /// caption.
        /// </summary>
        private void cboField_BeforeDropDown(object sender, System.EventArgs e)
        {
            cboField.ListItems.Clear();
            SortedDictionary<string, FilterField> _FieldInfo;
            _Parent.GetAvailableFields(out _FieldInfo);
            List<string> list = new List<string>();
            foreach (FilterField item in _FieldInfo.Values)
                list.Add(item.Caption);
            list.Sort();
            cboField.ListItems = list;
        }

        /// <summary>
        /// Re-laying out is needed because the second box and its label may have appeared or
        /// disappeared.
        /// </summary>
        private void cboOperator_Changed(FilterCombo sender, string OldText, string NewText)
        {
            UpdateCriteria();
            OnChanged();
            OnResize();
            this.txtValue1.Focus();
        }

        /// <summary>
        /// Disabling and re-enabling restarts the countdown, so OnChanged fires once, after typing
        /// pauses for the interval.
        /// </summary>
        private void ValueChanged(object sender, System.EventArgs e)
        {
            timerTypeChange.Enabled = false;
            timerTypeChange.Enabled = true;
        }

        private void FilterItem_Resize(object sender, EventArgs e)
        {
            OnResize();
        }

        /// <summary>
        /// Example at the designer width of 886: Value1 width = (886-262-75)/2 = 274, the label
        /// starts at 540, and Value2 spans 563 to 837, clear of the remove glyph at 864.
        /// </summary>
        private void OnResize()
        {
            txtValue1.Width = (Width - txtValue1.Left - 75) / 2;
            lblValue2.Left = txtValue1.Right + 4;
            txtValue2.Left = lblValue2.Right + 4;
            txtValue2.Width = txtValue1.Width;
        }

        /// <summary>
        /// One-shot: stopped before notifying so it fires once per pause.
        /// </summary>
        private void timerTypeChange_Tick(object sender, EventArgs e)
        {
            timerTypeChange.Enabled = false;
            OnChanged();
        }
        #endregion

        #region "XML Functions"
        /// <summary>
        /// FieldName must come before Operator, because setting the field resets the operator to
        /// its first entry. Setting the values restarts the change timer.
        /// </summary>
        public void XmlLoad(XmlElement node)
        {
            FieldName = node.GetAttribute("FieldName");
            Operator = node.GetAttribute("Operator");
            txtValue1.Text = node.GetAttribute("Value1");
            txtValue2.Text = node.GetAttribute("Value2");
        }

        /// <summary>
        /// Saves the raw box texts, not the formatted values Where uses.
        /// </summary>
        public void XmlSave(XmlElement node)
        {
            node.SetAttribute("FieldName", FieldName);
            node.SetAttribute("Operator", Operator);
            node.SetAttribute("Value1", txtValue1.Text);
            node.SetAttribute("Value2", txtValue2.Text);
        }
        #endregion

        /// <summary>
        /// The remove image is a 16-pixel-wide strip; Index picks the normal top cell or the
        /// pressed one 16 pixels lower. Without a field, a hint and a Marlett glyph are drawn
        /// instead.
        /// </summary>
        private void FilterItem_Paint(object sender, PaintEventArgs e)
        {
            using (Pen penLight = new Pen(Color.FromArgb(248, 248, 248)))
                e.Graphics.DrawLine(penLight, 0, 0, this.Width, 0);
            using (Pen penDark = new Pen(Color.FromArgb(168, 168, 168)))
                e.Graphics.DrawLine(penDark, 0, this.Height - 1, this.Width, this.Height - 1);

            int Index = 0;
            if (cboField.Text.Length > 0)
            {
                Rectangle rc = LocationRemove();
                if (rc.Contains(_ptMouseDown) && rc.Contains(_ptMouseLocation))
                {
                    Index = 1;
                }
                else
                {
                    Index = 0;
                }
                using (Bitmap imgRemove = Properties.Resources.FitlerRemove)
                    e.Graphics.DrawImage(imgRemove, LocationRemove(), new Rectangle(0, 16 * Index, 16, 16), GraphicsUnit.Pixel);
            }
            else
            {
                e.Graphics.DrawString("Select field to add criteria", Font, Brushes.DimGray, 130, 5);
                using (Font fontMarlett = new Font("Marlett", 10))
                    e.Graphics.DrawString("3", fontMarlett, Brushes.DimGray, 120, 5);
            }
        }

        /// <summary>
        /// A 16x16 box, 6 pixels in from the right edge, shared by painting and hit testing.
        /// </summary>
        private Rectangle LocationRemove()
        {
            return new Rectangle(this.Width - 22, 3, 16, 16);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private FilterCombo cboField;
        private FilterCombo cboOperator;
        private ComboBox txtValue1;
        private ComboBox txtValue2;
        private Label lblValue2;
        private Timer timerTypeChange;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both value boxes share the ValueChanged and KeyDown handlers, and the row's height is
        /// capped at 24 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblValue2 = new System.Windows.Forms.Label();
            this.timerTypeChange = new System.Windows.Forms.Timer(this.components);
            this.txtValue2 = new System.Windows.Forms.ComboBox();
            this.txtValue1 = new System.Windows.Forms.ComboBox();
            this.cboOperator = new FilterCombo();
            this.cboField = new FilterCombo();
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
            this.cboOperator.Changed += new FilterCombo.ValueChangedEventHandler(this.cboOperator_Changed);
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
            this.cboField.Changed += new FilterCombo.ValueChangedEventHandler(this.cboField_Changed);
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
    }
}
