/*
 * Three disposable scopes, each changing one Graphics setting when built and putting the saved
 * value back on Dispose, so they fit using blocks around drawing code. Each instance keeps the
 * Graphics and the value it replaced. Nested scopes must therefore be disposed in reverse order of
 * creation, or an inner scope's restore overwrites an outer one's.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Dialogs;

namespace SYTAREX.UI.Plastic
{
    internal class UseAntiAlias : IDisposable
    {
        // Variables
        protected Graphics _g = null;
        protected System.Drawing.Drawing2D.SmoothingMode _old = System.Drawing.Drawing2D.SmoothingMode.None;

        public UseAntiAlias(Graphics g)
        {
            this._g = g;
            // The prior mode is read before the change, and Dispose writes it back, so drawing
            // after the scope sees the original mode.
            _old = _g.SmoothingMode;
            _g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        }

        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }
    }

    internal class UseClearTypeGridFit : IDisposable
    {
        // Variables
        protected Graphics _g = null;
        protected System.Drawing.Text.TextRenderingHint _old = System.Drawing.Text.TextRenderingHint.SystemDefault;

        public UseClearTypeGridFit(Graphics g)
        {
            this._g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }

        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }
    }

    internal class UseClipping : IDisposable
    {
        // Variables
        protected Graphics _g = null;
        protected Region _old = null;

        public UseClipping(Graphics g, System.Drawing.Drawing2D.GraphicsPath path)
        {
            this._g = g;

            _old = g.Clip;

            // The new clip is the intersection of the current clip and the path, so a nested
            // clipping scope can only narrow the drawable area and never widen it.
            Region insersect = _old.Clone();
            insersect.Intersect(path);

            _g.Clip = insersect;
            insersect.Dispose();
        }

        public UseClipping(Graphics g, Region region)
        {
            this._g = g;

            _old = g.Clip;

            Region intersect = _old.Clone();
            intersect.Intersect(region);

            _g.Clip = intersect;
            intersect.Dispose();
        }

        public void Dispose()
        {
            _g.Clip = _old;
            _old.Dispose();
        }
    }
}
