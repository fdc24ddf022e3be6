/*
 * Shows a 16 by 16 bulb that lights while hovered and opens a popup list of captioned,
 * unit-formatted values. The list opens after one second of hovering or at once on a mouse press.
 * ActivateBulb creates the InfoTipList content and its Popup on first use, raises PopupOpening so
 * the owner can refill the list through Clear and AddItem, then lays out and shows the popup
 * either below the bulb or right-aligned to it. Closing the popup turns the bulb off again.
 * InfoTipItem stores each value in metric base units and converts it to the display scale, format
 * and unit text chosen by UpdateUnitState.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Popups
{
    // Help marker (bulb) that displays a list of data
    // Bound to a popup on mouse over.
    [DefaultEvent("PopupOpening")]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Popups\InfoTip\Toolbox.png")]
    public class InfoTip : Control
    {
        public delegate void TipOpeningDelegate(InfoTip sender);
        /// <summary>
        /// Raised after the content list exists and before layout and display, so handlers can call
        /// Clear and AddItem and have the items shown.
        /// </summary>
        public event TipOpeningDelegate PopupOpening;

        /// <summary>
        /// True while hovered or while the popup is opening; OnPaint also shows the lit image
        /// whenever the popup is visible.
        /// </summary>
        private bool _blnBulbLit = false;
        private Popup _popupInfoTip;
        private InfoTipList _contentInfoTip;
        private Timer timer;
        private CaptionAlignments _dropAlignment;

        public InfoTip()
        {
            timer = new System.Windows.Forms.Timer();
            // One second of continuous hover opens the popup; leaving earlier disables the timer
            // before it ticks.
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);

            // Setting MinimumSize and MaximumSize to the same size fixes the control at the 16 by
            // 16 bulb image size.
            Size = MinimumSize = MaximumSize = new Size(16, 16);

            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public CaptionAlignments DropAlignment {
            get { return _dropAlignment; }
            set { _dropAlignment = value; }
        }

        private void PopupClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs when the popup closes, by auto-close or otherwise, so the bulb returns to its
            // off image.
            _blnBulbLit = false;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image TipImage;

            if (_blnBulbLit || (_popupInfoTip != null && _popupInfoTip.Visible))
            {
                TipImage = Properties.Resources.BulbOn;
            }
            else
            {
                TipImage = Properties.Resources.BulbOff;
            }

            // The image is drawn at its own size from the top-left corner, with no scaling to the
            // control.
            e.Graphics.DrawImage(TipImage, 0, 0);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            _blnBulbLit = true;
            // Hovering lights the bulb at once and starts the one second countdown to opening the
            // popup.
            timer.Enabled = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            timer.Enabled = false;
            _blnBulbLit = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A press opens the popup immediately without waiting for the timer.
            ActivateBulb();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            ActivateBulb();
        }

        private void ActivateBulb()
        {
            // Create content - Reuse content from previous tip

            if (_popupInfoTip==null)
            {
                // Content and popup are built only on first activation and reused afterwards, so
                // items persist between openings until Clear is called.
                _contentInfoTip = new InfoTipList();
                _contentInfoTip.Size = new Size(300, 300);
                
                _popupInfoTip = new Popup(_contentInfoTip);
                // FocusOnOpen and AutoClose are set on the popup, and Closed is wired so that
                // closing the popup relights nothing.
                _popupInfoTip.FocusOnOpen = true;
                _popupInfoTip.AutoClose = true;
                _popupInfoTip.Closed += new ToolStripDropDownClosedEventHandler(PopupClosed);
            }
            
            _blnBulbLit = true;
            // Stopping the timer keeps a continued hover from reopening the popup every second.
            timer.Enabled = false;
            this.Invalidate();

            if (PopupOpening != null)
            {
                PopupOpening(this);
            }

            ShowTooltip();
        }

        public void AddItem(string Caption, float Value, UnitModes Units, UnitsSystems System = UnitsSystems.Metric, System.Drawing.Bitmap Image = null)
        {
            // Before the first activation there is no content list, so AddItem and Clear do
            // nothing; PopupOpening is the point where both take effect.
            if (_contentInfoTip!=null)
            {
                _contentInfoTip.AddItem(Caption, Value, Units, System, Image);
            }
        }

        public void Clear()
        {
            if (_contentInfoTip!=null)
            {
                _contentInfoTip.Clear();
            }
        }

        private void ShowTooltip()
        {
            // The list is laid out first and then the popup is resized to it, so the popup width
            // used below reflects the current items.
            _contentInfoTip.DoLayout();
            _popupInfoTip.ResizeContents();

            if (DropAlignment == CaptionAlignments.Start)
            {
                _popupInfoTip.ShowBelow(this);
            }
            else
            {
                // Right-aligns the popup with the bulb: a 300 pixel wide popup over a 16 pixel
                // bulb moves left by 284, and Height places it just below.
                Point location = Parent.PointToScreen(Location);
                location.X -= _popupInfoTip.Width - Width;
                location.Y += Height;
                _popupInfoTip.Show(location);
            }
        }

        private void HideTooltip()
        {
            // Hides and closes only when the popup exists and is visible.
            if (_popupInfoTip != null)
            {
                if (_popupInfoTip.Visible)
                {
                    _popupInfoTip.Hide();
                    _popupInfoTip.Close();
                }
            }
        }
    }

    /// <summary>
    /// One row of the info list: a caption, a value kept in base units (mm, mm/µs, °C and so on),
    /// an optional image, and the display scale, format and unit text derived from Units and
    /// System.
    /// </summary>
    internal class InfoTipItem
    {
        public string Caption = "";
        public UnitModes Units;
        public UnitsSystems System;
        public float Value;
        public Bitmap Image;

        private string _format;
        private string _strUnits;
        /// <summary>
        /// Divisor from stored value to displayed value; 25.4 turns millimetres into inches.
        /// </summary>
        private float _fltScaleFactor;

        public InfoTipItem(string Caption, float Value, UnitModes Units, UnitsSystems System=UnitsSystems.Metric, Bitmap Image = null)
        {
            this.Caption = Caption;
            this.Value = Value;
            this.Units = Units;
            this.System = System;
            this.Image = Image;
            UpdateUnitState(); // Update Scaling and Units
        }

        public string ValueString
        {
            // Formats the converted value with the pattern chosen by UpdateUnitState, for example
            // 12.7 mm imperial thickness gives 0.50.
            get { return ScaleValue.ToString(_format); }
        }

        public float ScaleValue
        {
            // For temperature, Imperial, or UseStatic while the global setting is Imperial, gives
            // Fahrenheit: 20 stored gives 20 * 1.8 + 32 = 68.
            get { 
                // Temperature uses special, as its not linear
                if (Units == UnitModes.Temperature)
                {
                    // With UseStatic the choice follows the global setting.
                    if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
                    {
                        return Value * 1.8F + 32;
                    }
                }

                // Other cases divide by the factor: a stored thickness of 25.4 with an imperial
                // factor gives 1.00.
                return Value / _fltScaleFactor; 
            }
            set {         
                // Temperature uses special, as its not linear
                if (Units == UnitModes.Temperature)
                {
                    if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
                    {
                        // Inverse of the getter: 68 entered gives (68 - 32) * 5 / 9 = 20 stored.
                        Value = (value - 32) * (5F / 9F);
                        return;  
                    }
                }
                
                // Multiplies back to base units, so entering 1 inch stores 25.4.
                Value = value * _fltScaleFactor;
            }
        }

        public string UnitString
        {
            get {
                return _strUnits; 
            }
        }

        /// <summary>
        /// Called only by the constructor here; after Units or System change it must be called
        /// again, or the format, unit text and factor stay from the old setting.
        /// </summary>
        public void UpdateUnitState()
        {
            if (Units == UnitModes.Thickness)
            {
                // Thickness and Velocity convert only for an explicit Imperial system; UseStatic
                // falls through to metric in these two branches.
                if (this.System == UnitsSystems.Imperial)
                {
                    _fltScaleFactor = 25.4F;
                    _format = "0.00";
                    _strUnits = "IN";
                }
                else
                {
                    _fltScaleFactor = 1;
                    _format = "0.00";
                    _strUnits = "mm";
                }
            }
            else if (Units == UnitModes.Velocity)
            {
                if (this.System == UnitsSystems.Imperial)
                {
                    _fltScaleFactor = 25.4F;
                    _format = "0.000";
                    _strUnits = "IN/µs";
                }
                else
                {
                    _fltScaleFactor = 1;
                    _format = "0.000";
                    _strUnits = "mm/µs";
                }
            }
            else if (Units == UnitModes.Quantity)
            {
                // Quantity, Angle, Frequency, Time and Percent have no unit conversion and differ
                // only in format and unit text.
                _fltScaleFactor = 1;
                _format = "0";
                _strUnits = "";
            }
            else if (Units == UnitModes.Angle)
            {
                _fltScaleFactor = 1;
                _format = "0.00";
                _strUnits = "°";
            }
            else if (Units == UnitModes.Frequency)
            {
                _fltScaleFactor = 1;
                _format = "0";
                _strUnits = "MHz";
            }
            else if (Units == UnitModes.Time)
            {
                _fltScaleFactor = 1;
                _format = "0";
                _strUnits = "µs";
            }
            else if (Units == UnitModes.Percent)
            {
                _fltScaleFactor = 1;
                _format = "0.00";
                _strUnits = "%";
            }
            else if (Units == UnitModes.Temperature)
            {
                // As in ScaleValue, UseStatic follows the global setting.
                if (System == UnitsSystems.Imperial || (System == UnitsSystems.UseStatic && StaticLocalization.UnitSystem == UnitsSystems.Imperial))
                {
                    // ScaleValue and its setter return the Fahrenheit result before reaching the
                    // factor, so for imperial temperature only the format and unit text set here
                    // are used.
                    _fltScaleFactor = 25.4F;
                    _format = "0.0";
                    _strUnits = "°F";
                }
                else
                {
                    // Metric
                    _fltScaleFactor = 1;
                    _format = "0.0";
                    _strUnits = "°C";
                }
            }
        }
    }
}
