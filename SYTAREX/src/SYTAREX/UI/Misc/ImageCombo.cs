/*
 * An owner-drawn combo box that draws each item's text after an icon slot, taking the icon from
 * the item's own Image or from the shared ImageList by index. A non-ImageComboItem entry is drawn
 * as plain text in the same column, and the closed box with no item index shows the control's
 * Text.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Misc\ImageCombo\ImageCombo.toolbox.png")]
    public class ImageCombo : ComboBox
    {
        /// <summary>
        /// Starts as an empty ImageList, so the text offset in OnDrawItem always has an ImageSize
        /// to read even if no list is assigned.
        /// </summary>
        private ImageList imgs = new ImageList();

        public ImageCombo()
        {
            // Fixed owner-draw makes the base ComboBox call OnDrawItem for every item, with every
            // item the same height.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public ImageList ImageList
        {
            set
            {
                imgs = value;
            }
            get
            {
                return imgs;
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // A negative index means there is no entry in Items to draw, so only the Text is
            // drawn, shifted right by the icon width so it lines up with the list entries.
            if (e.Index < 0)
            {
                if (SelectedItem is ImageComboItem)
                {
                    ImageComboItem item = ((ImageComboItem)SelectedItem);
                    using (SolidBrush brush = new SolidBrush(e.ForeColor))
                        e.Graphics.DrawString(Text, e.Font, brush, e.Bounds.Left + item.Image.Width, e.Bounds.Top);
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(e.ForeColor))
                        e.Graphics.DrawString(Text, e.Font, brush, e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top);
                }
            }
            else
            {
                // This is an exact type match, unlike the is test above, so a subclass of
                // ImageComboItem falls through to the plain ToString branch.
                if (Items[e.Index].GetType() == typeof(ImageComboItem))
                {
                    ImageComboItem item = ((ImageComboItem)Items[e.Index]);

                    // Transparent acts as the "not set" value: such an item takes the
                    // system-supplied foreground colour instead.
                    Color foreColor = item.ForeColor != Color.FromKnownColor(KnownColor.Transparent) ? item.ForeColor : e.ForeColor;
                    // The bold font is created here and disposed further down only when Mark is
                    // true, because e.Font is owned by the event and must not be disposed.
                    Font font = item.Mark == true ? new Font(e.Font, FontStyle.Bold) : e.Font;
                    SolidBrush brush = new SolidBrush(foreColor);
                    if (item.Image != null)
                    {
                        e.Graphics.DrawImage(item.Image, e.Bounds.Left, e.Bounds.Top);

                        // The text x offset always comes from the ImageList's ImageSize, even when
                        // the icon came from item.Image, so text starts in one column for every
                        // row.
                        e.Graphics.DrawString(item.Text, font, brush, e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top);
                    }
                    else if (item.ImageIndex != -1)
                    {
                        ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
                        e.Graphics.DrawString(item.Text, font, brush, e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top);
                    }
                    else
                    {
                        // An item with no image still leaves the icon slot empty, keeping its text
                        // aligned with the other rows.
                        e.Graphics.DrawString(item.Text, font, brush, e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top);
                    }
                    brush.Dispose();
                    if (item.Mark == true) font.Dispose();
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(e.ForeColor))
                        e.Graphics.DrawString(Items[e.Index].ToString(), e.Font,
                            brush, (e.Bounds.Left + imgs.ImageSize.Width), e.Bounds.Top);
                }
            }
        }
    }
}
