/*
 * Holds the observed data passed to a fit and the state of one fitting iteration. That state is
 * made up of the parameter vector Theta, its step DeltaTheta, the vector U, a likelihood and the
 * H_Upper matrix, all sized by the parameter count. FillH_Lower mirrors upper-triangle entries of
 * H_Upper below the diagonal so the matrix becomes symmetric.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics;

namespace ZALLELIO.Processors
{
    public class ProcessorDataValues
    {
        public double[] X;
        public double[] Y;
        public double[] YCensored;
        public double[] Amplitudes;
        public double[] Depths;
        public int N;
    }

    public class ProcessorIteration
    {
        public bool IsFinalIteration;
        /// <summary>
        /// Starts at 1.0 here and again in the constructor.
        /// </summary>
        public double Likelihood = 1.0;
        public Vector<double> DeltaTheta;
        public Vector<double> Theta;
        public Vector<double> U;
        public Matrix<double> H_Upper;
        public int Dim;

        public ProcessorIteration(int dim)
        {
            DeltaTheta = Vector<double>.Build.Dense(dim);
            Theta = Vector<double>.Build.Dense(dim);
            U = Vector<double>.Build.Dense(dim);
            H_Upper = Matrix<double>.Build.Dense(dim, dim);
            Likelihood = 1.0;
            Dim = dim;
        }

        /// <summary>
        /// Needs at least a 2 × 2 matrix, since entry [1, 0] is always written. Only entries within
        /// the first three rows and columns are mirrored.
        /// </summary>
        public void FillH_Lower()
        {
            H_Upper[1, 0] = H_Upper[0, 1];

            // For a 3 × 3 matrix, the entries from row 0 and row 1 that lie above the diagonal are
            // copied down as well.
            if (H_Upper.RowCount > 2)
            {
                H_Upper[1, 0] = H_Upper[0, 1];
                H_Upper[2, 1] = H_Upper[1, 2];
                H_Upper[2, 0] = H_Upper[0, 2];
            }
        }
    }
}
