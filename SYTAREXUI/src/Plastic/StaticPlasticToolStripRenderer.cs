/*
 * Shares one PlasticToolStripRenderer, created on first access to Renderer, and forwards
 * OfficeRendererStyle and ShowButtonAlways to it, so settings made here reach every tool strip
 * using that instance.
 */
namespace SYTAREX.UI.Plastic
{
    public static class StaticPlasticToolStripRenderer
    {
        static PlasticToolStripRenderer _renderer;
        public static PlasticToolStripRenderer Renderer
        {
            get
            {
                if (_renderer == null) _renderer = new PlasticToolStripRenderer();
                return _renderer;
            }
        }
        public static OfficeRendererStyles OfficeRendererStyle
        {
            get { return Renderer.OfficeRendererStyle; }
            set { Renderer.OfficeRendererStyle = value; }
        }
        public static bool ShowButtonAlways
        {
            get { return Renderer.ShowButtonAlways; }
            set { Renderer.ShowButtonAlways = value; }
        }
    }
}
