/*
 * Status bar that shares the plastic renderer and the bold menu font with PlasticMenuStrip and
 * exposes renderer options as properties. Each setter writes straight to the current renderer and
 * then calls Invalidate, so the strip repaints with the new option.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Plastic\\Renderer\\Resources\\ToolboxPlasticStatusStrip.png")]
    public class PlasticStatusStrip : StatusStrip
    {

        /// <summary>CTor</summary>
        public PlasticStatusStrip()
        {
            Renderer = new PlasticToolStripRenderer();
            // Reuses the menu strip's bold font, so status text matches the menu bar.
            this.Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        /// <summary> Set the best menu font.</summary>
        public void SetBestUnicodeFont()
        {
            this.Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        /// <summary>The renderer style</summary>
        public OfficeRendererStyles OfficeRendererStyle
        {
            // The style is applied to the renderer before Invalidate, so the repaint uses the new
            // style.
            get { return (Renderer as PlasticToolStripRenderer).OfficeRendererStyle; }
            set
            {
                (Renderer as PlasticToolStripRenderer).OfficeRendererStyle = value;
                Invalidate();
            }
        }

        /// <summary>Show button always</summary>
        public bool ShowButtonAlways
        {
            get { return Renderer is PlasticToolStripRenderer && (Renderer as PlasticToolStripRenderer).ShowButtonAlways; }
            set
            {
                if (Renderer is PlasticToolStripRenderer)
                {
                    (Renderer as PlasticToolStripRenderer).ShowButtonAlways = value;
                    Invalidate();
                }
            }
        }

        /// <summary>Show drop buttons always</summary>
        public bool ShowDropButtonAlways
        {
            // Reads and writes the renderer's _blnShowDropButtons field directly. With a
            // non-plastic renderer, the getter gives false and the setter neither changes nor
            // repaints anything.
            get { return Renderer is PlasticToolStripRenderer && (Renderer as PlasticToolStripRenderer)._blnShowDropButtons; }
            set
            {
                if (Renderer is PlasticToolStripRenderer)
                {
                    (Renderer as PlasticToolStripRenderer)._blnShowDropButtons = value;
                    Invalidate();
                }
            }
        }
    }
}
