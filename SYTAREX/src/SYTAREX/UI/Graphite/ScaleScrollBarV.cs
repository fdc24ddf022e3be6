/*
 * Lets the user pick a span, Start to Start+Length, within the range 0 to Max on a vertical track,
 * with a circular grip at the top and bottom of the bar. The width is held at 11 px, and the span
 * runs along the height. A press on the top or bottom end zone resizes that end, and a press
 * elsewhere on the bar moves it. Mouse-move applies the change on each move while the button is
 * down, repaints at once and raises Changed. CalcLayout turns the values into pixel rectangles,
 * and hit testing uses its last result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public class ScaleScrollBarV : Control
    {
        //private members
        private SimpleEventHandler EventChanged;
        /// <summary>
        /// Bar in pixels, from Start*scale to End*scale down the track.
        /// </summary>
        private RectangleF _rectBar;
        private RectangleF _rectHandleTop;
        private RectangleF _rectHandleBottom;
        private RectangleF _rectClient;
        /// <summary>
        /// Here SizeLeft resizes the top end and SizeRight the bottom end.
        /// </summary>
        private ScrollEditModes _ScrollEditMode;
        /// <summary>
        /// For the grips this is a pixel distance from the press to the bar edge; for Position it
        /// is in value units, the distance from the bar top to the press.
        /// </summary>
        private float _offsetMouse;


        //public events
        public event SimpleEventHandler Changed
        {
            add { EventChanged += value; }
            remove { EventChanged -= value; }
        }

        //private member variables
        private int _Max = 100;
        /// <summary>
        /// Defaults select 10 to 60 out of 100.
        /// </summary>
        private int _Start = 10;
        private int _Length = 50;

        private Point _ptMouseDown = Point.Empty;

        public ScaleScrollBarV()
        {
            // Minimum and maximum width are both 11, so only the height varies.
            MaximumSize = new Size(11, 1000);
            MinimumSize = new Size(11, 11);
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            CalcLayout(true);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _ptMouseDown = e.Location;

            // Grip zones are squares as tall as the client width at the top and bottom of the bar.
            RectangleF rectHandle = new RectangleF(0, _rectBar.Y, _rectClient.Width, _rectClient.Width);
            if (rectHandle.Contains(_ptMouseDown))
            {
                _ScrollEditMode = ScrollEditModes.SizeLeft;
                _offsetMouse = (_rectHandleTop.Y - e.Location.Y);
            }
            else
            {
                rectHandle = new RectangleF(0, _rectBar.Bottom - _rectClient.Width, _rectClient.Width, _rectClient.Width);
                if (rectHandle.Contains(_ptMouseDown))
                {
                    _ScrollEditMode = ScrollEditModes.SizeRight;
                    _offsetMouse = (_rectBar.Bottom - e.Location.Y);
                }
                else
                {
                    if (_rectBar.Contains(_ptMouseDown))
                    {
                        _ScrollEditMode = ScrollEditModes.Position;
                        // For example, with Height 200 and Max 100, a press 30 px below the bar
                        // top gives an offset of 15 units.
                        _offsetMouse = ScreenToValue(e.Location.Y - _rectBar.Top);
                    }
                    else
                    {
                        _ScrollEditMode = ScrollEditModes.None;
                    }

                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _ptMouseDown = Point.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            RectangleF rectHandle = new RectangleF(0, _rectBar.Y, _rectClient.Width, _rectClient.Width);

            // The cursor shows what a press would do here, using the same zones as OnMouseDown.
            if (rectHandle.Contains(e.Location)) this.Cursor = Cursors.PanNorth;
            else
            {
                rectHandle = new RectangleF(0, _rectBar.Bottom - _rectClient.Width, _rectClient.Width, _rectClient.Width);
                if (rectHandle.Contains(e.Location)) this.Cursor = Cursors.PanSouth;
                else
                {
                    if (_rectBar.Contains(e.Location)) this.Cursor = Cursors.SizeNS;
                    else this.Cursor = Cursors.Default;
                }
            }

            if (_ptMouseDown.IsEmpty == false)
            {
                switch (_ScrollEditMode)
                {
                    case ScrollEditModes.SizeLeft:
                        Point p = e.Location;
                        // val is the requested change of Start, taken from the value under the
                        // grabbed top edge.
                        int val = ScreenToValue(p.Y + _offsetMouse) - _Start;

                        // Start must stay at or above 0 and Length above 20 units; a rejected move
                        // changes nothing but still repaints and raises Changed.
                        if ((_Start + val >= 0) && (_Length - val > 20))
                        {
                            _Start += val;
                            _Length -= val;
                        }
                        CalcLayout(true, true);
                        RaiseChanged();
                        break;
                    case ScrollEditModes.SizeRight:
                        // val is the requested change of End, taken from the value under the
                        // grabbed bottom edge.
                        val = ScreenToValue(e.Location.Y + _offsetMouse) - End;
                        // The end must stay at or below Max and below Start on screen; the Length
                        // setter lays out again.
                        if ((Start + Length + val <= Max) && (Start + Length + val > Start))
                        {
                            Length += val;
                        }
                        CalcLayout(true, true);
                        RaiseChanged();
                        break;
                    case ScrollEditModes.Position:
                        // The new Start is the value under the cursor minus the grab offset: y 100
                        // with Height 200, Max 100 and offset 15 gives 35, which is then clamped
                        // to the range 0 to Max - Length.
                        int iLoc = (int)(ScreenToValue(e.Location.Y) - (_offsetMouse));

                        if (iLoc < 0) _Start = 0;
                        else
                        {
                            if (_Length + iLoc > _Max) _Start = _Max - _Length;
                            else _Start = iLoc;
                        }

                        CalcLayout(true, true);
                        RaiseChanged();
                        break;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalcLayout();
        }

        private int ValueToScreen(int Value)
        {
            return (((int)(Width / Max) * Value));
        }

        private int ScreenToValue(float Y)
        {
            // Maps pixels to values over the whole Height and truncates toward zero.
            return (int)(Y * _Max / Height);
        }

        private void RaiseChanged()
        {
            if (EventChanged != null) EventChanged(this);
        }

        public int Max
        {
            get { return _Max; }
            set
            {
                // The setters neither clamp nor raise Changed; only dragging raises it.
                _Max = value;
                CalcLayout();
            }
        }
        
        public int Start
        {
            get { return _Start; }
            set
            {
                _Start = value;
                CalcLayout();
            }
        }

        /// <summary>
        /// Read-only here; the span's end can be changed only through Length or by dragging.
        /// </summary>
        public int End
        {
            get { return _Start + _Length; }
        }

        public int Length
        {
            get { return _Length; }
            set
            {
                _Length = value;
                CalcLayout();
            }
        }

        private void CalcLayout(bool Invalidate = true, bool ForcePaint = false)
        {
            // The track is inset 1 px at the top and is 2 px shorter and 1 px narrower than the
            // control.
            _rectClient = new RectangleF(0, 1, Width - 1, Height - 2);

            // Pixels per value unit: a track 198 px tall with Max 100 gives 1.98.
            float unitScale = (float)_rectClient.Height / (float)_Max;
            _rectBar = new RectangleF(0, _Start * unitScale, (float)_rectClient.Width, _Length * unitScale);
            // The grips are circles inset 2 px inside each end, with a diameter 4 px less than the
            // bar width.
            _rectHandleTop = new RectangleF(_rectBar.X + 2, _rectBar.Y + 2, _rectBar.Width - 4, _rectBar.Width - 4);
            _rectHandleBottom = new RectangleF(_rectBar.X + 2, _rectBar.Bottom - _rectHandleTop.Height - 2, _rectHandleTop.Width, _rectHandleTop.Height);

            // Refresh paints at once during a drag; otherwise Invalidate queues a repaint.
            if (ForcePaint == true) { this.Refresh(); return; }
                                        
            if (Invalidate) { this.Invalidate(); return; }
        
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawBox(_rectClient, Color.Gray, Color.DimGray, _rectClient.Height / 2, 1f);
            g.DrawBox(_rectBar, Color.LightGray, Color.DarkGray, _rectBar.Height / 2, 1f);
          
            g.FillEllipse(Brushes.DimGray, _rectHandleTop);
            g.FillEllipse(Brushes.DimGray, _rectHandleBottom);
        }

        /// <summary>
        /// Selects the full range without raising Changed.
        /// </summary>
        public void ResetBar()
        {
            _Start = 0;
            _Length = _Max;
            CalcLayout();
        }

        //private member classes
        private enum ScrollEditModes { None, Position, SizeLeft, SizeRight };

    }
}
