/*
 * Shows one of three spinner images in a PictureBox held at 48 by 48 pixels. Setting Style stores
 * the value and calls Init, which disposes the current image and assigns the resource for that
 * style.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Plastic\ProgressSpinner\ProgressSpinner.toolbox.png")]
    public class ProgressSpinner:PictureBox
    {
        public enum ProgressSpinnerStyles
        {
            Circle = 0,
            Bars = 1,
            Ring = 2
        }

        #region Backing variables

        /// <summary>
        /// Starts at Circle, the enum's zero value, so a new spinner shows the circle image.
        /// </summary>
        ProgressSpinnerStyles _style;

        #endregion

        public ProgressSpinner()
        {
            //force a size if none is set
           MinimumSize = Size = MaximumSize = new Size(48, 48);
           Init();
        }

        public ProgressSpinnerStyles Style
        {
            get { return _style; }
            set
            {
                _style = value;
                Init();
            }
        }

        void Init()
        {
            //dispose of unused image
            if (Image != null)
            {
                var oldImage = Image;
                // Image is cleared before disposal so the box never holds a disposed image.
                Image = null;
                oldImage.Dispose();
            }

            //configure the image and animation
            switch (_style)
            {
                case ProgressSpinnerStyles.Circle:
                    Image = Properties.Resources.animatedCircle;
                    break;
                        
                case ProgressSpinnerStyles.Bars:
                    Image = Properties.Resources.animatedBars;
                    break;

                case ProgressSpinnerStyles.Ring:
                    Image = Properties.Resources.animatedRing;
                    break;
            }
        }
    }
}
