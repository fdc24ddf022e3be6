/*
 * Horizontal and vertical scrollbars that print the current Value on the thumb. Each has two arrow
 * buttons and a thumb, held in _elems[0], _elems[1] and _elems[2]. UpdateElementsLayout places the
 * buttons at the ends and sizes the thumb so that both Minimum and Maximum fit on it.
 * UpdateTrackerPosition then places the thumb from GetPercentage. SetPosition turns a pointer
 * coordinate into a SetPercentage call over the same travel range, and raises ValueChanged only
 * when that call returns true. Painting uses the system "Scrollbar" theme, with ControlPaint
 * drawing as the fallback when no theme handle is returned.
 */
using System.Windows.Forms;
using System.Drawing;
using SYTAREX.UI.OS;

namespace SYTAREX.UI.Misc
{
    public class HValueScrollBar : ValueScrollBar
    {

        /// <summary>
        /// The HDC has to be released before DrawString. GDI+ will not let the Graphics object draw
        /// while its HDC is taken. Each element rectangle is grown one pixel upward before it is
        /// drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var hTheme = Win32.OpenThemeData2(Handle, "Scrollbar");
            if (hTheme != System.IntPtr.Zero)
            {
                var hdc = e.Graphics.GetHdc();
                var rc = new Win32.RECT(0, 0, Width, Height);
                Win32.DrawThemeBackground2(hTheme, hdc, 4, 4, ref rc);
                rc = (Win32.RECT) _elems[0].Bounds;
                rc.Top--;
                Win32.DrawThemeBackground2(hTheme, hdc, 1, (int)_elems[0].State + 8, ref rc);
                rc = (Win32.RECT)_elems[1].Bounds;
                rc.Top--;
                Win32.DrawThemeBackground2(hTheme, hdc, 1, (int)_elems[1].State + 12, ref rc);
                rc = (Win32.RECT)_elems[2].Bounds;
                rc.Top--;
                Win32.DrawThemeBackground2(hTheme, hdc, 2, (int)_elems[2].State, ref rc);
                e.Graphics.ReleaseHdc(hdc);
                Win32.CloseThemeData2(hTheme);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, ClientRectangle);
                ControlPaint.DrawScrollButton(e.Graphics, _elems[0].Bounds, ScrollButton.Left, _elems[0].ToButtonState());
                ControlPaint.DrawScrollButton(e.Graphics, _elems[1].Bounds, ScrollButton.Right, _elems[1].ToButtonState());
                ControlPaint.DrawButton(e.Graphics, _elems[2].Bounds, ButtonState.Normal);
            }
            using (var sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(Value.ToString(), Font, Enabled ? Brushes.Black : Brushes.Gray, _elems[2].Bounds, sf);
        }

        /// <summary>
        /// The pointer offset is measured from the right edge of the left button. The travel range
        /// is the gap between the buttons minus the thumb width. For example, a width of 200,
        /// 17-pixel buttons and a 30-pixel thumb give 183 - 17 - 30 = 136. Then x = 85 gives an
        /// offset of 68, half the range.
        /// </summary>
        protected override void SetPosition(int x, int y)
        {
            if (SetPercentage(x - _elems[0].Bounds.Right, _elems[1].Bounds.Left - _elems[0].Bounds.Right - _elems[2].Bounds.Width))
                RaiseValueChanged();
        }
        /// <summary>
        /// The thumb width is the wider of the Minimum and Maximum text plus 4 pixels, so it does
        /// not change as Value changes. UpdateTrackerPosition must run last because it depends on
        /// this width.
        /// </summary>
        protected override void UpdateElementsLayout()
        {
            _elems[0].Bounds = new Rectangle(0, 0, SystemInformation.HorizontalScrollBarHeight, Height);
            _elems[1].Bounds = Rectangle.FromLTRB(Width - _elems[0].Bounds.Width, 0, Width, Height);
            _elems[2].Bounds.Height = Height;
            using (var g = CreateGraphics())
            {
                var w = System.Math.Max(g.MeasureString(Maximum.ToString(), Font).Width, g.MeasureString(Minimum.ToString(), Font).Width) + 4;
                _elems[2].Bounds.Width = (int)w;
            }
            UpdateTrackerPosition();
        }
        /// <summary>
        /// This is the inverse of SetPosition over the same range. In the 136-pixel example, half
        /// the range puts the thumb at x = 68 + 17 = 85.
        /// </summary>
        protected override void UpdateTrackerPosition()
        {
            _elems[2].Bounds.Location = new Point(GetPercentage(_elems[1].Bounds.Left - _elems[0].Bounds.Right - _elems[2].Bounds.Width) + _elems[0].Bounds.Right, 0);
        }
    }
    /// <summary>
    /// This mirrors HValueScrollBar along the Y axis. The buttons use the system vertical scrollbar
    /// width, and the thumb height is fitted to the value text.
    /// </summary>
    public class VValueScrollBar : ValueScrollBar
    {

        protected override void OnPaint(PaintEventArgs e)
        {
            var hTheme = Win32.OpenThemeData2(Handle, "Scrollbar");
            if (hTheme != System.IntPtr.Zero)
            {
                var hdc = e.Graphics.GetHdc();
                var rc = new Win32.RECT(0, 0, Width, Height);
                Win32.DrawThemeBackground2(hTheme, hdc, 6, 2, ref rc);
                rc = (Win32.RECT) _elems[0].Bounds;
                rc.Left--;
                Win32.DrawThemeBackground2(hTheme, hdc, 1, (int) _elems[0].State, ref rc);
                rc = (Win32.RECT) _elems[1].Bounds;
                rc.Left--;
                Win32.DrawThemeBackground2(hTheme, hdc, 1, (int) _elems[1].State + 4, ref rc);
                rc = (Win32.RECT) _elems[2].Bounds;
                rc.Left--;
                Win32.DrawThemeBackground2(hTheme, hdc, 3, (int) _elems[2].State, ref rc);
                e.Graphics.ReleaseHdc(hdc);
                Win32.CloseThemeData2(hTheme);
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, ClientRectangle);
                ControlPaint.DrawScrollButton(e.Graphics, _elems[0].Bounds, ScrollButton.Up, _elems[0].ToButtonState());
                ControlPaint.DrawScrollButton(e.Graphics, _elems[1].Bounds, ScrollButton.Down, _elems[1].ToButtonState());
                ControlPaint.DrawButton(e.Graphics, _elems[2].Bounds, ButtonState.Normal);
            }
            // The thumb is moved 3 pixels left only while the vertical text is drawn, then moved
            // back. Bounds is also used for layout and positioning, so it must be restored.
            _elems[2].Bounds.X -= 3;
            using (var sf = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(Value.ToString(), Font, Enabled ? Brushes.Black : Brushes.Gray, _elems[2].Bounds, sf);
            _elems[2].Bounds.X += 3;
        }

        /// <summary>
        /// The offset is measured from the bottom of the top button. The range is the gap between
        /// the buttons minus the thumb height.
        /// </summary>
        protected override void SetPosition(int x, int y)
        {
            if (SetPercentage(y - _elems[0].Bounds.Bottom, _elems[1].Bounds.Top - _elems[0].Bounds.Bottom - _elems[2].Bounds.Height))
                RaiseValueChanged();
        }
        protected override void UpdateElementsLayout()
        {
            _elems[0].Bounds = new Rectangle(0, 0, Width, SystemInformation.VerticalScrollBarWidth);
            _elems[1].Bounds = Rectangle.FromLTRB(0, Height - _elems[0].Bounds.Height, Width, Height);
            _elems[2].Bounds.Width = Width;
            using (var g = CreateGraphics())
            {
                var w = System.Math.Max(g.MeasureString(Maximum.ToString(), Font).Width, g.MeasureString(Minimum.ToString(), Font).Width) + 4;
                _elems[2].Bounds.Height = (int)w;
            }
            UpdateTrackerPosition();
        }
        protected override void UpdateTrackerPosition()
        {
            _elems[2].Bounds.Location = new Point(0, GetPercentage(_elems[1].Bounds.Top - _elems[0].Bounds.Bottom - _elems[2].Bounds.Height) + _elems[0].Bounds.Bottom);
        }
    }
    /// <summary>
    /// A mutable struct with public fields. Callers change _elems[i].Bounds in place, and
    /// UpdateElementsLayout relies on this to set only part of a rectangle.
    /// </summary>
    public struct ElementInfo
    {
        public ElementState State;
        public Rectangle Bounds;
        public ElementInfo(ElementState state)
        {
            State = state;
            Bounds = Rectangle.Empty;
        }
        /// <summary>
        /// Pushed and disabled map to their ButtonState counterparts. Every other state draws as
        /// Normal.
        /// </summary>
        public ButtonState ToButtonState()
        {
            switch (State)
            {
                case ElementState.pushed:
                    return ButtonState.Pushed;
                case ElementState.disabled:
                    return ButtonState.Inactive;
                default:
                    return ButtonState.Normal;
            }

        }
    }
}
