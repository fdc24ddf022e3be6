/*
 * Solves a square system of nonlinear equations F(x) = 0 by Newton's method, starting from a given
 * guess and returning the refined point. Both NewtonRaphson overloads repeat the same step:
 * evaluate the residuals and the Jacobian at the current point, stop once every residual is within
 * tol, otherwise solve J·dx = −F and add dx to the point. One overload takes one scalar function
 * per equation and per Jacobian entry, and the other takes whole-vector and whole-matrix
 * functions. IterationParams and Iteration only hold fields.
 */
using System;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using SYTAREX.UI;
using System.Windows.Forms;
using MoreLinq;
using static ZALLELIO.Processors.ProcessorWrapper;

namespace ZALLELIO.Processors
{
    public class IterationParams
    {
        public double[] x;
        public double[] y;
        public double[] Amplitudes;
        public double Threshold;
        public double Saturation;
    }

    public class Iteration
    {
        public Vector<double> U;
        public Matrix<double> Fisher;
        public double Likelihood;
    }

    public class AHatVsA
    {
    }

    public class PROCESSORHELPER
    {
        public static double[] NewtonRaphson(double[] initialGuess, Func<double[], double>[] fs, Func<double[], double>[,] J, int maxIter = 1000, double tol = 1e-5)
        {
            // Works on a copy, so the caller's initialGuess array is left unchanged.
            var xIter = (double[])initialGuess.Clone();
            int vectorDim = xIter.Length;

            var jVals = Matrix<double>.Build.Dense(vectorDim, vectorDim);
            var fVals = Vector<double>.Build.Dense(vectorDim);

            for (int iter = 0; iter < maxIter; iter++)
            {
                for (int i = 0; i < vectorDim; i++)
                {
                    // Residuals are stored negated so that solving J·dx = fVals gives the Newton
                    // step directly. For example, with x² − 4 and x = 3: F = 5, J = 6, dx = −5/6,
                    // so the next x is about 2.167.
                    fVals[i] = -fs[i](xIter);
                    for (int j = 0; j < vectorDim; j++)
                    {
                        jVals[i, j] = J[i, j](xIter);
                    }
                }

                // Convergence is judged only on the largest residual, so a guess already within
                // tol is returned without taking any step.
                if (fVals.Select(x => Math.Abs(x)).Max() < tol)
                {
                    return xIter;
                }

                var sol = jVals.Solve(fVals);

                for (int i = 0; i < vectorDim; i++)
                {
                    xIter[i] += sol[i];
                }
            }

            throw new ApplicationException("Did not converge");
        }

        public static double[] NewtonRaphson(double[] initialGuess, Func<double[], double[]> F, Func<double[], double[,]> J, int maxIter = 1000, double tol = 1e-5)
        {
            var xIter = (double[])initialGuess.Clone();
            int vectorDim = xIter.Length;

            var jVals = Matrix<double>.Build.Dense(vectorDim, vectorDim);
            var fVals = Vector<double>.Build.Dense(vectorDim);

            for (int iter = 0; iter < maxIter; iter++)
            {
                // J must return a vectorDim × vectorDim array and F must return vectorDim values,
                // or the solve and the update loop will not line up.
                jVals = Matrix<double>.Build.DenseOfArray(J(xIter));
                fVals = -Vector<double>.Build.DenseOfArray(F(xIter));
                if (fVals.Select(x => Math.Abs(x)).Max() < tol)
                {
                    return xIter;
                }

                var sol = jVals.Solve(fVals);

                for (int i = 0; i < vectorDim; i++)
                {
                    xIter[i] += sol[i];
                }
            }

            throw new ApplicationException("Did not converge");
        }
    }
}
