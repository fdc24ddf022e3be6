/*
 * Read-only theme values: back color, button offset, control-box, frame and button sizes, and a
 * display flag.
 */
using System.Drawing;

namespace SYTAREX.UI.Misc.TitleBarButtons.Themes
{
    internal interface ITheme
    {
        Color BackColor { get; }
        Point ButtonOffset { get; }
        Size ControlBoxSize { get; }
        Size FrameBorder { get; }
        bool IsDisplayed { get; }
        Size SystemButtonSize { get; }
    }
}
