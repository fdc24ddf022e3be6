/*
 * Enumerates four methods for computing confidence intervals.
 */
using MathNet.Numerics.LinearAlgebra.Double;


namespace ZALLELIO.Processors
{
    public enum ConfidenceMethods { Wald, ChengIles, Wilson, ClopperPearson }
}
