/*
 * A line-thickness picker laid out and driven like the dash-style picker. It shows an optional
 * glyph and a plastic button with a black sample line at the current weight. A context menu
 * offering weights 1 to 9 is built on the first click and kept for later ones. Each menu item
 * stores its weight as a boxed float in Tag; choosing one updates the weight, repaints and raises
 * Changed. rectButton supplies the common geometry for painting, the click hit test and hover
 * tracking.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Changed is the designer's default event; it fires only on a menu choice.
    /// </summary>
    [System.ComponentModel.DefaultEventAttribute("Changed")]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Style\Resources\Toolbar\ToolBoxLineWeight.png")]

    public class StyleLineWeight : System.Windows.Forms.Control
    {
        private bool _blnMouseOver = false;
        private System.Drawing.Bitmap _bmpGlyph = null;
        public event EventHandler Changed;
        /// <summary>
        /// Pen width in pixels. The menu offers only whole values from 1 to 9, but the property
        /// accepts any float.
        /// </summary>
        private float _LineWeight = 1;
        private ContextMenuStrip _menuPopup = null;

        public StyleLineWeight()
        {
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

        private void InitializeComponent()
        {
            MaximumSize = new Size(200, 16);
            MinimumSize = new Size(18, 16);
            Size = new Size(60, 16);
        }

        public float LineWeight
        {
            get { return _LineWeight; }
            // Assigning a weight from code repaints without raising Changed.
            set { _LineWeight = value; Invalidate(); }
        }

        public System.Drawing.Bitmap Glyph
        {
            get { return _bmpGlyph; }
            set { _bmpGlyph = value; Invalidate(); }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            System.Drawing.Rectangle rectButton = this.rectButton;

            if (_bmpGlyph != null)
            {
                e.Graphics.DrawImage(_bmpGlyph, 0, 0);
            }


            SYTAREX.UI.Plastic.PlasticGradientRenderer.PaintBackground(e.Graphics, rectButton, Enabled, _blnMouseOver, false, false, ButtonBorders.Full, null); ;
            e.Graphics.DrawImage(UI.Properties.Resources.PickerArrow, Width - 11, 6);
            if (Enabled == true)
            {
                g.DrawImage(UI.Properties.Resources.SMStyleWeight, rectButton.X + 2, 2);
                // The pen width is the weight itself, centred on y 7 of a 16-pixel control. A
                // weight of 9 therefore covers y 2.5 to 11.5, most of the button's height.
                System.Drawing.Pen objPen = new System.Drawing.Pen(System.Drawing.Color.Black, _LineWeight);
                g.DrawLine(objPen, rectButton.X + 16, 7, Width - 12, 7);
                objPen.Dispose();
            }
            else
            {
                ControlPaint.DrawImageDisabled(g, UI.Properties.Resources.SMStyleWeight, rectButton.X + 2, 2, System.Drawing.Color.Gray);
            }
        }

        private void CreatePopup()
        {
            _menuPopup = new ContextMenuStrip();
            _menuPopup.Renderer = SYTAREX.UI.Plastic.StaticPlasticToolStripRenderer.Renderer;
            _menuPopup.ImageScalingSize = new Size(60, 16);
            // Builds items for weights 1 through 9; the int loop counter converts implicitly to
            // the float parameter.
            for (int i = 1; i < 10; i++)
            {
                AddStyleToMenu(i);
            }
        }

        private void AddStyleToMenu(float LineWeight)
        {
            Image bmp = new Bitmap(_menuPopup.ImageScalingSize.Width, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
            System.Drawing.Pen objPen = new System.Drawing.Pen(System.Drawing.Color.Black, LineWeight);
            g.DrawLine(objPen, 1, 8, 100, 8);
            objPen.Dispose();
            g.Dispose();
            // Tag holds a boxed float, so the click handler must unbox it as float; the item text
            // is the weight's ToString, for example 3.
            _menuPopup.Items.Add(LineWeight.ToString(), bmp, new System.EventHandler(LineStyle_Click)).Tag = LineWeight;
        }

        private void LineStyle_Click(Object sender, EventArgs e)
        {
            // Unboxes the float stored by AddStyleToMenu; unboxing it as any other numeric type
            // would throw.
            _LineWeight = (float)(sender as ToolStripItem).Tag;
            Invalidate();
            if (Changed != null) Changed(this, null);
        }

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
                    // Example: a 20-pixel glyph on a 60-pixel control leaves a button from x 22
                    // that is 38 wide.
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
                // Places the menu just under the control, 2 pixels higher so it overlaps the
                // bottom edge, opening down and to the right.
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
            if (_blnMouseOver != blnMouseOver)
            {
                _blnMouseOver = blnMouseOver;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears hover unconditionally, since no further move event arrives once the pointer
            // has left.
            _blnMouseOver = false;
            Invalidate();
        }
    }
}
