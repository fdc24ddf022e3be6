using System;
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// A set of callbacks that defines one detection model; the generic fit calls these and holds
    /// no model logic of its own.
    /// </summary>
    public class ProcessorCalculations
    {
        /// <summary>
        /// Transfer ModelData points into the source data to be later processed, adjusting amplitude, x-value, etc.
        /// </summary>
        public Action<AllProcessorData> UpdateProcessorData;

        /// <summary>
        /// (dataOptions, theta(b0, b1, sigma), x, y, yCensored) -> estimated likelihood
        /// </summary>
        public Func<ProcessorDataOptions,Vector<double>, double, double,double, double> Likelihood;

        /// <summary>
        /// (dataOptions, lastIteration, nextIteration), called once per iteration before any points
        /// are added; may be null.
        /// </summary>
        public Action<ProcessorDataOptions, ProcessorIteration, ProcessorIteration> PrepareIteration;

        /// <summary>
        /// (dataOptions, lastIteration (readonly), nextIteration (write), X, Y, YCensored)
        /// </summary>
        public Action<ProcessorDataOptions, ProcessorIteration, ProcessorIteration, double, double, double> UpdateIteration;

        /// <summary>
        /// (lastIteration (readonly), nextIteration (modify))
        /// </summary>
        public Action<ProcessorIteration, ProcessorIteration> IterationFinished;

        /// <summary>
        /// Calculates the maximum log-likelihood given all iterations.
        /// </summary>
        public Func<IEnumerable<ProcessorIteration>, double> MaxLogLikelihood;

        /// <summary>
        /// (dataOptions, ProcessorIteration): DistributionParams
        /// </summary>
        public Func<ProcessorDataOptions, ProcessorIteration, DistributionParameters> CalcDistributionParams;

        /// <summary>
        /// Each factory takes the fitted parameters and returns a mapping between detection
        /// probability, model response zhat and flaw size a.
        /// </summary>
        public Func<DistributionParameters, Func<double, double>> Calc_PodToZhat;
        public Func<DistributionParameters, Func<double, double>> Calc_ZhatToa;
        public Func<DistributionParameters, Func<double, double>> Calc_aToZhat;
        public Func<DistributionParameters, Func<double, double>> Calc_ZhatToPod;
        /// <summary>
        /// Returns a confidence point for a given size and zhat; ConfidenceInA says whether the
        /// bound is in size or in probability.
        /// </summary>
        public Func<DistributionParameters, Func<double, double, ConfidencePoint>> BuildConfidence;
    }
}
