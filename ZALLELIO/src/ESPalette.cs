using System;
using System.Drawing;

namespace ESVisualizer
{
    /// <summary>
    /// Maps a value between MinValue and MaxValue onto a blue-cyan-green-yellow-red scale; values
    /// outside the range take the end colours.
    /// </summary>
    public class ESPalette
    {
        private static readonly Color[] Stops = { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red };
        public float MinValue, MaxValue = 1;

        public static ESPalette StandardPalette()
        {
            return new ESPalette();
        }

        public Color ValueColor(float value)
        {
            float t = MaxValue > MinValue ? (value - MinValue) / (MaxValue - MinValue) : 0;
            t = Math.Max(0, Math.Min(1, t)) * (Stops.Length - 1);
            int i = Math.Min((int)t, Stops.Length - 2);
            float f = t - i;
            Color a = Stops[i], b = Stops[i + 1];
            return Color.FromArgb((int)(a.R + (b.R - a.R) * f), (int)(a.G + (b.G - a.G) * f), (int)(a.B + (b.B - a.B) * f));
        }
    }
}
