/*
 * Holds one shared PlasticToolStripRenderer, created on first access, and forwards its style and
 * ShowButtonAlways settings, so every tool strip using Renderer sees the same values.
 */
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.Plastic
{
    public static class StaticPlasticToolStripRenderer
    {
        private static PlasticToolStripRenderer _renderer = null;
        public static PlasticToolStripRenderer Renderer
        {
            get
            {
                if (_renderer == null)
                {
                    _renderer = new PlasticToolStripRenderer();
                }
                return _renderer;
            }
        }
        /// <summary>
        /// Setting a property here changes the shared instance itself.
        /// </summary>
        public static OfficeRendererStyles OfficeRendererStyle
        {
            get
            {
                return Renderer.OfficeRendererStyle;
            }
            set
            {
                Renderer.OfficeRendererStyle = value;
            }
        }
        public static bool ShowButtonAlways
        {
            get
            {
                return Renderer.ShowButtonAlways;
            }
            set
            {
                Renderer.ShowButtonAlways = value;
            }
        }
    }
}
