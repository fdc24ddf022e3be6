/*
 * Draws a fixed-size button by copying one band out of a vertical image strip of five equal bands.
 * The band is chosen from the mouse, checked and enabled state. Mouse handlers only record hover
 * and press flags and repaint, and OnPaint decides the band. Assigning ButtonImage resizes the
 * control to exactly one band of the new strip and marks the image as not owned by the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
	[ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\CustomButton\\CustomButton.toolbox.png")]
	[DefaultEvent("Click")]
	public class CustomButton : Control 
	{
		public enum ToolButtonType
		{
			Normal,
			Toggle
		}	
			
		/// <summary>
		/// Declaration order is the band index in the strip: Normal 0 through Disabled 4.
		/// </summary>
		enum ImageStateEnum
		{
			Normal,
			Hilight,
			Pressed,
			Checked,
			Disabled
		}

		bool _blnChecked;
		bool _blnMouseDown, _blnMouseOver;
		Bitmap _bmpCustomDraw = global::SYTAREX.UI.Properties.Resources.CustomButton;
		/// <summary>
		/// True only for the built-in default strip; Dispose frees the image only in that case.
		/// </summary>
		bool _blnOwnsImage = true;

		public CustomButton()
		{
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);		
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if(disposing && _bmpCustomDraw!=null && _blnOwnsImage)
				_bmpCustomDraw.Dispose();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BackColor = Color.Gainsboro;
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.MaximumSize = new System.Drawing.Size(200, 22);
			this.MinimumSize = new System.Drawing.Size(24, 22);
			this.Name = "sytarexPlasticToolButton";
			this.Size = new System.Drawing.Size(24, 22);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Example: a 24x110 strip gives a fixed size of 24x22. When no image is set, the resource
		/// strip is measured and then disposed, since it is not the held field.
		/// </summary>
		private void AutoSizeToolbutton()
		{
			Bitmap bmpStrip = this._bmpCustomDraw ?? global::SYTAREX.UI.Properties.Resources.CustomButton;
			this.MaximumSize = new System.Drawing.Size(bmpStrip.Width, bmpStrip.Height / 5);
			if (bmpStrip != this._bmpCustomDraw)
				bmpStrip.Dispose();
			this.MinimumSize = this.MaximumSize;
			this.Size = this.MaximumSize;
		}

		[Category("Appearance"), Description("The image that will appear on the tool button.")]
		public Bitmap ButtonImage
		{
			get { return this._bmpCustomDraw; }
			set
			{
				this._bmpCustomDraw = value;
				this._blnOwnsImage = false;
				this.AutoSizeToolbutton();
				Invalidate();
			}
		}

		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				base.Enabled = value;
				Invalidate();
			}
		}

		[Category("Appearance"), Description("Specifies is the button should appear checked.")]
		public bool Checked
		{
			get { return this._blnChecked; }
			set
			{
				this._blnChecked = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics dc = e.Graphics;
			Bitmap bmpButtonImage;
			if(this._bmpCustomDraw==null) 
				bmpButtonImage = global::SYTAREX.UI.Properties.Resources.CustomButton;
			else
				bmpButtonImage = this._bmpCustomDraw;
			
			// Precedence is disabled, then hover (pressed while the button is held, else
			// highlight), then checked, else normal. A press with the pointer off the button shows
			// checked or normal.
			int iStateHeight = bmpButtonImage.Height / 5;
			ImageStateEnum istate = ImageStateEnum.Normal;

			if (!this.Enabled)
				istate = ImageStateEnum.Disabled;
			else if (_blnMouseOver)
			{
				if (_blnMouseDown)
					istate = ImageStateEnum.Pressed;
				else
					istate = ImageStateEnum.Hilight;
			}
			else if (this._blnChecked)
				istate = ImageStateEnum.Checked;

			// The source band for state index i starts at i times the band height; with a
			// 110-pixel strip, Pressed (2) is read from y 44.
			dc.DrawImage(bmpButtonImage, new Rectangle(0, 0, bmpButtonImage.Width, iStateHeight), new Rectangle(0, (int)istate * iStateHeight, bmpButtonImage.Width, iStateHeight), GraphicsUnit.Pixel);
			if (bmpButtonImage != this._bmpCustomDraw)
				bmpButtonImage.Dispose();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_blnMouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_blnMouseOver = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_blnMouseDown = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_blnMouseDown = false;
			Invalidate();
		}
	}
}
