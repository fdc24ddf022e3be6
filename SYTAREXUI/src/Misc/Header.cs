/*
 * A label that paints a two-colour background once BackColor2 is set, passing BackColor,
 * BackColor2 and the border colour to a DrawBox call on the Graphics; while BackColor2 is empty it
 * paints like a plain label.
 */
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel.Design;
using System.Drawing.Design;

namespace SYTAREX.UI.Misc
{
    public class Header : Label
    {
        private Color _backColor2 = Color.Empty;
        private Color _borderColor = Color.Black;

        public Header()
            : base()
        {

        }

        public Color BackColor2
        {
            get { return _backColor2; }
            set
            {
                _backColor2 = value;
                this.Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackColor2 == Color.Empty)
            {
                base.OnPaintBackground(e);
                return;
            }

            // With FixedSingle the box is one pixel narrower and shorter than the control; with no
            // border the whole client area is used and Color.Empty is passed as the border colour.
            Rectangle Area = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            if (this.BorderStyle == BorderStyle.FixedSingle)
                e.Graphics.DrawBox(Area, this.BackColor, _backColor2, _borderColor);
            else
                if (this.BorderStyle == BorderStyle.None)
                    e.Graphics.DrawBox(this.ClientRectangle, this.BackColor, _backColor2, Color.Empty);
                else
                    base.OnPaintBackground(e);
        }
    }
}
