/*
 * Draws a fixed-size button from a bitmap that holds five equal frames stacked vertically, one for
 * each visual state. Mouse enter, leave, down and up events set two flags and repaint. OnPaint
 * combines those flags with Enabled and Checked to choose which frame is copied to the control.
 * ButtonImage replaces the built-in frame strip and resizes the control to one frame. Dispose
 * releases the built-in strip only while the control still holds it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic
{
    [DefaultEvent("Click")]
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\CustomButton\\CustomButton.toolbox.png")]
    public class CustomButton : Control
    {
        public CustomButton()
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first; the control's own default bitmap is released afterwards
            // only when disposing is true.
            base.Dispose(disposing);
            // When a caller sets ButtonImage, _blnOwnsImage becomes false, so a bitmap supplied
            // from outside is not disposed here.
            if (disposing)
            {
                if (_bmpCustomDraw != null && _blnOwnsImage)
                {
                    _bmpCustomDraw.Dispose();
                }

            }
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.Gainsboro;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MaximumSize = new System.Drawing.Size(200, 22);
            this.MinimumSize = new System.Drawing.Size(24, 22);
            this.Name = "sytarexPlasticToolButton";
            this.Size = new System.Drawing.Size(24, 22);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Starts as the built-in strip and is marked as owned. Assigning ButtonImage clears that
        /// ownership.
        /// </summary>
        private Bitmap _bmpCustomDraw = Resources.CustomButton;
        private bool _blnOwnsImage = true;
        [CategoryAttribute("Appearance"), DescriptionAttribute("The image that will appear on the tool button.")]
        public Bitmap ButtonImage
        {
            get { return _bmpCustomDraw; }
            set
            {
                _bmpCustomDraw = value;
                // The caller keeps ownership of the assigned bitmap. Setting null skips the
                // resize, and painting then falls back to the built-in strip.
                _blnOwnsImage = false;
                if (_bmpCustomDraw != null)
                {
                    AutoSizeToolbutton();
                }
                this.Invalidate();
            }
        }
        /// <summary>
        /// The member order is the frame index in the strip: Normal 0, Hilight 1, Pressed 2,
        /// Checked 3, Disabled 4.
        /// </summary>
        private enum ImageStateEnum
        {
            Normal,
            Hilight,
            Pressed,
            Checked,
            Disabled,
        }
        public enum ToolButtonType
        {
            Normal,
            Toggle
        }
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; this.Invalidate(); }
        }
        private bool _blnChecked;
        private bool _blnMouseDown;
        private bool _blnMouseOver;
        [CategoryAttribute("Appearance"),
        DescriptionAttribute("Specifies is the button should appear checked.")]
        public bool Checked
        {
            get { return _blnChecked; }
            set { _blnChecked = value; this.Invalidate(); }
        }
        /// <summary>
        /// Locks the control to one frame of the strip. For example, a 24 by 110 bitmap gives a
        /// fixed size of 24 by 22, because the minimum, maximum and current size are all set equal.
        /// </summary>
        private void AutoSizeToolbutton()
        {
            this.MaximumSize = new Size(_bmpCustomDraw.Width, _bmpCustomDraw.Height / 5);
            this.MinimumSize = this.MaximumSize;
            this.Size = this.MaximumSize;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics dc = e.Graphics;
            Bitmap bmp;
            if (_bmpCustomDraw == null)
            {
                bmp = Resources.CustomButton;
            }
            else
            {
                bmp = _bmpCustomDraw;
            }
            int intHeight = bmp.Height / 5;
            // State priority: Disabled first, then Pressed or Hilight while the mouse is over the
            // control, then Checked, otherwise Normal. Pressed therefore needs both the mouse over
            // and the button down.
            ImageStateEnum ImageState = ImageStateEnum.Normal;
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
            else if (_blnChecked)
            {
                ImageState = ImageStateEnum.Checked;
            }
            // The source rectangle selects frame (int)ImageState. With 22-pixel frames, Pressed
            // reads from Y=44. That frame is drawn at the origin at its own size.
            dc.DrawImage(bmp,
                new Rectangle(0, 0, bmp.Width, intHeight),
                new Rectangle(0, intHeight * (int)ImageState, bmp.Width, intHeight),
                GraphicsUnit.Pixel);
            // Only the fallback bitmap fetched for this paint is disposed. The stored image is
            // kept.
            if (bmp != _bmpCustomDraw)
            {
                bmp.Dispose();
            }
        }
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
    }
}
