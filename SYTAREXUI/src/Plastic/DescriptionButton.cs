/*
 * Implements a button that shows an optional glyph, a bold caption and a wrapped description. It
 * can place them beside each other or stacked and centred. Mouse events and the Checked and
 * Enabled properties set the visual state. OnPaint uses that state to choose the background
 * gradient through PaintBackground, and to choose gray or dark text. With AutoSize on, changing
 * the glyph, caption or description, or resizing the control, recalculates the height through
 * AutoSizeButton. That method uses DescriptionTop, the same helper OnPaint uses to place the
 * description. A companion designer draws a dashed outline so the control's bounds can be seen at
 * design time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
 
using SYTAREX.UI.Properties;
namespace SYTAREX.UI.Plastic
{
    [DefaultEvent("Click")]
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\DescriptionButton\\DescriptionButton.toolbox.png")]
    [Designer(typeof(sytarexPlasticDescriptionButtonDesigner))]
    public class DescriptionButton : Control, IComponent, IDisposable
    {
        /// <summary>
        /// Right puts the glyph at the left with the text beside it. Bottom centres the glyph at
        /// the top with the text below it.
        /// </summary>
        public enum CaptionPositions
        {
            Right,
            Bottom
        }
        public enum DescriptionButtonHilightStyle
        {
            HilightOrange,
            HilightBlue,
            HilightGrey
        }
        /// <summary>
        /// These values are used only to compare states and to pick background colours, not as
        /// frame indexes.
        /// </summary>
        private enum ImageStateEnum
        {
            Disabled=-2,
            Normal=2,
            Hilight=0,
            Pressed=1
        }
        /// <summary>
        /// Gap in pixels used between the glyph and the text and between the text and the right
        /// edge.
        /// </summary>
        private const int PAD_GLYPH_CAPTION = 8;
        public DescriptionButton()
        {
            SetStyle(ControlStyles.ResizeRedraw , true);
            SetStyle(ControlStyles.Selectable ,true);
            SetStyle(ControlStyles.SupportsTransparentBackColor , true);
            SetStyle(ControlStyles.AllPaintingInWmPaint , true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer , true);
            this.InitializeComponent();
        }
    
        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.FromArgb(64, 64, 64);
            this.MinimumSize = new Size(24, 22);
            this.Name = "sytarexPlasticDescriptionButton";
            this.Size = new Size(24, 22);
            this.ResumeLayout(false);
        }
        private Bitmap _ButtonGlyph;
        [CategoryAttribute("Appearance"), DescriptionAttribute("The image that will appear on the tool button.")]
        public Bitmap Image
        {
            get { return _ButtonGlyph; }
            // Each of these setters recalculates the height only while AutoSize is on. They always
            // repaint.
            set { _ButtonGlyph = value;
                if(this.AutoSize){
                    this.AutoSizeButton();
                }
                this.Invalidate();}
        }
        [CategoryAttribute("Appearance"), DescriptionAttribute("The caption or title that will appear on the description button in bold.")]
        public string Caption {
            get { return _strCaption; }
            set { _strCaption = value;
                if(this.AutoSize){
                    this.AutoSizeButton();
                }
                this.Invalidate(); }
        }
        private string _strCaption = "Caption";
        [CategoryAttribute("Appearance"), DescriptionAttribute("The caption that will appear on the tool button.")]
        public string Description {
            get { return _strDescription; }
            set { _strDescription = value;
                if(this.AutoSize){
                    this.AutoSizeButton();
                }
                this.Invalidate(); }
        }
        private string _strDescription = "Description";
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; this.Invalidate(); }
        }
        private DescriptionButtonHilightStyle _HilightStyle;
        public DescriptionButtonHilightStyle HilightStyle
        {
            get { return _HilightStyle; }
            set { _HilightStyle = value; }
        }
        private CaptionPositions _CaptionPosition;
        public CaptionPositions CaptionPosition
        {
            get { return _CaptionPosition; }
            set { _CaptionPosition = value; this.Invalidate(); }
        }
        private bool _blnChecked;
        public bool Checked
        {
            get { return _blnChecked; }
            set { _blnChecked = value; this.Invalidate(); }
        }
        private bool _blnShowBackground;
        public bool ShowBackground
        {
            get { return _blnShowBackground; }
            set { _blnShowBackground = value; this.Invalidate(); }
        }
        private bool _blnMouseDown;
        private bool _blnMouseOver;
        /// <summary>
        /// Starting offset of the text block. It is horizontal in the Right layout and vertical in
        /// the Bottom layout. The default is 4.
        /// </summary>
        private int intGlyphOffset = 4;
        public int CaptionPadding
        {
            get { return intGlyphOffset; }
            set { intGlyphOffset = value; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics dc = e.Graphics;
            int intCaptionLeft = intGlyphOffset;
            ImageStateEnum ImageState = ImageStateEnum.Normal;
            // Checked shows as Pressed unless the control is disabled, or unless the mouse is over
            // it without the button down, in which case Hilight wins.
            if (_blnChecked)
            {
                ImageState = ImageStateEnum.Pressed;
            }
            if (!this.Enabled)
            {
                ImageState = ImageStateEnum.Disabled;
            }
            else if (_blnMouseOver)
            {
                
                if (_blnMouseDown)
                {
                    ImageState = ImageStateEnum.Pressed;
                }
                else
                {
                    ImageState = ImageStateEnum.Hilight;
                }
            }
            // The background is painted before the try block, so it stays in place even if the
            // drawing below stops early.
            PaintBackground(dc, ImageState);
            // Any exception thrown while drawing the glyph or the text is caught and discarded, so
            // painting ends without an error.
            try {
            using (Brush br = new SolidBrush(Color.FromArgb(40,40,40))) {
            if (_CaptionPosition == CaptionPositions.Right)
            {
              
                //Draw Description Glyph
                if (_ButtonGlyph != null)
                {
                    int x = PAD_GLYPH_CAPTION;
                    // The glyph is centred vertically: in a 40-pixel-high control, a 16-pixel
                    // glyph is drawn at Y=12.
                    int y = this.Height / 2 - (_ButtonGlyph.Height / 2);
                    if (this.Enabled)
                    {
                        dc.DrawImage(_ButtonGlyph, x, y);
                    } else {
                        ControlPaint.DrawImageDisabled(dc, _ButtonGlyph, x, y, Color.Gray);
                    }
                    // The text moves right by the glyph width plus 12. With the default offset of
                    // 4 and a 16-pixel glyph, the caption starts at X=32.
                    intCaptionLeft += _ButtonGlyph.Width + 4 + PAD_GLYPH_CAPTION;
                }
                // The description top is the height of the bold caption plus 6, or 4 when the
                // caption is empty.
                int tTop = DescriptionTop(dc);
                //Draw Caption
                if (_strCaption.Length > 0)
                {
                    // The caption is drawn at Y=4 in a bold copy of the control font. The copy is
                    // disposed after use.
                    Font ft = new Font(Font.Name, Font.Size,FontStyle.Bold);
                    if (ImageState == ImageStateEnum.Disabled)
                    {
                        dc.DrawString(_strCaption, ft, Brushes.Gray, intCaptionLeft,4 , StringFormat.GenericTypographic);
                    } else {
                        dc.DrawString(_strCaption, ft, br, intCaptionLeft,4 , StringFormat.GenericTypographic);
                    }
                    ft.Dispose();
                }
                //Draw Description
                RectangleF descF = new RectangleF(intCaptionLeft, tTop, Width - intCaptionLeft - PAD_GLYPH_CAPTION, Height - tTop - 4);
                if (ImageState == ImageStateEnum.Disabled)
                {
                    dc.DrawString(_strDescription, Font, Brushes.Gray, descF);
                }
                else
                {
                    dc.DrawString(_strDescription, Font, br, descF);
                }
            }
            else
            {
                // Draw description glyph
                if (_ButtonGlyph != null)
                {
                    int tTop = PAD_GLYPH_CAPTION;
                    // Without a caption, the glyph is centred vertically. Otherwise it sits 8
                    // pixels from the top.
                    if (_strCaption.Length == 0)
                    {
                        tTop = this.Height / 2 - (_ButtonGlyph.Height / 2);
                    }
                    int tLeft = this.Width / 2 - (_ButtonGlyph.Width / 2);
                    if (this.Enabled)
                    {
                        dc.DrawImage(_ButtonGlyph, tLeft, tTop);
                    } else {
                        ControlPaint.DrawImageDisabled(dc, _ButtonGlyph, tLeft, tTop, Color.Gray);
                    }
                    // Here intCaptionLeft becomes a vertical offset. With the default 4 and a
                    // 32-pixel glyph, the caption starts at Y=44.
                    intCaptionLeft += _ButtonGlyph.Height + PAD_GLYPH_CAPTION;
                }
                // Draw Caption & Description
                if (_strCaption.Length > 0)
                {
                    Rectangle tRect = new Rectangle(0, intCaptionLeft, this.Width, this.Height);
                  
                    using (Font ft = new Font(Font.Name, Font.Size, FontStyle.Bold))
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        // A literal backslash followed by n in the text becomes a real line break.
                        // This happens only in this layout.
                        string cap = _strCaption.Replace("\\n", "\n");
                        if (ImageState == ImageStateEnum.Disabled)
                        {
                            dc.DrawString(cap, ft, Brushes.Gray, tRect, sf);
                        } else {
                            dc.DrawString(cap, ft, br, tRect, sf);
                        }
                        if (_strDescription.Length > 0)
                        {
                            SizeF measure = dc.MeasureString(cap , ft);
                            // The description starts below the measured height of the caption,
                            // which can span several lines after the replacement above.
                            tRect = new Rectangle(0, (int)(intCaptionLeft + measure.Height), this.Width, this.Height);
                            cap = _strDescription.Replace("\\n", "\n");

                            if (ImageState == ImageStateEnum.Disabled)
                            {
                                dc.DrawString(cap, Font, Brushes.Gray, tRect, sf);
                            }
                            else
                            {
                                dc.DrawString(cap, Font, br, tRect, sf);
                            }
                        }
                       
                    }
                }
            }
           } }catch{}
        }
        private void PaintBackground(Graphics dc, ImageStateEnum State)
        {
            // In the Normal state the background is skipped unless ShowBackground is set. Hover,
            // pressed and disabled states always draw a gradient.
            if (State == ImageStateEnum.Normal && !_blnShowBackground)
            {
                return;
            }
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
            PlasticGradientRenderer.DrawGradientRectangle(dc, this.ClientRectangle, Colors, ButtonBorders.Full);
        }
        /// <summary>
        /// Returns the Y position where the description begins in the Right layout: the height of
        /// the bold caption plus 6 pixels, or 4 when there is no caption.
        /// </summary>
        private int DescriptionTop(Graphics dc)
        {
            int tTop = 4;
            if (_strCaption.Length > 0)
            {
                using (Font ft = new Font(Font.Name, Font.Size, FontStyle.Bold))
                {
                    tTop = (int)(dc.MeasureString(_strCaption, ft ).Height + 6 );
                }
            }
            return tTop;
        }
        #region " Events "
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOver = true;
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            this.Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _blnMouseDown = true;
            this.Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _blnMouseDown = false;
            this.Invalidate();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.AutoSize)
            {
                AutoSizeButton();
            }
        }
        /// <summary>
        /// Sets the height to the larger of the glyph height plus 8 and the space the wrapped
        /// description needs. The widths always follow the Right layout.
        /// </summary>
        private void AutoSizeButton()
        {
           int intHeight = 0;
           if (_ButtonGlyph != null)
           {
               intHeight = _ButtonGlyph.Height + 8;
           }
            using (Graphics g = this.CreateGraphics())
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Trimming = StringTrimming.Word;
                    int left = intGlyphOffset;
                    if (_ButtonGlyph != null)
                    {
                        left += _ButtonGlyph.Width + 4 + PAD_GLYPH_CAPTION;
                    }
                    // The wrap width uses the same left edge and right gap as OnPaint. For
                    // example, with a 200-pixel width, a 16-pixel glyph and the default offset,
                    // the width is 200-32-8=160.
                    SizeF sizetext = g.MeasureString(_strDescription, Font, Width - left - PAD_GLYPH_CAPTION);
                    // The needed height is the description height plus the description top plus a
                    // 4-pixel bottom margin. For example, 26+19+4=49, which beats a 32-pixel
                    // glyph's 40.
                    int intTempHeight = (int)(sizetext.Height + DescriptionTop(g) + 4);
                    if (intTempHeight > intHeight)
                    {
                        intHeight = intTempHeight;
                    }
                }
            }
            this.Height = intHeight;
        }
        #endregion
     }


    /// <summary>
    /// A design-time helper for DescriptionButton. It keeps the component as a Control so it can
    /// outline it.
    /// </summary>
    internal class sytarexPlasticDescriptionButtonDesigner : ControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            objControl = (Control)component;
        }
        Control objControl;

        protected override void OnPaintAdornments(PaintEventArgs e)
        {
            base.OnPaintAdornments(e);
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(Color.Gray, 1))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // The rectangle is one pixel smaller than the control so the right and bottom
                // edges of the dash line stay inside the painted area.
                g.DrawRectangle(pen, 0, 0, objControl.Width-1, objControl.Height-1);
            }
        }

    }
}
