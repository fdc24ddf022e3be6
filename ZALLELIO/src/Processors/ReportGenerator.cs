using System;
using System.Collections.Generic;
using System.Linq;
using ESVisualizer;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// Writes a POD analysis report through a ReportBuilder as a series of HTML-style tables, each
    /// holding charts and their captions. GenerateReport is the entry point and adds the
    /// regression, threshold and statistical sections according to the display flags. Every method
    /// opens and closes its own elements in matched pairs (Table/Table_, TableRow/TableRow_,
    /// TableCell/TableCell_), so any added call must keep that pairing for the output to stay well
    /// nested.
    /// </summary>
    public class ReportGenerator
    {
        /// <summary>
        /// Writes a section heading and a bold data-type line for one chart. The heading has the
        /// form "{analysisName} {plotName}{suffix}". With NordTest on, 10 bins, a model named M and
        /// plot "POD Curve", it reads "M POD Curve (NordTest, 10 Bins)". With NordTest off the
        /// suffix is empty.
        /// </summary>
        public static void AddPlotDescription(ReportBuilder reportBuilder, AllProcessorData data, string plotName)
        {
            string analysisName = data.DisplayOptions.ModelName;
            ProcessorDataOptions dataOptions = data.DataOptions;
            string nordTestText = dataOptions.NordTest ? " (NordTest, " + dataOptions.NumberOfBins + " Bins)" : "";
            string dataTypeText = "";
            // When lnahat_enabled is set, the data type is a pair made of an a-axis form and an
            // â-axis form, and that pair also replaces the model name in the heading. Otherwise
            // only the a-axis form is shown and the model name stays. Example: lnahat_enabled and
            // lnahat true with lna false gives "a - ln(â)" in both the heading and the data-type
            // line.
            if (dataOptions.lnahat_enabled)
            {
                if (dataOptions.lnahat)
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - ln(â)" : "a - ln(â)";
                }
                else
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - â" : "a - â";
                }

                analysisName = dataTypeText;
            }
            else
                dataTypeText = dataOptions.lna ? "ln(a)" : "a";
            reportBuilder.H2($"{analysisName} {plotName}{nordTestText}");
            reportBuilder.P($"<B>Data Type: {dataTypeText}</B>");
        }
        /// <summary>
        /// Heading variant used by the threshold section, of the form "{a} ({dataType}) -
        /// {analysisName} - {plotName}{suffix}". The NordTest suffix and the data-type text come
        /// from the same three-flag selection as the other overloads, so a50, a90 and a90/Gama
        /// charts share one layout.
        /// </summary>
        public static void AddPlotDescription2(ReportBuilder reportBuilder, AllProcessorData data, string a, string plotName, string dataType)
        {
            ProcessorDataOptions dataOptions = data.DataOptions;
            int numberOfIterations = data.DataOptions.NumberOfBins;
            string analysisName = data.DisplayOptions.ModelName;
            string nordTestText = dataOptions.NordTest ? " (NordTest, " + dataOptions.NumberOfBins + " Bins)" : "";
            string dataTypeText = "";
            if (dataOptions.lnahat_enabled)
            {
                if (dataOptions.lnahat)
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - ln(â)" : "a - ln(â)";
                }
                else
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - â" : "a - â";
                }

                analysisName = dataTypeText;
            }
            else
                dataTypeText = dataOptions.lna ? "ln(a)" : "a";
            reportBuilder.H2($"{a} ({dataType}) - {analysisName} - {plotName}{nordTestText}");
            reportBuilder.P($"<B>Data Type: {dataTypeText}</B>");
        }
        /// <summary>
        /// Overload that adds a data-type label. Here NordTest becomes a plain "NordTest " prefix
        /// without the bin count, and dataType is appended in parentheses. For example, with model
        /// M and plot "POD Parameters Table" the heading reads "NordTest M POD Parameters Table
        /// ({dataType})".
        /// </summary>
        public static void AddPlotDescription(ReportBuilder reportBuilder, AllProcessorData data, string plotName, string dataType)
        {
            string analysisName = data.DisplayOptions.ModelName;
            ProcessorDataOptions dataOptions = data.DataOptions;
            string nordTestText = dataOptions.NordTest ? "NordTest " : "";
            string dataTypeText = "";
            if (dataOptions.lnahat_enabled)
            {
                if (dataOptions.lnahat)
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - ln(â)" : "a - ln(â)";
                }
                else
                {
                    dataTypeText = dataOptions.lna ? "ln(a) - â" : "a - â";
                }

                analysisName = dataTypeText;
            }
            else
                dataTypeText = dataOptions.lna ? "ln(a)" : "a";
            reportBuilder.H2($"{nordTestText}{analysisName} {plotName} ({dataType})");
            reportBuilder.P($"<B>Data Type: {dataTypeText}</B>");
        }
        public static void GenerateReport(ReportBuilder reportBuilder, AllProcessorData data)
        {
            // Returns without writing anything when Result is null. The sections below read
            // Result.DParams and Result.Iterations directly, so they depend on this check when
            // reached through this method.
            if (data.Result is null)
                return;

            var result = data.Result;
            string analysisName = data.DisplayOptions.ModelName;
            var options = data.DataOptions;
            int N = data.Result.DParams.N;
            var dparam = data.Result.DParams;

            // Outer layout: the first row holds the linear and log POD charts side by side, and
            // the second row holds the parameter table. The optional sections follow as separate
            // tables after this one is closed.
            reportBuilder.Table();
            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            AddPlotDescription(reportBuilder, data, "POD Curve");
            // For binary models the chart also gets ModelData.Depths and ModelData.Y so it can
            // plot the individual data points. The â vs a chart gets only the curves and the three
            // threshold sizes.
            if (data.DisplayOptions.BinaryModel)
            {
                reportBuilder.InitPODBinaryChart(result._PODCL_intervals, result._POD.ToArray(), result._CL.ToArray(),
                    data.Result.ModelData.Depths, data.Result.ModelData.Y, data.BatchResults._Thresholda50,
                    data.BatchResults._Thresholda90, data.BatchResults._ThresholdModel);
                // ChartToHTML follows each Init...Chart call and emits the chart just prepared at
                // 570 by 430.
                reportBuilder.ChartToHTML(570, 430);
                if (data.DisplayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "In the above graph, the probability of detection (POD) graph is plotted vs. flaw size in blue and the confidence bound is presented in purple. The POD curve is calculated based on Actual size and the selected threshold value. The confidence bound is plotted based on the selected confidence. The green circles on the graph represent flaw sizes which their corresponding amplitudes are larger than the selected threshold value (Hit) and the blue points represent flaw sizes with corresponding amplitudes less than the selected threshold value (Miss).  Horizontal lines and vertical lines on the graph represent 50% and 90% probability of detections and their corresponding critical crack sizes respectively.");
            }
            else
            {
                reportBuilder.InitPODAVSAChart(result._PODCL_intervals, result._POD.ToArray(), result._CL.ToArray(),
                    data.BatchResults._Thresholda50, data.BatchResults._Thresholda90,
                    data.BatchResults._ThresholdModel);
                reportBuilder.ChartToHTML(570, 430);
                if (data.DisplayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "In The above graph probability of detection (POD) curve is plotted vs. flaw size in blue and the confidence bound is presented in purple. The POD curve is calculated based on Actual size and the selected saturation and threshold values. The confidence bound is plotted based on the selected confidence.  Horizontal lines and vertical lines on the graph represent 50% and 90% probability of detections and their corresponding critical crack sizes respectively.");
            }

            reportBuilder.TableCell_();
            // Spacer cell between two content cells. The pattern of content cell, spacer, content
            // cell repeats in every row of this report.
            reportBuilder.TableCell("width=`100%`", "&nbsp;");
            reportBuilder.TableCell("with='1%'");
            // The second cell repeats the same curves on a logarithmic size axis and picks the
            // binary or â vs a variant by the same BinaryModel flag.
            AddPlotDescription(reportBuilder, data, "POD Curve - Log Scale ");
            if (data.DisplayOptions.BinaryModel)
            {
                reportBuilder.InitPODBinaryChartLog(result._PODCL_intervals, result._POD.ToArray(),
                    result._CL.ToArray(), data.Result.ModelData.Depths, data.Result.ModelData.Y,
                    data.BatchResults._Thresholda50, data.BatchResults._Thresholda90,
                    data.BatchResults._ThresholdModel);
            }
            else
            {
                reportBuilder.InitPODAVSAChartLog(result._PODCL_intervals, result._POD.ToArray(),
                    result._CL.ToArray(), data.BatchResults._Thresholda50, data.BatchResults._Thresholda90,
                    data.BatchResults._ThresholdModel);
            }

            reportBuilder.ChartToHTML(570, 430);
            if (data.DisplayOptions.ShowChartDescription)
                reportBuilder.P("class=`chart_description`",
                    "The above graph represents the same curves as presented in the graph on the left, but on a Log-Scale a-axis.");
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();

            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            var datatype = data.DataOptions.Datatype;
            AddPlotDescription(reportBuilder, data, "POD Parameters Table", datatype);
            // A nested table inside the cell. Its header row and its value row must list columns
            // in the same order and under the same conditions (NordTest for the bin count,
            // ThetaDim > 2 for δ), or values would sit under the wrong headings.
            reportBuilder.Table();
            reportBuilder.TableRow("class='HeaderSection'");
            if (options.NordTest)
                reportBuilder.TableCell("", "<B>Number of Bins</B>");
            reportBuilder.TableCell("", "<B>a50</B>");
            reportBuilder.TableCell("", "<B>a90</B>");
            // The third column heading is built from Gama, so a Gama that formats as 95 gives
            // "a90/95". The value written beneath it is _ThresholdModel.
            reportBuilder.TableCell("", "<B>a90/" + options.Gama + "</B>");
            reportBuilder.TableCell("", "<B>β<sub>0</sub></B>");
            reportBuilder.TableCell("", "<B>β<sub>1</sub></B>");
            if (options.ThetaDim > 2)
                reportBuilder.TableCell("", "<B>δ</B>");

            reportBuilder.TableCell("", "<B>μ</B>");
            reportBuilder.TableCell("", "<B>σ</B>");
            reportBuilder.TableRow_();

            reportBuilder.TableRow("class='RowSection'");

            if (data.DataOptions.NordTest)
                reportBuilder.TableCell("", "{0}", data.DataOptions.NumberOfBins);
            // Writes one size cell: "NA" when the value is NaN, otherwise two decimals, so 1.234
            // becomes "1.23". Applied to a50, a90 and the model size in the same order as their
            // headers.
            Action<double> insertDouble = (d) =>
            {
                if (double.IsNaN(d))
                {
                    reportBuilder.TableCell("", "NA");
                }
                else
                {
                    reportBuilder.TableCell("", "{0:0.00}", d);
                }
            };
            insertDouble(data.BatchResults._Thresholda50);
            insertDouble(data.BatchResults._Thresholda90);
            insertDouble(data.BatchResults._ThresholdModel);
            // Model parameters b0, b1, delta, mu and sigma use three decimals, so 0.12345 becomes
            // "0.123".
            reportBuilder.TableCell("", "{0:0.000}", dparam.b0);
            reportBuilder.TableCell("", "{0:0.000}", dparam.b1);
            if (options.ThetaDim > 2)
                reportBuilder.TableCell("", "{0:0.000}", dparam.delta);
            reportBuilder.TableCell("", "{0:0.000}", dparam.mu);
            reportBuilder.TableCell("", "{0:0.000}", dparam.sigma);
            reportBuilder.TableRow_();
            reportBuilder.Table_();

            // The binary and â vs a captions differ only in their wording of the size range and in
            // whether δ is named as an input to μ and σ.
            if (data.DisplayOptions.ShowChartDescription)
                if (data.DisplayOptions.BinaryModel)
                    reportBuilder.P("class=`chart_description`",
                        "The above table lists important POD parameters and results. a50 and a90 are flaw sizes with 50% and 90% probability of detection. a9095 is the flaw size with 90% detection probability and 95% confidence. This parameter will be changed as the confidence is changed by the user. Ex. a9080 is the flaw size with 90% chance of detection and 80% confidence. In cases that these sizes are not within the bound of the graph their value is not available. β<sub>0</sub> and β<sub>1</sub> are the optimized POD model parameters which are calculated based on maximizing the likelihood of the model.  μ and σ are the optimized mean and standard deviation which are calculated based on β<sub>0</sub> and β<sub>1</sub>.");
                else
                    reportBuilder.P("class=`chart_description`",
                        "The above table lists important POD parameters and results. a50 and a90 are flaw sizes with 50% and 90% probability of detection. a9095 is the flaw size with 90% detection probability and 95% confidence. This parameter will be changed as the confidence is changed by the user. Ex. a9080 is the flaw size with 90% chance of detection and 80% confidence. In cases that these sizes are not within the size range of the graph (size range of the imported data) their values won't be available. β<sub>0</sub> and β<sub>1</sub> are the optimized POD model parameters which are calculated based on maximizing the likelihood of the model.  μ and σ are the optimized mean and standard deviation which are calculated based on β<sub>0</sub>, β<sub>1</sub> and δ.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");
            // The third cell of this row is opened and closed with no content.
            reportBuilder.TableCell("with='1%'");

            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            reportBuilder.Table_();

            // Each optional section builds its own table after the main one is closed, in the
            // order regression, threshold, statistical.
            if (data.DisplayOptions.ShowRegressionChart)
                GenerateRegressionChart(reportBuilder, data);
            if (data.DisplayOptions.ShowThresholdChart)
                GenerateThresholdChart(reportBuilder, data);
            if (data.DisplayOptions.ShowStatisticalChart)
                GenerateStatisticalChart(reportBuilder, data);
            // Inspection data is appended last, and only when Model.OutputData is set.
            if (Model.OutputData)
            {
                reportBuilder.OutputInspectionData();
            }
        }

        /// <summary>
        /// Shows how the threshold choice affects the POD curve and the three sizes. One chart
        /// shows a POD curve per ROC point, then a50, a90 and a90/Gama are each plotted against
        /// batch.Thresholds. The data is read from batch._ROCPoints.
        /// </summary>
        public static void GenerateThresholdChart(ReportBuilder reportBuilder, AllProcessorData data)
        {
            var displayOptions = data.DisplayOptions;
            var options = data.DataOptions;
            var batch = data.BatchResults;
            string analysisName = data.DisplayOptions.ModelName;
            var datatype = options.Datatype;
            var result = data.Result;
            var dparam = data.Result.DParams;
            // Subtitle prefix: "â vs. a - " for the amplitude model and an empty string for the
            // binary model.
            var a_vs = displayOptions.BinaryModel ? "" : @"â vs. a - ";

            List<double> thresholds = new List<double>();
            List<double> a50s = new List<double>();
            List<double> a90s = new List<double>();
            List<double> amodels = new List<double>();
            List<List<double>> POD_lists = new List<List<double>>();
            // Splits the ROC points into parallel lists, so index i of a50s, a90s, amodels and
            // POD_lists all refer to the same ROC point, in the enumeration order of _ROCPoints.
            foreach (var item in batch._ROCPoints)
            {
                thresholds.Add(item.Threshold);
                a50s.Add(item.a50);
                a90s.Add(item.a90);
                amodels.Add(item.amodel);
                POD_lists.Add(item.PODs);
            }

            reportBuilder.Table();
            // POD thresholds and a50 curves chart
            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            AddPlotDescription(reportBuilder, data, "POD - Threshold Optimization Plot");
            // Draws one POD curve for each list in POD_lists over the shared _PODCL_intervals,
            // with batch.Thresholds passed alongside.
            reportBuilder.InitPODThresholdsChart(result._PODCL_intervals, POD_lists, batch.Thresholds);
            reportBuilder.ChartToHTML(570, 430);
            if (displayOptions.ShowChartDescription)
                reportBuilder.P("class=`chart_description`",
                    "The above graph illustrates the effect of selected threshold values on the POD curve. Each Color in the graph represents a specific threshold value as listed in the graph's legend. In case the number of POD curves is less than the number of threshold values listed in the legend, or some colors are not present in the graph, it means that either the change of threshold value did not change the shape of the POD curve, or no POD curve was available for the selected threshold value. These cases can be confirmed by using the threshold values as input in the General Parameters that will be presented in the first graph.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            reportBuilder.TableCell("with='1%'");
            AddPlotDescription2(reportBuilder, data, "a50", a_vs + "Threshold Optimization Plot", datatype);
            // When every a50 is NaN, or there are no ROC points at all (All on an empty list
            // returns true), a text note replaces the chart. No chart is initialized or emitted in
            // that case.
            if (a50s.All(d => double.IsNaN(d)))
            {
                reportBuilder.P("class=`chart_description`", $"No a50 ({datatype}) data is available whitin the threshold range!");
            }
            else
            {
                // The series name carries the data type, for example "a50 ({datatype})". The y
                // values are matched by index to batch.Thresholds.
                reportBuilder.InitathChart(batch.Thresholds, a50s.ToArray(), $"a50 ({datatype})");
                reportBuilder.ChartToHTML(570, 430);
                if (displayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "The above graph illustrates the effect of selected threshold values on a50, the flaw size with 50% detection probability calculated based on POD graph intersection with the 50% horizontal probability line. The color of the data points on this graph match the colors of the POD curves presented in the previous graph. In cases that no data point is available for any threshold value it represents that the a50 flaw size was not available for that threshold value, This means that either the POD curve for that threshold value was not available or the POD curve do not intersect with the horizontal 50% line within the flaw size axis limits on the POD graph.");
            }

            reportBuilder.TableCell_();
            reportBuilder.TableRow_();

            // a90 and a9095 curves chart
            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            AddPlotDescription2(reportBuilder, data, "a90", a_vs + "Threshold Optimization Plot", datatype);
            // Same rule as for a50: an all-NaN or empty a90 list yields the note instead of a
            // chart.
            if (a90s.All(d => double.IsNaN(d)))
            {
                reportBuilder.P("class=`chart_description`", $"No a90 ({datatype}) data is available whitin the threshold range!");
            }
            else
            {
                reportBuilder.InitathChart(batch.Thresholds, a90s.ToArray(), $"a90 ({datatype})");
                reportBuilder.ChartToHTML(570, 430);
                if (displayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "The above graph illustrates the effect of selected threshold values on a90, the flaw size with 90% detection probability calculated based on POD graph intersection with the 90% horizontal probability line. The color of the data points on this graph match the colors of the POD curves presented in the previous graph. In cases that no data point is available for any threshold value it represents that the a50 flaw size was not available for that threshold value, This means that either the POD curve for that threshold value was not available or the POD curve do not intersect with the horizontal 50% line within the flaw size axis limits on the POD graph.");

            }
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            reportBuilder.TableCell("with='1%'");
            // Label such as "a90/95" that is reused in the heading, the fallback note and the
            // chart series name.
            string sss = "a90/" + options.Gama.ToString();
            AddPlotDescription2(reportBuilder, data, sss, a_vs + "Threshold Optimization Plot", datatype);
            // Same all-NaN or empty check as above, applied to the per-threshold model sizes.
            if (amodels.All(d => double.IsNaN(d)))
            {
                reportBuilder.P("class=`chart_description`", $"No {sss}({datatype}) data is available whitin the threshold range!");
            }
            else
            {
                reportBuilder.InitathChart(batch.Thresholds, amodels.ToArray(), $"{sss} ({datatype})");

                reportBuilder.ChartToHTML(570, 430);
                if (displayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "The above graph illustrates the effect of selected threshold values on a9095, the flaw size with 90% detection probability and 95% confidence calculated based on 95% confidence graph intersection with the 90% horizontal probability line. The color of the data points on this graph match the colors of the POD curves presented in the previous graph. In cases that no data point is available for any threshold value it represents that the a50 flaw size was not available for that threshold value, This means that either the POD curve for that threshold value was not available or the POD curve do not intersect with the horizontal 50% line within the flaw size axis limits on the POD graph. Note that this graph can be changed if the user selects confidence values other than 95%. For example if 80% is being selected as a required confidence value by the user, this graph will then illustrate the effect of the threshold value on a9080 which is the flaw size with 90% detection probability and 80% confidence calculated based on 80% confidence graph intersection with the 90% horizontal probability line.");
            }

            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            reportBuilder.Table_();
        }
        /// <summary>
        /// Plots how β0, β1 and, when ThetaDim &gt; 2, δ change over the iterations, then plots the
        /// likelihood per iteration with the AIC in its heading. Each iteration's Theta vector is
        /// read by position: index 0 is β0, index 1 is β1 and index 2 is δ, matching the DParams
        /// values quoted in the captions.
        /// </summary>
        public static void GenerateStatisticalChart(ReportBuilder reportBuilder, AllProcessorData data)
        {
            var displayOptions = data.DisplayOptions;
            var options = data.DataOptions;
            var batch = data.BatchResults;
            string analysisName = data.DisplayOptions.ModelName;
            string datatype = options.Datatype;
            var result = data.Result;
            var dparam = data.Result.DParams;

            reportBuilder.Table();
            // b0 and b1 curves chart
            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            AddPlotDescription(reportBuilder, data, "- β<sub>0</sub> Convergence Plot");
            var b0s = data.Result.Iterations.Select(iter => iter.Theta[0]).ToList();
            reportBuilder.InitConvergenceChart(b0s, "β₀");
            reportBuilder.ChartToHTML(570, 430);
            if (displayOptions.ShowChartDescription)
                reportBuilder.P("class=`chart_description`",
                    "This graph illustrates the changes of β<sub>0</sub> values vs. calculation iteration numbers. This plot indicates that the value of β<sub>0</sub> is converged to an optimum value of <B>" +
                    $"{dparam.b0:0.000}" +
                    "</B> (as presented in POD summary table) which results in maximization of the likelihood. Convergene of the β<sub>0</sub> is a proof of Model Convergence.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            reportBuilder.TableCell("with='1%'");
            AddPlotDescription(reportBuilder, data, "- β<sub>1</sub> Convergence Plot");
            var b1s = data.Result.Iterations.Select(iter => iter.Theta[1]).ToList();
            reportBuilder.InitConvergenceChart(b1s, "β₁");
            reportBuilder.ChartToHTML(570, 430);
            if (displayOptions.ShowChartDescription)
                reportBuilder.P("class=`chart_description`",
                    "This graph illustrates the changes of β<sub>1</sub> values vs. calculation iteration numbers. This plot indicates that the value of β<sub>1</sub> is converged to an optimum value of <B>" +
                    $"{dparam.b1:0.000}" +
                    "</B> (as presented in POD summary table) which results in maximization of the likelihood. Convergene of the β<sub>1</sub> is a proof of Model Convergence.");
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();

            // delta and likelihood curves chart
            reportBuilder.TableRow();
            reportBuilder.TableCell("with='1%'");
            // With ThetaDim > 2 the δ chart fills the first cell of this row and the likelihood
            // chart moves to the third cell. Otherwise the likelihood chart fills the cell opened
            // just above.
            if (data.DataOptions.ThetaDim > 2)
            {
                AddPlotDescription(reportBuilder, data, "- δ Convergence Plot");
                var deltas = result.Iterations.Select(iter => iter.Theta[2]).ToList();
                reportBuilder.InitConvergenceChart(deltas, "δ");
                reportBuilder.ChartToHTML(570, 430);
                if (displayOptions.ShowChartDescription)
                    reportBuilder.P("class=`chart_description`",
                        "This graph illustrates the changes of δ values vs. calculation iteration numbers. This plot indicates that the value of δ is converged to an optimum value of <B>" +
                        $"{dparam.delta:0.000}" +
                        "</B> (as presented in POD summary table) which results in maximization of the likelihood. Convergene of the δ is a proof of Model Convergence.");
                reportBuilder.TableCell_();
                reportBuilder.TableCell("width=`100%`", "&nbsp;");
                reportBuilder.TableCell("with='1%'");
            }

            double akaike = 1;
            // likelihoods is a deferred query, so Any, Max and ToList below each rerun the Select
            // over Iterations. Max throws on an empty sequence, so at least one iteration is
            // needed here.
            var likelihoods = data.Result.Iterations.Select(iter => iter.Likelihood);
            if (likelihoods.Any(l => double.IsNaN(l)))
                akaike = 00;
            else
                akaike = 2.0 * data.DataOptions.ThetaDim - 2.0 * Math.Log(likelihoods.Max());
            // Rescales all likelihoods by one power of ten so that the largest falls in [1, 10),
            // and counter becomes the exponent n shown in the heading.
            double max = likelihoods.Max();
            List<double> likelihoods2 = likelihoods.ToList();
            int counter = 0;
            // Example for a large max: 2500 is divided to 250, 25 and then 2.5, so counter is 3
            // and every value is multiplied by 10^-3. A max from 1 up to below 10 leaves counter
            // at 0, and Pow(10, 0) leaves the values unchanged.
            if (max > 1.0)
            {
                while (max >= 10.0)
                {
                    max /= 10.0;
                    counter++;
                }

                for (int i = 0; i < likelihoods2.Count; i++)
                {
                    likelihoods2[i] = likelihoods2[i] * Math.Pow(10, -counter);
                }
            }
            else
            {
                // Example for a small max: 0.004 becomes 0.04, 0.4 and then 4, so counter 3 is
                // negated to −3 and values are multiplied by 10^3. The max > 0.0 guard prevents an
                // endless loop at zero. A max of exactly 1.0 or of zero or below leaves counter at
                // 0.
                while (max > 0.0 && max < 1.0)
                {
                    max *= 10.0;
                    counter++;
                }

                counter = -counter;
                for (int i = 0; i < likelihoods2.Count; i++)
                {
                    likelihoods2[i] = likelihoods2[i] * Math.Pow(10, -counter);
                }
            }

            // The heading records the exponent and the AIC to two decimals, for example "n= 3 -
            // AIC = 6.00", so a reader can undo the scaling shown on the chart.
            AddPlotDescription(reportBuilder, data,
                "- Likelihood Plot ( × 10<sup>n</sup>), n= " + Convert.ToString(counter) + " - AIC = " +
                $"{akaike:0.00}");
            reportBuilder.InitLikelihootChart(likelihoods2, "Likelihood");
            reportBuilder.ChartToHTML(570, 430);
            if (displayOptions.ShowChartDescription)
                reportBuilder.P("class=`chart_description`",
                    "This graph illustrates the changes of likelihood values vs. calculation iteration numbers. This plot indicates that the value of likelihood is converged to an optimum, maximized value as a result of optimization of the POD parameter models. AIC value is other model parameter which is calculated based on the maximum likelihood value and indicates the model quality fits to the imported data. Lower AIC values indicate a better model fit.  AIC values for different models and their fit quality are presented in the Recommend Model option.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            reportBuilder.TableCell("with='1%'");

            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            reportBuilder.Table_();
        }

        /// <summary>
        /// Plots the source data four ways, â and ln(â) each against a and ln(a), in a 2×2 grid
        /// with R² in each heading.
        /// </summary>
        public static void GenerateRegressionChart(ReportBuilder reportBuilder, AllProcessorData data)
        {
            var displayOptions = data.DisplayOptions;
            var options = data.DataOptions;
            var batch = data.BatchResults;
            string analysisName = data.DisplayOptions.ModelName;
            string datatype = options.Datatype;
            var result = data.Result;
            var dparam = data.Result.DParams;

            // The arrays are sized from SourceData.Count and filled in enumeration order, so index
            // i refers to the same record in each array.
            int numberOfIterations = data.SourceData.Count;
            double[] a_data = new double[numberOfIterations];
            double[] ahat_data = new double[numberOfIterations];
            double[] Amp_data = new double[numberOfIterations];
            double[] lna_data = new double[numberOfIterations];
            double[] lnahat_data = new double[numberOfIterations];
            int counter = 0;
            foreach (var item in data.SourceData)
            {
                Amp_data[counter] = item.Amplitude;
                a_data[counter] = item.ActualSize;
                ahat_data[counter] = item.Amplitude;
                // A zero size maps to 0 instead of Math.Log(0), which is negative infinity. A
                // negative size still yields NaN.
                lna_data[counter] = item.ActualSize == 0 ? 0 : Math.Log(item.ActualSize);
                lnahat_data[counter] = Math.Log(item.Amplitude);
                // Zero amplitudes also map to 0 instead of negative infinity. Nonzero amplitudes
                // keep their logarithm.
                if (item.Amplitude == 0)
                    lnahat_data[counter] = 0;
                else
                    lnahat_data[counter] = Math.Log(item.Amplitude);
                counter++;
            }

            reportBuilder.Table();

            // Writes one complete cell for a given x/y pair: a heading with the value from
            // ESstatsmath.R_Squered and, under NordTest, the bin count, then the regression chart.
            // Its axis titles are "{Datatype}, {a1}" and "Response Amplitude, {a2}".
            Action<double[], double[], string, string> addRegressionPlot = (_x, _y, a1, a2) =>
            {
                reportBuilder.TableCell("width=`1%`");
                var r2 = ESstatsmath.R_Squered(_x, _y);
                string yvsax = a2 + " vs. " + a1;
                string nordTestText = options.NordTest
                    ? " - Nordtest (" + Convert.ToString(options.NumberOfBins) + " Bins)"
                    : "";
                // Example heading with NordTest off and an R² of 0.874: "ln(â) vs. a Regression
                // Plot - R<sup>2</sup> = 0.87".
                reportBuilder.H2(yvsax + " Regression Plot" + nordTestText + " - R<sup>2</sup> = " + $"{r2:0.00}");
                reportBuilder.InitRegressionChart(_x, _y, options.Datatype + ", " + a1,
                    "Response Amplitude, " + a2, 0, 1);
                reportBuilder.ChartToHTML(570, 430);
                reportBuilder.TableCell_();
            };

            // Amp vs a chart
            reportBuilder.TableRow();
            addRegressionPlot(a_data, ahat_data, "a", @"â");
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            // lnAmp vs a chart
            addRegressionPlot(a_data, lnahat_data, @"a", @"ln(â)");
            reportBuilder.TableRow_();

            // Amp vs ln(a) chart
            reportBuilder.TableRow();
            addRegressionPlot(lna_data, ahat_data, @"ln(a)", @"â");
            reportBuilder.TableCell("width=`100%`", "&nbsp;");

            // lnAmp vs ln(a) chart
            addRegressionPlot(lna_data, lnahat_data, @"ln(a)", @"ln(â)");
            reportBuilder.TableRow_();
            reportBuilder.Table_();
        }
    }
}
