using MathNet.Numerics.LinearAlgebra;

namespace ZALLELIO
{
    /// <summary>
    /// A fitted POD curve: regression b0, b1 and spread delta, the curve's mu and sigma, the
    /// confidence alpha and its z score, the sample size, the information matrix H, its inverse and
    /// Vcov, the covariance of (mu, sigma).
    /// </summary>
    public class DistributionParameters
    {
        public double b0, b1, delta, mu, sigma, zScore, alpha;
        public int N;
        public Matrix<double> H, HInv, Vcov;
    }
}
