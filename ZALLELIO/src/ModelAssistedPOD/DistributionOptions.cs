/*
 * Fits continuous distributions (uniform, normal, log-normal, Weibull) either to a given mean and
 * standard deviation or to a sample of values, and scores a fitted distribution against data. The
 * two FitDistrtibution overloads switch on the Distribution enum and hand off to the matching
 * per-type fit, which builds a MathNet.Numerics distribution that can share a caller's Random
 * source. CalculateR2 sorts the data, builds the distribution's quantiles at matching plotting
 * positions and passes both arrays to ESstatsmath.R_Squered. The two test methods draw large
 * samples, fit them by both routes and compute moments of the refitted samples.
 */
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.RootFinding;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALLELIO.ModelAssistedPOD
{
    public class DistributionOptions
    {
        /// <summary>
        /// The explicit numbers make numeric strings parse too, so ParseDistribution("2") gives
        /// LogNormal.
        /// </summary>
        public enum Distribution
        {
            Uniform = 0,            
            Normal = 1,
            LogNormal = 2,
            Weibull = 3
        }

        /// <summary>
        /// Only a string is parsed, case-sensitively; anything else, including a boxed
        /// Distribution, null or an unparsable string, yields defaultDist.
        /// </summary>
        public static Distribution ParseDistribution(object val, Distribution defaultDist = Distribution.Uniform)
        {
            if (val is string s)
            {
                Distribution distribution = defaultDist;
                if (!Enum.TryParse(s, out distribution)) distribution = defaultDist;
                return distribution;
            }
            return defaultDist;
        }
        /// <summary>
        /// Draws a million log-normal samples, then compares their mean and SD with samples drawn
        /// from a fit to the raw values and from a fit to the mean and SD. Nothing is returned or
        /// asserted.
        /// </summary>
        public static void TestLogNormalDistribution()
        {
            var numSamples = 1000000;
            var origMean = 10.0;
            var origSD = 5.0;
            var origMu = Math.Log(origMean);
            var origSigma = Math.Log(origSD);

            var dist = MathNet.Numerics.Distributions.LogNormal.Samples(origMu, origSigma);
            var samples = dist.Take(numSamples).ToArray();
            var mean = samples.Average();
            var sd = samples.SD();

            var fit = FitLogNormal(samples);
            var fitSamples = fit.Samples().Take(numSamples).ToArray();
            var fitMean = fitSamples.Average();
            var fitSD = fitSamples.SD();

            var fit2 = FitLogNormal(mean, sd);
            var fitSamples2 = fit2.Samples().Take(numSamples).ToArray();
            var fitMean2 = fitSamples2.Average();
            var fitSD2 = fitSamples2.SD();
            
        }
        /// <summary>
        /// Same comparison for Weibull with shape 2 and scale 3 over 100000 samples, fitting once
        /// by maximum likelihood and once from moments.
        /// </summary>
        public static void TestWeibullDistribution()
        {
            var numSamples = 100000;
            var origShape = 2.0;
            var origScale = 3.0;
            
            var dist = MathNet.Numerics.Distributions.Weibull.Samples(origShape, origScale);
            var samples = dist.Take(numSamples).ToArray();
            var mean = samples.Average();
            var sd = samples.SD();


            var fit = FitWeibull(samples);
            var fitSamples = fit.Samples().Take(numSamples).ToArray();
            var fitMean = fitSamples.Average();
            var fitSD = fitSamples.SD();

            var fit2 = FitWeibull(mean, sd);
            var fitSamples2 = fit2.Samples().Take(numSamples).ToArray();
            var fitMean2 = fitSamples2.Average();
            var fitSD2 = fitSamples2.SD();

            
        }

        /// <summary>
        /// Enum.GetValues returns the members in ascending numeric order, so callers iterate
        /// Uniform, Normal, LogNormal, Weibull.
        /// </summary>
        static public IEnumerable<Distribution> Distributions => Enum.GetValues(typeof(DistributionOptions.Distribution)).Cast<Distribution>();
        static public IEnumerable<string> DistributionNames => Enum.GetValues(typeof(DistributionOptions.Distribution)).Cast<Distribution>().Select(x => x.ToString());        

                
        /// <summary>
        /// Fits from summary moments only; a value outside the four enum members throws
        /// NotImplementedException. The log-normal and Weibull branches can return null.
        /// </summary>
        static public IContinuousDistribution FitDistrtibution(Distribution distribution, double mean, double sd, Random randomSource = null)
        {
            switch(distribution)
            {
                case Distribution.Uniform: return FitUniform(mean, sd, randomSource);
                case Distribution.Normal: return FitNormal(mean, sd, randomSource);
                case Distribution.LogNormal: return FitLogNormal(mean, sd, randomSource);
                case Distribution.Weibull: return FitWeibull(mean, sd, randomSource);
                default: throw new NotImplementedException();
            }            
        }

        /// <summary>
        /// Spans one SD either side of the mean, e.g. mean 10, sd 5 gives the interval [5, 15].
        /// </summary>
        static public ContinuousUniform FitUniform(double mean, double sd, Random randomSource = null)
        {
            return new ContinuousUniform(mean - sd, mean + sd, randomSource);
        }

        static public Normal FitNormal(double mean, double sd, Random randomSource = null)
        {
            return new Normal(mean, sd, randomSource);
        }        
        /// <summary>
        /// Matches the log-normal moments: mean 10, sd 5 gives sigma = sqrt(ln 1.25) ≈ 0.472 and mu
        /// = ln 10 − 0.112 ≈ 2.191.
        /// </summary>
        static public LogNormal FitLogNormal(double mean, double sd, Random randomSource = null)
        {
            try
            {
                var sigma = Math.Sqrt(Math.Log((sd * sd) / (mean * mean) + 1));
                var mu = Math.Log(mean) - (sigma * sigma) / 2;
                return new LogNormal(mu, sigma, randomSource);
            }
            catch (ArgumentException ex)//distribution misfit (sd too big in relation to mean)
            {
                // Returns null instead of throwing when the library rejects the derived
                // parameters, so callers must check for null.
                return null;
            }
        }
        /// <summary>
        /// Shape comes from the power law on the coefficient of variation and scale from mean / Γ(1
        /// + 1/k): mean 10, sd 5 gives k = 0.5^−1.086 ≈ 2.12 and l ≈ 10 / Γ(1.47) ≈ 11.3.
        /// </summary>
        static public Weibull FitWeibull(double mean, double sd, Random randomSource = null)
        {
            try
            {
                var k = Math.Pow((sd / mean), -1.086);
                var l = mean / SpecialFunctions.Gamma((1 + 1 / k));
                return new Weibull(k, l, randomSource);
            }
            catch (ArgumentException ex)//dsitribution misfit (sd too big in relation to mean)
            {
                return null;
            }
        }

        /// <summary>
        /// Sample-based counterpart of the moment dispatch; values is enumerated more than once by
        /// the fits, so a lazy sequence is re-evaluated each time.
        /// </summary>
        static public IContinuousDistribution FitDistrtibution(Distribution distribution, IEnumerable<double> values, Random randomSource = null)
        {
            switch (distribution)
            {
                case Distribution.Uniform: return FitUniform(values, randomSource);
                case Distribution.Normal: return FitNormal(values, randomSource);
                case Distribution.LogNormal: return FitLogNormal(values, randomSource);
                case Distribution.Weibull: return FitWeibull(values, randomSource);
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Uses the sample extremes as bounds; an empty sequence makes Min throw
        /// InvalidOperationException.
        /// </summary>
        static public ContinuousUniform FitUniform(IEnumerable<double> values, Random randomSource = null)
        {
            return new ContinuousUniform(values.Min(), values.Max(), randomSource);
        }

        static public Normal FitNormal(IEnumerable<double> values, Random randomSource = null)
        {
            double mu = values.Average();
            double sigma = values.SD();
            return new Normal(mu, sigma, randomSource);
        }
        /// <summary>
        /// Takes the mean and SD of ln(v); zero or negative values give −∞ or NaN logarithms and so
        /// invalid parameters.
        /// </summary>
        static public LogNormal FitLogNormal(IEnumerable<double> values, Random randomSource = null)
        {
            var lnValues = values.Select(v => Math.Log(v));
            double mu = lnValues.Average();
            double sigma = lnValues.SD();
            return new LogNormal(mu, sigma, randomSource);
        }
        /// <summary>
        /// Maximum-likelihood fit: Brent's method solves the shape equation on [0, 100] to 1e-4
        /// within 1000 iterations, then the scale follows in closed form.
        /// </summary>
        static public Weibull FitWeibull(IEnumerable<double> values, Random randomSource = null)
        {
            int N = values.Count();
            double shape;
            var findShape = Brent.TryFindRoot(B =>
                {
                    double num1 = 0; double num2 = 0; double num3 = 0;
                    foreach (var v in values)
                    {
                        num1 += Math.Pow(v, B) * Math.Log(v);
                        num2 += Math.Pow(v, B);
                        num3 += Math.Log(v);
                    }
                    // The root B satisfies 1/B = Σvᴮ·ln v / Σvᴮ − mean(ln v), the likelihood
                    // condition for the Weibull shape.
                    return (1 / ((num1 / num2) - (num3 / N))) - B;
                },
                0, 100, 0.0001, 1000, out shape);
            // If no root is found, a Weibull(1, 1) is returned, which does not use randomSource.
            if (!findShape) return new Weibull(1, 1);
            double sum = 0;
            foreach (var v in values)
            {
                sum += Math.Pow(v, shape);
            }
            // Scale = (Σvᵏ / N)^(1/k), the likelihood estimate once the shape k is fixed.
            var scale = Math.Pow(sum / N, 1 / shape);
            return new Weibull(shape, scale, randomSource);
        }

        /// <summary>
        /// Builds a quantile–quantile comparison: each sorted observation is paired with the
        /// distribution's quantile at the same plotting position.
        /// </summary>
        static public double CalculateR2(IContinuousDistribution distribution, IEnumerable<double> values)
        {
            double[] sortedData = values.OrderBy(x=>x).ToArray();

            int M = sortedData.Length;
            // Plotting positions (i + 0.5) / M: for M = 4 they are 0.125, 0.375, 0.625, 0.875,
            // which stay strictly inside (0, 1) so inverse CDFs remain finite.
            var theoreticalP = Enumerable.Range(0, M).Select(i => ((double)(i + 1) - 0.5) / M);
            if (distribution is ContinuousUniform)
            {
                var dist = distribution as ContinuousUniform;
                // Inverse CDF of the uniform written out directly: on [5, 15], p = 0.5 maps to 10.
                Func<double, double> inv = x => (dist.UpperBound - dist.LowerBound) * x + dist.LowerBound;
                var theoreticalQ = theoreticalP.Select(p => inv(p)).ToArray();
                return ESstatsmath.R_Squered(sortedData, theoreticalQ);
            } else if (distribution is Normal)
            {
                var dist = distribution as Normal;
                var theoreticalQ = theoreticalP.Select(p => dist.InverseCumulativeDistribution(p)).ToArray();
                return ESstatsmath.R_Squered(sortedData, theoreticalQ);
            } else if (distribution is LogNormal)
            {
                var dist = distribution as LogNormal;
                var theoreticalQ = theoreticalP.Select(p => dist.InverseCumulativeDistribution(p)).ToArray();
                return ESstatsmath.R_Squered(sortedData, theoreticalQ);
            } else if (distribution is Weibull)
            {
                var dist = distribution as Weibull;
                var theoreticalQ = theoreticalP.Select(p => ESstatsmath.WeibullCDFInverse(p, dist.Shape, dist.Scale)).ToArray();
                return ESstatsmath.R_Squered(sortedData, theoreticalQ);
            }
            // Reached for any other distribution type and for null, such as a failed moment fit.
            throw new NotImplementedException();
        }
    }
}
