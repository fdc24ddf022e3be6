/*
 * Covers a form's client area with a faded snapshot of itself and draws a boxed status message,
 * with an optional icon, centered on top. Show finds the enclosing Form, copies its client area
 * into a bitmap, and resizes the panel to cover it. OnPaint then draws that saved bitmap. Nothing
 * is painted until Show has captured a background, so Show must be called before the panel can
 * appear.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace SYTAREX.UI.Misc
{
    public class StatusGhostPanel : Control
    {
        /// <summary>
        /// Size of the message box, not of the panel. The panel itself is sized to the captured
        /// form area in Show.
        /// </summary>
        Size _sizeMessage = new Size(300, 50);
        /// <summary>
        /// Icon drawn at the top-left of the message box. Set it to null to let the text use the
        /// full box width.
        /// </summary>
        Bitmap _image = SYTAREX.UI.Properties.Resources.MessageBoxIconInformation;
        /// <summary>
        /// Snapshot taken by Show. While it is null, OnPaint draws nothing.
        /// </summary>
        Bitmap _background = null;
        /// <summary>
        /// Read at every paint, so a new size takes effect on the next repaint.
        /// </summary>
        public Size StatusSize
        {
            get
            {
                return _sizeMessage;
            }
            set
            {
                _sizeMessage = value;
            }
        }
        public Bitmap Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }
        /// <summary>
        /// Re-exposes Text to the designer, the property grid and data binding. OnPaint draws it as
        /// the status message.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// The panel is moved out of view before the capture. If no Form encloses it, it stays
        /// there and never covers anything. Otherwise it takes the captured bitmap's size and is
        /// placed at the form's client origin, covering the client area.
        /// </summary>
        public void Show()
        {
            Location = new System.Drawing.Point(-Width - 20, -Height - 20);
            var f = GetParentForm();
            if (f == null) return;
            if (_background != null) _background.Dispose();
            _background = f.CopyFormClientArea();
            Size = _background.Size;
            Location = Parent.PointToClient(f.PointToScreen(new System.Drawing.Point(0, 0)));
        }
        /// <summary>
        /// Walks up the Parent chain, so the panel may sit inside nested containers. It returns
        /// null when there is no Form above it.
        /// </summary>
        Form GetParentForm()
        {
            var ctl = Parent;
            while (ctl != null && !(ctl is Form))
                ctl = ctl.Parent;
            if (ctl is Form)
                return ctl as Form;
            return null;
        }
        /// <summary>
        /// The white fill combined with the matrix's alpha of 0.3 shows the snapshot at 30% opacity
        /// over white, which gives the faded look. The message box then gets a 12-pixel inset for
        /// text. For example, 300x50 leaves 276x26. With a 32-pixel-wide icon, the text starts 32
        /// pixels further right and is 244 wide.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_background != null)
            {
                e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
                var cm = new ColorMatrix();
                cm.Matrix33 = 0.3f;
                var attr = new ImageAttributes();
                attr.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                e.Graphics.DrawImage(_background,
                    new Rectangle(0, 0, Width, Height),
                    0, 0, _background.Width, _background.Height, GraphicsUnit.Pixel, attr);
                attr.Dispose();
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                var rc = new Rectangle(0, 0, _sizeMessage.Width, _sizeMessage.Height);
                rc = rc.Center(ClientRectangle);
                e.Graphics.DrawBox(rc, Color.White, Color.Gainsboro, Color.DimGray, 5, 90, 2);
                var rcText = rc;
                rcText.Inflate(-12, -12);
                if (_image != null)
                {
                    e.Graphics.DrawImage(_image, rc.X + 6, rc.Y + 6);
                    rcText.X += _image.Width;
                    rcText.Width -= _image.Width;
                }
                e.Graphics.DrawString(Text, Font, Brushes.Black, rcText);
            }
        }
    }
}
