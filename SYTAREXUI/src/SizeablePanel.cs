/*
 * Makes a docked panel resizable by dragging a grip strip along its inner edge, the side opposite
 * the edge it is docked to. RectGrip places the strip from Dock and GripSize, UpdatePadding
 * reserves the same width as Padding so child controls stay clear of it, and OnPaint draws it. A
 * press inside the strip starts a drag, each mouse move adds the pointer's offset to Width or
 * Height and raises SizeChanged, and mouse-up ends the drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    public class SizeablePanel : Panel
    {
        /// <summary>
        /// Set only by a mouse-down inside the grip and cleared on mouse-up; while it is false,
        /// mouse moves only update the cursor.
        /// </summary>
        private bool _IsDragging;
        private Point _DragPos;
        /// <summary>
        /// Declares a separate event with the same name as Control.SizeChanged; this one is raised
        /// only by grip drags in OnMouseMove.
        /// </summary>
        public event EventHandler SizeChanged;


        public SizeablePanel()
        {
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |System.Windows.Forms.ControlStyles.SupportsTransparentBackColor | System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The grip is inflated by 2 pixels along its length so the drawn box runs past both
            // ends; the last argument is 90 for horizontal strips and 0 for vertical ones.
            Rectangle r = RectGrip;
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                r.Inflate(2, 0);
                GraphicsHelper.DrawBox(e.Graphics, r, Color.WhiteSmoke, Color.Gainsboro, Color.DarkGray, 0, 90);
            }
            else if (Dock == DockStyle.Right || Dock == DockStyle.Left)
            {
                r.Inflate(0, 2);
                GraphicsHelper.DrawBox(e.Graphics, r, Color.WhiteSmoke, Color.Gainsboro, Color.DarkGray, 0, 0);
            }
        }

        private int _GripSize = 6;

        public int GripSize
        {
            get { return _GripSize; }
            set
            {
                // Padding is updated at the same time so the reserved strip keeps the grip's
                // width.
                _GripSize = value;
                UpdatePadding();
            }
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The press point is recorded even outside the grip, but only the flag decides whether
            // later moves resize.
            _IsDragging = RectGrip.Contains(e.Location);
            _DragPos = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            UpdatePadding();
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            _IsDragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Cursor = Cursors.Default;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_IsDragging)
            {
                if (Dock == DockStyle.Top)
                {
                    // With Top dock the grip is at the bottom, so dragging down grows the panel:
                    // from Height 100, pressing at y 96 and moving to y 110 gives 114. A move that
                    // would make the panel smaller than GripSize is ignored.
                    if (Height + e.Y - _DragPos.Y < _GripSize) { return; }
                    Size = new Size(Width, Height + e.Y - _DragPos.Y);
                    // The edge moved with the pointer, so the new location becomes the reference
                    // for the next move.
                    _DragPos = e.Location;
                }
                else if (Dock == DockStyle.Bottom)
                {
                    // With Bottom dock the grip is at the top, so moving the pointer up, to a
                    // lower Y, adds height.
                    if (Height + (_DragPos.Y - e.Y) < _GripSize) { return; }
                    Size = new Size(Width, Height + (_DragPos.Y - e.Y));
                    _DragPos = new Point(e.Location.X, _DragPos.Y);
                }
                else if (Dock == DockStyle.Left)
                {
                    if (Width + e.X - _DragPos.X < _GripSize) { return; }
                    Size = new Size(Width + e.X - _DragPos.X, Height);
                    _DragPos = e.Location;
                }
                else if (Dock == DockStyle.Right)
                {
                    if (Width + (_DragPos.X - e.X) < _GripSize) { return; }
                    Size = new Size(Width + (_DragPos.X - e.X), Height);
                    _DragPos = new Point(_DragPos.X, e.Location.Y);
                }
                if (SizeChanged != null) { SizeChanged(this, e); }
            }
            else
            {
                if (RectGrip.Contains(e.Location))
                {
                    if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                        Cursor = Cursors.SizeNS;
                    else
                        Cursor = Cursors.SizeWE;
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// With GripSize 6, Top dock and Height 100 this gives y 94 and height 5. Fill or no dock
        /// falls back to a strip along the top.
        /// </summary>
        private Rectangle RectGrip
        {
            get
            {
                if (Dock == DockStyle.Bottom)
                {
                    return new Rectangle(0, 0, Width, GripSize);
                }
                else if (Dock == DockStyle.Top)
                {
                    return new Rectangle(0, Height - GripSize, Width, GripSize-1);
                }
                else if (Dock == DockStyle.Left)
                {
                    return new Rectangle(Width - GripSize, 0, GripSize, Height);
                }
                else if (Dock == DockStyle.Right)
                {
                    return new Rectangle(0, 0, GripSize-1, Height);
                }
                return new Rectangle(0, 0, Width, GripSize);
            }
        }

        /// <summary>
        /// Fill or no dock leaves Padding unchanged.
        /// </summary>
        private void UpdatePadding()
        {
            if (Dock == DockStyle.Bottom)
                Padding = new Padding(0, GripSize, 0, 0);
            else if (Dock == DockStyle.Top)
                Padding = new Padding(0, 0, 0, GripSize);
            else if (Dock == DockStyle.Left)
                Padding = new Padding(0, 0, GripSize, 0);
            else if (Dock == DockStyle.Right)
                Padding = new Padding(GripSize, 0, 0, 0);
        }


    }
}
