/*
 * Groups processor data items that share one X value and summarises their Y values.
 * BuildStatistics copies the Ys, computes their average and population SD with a band of one SD
 * either side, then fits every distribution type to the Ys. ActiveDistribution then reads the fit
 * for ChosenDistribution, so BuildStatistics (or setting Ys and calling TestDistributions) must
 * come first.
 */
using ZALLELIO.Processors;
using MathNet.Numerics.Distributions;
using System.Collections.Generic;
using System.Linq;

namespace ZALLELIO.ModelAssistedPOD
{
    public class MAPODDataItem
    {
        public List<ProcessorDataItem> Items = new List<ProcessorDataItem>();

        public double Upper, Lower, Average, SD;
        public double X;
        public double[] Ys;

        public Dictionary<DistributionOptions.Distribution, IContinuousDistribution> Distributions = new Dictionary<DistributionOptions.Distribution, IContinuousDistribution>();

        public DistributionOptions.Distribution ChosenDistribution;

        public void BuildStatistics()
        {
            Ys = Items.Select(x => x.Y).ToArray();

            Average = ESstatsmath.Average(Ys);
            SD = ESstatsmath.StdDevPopulation(Ys);
            Upper = Average + SD;
            Lower = Average - SD;
            TestDistributions();
        }

        /// <summary>
        /// Refits all four types from the raw Ys, overwriting any earlier fits; it relies on Ys
        /// already being set.
        /// </summary>
        public void TestDistributions()
        {
            foreach (var distribution in DistributionOptions.Distributions)
            {
                Distributions[distribution] = DistributionOptions.FitDistrtibution(distribution, Ys);                
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if no fits have been made; ChosenDistribution defaults to
        /// Uniform.
        /// </summary>
        public IContinuousDistribution ActiveDistribution => Distributions[ChosenDistribution];
    }
}
