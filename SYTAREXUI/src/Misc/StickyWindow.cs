/*
 * Keeps a borderless-close tool window attached to the right edge of a parent form and moves it by
 * the same offset whenever the parent moves. The only way to build one is TransparentMove, which
 * wraps a control in the tool window and hooks the parent's move, size, visibility and shown
 * events. Every parent event runs UpdateChild, which shows or hides the child, and then MoveChild,
 * which shifts the child. The child stays hidden until Visible is set to true, and it is docked
 * beside the parent on the first show after each Shown event.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SYTAREX.UI.Misc
{
    public class StickyWindow
    {
        private Form _parent;
        private Form _child;
        /// <summary>
        /// Parent location at the last dock or move. MoveChild takes its offset from this value.
        /// </summary>
        private Point _parentLoc;
        private Point _childLoc;

        bool _visible = false;
        /// <summary>
        /// Setting the property immediately shows or hides the child through UpdateChild.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                UpdateChild();
            }
        }
        /// <summary>
        /// When true, the next time the child is shown it is docked right instead of staying where
        /// it was. The parent's Shown handler resets it to true.
        /// </summary>
        bool _firstShow = true;
        private StickyWindow(Form parent, Form child)
        {
            _parent = parent;
            _child = child;
            init();
        }
        void init()
        {
            _parent.Move += parentChanged;
            _parent.Resize += parentChanged;
            _parent.FormClosed += parentChanged;
            _parent.Disposed += (object o, System.EventArgs e) => { _visible = false; _child.Dispose(); };
            _parent.ClientSizeChanged += parentChanged;
            _parent.LocationChanged += parentChanged;
            _parent.SizeChanged += parentChanged;
            _parent.VisibleChanged += parentChanged;
            // Resetting the flag here means each time the parent is shown, the child snaps back to
            // the parent's right edge.
            _parent.Shown += (object o, System.EventArgs e) => { _firstShow = true; parentChanged(o, e); };
            _child.Move += childChanged;
            _child.Resize += childChanged;
            _child.FormClosed += childChanged;
            _child.ClientSizeChanged += childChanged;
            _child.LocationChanged += childChanged;
            _child.SizeChanged += childChanged;
            _child.VisibleChanged += childChanged;
            UpdateChild();
        }

        /// <summary>
        /// The child is shown only while Visible is set and the parent is visible and created. It
        /// is owned by the parent's Owner, not by the parent. In every other case the child is
        /// hidden.
        /// </summary>
        void UpdateChild()
        {
            if (_visible && _parent.Visible)
            {
                if (_parent.Visible && _parent.Created)
                {
                    if (_firstShow)
                    {
                        _firstShow = false;
                        if (!_child.Visible)
                            _child.Show(_parent.Owner);
                        DockRight();
                    }
                    else
                    {
                        if (!_child.Visible)
                            _child.Show(_parent.Owner);
                    }
                }
            }
            else
            {
                _child.Visible = false;
            }
        }
        /// <summary>
        /// The child overlaps the parent's right edge by 16 pixels and matches its top and height.
        /// It then records both locations as the new baseline for MoveChild.
        /// </summary>
        public void DockRight()
        {
            _child.Top = _parent.Top;
            _child.Height = _parent.Height;
            _child.Left = _parent.Right - 16;
            _childLoc = _child.Location;
            _parentLoc = _parent.Location;
        }
        void childChanged(object sender, System.EventArgs e)
        {

        }
        void parentChanged(object sender, System.EventArgs e)
        {
            UpdateChild();
            MoveChild();
        }
        /// <summary>
        /// Applies the parent's movement since the last baseline to the child. For example, if the
        /// parent moves from (100,100) to (130,90), the child moves by (30,-10).
        /// </summary>
        void MoveChild()
        {
            if (!this.Visible)
                return;
            int dx = _parent.Location.X - _parentLoc.X;
            int dy = _parent.Location.Y - _parentLoc.Y;
            _child.Location = new Point(_child.Location.X + dx, _child.Location.Y + dy);
            _parentLoc = _parent.Location;
            _childLoc = _child.Location;
        }
        /// <summary>
        /// Adds CP_NOCLOSE_BUTTON to the window class style, so the tool window's close button is
        /// disabled.
        /// </summary>
        private class NoClose : TransparentMoveForm
        {
            private const int CP_NOCLOSE_BUTTON = 512;
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams disable = base.CreateParams;
                    disable.ClassStyle = disable.ClassStyle | CP_NOCLOSE_BUTTON;
                    return disable;
                }
            }
        }
        /// <summary>
        /// The control fills a top-level sizable tool window that is kept out of the taskbar.
        /// Because Visible starts false, the window stays hidden until the caller sets it.
        /// </summary>
        public static StickyWindow TransparentMove(TransparentMoveForm parent, Control ctl)
        {
            ctl.Dock = DockStyle.Fill;
            var form = new NoClose();
            form.Controls.Add(ctl);
            form.TopLevel = true;
            form.ShowInTaskbar = false;
            form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            return new StickyWindow(parent, form);
        }
    }
}
