using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A rounded box in FillColor with a BorderColor outline and its Text placed by TextAlign. It
    /// can hold other controls, so it also serves as a labelled group. Only an IsClickable button
    /// raises Click and shows the mouse: its outline turns HilightColor under the pointer and
    /// PressColor while pressed.
    /// </summary>
    public class RoundedButton : Control
    {
        private Color _borderColor = Color.Black;
        private float _cornerRadius = 7;
        private Color _fillColor = Color.White;
        private Color _hilightColor = Color.Orange;
        private Color _pressColor = Color.DarkOrange;
        private bool _isClickable = true;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        private bool _mouseOver;
        private bool _mouseDown;

        public RoundedButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public float CornerRadius { get { return _cornerRadius; } set { _cornerRadius = value; Invalidate(); } }
        public Color FillColor { get { return _fillColor; } set { _fillColor = value; Invalidate(); } }
        public Color HilightColor { get { return _hilightColor; } set { _hilightColor = value; Invalidate(); } }
        public Color PressColor { get { return _pressColor; } set { _pressColor = value; Invalidate(); } }
        public bool IsClickable { get { return _isClickable; } set { _isClickable = value; Invalidate(); } }
        public ContentAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; Invalidate(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            _mouseOver = _mouseDown = false;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDown = e.Button == MouseButtons.Left;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _mouseDown = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            if (_isClickable) base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color border = _borderColor;
            float width = 1;
            if (_isClickable && _mouseOver)
            {
                border = _mouseDown ? _pressColor : _hilightColor;
                width = 2;
            }
            g.DrawBox(new Rectangle(1, 1, Width - 3, Height - 3), _fillColor, border, _cornerRadius, width);

            int pad = (int)(_cornerRadius / 2) + 3;
            Rectangle rectText = new Rectangle(pad, pad, Width - 2 * pad, Height - 2 * pad);
            using (StringFormat format = GraphicsHelper.FormatFromContentAlignment(_textAlign))
            using (Brush brush = new SolidBrush(ForeColor))
                g.DrawString(Text, Font, brush, rectText, format);
        }
    }
}
