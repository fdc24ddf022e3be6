/*
 * Holds one sort field and its direction, builds the matching ORDER BY fragment, and paints the
 * item as a rounded combo image with a direction arrow and the field caption. Paint stores the
 * bounds it drew in rect, and OrderRect is read from rect, so OrderRect only reflects the layout
 * after Paint has run at least once.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using SYTAREX.UI.Controls;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Graphite
{
    class OrderBuilderItem
    {
        internal OrderBuilderField Field;
        internal bool DESC;
        internal Rectangle rect = new Rectangle();

        public OrderBuilderItem(OrderBuilderField Field, bool DESC = false)
        {
            this.Field = Field;
            this.DESC = DESC;
        }

        public Rectangle OrderRect
        {
            get
            {
                // A 13×17 box at the item's top-left corner, covering the arrow that Paint draws
                // at Left+6, before the caption starts at Left+16.
                return new Rectangle(rect.X, rect.Y, 13, 17);
            }
        }

        public string OrderBy
        {
            get
            {
                // For example, a Field.Name of "Price" gives "Price DESC" when DESC is set and
                // "Price ASC" otherwise.
                if (DESC)
                    return string.Format("{0} DESC", Field.Name);

                return string.Format("{0} ASC", Field.Name);
            }
        }

        public void Paint(Graphics g, int X)
        {
            using (Font fnt = new Font("Tahoma", 9))
            {
                using (StringFormat strCenter = new StringFormat())
                {
                    strCenter.LineAlignment = StringAlignment.Center;
                    strCenter.Alignment = StringAlignment.Center;
                    SizeF szText = g.MeasureString(Field.Caption, fnt);
                    // The 24 extra pixels are 16 before the caption, for the left cap and the
                    // arrow, plus 8 after it. A caption measuring 50.6 px gives a width of 74,
                    // because the cast truncates 74.6.
                    rect = new Rectangle(X, 3, (int)(szText.Width + 24), 20);
                    
                    Bitmap img = SYTAREX.UI.Properties.Resources.OrderBuilderCombo;
                    // The image is drawn in three slices. The 1-px source column at x=6 is
                    // stretched across the middle, which is width − 19 wide. Then the 7-px left
                    // cap and the 12-px right cap, taken from source x=8, are drawn over the ends.
                    // With a width of 74, the middle runs from X+7 to X+62 and the right cap from
                    // X+62 to X+74.
                    g.DrawImage(img, new Rectangle(X + 7, rect.Top, rect.Width - 7 - 12, 17), new Rectangle(6, 0, 1, 17), GraphicsUnit.Pixel);
                    g.DrawImage(img, rect.Left, rect.Top, new Rectangle(0, 0, 7, 17), GraphicsUnit.Pixel);
                    g.DrawImage(img, new Rectangle(rect.Right - 12, rect.Top, 12, 17), new Rectangle(8, 0, 12, 17), GraphicsUnit.Pixel);
                    img.Dispose();
                    
                    // The two arrow images are placed one pixel apart vertically (Top+5 for
                    // descending, Top+4 for ascending).
                    if (DESC)
                        using (Bitmap arrow = SYTAREX.UI.Properties.Resources.SortArrowDESC)
                            g.DrawImage(arrow, rect.Left + 6, rect.Top + 5);
                    else
                        using (Bitmap arrow = SYTAREX.UI.Properties.Resources.SortArrowAsc)
                            g.DrawImage(arrow, rect.Left + 6, rect.Top + 4);

                    g.DrawString(Field.Caption, fnt, Brushes.Black, rect.Left + 16, rect.Top + 1);
                }
            }
        }
    }
}
