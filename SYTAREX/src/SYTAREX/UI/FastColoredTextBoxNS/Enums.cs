/*
 * Declares the option and state enums for the text editor, covering folding, highlighting scope,
 * indentation, language, platform, scrolling, borders, line visibility and wrapping.
 */
using System;

namespace SYTAREX.UI.FastColoredTextBoxNS
{
    public enum CompareResult
    {
        Hidden,
        Visible,
        VisibleAndSelected
    }

    public enum FindEndOfFoldingBlockStrategy
    {
        Strategy1,
        Strategy2
    }

    public enum HighlightingRangeType
    {
        ChangedRange,
        VisibleRange,
        AllTextRange
    }

    public enum IndentMarker
    {
        None,
        Increased,
        Decreased
    }

    public enum Language
    {
        Custom,
        CSharp,
        VB,
        HTML,
        SQL,
        PHP,
        JS
    }

    public enum Platform
    {
        X86,
        X64,
        Unknown
    }

    [Flags]
    public enum ScrollDirection : ushort
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 4,
        Down = 8
    }

    public enum TextAreaBorderType
    {
        None,
        Single,
        Shadow
    }

    /// <summary>
    /// Stored as a byte, with Visible as the zero default.
    /// </summary>
    public enum VisibleState : byte
    {
        Visible,
        StartOfHiddenBlock,
        Hidden
    }

    public enum WordWrapMode
    {
        WordWrapControlWidth,
        WordWrapPreferredWidth,
        CharWrapControlWidth,
        CharWrapPreferredWidth
    }
}
