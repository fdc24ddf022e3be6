/*
 * A fixed-height toolbar button that paints its own gradient background, a glyph, a caption and an
 * optional drop arrow. The mouse handlers record hover, press, the pressed button, the last
 * pointer X and whether a drop-down is open. OnPaint and OnClick read these fields, so the
 * handlers call Invalidate after changing most of them. Under OnArrow drop behaviour the strip
 * from ArrowX - 4 rightwards opens the drop-down on mouse down, while a click left of it raises
 * Click, and the two parts are painted separately. The drop-down is either a ContextMenuStrip or a
 * Control hosted in a Popup, and closing either one clears the open flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic {

    [DefaultEvent("Click")]
    [ToolboxBitmap("P:\\_Net\\SYTAREX\\sytarexLibrary\\sytarexPlastic\\ToolButton\\Toolbox.png")]

    public class ToolButton : Control, IButtonControl {

        #region enums

        /// <summary>
        /// The values are bit flags. RowFull is RowStart | RowEnd (3), and the value is cast to
        /// ButtonBorders when painting.
        /// Toggle, Normal and Radio are the newer names of a row's start, middle and end.
        /// </summary>
        public enum ToolButtonStyle : int {
            RowStart = 1,
            RowMiddle = 0,
            RowEnd = 2,
            RowFull = RowStart | RowEnd,
            Toggle = RowStart,
            Normal = RowMiddle,
            Radio = RowEnd
        }

        /// <summary>
        /// Toggle makes OnClick flip Checked before raising the click events; Common and Button are
        /// aliases of Normal.
        /// </summary>
        public enum ToolButtonType {
            Normal,
            Toggle,
            Common = Normal,
            Button = Normal
        }

        /// <summary>
        /// Invisible only skips the background in the Normal state, so hover, press and checked
        /// gradients still appear; Gradient is an alias of Normal.
        /// </summary>
        public enum ToolButtonBackground {
            Normal,
            Invisible,
            Gradient = Normal
        }

        /// <summary>
        /// Always opens the drop-down on any press, OnArrow only on a press at or right of ArrowX -
        /// 4, and None never opens it, so Click then covers the whole button.
        /// </summary>
        public enum ToolButtonDropStyle {
            Always,
            OnArrow,
            None
        }

        /// <summary>
        /// Chooses the gradient colours in PaintBackground; the precedence between states is set in
        /// OnPaint.
        /// </summary>
        private enum ImageStateEnum {
            Normal,
            Hilight,
            Pressed,
            Checked,
            Disabled
        }

        /// <summary>
        /// Left is the default because it is the zero value; with Left the glyph and text start 4
        /// px from the left edge.
        /// </summary>
        public enum TextAlignments {
            Left,
            Center,
            Right,
            Near = Left
        }
        #endregion enums

        /// <summary>
        /// Raised in place of Click when the last mouse press used the right button and a handler
        /// is attached; without a handler a right click falls through to the Click logic.
        /// </summary>
        public event EventHandler RightClick;

        /// <summary>
        /// Hides Control.Click; OnClick raises this event with null event data and never calls
        /// base.OnClick, so only handlers attached here run.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Raised on mouse down just before the menu is shown, so handlers can still fill or change
        /// it; the arguments passed are the MouseEventArgs of the press.
        /// </summary>
        public event EventHandler BeforeDropDownMenu;

        public event EventHandler BeforeDropDownControl;

        #region Private Variables

        /// <summary>
        /// Used as both minimum and maximum height, which pins the height at 22 px, and as the
        /// basis for vertical text centring.
        /// </summary>
        private const int BUTTON_HEIGHT = 22;
        private const int PAD_GLYPH_CAPTION = 3;
        /// <summary>
        /// Side padding: AutoSizeToolbutton adds it on both sides, and ArrowX keeps this much space
        /// to the right of the arrow.
        /// </summary>
        private const int SIDE_WIDTH = 3;
        private ToolButtonBackground _BackgroundStyle;
        private bool _blnChecked;
        private bool _blnMouseDown;
        private bool _blnMouseOver;
        private bool _blnPopupVisible;
        private bool _blnShowArrow;
        private bool _blnShowDisabledBackground = true;
        private Bitmap _bmpButtonGlyph;
        private Bitmap _bmpCustomDraw;
        private ToolButtonStyle _ButtonStyle = ToolButtonStyle.RowFull;
        private ToolButtonType _ButtonType;
        private DialogResult _dialogResult;
        private string _strCaption = "";
        private ToolButtonDropStyle _DropArrowBehaviour;
        private Control _DropDownControl;
        private ContextMenuStrip _DropDownMenu;
        private TextAlignments _TextAlignment;

        /// <summary>
        /// X of the last mouse move. OnPaint and OnClick compare it with ArrowX - 4 to tell the
        /// main part from the arrow part.
        /// </summary>
        private int _LastX;
        /// <summary>
        /// Button of the last mouse press; OnClick, and so PerformClick too, reads it to choose
        /// between RightClick and Click.
        /// </summary>
        private MouseButtons _MouseButton;
        /// <summary>
        /// Host for DropDownControl; it is recreated on each assignment and is null when no control
        /// is set.
        /// </summary>
        private Popup _Popup;
        #endregion Private Variables

        #region Constructors

        public ToolButton() {
            SetStyle(ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        /// <summary>
        /// Caption and image are written to the fields directly, so no auto-size runs here; the
        /// handler is attached to this class's Click event.
        /// </summary>
        public ToolButton(string Text, Bitmap Image, EventHandler ClickHandler) {
            SetStyle(ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            _strCaption = Text;
            _bmpButtonGlyph = Image;
            this.Click += ClickHandler;
        }

        /// <summary>
        /// Equal minimum and maximum heights fix the height; the width may range from 24 to 200 px.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();

            DoubleBuffered = true;
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            MaximumSize = new System.Drawing.Size(200, BUTTON_HEIGHT);
            MinimumSize = new System.Drawing.Size(24, BUTTON_HEIGHT);
            Name = "ToolButton";
            Size = new System.Drawing.Size(24, BUTTON_HEIGHT);

            ResumeLayout(false);
        }

        #endregion Constructors

        #region Properties

        [System.ComponentModel.Description("The image that will appear on the tool button.")]
        [System.ComponentModel.Category("Appearance")]
        public Bitmap Image {
            get { return _bmpButtonGlyph; }
            set {
                _bmpButtonGlyph = value;

                // Auto-sizing only raises MinimumSize, so the width grows to fit but is not
                // reduced.
                if (AutoSize) {
                    AutoSizeToolbutton();
                }

                Invalidate();
            }
        }

        [System.ComponentModel.Description("The caption that will appear on the tool button.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public override string Text {
            get { return _strCaption; }
            set {
                _strCaption = value;

                if (AutoSize) {
                    AutoSizeToolbutton();
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Hides Control.Enabled so that a change repaints the grey glyph and text; a change made
        /// through a Control reference goes to base.Enabled directly.
        /// </summary>
        public new bool Enabled {
            get {
                return base.Enabled;
            }
            set {
                base.Enabled = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Description("Specifies is the button should appear checked.")]
        [System.ComponentModel.Category("Appearance")]
        public bool Checked {
            get { return _blnChecked; }
            set {
                _blnChecked = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Description("Specifies the appearance of the button style.")]
        [System.ComponentModel.Category("Appearance")]
        public ToolButtonStyle ButtonStyle {
            get { return _ButtonStyle; }
            set {
                _ButtonStyle = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Description("Specifies is the button should appear checked.")]
        [System.ComponentModel.Category("Appearance")]
        public ToolButtonType ButtonType {
            get { return _ButtonType; }
            set {
                _ButtonType = value;
            }
        }

        public bool ShowArrow {
            get { return _blnShowArrow; }
            set {
                _blnShowArrow = value;

                if (AutoSize) {
                    AutoSizeToolbutton();
                }

                Invalidate();
            }
        }

        /// <summary>
        /// When false, a disabled button draws no background (see PaintBackground).
        /// </summary>
        public bool ShowDisabledBackground {
            get { return _blnShowDisabledBackground; }
            set {
                _blnShowDisabledBackground = value;
            }
        }

        public Bitmap CustomDraw {
            get { return _bmpCustomDraw; }
            set {
                _bmpCustomDraw = value; Invalidate();
            }
        }

        public ToolButtonBackground BackgroundStyle {
            get { return _BackgroundStyle; }
            set {
                _BackgroundStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Assigning a control also sets ShowArrow, which may auto-size, and wraps the control in a
        /// new Popup. Null discards the popup.
        /// </summary>
        public Control DropDownControl {
            get { return _DropDownControl; }
            set {
                _DropDownControl = value;
                ShowArrow = (_DropDownControl != null);
                _blnPopupVisible = false;

                if (_DropDownControl != null) {
                    _Popup = new Popup(_DropDownControl);
                    _Popup.Closed += new ToolStripDropDownClosedEventHandler(DropDownClosed);
                } else {
                    _Popup = null;
                }

                Invalidate();
            }
        }

        public ContextMenuStrip DropDownMenu {
            get { return _DropDownMenu; }
            set {
                // Removing a freshly created delegate works because delegates with the same target
                // and method compare equal.
                if (_DropDownMenu != null) {
                    _DropDownMenu.Closed -= new ToolStripDropDownClosedEventHandler(DropDownClosed);
                }
                _DropDownMenu = value;
                ShowArrow = (_DropDownMenu != null);
                _blnPopupVisible = false;

                if (_DropDownMenu != null) {
                    // Each assignment adds a Closed handler; the previous menu's handler is
                    // removed first.
                    _DropDownMenu.Closed += new ToolStripDropDownClosedEventHandler(DropDownClosed);
                } else if (_DropDownControl == null) {
                    _Popup = null;
                }

                Invalidate();
            }
        }

        public ToolButtonDropStyle DropArrowBehaviour {
            get { return _DropArrowBehaviour; }
            set { _DropArrowBehaviour = value; }
        }

        /// <summary>
        /// Places this button right after RelativeTo with a 6 px gap when RelativeTo ends a row
        /// (RowFull or RowEnd), otherwise flush. For example, Right 50 and RowEnd give Left 56.
        /// </summary>
        public void Position(ToolButton RelativeTo) {

            int Gap = 0;

            if (RelativeTo.ButtonStyle == ToolButtonStyle.RowFull
                || RelativeTo.ButtonStyle == ToolButtonStyle.RowEnd) {
                Gap = 6;
            }

            Left = RelativeTo.Right + Gap;
        }

        /// <summary>
        /// Left edge of the drop arrow image. Width 60 gives 60 - 3 - 7 = 50, and the divider and
        /// hit threshold then sit at 46.
        /// </summary>
        private int ArrowX {
            get { return Width - SIDE_WIDTH - 7; }
        }
        #endregion Properties

        #region Paint
        /// <summary>
        /// Paints the background for the current state, then the glyph at x = 4 (or shifted for
        /// centring), the caption after it, and the arrow last so that it stays on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {

            Graphics dc = e.Graphics;
            int x = 4;
            int xText = x;
            // Precedence: disabled, then pressed or hover while the pointer is over the button,
            // then checked.
            ImageStateEnum State = ImageStateEnum.Normal;

            if (!this.Enabled) {
                State = ImageStateEnum.Disabled;
            } else if (_blnMouseOver) {
                State = _blnMouseDown ? ImageStateEnum.Pressed : ImageStateEnum.Hilight;
            } else if (_blnChecked) {
                State = ImageStateEnum.Checked;
            }

            // An open drop-down forces the checked look even when the button is disabled or
            // hovered.
            if (_blnPopupVisible) {
                State = ImageStateEnum.Checked;
            }

            // Pressing the main part of an OnArrow button paints hover everywhere first, then
            // paints pressed clipped to the area left of the divider, so the arrow part stays
            // highlighted.
            if (State == ImageStateEnum.Pressed
                && _LastX < ArrowX - 4
                && _DropArrowBehaviour == ToolButtonDropStyle.OnArrow) {

                this.PaintBackground(dc, ImageStateEnum.Hilight);
                dc.SetClip(new Rectangle(0, 0, ArrowX - 4, this.Height));
                PaintBackground(dc, ImageStateEnum.Pressed);
                dc.ResetClip();
            } else {
                PaintBackground(dc, State);
            }

            SizeF szText = dc.MeasureString(_strCaption, this.Font);

            var imageWidth = _bmpButtonGlyph == null ? 0 : _bmpButtonGlyph.Width;

            int textOffset = 0;

            // Centres glyph, padding and text together. Width 100, glyph 16 and text 40 give
            // (int)(50 - 59 / 2f) = 20, so the glyph is drawn at 20 and the text starts at 24 + 19
            // = 43.
            if (_TextAlignment == TextAlignments.Center) {

                textOffset = (int)(this.Width / 2 - (imageWidth + PAD_GLYPH_CAPTION + szText.Width) / 2);

                x = textOffset;
                xText += textOffset;

            } else if (_TextAlignment == TextAlignments.Right) {
                // The glyph stays at x = 4 while the text ends flush right. Width 100, text 40 and
                // glyph 16 give 60 - 19 = 41, then 41 + 19 = 60 after the glyph step below.
                xText = (int)(this.Width - szText.Width) - (_bmpButtonGlyph == null ? 0 : imageWidth + PAD_GLYPH_CAPTION);
            }
            /////Draw Image
            if (_bmpButtonGlyph != null) {

                if (this.Enabled) {
                    dc.DrawImage(_bmpButtonGlyph, x, 3);
                } else {
                    ControlPaint.DrawImageDisabled(dc, _bmpButtonGlyph, x, 3, Color.Gray);
                }
                // Moves the text past the glyph and its 3 px padding; this step is why the Right
                // case subtracts the same amount beforehand.
                xText += _bmpButtonGlyph.Width + PAD_GLYPH_CAPTION;
            }

            // Integer 22 / 2 = 11 minus half the text height, plus 1. A 13 px font gives (int)(11
            // - 6.5) + 1 = 5.
            int y = (int)(BUTTON_HEIGHT / 2 - szText.Height / 2) + 1;

            if (State == ImageStateEnum.Disabled) {
                dc.DrawString(this._strCaption, this.Font, Brushes.Gray, xText, y, StringFormat.GenericTypographic);
            } else {
                dc.DrawString(this._strCaption, this.Font, Brushes.Black, xText, y, StringFormat.GenericTypographic);
            }

            if (this._blnShowArrow) {
                Bitmap img_arrow = Resources.PlasticToolButtonDropArrow;
                dc.DrawImage(img_arrow, ArrowX, 9);
                img_arrow.Dispose();

                // The divider line at ArrowX - 4 marks the split only under OnArrow, where the two
                // parts behave differently.
                if (_DropArrowBehaviour == ToolButtonDropStyle.OnArrow) {
                    dc.DrawLine(Pens.LightGray, ArrowX - 4, 2, ArrowX - 4, Height - 3);
                }
            }
        }

        /// <summary>
        /// Draws the full-size gradient for one state, or nothing for an invisible Normal
        /// background or a disabled button when ShowDisabledBackground is false.
        /// </summary>
        private void PaintBackground(Graphics dc, ImageStateEnum State) {
            if ((State == ImageStateEnum.Normal && _BackgroundStyle == ToolButtonBackground.Invisible)
                || (State == ImageStateEnum.Disabled && !_blnShowDisabledBackground)) {
                return;
            }

            GradientItemColors Colors;

            switch (State) {
                case ImageStateEnum.Hilight:
                    Colors = PlasticGradientRenderer.ColorsSelected;
                    break;
                case ImageStateEnum.Pressed:
                    Colors = PlasticGradientRenderer.ColorsPressed;
                    break;
                case ImageStateEnum.Disabled:
                    Colors = PlasticGradientRenderer.ColorsDisabled;
                    break;
                case ImageStateEnum.Checked:
                    Colors = PlasticGradientRenderer.ColorsChecked;
                    break;
                default:
                    Colors = PlasticGradientRenderer.ColorsEnabledNormal;
                    break;
            }

            // The style's bit values map onto ButtonBorders, which controls the border the
            // renderer draws.
            PlasticGradientRenderer.DrawGradientRectangle(dc, this.ClientRectangle, Colors, (ButtonBorders)_ButtonStyle);
        }
        #endregion

        #region Mouse Handling

        /// <summary>
        /// Shared by the menu's and the popup's Closed events; it clears the open flag so OnPaint
        /// drops the forced checked look.
        /// </summary>
        private void DropDownClosed(object sender, EventArgs e) {
            _blnPopupVisible = false;
            Invalidate();
        }

        /// <summary>
        /// The toggle flips before any handler runs, so handlers already see the new Checked value.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            if (_ButtonType == ToolButtonType.Toggle) {
                _blnChecked = !_blnChecked;
                Invalidate();
            }

            // Returns early, skipping ValidateState, so the hover state is left as it was.
            if (_MouseButton == MouseButtons.Right && RightClick != null) {
                RightClick.Invoke(this, null);
                return;
            } else if (_blnShowArrow && _DropArrowBehaviour == ToolButtonDropStyle.OnArrow) {

                // Under OnArrow with an arrow shown, Click fires only when the last pointer X was
                // left of the divider; presses on the arrow only open the drop-down.
                if (_LastX < ArrowX - 4 && Click != null) {
                    Click.Invoke(this, null);
                }
            } else if (Click != null) {
                Click.Invoke(this, null);
            }

            // Recomputes hover from the real cursor position, because a click handler may have
            // shown a dialog while the pointer moved away.
            ValidateState();
        }

        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            _blnMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            Invalidate();
        }

        /// <summary>
        /// The button and press flag are recorded before the drop check, so OnClick and OnPaint
        /// work even when no drop-down opens. Any mouse button can open it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            _MouseButton = e.Button;
            _blnMouseDown = true;
            Invalidate();

            if (!ValidDropLocation(e)) {
                return;
            }

            // The menu takes precedence when both a menu and a control are set.
            if (_DropDownMenu != null) {

                if (BeforeDropDownMenu != null) {
                    BeforeDropDownMenu(this, e);
                }

                _blnPopupVisible = true;

                // Bottom-left corner of the button, converted to screen coordinates, moved up 2 px
                // to overlap the border, then converted to this control's client coordinates,
                // which Show(Control, Point) expects.
                Point screenLocation = Parent.PointToScreen(new Point(this.Left, this.Bottom));
                screenLocation.Y -= 2;

                Point clientLocation = PointToClient(screenLocation);
                // Raises the base MouseLeave event for listeners without clearing _blnMouseOver;
                // the checked look forced by the open flag takes over the painting.
                base.OnMouseLeave(null);
                _DropDownMenu.Show(this, clientLocation, ToolStripDropDownDirection.BelowRight);
                _DropDownMenu.Focus();

            } else if (_DropDownControl != null) {

                if (BeforeDropDownControl != null) {
                    BeforeDropDownControl(this, e);
                }

                base.OnMouseLeave(null);
                _blnPopupVisible = true;
                base.OnMouseLeave(null);
                _Popup.Show(this);
                _Popup.Focus();
            }
        }

        /// <summary>
        /// Closes only the hosted control's popup, not a DropDownMenu.
        /// </summary>
        public void CloseDropDown() {
            if (_Popup != null) {
                _Popup.Close();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            _LastX = e.X;
        }

        /// <summary>
        /// Clears the hover state and repaints through this class's OnMouseLeave; hides the
        /// inherited Leave event name.
        /// </summary>
        public void Leave() {
            this.OnMouseLeave(null);
        }

        /// <summary>
        /// The OnArrow case compares the press X with the divider; Width 60 accepts X ≥ 46.
        /// </summary>
        private bool ValidDropLocation(MouseEventArgs e) {
            if (_DropArrowBehaviour == ToolButtonDropStyle.Always) {
                return true;
            }

            if (_DropArrowBehaviour == ToolButtonDropStyle.None) {
                return false;
            }

            if (e.X >= ArrowX - 4) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The base MouseLeave is raised and hover is then recomputed from the cursor, so a release
        /// outside the button leaves no highlight.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            _blnMouseDown = false;
            base.OnMouseLeave(null);
            ValidateState();
        }

        #endregion Mouse Handling

        #region IButtonControl Members

        /// <summary>
        /// Does nothing, so the button never shows a default-button look.
        /// </summary>
        public virtual void NotifyDefault(bool value) {
            return;
        }

        /// <summary>
        /// Goes through OnClick, so the toggle, the _LastX split and the last recorded mouse button
        /// all apply as for a real click.
        /// </summary>
        public void PerformClick() {
            OnClick(EventArgs.Empty);
        }

        public virtual DialogResult DialogResult {
            get { return this._dialogResult; }
            set { this._dialogResult = value; }
        }
        #endregion IButtonControl Members

        public TextAlignments TextAlignment {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// Hover starts out false, so any exception from the screen conversion leaves the button
        /// unhighlighted.
        /// </summary>
        private void ValidateState() {
            _blnMouseOver = false;
            try {
                _blnMouseOver = RectangleToScreen(ClientRectangle).Contains(Control.MousePosition);
            }
            catch { }            
            Invalidate();
        }

        /// <summary>
        /// Sides 6, glyph 16 + 3, text 40 and arrow 8 give a minimum width of 73 at the fixed 22 px
        /// height; MaximumSize still caps the width at 200.
        /// </summary>
        public void AutoSizeToolbutton() {
            int iWidth = SIDE_WIDTH * 2;

            if (_bmpButtonGlyph != null) {
                iWidth += _bmpButtonGlyph.Width + PAD_GLYPH_CAPTION;
            }

            if (_strCaption.Length > 0) {
                Graphics dc = CreateGraphics();
                iWidth += (int)dc.MeasureString(_strCaption, Font).Width;
                dc.Dispose();
            }

            if (_blnShowArrow) {
                iWidth += 8;
            }

            MinimumSize = new Size(iWidth, BUTTON_HEIGHT);
        }


    }
}
