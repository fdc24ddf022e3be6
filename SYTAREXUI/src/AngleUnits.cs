/*
 * Lists angle units; Degrees is zero, so it is the default, not None.
 */
namespace SYTAREX.UI
{
	/// <summary>
	/// Defines various angle units from metric-SI to imperial measurements
	/// Standard units are in Radians
	/// </summary>
	public enum AngleUnits
	{
		Degrees,
		Radians,
		HoursMins,
		None=-1
	}
}
