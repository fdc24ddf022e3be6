/*
 * Declares a window-placement record laid out in field order for native calls, with Default
 * returning one whose length holds its marshalled size.
 */
using System.Runtime.InteropServices;
using SYTAREX.UI.OS;

// ReSharper disable InconsistentNaming

namespace SYTAREX.UI.SuperList.Utility.Win32
{
    #region Structs

    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public ShowWindowOptions showCmd;
        public POINT ptMinPosition;
        public POINT ptMaxPosition;
        public RECT rcNormalPosition;

        public static WINDOWPLACEMENT Default
        {
            get
            {
                var result = new WINDOWPLACEMENT();
                // A blank instance is measured, then that size goes into the returned record's
                // length.
                return new WINDOWPLACEMENT { length = Marshal.SizeOf(result) };
            }
        }
    }

    #endregion
}
