/*
 * A horizontal strip of selectable buttons with coloured frames, kept in a keyed dictionary of
 * RecordStatusBarItem. AddItem stores an item and sets its height. OnPaint lays the items out left
 * to right and writes each Region's X and Width. The mouse handlers then hit-test against those
 * regions. Mouse movement tracks the hovered item, a click makes it the selected one, and a change
 * of selection raises Changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Plastic
{
    public class RecordStatusBar : Control
    {
        #region Members
        public event SimpleEventHandler Changed;
        private RecordStatusBarItem _itemSelected = null;
        private RecordStatusBarItem _itemOver = null;
        private int _intButtonBorderWidth = 2;
        /// <summary>
        /// Public and writable; an item added straight into it keeps a Region height of 0, so it is
        /// drawn flat and can never be hovered or clicked.
        /// </summary>
        public Dictionary<String, RecordStatusBarItem> Items = new Dictionary<string, RecordStatusBarItem>();
        #endregion
        #region Constructors
        public RecordStatusBar()
            : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Raises Changed and repaints only when the new item differs; null clears the selection.
        /// </summary>
        public RecordStatusBarItem SelectedItem
        {
            get
            {
                return _itemSelected;
            }
            set
            {
                if (value != _itemSelected)
                {
                    _itemSelected = value;
                    this.Invalidate();
                    if (Changed != null)
                    {
                        Changed(this);
                    }
                }
            }
        }
        /// <summary>
        /// Line width of each item's coloured inner frame, read on paint; the setter does not
        /// invalidate, so a new value shows on the next repaint.
        /// </summary>
        public int ButtonBorderWidth
        {
            get
            {
                return _intButtonBorderWidth;
            }
            set
            {
                _intButtonBorderWidth = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Dictionary.Add throws on a duplicate key. The height is taken from the client height at
        /// this moment and later resizes leave it unchanged; X and Width stay 0 until the next
        /// paint, so the item cannot be hovered before then.
        /// </summary>
        public RecordStatusBarItem AddItem(string Key, string Text, Color Color, Image Image)
        {
            RecordStatusBarItem itm = new RecordStatusBarItem(Key, Text, Color, Image);
            Items.Add(Key, itm);
            itm.Region.Height = this.ClientSize.Height;
            this.Invalidate();
            return itm;
        }
        private void SetItemOver(RecordStatusBarItem item)
        {
            if (_itemOver != item)
            {
                _itemOver = item;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Returns the first item whose last painted region holds the point, or null when none
        /// does.
        /// </summary>
        private RecordStatusBarItem GetItemAtLocation(Point pt)
        {
            foreach (RecordStatusBarItem itm in this.Items.Values)
            {
                if (itm.Region.Contains(pt))
                {
                    return itm;
                }
            }
            return null;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetItemOver(GetItemAtLocation(e.Location));
        }
        /// <summary>
        /// Selects the item that OnMouseMove marked as hovered; a click on empty space or on the
        /// already selected item does nothing.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_itemOver != null && _itemOver != _itemSelected)
            {
                _itemSelected = _itemOver;
                this.Invalidate();
                if (Changed != null)
                {
                    Changed(this);
                }
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetItemOver(null);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int intX = 0;
            foreach (RecordStatusBarItem itm in Items.Values)
            {
                SizeF s;
                // Measures with the same style used to draw the text (bold when disabled or
                // selected), so the width fits what is drawn.
                using (Font fnt = new Font(this.Font, (Enabled == false || itm == _itemSelected) ? FontStyle.Bold : FontStyle.Regular)) s = e.Graphics.MeasureString(itm._Text, fnt);
                // Width is 8 pixels of padding plus the truncated text width, plus the image width
                // and 4 more; e.g. text 40.6 wide with a 16 pixel image gives 8 + 40 = 48, then 48
                // + 16 + 4 = 68.
                int intItemWidth = 8 + (int)(s.Width);
                if (itm._Image != null)
                {
                    intItemWidth = intItemWidth + itm._Image.Width + 4;
                }
                itm.Region.Width = intItemWidth;
                itm.Region.X = intX;
                // Hover outranks selection: a hovered selected item gets the orange frame.
                if (itm == _itemOver)
                {
                    e.Graphics.DrawBox(itm.Region, Color.Orange, Color.Empty, 2, 1);
                }
                else
                {
                    if (itm == _itemSelected)
                    {
                        e.Graphics.DrawBox(itm.Region, Color.FromArgb(255, 216, 108), Color.Empty, 2, 1);
                    }
                    else
                    {
                        e.Graphics.DrawBox(itm.Region, Color.White, Color.Gainsboro, Color.Empty, 2, 90, 1);
                    }
                }
                // One pixel inside the outer frame; the item's colour frame, image and text are
                // all drawn in this rectangle.
                RectangleF TextRect = itm.Region;
                TextRect.Inflate(-1, -1);
                e.Graphics.DrawBox(TextRect, Color.Empty, itm.Color, 2, _intButtonBorderWidth);
                if (itm._Image != null)
                {
                    if (this.Enabled)
                    {
                        e.Graphics.DrawImage((Image)itm.Image, TextRect.X + 2, TextRect.Y + 2);
                    }
                    else
                    {
                        ControlPaint.DrawImageDisabled(e.Graphics, (Image)itm.Image, (int)(TextRect.X + 2), (int)(TextRect.Y + 2), Color.Gray);
                    }
                    intX = itm.Image.Width + 4;
                    // Moves the text start past the image plus a 4 pixel gap.
                    TextRect.X += intX;
                    TextRect.Width -= intX;
                }
                if (Enabled == false)
                {
                    using (Font fnt = new Font(this.Font, FontStyle.Bold)) e.Graphics.DrawString(itm._Text, fnt, Brushes.DarkGray, TextRect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                }
                else
                {
                    if (itm == _itemSelected)
                    {
                        using (Font fnt = new Font(this.Font, FontStyle.Bold)) e.Graphics.DrawString(itm._Text, fnt, Brushes.Black, TextRect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                    }
                    else
                    {
                        using (Font fnt = new Font(this.Font, FontStyle.Regular)) e.Graphics.DrawString(itm._Text, fnt, Brushes.Black, TextRect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                    }
                }
                // The next item starts 4 pixels after this one's right edge; e.g. a region at X 0
                // with width 68 puts the next item at 72.
                intX = itm.Region.Right + 4;
            }
        }
        #endregion
    }
}
