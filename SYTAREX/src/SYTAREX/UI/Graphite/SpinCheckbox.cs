/*
 * Provides a fixed-height control that shows an optional glyph, then a caption area, then a
 * checkbox image placed at the caption area's right edge. A click on the box toggles the state and
 * raises Changed. Hover and press states are tracked only inside the checkbox rectangle, which is
 * derived from RectCaption. OnPaint combines those states with Checked to pick one of six checkbox
 * images, and each state change invalidates the control so the next paint shows it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
	/// <summary>
	/// Makes Changed the event the designer wires up by default.
	/// </summary>
	[DefaultEvent("Changed")]
	 public class SpinCheckbox : Control
	{
		
		
		private const int PAD = 2;
		
		private const int SPIN_HEIGHT = 15;
		
		private const int SPIN_WIDTH = 10;
		
		/// <summary>
		/// Width in pixels of the caption area, including any glyph. The checkbox is drawn at its
		/// right edge.
		/// </summary>
		private int _intCaptionWidth = 100;
		
		private bool _blnHideDisabledText;
		
		private CaptionAlignments _CaptionAlignment;
		
		/// <summary>
		/// OnMouseUp flips this field directly and raises Changed. Setting Checked from code only
		/// repaints and raises no event.
		/// </summary>
		private bool _isChecked;
		
		private Point _ptMouse;
		
		private bool _mouseOver;
		
		private bool _mouseDown;
		
		private Bitmap _bmpImage;

        public event EventHandler Changed;

        public event EventHandler MaxChanged;

        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs cancelEventArgs);

        public event ChangeVaidationHandler Validate;

        public event MouseEventHandler SliderMouseDown;

        public event MouseEventHandler SliderMouseUp;		
		
		
		public class ValidationEventArgs
		{
			private float _oldValue;
			
			private float _newValue;
			
			private bool _cancel;
			
			public ValidationEventArgs(float OldValue, float NewValue)
			{
				_oldValue=OldValue;
				_newValue=NewValue;
				this.Cancel=false;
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
		
		
		public SpinCheckbox()
		{
			// Double buffering avoids flicker when the state images are swapped, and ResizeRedraw
			// repaints the whole control on resize.
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			// Minimum and maximum heights are both SPIN_HEIGHT, so the height stays at 15 px while
			// the width can vary.
			this.MinimumSize = new Size(80, SPIN_HEIGHT);
			
			this.MaximumSize = new Size(99100, SPIN_HEIGHT);
		}
		
		public Bitmap Glyph
		{
			get
			{
				return _bmpImage;
			}
			set
			{
				_bmpImage = value;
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
		
		public CaptionAlignments CaptionAlignment
		{
			get
			{
				return _CaptionAlignment;
			}
			set
			{
				_CaptionAlignment = value;
				this.Invalidate();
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

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int intLeft;

            // The glyph is drawn at the top-left corner at its native size, and in a grayed form
            // when the control is disabled.
            if ((_bmpImage != null))
            {
                intLeft = 0;
                if (this.Enabled)
                {
                    g.DrawImage(_bmpImage, intLeft, 0);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, _bmpImage, intLeft, 0, Color.Gray);
                }
            }
            Rectangle RectCaption = this.RectCaption;
            using (StringFormat strMiddleLeft = new StringFormat())
            {
                // With LeftAlignImage the text sits to the left, just after the glyph. Any other
                // alignment pushes the text to the right, against the checkbox. Only the
                // horizontal alignment is set.
                if (_CaptionAlignment == CaptionAlignments.LeftAlignImage)
                {
                    strMiddleLeft.Alignment = StringAlignment.Near;
                }
                else
                {
                    strMiddleLeft.Alignment = StringAlignment.Far;
                }
                if (this.Enabled)
                {

                    g.DrawString(this.Text, this.Font, Brushes.Black, RectCaption, strMiddleLeft);
                }
                else
                {
                    g.DrawString(this.Text, this.Font, Brushes.DimGray, RectCaption, strMiddleLeft);
                }
            }
            // A press takes priority over a hover. For example, a checked box under a held button
            // draws CheckBoxCheckedDown. The image's top-left corner is at the caption's right
            // edge.
            if (Checked)
            {
                if (_mouseDown)
                {
                    using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxCheckedDown) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
                }
                else if (_mouseOver)
                {
                    using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxCheckedOver) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
                }
                else
                    using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxChecked) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
            }
            else if (_mouseDown)
            {
                using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxUnCheckedDown) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
            }
            else if (_mouseOver)
            {
                using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxUnCheckedOver) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
            }
            else
                using (Image img = SYTAREX.UI.Properties.Resources.CheckBoxUnChecked) g.DrawImage(img, RectCaption.Right, RectCaption.Top);
        }

        private Rectangle RectCaption
        {
            get
            {
                // Example: with a caption width of 100 and a 16-px glyph, the width becomes 84.
                // With LeftAlignImage, X moves to 16 and the right edge stays at 100. Otherwise X
                // stays 0 and the right edge, where the checkbox goes, is 84.
                Rectangle rc = new Rectangle(0, 0, _intCaptionWidth, SPIN_HEIGHT);
                if (_bmpImage != null)
                {
                    rc.Width -= _bmpImage.Width;
                    if (_CaptionAlignment == CaptionAlignments.LeftAlignImage)
                    {
                        rc.X += _bmpImage.Width;
                    }
                }
                return rc;
            }
        }
		
		public bool Checked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				_isChecked=value;
				this.Invalidate();
			}
		}
		
		
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Hover is true only over the checkbox itself, not over the caption or glyph.
			this.SetMouseOver(this.RectCheckBox().Contains(e.Location));
		}
		
		protected override void OnLeave(EventArgs e)
		{
			// Losing focus also clears the hover highlight.
			this.SetMouseOver(false);
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.SetMouseOver(false);
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A press outside the box leaves _mouseDown false, so the following mouse-up does not
			// toggle anything.
			_mouseDown=this.RectCheckBox().Contains(e.Location);
			this.Invalidate();
		}
		
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The toggle fires on release as long as the press began inside the box, even if the
			// cursor has since moved off it. Changed receives null event args.
			if (_mouseDown)
			{
				_isChecked=!_isChecked;
				if (Changed != null)
				{
					Changed(this, null);
				}
				
			}
			_mouseDown=false;
			this.Invalidate();
		}
		
		private void SetMouseOver(bool mouseOver)
		{
			// Invalidates only when the hover state actually changes, so mouse moves don't cause a
			// repaint each time.
			if (_mouseOver != mouseOver)
			{
				_mouseOver=mouseOver;
				this.Invalidate();
			}
		}
		
		private Rectangle RectCheckBox()
		{
			Rectangle rc = RectCaption;
			
			// The box is as wide as the caption height (15) and 16 tall. For example, a caption
			// right edge of 100 gives (100, 0, 15, 16).
			return new Rectangle(rc.Right, rc.Top, rc.Height, 16);
			
		}
		
		
	}
}
