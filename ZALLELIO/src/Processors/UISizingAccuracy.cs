/*
 * Builds an HTML sizing-accuracy report from the inherited _ProcessorData list. GenerateReport
 * copies each item's sizes into arrays and derives regression, spread and confidence-band
 * statistics through ESstatsmath. It counts points against the regression band and against ±RMSD
 * and ±2·RMSD bands around the ideal line, then writes two charts and two summary tables through
 * ReportBuilder. ExecuteCalculation does nothing, so all computation runs when the report is
 * built. Toggling either checkbox calls OptionsChanged, which asks Controller to refresh the
 * current processor.
 */
using System;

namespace ZALLELIO.Processors
{
     public class UISizingAccuracy : ProcessorUI
     {
          /// <summary>
          /// Copied from Model.ShowChartDescriptions at the start of every GenerateReport call, and
          /// decides whether an explanatory paragraph is written under each chart. A value set from
          /// outside is overwritten by the next report.
          /// </summary>
          public bool ShowChartDescription;

          private System.ComponentModel.IContainer components;
          private System.Windows.Forms.CheckBox checkBox2;
          private System.Windows.Forms.CheckBox checkBox3;

          public UISizingAccuracy()
          {
               InitializeComponent();
          }

          /// <summary>
          /// Left empty: the statistics are computed afresh inside GenerateReport each time a
          /// report is built and are not kept between calls.
          /// </summary>
          public override void ExecuteCalculation()
          {

          }

          /// <summary>
          /// Requires _ProcessorData to be set, since a null list throws at the Count read. Every
          /// statistic is computed before any HTML is written. The opening and closing
          /// ReportBuilder calls (Table/Table_, TableRow/TableRow_, TableCell/TableCell_) must stay
          /// paired: an outer two-row table holds the two charts in its first row and two nested
          /// summary tables in its second.
          /// </summary>
          public override void GenerateReport(ReportBuilder reportBuilder)
          {
               ShowChartDescription = Model.ShowChartDescriptions;

               //Get Data
               int numberOfDataPoints = _ProcessorData.Count;
               double[] actualIndications = new double[numberOfDataPoints];
               double[] actualSize = new double[numberOfDataPoints];
               double[] inspectionSize = new double[numberOfDataPoints];
               int i = 0;

               foreach (ProcessorDataItem data in _ProcessorData)
               {
                    actualIndications[i] = data.Amplitude;
                    // actualSize receives each item's InspectionSize and inspectionSize receives
                    // its ActualSize. The Actual and Measured rows of the summary table further
                    // down depend on this mapping.
                    actualSize[i] = data.InspectionSize;
                    inspectionSize[i] = data.ActualSize;
                    i++;
               }

               //Get Parameters for StatMath
               string datatype;

               // The label suffix comes from the enum value's name. ActualHeight maps to Height,
               // ActualDepth maps to Depth, and every other value falls back to Length. The suffix
               // keeps its leading space when it is joined into axis titles and headings.
               if (Model.DataType.ToString() == "ActualHeight")
               { datatype = " Height"; }
               else if (Model.DataType.ToString() == "ActualDepth")
               { datatype = " Depth"; }
               else
               { datatype = " Length"; }

               double actualSizeMean = ESstatsmath.Average(actualSize);

               double inspectionSizeMean = ESstatsmath.Average(inspectionSize);

               double actualSizeSTD = ESstatsmath.StdDevSample(actualSize);

               double inspectionSizeSTD = ESstatsmath.StdDevSample(inspectionSize);

               // Slope and intercept are both computed with inspectionSize first and actualSize
               // second. The regression line below is evaluated as intercept + slope ×
               // inspectionSize, so it relies on that same argument order.
               double slope = ESstatsmath.LregressionSlope(inspectionSize, actualSize);

               double intercept = ESstatsmath.LregressionIntercept(inspectionSize, actualSize);

               double r_squared = ESstatsmath.R_Squered(inspectionSize, actualSize); //COD

               // Uses the standard error at the mean of inspectionSize. Gama is a
               // percentage: 95 becomes 0.95 before the inverse normal.
               double confidenceBand = ESstatsmath.Normsinv(Model.Gama / 100.0f) * ESstatsmath.estimatestandarderror(inspectionSize, actualSize, inspectionSizeMean);

               //Get Parameters for Sizing Accuracy Scatter Plot
               double[] regressionLineValue = new double[actualSize.Length];

               // Evaluates the fitted line at each inspectionSize. For example, intercept 0.5 and
               // slope 0.9 give 0.5 + 0.9 × 4 = 4.1 at a point of 4. These values feed both the
               // ERMSD sum and the out-of-band test.
               for (int j = 0; j < actualSize.Length; j++)
               {
                    regressionLineValue[j] = (intercept + (slope * inspectionSize[j]));
               }

               double rmsd = 0.0;

               // Root-mean-square of the paired differences, divided by n and not n − 1.
               // Differences 1, −1 and 2 give (1 + 1 + 4) / 3 = 2, so the RMSD is about 1.414.
               // With no data points the division is 0.0 / 0, so rmsd becomes NaN.
               for (int j = 0; j < actualSize.Length; j++)
               {
                    rmsd = rmsd + Math.Pow(inspectionSize[j] - actualSize[j], 2);
               }

               rmsd = Math.Sqrt(rmsd / actualSize.Length);

               double erms = 0.0;

               // Same root-mean-square form, but each term measures the distance from
               // inspectionSize to the regression line value at that point rather than to
               // actualSize.
               for (int j = 0; j < actualSize.Length; j++)
               {
                    erms = erms + (Math.Pow((inspectionSize[j] - regressionLineValue[j]), 2));
               }

               erms = Math.Sqrt(erms / actualSize.Length);

               // The same inverse-normal factor used for confidenceBand. It is computed once here
               // and reused as the multiplier for every point's band half-width.
               double gammaConfidenceBand = ESstatsmath.Normsinv(Model.Gama / 100.0f);

               double[] confidenceBandY = new double[actualSize.Length];

               // Each point gets its own half-width because the standard error is evaluated at
               // that point's inspectionSize, whereas confidenceBand evaluates it at the mean.
               for (int j = 0; j < actualSize.Length; j++)
               {
                    confidenceBandY[j] = gammaConfidenceBand * (ESstatsmath.estimatestandarderror(inspectionSize, actualSize, inspectionSize[j]));
               }

               // Find number of points out of band
               int out_of_bands = 0;

               // A point counts as out of band only when actualSize lies strictly above regression
               // + half-width or strictly below regression − half-width. A point exactly on a band
               // edge stays inside.
               for (int k = 0; k < inspectionSize.Length; k++)
               {
                    if ((actualSize[k] > (regressionLineValue[k] + confidenceBandY[k])) ||
                        (actualSize[k] < (regressionLineValue[k] - confidenceBandY[k])))
                    {
                         out_of_bands = out_of_bands + 1;
                    }
               }

               //Sizing Accuracy Scatter Parameters
               double boundary1 = rmsd;
               // The scatter bands are centred on the ideal line where actual equals inspection,
               // with half-widths of one and two RMSD.
               double boundary2 = 2 * rmsd;

               int withinBounds_1 = 0;
               int withinBounds_2 = 0;
               int set1_2 = 0;
               int outOfBounds = 0;

               // Both tests use strict inequalities, so a point whose difference equals the
               // boundary falls outside that band. When every pair matches exactly, rmsd is 0, no
               // point passes, and all points are counted out of bounds. When rmsd is NaN, every
               // comparison is false and all counts stay zero.
               for (int k = 0; k < inspectionSize.Length; k++)
               {
                    if ((actualSize[k] < (inspectionSize[k] + boundary1)) &&
                        (actualSize[k] > (inspectionSize[k] - boundary1)))
                    {
                         withinBounds_1 = withinBounds_1 + 1;
                    }

                    if ((actualSize[k] < (inspectionSize[k] + boundary2)) &&
                        (actualSize[k] > (inspectionSize[k] - boundary2)))
                    {
                         withinBounds_2 = withinBounds_2 + 1;
                    }
               }

               // Any point inside ±RMSD is also inside ±2·RMSD, so subtracting gives the points
               // between the two bands. For example, 10 points with 6 inside ±RMSD and 9 inside
               // ±2·RMSD give set1_2 = 3 and outOfBounds = 10 − 9 = 1.
               set1_2 = withinBounds_2 - withinBounds_1;
               outOfBounds = inspectionSize.Length - withinBounds_2;

               //Write To Html
               reportBuilder.Table();
               // First outer row: the regression chart and the scatter chart, each in a 1% cell,
               // so the 100% spacer cell between them takes the remaining width.
               reportBuilder.TableRow();
               reportBuilder.TableCell("width=`1%`");
               reportBuilder.H2("Sizing Accuracy Regression Plot");
               // The chart is set up here and then emitted by the ChartToHTML call that follows.
               // Its axis titles carry the Actual and Measured labels with the data-type suffix.
               reportBuilder.InitRegressionChart(inspectionSize, actualSize, "Actual " + datatype, "Measured " + datatype, 1, 1);
               reportBuilder.ChartToHTML(570, 430);

               if (ShowChartDescription)
               {
                    // The paragraph quotes Model.Gama directly as a percentage, which is the same
                    // value the band calculations divide by 100.
                    reportBuilder.P("class=`chart_description`", "This graph represents a tool for sizing accuracy assessment based on plotting the Measured flaw size (Inspection Data) vs. actual flaw size " +
                                                                 "(truth/Actual Test Data). These data are plotted in blue data points in the graph. The solid red line represents the linear regression fit through " +
                                                                 "the data. The dashed purple lines illustrate the ± " + Convert.ToString(Model.Gama) + "% confidence limit bands based on data's average values. The dashed green " +
                                                                 " lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on data. The black line indicates the ideal sizing curve for the case of size measurements identical to the " +
                                                                 "actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line lying " +
                                                                 "under the black line indicates undersizing of the detected flaws. Similarly the solid black line lying under the solid red line indicates oversizing of the detected flaws.");
               }

               reportBuilder.TableCell_();

               reportBuilder.TableCell("width=`100%`", "&nbsp;"); // empty cell

               reportBuilder.TableCell("width=`1%`");
               reportBuilder.H2("Sizing Accuracy Scatter Plot");
               // The scatter chart receives the same two boundaries used by the counts above, so
               // the drawn bands and the scatter summary table agree.
               reportBuilder.InitSizingAccuracyBands(inspectionSize, actualSize, "Actual " + datatype, "Measured " + datatype, boundary1, boundary2);
               reportBuilder.ChartToHTML(570, 430);

               if (ShowChartDescription)
               {
                    reportBuilder.P("class=`chart_description`", "This graph provides a tool for sizing accuracy assessment based on comparison of the scatter of the flaw size " +
                                                                 "measurements to the actual flaw sizes. Size measurements scatter is analyzed using standard deviation of the size measurement error (deviation of the measured " +
                                                                 "sizes from the actual sizes. The black line represents the ideal sizing curve for the case of size measurements identical to the actual sizes. The green lines " +
                                                                 "illustrate the ± standard deviation of the error or the Root-Mean-Square-Deviation (RSMD) (which is equal to ± " + string.Format("{0:0.00}", boundary1) + " in this case) paralleled lines to the ideal line. The data point " +
                                                                 "lying between the green lines indicate the measurements which their deviation from the ideal measurement is within one standard deviation of the measurement's error. " +
                                                                 "The purple lines illustrate the ± 2 × standard deviation of the error or the Root-Mean-Square-Deviation (RSMD) (which is equal to " + string.Format("{0:0.00}", boundary2) + " in this case) paralleled to the ideal (black line). This " +
                                                                 "graphical illustration shows the scatter of the data points with regard to these lines so that it can be quantified how far off the measurement size is compared to the actual ideal size.");
               }

               reportBuilder.TableCell_();

               reportBuilder.TableRow_();

               //New Row
               reportBuilder.TableRow();

               // Second outer row: two nested tables, each opened with Table and closed with
               // Table_ before its enclosing cell is closed.
               reportBuilder.TableCell("width=`1%`");
               reportBuilder.H2("Sizing Accuracy Regression Summary Table (" + datatype + ")");

               reportBuilder.Table();
               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Regression Slope</B>");
               // Statistics in this table are formatted to three decimals, while counts use a
               // plain {0}.
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", slope);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Regression Intercept</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", intercept);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>R<sup>2</sup></B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", r_squared);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Confidence Band</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", confidenceBand);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Number of Points</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0}", inspectionSize.Length);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Points out of the Confidence Band</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0}", out_of_bands);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               // Rows headed Actual show the inspectionSize statistics, which hold each item's
               // ActualSize. Rows headed Measured show the actualSize statistics, which hold
               // InspectionSize.
               reportBuilder.TableCell("", "<B>Mean (μ) - Actual " + datatype + "</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", inspectionSizeMean);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Std. Dev. (σ) - Actual " + datatype + "</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", inspectionSizeSTD);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Mean (μ) - Measured " + datatype + "</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", actualSizeMean);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Std. Dev. (σ) - Measured " + datatype + "</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", actualSizeSTD);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Root-Mean-Square-Deviation (RMSD)</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", rmsd);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Estimated Root-Mean-Square-Deviation (ERMSD)</B>");
               reportBuilder.TableCell("class='GroupSection'", "{0:0.000}", erms);
               reportBuilder.TableRow_();

               reportBuilder.Table_();

               reportBuilder.TableCell_();

               reportBuilder.TableCell("width=`100%`", "&nbsp;"); // empty cell

               reportBuilder.TableCell("width=`1%`");
               reportBuilder.H2("Sizing Accuracy Scatter Summary Table (" + datatype + ")");

               reportBuilder.Table();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Number of points</B>");
               reportBuilder.TableCell("", "{0}", inspectionSize.Length);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               // Labels print the boundaries to two decimals, while the regression table shows
               // RMSD to three, so the same value can read differently in the two tables.
               reportBuilder.TableCell("", "<B>Number of points within ± " + string.Format("{0:0.00}", boundary1) + " Bound</B>");
               reportBuilder.TableCell("", "{0}", withinBounds_1);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Number of points within ± " + string.Format("{0:0.00}", boundary2) + " Bound</B>");
               reportBuilder.TableCell("", "{0}", withinBounds_2);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Number of points within ± " + string.Format("{0:0.00}", boundary1) + " and ±" + string.Format("{0:0.00}", boundary2) + " " + "Bounds</B>");
               reportBuilder.TableCell("", "{0}", set1_2);
               reportBuilder.TableRow_();

               reportBuilder.TableRow("class='RowSection2'");
               reportBuilder.TableCell("", "<B>Number of points outside ± " + string.Format("{0:0.00}", boundary2) + " Bound</B>");
               reportBuilder.TableCell("", "{0}", outOfBounds);
               reportBuilder.TableRow_();

               reportBuilder.Table_();

               reportBuilder.TableCell_();

               // Closes the second outer row, then the outer table opened before the first chart.
               reportBuilder.TableRow_();
               reportBuilder.Table_();
          }

          /// <summary>
          /// Wired by InitializeComponent to the CheckedChanged event of both checkboxes. It passes
          /// false to Controller.RefreshCurrentProcessor and does not read either checkbox itself.
          /// </summary>
          private void OptionsChanged(object sender, EventArgs e)
          {
               Controller.RefreshCurrentProcessor(false);
          }

          /// <summary>
          /// Disposes the components container only during explicit disposal and only when it is
          /// non-null, then always hands on to the base control's Dispose.
          /// </summary>
          protected override void Dispose(bool disposing)
          {
               if (disposing && (components != null))
               {
                    components.Dispose();
               }
               base.Dispose(disposing);
          }

          #region Component Designer generated code

          /// <summary> 
          /// Required method for Designer support - do not modify 
          /// the contents of this method with the code editor.
          /// </summary>
          private void InitializeComponent()
          {
               this.checkBox2 = new System.Windows.Forms.CheckBox();
               this.checkBox3 = new System.Windows.Forms.CheckBox();
               this.SuspendLayout();
               // 
               // checkBox2
               // 
               this.checkBox2.AutoSize = true;
               this.checkBox2.Location = new System.Drawing.Point(0, 0);
               this.checkBox2.Name = "checkBox2";
               this.checkBox2.Size = new System.Drawing.Size(104, 24);
               this.checkBox2.TabIndex = 0;
               this.checkBox2.Text = "Polynomial Calibration Curve";
               this.checkBox2.UseVisualStyleBackColor = true;
               this.checkBox2.CheckedChanged += new System.EventHandler(this.OptionsChanged);
               // 
               // checkBox3
               // 
               this.checkBox3.AutoSize = true;
               this.checkBox3.Location = new System.Drawing.Point(0, 0);
               this.checkBox3.Name = "checkBox3";
               this.checkBox3.Size = new System.Drawing.Size(104, 24);
               this.checkBox3.TabIndex = 0;
               this.checkBox3.Text = "Power Calibration Curve";
               this.checkBox3.UseVisualStyleBackColor = true;
               this.checkBox3.CheckedChanged += new System.EventHandler(this.OptionsChanged);
               // 
               // UISizingAccuracy
               // 
               this.Name = "UISizingAccuracy";
               this.Size = new System.Drawing.Size(282, 538);
               this.ResumeLayout(false);

          }

          #endregion
     }
}
