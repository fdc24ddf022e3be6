/*
 * Sequential-layout structs that mirror native point, rectangle and window-position records so
 * they can be passed to and from Win32 calls. RECT keeps its four edges as unsigned values and
 * derives its location, width and height from them. WINDOWPOS formats its flags by casting them to
 * SWP_Flags.
 */
namespace SYTAREX.UI.OS;

using System;
using System.Drawing;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct POINT
{
    public int x;
    public int y;

    public POINT(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public POINT(Point point)
    {
        x = point.X;
        y = point.Y;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct RECT
{
    public uint left;
    public uint top;
    public uint right;
    public uint bottom;

    public POINT Location
    {
        get
        {
            return new POINT((int)left, (int)top);
        }
        set
        {
            // Moves the rectangle while keeping its size, because right shifts by the same amount
            // as left. Example: left 10, right 50, new x 30: 10-30 wraps in unsigned arithmetic,
            // and 50 minus that wrapped value is 70, so the width stays 40.
            right -= left - (uint)value.x;
            bottom -= top - (uint)value.y;
            left = (uint)value.x;
            top = (uint)value.y;
        }
    }

    public uint Width
    {
        get
        {
            return right - left;
        }
        set
        {
            right = left + value;
        }
    }

    public uint Height
    {
        get
        {
            return bottom - top;
        }
        set
        {
            bottom = top + value;
        }
    }

    public override string ToString()
    {
        return left + ":" + top + ":" + right + ":" + bottom;
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct WINDOWPOS
{
    public IntPtr hwnd;
    public IntPtr hwndAfter;
    public int x;
    public int y;
    public int cx;
    public int cy;
    public uint flags;

    public override string ToString()
    {
        return x + ":" + y + ":" + cx + ":" + cy + ":" + ((SWP_Flags)flags).ToString();
    }
}
