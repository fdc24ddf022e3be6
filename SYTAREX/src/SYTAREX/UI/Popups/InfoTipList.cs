/*
 * Shows a fixed-size popup table with one row per item (caption, value and unit) and a small copy
 * button in the bottom-right corner that puts every row on the clipboard as text. Callers fill the
 * list with AddItem, or empty it with Clear, and then call DoLayout, which measures the captions
 * and fixes the control's size. OnPaint and the copy button's rectangle both depend on that size
 * and on the measured caption width. The mouse handlers keep the pointer position and the press
 * state, so the button is drawn hovered or pressed, and a release inside the button copies the
 * rows.
 */
namespace SYTAREX.UI.Popups {
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public class InfoTipList : PopupContentControl
    {
        private Bitmap bmpCopy = Resources.EditCopy;
        private const int CELL_HEIGHT = 20;
        /// <summary>
        /// Caption column width in pixels, set by DoLayout; OnPaint starts the value column at this
        /// offset, so it stays zero until DoLayout runs.
        /// </summary>
        private int _captionWidth;
        private bool _isMouseDown;
        private Point _ptMouse = Point.Empty;
        private const int PAD = 2;
        private const int UNIT_WIDTH = 40;
        private const int VALUE_WIDTH = 0x46;

        private List<InfoTipItem> items = new List<InfoTipItem>();
        private Font _font;

        public InfoTipList()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The font is also kept in _font so that Dispose can release it.
            this.Font = this._font = new Font("Tahoma", 10f, FontStyle.Bold);
        }

        public void AddItem(string Caption, float Value, UnitModes Units, UnitsSystems System = UnitsSystems.Metric, Bitmap Image = null)
        {
            this.items.Add(new InfoTipItem(Caption, Value, Units, System, Image));
        }

        public void Clear()
        {
            this.items.Clear();
        }

        private void CopyTipToClipboard()
        {
            StringBuilder builder = new StringBuilder();
            foreach (InfoTipItem item in this.items)
            {
                // Writes one line per row, in list order, as caption, equals sign, value and unit.
                builder.AppendLine(string.Format("{0} = {1} {2}", item.Caption, item.ValueString, item.UnitString));
            }
            Clipboard.Clear();
            Clipboard.SetText(builder.ToString());
        }

        public void DoLayout()
        {
            // Starts at 50, so short captions or an empty list still get a 50 px column before
            // padding.
            this._captionWidth = 50;
            // Reading Handle creates the window handle if it does not exist yet, so DoLayout can
            // measure text before the control is shown.
            using (Graphics graphics = Graphics.FromHwnd(base.Handle))
            {
                foreach (InfoTipItem item in this.items)
                {
                    SizeF ef = graphics.MeasureString(item.Caption, this.Font);
                    if (ef.Width > this._captionWidth)
                    {
                        this._captionWidth = (int)ef.Width;
                    }
                }
                // Example: a longest caption measured at 92.6 px truncates to 92 and becomes 100,
                // giving width 100+70+40+4 = 214; three rows give height 3*20+26 = 86.
                this._captionWidth += 8;
                int width = (this._captionWidth + 0x46) + 40 + 4;
                int height = (this.items.Count * 20) + 0x1a;
                // Setting MinimumSize and MaximumSize to the same size pins the control against
                // resizing.
                base.Size = base.MinimumSize = base.MaximumSize = new Size(width, height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press counts only when it starts inside the copy button.
            if (this.RectCopyButton().Contains(e.Location))
            {
                this._isMouseDown = true;
                base.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Point.Empty (0,0) is outside the bottom-right button at laid-out sizes, so leaving
            // removes the hover highlight.
            this._ptMouse = Point.Empty;
            this._isMouseDown = false;
            base.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this._ptMouse = e.Location;
            base.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The press is cleared on every release, but the copy runs only when the release is
            // inside the button.
            this._isMouseDown = false;
            if (this.RectCopyButton().Contains(e.Location))
            {
                this.CopyTipToClipboard();
            }
            base.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.FillRectangle(Brushes.White, base.ClientRectangle);
            // Row rectangle inset 2 px; the caption is drawn at its left edge and the unit in its
            // last 40 px.
            System.Drawing.RectangleF ef = new Rectangle(2, 2, base.Width - 4, 20);
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                foreach (InfoTipItem item in this.items)
                {
                    format.Alignment = StringAlignment.Near;
                    graphics.DrawString(item.Caption, this.Font, Brushes.DimGray, ef, format);
                    RectangleF layoutRectangle = new RectangleF(ef.Right - 40f, ef.Y, 40f, 20f);
                    graphics.DrawString(item.UnitString, this.Font, Brushes.DimGray, layoutRectangle, format);
                    format.Alignment = StringAlignment.Far;
                    // The value is right-aligned in a 70 px cell that starts after the caption
                    // column, with a gray separator at its left edge.
                    layoutRectangle = new RectangleF(ef.X + this._captionWidth, ef.Y, 70f, 20f);
                    graphics.DrawString(item.ValueString, this.Font, Brushes.Black, layoutRectangle, format);
                    graphics.DrawLine(Pens.Gray, layoutRectangle.X, layoutRectangle.Y - 2f, layoutRectangle.X, layoutRectangle.Bottom);
                    graphics.DrawLine(Pens.Gainsboro, 0f, ef.Bottom, ef.Right + 2f, ef.Bottom);
                    ef.Y += 20f;
                }
                graphics.DrawLine(Pens.Gray, 0f, ef.Y, ef.Right, ef.Y);
            }
            Rectangle rect = this.RectCopyButton();
            // The highlight is drawn only while the pointer is over the button, and it shows
            // pressed only while the press is held.
            if (rect.Contains(this._ptMouse))
            {
                if (this._isMouseDown)
                {
                    PlasticGradientRenderer.DrawGradientRectangle(graphics, rect, PlasticGradientRenderer.ColorsPressed, ButtonBorders.Full);
                }
                else
                {
                    PlasticGradientRenderer.DrawGradientRectangle(graphics, rect, PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
                }
            }
            graphics.DrawImage(this.bmpCopy, rect.X + 2, rect.Y + 2);
            graphics.DrawRectangle(Pens.Black, 0, 0, base.Width - 1, base.Height - 1);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && (this._font != null))
            {
                this._font.Dispose();
                this._font = null;
            }
        }

        /// <summary>
        /// A 20 px square inset 2 px from the bottom-right corner, below the last row because
        /// DoLayout adds 26 px of height.
        /// </summary>
        private Rectangle RectCopyButton() =>
            new Rectangle((base.Width - 20) - 2, (base.Height - 20) - 2, 20, 20);
    }
}
