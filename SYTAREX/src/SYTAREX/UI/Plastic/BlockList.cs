/*
 * Shows a wrapping grid of fixed-size rounded blocks, each with an optional image, a bold title
 * and a description, plus an optional command toolbar on the right. Callers add items with
 * AddBlock and then call LayoutBlocks. LayoutBlocks gives each BlockListItem a rectangle in
 * content coordinates, then either sizes the scrollbar or resizes the control to fit. Painting and
 * hit testing both shift those rectangles up by the scrollbar value, so what is drawn and what is
 * clicked agree. A mouse press selects at most one block, and a double click reports the block
 * under that press.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace SYTAREX.UI.Plastic
{
    public class BlockList : UserControl
    {
        public delegate void BlockDoubleClickedDelegate(object source, BlockListItem block);
        public event BlockDoubleClickedDelegate BlockDoubleClicked;
        public event SimpleEventHandler ClientHeightChanged;

        VScrollBar scrollBar;
        /// <summary>
        /// Display and layout order: LayoutBlocks fills rows left to right in this order, and hit
        /// testing returns the first match.
        /// </summary>
        List<BlockListItem> _blocks = new List<BlockListItem>();
        Bitmap _BlockImage;
        PlasticToolStrip toolbar;

        internal Color _colorBlockTop = Color.WhiteSmoke;
        internal Color _colorBlockBottom = Color.LightGray;
        internal Color _colorBlockBorder = Color.DimGray;
        Size _sizeBlock = new Size(128, 32);
        /// <summary>
        /// Location of the last mouse press, reused by OnDoubleClick because its EventArgs carry no
        /// position.
        /// </summary>
        Point _ptMouse;

        public BlockList()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        void InitializeComponent()
        {
            this.scrollBar = new System.Windows.Forms.VScrollBar();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.SuspendLayout();
            // 
            // scrollBar
            // 
            this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBar.Location = new System.Drawing.Point(412, 0);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(17, 150);
            this.scrollBar.TabIndex = 0;
            this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Location = new System.Drawing.Point(429, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(28, 150);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 1;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // BlockList
            // 
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.toolbar);
            this.Name = "BlockList";
            this.Size = new System.Drawing.Size(457, 150);
            this.ResumeLayout(false);
        }

        public Size BlockSize
        {
            get { return _sizeBlock; }
            set
            {
                _sizeBlock = value;
                Invalidate();
            }
        }

        public Color ColorBlockTop
        {
            get { return _colorBlockTop; }
            set
            {
                _colorBlockTop = value;
                Invalidate();
            }
        }

        public Color ColorBlockBottom
        {
            get { return _colorBlockBottom; }
            set
            {
                _colorBlockBottom = value;
                Invalidate();
            }
        }

        public Color ColorBlockBorder
        {
            get { return _colorBlockBorder; }
            set
            {
                _colorBlockBorder = value;
                Invalidate();                
            }
        }

        public Bitmap BlockImage
        {
            get { return _BlockImage; }
            set
            {
                _BlockImage = value;
                Invalidate();                
            }
        }

        /// <summary>
        /// Returns the first selected block in list order, or null; OnMouseDown keeps at most one
        /// block selected.
        /// </summary>
        public BlockListItem SelectedItem
        {
            get
            {
                foreach (BlockListItem b in _blocks)
                {
                    if (b._IsSelected)
                    {
                        return b;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The fallback image is taken at call time, so a later BlockImage change does not reach
        /// existing blocks. The new block keeps its default 64x32 rectangle at the origin until
        /// LayoutBlocks runs.
        /// </summary>
        public void AddBlock(string Title, string Description = "", string UUID = "", Bitmap Image = null)
        {
            if (Image == null && _BlockImage != null)
            {
                Image = _BlockImage;
            }
            _blocks.Add(new BlockListItem(Title, Description, UUID, Image));
        }
        /// <summary>
        /// Both removal paths relayout in height-fitting mode, so the control may shrink, though
        /// not below 60 pixels.
        /// </summary>
        public void RemoveBlock(BlockListItem item)
        {
            _blocks.Remove(item);
            LayoutBlocks(LayoutModes.AdjustHeight);
            Invalidate();
        }
        public void Clear()
        {
            _blocks.Clear();
            LayoutBlocks(LayoutModes.AdjustHeight);
            Invalidate();
        }

        /// <summary>
        /// The toolbar is shown, and its width reserved in height-fitting layout, only from the
        /// next LayoutBlocks call onwards.
        /// </summary>
        public ToolStripButton AddCommand(string Text, EventHandler onClick, Image Image, ToolStripItemDisplayStyle DisplayStyle = ToolStripItemDisplayStyle.Image)
        {
            ToolStripButton tsb = new ToolStripButton(Text, Image, onClick);
            tsb.DisplayStyle = DisplayStyle;
            toolbar.Items.Add(tsb);
            return tsb;
        }

        /// <summary>
        /// Flows blocks into rows with 3-pixel gaps. Example with 128x32 blocks, a 457-wide control
        /// and the 17-wide scrollbar: w is 440 and blocks go at x 3, 134 and 265. A fourth block at
        /// 396 would end at 524, past 437, so it wraps to x 3, y 38.
        /// </summary>
        public void LayoutBlocks(LayoutModes adjustHeight = LayoutModes.Scrollbars)
        {
            int x = 3;
            int y = 3;
            int w = Width - scrollBar.Width;
            // Keeps the first block on the first row even when it is wider than the available
            // width, instead of wrapping it below an empty row.
            bool first = true;
            
            // Height-fitting mode has no scrollbar, so its width is reclaimed; only the toolbar's
            // width is reserved, and only when it has items.
            if (adjustHeight == LayoutModes.AdjustHeight)
            {
                w = Width;
                if (toolbar.Items.Count > 0)
                {
                    w -= toolbar.Width;
                }
            }

            foreach (BlockListItem b in _blocks)
            {
                b._rectBlock = new Rectangle(x, y, _sizeBlock.Width, _sizeBlock.Height);
                if (!first && b._rectBlock.Right > w - 3)
                {
                    x = 3;
                    y += _sizeBlock.Height + 3;
                    b._rectBlock = new Rectangle(x, y, _sizeBlock.Width, _sizeBlock.Height);
                }
                x += b._rectBlock.Width + 3;
                first = false;
            }
            y += _sizeBlock.Height + 3;

            if (adjustHeight == LayoutModes.Scrollbars)
            {
                // Example: three rows give y = 108; at Height 60 the maximum is 108 - 60 + 35 =
                // 83, with LargeChange 35 and SmallChange 17.
                if (y > ClientSize.Height)
                {
                    scrollBar.Enabled = true;
                    scrollBar.Maximum = y - Height + _sizeBlock.Height + 3;
                    scrollBar.LargeChange = _sizeBlock.Height + 3;
                    scrollBar.SmallChange = scrollBar.LargeChange / 2;
                }
                else
                {
                    scrollBar.Enabled = false;
                    scrollBar.Value = 0;
                }
                scrollBar.Visible = true;
            }
            else
            {
                int h = Height;
                int nh = y + 3;
                // An empty list or a single row of 32-pixel blocks (nh 41) still gets 60 pixels.
                if (nh < 60) nh = 60;
                if (nh != h)
                {
                    // Setting Height raises OnResize, which reruns this layout; that nested pass
                    // finds nh equal to Height and stops.
                    Height = nh;
                    if (ClientHeightChanged != null)
                    {
                        ClientHeightChanged(this);
                    }
                }
                scrollBar.Visible = false;
            }
            toolbar.Visible = toolbar.Items.Count > 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (BlockListItem b in _blocks)
            {
                b.Paint(this, e.Graphics, scrollBar.Value);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            BlockListItem item = BlockAtPoint(_ptMouse);
            if (item != null && BlockDoubleClicked != null)
            {
                BlockDoubleClicked(this, item);
            }
        }
        /// <summary>
        /// Tests against on-screen rectangles, that is content rectangles shifted by the scroll
        /// value; overlapping blocks resolve to the earlier one in the list.
        /// </summary>
        BlockListItem BlockAtPoint(Point pt)
        {
            foreach (BlockListItem b in _blocks)
            {
                if (b.BlockOnScreen(scrollBar.Value).Contains(pt))
                {
                    return b;        
                }
            }
            return null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A resize always relayouts in height-fitting mode, so the control grows or shrinks to
            // fit its blocks rather than scrolling.
            LayoutBlocks(LayoutModes.AdjustHeight);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _ptMouse = e.Location;
            foreach (BlockListItem b in _blocks)
            {
                b._IsSelected = false;
            }
            BlockListItem item = BlockAtPoint(_ptMouse);
            if (item != null) item._IsSelected = true;
            Invalidate();
        }

        void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
        }
    }

    /// <summary>
    /// One block's data and drawing; its rectangle is set by BlockList.LayoutBlocks and kept in
    /// content coordinates.
    /// </summary>
    public class BlockListItem
    {
        const int PAD = 2;

        internal string _UUID;
        internal string _Title;
        internal string _Description;
        internal bool _IsSelected;

        internal Rectangle _rectBlock = new Rectangle(0, 0, 64, 32);
        internal Bitmap _Image;

        public BlockListItem(string Title, string Description, string UUID = "", Bitmap Image = null)
        {
            _UUID = UUID;
            _Title = Title;
            _Description = Description;
            _Image = Image;
        }

        public string UUID
        {
            get { return _UUID; }
            set { _UUID = value; }
        }
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public Bitmap Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        internal Rectangle BlockOnScreen(int OffsetY)
        {
            return new Rectangle(_rectBlock.X, _rectBlock.Y - OffsetY, _rectBlock.Width, _rectBlock.Height);
        }

        /// <summary>
        /// Draw order matters: fill first, then the clipped image and text, then the border last so
        /// it stays on top.
        /// </summary>
        internal void Paint(BlockList Parent, Graphics g, int OffsetY)
        {
            Rectangle r = BlockOnScreen(OffsetY);
            GraphicsPath path = GraphicsHelper.GetRoundedRect(r, PAD);
            LinearGradientBrush b;
            if (_IsSelected)
            {
                PlasticGradientRenderer.DrawGradientRectangle(g, new Rectangle(r.X, r.Y, r.Width + 1, r.Height + 1),
                    PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
            }
            else
            {
                b = new LinearGradientBrush(r, Parent._colorBlockTop, Parent._colorBlockBottom, 90);
                g.FillPath(b, path);
                b.Dispose();
            }

            // Clipping to the rounded path keeps image and text inside the corners and the block's
            // bottom edge.
            g.SetClip(path);
            RectangleF rTest = new RectangleF(r.X + PAD, r.Y + PAD, r.Width - 2*PAD, r.Height);
            if (_Image != null)
            {
                g.DrawImage(_Image, r.X + 2, r.Y + 2);
                rTest.X += _Image.Width;
            }
            using (Font fontBold = new Font(Parent.Font, FontStyle.Bold))
            {
                using (SolidBrush brushTitle = new SolidBrush(Color.FromArgb(20, 20, 20)))
                {
                    g.DrawString(_Title, fontBold, brushTitle, rTest.X, rTest.Y);
                }
                SizeF sz = g.MeasureString(_Title, fontBold);
                // The description starts under the title's measured height and wraps within the
                // remaining block width.
                rTest.Y += sz.Height;
                g.DrawString(_Description, Parent.Font, Brushes.Black, rTest);
            }
            g.ResetClip();

            using (Pen pen = new Pen(Parent._colorBlockBorder, 1))
            {
                g.DrawPath(pen, path);
            }
            path.Dispose();
        }
    }
}
