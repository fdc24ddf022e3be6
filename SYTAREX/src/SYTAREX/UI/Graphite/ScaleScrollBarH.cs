/*
 * Lets the user pick a span, Start to Start+Length, inside the range 0 to Max on a horizontal
 * track. The span is drawn as a bar with a circular grip at each end. A press on either end zone
 * resizes that end, and a press elsewhere on the bar moves the whole bar. While the button stays
 * down, each mouse move updates the values, repaints at once and raises Changed. CalcLayout turns
 * the values into pixel rectangles after every value change and resize, and all hit testing uses
 * its last result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    public class ScaleScrollBarH : Control
    {
        //private members
        private SimpleEventHandler EventChanged;
        /// <summary>
        /// Bar in pixels, from Start*scale to End*scale, as computed by CalcLayout.
        /// </summary>
        private RectangleF _rectBar;
        private RectangleF _rectHandleLeft;
        private RectangleF _rectHandleRight;
        private RectangleF _rectClient;
        /// <summary>
        /// Set on mouse down and read by every mouse move until release.
        /// </summary>
        private ScrollEditModes _ScrollEditMode;
        /// <summary>
        /// For the grips this is a pixel distance from the press to the bar edge; for Position it
        /// is in value units, the distance from the bar start to the press.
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
        private int _Start = 10;
        private int _Length = 50;

        private Point _ptMouseDown = Point.Empty;

        public ScaleScrollBarH()
        {
            SetStyle(ControlStyles.ResizeRedraw |                 
                                 ControlStyles.SupportsTransparentBackColor |
                                 ControlStyles.AllPaintingInWmPaint |
                                 ControlStyles.OptimizedDoubleBuffer, true);
            
            // The size is not final yet; OnResize recomputes the rectangles once it is.
            CalcLayout(true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _ptMouseDown = e.Location;

            // Grip zones are squares as wide as the client height at each end of the bar, larger
            // than the drawn grip circles, so ends are easy to catch.
            RectangleF rectHandle = new RectangleF(_rectBar.Left, 0, _rectClient.Height, _rectClient.Height);
            if (rectHandle.Contains(_ptMouseDown))
            {
                _ScrollEditMode = ScrollEditModes.SizeLeft;
                _offsetMouse = (_rectHandleLeft.X - e.Location.X);
            }
            else
            {
                rectHandle = new RectangleF(_rectBar.Right - _rectClient.Height, 0, _rectClient.Height, _rectClient.Height);
                if (rectHandle.Contains(_ptMouseDown))
                {
                    _ScrollEditMode = ScrollEditModes.SizeRight;
                    _offsetMouse = (_rectBar.Right - e.Location.X);
                }
                else
                {
                    if (_rectBar.Contains(_ptMouseDown))
                    {
                        _ScrollEditMode = ScrollEditModes.Position;
                        // For example, with Width 200 and Max 100, a press 30 px into the bar
                        // gives an offset of 15 units.
                        _offsetMouse = ScreenToValue(e.Location.X - _rectBar.Left);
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
            
            RectangleF rectHandle = new RectangleF(_rectBar.Left, 0, _rectClient.Height, _rectClient.Height);

            // The cursor shows what a press would do here, using the same zones as OnMouseDown.
            if (rectHandle.Contains(e.Location)) this.Cursor = Cursors.PanWest;
            else
            {
                rectHandle = new RectangleF(_rectBar.Right - _rectClient.Height, 0, _rectClient.Height, _rectClient.Height);
                if (rectHandle.Contains(e.Location)) this.Cursor = Cursors.PanEast;
                else
                {
                    if (_rectBar.Contains(e.Location)) this.Cursor = Cursors.SizeWE;
                    else this.Cursor = Cursors.Default;
                }
            }
            
            if (_ptMouseDown.IsEmpty == false)
            {
                switch (_ScrollEditMode)
                {
                    case ScrollEditModes.SizeLeft:
                        Point p = e.Location;
                        // val is the requested change of Start: the value under the grabbed edge
                        // minus the current Start.
                        int val =  ScreenToValue(p.X + _offsetMouse) - _Start;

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
                        // val is the requested change of End, measured from the value under the
                        // grabbed right edge.
                        val = ScreenToValue(e.Location.X + _offsetMouse) - End;
                        if ((Start + Length + val <= Max) && (Start + Length + val > Start))
                        {
                            // Uses the Length setter, which lays out again before the explicit
                            // CalcLayout below.
                            Length += val;
                        }
                        CalcLayout(true, true);
                        RaiseChanged();
                        break;                        
                    case ScrollEditModes.Position:
                        // The new Start is the value under the cursor minus the grab offset, so
                        // the bar keeps the point it was grabbed at: cursor x 100, Width 200, Max
                        // 100 and offset 15 give 50 - 15 = 35, which is then clamped to the range
                        // 0 to Max - Length.
                        int iLoc = (int)(ScreenToValue(e.Location.X) - (_offsetMouse));
                                              
                        if (iLoc < 0 ) _Start = 0;
                        else 
                        {
                            if (_Length + iLoc > _Max ) _Start = _Max - _Length;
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

        private int ScreenToValue(float X)
        {
            // Maps pixels to values over the whole Width and truncates: x 99 with Width 200 and
            // Max 100 gives 49.
            return (int)(X * _Max / Width);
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

        public int End
        {
            get { return _Start + _Length; }
            set
            {
                // Moves only the end; Start stays fixed and Length absorbs the difference.
                _Length = value - _Start;
                CalcLayout();
            }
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
            // The track is inset 1 px on the left and is 3 px narrower and 1 px shorter than the
            // control.
            _rectClient = new RectangleF(1, 0, Width - 3, Height - 1);

            // Pixels per value unit: a track 197 px wide with Max 100 gives 1.97.
            float unitScale = (float)_rectClient.Width / (float)_Max;
            _rectBar = new RectangleF(_Start * unitScale, 0, _Length * unitScale, (float)_rectClient.Height);
            // The grips are circles inset 2 px inside each end of the bar, with a diameter 4 px
            // less than the bar height.
            _rectHandleLeft = new RectangleF(_rectBar.X + 2, _rectBar.Y + 2, _rectBar.Height - 4, _rectBar.Height - 4);
            _rectHandleRight = new RectangleF(_rectBar.Right - _rectHandleLeft.Width - 2, _rectHandleLeft.Y, _rectHandleLeft.Width, _rectHandleLeft.Height);

            // Refresh paints at once so dragging stays in step with the mouse; otherwise
            // Invalidate queues a repaint.
            if (ForcePaint == true) { this.Refresh(); return; }
                                        
            if (Invalidate) { this.Invalidate(); return; }
        
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The track is drawn first so that the bar and grips lie on top of it.
            g.DrawBox(_rectClient, Color.Gray, Color.DimGray, _rectClient.Height / 2, 1f);
            g.DrawBox(_rectBar, Color.LightGray, Color.DarkGray, _rectBar.Height / 2, 1f);
          
            g.FillEllipse(Brushes.DimGray, _rectHandleLeft);
            g.FillEllipse(Brushes.DimGray, _rectHandleRight);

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
