/*
 * Shows a borderless drop-down panel holding a content control, either after the pointer rests on
 * the control for PopupDelay milliseconds or at once on a click. One Timer plays two roles: before
 * the panel opens it is the hover delay, and while the panel is open it polls every 500 ms and
 * closes the panel once the cursor is outside it. Content comes from the Content property or from
 * LoadContents, and it is wrapped in a ToolStripControlHost. While shown, the content is linked
 * back to this control through _Parent. Subclass hooks and public events bracket both opening and
 * closing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SYTAREX.UI.Popups
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class Popover : UserControl
    {
        public event SimpleEventHandler BeforePopoverOpen;
        public event SimpleEventHandler AfterPopoverOpen;
        public event SimpleEventHandler BeforePopoverClose;
        public event SimpleEventHandler AfterPopoverClose;
        

        protected PopoverContent _content;
        /// <summary>
        /// IsPopupVisible tells TimerTick which of the timer's two roles is active.
        /// </summary>
        Timer _timer = new Timer();
        internal ToolStripDropDown _dropDown;
        ToolStripControlHost _host;
        /// <summary>
        /// While this is false, the polling tick never closes the panel; ShowPopup sets it back to
        /// true on every open.
        /// </summary>
        internal bool DoBoundsCheck = true;
        int _popupDelay = 100;
        
        public Popover()
        {
            SetStyle(ControlStyles.ContainerControl
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            _timer.Tick += new EventHandler(TimerTick);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "Popover";
            this.Size = new System.Drawing.Size(331, 82);
            this.ResumeLayout(false);

        }
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClosePopover();
                _timer.Stop();
                _timer.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Properties
        private IContainer components;

        [Browsable(true)]
        public PopoverContent Content
        {
            get { return _content; }
            set
            {
                this._content = value;
                if (_content != null)
                {
                    // The old host is disposed before the new control is wrapped; assigning null
                    // leaves the existing host untouched.
                    if (_host != null) {
                        _host.Dispose();
                        _host = null;
                    }
                    this._host = new ToolStripControlHost(_content);
                    this._host.Padding = _host.Margin = Padding.Empty;
                }
            }
        }

        public int PopupDelay
        {
            get { return _popupDelay; }
            set { _popupDelay = value; }
        }
        #endregion

        protected virtual void LoadContents()
        {
        }

        protected virtual void OnBeforePopoverOpen()
        {
        }

        protected virtual void OnAfterPopoverClosed()
        {
        }

        protected virtual void OnContentLoad()
        {
        }

        bool IsPopupVisible=false;
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Each entry restarts the delay. With a value of 100, a pointer that leaves within 100
            // ms opens nothing, because TimerTick checks the cursor again.
            _timer.Interval = _popupDelay;
            _timer.Start();
        }

        private void ShowPopup()
        {
            // LoadContents gets one chance to assign Content; if it is still null, nothing opens
            // and no events are raised.
            if (_content == null) LoadContents();
            if (_content == null) return;

            OnBeforePopoverOpen();
            if (BeforePopoverOpen != null) BeforePopoverOpen(this);

            _dropDown = new ToolStripDropDown();
            // With AutoClose off, the drop-down does not close by itself on focus loss or outside
            // clicks, so closing depends on the timer poll or ClosePopover.
            _dropDown.AutoClose = false;

            _content._Parent = this;
            OnContentLoad();

            IsPopupVisible = true;
            _timer.Interval = 500;
            _timer.Start();
            // Setting the minimum and maximum to the same size keeps layout from resizing the
            // content.
            _content.Size = _content.MinimumSize = _content.MaximumSize = _content.GetPopupSize(this);
            _dropDown.Items.Add(_host);
            _dropDown.Padding = _dropDown.Margin = Padding.Empty;

            // Location is in the parent's coordinates, so the parent converts it, placing the
            // panel's corner over this control's top-left. A Parent is required.
            _dropDown.Show(this.Parent.PointToScreen(this.Location));
            if (AfterPopoverOpen != null) AfterPopoverOpen(this);
            ResumeBoundsCheck();
        }

        /// <summary>
        /// Lets the content close the panel; the event data is ignored.
        /// </summary>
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
            // Returns early when no panel is open, so extra calls do nothing.
            if (_dropDown == null) return;
            _timer.Stop();
            IsPopupVisible = false;
            if (BeforePopoverClose != null) BeforePopoverClose(this);
            _dropDown.Close();
            _dropDown.Items.Remove(_host);
            _dropDown.Dispose();
            _content._Parent = null;
            _dropDown = null;
            OnAfterPopoverClosed();
            if (AfterPopoverClose != null) AfterPopoverClose(this);
        }

        void TimerTick(object sender, EventArgs e)
        {
            // After ShowPopup, the same tick falls through and immediately checks the cursor
            // against the new panel.
            if (!IsPopupVisible)
            {
                _timer.Stop();
                if (IsCursorInControlBounds()) 
                    ShowPopup();
            }
            if (_dropDown == null) return;
            if (!DoBoundsCheck) return;
            if (IsCursorInPopupBounds()) return;
            ClosePopover();
        }

        bool IsCursorInControlBounds()
        {
            var topLeft = this.PointToScreen(new Point(0, 0));
            var bottomRight = this.PointToScreen(new Point(this.Width, this.Height));
            // The far edges are inclusive, so a width of 331 accepts 332 pixel columns.
            if (Cursor.Position.X >= topLeft.X)
                if (Cursor.Position.X <= bottomRight.X)
                    if (Cursor.Position.Y >= topLeft.Y)
                        if (Cursor.Position.Y <= bottomRight.Y)
                            return true;
            return false;
        }

        bool IsCursorInPopupBounds()
        {
            if (_dropDown == null) return false;
            // The drop-down is a top-level window, so its bounds are already in screen
            // coordinates, matching Cursor.Position.
            if (Cursor.Position.X >= _dropDown.Left)
                if (Cursor.Position.X <= _dropDown.Right)
                    if (Cursor.Position.Y >= _dropDown.Top)
                        if (Cursor.Position.Y <= _dropDown.Bottom)
                            return true;
            return false;
        }

        /// <summary>
        /// The panel then stays open with the pointer outside it until ResumeBoundsCheck runs or
        /// the next ShowPopup resets the flag.
        /// </summary>
        public void SuspendBoundsCheck()
        {
            DoBoundsCheck = false;
        }

        public void ResumeBoundsCheck()
        {
            DoBoundsCheck = true;
        }
    }
}
