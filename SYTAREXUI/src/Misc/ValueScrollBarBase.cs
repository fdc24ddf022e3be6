using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    /// <summary>Numbered as the "Scrollbar" theme numbers the normal, hot, pressed and disabled states.</summary>
    public enum ElementState
    {
        normal = 1,
        hot,
        pushed,
        disabled
    }

    /// <summary>
    /// Base of HValueScrollBar and VValueScrollBar: Value from Minimum to Maximum, with the arrow
    /// buttons _elems[0] and _elems[1] stepping it by one and the thumb _elems[2] dragged; a press
    /// on the track moves the thumb's centre there. The subclass lays out and maps its axis.
    /// </summary>
    public abstract class ValueScrollBar : Control
    {
        protected ElementInfo[] _elems = { new ElementInfo(ElementState.normal), new ElementInfo(ElementState.normal), new ElementInfo(ElementState.normal) };
        private int _value, _minimum, _maximum = 100;
        private int _pressed = -1;
        private Point _grip;

        public event EventHandler ValueChanged;

        protected ValueScrollBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(_minimum, Math.Min(_maximum, value));
                UpdateTrackerPosition();
                Invalidate();
            }
        }

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Value = _value; Relayout(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Value = _value; Relayout(); }
        }

        /// <summary>Value as an offset along a travel of range pixels.</summary>
        protected int GetPercentage(int range)
        {
            return _maximum == _minimum ? 0 : (_value - _minimum) * range / (_maximum - _minimum);
        }

        /// <summary>Sets Value from an offset along a travel of range pixels; true when it changed.</summary>
        protected bool SetPercentage(int offset, int range)
        {
            int old = _value;
            if (range > 0) Value = _minimum + (int)Math.Round((double)offset * (_maximum - _minimum) / range);
            return _value != old;
        }

        protected void RaiseValueChanged()
        {
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected abstract void SetPosition(int x, int y);
        protected abstract void UpdateElementsLayout();
        protected abstract void UpdateTrackerPosition();

        /// <summary>The layout measures text, so it waits for the handle.</summary>
        private void Relayout()
        {
            if (!IsHandleCreated) return;
            UpdateElementsLayout();
            Invalidate();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Relayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Relayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Relayout();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            SetStates(new Point(-1, -1));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            _pressed = Array.FindIndex(_elems, el => el.Bounds.Contains(e.Location));
            if (_pressed < 0)
            {
                _pressed = 2;
                _grip = new Point(_elems[2].Bounds.Width / 2, _elems[2].Bounds.Height / 2);
                SetPosition(e.X - _grip.X, e.Y - _grip.Y);
            }
            else if (_pressed == 2)
                _grip = new Point(e.X - _elems[2].Bounds.X, e.Y - _elems[2].Bounds.Y);
            else
            {
                int old = _value;
                Value += _pressed == 0 ? -1 : 1;
                if (_value != old) RaiseValueChanged();
            }
            SetStates(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_pressed == 2) SetPosition(e.X - _grip.X, e.Y - _grip.Y);
            SetStates(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressed = -1;
            SetStates(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetStates(new Point(-1, -1));
        }

        private void SetStates(Point p)
        {
            for (int i = 0; i < _elems.Length; i++)
                _elems[i].State = !Enabled ? ElementState.disabled : i == _pressed ? ElementState.pushed : _elems[i].Bounds.Contains(p) ? ElementState.hot : ElementState.normal;
            Invalidate();
        }
    }
}
