/*
 * Adapts a Processor to a shared fitting engine. The wrapper's public settings and the inherited
 * Model and ProcessorData are copied into an AllProcessorData, together with display options and
 * the calculations for the model type chosen at construction, and a Generic builder then runs on
 * that data. Both run paths rebuild the data and store it in _allData, which AIC, BIC and
 * GenerateReport read, so these reflect the most recent run. AIC and BIC read _allData.Result, so
 * a calculation must have run first.
 */
using MathNet.Numerics.LinearAlgebra;

namespace ZALLELIO.Processors
{
    public abstract class ProcessorWrapper : Processor
    {
        /// <summary>
        /// Fixed at construction. In BuildAllData it selects the model name, the calculation set
        /// and the parameter count.
        /// </summary>
        private ProcessorTypes _type;
        private AllProcessorData _allData;

        public bool ShowRegressionChart;
        public bool ShowThresholdChart;
        public bool ShowStatisticalChart;
        public bool ShowChartDescription;
        /// <summary>
        /// Copied into the data options on every build and defaults to 5.
        /// </summary>
        public int NumberOfBins = 5;
        public bool NordTest;
        public bool lna;
        public bool lnahat;
        public string Datatype;

        public ProcessorWrapper(ProcessorTypes type)
        {
            _type = type;
        }
        public double AIC
        {
            get
            {
                return _allData.Result.AIC;
            }
        }
        public double BIC
        {
            get
            {
                return _allData.Result.BIC;
            }
        }

        public override void ExecuteCalculation()
        {
            // Uses the threshold from Model, whereas DoExecuteCalculation2 takes its threshold as
            // an argument.
            var data = BuildAllData(Model.Threshold);

            _allData = data;

            var builder = new Generic();

            builder.ExecuteCalculation(data);
        }

        private AllProcessorData BuildAllData(double Threshold)
        {
            ProcessorDisplayOptions displayOptions = new ProcessorDisplayOptions();
            displayOptions.ShowChartDescription = ShowChartDescription;
            displayOptions.ShowStatisticalChart = ShowStatisticalChart;
            displayOptions.ShowThresholdChart = ShowThresholdChart;
            displayOptions.ShowRegressionChart = ShowRegressionChart;
            // Any type not listed here leaves ModelName at its default.
            switch (_type)
            {
                case ProcessorTypes.AhatVsA: displayOptions.ModelName = "â vs. a"; break;
                case ProcessorTypes.CLogLog: displayOptions.ModelName = "CLogLog"; break;
                case ProcessorTypes.LogLog: displayOptions.ModelName = "LogLog"; break;
                case ProcessorTypes.Logit: displayOptions.ModelName = "Logit"; break;
                case ProcessorTypes.Probit: displayOptions.ModelName = "Probit"; break;
            }

            ProcessorDataOptions dataOptions = new ProcessorDataOptions();
            dataOptions.lna = lna;
            dataOptions.lnahat = lnahat;
            // The iteration cap is fixed here and is not taken from any wrapper setting.
            dataOptions.MaxIterations = 1000;
            dataOptions.NordTest = NordTest;
            dataOptions.NumberOfBins = NumberOfBins;
            dataOptions.Threshold = Threshold;

            // Compares the enum's name as text. Every value other than ActualHeight and
            // ActualDepth falls through to " Length", and the leading space is part of each label.
            if (Model.DataType.ToString() == "ActualHeight") dataOptions.Datatype = " Height";
            else if (Model.DataType.ToString() == "ActualDepth") dataOptions.Datatype = " Depth";
            else dataOptions.Datatype = " Length";

            dataOptions.Saturation = Model.Saturation;
            dataOptions.Gama = Model.Gama;
            dataOptions.ConfidenceMethod = Model.ConfidenceMethod;

            AllProcessorData data = new AllProcessorData();
            data.DisplayOptions = displayOptions;
            data.DataOptions = dataOptions;
            data.SourceData = ProcessorData;

            // â vs. a fits three parameters with UseThresholdForHitMiss off. The binary models
            // below fit two parameters with it on.
            if (_type == ProcessorTypes.AhatVsA)
            {
                displayOptions.BinaryModel = false;
                data.Calculations = ProcessorCalcluationBuilder.AhatVsA(data);
                dataOptions.lnahat_enabled = true;
                dataOptions.UseThresholdForHitMiss = false;
                dataOptions.ThetaDim = 3;
            }
            else
            {
                displayOptions.BinaryModel = true;
                dataOptions.lnahat_enabled = false;
                dataOptions.UseThresholdForHitMiss = true;
                dataOptions.ThetaDim = 2;

                // AhatVsA is handled above, so a type outside these four leaves Calculations
                // unset.
                switch (_type)
                {
                    case ProcessorTypes.CLogLog: data.Calculations = ProcessorCalcluationBuilder.CLogLog(data); break;
                    case ProcessorTypes.Logit: data.Calculations = ProcessorCalcluationBuilder.Logit(data); break;
                    case ProcessorTypes.LogLog: data.Calculations = ProcessorCalcluationBuilder.LogLog(data); break;
                    case ProcessorTypes.Probit: data.Calculations = ProcessorCalcluationBuilder.Probit(data); break;
                }
            }
            return data;
        }
        /// <summary>
        /// Runs the same path as DoExecuteCalculation2 and discards the returned result, though
        /// _allData is still updated.
        /// </summary>
        public override void DoExecuteCalculation(double Threshold)
        {
            DoExecuteCalculation2(Threshold);
        }

        /// <summary>
        /// Runs one threshold and returns its result. _allData is replaced with this run's data
        /// and Result, so a later report uses the options of this threshold.
        /// </summary>
        public override ProcessorResults DoExecuteCalculation2(double Threshold)
        {
            var data = BuildAllData(Threshold);
            Generic builder = new Generic();

            // CalcCCC takes the four parts of the built data separately rather than the
            // AllProcessorData itself.
            ProcessorResults result = builder.CalcCCC(data.DisplayOptions, data.DataOptions, data.SourceData, data.Calculations);

            // Assigned only after CalcCCC returns, so if CalcCCC throws, _allData keeps the
            // previous run's data.
            _allData = data;

            _allData.Result = result;

            return result;
        }

        /// <summary>
        /// Reports whatever data the most recent run left in _allData.
        /// </summary>
        public override void GenerateReport(ReportBuilder reportBuilder)
        {
            ReportGenerator.GenerateReport(reportBuilder, _allData);
        }

        public override void ExportToCSV(string FileName)
        {
            //Not supported in ZALLELIO build
        }
    }
}
