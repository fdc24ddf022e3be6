/*
 * Bit values for mouse-button and modifier-key state, matching the bits of a WinForms drag event's
 * KeyState. Several can be set at once, so test them with bitwise AND; for example Ctrl plus the
 * left button gives 0x8 | 0x1 = 9.
 */
namespace SYTAREX.UI
{
	public static class KeyStates
	{
		/// <summary>
	        /// The ALT key is held down.
	        /// </summary>
	        public const int ALT            = 0x20;
	        /// <summary>
	        /// The left mouse button is held down.
	        /// </summary>
	        public const int LeftButton     = 0x1;
	        /// <summary>
	        /// The right mouse button is held down.
	        /// </summary>
	        public const int RightButton    = 0x2;
	        /// <summary>
	        /// The SHIFT key is held down.
	        /// </summary>
	        public const int Shift          = 0x4;
	        /// <summary>
	        /// The CTRL key is held down.
	        /// </summary>
	        public const int CTRL = 0x8;
	        /// <summary>
	        /// Middle mouse button is down.
	        /// </summary>
	        public const int MiddleButton = 0x10;
	}
}
