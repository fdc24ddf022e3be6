/*
 * A fixed-height check box control that draws an optional glyph, a caption of configurable width,
 * and a check box image immediately to the right of the caption. RectCaption computes the caption
 * area from CaptionWidth, the glyph width and the alignment. Painting and the mouse hit test both
 * take the check box position from that area. Mouse handlers track hover and press state over the
 * check box only, and a release after a press on it flips the checked state and raises Changed.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
    [DefaultEvent("Changed")]
    public class SpinCheckbox : Control
    {
        /// <summary>
        /// Width from the left edge to where the check box begins, including any glyph; RectCaption
        /// subtracts the glyph from it.
        /// </summary>
        private int _intCaptionWidth = 100;
        const int PAD = 2;
        const int SPIN_HEIGHT = 15;
        const int SPIN_WIDTH = 10;

        /// <summary>
        /// Only Left is handled specially: it moves the caption area right past the glyph and
        /// aligns text near. Every other value aligns the caption far, against the check box.
        /// </summary>
        CaptionAlignments _CaptionAlignment;
        bool _isChecked;
        bool _mouseOver;
        /// <summary>
        /// True only while a press that started inside the check box is held; OnMouseUp uses it to
        /// decide whether to toggle.
        /// </summary>
        bool _mouseDown;
        Bitmap _bmpImage;

        public event System.EventHandler Changed;
        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs cancelEventArgs);
        public event System.EventHandler MaxChanged;

        public SpinCheckbox()
            : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Equal minimum and maximum heights fix the control at SPIN_HEIGHT.
            this.MinimumSize = new Size(80, SPIN_HEIGHT);
            this.MaximumSize = new Size(99100, SPIN_HEIGHT);
        }

        /// <summary>
        /// Drawn at the top-left corner, and its width is taken out of the caption area.
        /// </summary>
        public Bitmap Glyph
        {
            get
            {
                return _bmpImage;
            }
            set
            {
                _bmpImage = value;
                Invalidate();
            }
        }

        public bool FillVisible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public CaptionAlignments CaptionAlignment
        {
            get
            {
                return _CaptionAlignment;
            }
            set
            {
                _CaptionAlignment = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Changing it moves the check box, since the box is placed at the caption area's right
        /// edge.
        /// </summary>
        public int CaptionWidth
        {
            get
            {
                return _intCaptionWidth;
            }
            set
            {
                _intCaptionWidth = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;



            if (this._bmpImage != null)
            {
                int x = 0;

                if (this.Enabled)
                    g.DrawImage(_bmpImage, x, 0);
                else
                    ControlPaint.DrawImageDisabled(g, _bmpImage, x, 0, Color.Gray);

            }
            Rectangle r = RectCaption;
            using (StringFormat sf = new StringFormat())
            {
                switch (_CaptionAlignment)
                {
                    case CaptionAlignments.Left:
                        sf.Alignment = StringAlignment.Near;
                        break;
                    default:
                        sf.Alignment = StringAlignment.Far;
                        break;

                }
                if (Enabled)
                    g.DrawString(Text, Font, Brushes.Black, r, sf);
                else
                    g.DrawString(Text, Font, Brushes.DimGray, r, sf);
            }

            // Six images cover checked or unchecked, each pressed, hovered or idle; pressed takes
            // precedence over hovered.
            if (Checked)
            {
                if (_mouseDown)
                    using (Image img = Resources.CheckBoxCheckedDown) g.DrawImage(img, r.Right, r.Top);
                else if (_mouseOver)
                    using (Image img = Resources.CheckBoxCheckedOver) g.DrawImage(img, r.Right, r.Top);
                else
                    using (Image img = Resources.CheckBoxChecked) g.DrawImage(img, r.Right, r.Top);
            }
            else
            {
                if (_mouseDown)
                    using (Image img = Resources.CheckBoxUnCheckedDown) g.DrawImage(img, r.Right, r.Top);
                else if (_mouseOver)
                    using (Image img = Resources.CheckBoxUnCheckedOver) g.DrawImage(img, r.Right, r.Top);
                else
                    using (Image img = Resources.CheckBoxUnChecked) g.DrawImage(img, r.Right, r.Top);
            }
        }


        /// <summary>
        /// Caption area is CaptionWidth wide and 15 high, minus the glyph width when a glyph is
        /// set; with Left alignment it also shifts right by the glyph width. Example: CaptionWidth
        /// 100 and a 16-pixel glyph give X 16, width 84 and right edge 100 for Left, or X 0, width
        /// 84 and right edge 84 otherwise.
        /// </summary>
        Rectangle RectCaption
        {
            get
            {
                Rectangle r = new Rectangle(0, 0, _intCaptionWidth, SPIN_HEIGHT);

                if (this._bmpImage != null)
                {
                    r.Width -= _bmpImage.Width;
                    switch (_CaptionAlignment)
                    {
                        case CaptionAlignments.Left:
                            r.X += _bmpImage.Width;
                            break;

                    }
                }
                return r;
            }
        }

        public class ValidationEventArgs
        {
            private float _oldValue;
            private float _newValue;
            private bool _cancel;

            public ValidationEventArgs(float OldValue, float NewValue)
            {
                _oldValue = OldValue;
                _newValue = NewValue;
                this.Cancel = false;
            }

            public float OldValue
            {
                get { return _oldValue; }
            }

            public float NewValue
            {
                get { return _newValue; }
            }

            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }

        /// <summary>
        /// Setting it from code repaints but does not raise Changed; only a mouse toggle does.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hover counts only over the check box, not over the caption or glyph.
            SetMouseOver(RectCheckBox().Contains(e.Location));
        }

        protected override void OnLeave(EventArgs e)
        {
            // Losing focus also clears the hover state.
            SetMouseOver(false);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetMouseOver(false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Records a press only when it lands inside the check box; a press anywhere else
            // resets the flag.
            _mouseDown = (RectCheckBox().Contains(e.Location));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Toggles whenever the press began on the box, wherever the release happens. The
            // backing field is flipped directly, and Changed receives null event args.
            if (_mouseDown)
            {
                this._isChecked = !this._isChecked;
                if (Changed != null)
                    Changed(this, null);
            }

            _mouseDown = false;
            Invalidate();
        }

        private void SetMouseOver(bool mouseOver)
        {
            // Repaints only when the hover state actually changes, rather than on every mouse
            // move.
            if (_mouseOver != mouseOver)
            {
                _mouseOver = mouseOver;
                Invalidate();
            }
        }

        private Rectangle RectCheckBox()
        {
            Rectangle r = RectCaption;
            // The box sits at the caption area's right edge, 15 wide (the caption height) and 16
            // high.
            return new Rectangle(r.Right, r.Top, r.Height, 16);
        }
    }
}
