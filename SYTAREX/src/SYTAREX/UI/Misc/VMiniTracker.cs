/*
 * Paints and positions a vertical thumb tracker on top of the MiniTracker base. The thumb is kept
 * horizontally centred on each resize, and its vertical position is converted to and from the
 * base's percentage helpers. Painting uses the visual-styles "Trackbar" theme when that theme can
 * be opened; otherwise it draws a sunken 3D channel and a plain button thumb.
 */
using System;
using System.Windows.Forms;
using SYTAREX.UI.OS;

namespace SYTAREX.UI.Misc
{
	public class VMiniTracker : MiniTracker
	{
		public VMiniTracker()
		{
			_tracker.Bounds.Size = new System.Drawing.Size(20, 11);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			IntPtr trackbarControl = UI.OS.Win32.OpenThemeData2(Handle, "Trackbar");
			if (trackbarControl != IntPtr.Zero)
			{
				IntPtr hdc = e.Graphics.GetHdc();

				// The channel is 4 px wide, centred, and inset by half the thumb height. With the
				// 20x11 thumb on a 30x100 control, it starts at x 13, y 5 and runs 89 px down.
				Win32.RECT rThumb = new Win32.RECT(Width / 2 - 2, _tracker.Bounds.Height / 2, 4, Height - _tracker.Bounds.Height);
				UI.OS.Win32.DrawThemeBackground2(trackbarControl, hdc, 2, 1, ref rThumb);
				rThumb = (Win32.RECT)_tracker.Bounds;

				UI.OS.Win32.DrawThemeBackground2(trackbarControl, hdc,
					(int)TrackBarParts.TKP_THUMBVERT, (int)(1 + _tracker.State), ref rThumb);

				UI.OS.Win32.CloseThemeData2(trackbarControl);
				e.Graphics.ReleaseHdc(hdc);
				return;
			}

			// draw channel
			ControlPaint.DrawBorder3D(e.Graphics,
			                          Width / 2 - 2, _tracker.Bounds.Height / 2, 4, Height - _tracker.Bounds.Height,
			                          Border3DStyle.SunkenOuter);
			// draw thumb
			ControlPaint.DrawButton(e.Graphics, _tracker.Bounds, ButtonState.Normal);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// Centres the thumb horizontally. A 30 px wide control gives X = (30 - 20) / 2 = 5.
			_tracker.Bounds.X = (Width - _tracker.Bounds.Width) / 2;
			base.OnSizeChanged(e);
		}
		protected override bool SetValue(int x, int y)
		{
			// The usable travel is Height minus twice the thumb height, so it must be positive.
			// With an 11 px thumb, any control 22 px high or less rejects input.
			if (this.Height <= _tracker.Bounds.Height * 2)
			{
				return false;
			}

			var n = base.Value;

			var flag = base.SetPercentage(y - _tracker.Bounds.Height / 2 + 1, this.Height - _tracker.Bounds.Height * 2);

			if (flag)
			{
				base.RaiseValueChanged();
			}

			return true;
		}
		protected override void UpdateTrackerPosition()
		{
			// This is the inverse of SetValue's mapping. For Height 100 the travel range is 78,
			// and Y is 6 plus the base's percentage of 78.
			_tracker.Bounds.Y = _tracker.Bounds.Height / 2 + 1 + GetPercentage(this.Height - _tracker.Bounds.Height * 2);
		}
	}
}
