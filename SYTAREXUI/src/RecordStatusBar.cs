/*
 * Draws a row of keyed, selectable items, each a colored box with optional image and text, and
 * tracks which item is hovered and which is selected. Layout happens inside OnPaint, which writes
 * each item's Region x and width. Mouse moves hit-test those stored regions, so hit testing
 * follows the last paint. A click on the hovered item selects it and raises Changed, as does
 * setting SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// Region is the item's hit and paint rectangle: AddItem sets its height and
    /// RecordStatusBar.OnPaint sets its x and width.
    /// </summary>
    public class RecordStatusBarItem
    {
        internal Rectangle Region;
        internal string _Key;
        internal string _Text;
        internal Color _Color;
        internal Image _Image;
        public RecordStatusBarItem(string Key, string Text, Color Color, Image Image)
        {
            _Key = Key;
            _Text = Text;
            _Color = Color;
            _Image = Image;
        }
        public string Text { get { return _Text; } set { _Text = value; } }
        public string Key { get { return _Key; } }
        public Color Color { get { return _Color; } set { _Color = value; } }
        public Image Image { get { return _Image; } set { _Image = value; } }
    }


    public class RecordStatusBar : Control
    {
        RecordStatusBarItem _itemSelected;
        RecordStatusBarItem _itemOver;
        /// <summary>
        /// AddItem uses Dictionary.Add, so a repeated key throws ArgumentException; items are laid
        /// out left to right in Values enumeration order.
        /// </summary>
        public Dictionary<string, RecordStatusBarItem> Items = new Dictionary<string, RecordStatusBarItem>();
        public event SimpleEventHandler Changed;

        //border of naviate button
        int _intButtonBorderWidth = 2;
        public RecordStatusBar()
        {
            //ResizeRedraw
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        public RecordStatusBarItem SelectedItem
        {
            get { return _itemSelected; }
            set
            {
                // Assigning the current item does nothing, so Changed fires only on a real change.
                if (value == _itemSelected) return;
                _itemSelected = value;
                this.Invalidate();
                if (Changed != null) Changed(this);
            }
        }
        /// <summary>
        /// The setter does not repaint, so a new width shows only at the next paint.
        /// </summary>
        public int ButtonBorderWidth
        {
            get { return _intButtonBorderWidth; }
            set { _intButtonBorderWidth = value; }
        }

        public RecordStatusBarItem AddItem(string Key, string Text, Color Color, Image Image)
        {
            RecordStatusBarItem item = new RecordStatusBarItem(Key, Text, Color, Image);
            this.Items.Add(Key, item);
            // Height comes from the client height at the time of adding, while x and width stay
            // zero until the next paint, so the item cannot be hit before then.
            item.Region.Height = this.ClientSize.Height;
            this.Invalidate();
            return item;
        }

        void SetItemOver(RecordStatusBarItem item)
        {
            if (_itemOver != item)
            {
                _itemOver = item;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns the first item whose last painted Region contains pt, or null when none does.
        /// </summary>
        RecordStatusBarItem GetItemAtLocation(Point pt)
        {
            foreach (var item in Items.Values)
            {
                if (item.Region.Contains(pt))
                    return item;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetItemOver(GetItemAtLocation(e.Location));
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Uses _itemOver from the latest mouse move, so clicking the selected item or empty
            // space changes nothing.
            if (_itemOver != null && _itemOver != _itemSelected)
            {
                _itemSelected = _itemOver;
                this.Invalidate();
                if (Changed != null) Changed(this);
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
            var x = 0;
            RectangleF rect;
            foreach (var item in Items.Values)
            {
                // Bold marks the selected item, or every item when the control is disabled; the
                // same font measures the text, so bold text gets a wider box.
                var font = (this.Enabled == false || item == _itemSelected) ? new Font(Font, FontStyle.Bold) : new Font(Font, FontStyle.Regular);
                var size = e.Graphics.MeasureString(item._Text, font);
                // Width is 8 pixels of padding plus the text, plus the image width and 4 more:
                // text 50 wide with a 16-pixel image gives 8+50+16+4 = 78.
                var w = (int)(8 + size.Width);
                if (item._Image != null)
                {
                    w += item._Image.Width + 4;
                }
                item.Region.Width = w;
                item.Region.X = x;

                // Hover coloring takes precedence over selection coloring.
                if (item == _itemOver)
                {
                    e.Graphics.DrawBox(item.Region, Color.Orange, Color.Empty, 2.0f, 1.0f);
                }
                else if (item == _itemSelected)
                    e.Graphics.DrawBox(item.Region, Color.FromArgb(255,216,108), Color.Empty, 2.0f, 1.0f);
                else
                    e.Graphics.DrawBox(item.Region, Color.White, Color.Gainsboro, Color.Empty, 2.0f, 90, 1.0f);
                rect = item.Region;
                rect.Inflate(-1, -1);
                e.Graphics.DrawBox(rect, Color.Empty, item.Color, 2.0f, _intButtonBorderWidth);

                if (item._Image != null)
                {
                    if (this.Enabled)
                        e.Graphics.DrawImage(item.Image, rect.X + 2, rect.Y + 2);
                    else
                        ControlPaint.DrawImageDisabled(e.Graphics, item.Image, (int)(rect.X + 2), (int)(rect.Y + 2), Color.Gray);

                    // x briefly holds the image offset that shifts the text rectangle past the
                    // image; it is reset to the next item's position below.
                    x = item.Image.Width + 4;
                    rect.X += x;
                    rect.Width -= x;
                }

                if (this.Enabled == false)
                    e.Graphics.DrawString(item._Text, font, Brushes.DarkGray, rect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                else
                    if (item == _itemSelected)
                    e.Graphics.DrawString(item._Text, font, Brushes.Black, rect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                else
                    e.Graphics.DrawString(item._Text, font, Brushes.Black, rect, GraphicsHelper.FormatFromContentAlignment(ContentAlignment.MiddleLeft));
                // A font is created for each item on every paint, so it is disposed here.
                font.Dispose();


                // The next item starts 4 pixels after this one: a 78-wide item at x 0 ends at 78,
                // so the next starts at 82.
                x = item.Region.Right + 4;
            }
        }
    }
}
