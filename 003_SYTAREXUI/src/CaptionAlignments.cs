/*
 * Caption placements, with Left as zero and so the default.
 */
namespace SYTAREX.UI
{
	public enum CaptionAlignments
	{
		Left=0,
		Right=1,
		Center=2
	}
}
