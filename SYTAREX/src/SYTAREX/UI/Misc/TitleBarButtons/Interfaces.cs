/*
 * Interfaces for title-bar button items and menus, exposing item bounds, a tooltip and a theme,
 * plus a SpillOverMode choice between Hide and IncreaseSize.
 */
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.TitleBarButtons
{
    public interface IActiveItem
    {
        int Height { get; }
        int Left { get; }
        int Top { get; }
        int Width { get; }
    }

    public interface IActiveMenu
    {
        IActiveItems Items { get; }
        ToolTip ToolTip { get; set; }
    }

    internal enum SpillOverMode
    {
        Hide,
        IncreaseSize
    }

    /// <summary>
    /// Unlike IActiveItem, position here can be set as well as read.
    /// </summary>
    internal interface ThemedItem
    {
        int Left { get; set; }
        Themes.ITheme Theme { get; set; }
        int Top { get; set; }
    }
}
