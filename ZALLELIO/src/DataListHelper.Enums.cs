/*
 * Enums for measurement data types, analysis methods and lawn types.
 */
namespace ZALLELIO
{
    public enum DataTypes { Length, Height, Depth, ActualLength, ActualHeight, ActualDepth}
    public enum Methods { UT, ET, HitMiss }
    public enum LawnTypes { A, LawnA, Ahat, LawnAhat}
}
