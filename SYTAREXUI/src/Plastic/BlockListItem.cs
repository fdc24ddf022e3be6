/*
 * Holds the title, description, optional image and UUID of one entry in a BlockList, and paints
 * that entry as a rounded block. The owning BlockList supplies the font and the block colours
 * through its fields. It also passes a vertical scroll offset, which BlockOnScreen subtracts from
 * the stored block rectangle. Paint fills the background, then clips to the rounded outline for
 * the image and text, and draws the border last without the clip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace SYTAREX.UI.Plastic
{
    public class BlockListItem
    {
        /// <summary>
        /// Inset in pixels. It is used for the corner radius and for the gap between the block edge
        /// and its image and text.
        /// </summary>
        private const int PAD = 2;
        internal string _UUID;
        internal string _Title;
        internal string _Description;
        internal Bitmap _Image;
        internal bool _IsSelected;
        /// <summary>
        /// Block bounds in unscrolled list coordinates. The default is 64 by 32 at the origin.
        /// </summary>
        internal Rectangle _rectBlock = new Rectangle(0, 0, 64, 32);

        public BlockListItem(String Title, String Description, String UUID = "", Bitmap Image = null)
        {
            _UUID = UUID;
            _Title = Title;
            _Description = Description;
            _Image = Image;
        }
        #region " Item Properties "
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
        #endregion

        /// <summary>
        /// Converts the stored bounds to screen position by moving them up by the scroll offset.
        /// For example, a block at Y=100 with OffsetY=40 is drawn at Y=60. X and size are
        /// unchanged.
        /// </summary>
        internal Rectangle BlockOnScreen(int OffsetY)
        {
            return new Rectangle(_rectBlock.X, _rectBlock.Y - OffsetY, _rectBlock.Width, _rectBlock.Height);
        }

        internal void Paint(BlockList Parent, Graphics g, int OffsetY)
        {
            Rectangle rectBlock = BlockOnScreen(OffsetY);
            GraphicsPath roundRect = GraphicsHelper.GetRoundedRect(rectBlock, PAD);
            // Draw background
            if (_IsSelected)
            {
                // A selected block uses the shared selected gradient over a rectangle one pixel
                // wider and taller instead of the rounded fill.
                PlasticGradientRenderer.DrawGradientRectangle(g, new Rectangle(rectBlock.X, rectBlock.Y, rectBlock.Width + 1, rectBlock.Height + 1),
                    PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
            }
            else
            {
                // An angle of 90 degrees runs the gradient top to bottom, from the list's top
                // colour to its bottom colour.
                using (LinearGradientBrush brBackground = new LinearGradientBrush(rectBlock, Parent._colorBlockTop, Parent._colorBlockBottom, 90.0f))
                    g.FillPath(brBackground, roundRect);
            }

            // Clipping to the rounded path keeps the image and text inside the corners. The clip
            // is reset before the border so the full stroke stays visible.
            g.SetClip(roundRect);
            // Draw Image and Title/Description
            RectangleF rectText = new RectangleF(rectBlock.X + PAD, rectBlock.Y + PAD, rectBlock.Width - (PAD * 2), rectBlock.Height);
            if (_Image != null)
            {
                g.DrawImage(_Image, rectBlock.X + PAD, rectBlock.Y + PAD);
                // With an image, the text starts to the right of it: an image 16 pixels wide moves
                // the title and description 16 pixels right.
                rectText.X += _Image.Width;
            }

            using (Font fontTableItem = new Font(Parent.Font, FontStyle.Bold))
            using (SolidBrush brTitle = new SolidBrush(Color.FromArgb(20, 20, 20)))
            {
                g.DrawString(_Title, fontTableItem, brTitle, rectText.X, rectText.Y);
                SizeF sizeText = g.MeasureString(_Title, fontTableItem);
                // The description starts directly below the title, measured in the bold font, and
                // wraps inside the remaining rectangle.
                rectText.Y += sizeText.Height;
                g.DrawString(_Description, Parent.Font, Brushes.Black, rectText);
            }
            g.ResetClip();

            // Draw Border
            using (Pen borderPen = new Pen(Parent._colorBlockBorder, 1f))
                g.DrawPath(borderPen, roundRect);
            // The path is disposed by hand here because it is used by several drawing calls above.
            roundRect.Dispose();
        }
    }
}
