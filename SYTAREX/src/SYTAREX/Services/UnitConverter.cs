/*
 * Converts a length in millimetres to inches by a fixed factor, so 25.4 gives about 1.0.
 */
#region Using Directives


#endregion

namespace SYTAREX.Services
{
    public static class UnitConverter
    {
        public static double Millimeters_Inches(double Millimeters)
        {
            return (Millimeters * 0.0393700787);
        }
    }
}
