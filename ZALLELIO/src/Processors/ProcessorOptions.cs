using System;
using System.Linq;

namespace ZALLELIO.Processors
{
    public class ProcessorDataOptions
    {
        public bool lna;
        public bool lnahat;

        /// <summary>
        /// When lnahat is set, response data are in log space, so threshold and saturation are
        /// compared as logs; they must then be positive.
        /// </summary>
        public double DataSaturation {
            get { return lnahat ? Math.Log(Saturation) : Saturation; }
        }
        public double DataThreshold
        {
            get { return lnahat ? Math.Log(Threshold) : Threshold; }
        }
        public string Datatype;

        public int NumberOfBins = 5;//number of bins to calculate ESTIMATE statistics
        public int MaxIterations = 10000;
        public double IterationThreshold = 0.00000000001;

        public bool NordTest;


        public double Threshold;

        public bool UseThresholdForHitMiss;

        public double Saturation;

        public double Gama;

        public int ThetaDim;
        /// <summary>
        /// Shallow copy; reference fields such as Datatype stay shared.
        /// </summary>
        public ProcessorDataOptions Clone()
        {
            return (ProcessorDataOptions)(this.MemberwiseClone());
        }

        public bool lnahat_enabled;

        public ConfidenceMethods ConfidenceMethod;

    }

    public class ProcessorDisplayOptions
    {
        public bool ShowThresholdChart;
        public bool ShowStatisticalChart;
        public bool ShowChartDescription;
        public bool ShowRegressionChart;
        public string ModelName = "";
        public bool BinaryModel;


    }


    public struct ConfidencePoint
    {
        public bool ConfidenceInA;

        public double a;
        public double h;
        public double POD;

        //separated this out from the standard GetHashCode to make is so that duplicate values such as Lower best fit POD and Lower A bounds can be removed from the list
        public override int GetHashCode()
        {
            return ((17 * 23) + a.GetHashCode()) * 23 + POD.GetHashCode();
        }

    }
}
