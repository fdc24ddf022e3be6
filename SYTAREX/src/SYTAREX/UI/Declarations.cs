/*
 * Declares UI enums for caption alignment, field kinds, layout, unit kinds, scales and systems,
 * plus key-state bit constants and a help-link callback signature.
 */
namespace SYTAREX.UI
{
    public enum CaptionAlignments
    {
        Left,
        Right,
        Center
    }

    public enum FieldTypes
    {
        Text,
        DateType,
        DateInt,
        List,
        Bool,
        Number,
        Memo
    }

    public static class KeyStates
    {
        /// <summary>
        /// Each constant is a distinct power of two, so states combine with OR and are tested with
        /// AND; Shift held with the left button gives 4 | 1 = 5.
        /// </summary>
        public const int ALT = 32;
        public const int LeftButton = 1;
        public const int RightButton = 2;
        public const int Shift = 4;
        public const int CTRL = 8;
        public const int MiddleButton = 16;
    }

    public enum LayoutModes
    {
        Scrollbars,
        AdjustHeight
    }

    public delegate void ShowHelpDelegate(string URL);

    public enum UnitModes
    {
        Distance,
        Velocity,
        Angle,
        Quantity,
        Frequency,
        Percent,
        Time,
        Temperature,
        Custom
    }

    public enum UnitsScales
    {
        mm,
        IN
    }

    public enum UnitsSystem
    {
        Metric,
        Imperial,
        UseStatic
    }
}
