/*
 * Draws a fixed 23-pixel square control whose four edge handles show and edit which sides of an
 * anchor are set. Four boolean fields hold the state, the corner and mode properties read or
 * rewrite them together, and every setter repaints. Mouse movement records the pointer so OnPaint
 * can highlight the handle under it. A mouse-up on a handle changes the fields through the public
 * properties and then raises Changed. In Any mode each side toggles on its own, while in
 * SingleAxis mode a click sets one side and clears its opposite.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// AnchorButton is a button for setting anchor properties
    /// </summary>
    public class AnchorButton : Control
    {
        /// <summary>
        /// OnPaint draws this bitmap at native size as the background, then copies handle pieces
        /// from lower rows of the same bitmap over each handle.
        /// </summary>
        Bitmap _bmpBG = UI.Properties.Resources.AlignmentButton;
        bool _anchorLeft = true;
        bool _anchorRight = false;
        bool _anchorTop = true;
        bool _anchorBottom = false;
        /// <summary>
        /// Defaults to SingleAxis, with the top and left edges anchored.
        /// </summary>
        AnchorButtonModes _Mode = AnchorButtonModes.SingleAxis;
        /// <summary>
        /// Corner names used by AnchorCorner, where None means no top-or-bottom and left-or-right
        /// pair is set.
        /// </summary>
        public enum AnchorCorners
        {
            None,
            TL,
            TR,
            BL,
            BR
        }
        /// <summary>
        /// Any lets each handle toggle independently, and SingleAxis makes a click on one side
        /// clear the opposite side.
        /// </summary>
        public enum AnchorButtonModes
        {
            Any,
            SingleAxis
        }

        /// <summary>
        /// Point.Empty, (0,0), lies outside all four handle rectangles, so resetting to it removes
        /// any hover highlight.
        /// </summary>
        Point _ptMouse = Point.Empty;
        public AnchorButton()
        {
            // Double buffering matters here because every mouse move invalidates the control.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // Equal minimum and maximum sizes pin the control at 23 by 23, matching the fixed
            // handle rectangles below.
            this.MinimumSize = this.MaximumSize = this.Size = new Size(23, 23);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Margin = new Padding(2);
            this.Size = this.MinimumSize = this.MaximumSize = new Size(23, 23);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Raised only by a mouse-up on a handle; setting the anchor properties in code repaints
        /// but does not raise it.
        /// </summary>
        public event SimpleEventHandler Changed;
        protected override void Dispose(bool disposing)
        { base.Dispose(disposing); if (disposing) if (_bmpBG != null) _bmpBG.Dispose(); }
        public bool AnchorLeft
        {
            get { return _anchorLeft; }
            set { _anchorLeft = value; Invalidate(); }
        }
        public bool AnchorRight
        {
            get { return _anchorRight; }
            set { _anchorRight = value; Invalidate(); }
        }
        public bool AnchorTop
        {
            get { return _anchorTop; }
            set { _anchorTop = value; Invalidate(); }
        }
        public bool AnchorBottom
        {
            get { return _anchorBottom; }
            set { _anchorBottom = value; Invalidate(); }
        }
        public AnchorCorners AnchorCorner
        {
            get
            {
                // Top is checked before bottom and right before left, so top, left and right all
                // set gives TR, and top, bottom and left set gives TL.
                if (_anchorTop && _anchorRight) return AnchorCorners.TR;
                if (_anchorTop && _anchorLeft) return AnchorCorners.TL;
                if (_anchorBottom && _anchorRight) return AnchorCorners.BR;
                if (_anchorBottom && _anchorLeft) return AnchorCorners.BL;
                return AnchorCorners.None;
            }
            set
            {
                // Clearing all four first means None leaves every side unset and each corner sets
                // exactly two sides.
                _anchorTop = _anchorBottom = _anchorLeft = _anchorRight = false;
                if (value == AnchorCorners.BL || value == AnchorCorners.BR) _anchorBottom = true;
                if (value == AnchorCorners.TL || value == AnchorCorners.TR) _anchorTop = true;
                if (value == AnchorCorners.TL || value == AnchorCorners.BL) _anchorLeft = true;
                if (value == AnchorCorners.TR || value == AnchorCorners.BR) _anchorRight = true;
                Invalidate();
            }
        }
        public AnchorButtonModes Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                // Top and left decide: with both set, bottom and right are cleared, and with
                // neither set, bottom and right become set.
                if (_Mode == AnchorButtonModes.SingleAxis)
                {
                    _anchorBottom = !_anchorTop;
                    _anchorRight = !_anchorLeft;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Client-pixel areas used both for hit testing and painting: top spans x 8–14 and y 0–8,
        /// bottom y 13–21, left x 0–8 and y 8–14, right x 13–21.
        /// </summary>
        Rectangle handleTop { get { return new Rectangle(8, 0, 7, 9); } }
        Rectangle handleBottom { get { return new Rectangle(8, 13, 7, 9); } }
        Rectangle handleLeft { get { return new Rectangle(0, 8, 9, 7); } }
        Rectangle handleRight { get { return new Rectangle(13, 8, 9, 7); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(_bmpBG, 0, 0);
            // For each handle, hover takes precedence over the anchored look, and a handle that is
            // neither anchored nor hovered shows only the background.
            if (handleLeft.Contains(_ptMouse))
                e.Graphics.DrawImage(_bmpBG, handleLeft, new Rectangle(0, 54, 9, 7), GraphicsUnit.Pixel);
            else if (AnchorLeft)
                e.Graphics.DrawImage(_bmpBG, handleLeft, new Rectangle(0, 31, 9, 7), GraphicsUnit.Pixel);

            if (handleRight.Contains(_ptMouse))
                e.Graphics.DrawImage(_bmpBG, handleRight, new Rectangle(13, 54, 9, 7), GraphicsUnit.Pixel);
            else if (AnchorRight)
                e.Graphics.DrawImage(_bmpBG, handleRight, new Rectangle(13, 31, 9, 7), GraphicsUnit.Pixel);

            if (handleTop.Contains(_ptMouse))
                e.Graphics.DrawImage(_bmpBG, handleTop, new Rectangle(8, 46, 7, 9), GraphicsUnit.Pixel);
            else if (AnchorTop)
                e.Graphics.DrawImage(_bmpBG, handleTop, new Rectangle(8, 23, 7, 9), GraphicsUnit.Pixel);


            if (handleBottom.Contains(_ptMouse))
                e.Graphics.DrawImage(_bmpBG, handleBottom, new Rectangle(8, 59, 7, 9), GraphicsUnit.Pixel);
            else if (AnchorBottom)
                e.Graphics.DrawImage(_bmpBG, handleBottom, new Rectangle(8, 36, 7, 9), GraphicsUnit.Pixel);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only the first handle containing the point is acted on, checked in the order top,
            // bottom, left, right.
            if (_Mode == AnchorButtonModes.Any)
            {
                if (handleTop.Contains(e.Location))
                {
                    AnchorTop = !AnchorTop;
                    RaiseChanged();
                }
                else if (handleBottom.Contains(e.Location))
                {
                    AnchorBottom = !AnchorBottom;
                    RaiseChanged();
                }
                else if (handleLeft.Contains(e.Location))
                {
                    AnchorLeft = !AnchorLeft;
                    RaiseChanged();
                }
                else if (handleRight.Contains(e.Location))
                {
                    AnchorRight = !AnchorRight;
                    RaiseChanged();
                }
            }
            else
            {
                // Setting the clicked side and clearing its opposite keeps one side per axis, so
                // clicking bottom turns top off.
                if (handleTop.Contains(e.Location))
                {
                    AnchorTop = true; AnchorBottom = false;
                    RaiseChanged();
                }
                else if (handleBottom.Contains(e.Location))
                {
                    AnchorTop = false; AnchorBottom = true;
                    RaiseChanged();
                }
                else if (handleLeft.Contains(e.Location))
                {
                    AnchorLeft = true; AnchorRight = false;
                    RaiseChanged();
                }
                else if (handleRight.Contains(e.Location))
                {
                    AnchorLeft = false; AnchorRight = true;
                    RaiseChanged();
                }
            }

        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouse = e.Location;
            Invalidate();
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _ptMouse = Point.Empty;
            Invalidate();
        }
        void RaiseChanged()
        {
            if (Changed != null) Changed(this);
        }
    }
}
