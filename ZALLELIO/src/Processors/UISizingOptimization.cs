/*
 * Builds an HTML report that fits curves mapping amplitude to measured size from the processor's
 * data points, then adjusts one coefficient of each curve so that measured sizes track actual
 * sizes more closely. GenerateReport copies amplitude, inspection size and actual size out of
 * _ProcessorData and fits three curves of inspection size on amplitude: a linear one, a
 * second-degree polynomial and a power curve. For each curve it searches a grid of candidate
 * values for the slope, the quadratic coefficient or the exponent. Each fit section is written to
 * the ReportBuilder only when its checkbox is checked, and so is a summary that compares the three
 * adjusted estimates against actual size. All the calculations run before and outside those
 * checks, so the summary always has all three adjusted estimates, and any checkbox change goes
 * through OptionsChanged to the controller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace ZALLELIO.Processors
{
    public partial class UISizingOptimization : ProcessorUI
    {
        /// <summary>
        /// Public flag that every chart and table in GenerateReport checks before adding an
        /// explanatory paragraph. It is overwritten from Model.ShowChartDescriptions at the start
        /// of each report, so a value set from outside does not carry over into the next report.
        /// </summary>
        public bool ShowchartDescription = false;

        public UISizingOptimization()
            : base()
        { 
            // Creates the checkboxes and hooks their CheckedChanged events to OptionsChanged.
            // GenerateReport reads chklinear, chkpoly, chkexp and chksummary, so this must run
            // before any report is built.
            InitializeComponent();
        }
        
        /// <summary>
        /// Left empty because the fits are computed inside GenerateReport each time the report is
        /// built, so there is no separate calculation pass to run here.
        /// </summary>
        public override void ExecuteCalculation()
        {
        }

        /// <summary>
        /// Computes all three fits and their adjusted versions in one pass, then writes the checked
        /// sections in a fixed order: linear, polynomial, power, summary. Each section is its own
        /// table, opened with Table() and closed with Table_(), so a section can be switched off
        /// without unbalancing the rest of the output. If there are no data items, Amp.Min() throws
        /// InvalidOperationException from LINQ before any report output is written.
        /// </summary>
        public override void GenerateReport(ReportBuilder reportBuilder)
        {
            // Refreshed on every call so that the description paragraphs follow the current model
            // setting.
            ShowchartDescription = Model.ShowChartDescriptions;
            // The three arrays are parallel: index u holds one data item's amplitude, inspection
            // size and actual size. Every later loop relies on that pairing, and the charts label
            // inspection size as Measured.
            int ndata =_ProcessorData.Count;
            double[] Amp = new double[ndata];
            double[] Inspsize= new double[ndata];
            double[] Actsize = new double[ndata];
            int u = 0;
            // Copies each item in enumeration order into the parallel arrays, advancing u by one
            // per item.
            foreach (ProcessorDataItem myData in _ProcessorData)
            {
                Amp[u] = myData.Amplitude;
                Inspsize[u] = myData.InspectionSize;
                Actsize[u] = myData.ActualSize;
                u = u + 1;
            }
            string Unit = "";
            // The leading space in each label lets it be appended directly after words such as
            // Measured or Actual in headings, axis titles and descriptions. The data type is
            // compared by its ToString() text, and any type other than ActualHeight or ActualDepth
            // falls back to Length.
            if (Model.DataType.ToString() == "ActualHeight")
            {
                Unit = " Height";
            }
            else if (Model.DataType.ToString() == "ActualDepth")
            {
                Unit = " Depth";
            }
            else
            {
                Unit = " Length";
            }
            // Amplitude points for the five-point calibration tables. Those tables read range[0]
            // through range[4], so this array must hold at least five values between the smallest
            // and largest amplitude.
            double[] range = ESstatsmath.Intervalarray(Amp.Min(), Amp.Max(), 4);
            // Finer amplitude grid over the same span, used only to draw the fitted curves as
            // lines on the response charts.
            double[] range_inter = ESstatsmath.Intervalarray(Amp.Min(), Amp.Max(), 10);
            //Linear Fit
            double LinearSlope = ESstatsmath.LregressionSlope(Amp, Inspsize);
            // Least-squares line of inspection size on amplitude. Its intercept is kept fixed
            // later, when only the slope is adjusted.
            double LinearIntercept = ESstatsmath.LregressionIntercept(Amp, Inspsize);
            double[] LinearEstimate = new double[Inspsize.Length];

            for (int i = 0; i < Inspsize.Length; i++)
            {
                // Measured size predicted by the linear fit at each data point, kept parallel to
                // Actsize for the accuracy regression.
                LinearEstimate[i] = LinearIntercept + LinearSlope * Amp[i];
            }

            // Sizing Curve
            double[] Sizing_Curve = new double[range_inter.Length];
            for (int i = 0; i < range_inter.Length; i++)
            {
                // The same linear fit evaluated on the fine grid, giving the red curve of the
                // first response chart.
                Sizing_Curve[i] = LinearSlope * range_inter[i] + LinearIntercept;
            }

            // Sizing accuracy
            double slope = ESstatsmath.LregressionSlope(LinearEstimate, Actsize);
            // Second regression, of actual size on the linear estimates. It relates the estimated
            // sizes to the true sizes, and its residuals feed the slope search below.
            double intercept = ESstatsmath.LregressionIntercept(LinearEstimate, Actsize);
            double[] estimated = new double[Inspsize.Length];
            for (int i = 0; i < Inspsize.Length; i++)
            {
                // Actual size predicted from each linear estimate by that second line.
                estimated[i] = intercept + slope * LinearEstimate[i];
            }

            double[] residuals = new double[estimated.Length];
            for (int i = 0; i < estimated.Length; i++)
            {
                // Absolute residuals of the second regression. Only their minimum is used, as a
                // common amount subtracted from every candidate gap below.
                residuals[i] = Math.Abs(Actsize[i] - estimated[i]);
            }

            // These accumulate centred sums over the data. numer is the sum of squared amplitude
            // deviations and denom the sum of cross deviations of amplitude and actual size, so
            // denom / numer is the least-squares slope of actual size on amplitude. If every
            // amplitude is equal, both sums stay 0 and the later double division 0/0 yields NaN
            // instead of throwing.
            double numer = 0.0;
            double denom = 0.0;
            double denomex = 0.0;
            for (int i = 0; i < Amp.Length; i++)
            {
                // The averages are taken over the whole arrays, so each term is a deviation from
                // the overall mean.
                numer = numer + Math.Pow(Amp[i] - ESstatsmath.Average(Amp), 2.0);
                denom = denom + (Amp[i] - ESstatsmath.Average(Amp)) * (Actsize[i] - ESstatsmath.Average(Actsize));
                denomex = denomex + Math.Pow(Actsize[i] - ESstatsmath.Average(Actsize), 2.0);
            }
            //creat the limits of regression fit these values are between 0.25 to 2 times the slope
            double[] shifti = ESstatsmath.Intervalarray(0.25 * LinearSlope, 2.0 * LinearSlope, 40);
            // For each candidate slope, SizingaccL and SizingaccU store a gap at the smallest and
            // at the largest amplitude. The gap is between the candidate line, which keeps
            // LinearIntercept, and the line of actual size on amplitude, mean actual +
            // (denom/numer)(x - mean amplitude).
            double[] SizingaccL = new double[shifti.Length];
            double[] SizingaccU = new double[shifti.Length];
            for (int i = 0; i < shifti.Length; i++)
            {
                // Example: take Amp.Min() = 1, mean amplitude 3, mean actual size 5, denom/numer =
                // 2 and LinearIntercept = 0. The actual-size line gives 5 + 2(1 - 3) = 1 at the
                // low end, so a candidate slope s yields s·1 + 0 - 1 = s - 1, and the candidate
                // nearest 1 has the smallest gap.
                SizingaccL[i] = shifti[i] * Amp.Min() + LinearIntercept - ESstatsmath.Average(Actsize) - (denom / (numer)) * (Amp.Min() - ESstatsmath.Average(Amp));
                SizingaccU[i] = shifti[i] * Amp.Max() + LinearIntercept - ESstatsmath.Average(Actsize) - (denom / (numer)) * (Amp.Max() - ESstatsmath.Average(Amp));
            }
            double[] offL = new double[shifti.Length];
            double[] offU = new double[shifti.Length];
            for (int i = 0; i < shifti.Length; i++)
            {
                // Every candidate has the same smallest residual subtracted. That shifts all
                // offsets by one amount but does not change which candidate has the smallest
                // offset.
                offL[i] = Math.Abs(SizingaccL[i]) - residuals.Min();
                offU[i] = Math.Abs(SizingaccU[i]) - residuals.Min();
            }

            // The loop overwrites the index whenever a value equals the minimum, so if several
            // candidates tie, the last one in shifti wins. The low end and the high end are chosen
            // independently.
            int ind1 = 0;
            int ind2 = 0;
            for (int i = 0; i < shifti.Length; i++)
            {
                if (offL[i] == offL.Min())
                {
                    ind1 = i;
                }
                if (offU[i] == offU.Min())
                {
                    ind2 = i;
                }
            }
            // The adjusted slope is the midpoint of the best candidate for the low-amplitude end
            // and the best for the high-amplitude end; for example, picks of 0.8 and 1.2 give 1.0.
            // The intercept is left unchanged.
            double newslope = 0.5 * (shifti[ind1] + shifti[ind2]);

            double[] newlinear = new double[Amp.Length];
            for (int i = 0; i < Amp.Length; i++)
            {
                // Measured size at each data point from the adjusted line. The optimized accuracy
                // chart and the summary both use it, which is why it is computed even when
                // chklinear is unchecked.
                newlinear[i] = newslope * Amp[i] + LinearIntercept;
            }
            double[] newlinear_inter = new double[range_inter.Length];
            for (int i = 0; i < range_inter.Length; i++)
            {
                // The adjusted line on the fine grid, drawn as the red curve of the optimized
                // response chart.
                newlinear_inter[i] = newslope * range_inter[i] + LinearIntercept;
            }

            //Linear Calibration Curve
            if (chklinear.Checked)
            {
            // Two-column layout: each TableRow holds a chart cell, a full-width spacer cell and a
            // second chart cell. Every opening call is closed by its underscore-suffixed partner
            // before Table_() ends the section, and that pairing must stay balanced if cells are
            // added or removed.
            reportBuilder.Table();
            reportBuilder.TableRow();
            reportBuilder.TableCell(@"with='1%'");

            reportBuilder.H2("Linear Least Squares Sizing Curve");
            //create Response Chart
            reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, Sizing_Curve, "Instrument Response", "Measured "+Unit, Unit, "Linear");
            // Outputs the chart set up by the preceding InitResponseChart call, at 570 by 430.
            // Every chart in this method follows the same order: an Init call, then ChartToHTML,
            // before the next chart is configured.
            reportBuilder.ChartToHTML(570, 430); 
            // The description is optional text inside the open cell, so leaving it out does not
            // change the table structure.
            if(ShowchartDescription)
            {
                reportBuilder.P("class=`chart_description`", "In this graph, Measured "+Unit+" is plotted vs. Instrument Response (which can be amplitude) in blue data points.  The red line illustrates the best linear least squares regression fit based on the data.");
            }

            reportBuilder.TableCell_();
            
            // A spacer cell whose content is passed in the same call. No TableCell_() follows it,
            // unlike the cells opened with only an attribute string.
            reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
            reportBuilder.TableCell(@"with='1%'");
            reportBuilder.H2("Sizing Accuracy Curve Based on Linear Sizing Curve");

            //create Regression Chart
            reportBuilder.InitRegressionChart(LinearEstimate, Actsize, "Measured " +Unit, "Actual "+Unit, 1, 0);
            // Accuracy chart: actual size against the unadjusted linear estimates.
            reportBuilder.ChartToHTML(570, 430);
            if (ShowchartDescription)
            {
                reportBuilder.P("class=`chart_description`", "In this graph Actual "+Unit+ " is plotted vs. Measured" + Unit + ", estimated using the linear least squares sizing curve (blue data points). The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points.  The dashed green lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly the solid black line lying under the solid red line indicates oversizing of the detected flaws.");
            }
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            // The second row pairs the adjusted response curve with the accuracy chart of the
            // adjusted estimates.
            reportBuilder.TableRow();
            reportBuilder.TableCell(@"with='1%'");
            reportBuilder.H2("Optimized Linear Sizing Curve");

            //create Response CHart
            reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, newlinear_inter, "Instrument Response", "Measured "+Unit, Unit, "Linear");
            // Same data points as the first response chart but with the adjusted curve
            // newlinear_inter, so the two can be compared side by side.
            reportBuilder.ChartToHTML(570, 430);
            if (ShowchartDescription)
            {
                reportBuilder.P("class=`chart_description`", "In this graph Measured " + Unit + " is plotted vs. Instrument response in blue data points. The red line represents an <B>optimized</B> linear fit with the goal of providing special Measured " + Unit + " estimation so that the Measured " + Unit + " estimations more closely match the Actual " + Unit + " to minimize the undersizing or over sizing magnitude as seen in Sizing Accuracy Curve Based on Linear Sizing Curve through the comparison of the ideal fit (solid black line) and initial linear least squares regression fit.");
            }
            reportBuilder.TableCell_();
            reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
            reportBuilder.TableCell(@"with='1%'");
            reportBuilder.H2("Optimized Sizing Accuracy Curve Based on Optimized Linear Sizing Curve");

            //create Regression Chart
            reportBuilder.InitRegressionChart(newlinear, Actsize, "Measured " + Unit, "Actual "+Unit, 1, 0);
            // Accuracy chart: actual size against the estimates from the adjusted line.
            reportBuilder.ChartToHTML(570, 430);
            if (ShowchartDescription)
            {
                reportBuilder.P("class=`chart_description`", "In this graph Actual " + Unit + " is plotted vs. Measured " + Unit + " estimated using the <B>optimized</B> linear least squares sizing curve in the blue data points. The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points.  The dashed green lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly the solid black line under the solid red line indicates oversizing of the detected flaws. Improvement in under sizing or over sizing may be expected from the optimized linear fit as compared with initial comparison. ");
            }
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            // The third row holds the calibration table in its first cell and an empty second
            // cell.
            reportBuilder.TableRow();

            reportBuilder.TableCell(@"with='1%'");
            reportBuilder.H2("Optimized Linear Calibration Curve Input Data");
            // The equation uses the adjusted slope with the original intercept, both to three
            // decimals, matching the values tabulated below it.
            reportBuilder.P("<B>Linear: Measured " + Unit + " = " + string.Format("{0:0.000}", newslope) + " × Instrument Response + " + string.Format("{0:0.000}", LinearIntercept) + "</B>");
            reportBuilder.Table();
            reportBuilder.TableRow("class='HeaderSection3'");
            reportBuilder.TableCell("", "<B>Linear Curve Fit</B>");
            reportBuilder.TableCell("", "<B>Point 1</B>");
            reportBuilder.TableCell("", "<B>Point 2</B>");
            reportBuilder.TableCell("", "<B>Point 3</B>");
            reportBuilder.TableCell("", "<B>Point 4</B>");
            reportBuilder.TableCell("", "<B>Point 5</B>");
            reportBuilder.TableRow_();
            reportBuilder.TableRow("class='RowSection3'");
            reportBuilder.TableCell("", "<B>Instrument Response</B>");
            // Five instrument-response points read from range.
            reportBuilder.TableCell("", "{0:0.00}", range[0]);
            reportBuilder.TableCell("", "{0:0.00}", range[1]);
            reportBuilder.TableCell("", "{0:0.00}", range[2]);
            reportBuilder.TableCell("", "{0:0.00}", range[3]);
            reportBuilder.TableCell("", "{0:0.00}", range[4]);
            reportBuilder.TableRow_();
            reportBuilder.TableRow("class='RowSection3'");
            reportBuilder.TableCell("", "<B>Measured "+Unit+"</B>");
            // Each measured value is the adjusted line at the response above it; for example,
            // slope 1.5, intercept 0.2 and response 2 give 3.2.
            reportBuilder.TableCell("", "{0:0.00}", (newslope * range[0] + LinearIntercept ));
            reportBuilder.TableCell("", "{0:0.00}", (newslope * range[1] + LinearIntercept));
            reportBuilder.TableCell("", "{0:0.000}", (newslope * range[2] + LinearIntercept));
            reportBuilder.TableCell("", "{0:0.000}", (newslope * range[3] + LinearIntercept));
            reportBuilder.TableCell("", "{0:0.000}", (newslope * range[4] + LinearIntercept));
            reportBuilder.TableRow_();
            reportBuilder.Table_();

            if (ShowchartDescription)
            {
                reportBuilder.P("class=`chart_description`", "This table provides a list of Instrument Response and Measured " + Unit + " values to be used by the user to import in the NDT instrument as an optimized linear calibration curve. The optimized linear equation is also provided on the top of the graph.");
            }

            // Closes the table cell, adds a spacer and an empty cell, then closes the row and the
            // section table, so the next section starts at top level.
            reportBuilder.TableCell_();
                reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
            reportBuilder.TableCell(@"with='1%'");
         

            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            reportBuilder.Table_();
            } 
                // polynomial Fit
                double[,] XTX = new double[3, 3];

                // Second-degree least-squares fit by the normal equations. N and the sums of
                // amplitude powers up to the fourth fill the symmetric 3 by 3 matrix XTX.
                double N = Amp.Length;
                double XS = 0.00;
                double XS2 = 0.00;
                double XS3 = 0.00;
                double XS4 = 0.00;
                   // One pass accumulates the sums of x, x², x³ and x⁴ over all amplitudes.
                   for (int i = 0; i < Amp.Length; i++)
                    {
                        XS = XS + Amp[i];
                        XS2 = XS2 + Math.Pow(Amp[i], 2.0);
                        XS3 = XS3 + Math.Pow(Amp[i], 3.0);
                        XS4 = XS4 + Math.Pow(Amp[i], 4.0);
                    }

                   // Row k, column m holds the sum of x^(k+m), so the symmetric entries are copied
                   // rather than recomputed. For example, amplitudes 1 and 2 give N = 2, XS = 3,
                   // XS2 = 5, XS3 = 9 and XS4 = 17.
                   XTX[0, 0] = N;
                    XTX[0, 1] = XS;
                    XTX[0, 2] = XS2;
                    XTX[1, 0] = XTX[0, 1];
                    XTX[1, 1] = XTX[0, 2];
                    XTX[1, 2] = XS3;
                    XTX[2, 0] = XTX[0, 2];
                    XTX[2, 1] = XTX[1, 2];
                    XTX[2, 2] = XS4;

                    double[] B = new double[3];
                    double[] DATA = new double[3];

                    double SXY1 = 0.00;
                    double SXY2 = 0.00;
                    double SXY3 = 0.00;
                    // Right-hand side of the normal equations: the sums of y, x·y and x²·y, where
                    // y is the inspection size.
                    for (int i = 0; i < Amp.Length; i++)
                    {
                        SXY1 = SXY1 + Inspsize[i];
                        SXY2 = SXY2 + Amp[i] * Inspsize[i];
                        SXY3 = SXY3 + Math.Pow(Amp[i], 2.0) * Inspsize[i];
                    }

                    DATA[0] = SXY1;
                    DATA[1] = SXY2;
                    DATA[2] = SXY3;

                    double[,] INVXTX = new double[3, 3];
                    
                                       // The returned array is used as the inverse of XTX.
                                       // Multiplying it by DATA gives the coefficients of measured
                                       // size = B[0] + B[1]x + B[2]x².
                                       INVXTX = ESstatsmath.InverseFisherthree(XTX);
                    // Explicit 3 by 3 matrix-vector product, one row per coefficient: constant,
                    // linear, quadratic.
                    B[0] = ((INVXTX[0, 0] * DATA[0] + INVXTX[0, 1] * (DATA[1]) + INVXTX[0, 2] * (DATA[2])));
                    B[1] = ((INVXTX[1, 0] * DATA[0] + INVXTX[1, 1] * (DATA[1]) + INVXTX[1, 2] * (DATA[2])));
                    B[2] = ((INVXTX[2, 0] * DATA[0] + INVXTX[2, 1] * (DATA[1]) + INVXTX[2, 2] * (DATA[2])));

                    double[] Calibpolynomial = new double[range_inter.Length];
                    for (int i = 0; i < range_inter.Length; i++)
                    {
                        // The unadjusted quadratic on the fine grid, for the first polynomial
                        // response chart.
                        Calibpolynomial[i] = B[0] + B[1] * (range_inter[i]) + B[2] * (Math.Pow(range_inter[i], 2.0));
                    }

                    double[] estimatedpoly = new double[Actsize.Length];
                    for (int i = 0; i < Actsize.Length; i++)
                    {
                        // Quadratic estimate at each data point, parallel to Actsize.
                        estimatedpoly[i] = B[0] + B[1] * (Amp[i]) + B[2] * (Math.Pow(Amp[i], 2.0));
                    }

                    // Regression of actual size on the polynomial estimates. As in the linear
                    // case, its absolute residuals supply the common amount subtracted in the
                    // candidate search.
                    double slope2 = ESstatsmath.LregressionSlope(estimatedpoly, Actsize);
                    double intercept2 = ESstatsmath.LregressionIntercept(estimatedpoly, Actsize);
                    double[] estimated2 = new double[estimatedpoly.Length];
                    for (int i = 0; i < estimatedpoly.Length; i++)
                    {
                        estimated2[i] = intercept2 + slope2 * estimatedpoly[i];
                    }

                    double[] residuals2 = new double[estimated2.Length];
                    for (int i = 0; i < estimated2.Length; i++)
                    {
                        residuals2[i] = Math.Abs(Actsize[i] - estimated2[i]);
                    }

                    //creat the limits of regression fit these values are between 0.25xB(2)  to  2xB(2)

                    double[] shifti2 = new double[40];
                    // Candidate quadratic coefficients span a quarter to twice B[2]. For a
                    // negative B[2] the arguments are swapped so that the first is the smaller;
                    // for example, B[2] = -0.4 passes -0.8 and then -0.1. If B[2] is 0, both
                    // bounds are 0.
                    if (B[2] < 0)
                    {
                        shifti2 = ESstatsmath.Intervalarray(2 * B[2], 0.25 * B[2], 40);
                    }
                    else
                    {
                        shifti2 = ESstatsmath.Intervalarray(0.25 * B[2], 2 * B[2], 40);
                    }

                    double[] SizingaccL2 = new double[shifti2.Length];
                    double[] SizingaccU2 = new double[shifti2.Length];
                    double[] estimatedamp = new double[Amp.Length];
                    // For each candidate only the quadratic term changes, while B[0] and B[1] are
                    // kept. estimatedamp is reused and fully overwritten on every pass.
                    for (int j = 0; j < shifti2.Length; j++)
                    {
                        for (int i = 0; i < Amp.Length; i++)
                        {
                            estimatedamp[i] = shifti2[j] * (Math.Pow(Amp[i], 2.0)) + B[1] * Amp[i] + B[0];
                        }

                        // Mean of the candidate estimates, computed once per candidate.
                        double avestim = ESstatsmath.Average(estimatedamp);
                        double nume = 0.0;
                        double denome = 0.0;
                        for (int i = 0; i < Amp.Length; i++)
                        {
                            // nume is the sum of squared deviations of the candidate estimates and
                            // denome their cross sum with actual size, so denome / nume is the
                            // slope of actual size regressed on the candidate estimates. If all
                            // estimates are equal, both sums are 0 and the ratio is NaN.
                            nume = nume + Math.Pow(((estimatedamp[i]) - (avestim)), 2.0);
                            denome = denome + ((estimatedamp[i]) - (avestim)) * (Actsize[i] - ESstatsmath.Average(Actsize));
                        }
                        // Gap between the candidate estimate and the actual-size regression line,
                        // taken at the smallest estimate (L) and at the largest (U). For example,
                        // with smallest estimate 2, mean estimate 4, mean actual size 5 and
                        // denome/nume = 1, the line gives 5 + 1(2 - 4) = 3, so the gap is 2 - 3 =
                        // -1.
                        SizingaccL2[j] = estimatedamp.Min() - ESstatsmath.Average(Actsize) - (denome / (nume)) * (estimatedamp.Min() - (avestim));
                        SizingaccU2[j] = estimatedamp.Max() - ESstatsmath.Average(Actsize) - (denome / (nume)) * (estimatedamp.Max() - (avestim));
                    }

                    double[] offL2 = new double[shifti2.Length];
                    double[] offU2 = new double[shifti2.Length];

                    for (int i = 0; i < shifti2.Length; i++)
                    {
                        // The same common amount as in the linear search is subtracted, so the
                        // ranking of candidates comes from the absolute gaps alone.
                        offL2[i] = Math.Abs(SizingaccL2[i]) - residuals2.Min();
                        offU2[i] = Math.Abs(SizingaccU2[i]) - residuals2.Min();
                    }

                    int ind2L = 0;
                    int ind2U = 0;

                    for (int i = 0; i < shifti2.Length; i++)
                    {

                        // On ties, the last index equal to the minimum wins, separately for each
                        // end.
                        if (offL2[i] == offL2.Min())
                        {
                            ind2L = i;
                        }

                        if (offU2[i] == offU2.Min())
                        {
                            ind2U = i;
                        }
                    }

                    // The adjusted quadratic coefficient is the midpoint of the two picks for the
                    // two ends. The constant and linear coefficients stay as fitted.
                    double newpoly =0.5*(shifti2[ind2L] + shifti2[ind2U]);
                    double[] optCalibpolynomial = new double[range_inter.Length];

                    for (int i = 0; i < range_inter.Length; i++)
                    {
                        // The adjusted quadratic on the fine grid, for the optimized polynomial
                        // response chart.
                        optCalibpolynomial[i] = newpoly * Math.Pow(range_inter[i], 2.0) + B[1] * (range_inter[i]) + B[0];
                    }

                    double[] NewpolyEst = new double[Inspsize.Length];

                    for (int i = 0; i < Inspsize.Length; i++)
                    {
                        // The adjusted quadratic at each data point. It is plotted against actual
                        // size and also passed to the summary, so it is computed even when chkpoly
                        // is unchecked.
                        NewpolyEst[i] = newpoly * (Math.Pow(Amp[i], 2.0)) + B[1] * Amp[i] + B[0];
                    }

                    for (int i = 0; i < Actsize.Length; i++)
                    {
                        estimatedpoly[i] = B[0] + B[1] * (Amp[i]) + B[2] * (Math.Pow(Amp[i], 2.0));
                    }
                    // The polynomial section follows the same layout as the linear section: two
                    // chart rows, then the calibration table.
                    if (chkpoly.Checked)
                    {
                //charts
                        reportBuilder.Table();
                        reportBuilder.TableRow();
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Polynomial Least Squares Sizing Curve");

                        //create Response Chart

                        reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, Calibpolynomial, "Instrument Response", "Measured "+Unit, Unit, "Polynomial");
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph Measured " + Unit + " is plotted vs. Instrument Response (which can be amplitude) in blue data points.  The red line illustrates the best polynomial (second degree) least squares regression fit based on the data.");
                        }
                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Sizing Accuracy Curve Based on Polynomial Sizing Curve");

                        //create Regression Chart
                        reportBuilder.InitRegressionChart(estimatedpoly, Actsize, "Measured "+Unit, "Actual "+Unit, 1, 0);
                        // Accuracy chart: actual size against the unadjusted quadratic estimates.
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph Actual " + Unit + " is plotted vs. Measured " + Unit + ", estimated using the polynomial least squares sizing curve in the blue data points. The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points.  The dashed green lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly the solid black line under the solid red line indicates oversizing of the detected flaws.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow();
                        reportBuilder.TableCell(@"with='1%'");

                        //create Response Chart amplitude
                        reportBuilder.H2("Optimized Polynomial Sizing Curve");

                        // Same data points, with the adjusted quadratic drawn as the curve.
                        reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, optCalibpolynomial, "Instrument Response", "Measured "+Unit, Unit, "Polynomial");
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Measured " + Unit + " is plotted vs. Instrument response in blue data points. The red line represents an <B>optimized</B> polynomial fit with the goal of providing special Measured " + Unit + " estimation so that the Measured " + Unit + " estimations more closely match the Actual " + Unit + " to minimize the undersizing or over sizing magnitude as seen in Sizing Accuracy Curve Based on Polynomial Sizing Curve through the comparison of the ideal fit (solid black line) and initial linear least squares regression fit.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Optimized Sizing Accuracy Curve Based on the Optimized Polynomial Sizing Curve");

                        //create Regression Chart
                        reportBuilder.InitRegressionChart(NewpolyEst, Actsize, "Measured "+Unit, "Actual "+Unit, 1, 0);
                        // Accuracy chart: actual size against the adjusted quadratic estimates.
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Actual " + Unit + " is plotted vs. Measured " + Unit + ", estimated through the <B>optimized</B> polynomial least squares sizing curve in the blue data points. The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points. The dashed green lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly the solid black line under the solid red line indicates oversizing of the detected flaws. Improvement in under sizing or over sizing may be expected from the optimized linear fit as compared with initial comparison. ");
                        }
                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow();

                        reportBuilder.TableCell(@"with='1%'");
                        reportBuilder.H2("Optimized Polynomial Calibration Curve Input Data ");
                        // The equation shows the adjusted quadratic coefficient with the original
                        // linear and constant terms, each to three decimals.
                        reportBuilder.P("<B>Polynomial: Measured" + Unit + " = " + string.Format("{0:0.000}", newpoly) + " × (Instrument Response)<sup>2</sup> + " + string.Format("{0:0.000}", B[1]) + "× (Instrument Response) + " + string.Format("{0:0.000}", B[0]) + "</B>");
                        reportBuilder.Table();
                        reportBuilder.TableRow("class='HeaderSection3'");
                        reportBuilder.TableCell("", "<B>Polynomial Curve Fit</B>");
                        reportBuilder.TableCell("", "<B>Point 1</B>");
                        reportBuilder.TableCell("", "<B>Point 2</B>");
                        reportBuilder.TableCell("", "<B>Point 3</B>");
                        reportBuilder.TableCell("", "<B>Point 4</B>");
                        reportBuilder.TableCell("", "<B>Point 5</B>");
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow("class='RowSection3'");
                        reportBuilder.TableCell("", "<B>Instrument Response</B>");
                        reportBuilder.TableCell("", "{0:0.00}", range[0]);
                        reportBuilder.TableCell("", "{0:0.00}", range[1]);
                        reportBuilder.TableCell("", "{0:0.00}", range[2]);
                        reportBuilder.TableCell("", "{0:0.00}", range[3]);
                        reportBuilder.TableCell("", "{0:0.00}", range[4]);
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow("class='RowSection3'");
                        reportBuilder.TableCell("", "<B>Measured " + Unit + "</B>");
                        // Each measured value evaluates the adjusted quadratic at the tabulated
                        // response; for example, newpoly 0.1, B[1] 1 and B[0] 0.5 at response 2
                        // give 0.4 + 2 + 0.5 = 2.9.
                        reportBuilder.TableCell("", "{0:0.00}", (newpoly * (Math.Pow(range[0], 2.0)) + B[1] * range[0] + B[0]));
                        reportBuilder.TableCell("", "{0:0.00}", (newpoly * (Math.Pow(range[1], 2.0)) + B[1] * range[1] + B[0]));
                        reportBuilder.TableCell("", "{0:0.000}", (newpoly * (Math.Pow(range[2], 2.0)) + B[1] * range[2] + B[0]));
                        reportBuilder.TableCell("", "{0:0.000}", (newpoly * (Math.Pow(range[3], 2.0)) + B[1] * range[3] + B[0]));
                        reportBuilder.TableCell("", "{0:0.000}", (newpoly * (Math.Pow(range[4], 2.0)) + B[1] * range[4] + B[0]));
                        reportBuilder.TableRow_();
                        reportBuilder.Table_();


                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "This table provides a list of Instrument Response and Measured " + Unit + " values to be used by the user to import in the NDT instrument as an optimized polynomial calibration curve. The optimized polynomial equation is also provided on the top of the graph.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");


                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.Table_();
                    }
                    //**power Fit

                    double[] InspsizeExp = new double[Inspsize.Length];
                    // The power fit is done as a straight line in log-log space: log(size) =
                    // log(multiplier) + exponent·log(amplitude).
                    double[] AmpExp = new double[Amp.Length];
                    // power fit
                    for (int i = 0; i < Inspsize.Length; i++)
                    {
                        // Math.Log returns negative infinity for 0 and NaN for negative input, so
                        // any zero or negative size or amplitude carries those values into the
                        // fit.
                        InspsizeExp[i] = Math.Log(Inspsize[i]);
                        AmpExp[i] = Math.Log(Amp[i]);
                    }

                    // The intercept of the log-log line, exponentiated, becomes the multiplier of
                    // the power curve; for example, an intercept of 0.693 gives about 2.0.
                    double slopeExp = ESstatsmath.LregressionIntercept(AmpExp, InspsizeExp);
                    slopeExp = Math.Exp(slopeExp);
                    // The log-log slope is stored here and used as the exponent in every power
                    // evaluation below.
                    double interceptExp = ESstatsmath.LregressionSlope(AmpExp, InspsizeExp);

                    double[] EstimatedStdExp = new double[Amp.Length];
                    for (int i = 0; i < Amp.Length; i++)
                    {
                        // Power-curve estimate at each data point, multiplier ×
                        // amplitude^exponent; for example, multiplier 2, exponent 0.5 and
                        // amplitude 4 give 4.
                        EstimatedStdExp[i] = slopeExp * Math.Pow(Amp[i], interceptExp);
                    }

                    // Sizing Curve
                    double[] SizingCurveExp = new double[range_inter.Length];

                    for (int i = 0; i < range_inter.Length; i++)
                    {
                        // The unadjusted power curve on the fine grid, for the first power
                        // response chart.
                        SizingCurveExp[i] = slopeExp * Math.Pow(range_inter[i], interceptExp);
                    }

                    // Sizing accuracy
                    double slopestd = ESstatsmath.LregressionSlope(EstimatedStdExp, Actsize);

                    // Regression of actual size on the power estimates. Its absolute residuals
                    // supply the common amount subtracted in the exponent search.
                    double interceptstd = ESstatsmath.LregressionIntercept(EstimatedStdExp, Actsize);

                    double[] Estimatedstd = new double[Actsize.Length];
                    double[] residualsstd = new double[Actsize.Length];
                    for (int i = 0; i < Actsize.Length; i++)
                    {
                        Estimatedstd[i] = slopestd * EstimatedStdExp[i] + interceptstd;

                        residualsstd[i] = Math.Abs(Actsize[i] - Estimatedstd[i]);
                    }

                    // boundeies scalimg factor for the sizing accuracy curve ***************************************************
                    double[] shifti3 = new double[40];
                    // Candidate exponents span a quarter to twice the fitted exponent. When the
                    // exponent is negative, the bounds are swapped so that the first argument is
                    // the smaller.
                    if (interceptExp < 0)
                    {
                        shifti3 = ESstatsmath.Intervalarray(2 * interceptExp, 0.25 * interceptExp, 40);
                    }
                    else
                    {
                        shifti3 = ESstatsmath.Intervalarray(0.25 * interceptExp, 2 * interceptExp, 40);
                    }

                    double[] oEstimatedAmpExp_upper = new double[shifti3.Length];
                    double[] oEstimatedAmpExp_lower = new double[shifti3.Length];
                    double[] oEstimatedAmpExp = new double[Amp.Length];
                    // For each candidate exponent the multiplier is held fixed and only the
                    // exponent varies. oEstimatedAmpExp is overwritten on every pass.
                    for (int j = 0; j < shifti3.Length; j++)
                    {
                        for (int i = 0; i < Amp.Length; i++)
                        {
                            oEstimatedAmpExp[i] = slopeExp * Math.Pow(Amp[i], shifti3[j]);
                        }

                        double aveEstimatedAmpExp = ESstatsmath.Average(oEstimatedAmpExp);
                        double rombery = 0.0;
                        double romroso = 0.0;
                        for (int i = 0; i < Amp.Length; i++)
                        {
                            // rombery is the sum of squared deviations of the candidate estimates
                            // and romroso their cross sum with actual size, so romroso / rombery
                            // is the slope of actual size on those estimates.
                            rombery = rombery + Math.Pow(oEstimatedAmpExp[i] - aveEstimatedAmpExp, 2.0);
                            romroso = romroso + (oEstimatedAmpExp[i] - aveEstimatedAmpExp) * (Actsize[i] - ESstatsmath.Average(Actsize));
                        }

                        // _upper stores the gap at the smallest candidate estimate and _lower the
                        // gap at the largest. Each gap is measured from the actual-size regression
                        // line, as in the polynomial search.
                        oEstimatedAmpExp_upper[j] = oEstimatedAmpExp.Min() - ESstatsmath.Average(Actsize) - (romroso / rombery) * (oEstimatedAmpExp.Min() - aveEstimatedAmpExp);
                        oEstimatedAmpExp_lower[j] = oEstimatedAmpExp.Max() - ESstatsmath.Average(Actsize) - (romroso / rombery) * (oEstimatedAmpExp.Max() - aveEstimatedAmpExp);
                    }


                    // boundeies for the scalimg factor of the sizing accuracy curve ***************************************************
                    double[] offU_Exp1 = new double[shifti3.Length];
                    double[] offY_Exp1 = new double[shifti3.Length];
                    for (int i = 0; i < shifti3.Length; i++)
                    {
                        // offU_Exp1 comes from _upper and offY_Exp1 from _lower. The shared
                        // residual amount does not change which index is smallest.
                        offU_Exp1[i] = Math.Abs(oEstimatedAmpExp_upper[i]) - residualsstd.Min();
                        offY_Exp1[i] = Math.Abs(oEstimatedAmpExp_lower[i]) - residualsstd.Min();
                    }

                    int ind3a = 0;
                    int ind3b = 0;

                    for (int i = 0; i < shifti3.Length; i++)
                    {
                        // On ties, the last index equal to the minimum wins, separately for each
                        // array.
                        if (offU_Exp1[i] == offU_Exp1.Min())
                        {
                            ind3a = i;
                        }

                        if (offY_Exp1[i] == offY_Exp1.Min())
                        {
                            ind3b = i;
                        }
                    }

                    // The adjusted exponent is the midpoint of the two chosen candidates; for
                    // example, 0.6 and 0.8 give 0.7. The multiplier is unchanged.
                    double newpoly_Exp1 = 0.5 * (shifti3[ind3a] + shifti3[ind3b]);

                    double[] oSizingCurveExp = new double[range_inter.Length];

                    for (int i = 0; i < range_inter.Length; i++)
                    {
                        // The adjusted power curve on the fine grid, for the optimized power
                        // response chart.
                        oSizingCurveExp[i] = slopeExp * Math.Pow(range_inter[i], newpoly_Exp1);
                    }

                    double[] NewoSizingCurveExp = new double[Amp.Length];
                    for (int i = 0; i < Amp.Length; i++)
                    {
                        // The adjusted power curve at each data point. It is plotted against
                        // actual size and also passed to the summary, so it is computed even when
                        // chkexp is unchecked.
                        NewoSizingCurveExp[i] = slopeExp * Math.Pow(Amp[i], newpoly_Exp1);
                    }
                    // The power section mirrors the linear and polynomial layouts: two chart rows,
                    // then the calibration table.
                    if (chkexp.Checked)
                    {
                        reportBuilder.Table();
                        reportBuilder.TableRow();
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Power Least Squares Sizing Curve");

                        //create Response Chart
                        reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, SizingCurveExp, "Instrument Response", "Measured "+Unit, Unit, "Power");
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Measured " + Unit + " is plotted vs. Instrument Response (which can be amplitude) in blue data points.  The red line illustrates the best power least squares regression fit based on the data.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Sizing Accuracy Curve Based on Power Sizing Curve");

                        //create Regression Chart
                        reportBuilder.InitRegressionChart(EstimatedStdExp, Actsize, "Measured "+Unit, "Actual "+Unit, 1, 0);
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Actual " + Unit + " is plotted vs. Measured " + Unit + ", estimated through the Power least squares sizing curve in the blue data points. The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points. The dashed green lines represent the ± " + Convert.ToString(Model.Gama) + "% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly, the solid black line under the solid red line indicates oversizing of the detected flaws.");
                        }


                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow();

                        // response chart for the optimized Power fit minimizing the scaling factor
                        reportBuilder.TableCell(@"with='1%'");
                        reportBuilder.H2("Optimized Power Sizing Curve");
                        // Same data points, with the adjusted power curve drawn as the curve.
                        reportBuilder.InitResponseChart(Amp, Inspsize, range_inter, oSizingCurveExp, "Instrument Response", "Measured "+Unit, Unit, "Power");
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Measured " + Unit + " is plotted vs. Instrument response in blue data points. The red line represents an <B>optimized</B> Power fit with the goal of providing special Measured " + Unit + " estimation so that the Measured " + Unit + " estimations more closely match the Actual " + Unit + " to minimize the undersizing or over sizing magnitude as seen in Sizing Accuracy Curve Based on Power Sizing Curve through the comparison of the ideal fit (solid black line) and initial linear least squares regression fit.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");


                        reportBuilder.H2("Optimized Sizing Accuracy Curve Based on Optimized Power Sizing Curve");
                        //create Regression Chart
                        reportBuilder.InitRegressionChart(NewoSizingCurveExp, Actsize, "Measured "+Unit, "Actual "+Unit, 1, 0);
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "In this graph, Actual " + Unit + " is plotted vs. Measured" + Unit + ", estimated through the <B>optimized</B> power least squares sizing curve in the blue data points. The solid red line illustrates the best linear least squares regression fit based on the plotted blue data points.  The dashed green lines represent the ± " + Convert.ToString(Model.Gama) +"% confidence interval bands based on the blue data points. The black line indicates the ideal sizing curve for the case of size measurements identical to the actual sizes. Comparison of the black and red solid lines can lead to important information regarding the sizing accuracy. For instance, a solid red line under the black line indicates under sizing of the detected flaws. Similarly, a solid black line under the solid red line indicates oversizing of the detected flaws. Improvement in under sizing or over sizing may be expected from the optimized linear fit as compared with initial comparison. ");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow();
                        reportBuilder.TableCell(@"with='1%'");
                        reportBuilder.H2("Optimized Power Calibration Curve Input Data");
                        // The equation shows the fitted multiplier to three decimals and the
                        // adjusted exponent to two.
                        reportBuilder.P("<B>Power: Measured " + Unit + " = " + string.Format("{0:0.000}", slopeExp) + " × (Instrument Response)<sup>" + string.Format("{0:0.00}", newpoly_Exp1) + "</sup></B>");
                        reportBuilder.Table();
                        reportBuilder.TableRow("class='HeaderSection3'");
                        reportBuilder.TableCell("", "<B>Polynomial Curve Fit</B>");
                        reportBuilder.TableCell("", "<B>Point 1</B>");
                        reportBuilder.TableCell("", "<B>Point 2</B>");
                        reportBuilder.TableCell("", "<B>Point 3</B>");
                        reportBuilder.TableCell("", "<B>Point 4</B>");
                        reportBuilder.TableCell("", "<B>Point 5</B>");
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow("class='RowSection'");
                        reportBuilder.TableCell("", "<B>Instrument Response</B>");
                        reportBuilder.TableCell("", "{0:0.00}", range[0]);
                        reportBuilder.TableCell("", "{0:0.00}", range[1]);
                        reportBuilder.TableCell("", "{0:0.00}", range[2]);
                        reportBuilder.TableCell("", "{0:0.00}", range[3]);
                        reportBuilder.TableCell("", "{0:0.00}", range[4]);
                        reportBuilder.TableRow_();
                        reportBuilder.TableRow("class='RowSection'");
                        reportBuilder.TableCell("", "<B>Measured " + Unit + "</B>");
                        // Each measured value is multiplier × response^adjusted exponent; for
                        // example, 2 × 4^0.5 = 4.
                        reportBuilder.TableCell("", "{0:0.00}", (slopeExp * Math.Pow(range[0], newpoly_Exp1)));
                        reportBuilder.TableCell("", "{0:0.00}", (slopeExp * Math.Pow(range[1], newpoly_Exp1)));
                        reportBuilder.TableCell("", "{0:0.000}", (slopeExp * Math.Pow(range[2], newpoly_Exp1)));
                        reportBuilder.TableCell("", "{0:0.000}", (slopeExp * Math.Pow(range[3], newpoly_Exp1)));
                        reportBuilder.TableCell("", "{0:0.000}", (slopeExp * Math.Pow(range[4], newpoly_Exp1)));
                        reportBuilder.TableRow_();
                        reportBuilder.Table_();

                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "This table provides a list of Instrument Response and Measured " + Unit + " values to be used by the user to import in the NDT instrument as an optimized power calibration curve. The optimized power equation is also provided on the top of the graph.");
                        }

                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.Table_();
                    }

                    //summary
                    if (chksummary.Checked)
                    {
                        // The summary uses only newlinear, NewpolyEst and NewoSizingCurveExp
                        // together with Actsize. All of them are computed regardless of the
                        // section checkboxes, so the summary works with any combination of
                        // sections switched off.
                        reportBuilder.Table();
                        reportBuilder.TableRow();
                        reportBuilder.TableCell(@"with='1%'");
                        reportBuilder.H2("Optimized Sizing Curves Comparison");
                        // The three estimate arrays and Actsize are parallel, with one entry per
                        // data item, so each point is compared with its own actual size.
                        reportBuilder.InitRegressionComp(newlinear, NewpolyEst, NewoSizingCurveExp, Actsize, "Measured "+Unit, "Actual "+Unit);
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "This graph illustrates the Actual Size - Measured Size regression fits obtained from <B>the optimized</B> linear, polynomial and power sizing accuracy curves to be compared with the ideal sizing line to pick the best fit for the calibration curve.");
                        }
                        reportBuilder.TableCell_();
                        reportBuilder.TableCell(@"width=`100%`", "&nbsp;");
                        reportBuilder.TableCell(@"with='1%'");

                        reportBuilder.H2("Optimized Sizing Curves Residual from Ideal");
                        // Second summary chart: the same three estimate arrays and Actsize in the
                        // same order, passed to the residual chart.
                        reportBuilder.InitResiduals(newlinear, NewpolyEst, NewoSizingCurveExp, Actsize, "Measured "+Unit, "Actual "+Unit);
                        reportBuilder.ChartToHTML(570, 430);
                        if (ShowchartDescription)
                        {
                            reportBuilder.P("class=`chart_description`", "This graph illustrates the residual and amount of deviation from the ideal sizing obtained through using each ofthe <B>optimized</B> linear, polynomial and power sizing curves.");
                        }
                        reportBuilder.TableCell_();
                        reportBuilder.TableRow_();
                        reportBuilder.Table_();
                    }

        }  

    private void button2_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Hello");
        }

        /// <summary>
        /// The designer wires every checkbox's CheckedChanged event to this handler. GenerateReport
        /// reads the Checked states when it runs, so a toggle takes effect when the report is next
        /// generated.
        /// </summary>
        private void OptionsChanged(object sender, EventArgs e)
        {
            // Asks the controller to refresh the current processor after any checkbox change.
            Controller.RefreshCurrentProcessor(false, null);
        }
    }
}
