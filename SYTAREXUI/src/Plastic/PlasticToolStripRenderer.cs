using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Draws the plastic strips: the strip background after OfficeRendererStyle, and item
    /// backgrounds with the PlasticGradientRenderer colours. Idle buttons get a background only
    /// with ShowButtonAlways, idle drop-down buttons also with _blnShowDropButtons.
    /// </summary>
    public class PlasticToolStripRenderer : ToolStripProfessionalRenderer
    {
        public OfficeRendererStyles OfficeRendererStyle { get; set; }
        public bool ShowButtonAlways { get; set; }
        internal bool _blnShowDropButtons;

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDown) { base.OnRenderToolStripBackground(e); return; }
            if (e.ToolStrip is PlasticToolStrip && ((PlasticToolStrip)e.ToolStrip)._OverrideBackground) return;
            Rectangle r = new Rectangle(Point.Empty, e.ToolStrip.Size);
            if (r.Width <= 0 || r.Height <= 0) return;
            if (OfficeRendererStyle == OfficeRendererStyles.Office2010)
                using (var b = new LinearGradientBrush(r, PlasticGradientRenderer._c4, Color.FromArgb(220, 226, 234), 90f))
                    e.Graphics.FillRectangle(b, r);
            else
                using (var b = new SolidBrush(PlasticGradientRenderer._c5))
                    e.Graphics.FillRectangle(b, r);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDown) { base.OnRenderToolStripBorder(e); return; }
            if (e.ToolStrip is PlasticToolStrip && ((PlasticToolStrip)e.ToolStrip)._OverrideBackground) return;
            int y = e.ToolStrip is StatusStrip ? 0 : e.ToolStrip.Height - 1;
            using (var p = new Pen(PlasticGradientRenderer._rB))
                e.Graphics.DrawLine(p, 0, y, e.ToolStrip.Width, y);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton b = e.Item as ToolStripButton;
            DrawItem(e.Graphics, e.Item, b != null && b.Checked, ShowButtonAlways);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            DrawItem(e.Graphics, e.Item, false, ShowButtonAlways || _blnShowDropButtons);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripSplitButton b = (ToolStripSplitButton)e.Item;
            DrawItem(e.Graphics, b, false, ShowButtonAlways || _blnShowDropButtons);
            DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, b, b.DropDownButtonBounds, b.Enabled ? Color.Black : Color.Gray, ArrowDirection.Down));
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (!e.Item.IsOnDropDown) { DrawItem(e.Graphics, e.Item, false, false); return; }
            if (!e.Item.Selected || !e.Item.Enabled) return;
            PlasticGradientRenderer.DrawGradientRectangle(e.Graphics, new Rectangle(2, 0, e.Item.Width - 3, e.Item.Height), PlasticGradientRenderer.ColorsSelected);
        }

        private void DrawItem(Graphics g, ToolStripItem item, bool check, bool always)
        {
            GradientItemColors c;
            if (!item.Enabled) c = always ? PlasticGradientRenderer.ColorsDisabled : null;
            else if (item.Pressed) c = PlasticGradientRenderer.ColorsPressed;
            else if (item.Selected) c = check ? PlasticGradientRenderer.ColorsCheckPress : PlasticGradientRenderer.ColorsSelected;
            else if (check) c = PlasticGradientRenderer.ColorsChecked;
            else c = always ? PlasticGradientRenderer.ColorsEnabledNormal : null;
            if (c != null) PlasticGradientRenderer.DrawGradientRectangle(g, new Rectangle(Point.Empty, item.Size), c);
        }
    }
}
