using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
	using SYTAREX.UI.Services;
	using SYTAREX.UI.Properties;

	/// <summary>
	/// Spinslider is a combination of a spin box and slider
	/// </summary>
	[DefaultEvent("Changed")]
	public class SpinSlider : Control
	{
		#region Definitions

		/// <summary>
		/// Margin around the text edit box used when the control is in SpinSlider mode.
		/// </summary>
		private const int PAD = 2;
		private const int SPIN_HEIGHT = 15;
		private const int SPIN_WIDTH = 10;

		/// <summary>
		/// Occures when the value is changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Occures when the maximum range value has been changed.
		/// </summary>
		public event EventHandler MaxChanged;

		/// <summary>
		/// Occures when the value changes before the Changed event.
		/// Allows one to validate and cancel a change.
		/// </summary>
		public event ChangeVaidationHandler Validate;

		/// <summary>
		/// Occurs when a mouse down event is received in the slider area.
		/// </summary>
		public event MouseEventHandler SliderMouseDown;

		/// <summary>
		/// Occurs when a mouse up event is received in the slider area.
		/// </summary>
		public event MouseEventHandler SliderMouseUp;

		/// <summary>
		/// Defines how different display modes.  The user can change the mode
		/// between Edit and Readout to force the display to show either a non
		/// interactive readout or a lab box when the user clicks on it.
		/// </summary>
		public enum SpinSliderDisplayModes
		{
			/// <summary>
			/// Control appears as a lable box.  When clicked on it becomes an
			/// editable text box.
			/// </summary>
			Edit = 0,
			/// <summary>
			/// Control appears as a Readout.
			/// </summary>
			Readout = 1,
			/// <summary>
			/// Control appears as a Small readout without the unit label.
			/// </summary>
			SmallReadout = 2,
		};

		/// <summary>
		/// Via the validation event you have the ability to reject a value due to it
		/// being out of range or deciding not the chnae the value for another reason.
		/// </summary>
		public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs cancelEventArgs);

		/// <summary>
		/// Argument passed by the validation event.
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
			/// <summary>
			/// Gets the origninal value prior to the user change.
			/// </summary>
			public float OldValue
			{
				get
				{
					return _oldValue;
				}
			}
			
			/// <summary>
			/// Gets the new value as shown by the user.
			/// </summary>
			public float NewValue
			{
				get
				{
					return _newValue;
				}
			}
			
			/// <summary>
			/// Sets if validation fails and you want the value returned to original value.
			/// </summary>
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

		#endregion Definitions

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SpinSlider()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable 
				| ControlStyles.SupportsTransparentBackColor 
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.OptimizedDoubleBuffer, true);

			//
			// The minimum size is 20 for the slider and 61 for the spin box.
			//
			HANDLE_WIDTH = _imgHandle.Width;
			MinimumSize = new Size(80, SPIN_HEIGHT);
			MaximumSize = new Size(99100, SPIN_HEIGHT);

			//
			// Set default Unit System based on localization
			//
			_unitSystem = UnitsSystem.UseStatic;
			// Runs after the unit system field is set, so the initial format and units follow the
			// static localization.
			UpdateUnitState();
			
			_timerClick = new Timer();
			_timerClick.Tick += new System.EventHandler(_timerClick_Tick);
		}
		
		#region Properties

		/// <summary>
		/// Clean up resources.
		/// </summary>
		protected override void Dispose (bool Disposing)
		{
			// The spin-arrow bitmap is disposed with the control.
			base.Dispose (Disposing);
			if (Disposing && this._bmpArrorUpDown != null)
			{
				this._bmpArrorUpDown.Dispose();
			}
			if (Disposing && this._timerClick != null)
			{
				this._timerClick.Dispose();
				this._imgHandle.Dispose();
			}
		}

		/// <summary>
		/// Gets or sets the image drawn next to the caption.
		/// </summary>
		public Bitmap Glyph
		{
			get
			{
				return this._bmpImage;
			}
			set
			{
				this._bmpImage = value;
				this.Invalidate();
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
		
        /// <summary>
        /// Specifies the different display modes.
        /// </summary>
        public SpinSliderDisplayModes DisplayMode
        {
			get
			{
				return this._Mode;
			}
			set
			{
				this._Mode = value;
				this.Invalidate();
			}
		}

        public CaptionAlignments CaptionAlignment
        {
			get
			{
				return this._CaptionAlignment;
			}
			set
			{
				this._CaptionAlignment = value;
				this.Invalidate();
			}
		}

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
		public int CaptionWidth
        {
			get
			{
				return _intCaptionWidth;
			}
			set
			{
				_intCaptionWidth = value;
				this.Invalidate();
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
				this.Invalidate();
			}
		}
		
        public float Min
        {
			get
			{
				return _fltMin;
			}
			set 
			{
				_fltMin = value;
				// Narrowing Min pulls the value in. A Min below HardMin lowers HardMin, so the
				// hard limits always contain the soft range.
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
        public float HardMin
        {
			get
			{
				return _fltHardMin;
			}
			set
			{
				_fltHardMin = value;
				// Raising HardMin above Min goes through the Min setter, so the value is clamped
				// as well.
				if (_fltHardMin > _fltMin)
				{
					Min = _fltHardMin;
				}
			}
		}
		
        public float HardMax
        {
			get
			{
				return _fltHardMax;
			}
			set
			{
				_fltHardMax = value;
				// Lowering HardMax below Max goes through the Max setter, so the value is clamped
				// as well.
				if (_fltHardMax < _fltMax)
				{
					Max = _fltHardMax;
				}
			}
		}
		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Bindable(true)]
        public override string Text
        {
            get;set;
		}
		
        public int ValueInt
        {
			get
			{
				return Convert.ToInt32(_fltValue);
			}
		}
		
		/// <summary>
		/// Gets or sets the units label displayed to the right of the control.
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
				this.Invalidate();
			}
		}
		
        public float ScaleValue
        {
			get
			{
				if (_UnitMode == UnitModes.Temperature)
				{
					// The stored value is in Celsius for temperature. The Fahrenheit display uses
					// F = C*1.8+32, for example 100 gives 212. The scale factor is not used in
					// this branch.
					if (_unitSystem == UnitsSystem.Imperial || _unitSystem == UnitsSystem.UseStatic && StaticLocalization.UnitSystem == UnitsSystem.Imperial)
					{
						return (_fltValue * 1.8f + 32);
					}
				}
				// The stored value is in base units, mm for distance. Imperial distance divides by
				// 25.4, so 254 mm shows as 10 IN.
				return _fltValue / _fltScaleFactor;
			}
			set
			{
				if (_UnitMode == UnitModes.Temperature)
				{
					if (_unitSystem == UnitsSystem.Imperial || _unitSystem == UnitsSystem.UseStatic && StaticLocalization.UnitSystem == UnitsSystem.Imperial)
					{
						// Inverse of the getter, C = (F-32)*5/9. For example, 212 gives 100.
						_fltValue = (value - 32) * 0.5555556f;
						return;
					}
				}
				_fltValue = value * _fltScaleFactor;
			}
		}
		
		/// <summary>
		/// Gets or sets the units mode, which defines which units to display, as well as
		/// how to convert the value to and from screen to database display.  The value
		/// itself is always maintained in mm.
		/// </summary>
        public UnitModes UnitMode
        {
			get
			{
				return _UnitMode;
			}
			set
			{
				_UnitMode = value;
				
				//
				// Update scale factor, format, increment, and units based on the mode.
				//
				UpdateUnitState();
			}
		}
		
		/// <summary>
		/// Gets or sets the unit system, which defines how to convert mm values to
		/// in, ft, etc. If not explicitly forced then uses the static localization
		/// settings.
		/// </summary>
        public UnitsSystem UnitSystem
        {
			get
			{
				if (_unitSystem == UnitsSystem.UseStatic)
				{
					return StaticLocalization.UnitSystem;
				}
				return _unitSystem;
			}
			set
			{
			}
		}
		
        public void UpdateUnitState()
        {
			//
            // Update scale factor, format, increment, and units based on the mode.
			//
			if (_UnitMode == UnitModes.Distance)
			{
				if (UnitSystem == UnitsSystem.Imperial)
				{
					_fltScaleFactor = 25.4f;
					Format = "0.00";
					_fltIncrement = 0.1f;
					_strUnits = "IN";
				}
				else
				{
					_fltScaleFactor = 1f;
					Format = "0.00";
					_fltIncrement = 1f;
					_strUnits = "mm";
				}
			}
			else if (_UnitMode == UnitModes.Velocity)
			{
				if (UnitSystem == UnitsSystem.Imperial)
				{
					_fltScaleFactor = 25.4f;
					Format = "0.000";
					_fltIncrement = 0.1f;
					_strUnits = "IN/µs";
				}
				else
				{
					_fltScaleFactor = 1f;
					Format = "0.000";
					_fltIncrement = 0.1f;
					_strUnits = "mm/µs";
				}
			}
			else if (_UnitMode == UnitModes.Quantity)
			{
				_fltScaleFactor = 1;
				Format = "0";
				_fltIncrement = 1;
				_strUnits = "";
			}
			else if (_UnitMode == UnitModes.Angle)
			{
				_fltScaleFactor = 1;
				Format = "0.00";
				_fltIncrement = 1;
				_strUnits = "°";
			}
			else if (_UnitMode == UnitModes.Frequency)
			{
				_fltScaleFactor = 1;
				Format = "0.00";
				_fltIncrement = 0.1f;
				_strUnits = "MHz";
			}
			else if (_UnitMode == UnitModes.Time)
			{
				_fltScaleFactor = 1;
				Format = "0";
				_fltIncrement = 1;
				_strUnits = "µs";
			}
			else if (_UnitMode == UnitModes.Percent)
			{
				_fltScaleFactor = 1;
				Format = "0.00";
				_fltIncrement = 1;
				_strUnits = "%";
				// Percent is the only mode that resets the range, to 0..100.
				_fltMin = 0f;
				_fltMax = 100f;
			}
			else if (_UnitMode == UnitModes.Temperature)
			{
				if (UnitSystem == UnitsSystem.Imperial)
				{
					// The factor turns a Fahrenheit step into Celsius, but the Fahrenheit conversion
					// in ScaleValue returns before the factor is used.
					_fltScaleFactor = 0.5555556f;
					Format = "0.0";
					_fltIncrement = 0.1f;
					_strUnits = "°F";
				}
				else
				{
					_fltScaleFactor = 1f;
					Format = "0.0";
					_fltIncrement = 0.1f;
					_strUnits = "°C";
				}
			}
			Invalidate();
		}
		
		/// <summary>
		/// The value plays a central role in the control.  As the user makes changes
		/// the value changes.  If the value exceeds the current range, the min and max
		/// properties are adjusted automatically.
		/// </summary>
		[Category("Data"), Description("Specifies the value.")]
		public float Value
		{
			get
			{
				return _fltValue;
			}
			set
			{
				_fltValue = value;
				// The range is widened before clamping. With OverrideMax on, a value past Max
				// grows Max instead of being cut back.
				DoOverrideMinMax();
				ValidateProperties();
				Invalidate();
			}
		}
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
				return _fltValue / 1000f;
			}
			set
			{
				_fltValue = value * 1000f;
				Invalidate();
			}
		}
		
        [Browsable(false)]
        public float ValueCM
        {
			get
			{
				return _fltValue / 10f;
			}
			set
			{
				_fltValue = value * 10f;
				Invalidate();
			}
		}
		
        [Browsable(false)]
        public float ValueDM
        {
			get
			{
				return _fltValue / 100f;
			}
			set
			{
				_fltValue = value * 100f;
				Invalidate();
			}
		}
		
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
		
        [Browsable(false)]
        public float ValueFT
        {
			get
			{
				return _fltValue * 0.0032808400f;
			}
			set
			{
				_fltValue = value / 0.0032808400f;
				Invalidate();
			}
		}
		#endregion Properties
		
		#region Method Overloading
		
        protected override void OnPaint(PaintEventArgs PaintEventArgs)
		{
			var graphics = PaintEventArgs.Graphics;

			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			var rect = RectSlider;
			var rectSpin = RectSpinner;

			if (_bmpImage != null)
			{
				var x = 0;
				if (_CaptionAlignment == CaptionAlignments.Right)
				{
					if (this._Mode == SpinSliderDisplayModes.Edit)
					{
						x = rect.X - _bmpImage.Width - PAD;
					}
					else
					{
						x = rectSpin.X - _bmpImage.Width - PAD;
					}
				}
				if (Enabled)
				{
					graphics.DrawImage(_bmpImage, x, 0);
				}
				else
				{
					ControlPaint.DrawImageDisabled(graphics, _bmpImage, x, 0, Color.Gray);
				}
			}

			if (this._Mode != SpinSliderDisplayModes.SmallReadout)
			{
				var rcText = RectCaption;
				using(var sf = new StringFormat())
				{
					if (this._CaptionAlignment == CaptionAlignments.Left)
					{
						sf.Alignment = StringAlignment.Near;
					}
					else
					{
						sf.Alignment = StringAlignment.Far;
					}

					if (Enabled)
					{
						graphics.DrawString(Text, Font, Brushes.Black, rcText, sf);
						graphics.DrawString(_strUnits, Font, Brushes.Black, Width - UnitWidth, 0);
					}
					else
					{
						graphics.DrawString(Text, Font, Brushes.DimGray, rcText, sf);
						graphics.DrawString(_strUnits, Font, Brushes.DimGray, Width - UnitWidth, 0);
					}
				}
			}

			if (this._Mode == SpinSliderDisplayModes.Edit)
			{
				var xPos = ValueToScreen(_fltValue);

				if (_fltTicSpace > 0)
				{
					using(var LightBrush = new Pen(Color.DimGray))
					{
						for (var Pos = _fltMin; Pos <= _fltMax; Pos = Pos + _fltTicSpace)
						{
							// The offset lines the tick up with the centre of the handle image
							// drawn at the same x.
							var xTic = ValueToScreen(Pos) + 4 - 1 + 0.5f;
							graphics.DrawLine(
                                LightBrush,
								xTic, 
								rect.Top + 2,
								xTic, 
								rect.Bottom - 2 - 2);
						}
					}
				}
				if (!Enabled)
				{
					xPos = rect.Left + 3;
					graphics.DrawBox(new Rectangle(rect.Left, 4, rect.Width - 1, 5),
                        Color.LightGray, Color.DimGray, 3, 1F);
				}
				else
				{
					// The track left of the handle is filled lighter to show the current value.
					// The part to the right is drawn darker.
					graphics.DrawBox(new Rectangle(rect.Left, 4, xPos - rect.Left + 2, 5), 
                        Color.LightGray, Color.DimGray, 3, 1F);
					graphics.DrawBox(new Rectangle(xPos, 4, rect.Right - xPos - 1, 5), 
                        Color.SlateGray, Color.DimGray, 3, 1F);
				}
				if (Enabled)
				{
					graphics.DrawImage(_imgHandle, xPos, 1);
				}
			}

			graphics.DrawBox(rectSpin, Color.Gainsboro, Color.DimGray, 7, 1F);

		    if (Enabled && _Mode == SpinSliderDisplayModes.Edit)
		    {
		        graphics.DrawImage(_bmpArrorUpDown,
		                           new Rectangle(rectSpin.Left + 3, rectSpin.Top + 7, 7, 4),
		                           new Rectangle(0, 0, 7, 4),
		                           GraphicsUnit.Pixel);
		        
                graphics.DrawImage(_bmpArrorUpDown,
		            new Rectangle(rectSpin.Right - SPIN_WIDTH, rectSpin.Top + 4, 7, 4),
		            new Rectangle(0, 4, 7, 4),
		            GraphicsUnit.Pixel);
		    }

		    using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				if (Enabled || !_blnHideDisabledText)
				{
					graphics.DrawString(ScaleValue.ToString(Format), Font, Brushes.Black, rectSpin, sf);
				}
			}
		}
		
		protected override void OnMouseWheel(MouseEventArgs e)
        {
			base.OnMouseWheel (e);
			if (_Mode == SpinSliderDisplayModes.Readout || _Mode == SpinSliderDisplayModes.SmallReadout)
			{
				return;
			}
			// One wheel notch is a Delta of 120. Integer division drops partial notches, so a
			// Delta below 120 moves nothing. Scrolling up lowers the value.
			var delta = _fltValue - (float)(_fltIncrement * (e.Delta / 120) * _fltScaleFactor);
			if (delta < _fltMin)
			{
				delta = _fltMin;
			}
			if (delta > _fltMax)
			{
				delta = _fltMax;
			}
			DoChangeValue(delta);
		}
		
		/// <summary>
		/// returns the area the text caption occupies and will be drawn into.
		/// </summary>
		private Rectangle RectCaption
		{
			get
			{
				Rectangle R;
				if (_Mode == SpinSliderDisplayModes.Edit)
				{
					R = new Rectangle(0, 0, RectSlider.X - PAD, SPIN_HEIGHT);
				}
				else
				{
					R = new Rectangle(0, 0, RectSpinner.X - PAD, SPIN_HEIGHT);
				}
				if (_bmpImage != null)
				{
					// The glyph takes space from the caption. With left alignment the caption also
					// moves right past the glyph.
					R.Width = R.Width - _bmpImage.Width;
					if (_CaptionAlignment == CaptionAlignments.Left)
					{
						R.X = R.X + _bmpImage.Width;
					}
				}
				return R;
			}
		}
		
		/// <summary>
		/// Get the whole area occupied by the spin buttons and text box.
		/// </summary>
		private Rectangle RectSpinner
		{
			get
			{
				if (_Mode == SpinSliderDisplayModes.SmallReadout)
				{
					return new Rectangle(Width - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
				}
				// The spinner sits just left of the unit label. SmallReadout has no label, so the
				// spinner moves to the right edge.
				return new Rectangle(Width - UnitWidth - _intSpinWidth - PAD, 0, _intSpinWidth, SPIN_HEIGHT);
			}
		}

private Rectangle RectSpinText
{
	get 
	{
		var R = RectSpinner;
		R.Inflate(-10, 0);
		return R;
	}
}
		/// <summary>
		/// Get the up/down spin buttons area.
		/// </summary>
		private Rectangle RectSpinDown
		{
			get 
			{
				var R = this.RectSpinner;
				return new Rectangle(R.Left, R.Top, SPIN_WIDTH, R.Height);
			}
		}

		/// <summary>
		/// Get the up/down spin buttons area.
		/// </summary>
		private Rectangle RectSpinUp
		{
			get 
			{
				var R = this.RectSpinner;
				return new Rectangle(R.Right - SPIN_WIDTH, R.Top, SPIN_WIDTH, R.Height);
			}
		}

		/// <summary>
		/// Returns a rectangle that correspoinds to where the slider
		/// should be drawn.  Base it on how wide the caption is.
		/// </summary>
		protected Rectangle RectSlider
		{
			get
			{
				var x = 0;
				if (Text != null && Text.Length > 0)
				{
					// With a caption, the slider starts after the fixed CaptionWidth. Otherwise it
					// starts after the glyph alone.
					x = CaptionWidth + PAD;
				}
				else if (_bmpImage != null)
				{
					x = _bmpImage.Width + PAD;
				}
				return new Rectangle(
                    x, 0, Width - x - UnitWidth - _intSpinWidth - 4, SPIN_HEIGHT);
			}
		}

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
		/// <summary>
		/// Get and set flag to hide to text value when in disabled mode.  Good when you have
		/// multiple controls and you don't want to see the values unless you are working
		/// with the control.
		/// </summary>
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
		/// Specifies tic spacing.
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
public int ValueToScreen(float Value)
{
	float delta;
    Rectangle r;
    
    r = RectSlider;
    delta = _fltMax - _fltMin;
    // An empty range puts every value at the left edge and avoids dividing by zero.
    if (delta == 0)
    {
        return r.Left;
    }
    else
    {
        // HANDLE_WIDTH is taken off the track width so the handle image, drawn from xPos, stays
        // inside the slider at Max. The division is done in float, so a narrow track still maps
        // correctly.
        return (int)System.Math.Floor((double)(((r.Width - HANDLE_WIDTH) / delta) * (Value - _fltMin))) + r.Left;
    }
}

public float ScreenToValue(int X)
{
	Rectangle r;
	float v;
	
	r = this.RectSlider;
	// Inverse of ValueToScreen, clamped to Min and Max so a drag past either end pins the value.
	v = (float)((((float)(X - r.Left) / (float)(r.Width - HANDLE_WIDTH)) * (_fltMax - _fltMin)) + _fltMin);
	
	if (v < _fltMin)
	{
		v = _fltMin;
	}
	if (v > _fltMax)
	{
		v = _fltMax;
	}
	
	return v;
}

protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			//
			// Mouse over control.
			//
			_ptMouse = e.Location;

			Invalidate();

			//
			// If not doing download but doing drop menu work.
			//
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left 
                || !Enabled 
                || _Mode == SpinSliderDisplayModes.Readout 
                || _Mode == SpinSliderDisplayModes.SmallReadout)
            {
                return;
            }

			if (_blnInDrawSlider)
            {
                // The handle is centred on the cursor by shifting X back half a handle width.
                DoChangeValue(ScreenToValue(e.X - (HANDLE_WIDTH / 2)));
            }
		}

        protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_ptMouse = Point.Empty;
			Invalidate();
		}

        protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (_timerClick != null)
            {
                _timerClick.Enabled = false;
            }
			Invalidate();
		}

        protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left || !Enabled)
            {	
                return;
            }
			if (_Mode == SpinSliderDisplayModes.Readout 
                || _Mode == SpinSliderDisplayModes.SmallReadout)
            {
                return;
            }

			// This is reset on every press, so a drag only continues if the press began inside the
			// slider.
			_blnInDrawSlider = false;
			var rect = RectSlider;
			if (rect.Contains(e.Location))
			{
				_blnInDrawSlider = true;
				if (SliderMouseDown != null)
                {
                    SliderMouseDown(this, e);
                }
				// A press on the track jumps the value straight to the cursor and starts a drag
				// that OnMouseMove continues while _blnInDrawSlider is set.
				DoChangeValue(ScreenToValue(e.X - HANDLE_WIDTH / 2));
			}
			else
			{
				var rectSpin = RectSpinner;
				if (rectSpin.Contains(e.Location))
				{
					if (e.Button == MouseButtons.Left) 
					{
                        //
						// mouse down arrow buttons.
						//
						if (RectSpinDown.Contains(e.Location))
						{
							var tmp = _fltValue;
							// When ticks are wider than the increment, one spin click moves a
							// whole tick, so it is not undone by snapping in DoChangeValue. The
							// increment is in display units, so it is scaled to the stored units.
							if (_fltTicSpace > this._fltIncrement)
							{
								tmp = tmp - _fltTicSpace;
							}
							else
							{
								tmp = tmp - _fltIncrement * _fltScaleFactor;
							}
							if (tmp < _fltMin)
							{
								tmp = _fltMin;
							}
							// The timer is started before the change. Each tick replays this
							// mouse-down at a faster interval until mouse-up clears the saved
							// args.
							StartRepeatTimer(e);
							DoChangeValue(tmp);
						}
						else if (RectSpinUp.Contains(e.Location))
						{
							float tmp = _fltValue;
							if (_fltTicSpace > _fltIncrement)
							{
								tmp = tmp + _fltTicSpace;
							}
							else
							{
								tmp = tmp + _fltIncrement * _fltScaleFactor;
							}
							if (tmp > _fltMax)
							{
								tmp = _fltMax;
							}
							StartRepeatTimer(e);
							DoChangeValue(tmp);
						}
					}
				}
			}
			// Any press outside the text area closes an open edit box. Hiding it triggers the
			// Leave processing.
			TextBoxHide();
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Clearing the saved args stops the repeat even if a tick is already queued.
			_argsMouseDown = null;
			_timerClick.Enabled = false;
            if (!Enabled || _Mode == SpinSliderDisplayModes.Readout 
                || _Mode == SpinSliderDisplayModes.SmallReadout)
            {
                return;
            }
            if (_blnInDrawSlider)
            {
                _blnInDrawSlider = false;
                if (SliderMouseUp != null)
                {
                    SliderMouseUp(this, e);
                }
            }

			// When a context menu is attached, releasing the mouse opens it below the control
			// instead of the edit box.
			if (ContextMenuStrip != null)
            {
                var p = Parent.PointToScreen(new Point(Left, Bottom));
                ContextMenuStrip.Show(p);
            }
			else
            {
                // Only a click on the number between the two spin buttons opens the edit box.
                // RectSpinText is the spinner shrunk 10 px on each side.
                if (RectSpinText.Contains(e.Location))
                {
                    TextBoxShow();
                }
                else
                {
                    TextBoxHide();
                }
            }
		}

		protected virtual void TextBoxHide()
		{
			if (_txtEditBox != null)
            {
                _txtEditBox.Visible = false;
            }
		}
		private void TextBoxShow()
		{
            //
			// Dynamic creation of edit box to save on memory if its not used.
			//
			if (_txtEditBox == null)
			{
				_txtEditBox = new System.Windows.Forms.TextBox();
				_txtEditBox.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
				_txtEditBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
				_txtEditBox.Size = new System.Drawing.Size(SPIN_WIDTH, 13);
				_txtEditBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				_txtEditBox.Visible = false;
				_txtEditBox.KeyDown += txtEditBox_KeyDown;
				_txtEditBox.Leave += new System.EventHandler(txtEditBox_Leave);
				_txtEditBox.KeyPress += new KeyPressEventHandler(txtEditBox_KeyPress);
				_txtEditBox.LostFocus += txtEditBox_Leave;
				_txtEditBox.Enter += txtEditBox_Enter;
				Controls.Add(_txtEditBox);
			}

			//
			// Position edit box over the current value in the spin box area.
			// Do in transform since the text is formated by screen pixels
			// and not control pixels.
			//
			var rect = RectSpinText;
			rect.Inflate(0, -1);
			_txtEditBox.Location = rect.Location;
			_txtEditBox.Size = rect.Size;
			// The box opens with the formatted display value, fully selected, so typing replaces
			// it.
			_txtEditBox.Text = ScaleValue.ToString(Format);
			_txtEditBox.Visible = true;

			_txtEditBox.SelectAll();
			_txtEditBox.Focus();
			// Reset so that the next Leave or Return processes this edit.
			IsTextValueProcessed = false;
		}
		
		private void txtEditBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			var txt = (TextBox)sender;
			// Besides digits, sign and point, only the characters used by the unit suffixes are
			// let through: ' for feet, " for inches, and m, d and c for mm, dm, cm and m.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
			    // foot inch mm dm cm m
			    e.KeyChar != '\'' && e.KeyChar != '"' && char.ToLowerInvariant(e.KeyChar) != 'm' &&
                char.ToLowerInvariant(e.KeyChar) != 'c' && char.ToLowerInvariant(e.KeyChar) != 'd' &&
			    e.KeyChar != '-' && e.KeyChar != '.')
			{
				e.Handled = true;
			}

			// When the whole text is selected, typing replaces it, so the duplicate '.' and '-'
			// checks below do not apply.
			if (txt.Text.Length == txt.SelectionLength)
			{
				return; // All text will be deleted
			}

			// A second '.' is refused unless the selection being replaced already holds the
			// existing one.
			if (e.KeyChar == '.' & !txt.SelectedText.Contains(".")
                && txt.Text.IndexOf('.') > -1)
			{
				e.Handled = true;
			}

			if (e.KeyChar == '-' && txt.Text.IndexOf('-') > -1)
			{
				e.Handled = true;
			}
		}
		private void txtEditBox_Leave(object sender, EventArgs e)
		{
			_txtEditBox.Visible = false;
			ProcessTextValue();
		}
		private void ProcessTextValue()
		{
			// Both Leave and LostFocus are wired to the same handler, and Return calls it too.
			// This guard makes the later calls do nothing.
			if (IsTextValueProcessed)
            {
                return;
            }
			float dValue = 0;
			float fltValue = 0;

			//
			// Process string...
			// Does it have tic marks and what not...?
			//
			string strValue = _txtEditBox.Text.Trim();
			string strExt = "";

			if (string.IsNullOrEmpty(strValue))
			{ 
				return;
			}

			int i;
			for (i = 0; i<strValue.Length; i++)
			{
				char c = strValue[i];
				
				// The first character is always kept as part of the number, so a leading sign or
				// digit is never taken as a unit suffix. Scanning stops at the first character
				// that is not a digit, '-' or '.'.
				if (i != 0 && c != '-' && c != '.' && ! Char.IsDigit(c))
				{
					break;
				}
			}
			if (i < strValue.Length)
			{
				strExt = strValue.Substring(i);
				strValue = strValue.Substring(0, i);
			}
			//
			// Format the value to the corect string format and convert back to value
			//
			try 
			{
				if (! float.TryParse(strValue, out fltValue))
				{
					return;
				}
				// Round-tripping through Format rounds the typed number to the displayed precision
				// before it is stored. Example: with Format "0.00", "1.2345" becomes 1.23.
				if (! float.TryParse(fltValue.ToString(Format), out dValue))
				{
					return;
				}
			}
			catch (Exception) 
			{
				Console.WriteLine("Unable to parse text value: {0}, format: {1}", _txtEditBox.Text, Format);
				return;
			}
			
			//
			// Check for Units...loads of fun
			//
			if (!string.IsNullOrEmpty(strExt))
			{
				strExt = strExt.Trim().ToLower();
				// The suffix is compared after trimming and lower-casing, so "MM" and " mm" both
				// set millimetres. An unknown suffix falls back to the display units.
				if (strExt == "'")
				{
					ValueFT = dValue;
				}
				else if (strExt == "\"")
				{
					ValueIN = dValue;
				}
				else if (strExt == "mm")
				{
					ValueMM = dValue;
				}
				else if (strExt == "dm")
				{
					ValueDM = dValue;
				}
				else if (strExt == "cm")
				{
					ValueCM = dValue;
				}
				else if (strExt == "m")
				{
					ValueM = dValue;
				}
				else
				{
					ScaleValue = dValue;
				}
			}
			else
			{
				ScaleValue = dValue;
			}
			//
			// To to and set max and mins for the screen don't do it on every change
			// in the algorythm below.
			//
			DoOverrideMinMax();
			


			if (_fltValue > _fltMax)
			{
				_fltValue = _fltMax;
			}
			else if (_fltValue<_fltMin)
			{
				_fltValue = _fltMin;
			}
			//
			// Check for a change and validate the change.
			//
            if (Validate != null)
			{
				// The old value is the one captured when the edit box gained focus, so a cancel
				// restores the value from before the whole edit.
				var ce = new ValidationEventArgs(_fltOldValue, _fltValue);
				Validate(this, ce);
				if (ce.Cancel)
				{
					_fltValue = _fltOldValue;
				}
			}
			Invalidate();
			if (Changed != null)
            {
                Changed(this, null);
            }
			// Set last, so an early return on empty or unparsable text leaves the flag false. The
			// Leave and LostFocus handlers can both call this, and the flag keeps a completed edit
			// from being applied twice.
			IsTextValueProcessed = true;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if (_txtEditBox != null)
			{
				_txtEditBox.Visible = false;
			}
		}

		private void txtEditBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Return commits the text the same way losing focus does.
				txtEditBox_Leave(sender, null);
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Escape only hides the box. The text is not processed, so the value is left as it
				// was.
				IsTextValueProcessed = true;
				_txtEditBox.Visible = false;
			}
		}
		private void txtEditBox_Enter(object sender, EventArgs e)
		{
			// Captured on focus so that a validation cancel in ProcessTextValue can restore the
			// pre-edit value.
			_fltOldValue = _fltValue;
		}

		private void DoChangeValue(float newValue)
		{
			var oldValue = _fltValue;
			_fltValue = newValue;
			
			if (_fltTicSpace > 0 && _fltValue != _fltMin && _fltValue != _fltMax)
			{
				// Snaps to the nearest tick counted from Min, not from zero. Example: Min 5,
				// TicSpace 10, value 23 gives round(1.8)=2, so 2*10+5 = 25. Values exactly at Min
				// or Max are left unsnapped so the ends of the range stay reachable even when the
				// range is not a whole number of ticks.
				_fltValue = (float)(System.Math.Round(((_fltValue - _fltMin) / _fltTicSpace)) * _fltTicSpace) 
                    + _fltMin;    
				if (_fltValue > _fltMax)
				{
					_fltValue = _fltMax;
				}
			}
			//
			// Check for a change and validate the change.
			//
            if (Validate != null)
			{
				// Validation sees the value after snapping, and a cancel restores the value from
				// before this call, not the snapped one.
				var e = new ValidationEventArgs(oldValue, _fltValue);
				Validate(this, e);
				if (e.Cancel)
				{
					_fltValue = oldValue;
				}
			}

			// Refresh paints synchronously, so the slider is redrawn before Changed handlers run,
			// which matters while dragging.
			Refresh();
			if (Changed != null && _fltValue != oldValue)
            {
                Changed(this, null);
            }
		}

		/// <summary>
		/// Complex routine that checks if the changed value caused the max value to
		/// be exceeded.  If it did then increase the max property value.  The user
		/// will never get an error when exceeding the max range while typing.  Usefull
		/// in situations where you can't predict the required range and don't need
		/// to constrain the user and you don't want to ruin the screen space by
		/// having two fields (min,max).
		/// </summary>
		private void DoOverrideMinMax()
		{
			// With OverrideMax off, out-of-range values are left for the caller to clamp to Min
			// and Max instead of widening the range.
			if (!_blnOverrideMax)
            {
                return;
            }

			//
			// Check if value is out of the hard limits.
			//
			if (_fltValue > _fltHardMax)
			{
				_fltValue = _fltHardMax;
			}
			if (_fltValue < this._fltHardMin)
			{
				_fltValue = _fltHardMin;
			}

			//
			// Override Max if exceeds new min.
			//
			if (_fltValue > _fltMax)
			{
				// A range that is symmetric about zero stays symmetric when it grows. Example: Min
				// -100, Max 100, value 150 gives Min -150 and Max 150. An asymmetric range only
				// moves the exceeded end.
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
			//
			// Override Min if exceeds new min.
			//
			if (_fltValue < _fltMin)
			{
				if (_fltMin == -_fltMax)
				{
					_fltMax = -_fltValue;
				}
					
				_fltMin = _fltValue;
				// MaxChanged is raised for a change of either end of the range, not only Max.
				if (MaxChanged != null)
				{
					MaxChanged(this, new EventArgs());
				}
			}
		}

		#endregion Method Overloading
		
        private void StartRepeatTimer(MouseEventArgs mouseEventArgs)
		{
			_argsMouseDown = mouseEventArgs;
			_timerClick.Interval = 500;
			_timerClick.Enabled = true;
		}

        private void _timerClick_Tick(object Sender, EventArgs E)
		{
			if (_argsMouseDown != null)
			{
				OnMouseDown(_argsMouseDown);
				_timerClick.Interval = 200;
			}
		}
		
		#region Variables

		private bool _blnOverrideMax = true;
		private bool _blnHideDisabledText;
		private int _intCaptionWidth = 100;
		private int _intUnitWidth = 45;
		private int _intSpinWidth = 61;
		//
		// Hard limits
		//
		private float _fltMin = -0;
		private float _fltMax = 100f;
		private float _fltHardMax = (float)10e6;
		private float _fltHardMin = (float)-10e6;

		protected float _fltValue;
		private float _fltOldValue;
		private float _fltIncrement = 1;
		private float _fltTicSpace;
		private float _fltScaleFactor = 1;
		private string _strFormat = "0.0";
		private string _strUnits;
		private SpinSliderDisplayModes _Mode;
		private CaptionAlignments _CaptionAlignment;
		private Bitmap _bmpArrorUpDown = Resources.ArrowUpDown1;
		private readonly Image _imgHandle = Resources.MetalSliderHandle4;
		private int HANDLE_WIDTH = 4;

		private UnitModes _UnitMode = UnitModes.Custom;
		private bool IsTextValueProcessed = false;

		/// <summary>
		/// Last mouse position over the control.
		/// </summary>
		protected Point _ptMouse = new Point();
		/// <summary>
		/// Used to repeat events while the mouse is down for spin buttons
		/// </summary>
		private MouseEventArgs _argsMouseDown;
		private Timer _timerClick;

		/// <summary>
		/// Created on demand.
		/// </summary>
		private TextBox _txtEditBox;
		
		private Bitmap _bmpImage;
		private bool _blnInDrawSlider;

		private UnitsSystem _unitSystem;

		#endregion Variables		
	}
}
