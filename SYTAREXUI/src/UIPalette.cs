/*
 * Holds the shared gradient and border colours for buttons in three states (normal, mouse over and
 * mouse down), each with a top and bottom fill colour plus a border. The static constructor
 * assigns them once before first use. The fields are writable, so a change reaches every reader in
 * the assembly.
 */
using System.Drawing;

namespace SYTAREX.UI
{
    internal static class UIPalette
    {
        public static Color ButtonNormalFillGradientTop;
        public static Color ButtonNormalFillGradientBottom;
        public static Color ButtonNormalBorder;

        public static Color ButtonMouseOverFillGradientTop;
        public static Color ButtonMouseOverFillGradientBottom;
        public static Color ButtonMouseOverBorder;

        public static Color ButtonMouseDownFillGradientTop;
        public static Color ButtonMouseDownFillGradientBottom;
        public static Color ButtonMouseDownBorder;

        static UIPalette()
        {
            ButtonNormalFillGradientTop = Color.FromArgb(246, 246, 246);
            ButtonNormalFillGradientBottom = Color.FromArgb(217, 217, 217);
            // All three states share the DimGray border; only the fill differs.
            ButtonNormalBorder = Color.DimGray;

            ButtonMouseOverFillGradientTop = Color.FromArgb(255, 250, 223);
            ButtonMouseOverFillGradientBottom = Color.FromArgb(255, 225, 137);
            ButtonMouseOverBorder = Color.DimGray;

            ButtonMouseDownFillGradientTop = Color.FromArgb(255, 244, 128);
            ButtonMouseDownFillGradientBottom = Color.FromArgb(235, 203, 105);
            ButtonMouseDownBorder = Color.DimGray;
        }
    }
}
