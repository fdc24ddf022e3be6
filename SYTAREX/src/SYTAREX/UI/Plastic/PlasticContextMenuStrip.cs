/*
 * Context menu whose two constructors each install a PlasticToolStripRenderer and the font from
 * PlasticMenuStrip.BestMenuUnicodeFont. OfficeRendererStyle reads and writes that renderer's
 * style.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A ContextMenuStrip that will look like Windows XP Plastic, without the need for themes or manifest
    /// </summary>
    public class PlasticContextMenuStrip : ContextMenuStrip
    {
        public PlasticContextMenuStrip(IContainer container) : base(container)
        {
            Renderer = new PlasticToolStripRenderer();
			this.Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }
        public PlasticContextMenuStrip()
        {
            Renderer = new PlasticToolStripRenderer();
			this.Font = PlasticMenuStrip.BestMenuUnicodeFont();
        }

        public OfficeRendererStyles OfficeRendererStyle
        {
            get
            {
                // If Renderer has been replaced by another type, the cast gives null and access
                // throws NullReferenceException.
                return (this.Renderer as PlasticToolStripRenderer).OfficeRendererStyle;
            }
            set
            {
                (this.Renderer as PlasticToolStripRenderer).OfficeRendererStyle = value;
                this.Invalidate();
            }
        }
}
}
