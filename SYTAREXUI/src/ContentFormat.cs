using System.Drawing;

namespace SYTAREX.UI
{
    /// <summary>Shared string formats; the two letters are the horizontal and vertical alignment.</summary>
    public static class ContentFormat
    {
        public static readonly StringFormat CC = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
    }
}
