/*
 * A compact horizontal slider whose thumb is kept centered vertically and moves along a 4-pixel
 * track. SetValue maps a pointer x to SetPercentage, and UpdateTrackerPosition maps GetPercentage
 * back to the thumb's X. Both use the same range: the width minus twice the thumb width, starting
 * half a thumb in from the left. The track and thumb are drawn with the "Trackbar" theme when it
 * opens, and with ControlPaint otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.OS;

namespace SYTAREX.UI.Misc
{
    public class HMiniTracker : MiniTracker
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var hTheme = Win32.OpenThemeData2(Handle, "Trackbar");
            if (hTheme != System.IntPtr.Zero)
            {
                var hdc = e.Graphics.GetHdc();
                var rc = new Win32.RECT(_tracker.Bounds.Width / 2, Height / 2 - 2, Width - _tracker.Bounds.Width, 4);
                Win32.DrawThemeBackground2(hTheme, hdc, 1, 1, ref rc);
                rc = (Win32.RECT)_tracker.Bounds;
                Win32.DrawThemeBackground2(hTheme, hdc, 4, 1 + (int)_tracker.State, ref rc);
                Win32.CloseThemeData2(hTheme);
                e.Graphics.ReleaseHdc(hdc);
            }
            else
            {
                ControlPaint.DrawBorder3D(e.Graphics, _tracker.Bounds.Width / 2, Height / 2 - 2, Width - _tracker.Bounds.Width, 4, Border3DStyle.SunkenOuter, Border3DSide.All);
                ControlPaint.DrawButton(e.Graphics, _tracker.Bounds, ButtonState.Normal);
            }
        }

        /// <summary>
        /// The thumb is recentered before the base handler runs, so any work the base does on
        /// resize sees the new Y.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            _tracker.Bounds.Y = (Height - _tracker.Bounds.Height) / 2;
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// Returns false when the control is no wider than two thumbs, because then there is no
        /// travel range. Otherwise it returns true whether or not the value changed. For example,
        /// with a width of 100 and a 10-pixel thumb, the range is 80 and x = 45 gives an offset of
        /// 40, half the range.
        /// </summary>
        protected override bool SetValue(int x, int y)
        {
            if (Width <= _tracker.Bounds.Width * 2)
                return false;
            if (SetPercentage(x - _tracker.Bounds.Width / 2, Width - _tracker.Bounds.Width * 2))
                base.RaiseValueChanged();
            return true;
        }
        protected override void UpdateTrackerPosition()
        {
            // In the width-100 example, half the range places the thumb at X = 5 + 40 = 45.
            _tracker.Bounds.X = _tracker.Bounds.Width / 2 + GetPercentage(Width - _tracker.Bounds.Width * 2);
        }
    }
}
