/*
 * Enumerations for unit systems, unit categories, length, pressure and temperature units, and
 * drawing scales; only names and numeric values are defined here.
 */
namespace SYTAREX.UI
{
	#region Units and Unit System
	/// <summary>
	/// Defines the international unitsystem to use.
	/// </summary>
	/// <remarks>
	/// MathLibrary by default will support the International SI standard (customizable). 
	/// </remarks>
	public enum UnitsSystems
	{
		Metric,
		Imperial,
		UseStatic,
		InternationalSystem=Metric
	}


	/// <summary>
	/// Defines various unit modes in math library to justify calculations off of
	/// </summary>
	public enum UnitModes
	{
		Distance,
		Velocity,
		Angle,
		Quantity,
		Frequency,
		Percent,
		Time,
		Temperature,
		Caption,
		Custom,
		Height,
		Thickness,
		SiTime,
		IN,
		None
	}
	#endregion

	#region Separate Unit System Classes
	/// <summary>
	/// Defines various distance (length) units from metric-SI to imperial measurements
	/// Standard units are in Meters
	/// </summary>
	public enum LengthUnits
	{
	    /// <summary>
	    /// Values are explicit and out of declaration order, e.g. dm is 6 and km is 4, so a stored
	    /// number keeps its unit only while these numbers stay unchanged.
	    /// </summary>
	    mm=0,
	    dm=6,

	    m=1,
	    km=4,

	    IN=2,
	    ft=3,
	    Mile=5,
	    Auto=7,
	    None=-1
	}

	/// <summary>
	/// Defines various pressure units from metric-SI to imperial measurements
	/// Standard units are in Pascal (Pa)
	/// </summary>
	public enum PressureUnits
	{
	    Pa,
	    bar,	// 100000 Pa
	    psi,	// 6894.76 Pa
	    ksi,    // 6894760 Pa
	    None=-1
	}


	/// <summary>
	/// Defines various temperature units from metric-SI to imperial measurements
	/// Standard units are in Celsius (C)
	/// </summary>
	public enum TemperatureUnits
	{
	    /// <summary>
	    /// Each short name shares a value with its long name, with F and Fahrenheit both 1, so
	    /// parsing either gives the same value and ToString may return either name.
	    /// </summary>
	    C=0,
	    Celsius=0,
	    F,
	    Fahrenheit=1,
	    K,
	    Kelvin=2,
	    R,
	    Rankine=3,
	    Re,
	    Reaumure=4,
	    None=-1
	}
	#endregion
	
	#region Scales
	/// <summary>
	/// Defines how images or drawings are scaled when they are resized.
	/// </summary>
	public enum UnitsScales 
	{
		mm,
		IN
	}
	#endregion
}
