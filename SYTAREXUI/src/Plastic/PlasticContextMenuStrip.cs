/*
 * A context menu that draws with PlasticToolStripRenderer and the font from
 * PlasticMenuStrip.BestMenuUnicodeFont. Both constructors set these the same way.
 * OfficeRendererStyle reads and writes the style on that renderer and repaints the menu.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SYTAREX.UI.Plastic
{
    public class PlasticContextMenuStrip: ContextMenuStrip
    {
        public PlasticContextMenuStrip(System.ComponentModel.IContainer container): base(container)
        {
            base.Renderer = new PlasticToolStripRenderer();
            this.Font = SYTAREX.UI.Plastic.PlasticMenuStrip.BestMenuUnicodeFont();
        }

        public PlasticContextMenuStrip()
        {
            base.Renderer = new PlasticToolStripRenderer();
            this.Font = SYTAREX.UI.Plastic.PlasticMenuStrip.BestMenuUnicodeFont();
        }

        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return (Renderer as PlasticToolStripRenderer).OfficeRendererStyle; }
            set { (Renderer as PlasticToolStripRenderer).OfficeRendererStyle = value; this.Invalidate(); }
        }
    }
}
