using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// Base of the small sliders HMiniTracker and VMiniTracker. Value runs from 0 to 100; pressing
    /// or dragging moves the thumb (_tracker) under the pointer. The subclass maps between pointer,
    /// thumb position and value along its axis.
    /// </summary>
    public abstract class MiniTracker : Control
    {
        /// <summary>Drawn as theme state State + 1 (normal, hot, pressed).</summary>
        public enum TrackerState
        {
            Normal,
            Hot,
            Pressed
        }

        protected struct TrackerInfo
        {
            public Rectangle Bounds;
            public TrackerState State;
        }

        protected TrackerInfo _tracker;
        private int _value;

        public event EventHandler ValueChanged;

        protected MiniTracker()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            _tracker.Bounds.Size = new Size(11, 20);
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(100, value));
                UpdateTrackerPosition();
                Invalidate();
            }
        }

        /// <summary>Value as an offset along a travel of range pixels.</summary>
        protected int GetPercentage(int range)
        {
            return _value * range / 100;
        }

        /// <summary>Sets Value from an offset along a travel of range pixels; true when it changed.</summary>
        protected bool SetPercentage(int offset, int range)
        {
            int old = _value;
            Value = (int)Math.Round(offset * 100.0 / range);
            return _value != old;
        }

        protected void RaiseValueChanged()
        {
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected abstract bool SetValue(int x, int y);
        protected abstract void UpdateTrackerPosition();

        protected override void OnSizeChanged(EventArgs e)
        {
            UpdateTrackerPosition();
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            _tracker.State = TrackerState.Pressed;
            SetValue(e.X, e.Y);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_tracker.State == TrackerState.Pressed)
                SetValue(e.X, e.Y);
            else
                SetState(_tracker.Bounds.Contains(e.Location) ? TrackerState.Hot : TrackerState.Normal);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetState(_tracker.Bounds.Contains(e.Location) ? TrackerState.Hot : TrackerState.Normal);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_tracker.State == TrackerState.Hot) SetState(TrackerState.Normal);
        }

        private void SetState(TrackerState state)
        {
            if (_tracker.State == state) return;
            _tracker.State = state;
            Invalidate();
        }
    }
}
