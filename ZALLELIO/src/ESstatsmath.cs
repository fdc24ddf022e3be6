/*
 * Static numerical routines: descriptive statistics, several densities and inverses, gamma, beta
 * and error-function approximations, least-squares line fitting with standard errors, and
 * maximum-likelihood fitters over depth and amplitude arrays. Each fitter seeds its parameters
 * from LregressionSlope and LregressionIntercept and refines them with Newton-style steps until
 * changes fall below a tolerance or 1000 trials pass. It then builds an information matrix,
 * inverts it with InverseFishertwo or InverseFisherthree, and tabulates a fitted curve and a lower
 * curve over a fixed grid. No state is shared between calls, but binning rewrites the array it is
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using ZALLELIO;

/*
    Statistcal Supplement
*/

public class ESstatsmath {

    #region Basic Statistics

    /// <summary>
    /// Returns the index of the first smallest element; the strict less-than keeps the earliest of
    /// equal minima, so {3, 1, 1} gives 1. Arrays of length 0 or 1 return 0 without reading any
    /// element.
    /// </summary>
    public static int MinIndex(double[] values) {

        if (values.Length < 2) {
            return 0;
        }

        int idx = 0;
        // This starting value is never compared, because the i == 0 test overwrites it with the
        // first element before any comparison.
        double currMin = 0;

        for (int i = 0; i < values.Length; i++) {
            if (i == 0 || values[i] < currMin) {
                idx = i;
                currMin = values[i];
            }
        }

        return idx;
    }

    /// <summary>
    /// Plain sum divided by count. An empty array gives 0.0 / 0, which is NaN in double arithmetic
    /// rather than an exception.
    /// </summary>
    public static double Average(double[] values) {
        double result = 0;

        for (int i = 0; i < values.Length; i++) {
            result += values[i];
        }

        return result / values.Length;
    }

    /// <summary>
    /// Population form, dividing the squared deviations by n. Example {2,4,4,4,5,5,7,9}: mean 5,
    /// squared deviations sum to 32, 32 / 8 = 4, result 2.
    /// </summary>
    public static double StdDevPopulation(double[] values) {
        double mean = Average(values);
        double total = 0;
        double current = 0;

        for (int i = 0; i < values.Length; i++) {
            current = Math.Pow(values[i] - mean, 2);
            total += current;
        }

        return Math.Sqrt(total / (values.Length));

    }

    /// <summary>
    /// Sample form, dividing by n - 1. The same data gives sqrt(32 / 7) ≈ 2.138; a single value
    /// gives 0 / 0 = NaN.
    /// </summary>
    public static double StdDevSample(double[] values) {
        double mean = Average(values);
        double total = 0;
        double current = 0;

        for (int i = 0; i < values.Length; i++) {
            current = Math.Pow(values[i] - mean, 2);
            total += current;
        }

        return Math.Sqrt(total / (values.Length - 1));

    }

    /// <summary>
    /// Same sum as StdDevPopulation without the square root; the example data gives 4.
    /// </summary>
    public static double VarPopulation(double[] values) {
        double mean = Average(values);
        double total = 0;
        double current = 0;

        for (int i = 0; i < values.Length; i++) {
            current = Math.Pow(values[i] - mean, 2);
            total += current;
        }

        return total / (values.Length);

    }

    /// <summary>
    /// Sample variance with n - 1; the example data gives 32 / 7 ≈ 4.571.
    /// </summary>
    public static double VarSample(double[] values) {
        double mean = Average(values);
        double total = 0;
        double current = 0;

        for (int i = 0; i < values.Length; i++) {
            current = Math.Pow(values[i] - mean, 2);
            total += current;
        }

        return total / (values.Length - 1);

    }


    /// <summary>
    /// Normal density with mean mu and standard deviation sigma; at x = mu with sigma = 1 it
    /// returns about 0.3989.
    /// </summary>
    public static double NormalPDF(double x, double mu, double sigma) {

        return (1 / (sigma * Math.Sqrt(2 * Math.PI))) * Math.Exp(-Math.Pow(x - mu, 2) / (2 * Math.Pow(sigma, 2)));

    }

    /// <summary>
    /// Standardises x and defers to the one-argument overload, so sigma must be nonzero.
    /// </summary>
    public static double NormalCDF(double x, double mu, double sigma) {

        return NormalCDF((x - mu) / sigma);

    }

    /// <summary>
    /// Standard normal CDF built from Errorfunct. Because Errorfunct works on the absolute value,
    /// the sign of z is reapplied here: z = 1 gives 0.5 * (1 + erf(0.7071)) ≈ 0.8413, and z = -1
    /// gives ≈ 0.1587.
    /// </summary>
    public static double NormalCDF(double z) {

        double signum = 1.0;

        if (z < 0)
            signum = -1;

        return 0.5 * (1 + signum * Errorfunct(Math.Abs(z) / Math.Sqrt(2)));

    }

    /// <summary>
    /// Piecewise rational approximation of the standard normal quantile, chosen by the range of the
    /// probability. Callers pass 1 - (1 - level/100) / 2, so a 95 level gives 0.975, which falls in
    /// the central branch and returns about 1.96.
    /// </summary>
    public static double Normsinv(double probability) {

        double z = 0;

        // Lower tail: q = sqrt(-2 ln p); Math.Log with base e is the natural log.
        if (probability <= .02425) {
            double q = Math.Sqrt(-2 * Math.Log(probability, Math.Exp(1)));
            z = (((((-7.784894002430293E-03 * q - 0.3223964580411365) * q - 2.400758277161838) *
                q - 2.549732539343734) * q + 4.374664141464968) * q + 2.938163982698783) /
                ((((7.784695709041462E-03 * q + 0.3224671290700398) * q + 2.445134137142996) * q +
                3.754408661907416) * q + 1);
        } else if (.02425 < probability & probability < .97575) {
            // Central branch: the rational function in r = (p - 0.5)^2 is multiplied by q, which
            // makes the result odd about p = 0.5 and gives exactly 0 there.
            double q = probability - .5;
            double r = q * q;
            z = (((((-39.69683028665376 * r + 220.9460984245205) * r +
                -275.9285104469687) * r + 138.357751867269) * r + -30.66479806614716) * r +
                2.506628277459239) * q / (((((-54.47609879822406 * r + 161.5858368580409) * r +
                -155.6989798598866) * r + 66.80131188771972) * r + -13.28068155288572) * r + 1);
        } else if (.97575 < probability & probability < 1) {
            // Upper tail mirrors the lower tail using 1 - p, with the sign of the result flipped.
            double q = Math.Sqrt(-2 * Math.Log(1 - probability, Math.Exp(1)));
            z = -(((((-7.784894002430293E-03 * q + -0.3223964580411365) * q + -2.400758277161838) *
                q + -2.549732539343734) * q + 4.374664141464968) * q + 2.938163982698783) /
                ((((7.784695709041462E-03 * q + 0.3224671290700398) * q + 2.445134137142996) * q +
                3.754408661907416) * q + 1);
        }

        return z;
    }

    /// <summary>
    /// Standard normal density used by the likelihood code; NormPDF(0) ≈ 0.3989.
    /// </summary>
    public static double NormPDF(double z) {
        return 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-Math.Pow(z, 2) / 2);
    }

    /// <summary>
    /// Computes mu - sqrt(2) * sigma * InverseErrorfunction(1 - 2x) through
    /// InverseComplementaryErrorFunction. At x = 0.5 the inner value is 0, so the result is mu; x =
    /// 0.975 gives about mu + 1.96 sigma.
    /// </summary>
    public static double NormCDFinverse(double x, double mu, double sigma) {

        return mu - Math.Sqrt(2) * sigma * InverseComplementaryErrorFunction(2 * x);

    }

    /// <summary>
    /// Lognormal density where ln x is normal with mean mu and standard deviation sigma; x must be
    /// positive, because both Math.Log(x) and the 1 / x factor need it.
    /// </summary>
    public static double LognormalPDF(double x, double mu, double sigma) {

        return (1 / (x * Math.Sqrt(2 * Math.PI) * sigma)) * Math.Exp(-Math.Pow(Math.Log(x) - mu, 2) / (2 * Math.Pow(sigma, 2)));

    }

    /// <summary>
    /// Weibull density with b as the exponent and a dividing x. With b = 1 it reduces to (1/a)
    /// exp(-x/a), for example 0.5 exp(-x/2) when a = 2.
    /// </summary>
    public static double WeibullPDF(double x, double b, double a) {

        return (b / a) * Math.Pow((x / a), (b - 1)) * Math.Exp(-Math.Pow(x / a, b));

    }

    /// <summary>
    /// Evaluates a * (ln(1 / (1 - p)))^(1/b) through exp and log. Example: p = 1 - e^-1 ≈ 0.632
    /// makes the inner log equal 1, its log 0, so the result is exactly a.
    /// </summary>
    public static double WeibullCDFInverse(double p, double b, double a) {

        return a * Math.Exp((1 / b) * Math.Log(Math.Log(1 / (1 - p))));

    }

    /// <summary>
    /// Inverse of WeibullCDFInverse; x = teta gives 1 - e^-1 ≈ 0.632 for any b.
    /// </summary>
    public static double WeibullCDF(double x, double b, double teta) {
        return 1 - Math.Exp(-Math.Pow(x / teta, b));
    }

    /// <summary>
    /// Polynomial-times-exponential approximation in t = 1 / (1 + 0.3275911 |x|). Because of the
    /// absolute value, -x and x return the same value, so a caller such as NormalCDF must restore
    /// the sign. Errorfunct(1) ≈ 0.8427, and Errorfunct(0) is very close to 0.
    /// </summary>
    public static double Errorfunct(double x) {

        x = Math.Abs(x); // to work with negative values as well, using the odd symmetry
        double t = 1.0 / (1.0 + 0.3275911 * x);

        return 1 - ((((1.061405429 * t + -1.453152027) * t + 1.421413741) * t + -0.284496736) * t + 0.254829592) * t * Math.Exp(-1 * x * x);

    }

    /// <summary>
    /// Maclaurin series of the inverse error function, truncated after the x^11 term, so the result
    /// is odd in x and exactly 0 at 0. Example x = 0.5: the bracketed sum is about 0.53816, times
    /// sqrt(pi)/2 gives about 0.47693.
    /// </summary>
    public static double InverseErrorfunction(double x) {

        double C_1 = 1;
        double C_2 = Math.PI / 12;
        double C_3 = 7 * Math.Pow(Math.PI, 2) / 480;
        double C_4 = 127 * Math.Pow(Math.PI, 3) / 40320;
        double C_5 = 4369 * Math.Pow(Math.PI, 4) / 5806080;
        double C_6 = 34807 * Math.Pow(Math.PI, 5) / 182476800;

        // The six C terms are the odd-power coefficients, scaled here by sqrt(pi) / 2.
        return 1.0 / 2.0 * Math.Sqrt(Math.PI) * (C_1 * x + C_2 * Math.Pow(x, 3) + C_3 * Math.Pow(x, 5) + C_4 * Math.Pow(x, 7) + C_5 * Math.Pow(x, 9) + C_6 * Math.Pow(x, 11));

    }

    /// <summary>
    /// Complement of Errorfunct, so an input of 0 gives about 1.
    /// </summary>
    public static double ComplementaryErrorfunction(double x) {

        return 1 - Errorfunct(x);

    }

    /// <summary>
    /// Maps x to 1 - x before inverting, so an input of 1 yields 0 and NormCDFinverse returns mu at
    /// probability 0.5.
    /// </summary>
    public static double InverseComplementaryErrorFunction(double x) {

        return InverseErrorfunction(1 - x);

    }

    /// <summary>
    /// Integer product 2 * 3 * ... * number; 0, 1 and negative inputs skip the loop and return 1,
    /// and 5 returns 120. Results are exact only up to 12!, since 13! exceeds int.MaxValue and int
    /// arithmetic wraps in an unchecked context.
    /// </summary>
    public static int factorial(int number) {
        int temp = 1;

        for (int i = 2; i < number + 1; i++) {
            temp = temp * i;
        }

        return temp;
    }

    /// <summary>
    /// n! / (n - r)! with integer division, which is exact here because the quotient is whole.
    /// Example n = 5, r = 2: 120 / 6 = 20. The range of n is limited by factorial.
    /// </summary>
    public static int permutaions_nPr(int n, int r) {
        //n!/(n-r)!
        int temp = factorial(n) / factorial(n - r);
        return temp;
    }

    /// <summary>
    /// Divides the permutation count by r!; n = 5, r = 2 gives 20 / 2 = 10.
    /// </summary>
    public static int combinations_nCr(int n, int r) {
        //n!/[(n-r)!r!]
        int temp = permutaions_nPr(n, r) / factorial(r);
        return temp;
    }

    /// <summary>
    /// Three regimes: inputs below 0.001 use the 1 / (x (1 + γx)) form, inputs below 12 use a
    /// rational approximation on (1, 2) plus recurrences, and larger inputs go through LogGamma.
    /// LogGamma only calls back here for x &lt; 12, and this method only calls LogGamma for x ≥ 12,
    /// so the mutual calls cannot loop.
    /// </summary>
    public static double GammaFunction(double x) {
        //LaczosFunction
        if (x < 0.001)
            return 1.0 / (x * (1.0 + Constants.EulerMascheroni * x));
        // Worked example x = 3.5: n = 2 and y = 1.5, the rational part gives Γ(1.5) ≈ 0.8862, and
        // the upward loop multiplies by 1.5 and then 2.5, giving ≈ 3.3234 = Γ(3.5).
        if (x < 12.0) {
            // The algorithm directly approximates gamma over (1,2) and uses
            // reduction identities to reduce other arguments to this interval.

            double y = x;
            // n counts how many upward recurrence factors must be applied after the approximation;
            // it stays 0 for inputs below 1.
            int n = 0;
            bool arg_was_less_than_one = (y < 1.0);

            // Add or subtract integers as necessary to bring y into (1,2)
            // Will correct for this below
            if (arg_was_less_than_one) {
                y += 1.0;
            } else {
                // floor(y) - 1 is subtracted so that y lands in [1, 2); for x = 5.2, n = 4 and y =
                // 1.2.
                n = (int)Math.Floor(y) - 1;  // will use n later
                y -= n;
            }

            // numerator coefficients for approximation over the interval (1,2)
            double[] p =
            {
                -1.71618513886549492533811E+0,
                 2.47656508055759199108314E+1,
                -3.79804256470945635097577E+2,
                 6.29331155312818442661052E+2,
                 8.66966202790413211295064E+2,
                -3.14512729688483675254357E+4,
                -3.61444134186911729807069E+4,
                 6.64561438202405440627855E+4
            };

            // denominator coefficients for approximation over the interval (1,2)
            double[] q =
            {
                -3.08402300119738975254353E+1,
                 3.15350626979604161529144E+2,
                -1.01515636749021914166146E+3,
                -3.10777167157231109440444E+3,
                 2.25381184209801510330112E+4,
                 4.75584627752788110767815E+3,
                -1.34659959864969306392456E+5,
                -1.15132259675553483497211E+5
            };

            double num = 0.0;
            double den = 1.0;
            int i;

            double z = y - 1;
            // Both Horner passes run over the same eight coefficients. num has no constant term,
            // so it is 0 at z = 0, and the result then reduces to 1 = Γ(1).
            for (i = 0; i < 8; i++) {
                num = (num + p[i]) * z;
                den = den * z + q[i];
            }
            // For x = 0.5 the input was shifted to y = 1.5, so this value is Γ(1.5) ≈ 0.8862, and
            // dividing by y - 1 = 0.5 below gives ≈ 1.7725 = sqrt(pi).
            double result = num / den + 1.0;

            // Apply correction if argument was not initially in (1,2)
            if (arg_was_less_than_one) {
                // Use identity gamma(z) = gamma(z+1)/z
                // The variable "result" now holds gamma of the original y + 1
                // Thus we use y-1 to get back the orginal y.
                result /= (y - 1.0);
            } else {
                // Use the identity gamma(z+n) = z*(z+1)* ... *(z+n-1)*gamma(z)
                for (i = 0; i < n; i++)
                    result *= y++;
            }

            return result;
        }
        // Above this cutoff the method returns positive infinity directly instead of evaluating
        // exp(LogGamma(x)).
        if (x > 171.624) {
            return Double.PositiveInfinity;
        }
        //used with Tdistribution
        return Math.Exp(LogGamma(x));

    }

    /// <summary>
    /// Lanczos-type log-gamma for positive inputs: a log-form correction term plus the log of a
    /// six-term series scaled by a constant and divided by the original input. LnGamma(1) ≈ 0 and
    /// LnGamma(5) ≈ ln 24 ≈ 3.178. It feeds RegularizedBeta and BetaFunction.
    /// </summary>
    public static double LnGamma(double xInput) {

        //Natural Logarithmic Gamma Function
        //g and the ginput array found from Lanczos Approximation

        double[] ginput = { 76.18009172947146, -86.50532032941678, 24.01409824083091, -1.231739572450155, 0.1208650973866179E-2, -0.5395239384953E-5 };
        double eseries, lnGam, x = xInput, temp;

        // temp ends up as (x + 5.5) - (x + 0.5) ln(x + 5.5), and its negative enters the final
        // sum.
        temp = x + 5.5;
        temp -= (x + 0.5) * Math.Log(temp);
        eseries = 1.000000000190015;
        for (int j = 0; j <= 5; j++) {
            // The pre-increment makes the denominators x + 1 through x + 6. The local x is changed
            // here, which is why the final line divides by xInput rather than x.
            eseries += ginput[j] / (++x);
        }

        lnGam = -temp + Math.Log(2.5066282746310007 * eseries / xInput);

        return lnGam;

    }

    //FIFISH MATRIX operations 3x3 for logistic model
    public static double[,] InverseFisherthree(double[,] FIFISH3) {
        // Cofactor expansion along the first row that reads only the upper triangle ([0,1], [0,2],
        // [1,2]) in place of the mirrored entries, so the input must be symmetric. A zero
        // determinant turns every entry of the result into an infinity or NaN.
        double DET = FIFISH3[0, 0] *
            (FIFISH3[2, 2] * FIFISH3[1, 1] - Math.Pow(FIFISH3[1, 2], 2)) -
              FIFISH3[0, 1] *
            (FIFISH3[2, 2] * FIFISH3[0, 1] - FIFISH3[1, 2] * FIFISH3[0, 2]) +
              FIFISH3[0, 2] *
            (FIFISH3[1, 2] * FIFISH3[0, 1] - FIFISH3[1, 1] * FIFISH3[0, 2]);
        // Adjugate divided by the determinant. For the 3x3 identity DET is 1 and every cofactor
        // reproduces the identity, which makes a quick check after editing any entry.
        double[,] inverFI = new double[,]
        { { 1.0 / DET * (FIFISH3[2, 2] * FIFISH3[1, 1] - Math.Pow(FIFISH3[1, 2], 2)),
            -1.0 / DET *  (FIFISH3[2, 2] * FIFISH3[0, 1] - FIFISH3[1, 2] * FIFISH3[0, 2]),
            1.0 / DET * (FIFISH3[1, 2] * FIFISH3[0, 1] - FIFISH3[1, 1] * FIFISH3[0, 2])},
        { -1.0 / DET * (FIFISH3[2, 2] * FIFISH3[0, 1] - FIFISH3[0, 2] * FIFISH3[1, 2]),
            1.0 / DET * (FIFISH3[2, 2] * FIFISH3[0, 0] - Math.Pow(FIFISH3[0, 2], 2)),
            -1.0 / DET * (FIFISH3[1, 2] * FIFISH3[0, 0] - FIFISH3[0, 1] * FIFISH3[0, 2]) },
        { 1.0 / DET * (FIFISH3[1, 2] * FIFISH3[1, 0] - FIFISH3[0, 2] * FIFISH3[1, 1]),
            -1.0 / DET * (FIFISH3[1, 2] * FIFISH3[0, 0] - FIFISH3[0, 2] * FIFISH3[0, 1]),
            1.0 / DET * (FIFISH3[1, 1] * FIFISH3[0, 0] - Math.Pow(FIFISH3[0, 1], 2)) }
        };

        return inverFI;
    }

    //FIFISH MATRIX operations 2x2 for logistic model
    public static double[,] InverseFishertwo(double[,] FIFISH2) {

        double[,] invertFI = new double[2, 2];
        // Uses [0,1] squared for the off-diagonal product, so the input is taken as symmetric.
        // Example [[2,1],[1,2]]: det = 3 and the inverse is [[2/3, -1/3], [-1/3, 2/3]].
        double det = FIFISH2[0, 0] * FIFISH2[1, 1] - Math.Pow(FIFISH2[0, 1], 2);
        invertFI[0, 0] = 1.0 / det * FIFISH2[1, 1];
        invertFI[0, 1] = -1.0 / det * FIFISH2[0, 1];
        // The lower off-diagonal is copied from the upper one, so the result is symmetric by
        // construction.
        invertFI[1, 0] = invertFI[0, 1];
        invertFI[1, 1] = 1.0 / det * FIFISH2[0, 0];

        return invertFI;
    }
    //numerical area test
    public static double RegularizedBeta(double a, double b, double x) {
        // Regularized incomplete beta I_x(a, b). bt is the prefactor x^a (1-x)^b / B(a, b), built
        // in log space from LnGamma so that large a and b do not overflow.
        double bt, result;

        // At the endpoints the logs would be of zero, so the prefactor is set to 0 instead; x = 0
        // then returns 0 through the first branch and x = 1 returns 1 through the second.
        if (x == 0 || x == 1) {
            bt = 0.0;
        } else {
            bt = Math.Exp(LnGamma(a + b) - LnGamma(a) - LnGamma(b) + a * Math.Log(x, Math.Exp(1)) + b * Math.Log(1 - x, Math.Exp(1)));
        }
        // The continued fraction is used directly only below (a + 1) / (a + b + 2); otherwise the
        // identity I_x(a, b) = 1 - I_(1-x)(b, a) is used. Example a = 2, b = 3, x = 0.2: the
        // cutoff is 3/7 ≈ 0.43, so the first branch runs.
        if (x < (a + 1.0) / (a + b + 2.0)) {
            result = bt * BetaContinuedFraction(a, b, x) / a;
            return result;
        } else {
            result = 1.0 - bt * BetaContinuedFraction(b, a, 1.0 - x) / b;
            return result;
        }
    }
    //Used in Performance Calculations 
    public static double IncompleteBeta(double a, double b, double x) {
        double bt;

        bt = 1;

        return bt;
    }
    //Numerical area Test
    public static double BetaContinuedFraction(double a, double b, double x) {
        // Evaluates the incomplete-beta continued fraction with a Lentz-style recurrence. Each
        // pass applies an even-index coefficient and then an odd-index one, updating two running
        // ratios and multiplying their product into App. Values smaller than FPMIN in magnitude
        // are replaced by FPMIN so that no ratio divides by zero.
        int m2;
        double d, qap, qam, qab, bp, bz, az, App;
        double EPS = 0.0000003, FPMIN = 1.0e-30, MAXIT = 500;
        int mi = 0;

        qab = a + b;
        qap = a + 1.0;
        qam = a - 1.0;
        bz = 1.0;
        // Starting denominator of the fraction is 1 - (a + b) x / (a + 1); for a = 2, b = 3, x =
        // 0.2 that is 1 - 1/3 ≈ 0.667 before the inversion below.
        bp = 1.0 - qab * x / qap;
        if (Math.Abs(bp) < FPMIN)
            bp = FPMIN;
        bp = 1.0 / bp;
        App = bp;
        for (int m = 1; m < MAXIT; m++) {
            mi = m;
            m2 = 2 * m;
            // Even-step coefficient m (b - m) x / ((a + 2m - 1)(a + 2m)).
            d = m * (b - m) * x / ((qam + m2) * (a + m2));
            bp = 1.0 + d * bp;
            if (Math.Abs(bp) < FPMIN) {
                bp = FPMIN;
            }
            bz = 1.0 + d / bz;
            if (Math.Abs(bz) < FPMIN) {
                bz = FPMIN;
            }
            bp = 1.0 / bp;
            App *= bp * bz;
            // Odd-step coefficient -(a + m)(a + b + m) x / ((a + 2m)(a + 2m + 1)).
            d = -(a + m) * (qab + m) * x / ((a + m2) * (qap + m2));
            bp = 1.0 + d * bp;
            if (Math.Abs(bp) < FPMIN) {
                bp = FPMIN;
            }
            bz = 1.0 + d / bz;
            if (Math.Abs(bz) < FPMIN) {
                bz = FPMIN;
            }
            bp = 1.0 / bp;
            az = bp * bz;
            App *= az;
            // Stops as soon as the latest multiplicative correction differs from 1 by less than
            // EPS, so App holds the converged fraction.
            if (Math.Abs(1.0 - az) < EPS) {
                break;
            }
        }
        if (mi > MAXIT) {
            App = 0.0;
        }
        return App;
    }

    /// <summary>
    /// B(z, w) = Γ(z) Γ(w) / Γ(z + w) in log space; B(1, 1) = 1 and B(2, 3) = 1 · 2 / 24 ≈ 0.0833.
    /// Arguments must be positive for LnGamma.
    /// </summary>
    public static double BetaFunction(double z, double w) {
        // Originally was a loop to compute Gamma.
        // Replaced to speed algorithm, z + w, as w or z > 1.0
        return Math.Exp(LnGamma(z) + LnGamma(w) - LnGamma(z + w));
    }

    /// <summary>
    /// Closed-form least-squares slope (nΣxy - ΣxΣy) / (nΣx² - (Σx)²). Example x = {1,2,3}, y =
    /// {2,4,7}: (93 - 78) / (42 - 36) = 2.5. yValues must be at least as long as xValues, and
    /// identical x values make the denominator 0.
    /// </summary>
    public static double LregressionSlope(double[] xValues, double[] yValues) {
        int n = xValues.Length;
        double Xta = 0.0;
        double Yta = 0.0;
        double xy = 0.0;
        double xsq = 0.0;

        //Sums of x,y,xsq,xy
        for (int i = 0; i < xValues.Length; i++) {
            Xta = Xta + xValues[i];
            Yta = Yta + yValues[i];
            xy = xy + xValues[i] * yValues[i];
            xsq = xsq + xValues[i] * xValues[i];
        }

        return (double)((n * xy - Xta * Yta) / (n * xsq - (Xta * Xta)));

    }

    /// <summary>
    /// Intercept (Σy - slope Σx) / n; the example gives (13 - 15) / 3 ≈ -0.667. The slope is
    /// recomputed with a second pass over the data.
    /// </summary>
    public static double LregressionIntercept(double[] xValues, double[] yValues) {
        int n = xValues.Length;
        double Xta = 0.0;
        double Yta = 0.0;

        //Sums of x,y
        for (int i = 0; i < xValues.Length; i++) {
            Xta = Xta + xValues[i];
            Yta = Yta + yValues[i];
        }

        double slope = LregressionSlope(xValues, yValues);

        return (double)((Yta - slope * (Xta)) / n);

    }

    /// <summary>
    /// Pearson correlation from the same raw sums. The example gives 15 / (sqrt(6) · sqrt(38)) ≈
    /// 0.9934; constant x or y makes a denominator factor 0.
    /// </summary>
    public static double CorrelationCoefficent(double[] xValues, double[] yValues) {
        int n = xValues.Length;
        double Xta = 0.0;
        double Yta = 0.0;
        double xsq = 0;
        double ysq = 0;
        double xy = 0;

        for (int i = 0; i < xValues.Length; i++) {
            Xta = Xta + xValues[i];
            Yta = Yta + yValues[i];
            xsq = xsq + xValues[i] * xValues[i];
            ysq = ysq + yValues[i] * yValues[i];
            xy = xy + xValues[i] * yValues[i];
        }

        double num = n * xy - Xta * Yta;
        double den1 = Math.Sqrt(n * xsq - Xta * Xta);
        double den2 = Math.Sqrt(n * ysq - Yta * Yta);


        return num / (den1 * den2);
    }

    /// <summary>
    /// Square of the Pearson coefficient; the example gives ≈ 0.9868, the same as R_Squered for a
    /// straight-line fit.
    /// </summary>
    public static double Rsquared(double[] xValues, double[] yValues) {

        return Math.Pow(CorrelationCoefficent(xValues, yValues), 2);
    }


    /// <summary>
    /// Refits slope and intercept on every call, so loops that call it per point cost quadratic
    /// time. The example fit predicts 2.5 · 4 - 0.667 ≈ 9.333 at x = 4.
    /// </summary>
    public static double LregEstimateY(double[] xValues, double[] yValues, double xEst) {
        return LregressionSlope(xValues, yValues) * xEst + LregressionIntercept(xValues, yValues);
    }

    /// <summary>
    /// Residual standard error with n - 2 degrees of freedom, which needs at least three points.
    /// Example residuals are 0.167, -0.333 and 0.167, whose squares sum to 0.1667, giving
    /// sqrt(0.1667 / 1) ≈ 0.408.
    /// </summary>
    public static double StandardErrorEstsample(double[] xValues, double[] yValues) {
        double sum = 0;
        int n = xValues.Length;

        for (int i = 0; i < xValues.Length; i++) {
            sum += Math.Pow(yValues[i] - LregEstimateY(xValues, yValues, xValues[i]), 2);
        }

        return Math.Sqrt(sum / (n - 2));

    }

    /// <summary>
    /// Sxx = Σ(x - mean)^2, with Average recomputed for every term; the example has Sxx = 2, giving
    /// 0.408 / sqrt(2) ≈ 0.289.
    /// </summary>
    public static double slopestandarderror(double[] xvalues, double[] yvalues) {
        double sum = 0;
        int n = xvalues.Length;

        for (int i = 0; i < n; i++)
            sum += Math.Pow(xvalues[i] - Average(xvalues), 2);

        return StandardErrorEstsample(xvalues, yvalues) / Math.Sqrt(sum);


    }

    /// <summary>
    /// s · sqrt(1/n + mean² / Sxx); the example gives 0.408 · sqrt(1/3 + 4/2) ≈ 0.624.
    /// </summary>
    public static double interceptstandarderror(double[] xvalues, double[] yvalues) {
        double sum = 0;
        double n = xvalues.Length;

        for (int i = 0; i < n; i++)
            sum += Math.Pow(xvalues[i] - Average(xvalues), 2);

        return StandardErrorEstsample(xvalues, yvalues) * Math.Sqrt(1.0 / n + (Math.Pow(Average(xvalues), 2) / sum));
    }

    /// <summary>
    /// Standard error for a single new observation at x, hence the leading 1 inside the root. At x
    /// = 4 in the example: 0.408 · sqrt(1 + 1/3 + 4/2) ≈ 0.745.
    /// </summary>
    public static double estimatestandarderror(double[] xvalues, double[] yvalues, double x) {
        double sum = 0;
        double n = xvalues.Length;

        for (int i = 0; i < n; i++)
            sum += Math.Pow(xvalues[i] - Average(xvalues), 2);

        return StandardErrorEstsample(xvalues, yvalues) * Math.Sqrt(1 + 1.0 / n + (Math.Pow(x - Average(xvalues), 2) / sum));
    }

    /// <summary>
    /// Same as estimatestandarderror without the leading 1, giving the error of the fitted mean at
    /// x; at x = 4 that is ≈ 0.624.
    /// </summary>
    public static double estimatemeanerror(double[] xvalues, double[] yvalues, double x) {
        double sum = 0;
        double n = xvalues.Length;

        for (int i = 0; i < n; i++)
            sum += Math.Pow(xvalues[i] - Average(xvalues), 2);

        return StandardErrorEstsample(xvalues, yvalues) * Math.Sqrt(1.0 / n + (Math.Pow(x - Average(xvalues), 2) / sum));
    }

    /// <summary>
    /// Residual spread divided by n instead of n - 2; the example gives sqrt(0.1667 / 3) ≈ 0.236.
    /// </summary>
    public static double StandardErrorEstpop(double[] xValues, double[] yValues) {
        double sum = 0;
        int n = xValues.Length;

        for (int i = 0; i < xValues.Length; i++) {
            sum += Math.Pow(yValues[i] - LregEstimateY(xValues, yValues, xValues[i]), 2);
        }

        return Math.Sqrt(sum / (n));

    }

    /// <summary>
    /// For x &lt; 12, GammaFunction itself handles the value, so no recursion back here occurs.
    /// Larger inputs use an asymptotic series in 1/x²; LogGamma(12) ≈ ln(39916800) ≈ 17.502.
    /// </summary>
    public static double LogGamma(double x) {
        // Used in TDistribution Function
        // Modification to Gamma Function in order to speed up compuatation. Tested mutliple times with
        // T-distribution

        // Takes LN of gammaFunc(x)
        // If x >= 12 an asymptotic series is used instead of GammaFunction

        if (x < 12.0) {
            return Math.Log(Math.Abs(GammaFunction(x))); //takes ln of abs value so small negative gamma values work as well
        } else {
            double[] c = {
                     8.333333333333333E-02,
                    -2.777777777777778E-03,
                         7.936507936507937E-04,
                    -5.952380952380953E-04,
                         8.417508417508417E-04,
                    -1.9175269175269176E-03,
                         6.410256410256410E-03,
                    -2.9550653594771242E-02
            };

            // The eight correction coefficients are combined by Horner's rule in x2 = 1/x²,
            // starting from the highest, and the final division by x gives the series correction
            // r.
            double x2 = 1.0 / (x * x);
            double xp = c[7];
            for (int i = 6; i >= 0; i--) {
                xp *= x2;
                xp += c[i];
            }
            double r = xp / x;
            return ((x - .5) * Math.Log(x) - x + 0.9189385332046728 + r);
        }
    }

    /// <summary>
    /// Student t density with v degrees of freedom, [v / (v + t²)]^((v+1)/2) / (B(v/2, 1/2) sqrt
    /// v), multiplied by tails. Example t = 0, v = 1: B(0.5, 0.5) = pi, so the result is 1/pi ≈
    /// 0.3183.
    /// </summary>
    public static double Tdistribution(double t, double v, int tails) {
        // t distribution PDF function

        double a = Math.Pow(v / (v + t * t), (1 + v) / 2.0);
        double b = BetaFunction(v / 2, 0.5) * Math.Sqrt(v);
        return tails * (a) / (b);
    }


    //method 1 T-distribution implementation using Lanczos Approx
    public static double tdistribution(double t, double v) {

        // The same density written with the gamma ratio Γ((v+1)/2) / (sqrt(v pi) Γ(v/2)); t = 0, v
        // = 1 again gives 1/pi ≈ 0.3183, so both forms should agree.
        double numerator = GammaFunction((v + 1) / 2);
        double denominator = Math.Sqrt(v * Math.PI) * GammaFunction(v / 2);
        double xx = 1 + Math.Pow(t, 2) / v;
        double x = Math.Pow(xx, -(v + 1) / 2);

        return (numerator / denominator) * x;
    }

    //inverse is needed and Lanczos Approx Does not have one
    public static double TdistributionInv(double t, int dof) {

        // Finds t ≥ 0 where the one-tailed density from Tdistribution falls to the target value
        // passed in as t, by decimal refinement. start is the lower end of the current search, and
        // interval is the step, shrinking tenfold over 21 passes.
        double prob, interval = 1.0, count = 0.0, start = 0.0;

        // Each pass walks up to 100 steps from start. Once the density drops below the target
        // after at least one step, start moves to the previous grid point, which is still above
        // the target. Example dof = 1, target 0.1: the passes settle on 1, then 1.4, then 1.47,
        // converging to ≈ 1.4775.
        for (int i = 0; i < 21; i++) {
            for (int j = 0; j < 101; count += interval, j++) {
                prob = Tdistribution(start + count, dof, 1);//tails = 1
                // When the very first point of a pass is already below the target, that pass
                // leaves start unchanged.
                if (j > 0) {
                    if (prob < t) {// we've gone too far
                                   // back off half the increment
                        start += count - interval;
                        break;
                    }
                } else if (prob < t)
                    break;
            }
            // count restarts at 0 so the next pass walks from the new start with a step ten times
            // smaller.
            count = 0.0;
            interval /= 10.0;
        }
        return start;
    }

    /// <summary>
    /// Censored-normal fit of ln amplitude against ln depth. Each point is left-censored below
    /// y_threshold, observed between threshold and saturation, or right-censored at or above
    /// y_saturation. The fit seeds from least squares, iterates mu, slope and sigma, then builds
    /// and inverts a 3x3 information matrix and transforms it to depth-scale location and spread.
    /// It tabulates a fitted curve and a lower curve at depths 0 to 1.
    /// </summary>
    public static double[,] AhatVsa(double[] Depths, double[] Amplitudes, double y_threshold, double y_saturation, double gamma_conf_level) {

        int numhits = Amplitudes.Length;
        //note in this function lower and upper must be checked if compatible with subsurface detects or not
        double[] a_array = new double[numhits];
        double[] Y = new double[numhits];

        for (int i = 0; i < numhits; i++) {
            // Natural logs, so every depth and amplitude must be positive for the fit to be
            // finite.
            a_array[i] = Math.Log(Depths[i], Math.Exp(1));
            Y[i] = Math.Log(Amplitudes[i], Math.Exp(1));
        }


        //Initial Estimates based off of Linear Least Squares
        double bHat = LregressionSlope(a_array, Y);
        double muHat = LregressionIntercept(a_array, Y);
        // Sigma is seeded from the spread of the log amplitudes themselves, not from the
        // least-squares residuals.
        double sigmaHat = ESstatsmath.StdDevSample(Y);

        double LL_converged = 0.0;
        int trial = 0;
        int maxTrials = 1000;
        // The tracking arrays hold maxTrials + 2 entries because iteration trial writes index
        // trial + 1, and trial can reach maxTrials.
        double[] muTrackHat = new double[maxTrials + 2]; muTrackHat[trial] = muHat;
        double[] bTrackHat = new double[maxTrials + 2]; bTrackHat[trial] = bHat;
        double[] sigHat = new double[maxTrials + 2]; sigHat[trial] = sigmaHat;

        double Ultimate_LL_diff;

        //Log likelihoods testing area and matrix generation for Information matricies 2x2 and 3x3
        double total_likeN;
        // total_likeN is a plain product of per-point likelihood factors, not a log-likelihood; it
        // is stored only for reporting, while convergence uses parameter changes.
        total_likeN = 1.0;
        double[] Yhat = new double[numhits];

        for (int i = 0; i < numhits; i++) {
            Yhat[i] = (Y[i] - (muHat + bHat * a_array[i])) / sigmaHat;
            //shift formula + if its a censored point we deal with its respective CDF if not we use the normal PDF to get a constant
            if (Amplitudes[i] < y_threshold) {
                // Left-censored point: its factor is the probability mass below the standardised
                // residual.
                total_likeN = total_likeN * NormalCDF(Yhat[i]);
            } else if (Amplitudes[i] >= y_threshold && Amplitudes[i] < y_saturation) {
                // Observed point: normal density of the standardised residual divided by sigma.
                total_likeN = total_likeN * 1.0 / sigmaHat * NormPDF(Yhat[i]);
            } else {
                // Right-censored point: upper-tail probability.
                total_likeN = total_likeN * (1 - NormalCDF(Yhat[i]));
            }

        }

        // Entry 0 is the seed likelihood; iteration k appends the likelihood evaluated before that
        // iteration's update, so the first two entries are equal.
        List<double> LL_Answer = new List<double>();
        LL_Answer.Add(total_likeN);

        double[] w_array = new double[numhits];
        double[] h_array = new double[numhits];
        double[] v_array = new double[numhits];

        // Loop ends when the largest absolute change among mu, slope and sigma drops below 1e-6,
        // or after maxTrials iterations.
        while (LL_converged < 1.0 && trial < maxTrials) {
            trial += 1;
            //Resets 
            double mu_u = 0.0;
            double mu_y = 0.0;
            double mu_mu_u = 0.0;
            double mu_mu_y = 0.0;
            double b_u = 0.0;
            double b_y = 0.0;
            double b_b_u = 0.0;
            double b_b_y = 0.0;
            double sig_u = 0.0;
            double sig_y = 0.0;
            double sig_sig_u = 0.0;
            double sig_sig_y = 0.0;

            // The per-point accumulators are reassigned inside the loop, and the sums and the
            // product are reset here, so each iteration sees only the current parameters.
            total_likeN = 1.0;
            // Expectation function and maximization function for AhatVsa to derive MLE estimate
            for (int i = 0; i < numhits; i++) {
                // Standardised residual of each point under the current parameters.
                w_array[i] = (Y[i] - (muHat + bHat * a_array[i])) / sigmaHat;
                // v = φ(w) / Φ(w) serves left-censored points and h = φ(w) / (1 - Φ(w)) serves
                // right-censored points; both are computed for every point, but each branch reads
                // only its own.
                v_array[i] = ((NormPDF(w_array[i])) / NormalCDF(w_array[i]));
                h_array[i] = ((NormPDF(w_array[i]) / ((1 - NormalCDF(w_array[i])))));

                // Each branch sets first-derivative terms (mu_u, b_u, sig_u) and second-derivative
                // terms (mu_mu_u, b_b_u, sig_sig_u) for its own censoring type. The slope terms
                // are the mu terms multiplied by ln depth or its square.
                if (Amplitudes[i] < y_threshold) {
                    mu_u = v_array[i];
                    b_u = a_array[i] * v_array[i];
                    sig_u = -w_array[i] * v_array[i];
                    mu_mu_u = v_array[i] * (w_array[i] + v_array[i]);
                    b_b_u = Math.Pow(a_array[i], 2) * mu_mu_u;
                    sig_sig_u = w_array[i] * v_array[i] * (-2 + w_array[i] * (w_array[i] + v_array[i]));
                    total_likeN = total_likeN * NormalCDF(w_array[i]);

                } else if (Amplitudes[i] >= y_threshold && Amplitudes[i] < y_saturation) {
                    // For a fully observed point the terms reduce to those of ordinary normal
                    // regression: -w, -a·w and w² - 1.
                    mu_u = -w_array[i];
                    b_u = -a_array[i] * w_array[i];
                    sig_u = Math.Pow(w_array[i], 2) - 1;
                    mu_mu_u = 1;
                    b_b_u = Math.Pow(a_array[i], 2);
                    sig_sig_u = 3.0 * Math.Pow(w_array[i], 2) - 1;
                    total_likeN = total_likeN * (1.0 / sigmaHat) * NormPDF(w_array[i]);

                } else {
                    // Right-censored terms mirror the left-censored ones with h in place of v and
                    // signs flipped.
                    mu_u = -h_array[i];
                    b_u = -a_array[i] * h_array[i];
                    sig_u = w_array[i] * h_array[i];
                    mu_mu_u = -h_array[i] * (w_array[i] - h_array[i]);
                    b_b_u = Math.Pow(a_array[i], 2) * mu_mu_u;
                    sig_sig_u = -w_array[i] * h_array[i] * (-2 + w_array[i] * (w_array[i] - h_array[i]));
                    total_likeN = total_likeN * (1 - NormalCDF(w_array[i]));
                }

                // Sums over all points feed the per-parameter steps after the loop.
                mu_y = mu_y + mu_u;
                mu_mu_y = mu_mu_y + mu_mu_u;
                b_y = b_y + b_u;
                b_b_y = b_b_y + b_b_u;
                sig_y = sig_y + sig_u;
                sig_sig_y = sig_sig_y + sig_sig_u;

            }

            //Maximization for AhatVsa Numeric Calc
            muHat = muHat - sigmaHat * (mu_y / mu_mu_y);
            // Each parameter moves by its own summed first-derivative term over its own summed
            // second-derivative term, scaled by sigma; no cross terms between parameters enter the
            // step.
            muTrackHat[trial + 1] = muHat;
            double diff_mu = muTrackHat[trial + 1] - muTrackHat[trial];
            bHat = bHat - sigmaHat * (b_y / b_b_y);
            bTrackHat[trial + 1] = bHat;
            double diff_b = bTrackHat[trial + 1] - bTrackHat[trial];
            // Sigma is updated with the sigma current before this line, after mu and the slope
            // have already moved.
            sigmaHat = sigmaHat + sigmaHat * (sig_y / sig_sig_y);
            sigHat[trial + 1] = sigmaHat;
            double diff_sig = sigHat[trial + 1] - sigHat[trial];

            LL_Answer.Add(total_likeN);
            // Convergence measure is the largest absolute change of the three estimates in this
            // iteration.
            Ultimate_LL_diff = Math.Max(Math.Max(Math.Abs(diff_mu), Math.Abs(diff_b)), Math.Abs(diff_sig));

            if (Ultimate_LL_diff < 0.000001) {
                LL_converged = 1.0;
            }
            if (trial > maxTrials) {
                LL_converged = 1.0;
            }
        }

        //end

        //Information Matrix
        double aPoint = (Math.Log(y_threshold, Math.Exp(1)) - muHat) / bHat;
        // aPoint is the ln depth at which the fitted mean ln amplitude equals ln y_threshold, and
        // bPoint is sigma divided by the slope. Example: mu = 1, slope 2, threshold e³, sigma 0.5
        // gives aPoint = 1 and bPoint = 0.25.
        double bPoint = sigmaHat / bHat;


        double FI_Matrix_one_one = 0.0;
        double FI_Matrix_one_two = 0.0;
        double FI_Matrix_one_three = 0.0;
        double FI_Matrix_two_two = 0.0;
        double FI_Matrix_two_three = 0.0;
        double FI_Matrix_three_three = 0.0;

        double FI_Matrix_one_one_s;
        double FI_Matrix_one_two_s;
        double FI_Matrix_one_three_s;
        double FI_Matrix_two_two_s;
        double FI_Matrix_two_three_s;
        double FI_Matrix_three_three_s;


        // Recomputes residuals, v and h at the final estimates so the information matrix matches
        // the returned parameters.
        for (int i = 0; i < numhits; i++) {

            // Parameter order in the matrix is (mu, slope, sigma): row 0 sums the bare terms, row
            // 1 multiplies by ln depth, and row 2 holds the sigma terms.
            w_array[i] = (Y[i] - (muHat + bHat * a_array[i])) / sigmaHat;
            v_array[i] = (NormPDF(w_array[i])) / NormalCDF(w_array[i]);
            h_array[i] = NormPDF(w_array[i]) / (1 - NormalCDF(w_array[i]));

            if (Amplitudes[i] < y_threshold) {
                FI_Matrix_one_one_s = v_array[i] * (w_array[i] + v_array[i]);
                FI_Matrix_one_one = FI_Matrix_one_one + FI_Matrix_one_one_s;
                FI_Matrix_one_two_s = a_array[i] * FI_Matrix_one_one_s;
                FI_Matrix_one_two = FI_Matrix_one_two + FI_Matrix_one_two_s;
                FI_Matrix_one_three_s = v_array[i] * (w_array[i] * (w_array[i] + v_array[i]) - 1);
                FI_Matrix_one_three = FI_Matrix_one_three + FI_Matrix_one_three_s;
                FI_Matrix_two_two_s = Math.Pow(a_array[i], 2) * FI_Matrix_one_one_s;
                FI_Matrix_two_two = FI_Matrix_two_two + FI_Matrix_two_two_s;
                FI_Matrix_two_three_s = a_array[i] * FI_Matrix_one_three_s;
                FI_Matrix_two_three = FI_Matrix_two_three + FI_Matrix_two_three_s;
                FI_Matrix_three_three_s = w_array[i] * v_array[i] * (-2 + w_array[i] * (w_array[i] + v_array[i]));
                FI_Matrix_three_three = FI_Matrix_three_three + FI_Matrix_three_three_s;

                //end if
            } else if (Amplitudes[i] >= y_threshold && Amplitudes[i] < y_saturation) {
                // An observed point contributes 1 to the mu-mu entry before the 1/sigma² scaling
                // below.
                FI_Matrix_one_one_s = 1;
                FI_Matrix_one_one = FI_Matrix_one_one + FI_Matrix_one_one_s;
                FI_Matrix_one_two_s = a_array[i] * FI_Matrix_one_one_s;
                FI_Matrix_one_two = FI_Matrix_one_two + FI_Matrix_one_two_s;
                FI_Matrix_one_three_s = 2.0 * w_array[i];

                FI_Matrix_one_three = FI_Matrix_one_three + FI_Matrix_one_three_s;
                FI_Matrix_two_two_s = Math.Pow(a_array[i], 2);
                FI_Matrix_two_two = FI_Matrix_two_two + FI_Matrix_two_two_s;
                FI_Matrix_two_three_s = 2.0 * a_array[i] * w_array[i];
                FI_Matrix_two_three = FI_Matrix_two_three + FI_Matrix_two_three_s;
                FI_Matrix_three_three_s = 3.0 * Math.Pow(w_array[i], 2) - 1;
                FI_Matrix_three_three = FI_Matrix_three_three + FI_Matrix_three_three_s;
                //end if
            } else {
                // Right-censored contributions use h with the same structure as the left-censored
                // branch.
                FI_Matrix_one_one_s = -h_array[i] * (w_array[i] - h_array[i]);
                FI_Matrix_one_one = FI_Matrix_one_one + FI_Matrix_one_one_s;
                FI_Matrix_one_two_s = a_array[i] * FI_Matrix_one_one_s;
                FI_Matrix_one_two = FI_Matrix_one_two + FI_Matrix_one_two_s;
                FI_Matrix_one_three_s = -h_array[i] * (w_array[i] * (w_array[i] - h_array[i]) - 1);
                FI_Matrix_one_three = FI_Matrix_one_three + FI_Matrix_one_three_s;
                FI_Matrix_two_two_s = Math.Pow(a_array[i], 2) * FI_Matrix_one_one_s;
                FI_Matrix_two_two = FI_Matrix_two_two + FI_Matrix_two_two_s;
                FI_Matrix_two_three_s = -a_array[i] * h_array[i] * (w_array[i] * (w_array[i] - h_array[i]) - 1);
                FI_Matrix_two_three = FI_Matrix_two_three + FI_Matrix_two_three_s;
                FI_Matrix_three_three_s = -w_array[i] * h_array[i] * (-2 + w_array[i] * (w_array[i] - h_array[i]));
                FI_Matrix_three_three = FI_Matrix_three_three + FI_Matrix_three_three_s;
            }

            //end for
        }
        //big FI
        double[,] Fisher_Three = new double[3, 3];

        // The accumulated sums are on the standardised scale, so every entry is divided by sigma²;
        // the lower triangle is mirrored because InverseFisherthree reads only the upper one.
        Fisher_Three[0, 0] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_one_one;
        Fisher_Three[0, 1] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_one_two;
        Fisher_Three[0, 2] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_one_three;
        Fisher_Three[1, 0] = Fisher_Three[0, 1];
        Fisher_Three[1, 1] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_two_two;
        Fisher_Three[1, 2] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_two_three;
        Fisher_Three[2, 0] = Fisher_Three[0, 2];
        Fisher_Three[2, 1] = Fisher_Three[1, 2];
        Fisher_Three[2, 2] = 1.0 / Math.Pow(sigmaHat, 2) * FI_Matrix_three_three;

        double[,] inverFI = new double[,] { }; //big FI

        // The 3x3 inverse gives the covariance of mu, slope and sigma.
        inverFI = InverseFisherthree(Fisher_Three);

        double[,] Fisher_Two = new double[2, 2];

        // Delta-method covariance of aPoint and bPoint from that inverse, using their partial
        // derivatives with respect to mu, slope and sigma, each carrying a factor 1 / slope.
        Fisher_Two[0, 0] = 1.0 / Math.Pow(bHat, 2) * (inverFI[0, 0] + 2.0 * aPoint * inverFI[0, 1] + Math.Pow(aPoint, 2) * inverFI[1, 1]);
        Fisher_Two[0, 1] = 1.0 / Math.Pow(bHat, 2) * (bPoint * inverFI[0, 1] - inverFI[2, 0] - aPoint * inverFI[1, 2] + aPoint * bPoint * inverFI[1, 1]);
        Fisher_Two[1, 0] = Fisher_Two[0, 1];
        Fisher_Two[1, 1] = 1.0 / Math.Pow(bHat, 2) * (inverFI[2, 2] - 2 * bPoint * inverFI[2, 1] + Math.Pow(bPoint, 2) * inverFI[1, 1]);


        double[,] inverFI_Two = new double[2, 2];
        // Inverting the 2x2 covariance gives the matrix whose entries, scaled by bPoint² / n
        // below, feed the lower-curve width.
        inverFI_Two = InverseFishertwo(Fisher_Two); //small fi

        // Scaled by bPoint² / numhits; the off-diagonal takes a negative sign.
        double var_aPoint = Math.Pow(bPoint, 2) / numhits * inverFI_Two[0, 0];
        double var_half_cov = -(Math.Pow(bPoint, 2) / numhits) * inverFI_Two[0, 1];
        double var_bPoint = Math.Pow(bPoint, 2) / numhits * inverFI_Two[1, 1];


        //fisher is ready the more important dist information is available after this point.
        double calc_zPercentileL = ESstatsmath.Normsinv(1 - ((1 - gamma_conf_level / 100.0) / 2));
        // Arrays hold 1001 entries, but only indices 0 to 100 are written; the returned matrix
        // therefore has zeros in rows 101 to 1000.
        double[] W_square_vals = new double[1001];
        double[] normalized_reg = new double[1001];
        double[] alpha_bet_Ahat_vsa = new double[1001];
        double[] b_a_reg = new double[1001];
        double[,] prob_da_hat = new double[1001, 4];

        // M_value and determine are fixed for the whole grid and enter every row's width.
        double M_value = calc_zPercentileL / (numhits * var_aPoint);
        double determine = var_aPoint * var_bPoint - Math.Pow(var_half_cov, 2);

        double a_array_counter;

        // Grid of 101 depths from 0 to 1 in steps of 0.01.
        for (int i = 0; i < 101; i++) {

            // Column 0 is the depth itself.
            a_array_counter = i * 0.01;
            prob_da_hat[i, 0] = a_array_counter;
            // Natural log of the grid depth; at depth 0 it is negative infinity.
            double logy = Math.Log(a_array_counter, Math.Exp(1));
            // Standardises ln depth by the depth-scale location and spread; a depth with ln d =
            // aPoint gives 0, so column 1 is 0.5 there.
            normalized_reg[i] = (logy - aPoint) / bPoint;
            // Column 1 is the fitted curve, the normal CDF of the standardised log depth.
            b_a_reg[i] = NormalCDF(normalized_reg[i]);
            prob_da_hat[i, 1] = b_a_reg[i]; //middle
            // The width grows with the square of (var_aPoint · z + covariance term), so it is
            // smallest where that sum is zero.
            double W_bounds = Math.Pow((var_aPoint * normalized_reg[i] + var_half_cov), 2);
            W_square_vals[i] = Math.Sqrt(M_value * (1 + (W_bounds / (determine))));
            // Column 2 shifts the standardised value down by the width before applying the CDF, so
            // it never exceeds column 1 at the same depth.
            alpha_bet_Ahat_vsa[i] = NormalCDF((normalized_reg[i] - W_square_vals[i]));
            prob_da_hat[i, 2] = alpha_bet_Ahat_vsa[i];
            //end for

        }

        // Column 3 holds only one value, the largest likelihood product seen, at row 1.
        prob_da_hat[1, 3] = LL_Answer.Max();

        return prob_da_hat;
    }

    /// <summary>
    /// Binary hit/miss fit with a logistic link on raw depth. It seeds from least squares of the
    /// 0/1 indicator on depth, iterates alpha and beta, builds a 2x2 information matrix and
    /// tabulates a fitted and a lower curve at depths 0 to 10.
    /// </summary>
    public static double[,] HitMissLogit(double[] Depths, double[] Amplitudes, double y_threshold, double gamma_conf_level) {
        /*

        Logit Regression Model

        */
        int numhits = Depths.Length;
        // Hit indicator per point; the array starts at zero, so only points passing the test below
        // become 1.
        double[] a_array = new double[numhits];

        // A point counts as a hit only when its amplitude is strictly above y_threshold; an
        // amplitude equal to the threshold is a miss.
        for (int i = 0; i < numhits; i++) {
            if (Amplitudes[i] > y_threshold) {
                a_array[i] = 1;
            }
            if (Amplitudes[i] <= y_threshold) {
                a_array[i] = 0;

            }
        }

        //defines regressions are we doing
        double mod_beta = LregressionSlope(Depths, a_array);

        // The seed intercept comes from the straight-line fit of the 0/1 indicator on depth,
        // paired with the seed slope from the line above.
        double mod_alpha = LregressionIntercept(Depths, a_array);

        double converged = 0.0;

        int trial = 0;

        int max_trials = 1000;

        //Parameters for iterations
        double[] a_mod = new double[max_trials + 2]; a_mod[trial] = mod_alpha;

        // Sized max_trials + 2 because iteration trial writes index trial + 1.
        double[] b_mod = new double[max_trials + 2]; b_mod[trial] = mod_beta;
        //End

        double inv_beta = 0.0;
        double inv_alpha = 0.0;
        double a_diff = 0;
        double b_diff = 0;
        double ZhatV;
        double p_Vhat;

        // Iterates until both parameter changes are below 1e-7 or max_trials passes have run.
        while (converged < 1.0 && trial < max_trials) {

            trial += 1;

            double u_alpha = 0.0;
            double mu = 0.0;
            double u_alpha_alpha = 0.0;
            double mu_sq = 0.0;
            double u_beta = 0.0;
            double mu_x = 0.0;
            double u_beta_beta = 0.0;
            double mu_x_sq = 0.0;

            // Accumulates the score Σ(y - p), its depth-weighted form Σ d (y - p), and the second
            // derivatives -Σ p(1 - p) and -Σ d² p(1 - p).
            for (int i = 0; i < numhits; i++) {

                ZhatV = mod_alpha + mod_beta * Depths[i];
                // Logistic probability; at a linear predictor of 0 it is exactly 0.5.
                p_Vhat = 1.0 / (1.0 + Math.Exp(-ZhatV));

                // With all p = 0.5 and equal numbers of hits and misses, the score sums to 0 and
                // alpha does not move.
                u_alpha = a_array[i] - p_Vhat;
                mu = mu + u_alpha;

                // Always negative for p strictly between 0 and 1, which makes subtracting score
                // over curvature an ascent step.
                u_alpha_alpha = -p_Vhat * (1 - p_Vhat);
                mu_sq = mu_sq + u_alpha_alpha;

                u_beta = Depths[i] * u_alpha;
                mu_x = mu_x + u_beta;

                u_beta_beta = Math.Pow(Depths[i], 2) * u_alpha_alpha;
                mu_x_sq = mu_x_sq + u_beta_beta;
            }

            // Each parameter is stepped by its own score over its own second derivative; the mixed
            // term Σ d p(1 - p) does not enter the step.
            mod_alpha = mod_alpha - (mu / mu_sq);
            a_mod[trial + 1] = mod_alpha;
            a_diff = a_mod[trial + 1] - a_mod[trial];

            mod_beta = (mod_beta) - (mu_x / mu_x_sq);
            b_mod[trial + 1] = mod_beta;
            b_diff = b_mod[trial + 1] - b_mod[trial];

            // Convergence uses the largest absolute change of the two estimates.
            if (Math.Max(Math.Abs(a_diff), Math.Abs(b_diff)) < 0.0000001) {
                converged = 1.0;
            }

            if (trial > max_trials) {
                converged = 1.0;
            }

        }



        // The linear predictor is 0 at depth -alpha / beta, stored as inv_alpha; inv_beta is 1 /
        // beta. Example alpha = -2, beta = 4 gives inv_alpha = 0.5 and inv_beta = 0.25.
        inv_beta = 1.0 / mod_beta;
        inv_alpha = -(mod_alpha * inv_beta);

        double z_normpdf = 0;
        double v_array = 0;

        double FI_Matrix_one_one = 0.0;
        double FI_Matrix_one_two = 0.0;
        double FI_Matrix_two_two = 0.0;

        double x_FI_Matrix_one_one;
        double x_FI_Matrix_one_two;
        double x_FI_Matrix_two_two;


        // Information sums are evaluated at the final estimates with the same p(1 - p) weights as
        // the Newton loop.
        for (int i = 0; i < numhits; i++) {

            v_array = mod_alpha + mod_beta * Depths[i];

            z_normpdf = 1.0 / (1.0 + Math.Exp(-v_array));


            // Negative weight here; the matrix is negated below so its diagonal becomes positive.
            x_FI_Matrix_one_one = -z_normpdf * (1 - z_normpdf);

            FI_Matrix_one_one = FI_Matrix_one_one + x_FI_Matrix_one_one;

            x_FI_Matrix_one_two = Depths[i] * x_FI_Matrix_one_one;

            FI_Matrix_one_two = FI_Matrix_one_two + x_FI_Matrix_one_two;

            x_FI_Matrix_two_two = Math.Pow(Depths[i], 2) * x_FI_Matrix_one_one;

            FI_Matrix_two_two = FI_Matrix_two_two + x_FI_Matrix_two_two;



        }

        double[,] Fisher_Two_Logistic_fish = new double[2, 2];


        // Observed information for (alpha, beta), with the off-diagonal mirrored for
        // InverseFishertwo.
        Fisher_Two_Logistic_fish[0, 0] = -FI_Matrix_one_one;
        Fisher_Two_Logistic_fish[0, 1] = -FI_Matrix_one_two;
        Fisher_Two_Logistic_fish[1, 0] = Fisher_Two_Logistic_fish[0, 1];
        Fisher_Two_Logistic_fish[1, 1] = -FI_Matrix_two_two;

        double[,] Invertfi_Logistic_fish = new double[2, 2];

        // Inverse gives the covariance of alpha and beta.
        Invertfi_Logistic_fish = InverseFishertwo(Fisher_Two_Logistic_fish);


        double[,] FI_big_logit_fish = new double[2, 2];

        // Combines that covariance with inv_alpha, inv_beta and 1 / beta² into a matrix for the
        // depth-scale parameters, which is inverted on the next step.
        FI_big_logit_fish[0, 0] = 1.0 / Math.Pow(mod_beta, 2) * Invertfi_Logistic_fish[0, 0];
        FI_big_logit_fish[0, 1] = 1.0 / Math.Pow(mod_beta, 2) * (inv_alpha * Invertfi_Logistic_fish[0, 0] + inv_beta * Invertfi_Logistic_fish[0, 1]);
        FI_big_logit_fish[1, 0] = FI_big_logit_fish[0, 1];
        FI_big_logit_fish[1, 1] = 1.0 / Math.Pow(mod_beta, 2) * (Math.Pow(inv_alpha, 2) * Invertfi_Logistic_fish[0, 0] + 2.0 * inv_alpha * inv_beta * Invertfi_Logistic_fish[0, 1] + Math.Pow(inv_beta, 2) * Invertfi_Logistic_fish[1, 1]);

        double[,] FI_small_logit_fish = new double[2, 2];

        // Its entries, scaled by inv_beta² / numhits, supply the width terms for the lower curve.
        FI_small_logit_fish = InverseFishertwo(FI_big_logit_fish);

        //b_alpha and b_beta
        double logit_b_alpha = Math.Pow(inv_beta, 2) / numhits * FI_small_logit_fish[0, 0];
        // The off-diagonal term takes a negative sign, matching the AhatVsa scaling.
        double logit_cov_alpha_beta = -(Math.Pow(inv_beta, 2) / numhits) * FI_small_logit_fish[0, 1];
        double logit_b_beta = Math.Pow(inv_beta, 2) / numhits * FI_small_logit_fish[1, 1];



        // Two-sided z value from a confidence level given in percent; 95 gives Normsinv(0.975) ≈
        // 1.96.
        double calc_zPercentileL = ESstatsmath.Normsinv(1 - ((1 - gamma_conf_level / 100.0) / 2));

        double[] E_p_hat_Y_logit = new double[101];
        double[] pi_p_hat = new double[101];

        double[] Ep_hat_1_logit = new double[101];

        double[] Wp_root = new double[101];
        double[] alpha_p_logit = new double[101];


        double[,] p_logit_matrix = new double[101, 3];

        //r1
        for (int i = 0; i < 101; i++) {

            // Grid of 101 depths from 0 to 10 in steps of 0.1, written to column 0.
            double d_input = i * 0.1;
            p_logit_matrix[i, 0] = d_input;

            // Natural log of the grid depth, used only inside the width; at depth 0 it is negative
            // infinity.
            double ln_d = Math.Log(d_input, Math.Exp(1));

            // Linear predictor at raw depth, which column 1 then passes through NormalCDF.
            E_p_hat_Y_logit[i] = mod_alpha + mod_beta * d_input;

            // Column 1 applies NormalCDF to the linear predictor; a predictor of 0 gives 0.5.
            pi_p_hat[i] = ESstatsmath.NormalCDF(E_p_hat_Y_logit[i]);

            p_logit_matrix[i, 1] = pi_p_hat[i];
            //end inner if

            Ep_hat_1_logit[i] = mod_alpha + mod_beta * ln_d;

            // Width term built from the z value, the two variance terms, their covariance and the
            // predictor at ln depth.
            Wp_root[i] = Math.Sqrt((calc_zPercentileL / (numhits * logit_b_alpha)) * (1 + (Math.Pow(logit_b_alpha * (Ep_hat_1_logit[i]) + logit_cov_alpha_beta, 2) / (logit_b_alpha * logit_b_beta - (Math.Pow(logit_cov_alpha_beta, 2))))));

            // Column 2 subtracts the width before the CDF, so it is at most column 1 for the same
            // depth.
            alpha_p_logit[i] = ESstatsmath.NormalCDF(E_p_hat_Y_logit[i] - Wp_root[i]);

            p_logit_matrix[i, 2] = alpha_p_logit[i];
        }
        //end r1
        return p_logit_matrix;

    }




    /// <summary>
    /// Binary hit/miss fit whose Newton loop uses the normal CDF as the link on raw depth. It
    /// follows the same seed, iterate, invert and tabulate sequence as HitMissLogit and returns a
    /// 101 x 3 matrix of depth, fitted curve and lower curve.
    /// </summary>
    public static double[,] HitMissProbit(double[] Depths, double[] Amplitudes, double y_threshold, double gamma_conf_level) {
        /*
        Probit Regression Model

        mod_beta = beta from regression
        mod_alpha = alpha from regression
        converged = checks convergence of alpha and beta
        trial =  # of trials
        max_trials = max trail in range
        a_mod = track alpha hats
        b_mod = track beta hats
        a_diff = diff for convergence a hat
        b_diff = diff for convergence b hat
        inv_beta = 1 / beta
        inv_alpha = -alpha / beta

       */
        int numhits = Depths.Length;
        // Hit indicator array, zero until a point passes the threshold test.
        double[] a_array = new double[numhits];

        // Strictly above y_threshold is a hit; equal or below is a miss.
        for (int i = 0; i < numhits; i++) {
            if (Amplitudes[i] > y_threshold) {
                a_array[i] = 1;
            }
            if (Amplitudes[i] <= y_threshold) {
                a_array[i] = 0;

            }
        }

        //defines regressions are we doing
        double mod_beta = LregressionSlope(Depths, a_array);

        // Seed intercept from the linear fit of the indicator on depth.
        double mod_alpha = LregressionIntercept(Depths, a_array);

        double converged = 0.0;

        int trial = 0;

        int max_trials = 1000;

        //Parameters for iterations
        double[] a_mod = new double[max_trials + 2]; a_mod[trial] = mod_alpha;

        // Sized max_trials + 2 for the trial + 1 writes.
        double[] b_mod = new double[max_trials + 2]; b_mod[trial] = mod_beta;
        //End

        double inv_beta = 0.0;
        double inv_alpha = 0.0;
        double a_diff = 0;
        double b_diff = 0;

        double probit_Z_hat = 0;

        /*
        This is the back computtaion to estimate z-normal CDF or the population pdf. 
         
         */
        double probit_z_norm = 0;

        //r1
        while (converged < 1.0 && trial < max_trials) {

            // Summed scores and second derivatives are reset each pass so they reflect only the
            // current alpha and beta.
            trial += 1;

            double u_alpha = 0.0;
            double mu = 0.0;
            double u_alpha_alpha = 0.0;
            double mu_sq = 0.0;
            double u_beta = 0.0;
            double mu_x = 0.0;
            double u_beta_beta = 0.0;
            double mu_x_sq = 0.0;

            for (int i = 0; i < numhits; i++) {

                // Linear predictor and its normal probability; a predictor of 0 gives 0.5.
                probit_Z_hat = mod_alpha + mod_beta * Depths[i];
                probit_z_norm = NormalCDF(probit_Z_hat);

                // Probit score: (y - Φ) φ / (Φ(1 - Φ)). At Φ = 0.5 and y = 1 it is 0.5 · 0.3989 /
                // 0.25 ≈ 0.798.
                u_alpha = (a_array[i] - probit_z_norm) / (probit_z_norm * (1 - probit_z_norm)) * NormPDF(probit_Z_hat);
                mu = mu + u_alpha;

                // Second derivative of the per-point log-likelihood with respect to the linear
                // predictor; the beta terms multiply it by depth or depth squared.
                u_alpha_alpha = -NormPDF(probit_Z_hat) / (probit_z_norm * (1 - probit_z_norm)) * (
                        NormPDF(probit_Z_hat) * (1 + (1 - 2 * probit_z_norm) * (a_array[i] - probit_z_norm) / (probit_z_norm * (1 - probit_z_norm))) + (a_array[i] - probit_z_norm) * probit_Z_hat
                    );
                mu_sq = mu_sq + u_alpha_alpha;

                u_beta = Depths[i] * u_alpha;
                mu_x = mu_x + u_beta;

                u_beta_beta = Math.Pow(Depths[i], 2) * u_alpha_alpha;
                mu_x_sq = mu_x_sq + u_beta_beta;
            }

            // Separate per-parameter Newton steps, as in the logit fit, stopping below 1e-7 or
            // after max_trials.
            mod_alpha = mod_alpha - (mu / mu_sq);
            a_mod[trial + 1] = mod_alpha;
            a_diff = a_mod[trial + 1] - a_mod[trial];


            mod_beta = (mod_beta) - (mu_x / mu_x_sq);
            b_mod[trial + 1] = mod_beta;
            b_diff = b_mod[trial + 1] - b_mod[trial];

            if (Math.Max(Math.Abs(a_diff), Math.Abs(b_diff)) < 0.0000001) {
                converged = 1.0;
            }

            if (trial > max_trials) {
                converged = 1.0;
            }



        }
        //end r1



        /*
        Here is where we int the big or small fisher matrix sizes
        For loop i is GE number of estimates for parameters so far i = 2 and i < 2 2x2 Fisher Matrix
        z_hat is the ML equations that we will use to find probit equations
        z_norm is the extreme value CDF using the hat estimates.
        */
        inv_beta = 1.0 / mod_beta;
        // Depth at which the linear predictor is zero.
        inv_alpha = -(mod_alpha * inv_beta);

        double z_hat = 0;
        double z_norm = 0;

        double FI_Matrix_one_one = 0.0;
        double FI_Matrix_one_two = 0.0;
        double FI_Matrix_two_two = 0.0;

        double x_FI_Matrix_one_one;
        double x_FI_Matrix_one_two;
        double x_FI_Matrix_two_two;


        //r2
        for (int i = 0; i < numhits; i++) {

            z_hat = mod_alpha + mod_beta * Depths[i];

            z_norm = Math.Exp(-Math.Exp(-z_hat));


            x_FI_Matrix_one_one = -NormPDF(z_hat) / (z_norm * (1 - z_norm)) * (NormPDF(z_hat) * (1 + (1 - 2 * z_norm) * (a_array[i] - z_norm) / (z_norm * (1 - z_norm))) + (a_array[i] - z_norm) * z_hat);

            FI_Matrix_one_one = FI_Matrix_one_one + x_FI_Matrix_one_one;

            x_FI_Matrix_one_two = Depths[i] * x_FI_Matrix_one_one;

            FI_Matrix_one_two = FI_Matrix_one_two + x_FI_Matrix_one_two;

            x_FI_Matrix_two_two = Math.Pow(Depths[i], 2) * x_FI_Matrix_one_one;

            FI_Matrix_two_two = FI_Matrix_two_two + x_FI_Matrix_two_two;

        }
        //end r2
        double[,] Fisher_Two_Probit_fish = new double[2, 2];


        // Negated sums form the 2x2 information matrix, mirrored for InverseFishertwo.
        Fisher_Two_Probit_fish[0, 0] = -FI_Matrix_one_one;
        Fisher_Two_Probit_fish[0, 1] = -FI_Matrix_one_two;
        Fisher_Two_Probit_fish[1, 0] = Fisher_Two_Probit_fish[0, 1];
        Fisher_Two_Probit_fish[1, 1] = -FI_Matrix_two_two;

        double[,] Invertfi_Probit_fish = new double[2, 2];

        // Inverse gives the covariance of alpha and beta.
        Invertfi_Probit_fish = InverseFishertwo(Fisher_Two_Probit_fish);


        double[,] FI_big_probit_fish = new double[2, 2];

        // Same combination with inv_alpha, inv_beta and 1 / beta² as the logit fit.
        FI_big_probit_fish[0, 0] = 1.0 / Math.Pow(mod_beta, 2) * Invertfi_Probit_fish[0, 0];
        FI_big_probit_fish[0, 1] = 1.0 / Math.Pow(mod_beta, 2) * (inv_alpha * Invertfi_Probit_fish[0, 0] + inv_beta * Invertfi_Probit_fish[0, 1]);
        FI_big_probit_fish[1, 0] = FI_big_probit_fish[0, 1];
        FI_big_probit_fish[1, 1] = 1.0 / Math.Pow(mod_beta, 2) * (Math.Pow(inv_alpha, 2) * Invertfi_Probit_fish[0, 0] + 2.0 * inv_alpha * inv_beta * Invertfi_Probit_fish[0, 1] + Math.Pow(inv_beta, 2) * Invertfi_Probit_fish[1, 1]);

        double[,] FI_small_probit_fish = new double[2, 2];

        // Inverting again produces the terms scaled by inv_beta² / numhits below.
        FI_small_probit_fish = InverseFishertwo(FI_big_probit_fish);

        //b_alpha and b_beta
        double probit_b_alpha = Math.Pow(inv_beta, 2) / numhits * FI_small_probit_fish[0, 0];
        // Off-diagonal carries a negative sign.
        double probit_cov_alpha_beta = -(Math.Pow(inv_beta, 2) / numhits) * FI_small_probit_fish[0, 1];
        double probit_b_beta = Math.Pow(inv_beta, 2) / numhits * FI_small_probit_fish[1, 1];

        /*
        These are the parameters we need for computation. We will compute two values twos of the three. center, 2-sided, and one side. The
        user will say how to compute 
       */


        double calc_zPercentileL = Normsinv(1 - ((1 - gamma_conf_level / 100.0) / 2));

        double[] probit_E_p_hat_Y = new double[101];
        double[] probit_pi_p_hat = new double[101];

        double[] probit_Ep_hat_1 = new double[101];

        double[] probit_Wp_root = new double[101];
        double[] probit_alpha_p = new double[101];


        double[,] probit_p_matrix = new double[101, 3];

        //r3
        for (int i = 0; i < 101; i++) {
            // Depths 0 to 10 in steps of 0.1 form column 0.
            double d_input = i * 0.1;
            probit_p_matrix[i, 0] = d_input;

            double ln_d = Math.Log(d_input, Math.Exp(1));

            // Linear predictor at raw depth.
            probit_E_p_hat_Y[i] = mod_alpha + mod_beta * d_input;

            // Column 1 is Φ of the predictor.
            probit_pi_p_hat[i] = NormalCDF(probit_E_p_hat_Y[i]);

            probit_p_matrix[i, 1] = probit_pi_p_hat[i];
            //end inner if

            probit_Ep_hat_1[i] = mod_alpha + mod_beta * ln_d;

            // Width uses the predictor evaluated at ln depth, the variance terms and the z value.
            probit_Wp_root[i] = Math.Sqrt((calc_zPercentileL / (numhits * probit_b_alpha)) * (1 + (Math.Pow(probit_b_alpha * (probit_Ep_hat_1[i]) + probit_cov_alpha_beta, 2) / (probit_b_alpha * probit_b_beta - (Math.Pow(probit_cov_alpha_beta, 2))))));

            probit_alpha_p[i] = NormalCDF(probit_E_p_hat_Y[i] - probit_Wp_root[i]);

            probit_p_matrix[i, 2] = probit_alpha_p[i];
            //end outer if
        }
        //end r3

        return probit_p_matrix;
    }


    /// <summary>
    /// Binary hit/miss fit with p = exp(-exp(-z)) as the link on raw depth in both the Newton loop
    /// and the information sums. Grid and output columns match HitMissLogit.
    /// </summary>
    public static double[,] HitMissLogLog(double[] Depths, double[] Amplitudes, double y_threshold, double gamma_conf_level) {
        /*

        Loglog Regression Model
        */

        /* Two H Values Needed. Amplitudes and Depths
         1) if (amps)>Y_threshold)
        a_amps[i] = 1 Hit
        
        else
        {
        a_amps[i] = 0 No Hit
        }
        
         */
        int numhits = Depths.Length;
        // Hit indicator array filled by the threshold test below.
        double[] a_array = new double[numhits];

        for (int i = 0; i < numhits; i++) {
            if (Amplitudes[i] > y_threshold) {
                a_array[i] = 1;
            }
            if (Amplitudes[i] <= y_threshold) {
                a_array[i] = 0;

            }
        }

        //defines regressions are we doing
        double mod_beta = LregressionSlope(Depths, a_array);

        // Seed intercept from the linear fit of the indicator on depth.
        double mod_alpha = LregressionIntercept(Depths, a_array);

        double converged = 0.0;

        int trial = 0;

        int max_trials = 1000;

        //Parameters for iterations
        double[] a_mod = new double[max_trials + 2]; a_mod[trial] = mod_alpha;

        double[] b_mod = new double[max_trials + 2]; b_mod[trial] = mod_beta;
        //End

        double inv_beta = 0.0;
        double inv_alpha = 0.0;
        double a_diff = 0;
        double b_diff = 0;

        double z_hat = 0;
        double z_norm = 0;

        // Stops below 1e-7 change in both parameters or after max_trials passes.
        while (converged < 1.0 && trial < max_trials) {

            trial += 1;

            double u_alpha = 0.0;
            double mu = 0.0;
            double u_alpha_alpha = 0.0;
            double mu_sq = 0.0;
            double u_beta = 0.0;
            double mu_x = 0.0;
            double u_beta_beta = 0.0;
            double mu_x_sq = 0.0;

            for (int i = 0; i < numhits; i++) {

                z_hat = mod_alpha + mod_beta * Depths[i];

                // p = exp(-exp(-z)); z = 0 gives e^-1 ≈ 0.368.
                z_norm = Math.Exp(-Math.Exp(-z_hat));

                // Score (y - p) e^(-z) / (1 - p), which is the log-likelihood derivative once
                // dp/dz = p e^(-z) is substituted.
                u_alpha = (a_array[i] - z_norm) / (1 - z_norm) * Math.Exp(-z_hat);
                mu = mu + u_alpha;

                // Second derivative of the same per-point log-likelihood; it divides by (1 - p)²,
                // so a predictor driving p toward 1 makes it very large.
                u_alpha_alpha = (Math.Exp(-z_hat) / Math.Pow(1 - z_norm, 2))
                    * ((z_norm * (a_array[i] - 1) * Math.Exp(-z_hat)) - ((a_array[i] - z_norm) * (1 - z_norm)));
                mu_sq = mu_sq + u_alpha_alpha;

                u_beta = Depths[i] * u_alpha;
                mu_x = mu_x + u_beta;

                u_beta_beta = Math.Pow(Depths[i], 2) * u_alpha_alpha;
                mu_x_sq = mu_x_sq + u_beta_beta;
            }

            // Separate per-parameter Newton steps on alpha and beta.
            mod_alpha = mod_alpha - (mu / mu_sq);
            a_mod[trial + 1] = mod_alpha;
            a_diff = a_mod[trial + 1] - a_mod[trial];

            mod_beta = (mod_beta) - (mu_x / mu_x_sq);
            b_mod[trial + 1] = mod_beta;
            b_diff = b_mod[trial + 1] - b_mod[trial];

            if (Math.Max(Math.Abs(a_diff), Math.Abs(b_diff)) < 0.0000001) {
                converged = 1.0;
            }

            if (trial > max_trials) {
                converged = 1.0;
            }



        }



        // inv_alpha is the depth where the predictor is zero, i.e. where p = e^-1.
        inv_beta = 1.0 / mod_beta;
        inv_alpha = -(mod_alpha * inv_beta);

        double FI_Matrix_one_one = 0.0;
        double FI_Matrix_one_two = 0.0;
        double FI_Matrix_two_two = 0.0;

        double x_FI_Matrix_one_one;
        double x_FI_Matrix_one_two;
        double x_FI_Matrix_two_two;


        //Fish new 
        for (int i = 0; i < numhits; i++) {

            z_hat = mod_alpha + mod_beta * Depths[i]; //

            z_norm = Math.Exp(-Math.Exp(-z_hat));

            // Information uses the same second-derivative expression as the Newton loop, evaluated
            // at the final estimates.
            x_FI_Matrix_one_one =
                (Math.Exp(-z_hat) / Math.Pow(1 - z_norm, 2))
                    * ((z_norm * (a_array[i] - 1) * Math.Exp(-z_hat)) - ((a_array[i] - z_norm) * (1 - z_norm)));

            FI_Matrix_one_one = FI_Matrix_one_one + x_FI_Matrix_one_one;

            x_FI_Matrix_one_two = Depths[i] * x_FI_Matrix_one_one;

            FI_Matrix_one_two = FI_Matrix_one_two + x_FI_Matrix_one_two;

            x_FI_Matrix_two_two = Math.Pow(Depths[i], 2) * x_FI_Matrix_one_one;

            FI_Matrix_two_two = FI_Matrix_two_two + x_FI_Matrix_two_two;



        }

        double[,] Fisher_Two_LogLog_fish = new double[2, 2];


        // Negated sums form the information matrix, mirrored for InverseFishertwo.
        Fisher_Two_LogLog_fish[0, 0] = -FI_Matrix_one_one;
        Fisher_Two_LogLog_fish[0, 1] = -FI_Matrix_one_two;
        Fisher_Two_LogLog_fish[1, 0] = Fisher_Two_LogLog_fish[0, 1];
        Fisher_Two_LogLog_fish[1, 1] = -FI_Matrix_two_two;

        double[,] Invertfi_LogLog_fish = new double[2, 2];

        // Inverse gives the covariance of alpha and beta.
        Invertfi_LogLog_fish = InverseFishertwo(Fisher_Two_LogLog_fish);


        double[,] FI_big_LogLog_fish = new double[2, 2];

        // Same combination with inv_alpha, inv_beta and 1 / beta² as the other binary fits.
        FI_big_LogLog_fish[0, 0] = 1.0 / Math.Pow(mod_beta, 2) * Invertfi_LogLog_fish[0, 0];
        FI_big_LogLog_fish[0, 1] = 1.0 / Math.Pow(mod_beta, 2) * (inv_alpha * Invertfi_LogLog_fish[0, 0] + inv_beta * Invertfi_LogLog_fish[0, 1]);
        FI_big_LogLog_fish[1, 0] = FI_big_LogLog_fish[0, 1];
        FI_big_LogLog_fish[1, 1] = 1.0 / Math.Pow(mod_beta, 2) * (Math.Pow(inv_alpha, 2) * Invertfi_LogLog_fish[0, 0] + 2.0 * inv_alpha * inv_beta * Invertfi_LogLog_fish[0, 1] + Math.Pow(inv_beta, 2) * Invertfi_LogLog_fish[1, 1]);

        double[,] FI_small_LogLog_fish = new double[2, 2];

        FI_small_LogLog_fish = InverseFishertwo(FI_big_LogLog_fish);

        //b_alpha and b_beta
        double logloglog_b_alpha = Math.Pow(inv_beta, 2) / numhits * FI_small_LogLog_fish[0, 0];
        // Off-diagonal carries a negative sign; all three are scaled by inv_beta² / numhits.
        double logloglog_cov_alpha_beta = -(Math.Pow(inv_beta, 2) / numhits) * FI_small_LogLog_fish[0, 1];
        double logloglog_b_beta = Math.Pow(inv_beta, 2) / numhits * FI_small_LogLog_fish[1, 1];

        //Ending Fish small numbers

        double calc_zPercentileL = Normsinv(1 - ((1 - gamma_conf_level / 100.0) / 2));

        double[] E_p_hat_Y_logloglog = new double[101];
        double[] pi_p_hat = new double[101];

        double[] Ep_hat_1_logloglog = new double[101];

        double[] Wp_root = new double[101];
        double[] alpha_p_logloglog = new double[101];


        double[,] p_logloglog_matrix = new double[101, 3];


        for (int i = 0; i < 101; i++) {

            // Depths 0 to 10 in steps of 0.1 form column 0.
            double d_input = i * 0.1;
            p_logloglog_matrix[i, 0] = d_input;

            double ln_d = Math.Log(d_input, Math.Exp(1));

            E_p_hat_Y_logloglog[i] = mod_alpha + mod_beta * d_input;

            // Column 1 applies NormalCDF to the linear predictor, as in the other binary fits.
            pi_p_hat[i] = NormalCDF(E_p_hat_Y_logloglog[i]);

            p_logloglog_matrix[i, 1] = pi_p_hat[i];

            Ep_hat_1_logloglog[i] = mod_alpha + mod_beta * ln_d;

            // Width built from the predictor at ln depth, the variance terms and the z value.
            Wp_root[i] = Math.Sqrt((calc_zPercentileL / (numhits * logloglog_b_alpha)) * (1 + (Math.Pow(logloglog_b_alpha * (Ep_hat_1_logloglog[i]) + logloglog_cov_alpha_beta, 2) / (logloglog_b_alpha * logloglog_b_beta - (Math.Pow(logloglog_cov_alpha_beta, 2))))));

            alpha_p_logloglog[i] = NormalCDF(E_p_hat_Y_logloglog[i] - Wp_root[i]);

            p_logloglog_matrix[i, 2] = alpha_p_logloglog[i];

        }

        return p_logloglog_matrix;

    }

    /// <summary>
    /// Binary hit/miss fit with p = 1 - exp(-exp(z)) as the link on raw depth in both the Newton
    /// loop and the information sums. Seed, iteration, matrix steps and output layout match
    /// HitMissLogLog.
    /// </summary>
    public static double[,] HitMissCompLogLog(double[] Depths, double[] Amplitudes, double y_threshold, double gamma_conf_level) {
        /* Two H Values Needed. Amplitudes and Depths
         1) if (amps)>Y_threshold)
        a_amps[i] = 1 Hit
        
        else
        {
        a_amps[i] = 0 No Hit
        }
        
        */
        int numhits = Depths.Length;
        // Hit indicator array filled by the threshold test below.
        double[] a_array = new double[numhits];

        for (int i = 0; i < numhits; i++) {
            if (Amplitudes[i] > y_threshold) {
                a_array[i] = 1;
            }
            if (Amplitudes[i] <= y_threshold) {
                a_array[i] = 0;

            }
        }

        //defines regressions are we doing
        double mod_beta = LregressionSlope(Depths, a_array);

        // Seed intercept from the linear fit of the indicator on depth.
        double mod_alpha = LregressionIntercept(Depths, a_array);

        double converged = 0.0;

        int trial = 0;

        int max_trials = 1000;

        //Parameters for iterations
        double[] a_mod = new double[max_trials + 2]; a_mod[trial] = mod_alpha;

        double[] b_mod = new double[max_trials + 2]; b_mod[trial] = mod_beta;
        //End

        double inv_beta = 0.0;
        double inv_alpha = 0.0;
        double a_diff = 0;
        double b_diff = 0;

        double z_hat = 0;
        double z_norm = 0;

        // Stops below 1e-7 change in both parameters or after max_trials passes.
        while (converged < 1.0 && trial < max_trials) {

            trial += 1;

            double u_alpha = 0.0;
            double mu = 0.0;
            double u_alpha_alpha = 0.0;
            double mu_sq = 0.0;
            double u_beta = 0.0;
            double mu_x = 0.0;
            double u_beta_beta = 0.0;
            double mu_x_sq = 0.0;

            for (int i = 0; i < numhits; i++) {

                z_hat = mod_alpha + mod_beta * Depths[i];

                // p = 1 - exp(-exp(z)); z = 0 gives 1 - e^-1 ≈ 0.632.
                z_norm = 1.0 - Math.Exp(-Math.Exp(z_hat));

                // Score (y / p - 1) e^z, following from dp/dz = e^z (1 - p); a miss contributes
                // -e^z.
                u_alpha = (a_array[i] / z_norm - 1) * Math.Exp(z_hat);
                mu = mu + u_alpha;

                // Second derivative of the per-point log-likelihood; the y / p² term makes hits
                // with p near 0 dominate the sum.
                u_alpha_alpha = -Math.Exp(z_hat) * (1 - a_array[i] / z_norm + a_array[i] / Math.Pow(z_norm, 2) * (1 - z_norm) * Math.Exp(z_hat));
                mu_sq = mu_sq + u_alpha_alpha;

                u_beta = Depths[i] * u_alpha;
                mu_x = mu_x + u_beta;

                u_beta_beta = Math.Pow(Depths[i], 2) * u_alpha_alpha;
                mu_x_sq = mu_x_sq + u_beta_beta;
            }

            // Separate per-parameter Newton steps on alpha and beta.
            mod_alpha = mod_alpha - (mu / mu_sq);
            a_mod[trial + 1] = mod_alpha;
            a_diff = a_mod[trial + 1] - a_mod[trial];

            mod_beta = (mod_beta) - (mu_x / mu_x_sq);
            b_mod[trial + 1] = mod_beta;
            b_diff = b_mod[trial + 1] - b_mod[trial];

            if (Math.Max(Math.Abs(a_diff), Math.Abs(b_diff)) < 0.0000001) {
                converged = 1.0;
            }

            if (trial > max_trials) {
                converged = 1.0;
            }



        }



        // inv_alpha is the depth where the predictor is zero, i.e. where p ≈ 0.632.
        inv_beta = 1.0 / mod_beta;
        inv_alpha = -(mod_alpha * inv_beta);

        double FI_Matrix_one_one = 0.0;
        double FI_Matrix_one_two = 0.0;
        double FI_Matrix_two_two = 0.0;

        double x_FI_Matrix_one_one;
        double x_FI_Matrix_one_two;
        double x_FI_Matrix_two_two;


        //Fish new 
        for (int i = 0; i < numhits; i++) {

            z_hat = mod_alpha + mod_beta * Depths[i];

            z_norm = 1.0 - Math.Exp(-Math.Exp(z_hat));

            // Same second-derivative expression as the Newton loop, at the final estimates.
            x_FI_Matrix_one_one = -Math.Exp(z_hat) * (1 - a_array[i] / z_norm + a_array[i] / Math.Pow(z_norm, 2) * (1 - z_norm) * Math.Exp(z_hat));

            FI_Matrix_one_one = FI_Matrix_one_one + x_FI_Matrix_one_one;

            x_FI_Matrix_one_two = Depths[i] * x_FI_Matrix_one_one;

            FI_Matrix_one_two = FI_Matrix_one_two + x_FI_Matrix_one_two;

            x_FI_Matrix_two_two = Math.Pow(Depths[i], 2) * x_FI_Matrix_one_one;

            FI_Matrix_two_two = FI_Matrix_two_two + x_FI_Matrix_two_two;



        }

        double[,] Fisher_Two_LogLog_fish = new double[2, 2];


        // Negated sums form the information matrix, mirrored for InverseFishertwo.
        Fisher_Two_LogLog_fish[0, 0] = -FI_Matrix_one_one;
        Fisher_Two_LogLog_fish[0, 1] = -FI_Matrix_one_two;
        Fisher_Two_LogLog_fish[1, 0] = Fisher_Two_LogLog_fish[0, 1];
        Fisher_Two_LogLog_fish[1, 1] = -FI_Matrix_two_two;

        double[,] Invertfi_LogLog_fish = new double[2, 2];

        // Inverse gives the covariance of alpha and beta.
        Invertfi_LogLog_fish = InverseFishertwo(Fisher_Two_LogLog_fish);


        double[,] FI_big_LogLog_fish = new double[2, 2];

        // Same combination with inv_alpha, inv_beta and 1 / beta² as the other binary fits.
        FI_big_LogLog_fish[0, 0] = 1.0 / Math.Pow(mod_beta, 2) * Invertfi_LogLog_fish[0, 0];
        FI_big_LogLog_fish[0, 1] = 1.0 / Math.Pow(mod_beta, 2) * (inv_alpha * Invertfi_LogLog_fish[0, 0] + inv_beta * Invertfi_LogLog_fish[0, 1]);
        FI_big_LogLog_fish[1, 0] = FI_big_LogLog_fish[0, 1];
        FI_big_LogLog_fish[1, 1] = 1.0 / Math.Pow(mod_beta, 2) * (Math.Pow(inv_alpha, 2) * Invertfi_LogLog_fish[0, 0] + 2.0 * inv_alpha * inv_beta * Invertfi_LogLog_fish[0, 1] + Math.Pow(inv_beta, 2) * Invertfi_LogLog_fish[1, 1]);

        double[,] FI_small_LogLog_fish = new double[2, 2];

        FI_small_LogLog_fish = InverseFishertwo(FI_big_LogLog_fish);

        //b_alpha and b_beta
        double logloglog_b_alpha = Math.Pow(inv_beta, 2) / numhits * FI_small_LogLog_fish[0, 0];
        // Off-diagonal carries a negative sign; all three are scaled by inv_beta² / numhits.
        double logloglog_cov_alpha_beta = -(Math.Pow(inv_beta, 2) / numhits) * FI_small_LogLog_fish[0, 1];
        double logloglog_b_beta = Math.Pow(inv_beta, 2) / numhits * FI_small_LogLog_fish[1, 1];

        //Ending Fish small numbers

        double calc_zPercentileL = Normsinv(1 - ((1 - gamma_conf_level / 100.0) / 2));

        double[] E_p_hat_Y_logloglog = new double[101];
        double[] pi_p_hat = new double[101];

        double[] Ep_hat_1_logloglog = new double[101];

        double[] Wp_root = new double[101];
        double[] alpha_p_logloglog = new double[101];


        double[,] p_logloglog_matrix = new double[101, 3];


        for (int i = 0; i < 101; i++) {

            // Depths 0 to 10 in steps of 0.1 form column 0.
            double d_input = i * 0.1;
            p_logloglog_matrix[i, 0] = d_input;

            double ln_d = Math.Log(d_input, Math.Exp(1));

            E_p_hat_Y_logloglog[i] = mod_alpha + mod_beta * d_input;

            // Column 1 applies NormalCDF to the linear predictor.
            pi_p_hat[i] = NormalCDF(E_p_hat_Y_logloglog[i]);

            p_logloglog_matrix[i, 1] = pi_p_hat[i];

            Ep_hat_1_logloglog[i] = mod_alpha + mod_beta * ln_d;

            // Width built from the predictor at ln depth, the variance terms and the z value.
            Wp_root[i] = Math.Sqrt((calc_zPercentileL / (numhits * logloglog_b_alpha)) * (1 + (Math.Pow(logloglog_b_alpha * (Ep_hat_1_logloglog[i]) + logloglog_cov_alpha_beta, 2) / (logloglog_b_alpha * logloglog_b_beta - (Math.Pow(logloglog_cov_alpha_beta, 2))))));

            alpha_p_logloglog[i] = NormalCDF(E_p_hat_Y_logloglog[i] - Wp_root[i]);

            p_logloglog_matrix[i, 2] = alpha_p_logloglog[i];
        }
        return p_logloglog_matrix;
    }
    #endregion

    #region Newer Functions
    /// <summary>
    /// Histogram with d bins of width b = range / d. It builds edges from the minimum, takes the
    /// midpoint of each adjacent edge pair and counts each value into its nearest midpoint. Example
    /// {0,1,2,3,4} with d = 2: edges 0, 2, 4, midpoints 1 and 3, and the value 2 is equally near
    /// both, so both bins count it, giving counts 3 and 3.
    /// </summary>
    public static double[,] histogram(double[] x, double d) {
        //interval limits of histogram
        double b = (x.Max() - x.Min()) / d;
        //adds to lower depth first point to where the minimum is which is the lower side of the first histo regular point
        List<double> xtemp = new List<double>();
        // Edges grow from the minimum by b until one passes the maximum, so the last stored edge
        // is the first beyond x.Max().
        xtemp.Add(x.Min());
        int i = 0;
        while (xtemp[i] <= x.Max()) {
            xtemp.Add(xtemp[i] + b);
            i++;
        }
        List<double> xned = new List<double>();
        //if any of our xtemp are bigger than x.max don't add,much faster than code in DataTable as List changes Array and munipalates it to work
        //with additional loops/checks.
        if (xtemp[xtemp.Count - 1] > x.Max()) {
            // Drops that final overshooting edge, keeping the edges up to the maximum.
            for (int j = 0; j < xtemp.Count - 1; j++) {
                xned.Add(xtemp[j]);
            }
        }
        //converted to array for looping control speed
        double[] s = new double[xned.Count - 1];
        // One midpoint per adjacent edge pair, so there are one fewer midpoints than kept edges.
        for (int k = 0; k < xned.Count - 1; k++) {
            s[k] = xned[k] + b / 2;
        }
        //need an array of zeros for processing midpont values which will go in our a[,]
        double[] n = new double[s.Length];


        double[] ned = new double[s.Length];
        //we model the BINS function using this algorithm       
        for (int k = 0; k < x.Length; k++) {
            // Distance from the current value to every midpoint.
            for (int l = 0; l < s.Length; l++) {
                //abvalues of n arrays
                ned[l] = Math.Abs(s[l] - x[k]);
            }
            //insert values into array [x] that are smaller than the minimum array of our bins
            for (int m = 0; m < s.Length; m++) {
                // Every midpoint tied for the smallest distance is incremented, so a value halfway
                // between two midpoints adds to both counts and the counts can total more than
                // x.Length.
                if (ned[m] == ned.Min()) {
                    n[m] = n[m] + 1;
                }
            }
        }

        // Column 0 holds the midpoints and column 1 the counts.
        double[,] Histo = new double[s.Length, 2];

        //Our 2 Column array for graphing function which you can call depthsmid n amount of values 
        for (int w = 0; w < s.Length; w++) {
            Histo[w, 0] = s[w];
            Histo[w, 1] = n[w];
        }
        return Histo;
    }

    /// <summary>
    /// 1 - SSE / SST with the least-squares line. The earlier example gives SST ≈ 12.667 and SSE ≈
    /// 0.1667, so the result is ≈ 0.9868, matching Rsquared. Intercept and slope are refitted for
    /// every point, so cost grows quadratically.
    /// </summary>
    public static double R_Squered(double[] x, double[] y) {
        /*
        gets mean of our reg line for our R^2 function
        */
        double mu_y = Average(y);

        double yt;

        double test_it = 0;
        //Testing the sum of squares of YT-Y
        for (int k = 0; k < y.Length; k++) {
            // SST term: squared deviation from the mean of y.
            yt = Math.Pow(y[k] - (mu_y), 2);

            test_it = test_it + yt;

        }
        //Yhat
        double value_stuff = 0;

        //Testing the sum of squares Y-Yhat
        for (int j = 0; j < y.Length; j++) {
            // SSE term: squared residual from the fitted line.
            double y_mesh = Math.Pow(y[j] - ((LregressionIntercept(x, y)) + (LregressionSlope(x, y)) * x[j]), 2);
            value_stuff = value_stuff + y_mesh;

        }

        //1-SSE/SST
        return 1 - (value_stuff / test_it);
    }


    /// <summary>
    /// Returns ascending bin edges from xmin to xmax for d bins of width |xmax - xmin| / d. Example
    /// xmin 0, xmax 10, d 4 gives {0, 2.5, 5, 7.5, 10}. Equal limits give b = 0 and the result
    /// {xmax}.
    /// </summary>
    public static double[] Intervalarray(double xmin, double xmax, double d) {
        /*
        Overhaul geherates intervals for the histogram
        uses methods d is the main bin, xmax and xmin are just max and mins generated from our a[,].

        */

        //interval limits of histogram
        double b = (xmax - xmin) / d;


        //adds to lower depth first point to where the minimum is which is the lower side of the first histo regular point
        List<double> xtemp = new List<double>();
        // Edge generation starts at the lower limit.
        xtemp.Add(xmin);

        //if statements that covers both reverse a bit messy code again but works
        int i = 0;

        // Positive step: walk upward from xmin until an edge passes xmax.
        if (b > 0) {
            while (xtemp[i] <= xmax) {
                xtemp.Add(xtemp[i] + b);
                i++;
            }
        } else {
            // Non-positive step: the limits are swapped so the walk still goes upward, stepping by
            // -b; with b == 0 the walk does not run.
            double xlow = xmax;
            xmax = xmin;
            xmin = xlow;
            xtemp[0] = xmin;
            while (b < 0 && xtemp[i] <= xmax) {
                xtemp.Add(xtemp[i] - b);
                i++;
            }
        }


        List<double> xned = new List<double>();
        //if any of our xtemp are bigger than x.max don't add,much faster than code in DataTable as List changes Array and munipalates it to work
        //with additional loops/checks.
        if (xtemp[xtemp.Count - 1] > xmax) {
            // Keeps every generated edge except the final overshooting one.
            for (int j = 0; j < xtemp.Count - 1; j++) {
                xned.Add(xtemp[j]);
            }
        }
        // Appends xmax when the kept edges do not end exactly on it, including the b == 0 case.
        if (xned.Count == 0 || xned[xned.Count - 1] != xmax) {
            xned.Add(xmax);
        }

        return xned.ToArray();
    }


    //This is the binning method used with LSC/LSR methods.

    public static double[] binning(double[] x, double d) {
        /*
        Keep in mind this code is heavily dependant on both the histogram rev codes and R code. So if your going to change anything
        make sure is stylistically and pratically correct for R and Rev codes, combined and then make sure it works well with the GUI aswell. 
        */

        //interval limits of histogram
        double b = (x.Max() - x.Min()) / d;

        //adds to lower depth first point to where the minimum is which is the lower side of the first histo regular point
        List<double> xtemp = new List<double>();
        // Builds the same edges and midpoints as histogram, then replaces every element of x with
        // its nearest midpoint. The caller's array is modified in place, and a copy of it is
        // returned. Example {0,1,2,3,4} with d = 2 becomes {1,1,3,3,3}.
        xtemp.Add(x.Min());
        int i = 0;
        // Edges grow by b until one passes the maximum.
        while (xtemp[i] <= x.Max()) {
            xtemp.Add(xtemp[i] + b);
            i++;
        }

        List<double> xned = new List<double>();
        //if any of our xtemp are bigger than x.max don't add,much faster than code in DataTable as List changes Array and munipalates it to work
        //with additional loops/checks.
        if (xtemp[xtemp.Count - 1] > x.Max()) {
            for (int j = 0; j < xtemp.Count - 1; j++) {
                xned.Add(xtemp[j]);
            }
        }

        //converted to array for looping control speed
        double[] s = new double[xned.Count - 1];
        // Midpoints of adjacent kept edges.
        for (int k = 0; k < xned.Count - 1; k++) {
            s[k] = xned[k] + b / 2;
        }

        //we model the BINS function using this algorithm       

        double[] ned = new double[s.Length];


        //LLR Binning Calculations Starts here
        for (int k = 0; k < x.Length; k++) {
            // Distances are taken from the original value before it is overwritten, so later
            // comparisons in this row still use them.
            for (int l = 0; l < s.Length; l++) {
                //abvalues of n arrays
                ned[l] = Math.Abs(s[l] - x[k]);
            }
            //replace each value in x with the nearest bin midpoint
            for (int m = 0; m < s.Length; m++) {
                // When two midpoints tie, the later one wins because each match overwrites x[k];
                // that is why 2 maps to 3 in the example.
                if (ned[m] == ned.Min()) {
                    x[k] = s[m];
                }
            }
        }
        //end of LLR Calculations
        double[] newnedL = new double[x.Length];

        // Copies the snapped values into a new array, separate from the caller's array that was
        // already changed.
        for (int z = 0; z < x.Length; z++) {

            newnedL[z] = x[z];

        }
        return newnedL;



    }
    #endregion
    #region Chengiles

    /// <summary>
    /// Computes k0, k1 and k2 from a 2x2 or 3x3 information matrix. M maps the matrix parameters
    /// onto two rows; Lambda = M FI⁻¹ Mᵀ / b1², and L = Lambda⁻¹ sigmahat² / n, from which L[0,0],
    /// -L[0,1] and L[1,1] are read.
    /// </summary>
    public static void ChengIles(Matrix<double> FI, double b1, double muhat, double sigmahat, double n, out double k0, out double k1, out double k2) {
        FI.Inverse();
        Matrix<double> M;
        // The matrix size chooses M; any other size throws ArgumentException.
        switch (FI.RowCount) {
            case 2:
                // 2x2 case: rows (1, muhat) and (0, sigmahat).
                M = Matrix<double>.Build.DenseOfArray(new double[,]  {
                    { 1, muhat},
                    { 0, sigmahat}
                });
                break;
            case 3:
                // 3x3 case: same first two columns plus a third column (0, -1).
                M = Matrix<double>.Build.DenseOfArray(new double[,]  {
                    { 1, muhat, 0},
                    { 0, sigmahat, -1}
                });
                break;
            default:
                throw new ArgumentException("Fisher matrix must be 2x2 or 3x3.", "FI");
        }
        // Lambda is 2x2 whatever the input size, because M has two rows.
        Matrix<double> Lambda = 1.0 / (b1 * b1) * M * FI.Inverse() * M.Transpose();
        // Inverting Lambda and scaling by sigmahat² / n produces L.
        Matrix<double> L = Lambda.Inverse() * sigmahat * sigmahat / n;
        // k1 takes the negated off-diagonal of L.
        k0 = L[0, 0];
        k1 = -L[0, 1];
        k2 = L[1, 1];
    }

    /// <summary>
    /// Forwards the members of distParams positionally to the five-argument overload.
    /// </summary>
    public static Func<double, double, double> ChengIles(DistributionParameters distParams) {
        return ChengIles(distParams.H, distParams.b1, distParams.mu, distParams.sigma, distParams.N);
    }
    /// <summary>
    /// Forwards the members of distParams positionally to ChengIlesX.
    /// </summary>
    public static Func<double, double, double> ChengIlesX(DistributionParameters distParams) {
        return ChengIlesX(distParams.H, distParams.b1, distParams.mu, distParams.sigma, distParams.N);
    }
    /// <summary>
    /// The coefficients are computed once and captured, so the returned function is cheap to call
    /// for many gamma and x values.
    /// </summary>
    public static Func<double, double, double> ChengIles(Matrix<double> FisherMatrix, double b1, double muhat, double sigmahat, double n) {
        double k0;
        double k1;
        double k2;

        ChengIles(FisherMatrix, b1, muhat, sigmahat, n, out k0, out k1, out k2);
        // Returns sqrt(gamma / (n k0) · (1 + (k0 x + k1)² / (k0 k2 - k1²))). Example k0 = 1, k1 =
        // 0, k2 = 1, n = 10, gamma = 4, x = 1 gives sqrt(0.4 · 2) ≈ 0.894.
        return (gamma, x) => {
            double u = k0 * x + k1;
            u *= u;
            // den is the determinant of L; it must be nonzero and keeps the same value for every
            // call.
            double den = k0 * k2 - k1 * k1;
            return Math.Sqrt(gamma / (n * k0) * (1 + (u / den)));
        };
    }

    /// <summary>
    /// Same coefficient setup as ChengIles, with a different closure on top.
    /// </summary>
    public static Func<double, double, double> ChengIlesX(Matrix<double> FisherMatrix, double b1, double muhat, double sigmahat, double n) {
        double k0;
        double k1;
        double k2;
        ChengIles(FisherMatrix, b1, muhat, sigmahat, n, out k0, out k1, out k2);

        // The closure evaluates a quadratic-root formula in the captured k values, gamma / (n k0)
        // and a fixed 0.9, and returns the '+' root.
        return (gamma, x) => {
            double u = k0 * x + k1;
            double den = k0 * k2 - k1 * k1;
            double xHat1 = (gamma / (n * k0));
            double xHat2 = k0;
            double xHat3 = k1;
            double xHat4 = den;
            double xHat5 = 0.9;
            // Square root of xHat1 times the discriminant-like sum shared by both roots.
            double temp5 = Math.Sqrt(xHat1) * Math.Sqrt(xHat1 * xHat2 * xHat2 + 4 * xHat4 * xHat2 * xHat5 + 4 * xHat4 * xHat3 + 4 * xHat4 * xHat4);
            // The '-' root is formed alongside the '+' root, and only the '+' root is returned.
            double XhatMinus = (-temp5 + xHat1 * xHat2 + 2 * xHat4 * xHat5) / (2 * xHat4);
            double XhatPlus = (temp5 + xHat1 * xHat2 + 2 * xHat4 * xHat5) / (2 * xHat4);

            return XhatPlus;
        };
    }
    #endregion
}
