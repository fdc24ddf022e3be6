/*
 * Owner-draws a TabControl whose tabs stand in a column down the left side. The constructor and
 * the hidden property overrides force left alignment, fixed sizing, owner drawing, normal
 * appearance and multiline, whatever value is assigned. OnPaint fills and outlines the page area
 * and optionally draws a top separator. For each tab it then draws the button, the image and text,
 * and raises CustomDrawTab so subscribers can paint over the result. TabBackColor feeds a lazily
 * created brush, which is disposed when the colour changes and rebuilt on next use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;


namespace SYTAREX.UI.Misc
{
	public class VerticalTabControl : TabControl
	{
		#region "Enums"

		public enum RenderStyles
		{
			Normal,
			Plastic
		}

		#endregion // "Enums"

		#region "Var"

		public event CustomDrawTabDelegate CustomDrawTab;

		public delegate void CustomDrawTabDelegate(
			Graphics g, int TabPageIndex);

		Brush _BackBrush;

		Color _BackColor = Color.White;

		RenderStyles _RenderStyle;

		bool _blnShowTopSeperator = true;
		int hotTrackTab = -1;

		#endregion // "Var"

		public VerticalTabControl()
		{

			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SizeMode = TabSizeMode.Fixed;
			// TabSize reads this back swapped, so by default it reports 120 by 22.
			ItemSize = new Size(22, 120);
			DrawMode = TabDrawMode.OwnerDrawFixed;
			Alignment = TabAlignment.Left;
		}

		#region "Properties"

		[Browsable(false)]
		new public TabAlignment Alignment
		{
			get { return base.Alignment; }
			set { base.Alignment = TabAlignment.Left; }
		}

		[Browsable(false)]
		new public TabAppearance Appearance
		{
			get { return base.Appearance; }
			set { base.Appearance = TabAppearance.Normal; }
		}

		private SolidBrush BackBrush
		{
			get
			{
				// The brush is created on first paint and cached. TabBackColor clears the cache so
				// that the next call rebuilds it in the new colour.
				if (_BackBrush == null)
					_BackBrush = new SolidBrush(_BackColor);
				return (SolidBrush)_BackBrush;
			}
		}

		internal System.Drawing.Pen HeaderPen
		{
			get { return Pens.Gray; }
		}

		public bool ShowTopSeperator
		{
			get { return _blnShowTopSeperator; }
			set { _blnShowTopSeperator = value; Invalidate(); }
		}

		[DefaultValue(typeof(Color), "White")]
		[Browsable(true)]
		public Color TabBackColor
		{
			get { return this._BackColor; }
			set
			{
				if (this._BackColor != value)
				{
					this._BackColor = value;
					if (this._BackBrush != null)
					{
						// Dropping the cached brush forces BackBrush to build a fresh one with the
						// new colour on the next paint.
						_BackBrush.Dispose();
						_BackBrush = null;
					}
					Invalidate();
				}
			}
		}

		[Browsable(false)]
		new public TabDrawMode DrawMode
		{
			get { return base.DrawMode; }
			set { base.DrawMode = TabDrawMode.OwnerDrawFixed; }
		}

		[Browsable(false)]
		[DefaultValue(typeof(Color), "22, 120")]
		new public Size ItemSize
		{
			get { return base.ItemSize; }
			set { base.ItemSize = value; }
		}

		[Browsable(false)]
		new public bool Multiline
		{
			get { return base.Multiline; }
			set { base.Multiline = true; }
		}

		[Browsable(false)]
		new public TabSizeMode SizeMode
		{
			get { return base.SizeMode; }
			set { base.SizeMode = TabSizeMode.Fixed; }
		}

		public Size TabSize
		{
			// Exposes ItemSize with width and height exchanged. Setting TabSize to 150x30 stores
			// ItemSize 30x150.
			get { return new Size(this.ItemSize.Height, this.ItemSize.Width); }
			set { base.ItemSize = new Size(value.Height, value.Width); Invalidate(); }
		}

		public RenderStyles RenderStyle
		{
			get { return _RenderStyle; }
			set { _RenderStyle = value; }
		}

		#endregion // "Properties"

		#region "Methods"

		private int GetTabUnderCursor()
		{
			var cp = PointToClient(Cursor.Position);
			// Returns the first tab whose rectangle holds the cursor, converted to client
			// coordinates, or -1 when the cursor is over no tab.
			for (int i = 0; i < TabPages.Count; i++)
			{
				if (GetTabRect(i).Contains(cp))
				{
					return i;
				}
			}
			return -1;
		}

		private void UpdateHotTrack()
		{
			int newTab = GetTabUnderCursor();
			if (newTab != hotTrackTab)
			{
				if (hotTrackTab != -1)
				{
					Invalidate(GetTabRect(hotTrackTab));
				}
				hotTrackTab = newTab;
				if (hotTrackTab != -1)
				{
					Invalidate(GetTabRect(hotTrackTab));
				}
				// Both the old and the new hot tab are invalidated, and Update repaints them at
				// once rather than waiting for the message queue. Nothing is repainted when the
				// tab under the cursor has not changed.
				Update();
			}
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle r;

			// The page area begins just right of the tab column. With the default ItemSize height
			// of 120 and a control 400 wide, it starts at x 122 and is 400 - 120 - 5 = 275 wide.
			r = new Rectangle(ItemSize.Height + 2, 2, Width - ItemSize.Height - 4 - 1, Height - 4 + 1);
			g.FillRectangle(BackBrush, r);
			g.DrawRectangle(Pens.Gray, r);

			if (_blnShowTopSeperator)
			{
				g.DrawLine(Pens.Gray, 0, 0, Width, 0);
			}

			for (int i = 0; i < TabPages.Count; i++)
			{
				DrawTabButton(g, i);
				DrawTabText(g, i);
				if (CustomDrawTab != null)
				{
					CustomDrawTab(g, i);
				}
			}
		}

		private void DrawTabButton(Graphics g, int TabPageIndex)
		{
			Rectangle r = GetTabRect(TabPageIndex);
			// Shifts every tab one pixel left. The selected tab is also widened by 2 px below.
			r.X -= 1;

			Rectangle topR;

			if (SelectedIndex == TabPageIndex)
			{
				r.Width += 2;

				// If it's selected, show it on a white background.
				g.FillRectangle(this.BackBrush, r);

				switch (_RenderStyle)
				{
					case RenderStyles.Plastic:
						g.SetClip(r);
						// The gradient rectangle extends one pixel above and below the tab, but
						// the clip set just before keeps the drawing inside the tab.
						topR = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 2);
						PlasticGradientRenderer.DrawGradientRectangle(g, topR, PlasticGradientRenderer.ColorsSelected, ButtonBorders.Start);
						g.ResetClip();
						break;
				}
				// Only the first tab draws a top edge. Each tab draws its own bottom edge, so
				// stacked tabs share one line between them.
				if (TabPageIndex == 0)
				{
					g.DrawLine(HeaderPen, r.Left, r.Top, r.Right, r.Top);
				}

				g.DrawLine(HeaderPen, r.Left, r.Top, r.Left, r.Bottom - 1);
				g.DrawLine(HeaderPen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
			else
			{
				Brush shadeBrush = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.WhiteSmoke, Color.Gainsboro, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				// Otherwise, fill it with a shade and an outline.
				g.FillRectangle(shadeBrush, r);
				shadeBrush.Dispose();

				if (TabPageIndex == 0)
				{
					g.DrawLine(HeaderPen, r.Left, r.Top, r.Right, r.Top);
				}

				g.DrawLine(HeaderPen, r.Left, r.Top, r.Left, r.Bottom - 1);
				g.DrawLine(HeaderPen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
			}
		}

		private void DrawTabText(Graphics g, int TabPageIndex)
		{
			TabPage textTab = TabPages[TabPageIndex];
			Image textImage = this.GetPageImage(TabPageIndex);
			Rectangle dr = GetTabRect(TabPageIndex);
			using (var sf = new StringFormat())
			{
				dr.X += 2;
				dr.Width -= 2;

				if (textImage != null)
				{
					// The image is drawn at a fixed x of 6 and centred vertically. The text box is
					// then moved past it. For a 16 px image and a tab at X 2, width 120: after the
					// 2 px inset the box is X 4, W 118, and it ends at X 23, W 92.
					g.DrawImage(textImage, 6, dr.Top + (dr.Height / 2) - (textImage.Height / 2));
					dr.X += textImage.Width + 3;
					dr.Width -= (textImage.Width + 3 + 7);
					textImage.Dispose();
				}

				sf.LineAlignment = StringAlignment.Center;
				// The selected tab's caption is drawn with a temporary bold copy of the control
				// font. The other tabs use the font as is.
				if (SelectedIndex == TabPageIndex)
				{
					using (var boldFont = new Font(Font, FontStyle.Bold))
					{
						g.DrawString(textTab.Text, boldFont, System.Drawing.Brushes.Black, dr, sf);
					}
				}
				else
				{
					g.DrawString(textTab.Text, Font, System.Drawing.Brushes.Black, dr, sf);
				}
			}
		}

		private Image GetPageImage(int TabPageIndex )
		{
			TabPage tab = TabPages[TabPageIndex];
			// If there is an image list
			if (ImageList != null)
			{
				// If the tab has an image associated with it, return it
				if (!string.IsNullOrEmpty(tab.ImageKey))
				{
					return ImageList.Images[tab.ImageKey];
				}
				else if (tab.ImageIndex > -1)
				{
					return ImageList.Images[tab.ImageIndex];
				}
			}
			return null;
		}

		#endregion // "Methods"
	}
}
