/*
 * Puts a color chooser on a ToolStrip: the button's image is a glyph plus a swatch of the current
 * color, and its drop-down is a Popup hosting a sytarexColorPickerPalette built with this button.
 * Two colors are kept: _Color is what the swatch shows and _OldColor is the last committed one.
 * Opening copies _Color into _OldColor and the palette; the IColorPicker methods then preview,
 * commit, reset or change alpha; closing restores _Color from _OldColor, rebuilds the image and
 * raises Changed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SYTAREX.UI.Popups;
using SYTAREX.UI.Style;

namespace SYTAREX.UI.Plastic
{
    namespace Renderer
    {
        public class ToolStripColorPicker : ToolStripDropDownButton, IColorPicker
        {
            private Popup _popup;
            private sytarexColorPickerPalette _Palette;

            /// <summary>
            /// Starts as BlueViolet; Color.Empty stands for no color and is drawn as a cross.
            /// </summary>
            private Color _Color = Color.BlueViolet;
            private bool _blnShowNone;

            private Style.StyleColor.ColorPreviewStyles _PreviewStyle;

            private bool _blnShowAlpha;
            private Bitmap _bmpGlyph = Properties.Resources.SMStyleColor;
            private Bitmap _bmpImage;

            public event SimpleEventHandler Changed;

            /// <summary>
            /// The last committed color, restored into _Color when the drop-down closes.
            /// </summary>
            private Color _OldColor;

            public ToolStripColorPicker()
            {
                this.Init();
            }

            public ToolStripColorPicker(SimpleEventHandler ChangedDelegate)
            {
                this.Init();
                this.Changed += ChangedDelegate;
            }

            /// <summary>
            /// The palette's _Parent link is cleared before it is disposed; the button bitmap is
            /// disposed only after base.Dispose, since it is the item's Image until then.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && _Palette != null)
                {
                    _Palette._Parent = null;
                    _Palette.Dispose();
                }
                if (disposing && _popup != null) _popup.Dispose();
                base.Dispose(disposing);
                if (disposing && _bmpImage != null) _bmpImage.Dispose();
            }

            /// <summary>
            /// Setting the color rebuilds the button image but does not raise Changed.
            /// </summary>
            public Color Color
            {
                get { return _Color; }
                set
                {
                    _Color = value;
                    this.ConstructImage();
                }
            }

            public bool ShowAlpha
            {
                get { return _blnShowAlpha; }
                set
                {
                    _blnShowAlpha = value;
                    this.ConstructImage();
                }
            }

            public Style.StyleColor.ColorPreviewStyles PreviewStyle
            {
                get { return _PreviewStyle; }
                set
                {
                    _PreviewStyle = value;
                    this.Invalidate();
                }
            }


            public bool ShowNone
            {
                get { return _blnShowNone; }
                set { _blnShowNone = value; }
            }

            public Bitmap Glyph
            {
                get { return _bmpGlyph; }
                set
                {
                    _bmpGlyph = value;
                    this.ConstructImage();
                }
            }

            private void Init()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                _Palette = new sytarexColorPickerPalette(this);
                _popup = new Popup(_Palette);
                _popup.Closed += popup_Closed;

                // Assigning the popup as DropDown makes the button open it on click; the image is
                // built last, once the state it reads is set.
                this.DropDown = _popup;
                this.ConstructImage();
            }

            protected override void OnDropDownShow(EventArgs e)
            {
                // The palette's alpha control holds transparency, 255 minus A: opaque 255 gives 0
                // and A 128 gives 127; Empty is treated as opaque.
                if (_Color == Color.Empty) _Palette.Alpha.Value = 0;
                else _Palette.Alpha.Value = 255 - _Color.A;
                // Snapshot taken on open, so a close without a commit returns to this color.
                _OldColor = _Color;
                _Palette.PreviewColor = _Color;

                _Palette.ShowAlpha = _blnShowAlpha;
                _Palette.ShowNone = _blnShowNone;

                // Height grows with the optional rows: 103, plus 15 for alpha, plus 13 for the
                // none option, so 131 with both.
                int height = 103;
                if (_blnShowAlpha) height += 15;
                if (_blnShowNone) height += 13;

                // Size, MinimumSize and MaximumSize get the same value so the palette holds
                // exactly this height; the popup then resizes to its contents.
                _Palette.Size = _Palette.MinimumSize = _Palette.MaximumSize =
                    new Size(_Palette.Width, height);
                _Palette.Size = _Palette.Size;

                _popup.ResizeContents();

                base.OnDropDownShow(e);
            }

            private void ConstructImage()
            {
                Bitmap bmp;

                // 16 by 16 for a swatch alone, 32 by 16 to leave room for the glyph.
                if (_bmpGlyph == null) bmp = new Bitmap(16, 16);
                else bmp = new Bitmap(32, 16);

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Rectangle rect = bmp.GetRectBounds();
                    // Swatch area starts 13 px in, past the glyph drawn at x = 0 (at 0 without a
                    // glyph), and keeps 3 px top and bottom. In a 32x16 bitmap it is 17x10 at (13, 3).
                    int glyphWidth = _bmpGlyph == null ? 0 : 13;
                    Rectangle rectPrv = new Rectangle(rect.X + glyphWidth, rect.Y + 3, rect.Width - glyphWidth - 2, rect.Height - 6);
                    if (this.Enabled)
                    {
                        if (_bmpGlyph != null) g.DrawImage(_bmpGlyph, 0, 3);
                        // Color.Empty is shown as a cross through the swatch.
                        if (_Color == Color.Empty)
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.DrawLine(Pens.Black, rectPrv.Left, rectPrv.Top, rectPrv.Right, rectPrv.Bottom);
                            g.DrawLine(Pens.Black, rectPrv.Left, rectPrv.Bottom, rectPrv.Right, rectPrv.Top);
                        }
                        else
                        {
                            // This brush forces alpha to 255, so it shows the color's opaque form.
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, _Color)))
                            {
                                // With alpha shown the swatch is a transparency pattern with the
                                // translucent color over it, then the opaque color over the left
                                // half so both can be compared; in a 17-wide swatch the left 8
                                // pixels are opaque.
                                if (_blnShowAlpha)
                                {
                                    using (TextureBrush texture = new TextureBrush(
                                        Properties.Resources.TransPat))
                                    {
                                        g.FillRectangle(texture, rectPrv);
                                        Rectangle rectHalf = rectPrv;
                                        rectHalf.Width /= 2;
                                        using (SolidBrush alphaBrush = new SolidBrush(_Color))
                                            g.FillRectangle(alphaBrush, rectPrv);
                                        g.FillRectangle(brush, rectHalf);
                                    }
                                }
                                else g.FillRectangle(brush, rectPrv);
                            }
                        }

                        g.DrawRectangle(Pens.SlateGray, rectPrv);
                    }
                    else
                    {
                        // When disabled only the grayed glyph is drawn, with no swatch or border.
                        if (_bmpGlyph != null) ControlPaint.DrawImageDisabled(g,
                            _bmpGlyph, 0, 3, Color.Gray);
                    }
                }
                // The new bitmap is assigned before the old one is disposed, so the item does not
                // hold a disposed image at any point.
                Bitmap oldImage = _bmpImage;
                _bmpImage = bmp;
                this.Image = bmp;
                if (oldImage != null) oldImage.Dispose();
            }

            /// <summary>
            /// Runs on every close, changed or not: the shown color returns to _OldColor, the
            /// committed color, and Changed is raised.
            /// </summary>
            private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
            {
                _Color = _OldColor;
                this.ConstructImage();
                if (this.Changed != null) this.Changed(this);
            }

            /// <summary>
            /// Commits the palette's preview color, making it the color kept on close.
            /// </summary>
            public void ColorChanged()
            {
                _OldColor = _Palette.PreviewColor;
            }

            /// <summary>
            /// Reverts the swatch to the committed color.
            /// </summary>
            public void ColorReset()
            {
                _Color = _OldColor;
                this.ConstructImage();
            }

            /// <summary>
            /// Sets the shown color to the preview without rebuilding the image, so the swatch
            /// changes only at the next ConstructImage.
            /// </summary>
            public void ColorPreview()
            {
                _Color = _Palette.PreviewColor;
            }

            /// <summary>
            /// Takes only the preview's alpha and applies it to the committed color's RGB,
            /// committing at once: red with preview alpha 128 becomes red at alpha 128, both shown
            /// and committed.
            /// </summary>
            public void AlphaChanged()
            {
                byte alpha = _Palette.PreviewColor.A;
                _Color = _OldColor = Color.FromArgb((int)alpha, _OldColor);
                this.ConstructImage();
            }
        }
    }
}
