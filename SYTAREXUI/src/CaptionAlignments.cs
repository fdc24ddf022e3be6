/*
 * Caption placements, with Left as zero and so the default. In the one-line controls a Top
 * caption sits at the top-left, so Top is Left.
 */
namespace SYTAREX.UI
{
	public enum CaptionAlignments
	{
		Left=0,
		Right=1,
		Center=2,
		Top=Left,
		Start=3,
		LeftAlignImage=4
	}
}
