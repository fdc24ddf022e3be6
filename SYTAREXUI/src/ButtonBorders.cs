/*
 * Flags for border ends; Full equals Start | End, 0x1 | 0x2.
 */
using System;

namespace SYTAREX.UI
{
	[Flags]
	public enum ButtonBorders
	{
		None=0,
		Start=0x001,
		End=0x002,
		Full=0x003
	};
}
