/*
 * A container panel with a gradient background, a caption strip along its bottom and a small
 * option button at the caption's right end. Painting differs by style: Office2010 fills a flat
 * gradient and draws separate edge lines, while the other styles fill and outline a rounded path.
 * The mouse handlers keep a three-state value for the option button that picks a row of its sprite
 * image, and a release on that button raises OptionsClicked. A double-click on the caption lays a
 * lazily created TextBox over it for renaming, and ShowToolGroupPopup moves the control into a
 * Popup, then restores its parent and location when the popup closes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic {
    /// <summary>
    /// ParentControlDesigner lets child controls be dropped onto the group in the designer.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class ToolGroup : UserControl {

        /// <summary>
        /// Office2007 and Office2010 use fixed colours; Custom uses FillGradientStart,
        /// FillGradientEnd and BorderColor.
        /// </summary>
        public enum ToolGroupStyles {
            Office2007,
            Office2010,
            Custom
        }

        private ToolGroupStyles _Style;

        private bool _blnTextShadow = false;

        public event EventHandler OptionsClicked;

        public event EventHandler CaptionChanged;

        /// <summary>
        /// Hides the inherited Load event. It is raised from the constructor, when no handler can
        /// be attached yet, and again when the control loads.
        /// </summary>
        public new event EventHandler Load;

        /// <summary>
        /// Raises the hiding Load event after the base handling.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (Load != null) {
                Load(this, e);
            }
        }

        #region Private Variables

        private TextBox _txtEditBox;
        /// <summary>
        /// 0 normal, 1 pointer over the option button, 2 left button held on it; the value times 14
        /// is the Y offset of the sprite row.
        /// </summary>
        private int _intOptionButtonState;
        /// <summary>
        /// Height of the caption strip, which CaptionRectangle and RectOptionButton both measure up
        /// from the bottom edge.
        /// </summary>
        private const int HEIGHT_CAPTION = 16;

        private Color _FillGradientStart = Color.White;
        private Color _FillGradientEnd = Color.FromArgb(234, 237, 241);
        private Color _ColorBorder = Color.DarkGray;

        protected string _strText = "ToolGroup";
        private ContentAlignment _TextAlignment = ContentAlignment.MiddleCenter;

        private bool _blnShowCaption = true;
        private bool _blnShowOptionButton = true;
        private bool _blnAllowRename = true;

        /// <summary>
        /// Where the last press happened; OnDoubleClick needs it because its event data carry no
        /// position.
        /// </summary>
        private Point _ptMouseDown = Point.Empty;
        #endregion

        #region Constructors

        public ToolGroup() {
            SetStyle(ControlStyles.ContainerControl
                | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            if (Load != null) {
                Load(this, null);
            }
        }

        private void InitializeComponent() {
            this.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
        }
        #endregion

        #region Painting

        /// <summary>
        /// The background comes first, then the caption strip, its text and the option button, and
        /// finally the border, so the border is drawn over the fill.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Stays null for Office2010, which draws lines instead of a path; the else branch at
            // the end is the only place it is used and disposed.
            GraphicsPath path = null;

            if (Style == ToolGroupStyles.Office2010) {
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    ClientRectangle, Color.White, Color.FromArgb(229, 233, 238), 90)) {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            } else if (Style == ToolGroupStyles.Office2007) {
                using (LinearGradientBrush brush = new LinearGradientBrush(
    ClientRectangle, Color.FromArgb(240, 243, 247), Color.FromArgb(237, 243, 244), 90)) {
                    // The rect is shrunk by 1 px so that the outline drawn later falls inside the
                    // client area.
                    path = GraphicsHelper.GetRoundedRect(new RectangleF(
                        ClientRectangle.X, ClientRectangle.Y,
                        ClientRectangle.Width - 1, ClientRectangle.Height - 1), 3);
                    e.Graphics.FillPath(brush, path);
                }
            } else {
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    ClientRectangle, _FillGradientStart, _FillGradientEnd, 90)) {
                    path = GraphicsHelper.GetRoundedRect(new RectangleF(
                        ClientRectangle.X, ClientRectangle.Y,
                        ClientRectangle.Width - 1, ClientRectangle.Height - 1), 3);
                    e.Graphics.FillPath(brush, path);
                }
            }

            if (_blnShowCaption) {

                RectangleF rectCaption = CaptionRectangle();

                // Office2010 gets no caption gradient; its text is drawn directly on the body
                // fill.
                if (Style != ToolGroupStyles.Office2010) {
                    using (LinearGradientBrush brush = new LinearGradientBrush(rectCaption,
        Color.FromArgb(222, 226, 238), Color.FromArgb(179, 185, 199), 90)) {

                        e.Graphics.FillRectangle(brush, rectCaption);
                    }
                }

                using (StringFormat format = GraphicsHelper.FormatFromContentAlignment(_TextAlignment)) {
                    if (_blnTextShadow) {
                        // A white copy offset by 1 px right and down is drawn first, so the dark
                        // text sits on top of it.
                        RectangleF textRectShadow = new RectangleF(rectCaption.X + 1, rectCaption.Y + 1, rectCaption.Width, rectCaption.Height);
                        using (SolidBrush shadowBrush = new SolidBrush(Color.White)) {
                            e.Graphics.DrawString(_strText, Font, shadowBrush, textRectShadow, format);
                        }
                    }

                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(64, 64, 64))) {
                        e.Graphics.DrawString(_strText, Font, textBrush, rectCaption, format);
                    }
                }

                if (_blnShowOptionButton) {
                    Rectangle optionRect = RectOptionButton();
                    // Copies a 15 × 14 source cell whose Y is state × 14, so state 2 reads from Y
                    // 28.
                    e.Graphics.DrawImage(Resources.ToolGroupMoreButton, optionRect, 0, _intOptionButtonState * 14, 15, 14, GraphicsUnit.Pixel);
                }
            }

            if (Style == ToolGroupStyles.Office2010) {
                // White left edge, a top line, a darker bottom line and a right edge whose pen
                // gradient runs from the top colour to the bottom colour.
                e.Graphics.DrawLine(Pens.White, 0, 0, 0, Height);

                using (Pen topPen = new Pen(Color.FromArgb(182, 186, 191))) {
                    e.Graphics.DrawLine(topPen, 0, 0, Width, 0);
                }

                using (Pen bottomPen = new Pen(Color.FromArgb(139, 144, 151))) {
                    e.Graphics.DrawLine(bottomPen, 0, Height - 1, Width, Height - 1);
                }

                using (LinearGradientBrush b = new LinearGradientBrush(
                    this.ClientRectangle,
                    Color.FromArgb(182, 186, 191),
                    Color.FromArgb(139, 144, 151), 90)) {

                    using (Pen rightPen = new Pen(b)) {
                        e.Graphics.DrawLine(rightPen,Width - 1,0,Width - 1,Height);
                    }
                }
            } else {
                using (Pen borderPen = new Pen(_ColorBorder)) {
                    e.Graphics.DrawPath(borderPen, path);
                }
                path.Dispose();
            }
        }

        private RectangleF CaptionRectangle() {
            // Bottom strip 16 px high, one pixel above the bottom edge. Height 90 and width 100
            // give (0, 73, 99, 16).
            return ((Rectangle)new Rectangle(0, Height - HEIGHT_CAPTION - 1, Width - 1, HEIGHT_CAPTION));
        }

        private Rectangle RectOptionButton() {
            // 15 × 14 box at the right end of the caption. Height 90 and width 100 give (84, 75,
            // 15, 14).
            return new Rectangle(Width - 16, Height - HEIGHT_CAPTION + 1, 15, 14);
        }
        #endregion

        #region MouseControls

        /// <summary>
        /// Sets state 2 while the left button is held over the option button, 1 while the pointer
        /// is merely over it, and 0 elsewhere.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            int intNewOptionButtonState = 0;

            if (RectOptionButton().Contains(e.Location)) {

                if (e.Button == MouseButtons.Left) {
                    intNewOptionButtonState = 2;
                } else {
                    intNewOptionButtonState = 1;
                }
            }

            UpdateOptionButtonState(intNewOptionButtonState);
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            UpdateOptionButtonState(0);
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            UpdateOptionButtonState(0);
        }

        /// <summary>
        /// Uses the same state rule as OnMouseMove and also records the press point for
        /// double-click detection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {

            int intNewOptionButtonState = 0;

            if (RectOptionButton().Contains(e.Location)) {

                if (e.Button == MouseButtons.Left) {
                    intNewOptionButtonState = 2;
                } else {
                    intNewOptionButtonState = 1;
                }
            }

            _ptMouseDown = e.Location;

            UpdateOptionButtonState(intNewOptionButtonState);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            // OptionsClicked fires only when the caption and the option button are both visible
            // and the left button is released over it; the state always returns to 0.
            if (_blnShowCaption && _blnShowOptionButton && RectOptionButton().Contains(e.Location)) {

                if (e.Button == MouseButtons.Left && OptionsClicked != null) {
                    OptionsClicked(this, null);
                }
            }

            UpdateOptionButtonState(0);
        }

        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);

            if (_blnAllowRename) {
                // A double-click only renames when the first press was inside the caption strip.
                if (CaptionRectangle().Contains(_ptMouseDown)) {
                    StartRename();
                }
            }
        }

        /// <summary>
        /// Repaints only on an actual change, so ordinary mouse moves cause no redraw.
        /// </summary>
        private void UpdateOptionButtonState(int NewOptionButtonState) {
            if (NewOptionButtonState != _intOptionButtonState) {
                _intOptionButtonState = NewOptionButtonState;
                Invalidate();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stores the caption drawn in the strip; the rename box writes the field directly instead
        /// of going through this setter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text {
            get {
                return _strText;
            }

            set {
                _strText = value;
                Invalidate();
            }
        }

        public bool ShowCaption {
            get {
                return _blnShowCaption;
            }

            set {
                _blnShowCaption = value;
                Invalidate();
            }
        }

        public Color BorderColor {
            get {
                return _ColorBorder;
            }

            set {
                _ColorBorder = value;
                Invalidate();
            }
        }

        public Color FillGradientEnd {
            get {
                return _FillGradientEnd;
            }

            set {
                _FillGradientEnd = value;
                Invalidate();
            }
        }

        public Color FillGradientStart {
            get {
                return _FillGradientStart;
            }

            set {
                _FillGradientStart = value;
                Invalidate();
            }
        }

        public bool ShowOptionButton {
            get {
                return _blnShowOptionButton;
            }

            set {
                _blnShowOptionButton = value;
                Invalidate();
            }
        }

        public ToolGroupStyles Style {
            get {
                return _Style;
            }

            set {
                _Style = value;
                Invalidate();
            }
        }

        public bool AllowRename {
            get {
                return _blnAllowRename;
            }

            set {
                _blnAllowRename = value;
            }
        }

        public ContentAlignment TextAlign {
            get {
                return _TextAlignment;
            }

            set {
                _TextAlignment = value;
                Invalidate();
            }
        }

        public bool TextShadow {
            get {
                return _blnTextShadow;
            }

            set {
                _blnTextShadow = value;
            }
        }
        #endregion

        #region Renaming

        /// <summary>
        /// The box is created and its handlers are attached only once; each call repositions it
        /// over the caption, loads the current text, selects it and focuses it.
        /// </summary>
        public void StartRename() {

            if (_txtEditBox == null) {
                _txtEditBox = new TextBox();

                _txtEditBox.BackColor = Color.Gainsboro;
                _txtEditBox.BorderStyle = BorderStyle.None;
                _txtEditBox.Size = new Size(10, 13);
                _txtEditBox.TextAlign = HorizontalAlignment.Center;
                _txtEditBox.Visible = false;
                _txtEditBox.KeyDown += new KeyEventHandler(txtEditBox_KeyDown);
                _txtEditBox.Leave += new EventHandler(txtEditBox_Leave);

                this.Controls.Add(_txtEditBox);
            }

            RectangleF r = CaptionRectangle();

            // Shrinks the caption by 1 px on each side, so (0, 73, 99, 16) becomes (1, 74, 97,
            // 14).
            Rectangle rect = new Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
            rect.Inflate(-1, -1);

            _txtEditBox.Location = rect.Location;
            _txtEditBox.Size = rect.Size;
            _txtEditBox.Text = _strText;
            _txtEditBox.Visible = true;

            _txtEditBox.SelectAll();
            _txtEditBox.Focus();
        }

        /// <summary>
        /// Losing focus hides the box without saving, the same as Escape.
        /// </summary>
        private void txtEditBox_Leave(object sender, EventArgs e) {
            _txtEditBox.Visible = false;
        }

        private void txtEditBox_KeyDown(object sender, KeyEventArgs e) {
            // Return commits the text and raises CaptionChanged before hiding the box; Escape
            // hides it and keeps the old caption.
            if (e.KeyCode == Keys.Return) {
                _strText = _txtEditBox.Text;

                if (CaptionChanged != null) {
                    CaptionChanged(this, null);
                }

                _txtEditBox.Visible = false;
            } else if (e.KeyCode == Keys.Escape) {
                _txtEditBox.Visible = false;
            }
        }
        #endregion

        #region ToolGroupPopup

        /// <summary>
        /// Shows the group floating at its current screen position inside a reused Popup;
        /// PopupClosing puts it back.
        /// </summary>
        public void ShowToolGroupPopup() {

            // The location is saved only when no popup is showing, so a repeated call keeps the
            // original spot.
            if (this.popup == null || !this.popup.Visible) {
                _Location = this.Location;
            }

            // Uses the current parent, which is still the real container whenever the popup is not
            // yet visible.
            Point ptScreen = this.Parent.PointToScreen(this.Location);

            if (this.popup == null) {

                popup = new SYTAREX.UI.Popups.Popup(this);
                popup.Closing += new ToolStripDropDownClosingEventHandler(PopupClosing);

            } else {
                // A reused popup gets this control as its content again before it is shown.
                popup.Content = this;
            }

            if (!popup.Visible) {
                // The parent is saved just before showing, so PopupClosing can put the control
                // back where it came from.
                _Parent = this.Parent;
                popup.Show(ptScreen);
            }
        }

        /// <summary>
        /// Restores the saved parent and location while the popup is closing.
        /// </summary>
        private void PopupClosing(object sender, ToolStripDropDownClosingEventArgs e) {
            this.Parent = _Parent;
            this.Location = _Location;
        }

        /// <summary>
        /// Parent, popup and location saved by ShowToolGroupPopup and read by PopupClosing.
        /// </summary>
        Control _Parent;
        Popup popup;
        Point _Location;

        #endregion
    }
}
