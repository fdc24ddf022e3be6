/*
 * Holds the outputs of one model fit, and a batch of such fits taken over several thresholds.
 * Calc_a reads a curve sampled at the _PODCL_intervals sizes and returns the size whose curve
 * value lies nearest a cutoff, or NaN when no such size can be found.
 */
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALLELIO.Processors
{
    public class ProcessorResults
    {
        public ProcessorDataValues ModelData;
        public double[] _PODCL_intervals;
        public Func<double, double> PODCalc;
        public Func<double, double, double> CLCalc;
        public double BIC;
        public double AIC;
        public DistributionParameters DParams;
        public List<ConfidencePoint> _CL = new List<ConfidencePoint>();
        public List<double> _POD = new List<double>();
        public List<ProcessorIteration> Iterations = new List<ProcessorIteration>();
        /// <summary>
        /// values must be index-aligned with _PODCL_intervals. NaN is returned for an empty list,
        /// for any NaN entry, or for a cutoff outside [min, max], so a curve that never reaches the
        /// cutoff gives NaN. Example: values [0.2, 0.5, 0.92] with cutoff 0.9 give differences 0.7,
        /// 0.4 and 0.02, so _PODCL_intervals[2] is returned.
        /// </summary>
        public double Calc_a(List<double> values, double cutoff)
        {
            if (values.Count == 0) return double.NaN;
            if (values.Any(p => double.IsNaN(p))) return double.NaN;

            if (values.Max() < cutoff || values.Min() > cutoff) return double.NaN;

            return _PODCL_intervals[Enumerable.Range(0, values.Count)
                                              .Select(i => new { index = i, diff = Math.Abs(values[i] - cutoff) })
                                              .MinBy(item => item.diff)
                                              .index
                                   ];
        }

        /// <summary>
        /// Does the same nearest-value search over each point's POD, but takes the size from that
        /// point's own a field instead of from _PODCL_intervals.
        /// </summary>
        public double Calc_a(List<ConfidencePoint> values, double cutoff)
        {
            if (values.Count == 0) return double.NaN;
            if (values.Any(p => double.IsNaN(p.POD))) return double.NaN;


            if (values.Max(v => v.POD) < cutoff || values.Min(v => v.POD) > cutoff) return double.NaN;

            return values[Enumerable.Range(0, values.Count)
                                              .Select(i => new { index = i, diff = Math.Abs(values[i].POD - cutoff) })
                                              .MinBy(item => item.diff)
                                              .index
                                   ].a;
        }

        public List<double> X = new List<double>();
        public List<double> Y = new List<double>();
    }

    /// <summary>
    /// Collects the results of several fits, one per threshold, alongside the threshold list and
    /// the ROC points.
    /// </summary>
    public class ProcessorBatchResults
    {
        public double[] Thresholds;
        public List<ROCdata> _ROCPoints = new List<ROCdata>();
        public double _Thresholda50;
        public double _Thresholda90;
        public double _ThresholdModel;
        public List<ProcessorResults> Results = new List<ProcessorResults>();
        public ProcessorResults InitialResults;
        public ProcessorResults FinalResults;
    }
}
