/*
 * A 23 by 23 pixel control where the user picks which edges something is anchored to by clicking
 * four handles cut from one sprite bitmap. Four boolean flags hold the state. Mode decides whether
 * a click toggles a flag freely or forces exactly one edge per axis. Mouse moves record the
 * pointer so OnPaint can draw a hover sprite, and every click on a handle raises Changed through
 * RaiseChanged after the flags are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic
{
    public class AnchorButton : Control
    {
        #region Members
        /// <summary>
        /// Raised only after a click on a handle has updated the flags; setting the Anchor
        /// properties or Mode from code does not raise it.
        /// </summary>
        public event SimpleEventHandler Changed;
        /// <summary>
        /// Any lets each edge toggle on its own; SingleAxis keeps one edge of each axis on, so top
        /// excludes bottom and left excludes right.
        /// </summary>
        public enum AnchorButtonModes
        {
            Any, SingleAxis
        }
        /// <summary>
        /// Sprite sheet: the base image is drawn at the origin, and the active and hover versions
        /// of each handle sit at the same positions shifted down 23 and 46 pixels.
        /// </summary>
        private Bitmap _bmpBG = Resources.AlignmentButton;
        private bool _anchorLeft = true;
        private bool _anchorRight = false;
        private bool _anchorTop = true;
        private bool _anchorBottom = false;
        private AnchorButtonModes _Mode = AnchorButtonModes.SingleAxis;
        /// <summary>
        /// Last pointer position in client coordinates; Point.Empty is (0,0), which lies in no
        /// handle rectangle, so it also means no hover.
        /// </summary>
        private Point _ptMouse = Point.Empty;
        #endregion
        #region Constructors
        public AnchorButton()
            : base()
        {
            // Double buffering with all painting in WM_PAINT keeps the frequent Invalidate calls
            // from mouse moves from flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // Minimum and maximum are pinned to the same size so layout cannot resize the control,
            // because the handle rectangles are fixed pixel positions.
            this.Size = this.MinimumSize = this.MaximumSize = new Size(23, 23);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Size = this.MinimumSize = this.MaximumSize = new System.Drawing.Size(23, 23);
            this.ResumeLayout(false);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && _bmpBG != null)
            {
                _bmpBG.Dispose();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Each Anchor setter only stores its flag and repaints; in SingleAxis mode it does not
        /// clear the opposite edge, so a caller setting flags directly must keep each pair
        /// consistent.
        /// </summary>
        public bool AnchorLeft
        {
            get
            {
                return _anchorLeft;
            }
            set
            {
                _anchorLeft = value;
                Invalidate();
            }
        }
        public bool AnchorRight
        {
            get
            {
                return _anchorRight;
            }
            set
            {
                _anchorRight = value;
                Invalidate();
            }
        }
        public bool AnchorTop
        {
            get
            {
                return _anchorTop;
            }
            set
            {
                _anchorTop = value;
                Invalidate();
            }
        }
        public bool AnchorBottom
        {
            get
            {
                return _anchorBottom;
            }
            set
            {
                _anchorBottom = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Assigning SingleAxis rebuilds bottom and right from top and left, so exactly one edge
        /// per axis is on and top and left always win; e.g. top and left both false gives bottom
        /// and right true.
        /// </summary>
        public AnchorButtonModes Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                if (_Mode == AnchorButtonModes.SingleAxis)
                {
                    _anchorBottom = !_anchorTop;
                    _anchorRight = !_anchorLeft;
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Hit and draw rectangles of the handles; neighbours overlap at the corners (bottom and
        /// right share x and y 13 to 14), where the check order in OnMouseUp decides which one
        /// reacts.
        /// </summary>
        private Rectangle handleTop
        {
            get
            {
                return new Rectangle(8, 0, 7, 9);
            }
        }
        private Rectangle handleBottom
        {
            get
            {
                return new Rectangle(8, 13, 7, 9);
            }
        }
        private Rectangle handleLeft
        {
            get
            {
                return new Rectangle(0, 8, 9, 7);
            }
        }
        private Rectangle handleRight
        {
            get
            {
                return new Rectangle(13, 8, 9, 7);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Draws the base image, then for each handle the hover sprite if the pointer is inside,
        /// otherwise the active sprite if that edge is anchored. E.g. the left handle at (0,8)
        /// takes its active sprite from (0,31), which is 8 plus 23, and its hover sprite from
        /// (0,54), 8 plus 46.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(_bmpBG, 0, 0);
            if (handleLeft.Contains(_ptMouse))
            {
                e.Graphics.DrawImage(_bmpBG, handleLeft, new Rectangle(0, 54, 9, 7), GraphicsUnit.Pixel);
            }
            else
            {
                if (_anchorLeft == true)
                {
                    e.Graphics.DrawImage(_bmpBG, handleLeft, new Rectangle(0, 31, 9, 7), GraphicsUnit.Pixel);
                }
            }
            if (handleRight.Contains(_ptMouse))
            {
                e.Graphics.DrawImage(_bmpBG, handleRight, new Rectangle(13, 54, 9, 7), GraphicsUnit.Pixel);
            }
            else
            {
                if (_anchorRight == true)
                {
                    e.Graphics.DrawImage(_bmpBG, handleRight, new Rectangle(13, 31, 9, 7), GraphicsUnit.Pixel);
                }
            }
            if (handleTop.Contains(_ptMouse))
            {
                e.Graphics.DrawImage(_bmpBG, handleTop, new Rectangle(8, 46, 7, 9), GraphicsUnit.Pixel);
            }
            else
            {
                if (_anchorTop == true)
                {
                    e.Graphics.DrawImage(_bmpBG, handleTop, new Rectangle(8, 23, 7, 9), GraphicsUnit.Pixel);
                }
            }
            if (handleBottom.Contains(_ptMouse))
            {
                e.Graphics.DrawImage(_bmpBG, handleBottom, new Rectangle(8, 59, 7, 9), GraphicsUnit.Pixel);
            }
            else
            {
                if (_anchorBottom == true)
                {
                    e.Graphics.DrawImage(_bmpBG, handleBottom, new Rectangle(8, 36, 7, 9), GraphicsUnit.Pixel);
                }
            }
        }
        /// <summary>
        /// Acts on release; only the first handle containing the point reacts, checked top, bottom,
        /// left, right, and each branch returns after raising Changed.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // In Any mode a click flips just that edge, so all four can be on or all off.
            if (_Mode == AnchorButtonModes.Any)
            {
                if (handleTop.Contains(e.Location))
                {
                    AnchorTop = !AnchorTop;
                    RaiseChanged();
                    return;
                }
                if (handleBottom.Contains(e.Location))
                {
                    AnchorBottom = !AnchorBottom;
                    RaiseChanged();
                    return;
                }
                if (handleLeft.Contains(e.Location))
                {
                    AnchorLeft = !AnchorLeft;
                    RaiseChanged();
                    return;
                }
                if (handleRight.Contains(e.Location))
                {
                    AnchorRight = !AnchorRight;
                    RaiseChanged();
                    return;
                }
            }
            else
            {
                // In SingleAxis mode a click selects that edge and clears its opposite; Changed is
                // raised even when the edge was already selected.
                if (handleTop.Contains(e.Location))
                {
                    AnchorTop = true;
                    AnchorBottom = false;
                    RaiseChanged();
                    return;
                }
                if (handleBottom.Contains(e.Location))
                {
                    AnchorTop = false;
                    AnchorBottom = true;
                    RaiseChanged();
                    return;
                }
                if (handleLeft.Contains(e.Location))
                {
                    AnchorLeft = true;
                    AnchorRight = false;
                    RaiseChanged();
                    return;
                }
                if (handleRight.Contains(e.Location))
                {
                    AnchorLeft = false;
                    AnchorRight = true;
                    RaiseChanged();
                    return;
                }
            }
        }
        /// <summary>
        /// Every move stores the point and repaints, so the hover sprite follows the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouse = e.Location;
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _ptMouse = Point.Empty;
            Invalidate();
        }
        private void RaiseChanged()
        {
            if (Changed != null)
            {
                Changed(this);
            }
        }
        #endregion
    }
}
