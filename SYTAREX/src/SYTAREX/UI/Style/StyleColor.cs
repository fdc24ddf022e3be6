/*
 * A Windows Forms control that shows the current color as a swatch button and opens a popup color
 * palette when the button area is clicked. OnMouseDown lazily builds the palette and popup, saves
 * the current color in _OldColor, and shows the popup. While it is open, ColorPreview copies the
 * palette's PreviewColor into _Color for display only, while ColorChanged and AlphaChanged store a
 * value into _OldColor. When the popup closes, _Color reverts to _OldColor and Changed is raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.Style
{
	/// <summary>
	/// Makes Changed the event the forms designer opens on double-click.
	/// </summary>
	[DefaultEvent("Changed")]
	[ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Style\\Resources\\Toolbar\\ToolBoxColor.png")]
	public class StyleColor : Control, IColorPicker
	{
        /// <summary>
        /// Raised only from popup_Closed, after _Color has been restored from _OldColor, so
        /// handlers read the value that was kept.
        /// </summary>
        public event EventHandler Changed;

		private bool _blnShowAlpha;
		private bool _blnShowNone;
		private ColorPreviewStyles _PreviewStyle;

		private bool _blnMouseOver;

		private sytarexColorPickerPalette _objPalette;
		private Popup _objPopup;

		/// <summary>
		/// The displayed color; while the popup is open it may hold an unkept preview.
		/// </summary>
		private Color _Color = Color.Red;
		/// <summary>
		/// The value kept across a popup session; popup_Closed and ColorReset copy it back into
		/// _Color.
		/// </summary>
		private Color _OldColor;
		private Bitmap _bmpGlyph;

		public StyleColor()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			InitializeComponent();
		}

		/// <summary>
		/// The palette is detached from this control before both it and the popup are disposed, and
		/// only on an explicit dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _objPalette != null)
			{
				_objPalette._Parent = null;
				_objPalette.Dispose();
			}

			if (disposing && _objPopup != null)
				_objPopup.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.MaximumSize = new System.Drawing.Size(200, 16);
			this.MinimumSize = new System.Drawing.Size(18, 16);
			this.Size = new System.Drawing.Size(60, 16);
		}

		/// <summary>
		/// Setting this repaints but does not raise Changed and does not touch _OldColor.
		/// </summary>
		public Color Color
		{
			get { return _Color; }
			set
			{
				_Color = value;
				Invalidate();
			}
		}
        public bool ShowAlpha
        {
            get { return _blnShowAlpha; }
            set
            {
                _blnShowAlpha = value;
                Invalidate();
            }
        }
        /// <summary>
        /// No repaint is needed because this flag only matters when the popup is next opened and
        /// sized.
        /// </summary>
        public bool ShowNone
        {
            get { return _blnShowNone; }
            set { _blnShowNone = value; }
        }
        public ColorPreviewStyles PreviewStyle
        {
            get { return _PreviewStyle; }
            set
            {
                _PreviewStyle = value;
                Invalidate();
            }
        }

		public Bitmap Glyph
		{
			get { return _bmpGlyph; }
			set
			{
				_bmpGlyph = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Called once, from the first click on the button area, so no palette exists until then.
		/// </summary>
		private void CreatePopup()
		{
            _objPalette = new sytarexColorPickerPalette(this);
            _objPopup = new Popup(_objPalette);
            _objPopup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);
		}

		private void popup_Closed(object sender, EventArgs e)
		{
			_Color = _OldColor;
			Invalidate();

			if (Changed != null)
				Changed(this, e);
		}

		public void ColorReset()
		{
			_Color = _OldColor;
			Invalidate();
		}

		/// <summary>
		/// Keeps the palette's preview as the color to be restored on close; _Color is left
		/// unchanged.
		/// </summary>
		public void ColorChanged()
		{
			_OldColor = _objPalette.PreviewColor;
		}

		/// <summary>
		/// Combines the preview's alpha with the kept RGB, e.g. preview alpha 128 on kept Red gives
		/// (128, 255, 0, 0), which is stored in both fields.
		/// </summary>
		public void AlphaChanged()
		{
			Color objColor = _objPalette.PreviewColor;
			_Color = _OldColor = Color.FromArgb(objColor.A, _OldColor);
			Invalidate();
		}

		/// <summary>
		/// Shows the palette's preview without keeping it, so closing the popup undoes it unless
		/// ColorChanged ran.
		/// </summary>
		public void ColorPreview()
		{
			_Color = _objPalette.PreviewColor;
			Invalidate();
		}

		/// <summary>
		/// Exceptions thrown while drawing are swallowed, so a failed paint leaves the control
		/// partly drawn rather than failing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;

            try
            { 
                Rectangle objRect = rectButton;

                if (_bmpGlyph != null)
                {
                    e.Graphics.DrawImage(_bmpGlyph, 0, 0);
                }

                PlasticGradientRenderer.PaintBackground(e.Graphics, objRect, Enabled, _blnMouseOver, false, false, ButtonBorders.Full, null);

                //Draw the arrow
                e.Graphics.DrawImage(Resources.PickerArrow, Width - 11, 6);

                //Draw the color preview
                Rectangle rect = new Rectangle(rectButton.X + 15, rectButton.Y + 3, rectButton.Width - 29, rectButton.Height - 7);
                // With no glyph, a 60×16 control gives a preview rectangle of (15, 3, 31, 9).
                if (Enabled)
                {
                    //Draw the color grid
                    graph.DrawImage(Resources.SMStyleColor, objRect.X + 2, 2);

                    // An empty color is drawn as a black cross rather than a swatch.
                    if (_Color == Color.Empty)
                    {
                        graph.SmoothingMode = SmoothingMode.AntiAlias;
                        graph.DrawLine(Pens.Black, rect.Left, rect.Top, rect.Right, rect.Bottom);
                        graph.DrawLine(Pens.Black, rect.Left, rect.Bottom, rect.Right, rect.Top);
                    }
                    else
                    {
                        // This brush uses the color at full opacity regardless of its alpha.
                        using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, _Color)))
                        {
                            if (_blnShowAlpha)
                            {
                                using (TextureBrush texBrush = new TextureBrush(Resources.TransPat))
                                {
                                    graph.FillRectangle(texBrush, rect);

                                    // The left half is painted opaque over the translucent fill,
                                    // so both the solid and the see-through version appear side by
                                    // side.
                                    Rectangle rectColor = rect;
                                    rectColor.Width = rectColor.Width / 2;
                                    using (SolidBrush alphaBrush = new SolidBrush(_Color))
                                        graph.FillRectangle(alphaBrush, rect);
                                    graph.FillRectangle(solidBrush, rectColor);
                                }
                            }
                            else
                            {
                                graph.FillRectangle(solidBrush, rect);
                            }
                        }
                    }
                    graph.DrawRectangle(Pens.SlateGray, rect);
                }
                else
                {
					ControlPaint.DrawImageDisabled(graph, Resources.SMStyleColor, objRect.X + 2, 2, Color.Gray);
                }
            }
            catch
            {
            }
		}

		/// <summary>
		/// The clickable area is the client area minus the glyph and a 2-pixel gap, e.g. a 16-pixel
		/// glyph moves X by 18 and shrinks Width by 18.
		/// </summary>
		private Rectangle rectButton
		{
			get
			{
				if (Glyph == null)
					return ClientRectangle;

				Rectangle rect = ClientRectangle;
				rect.X += Glyph.Width + 2;
				rect.Width -= Glyph.Width + 2;
				return rect;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Clicks on the glyph area do nothing.
			if (!rectButton.Contains(e.Location)) return;

			if (_objPalette == null)
				CreatePopup();

			// The slider holds transparency rather than opacity: alpha 200 gives 55, and an empty
			// color gives 0.
			if (_Color == Color.Empty)
				_objPalette.Alpha.Value = 0;
			else
				_objPalette.Alpha.Value = 255 - _Color.A;

			_OldColor = _Color;
			_objPalette.PreviewColor = _Color;
			_objPalette.ShowAlpha = _blnShowAlpha;
			_objPalette.ShowNone = _blnShowNone;

			// The base height of 103 grows by 15 for the alpha row and 13 for the "none" row,
			// reaching 131 with both.
			int intHeight = 103;

			if (_blnShowAlpha)
				intHeight += 15;

			if (_blnShowNone)
				intHeight += 13;

			// Pinning minimum and maximum to the same size stops the palette from resizing away
			// from the computed height.
			_objPalette.Size = _objPalette.MinimumSize = _objPalette.MaximumSize = new Size(_objPalette.Width, intHeight);
			_objPopup.Size = _objPalette.Size;
			_objPopup.ResizeContents();
			_objPopup.Show(this);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Rectangle objRect = rectButton;
			bool blnMouseOver = objRect.Contains(e.Location);

			// Repaints only when the hover state flips, not on every mouse move.
			if (_blnMouseOver != blnMouseOver)
			{
				_blnMouseOver = blnMouseOver;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			_blnMouseOver = false;
			Invalidate();
		}

        /// <summary>
        /// Stored and triggers a repaint, but OnPaint does not read it.
        /// </summary>
        public enum ColorPreviewStyles
        {
            Solid,
            Line
        }
	}
}
