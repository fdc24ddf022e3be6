/*
 * Draws a fixed-height combo face from slices of one background image and, on click, opens a
 * gallery drop-down beneath it. The drop-down is created in the constructor, owned by the combo
 * and disposed with it. Choosing an item in the drop-down comes back through ItemClicked, which
 * stores the item, runs the OnGalleryItemChanged hook, repaints and raises Changed, in that order.
 * Mouse events only flip the hover and pressed flags and repaint, and OnPaint picks the image row
 * from those flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
    /// <summary>
    /// Provides a dropdown of items via a GalleryDropDown to select from
    /// </summary>
    [
    Designer(typeof(GalleryComboDesigner))
    ]
    public class GalleryCombo : System.Windows.Forms.UserControl
    {
        //----------------------------------------------------------
        #region Events
        public event SimpleEventHandler Changed;
        #endregion
        //----------------------------------------------------------
        #region Declarations
        GalleryItem _selectedItem = new GalleryItem();
        bool _blnMouseDown;
        bool _blnMouseOverButton;
        public bool ReadOnly = false;
        internal GalleryDropDown _dropDown;
        #endregion
        //----------------------------------------------------------
        #region Constructor and Methods
        public GalleryCombo()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
            _dropDown = new GalleryDropDown();
            _dropDown.ItemClicked += new ItemClickedHandler(GalleryItemClicked);
        }
        private void GalleryItemClicked(object sender, string Key)
        {
            // The key is looked up again in the drop-down. The derived-class hook runs before the
            // repaint and before Changed subscribers see the new item.
            _selectedItem = _dropDown.Item(Key);
            OnGalleryItemChanged(Key);
            Invalidate();
            if (Changed != null) {
                Changed(this);
            }
        }

        /// <summary>
        /// When overriden in a derived class the user defeind functionality can be added to handle the selection of an item
        /// </summary>
        /// <param name="Key"></param>
        protected virtual void OnGalleryItemChanged(string Key)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The drop-down is never added to Controls here, so it is disposed explicitly along
            // with the combo.
            if (disposing && _dropDown != null) _dropDown.Dispose();
            base.Dispose(disposing);
        }
        #endregion
        //----------------------------------------------------------
        private void InitializeComponent()
        {
            // 
            // GalleryCombo
            // 
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Cursor = Cursors.Arrow;
            this.MaximumSize  = new System.Drawing.Size(2000, 21);
            this.MinimumSize = new System.Drawing.Size(21, 21);
            this.Name = "GalleryCombo";
            this.Size = new System.Drawing.Size(150, 21);
            this.ResumeLayout(false);
        }
        //----------------------------------------------------------
        #region Properties
        public bool ShowScrollBar {
            get {return _dropDown.ShowScrollBar;}
            set {_dropDown.ShowScrollBar = value;}
        }
        public GalleryItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                Invalidate();
            }
        }
        public string SelectedKey
        {
            get
            {
                // Reads as an empty string when no item is selected, e.g. after SelectedItem is
                // set to null.
                if (_selectedItem == null) return "";
                return _selectedItem.Key;
            }
            set
            {
                // Setting a key resolves it through the drop-down's items, so the key should
                // belong to an item added with AddItem; Changed is not raised on this path.
                _selectedItem = _dropDown.Item(value);
                Invalidate();
            }
        }

        #endregion
        //----------------------------------------------------------
        #region Methods
        private void ShowDropDown()
        {
            // The hook runs first so a derived class can fill or change the list before its height
            // is measured.
            BeforeDropDown();
            Screen screen = sytarexScreen.GetControlScreen(this);
            // A list taller than the screen is cut to the screen height, and if its content
            // (ListHeight) is then taller than the list, the scroll bar is switched on; e.g. 1200
            // pixels of content on a 1080-high screen gives height 1080 and a scroll bar.
            if (_dropDown.List.Height > screen.Bounds.Height) _dropDown.List.Height = screen.Bounds.Height;
            if (_dropDown.List.ListHeight > _dropDown.List.Height) _dropDown.ShowScrollBar = true;
            _dropDown.Show(this, 0, Height);

        }

        public GalleryItem AddItem(string Key, string Caption, string Description, Image Image=null, bool Active=true)
        {
            return _dropDown.AddItem( Key, Caption, Description,  Image, Active);
        }


        /// <summary>
        /// Override to prepare the dropdown and list.
        /// </summary>
        protected virtual void BeforeDropDown()
		{
		}

        #endregion
        //----------------------------------------------------------
        #region Overriden Methods
   		protected override void OnPaint(PaintEventArgs e)
        {
            // The background image holds four 21-pixel rows: 0 normal, 21 hover, 42 hover while
            // pressed, 63 disabled. Disabled overrides any mouse state, and pressed without hover
            // keeps row 0.
            int offset_y = 0;
            if (this.Enabled)
            {
                if (_blnMouseOverButton)
                {
                    offset_y = 21;
                    if (_blnMouseDown) offset_y = 42;
                }
            }
            else
            {
                offset_y = 63;
            }
            // The face is built from three slices of the chosen row: a 3-pixel left cap, a
            // 15-pixel right cap taken from x 21, and a 2-pixel strip from x 6 stretched between
            // them. At Width 150 the right cap starts at 135 and the strip covers x 3 to 135.
            e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground, 0, 0, new Rectangle(0, offset_y, 3, 21), GraphicsUnit.Pixel);
            e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground, Width - 15, 0, new Rectangle(21, offset_y, 15, 21), GraphicsUnit.Pixel);
            e.Graphics.DrawImage(Properties.Resources.ComboButtonBackground, new Rectangle(3, 0, Width - 18, 21),new Rectangle(6, offset_y, 2, 21), GraphicsUnit.Pixel);
            Rectangle rect = ClientRectangle;
            // Shrinking the client area by 2 on each side and 4 top and bottom gives the caption
            // box, e.g. (2, 4, 146, 13) for a 150×21 control.
            rect.Inflate(-2, -4);

            if (_selectedItem != null)
            {
                e.Graphics.DrawString(_selectedItem.Caption, Font, Brushes.Black, rect);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOverButton = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOverButton = false;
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

        protected override void OnClick(EventArgs e)
        {
            if (ReadOnly) return;
            ShowDropDown();
        }
        #endregion
        //----------------------------------------------------------
    }
}
