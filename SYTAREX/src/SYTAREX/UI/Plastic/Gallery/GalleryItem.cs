/*
 * Holds one gallery entry's key, caption, description, optional image and tag, and measures and
 * paints itself. The owning list positions the entry by writing Client's X and Y and setting
 * Width. Setting Width, Image or ImagePad reruns SetHeight, which sets Client.Height from the
 * measured text and the padded image. Paint draws the entry at Client, shifted by the offset
 * passed in. Disposing the item disposes its image, so an image handed to it should not be shared.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SYTAREX.UI.Plastic.Gallery
{
    public class GalleryItem : IDisposable
    {
        object _tag;
        Image _imgImage;
        string _strKey = "";
        string _strCaption = "";
        string _strDesciption = "";
        Size _sizeImagePad = new Size(0, 0);
		bool _blnActive=true;

        /// <summary>
        /// Rectangle in list coordinates. It starts at 32×32, and its height keeps that value until
        /// Width, Image or ImagePad is set.
        /// </summary>
        internal Rectangle Client = new Rectangle(0, 0, 32, 32);

        Color _BackColor = Color.White;

        public GalleryItem()
        {
        }

        public GalleryItem(string Key, string Caption, string Descrtiption, Image Image=null, bool Active=true, object Tag=null)
        {
            _strKey = Key;
            _strCaption = Caption;
            _strDesciption = Descrtiption;
            // Image is assigned after the caption and description, so the SetHeight call it
            // triggers measures the real text.
            this.Image = Image;
			_blnActive = Active;
			_tag = Tag;

        }
        public object Tag { get{return _tag;} set{_tag=value;}}

        public Image Image
        {
            get { return _imgImage; }
            set
            {
                _imgImage = value;
                SetHeight();
            }
        }

        public string Caption
        {
            get { return _strCaption; }
            set
            {
                _strCaption = value;
            }
        }

        public string Desciption
        {
            get { return _strDesciption; }
            set
            {
                _strDesciption = value;
            }
        }

        public Size ImagePad
        {
            get { return _sizeImagePad; }
            set
            {
                _sizeImagePad = value;
                SetHeight();
            }
        }

		public string Key{get{return _strKey;} set{_strKey=value;}}

		public int Width
		{
			get{return Client.Width;}
			set
			{
				Client.Width = value;
				SetHeight();
			}
		}

		public Color BackColor
		{
			get{return _BackColor;}
			set{_BackColor = value;}
		}



        internal void SetHeight()
        {
            int HeightCaption = 0;
            int heightImg = 0;
            if (_imgImage != null)
            {
                // Image height plus padding above and below; e.g. a 32-pixel image with pad 3
                // needs 38.
                heightImg = _imgImage.Height + _sizeImagePad.Height * 2;
            }

            using (Font drawFont = new Font("Tahoma", 8))
            {
                using (Font drawFontBold = new Font(drawFont, FontStyle.Bold))
                {
                    // A throwaway label supplies a Graphics for measuring, because no paint event
                    // is available here.
                    Label dummy = new Label();
                    Graphics g = dummy.CreateGraphics();
                    SizeF captionSize = g.MeasureString(_strCaption, drawFontBold, Client.Width);
                    SizeF descriptionSize;
                    if (_imgImage != null)
                    {
                        // With an image, the description wraps in the width left beside the padded
                        // image, less 4. For example, width 270, pad 3 and image 32 give 270 − 6 −
                        // 32 − 4 = 228, the same width Paint gives the description box.
                        descriptionSize = g.MeasureString(_strDesciption, drawFont, Client.Width - _sizeImagePad.Width * 2 - _imgImage.Width - 4);
                    }
                    else
                    {
                        descriptionSize = g.MeasureString(_strDesciption, drawFont, Client.Width);
                    }
                    // The caption and description heights are added, plus 6 pixels of margin. The
                    // taller of this and the padded image becomes the item height.
                    HeightCaption = (int)(captionSize.Height + descriptionSize.Height)+6;
                    g.Dispose();
                    dummy.Dispose();
                }
            }

            Client.Height = (HeightCaption > heightImg) ? HeightCaption : heightImg;
        }




        public void Paint(PaintEventArgs e,bool MouseOver, bool MouseDown, Color BackColor, Color SeperatorColor,  bool Selected,bool ShowSelectionHilight, int OffsetY)
        {
            Graphics graphics = e.Graphics;
            Rectangle rect = new Rectangle(0, Client.Y + OffsetY, Client.Width, Client.Height);
			Brush brush = Brushes.Black;

			// Hover highlighting needs an active item and ShowSelectionHilight, and it takes
			// precedence over the selected look. An inactive item falls through to the selected or
			// plain background.
			if(MouseOver && _blnActive && ShowSelectionHilight!=false)
            {
                if (MouseDown) PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, rect, PlasticGradientRenderer.ColorsPressed, ButtonBorders.Full);
                else PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, rect, PlasticGradientRenderer.ColorsSelected, ButtonBorders.Full);
            }
            else if(Selected)
            {
                e.Graphics.FillRectangle(Brushes.RoyalBlue,rect);
				brush = Brushes.White;
            }
            else
            {

                using (SolidBrush solid = new SolidBrush(BackColor))
                {
                  e.Graphics.FillRectangle(solid, rect);
                }
            }
            int imgwidth = 0;
            if (_imgImage != null)
            {
                graphics.DrawImage(_imgImage,rect.X+_sizeImagePad.Width,rect.Y+_sizeImagePad.Height);
                // Text starts after the image and both pads, e.g. 32 + 2×3 = 38 pixels in.
                imgwidth = _imgImage.Width + _sizeImagePad.Width *2;
             
            }

            using (Font drawFont = new Font("Tahoma", 8))
            {
                using (Font drawFontBold = new Font(drawFont, FontStyle.Bold))
                {
                    SizeF captionSize = graphics.MeasureString(_strCaption, drawFontBold, rect.Width);
                    // The description is drawn only under a non-empty caption, so an item without
                    // a caption shows no text.
                    if (_strCaption.Length > 0)
                    {
                        graphics.DrawString(_strCaption, drawFontBold, brush, rect.X + imgwidth, rect.Y + 2);

                        if (_strDesciption.Length > 0)
                        {
                            Rectangle RectDescription = new Rectangle(rect.X + imgwidth, rect.Y + 2, rect.Width - imgwidth -4, rect.Height-4);
                            RectDescription.Y += (int)captionSize.Height;
                            RectDescription.Height -= (int)captionSize.Height;

                            graphics.DrawString(_strDesciption, drawFont, brush, RectDescription);
                        }
                    }
                }
            }
            // Color.Empty, the list's default separator colour, means no line is drawn.
            if (SeperatorColor != Color.Empty)
            {
                using (Pen pen = new Pen(SeperatorColor))
                    graphics.DrawLine(pen, rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            }
        }
        public void Dispose()
        {
            if (_imgImage != null) _imgImage.Dispose();
        }
   }
}
