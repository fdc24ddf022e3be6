/*
 * Draws a single-line drop-down box from a sprite image and opens a context menu of its items,
 * placed so the entry matching the current Text sits over the control. Mouse enter, leave, down
 * and up set two flags and repaint. OnPaint uses those flags to pick a sprite row, and releasing
 * the button while still over the control calls ShowMenu. Every item added to MenuItems is hooked
 * to ItemClicked, which copies the item's text into Text, runs the DoItemClicked hook, then raises
 * Changed (only on a real change) and MenuItemClicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SYTAREX.UI.Plastic
{
	[DefaultEvent("Changed")]
	[ToolboxBitmapAttribute("P:\\SYTAREX\\Library\\UI\\Plastic\\MenuBox\\MenuBox.toolBox.png")]
	public class MenuBox : Control
	{
		public delegate void MenuItemClickedHandler(object Sender, ToolStripItem Item);
		public event MenuItemClickedHandler MenuItemClicked;

		bool _blnMouseOverButton;
		bool _blnMouseDown;
		private ContextMenuStrip menu;

		public delegate void ChangedHandler( object Sender, string NewValue);
		public event ChangedHandler Changed;

		public MenuBox()
		{
			// ResizeRedraw repaints the whole control on every width change, which the three-slice
			// drawing in OnPaint needs; buffering and painting only in WM_PAINT keep that redraw
			// from flickering.
			this.SetStyle(ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer,true);
			InitializeComponent();
			// Set after InitializeComponent because the menu strip is created there.
			menu.Renderer = new PlasticToolStripRenderer();

		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The components container owns the menu strip, so disposing the container also releases
		/// the menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// menu
			// 
			this.menu.Name = "menu";
			this.menu.ItemAdded += new System.Windows.Forms.ToolStripItemEventHandler(this.menu_ItemAdded);
			// 
			// MenuBox
			// 
			this.MaximumSize = new System.Drawing.Size(3000, 21);
			this.MinimumSize = new System.Drawing.Size(21, 21);
			this.Size = new System.Drawing.Size(21, 21);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Items added here get wired to ItemClicked through menu_ItemAdded, and ShowMenu matches
		/// their Text against the control's Text.
		/// </summary>
		public ToolStripItemCollection MenuItems
		{
			get
			{
				return this.menu.Items;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			// Sprite rows are 21 pixels tall: row 0 is normal, 21 is hovered, 42 is pressed while
			// hovered, and 63 is disabled; a press without hover stays on row 0.
			int x;

			x = 0;

			if( Enabled )
			{

				if( _blnMouseOverButton )
				{
					x = 21;
					if( _blnMouseDown )
					{
						x = 42;
					}
				}
			}
			else
			{
				x = 63;
			}
			// The left 3 pixels and the right 16-pixel end are copied as they are, and a 2-pixel
			// middle strip is stretched across the gap, so the ends look the same at any width.
			e.Graphics.DrawImage( global::SYTAREX.UI.Properties.Resources.MenuBoxBackground,0,0,new Rectangle(0,x,3,21),GraphicsUnit.Pixel);
			e.Graphics.DrawImage( global::SYTAREX.UI.Properties.Resources.MenuBoxBackground, Width-13,0,new Rectangle(5,x,16,21),GraphicsUnit.Pixel);
			e.Graphics.DrawImage( global::SYTAREX.UI.Properties.Resources.MenuBoxBackground,new Rectangle(3,0,Width-16,21),new Rectangle(3,x,2,21),GraphicsUnit.Pixel);

			PaintButtonContent(e);


		}

		protected virtual void PaintButtonContent(PaintEventArgs e )
		{
			Rectangle textRect = ClientRectangle;

			// For a 100x21 control the text area becomes 2,4,96,13 after inflating, then 86 wide
			// to stay clear of the arrow end, then moves up to Y 3.
			textRect.Inflate( -2,-4);
			textRect.Width -= 10;
			textRect.Y -=1;

			e.Graphics.DrawString(this.Text, Font, Brushes.Black, textRect);

		}

		private Rectangle RectButton()
		{
			return  new Rectangle(Width-17,2,15,17);
		}

		private Point PointButton()
		{
			return  new Point(Width-17,2);
		}


		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			_blnMouseOverButton = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			_blnMouseOverButton = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			_blnMouseDown = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			_blnMouseDown = false;
			Invalidate();

            // The menu opens only if the pointer is still over the control when the button is
            // released.
            if(_blnMouseOverButton )
			{
				ShowMenu();
			}
		}

		public void ShowMenu()
		{
            int RelativePosition = 0;
			bool found = false;

			// Both loops cast each item to ToolStripMenuItem, so any other item type in the list
			// throws InvalidCastException.
			foreach( ToolStripMenuItem Item in menu.Items)
			{
				Item.Checked = false;
			}
			// Only the first exact, case-sensitive match is checked, and the heights of the items
			// before it are summed. For example, two 22-pixel items before the match give 44, so
			// the menu opens 44 pixels up and the match lies over the control. With no match the
			// menu opens at the control's top.
			foreach( ToolStripMenuItem Item in menu.Items)
			{
				if( String.Compare( Item.Text, this.Text) == 0 )
				{
					Item.Checked = true;
					found = true;
					break;
				}
				RelativePosition += Item.Height;
			}
			if( !found )
			{
				RelativePosition = 0;
			}
			menu.Show(this,0,-RelativePosition-menu.Padding.Top);
		}

		private void menu_ItemAdded(object sender, ToolStripItemEventArgs e)
		{
			e.Item.Click += new EventHandler(ItemClicked);
		}

		private void ItemClicked(object Sender, EventArgs E)
		{
			string Value;

			Value =( Sender as ToolStripItem  ).Text;

			// Computed before Text is overwritten, so Changed fires only when the chosen text
			// differs, while MenuItemClicked fires on every click.
			bool changed = (!( String.Compare(Value, this.Text) == 0 ));

			this.Text = Value;

			DoItemClicked();

			if ( Changed != null )
			{
				if( changed )
				{
					Changed.Invoke( this, Value );
				}
			}

			if( MenuItemClicked != null)
			{
				MenuItemClicked(this, (ToolStripItem)Sender);
			}


			Invalidate();
		}

		/// <summary>
		/// Subclass hook that runs after Text holds the new value and before either event is
		/// raised.
		/// </summary>
		protected virtual void DoItemClicked()
		{

		}
	}
}
