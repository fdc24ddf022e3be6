namespace SYTAREX.UI.OS;

using System;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>Visual-style drawing through uxtheme.dll (Windows only); OpenThemeData2 gives IntPtr.Zero when no theme is active.</summary>
internal static class Win32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left, Top, Right, Bottom;

        public RECT(int x, int y, int width, int height)
        {
            Left = x;
            Top = y;
            Right = x + width;
            Bottom = y + height;
        }

        public static explicit operator RECT(Rectangle r)
        {
            return new RECT(r.X, r.Y, r.Width, r.Height);
        }
    }

    [DllImport("uxtheme.dll", EntryPoint = "OpenThemeData", CharSet = CharSet.Unicode)]
    public static extern IntPtr OpenThemeData2(IntPtr hwnd, string classList);

    [DllImport("uxtheme.dll", EntryPoint = "DrawThemeBackground")]
    public static extern int DrawThemeBackground2(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, IntPtr clipRect = default);

    [DllImport("uxtheme.dll", EntryPoint = "CloseThemeData")]
    public static extern int CloseThemeData2(IntPtr hTheme);
}

/// <summary>Trackbar parts of the "Trackbar" theme class (vsstyle.h).</summary>
public enum TrackBarParts
{
    TKP_TRACK = 1, TKP_TRACKVERT, TKP_THUMB, TKP_THUMBBOTTOM, TKP_THUMBTOP, TKP_THUMBVERT
}
