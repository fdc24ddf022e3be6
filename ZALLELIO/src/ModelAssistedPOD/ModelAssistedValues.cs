/*
 * Holds one model-assisted run's intermediate arrays. Measured arrays share OrderedGroups'
 * indices, and model arrays share ModelXs' indices.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using MathNet.Numerics;
using MathNet.Numerics.Distributions;

using ZALLELIO.Processors;
using System.Windows.Forms;

namespace ZALLELIO.ModelAssistedPOD
{
    public class ModelAssistedValues
    {
        public double[] Lowers, Uppers, MeasuredXs;
        public double[] CoefsLower, CoefsUpper;

        public ProcessorDataList SourceDataList;
        public Dictionary<string, MAPODDataItem> DataGroups;
        public List<MAPODDataItem> OrderedGroups;

        public double[] ModelXs, ModelYsAverage, ModelYsUpper, ModelYsLower, ModelYsRange;
        public IContinuousDistribution[] ModelDistributions;

        /// <summary>
        /// Indices 0 to ModelXs.Count - 1. It throws if ModelXs was never set.
        /// </summary>
        public IEnumerable<int> ModelEnumerator { get { return Enumerable.Range(0, ModelXs.Count()); } }
    }
}
