/*
 * Declares HTML editing enums for scrollbars, alignment, headings, lists, images, measurement and
 * navigation, plus handler signatures for HTML exceptions, navigation and find-and-replace
 * operations.
 */
namespace SYTAREX.UI.HTML
{
    public enum DisplayScrollBarOption
    {
        Yes,
        No,
        Auto
    }

    /// <summary>
    /// FindFirst and FindNext share one signature: they take the search text plus whole-word and
    /// case flags and return a bool.
    /// </summary>
    internal delegate bool FindFirstDelegate(string findText, bool matchWhole, bool matchCase);

    internal delegate bool FindNextDelegate(string findText, bool matchWhole, bool matchCase);

    /// <summary>
    /// Unlike the single-match delegates, this one returns an int instead of a bool.
    /// </summary>
    internal delegate int FindReplaceAllDelegate(string findText, string replaceText, bool matchWhole, bool matchCase);

    internal delegate bool FindReplaceOneDelegate(string findText, string replaceText, bool matchWhole, bool matchCase);

    internal delegate void FindReplaceResetDelegate();

    public enum HorizontalAlignOption
    {
        Default,
        Left,
        Center,
        Right
    }

    public delegate void HtmlExceptionEventHandler(object sender, HtmlExceptionEventArgs e);

    /// <summary>
    /// The explicit values make a cast to int give the heading level, so H3 gives 3; no member is
    /// zero.
    /// </summary>
    public enum HtmlHeadingType
    {
        H1 = 1,
        H2 = 2,
        H3 = 3,
        H4 = 4,
        H5 = 5
    }

    public enum HtmlListType
    {
        Ordered,
        Unordered
    }

    public delegate void HtmlNavigationEventHandler(object sender, HtmlNavigationEventArgs e);

    public enum ImageAlignOption
    {
        AbsBottom,
        AbsMiddle,
        Baseline,
        Bottom,
        Left,
        Middle,
        Right,
        TextTop,
        Top
    }

    public enum MeasurementOption
    {
        Pixel,
        Percent
    }

    public enum NavigateActionOption
    {
        Default,
        NewWindow,
        SameWindow
    }

    public enum VerticalAlignOption
    {
        Default,
        Top,
        Bottom
    }
}
