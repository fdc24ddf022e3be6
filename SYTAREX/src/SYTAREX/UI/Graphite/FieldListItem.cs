/*
 * Draws a fixed-height box with its text centred and widens itself to fit that text whenever Text
 * is set. Rendering lives in one routine shared by OnPaint and GetCursor, so the cursor image
 * built from the control looks the same as the control on screen.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.ComponentModel;

namespace SYTAREX.UI.Graphite
{
	public class FieldListItem : Control
	{

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;

		public FieldListItem() : base()
		{
			InitializeComponent();
			// These styles make OnPaint do all the drawing, redraw the control on resize and paint
			// through a back buffer to avoid flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ContainerControl, true);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			DoubleBuffered = true;
			Font = new Font("Tahoma", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			Margin = new Padding(1, 1, 4, 1);
			MaximumSize = new Size(2333, 17);
			MinimumSize = new Size(19, 17);
			Name = "ReportFieldItem";
			Size = new Size(175, 17);
			ResumeLayout(false);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Render(e.Graphics);
		}

		private void Render(Graphics g)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// Painting fills the control bounds, so a partial repaint still draws the whole box.
			RectangleF rect = new RectangleF(0, 0, Width, Height);
			// One pixel narrower, so the right edge of the outline stays inside the control's
			// width.
			rect.Width -= 1;
			g.DrawBox(rect, Color.FromArgb(230, 235, 240), Color.FromArgb(205, 213, 221), 8, 1);

			g.DrawString(Text, Font, Brushes.Black, rect, ContentFormat.CC);
		}

		public Cursor GetCursor()
		{
			// The bitmap takes the control's current size, so the cursor reflects the width set by
			// the last Text change.
			using (Bitmap b = new Bitmap(this.Width, this.Height))
			using (Graphics g = Graphics.FromImage(b))
			{
				Render(g);
				Cursor crs = new Cursor(b.GetHicon());
				return crs;
			}
		}

		[Bindable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
		public override String Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				DoAutoSize();
			}
		}

		private void DoAutoSize()
		{
			using (Graphics g = this.CreateGraphics())
			{
				SizeF size = g.MeasureString(Text, this.Font);
				// Text measuring 60.4 pixels gives a width of 72. MinimumSize and MaximumSize then
				// keep the width between 19 and 2333.
				this.Width = (int)size.Width + 12;
			}
		}

	}
}
