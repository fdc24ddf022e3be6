using System;
using System.Collections.Generic;
using MathNet.Numerics.Distributions;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// Lower confidence bounds of the POD curve; names and types are index-aligned for the combo.
    /// A method maps a size a and its standardised score zhat to a point: with ConfidenceInA the
    /// bound is the score shift h at the same a, otherwise a is the bounded size at the same POD.
    /// </summary>
    public static class ConfidenceBounds
    {
        public static readonly string[] ConfidenceMethodNames = { "Wald", "Cheng-Iles", "Wilson", "Clopper-Pearson" };
        public static readonly List<ConfidenceMethods> ConfidenceMethodTypes = new List<ConfidenceMethods>
            { ConfidenceMethods.Wald, ConfidenceMethods.ChengIles, ConfidenceMethods.Wilson, ConfidenceMethods.ClopperPearson };

        /// <summary>
        /// ahatvsa: the POD is the normal CDF of zhat; otherwise (hit/miss) the binomial bounds use
        /// the logistic form.
        /// </summary>
        public static Func<DistributionParameters, Func<double, double, ConfidencePoint>> GetMethod(ConfidenceMethods method, bool ahatvsa)
        {
            Func<double, double> pod = z => ahatvsa ? Normal.CDF(0, 1, z) : 1 / (1 + Math.Exp(-z));
            Func<double, double> score = p => ahatvsa ? Normal.InvCDF(0, 1, p) : Math.Log(p / (1 - p));
            switch (method)
            {
                case ConfidenceMethods.Wald:
                    // Delta method: the size at score z is mu + z*sigma, so its variance is
                    // V00 + 2z*V01 + z^2*V11.
                    return dp => (a, z) => new ConfidencePoint { a = a + dp.zScore * Math.Sqrt(dp.Vcov[0, 0] + 2 * z * dp.Vcov[0, 1] + z * z * dp.Vcov[1, 1]) };
                case ConfidenceMethods.ChengIles:
                    return dp =>
                    {
                        var band = ESstatsmath.ChengIles(dp);
                        var gamma = ChiSquared.InvCDF(2, 1 - dp.alpha);
                        return (a, z) => new ConfidencePoint { ConfidenceInA = true, a = a, h = band(gamma, z) };
                    };
                default:
                    // Binomial bounds of the POD at a as a proportion of N trials.
                    return dp => (a, z) =>
                    {
                        double p = pod(z), n = dp.N, k = dp.zScore, x = p * n, lower;
                        if (method == ConfidenceMethods.Wilson)
                            lower = (p + k * k / (2 * n) - k * Math.Sqrt(p * (1 - p) / n + k * k / (4 * n * n))) / (1 + k * k / n);
                        else
                            lower = x <= 0 ? 0 : Beta.InvCDF(x, n - x + 1, dp.alpha);
                        return new ConfidencePoint { ConfidenceInA = true, a = a, h = z - score(lower) };
                    };
            }
        }
    }
}
