/*
 * A layout engine that stacks the visible child controls vertically in Controls order, stretches
 * each one to the container's display width, and leaves room for a panel's vertical scrollbar.
 */
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;


namespace SYTAREX.UI
{
    public class StackLayoutEngine : LayoutEngine
    {
        public override bool Layout(object container,  LayoutEventArgs layoutEventArgs)
        {
            Control parent = container as Control;
            Rectangle parentDisplayRectangle = parent.DisplayRectangle;
            Point nextControlLocation = parentDisplayRectangle.Location;

            // When a Panel shows its vertical scrollbar, children are narrowed by the system
            // scrollbar width so they are not hidden under it.
            int autoscrollWidthAdjust = 0;

            if (parent is Panel)
            {
                Panel panel = (Panel)parent;
                // if the vertical scollbar is visible, add some width for it
                if (panel.VerticalScroll.Visible)
                {
                    autoscrollWidthAdjust = SystemInformation.VerticalScrollBarWidth;
                }
            }

            foreach (Control c in parent.Controls)
            {
                if (c.Visible)
                {
                    // Honour margin, if any
                    Padding cMargin = c.Margin;
                    // Left and top margins are applied here; bottom margin is added after the
                    // control. Example: with an origin at (0,0), two 20-pixel-high controls that
                    // each have a margin of 3 are placed at (3,3) and (3,29).
                    nextControlLocation.Offset(cMargin.Left, c.Margin.Top);
                    c.Location = nextControlLocation;
                    // Width ignores left and right margins, so a control with a left margin
                    // extends past the right edge by that amount.
                    c.Width = parentDisplayRectangle.Width - autoscrollWidthAdjust;

                    // X is reset each time, so a left margin offsets only its own control and
                    // never accumulates.
                    nextControlLocation.X = parentDisplayRectangle.X;
                    nextControlLocation.Y += (c.Height + c.Margin.Bottom);
                }
            }

            // False tells the framework that the container's parent does not need to lay out again
            // because of this pass.
            return false;
        }
    }
}
