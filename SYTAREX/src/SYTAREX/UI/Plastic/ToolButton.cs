/*
 * A flat, owner-drawn toolbar button that works as a push or toggle button and can open a context
 * menu or a popup-hosted control as a drop-down. Mouse handlers record the pressed button, the
 * last pointer X, and the hover and press flags. OnPaint turns these flags into one visual state
 * and draws the gradient background, glyph, caption and optional arrow. With OnArrow behaviour the
 * face is split at ArrowX - 4: presses right of that line open the drop-down, and clicks left of
 * it raise Click. The drop-down's Closed event clears the open flag, which removes the Checked
 * look drawn while it is open.
 */
namespace SYTAREX.UI.Plastic {
    using SYTAREX.UI.Popups;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SYTAREX.UI.Properties;

    [DefaultEvent("Click"), ToolboxBitmap(@"P:\_Net\SYTAREX\sytarexLibrary\sytarexPlastic\ToolButton\Toolbox.png")]
    public class ToolButton : Control, IButtonControl {
        private const int BUTTON_HEIGHT = 0x16;
        private bool _blnShowDisabledBackground = true;
        private bool _blnChecked;
        private bool _blnMouseDown;
        private bool _blnMouseOver;
        /// <summary>
        /// True while the drop-down menu or popup is open; it forces the Checked look and is
        /// cleared by DropDownClosed.
        /// </summary>
        private bool _blnPopupVisible;
        private bool _blnShowArrow;
        private Bitmap _bmpButtonGlyph;
        private Bitmap _bmpCustomDraw;
        private ToolButtonBackground _BackgroundStyle;
        private ToolButtonStyle _ButtonStyle = ToolButtonStyle.RowFull;
        private ToolButtonType _ButtonType;
        private DialogResult _dialogResult;
        private ToolButtonDropStyle _DropArrowBehaviour;
        private Control _DropDownControl;
        private ContextMenuStrip _DropDownMenu;
        private TextAlignments _TextAlignment;
        /// <summary>
        /// Last pointer X seen by OnMouseMove; OnClick and OnPaint compare it with ArrowX - 4 to
        /// tell which side of the split the pointer was on.
        /// </summary>
        private int _LastX;
        /// <summary>
        /// Button of the latest mouse-down; OnClick reads it to route right-button clicks,
        /// including clicks raised through PerformClick.
        /// </summary>
        private MouseButtons _MouseButton;
        /// <summary>
        /// Host for DropDownControl, created by the DropDownControl setter; OnMouseDown shows it
        /// and CloseDropDown closes it.
        /// </summary>
        private Popup _Popup;
        private string _strCaption = "";
        private const int PAD_GLYPH_CAPTION = 3;
        private const int SIDE_WIDTH = 3;

        public event EventHandler BeforeDropDownControl;

        public event EventHandler BeforeDropDownMenu;

        /// <summary>
        /// Declared here, so it hides the inherited Control.Click; OnClick raises it with null
        /// EventArgs, so handlers must not dereference e.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Raised instead of Click when the last mouse-down used the right button; with no handler
        /// attached, right clicks fall through to the Click path.
        /// </summary>
        public event EventHandler RightClick;

        public ToolButton() {
            // Double buffering with all painting in WM_PAINT lets OnPaint redraw the whole face in
            // one pass, and ResizeRedraw repaints on resize because the layout depends on Width.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.InitializeComponent();
        }

        /// <summary>
        /// Fields are assigned directly, bypassing the Text and Image setters, so
        /// AutoSizeToolbutton does not run here.
        /// </summary>
        public ToolButton(string Text, Bitmap Image, EventHandler ClickHandler) {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.InitializeComponent();
            this._strCaption = Text;
            this._bmpButtonGlyph = Image;
            this.Click += ClickHandler;
        }

        /// <summary>
        /// Computes the smallest width that fits the content and stores it only as MinimumSize,
        /// with height 22; Size itself is not changed. Width is 6 for both sides, plus glyph width
        /// + 3, plus the measured caption width, plus 8 for the arrow. Example: a 16-pixel glyph, a
        /// 40-pixel caption and an arrow give 6 + 19 + 40 + 8 = 73.
        /// </summary>
        public void AutoSizeToolbutton() {
            int num = 6;
            if (this._bmpButtonGlyph != null) {
                num += this._bmpButtonGlyph.Width + 3;
            }
            if (this._strCaption.Length > 0) {
                Graphics graphics = this.CreateGraphics();
                num += (int)graphics.MeasureString(this._strCaption, this.Font).Width;
                graphics.Dispose();
            }
            if (this._blnShowArrow) {
                num += 8;
            }
            this.MinimumSize = new Size(num, 22);
        }

        public void CloseDropDown() {
            if (this._Popup != null) {
                this._Popup.Close();
            }
        }

        /// <summary>
        /// Subscribed to the Closed events of both the popup and the menu; repainting drops the
        /// Checked look of an open drop-down.
        /// </summary>
        private void DropDownClosed(object sender, EventArgs e) {
            this._blnPopupVisible = false;
            this.Invalidate();
        }

        /// <summary>
        /// Equal minimum and maximum heights fix the height at 22, while the width may range from
        /// 24 to 200.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.DoubleBuffered = true;
            this.Font = new Font("Tahoma", 8.25f);
            this.Margin = new Padding(2);
            this.MaximumSize = new Size(200, 0x16);
            this.MinimumSize = new Size(0x18, 0x16);
            base.Name = "ToolButton";
            base.Size = new Size(0x18, 0x16);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Calls the overridden OnMouseLeave, which clears the hover flag. The base.OnMouseLeave
        /// calls elsewhere only raise MouseLeave and leave _blnMouseOver unchanged.
        /// </summary>
        public void Leave() {
            this.OnMouseLeave(null);
        }

        protected override void OnClick(EventArgs e) {
            // Toggle buttons flip Checked before any event is raised, so right clicks and
            // arrow-side clicks toggle as well.
            if (this._ButtonType == ToolButtonType.Toggle) {
                this._blnChecked = !this._blnChecked;
                this.Invalidate();
            }
            if ((this._MouseButton == MouseButtons.Right) && (this.RightClick != null)) {
                this.RightClick(this, null);
                return;
            }
            // Example with OnArrow and Width 60: ArrowX is 50 and the divider is at 46. A click
            // with _LastX 30 raises Click, while one at 50 raises nothing here because its press
            // already opened the drop-down.
            if (this._blnShowArrow && (this._DropArrowBehaviour == ToolButtonDropStyle.OnArrow)) {
                if ((this._LastX < (this.ArrowX - 4)) && (this.Click != null)) {
                    this.Click(this, null);
                }
            } else if (this.Click != null) {
                this.Click(this, null);
            }
            // Re-reads hover from the real cursor position after the handlers ran; the right-click
            // path returns before reaching this.
            this.ValidateState();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            this._MouseButton = e.Button;
            this._blnMouseDown = true;
            this.Invalidate();
            // The drop-down opens on press, not on click; a menu takes precedence over a
            // DropDownControl when both are set.
            if (this.ValidDropLocation(e)) {
                Point point;
                if (this._DropDownMenu != null) {
                    if (this.BeforeDropDownMenu != null) {
                        this.BeforeDropDownMenu(this, e);
                    }
                    this._blnPopupVisible = true;
                    // Converts the bottom-left corner from parent coordinates through screen to
                    // client coordinates, lifting it 2 pixels so the menu overlaps the bottom
                    // edge; the result is (0, Height - 2).
                    point = this.Parent.PointToScreen(new Point(base.Left, base.Bottom));
                    point.Y -= 2;
                    point = base.PointToClient(point);
                    base.OnMouseLeave(null);
                    this._DropDownMenu.Show(this, point, ToolStripDropDownDirection.BelowRight);
                    this._DropDownMenu.Focus();
                } else if (this._DropDownControl != null) {
                    if (this.BeforeDropDownControl != null) {
                        this.BeforeDropDownControl(this, e);
                    }
                    base.OnMouseLeave(null);
                    this._blnPopupVisible = true;
                    base.OnMouseLeave(null);
                    // _Popup exists here because the DropDownControl setter creates it whenever a
                    // non-null control is assigned.
                    this._Popup.Show(this);
                    this._Popup.Focus();
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            this._blnMouseOver = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            this._blnMouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            this._LastX = e.X;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            this._blnMouseDown = false;
            // Clears the press and raises MouseLeave for listeners; ValidateState then re-reads
            // hover, so Hilight remains only if the cursor is still over the button.
            base.OnMouseLeave(null);
            this.ValidateState();
        }

        /// <summary>
        /// Picks one state by precedence: Disabled, then Pressed or Hilight while hovered, then
        /// Checked. An open drop-down overrides all of these with Checked, even when the button is
        /// disabled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Graphics dc = e.Graphics;
            int x = 4;
            int left = x;
            ImageStateEnum state = ImageStateEnum.Normal;
            if (!this.Enabled) {
                state = ImageStateEnum.Disabled;
            } else if (this._blnMouseOver) {
                state = this._blnMouseDown ? ImageStateEnum.Pressed : ImageStateEnum.Hilight;
            } else if (this._blnChecked) {
                state = ImageStateEnum.Checked;
            }
            if (this._blnPopupVisible) {
                state = ImageStateEnum.Checked;
            }
            // Split press: the whole face is painted Hilight, then only the part left of the
            // divider is repainted Pressed, so the arrow zone stays highlighted.
            if (((state == ImageStateEnum.Pressed) && (this._LastX < (this.ArrowX - 4))) && (this._DropArrowBehaviour == ToolButtonDropStyle.OnArrow)) {
                this.PaintBackground(dc, ImageStateEnum.Hilight);
                dc.SetClip(new Rectangle(0, 0, this.ArrowX - 4, base.Height));
                this.PaintBackground(dc, ImageStateEnum.Pressed);
                dc.ResetClip();
            } else {
                this.PaintBackground(dc, state);
            }
            SizeF ef = dc.MeasureString(this._strCaption, this.Font);
            int num3 = 0;
            if (this._bmpButtonGlyph != null) {
                num3 = this._bmpButtonGlyph.Width;
            }
            int num4 = 0;
            if (this._TextAlignment == TextAlignments.Center) {
                // Centres glyph, gap and caption as one block. Example: Width 60, a 16-pixel glyph
                // and a 30-pixel caption give 30 - 24.5 = 5.5, truncated to 5; the glyph is drawn
                // at 5 and the caption at 4 + 5 + 19 = 28.
                num4 = (int)((this.Width / 2) - (((num3 + 3) + ef.Width) / 2f));
                x = num4;
                left += num4;
            } else if (this._TextAlignment == TextAlignments.Right) {
                // Right alignment positions the caption flush right; the glyph is still drawn
                // from the left at x.
                left = (int)(this.Width - ef.Width) - ((this._bmpButtonGlyph != null) ? (num3 + 3) : 0);
            }
            if (this._bmpButtonGlyph != null) {
                if (this.Enabled) {
                    dc.DrawImage(this._bmpButtonGlyph, x, 3);
                } else {
                    ControlPaint.DrawImageDisabled(dc, this._bmpButtonGlyph, x, 3, Color.Gray);
                }
                left += this._bmpButtonGlyph.Width + 3;
            }
            // Centres the caption vertically on the 22-pixel height; a 14-pixel-high caption gives
            // (int)(11 - 7) + 1 = 5.
            int num5 = (int)(11f - (ef.Height / 2f)) + 1;
            if (state == ImageStateEnum.Disabled) {
                dc.DrawString(this._strCaption, this.Font, Brushes.Gray, (float)left, (float)num5, StringFormat.GenericTypographic);
            } else {
                dc.DrawString(this._strCaption, this.Font, Brushes.Black, (float)left, (float)num5, StringFormat.GenericTypographic);
            }
            if (this._blnShowArrow) {
                System.Drawing.Bitmap image = Resources.PlasticToolButtonDropArrow;
                // The arrow image sits at ArrowX and y 9; with OnArrow, a light-gray divider is
                // drawn 4 pixels to its left, from y 2 to Height - 3.
                dc.DrawImage(image, this.ArrowX, 9);
                image.Dispose();
                if (this._DropArrowBehaviour == ToolButtonDropStyle.OnArrow) {
                    dc.DrawLine(Pens.LightGray, (int)(this.ArrowX - 4), 2, (int)(this.ArrowX - 4), (int)(base.Height - 3));
                }
            }
        }

        /// <summary>
        /// Draws nothing for Normal when BackgroundStyle is Invisible, and nothing for Disabled
        /// when ShowDisabledBackground is false; otherwise it picks the gradient palette for the
        /// state.
        /// </summary>
        private void PaintBackground(Graphics dc, ImageStateEnum State) {
            if ((State != ImageStateEnum.Normal) || (this._BackgroundStyle != ToolButtonBackground.Invisible)) {
                if ((State != ImageStateEnum.Disabled) || this._blnShowDisabledBackground) {
                    GradientItemColors colors;
                    switch (State) {
                        case ImageStateEnum.Hilight:
                            colors = PlasticGradientRenderer.ColorsSelected;
                            break;

                        case ImageStateEnum.Pressed:
                            colors = PlasticGradientRenderer.ColorsPressed;
                            break;

                        case ImageStateEnum.Disabled:
                            colors = PlasticGradientRenderer.ColorsDisabled;
                            break;

                        case ImageStateEnum.Checked:
                            colors = PlasticGradientRenderer.ColorsChecked;
                            break;

                        default:
                            colors = PlasticGradientRenderer.ColorsEnabledNormal;
                            break;
                    }
                    // ButtonStyle is cast to ButtonBorders by numeric value, so renumbering
                    // ToolButtonStyle changes which borders are drawn.
                    PlasticGradientRenderer.DrawGradientRectangle(dc, base.ClientRectangle, colors, (ButtonBorders)this._ButtonStyle);
                }
            }
        }

        public virtual void NotifyDefault(bool value) {
        }

        /// <summary>
        /// Runs OnClick with the stored _MouseButton and _LastX. After a right-button press it
        /// raises RightClick, and under OnArrow with the pointer last on the arrow side it raises
        /// nothing.
        /// </summary>
        public void PerformClick() {
            this.OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Places this button right of RelativeTo, adding a 6-pixel gap after a RowFull or RowEnd
        /// button and butting directly against RowStart or RowMiddle; Top is left unchanged.
        /// </summary>
        public void Position(ToolButton RelativeTo) {
            int num = 0;
            if ((RelativeTo._ButtonStyle == ToolButtonStyle.RowFull) || (RelativeTo._ButtonStyle == ToolButtonStyle.RowEnd)) {
                num = 6;
            }
            base.Left = RelativeTo.Right + num;
        }

        /// <summary>
        /// With Always, every press opens the drop-down; with OnArrow, only presses at or right of
        /// ArrowX - 4 do, for example X &gt;= 46 on a 60-pixel button.
        /// </summary>
        private bool ValidDropLocation(MouseEventArgs e) {
            bool flag;
            if (this._DropArrowBehaviour == ToolButtonDropStyle.Always) {
                flag = true;
            } else if (e.X >= (this.ArrowX - 4)) {
                flag = true;
            } else {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// If the screen rectangle cannot be computed, the empty catch leaves hover false.
        /// </summary>
        private void ValidateState() {
            this._blnMouseOver = false;
            try {
                this._blnMouseOver = base.RectangleToScreen(base.ClientRectangle).Contains(Control.MousePosition);
            } catch {
            }
            this.Invalidate();
        }

        /// <summary>
        /// Left edge of the drop-arrow image, 10 pixels in from the right edge (50 for Width 60);
        /// the split divider is 4 pixels left of it.
        /// </summary>
        private int ArrowX {
            get {
                return ((this.Width - 3) - 7);
            }
        }

        [Category("Appearance"), Description("Specifies is the button should appear checked.")]
        public bool Checked {
            get {
                return this._blnChecked;
            }
            set {
                this._blnChecked = value;
                this.Invalidate();
            }
        }

        public System.Drawing.Bitmap CustomDraw {
            get {
                return this._bmpCustomDraw;
            }
            set {
                this._bmpCustomDraw = value;
                this.Invalidate();
            }
        }

        public ToolButtonBackground BackgroundStyle {
            get {
                return this._BackgroundStyle;
            }
            set {
                this._BackgroundStyle = value;
                this.Invalidate();
            }
        }

        [Category("Appearance"), Description("Specifies the appearance of the button style.")]
        public ToolButtonStyle ButtonStyle {
            get {
                return this._ButtonStyle;
            }
            set {
                this._ButtonStyle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// With Toggle, each OnClick flips Checked.
        /// </summary>
        [Category("Appearance"), Description("Specifies is the button should appear checked.")]
        public ToolButtonType ButtonType {
            get {
                return this._ButtonType;
            }
            set {
                this._ButtonType = value;
            }
        }

        public virtual DialogResult DialogResult {
            get {
                return this._dialogResult;
            }
            set {
                this._dialogResult = value;
            }
        }

        [Category("Appearance"), Description("The image that will appear on the tool button.")]
        public Bitmap Image {
            get {
                return this._bmpButtonGlyph;
            }
            set {
                this._bmpButtonGlyph = value;
                // With AutoSize on, MinimumSize is recomputed for the new glyph.
                if (base.AutoSize) {
                    this.AutoSizeToolbutton();
                }
                this.Invalidate();
            }
        }

        public ToolButtonDropStyle DropArrowBehaviour {
            get {
                return this._DropArrowBehaviour;
            }
            set {
                this._DropArrowBehaviour = value;
            }
        }

        public Control DropDownControl {
            get {
                return this._DropDownControl;
            }
            set {
                // Assigning a control also turns ShowArrow on and wraps the control in a new Popup
                // whose Closed event clears the open flag; assigning null drops the popup.
                this._DropDownControl = value;
                this.ShowArrow = this._DropDownControl != null;
                this._blnPopupVisible = false;
                if (this._DropDownControl != null) {
                    this._Popup = new Popup(this._DropDownControl);
                    this._Popup.Closed += new ToolStripDropDownClosedEventHandler(this.DropDownClosed);
                } else {
                    this._Popup = null;
                }
                this.Invalidate();
            }
        }

        public ContextMenuStrip DropDownMenu {
            get {
                return this._DropDownMenu;
            }
            set {
                if (this._DropDownMenu != null) {
                    this._DropDownMenu.Closed -= new ToolStripDropDownClosedEventHandler(this.DropDownClosed);
                }
                this._DropDownMenu = value;
                // ShowArrow follows only the menu, so assigning null here hides the arrow even
                // while a DropDownControl is set; _Popup is cleared only when no DropDownControl
                // remains.
                this.ShowArrow = this._DropDownMenu != null;
                this._blnPopupVisible = false;
                if (this._DropDownMenu != null) {
                    // Closed is subscribed on every assignment; any previous menu is unsubscribed
                    // first.
                    this._DropDownMenu.Closed += new ToolStripDropDownClosedEventHandler(this.DropDownClosed);
                } else if (this._DropDownControl == null) {
                    this._Popup = null;
                }
                this.Invalidate();
            }
        }

        public bool Enabled {
            get {
                return base.Enabled;
            }
            set {
                base.Enabled = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// With AutoSize on, the setter recomputes MinimumSize, adding or removing the 8-pixel
        /// arrow allowance.
        /// </summary>
        public bool ShowArrow {
            get {
                return this._blnShowArrow;
            }
            set {
                this._blnShowArrow = value;
                if (base.AutoSize) {
                    this.AutoSizeToolbutton();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Read by PaintBackground to decide whether a disabled button gets the disabled gradient.
        /// </summary>
        public bool ShowDisabledBackground {
            get {
                return this._blnShowDisabledBackground;
            }
            set {
                this._blnShowDisabledBackground = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Appearance"), EditorBrowsable(EditorBrowsableState.Always), Description("The caption that will appear on the tool button.")]
        public override string Text {
            get {
                return this._strCaption;
            }
            set {
                this._strCaption = value;
                if (base.AutoSize) {
                    this.AutoSizeToolbutton();
                }
                this.Invalidate();
            }
        }

        public TextAlignments TextAlignment {
            get {
                return this._TextAlignment;
            }
            set {
                this._TextAlignment = value;
            }
        }


        /// <summary>
        /// OnPaint selects one of these states and PaintBackground maps it to a gradient palette.
        /// </summary>
        private enum ImageStateEnum {
            Checked = 3,
            Disabled = 4,
            Hilight = 1,
            Normal = 0,
            Pressed = 2
        }

        public enum TextAlignments {
            Center = 1,
            Left = 0,
            Right = 2
        }

        public enum ToolButtonBackground {
            Invisible = 1,
            Normal = 0
        }

        public enum ToolButtonDropStyle {
            Always = 0,
            OnArrow = 1
        }

        /// <summary>
        /// The numeric values are passed to the renderer as ButtonBorders; RowFull and RowEnd also
        /// add a gap after the button in Position.
        /// </summary>
        public enum ToolButtonStyle {
            RowEnd = 2,
            RowFull = 3,
            RowMiddle = 0,
            RowStart = 1
        }

        public enum ToolButtonType {
            Normal = 0,
            Toggle = 1
        }
    }
}
