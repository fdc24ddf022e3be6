/*
 * Shows any control as a ToolStripDropDown popup beside another control. The constructor wraps the
 * content in a ToolStripControlHost, links either popup content type back to this popup, and sizes
 * the drop-down to the content. Every show method calls ResizeContents first and then picks a
 * screen point and direction. Show(Control, Rectangle) opens leftward or upward when the popup
 * would cross the screen's working area.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SYTAREX.UI.Popups
{
    [ToolboxBitmap(@"P:\_Net\SYTAREX\sytarexLibrary\sytarexPopups\Popup\Toolbox.png")]
    [CLSCompliant(true) ,ToolboxItem(false)]
    public class Popup : ToolStripDropDown
    {
        private bool _blnAcceptAlt;
        private bool _blnFocusOnOpen;
        private Control _content = null;
        private ToolStripControlHost _host;

        public Popup(Control content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            // With AutoSize off, the drop-down size comes only from ResizeContents.
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
            if ((content as PopupContentControl) != null)
            {
                (content as PopupContentControl)._popup = this;
            }
            if ((content as PopupContentUserControl) != null)
            {
                (content as PopupContentUserControl)._popup = this;
            }
            _content = content;

            // The host has no padding or margin, so the content fills the drop-down exactly and
            // sits at its origin.
            _host = new ToolStripControlHost(content)
            {
                Padding = Padding.Empty,
                Margin = Padding.Empty
            };

            Margin = Padding.Empty;
            Padding = Padding.Empty;

            ResizeContents();
            // Disposing the content disposes the whole popup. The handler clears _content first,
            // so Dispose does not dispose the content again.
            content.Disposed += (sender, e) =>
                {
                    _content = null;
                    this.Dispose(true);
                };
        }

        /// <summary>
        /// The popup owns both the content and its host and disposes them before the base class.
        /// Exceptions from either are swallowed, so base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_content != null)
            {
                try
                {
                    _content.Dispose();
                }
                catch
                {
                }
            }
            if (_host != null)
            {
                try
                {
                    _host.Dispose();
                }
                catch
                {
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Min and Max are pinned to the current size so the content cannot stretch inside the
        /// host. The host is removed while sizes change and added back afterwards, so it is laid
        /// out again at the new size.
        /// </summary>
        public void ResizeContents()
        {
            Items.Remove(_host);
            _content.MinimumSize = _content.MaximumSize = _content.Size;
            Size = _content.Size;
            _content.Location = Point.Empty;
            Items.Add(_host);
            UpdateRegion();
        }

        /// <summary>
        /// Same as ResizeContents, but it forces the content and the drop-down to newSize instead
        /// of keeping the content's current size.
        /// </summary>
        public void ResizeContents(Size newSize)
        {
            Items.Remove(_host);
            _content.MinimumSize = newSize;
            _content.MaximumSize = newSize;
            _content.Size = newSize;
            Size = newSize;
            _content.Location = Point.Empty;
            Items.Add(_host);
            UpdateRegion();

        }

        /// <summary>
        /// Any old region is disposed before it is replaced. The content's region is cloned so the
        /// popup can dispose its copy without affecting the content; with no content region, the
        /// popup stays rectangular.
        /// </summary>
        protected void UpdateRegion()
        {
            if (Region != null)
            {
                Region.Dispose();
                Region = null;
            }
            if (_content.Region != null)
            {
                Region = (Region)_content.Region.Clone();
            }
        }

        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds an extended window style flag to the styles from the base class.
                createParams.ExStyle = createParams.ExStyle | 134217728;
                return createParams;
            }
        }

        /// <summary>
        /// With FocusOnOpen set, the popup becomes visible at opacity 0, and its previous opacity
        /// is restored only after the base show completes. Hiding, or showing without FocusOnOpen,
        /// leaves opacity unchanged.
        /// </summary>
        protected override void SetVisibleCore(bool visible)
        {
            double opacity = Opacity;
            if (visible && _blnFocusOnOpen)
            {
                Opacity = 0;
            }
            base.SetVisibleCore(visible);
            if (!visible || !_blnFocusOnOpen)
            {
                return;
            }
            Opacity = opacity;
        }


        public Control Content
        {
            get
            {
                return _content;
            }
            // This swaps the stored reference and wraps the new control in a fresh host; the
            // ResizeContents overloads and UpdateRegion then act on the new value.
            set
            {
                Items.Remove(_host);
                _content = value;
                _host = new ToolStripControlHost(value)
                {
                    Padding = Padding.Empty,
                    Margin = Padding.Empty
                };
                Items.Add(_host);
            }
        }

        public bool FocusOnOpen
        {
            get
            {
                return _blnFocusOnOpen;
            }
            set
            {
                _blnFocusOnOpen = value;
            }
        }

        public bool AcceptAlt
        {
            get
            {
                return _blnAcceptAlt;
            }
            set
            {
                _blnAcceptAlt = value;
            }
        }


        public static Popup DropDownControl(Control content)
        {
            return new Popup(content);
        }

        /// <summary>
        /// Anchors the popup's top-left at the control's bottom-left corner in screen coordinates.
        /// </summary>
        public void ShowBelow(Control control)
        {
            SetOwnerItem(control);
            ResizeContents();
            Show(control.PointToScreen(new Point(0, control.Height)), ToolStripDropDownDirection.BelowRight);
        }

        public void ShowAbove(Control control)
        {
            SetOwnerItem(control);
            ResizeContents();
            Show(control.PointToScreen(new Point(0, 0)), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// The popup opens under the control's whole client area.
        /// </summary>
        public void Show(Control control)
        {
            ResizeContents();
            Show(control, control.ClientRectangle);
        }

        public void Show(Control control, Rectangle area)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            SetOwnerItem(control);
            // This is the screen point at the bottom-left of area. It is used only to choose a
            // direction, because the Show calls below pass offsets relative to control.
            Point position = control.PointToScreen(new Point(area.Left, area.Top + area.Height));
            Rectangle workingArea = Screen.FromControl(control).WorkingArea;

            // This clamps X so the popup's right edge stays on screen. For example, with a right
            // edge of 1920, X 1800 and width 300, X becomes 1620.
            if (position.X + Size.Width > workingArea.Left + workingArea.Width)
            {
                position.X = (workingArea.Left + workingArea.Width) - Size.Width;
            }
            // If the right side would cross the working area, the popup opens leftward from the
            // control's right edge, and above it when the bottom would also cross. The -6 offset
            // lifts an upward popup slightly.
            if (position.X + control.Width + Width > Screen.FromControl(control).WorkingArea.Right)
            {
                if (position.Y + control.Height + Height > Screen.FromControl(control).WorkingArea.Bottom)
                {
                    Show(control, new Point(control.Width, -6), ToolStripDropDownDirection.AboveLeft);
                }
                else
                {
                    Show(control, new Point(control.Width, control.Height), ToolStripDropDownDirection.BelowLeft);
                }
            }
            else if (position.Y + control.Height + Height > Screen.FromControl(control).WorkingArea.Bottom)
            {
                Show(control, new Point(0, -6), ToolStripDropDownDirection.AboveRight);
            }
            else
            {
                Show(control, new Point(0, control.Height), ToolStripDropDownDirection.BelowRight);
            }
        }

        private void SetOwnerItem(Control control)
        {
            if ((control != null) && (control.Parent != null))
            {
                SetOwnerItem(control.Parent);
            }
        }
    }
}
