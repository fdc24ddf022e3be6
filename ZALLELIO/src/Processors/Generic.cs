/*
 * Fits a model to inspection data by iteration, then turns the fitted parameters into a POD curve,
 * confidence bound points and threshold sizes. ExecuteCalculation runs CalcCCC once with the given
 * options and reads sizes at POD 0.5 and 0.9 plus a confidence-bound size; when the threshold
 * chart is shown, it reruns CalcCCC for each of a range of thresholds on cloned options. CalcCCC
 * supplies no model math itself but calls the ProcessorCalculations delegates in a fixed order:
 * Likelihood, then per iteration PrepareIteration, UpdateIteration, IterationFinished, then
 * CalcDistributionParams and the transform factories. The static fields are rewritten on every
 * CalcCCC call, so the last run leaves its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;

namespace ZALLELIO.Processors
{
    public class Generic
    {
        /// <summary>
        /// Set in each CalcCCC call to the zhat of the smallest grid size; static, so shared by
        /// every instance and overwritten by later runs.
        /// </summary>
        public static double zhatmin;
        public static double zhatmax;
        /// <summary>
        /// Holds the index of the size-grid step currently being processed in CalcCCC.
        /// </summary>
        public static int iii;

        public void ExecuteCalculation(AllProcessorData all)
        {
            var batchResults = all.BatchResults = new ProcessorBatchResults();
            batchResults.InitialResults = CalcCCC(all.DisplayOptions, all.DataOptions, all.SourceData, all.Calculations);

            batchResults._Thresholda50 = batchResults.InitialResults.PODCalc(0.5);
            batchResults._Thresholda90 = batchResults.InitialResults.PODCalc(0.9);
            // Size at which the confidence bound reaches 90% POD, using the Gama from the data
            // options.
            batchResults._ThresholdModel = batchResults.InitialResults.CLCalc(0.9, all.DataOptions.Gama);

            if (all.DisplayOptions.ShowThresholdChart == true)
            {
                var saturation = all.DataOptions.Saturation;
                // Candidate thresholds spread from 10% to 80% of the saturation value.
                var thresholds = batchResults.Thresholds = ESstatsmath.Intervalarray(0.1 * saturation, 0.8 * saturation, 14);
                batchResults._ROCPoints = new List<ROCdata>();
                for (int ii = 0; ii < thresholds.Length; ii++)
                {
                    var threshold = thresholds[ii];
                    var rocData = new ROCdata(threshold);

                    // Each threshold works on a clone, so the caller's options keep their original
                    // threshold for the final run below.
                    var dataOptions = all.DataOptions.Clone();
                    dataOptions.Threshold = threshold;

                    var results_ = CalcCCC(all.DisplayOptions, dataOptions, all.SourceData, all.Calculations);
                    rocData.a50 = results_.PODCalc(0.5);
                    rocData.a90 = results_.PODCalc(0.9);
                    rocData.amodel = results_.CLCalc(0.9, all.DataOptions.Gama);
                    rocData.PODs = results_._POD.ToList();
                    batchResults._ROCPoints.Add(rocData);
                    batchResults.Results.Add(results_);
                }



                // Recomputed with the unmodified options after the threshold sweep.
                batchResults.FinalResults = CalcCCC(all.DisplayOptions, all.DataOptions, all.SourceData, all.Calculations);
            }
            else
            {
                batchResults.FinalResults = batchResults.InitialResults;
            }

            all.Result = batchResults.FinalResults;
        }

        // Copies the upper triangular half onto the strictly lower triangle
        private void CopyUpperToLower<T>(Matrix<T> m) where T : struct, IEquatable<T>, IFormattable
        {
            // 0, 1
            // 0, 2
            // 1, 2

            m[1, 0] = m[0, 1];
            // A 2x2 matrix needs only [1,0]; a 3x3 one also needs row 2 filled.
            if (m.RowCount > 2)
            {
                m[2, 0] = m[0, 2];
                m[2, 1] = m[1, 2];
            }
        }


        public ProcessorResults CalcCCC(ProcessorDisplayOptions displayOptions, ProcessorDataOptions dataOptions, ProcessorDataList sourceData, ProcessorCalculations calcs)
        {
            var results = new ProcessorResults();
            var mData = results.ModelData = new ProcessorDataValues();

            var n = sourceData.Count;
            mData.N = n;
            mData.Amplitudes = new double[n];
            mData.X = new double[n];
            mData.Y = new double[n];
            mData.YCensored = new double[n];
            mData.Depths = new double[n];


            for (int ii = 0; ii < sourceData.Count; ii++)
            {
                var item = sourceData[ii];
                mData.Amplitudes[ii] = item.Amplitude;
                mData.X[ii] = item.X;
                mData.Depths[ii] = item.ActualSize;

                // Hit/miss mode: Y is 1 only when the amplitude is strictly above DataThreshold,
                // and YCensored stays 0.
                if (dataOptions.UseThresholdForHitMiss == true)
                    mData.Y[ii] = item.Amplitude > dataOptions.DataThreshold ? 1 : 0;
                else
                {
                    mData.Y[ii] = item.Y;
                    // Censoring example with threshold 10 and saturation 100: Y=5 gives 10, Y=50
                    // gives 50, Y=100 or 120 gives 100.
                    if (item.Y <= dataOptions.DataThreshold)
                        mData.YCensored[ii] = dataOptions.DataThreshold;
                    else if (item.Y < dataOptions.DataSaturation)
                        mData.YCensored[ii] = item.Y;
                    else
                        mData.YCensored[ii] = dataOptions.DataSaturation;
                }
            }

            var iteration1 = new ProcessorIteration(dataOptions.ThetaDim);

            // Starting estimate comes from a linear regression of Y on X; a third parameter starts
            // as the sample standard deviation of Y.
            iteration1.Theta[0] = ESstatsmath.LregressionIntercept(mData.X, mData.Y);
            iteration1.Theta[1] = ESstatsmath.LregressionSlope(mData.X, mData.Y);

            if (iteration1.Dim > 2)
                iteration1.Theta[2] = ESstatsmath.StdDevSample(mData.Y);

            results.Iterations.Add(iteration1);

            // Each point's likelihood under the starting theta is multiplied into the iteration's
            // stored Likelihood.
            for (int ii = 0; ii < n; ii++)
                iteration1.Likelihood *= calcs.Likelihood(dataOptions, iteration1.Theta, mData.X[ii], mData.Y[ii], mData.YCensored[ii]);

            var isFinalIteration = false;
            var prevIteration = iteration1;

            // Runs until MaxIterations, but once the largest step drops below IterationThreshold
            // one more pass runs flagged as final and then breaks, so the loop can run one pass
            // past MaxIterations.
            for (int iteration = 0; iteration < dataOptions.MaxIterations || isFinalIteration == true; iteration++)
            {
                // iteration_m is the previous state, read by the delegates; prevIteration now
                // names the new iteration they write into.
                var iteration_m = prevIteration;
                prevIteration = new ProcessorIteration(iteration_m.Dim);
                prevIteration.IsFinalIteration = isFinalIteration;

                if (calcs.PrepareIteration != null)
                    calcs.PrepareIteration(dataOptions, iteration_m, prevIteration);

                for (int ii = 0; ii < n; ii++)
                    calcs.UpdateIteration(dataOptions, iteration_m, prevIteration, mData.X[ii], mData.Y[ii], mData.YCensored[ii]);

                calcs.IterationFinished(iteration_m, prevIteration);

                // Newton-style step: new theta is the previous theta plus the DeltaTheta
                // accumulated by the delegates.
                prevIteration.Theta = iteration_m.Theta + prevIteration.DeltaTheta;
                results.Iterations.Add(prevIteration);

                if (isFinalIteration == true)
                    break;

                if (prevIteration.DeltaTheta.AbsoluteMaximum() < dataOptions.IterationThreshold)
                    isFinalIteration = true;
            }

            // A NaN likelihood gets marker values instead of information criteria.
            if (double.IsNaN(prevIteration.Likelihood) == true)
            {
                results.BIC = -1;
                results.AIC = 0;
            }
            else
            {
                // BIC = -2 ln L + k ln n and AIC = -2 ln L + 2k; for L = e^-10, k = 3, n = 20: BIC
                // = 20 + 3*2.996 ≈ 28.99, AIC = 26.
                results.BIC = -2 * Math.Log(prevIteration.Likelihood) + dataOptions.ThetaDim * Math.Log(n);
                results.AIC = -2 * Math.Log(prevIteration.Likelihood) + dataOptions.ThetaDim * 2;
            }
            var dparams = results.DParams = calcs.CalcDistributionParams(dataOptions, prevIteration);

            // p reduces to Gama/100, taken from Model rather than dataOptions; for Gama 95, p is
            // 0.95, alpha 0.05 and zScore about 1.645.
            float p = 1f - ((float)(1f - ((float)Model.Gama / 100f)));
            dparams.alpha = 1f - ((float)Model.Gama / 100f);
            dparams.zScore = Normal.InvCDF(0, 1, p);
            dparams.N = n;

            // hinverted is the inverse of a symmetric matrix.
            // our matrix is all calculated on the upper triangle
            // 0, 1    b1, mu
            // 0, 2    b1, sigma
            // 1, 2    mu, sigma
            dparams.H = prevIteration.H_Upper.Clone();
            // The Hessian is filled only in its upper triangle, so it is mirrored before
            // inversion.
            CopyUpperToLower(dparams.H);
            dparams.HInv = dparams.H.Inverse();

            // build partial derivitive matrix. we need vcov, and to do that we need the partial derivitives
            Matrix<double> pderivs;
            // The derivative matrix depends on the parameter count; only 2 or 3 are handled,
            // anything else throws.
            switch (dparams.HInv.RowCount)
            {
                case 2:
                    pderivs = Matrix<double>.Build.DenseOfArray(new double[,] { 
					    { 1, dparams.mu }, 
					    { 0, dparams.sigma } });
                    break;
                case 3:
                    pderivs = Matrix<double>.Build.DenseOfArray(new double[,] { 
					    { 1, dparams.mu, 0 }, 
					    { 0, dparams.sigma, -1 } });
                    break;
                default:
                    throw new NotImplementedException();
            }


            // Vcov = (1/b1²)·P·H⁻¹·Pᵀ; P has two rows, so the result is 2x2 for both the 2- and
            // 3-parameter cases.
            dparams.Vcov = 1 / (dparams.b1 * dparams.b1) * pderivs * dparams.HInv * pderivs.Transpose();


            results._PODCL_intervals = ESstatsmath.Intervalarray(0.01, 1.1 * (results.ModelData.Depths.Max()), 100);
            // Size grid spans 0.01 up to twice the largest ActualSize in the data.
            results._PODCL_intervals = ESstatsmath.Intervalarray(0.01, 2 * (results.ModelData.Depths.Max()), 1000);

            // Each factory is called once with the fitted parameters and returns the mapping used
            // below.
            var Calc_alogZhat = calcs.Calc_aToZhat(dparams);
            var Calc_zhatToa = calcs.Calc_ZhatToa(dparams);
            var Calc_zhatToPOD = calcs.Calc_ZhatToPod(dparams);
            var Calc_PODToZhat = calcs.Calc_PodToZhat(dparams);
            var Calc_CL = calcs.BuildConfidence(dparams);

            zhatmin = Calc_alogZhat(results._PODCL_intervals[0]);
            // zhatmax comes from the last, largest size of the intervals.
            zhatmax = Calc_alogZhat(results._PODCL_intervals[results._PODCL_intervals.Length - 1]);
            // Builds one confidence point: when ConfidenceInA, POD is read at zhat shifted by h
            // and a is set to the input size; otherwise POD is at zhat and a is left as
            // BuildConfidence set it. Points are kept only if 0 < a < largest grid size.
            Action<double, double> calcAddPodCL = (a, zhat) =>
            {
                var cl = Calc_CL(a, zhat);
                if (cl.ConfidenceInA == true)
                {
                    cl.POD = Calc_zhatToPOD(zhat - cl.h);
                    cl.a = a;
                }
                else
                    cl.POD = Calc_zhatToPOD(zhat);

                if (dataOptions.lna == true)
                    cl.a = Math.Exp(cl.a);

                if ((cl.a > 0) && (cl.a < results._PODCL_intervals.Max()))
                    results._CL.Add(cl);
            };

            for (int ii = 0; ii < results._PODCL_intervals.Length; ii++)
            {
                iii = ii;
                var a_loop = results._PODCL_intervals[ii];

                // In log mode the model works on ln(size), and calcAddPodCL converts back with
                // Exp.
                if (dataOptions.lna == true)
                    a_loop = Math.Log(a_loop);

                var zhat = Calc_alogZhat(a_loop);
                var pod = Calc_zhatToPOD(zhat);
                // One POD per grid size, in grid order, so _POD lines up with _PODCL_intervals.
                results._POD.Add(pod);

                calcAddPodCL(a_loop, zhat);
            }        // ii

            // Extra confidence points from a zhat grid over -8 to 8, covering parts of the curve
            // the size grid may miss.
            foreach (var zhat in ESstatsmath.Intervalarray(-8, 8, 1000))
            {
                var a = Calc_zhatToa(zhat);
                calcAddPodCL(a, zhat);
            }

            // Adds the point at the confidence z-score itself.
            calcAddPodCL(Calc_zhatToa(dparams.zScore), dparams.zScore);

            // Inverts the curve: POD to zhat to size, exponentiated back in log mode.
            results.PODCalc = (pod) =>
            {
                var zhat = Calc_PODToZhat(pod);
                var a = Calc_zhatToa(zhat);

                if (dataOptions.lna == true)
                    return Math.Exp(a);
                else
                    return a;
            };

            // When confidence lies in size, the answer is looked up from the collected _CL points
            // through results.Calc_a; otherwise the bound's own size is returned.
            results.CLCalc = (pod, cl) =>
            {
                var zhat = Calc_PODToZhat(pod);
                var a = Calc_zhatToa(zhat);
                var c = Calc_CL(a, zhat);
                if (c.ConfidenceInA == true)
                    return results.Calc_a(results._CL, pod);
                else
                {
                    a = c.a;
                    if (dataOptions.lna == true)
                        return Math.Exp(a);
                    else
                        return a;
                }

            };

            // Sorting by size after the lambdas are built still affects them, since they read
            // results._CL when called later.
            results._CL = results._CL.OrderBy(cl => cl.a).ToList();

            return results;
        }
    }
}
