/*
 * Shows a drop-down pop-over on top of a control. It opens when the pointer rests on the control
 * for a set delay or when the control is clicked, and it closes once the pointer leaves. One timer
 * drives both phases: entering starts it with the hover delay, the first tick opens the drop-down
 * if the pointer is still inside, and after that it polls every 500 ms and closes the drop-down
 * when the pointer is outside it. The content control is wrapped in a tool strip host and sized by
 * its own GetPopupSize. While open, the content holds a back reference to its Popover, so it can
 * suspend checks, resume them or close the pop-over from inside.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SYTAREX.UI.Popups
{
    [Designer(typeof(ParentControlDesigner))]
    public class Popover : UserControl
    {
        protected PopoverContent _content;
        /// <summary>
        /// Non-null only while a pop-over is open; ClosePopover sets it back to null, and the
        /// content's leave handler reads its edges.
        /// </summary>
        internal ToolStripDropDown _dropDown;

        private IContainer components;

        private Timer _timer = new Timer();

        /// <summary>
        /// When false, neither the timer nor the content's leave handler closes the pop-over;
        /// ShowPopup sets it back to true on every open.
        /// </summary>
        internal bool DoBoundsCheck = true;

        /// <summary>
        /// Occurs before the popover is drawn.
        /// </summary>
        public event SimpleEventHandler BeforePopoverOpen;

        /// <summary>
        /// Occurs after the popover has been drawn.
        /// </summary>
        public event SimpleEventHandler AfterPopoverOpen;

        /// <summary>
        /// Occurs before the popover is closed.
        /// </summary>
        public event SimpleEventHandler BeforePopoverClose;

        /// <summary>
        /// Occurs after the popover has closed.
        /// </summary>
        public event SimpleEventHandler AfterPopoverClose;

        private ToolStripControlHost _host;

        private int _popupDelay = 100;

        /// <summary>
        /// Tells TimerTick which phase it is in: false means waiting out the hover delay, true
        /// means polling for the pointer to leave.
        /// </summary>
        private bool IsPopupVisible;

        public Popover()
        {
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            _timer.Tick += TimerTick;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Popover";
            this.Size = new Size(331, 82);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                ClosePopover();
                _timer.Stop();
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        [Browsable(true)]
        public PopoverContent Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                if (_content != null)
                {
                    if (_host != null)
                    {
                        // The old host wraps the previous content, so it is disposed and a new
                        // host is built around the new control.
                        _host.Dispose();
                        _host = null;
                    }
                    _host = new ToolStripControlHost(_content);
                    _host.Padding = _host.Margin = Padding.Empty;
                }
            }
        }

        public int PopupDelay
        {
            get
            {
                return _popupDelay;
            }
            set
            {
                _popupDelay = value;
            }
        }

        /// <summary>
        /// Occurs before a content instance is required to be set up.
        /// </summary>
        protected virtual void LoadContents()
        {
        }

        /// <summary>
        /// Occurs immediately before the popover opens.
        /// </summary>
        protected virtual void OnBeforePopoverOpen()
        {
        }

        /// <summary>
        /// Occurs immediately after the popover closes.
        /// </summary>
        protected virtual void OnAfterPopoverClosed()
        {
        }

        /// <summary>
        /// Occurs when the contents have been loaded.
        /// </summary>
        protected virtual void OnContentLoad()
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Example: with the default PopupDelay of 100, the first tick comes 100 ms after the
            // pointer enters.
            _timer.Interval = _popupDelay;
            _timer.Start();
        }

        private void ShowPopup()
        {
            // An override of LoadContents may create the content on demand; if it still supplies
            // none, the pop-over does not open.
            if (_content == null)
            {
                LoadContents();
            }
            if (_content == null)
            {
                return;
            }
            OnBeforePopoverOpen();
            if (BeforePopoverOpen != null)
            {
                BeforePopoverOpen(this);
            }
            _dropDown = new ToolStripDropDown();
            // With AutoClose off, the drop-down does not close itself when it loses focus; closing
            // is left to the timer, the content's leave handler and ClosePopover.
            _dropDown.AutoClose = false;
            _content._Parent = this;
            // Runs after the back reference is set, so overrides can already reach the owner
            // through the content.
            OnContentLoad();
            IsPopupVisible = true;
            // Switches the timer from the hover delay to a 500 ms poll that watches for the
            // pointer leaving the drop-down.
            _timer.Interval = 500;
            _timer.Start();
            // Setting size, minimum and maximum to one value stops the host from resizing the
            // content; by default this is the Popover's own size.
            _content.Size = _content.MinimumSize = _content.MaximumSize = _content.GetPopupSize(this);
            _dropDown.Items.Add(_host);
            _dropDown.Padding = _dropDown.Margin = Padding.Empty;
            // Location is relative to the parent, so the parent converts it to screen coordinates
            // and the drop-down lands exactly over the control; a Popover without a parent cannot
            // open.
            _dropDown.Show(this.Parent.PointToScreen(this.Location));
            if (AfterPopoverOpen != null)
            {
                AfterPopoverOpen(this);
            }
            // Bounds checks that were suspended during an earlier open, or by an event handler,
            // are turned back on for each new pop-over.
            ResumeBoundsCheck();
        }

        internal void PopoverOnLeave(EventArgs e)
        {
            ClosePopover();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ClosePopover();
            ShowPopup();
        }

        public void ClosePopover()
        {
            // Returns early when nothing is open, so a second call does nothing and the close
            // events are not raised twice.
            if (_dropDown == null)
            {
                return;
            }
            _timer.Stop();
            IsPopupVisible = false;
            if (BeforePopoverClose != null)
            {
                BeforePopoverClose(this);
            }
            _dropDown.Close();
            // The host is detached first so that disposing the drop-down leaves the content
            // usable for the next open.
            _dropDown.Items.Remove(_host);
            _dropDown.Dispose();
            // From here on, the content's SuspendBoundsCheck, ResumeBoundsCheck and ClosePopover
            // calls do nothing.
            _content._Parent = null;
            _dropDown = null;
            OnAfterPopoverClosed();
            if (AfterPopoverClose != null)
            {
                AfterPopoverClose(this);
            }
        }

        private void TimerTick(Object sender, EventArgs e)
        {
            // Hover phase: the timer is stopped first so it fires only once, and the pop-over
            // opens only if the pointer is still over the control; ShowPopup then restarts the
            // timer in the polling phase.
            if (!IsPopupVisible)
            {
                _timer.Stop();
                if (IsCursorInControlBounds())
                {
                    ShowPopup();
                }
            }
            if (_dropDown == null)
            {
                return;
            }
            if (!DoBoundsCheck)
            {
                return;
            }
            if (IsCursorInPopupBounds())
            {
                return;
            }
            ClosePopover();
        }

        private bool IsCursorInControlBounds()
        {
            // Both corners are converted to screen coordinates to match Cursor.Position, and edges
            // count as inside: a control at screen (100, 50) sized 331 by 82 covers X 100 to 431
            // and Y 50 to 132.
            Point topLeft = this.PointToScreen(new Point(0, 0));
            Point bottomRight = this.PointToScreen(new Point(this.Width, this.Height));
            if ((Cursor.Position.X >= topLeft.X))
            {
                if ((Cursor.Position.X <= bottomRight.X))
                {
                    if ((Cursor.Position.Y >= topLeft.Y))
                    {
                        if ((Cursor.Position.Y <= bottomRight.Y))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool IsCursorInPopupBounds()
        {
            if (_dropDown == null)
            {
                return false;
            }
            // A shown drop-down's Left, Right, Top and Bottom are in screen coordinates, the same
            // space as Cursor.Position; edges count as inside.
            if ((Cursor.Position.X >= _dropDown.Left))
            {
                if ((Cursor.Position.X <= _dropDown.Right))
                {
                    if ((Cursor.Position.Y >= _dropDown.Top))
                    {
                        if ((Cursor.Position.Y <= _dropDown.Bottom))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void SuspendBoundsCheck()
        {
            DoBoundsCheck = false;
        }

        public void ResumeBoundsCheck()
        {
            DoBoundsCheck = true;
        }
    }

    public class PopoverContent : UserControl
    {
        protected internal Popover _Parent;

        /// <summary>
        /// ShowPopup calls this to fix the content's size; overrides may return a size other than
        /// the owner's.
        /// </summary>
        public virtual Size GetPopupSize(Popover Parent)
        {
            return Parent.Size;
        }

        public void SetHeight(int Height)
        {
            // Both limits get the new height so the host cannot stretch or shrink the content,
            // while the width limit is kept from MinimumSize.
            this.MinimumSize = this.MaximumSize = new Size(this.MinimumSize.Width, Height);
            this.Size = new Size(this.Size.Width, Height);
        }

        public void SuspendBoundsCheck()
        {
            if (_Parent != null)
            {
                _Parent.SuspendBoundsCheck();
            }
        }

        public void ResumeBoundsCheck()
        {
            if (_Parent != null)
            {
                _Parent.ResumeBoundsCheck();
            }
        }

        public void ClosePopover()
        {
            if (_Parent != null)
            {
                _Parent.ClosePopover();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (_Parent == null)
            {
                base.OnMouseLeave(e);
                return;
            }
            if (!_Parent.DoBoundsCheck)
            {
                base.OnMouseLeave(e);
                return;
            }
            // Closes only when the pointer is on the drop-down's outer edge or beyond it, since
            // MouseLeave also fires when the pointer moves onto a child control; with Left 100 and
            // Right 431, X of 100 or 431 closes and X from 101 to 430 does not.
            if (Cursor.Position.X < _Parent._dropDown.Left + 1 || (Cursor.Position.X > _Parent._dropDown.Right - 1 || (Cursor.Position.Y < _Parent._dropDown.Top + 1 || Cursor.Position.Y > _Parent._dropDown.Bottom - 1)))
            {
                _Parent.PopoverOnLeave(e);
            }
            base.OnMouseLeave(e);
        }
    }
}
