/*
 * Mirrors the Win32 ICONINFO structure, and sequential struct layout keeps the fields in native
 * order when the struct is marshaled to native icon functions.
 */
using System;

namespace SYTAREX.UI
{
	/// <summary>
	/// Contains information about an icon or a cursor.
	/// </summary>
	public struct IconInfo 
	{ 
		public bool fIcon;         // Specifies whether this structure defines an icon or a cursor.
		public int xHotspot;       // Specifies the x-coordinate of a cursor's hot spot.
		public int yHotspot;       // Specifies the y-coordinate of the cursor's hot spot.
		public IntPtr hbmMask;     // (HBITMAP) Specifies the icon bitmask bitmap.
		public IntPtr hbmColor;    // (HBITMAP) Handle to the icon color bitmap.
	}
}
