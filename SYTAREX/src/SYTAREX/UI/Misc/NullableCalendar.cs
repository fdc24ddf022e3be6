/*
 * A date picker drawn as a combo button that can also hold no date. Clicking the control opens a
 * popup calendar below it, and picking a day stores it and raises Changed; a click in the strip
 * near the right edge clears the value instead. The null flag and the stored date are kept apart,
 * so a cleared control still opens the calendar at its last date. Value, ValueInt and calendar
 * selection each update that pair, then repaint or raise Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
  public class NullableCalendar : Control
  {
    public event SimpleEventHandler Changed;

    /// <summary>
    /// While true, every getter ignores the stored date and the face shows "-".
    /// </summary>
    private bool _blnIsNull = true;
    private DateTime _dtValue = DateTime.Now;
    private string _strFormat = "MMMM d, yyyy";

    #region Visible
    private bool _blnMouseDown = false;
    private bool _blnMouseOver = false;
    
    private NullableCalendarHost _ctlCalendar = null;
    private Popups.Popup _popup = null;
    #endregion

    #region Constructors
    public NullableCalendar()
    {
      this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      this.InitializeComponent();

      _ctlCalendar = new NullableCalendarHost();
      _ctlCalendar.Name = "Test";
      _popup = new UI.Popups.Popup(_ctlCalendar);
      _popup.ResizeContents();
      // Repainting on close lets the face leave the "open" image row once the calendar is
      // dismissed.
      _popup.Closed += new ToolStripDropDownClosedEventHandler(_popup_Closed);
      _ctlCalendar.DateSelected += new DateRangeEventHandler(_ctlCalendar_DateSelected);
    }
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.MaximumSize = new Size(1000, 21);
      this.MinimumSize = new Size(21, 21);
      this.Size = new Size(21, 21);
      this.ResumeLayout(false);
    }
    #endregion
    #region Properties
    public string Format
    {
      get { return _strFormat; }
      set 
      { 
        _strFormat = value;
        this.Invalidate();
      }
    }
    public bool IsDateNull
    {
      get { return _blnIsNull; }
    }
    public object Value
    {
      get 
      {
        if (_blnIsNull) return null;
        return _dtValue; 
      }
      set
      {
        if (value == null || value == DBNull.Value) _blnIsNull = true;
        else
        {
          _blnIsNull = false;
          // Any other non-null type clears the null flag but keeps the previous date.
          if (value is DateTime) _dtValue = (DateTime)value;
        }
        Invalidate();
        if (Changed != null) Changed(this);
      }
    }
    public DateTime ValueDate
    {
      get
      {
        // A null value reads as today here, while Value returns null.
        if (_blnIsNull) return DateTime.Today;
        return _dtValue; 
      }
    }
    public int ValueInt
    {
      get
      {
        if (_blnIsNull) return 0;
        // Packs the date as a yyyyMMdd number.
        return int.Parse(_dtValue.ToString("yyyyMMdd"));
      }
      set
      {
        if (value == 0) _blnIsNull = true;
        else
        {
          try
          {
            _blnIsNull = false;
            // Padding with zeros lets short numbers reach every substring; for 123 the string is
            // "12300000000", the month parses as 0, the DateTime constructor throws, and the catch
            // marks the value null.
            string strTemp = value.ToString() + "00000000";
            int intYear = int.Parse(strTemp.Substring(0, 4));
            int intMonth = int.Parse(strTemp.Substring(4, 2));
            int intDay = int.Parse(strTemp.Substring(6, 2));
            _dtValue = new DateTime(intYear, intMonth, intDay);
          }
          catch
          {
            _blnIsNull = true;
          }
        }
        Invalidate();
        if (Changed != null) Changed(this);
      }
    }
    #endregion

    #region Events
    private void _ctlCalendar_DateSelected(object sender, DateRangeEventArgs e)
    {
      // Only the start of the selected range is kept.
      _dtValue = e.Start;
      _blnIsNull = false;
      _popup.Close();
      if (Changed != null) Changed(this);
    }
    private void _popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      this.Invalidate();
    }
    #endregion
    #region Painting
    protected override void OnPaint(PaintEventArgs e)
    {
      // Picks the sprite row in the 21-pixel-tall background image: 0 normal, 21 hover, 42 hover
      // and pressed, 63 disabled. An open popup forces row 42 even when the control is disabled.
      int yLoc = 0;
      if (this.Enabled)
      {
        if (_blnMouseOver)
        {
          yLoc = 21;
          if (_blnMouseDown) yLoc += 21;
        }
      }
      else yLoc = 63;
      if (_popup.Visible) yLoc = 42;

      // PAINT LEFT
      e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground, 0, 0, new Rectangle(0, yLoc, 3, 21), GraphicsUnit.Pixel);
      // PAINT RIGHT
      e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground, this.Width - 31, 0, new Rectangle(5, yLoc, 31, 21), GraphicsUnit.Pixel);
      // PAINT MIDDLE
      e.Graphics.DrawImage(SYTAREX.UI.Properties.Resources.ComboButtonBackground, new Rectangle(3, 0, this.Width - 34, 21), new Rectangle(3, yLoc, 1, 21), GraphicsUnit.Pixel);

      Rectangle rctFrontText = this.ClientRectangle;
      rctFrontText.Inflate(-2, -4);
      rctFrontText.Width -= 10;
      rctFrontText.Y -= 1;
      if (_blnIsNull)
      {
        e.Graphics.DrawString("-", this.Font, Brushes.Black, rctFrontText);
        return;
      }
      e.Graphics.DrawString(_dtValue.ToString(_strFormat), this.Font, Brushes.Black, rctFrontText);
    }
    #endregion
    #region Mouse Interactions
    /// <summary>
    /// The clear hotspot is a 15 by 20 strip starting 31 pixels from the right edge, inside the
    /// right-hand button image.
    /// </summary>
    private Rectangle RegionClear()
    {
      return new Rectangle(this.Width - 31, 0, 15, 20);
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter(e);
      _blnMouseOver = true;
      this.Invalidate();
    }
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      _blnMouseOver = false;
      this.Invalidate();
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      _blnMouseDown = true;
      // A press in the hotspot only clears the value. A press anywhere else opens the calendar at
      // the stored date, which is still the last date even when the value is null.
      if (RegionClear().Contains(e.Location))
      {
        _blnIsNull = true;
        if (Changed != null) Changed(this);
      }
      else
      {
        _ctlCalendar.SelectionStart = _dtValue;
        _popup.ShowBelow(this);
      }

      // Repainting shows the pressed row and, after a clear, the "-" text.
      this.Invalidate();
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      
      // Clearing the flag drops the pressed row, and the hover row stays while the pointer is
      // still over the control.
      _blnMouseDown = false;
      this.Invalidate();
    }
    #endregion
  }
}
