/*
 * A toolbar-sized picker for a line's dash style. It paints an optional glyph at the left, then a
 * plastic button showing the current DashStyle as a sample line. A click inside the button area
 * opens a context menu of five dash styles; the menu is built on the first click and kept for
 * later ones. Each menu item carries its DashStyle in Tag, and picking one stores it, repaints and
 * raises Changed. The rectButton property is the one piece of geometry used by painting, hit
 * testing and hover tracking, so all three shift together when Glyph changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Makes Changed the event the forms designer wires up by default; it fires only when the user
    /// picks from the menu, never when LineStyle is set in code.
    /// </summary>
    [System.ComponentModel.DefaultEvent("Changed")]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Style\Resources\Toolbar\ToolBoxLineStyle.png")]

    public class StyleLineStyle : System.Windows.Forms.Control
    {
        /// <summary>
        /// Stays null until the first click in the button area, which is why Dispose only disposes
        /// it when it was created.
        /// </summary>
        private ContextMenuStrip _menuPopup = null;
        private System.Drawing.Drawing2D.DashStyle _LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        /// <summary>
        /// True while the pointer is over the button area; it is passed to the background renderer
        /// to select the hover look.
        /// </summary>
        private bool _blnMouseOver = false;
        private System.Drawing.Bitmap _bmpGlyph = null;
        public event EventHandler Changed;

        public StyleLineStyle()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw
            // makes the sample line repaint when the width changes.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _menuPopup != null)
            {
                _menuPopup.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the height at 16 pixels, which the hard-coded y positions in OnPaint and the
        /// 16-pixel menu images rely on; the width may range from 18 to 200.
        /// </summary>
        private void InitializeComponent()
        {
            MaximumSize = new Size(200, 16);
            MinimumSize = new Size(18, 16);
            Size = new Size(60, 16);
        }

        public System.Drawing.Drawing2D.DashStyle LineStyle
        {
            get { return _LineStyle; }
            // Setting the style from code only repaints; Changed is not raised.
            set { _LineStyle = value; Invalidate(); }
        }

        public System.Drawing.Bitmap Glyph
        {
            get { return _bmpGlyph; }
            set { _bmpGlyph = value; Invalidate(); }
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            // Example: a 16-pixel-wide glyph on a 60-pixel control gives a button starting at x 18
            // with width 42, so the sample line runs from x 34 to x 48.
            System.Drawing.Rectangle rectButton = this.rectButton;
            if (_bmpGlyph != null)
            {
                e.Graphics.DrawImage(_bmpGlyph, 0, 0);
            }

            SYTAREX.UI.Plastic.PlasticGradientRenderer.PaintBackground(e.Graphics, rectButton, Enabled, _blnMouseOver, false, false, ButtonBorders.Full, null); ;
            e.Graphics.DrawImage(UI.Properties.Resources.PickerArrow, Width - 11, 6);
            // When disabled, only the greyed dash icon is drawn and no sample line.
            if (Enabled == true)
            {
                g.DrawImage(UI.Properties.Resources.SMStyleDashes, rectButton.X + 2, 2);
                System.Drawing.Pen objPen = new System.Drawing.Pen(System.Drawing.Color.Black, 2);
                objPen.DashStyle = _LineStyle;
                g.DrawLine(objPen, rectButton.X + 16, 7, Width - 12, 7);
                objPen.Dispose();
            }
            else
            {
                ControlPaint.DrawImageDisabled(g, UI.Properties.Resources.SMStyleDashes, rectButton.X + 2, 2, System.Drawing.Color.Gray);
            }
        }

        private void CreatePopup()
        {
            _menuPopup = new ContextMenuStrip();
            _menuPopup.Renderer = SYTAREX.UI.Plastic.StaticPlasticToolStripRenderer.Renderer;
            _menuPopup.ImageScalingSize = new Size(60, 16);
            AddStyleToMenu(System.Drawing.Drawing2D.DashStyle.Solid);
            AddStyleToMenu(System.Drawing.Drawing2D.DashStyle.Dot);
            AddStyleToMenu(System.Drawing.Drawing2D.DashStyle.Dash);
            AddStyleToMenu(System.Drawing.Drawing2D.DashStyle.DashDot);
            AddStyleToMenu(System.Drawing.Drawing2D.DashStyle.DashDotDot);
        }

        private void AddStyleToMenu(System.Drawing.Drawing2D.DashStyle LineStyle)
        {
            // Each image is as wide as ImageScalingSize (60) and 16 high, so the 100-pixel line is
            // clipped to the image; the 2-pixel pen matches the one in OnPaint.
            Image bmp = new Bitmap(_menuPopup.ImageScalingSize.Width, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            System.Drawing.Pen objPen = new System.Drawing.Pen(System.Drawing.Color.Black, 2);
            objPen.DashStyle = LineStyle;
            g.DrawLine(objPen, 1, 8, 100, 8);
            objPen.Dispose();
            g.Dispose();
            // The enum name becomes the item text and the value is stored boxed as an int; because
            // DashStyle's underlying type is int, LineStyle_Click can unbox it straight back to
            // DashStyle.
            _menuPopup.Items.Add(LineStyle.ToString(), bmp, new System.EventHandler(LineStyle_Click)).Tag = (int)LineStyle;
        }

        private void LineStyle_Click(Object sender, EventArgs e)
        {
            _LineStyle = (System.Drawing.Drawing2D.DashStyle)(sender as ToolStripItem).Tag;
            Invalidate();
            // Raised with null event args, so handlers must not read them.
            if (Changed != null) Changed(this, null);
        }

        /// <summary>
        /// Without a glyph the whole client area is the button; otherwise the glyph's width plus a
        /// 2-pixel gap is cut off the left.
        /// </summary>
        private Rectangle rectButton
        {
            get
            {
                if (Glyph == null)
                {
                    return ClientRectangle;
                }
                else
                {
                    Rectangle rectButton = ClientRectangle;
                    rectButton.X += Glyph.Width + 2;
                    rectButton.Width -= Glyph.Width + 2;
                    return rectButton;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle rectButton = this.rectButton;
            if (rectButton.Contains(e.Location))
            {
                if (_menuPopup == null)
                {
                    CreatePopup();
                }

                Point locMenuShowAt;
                // Converts the control's bottom-left corner from parent coordinates to screen and
                // back to this control's client coordinates, giving (0, Height). It is then lifted
                // 2 pixels so the menu overlaps the bottom border.
                locMenuShowAt = Parent.PointToScreen(new Point(Left, Bottom));
                locMenuShowAt.Y -= 2;
                locMenuShowAt = PointToClient(locMenuShowAt);
                _menuPopup.Show(this, locMenuShowAt, ToolStripDropDownDirection.BelowRight);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool blnMouseOver = rectButton.Contains(e.Location);
            // Repaints only when the hover state flips, not on every mouse move.
            if (_blnMouseOver != blnMouseOver)
            {
                _blnMouseOver = blnMouseOver;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            Invalidate();
        }
    }
}
