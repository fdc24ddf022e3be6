/*
 * Stacks GalleryItems top to bottom in one column, tracks the item under the mouse, and reports
 * clicks and selection changes. LayoutItems sets each item's Y to the running total of the heights
 * above it, along with its width and image padding, which makes each item remeasure. LayoutList
 * runs that and then sets up the vertical scroll bar; it is called on resize and when the padding
 * or the scroll-bar setting changes. Painting and hit-testing both shift items up by the scroll
 * bar's value. _itemSelected follows the mouse, while _selectedItem is the item chosen by a click.
 */
using System;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;

namespace SYTAREX.UI.Plastic.Gallery
{
    public class GalleryList : System.Windows.Forms.UserControl
    {
        //----------------------------------------------------------
        #region Events
        public event ItemClickedHandler ItemClicked;
        public event SimpleEventHandler SelectionChanged;
        #endregion
        //----------------------------------------------------------
        #region Declarations
        internal Collection<GalleryItem> _colItems = new Collection<GalleryItem>();
        GalleryItem _itemSelected;

        Size _sizeImagePad = new Size(3, 3);
        bool _blnMouseDown;

        /// <summary>
        /// Turns on alternating row colours in OnPaint. _blnBackColorOdd is the toggle used for
        /// this and is reset at the start of every paint.
        /// </summary>
        internal bool _blnAlternatingBackground;
        Color _colorAlternateRow = Color.WhiteSmoke;
        bool _blnBackColorOdd = false;

        Color _colorSeperator = Color.Empty;
        bool _blnAllowSelection;
        bool _blnShowSelectionHilight = true;
        bool _blnShowScrollBar;
        GalleryItem _selectedItem;

        private VScrollBar scrollBar;
        int _intListHeight;

        #endregion
        //----------------------------------------------------------
        #region Constrcutor and Methods
        public GalleryList()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }


        private void InitializeComponent()
        {
            this.scrollBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // scrollBar
            // 
            this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBar.Location = new System.Drawing.Point(270, 0);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(17, 164);
            this.scrollBar.TabIndex = 0;
            this.scrollBar.Visible = false;
            this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
            this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
            // 
            // GalleryList
            // 
            this.Controls.Add(this.scrollBar);
            this.Name = "GalleryList";
            this.Size = new System.Drawing.Size(287, 164);
            this.ResumeLayout(false);
        #endregion
        //----------------------------------------------------------
        #region Properties
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Collection<GalleryItem> Items
        {
            get
            {
                return this._colItems;
            }
        }

        public Size ImagePadding
        {
            get { return _sizeImagePad; }
            set
            {
                _sizeImagePad = value;
                LayoutList();
                Invalidate();
            }
        }

        public int ListHeight
        {
            get
            {
                // An empty list reports 32. Otherwise the items are laid out first so the total is
                // current; e.g. items of 38, 38 and 33 give 38 + 38 + 33 + 2 = 111.
                if (_colItems.Count == 0) return 32;
                LayoutItems();
                return _intListHeight;
            }
        }

        public Color AlternateRowColor
        {
            get { return _colorAlternateRow; }
            set { _colorAlternateRow = value; }
        }

        public Color SeperatorColor
        {
            get { return _colorSeperator; }
            set { _colorSeperator = value; }
        }
        

        /// <summary>
        /// If true the user can select an item in the list
        /// </summary>
        public bool AllowSelection
        {
            get { return _blnAllowSelection; }
            set { _blnAllowSelection = value; }
        }
        public GalleryItem SelectedItem {get{return _selectedItem;}set{_selectedItem=value;}}

        public bool ShowSelectionHilight { get { return _blnShowSelectionHilight; } set { _blnShowSelectionHilight = value; } }
        #endregion
        //----------------------------------------------------------
        #region Methods

        public bool ShowScrollBar
        {
            get
            {
                return _blnShowScrollBar;
            }
            set
            {
                _blnShowScrollBar = value;
                LayoutList();
            }
        }

        public void Clear()
        {
            // The selection is dropped along with the items, so SelectedItem cannot point to a
            // removed entry. The items themselves are not disposed.
            _selectedItem = null;
            this.Items.Clear();
        }
        /// <summary>
        /// Adding an item does not lay it out. Positions and heights are set on the next
        /// LayoutList, resize or ListHeight read.
        /// </summary>
        public GalleryItem AddItem(string Key, string Caption, string Descrtiption, Image Image, bool Active=true, object Tag=null)
        {
            GalleryItem item = new GalleryItem(Key, Caption, Descrtiption, Image, Active, Tag);
            _colItems.Add(item);
            return item;
        }
        public void AddItem(GalleryItem item)
        {
            _colItems.Add(item);
        }

        /// <summary>
        /// Layout the list. If the list has no items, does nothing
        /// </summary>
        public void LayoutList()
        {
            // With no items, only the scroll bar's visibility is set; item layout and the repaint
            // are skipped.
            if(_colItems.Count==0) {
                scrollBar.Visible = _blnShowScrollBar;
                return;
            }
            LayoutItems();
            if (_blnShowScrollBar)
            {
                scrollBar.Visible = true;
                // Scrolling is needed only when the content is taller than the client area. For
                // example, a 500-high list in a 164-high control gives Maximum 500 and LargeChange
                // 164, so the largest reachable Value is 500 − 164 + 1 = 337.
                if (_intListHeight >this.ClientSize.Height )
                {
                    scrollBar.Enabled = true;
                    scrollBar.Maximum = _intListHeight;
                	scrollBar.LargeChange =  this.Height;
                	scrollBar.SmallChange = 32;
                }
                else
                {
                    scrollBar.Enabled = false;
                    // When everything fits, the offset returns to 0 so no rows stay scrolled out
                    // of view.
                    scrollBar.Value = 0;
                }
            }
            else
            {
                scrollBar.Visible = false;
            }

            Invalidate();
        }
        internal void LayoutItems()
        {
            Size size = ClientSize;
            int width = size.Width;
            _intListHeight = 0;

            foreach (GalleryItem item in _colItems)
            {
                item.Client.X = 0;
                item.Client.Y = _intListHeight;
                // While the scroll bar is shown, items are narrowed by its width so they do not
                // run under it.
                item.Width = _blnShowScrollBar ? width - scrollBar.Width : width;
                item.ImagePad = _sizeImagePad;
                _intListHeight += item.Client.Height;
            }
            _intListHeight += 2;
        }

        #endregion
        //----------------------------------------------------------
        #region Overriden Methods
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutList();
        }

  		protected override void OnPaint(PaintEventArgs e)
        {
            Color BackColor = Color.White;
            _blnBackColorOdd = false;
            e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
            foreach (GalleryItem item in _colItems)
            {
                if (_blnAlternatingBackground)
                {
                    // The toggle flips before each item, so the first row is white and the second
                    // uses AlternateRowColor.
                    _blnBackColorOdd = !_blnBackColorOdd;
                    if (_blnBackColorOdd) BackColor = Color.White; else BackColor = _colorAlternateRow;
                }
                // The hovered item gets the mouse-over look, and -scrollBar.Value moves every row
                // up by the scrolled distance.
                item.Paint(e, item == _itemSelected, _blnMouseDown, BackColor, _colorSeperator, _selectedItem == item,_blnShowSelectionHilight, -scrollBar.Value);
            }
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The item rectangle is in list coordinates, so the scroll offset is added to the
            // mouse position here.
            if (_itemSelected != null && _itemSelected.Client.Contains(e.X, e.Y + scrollBar.Value)) return;
            // Each item rectangle is moved into control coordinates by subtracting the scroll
            // offset before the mouse point is tested. The rectangle spans the whole control
            // width.
            Rectangle rect = new Rectangle(0, 0, this.Width, 32);
            foreach (GalleryItem item in _colItems)
            {
                rect.Y = item.Client.Y - scrollBar.Value;
                rect.Height = item.Client.Height;
                if (rect.Contains(e.Location))
                {
                    _itemSelected = item;
                    Invalidate();
                    return;
                }
            }
            // Repaints only when the hover actually goes away, not on every move over empty space.
            if (_itemSelected != null)
            {
                _itemSelected = null;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _itemSelected = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _blnMouseDown = true;
            // The pressed look appears only on the hovered item, so a press elsewhere needs no
            // repaint.
            if (_itemSelected != null) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _blnMouseDown = false;
            if (_itemSelected != null) Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if(_blnAllowSelection)
            {
                // With selection allowed, a click on empty space sets the selection to null and
                // still raises SelectionChanged.
                _selectedItem = _itemSelected;
                if (SelectionChanged != null) SelectionChanged(this);
                Invalidate();
            }
            // ItemClicked passes the hovered item as sender, along with its key, and fires whether
            // or not selection is allowed.
            if (_itemSelected != null && ItemClicked != null) ItemClicked(_itemSelected, _itemSelected.Key);
        }

        #endregion
        //----------------------------------------------------------
        #region scrollbar Methods
        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
        }

        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Paint reads scrollBar.Value, so a repaint is all a scroll needs.
            Invalidate();
        }
        #endregion
    }
}
