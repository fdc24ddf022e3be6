/*
 * A toolbar drop-down button that shows the current colour as a small swatch image and opens a
 * palette in a popup to pick a new one. Init builds the palette with this picker as its parent,
 * wraps it in the popup and renders the image. While the popup is open, the IColorPicker methods
 * move the colour between a preview value in _Color and a committed value in _OldColor. When the
 * popup closes, _Color is set back to the committed value, the image is rebuilt and Changed is
 * raised.
 */
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using System.Drawing;
using System;
using SYTAREX.UI.Properties;
using SYTAREX.UI.Style;

namespace SYTAREX.UI.Plastic.Renderer
{
    public class ToolStripColorPicker : ToolStripDropDownButton, IColorPicker
    {
        #region Members
        /// <summary>
        /// Raised each time the popup closes, whether or not the colour changed.
        /// </summary>
        public event SimpleEventHandler Changed;
        private Color _Color = Color.BlueViolet;
        /// <summary>
        /// Committed colour while the popup is open; closing restores _Color from it.
        /// </summary>
        private Color _OldColor;
        private Popup _popup = null;
        private Bitmap _bmpGlyph = Resources.SMStyleColor;
        private sytarexColorPickerPalette _Palette = null;
        private bool _blnShowNone = false;
        private StyleColor.ColorPreviewStyles _PreviewStyle = StyleColor.ColorPreviewStyles.OuterBox;
        private bool _blnShowAlpha = false;
        /// <summary>
        /// Current swatch bitmap, kept so it can be disposed when a new one replaces it.
        /// </summary>
        private Bitmap _bmpImage;
        #endregion
        #region Constructors
        public ToolStripColorPicker()
        {
            Init();
        }
        public ToolStripColorPicker(SimpleEventHandler ChangedDelegate)
        {
            Init();
            Changed += ChangedDelegate;
        }
        /// <summary>
        /// The palette's back reference is cleared before it is disposed; the palette and popup go
        /// first, then the base item, then the last swatch bitmap.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing&&_Palette!=null)
            {
                _Palette._Parent = null;
                _Palette.Dispose();
            }
            if (disposing && _popup != null)
            {
                _popup.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && _bmpImage != null)
            {
                _bmpImage.Dispose();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Setting the colour rebuilds the swatch but does not raise Changed.
        /// </summary>
        public Color Color
        {
            get
            {
                return _Color;
            }
            set
            {
                _Color = value;
                ConstructImage();
            }
        }
        public bool ShowAlpha
        {
            get
            {
                return _blnShowAlpha;
            }
            set
            {
                _blnShowAlpha = value;
                ConstructImage();
            }
        }
        public StyleColor.ColorPreviewStyles PreviewStyle
        {
            get
            {
                return _PreviewStyle;
            }
            set
            {
                _PreviewStyle = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Read only when the drop-down opens, so a change takes effect the next time it opens.
        /// </summary>
        public bool ShowNone
        {
            get
            {
                return _blnShowNone;
            }
            set
            {
                _blnShowNone = value;
            }
        }
        public Bitmap Glyph
        {
            get
            {
                return _bmpGlyph;
            }
            set
            {
                _bmpGlyph = value;
                ConstructImage();
                this.Invalidate();
            }
        }
        #endregion
        #region Methods
        private void Init()
        {
            this.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _Palette = new sytarexColorPickerPalette(this);
            _popup = new Popup(_Palette);
            _popup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);
            this.DropDown = _popup;
            ConstructImage();
        }
        /// <summary>
        /// Refills the palette on every opening. The alpha control holds transparency, 255 minus A:
        /// opaque gives 0, and Empty also gives 0. The current colour becomes the committed one.
        /// The height grows for optional rows, 103 plus 15 with alpha plus 13 with None, so both
        /// together give 131.
        /// </summary>
        protected override void OnDropDownShow(EventArgs e)
        {
            if (_Color == Color.Empty)
            {
                _Palette.Alpha.Value = 0;
            }
            else
            {
                _Palette.Alpha.Value = 255 - _Color.A;
            }
            _OldColor = _Color;
            _Palette.PreviewColor = _Color;
            _Palette.ShowAlpha = _blnShowAlpha;
            _Palette.ShowNone = _blnShowNone;
            int h = 103;
            if (_blnShowAlpha)
            {
                h += 15;
            }
            if (_blnShowNone)
            {
                h += 13;
            }
            _Palette.Size = _Palette.MinimumSize = _Palette.MaximumSize = new Size(_Palette.Width, h);
            _Palette.Size = _Palette.Size;
            // Lets the popup fit the resized palette before it is shown.
            _popup.ResizeContents();
            base.OnDropDownShow(e);
        }
        /// <summary>
        /// The image is 16 wide without a glyph and 32 with one; the swatch starts at x 13 (at 0
        /// without a glyph) and is inset 3 top and bottom, so with a 32 by 16 image it is about
        /// 17 by 10.
        /// </summary>
        private void ConstructImage()
        {
            Bitmap bmp = null;
            if (_bmpGlyph == null)
            {
                bmp = new Bitmap(16, 16);
            }
            else
            {
                bmp = new Bitmap(32, 16);
            }
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Rectangle r = GraphicsExtenders.GetRectBounds(bmp);
                int glyphWidth = _bmpGlyph == null ? 0 : 13;
                Rectangle r2 = new Rectangle(r.X + glyphWidth, r.Y + 3, r.Width - glyphWidth - 2, r.Height - 6);
                // When disabled, only the glyph is drawn, greyed, with no swatch or border.
                if (this.Enabled == false)
                {
                    if (_bmpGlyph != null) ControlPaint.DrawImageDisabled(g, _bmpGlyph, 0, 3, Color.Gray);
                }
                else
                {
                    if (_bmpGlyph != null) g.DrawImage(_bmpGlyph, 0, 3);
                    // Color.Empty is shown as a cross over the swatch area.
                    if (_Color == Color.Empty)
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.DrawLine(Pens.Black, r2.Left, r2.Top, r2.Right, r2.Bottom);
                        g.DrawLine(Pens.Black, r2.Left, r2.Bottom, r2.Right, r2.Top);
                    }
                    else
                    {
                        // Fully opaque version of the current colour.
                        using (SolidBrush brsColorTop = new SolidBrush(Color.FromArgb(255, _Color)))
                        {
                            // With alpha shown, a checker pattern sits under the translucent
                            // colour, and the left half is painted opaque so both can be compared;
                            // e.g. a 17 pixel wide swatch gets 8 opaque pixels.
                            if (_blnShowAlpha)
                            {
                                using (TextureBrush brsTrans = new TextureBrush(Properties.Resources.TransPat))
                                {
                                    g.FillRectangle(brsTrans, r2);
                                    Rectangle rolor = r2;
                                    rolor.Width = rolor.Width / 2;
                                    using (SolidBrush brsColor = new SolidBrush(_Color))
                                    {
                                        g.FillRectangle(brsColor, r2);
                                    }
                                    g.FillRectangle(brsColorTop, rolor);
                                }
                            }
                            else
                            {
                                g.FillRectangle(brsColorTop, r2);
                            }
                        }
                    }
                    g.DrawRectangle(Pens.SlateGray, r2);
                }
            }
            // The new bitmap is given to Image before the old one is disposed, so the item never
            // holds a disposed image.
            Bitmap oldImage = _bmpImage;
            _bmpImage = bmp;
            this.Image = bmp;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
        }
        /// <summary>
        /// Restores the committed colour, which drops a colour that was only previewed, then
        /// redraws and raises Changed.
        /// </summary>
        private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _Color = _OldColor;
            ConstructImage();
            if (Changed != null)
            {
                Changed(this);
            }
        }
        #endregion
        #region IColorPicker members

        /// <summary>
        /// Commits the palette's preview colour so it survives the close.
        /// </summary>
        public void ColorChanged()
        {
            _OldColor = _Palette.PreviewColor;
        }

        /// <summary>
        /// Drops the preview and redraws with the committed colour.
        /// </summary>
        public void ColorReset()
        {
            _Color = _OldColor;
            ConstructImage();
        }

        /// <summary>
        /// Takes the preview colour without redrawing the swatch or raising Changed.
        /// </summary>
        public void ColorPreview()
        {
            _Color = _Palette.PreviewColor;
        }

        /// <summary>
        /// Keeps the committed RGB and applies the palette's alpha as both preview and committed
        /// colour; e.g. committed (255, 10, 20, 30) with preview alpha 128 gives (128, 10, 20, 30).
        /// </summary>
        public void AlphaChanged()
        {
            byte a = _Palette.PreviewColor.A;
            _Color = _OldColor = Color.FromArgb(a, _OldColor);
            ConstructImage();
        }

        #endregion
    }
}
