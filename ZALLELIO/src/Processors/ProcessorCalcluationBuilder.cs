/*
 * Builds ProcessorCalculations objects whose delegates drive a Newton–Raphson maximum-likelihood
 * fit of POD models. The models are ahat-versus-a regression, censored at DataThreshold and
 * DataSaturation, and two-parameter hit/miss models with logit, log-log, complementary log-log and
 * probit links. For each data point, UpdateIteration reads Theta from the previous iteration and
 * accumulates the score U and the upper triangle of H on the new one. Except in the AhatVSADirect
 * delegate, it also multiplies a running Likelihood. IterationFinished then turns U and H into
 * DeltaTheta, CalcDistributionParams maps the last Theta to b0, b1, delta, mu and sigma, and the
 * four Calc_ delegates convert between a, zhat and POD.
 */
using System;
using System.Linq;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics;

namespace ZALLELIO.Processors
{
    public class ProcessorCalcluationBuilder
    {

        /// <summary>
        /// Censored linear regression of yC on x with Theta = (b0, b1, delta), where delta is the
        /// residual standard deviation, worked directly in those parameters; AhatVsA reuses its
        /// UpdateIteration for the final pass.
        /// </summary>
        public static ProcessorCalculations AhatVSADirect(AllProcessorData all)
        {
            var Calc = new ProcessorCalculations();

            // Returns 6 − 2·ln(largest likelihood over all iterations), the 2k − 2·ln L form with
            // k = 3 Theta entries; any NaN likelihood makes the result 0, and a best likelihood of
            // e⁻¹⁰ gives 26.
            Calc.MaxLogLikelihood = (iterations =>
            {
                var lhs = (from iter in iterations
                          select iter.Likelihood);

                if (lhs.Any(l => double.IsNaN(l)))
                {
                    return 0;
                }


                return 6 - 2 * Math.Log(lhs.Max());
            });

            // The branch is chosen by y, but z = (yC − b0 − b1·x)/delta uses yC; left-censored
            // points give Φ(z), uncensored ones φ(z)/delta, right-censored ones 1 − Φ(z). With
            // Theta = (1, 2, 0.5), x = 1 and yC = 4, z = 2 and an uncensored point gives 2·φ(2) ≈
            // 0.108.
            Calc.Likelihood = ((dataOptions, Theta, x, y, yC) =>
            {
                //all data are not to be transformed, delata is for the data type on which the calculations happen
                var delta = Theta[2];
                var zhat = (yC - Theta[0] - Theta[1] * x) / delta;
                var cdf = ESstatsmath.NormalCDF(zhat);

                if (y <= dataOptions.DataThreshold)
                {   //hit              

                    return cdf;
                }
                else if (y >= dataOptions.DataThreshold && y < dataOptions.DataSaturation)
                {
                    return 1.0 / delta * ESstatsmath.NormPDF(zhat);

                }
                else
                {   //miss                
                    return 1 - cdf;
                }
            });

            // Computes φ(t)/Φ(t): 1 + erf(t/√2) equals 2Φ(t), and √(2/π)/2 is 1/√(2π); the
            // left-censored branch of UpdateIteration uses it.
            Func<double, double> phiOverPHI = t =>
            {
                var Num = Math.Exp(-t * t / 2.0);
                var Den = 1 + SpecialFunctions.Erf(t / Math.Sqrt(2));
                var temp = Math.Sqrt(2 / Math.PI) * Num / Den;

                // When the direct form fails, as when both terms underflow for large negative t,
                // the series Φ(t)/φ(t) ≈ −1/t + 1/t³ − 3/t⁵ is inverted instead, so t = −40 gives
                // about 40.025.
                if ((double.IsNaN(temp) || double.IsInfinity(temp)))
                {


                    var t2 = t * t;
                    var t3 = t * t * t;

                    var a = Math.Sqrt(2.0 / Math.PI);

                    Den = -a / t + a / t3 - 3.0 * a / (t3 * t2);
                    return a / Den;

                }

                return temp;

            };

            // Computes φ(t)/(1 − Φ(t)) for the right-censored branch, since 0.5·erfc(−t/√2) equals
            // Φ(t).
            Func<double, double> phiOverOneMinusPHI = t =>
            {

                var Num = Math.Exp(-t * t / 2.0);
                var Den = (1 - 0.5 * SpecialFunctions.Erfc(-t / Math.Sqrt(2)));
                var temp = Math.Sqrt(1 / (2 * Math.PI)) * Num / Den;

                // For large positive t, 1 − Φ(t) computed this way rounds to zero, so the
                // expansion t + 1/t − 2/t³ + 10/t⁵ is used; at t = 40 it gives about 40.025.
                if ((double.IsNaN(temp) || double.IsInfinity(temp)))
                {
                    return t + 1 / t - (2 / (t * t * t)) + (10 / (t * t * t * t * t));

                }

                return temp;
            };

            // Called once per data point to add that point's share of the log-likelihood gradient
            // U and Hessian to newIter, evaluated at oldIter.Theta; a1d is the same z as in
            // Likelihood and the branch is again chosen by y. It leaves newIter.Likelihood
            // unchanged.
            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yC) =>
            {
                var B0 = oldIter.Theta[0];
                var B1 = oldIter.Theta[1];
                var delta = oldIter.Theta[2];

                var gamma = dataOptions.DataThreshold;
                var Lamda = dataOptions.DataSaturation;


                var a1 = B0 + B1 * x;
                var a1d = (yC - a1) / delta;




                var phiOverPhi = phiOverPHI(a1d);
                var phiOverOne = phiOverOneMinusPHI(a1d);

                // Threshold-censored branch, for y at or below the threshold as in Likelihood above.
                if (y <= gamma)
                {


                    // Derivatives of ln Φ(z): ∂z/∂b0 = −1/delta, ∂z/∂b1 = −x/delta and ∂z/∂delta =
                    // −z/delta, each multiplied by φ/Φ.
                    newIter.U[0] += -phiOverPhi / delta;
                    newIter.U[1] += -x * phiOverPhi / delta;
                    newIter.U[2] += -a1d * phiOverPhi / delta;


                    var mult = +1 / (delta * delta);
                    var step1 = -a1d * phiOverPhi;
                    var step2 = (phiOverPhi) * (phiOverPhi);
                    var step3 = phiOverPhi;

                    // Only the upper triangle is accumulated; IterationFinished calls FillH_Lower
                    // before the matrix is used.
                    newIter.H_Upper[0, 0] += mult * (step1 - step2);
                    newIter.H_Upper[0, 1] += mult * (step1 - step2) * x;
                    newIter.H_Upper[0, 2] += mult * (a1d * step1 - a1d * step2 + step3);
                    newIter.H_Upper[1, 1] += mult * (step1 - step2) * x * x;
                    newIter.H_Upper[1, 2] += mult * (a1d * step1 - a1d * step2 + step3) * x;
                    newIter.H_Upper[2, 2] += mult * (a1d * step1 - a1d * step2 + 2 * step3) * a1d;



                }
                else if (y < Lamda)
                {

                    var mult = 1 / (delta * delta);

                    // Derivatives of ln(φ(z)/delta) are z/delta, z·x/delta and (z² − 1)/delta.
                    newIter.U[0] += a1d / delta;
                    newIter.U[1] += a1d * x / delta;
                    newIter.U[2] += a1d * a1d / delta - 1 / delta;

                    newIter.H_Upper[0, 0] += -mult;
                    newIter.H_Upper[0, 1] += -mult * x;
                    newIter.H_Upper[0, 2] += -mult * 2 * a1d;
                    newIter.H_Upper[1, 1] += -mult * x * x;
                    newIter.H_Upper[1, 2] += -mult * 2 * a1d * x;
                    newIter.H_Upper[2, 2] += -mult * 3 * a1d * a1d + mult;

                }
                else
                {


                    // Mirror of the left-censored branch for ln(1 − Φ(z)), with φ/(1 − Φ) and the
                    // opposite sign.
                    newIter.U[0] += +phiOverOne / delta;
                    newIter.U[1] += +x * phiOverOne / delta;
                    newIter.U[2] += +a1d * phiOverOne / delta;


                    var mult = -Math.Pow(delta, -2);
                    var step1 = -phiOverOne * a1d;
                    var step2 = (phiOverOne) * (phiOverOne);
                    var step3 = phiOverOne;

                    newIter.H_Upper[0, 0] += mult * (step1 + step2);
                    newIter.H_Upper[0, 1] += mult * (step1 + step2) * x;
                    newIter.H_Upper[0, 2] += mult * (a1d * step1 + step3 + a1d * step2);
                    newIter.H_Upper[1, 1] += mult * (step1 + step2) * x * x;
                    newIter.H_Upper[1, 2] += mult * (a1d * step1 + step3 + a1d * step2) * x;
                    newIter.H_Upper[2, 2] += mult * (a1d * step1 + 2 * step3 + a1d * step2) * a1d;

                }

            });
            // Completes and negates the summed Hessian, so DeltaTheta = (−H)⁻¹·U is the
            // Newton–Raphson increment for maximizing the log-likelihood; H_Upper keeps the
            // negated matrix afterwards.
            Calc.IterationFinished = ((oldIter, newIter) =>
            {

                newIter.FillH_Lower();

                newIter.H_Upper = -(newIter.H_Upper);


                newIter.DeltaTheta = (newIter.H_Upper.Inverse()) * newIter.U;

            });

            // mu = (DataThreshold − b0)/b1 is the a where the mean response meets the threshold,
            // and sigma = delta/b1. With b0 = 1, b1 = 2, delta = 0.5 and threshold 3, mu = 1 and
            // sigma = 0.25.
            Calc.CalcDistributionParams = ((dataOpt, lastIter) =>
            {

                lastIter.FillH_Lower();
                var ret = new DistributionParameters();

                var B0 = lastIter.Theta[0];
                var B1 = lastIter.Theta[1];
                var delta = lastIter.Theta[2];

                ret.b0 = B0;
                ret.b1 = B1;
                ret.delta = delta;
                ret.sigma = ret.delta / ret.b1;
                ret.mu = (dataOpt.DataThreshold - ret.b0) / ret.b1;


                return ret;

            });

            // With Calc_ZhatToPod this gives POD(a) = Φ((a − mu)/sigma), equal to 1 − Φ((threshold
            // − b0 − b1·a)/delta); in the example above a = 1.25 gives z = 1 and POD ≈ 0.841.
            Calc.Calc_aToZhat = (dparams =>
            {

                return new Func<double, double>(a => { return (a - dparams.mu) / dparams.sigma; });

            });

            // Inverse of Calc_ZhatToPod, so POD 0.841 maps back to z ≈ 1; the parameters argument
            // plays no part.
            Calc.Calc_PodToZhat = (parameters =>
            {
                return (pod => Normal.InvCDF(0, 1, pod));

            });

            // Inverse of Calc_aToZhat: z = 1 maps back to a = 1.25 with mu = 1 and sigma = 0.25.
            Calc.Calc_ZhatToa = (dparams =>
            {

                return new Func<double, double>(z => z * dparams.sigma + dparams.mu);
            });

            Calc.Calc_ZhatToPod = (dparams =>
            {
                return new Func<double, double>(z => ESstatsmath.NormalCDF(z));
            });

            // The second argument is true in both ahat builders and false in HitMissGeneric.
            Calc.BuildConfidence = ConfidenceBounds.GetMethod(all.DataOptions.ConfidenceMethod, true);

            return Calc;
        }
        /// <summary>
        /// Same model as AhatVSADirect, but Newton steps run on the working Theta = (b0/delta,
        /// b1/delta, 1/delta), in which z = Theta[2]·yC − Theta[0] − Theta[1]·x is linear in every
        /// entry; the final iteration converts back to direct form.
        /// </summary>
        public static ProcessorCalculations AhatVsA(AllProcessorData all)
        {
            // Built first so the final pass can hand each point to its UpdateIteration, the only
            // delegate of directCalcs that is called.
            var directCalcs = AhatVSADirect(all);

            var Calc = new ProcessorCalculations();

            Calc.MaxLogLikelihood = (iterations =>
            {
                var lhs = (from iter in iterations
                           select iter.Likelihood);

                if (lhs.Any(l => double.IsNaN(l)))
                {
                    return 0;
                }


                return 6 - 2 * Math.Log(lhs.Max());
            });

            // The three-way likelihood of AhatVSADirect, with MathNet's Normal in place of
            // ESstatsmath; the formula reads Theta as direct (b0, b1, delta).
            Calc.Likelihood = ((dataOptions, Theta, x, y, yC) =>
            {
                //all data are not to be transformed, delata is for the data type on which the calculations happen
                var delta = Theta[2];
                var zhat = (yC - Theta[0] - Theta[1] * x) / delta;




                if (y <= dataOptions.DataThreshold)
                {   //hit              

                    return Normal.CDF(0, 1, zhat);
                }
                else if (y < dataOptions.DataSaturation)
                {
                    return 1.0 / delta * Normal.PDF(0, 1, zhat);

                }
                else
                {   //miss                
                    return 1.0 - Normal.CDF(0, 1, zhat);
                }
            });

            // Inverse Mills ratio with the same asymptotic fallback as in AhatVSADirect.
            Func<double, double> calcA = (Func<double, double>)(t =>
            {
                var Num = Math.Exp(-t * t / 2.0);
                var Den = 1 + SpecialFunctions.Erf(t / Math.Sqrt(2));
                var _A = Math.Sqrt(2 / Math.PI) * Num / Den;

                if ((double.IsNaN(_A) || double.IsInfinity(_A)))
                {


                    var t2 = t * t;
                    var t3 = t * t * t;

                    var a = Math.Sqrt(2.0 / Math.PI);

                    Den = -a / t + a / t3 - 3.0 * a / (t3 * t2);
                    return a / Den;

                }

                return _A;
            });

            // Derivative of calcA in t: d/dt[φ(t)/Φ(t)] = −A·(t + A). At t = 0, A = √(2/π) ≈ 0.798
            // and B ≈ −0.637.
            Func<double, double, double> calcB = (Func<double, double, double>)((_A, t) =>
                {
                    return -_A * (t + _A);

                });

            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yC) =>
            {
                // On the final pass PrepareIteration has already put Theta into direct form, and H
                // is accumulated with the direct delegate's sign convention.
                if (newIter.IsFinalIteration)
                {
                    directCalcs.UpdateIteration(dataOptions, oldIter, newIter, x, y, yC);

                }
                else
                {
                    var B0 = oldIter.Theta[0];
                    var B1 = oldIter.Theta[1];
                    var delta = oldIter.Theta[2];

                    var gamma = dataOptions.DataThreshold;
                    var Lamda = dataOptions.DataSaturation;

                    // _at equals the direct z: working (2, 4, 2) with x = 1 and yC = 4 gives 8 − 2
                    // − 4 = 2, the same as (4 − 1 − 2)/0.5.
                    var _a = B0 + B1 * x;

                    var _at = delta * yC - _a;

                    var inverseMillsA = calcA((_at));
                    var inverseMillsB = calcB(inverseMillsA, (_at));

                    // ln(1 − Φ(z)) equals ln Φ(−z), so the same two functions are evaluated at
                    // −_at.
                    var inverseMillsAi = calcA((-_at));
                    var inverseMillsBi = calcB(inverseMillsAi, -_at);


                    if (y <= gamma)
                    {
                        // Here U and H hold the gradient and Hessian of the negative
                        // log-likelihood, the opposite sign to AhatVSADirect; ∂ ln Φ(_at)/∂Theta =
                        // A·(−1, −x, yC), so each term is subtracted.
                        newIter.U[0] -= ((-(inverseMillsA)));
                        newIter.U[1] -= ((-(inverseMillsA)) * x);
                        newIter.U[2] -= ((inverseMillsA) * yC);

                        newIter.H_Upper[0, 0] -= ((inverseMillsB) * 1.0);
                        newIter.H_Upper[0, 1] -= ((inverseMillsB) * x);
                        newIter.H_Upper[0, 2] -= ((-(inverseMillsB)) * yC);
                        newIter.H_Upper[1, 1] -= ((inverseMillsB) * x * x);
                        newIter.H_Upper[1, 2] -= ((-(inverseMillsB) * yC) * x);
                        newIter.H_Upper[2, 2] -= ((inverseMillsB) * yC * yC);


                        // The factor is taken at delta·DataThreshold − _a, using the threshold
                        // itself rather than yC.
                        newIter.Likelihood *= Normal.CDF(0, 1, delta * gamma - _a);

                    }
                    else if (y < Lamda)
                    {

                        // The density φ(_at)·delta has gradient (_at, _at·x, 1/delta − _at·yC);
                        // subtracting it keeps the negative-log-likelihood convention.
                        newIter.U[0] -= (_at);
                        newIter.U[1] -= ((_at) * x);
                        newIter.U[2] -= ((1.0 / delta) - (_at) * (yC));

                        newIter.H_Upper[0, 0] -= ((-1.0));
                        newIter.H_Upper[0, 1] -= ((-x));
                        newIter.H_Upper[0, 2] -= ((yC));
                        newIter.H_Upper[1, 1] -= ((-x * x));
                        newIter.H_Upper[1, 2] -= (((yC) * x));
                        newIter.H_Upper[2, 2] -= ((-(1.0 / (delta * delta))) - (yC) * (yC));

                        newIter.Likelihood *= Normal.PDF(0, 1, _at) * delta;


                    }
                    else
                    {

                        // The signs differ from the left-censored branch because ∂(−_at)/∂Theta =
                        // (1, x, −yC).
                        newIter.U[0] -= (inverseMillsAi);
                        newIter.U[1] -= ((inverseMillsAi) * x);
                        newIter.U[2] -= ((-inverseMillsAi) * yC);
                        newIter.H_Upper[0, 0] -= ((inverseMillsBi) * 1.0);
                        newIter.H_Upper[0, 1] -= ((inverseMillsBi) * x);
                        newIter.H_Upper[0, 2] -= ((-(inverseMillsBi)) * yC);
                        newIter.H_Upper[1, 1] -= ((inverseMillsBi) * x * x);
                        newIter.H_Upper[1, 2] -= (((-(inverseMillsBi) * yC)) * x);
                        newIter.H_Upper[2, 2] -= ((inverseMillsBi) * yC * yC);


                        // The factor is taken at DataSaturation·delta − _a.
                        newIter.Likelihood *= (1.0 - Normal.CDF(0, 1, Lamda * delta - _a));
                    }
                }

            });
            // DeltaTheta is zeroed on the final pass, which only recomputes U and H in direct
            // parameters. Otherwise H already holds the negative log-likelihood Hessian, so the
            // increment −H⁻¹·U comes from Solve without forming the inverse.
            Calc.IterationFinished = ((oldIter, newIter) =>
            {
                if (newIter.IsFinalIteration)
                {

                    newIter.DeltaTheta[0] = 0;
                    newIter.DeltaTheta[1] = 0;
                    newIter.DeltaTheta[2] = 0;
                    
                }
                else
                {
                    newIter.FillH_Lower();



                    newIter.DeltaTheta = -(newIter.H_Upper.Solve(newIter.U));
                }

            });


            // Converts both lastIter and currIter to direct (B0/delta, B1/delta, 1/delta) and
            // carries the likelihood over, which the direct UpdateIteration does not update.
            // Locals are read first because the chained assignments overwrite lastIter.Theta;
            // working (2, 4, 2) becomes (1, 2, 0.5).
            Calc.PrepareIteration = ((dataOpt, lastIter, currIter) =>
            {
                if (currIter.IsFinalIteration)
                {
                    var b0 = lastIter.Theta[0];
                    var b1 = lastIter.Theta[1];
                    var delta = lastIter.Theta[2];

                    //get new ahat_vs_a parameters
                    currIter.Theta[0] = lastIter.Theta[0] = b0 / delta;
                    currIter.Theta[1] = lastIter.Theta[1] = b1 / delta;
                    currIter.Theta[2] = lastIter.Theta[2] = 1 / delta;
                    currIter.Likelihood = lastIter.Likelihood;

                }
            });

            // Negates the completed H. After the final pass, Theta and H are already direct and
            // are copied; otherwise Theta is still in working form, so its values are converted
            // and H is mapped below.
            Calc.CalcDistributionParams = ((dataOpt, lastIter) =>
            {
                lastIter.FillH_Lower();


                lastIter.H_Upper = -(lastIter.H_Upper);

                var ret = new DistributionParameters();

                if (lastIter.IsFinalIteration)
                {

                    ret.b0 = lastIter.Theta[0];
                    ret.b1 = lastIter.Theta[1];
                    ret.delta = lastIter.Theta[2];
                }
                else
                {


                    var B0 = lastIter.Theta[0];
                    var B1 = lastIter.Theta[1];
                    var delta = lastIter.Theta[2];

                    ret.b0 = B0 / delta;
                    ret.b1 = B1 / delta;
                    ret.delta = 1 / delta;

                    // h/delta² is the Jacobian of (B0/δ, B1/δ, 1/δ) with respect to the working
                    // Theta, and its inverse is the Jacobian the other way, so Jᵀ·H·J re-expresses
                    // H in direct parameters.
                    Matrix<double> h = Matrix<double>.Build.Dense(3, 3);
                    h[0, 0] = delta;
                    h[0, 1] = 0;
                    h[0, 2] =-B0;
                    h[1, 0] = 0;
                    h[1, 1] = delta;
                    h[1, 2] = -B1;
                    h[2, 0] = 0;
                    h[2, 1] = 0;
                    h[2, 2] = -1;

                    var jacobian = (h / (delta * delta)).Inverse();


                    lastIter.H_Upper = (jacobian.Transpose() * lastIter.H_Upper) * jacobian;


                }

                // Same mu and sigma formulas as AhatVSADirect, applied to the direct values from
                // either branch.
                ret.sigma = ret.delta / ret.b1;
                ret.mu = (dataOpt.DataThreshold - ret.b0) / ret.b1;

                return ret;

            });

            Calc.Calc_aToZhat = (dparams =>
            {

                return new Func<double, double>(a => { return (a - dparams.mu) / dparams.sigma; });

            });

            Calc.Calc_PodToZhat = (parameters =>
            {
                return (pod => Normal.InvCDF(0, 1, pod));

            });

            Calc.Calc_ZhatToa = (dparams =>
            {

                return new Func<double, double>(z => z * dparams.sigma + dparams.mu);
            });

            Calc.Calc_ZhatToPod = (dparams =>
            {
                return new Func<double, double>(z => ESstatsmath.NormalCDF(z));
            });

            Calc.BuildConfidence = ConfidenceBounds.GetMethod(all.DataOptions.ConfidenceMethod, true);

            return Calc;
        }




        /// <summary>
        /// Logistic model, POD = 1/(1 + e^−(b0 + b1·x)); the score is (y − p)·(1, x) and the
        /// Hessian −p(1 − p)·(1, x)(1, x)ᵀ, with the rest taken from HitMissGeneric.
        /// </summary>
        public static ProcessorCalculations Logit(AllProcessorData all)
        {
            var Calc = HitMissGeneric(all);

            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yCensored) =>
            {
                var beta0 = oldIter.Theta[0];
                var beta1 = oldIter.Theta[1];
                var zi = beta0 + beta1 * x;
                // With beta0 = −2, beta1 = 1 and x = 2, pi = 0.5, so a hit adds 0.5 and 1 to U and
                // −0.25, −0.5 and −1 to H, and halves Likelihood.
                var pi = 1 / (1 + Math.Exp(-(zi)));
                var uh = y - pi;
                newIter.U[0] += uh;
                newIter.U[1] += x * uh;

                var Hcaluclation = -pi * (1 - pi);

                newIter.H_Upper[0, 0] += Hcaluclation;
                newIter.H_Upper[0, 1] += x * Hcaluclation;
                newIter.H_Upper[1, 1] += x * x * Hcaluclation;

                // For y of 0 or 1 the powers pick pi or 1 − pi, since Math.Pow(p, 0) is 1.
                newIter.Likelihood *= Math.Pow(pi, y) * Math.Pow((1 - pi), (1 - y));
            });

            Calc.Calc_PodToZhat = (parameters =>
            {

                // Log-odds: POD 0.5 gives 0 and POD 0.9 about 2.197.
                return (pod => Math.Log(pod / (1 - pod)));




            });

            // HitMissGeneric's Likelihood looks this delegate up when it runs, so it must be
            // installed before Likelihood is called.
            Calc.Calc_ZhatToPod = (parameters =>
            {

                return (x => (Math.Exp(x) / (1 + Math.Exp(x))));

            });

            return Calc;
        }

        /// <summary>
        /// POD = exp(−exp(−(b0 + b1·x))); zi is exp(−η), i is the POD, and the score per unit of η
        /// is zi·(y − i)/(1 − i).
        /// </summary>
        public static ProcessorCalculations LogLog(AllProcessorData all)
        {
            var Calc = HitMissGeneric(all);

            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yCensored) =>
            {
                var beta0 = oldIter.Theta[0];
                var beta1 = oldIter.Theta[1];

                var zi = Math.Exp(-(beta0 + beta1 * x));

                var i = Math.Exp(-zi);
                // At η = 0, zi = 1 and i = e⁻¹ ≈ 0.368, so a hit adds 1 to U[0] and x to U[1].
                var uhcalc = zi * (y - i) / (1 - i);

                var Hcaluclation = zi / Math.Pow((1 - i), 2) * (i * (y - 1) * zi - (y - i) * (1 - i));

                newIter.U[0] += uhcalc;
                newIter.U[1] += x * uhcalc;

                newIter.H_Upper[0, 0] += Hcaluclation;
                newIter.H_Upper[0, 1] += x * Hcaluclation;
                newIter.H_Upper[1, 1] += x * x * Hcaluclation;

                newIter.Likelihood *= Math.Pow(i, y) * Math.Pow((1 - i), (1 - y));
            });

            Calc.Calc_PodToZhat = (parameters =>
            {

                // Inverse of Calc_ZhatToPod: POD e⁻¹ maps to zhat 0.
                return (pod => -Math.Log(-Math.Log(pod)));




            });

            Calc.Calc_ZhatToPod = (parameters =>
            {

                return (x => Math.Exp(-Math.Exp(-x)));

            });

            return Calc;
        }

        /// <summary>
        /// POD = 1 − exp(−exp(b0 + b1·x)); zi is e^η and the score per unit of η is zi·(y/i − 1).
        /// </summary>
        public static ProcessorCalculations CLogLog(AllProcessorData all)
        {
            var Calc = HitMissGeneric(all);

            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yCensored) =>
            {
                var beta0 = oldIter.Theta[0];
                var beta1 = oldIter.Theta[1];

                var zi = Math.Exp(beta0 + beta1 * x);

                var i = 1 - Math.Exp(-zi);
                // At η = 0, i = 1 − e⁻¹ ≈ 0.632, so a miss adds −1 to U[0] and a hit about 0.582.
                var uhcalc = zi * (y / i - 1);

                var denom = (i * i);

                var Hcaluclation = -zi * (1 - y / i + y / (denom) * (1 - i) * zi);

                newIter.U[0] += uhcalc;
                newIter.U[1] += x * uhcalc;

                newIter.H_Upper[0, 0] += Hcaluclation;
                newIter.H_Upper[0, 1] += x * Hcaluclation;
                newIter.H_Upper[1, 1] += x * x * Hcaluclation;

                newIter.Likelihood *= Math.Pow(i, y) * Math.Pow((1 - i), (1 - y));
            });

            Calc.Calc_PodToZhat = (parameters =>
            {

                // Inverse of Calc_ZhatToPod: POD 1 − e⁻¹ maps to zhat 0.
                return (pod => Math.Log(-Math.Log(1 - pod)));




            });

            Calc.Calc_ZhatToPod = (parameters =>
            {

                return (x => 1 - Math.Exp(-Math.Exp(x)));

            });

            return Calc;
        }

        /// <summary>
        /// POD = Φ(b0 + b1·x); the score per unit of η is (y − Φ)·φ/(Φ(1 − Φ)).
        /// </summary>
        public static ProcessorCalculations Probit(AllProcessorData all)
        {
            var Calc = HitMissGeneric(all);

            Calc.UpdateIteration = ((dataOptions, oldIter, newIter, x, y, yCensored) =>
            {

                var beta0 = oldIter.Theta[0];
                var beta1 = oldIter.Theta[1];
                var zi = beta0 + beta1 * x;
                var pdf = ESstatsmath.NormPDF(zi);
                var cdf = ESstatsmath.NormalCDF(zi);
                var uhcalc = (y - cdf) / (cdf * (1 - cdf)) * pdf;
                newIter.U[0] += uhcalc;
                newIter.U[1] += x * uhcalc;

                var s = y - cdf;
                var v = cdf * (1 - cdf);


                // Second derivative in η with s = y − Φ and v = Φ(1 − Φ); at η = 0 a hit gives
                // uhcalc ≈ 0.798 and Hc ≈ −0.637.
                var Hc = -pdf / v * (pdf * (1 + (1 - 2 * cdf) * s / v) + s * zi);

                newIter.H_Upper[0, 0] += Hc;
                newIter.H_Upper[0, 1] += x * Hc;
                newIter.H_Upper[1, 1] += x * x * Hc;

                newIter.Likelihood *= Math.Pow(cdf, y) * Math.Pow((1 - cdf), (1 - y));




            });

            Calc.Calc_PodToZhat = (parameters =>
            {

                return (pod => Normal.InvCDF(0, 1, pod));




            });

            Calc.Calc_ZhatToPod = (parameters =>
            {

                return (x => Normal.CDF(0, 1, x));

            });

            return Calc;
        }



        /// <summary>
        /// Shared parts of the two-parameter hit/miss models. Likelihood takes the POD through
        /// the Calc_ZhatToPod link that the caller installs.
        /// </summary>
        public static ProcessorCalculations HitMissGeneric(AllProcessorData all)
        {
            // Declared before the initializer so the Likelihood lambda captures the variable; when
            // it runs later, it reads the finished object and whatever Calc_ZhatToPod the caller
            // installed.
            ProcessorCalculations Calc = null;
            return Calc = new ProcessorCalculations()
            {
                Likelihood = ((dataOptions, Theta, x, y, yC) =>
                {
                    var zi = Theta[0] + Theta[1] * x;


                    // Null is passed because every hit/miss Calc_ZhatToPod here ignores its
                    // argument.
                    var pi = Calc.Calc_ZhatToPod(null)(zi);
                    return Math.Pow(pi, y) * Math.Pow((1 - pi), (1 - y));
                }),

                IterationFinished = (oldIter, newIter) =>
                {


                    // Each DeltaTheta component is U[k] over its own negated diagonal entry, so
                    // H[0, 1] does not enter the step and the lower triangle is not filled here;
                    // U[0] = 0.5 with H[0, 0] = −0.25 gives 2.
                    newIter.H_Upper = -(newIter.H_Upper);
                    newIter.DeltaTheta[0] = newIter.U[0] / (newIter.H_Upper[0, 0]);
                    newIter.DeltaTheta[1] = newIter.U[1] / (newIter.H_Upper[1, 1]);
                },

                MaxLogLikelihood = ((iterations) =>
                {
                    var lhs = (from iter in iterations
                               select iter.Likelihood);

                    if (lhs.Any(l => double.IsNaN(l)))
                    {
                        return 0;
                    }


                    // With two fitted parameters the form is 4 − 2·ln L, and NaN again yields 0.
                    return 4 - 2 * Math.Log(lhs.Max());
                }),


                CalcDistributionParams = ((dataOpt, lastIter) =>
                {

                    // delta is fixed at 1, sigma = 1/b1, and mu = −b0/b1 is the a where b0 + b1·a
                    // = 0; b0 = −2 and b1 = 1 give mu = 2 and sigma = 1.
                    var ret = new DistributionParameters();

                    Vector<double> Theta = lastIter.Theta;
                    ret.b0 = Theta[0];
                    ret.b1 = Theta[1];
                    ret.delta = 1;
                    ret.sigma = 1 / ret.b1;
                    ret.mu = -(ret.b0 * ret.sigma);

                    return ret;

                }),

                Calc_aToZhat = (dparams =>
                {
                    // b0 + b1·a equals (a − mu)/sigma for the mu and sigma above, so this agrees
                    // with the ahat form.
                    return ((double x) => dparams.b0 + dparams.b1 * x);
                }),


                Calc_ZhatToa = (dparams =>
                {

                    // Inverse of Calc_aToZhat.
                    return (z => (z - dparams.b0) / dparams.b1);
                }),



                BuildConfidence = ConfidenceBounds.GetMethod(all.DataOptions.ConfidenceMethod, false),
            };




        }







    }

}
