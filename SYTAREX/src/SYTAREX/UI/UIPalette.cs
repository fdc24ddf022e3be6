/*
 * Keeps button colours in one static class: each of three states gets a top and bottom gradient
 * fill colour plus a border colour.
 */
using System.Drawing;

namespace SYTAREX.UI
{
    internal static class UIPalette
    {

      /// <summary>
      /// Fields are mutable statics, so a change applies to every control reading them afterwards.
      /// </summary>
      public  static Color ButtonNormalFillGradientTop = Color.FromArgb(246, 246, 246);
      public static  Color ButtonNormalFillGradientBottom = Color.FromArgb(217, 217, 217);
      public static  Color ButtonNormalBorder = Color.DimGray;

      public static Color ButtonMouseOverFillGradientTop = Color.FromArgb(255, 250, 223);
      public static Color ButtonMouseOverFillGradientBottom = Color.FromArgb(255, 225, 137);
      public static Color ButtonMouseOverBorder = Color.DimGray;

      public static Color ButtonMouseDownFillGradientTop = Color.FromArgb(255, 244, 128);
      public static Color ButtonMouseDownFillGradientBottom = Color.FromArgb(235, 203, 105);
      public static Color ButtonMouseDownBorder = Color.DimGray;
    }
}
