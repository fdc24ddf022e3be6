/*
 * A single-row numeric input control, 15 pixels tall, that lays out from left to right an optional
 * glyph, a caption, a slider track with a draggable handle (in Edit mode only), a spinner box
 * showing the value with a step zone at each end, and a unit label. The value is held in _fltValue
 * in stored units. ScaleValue converts it to and from the units shown, using the scale factor,
 * format, increment and label that UpdateUnitState picks from UnitMode and the unit system.
 * Dragging, the mouse wheel, spin clicks and the repeat timer all go through DoChangeValue, which
 * snaps to tic marks, asks Validate handlers and raises Changed. Clicking the middle of the
 * spinner opens an inline TextBox, and ProcessTextValue parses its text, with optional unit
 * suffixes, on Return or when it loses focus. The Rect* properties derive every region from Width,
 * CaptionWidth, UnitWidth and the spinner width, and both painting and hit testing read them, so
 * any layout change must keep them in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using SYTAREX.UI.Properties;
using Point = System.Drawing.Point;
using SYTAREX.UI;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SYTAREX.UI.Graphite
{

    /// <summary>
    /// Changed is the designer's default event. It is raised for changes made by the user (drag,
    /// wheel, spin, text entry) and by the Quantity rounding on mouse-up, but not when code assigns
    /// Value or one of the Value* unit properties.
    /// </summary>
    [DefaultEvent("Changed")]
    public class SpinSlider : Control
    {

        public event EventHandler Changed;
        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs cancelEventArgs);
        /// <summary>
        /// Raised by DoOverrideMinMax whenever a value beyond Min or Max widens the range,
        /// whichever side was widened.
        /// </summary>
        public event EventHandler MaxChanged;
        /// <summary>
        /// Handlers receive the old and new values and can set Cancel to keep the old one. It is
        /// raised from DoChangeValue and from the text-entry commit in ProcessTextValue.
        /// </summary>
        public event ChangeVaidationHandler Validate;
        /// <summary>
        /// SliderMouseDown and SliderMouseUp bracket a drag that starts on the slider track in Edit
        /// mode. Spinner clicks raise neither of them.
        /// </summary>
        public event MouseEventHandler SliderMouseDown;
        public event MouseEventHandler SliderMouseUp;
        /// <summary>
        /// Geometry of the track: each track box is BG_SIDE_HEIGHT tall at y BG_TOP, and
        /// BG_SIZE_WIDTH is passed through to GraphicsExtenders.DrawBox.
        /// </summary>
        private const int BG_SIZE_WIDTH = 3;
        protected const int BG_SIDE_HEIGHT = 5;
        protected const int BG_TOP = 4;
        private bool _blnOverrideMax = true;
        private int _intCaptionWidth = 100;
        private int _intUnitWidth = 45;
        private int _intSpinWidth = 61;
        /// <summary>
        /// Outer limits for the stored value. The Min and Max setters push these outward when
        /// needed, and DoOverrideMinMax first clamps the value to them, so it never widens Min or
        /// Max beyond them.
        /// </summary>
        private float _fltHardMax = 10000000;
        private float _fltHardMin = -10000000;
        private float _fltMax = 100;
        private float _fltMin;
        /// <summary>
        /// Step size in display units. Spin and wheel steps multiply it by _fltScaleFactor to get
        /// stored units.
        /// </summary>
        private float _fltIncrement = 1;
        private bool _blnHideDisabledText;
        /// <summary>
        /// Stored units per display unit. Outside imperial Temperature, ScaleValue divides by it.
        /// It is 1 except for imperial Height, Velocity and Temperature.
        /// </summary>
        private float _fltScaleFactor = 1;
        /// <summary>
        /// The value in stored units, which the Value* accessors treat as millimetres. Painting,
        /// hit testing and clamping all work on this figure, never on the displayed one.
        /// </summary>
        protected float _fltValue;
        /// <summary>
        /// Snapshot taken when the text editor gains focus. The text commit compares against it to
        /// decide whether Changed fires and restores it when Validate cancels.
        /// </summary>
        private float _fltOldValue;
        private string _strFormat = "0.0";
        /// <summary>
        /// Tic spacing in stored units. Zero turns off tic drawing and snapping. When it is larger
        /// than Increment, it also becomes the spin step.
        /// </summary>
        private float _fltTicSpace;
        private string _strUnits;
        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;
        private Bitmap _bmpArrorUpDown = Resources.ArrowUpDown1;
        /// <summary>
        /// Last mouse position, used only to decide whether the handle is drawn highlighted.
        /// </summary>
        protected Point _ptMouse;
        private bool _showDisabledValue = true;

        #region " Constructor "

        public SpinSlider()
        {
            // ResizeRedraw is needed because every region is measured from Width. Double buffering
            // keeps the immediate Refresh calls made during a drag from flickering.
            SetStyle(
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true
            );
            // The handle image width sets how much of the track width maps to the value range in
            // ValueToScreen and ScreenToValue.
            HANDLE_WIDTH = _imgHandle.Width;
            // Equal minimum and maximum heights pin the control at SPIN_HEIGHT, which every Rect*
            // property assumes.
            MinimumSize = new Size(80, SPIN_HEIGHT);
            MaximumSize = new Size(99100, SPIN_HEIGHT);
            // With UseStatic, the UnitSystem getter defers to StaticLocalization. UnitMode is
            // still Custom at this point, so UpdateUnitState changes no unit settings and only
            // queues a repaint.
            _unitSystem = UnitsSystems.UseStatic;
            UpdateUnitState();
            // The repeat timer is created once here. StartRepeatTimer sets its interval on each
            // press.
            _timerClick = new Timer();
            _timerClick.Tick += _timerClick_Tick;
        }

        #endregion
        #region " Dispose "


        protected override void Dispose(bool disposing)
        {
            // Releases the control's own images and timer only on an explicit dispose. The
            // finalizer path (disposing false) releases nothing here.
            base.Dispose(disposing);
            if (disposing && _bmpArrorUpDown != null)
            {
                _bmpArrorUpDown.Dispose();
            }
            if (disposing)
            {
                _imgHandle.Dispose();
                _imgHandleHilight.Dispose();
                _timerClick.Dispose();
            }
        }

        #endregion
        #region " Properties "

        #region " Appearance "
        #region " Properties "
        public string Key { get; set; }
        public Bitmap Glyph
        {
            get
            {
                return _bmpImage;
            }
            set
            {
                _bmpImage = value;
                Invalidate();
            }
        }
        public bool FillVisible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        private SpinSliderDisplayModes _Mode;
        public SpinSliderDisplayModes DisplayMode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                Invalidate();
            }
        }

        private CaptionAlignments _CaptionAlignment;
        public CaptionAlignments CaptionAlignment
        {
            get
            {
                return _CaptionAlignment;
            }
            set
            {
                _CaptionAlignment = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Used both to show ScaleValue and to round typed input in ProcessTextValue.
        /// UpdateUnitState overwrites it in most modes, so a custom format must be set after
        /// UnitMode.
        /// </summary>
        public string Format
        {
            get
            {
                return _strFormat;
            }
            set
            {
                _strFormat = value;
            }
        }

        /// <summary>
        /// When true (the default), setting Value or committing text outside Min and Max widens the
        /// range, within the hard limits, instead of clamping the value.
        /// </summary>
        public bool OverrideMax
        {
            get
            {
                return _blnOverrideMax;
            }
            set
            {
                _blnOverrideMax = value;
            }
        }
        /// <summary>
        /// Width reserved at the left for the caption whenever Text is non-empty. RectSlider starts
        /// PAD pixels after it.
        /// </summary>
        public int CaptionWidth
        {
            get
            {
                return _intCaptionWidth;
            }
            set
            {
                _intCaptionWidth = value;
                Invalidate();
            }
        }
        [Description("Specifies the amount to increment to decrement the value by when a spin button is pressed.")]
        [Category("Data")]
        public float Increment
        {
            get
            {
                return _fltIncrement;
            }
            set
            {
                _fltIncrement = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Lifts the value up to the new Min, but queues no repaint and raises no event. A Min
        /// below HardMin lowers HardMin along with it.
        /// </summary>
        public float Min
        {
            get
            {
                return _fltMin;
            }
            set
            {
                _fltMin = value;
                if (_fltValue < _fltMin)
                {
                    _fltValue = _fltMin;
                }
                if (_fltMin < _fltHardMin)
                {
                    _fltHardMin = _fltMin;
                }
            }
        }

        /// <summary>
        /// Pulls the value down to the new Max without a repaint or event. A Max above HardMax
        /// raises HardMax along with it.
        /// </summary>
        public float Max
        {
            get
            {
                return _fltMax;
            }
            set
            {
                _fltMax = value;
                if (_fltValue > _fltMax)
                {
                    _fltValue = _fltMax;
                }
                if (_fltMax > _fltHardMax)
                {
                    _fltHardMax = _fltMax;
                }
            }
        }

        /// <summary>
        /// A HardMin above Min pulls Min up through its setter, which in turn lifts the value.
        /// Example: with Min 0 and value 3, setting HardMin to 5 gives Min 5 and value 5.
        /// </summary>
        public float HardMin
        {
            get
            {
                return _fltHardMin;
            }
            set
            {
                _fltHardMin = value;
                if (_fltHardMin > _fltMin)
                {
                    Min = _fltHardMin;
                }
            }
        }

        /// <summary>
        /// Mirror of HardMin. With Max 100 and value 80, setting HardMax to 50 gives Max 50 and
        /// value 50.
        /// </summary>
        public float HardMax
        {
            get
            {
                return _fltHardMax;
            }
            set
            {
                _fltHardMax = value;
                if (_fltHardMax < _fltMax)
                {
                    Max = _fltHardMax;
                }
            }
        }

        /// <summary>
        /// The caption text. As an auto-property it keeps its own backing field and does not go
        /// through the base Text. RectSlider and OnPaint read it, and assigning it queues no
        /// repaint by itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Rounds the stored value, not the displayed one. Convert.ToInt32 on a float rounds halves
        /// to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public int ValueInt
        {
            get
            {
                return Convert.ToInt32(_fltValue);
            }
        }

        /// <summary>
        /// UpdateUnitState replaces this label in every mode except Custom, so set it after
        /// UnitMode.
        /// </summary>
        public string UnitLabel
        {
            get
            {
                return _strUnits;
            }
            set
            {
                _strUnits = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Converts between stored and displayed units. Example: imperial Height with scale 25.4
        /// shows a stored 50.8 as 2.0 IN.
        /// </summary>
        public float ScaleValue
        {
            get
            {
                if (_UnitMode == UnitModes.Temperature)
                {
                    // The unit system is read live here, while the format and label were fixed
                    // when UpdateUnitState last ran.
                    if (_unitSystem == UnitsSystems.Imperial || (_unitSystem == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
                    {
                        // Fahrenheit from Celsius, for example 100 stored gives 212 shown. The
                        // scale factor is not used for this.
                        return _fltValue * 1.8f + 32;
                    }
                }
                return _fltValue / _fltScaleFactor;
            }
            set
            {
                if (_UnitMode == UnitModes.Temperature)
                {
                    if (_unitSystem == UnitsSystems.Imperial || (_unitSystem == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
                    {
                        // The inverse of the getter: (212 - 32) * 0.5555556 gives 100. Neither
                        // branch clamps or repaints, so callers do both.
                        _fltValue = (float)(value - 32) * 0.5555556f;
                        return;
                    }
                }
                _fltValue = value * _fltScaleFactor;
            }
        }

        private UnitsSystems _unitSystem;
        private UnitModes _UnitMode = UnitModes.Custom;
        public UnitModes UnitMode
        {
            get
            {
                return _UnitMode;
            }
            set
            {
                _UnitMode = value;
                UpdateUnitState();
            }
        }

        /// <summary>
        /// Resolves UseStatic to the shared StaticLocalization setting, so callers always see
        /// Imperial or the concrete system rather than UseStatic.
        /// </summary>
        public UnitsSystems UnitSystem
        {
            get
            {
                if (_unitSystem == UnitsSystems.UseStatic)
                {
                    return StaticLocalization.UnitSystem;
                }
                else
                {
                    return _unitSystem;
                }

            }
            set
            {
            }
        }

        /// <summary>
        /// Chooses the scale factor, format, increment and label for the current mode and unit
        /// system. ScaleValue's temperature check reads the unit system live, so the two stay
        /// consistent only if this runs again after the shared unit system changes. Custom falls
        /// through every branch and changes nothing.
        /// </summary>
        public void UpdateUnitState()
        {
            if (_UnitMode == UnitModes.Height)
            {
                if (UnitSystem == UnitsSystems.Imperial)
                {
                    // One IN is 25.4 stored millimetres, so the 0.1 IN increment moves the stored
                    // value by 2.54.
                    _fltScaleFactor = 25.4f;
                    this.Format = "0.00";
                    _fltIncrement = 0.1f;
                    _strUnits = "IN";
                }
                else
                {
                    _fltScaleFactor = 1f;
                    this.Format = "0.00";
                    _fltIncrement = 1f;
                    _strUnits = "mm";
                }
            }
            else if (_UnitMode == UnitModes.Velocity)
            {
                if (UnitSystem == UnitsSystems.Imperial)
                {
                    _fltScaleFactor = 25.4f;
                    this.Format = "0.000";
                    _fltIncrement = 0.1f;
                    _strUnits = "IN" + "/" + "µs";
                }
                else
                {
                    _fltScaleFactor = 1f;
                    this.Format = "0.000";
                    _fltIncrement = 0.1f;
                    _strUnits = "mm" + "/" + "µs";
                }
            }
            else if (_UnitMode == UnitModes.Quantity)
            {
                _fltScaleFactor = 1f;
                this.Format = "0";
                _fltIncrement = 1f;
                _strUnits = "";
            }
            else if (_UnitMode == UnitModes.Angle)
            {
                _fltScaleFactor = 1f;
                this.Format = "0.00";
                _fltIncrement = 1f;
                _strUnits = "°";
            }
            else if (_UnitMode == UnitModes.Frequency)
            {
                _fltScaleFactor = 1f;
                this.Format = "0.00";
                _fltIncrement = 0.1f;
                _strUnits = "MHz";
            }
            else if (_UnitMode == UnitModes.Time)
            {
                _fltScaleFactor = 1f;
                this.Format = "0.00";
                _fltIncrement = 1f;
                _strUnits = "µs";
            }
            else if (_UnitMode == UnitModes.Percent)
            {
                _fltScaleFactor = 1;
                this.Format = "0.00";
                _fltIncrement = 1;
                _strUnits = "%";
                // Percent also resets the range by assigning the fields directly, bypassing the
                // Min and Max setters, so the current value is not clamped into 0..100 here.
                _fltMin = 0;
                _fltMax = 100;
            }
            else if (_UnitMode == UnitModes.Temperature)
            {
                if (UnitSystem == UnitsSystems.Imperial)
                {
                    // Used only for step sizes: a 0.1 increment times 0.5555556 gives about 0.0556
                    // stored °C per click, which is 0.1 °F.
                    _fltScaleFactor = 0.5555556f;
                    this.Format = "0.0";
                    _fltIncrement = 0.1f;
                    _strUnits = "°F";
                }
                else
                {
                    _fltScaleFactor = 1;
                    this.Format = "0.0";
                    _fltIncrement = 0.1f;
                    _strUnits = "°C";
                }
            }
            else if (_UnitMode == UnitModes.SiTime || _UnitMode == UnitModes.None)
            {
                _fltScaleFactor = 1;
                _strUnits = "";
            }
            Invalidate();
        }

        [Description("Specifies the value.")]
        [Category("Data")]
        public float Value
        {
            get
            {
                if (UnitMode == UnitModes.Quantity)
                {
                    // Quantity mode reports whole numbers. Math.Round rounds halves to even, so a
                    // stored 2.5 reads as 2.
                    return Convert.ToSingle(Math.Round(Convert.ToSingle(_fltValue), 0));
                }
                else
                {
                    return _fltValue;
                }

            }
            // Widens Min or Max for an out-of-range value (when OverrideMax is set), then clamps,
            // then repaints. No Validate or Changed event is raised for a programmatic set.
            set
            {
                _fltValue = value;
                DoOverrideMinMax();
                ValidateProperties();
                Invalidate();
            }
        }
        /// <summary>
        /// After DoOverrideMinMax has widened the range, this only has an effect when OverrideMax
        /// is false. Example: Min 0, Max 100, OverrideMax false, value set to 150 gives 100.
        /// </summary>
        private void ValidateProperties()
        {
            if (_fltValue < _fltMin)
            {
                _fltValue = _fltMin;
            }
            if (_fltValue > _fltMax)
            {
                _fltValue = _fltMax;
            }
        }

        /// <summary>
        /// These unit accessors treat the stored value as millimetres and do not clamp.
        /// ProcessTextValue clamps after using them.
        /// </summary>
        [Browsable(false)]
        public float ValueMM
        {
            get
            {
                return _fltValue;
            }
            set
            {
                _fltValue = value;
                Invalidate();
            }
        }

        [Browsable(false)]
        public float ValueM
        {
            get
            {
                return _fltValue / 1000;
            }
            set
            {
                _fltValue = value * 1000;
                Invalidate();
            }
        }

        [Browsable(false)]
        public float ValueCM
        {
            get
            {
                return _fltValue / 10;
            }
            set
            {
                _fltValue = value * 10;
                Invalidate();
            }
        }

        [Browsable(false)]
        public float ValueDM
        {
            get
            {
                return _fltValue / 100;
            }
            set
            {
                _fltValue = value * 100;
                Invalidate();
            }
        }

        /// <summary>
        /// One inch is 1 / 0.0393701, or about 25.4 stored millimetres.
        /// </summary>
        [Browsable(false)]
        public float ValueIN
        {
            get
            {
                return _fltValue * 0.0393701f;
            }
            set
            {
                _fltValue = value / 0.0393701f;
                Invalidate();
            }
        }

        /// <summary>
        /// One foot is 1 / 0.00328084, or about 304.8 stored millimetres.
        /// </summary>
        [Browsable(false)]
        public float ValueFT
        {
            get
            {
                return _fltValue * 0.00328084f;
            }
            set
            {
                _fltValue = value / 0.00328084f;
                Invalidate();
            }
        }
        #endregion
        #endregion
        #endregion
        private readonly Image _imgHandle = Resources.MetalSliderHandle4;
        private readonly Image _imgHandleHilight = Resources.SliderHandleHilight;
        /// <summary>
        /// Replaced in the constructor by the handle image's actual width.
        /// </summary>
        private int HANDLE_WIDTH = 4;
        #region " Events "

        #region " Slider "

        //-------------------------------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints in a fixed order: glyph, caption and unit label, then (in Edit mode) the
            // tics, track and handle, then the spinner box with its arrows and value text. Every
            // region comes from the Rect* properties, so hit testing sees the same layout.
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rectSlider = RectSlider;
            Rectangle rectSpinner = RectSpinner;

            #region " Image "
            // A left-aligned caption keeps the glyph at x 0, and RectCaption shifts the text right
            // to clear it. A right-aligned caption puts the glyph 2 pixels left of the slider in
            // Edit mode, or of the spinner otherwise.
            if (_bmpImage != null)
            {
                int image_x = 0;
                if (_CaptionAlignment == CaptionAlignments.Right)
                {
                    if (_Mode == SpinSliderDisplayModes.Edit)
                    {
                        image_x = rectSlider.X - _bmpImage.Width - 2;
                    }
                    else
                    {
                        image_x = rectSpinner.X - _bmpImage.Width - 2;
                    }
                }

                if (Enabled)
                {
                    g.DrawImage(_bmpImage, image_x, 0);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, _bmpImage, image_x, 0, Color.Gray);
                }
            }
            #endregion

            #region " Caption "

            // SmallReadout has no caption or unit column, matching RectSpinner, which drops
            // UnitWidth in that mode.
            if (_Mode != SpinSliderDisplayModes.SmallReadout)
            {
                {
                    Rectangle rectCaption = RectCaption;
                    using (StringFormat strFormat = new StringFormat())
                    {
                        if (_CaptionAlignment == CaptionAlignments.Left)
                        {
                            strFormat.Alignment = StringAlignment.Near;
                        }
                        else
                        {
                            strFormat.Alignment = StringAlignment.Far;
                        }
                        if (Enabled)
                        {
                            g.DrawString(Text, Font, Brushes.Black, rectCaption, strFormat);
                            g.DrawString(_strUnits, Font, Brushes.Black, Width - UnitWidth, 0);
                        }
                        else
                        {
                            // When disabled, ShowDisabledValue decides whether the caption text is
                            // drawn. The unit label is drawn regardless.
                            if (_showDisabledValue)
                            {
                                g.DrawString(Text, Font, Brushes.DimGray, rectCaption, strFormat);
                            }
                            g.DrawString(_strUnits, Font, Brushes.DimGray, Width - UnitWidth, 0);
                        }
                    }
                }
            }
            #endregion

            #region " Handle "

            Rectangle tempRect;
            if (_Mode == SpinSliderDisplayModes.Edit)
            {

                // Screen x of the handle's left edge for the current value. The track split and
                // the handle image both start from it.
                int pos_x = this.ValueToScreen(_fltValue);
                // The loop steps from Min up to Max by TicSpace, and only runs when the spacing is
                // positive. The 3.5 offset puts each tic near the middle of a handle placed at
                // that value.
                if (_fltTicSpace > 0)
                {
                    //Draw the tic marks
                    using (Pen pen = new Pen(Color.DimGray))
                    {
                        float v = _fltMin;
                        float s;
                        while (v <= _fltMax)
                        {
                            s = this.ValueToScreen(v) + 3.5f;
                            g.DrawLine(pen, s, rectSlider.Top + 2, s, rectSlider.Bottom - 4);
                            v += _fltTicSpace;
                        }
                    }
                }

                if (Enabled)
                {
                    #region " Slider Indicator "
                    //Background
                    tempRect = new Rectangle(rectSlider.Left, BG_TOP, pos_x - rectSlider.Left + 2, BG_SIDE_HEIGHT);
                    // The left part of the track runs from the slider's left edge to 2 pixels past
                    // the handle's x, so it reaches under the handle. The darker right part fills
                    // the rest of the track.
                    GraphicsExtenders.DrawBox(g,
                                              tempRect,
                                              Color.LightGray,
                                              Color.DimGray,
                                              BG_SIZE_WIDTH,
                                              1
                                             );
                    tempRect = new Rectangle(pos_x, BG_TOP, rectSlider.Right - pos_x - 1, BG_SIDE_HEIGHT);
                    GraphicsExtenders.DrawBox(g,
                                              tempRect,
                                              Color.SlateGray,
                                              Color.DimGray,
                                              BG_SIZE_WIDTH,
                                              1
                                              );
                    #endregion
                }
                else
                {
                    // A disabled slider is drawn as one plain box across the full width, and no
                    // handle is drawn.
                    pos_x = rectSlider.Left + 3;
                    tempRect = new Rectangle(rectSlider.Left, BG_TOP, rectSlider.Width - 1, BG_SIDE_HEIGHT);
                    GraphicsExtenders.DrawBox(g,
                                              tempRect,
                                              Color.LightGray,
                                              Color.DimGray,
                                              BG_SIZE_WIDTH,
                                              1
                                             );

                }

                #region " Handle "
                // The highlighted image is used while the last mouse point lies in RectHandle.
                if (Enabled)
                {
                    if (RectHandle().Contains(_ptMouse))
                    {
                        g.DrawImage(_imgHandleHilight, pos_x, 1);
                    }
                    else
                    {
                        g.DrawImage(_imgHandle, pos_x, 1);
                    }
                }
                #endregion //Handle
            }
            #endregion  //Handle

            #region " Spinner "

            // The spinner box is drawn in every mode, including readouts, so the value always has
            // a frame.
            GraphicsExtenders.DrawBox(g,
                                      rectSpinner,
                                      Color.Gainsboro,
                                      Color.DimGray,
                                      Convert.ToSingle((SPIN_WIDTH * 0.7)),
                                      1
                                     );


            if (Enabled)
            {
                #region " Spinner "
                // The step arrows appear only in the editable modes. Each is a 7 by 4 slice of the
                // strip bitmap: rows 0 to 3 at the left zone and rows 4 to 7 at the right zone.
                if (_Mode == SpinSliderDisplayModes.Edit || _Mode == SpinSliderDisplayModes.SmallEdit)
                {
                    g.DrawImage(
                        _bmpArrorUpDown,
                        new Rectangle(rectSpinner.Left + 3, rectSpinner.Top + 7, 7, 4),
                        new Rectangle(0, 0, 7, 4),
                        GraphicsUnit.Pixel
                    );
                    g.DrawImage(
                        _bmpArrorUpDown,
                        new Rectangle(rectSpinner.Right - SPIN_WIDTH, rectSpinner.Top + 4, 7, 4),
                        new Rectangle(0, 4, 7, 4),
                        GraphicsUnit.Pixel
                    );
                }
                #endregion  //Spinner
            }
            using (var strFormat = new StringFormat())
            {
                strFormat.Alignment = StringAlignment.Center;
                // The value text is hidden only when the control is disabled and HideDisabledText
                // is set.
                if ((Enabled || !_blnHideDisabledText))
                {
                    g.DrawString(ScaleValue.ToString(Format), Font, Brushes.Black, rectSpinner, strFormat);
                }
            }
            #endregion   //Spinner
        }
        /// <summary>
        /// An 8 by 12 area at the handle position. It is used only for the hover highlight test and
        /// not for drag hit testing, which uses RectSlider.
        /// </summary>
        private Rectangle RectHandle()
        {
            return new Rectangle(ValueToScreen(_fltValue), 1, 8, 12);
        }
        //'-------------------------------------------------------------------------------------
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each 120 units of wheel delta is one step of Increment times the scale factor. The
            // integer division means a partial notch under 120 moves nothing. Example: a delta of
            // 240 in imperial Height moves 2 * 0.1 * 25.4 = 5.08 stored units.
            base.OnMouseWheel(e);
            if (_Mode == SpinSliderDisplayModes.Readout || _Mode == SpinSliderDisplayModes.SmallReadout)
            {
                return;
            }
            float newval = _fltValue + _fltIncrement * (e.Delta / 120) * _fltScaleFactor;
            if (newval < _fltMin)
            {
                newval = _fltMin;
            }
            if (newval > _fltMax)
            {
                newval = _fltMax;
            }
            DoChangeValue(newval);
        }
        //'-------------------------------------------------------------------------------------

        #endregion


        #region " Slider Position "


        private Rectangle RectCaption
        {
            get
            {
                // The caption runs from x 0 to PAD pixels before the slider in Edit mode, or
                // before the spinner otherwise, and is narrowed by the glyph width when there is a
                // glyph.
                Rectangle rectCaption = default(Rectangle);

                if (_Mode == SpinSliderDisplayModes.Edit)
                {
                    rectCaption = new Rectangle(0, 0, RectSlider.X - PAD, SPIN_HEIGHT);
                }
                else
                {
                    rectCaption = new Rectangle(0, 0, RectSpinner.X - PAD, SPIN_HEIGHT);
                }


                if (_bmpImage != null)
                {
                    rectCaption.Width -= _bmpImage.Width;
                    if (_CaptionAlignment == CaptionAlignments.Left)
                    {
                        rectCaption.X += _bmpImage.Width;
                    }
                }

                return rectCaption;
            }
        }

        private Rectangle RectSpinner
        {
            get
            {
                Rectangle rectSpinner = default(Rectangle);
                // The spinner sits at the right, left of the unit column. Example: Width 300 with
                // the default widths puts it at 300 - 45 - 61 - 2 = 192, 61 wide. SmallReadout has
                // no unit column, which gives 237.
                if (_Mode == SpinSliderDisplayModes.SmallReadout)
                {
                    rectSpinner = new Rectangle(Width - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
                }
                else
                {
                    rectSpinner = new Rectangle(Width - UnitWidth - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
                }
                return rectSpinner;
            }
        }

        /// <summary>
        /// The middle of the spinner, between the two SPIN_WIDTH step zones. With the spinner at
        /// 192, this is x 202 and 41 pixels wide. A click released here opens the text editor.
        /// </summary>
        private Rectangle RectSpinText
        {
            get
            {
                Rectangle rect = RectSpinner;
                rect.Inflate(-SPIN_WIDTH, 0);
                return rect;
            }
        }
        /// <summary>
        /// The left SPIN_WIDTH pixels of the spinner step the value down.
        /// </summary>
        private Rectangle RectSpinDown
        {
            get
            {
                Rectangle rectSpinner = RectSpinner;
                return new Rectangle(rectSpinner.Left, rectSpinner.Top, SPIN_WIDTH, rectSpinner.Height);
            }
        }

        /// <summary>
        /// The right SPIN_WIDTH pixels of the spinner step the value up.
        /// </summary>
        private Rectangle RectSpinUp
        {
            get
            {
                Rectangle rectSpinner = RectSpinner;
                return new Rectangle(rectSpinner.Right - SPIN_WIDTH, rectSpinner.Top, SPIN_WIDTH, rectSpinner.Height);
            }
        }

        protected Rectangle RectSlider
        {
            get
            {
                int LeftPos = 0;
                // With a caption, the track starts after CaptionWidth. Without one, it starts
                // after the glyph, if any, so a left-aligned glyph and the caption share the
                // caption width.
                if (Text != null && Text.Length > 0)
                {
                    LeftPos = _intCaptionWidth + PAD;
                }
                else if (_bmpImage != null)
                {
                    LeftPos = _bmpImage.Width + PAD;
                }
                // Example: Width 300 with a caption gives x 102 and width 300 - 102 - 45 - 61 - 4
                // = 88, ending at 190, 2 pixels before the spinner at 192.
                return new Rectangle(LeftPos, 0, Width - LeftPos - UnitWidth - _intSpinWidth - 2 * PAD, SPIN_HEIGHT);
            }
        }


        /// <summary>
        /// Changing this does not repaint. Both the unit label position and RectSpinner read it.
        /// </summary>
        public int UnitWidth
        {
            get
            {
                return _intUnitWidth;
            }
            set
            {
                _intUnitWidth = value;
            }
        }

        public bool HideDisabledText
        {
            get
            {
                return _blnHideDisabledText;
            }
            set
            {
                _blnHideDisabledText = value;
            }
        }

        /// <summary>
        /// In stored units. Setting it does not repaint or snap the current value. Snapping happens
        /// on the next DoChangeValue.
        /// </summary>
        public float TicSpace
        {
            get
            {
                return _fltTicSpace;
            }
            set
            {
                _fltTicSpace = value;
            }
        }

        public bool ShowDisabledValue
        {
            get
            {
                return _showDisabledValue;
            }
            set
            {
                _showDisabledValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Maps a value linearly onto the track width less the handle width, so the handle stays
        /// inside the track at Max. A zero range returns the track's left edge.
        /// </summary>
        public int ValueToScreen(float Value)
        {
            Rectangle rect = RectSlider;
            float range = _fltMax - _fltMin;

            //Protect for divide by 0
            if (range == 0)
            {
                return rect.Left;
            }
            // The integer width minus handle width is divided by the float range, so the division
            // is in floating point. Example: track x 102, width 88, a handle assumed 8 wide, range
            // 0..100 and value 50 gives floor(80 / 100 * 50) + 102 = 142.
            return Convert.ToInt32(Math.Floor(((rect.Width - HANDLE_WIDTH) / range * (Value - _fltMin)))) + rect.Left;



        }

        /// <summary>
        /// The inverse of ValueToScreen, clamped to Min..Max. With the same numbers, x 142 gives
        /// (40 / 80) * 100 = 50. A click left of the track gives Min.
        /// </summary>
        public float ScreenToValue(int X)
        {
            Rectangle rect = RectSlider;
            float value = Convert.ToSingle((X - rect.Left) / Convert.ToSingle(rect.Width - HANDLE_WIDTH)) * (_fltMax - _fltMin) + _fltMin;
            if (value < _fltMin)
            {
                value = _fltMin;
            }
            if (value > _fltMax)
            {
                value = _fltMax;
            }
            return value;
        }

        #endregion


        #region " MouseMove "

        /// <summary>
        /// Every move repaints so the handle highlight follows the pointer. The value changes only
        /// during a drag that began inside the track, tracked by _blnInDrawSlider.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouse = e.Location;
            Invalidate();
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && Enabled)
            {
                if (_Mode != SpinSliderDisplayModes.Readout && _Mode != SpinSliderDisplayModes.SmallReadout)
                {
                    if (_blnInDrawSlider)
                    {
                        // Subtracting half the handle width puts the handle's centre, rather than
                        // its left edge, under the cursor.
                        DoChangeValue(ScreenToValue(e.X - HANDLE_WIDTH / 2));
                    }
                }
            }
        }
        /// <summary>
        /// Point.Empty lies above RectHandle's top row at y 1, so clearing the point turns the
        /// highlight off.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _ptMouse = Point.Empty;
            Invalidate();
        }
        /// <summary>
        /// Stops spin auto-repeat when focus leaves the control mid-press.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (_timerClick != null)
            {
                _timerClick.Enabled = false;
            }
            Invalidate();
        }
        /// <summary>
        /// True from a left press inside the track in Edit mode until the next mouse-up.
        /// OnMouseMove only drags while it is set.
        /// </summary>
        private bool _blnInDrawSlider;
        /// <summary>
        /// A left press does one of three things: it starts a drag on the track (Edit mode only),
        /// steps down in the spinner's left zone, or steps up in its right zone. Each path ends by
        /// hiding the text editor. The repeat timer replays this method with the same arguments, so
        /// a held step button keeps stepping from the same point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && Enabled)
            {
                if (_Mode != SpinSliderDisplayModes.Readout && _Mode != SpinSliderDisplayModes.SmallReadout)
                {
                    // Cleared first so that a press outside the track can never continue an
                    // earlier drag.
                    _blnInDrawSlider = false;
                    if (_Mode == SpinSliderDisplayModes.Edit && RectSlider.Contains(e.Location))
                    {
                        _blnInDrawSlider = true;
                        if (SliderMouseDown != null)
                        {
                            SliderMouseDown(this, e);
                        }
                        // The value jumps to the clicked position straight away instead of waiting
                        // for the first move.
                        DoChangeValue(ScreenToValue(e.X - (HANDLE_WIDTH / 2)));
                    }
                    else if (RectSpinner.Contains(e.Location) && e.Button == MouseButtons.Left)
                    {
                        if (RectSpinDown.Contains(e.Location))
                        {

                            float newval = _fltValue;
                            // One spin step is the larger of TicSpace and Increment. Increment is
                            // in display units, so it is multiplied into stored units. For
                            // example, in imperial Height, 0.1 IN * 25.4 = 2.54 mm.
                            if (_fltTicSpace > _fltIncrement)
                            {
                                newval -= _fltTicSpace;
                            }
                            else
                            {
                                newval -= _fltIncrement * _fltScaleFactor;
                            }

                            if (newval < _fltMin)
                            {
                                newval = _fltMin;
                            }
                            // The timer is armed before the change so that repeats continue even
                            // if a Validate handler cancels this step.
                            StartRepeatTimer(e);
                            DoChangeValue(newval);

                        }
                        else if (RectSpinUp.Contains(e.Location))
                        {

                            // Mirror of the down step: TicSpace or Increment times the scale
                            // factor, capped at Max.
                            float newval = _fltValue;
                            if (_fltTicSpace > _fltIncrement)
                            {
                                newval += _fltTicSpace;
                            }
                            else
                            {
                                newval += _fltIncrement * _fltScaleFactor;
                            }

                            if (newval > _fltMax)
                            {
                                newval = _fltMax;
                            }
                            StartRepeatTimer(e);
                            DoChangeValue(newval);
                        }
                    }
                    // Any editable press hides the text editor, including a press in the spinner's
                    // middle, where OnMouseUp may show it again.
                    TextBoxHide();
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clearing the saved press stops the repeat timer from stepping again even if one tick
            // is already queued.
            _argsMouseDown = null;
            _timerClick.Enabled = false;
            base.OnMouseUp(e);
            if (Enabled)
            {
                if (_Mode != SpinSliderDisplayModes.Readout && _Mode != SpinSliderDisplayModes.SmallReadout)
                {
                    if (_blnInDrawSlider)
                    {
                        _blnInDrawSlider = false;
                        if (SliderMouseUp != null)
                        {
                            SliderMouseUp(this, e);
                        }
                        // At the end of a drag, Quantity mode rounds the stored value to a whole
                        // number, which goes through DoChangeValue and can raise Changed.
                        if (UnitMode == UnitModes.Quantity)
                        {
                            float newvalue = Convert.ToSingle(Math.Round(Convert.ToSingle(_fltValue), 0));
                            DoChangeValue(newvalue);
                        }
                    }
                    // When a ContextMenuStrip is set, every mouse-up of any button on an editable
                    // control shows it at the control's bottom-left corner, and the text editor is
                    // never opened.
                    if (ContextMenuStrip != null)
                    {
                        var screenPoint = Parent.PointToScreen(new Point(Left, Bottom));
                        ContextMenuStrip.Show(screenPoint);
                    }
                    else if (RectSpinText.Contains(e.X, e.Y))
                    {
                        // The editor opens only when the button is released over the spinner's
                        // middle text area.
                        TextBoxShow();
                    }
                    else
                    {
                        TextBoxHide();
                    }
                }
            }
        }
        #endregion MouseMove
        #region " Text box "

        /// <summary>
        /// Only hides an editor that already exists and never creates one. Hiding it does not
        /// commit its text here.
        /// </summary>
        protected virtual void TextBoxHide()
        {
            if (_txtEditBox != null)
            {
                _txtEditBox.Visible = false;
            }
        }

        /// <summary>
        /// Creates the inline editor on first use as a child control, then places it over the
        /// spinner text area, fills it with the formatted display value and selects all of it for
        /// overtyping.
        /// </summary>
        private void TextBoxShow()
        {
            if (_txtEditBox == null)
            {
                _txtEditBox = new TextBox();
                _txtEditBox.BackColor = Color.FromArgb(214, 214, 214);
                _txtEditBox.BorderStyle = BorderStyle.None;
                _txtEditBox.Size = new Size(SPIN_WIDTH, 13);
                _txtEditBox.TextAlign = HorizontalAlignment.Center;

                _txtEditBox.Visible = false;
                // Leave and LostFocus both go to the same commit handler. IsTextValueProcessed
                // keeps the second call from committing again.
                _txtEditBox.KeyDown += txtEditBox_KeyDown;
                _txtEditBox.Leave += txtEditBox_Leave;
                _txtEditBox.KeyPress += txtEditBox_KeyPress;
                _txtEditBox.LostFocus += txtEditBox_Leave;
                _txtEditBox.Enter += txtEditBox_Enter;

                Controls.Add(_txtEditBox);
            }
            Rectangle rect = RectSpinText;
            // Shrinking by 1 pixel at the top and bottom fits the borderless box inside the
            // spinner frame. A spinner at x 192 gives an editor at 202, 1, 41 by 13.
            rect.Inflate(0, -1);
            _txtEditBox.Location = rect.Location;
            _txtEditBox.Size = rect.Size;
            _txtEditBox.Text = ScaleValue.ToString(Format);
            _txtEditBox.Visible = true;
            _txtEditBox.SelectAll();
            // Focus raises Enter, which snapshots the current value into _fltOldValue before any
            // edit.
            _txtEditBox.Focus();
            // Cleared last, so the next commit from Return, Leave or LostFocus is processed.
            IsTextValueProcessed = false;
        }

        /// <summary>
        /// Filters keystrokes. An earlier check can mark a key handled, and later checks never
        /// clear that.
        /// </summary>
        private void txtEditBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Allows digits, apostrophe and double quote as feet and inch marks, 'm', 'c' and 'd'
            // in either case for metric suffixes, minus, point, and control keys such as
            // Backspace. Everything else is swallowed.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
            && e.KeyChar != (char)39 && e.KeyChar != (char)34
            && char.ToLowerInvariant(e.KeyChar) != 'm' && char.ToLowerInvariant(e.KeyChar) != 'c'
            && char.ToLowerInvariant(e.KeyChar) != 'd' && e.KeyChar != '-' && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            //If we have selected all of the text then we can do anything
            if (txt.Text.Length == txt.SelectionLength)
            {
                return;
            }


            // A second point is blocked unless the current selection contains the existing one,
            // because that selection is about to be replaced.
            if (e.KeyChar == '.' && !txt.SelectedText.Contains(".") && txt.Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
            // A second minus is blocked anywhere in the text, including when the first is
            // selected, unless all the text is selected.
            if (e.KeyChar == '-' && txt.Text.IndexOf('-') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared by Leave, LostFocus and Return. It hides the editor and then commits once.
        /// </summary>
        private void txtEditBox_Leave(object sender, System.EventArgs e)
        {
            _txtEditBox.Visible = false;
            ProcessTextValue();
        }

        private bool IsTextValueProcessed;
        /// <summary>
        /// Splits the text into a number and an optional unit suffix, rounds the number to Format,
        /// stores it through the unit accessors, widens or clamps against the range, asks Validate
        /// and raises Changed if the value moved. The flag is set only at the end, so an early
        /// return leaves the editor's next Leave free to try again.
        /// </summary>
        private void ProcessTextValue()
        {
            if (IsTextValueProcessed)
            {
                return;
            }

            float v = 0;
            float rounded = 0;
            string text = _txtEditBox.Text.Trim();
            string units = "";

            // Empty or blank text leaves the value untouched.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            //Extract units from the text value
            int i;
            // The first character is always taken as part of the number, so a leading sign or
            // other character is passed on to float.TryParse. After it, digits, minus and point
            // continue the number. Example: "12.5cm" splits into "12.5" and "cm".
            for (i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (i == 0 || c == '-' || c == '.' || char.IsDigit(c))
                {
                    continue;
                }
                break;
            }

            if (i < text.Length)
            {
                units = text.Substring(i);
                text = text.Substring(0, i);
            }

            try
            {
                if (!float.TryParse(text, out v))
                {
                    return;
                }

                // Formatting with Format and parsing back rounds to the shown precision before
                // unit conversion. With Format "0.00", 1.234 becomes 1.23.
                if (!float.TryParse(v.ToString(Format), out rounded))
                {
                    return;
                }
            }
            catch
            {
                Console.WriteLine("Unable to parse text value: {0}, format: {1}", _txtEditBox.Text, Format);
                return;
            }

            //Textbox values have the following units allowed
            //', ", M, CM, DM, MM (all case insensitive). If a number is supplied and no 
            //support units then it is in the units that the control expects.
            if (!string.IsNullOrEmpty(units))
            {
                // Trim and lower-case let "12 CM" match, since the split leaves " CM" as the
                // suffix.
                units = units.Trim().ToLower();
                if (units == "'")
                {
                    // Example: 3 followed by an apostrophe is 3 feet, stored as about 914.4.
                    ValueFT = rounded;
                }
                else if (units == "\"")
                {
                    ValueIN = rounded;
                }
                else if (units == "mm")
                {
                    ValueMM = rounded;
                }
                else if (units == "dm")
                {
                    ValueDM = rounded;
                }
                else if (units == "cm")
                {
                    ValueCM = rounded;
                }
                else if (units == "m")
                {
                    ValueM = rounded;
                }
                else
                {
                    // An unrecognised suffix such as "in" falls back to display units, as if no
                    // suffix had been typed.
                    ScaleValue = rounded;
                }
            }
            else
            {
                ScaleValue = rounded;
            }

            // Widening runs first, so with OverrideMax set, the clamp below only matters when
            // OverrideMax is false.
            DoOverrideMinMax();

            if (_fltValue > _fltMax)
            {
                _fltValue = _fltMax;
            }
            else if (_fltValue < _fltMin)
            {
                _fltValue = _fltMin;
            }
            // The comparison base is the value captured when the editor gained focus, not the
            // value before this call.
            if (Validate != null)
            {
                ValidationEventArgs args = new ValidationEventArgs(_fltOldValue, _fltValue);
                Validate(this, args);
                if (args.Cancel)
                {
                    _fltValue = _fltOldValue;
                }
            }

            if (_fltValue != _fltOldValue)
            {
                Invalidate();
                RaiseChanged();
            }
            // Marks the edit as handled so that the other focus-loss event does nothing.
            IsTextValueProcessed = true;

        }
        /// <summary>
        /// Hides the editor when the control itself loses focus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (_txtEditBox != null)
            {
                _txtEditBox.Visible = false;
            }
        }

        /// <summary>
        /// Return commits. Escape marks the edit as processed before hiding, so the Leave and
        /// LostFocus that follow discard the typed text.
        /// </summary>
        private void txtEditBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtEditBox_Leave(sender, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                IsTextValueProcessed = true;
                _txtEditBox.Visible = false;
            }
        }

        /// <summary>
        /// Snapshot used by ProcessTextValue to detect a change and to undo a cancelled one.
        /// </summary>
        private void txtEditBox_Enter(object sender, System.EventArgs e)
        {
            _fltOldValue = _fltValue;
        }
        #endregion Text box
        #region " Other Methods "
        /// <summary>
        /// The single commit path for drag, wheel, spin and the end-of-drag rounding. It does not
        /// clamp to Min itself, and above Max it caps only a snapped result.
        /// </summary>
        private void DoChangeValue(float NewValue)
        {
            float OldVal = _fltValue;
            _fltValue = NewValue;
            // Snaps to the nearest tic counted from Min, except at exactly Min or Max, so a range
            // that is not a whole number of tics can still reach both ends. Example: Min 0, Max
            // 13, tic 5 turns 11 into 10, and 12.6 rounds to 15, which is capped at 13.
            if (_fltTicSpace > 0)
            {
                if (_fltValue != _fltMin && _fltValue != _fltMax)
                {
                    _fltValue = Convert.ToSingle(Math.Round(((_fltValue - _fltMin) / _fltTicSpace)) * _fltTicSpace) + _fltMin;
                    if (_fltValue > _fltMax)
                    {
                        _fltValue = _fltMax;
                    }
                }
            }

            if (Validate != null)
            {
                // OldValue receives the value held before this call and NewValue receives the
                // snapped candidate. A cancel restores the old value.
                ValidationEventArgs args = new ValidationEventArgs(OldVal, _fltValue);
                Validate(this, args);
                if (args.Cancel)
                {
                    _fltValue = OldVal;
                }
            }


            // Refresh paints at once rather than queueing a paint, so the handle follows the mouse
            // during a drag. Changed is then raised only when the value actually changed.
            this.Refresh();
            if (_fltValue != OldVal)
            {
                RaiseChanged();
            }
        }

        /// <summary>
        /// Handlers receive null rather than an EventArgs instance as the second argument.
        /// </summary>
        protected void RaiseChanged()
        {
            if (Changed != null)
            {
                Changed(this, null);
            }
        }

        /// <summary>
        /// Does nothing when OverrideMax is false. Otherwise it clamps to the hard limits and
        /// widens Min or Max to include the value, raising MaxChanged on each widening.
        /// </summary>
        private void DoOverrideMinMax()
        {
            if (!_blnOverrideMax)
            {
                return;
            }

            if (_fltValue > _fltHardMax)
            {
                _fltValue = _fltHardMax;
            }
            if (_fltValue < _fltHardMin)
            {
                _fltValue = _fltHardMin;
            }

            if (_fltValue > _fltMax)
            {
                // A symmetric range stays symmetric. Example: Min -100, Max 100 and value 150
                // gives -150 to 150. With Min 0, only Max moves, to 150.
                if (_fltMin == -_fltMax)
                {
                    _fltMin = -_fltValue;
                }
                _fltMax = _fltValue;
                if (MaxChanged != null)
                {
                    MaxChanged(this, new EventArgs());
                }
            }
            if (_fltValue < _fltMin)
            {
                if (_fltMin == -_fltMax)
                {
                    _fltMax = -_fltValue;
                }
                _fltMin = _fltValue;
                if (MaxChanged != null)
                {
                    MaxChanged(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Arguments for Validate. Setting Cancel makes both DoChangeValue and ProcessTextValue
        /// restore the previous value.
        /// </summary>
        public class ValidationEventArgs
        {
            private float _oldValue;
            private float _newValue;
            private bool _cancel;

            public ValidationEventArgs(float OldValue, float NewValue)
            {
                _oldValue = OldValue;
                _newValue = NewValue;
                Cancel = false;
            }
            public float OldValue
            {
                get
                {
                    return _oldValue;
                }
            }
            public float NewValue
            {
                get
                {
                    return _newValue;
                }
            }
            public bool Cancel
            {
                get
                {
                    return _cancel;
                }
                set
                {
                    _cancel = value;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Edit draws the slider track. SmallEdit shows only the spinner. Readout and SmallReadout
        /// ignore the wheel and value changes from clicks, and SmallReadout also drops the caption
        /// and unit column.
        /// </summary>
        public enum SpinSliderDisplayModes
        {
            Edit = 0,
            Readout = 1,
            SmallEdit = 2,
            SmallReadout = 3,
            /// <summary>
            /// These aliases share the underlying numbers, so comparisons against Edit also match
            /// Regular and Slider_Edit, and comparisons against SmallEdit also match Value.
            /// </summary>
            Value = SmallEdit,
            Regular = Edit,
            Slider_Edit = Edit
        }
   

        #region " Repeat Timer "
        /// <summary>
        /// The last spin press, replayed by each timer tick. Null means no button is held.
        /// </summary>
        private MouseEventArgs _argsMouseDown;
        private Timer _timerClick;
        /// <summary>
        /// The first repeat comes after 500 ms, and later ones every 200 ms.
        /// </summary>
        private void StartRepeatTimer(MouseEventArgs e)
        {
            _argsMouseDown = e;
            _timerClick.Interval = 500;
            _timerClick.Enabled = true;
        }

        /// <summary>
        /// Replays the saved press, which also raises the control's MouseDown event again.
        /// StartRepeatTimer inside that call resets the interval to 500, so 200 is set afterwards
        /// to keep the faster rate.
        /// </summary>
        private void _timerClick_Tick(object Sender, EventArgs E)
        {
            if (_argsMouseDown != null)
            {
                OnMouseDown(_argsMouseDown);
                _timerClick.Interval = 200;
            }
        }

        #endregion

        /// <summary>
        /// Created on first use by TextBoxShow. Null until the spinner text area has been clicked
        /// once.
        /// </summary>
        private TextBox _txtEditBox;
        /// <summary>
        /// The optional glyph set through Glyph. It shifts the caption and, when there is no
        /// caption, the track.
        /// </summary>
        private Bitmap _bmpImage;
        
    }
}
