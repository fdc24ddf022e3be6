/*
 * A single filter-criterion row that paints its field box, operator box, units box and remove
 * button itself, and hosts real controls only for value entry. Operators come from the owning
 * FilterBuilder's operator XML, looked up by the field's type. Picking an operator rebuilds the
 * value controls, units and second-value label from that element's attributes and then recomputes
 * the layout. Edits restart a timer whose tick validates and notifies the builder. Where fills the
 * operator's Criteria template with the entered values. XmlLoad must set FieldName before
 * Operator, because the operator lookup needs the field's type.
 */
namespace SYTAREX.UI.Graphite {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Text;
    using System.Xml;
    using SYTAREX.UI.Plastic;
    using SYTAREX.Services;
    using SYTAREX.UI.Properties;

    /// <summary>
    /// A row whose _field is null acts as the "add criteria" placeholder. The fixed 24-pixel
    /// minimum and maximum heights keep every row the same height when docked to the top.
    /// </summary>
    public class FilterBuilderItem : UserControl {


        /// <summary>
        /// These are pixel widths and heights. All box rectangles are derived from them in the
        /// constructor and DoLayout.
        /// </summary>
        private const int WIDTH_FIELD = 170;
        private const int WIDTH_OPERATOR = 120;
        private const int WIDTH_UNIT = 70;
        private const int COMBO_HEIGHT = 17;
        private const int PAD = 5;

        /// <summary>
        /// When this is null, painting shows only the field prompt, and clicks on the operator box
        /// are ignored.
        /// </summary>
        internal FilterBuilderField _field;
        internal FilterBuilder _filterBuilder;

        private PlasticContextMenuStrip _popupMenu = new PlasticContextMenuStrip();

        /// <summary>
        /// The same rectangles serve both painting and hit-testing in OnMouseUp, so moving one
        /// moves its click area too.
        /// </summary>
        private Rectangle _rectField;
        private Rectangle _rectOperator;
        private Rectangle _rectRemove;

        private Rectangle _rectValue1;
        private Rectangle _rectValue2;

        /// <summary>
        /// It starts as a copy of the operator box, and its width is later replaced by the measured
        /// width of the Text2Label string.
        /// </summary>
        private Rectangle _rectValue2Label = Rectangle.Empty;
        private Rectangle _rectUnits;

        /// <summary>
        /// Point.Empty means no button is held. (0,0) lies outside every box, because all of them
        /// start at y=3 or lower, so no box is drawn pressed.
        /// </summary>
        private Point _ptMouseDown;
        private Point _ptMouseMove;

        /// <summary>
        /// This is the chosen Operator element from the operator XML. It is null after
        /// ResetOperator, and Where then returns an empty string.
        /// </summary>
        private XmlElement _nodeOperator;

        private string _strText2Label = "";

        private String _strOperatorName = "";
        /// <summary>
        /// This holds the comma-separated Units attribute split into menu choices. _strUnit holds
        /// the one currently selected.
        /// </summary>
        private String[] _astrUnits = new string[0];
        private String _strUnit = "";
        /// <summary>
        /// When the operator's Modifier attribute is "-", TextValue negates unit-based date
        /// offsets, so the count is taken as time in the past.
        /// </summary>
        private String _strModifier = "";

        /// <summary>
        /// Both value controls are created on first need by Value1ComboShow or Value2TextShow.
        /// After that they are only hidden or shown.
        /// </summary>
        private TextBox _txtValue2;
        private ComboBox _cboValue1;

        /// <summary>
        /// This timer debounces typing. Its Interval is never set, so the Windows Forms default of
        /// 100 ms applies.
        /// </summary>
        private Timer _timerTypeChange;

        public FilterBuilderItem(FilterBuilder FilterBuilder,FilterBuilderField Field = null) {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(20000, 24);
            this.MinimumSize = new System.Drawing.Size(200, 24);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Dock = System.Windows.Forms.DockStyle.Top;
            this.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);

            _filterBuilder = FilterBuilder;
            _field = Field;

            _popupMenu.ShowImageMargin = false;

            // Initial layout: the field box spans x=3..173 and the operator box x=178..298. The
            // label and units boxes start at the operator's X, and DoLayout later moves them right
            // of the first value.
            _rectField = new System.Drawing.Rectangle(3, 3, WIDTH_FIELD, 17);
            _rectOperator = new Rectangle(_rectField.Right + PAD, _rectField.Top, WIDTH_OPERATOR, COMBO_HEIGHT);
            _rectValue2Label = new System.Drawing.Rectangle(_rectOperator.Location, _rectOperator.Size);
            _rectUnits = new System.Drawing.Rectangle(_rectOperator.X, _rectOperator.Y, WIDTH_UNIT, COMBO_HEIGHT);

            DoLayout();

            _timerTypeChange = new Timer();
            _timerTypeChange.Tick += new EventHandler(timerTypeChange_Tick);

            // SetDefaultOperator reads _field.Type, so it is only called when a field was
            // supplied.
            if (_field != null) {
                SetDefaultOperator();
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// The child controls and the popup menu are disposed and nulled before base disposal.
        /// Exceptions from these calls are swallowed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if (_cboValue1 != null) {
                    _cboValue1.Dispose();
                    _cboValue1 = null;
                }
                if (_txtValue2 != null) {
                    _txtValue2.Dispose();
                    _txtValue2 = null;
                }
                if (_popupMenu != null) {
                    _popupMenu.Dispose();
                    _popupMenu = null;
                }
            }
            catch { }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(20000, 24);
            this.MinimumSize = new System.Drawing.Size(200, 24);
            this.Name = "FilterBuilderItem";
            this.Size = new System.Drawing.Size(528, 24);
            this.ResumeLayout(false);

        }

        public FilterBuilderField Field {
            get { return _field; }
        }

        public string FieldName {
            get { return _field == null ? "" : _field.Name; }
            // An unknown name makes TryGetValue set _field to null, turning the row into a
            // placeholder. ResetOperator then clears the operator and hides the value combo. No
            // default operator is chosen here.
            set {
                _filterBuilder._colFields.TryGetValue(value, out _field);
                ResetOperator();
                this.Invalidate();
            }
        }

        public string Operator {
            get { return _strOperatorName; }
            // The value is matched against an operator's Name first and then its ShortName. If the
            // field, its Type node or the operator is missing, the operator is reset instead.
            set {
                if (_field == null) {
                    ResetOperator();
                    return;
                }
                // The field type is placed directly into the XPath string, so the Type element's
                // Name must equal the enum's text.
                XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type + "']");
                if (nodeType == null) {
                    ResetOperator();
                    return;
                }
                XmlElement nodeOperator = (XmlElement)nodeType.SelectSingleNode("Operator[@Name='" + value + "']");
                if (nodeOperator == null) {
                    nodeOperator = (XmlElement)nodeType.SelectSingleNode("Operator[@ShortName='" + value + "']");
                }
                if (nodeOperator == null) {
                    ResetOperator();
                    return;
                }
                UpdateOperatorState(nodeOperator);
            }
        }

        public string Value {
            // The same text is written into both value controls when they exist.
            set {
                if (_cboValue1 != null) {
                    _cboValue1.Text = value;
                }
                if (_txtValue2 != null) {
                    _txtValue2.Text = value;
                }
            }
        }

        private void ClearCriteria() {
            if (_cboValue1 != null) _cboValue1.Text = "";
            if (_txtValue2 != null) _txtValue2.Text = "";
        }

        protected override void OnPaint(PaintEventArgs e) {
            try {
                // The row is filled light grey, with a lighter line across the top edge and a
                // darker line along the bottom.
                using (SolidBrush brushBack = new SolidBrush(Color.FromArgb(232, 232, 232))) e.Graphics.FillRectangle(brushBack, this.ClientRectangle);
                using (Pen penLight = new Pen(Color.FromArgb(248, 248, 248))) e.Graphics.DrawLine(penLight, 0, 0, this.Width, 0);
                using (Pen penDark = new Pen(Color.FromArgb(168, 168, 168))) e.Graphics.DrawLine(penDark, 0, this.Height - 1, this.Width, this.Height - 1);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                Color FillTop = Color.FromArgb(233, 233, 233);
                Color FillBottom = Color.FromArgb(220, 220, 220);

                // Placeholder row: an empty field box, a prompt, and a glyph from the Marlett
                // symbol font between them.
                if (_field == null) {
                    PaintCombo(e.Graphics, _rectField, "");
                    e.Graphics.DrawString("Select field to add criteria", this.Font, Brushes.DimGray, _rectField.Right + 12, 5);
                    using (Font fontMarlett = new Font("Marlett", 10)) e.Graphics.DrawString("3", fontMarlett, Brushes.DimGray, _rectField.Right + 2, 5);

                } else {

                    // The button state is pressed when the button went down inside it, hover when
                    // the pointer is over it, and normal otherwise. PaintCombo uses the same rule.
                    if (_rectRemove.Contains(_ptMouseDown)) {
                        e.Graphics.DrawBox(_rectRemove, PlasticGradientRenderer.ColorsPressed, UIPalette.ButtonMouseDownBorder, _rectRemove.Height / 2, 1.5F);
                    } else if (_rectRemove.Contains(_ptMouseMove)) {
                        e.Graphics.DrawBox(_rectRemove, PlasticGradientRenderer.ColorsSelected, UIPalette.ButtonMouseDownBorder, _rectRemove.Height / 2, 1.5F);
                    } else {
                        e.Graphics.DrawBox(_rectRemove, FillTop, FillBottom, Color.DimGray, _rectRemove.Height / 2, 90, 1.5F);
                    }
                    // This draws a 9x3 bar inside the 17x17 remove button.
                    e.Graphics.FillRectangle(Brushes.DarkSlateGray, _rectRemove.X + 4, _rectRemove.Y + 7, 9, 3);

                    PaintCombo(e.Graphics, _rectField, this.Field.Caption);
                    PaintCombo(e.Graphics, _rectOperator, _strOperatorName);

                    // The units box shares its X with the label area, so at most one of them is
                    // expected to be in use for an operator.
                    if (_strUnit.Length > 0) {
                        PaintCombo(e.Graphics, _rectUnits, _strUnit);
                    }

                    if (_strText2Label.Length > 0) {
                        e.Graphics.DrawString(_strText2Label, this.Font, Brushes.Black, _rectValue2Label.Left, _rectValue2Label.Top + 1);
                    }
                }
            } catch { }
        }

        /// <summary>
        /// It draws a combo-like box in three states, with an up/down arrow bitmap 10 pixels from
        /// the right and the caption inset by PAD.
        /// </summary>
        private void PaintCombo(Graphics g, Rectangle rect, string Text) {
            if (rect.Contains(_ptMouseDown)) {
                g.DrawBox(rect, PlasticGradientRenderer.ColorsPressed, UIPalette.ButtonMouseDownBorder, rect.Height / 2, 1.5F);
            } else if (rect.Contains(_ptMouseMove)) {
                g.DrawBox(rect, PlasticGradientRenderer.ColorsSelected, UIPalette.ButtonMouseDownBorder, rect.Height / 2, 1.5F);
            } else {
                g.DrawBox(rect, UIPalette.ButtonNormalFillGradientTop, UIPalette.ButtonNormalFillGradientBottom, UIPalette.ButtonNormalBorder, rect.Height / 2, 90, 1.5F);
            }
            using (Bitmap arrow = Resources.ArrowUpDown) g.DrawImage(arrow, rect.Right - 10, rect.Top + PAD);
            g.DrawString(Text, this.Font, Brushes.Black, rect.Left + PAD, rect.Top + 1);
        }

        /// <summary>
        /// This recomputes the right-side rectangles from the current width.
        /// </summary>
        private void DoLayout() {

            // The remove button is pinned to the right edge. With Width 528 it sits at X=506.
            _rectRemove = new System.Drawing.Rectangle(this.Width - 22, 3, COMBO_HEIGHT, COMBO_HEIGHT);
            // With no label and no units, the single value fills the space up to the remove
            // button. With Width 528 it is x=303 and width 528-298-31=199.
            if (_strText2Label.Length == 0 && _strUnit.Length == 0) {
                _rectValue1 = new Rectangle(_rectOperator.Right + PAD, 2, this.Width - _rectOperator.Right - 31, COMBO_HEIGHT + 3);
            } else {
                // With a label or units, the value takes a third of the space after the operator.
                // With Width 528 that is (528-298)/3=76, so the label and units start at
                // 303+76+5=384.
                _rectValue1 = new Rectangle(_rectOperator.Right + PAD, 2, (this.Width - _rectOperator.Right) / 3, COMBO_HEIGHT + 3);
            }
            _rectValue2Label.X = _rectValue1.Right + PAD;
            _rectUnits.X = _rectValue2Label.X;
            // The second value sits after the label and has the same size as the first.
            _rectValue2 = new Rectangle(_rectValue2Label.Right + PAD, _rectValue1.Top, _rectValue1.Width, _rectValue1.Height);

            // Only the combo's size is updated, because its X depends only on the operator box,
            // which never moves.
            if (_cboValue1 != null) _cboValue1.Size = _rectValue1.Size;
            if (_txtValue2 != null) {
                _txtValue2.Location = _rectValue2.Location;
                _txtValue2.Size = _rectValue2.Size;
            }
        }

        protected override void OnResize(EventArgs e) {
            DoLayout();
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            _ptMouseMove = Point.Empty;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            _ptMouseMove = e.Location;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            _ptMouseDown = e.Location;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            // Clearing the press point first makes the repaint at the end draw every box
            // unpressed.
            _ptMouseDown = Point.Empty;
            // Remove is tested first. The builder drops this row, the back-reference is cleared so
            // OnChanged stops notifying, and the control disposes itself.
            if (_rectRemove.Contains(e.Location)) {
                _filterBuilder.RemoveCriteria(this);
                _filterBuilder = null;
                this.Dispose();
            } else if (_rectField.Contains(e.Location)) {
                ShowAddFieldMenu();
            } else if (_rectOperator.Contains(e.Location) && _field != null) {
                ShowSelectOperatorMenu();
            } else if (_strUnit.Length > 0 && _rectUnits.Contains(e.Location)) {
                ShowSelectUnitsMenu();
            }
            this.Invalidate();
        }

        private void ShowAddFieldMenu() {
            _popupMenu.Items.Clear();
            List<FilterBuilderField> Fields = _filterBuilder.GetAvailableFields();
            // The menu is only shown when the builder reports available fields. Each item's Tag
            // carries its FilterBuilderField.
            if (Fields.Count > 0) {
                foreach (FilterBuilderField Field in Fields) {
                    ToolStripMenuItem menuitem = new ToolStripMenuItem(Field.Caption, null, FieldMenuItemClicked);
                    menuitem.Tag = Field;
                    _popupMenu.Items.Add(menuitem);
                }
                _popupMenu.Show(this, _rectField.Location);
            }
        }

        private void FieldMenuItemClicked(object sender, EventArgs e) {
            FilterBuilderField Field = (FilterBuilderField)(sender as ToolStripMenuItem).Tag;
            // On the placeholder row the choice asks the builder to add a new criterion. On an
            // existing row it swaps the field and resets to that type's default operator, clearing
            // the values.
            if (_field == null) {
                _filterBuilder.AddCriteria(Field);
            } else {
                _field = Field;
                SetDefaultOperator();
                this.Invalidate();
            }
        }

        private void ShowSelectUnitsMenu() {
            _popupMenu.Items.Clear();
            // The menu items show the unit names themselves. The clicked item's Text becomes the
            // new unit.
            foreach (string unit in _astrUnits) {
                ToolStripMenuItem menuitem = new ToolStripMenuItem(unit, null, UnitMenuItemClicked);
                _popupMenu.Items.Add(menuitem);
            }
            _popupMenu.Show(this, _rectUnits.Location);
        }

        private void UnitMenuItemClicked(object sender, EventArgs e) {
            _strUnit = (sender as ToolStripMenuItem).Text;
            this.Invalidate();
            // A unit change alters the computed date, so it is reported at once, without the
            // typing delay.
            OnChanged();
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            if (_cboValue1 != null) {
                _cboValue1.Focus();
            }
        }

        private void SetDefaultOperator() {
            XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type + "']");
            if (nodeType == null) return;
            // The first child of the matching Type element is the default operator. It is cast to
            // XmlElement, so that child must be an element.
            UpdateOperatorState((XmlElement)nodeType.FirstChild);
            ClearCriteria();
            if (_cboValue1 != null) {
                _cboValue1.Focus();
            }
        }

        private void ShowSelectOperatorMenu() {
            _popupMenu.Items.Clear();

            // The menu lists every Operator child by Name and stores the element in Tag for
            // UpdateOperatorState.
            XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type + "']");
            if (nodeType == null) return;

            foreach (XmlElement node in nodeType.SelectNodes("Operator")) {
                ToolStripMenuItem menuitem = new ToolStripMenuItem(node.GetAttribute("Name"), null, OperatorMenuItemClicked);
                menuitem.Tag = node;
                _popupMenu.Items.Add(menuitem);
            }
            _popupMenu.Show(this, _rectOperator.Location);
        }

        private void OperatorMenuItemClicked(object sender, EventArgs e) {
            UpdateOperatorState((XmlElement)(sender as ToolStripMenuItem).Tag);
            this.Invalidate();
            OnChanged();
        }

        private void ResetOperator() {
            // Clearing _nodeOperator makes Where return an empty string until another operator is
            // chosen.
            _strOperatorName = "";
            _nodeOperator = null;
            if (_cboValue1 != null) _cboValue1.Visible = false;
        }

        private void UpdateOperatorState(XmlElement node) {
            _nodeOperator = node;
            _strOperatorName = node.GetAttribute("Name");

            // HideText marks operators that take no value. The combo is hidden, and TextValue then
            // yields an empty string for it.
            if (SafeDataCaster.ToBool(node.GetAttribute("HideText"), false)) {
                if (_cboValue1 != null) _cboValue1.Visible = false;
            } else {
                Value1ComboShow();

                _cboValue1.Items.Clear();
                // Fields with list items get an editable drop-down and fields without them a plain
                // text box. Afterwards the operator's Style attribute, when it names a style,
                // overrides both.
                if (this.Field.ListItems.Count > 0) {
                    _cboValue1.Items.AddRange(_field.ListItems.ToArray());
                    _cboValue1.DropDownStyle = ComboBoxStyle.DropDown;
                } else {
                    _cboValue1.DropDownStyle = ComboBoxStyle.Simple;
                }
                switch (SafeDataCaster.ToString(node.GetAttribute("Style"),"")) {
                    case "Simple": _cboValue1.DropDownStyle = ComboBoxStyle.Simple; break;
                    case "DropDown": _cboValue1.DropDownStyle = ComboBoxStyle.DropDown; break;
                    case "DropDownList": _cboValue1.DropDownStyle = ComboBoxStyle.DropDownList; break;
                }
            }

            // A Units value such as "Days,Weeks" becomes the menu choices, and "Days" is
            // preselected.
            _strUnit = node.GetAttribute("Units");
            if (_strUnit.Length > 0) {
                _astrUnits = _strUnit.Split(new char[] { ',' });
                _strUnit = _astrUnits[0];
            }
            _strModifier = node.GetAttribute("Modifier");
            _strText2Label = node.GetAttribute("Text2Label");
            // Text2Label both labels and enables the second value. Its measured width sizes the
            // label gap before DoLayout places the text box.
            if (_strText2Label.Length > 0) {
                using (Graphics g = Graphics.FromHwnd(this.Handle)) {
                    SizeF newsize = g.MeasureString(_strText2Label, this.Font);
                    _rectValue2Label.Width = (int)newsize.Width;
                    Value2TextShow();
                }
            } else {
                Value2TextHide();
            }

            // The layout is rerun because label and unit presence switch DoLayout between the
            // full-width and one-third value widths.
            DoLayout();

            if (_cboValue1 != null) {
                _cboValue1.Focus();
            }
        }

        protected override void OnEnter(EventArgs e) {
            if (_cboValue1 != null) {
                _cboValue1.Focus();
            }
        }

        /// <summary>
        /// The combo is created once, wired for change and Enter handling, and placed at the
        /// current value rectangle. Later calls only make it visible.
        /// </summary>
        private void Value1ComboShow() {
            if (_cboValue1 == null) {
                _cboValue1 = new ComboBox();
                _cboValue1.Size = _rectValue1.Size;
                _cboValue1.Location = _rectValue1.Location;
                _cboValue1.Font = new Font("Segoe UI", 7.5F, FontStyle.Bold);
                _cboValue1.TextChanged += ValueChanged;
                _cboValue1.KeyUp += ValueKeyUp;

                this.Controls.Add(_cboValue1);
            }
            _cboValue1.Visible = true;
        }

        /// <summary>
        /// The text box is created once in the same way, at the second-value rectangle.
        /// </summary>
        private void Value2TextShow() {
            if (_txtValue2 == null) {
                _txtValue2 = new TextBox();
                _txtValue2.Size = _rectValue2.Size;
                _txtValue2.Location = _rectValue2.Location;
                _txtValue2.Font = new Font("Segoe UI", 7.5F, FontStyle.Bold);
                _txtValue2.TextChanged += ValueChanged;
                _txtValue2.KeyUp += ValueKeyUp;

                this.Controls.Add(_txtValue2);
            }
            _txtValue2.Visible = true;
        }

        private void Value2TextHide() {
            if (_txtValue2 != null) {
                _txtValue2.Visible = false;
            }
        }

        /// <summary>
        /// Turning the timer off and on restarts its countdown. A burst of keystrokes therefore
        /// produces a single tick after the last one.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e) {
            _timerTypeChange.Enabled = false;
            _timerTypeChange.Enabled = true;
        }

        /// <summary>
        /// Enter in either value control is forwarded to the builder as its own event.
        /// </summary>
        private void ValueKeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                _filterBuilder.RaiseEnterPressed();
            }
        }

        /// <summary>
        /// The timer is stopped so each burst of edits reports once.
        /// </summary>
        private void timerTypeChange_Tick(object sender, EventArgs e) {
            _timerTypeChange.Enabled = false;
            OnChanged();
        }

        /// <summary>
        /// Validate updates the controls' background colours. The builder is skipped once this row
        /// has been removed.
        /// </summary>
        private void OnChanged() {
            Validate();
            if (_filterBuilder != null) {
                _filterBuilder.FilterItemChanged(this);
            }
        }

        private bool Validate() {
            bool ok = true;

            // Only visible controls are checked. Once one check fails, && skips ValidateControl
            // for the next control, so its colour stays as it was.
            if (_cboValue1 != null && _cboValue1.Visible) {
                ok = ok && ValidateControl(_cboValue1);
            }
            if (_txtValue2 != null && _txtValue2.Visible) {
                ok = ok && ValidateControl(_txtValue2);
            }
            return ok;
        }

        private bool ValidateControl(Control ctl) {
            // The operator's ValitionType attribute, when present, replaces the field type as the
            // rule to check against.
            string basetype = _nodeOperator.GetAttribute("ValitionType");
            if (basetype.Length == 0) {
                basetype = _field.Type.ToString();
            }
            if (basetype == "Date") {
                // Empty text is invalid but shown white, so a blank box is not flagged before the
                // user types.
                if (ctl.Text.Length == 0) {
                    ctl.BackColor = Color.White;
                    return false;
                }
                DateTime tryvalue;
                if (!DateTime.TryParse(ctl.Text, out tryvalue)) {
                    ctl.BackColor = Color.MistyRose;
                    return false;
                }
            } else if (basetype == "Number") {
                if (ctl.Text.Length == 0) {
                    ctl.BackColor = Color.White;
                    return false;
                }
                double tryvalue;
                // Number text must parse as double under the current culture. Failure tints the
                // box MistyRose.
                if (!double.TryParse(ctl.Text, out tryvalue)) {
                    ctl.BackColor = Color.MistyRose;
                    return false;
                }
            }
            // Text of any other type is valid whenever it is non-empty.
            ctl.BackColor = Color.White;
            return ctl.Text.Length > 0;
        }

        public string Where {
            get {
                if (!Validate() || _nodeOperator == null) return "";

                // List operators split the first value on ';' and apply the Criteria template to
                // each non-empty item. The split is made on TextValue's output, after quote
                // doubling.
                if (_nodeOperator.GetAttribute("ValueList") == "1") {
                    StringBuilder where = new StringBuilder("(");
                    string listop = _nodeOperator.GetAttribute("ListOp");
                    string[] values = TextValue(_cboValue1).Split(new char[] { ';' });
                    foreach (string value in values) {
                        if (value.Trim().Length > 0) {
                            // The builder starts as "(", so a join operator is added before every
                            // item but the first. With ListOp "OR", "a;b" becomes "(" + clause a +
                            // " OR " + clause b + ")".
                            if (where.Length > 2) {
                                where.Append(string.Format(" {0} ", listop));
                            }
                            string strWhere = _nodeOperator.GetAttribute("Criteria");
                            // {NOW} is replaced with today's date as yyyyMMdd before
                            // string.Format. In the template, {0} is the field's WhereName and {1}
                            // is the item.
                            strWhere = strWhere.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));

                            where.Append(string.Format(strWhere, this._field.WhereName, value.Trim()));
                        }
                    }
                    where.Append(")");
                    return where.ToString();
                } else {
                    string strWhere = _nodeOperator.GetAttribute("Criteria");
                    strWhere = strWhere.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));
                    // For single operators, {1} and {2} receive the first and second values. A
                    // hidden control supplies an empty string.
                    return string.Format(strWhere, _field.WhereName, TextValue(_cboValue1), TextValue(_txtValue2));
                }
            }
        }

        /// <summary>
        /// This turns a control's text into the value placed in the criteria.
        /// </summary>
        private string TextValue(Control ctl) {
            int modifier = 1;
            if (_strModifier == "-") modifier = -1;

            // A missing or hidden control yields an empty string.
            if (ctl == null || !ctl.Visible) return "";

            if (_field.Type == FieldTypes.DateInt || _field.Type == FieldTypes.DateType) {
                // Try to interpret this as a units based date
                int daystoadd;
                // An integer with a unit is read as an offset from now. For example, with unit
                // "Weeks", text "2" and modifier "-", the result is today minus 14 days as
                // yyyyMMdd.
                if (_strUnit.Length > 0 && int.TryParse(ctl.Text, out daystoadd)) {
                    if (_strUnit == "Days") {
                        return DateTime.Now.AddDays(daystoadd * modifier).ToString("yyyyMMdd");
                    } else if (_strUnit == "Months") {
                        return DateTime.Now.AddMonths(daystoadd * modifier).ToString("yyyyMMdd");
                    } else if (_strUnit == "Weeks") {
                        return DateTime.Now.AddDays(daystoadd * 7 * modifier).ToString("yyyyMMdd");
                    } else if (_strUnit == "Years") {
                        return DateTime.Now.AddYears(daystoadd * modifier).ToString("yyyyMMdd");
                    }
                }
                // Now see if this is a date expression
                string result;
                try {
                    result = DateTime.Parse(ctl.Text).ToString("yyyyMMdd");
                } catch {
                    result = "";
                }
                return result;
            } else {
                // Non-date values have each single quote doubled, so it's becomes it''s.
                return ctl.Text.Replace("'", "''");
            }
        }


        public void XmlLoad(XmlElement node) {
            // The order matters. FieldName sets the field, Operator then creates the value
            // controls, and only then can the values be assigned. Each assignment restarts the
            // change timer.
            FieldName = node.GetAttribute("FieldName");
            Operator = node.GetAttribute("Operator");
            if (_cboValue1 != null) _cboValue1.Text = node.GetAttribute("Value1");
            if (_txtValue2 != null) _txtValue2.Text = node.GetAttribute("Value2");
        }

        public void XmlSave(XmlElement node) {
            // _field must be set, because its Name is read directly. The value attributes are
            // written only for controls that have been created.
            node.SetAttribute("FieldName", _field.Name);
            node.SetAttribute("Operator", _strOperatorName);
            if (_cboValue1 != null) node.SetAttribute("Value1", _cboValue1.Text);
            if (_txtValue2 != null) node.SetAttribute("Value2", _txtValue2.Text);
        }
    }
}
