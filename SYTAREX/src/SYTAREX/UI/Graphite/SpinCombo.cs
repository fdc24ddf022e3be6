/*
 * Provides a fixed-height labelled drop-down: a caption on the left, a three-slice spinner image
 * showing the current Value, and an optional reserved strip for units on the right. RectSpinner
 * drives both painting and hit testing. A click inside the spinner opens the context menu just
 * below it. Items created by AddMenuItem send their clicks to MenuItemClicked, which copies the
 * item's text into Value and its Tag into ValueTag, then raises Changed. Setting Value or ValueTag
 * directly only repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Controls;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
	 public class SpinCombo : UserControl
	{
		
		
		private const int PAD = 2;
		
		private const int SPIN_HEIGHT = 15;
		
		private const int SPIN_WIDTH = 10;
		
		private string _strValue = "";
        private object _objValueTag = "";

		public event EventHandler Changed;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Width of the spinner box in pixels.
		/// </summary>
		private int _intSpinWidth = 61;
		/// <summary>
		/// Width reserved to the right of the spinner when ShowUnits is true.
		/// </summary>
		private int _intUnitWidth = 45;
        /// <summary>
        /// Created here without a container, which is why Dispose releases it explicitly.
        /// </summary>
        private ContextMenuStrip menu = new ContextMenuStrip();

        private List<string> _lstMenuItems = new List<string>();
		
		public SpinCombo()
		{
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			this.MinimumSize = new Size (100, SPIN_HEIGHT);
			
			this.MaximumSize = new Size(99100, SPIN_HEIGHT);
			
			this.Padding = new Padding(0, 0, 47, 0);
            menu.Name = "menu";
            menu.ShowImageMargin = false;
            menu.ShowItemToolTips = false;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && menu != null)
				menu.Dispose();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);

			this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Name = "menu";
            this.menu.ShowImageMargin = false;
            this.menu.ShowItemToolTips = false;
            this.menu.Size = new System.Drawing.Size(108, 92);

			this.ResumeLayout(false);
		}

		private bool _blnShowUnits = true;
		
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			
			Bitmap imgBackground;
			// The drop-down image is used when enabled and the readout image when disabled. The
			// value text is painted only in the enabled case.
			if (this.Enabled)
			{
				imgBackground = SYTAREX.UI.Properties.Resources.SpinLabelDropDown;
			}
			else
			{
                imgBackground = SYTAREX.UI.Properties.Resources.SpinLabelReadout;
			}
			
			Rectangle rcSpinner = this.RectSpinner;
			
			// The caption area ends 2 px to the left of the spinner.
			Rectangle rcFront = new Rectangle(0, 0, rcSpinner.Left - 2, rcSpinner.Height);

			
			using (StringFormat strFront = GraphicsHelper.FormatFromContentAlignment(_TextAlign))
			{

                using (StringFormat strValue = GraphicsHelper.FormatFromContentAlignment(_ValueTextAlign))
                {

                    if (this.Enabled)
                    {
                        g.DrawString(this.Text, this.Font, Brushes.Black, rcFront, strFront);
                    }
                    else
                    {
                        g.DrawString(this.Text, this.Font, Brushes.DimGray, rcFront, strFront);
                    }

                    // Paint spinner.
                    g.DrawImage(imgBackground, new Rectangle(rcSpinner.Left + SPIN_WIDTH, 0, rcSpinner.Width - 20, SPIN_HEIGHT), new Rectangle(SPIN_WIDTH, 0, 1, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    // After the stretched middle, which uses source column 10 and spans width −
                    // 20, the 10-px left cap is taken from source x 0–9 and the right cap from
                    // source x 12–21. With a spinner width of 61, the middle starts at Left+10 and
                    // is 41 px wide.
                    g.DrawImage(imgBackground, new Rectangle(rcSpinner.Left, 0, SPIN_WIDTH, SPIN_HEIGHT), new Rectangle(0, 0, SPIN_WIDTH, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    g.DrawImage(imgBackground, new Rectangle(rcSpinner.Right - SPIN_WIDTH, 0, SPIN_WIDTH, SPIN_HEIGHT), new Rectangle(12, 0, SPIN_WIDTH, SPIN_HEIGHT), GraphicsUnit.Pixel);
                    if (this.Enabled)
                    {
                        // Shrinks the text area by 4 px on each side so the value text stays clear
                        // of the caps: 61 becomes 53.
                        rcSpinner.Inflate(-4, 0);
                        g.DrawString(_strValue, this.Font, Brushes.Black, rcSpinner, strValue);
                    }
                }
			}
			imgBackground.Dispose();
		}

		private Rectangle RectSpinner
		{
			get
			{
				// Example: with Width 200 and units shown, X = 200 − 45 − 61 − 2 = 92, so the
				// spinner spans 92–153. With units hidden, X is 137.
				if (_blnShowUnits)
				{
                    return new Rectangle(this.Width - _intUnitWidth - _intSpinWidth - 2, 0, _intSpinWidth, SPIN_HEIGHT);
				}
				else
				{
                    return new Rectangle(this.Width - _intSpinWidth - 2, 0, _intSpinWidth, SPIN_HEIGHT);
				}
			}
		}

		[System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.ComponentModel.Bindable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.Invalidate(); }
		}

        [Category("Data"), Description("Specifies the value.")]
		public string Value
		{
			get
			{
				return _strValue;
			}
			set
			{
				// Assigning the same string returns early and skips the repaint.
				if (value == _strValue)
				{
					return;
				}
				_strValue = value;
				this.Invalidate();
			}
		}

        public object ValueTag
        {
            get
            {
                return _objValueTag;
            }
            set
            {
                // Because == on object compares references, an equal but separately boxed value
                // still counts as a change and repaints.
                if (value == _objValueTag)
                    return;
                _objValueTag = value;
                this.Invalidate();
            }
        }

		private System.Drawing.ContentAlignment _TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        public ContentAlignment TextAlign
		{
			get
			{
				return _TextAlign;
			}
			set
			{
				_TextAlign = value;
				this.Invalidate();
			}
		}

        private System.Drawing.ContentAlignment _ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        public ContentAlignment ValueTextAlign
        {
            get
            {
                return _ValueTextAlign;
            }
            set
            {
                _ValueTextAlign = value;
                this.Invalidate();
            }
        }

        public ToolStripItemCollection MenuItems
        {
            get
            {
                // Creates a new menu if none exists, so callers always get a collection to add to.
                if (menu == null)
                    menu = new ContextMenuStrip();

                return menu.Items;
            }
            set
            {
                // A null assignment is ignored and leaves the current items in place.
                if (value == null)
                    return;

                menu.Items.Clear();
                menu.Items.AddRange(value);
            }
        }

        public ContextMenuStrip DropDownMenu
        {
            get
            {
                if (menu == null)
                    menu = new ContextMenuStrip();

                return menu;
            }
        }

		public int SpinWidth
		{
			get
			{
				return _intSpinWidth;
			}
			// Only stored; the new width is used at the next paint or click.
			set
			{
				_intSpinWidth = value;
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

		public bool ShowUnits
		{
			get
			{
				return _blnShowUnits;
			}
			set
			{
				_blnShowUnits = value;
				this.Invalidate();
			}
		}

        /// <summary>
        /// Each item routes its click to MenuItemClicked. The item's Tag becomes ValueTag when it
        /// is picked.
        /// </summary>
        public ToolStripMenuItem AddMenuItem(string Name, object Tag = null)
        {
            
            ToolStripMenuItem item = new ToolStripMenuItem(Name, null, new EventHandler(MenuItemClicked));
            item.Tag = Tag;

            menu.Items.Add(item);

            return item;
        }

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Rectangle rcSpinner = this.RectSpinner;
			
			if (rcSpinner.Contains(e.Location))
			{
                // Opens the menu at the spinner's bottom-left corner, converted to screen
                // coordinates.
                menu.Show(this.PointToScreen(new Point(rcSpinner.X, rcSpinner.Bottom)));
			}
		}

		private void MenuItemClicked(object sender, System.EventArgs e)
		{
			var mnuItem = (ToolStripItem)sender;
			// Picking the item already shown returns silently, leaving ValueTag unchanged and
			// raising no Changed event.
			if (mnuItem.Text == Value)
			{
				return;
			}
			
			this.Value = mnuItem.Text;
            this.ValueTag = mnuItem.Tag;
			this.Invalidate();
			
			// Changed is raised only after both Value and ValueTag are updated, so handlers see
			// both new values.
			if (Changed != null)
			{
				Changed(this, new System.EventArgs());
			}
		}

	}
}
