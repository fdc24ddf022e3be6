/*
 * Gives derived picker controls a fixed-height drop-down look by slicing a strip image into a left
 * edge, a stretched middle and a right button part. The image row is chosen by enabled, hover and
 * pressed state. The mouse handlers set two flags and invalidate; OnPaint reads the flags, draws
 * the background, then hands over to DoOwnerDraw for the text. The designer adds a baseline snap
 * line so forms can line up the control's text with labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Misc
{
 

	#region ComboPickerBase
	[Designer(typeof(ComboPickerBaseDesigner))]
	public abstract class ComboPickerBase : Control
	{
		private bool _ReadOnly;

		private bool _blnMouseDown;
		private bool _blnMouseOverButton;
		private System.ComponentModel.IContainer components;

		#region Constructors, Dispose
		public ComboPickerBase()
		{
			SetStyle(ControlStyles.ResizeRedraw|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer|ControlStyles.UserPaint,true);
			InitializeComponent();
			// The control starts disabled and paints the disabled row until a caller enables it.
			Enabled = false;

		}
		#endregion

		#region Methods & EventHandlers
		#region OnAfterIDataBinderColumnInit
		protected virtual void OnAfterIDataBinderColumnInit()
		{

		}
		#endregion

		#region OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;
				// Each state is a 21-pixel row: 0 normal, 21 hover, 42 hover and pressed, 63
				// disabled. A press without hover stays at row 0 because the pressed check sits
				// inside the hover branch.
				int offset = 0;
				if(Enabled)
				{
					if(_blnMouseOverButton)
					{
						offset = 21;
						if(_blnMouseDown)
							offset = 42;
					}
				}
				else
					offset = 63;				

				if(_ReadOnly)
				{
					g.DrawImage(Resources.ComboButtonBackground,0,0,new Rectangle(0,0,3,21),GraphicsUnit.Pixel);
					g.DrawImage(Resources.ComboButtonBackground,Width-3,0,new Rectangle(15,0,6,21),GraphicsUnit.Pixel);
					g.DrawImage(Resources.ComboButtonBackground,new Rectangle(3,0,Width-6,21),new Rectangle(3,0,2,21),GraphicsUnit.Pixel);
				}
				else if(!Enabled)
				{
					g.DrawImage(Resources.ComboButtonBackground,0,0,new Rectangle(0,offset,3,21),GraphicsUnit.Pixel);
					g.DrawImage(Resources.ComboButtonBackground,Width-3,0,new Rectangle(15,offset,6,21),GraphicsUnit.Pixel);
					g.DrawImage(Resources.ComboButtonBackground,new Rectangle(3,0,Width-6,21),new Rectangle(3,offset,2,21),GraphicsUnit.Pixel);
				}
				else
				{
					g.DrawImage(Resources.ComboButtonBackground,0,0,new Rectangle(0,offset,3,21),GraphicsUnit.Pixel);
					// For width 150 the left edge covers 0–2, the stretched middle 3–136, and the
					// 16-pixel button slice starts at 137.
					g.DrawImage(Resources.ComboButtonBackground,Width-13,0,new Rectangle(5,offset,16,21),GraphicsUnit.Pixel);
					g.DrawImage(Resources.ComboButtonBackground,new Rectangle(3,0,Width-16,21),new Rectangle(3,offset,2,21),GraphicsUnit.Pixel);
				}
				// The text is drawn after the background so it lies on top. Any exception here or
				// in an override is swallowed, leaving whatever was already painted.
				DoOwnerDraw(e);
			}
			catch{}
		}
		#endregion

		#region DoOwnerDraw
		public virtual void DoOwnerDraw(PaintEventArgs e)
		{
			// For a 150x21 control the text box is x=21, y=2, 118x17, on one line, vertically
			// centred, with an ellipsis when cut.
			if(Text.Length>0)
			{
				Rectangle r = ClientRectangle;
				r.Inflate(-16,-2);
				r.X+=5;
				using(StringFormat format = new StringFormat())
				{
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					format.FormatFlags = StringFormatFlags.NoWrap;
					// When disabled, the text uses a fixed DarkSlateGray instead of ForeColor.
					if(Enabled)
					{
						using(SolidBrush brush = new SolidBrush(ForeColor))
							e.Graphics.DrawString(Text,Font,brush,r,format);
					}
					else
						e.Graphics.DrawString(Text,Font,Brushes.DarkSlateGray,r,format);
				}
			}
		}
		#endregion

		#region OnClick
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		}
		#endregion

		#region OnMouseEnter
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_blnMouseOverButton  = true;
			Invalidate();				
		}
		#endregion

		#region OnMouseLeave
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_blnMouseOverButton  = false;
			Invalidate();
		}
		#endregion

		#region OnMouseDown
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if(!_ReadOnly)
					_blnMouseDown = true;
			Invalidate();
		}
		#endregion

		#region OnMouseUp
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Releasing the mouse always clears the pressed state.
			_blnMouseDown = false;
			Invalidate();
		}
		#endregion

		protected virtual void OnContextMenuOpening()
		{
			
		}


		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// The 21-pixel height limits match the 21-pixel image rows. Width may range from 21 to
		/// 2000.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ComboPickerBase
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.MaximumSize = new System.Drawing.Size(2000, 21);
			this.MinimumSize = new System.Drawing.Size(21, 21);
			this.Size = new System.Drawing.Size(150, 21);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
	#endregion

	#region ComboPickerBaseDesigner
	public class ComboPickerBaseDesigner : ControlDesigner
	{
		#region SnapLines
		public override IList SnapLines
		{
			get
			{
				IList Collection = base.SnapLines;
				// The baseline is fixed at 15 pixels from the top to suit the 21-pixel height, not
				// measured from Font.
				Collection.Add(new SnapLine(SnapLineType.Baseline,15));
				return Collection;
			}
		}
		#endregion
	}
	#endregion
}
