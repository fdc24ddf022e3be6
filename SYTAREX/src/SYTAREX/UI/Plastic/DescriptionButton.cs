/*
 * Paints a button with an optional glyph, a bold caption and a wrapped description. The text sits
 * either to the right of the glyph or stacked and centred below it. Mouse handlers record hover
 * and press flags and repaint. OnPaint combines them with Checked and Enabled into a visual state,
 * which picks the gradient PaintBackground draws behind the content. With AutoSize on, changing
 * the image, caption or description, or resizing, recomputes Height from the measured right-side
 * layout. A designer class outlines the control on the design surface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\DescriptionButton\\DescriptionButton.toolbox.png")]
    [Designer(typeof(sytarexPlasticDescriptionButtonDesigner))]
    [DefaultEvent("Click")]
    public class DescriptionButton : Control, IComponent, IDisposable
    {
        /// <summary>
        /// Left margin of the glyph in right layout, and its top margin and the gap beneath it in
        /// bottom layout.
        /// </summary>
        private const int PAD_GLYPH_CAPTION = 8;

        public enum DescriptionButtonHilightStyle
        {
            HilightOrange,
            HilightBlue,
            HilightGrey
        }

        public enum CaptionPositions
        {
            Right,
            Bottom,
        }

        /// <summary>
        /// These values serve only as switch cases in PaintBackground, not as indices.
        /// </summary>
        private enum ImageStateEnum
        {
            Normal = 2,
            Hilight = 0,
            Pressed = 1,
            Disabled = -2
        }

        bool _blnChecked;
        bool _blnShowBackground;
        string _strCaption = "Caption";
        string _strDescription = "Description";
        CaptionPositions _CaptionPosition;
        bool _blnMouseDown, _blnMouseOver;
        Bitmap _ButtonGlyph;
        DescriptionButtonHilightStyle _HilightStyle;
        /// <summary>
        /// Start of the text column in right layout and top of the content in bottom layout;
        /// exposed as CaptionPadding.
        /// </summary>
        int intGlyphOffset = 4;

        public DescriptionButton()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.FromArgb(64, 64, 64);
            this.MinimumSize = new System.Drawing.Size(24, 22);
            this.Name = "sytarexPlasticDescriptionButton";
            this.Size = new System.Drawing.Size(24, 22);
            this.ResumeLayout(false);
        }

        [Category("Appearance"), Description("The image that will appear on the tool button.")]
        public Bitmap Image
        {
            get { return this._ButtonGlyph; }
            set
            {
                this._ButtonGlyph = value;
                if (AutoSize)
                    this.AutoSizeButton();
                Invalidate();
            }
        }

        [Category("Appearance"), Description("The caption or title that will appear on the description button in bold.")]
        public string Caption
        {
            get { return this._strCaption; }
            set
            {
                this._strCaption = value;
                if (AutoSize)
                    this.AutoSizeButton();
                Invalidate();
            }
        }

        [Category("Appearance"), Description("The caption that will appear on the tool button.")]
        public string Description
        {
            get { return this._strDescription; }
            set
            {
                this._strDescription = value;
                if (AutoSize)
                    this.AutoSizeButton();
                Invalidate();
            }
        }

        /// <summary>
        /// Hides the base property so that a change also repaints.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                Invalidate();
            }
        }

        public DescriptionButtonHilightStyle HilightStyle
        {
            get { return _HilightStyle; }
            set { _HilightStyle = value; }
        }

        public CaptionPositions CaptionPosition
        {
            get { return _CaptionPosition; }
            set { _CaptionPosition = value; Invalidate(); }
        }

        public bool Checked
        {
            get { return this._blnChecked; }
            set
            {
                this._blnChecked = value;
                Invalidate();
            }
        }

        public bool ShowBackground
        {
            get { return this._blnShowBackground; }
            set { this._blnShowBackground = value; Invalidate(); }
        }

        public int CaptionPadding
        {
            get { return this.intGlyphOffset; }
            set { this.intGlyphOffset = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics dc = e.Graphics;
            int iCurY = this.intGlyphOffset;
            ImageStateEnum istate = ImageStateEnum.Normal;

            // Checked maps to Pressed, but disabled or hover then overrides it; a held press with
            // the pointer elsewhere keeps only the checked look.
            if (this._blnChecked)
                istate = ImageStateEnum.Pressed;
            if (!this.Enabled)
                istate = ImageStateEnum.Disabled;
            else if (_blnMouseOver)
            {
                if (_blnMouseDown)
                    istate = ImageStateEnum.Pressed;
                else
                    istate = ImageStateEnum.Hilight;
            }

            PaintBackground(dc, istate);

            using (Brush b = new SolidBrush(Color.FromArgb(40, 40, 40)))
            {
                // Right layout puts the glyph at x 8, centred vertically, and starts the text
                // column at CaptionPadding plus glyph width plus 12. Example: a 32-wide glyph with
                // the default padding 4 starts the text at x 48.
                if (this._CaptionPosition == CaptionPositions.Right)
                {
                    if (this._ButtonGlyph != null)
                    {
                        int x = PAD_GLYPH_CAPTION;
                        int y = (Height / 2) - (_ButtonGlyph.Height / 2);
                        if (Enabled)
                            dc.DrawImage(_ButtonGlyph, x, y);
                        else
                            ControlPaint.DrawImageDisabled(dc, _ButtonGlyph, x, y, Color.Gray);
                        iCurY += _ButtonGlyph.Width + 12;
                    }

                    // Measured before drawing so the description sits just under the caption's
                    // bold line height, or at y 4 when there is no caption.
                    int intDescTop = DescriptionTop(dc);

                    if (_strCaption.Length > 0)
                    {
                        Font CaptionFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
                        if (istate == ImageStateEnum.Disabled)
                            dc.DrawString(_strCaption, CaptionFont, Brushes.Gray, iCurY, 4, StringFormat.GenericTypographic);
                        else
                            dc.DrawString(_strCaption, CaptionFont, b, iCurY, 4, StringFormat.GenericTypographic);
                        CaptionFont.Dispose();
                    }
                    // Wraps in the remaining width, leaving an 8-pixel right and 4-pixel bottom
                    // margin.
                    RectangleF DescriptionRect = new RectangleF(iCurY, intDescTop, Width - iCurY - 8, Height - intDescTop - 4);

                    if (istate == ImageStateEnum.Disabled)
                        dc.DrawString(_strDescription, Font, Brushes.Gray, DescriptionRect);
                    else
                        dc.DrawString(_strDescription, Font, b, DescriptionRect);
                }
                else
                {
                    // Bottom layout centres the glyph horizontally, at y 8 under a caption or
                    // centred vertically when the caption is empty. Here x holds the vertical and
                    // y the horizontal coordinate.
                    if (this._ButtonGlyph != null)
                    {
                        int x = PAD_GLYPH_CAPTION;
                        if (_strCaption.Length == 0)
                            x = (Height / 2) - (_ButtonGlyph.Height / 2);
                        int y = (Width / 2) - (_ButtonGlyph.Width / 2);
                        if (Enabled)
                            dc.DrawImage(_ButtonGlyph, y, x);
                        else
                            ControlPaint.DrawImageDisabled(dc, _ButtonGlyph, y, x, Color.Gray);
                        // The caption starts under the glyph plus an 8-pixel gap; padding 4 and a
                        // 32-high glyph give y 44.
                        iCurY += _ButtonGlyph.Height + PAD_GLYPH_CAPTION;
                    }
                    if (_strCaption.Length > 0)
                    {
                        Rectangle Captionrect = new Rectangle(0, iCurY, Width, Height);
                        Font CaptionFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Near;

                        // The two-character sequence backslash n becomes a real line break, so
                        // multi-line text can be typed as a plain string.
                        string strCaptionLineFeed = _strCaption.Replace("\\n", "\n");
                        if (istate == ImageStateEnum.Disabled)
                            dc.DrawString(strCaptionLineFeed, CaptionFont, Brushes.Gray, Captionrect, stringFormat);
                        else
                            dc.DrawString(strCaptionLineFeed, CaptionFont, b, Captionrect, stringFormat);

                        // In bottom layout the description is drawn only when a caption exists,
                        // directly under the caption's measured height and centred the same way.
                        if (_strDescription.Length > 0)
                        {
                            SizeF sz = dc.MeasureString(strCaptionLineFeed, CaptionFont);
                            Captionrect = new Rectangle(0, (int)(iCurY + sz.Height), Width, Height);
                            strCaptionLineFeed = _strDescription.Replace("\\n", "\n");

                            if (istate == ImageStateEnum.Disabled)
                                dc.DrawString(strCaptionLineFeed, Font, Brushes.Gray, Captionrect, stringFormat);
                            else
                                dc.DrawString(strCaptionLineFeed, Font, b, Captionrect, stringFormat);
                        }
                        stringFormat.Dispose();
                        CaptionFont.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Normal state paints nothing unless ShowBackground is on, leaving the transparent back
        /// colour; every other state fills the whole client area with its gradient.
        /// </summary>
        void PaintBackground(Graphics dc, ImageStateEnum State)
        {
            if (State == ImageStateEnum.Normal && !_blnShowBackground) return;
            GradientItemColors Colors;
            switch (State)
            {
                case ImageStateEnum.Hilight:
                    Colors = PlasticGradientRenderer.ColorsSelected;
                    break;
                case ImageStateEnum.Pressed:
                    Colors = PlasticGradientRenderer.ColorsPressed;
                    break;
                case ImageStateEnum.Disabled:
                    Colors = PlasticGradientRenderer.ColorsDisabled;
                    break;
                default:
                    Colors = PlasticGradientRenderer.ColorsEnabledNormal;
                    break;
            }
            PlasticGradientRenderer.DrawGradientRectangle(dc, ClientRectangle, Colors, ButtonBorders.Full);
        }

        /// <summary>
        /// Returns the bold caption's measured height plus 6, or 4 without a caption; painting and
        /// AutoSizeButton share it so their layouts agree.
        /// </summary>
        private int DescriptionTop(Graphics dc)
        {
            int intDescTop = 4;

            if (_strCaption.Length > 0)
            {
                using (Font CaptionFont = new Font(Font.Name, Font.Size, FontStyle.Bold))
                    intDescTop = (int)(dc.MeasureString(_strCaption, CaptionFont).Height + 6);
            }

            return intDescTop;

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _blnMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _blnMouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// While AutoSize is on, Height follows the content; the width stays as set and drives the
        /// wrap width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (AutoSize)
                AutoSizeButton();
        }

        /// <summary>
        /// Height becomes the larger of glyph height plus 8 and description height plus
        /// DescriptionTop plus 4, with the description wrapped to its right-layout width. Example:
        /// a 32-high glyph gives 40; a 26-high description under a caption top of 19 gives 49, so
        /// Height becomes 49.
        /// </summary>
        void AutoSizeButton()
        {
            int w = 0;
            if (_ButtonGlyph != null)
                w = _ButtonGlyph.Height + PAD_GLYPH_CAPTION;

            using (Graphics dc = CreateGraphics())
            {
                using (StringFormat f = new StringFormat())
                {
                    f.Trimming = StringTrimming.Word;
                    int x = this.intGlyphOffset;
                    if (_ButtonGlyph != null)
                        x += _ButtonGlyph.Width + 12;
                    SizeF sz = dc.MeasureString(_strDescription, Font, Width - x - 8);
                    int h = (int)(sz.Height + DescriptionTop(dc) + 4);
                    if (h > w)
                        w = h;
                }
            }
            Height = w;
        }
    }

    /// <summary>
    /// Design-time helper that draws a dashed gray outline around the control's bounds, showing
    /// where the button is even when it paints no background.
    /// </summary>
    class sytarexPlasticDescriptionButtonDesigner : ControlDesigner
    {
        private Control objControl;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            this.objControl = (Control)component;
        }

        protected override void OnPaintAdornments(PaintEventArgs e)
        {
            base.OnPaintAdornments(e);
            Graphics dc = e.Graphics;

            using (Pen p = new Pen(Color.Gray, 1))
            {
                p.DashStyle = DashStyle.Dash;
                dc.DrawRectangle(p, 0, 0, objControl.Width - 1, objControl.Height - 1);
            }
        }
    }

}
