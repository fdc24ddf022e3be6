/*
 * Converts millimeters to inches by the factor 1/25.4, so 25.4 gives 1.
 */
namespace SYTAREX.Services
{
    public static class UnitConverter
    {
        public static double Millimeters_Inches(double Millimeters) { return (Millimeters * 0.0393700787); }
    }
}
