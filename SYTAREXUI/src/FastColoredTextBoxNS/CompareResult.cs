/*
 * Three results numbered 0 to 2, with Hidden as the default value.
 */
namespace SYTAREX.UI.FastColoredTextBoxNS
{
    public enum CompareResult
    {
        Hidden = 0,
        Visible = 1,
        VisibleAndSelected = 2
    }
}
