/*
 * Turns analysis results into Windows Forms charts and HTML report tables. Each Init method builds
 * a new Chart with one area named ChartArea1 and one legend named Legend1. It stores the chart in
 * the shared _chart field and returns it, so the last Init call, or the last assignment to Chart,
 * decides what ChartToHTML draws. ChartToHTML resizes that chart, saves a small and a large PNG in
 * the temp folder, and passes both file names to Image2 from the base browser. The table path runs
 * from OutputNoiseData or OutputInspectionData into OutputData. OutputData picks the visible
 * columns through ExcludeField and IsCellEmpty and writes each unfiltered row through
 * BuildCellText, with several steps reading settings such as DataType, Gama, Method and Threshold
 * from Model.
 */
namespace ZALLELIO
{
    using ZALLELIO.Processors;
    using SYTAREX.Services;
    using SYTAREX.UI.HTML;
    using MathNet.Numerics;
    using MoreLinq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;
    /// <summary>
    /// Builds the report charts, each with one chart area named "ChartArea1" and one legend, and
    /// writes HTML tables through the base browser. Each Init method replaces the current chart,
    /// which ChartToHTML then renders.
    /// </summary>
    public class ReportBuilder : HTMLBrowser
    {
        /// <summary>
        /// Every Init method and ChartToHTML share this one field. Each Init call overwrites it
        /// with a new Chart, so only the most recently built chart can be rendered, and it stays
        /// null until an Init method runs or the Chart property is assigned.
        /// </summary>
        private Chart _chart;

        /// <summary>
        /// This is the chart most recently built by an Init method, or one assigned from outside.
        /// </summary>
        public Chart Chart
        {
            get
            {
                return this._chart;
            }
            set
            {
                // Assigning here replaces the chart that ChartToHTML resizes and saves. The next
                // Init call replaces it again, so an assigned chart survives only until then.
                this._chart = value;
            }
        }

        /// <summary>
        /// Draws the POD curve against flaw size on a linear axis, with confidence-limit markers
        /// and reference lines at POD 0.5 and 0.9. x must be non-empty, because Max throws on an
        /// empty array.
        /// </summary>
        public Chart InitPODAVSAChart(double[] x, double[] POD, ConfidencePoint[] CL, double a50, double a90, double amodel)
        {
            // A new chart is built on every call, and the earlier one in _chart is no longer
            // reachable through this object. The returned reference is the same object that
            // ChartToHTML will later resize and save.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            // Every series below refers to this area by the string ChartArea1 through its
            // ChartArea property. Renaming the area here means changing each series too, or they
            // would no longer point at it.
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            // Later code reaches this legend by position as Legends[0], not by its name, so it
            // must stay the first legend added to the chart.
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            // The axis title follows the measured dimension. Any type other than height or depth
            // is labelled as length.
            if (Model.DataType.ToString() == "ActualHeight")
            {
                array.AxisX.Title = " Height (a)";
            }
            else if(Model.DataType.ToString() == "ActualDepth")
            {
                array.AxisX.Title = " Depth (a)";
            }
            else
            {
                array.AxisX.Title = " Length (a)"; 
            }
            // The same bold 10 point font is used for every axis title in this class, on both axes
            // of every chart.
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            // The axis ends at the largest flaw size, so the last curve point touches the right
            // edge. x.Max() is evaluated again in each interval branch below, which scans the
            // whole array each time.
            array.AxisX.Maximum = x.Max();
            // The tick spacing grows with the range, aiming for about ten labels. For example,
            // x.Max() = 25 gives an interval of 3.
            if (x.Max() <= 10)
            {
                array.AxisX.Interval = 1;
            } 
            else if (x.Max() > 10 && x.Max() <= 20)
            {
                array.AxisX.Interval = 2;
            }
            else if (x.Max() > 20 && x.Max() <= 30)
            {
                array.AxisX.Interval = 3;
            }
            else if (x.Max() > 30 && x.Max() <= 40)
            {
                array.AxisX.Interval = 4;
            }
            else if (x.Max() > 40 && x.Max() <= 50)
            {
                array.AxisX.Interval = 5;
            }
            else if (x.Max() > 10 && x.Max() <= 60)
            {
                // Reaching this branch already means x.Max() is above 50, because every earlier
                // branch covers values up to 50. Only the upper bound of 60 decides it, and the
                // same reasoning holds for the 70, 80 and 90 branches that follow.
                array.AxisX.Interval = 6;
            }
            else if (x.Max() > 10 && x.Max() <= 70)
            {
                array.AxisX.Interval = 7;
            }
            else if (x.Max() > 10 && x.Max() <= 80)
            {
                array.AxisX.Interval = 8;
            }
            else if (x.Max() > 10 && x.Max() <= 90)
            {
                array.AxisX.Interval = 9;
            }
            else
            {
                // Anything above 90 keeps an interval of 10, however large. A maximum of 500 gives
                // about fifty labels, and a maximum of 95 gives about ten.
                array.AxisX.Interval = 10;
            }
            // Both grids are switched off, so the strip lines added below are the only lines drawn
            // across the plot area.
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = "POD";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // round is both the Y tick step and the unit of headroom above POD 1. Changing it
            // moves the labels and also the top of the axis, which the 1.1995 border strip assumes
            // to be 1.2.
            double round = 0.1;
            array.AxisY.Minimum = 0;
            // The two extra 0.1 steps leave space above POD 1 for the legend and the strip-line
            // labels.
            array.AxisY.Maximum = 1 + 2 * round;
            array.AxisY.Interval = round;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            // Labels show one decimal, such as 0.5 or 1.2, which matches the 0.1 tick interval.
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            // The legend shows this name for the fitted curve. It must differ from the CL series
            // name, because series names must be unique within a chart.
            Series POD_CL = new Series();
            POD_CL.Name = "POD Data";
            POD_CL.ChartArea = "ChartArea1";
            // A Line series joins points in the order they are added, so an x array that is not in
            // ascending order draws a curve that doubles back on itself.
            POD_CL.ChartType = SeriesChartType.Line;
            POD_CL.BorderWidth = 3;
            POD_CL.Color = Color.Blue;

            for(int i = 0; i < x.Length; i++)
            {
                // x and POD are paired by index, so POD needs at least x.Length entries.
                POD_CL.Points.AddXY(x[i], POD[i]);
            }
            this._chart.Series.Add(POD_CL);

            Series POD_CL2 = new Series();
            // The legend label is built from the confidence level, so Gama 95 gives "95% CL". The
            // label changes with Model.Gama at the moment this method runs, not when the chart is
            // later saved.
            POD_CL2.Name = Convert.ToString(Model.Gama) + "% CL";
            POD_CL2.ChartArea = "ChartArea1";
            POD_CL2.ChartType = SeriesChartType.Point;
            POD_CL2.MarkerStyle = MarkerStyle.Diamond;
            POD_CL2.MarkerSize = 7;
            POD_CL2.Color = Color.Fuchsia;
            POD_CL2.BorderDashStyle = ChartDashStyle.Dash;
            POD_CL2.BorderWidth = 2;

            // CL points are plotted as separate markers, not as a line, so their order does not
            // matter.
            foreach (var element in CL)
            {
                // Each confidence point supplies its own size and POD. An empty CL array leaves
                // this series without points, and it is still added to the chart.
                POD_CL2.Points.AddXY(element.a, element.POD);
            }
            this._chart.Series.Add(POD_CL2);

            //Line POD = 0.9
            StripLine stripLine90 = new StripLine();
            // A strip is drawn from IntervalOffset for StripWidth units. Starting at 0.8995 with
            // width 0.0005 gives a thin line ending exactly at POD 0.9.
            stripLine90.IntervalOffset = 0.8995;
            stripLine90.StripWidth = 0.0005;
            stripLine90.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine90);

            //Line POD = 0.5
            StripLine stripLine50 = new StripLine();
            // This strip runs from 0.4995 to 0.5, drawing the POD 0.5 reference line.
            stripLine50.IntervalOffset = 0.4995;
            stripLine50.StripWidth = 0.0005;
            stripLine50.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine50);

            //Line a90
            if(a90 > 0)
            {
                // Only a positive a90 gets a vertical line. A value of zero or below adds no strip
                // at all, and the other markers are drawn as usual.
                StripLine stripLine2 = new StripLine();
                // On this linear axis the offset is the size itself. The line starts at a90 and
                // extends 0.001 size units to the right, so a90 = 4 draws from 4 to 4.001.
                stripLine2.IntervalOffset = a90;
                stripLine2.StripWidth = 0.001;
                stripLine2.BackColor = Color.Gray;
                stripLine2.BorderDashStyle = ChartDashStyle.Dash;
                // The strip text is drawn next to the line inside the plot, which is how the line
                // is named. None of these vertical strips appears in the legend.
                stripLine2.Text = "a90"; 
                array.AxisX.StripLines.Add(stripLine2);
            }

            if (a50 > 0)
            {//Line a50
                StripLine stripLine0 = new StripLine();
                stripLine0.IntervalOffset = a50;
                stripLine0.StripWidth = 0.001;
                stripLine0.BackColor = Color.Gray;
                stripLine0.BorderDashStyle = ChartDashStyle.Dash;
                stripLine0.Text = "a50";
                array.AxisX.StripLines.Add(stripLine0);
            }

            if (amodel > 0)
            {//Line amodel
                StripLine stripLine6 = new StripLine();
                stripLine6.IntervalOffset = amodel;
                stripLine6.StripWidth = 0.001;
                stripLine6.BackColor = Color.Gray;
                stripLine6.BorderDashStyle = ChartDashStyle.Dash;
                // The label carries the confidence level, for example "a90/95" when Gama is 95.
                stripLine6.Text = "a90/" + Convert.ToString(Model.Gama);
                array.AxisX.StripLines.Add(stripLine6);
            }

            StripLine stripLine = new StripLine();
            // The axis maximum is 1 + 2 * 0.1 = 1.2. A strip from 1.1995 to 1.2 draws a closing
            // border along the top of the plot.
            stripLine.IntervalOffset = 1.1995;
            stripLine.StripWidth = 0.0005;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            // This draws a thin right-hand border ending at the axis maximum x.Max().
            stripLine3.IntervalOffset = x.Max() - 0.001;
            stripLine3.StripWidth = 0.001;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);

            //final chart size and render
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            // ElementPosition takes X, Y, width and height as percentages of the chart. The legend
            // occupies the box from 80% to 95% across and from 35% to 50% down.
            this._chart.Legends[0].Position = new ElementPosition(80f, 35f, 15f, 15f);
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;           
        }

        /// <summary>
        /// This is the same chart as InitPODAVSAChart, but with a logarithmic size axis. Every size
        /// marker is converted to log10 units.
        /// </summary>
        public Chart InitPODAVSAChartLog(double[] x, double[] POD, ConfidencePoint[] CL, double a50, double a90, double amodel)
        {
            // The same areas, series and reference strips are built as in InitPODAVSAChart. The X
            // axis scale differs, and the vertical strip offsets are converted to log10.
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            if (Model.DataType.ToString() == "ActualHeight")
            {
                array.AxisX.Title = " Height (a)";
            }
            else if (Model.DataType.ToString() == "ActualDepth")
            {
                array.AxisX.Title = " Depth (a)";
            }
            else
            {
                array.AxisX.Title = " Length (a)";
            }
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // A logarithmic axis cannot include zero, so the axis starts at 0.1 instead.
            array.AxisX.Minimum = 0.1;
            // No Interval is set on this axis, so the chart chooses its own tick spacing on the
            // log scale instead of using the ten-step table of the linear chart.
            array.AxisX.IsLogarithmic = true;
            // The axis runs from 0.1 to the largest size, so x.Max() must be above 0.1 for the
            // axis to have any width.
            array.AxisX.Maximum = x.Max();
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = "POD";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            double round = 0.1;
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = 1 + 2 * round;
            array.AxisY.Interval = round;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series POD_CL = new Series();
            POD_CL.Name = "POD Data";
            POD_CL.ChartArea = "ChartArea1";
            POD_CL.ChartType = SeriesChartType.Line;
            POD_CL.BorderWidth = 3;
            POD_CL.Color = Color.Blue;

            for(int i = 0; i < x.Length; i++)
            {
                // Points are added in data units. Only the strip offsets further down need
                // converting to log10.
                POD_CL.Points.AddXY(x[i], POD[i]);
            }
            this._chart.Series.Add(POD_CL);

            //Confidence Level
            Series POD_CL2 = new Series();
            POD_CL2.Name = Convert.ToString(Model.Gama) + "% CL";
            POD_CL2.ChartArea = "ChartArea1";
            POD_CL2.ChartType = SeriesChartType.Point;
            POD_CL2.MarkerStyle = MarkerStyle.Diamond;
            POD_CL2.MarkerSize = 7;
            POD_CL2.Color = Color.Fuchsia;
            POD_CL2.BorderDashStyle = ChartDashStyle.Dash;
            POD_CL2.BorderWidth = 2;

            foreach (var element in CL)
            {
                POD_CL2.Points.AddXY(element.a, element.POD);
            }
            this._chart.Series.Add(POD_CL2);

            //Line POD = 0.9
            StripLine stripLine90 = new StripLine();
            stripLine90.IntervalOffset = 0.8995;
            stripLine90.StripWidth = 0.0005;
            stripLine90.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine90);

            //Line POD = 0.5
            StripLine stripLine50 = new StripLine();
            stripLine50.IntervalOffset = 0.4995;
            stripLine50.StripWidth = 0.0005;
            stripLine50.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine50);

            // The a90 > 0 check also keeps Math.Log defined. Log of zero or of a negative number
            // would give -Infinity or NaN.
            if(a90 > 0)
            {//Line a90
                StripLine stripLine2 = new StripLine();
                // On a logarithmic axis, strip offsets are given in log10 units rather than data
                // units. For example, a90 = 10 is placed at offset 1.
                stripLine2.IntervalOffset = Math.Log(a90,10);
                stripLine2.StripWidth = 0.001;
                stripLine2.BackColor = Color.Gray;
                stripLine2.BorderDashStyle = ChartDashStyle.Dash;
                stripLine2.Text = "a90"; 
                array.AxisX.StripLines.Add(stripLine2);
            }

            if(a50 > 0)
            {//Line a50
                StripLine stripLine0 = new StripLine();
                // As with a90, the offset is log10 of the size. For example, a50 = 2 is placed at
                // about 0.301.
                stripLine0.IntervalOffset = Math.Log(a50,10);
                stripLine0.StripWidth = 0.001;
                stripLine0.BackColor = Color.Gray;
                stripLine0.BorderDashStyle = ChartDashStyle.Dash;
                stripLine0.Text = "a50";
                array.AxisX.StripLines.Add(stripLine0);
            }

            if(amodel > 0)
            {//Line amodel
                StripLine stripLine6 = new StripLine();
                // amodel = 100 gives an offset of 2. The label still carries the confidence level
                // from Model.Gama.
                stripLine6.IntervalOffset = Math.Log(amodel,10);
                stripLine6.StripWidth = 0.001;
                stripLine6.BackColor = Color.Gray;
                stripLine6.BorderDashStyle = ChartDashStyle.Dash;
                stripLine6.Text = "a90/" + Convert.ToString(Model.Gama);
                array.AxisX.StripLines.Add(stripLine6);
            }

            StripLine stripLine = new StripLine();
            // The Y axis stays linear on this chart, so the top border strip needs no conversion
            // and matches the linear chart exactly.
            stripLine.IntervalOffset = 1.1995;
            stripLine.StripWidth = 0.0005;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            // The border is placed just below x.Max(), converted to log10 units like the other
            // strips on this axis.
            stripLine3.IntervalOffset = Math.Log(x.Max() - 0.001,10);
            stripLine3.StripWidth = 0.001;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            // The legend takes the same box as on the linear chart, from 80% to 95% across and 35%
            // to 50% down.
            this._chart.Legends[0].Position = new ElementPosition(80f, 35f, 15f, 15f);
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;           
        }

        /// <summary>
        /// This is the POD chart for hit/miss data. Each inspected flaw is also plotted at POD 1 as
        /// a hit or at POD 0 as a miss.
        /// </summary>
        public Chart InitPODBinaryChart(double[] x, double[] POD, ConfidencePoint[] CL, double[] Depths, double[] xi, double a50, double a90, double amodel)
        {
            // The axes, curve and CL markers are built as in the continuous POD chart. The
            // individual hit and miss outcomes are then added as two extra point series.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            if (Model.DataType.ToString() == "ActualHeight")
            {
                array.AxisX.Title = " Height (a)";
            }
            else if (Model.DataType.ToString() == "ActualDepth")
            {
                array.AxisX.Title = " Depth (a)";
            }
            else
            {
                array.AxisX.Title = " Length (a)";
            }
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            array.AxisX.Maximum = x.Max();
            if (x.Max() <= 10)
            {
                array.AxisX.Interval = 1;
            }
            else if (x.Max() > 10 && x.Max() <= 20)
            {
                array.AxisX.Interval = 2;
            }
            else if (x.Max() > 20 && x.Max() <= 30)
            {
                array.AxisX.Interval = 3;
            }
            else if (x.Max() > 30 && x.Max() <= 40)
            {
                array.AxisX.Interval = 4;
            }
            else if (x.Max() > 40 && x.Max() <= 50)
            {
                array.AxisX.Interval = 5;
            }
            else if (x.Max() > 10 && x.Max() <= 60)
            {
                array.AxisX.Interval = 6;
            }
            else if (x.Max() > 10 && x.Max() <= 70)
            {
                array.AxisX.Interval = 7;
            }
            else if (x.Max() > 10 && x.Max() <= 80)
            {
                array.AxisX.Interval = 8;
            }
            else if (x.Max() > 10 && x.Max() <= 90)
            {
                array.AxisX.Interval = 9;
            }
            else
            {
                array.AxisX.Interval = 10;
            }
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = "POD";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            double round = 0.1;
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = 1 + 2 * round;
            array.AxisY.Interval = round;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series POD_CL = new Series();
            POD_CL.Name = "POD Data";
            POD_CL.ChartArea = "ChartArea1";
            POD_CL.ChartType = SeriesChartType.Line;
            POD_CL.BorderWidth = 3;
            POD_CL.Color = Color.Blue;

            for(int i = 0; i < x.Length; i++)
            {
                POD_CL.Points.AddXY(x[i], POD[i]);
            }
            this._chart.Series.Add(POD_CL);

            Series POD_CL2 = new Series();
            POD_CL2.Name = Convert.ToString(Model.Gama) + "% CL";
            POD_CL2.ChartArea = "ChartArea1";
            POD_CL2.ChartType = SeriesChartType.Point;
            POD_CL2.MarkerStyle = MarkerStyle.Diamond;
            POD_CL2.MarkerSize = 7;
            POD_CL2.Color = Color.Fuchsia;
            POD_CL2.BorderDashStyle = ChartDashStyle.Dash;
            POD_CL2.BorderWidth = 2;

            foreach (var element in CL)
            {
                POD_CL2.Points.AddXY(element.a, element.POD);
            }
            this._chart.Series.Add(POD_CL2);

            // The outcomes are split into two pairs of parallel lists. For hits, x1 holds the
            // plotted POD, which is only ever 1, and x10 holds the flaw size. For misses, y0 holds
            // 0 and y03 holds the size.
            List<double> x1 = new List<double>();
            List<double> x10 = new List<double>();
            List<double> y0 = new List<double>();
            List<double> y03 = new List<double>();
            for(int i = 0; i < xi.Length; i++)
            {
                // An outcome below 0.5 counts as a miss and is plotted at POD 0. Anything else
                // counts as a hit at POD 1. Depths must be at least as long as xi.
                if(xi[i] < 0.5)
                {
                    y0.Add(0);
                    // Depths[i] gives the size for the same flaw as xi[i], so the two arrays are
                    // read with the same index. An xi value of exactly 0.5 goes to the hit branch.
                    y03.Add(Depths[i]);
                }
                else
                {
                    x1.Add(1);
                    x10.Add(Depths[i]);
                }
            }
            // The series is added even when every outcome is a miss and it has no points, so the
            // Hit and Miss series always both exist on this chart.
            Series y1 = new Series();
            y1.Name = "Hit";
            y1.ChartArea = "ChartArea1";
            y1.ChartType = SeriesChartType.Point;
            y1.MarkerStyle = MarkerStyle.Circle;
            // The markers are hollow, with a white fill and a coloured border. The border is dark
            // green for hits and sky blue for misses, which tells the two outcomes apart on the
            // plot.
            y1.MarkerColor = Color.White;
            y1.MarkerBorderColor = Color.DarkGreen;
            y1.MarkerSize = 7;
            y1.BorderWidth = 2;
            y1.MarkerBorderWidth = 2;
            // x10 and x1 are filled together, so their counts always match.
            for(int i = 0; i < x1.Count; i++)
            {
                y1.Points.AddXY(x10[i], x1[i]);
            }
            this._chart.Series.Add(y1);

            Series y0_ = new Series();
            y0_.Name = "Miss";
            y0_.ChartArea = "ChartArea1";
            y0_.ChartType = SeriesChartType.Point;
            y0_.MarkerStyle = MarkerStyle.Circle;
            y0_.MarkerColor = Color.White;
            y0_.MarkerBorderColor = Color.DeepSkyBlue;
            y0_.MarkerSize = 7;
            y0_.BorderWidth = 2;
            y0_.MarkerBorderWidth = 2;
            // y03 and y0 are filled together in the miss branch, so their counts always match and
            // y03[i] pairs with y0[i].
            for(int i = 0; i < y0.Count; i++)
            {
                y0_.Points.AddXY(y03[i], y0[i]);
            }
            this._chart.Series.Add(y0_);

            //Line POD = 0.9
            StripLine stripLine90 = new StripLine();
            stripLine90.IntervalOffset = 0.8995;
            stripLine90.StripWidth = 0.0005;
            stripLine90.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine90);

            //Line POD = 0.5
            StripLine stripLine50 = new StripLine();
            stripLine50.IntervalOffset = 0.4995;
            stripLine50.StripWidth = 0.0005;
            stripLine50.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine50);

            //Line a90
            if (a90 > 0)
            {
                StripLine stripLine2 = new StripLine();
                stripLine2.IntervalOffset = a90;
                stripLine2.StripWidth = 0.001;
                stripLine2.BackColor = Color.Gray;
                stripLine2.BorderDashStyle = ChartDashStyle.Dash;
                stripLine2.Text = "a90";
                array.AxisX.StripLines.Add(stripLine2);
            }

            if (a50 > 0)
            {//Line a50
                StripLine stripLine0 = new StripLine();
                stripLine0.IntervalOffset = a50;
                stripLine0.StripWidth = 0.001;
                stripLine0.BackColor = Color.Gray;
                stripLine0.BorderDashStyle = ChartDashStyle.Dash;
                stripLine0.Text = "a50";
                array.AxisX.StripLines.Add(stripLine0);
            }

            if (amodel > 0)
            {//Line amodel
                StripLine stripLine6 = new StripLine();
                stripLine6.IntervalOffset = amodel;
                stripLine6.StripWidth = 0.001;
                stripLine6.BackColor = Color.Gray;
                stripLine6.BorderDashStyle = ChartDashStyle.Dash;
                stripLine6.Text = "a90/" + Convert.ToString(Model.Gama);
                array.AxisX.StripLines.Add(stripLine6);
            }

            StripLine stripLine = new StripLine();
            // This border strip runs from 1.199 to 1.2, the top of the axis.
            stripLine.IntervalOffset = 1.199;
            stripLine.StripWidth = 0.001;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            // The right-hand border ends at x.Max(), in the same place as on the continuous chart.
            stripLine3.IntervalOffset = x.Max() - 0.001;
            stripLine3.StripWidth = 0.001;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);

            //final chart size and render
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            // The legend sits lower on this chart than on the continuous POD chart, keeping it
            // clear of the hit and miss markers along POD 1.
            this._chart.Legends[0].Position = new ElementPosition(70f, 50f, 25f, 25f);
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// This is the hit/miss POD chart on a logarithmic size axis.
        /// </summary>
        public Chart InitPODBinaryChartLog(double[] x, double[] POD, ConfidencePoint[] CL, double[] Depths, double[] xi, double a50, double a90, double amodel)
        {
            // On this chart the strip lines are added before the axis ranges are set. Their
            // offsets are plain numbers in log10 units and do not depend on those later settings.
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            //Line POD = 0.9
            StripLine stripLine90 = new StripLine();
            stripLine90.IntervalOffset = 0.8995;
            stripLine90.StripWidth = 0.0005;
            stripLine90.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine90);

            //Line POD = 0.5
            StripLine stripLine50 = new StripLine();
            stripLine50.IntervalOffset = 0.4995;
            stripLine50.StripWidth = 0.0005;
            stripLine50.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine50);

            //Line a90
            if (a90 > 0)
            {
                StripLine stripLine20 = new StripLine();
                // a90 = 5 is placed at log10(5), about 0.699. A non-positive a90 is skipped by the
                // test above, so Math.Log never receives it.
                stripLine20.IntervalOffset = Math.Log(a90,10);
                stripLine20.StripWidth = 0.001;
                stripLine20.BackColor = Color.Gray;
                stripLine20.Text = "a90";
                array.AxisX.StripLines.Add(stripLine20);
            }

            if (a50 > 0)
            {//Line a50
                StripLine stripLine0 = new StripLine();
                stripLine0.IntervalOffset = Math.Log(a50,10);
                stripLine0.StripWidth = 0.001;
                stripLine0.BackColor = Color.Gray;
                stripLine0.BorderDashStyle = ChartDashStyle.Dash;
                stripLine0.Text = "a50";
                array.AxisX.StripLines.Add(stripLine0);
            }

            if (amodel > 0)
            {//Line amodel
                StripLine stripLine6 = new StripLine();
                stripLine6.IntervalOffset = Math.Log(amodel,10);
                stripLine6.StripWidth = 0.001;
                stripLine6.BackColor = Color.Gray;
                stripLine6.BorderDashStyle = ChartDashStyle.Dash;
                stripLine6.Text = "a90/" + Convert.ToString(Model.Gama);
                array.AxisX.StripLines.Add(stripLine6);
            }

            StripLine stripLine = new StripLine();
            // The Y axis stays linear, so the top border from 1.199 to 1.2 is given in POD units,
            // as on the linear binary chart.
            stripLine.IntervalOffset = 1.199;
            stripLine.StripWidth = 0.001;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            // For x.Max() = 20, the border starts at log10(19.999), just under 1.301. This places
            // it just inside the log-scaled maximum.
            stripLine3.IntervalOffset = Math.Log(x.Max() - 0.001,10);
            stripLine3.StripWidth = 0.001;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);
            
            
            if (Model.DataType.ToString() == "ActualHeight")
            {
                array.AxisX.Title = " Height (a)";
            }
            else if (Model.DataType.ToString() == "ActualDepth")
            {
                array.AxisX.Title = " Depth (a)";
            }
            else
            {
                array.AxisX.Title = " Length (a)";
            }
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0.1;
            array.AxisX.IsLogarithmic = true;
            array.AxisX.Maximum = x.Max();
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = "POD";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            double round = 0.1;
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = 1 + 2 * round;
            array.AxisY.Interval = round;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            // From this point the axes, curve, CL markers and hit/miss split repeat the linear
            // binary chart, apart from the log X settings above.
            Series POD_CL = new Series();
            POD_CL.Name = "POD Data";
            POD_CL.ChartArea = "ChartArea1";
            POD_CL.ChartType = SeriesChartType.Line;
            POD_CL.BorderWidth = 3;
            POD_CL.Color = Color.Blue;
            for(int i = 0; i < x.Length; i++)
            {
                POD_CL.Points.AddXY(x[i], POD[i]);
            }
            this._chart.Series.Add(POD_CL);

            Series POD_CL2 = new Series();
            POD_CL2.Name = Convert.ToString(Model.Gama) + "% CL";
            POD_CL2.ChartArea = "ChartArea1";
            POD_CL2.ChartType = SeriesChartType.Point;
            POD_CL2.MarkerStyle = MarkerStyle.Diamond;
            POD_CL2.MarkerSize = 7;
            POD_CL2.Color = Color.Fuchsia;
            POD_CL2.BorderDashStyle = ChartDashStyle.Dash;
            POD_CL2.BorderWidth = 2;
            foreach (var element in CL)
            {
                POD_CL2.Points.AddXY(element.a, element.POD);
            }
            this._chart.Series.Add(POD_CL2);

            //Binary
            List<double> x1 = new List<double>();
            List<double> x10 = new List<double>();
            List<double> y0 = new List<double>();
            List<double> y03 = new List<double>();
            // Outcomes are split by the same 0.5 cutoff as on the linear binary chart, so a flaw
            // appears as a hit on one chart exactly when it does on the other.
            for(int i = 0; i < xi.Length; i++)
            {
                if(xi[i] < 0.5)
                {
                    y0.Add(0);
                    y03.Add(Depths[i]);
                }
                else
                {
                    x1.Add(1);
                    x10.Add(Depths[i]);
                }
            }
            Series y1 = new Series();
            y1.Name = "Hit";
            y1.ChartArea = "ChartArea1";
            y1.ChartType = SeriesChartType.Point;
            y1.MarkerStyle = MarkerStyle.Circle;
            y1.MarkerColor = Color.White;
            y1.MarkerBorderColor = Color.DarkGreen;
            y1.MarkerSize = 7;
            y1.BorderWidth = 2;
            y1.MarkerBorderWidth = 2;
            for(int i = 0; i < x1.Count; i++)
            {
                y1.Points.AddXY(x10[i], x1[i]);
            }
            this._chart.Series.Add(y1);

            Series y0_ = new Series();
            y0_.Name = "Miss";
            y0_.ChartArea = "ChartArea1";
            y0_.ChartType = SeriesChartType.Point;
            y0_.MarkerStyle = MarkerStyle.Circle;
            y0_.MarkerColor = Color.White;
            y0_.MarkerBorderColor = Color.DeepSkyBlue;
            y0_.MarkerSize = 7;
            y0_.BorderWidth = 2;
            y0_.MarkerBorderWidth = 2;
            for(int i = 0; i < y0.Count; i++)
            {
                y0_.Points.AddXY(y03[i], y0[i]);
            }
            this._chart.Series.Add(y0_);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            // On the log chart the legend is moved to the upper left.
            this._chart.Legends[0].Position = new ElementPosition(20f, 15f, 25f, 25f);
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// Shows the false-call histogram over the fitted normal noise PDF, with lines at the 90%,
        /// 95% and 99% noise quantiles.
        /// </summary>
        public Chart InitNormalFalseCallChart(double[] NoiseInt, double[] Normaldist, double[] FCNoise, double[] FCNormaldist, double mu, double sigma)
        {
            // The fitted PDF is drawn as a line over the NoiseInt grid and the false-call values
            // as columns at FCNoise. The quantile lines come from mu and sigma, not from either
            // array.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = "Noise";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The X range comes only from NoiseInt, so any false-call column whose FCNoise value
            // lies outside that grid falls outside the visible range.
            array.AxisX.Minimum = NoiseInt.Min();
            array.AxisX.Maximum = NoiseInt.Max();
            // The range is split into five equal intervals, so a grid from 0 to 10 gives ticks
            // every 2.
            array.AxisX.Interval = (NoiseInt.Max() - NoiseInt.Min()) / 5;
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // integer. For example, a peak of 2.6 gives 3, so the axis tops at 4 with ticks every
            // 0.8.
            double newmax = Convert.ToInt32(Normaldist.Max());
            array.AxisY.Title = "Noise PDF";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = newmax + 1;
            array.AxisY.Interval = (newmax + 1)/5;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Normaldis = new Series();
            Normaldis.Name = "Normal PDF";
            Normaldis.ChartArea = "ChartArea1";
            Normaldis.ChartType = SeriesChartType.Line;
            Normaldis.BorderWidth = 3;
            Normaldis.Color = Color.Black;

            for(int i = 0; i < NoiseInt.Length; i++)
            {
                // Normaldist is indexed alongside NoiseInt and must have at least as many entries.
                Normaldis.Points.AddXY(NoiseInt[i], Normaldist[i]);
            }
            this._chart.Series.Add(Normaldis);

            Series FalseCall = new Series();
            FalseCall.Name = "False Call";
            FalseCall.ChartArea = "ChartArea1";
            // A Column series draws each false-call value as a bar centred on its FCNoise value,
            // with its height taken from FCNormaldist.
            FalseCall.ChartType = SeriesChartType.Column;
            FalseCall.BorderWidth = 3;
            FalseCall.Color = Color.MediumOrchid;
            for(int i = 0; i < FCNoise.Length; i++)
            {
                // FCNormaldist pairs with FCNoise by index and must have at least FCNoise.Length
                // entries.
                FalseCall.Points.AddXY(FCNoise[i], FCNormaldist[i]);
            }
            this._chart.Series.Add(FalseCall);

            //creates a90,95,99 distribution lines
            StripLine x90 = new StripLine();
            // These are the noise values below which 90%, 95% and 99% of the fitted normal
            // distribution lies.
            x90.IntervalOffset = ESstatsmath.NormCDFinverse(0.9, mu, sigma);
            // A width of 0.0005 in noise units makes each quantile marker a hairline rather than a
            // visible band.
            x90.StripWidth = 0.0005;
            x90.BackColor = Color.Gray;
            x90.BorderDashStyle = ChartDashStyle.Dash;
            x90.Text = "a90";
            array.AxisX.StripLines.Add(x90);

            StripLine x95 = new StripLine();
            x95.IntervalOffset = ESstatsmath.NormCDFinverse(0.95, mu, sigma);
            x95.StripWidth = 0.0005;
            x95.BackColor = Color.Gray;
            x95.Text = "a95";
            array.AxisX.StripLines.Add(x95);

            StripLine x99 = new StripLine();
            x99.IntervalOffset = ESstatsmath.NormCDFinverse(0.99, mu, sigma);
            x99.StripWidth = 0.0005;
            x99.BackColor = Color.Gray;
            x99.Text = "a99";
            array.AxisX.StripLines.Add(x99);

            StripLine stripLine = new StripLine();
            // This draws a closing border at the top of the Y axis, newmax + 1.
            stripLine.IntervalOffset = newmax + 0.9995;
            stripLine.StripWidth = 0.0005;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            // This draws a closing border ending at the largest noise value.
            stripLine3.IntervalOffset = NoiseInt.Max() - 0.0005;
            stripLine3.StripWidth = 0.0005;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            // The legend is looked up by its name Legend1 here, which matches the name given when
            // it was created.
            this._chart.Legends["Legend1"].Position = new ElementPosition(70f, 15f, 20f, 15f);
            
            return this._chart;
        }

        /// <summary>
        /// This is the same layout as the normal false-call chart, but with quantiles from a
        /// log-normal fit.
        /// </summary>
        public Chart InitLogNFalseCallChart(double[] NoiseInt, double[] LogNormaldist, double[] FCNoise, double[] FCLgNormalDist, double mu, double sigma)
        {
            // The construction matches the normal false-call chart. Only the Y title, the curve
            // name and the quantile formula differ.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = "Noise";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = NoiseInt.Min();
            array.AxisX.Maximum = NoiseInt.Max();
            array.AxisX.Interval = (NoiseInt.Max() - NoiseInt.Min()) / 5;
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            // The log-normal peak sets the Y range in the same way. For example, a peak of 0.7
            // rounds to 1, so the axis tops at 2 with ticks every 0.4.
            double newmax = Convert.ToInt32(LogNormaldist.Max());
            array.AxisY.Title = "Log-Normal PDF";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = newmax + 1;
            array.AxisY.Interval = (newmax + 1) / 5;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Lognormaldis = new Series();
            Lognormaldis.Name = "Log-Normal PDF";
            Lognormaldis.ChartArea = "ChartArea1";
            Lognormaldis.ChartType = SeriesChartType.Line;
            Lognormaldis.BorderWidth = 3;
            Lognormaldis.Color = Color.Black;

            for(int i = 0; i < NoiseInt.Length; i++)
            {
                Lognormaldis.Points.AddXY(NoiseInt[i], LogNormaldist[i]);
            }
            this._chart.Series.Add(Lognormaldis);

            Series FalseCall = new Series();
            FalseCall.Name = "False Call";
            FalseCall.ChartArea = "ChartArea1";
            FalseCall.ChartType = SeriesChartType.Column;
            FalseCall.BorderWidth = 3;
            FalseCall.Color = Color.MediumOrchid;
            for(int i = 0; i < FCNoise.Length; i++)
            {
                FalseCall.Points.AddXY(FCNoise[i], FCLgNormalDist[i]);
            }
            this._chart.Series.Add(FalseCall);

            StripLine x90 = new StripLine();
            // The log-normal quantile is exp(mu + z * sigma), where z is the standard normal
            // quantile. For example, mu = 0, sigma = 1 and p = 0.9 gives exp(1.2816), about 3.60.
            x90.IntervalOffset = Math.Exp(ESstatsmath.Normsinv(0.9) * sigma + mu);
            x90.StripWidth = 0.0005;
            x90.BackColor = Color.Gray;
            x90.BorderDashStyle = ChartDashStyle.Dash;
            x90.Text = "a90";
            array.AxisX.StripLines.Add(x90);

            StripLine x95 = new StripLine();
            // For p = 0.95 the standard normal quantile is about 1.645. With mu = 0 and sigma = 1,
            // the line lands at exp(1.645), about 5.18.
            x95.IntervalOffset = Math.Exp(ESstatsmath.Normsinv(0.95) * sigma + mu);
            x95.StripWidth = 0.0005;
            x95.BackColor = Color.Gray;
            x95.Text = "a95";
            array.AxisX.StripLines.Add(x95);

            StripLine x99 = new StripLine();
            // For p = 0.99, z is about 2.326. With mu = 0 and sigma = 1, the line lands near
            // exp(2.326), about 10.24.
            x99.IntervalOffset = Math.Exp(ESstatsmath.Normsinv(0.99) * sigma + mu);
            x99.StripWidth = 0.0005;
            x99.BackColor = Color.Gray;
            x99.Text = "a99";
            array.AxisX.StripLines.Add(x99);

            StripLine stripLine = new StripLine();
            stripLine.IntervalOffset = newmax + 0.9995;
            stripLine.StripWidth = 0.0005;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);

            StripLine stripLine3 = new StripLine();
            stripLine3.IntervalOffset = NoiseInt.Max() - 0.0005;
            stripLine3.StripWidth = 0.0005;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends["Legend1"].Position = new ElementPosition(70f, 15f, 20f, 15f);
            
            return this._chart;
        }

        /// <summary>
        /// This is the same layout again, but with Weibull quantiles, including a 99.9% line.
        /// </summary>
        public Chart InitWeibullFalseCallChart(double[] NoiseInt, double[] Weibulldist, double[] FCNoise, double[] FCWeibullDist, double wslope, double teta)
        {
            // The construction matches the other false-call charts. Here every quantile strip is
            // dashed, and a fourth line is added at 99.9%.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = "Noise";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = NoiseInt.Min();
            array.AxisX.Maximum = NoiseInt.Max();
            array.AxisX.Interval = (NoiseInt.Max() - NoiseInt.Min()) / 5;
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            // The peak is rounded in the same way as on the normal chart. For example, 0.4 gives
            // 0, so the axis runs from 0 to 1.
            double newmax = Convert.ToInt32(Weibulldist.Max());
            array.AxisY.Title = "Weibull PDF";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            array.AxisY.Maximum = newmax + 1;
            array.AxisY.Interval = (newmax + 1) / 5;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Weibulldis = new Series();
            Weibulldis.Name = "Weibull PDF";
            Weibulldis.ChartArea = "ChartArea1";
            Weibulldis.ChartType = SeriesChartType.Line;
            Weibulldis.BorderWidth = 3;
            Weibulldis.Color = Color.Black;

            for(int i = 0; i < NoiseInt.Length; i++)
            {
                Weibulldis.Points.AddXY(NoiseInt[i], Weibulldist[i]);
            }
            this._chart.Series.Add(Weibulldis);

            Series FalseCall = new Series();
            FalseCall.Name = "False Call";
            FalseCall.ChartArea = "ChartArea1";
            FalseCall.ChartType = SeriesChartType.Column;
            FalseCall.BorderWidth = 3;
            FalseCall.Color = Color.MediumOrchid;
            for(int i = 0; i < FCNoise.Length; i++)
            {
                FalseCall.Points.AddXY(FCNoise[i], FCWeibullDist[i]);
            }
            this._chart.Series.Add(FalseCall);

            StripLine x90 = new StripLine();
            // Weibull quantiles for 90%, 95%, 99% and 99.9% are computed from the shape and scale
            // passed in.
            x90.IntervalOffset = ESstatsmath.WeibullCDFInverse(0.9, wslope, teta);
            x90.StripWidth = 0.0005;
            x90.BackColor = Color.Gray;
            x90.BorderDashStyle = ChartDashStyle.Dash;
            x90.Text = "a90";
            array.AxisX.StripLines.Add(x90);

            StripLine x95 = new StripLine();
            x95.IntervalOffset = ESstatsmath.WeibullCDFInverse(0.95, wslope, teta);
            x95.StripWidth = 0.0005;
            x95.BackColor = Color.Gray;
            x95.BorderDashStyle = ChartDashStyle.Dash;
            x95.Text = "a95";
            array.AxisX.StripLines.Add(x95);

            StripLine x9999 = new StripLine();
            // This is the right-hand border at the largest noise value, not a quantile line.
            x9999.IntervalOffset = NoiseInt.Max() - 0.0005;
            x9999.StripWidth = 0.0005;
            x9999.BackColor = Color.Black;
            x9999.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisX.StripLines.Add(x9999);

            StripLine stripLine = new StripLine();
            stripLine.IntervalOffset = newmax + 0.9995;
            stripLine.StripWidth = 0.0005;
            stripLine.BackColor = Color.Black;
            stripLine.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisY.StripLines.Add(stripLine);

            StripLine x99 = new StripLine();
            x99.IntervalOffset = ESstatsmath.WeibullCDFInverse(0.99, wslope, teta);
            x99.StripWidth = 0.0005;
            x99.BackColor = Color.Gray;
            x99.BorderDashStyle = ChartDashStyle.Dash;
            x99.Text = "a99";
            array.AxisX.StripLines.Add(x99);

            StripLine x999 = new StripLine();
            // An inverse CDF rises with its probability, so for the same shape and scale this line
            // lies to the right of the 90%, 95% and 99% lines.
            x999.IntervalOffset = ESstatsmath.WeibullCDFInverse(0.999, wslope, teta);
            x999.StripWidth = 0.0005;
            x999.BackColor = Color.Gray;
            x999.BorderDashStyle = ChartDashStyle.Dash;
            x999.Text = "a99.9";
            array.AxisX.StripLines.Add(x999);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends["Legend1"].Position = new ElementPosition(70f, 15f, 20f, 15f);
            
            return this._chart;
        }

        /// <summary>
        /// Plots one statistic for each threshold. NaN values stay as empty points and are left out
        /// of the range.
        /// </summary>
        public Chart InitathChart(double[] x, double[] y, string a)
        {
            // One statistic is plotted per threshold as markers joined by a dashed line. The first
            // fifteen markers are coloured to match the curves of InitPODThresholdsChart.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            // NaN entries are left out only when finding the Y range. Min on an empty list throws,
            // so at least one y must be a number.
            List<double> new_y = new List<double>();
            for(int i = 0; i < y.Length; i++)
            {
                if(!double.IsNaN(y[i]))
                {
                    new_y.Add(y[i]);
                }
            }
            // min_y and max_y come from the values that are numbers. For y = {2, NaN, 4}, they are
            // 2 and 4.
            var min_y = new_y.Min();
            var max_y = new_y.Max();
            // If every value is equal, the range is widened by 1 on each side so the axis keeps a
            // span.
            if( min_y == max_y)
            {
                min_y = min_y - 1;
                max_y = max_y + 1;
            }
            array.AxisX.Title = " Threshold Values";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The spacing comes from the first two thresholds, so x needs at least two evenly
            // spaced entries. The axis gets one extra step of margin on each side.
            var x_interval = x[1] - x[0];
            // For thresholds 0.5, 1.0, ..., 7.5, the step is 0.5, so the axis runs from 0 to 8.
            array.AxisX.Minimum = x.Min() - x_interval;
            array.AxisX.Maximum = x.Max() + x_interval;
            array.AxisX.Interval = x_interval;
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = a;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The Y bounds scale the data extremes by 0.9 and 1.1. With min_y 2 and max_y 4, the
            // axis runs from 1.8 to 4.4 with ticks every 0.52.
            array.AxisY.Minimum = 0.9 * min_y;
            array.AxisY.Maximum = 1.1 * max_y;
            array.AxisY.Interval = (1.1 * max_y - 0.9 * min_y)/5;
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            // Y labels show two decimals here, where the POD charts show one.
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            Series AMPTSD = new Series();
            AMPTSD.Name = a;
            // No legend is shown on this chart. The second Clear below repeats it for the line
            // series.
            this._chart.Legends.Clear();
            AMPTSD.ChartArea = "ChartArea1";
            AMPTSD.ChartType = SeriesChartType.Point;
            AMPTSD.MarkerStyle = MarkerStyle.Circle;
            AMPTSD.MarkerSize = 12;
            AMPTSD.BorderWidth = 2;
            for(int i = 0; i < x.Length; i++)
            {
                AMPTSD.Points.AddXY(x[i], y[i]);
            }
            // Each of the first fifteen thresholds has a fixed colour that matches the same
            // threshold's curve on the POD thresholds chart. y must have at least fifteen entries.
            if(!double.IsNaN(y[0]))
                AMPTSD.Points[0].MarkerColor = Color.Blue;
            // Each test skips a NaN point, which keeps the series' default marker colour instead
            // of the fixed one for its index.
            if(!double.IsNaN(y[1]))
                AMPTSD.Points[1].MarkerColor = Color.Fuchsia;
            if(!double.IsNaN(y[2]))
                AMPTSD.Points[2].MarkerColor = Color.GreenYellow;
            if(!double.IsNaN(y[3]))
                AMPTSD.Points[3].MarkerColor = Color.Khaki;
            if(!double.IsNaN(y[4]))
                AMPTSD.Points[4].MarkerColor = Color.MediumOrchid;
            if(!double.IsNaN(y[5]))
                AMPTSD.Points[5].MarkerColor = Color.Red;
            if(!double.IsNaN(y[6]))
                AMPTSD.Points[6].MarkerColor = Color.SkyBlue;
            if(!double.IsNaN(y[7]))
                AMPTSD.Points[7].MarkerColor = Color.Green;
            if(!double.IsNaN(y[8]))
                AMPTSD.Points[8].MarkerColor = Color.MediumTurquoise;
            if(!double.IsNaN(y[9]))
                AMPTSD.Points[9].MarkerColor = Color.Chocolate;
            if(!double.IsNaN(y[10]))
                AMPTSD.Points[10].MarkerColor = Color.DarkBlue;
            if(!double.IsNaN(y[11]))
                AMPTSD.Points[11].MarkerColor = Color.Crimson;
            if(!double.IsNaN(y[12]))
                AMPTSD.Points[12].MarkerColor = Color.Yellow;
            if(!double.IsNaN(y[13]))
                AMPTSD.Points[13].MarkerColor = Color.Violet;
            if(!double.IsNaN(y[14]))
                AMPTSD.Points[14].MarkerColor = Color.PaleGreen;
            //creates max amplitude line
            StripLine stripLine = new StripLine();
            // The top border sits just below the padded Y maximum of 1.1 * max_y. With max_y 4, it
            // runs from 4.399 to 4.4.
            stripLine.IntervalOffset = 1.1 * max_y - 0.001;
            stripLine.StripWidth = 0.001;
            stripLine.BackColor = Color.Black;
            array.AxisY.StripLines.Add(stripLine);
            //creates max threshold line
            StripLine stripLine3 = new StripLine();
            // This border sits at the padded maximum, one interval past the last threshold.
            stripLine3.IntervalOffset = x.Max() + x_interval - 0.001;
            stripLine3.StripWidth = 0.001;
            stripLine3.BackColor = Color.Black;
            array.AxisX.StripLines.Add(stripLine3);
            
            Series AMPTSDl = new Series();
            // The name "new" keeps this series distinct from AMPTSD, whose name is a. No legend
            // remains on the chart, so the name is never shown.
            AMPTSDl.Name = "new";
            this._chart.Legends.Clear();
            AMPTSDl.ChartArea = "ChartArea1";
            AMPTSDl.ChartType = SeriesChartType.Line;
            AMPTSDl.Color = Color.Blue;
            AMPTSDl.BorderDashStyle = ChartDashStyle.Dash;
            AMPTSDl.BorderWidth = 1;
            for(int i = 0; i < x.Length; i++)
            {
                AMPTSDl.Points.AddXY(x[i], y[i]);
            }
            // The dashed connecting line is added before the markers so the markers are drawn over
            // it.
            this._chart.Series.Add(AMPTSDl);
            this._chart.Series.Add(AMPTSD);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            
            return this._chart;
        }

        /// <summary>
        /// Draws one POD curve per threshold, for fifteen thresholds, each in the colour used by
        /// InitathChart.
        /// </summary>
        public Chart InitPODThresholdsChart(double[] x, List<List<double>> y, double[] Thresholds)
        {
            // One line is drawn per threshold from y[k], which holds one POD value for each size
            // in x. A threshold is skipped if its curve contains a NaN.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            if (Model.DataType.ToString() == "ActualHeight")
            {
                array.AxisX.Title = " Height (a)";
            }
            else if (Model.DataType.ToString() == "ActualDepth")
            {
                array.AxisX.Title = " Depth (a)";
            }
            else
            {
                array.AxisX.Title = " Length (a)";
            }
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            array.AxisX.Maximum = x.Max();
            // The X tick spacing here is fixed at 1 rather than taken from the range table, so a
            // maximum size of 40 gives forty labels.
            array.AxisX.Interval = 1;
            array.AxisX.MajorGrid.Enabled = false;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = "POD";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            // Y tops at 1.1 rather than 1.2, which leaves one 0.1 step above POD 1.
            array.AxisY.Maximum = 1.1;
            array.AxisY.Interval = 0.1;
            array.AxisY.MajorGrid.Enabled = false;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            //Line POD = 0.9
            StripLine stripLine90 = new StripLine();
            stripLine90.IntervalOffset = 0.8995;
            stripLine90.StripWidth = 0.0005;
            stripLine90.BackColor = Color.Gray;
            stripLine90.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisY.StripLines.Add(stripLine90);

            //Line POD = 0.5
            StripLine stripLine50 = new StripLine();
            stripLine50.IntervalOffset = 0.4995;
            stripLine50.StripWidth = 0.0005;
            stripLine50.BackColor = Color.Gray;
            array.AxisY.StripLines.Add(stripLine50);

            //Line POD = 1
            StripLine stripLine100 = new StripLine();
            // The axis maximum here is 1.1, so this strip from 1.0995 to 1.1 draws the top border.
            stripLine100.IntervalOffset = 1.0995;
            stripLine100.StripWidth = 0.0005;
            stripLine100.BackColor = Color.Gray;
            stripLine100.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisY.StripLines.Add(stripLine100);

            StripLine stripLine3 = new StripLine();
            // This draws a dashed right-hand border at the largest size.
            stripLine3.IntervalOffset = x.Max() - 0.0005;
            stripLine3.StripWidth = 0.0005;
            stripLine3.BackColor = Color.Gray;
            stripLine3.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisX.StripLines.Add(stripLine3);

            // A threshold's curve is drawn only if all of its POD values are numbers. One NaN
            // drops the whole curve. y and Thresholds need fifteen entries each.
            int flag1 = 0;
            for(int i=0;i < x.Length; i++)
            {
                // Index i runs up to x.Length - 1 on the array from ToArray, so each inner list
                // needs at least x.Length entries.
                if(double.IsNaN(y[0].ToArray()[i]))
                    flag1 = 1;
            }
            // Once the flag is set it stays at 1. The scan above runs to the end anyway, but its
            // result cannot change after the first NaN.
            if(flag1 == 0)
            {
                Series POD_CL = new Series();
                // The series name must be unique. It also serves as the legend entry, for example
                // "Threshold = 0.5".
                POD_CL.Name = "Threshold = " + Convert.ToString(Thresholds[0]);
                POD_CL.ChartArea = "ChartArea1";
                POD_CL.ChartType = SeriesChartType.Line;
                // Blue matches the marker colour of point 0 in InitathChart. Each later block
                // pairs index k with the colour used for point k there.
                POD_CL.Color = Color.Blue;
                POD_CL.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL.Points.AddXY(x[i], y[0].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL);
            }

            // The remaining fourteen blocks repeat this check and series for indices 1 to 14,
            // differing only in the index, the series name and the colour.
            int flag2 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[1].ToArray()[i]))
                    flag2 = 1;
            }
            if(flag2 == 0)
            {
                Series POD_CL2 = new Series();
                // Two equal threshold values would produce the same series name, and the chart's
                // series collection rejects a duplicate name when it is added.
                POD_CL2.Name = "Threshold = " + Convert.ToString(Thresholds[1]);
                POD_CL2.ChartArea = "ChartArea1";
                POD_CL2.ChartType = SeriesChartType.Line;
                POD_CL2.Color = Color.Fuchsia;
                POD_CL2.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL2.Points.AddXY(x[i], y[1].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL2);
            }

            int flag3 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[2].ToArray()[i]))
                    flag3 = 1;
            }
            if(flag3 == 0)
            {
                Series POD_CL3 = new Series();
                POD_CL3.Name = "Threshold = " + Convert.ToString(Thresholds[2]);
                POD_CL3.ChartArea = "ChartArea1";
                POD_CL3.ChartType = SeriesChartType.Line;
                POD_CL3.Color = Color.GreenYellow;
                POD_CL3.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL3.Points.AddXY(x[i], y[2].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL3);
            }

            int flag4 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[3].ToArray()[i]))
                    flag4 = 1;
            }
            if(flag4 == 0)
            {
                Series POD_CL4 = new Series();
                POD_CL4.Name = "Threshold = " + Convert.ToString(Thresholds[3]);
                POD_CL4.ChartArea = "ChartArea1";
                POD_CL4.ChartType = SeriesChartType.Line;
                POD_CL4.Color = Color.Khaki;
                POD_CL4.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL4.Points.AddXY(x[i], y[3].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL4);
            }

            int flag5 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[4].ToArray()[i]))
                    flag5 = 1;
            }
            if(flag5 == 0)
            {
                Series POD_CL5 = new Series();
                POD_CL5.Name = "Threshold = " + Convert.ToString(Thresholds[4]);
                POD_CL5.ChartArea = "ChartArea1";
                POD_CL5.ChartType = SeriesChartType.Line;
                POD_CL5.Color = Color.MediumOrchid;
                POD_CL5.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL5.Points.AddXY(x[i], y[4].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL5);
            }

            int flag6 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[5].ToArray()[i]))
                    flag6 = 1;
            }
            if(flag6 == 0)
            {
                Series POD_CL6 = new Series();
                POD_CL6.Name = "Threshold = " + Convert.ToString(Thresholds[5]);
                POD_CL6.ChartArea = "ChartArea1";
                POD_CL6.ChartType = SeriesChartType.Line;
                POD_CL6.Color = Color.Red;
                POD_CL6.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL6.Points.AddXY(x[i], y[5].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL6);
            }

            int flag7 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[6].ToArray()[i]))
                    flag7 = 1;
            }
            if(flag7 == 0)
            {
                Series POD_CL7 = new Series();
                POD_CL7.Name = "Threshold = " + Convert.ToString(Thresholds[6]);
                POD_CL7.ChartArea = "ChartArea1";
                POD_CL7.ChartType = SeriesChartType.Line;
                POD_CL7.Color = Color.SkyBlue;
                POD_CL7.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL7.Points.AddXY(x[i], y[6].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL7);
            }

            int flag8 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[7].ToArray()[i]))
                    flag8 = 1;
            }
            if(flag8 == 0)
            {
                Series POD_CL8 = new Series();
                POD_CL8.Name = "Threshold = " + Convert.ToString(Thresholds[7]);
                POD_CL8.ChartArea = "ChartArea1";
                POD_CL8.ChartType = SeriesChartType.Line;
                POD_CL8.Color = Color.Green;
                POD_CL8.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL8.Points.AddXY(x[i], y[7].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL8);
            }

            int flag9 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[8].ToArray()[i]))
                    flag9 = 1;
            }
            if(flag9 == 0)
            {
                Series POD_CL9 = new Series();
                POD_CL9.Name = "Threshold = " + Convert.ToString(Thresholds[8]);
                POD_CL9.ChartArea = "ChartArea1";
                POD_CL9.ChartType = SeriesChartType.Line;
                POD_CL9.Color = Color.MediumTurquoise;
                POD_CL9.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL9.Points.AddXY(x[i], y[8].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL9);
            }

            int flag10 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[9].ToArray()[i]))
                    flag10 = 1;
            }
            if(flag10 == 0)
            {
                Series POD_CL10 = new Series();
                POD_CL10.Name = "Threshold = " + Convert.ToString(Thresholds[9]);
                POD_CL10.ChartArea = "ChartArea1";
                POD_CL10.ChartType = SeriesChartType.Line;
                POD_CL10.Color = Color.Chocolate;
                POD_CL10.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL10.Points.AddXY(x[i], y[9].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL10);
            }

            int flag11 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[10].ToArray()[i]))
                    flag11 = 1;
            }
            if(flag11 == 0)
            {
                Series POD_CL11 = new Series();
                POD_CL11.Name = "Threshold = " + Convert.ToString(Thresholds[10]);
                POD_CL11.ChartArea = "ChartArea1";
                POD_CL11.ChartType = SeriesChartType.Line;
                POD_CL11.Color = Color.DarkBlue;
                POD_CL11.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL11.Points.AddXY(x[i], y[10].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL11);
            }

            int flag12 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[11].ToArray()[i]))
                    flag12 = 1;
            }
            if(flag12 == 0)
            {
                Series POD_CL12 = new Series();
                POD_CL12.Name = "Threshold = " + Convert.ToString(Thresholds[11]);
                POD_CL12.ChartArea = "ChartArea1";
                POD_CL12.ChartType = SeriesChartType.Line;
                POD_CL12.Color = Color.Crimson;
                POD_CL12.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL12.Points.AddXY(x[i], y[11].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL12);
            }

            int flag13 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[12].ToArray()[i]))
                    flag13 = 1;
            }
            if(flag13 == 0)
            {
                Series POD_CL13 = new Series();
                POD_CL13.Name = "Threshold = " + Convert.ToString(Thresholds[12]);
                POD_CL13.ChartArea = "ChartArea1";
                POD_CL13.ChartType = SeriesChartType.Line;
                POD_CL13.Color = Color.Yellow;
                POD_CL13.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL13.Points.AddXY(x[i], y[12].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL13);
            }

            int flag14 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[13].ToArray()[i]))
                    flag14 = 1;
            }
            if(flag14 == 0)
            {
                Series POD_CL14 = new Series();
                POD_CL14.Name = "Threshold = " + Convert.ToString(Thresholds[13]);
                POD_CL14.ChartArea = "ChartArea1";
                POD_CL14.ChartType = SeriesChartType.Line;
                POD_CL14.Color = Color.Violet;
                POD_CL14.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL14.Points.AddXY(x[i], y[13].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL14);
            }

            // Index 14 is the last one read, so any entries of y or Thresholds beyond the
            // fifteenth are never drawn.
            int flag15 = 0;
            for(int i=0;i < x.Length; i++)
            {
                if(double.IsNaN(y[14].ToArray()[i]))
                    flag15 = 1;
            }
            if(flag15 == 0)
            {
                Series POD_CL15 = new Series();
                POD_CL15.Name = "Threshold = " + Convert.ToString(Thresholds[14]);
                POD_CL15.ChartArea = "ChartArea1";
                POD_CL15.ChartType = SeriesChartType.Line;
                POD_CL15.Color = Color.PaleGreen;
                POD_CL15.BorderWidth = 3;

                for(int i = 0; i < x.Length; i++)
                {
                    POD_CL15.Points.AddXY(x[i], y[14].ToArray()[i]);
                }
                this._chart.Series.Add(POD_CL15);
            }

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            // The legend box is taller here, at 45% of the chart height, to hold up to fifteen
            // threshold entries.
            this._chart.Legends["Legend1"].Position = new ElementPosition(70f, 35f, 20f, 45f);
            
            return this._chart;           
        }

        /// <summary>
        /// Plots one value per iteration to show convergence.
        /// </summary>
        public Chart InitConvergenceChart(List<double> Cdata, string b)
        {
            // Cdata is drawn as one line against iteration numbers 1 to Count, with no legend
            // shown.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = " Iteration Number";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            // One extra unit past the last iteration keeps the final point off the right edge. For
            // example, 23 values give a maximum of 24.
            array.AxisX.Maximum = Cdata.Count + 1;
            // This is integer division, giving about five labels. For example, 23 iterations gives
            // an interval of 24 / 5 = 4.
            array.AxisX.Interval = ((Cdata.Count + 1) / 5); 
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The Y range is padded by 10% on each side, with ten ticks across the data range.
            var yrange = Cdata.Max() - Cdata.Min();
            // Values from 2 to 4 give a range of 2, so the axis runs from 1.8 to 4.2 with ticks
            // every 0.2.
            array.AxisY.Minimum = Cdata.Min() - 0.1 * yrange;
            array.AxisY.Maximum = Cdata.Max() + 0.1 * yrange;
            array.AxisY.Interval = yrange/10;
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            StripLine stripLine3 = new StripLine();
            // This draws a border at the axis maximum, Count + 1.
            stripLine3.IntervalOffset = Cdata.Count + 0.9995;
            stripLine3.StripWidth = 0.0005;
            stripLine3.BackColor = Color.Black;
            stripLine3.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisX.StripLines.Add(stripLine3);

            Series Convergence = new Series();
            Convergence.Name = "Convergence Plot";
            Convergence.ChartArea = "ChartArea1";
            Convergence.ChartType = SeriesChartType.Line;
            Convergence.BorderWidth = 3;

            for(int i = 0; i < Cdata.Count; i++)
            {
                // Iterations are numbered from 1, so the first value sits one step right of the
                // origin.
                Convergence.Points.AddXY(i + 1, Cdata[i]);
            }
            this._chart.Series.Add(Convergence);
            
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            // The legend is cleared at the end, so the name "Convergence Plot" is never shown.
            this._chart.Legends.Clear();
            
            return this._chart;
        }

        /// <summary>
        /// This is the same chart as InitConvergenceChart, used for the likelihood history.
        /// </summary>
        public Chart InitLikelihootChart(List<double> Cdata, string b)
        {
            // Every step matches InitConvergenceChart. Only the Y title b passed by the caller
            // tells the two charts apart.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = " Iteration Number";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            array.AxisX.Maximum = Cdata.Count + 1;
            array.AxisX.Interval = ((Cdata.Count + 1) / 5); 
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // Cdata must be non-empty, because Max and Min throw on an empty sequence.
            var yrange = Cdata.Max() - Cdata.Min();
            array.AxisY.Minimum = Cdata.Min() - 0.1 * yrange;
            array.AxisY.Maximum = Cdata.Max() + 0.1 * yrange;
            array.AxisY.Interval = yrange/10;
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            StripLine stripLine3 = new StripLine();
            stripLine3.IntervalOffset = Cdata.Count + 0.9995;
            stripLine3.StripWidth = 0.0005;
            stripLine3.BackColor = Color.Black;
            stripLine3.BorderDashStyle = ChartDashStyle.Dash;
            array.AxisX.StripLines.Add(stripLine3);

            Series Convergence = new Series();
            Convergence.Name = "Convergence Plot";
            Convergence.ChartArea = "ChartArea1";
            Convergence.ChartType = SeriesChartType.Line;
            Convergence.BorderWidth = 3;

            for(int i = 0; i < Cdata.Count; i++)
            {
                Convergence.Points.AddXY(i + 1, Cdata[i]);
            }
            this._chart.Series.Add(Convergence);
            
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends.Clear();
            
            return this._chart;
        }

        /// <summary>
        /// Draws the data, the least-squares line, and a ±z band around the line. A second band and
        /// a y = x reference line are optional.
        /// </summary>
        public Chart InitRegressionChart(double[] x, double[] y, string a, string b, int I, int n)
        {
            // The slope and intercept are computed before any chart object exists. If the
            // statistics throw, _chart still holds the previous chart.
            double slope = ESstatsmath.LregressionSlope(x, y);
            double intercept = ESstatsmath.LregressionIntercept(x, y);
            // The fit and bands are evaluated at 10 points between the smallest and largest x.
            double[] interval = ESstatsmath.Intervalarray(x.Min(), x.Max(), 10);
            double[] newy = new double[interval.Length];
            for(int i = 0; i < interval.Length; i++)
            {
                // newy is the fitted line sampled on the grid. With slope 2 and intercept 1, the
                // grid value 3 gives 7.
                newy[i] = intercept + slope * interval[i];
            }        
            // Gama is a percentage, so 95 becomes 0.95. The resulting z, about 1.645, scales both
            // error bands.
            double z = ESstatsmath.Normsinv(Model.Gama/100f);
            // These four arrays hold the upper and lower edges of the two bands on the same grid
            // as newy, so index i refers to the same x in all five.
            double[] yUpperS = new double[interval.Length];
            double[] yLowerS = new double[interval.Length];
            double[] yUpperF = new double[interval.Length];
            double[] yLowerF = new double[interval.Length];
            for(int i = 0; i < interval.Length; i++)
            {
                // The S band uses the standard error of a single prediction. The F band uses the
                // error of the fitted mean, which is the narrower of the two.
                yUpperS[i] = newy[i] + z * ESstatsmath.estimatestandarderror(x, y, interval[i]);
                // The bands are symmetric about the fit. Each lower value is the fit minus the
                // same amount that was added above it.
                yLowerS[i] = newy[i] - z * ESstatsmath.estimatestandarderror(x, y, interval[i]);
                yUpperF[i] = newy[i] + z * ESstatsmath.estimatemeanerror(x, y, interval[i]);
                yLowerF[i] = newy[i] - z * ESstatsmath.estimatemeanerror(x, y, interval[i]);              
            }
            // The Y axis spans the data and every band, so no curve is clipped, whether or not the
            // F band is drawn.
            double[] allMax  = new double[] { y.Max(), yUpperS.Max(), yLowerS.Max(), yUpperF.Max(), yLowerF.Max() };
            double[] allMin  = new double[] { y.Min(), yUpperS.Min(), yLowerS.Min(), yUpperF.Min(), yLowerF.Min() };
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = a;
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The X bounds scale the data extremes by 0.9 and 1.1, so x from 1 to 10 gives an axis
            // from 0.9 to 11.
            array.AxisX.Minimum = 0.9 * x.Min();
            array.AxisX.Maximum = 1.1 * x.Max();
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The Y axis uses the exact extremes with no padding, so the outermost curve touches
            // the top or bottom edge.
            array.AxisY.Minimum = allMin.Min();
            array.AxisY.Maximum = allMax.Max();
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Regression = new Series();
            Regression.Name = "Data Points";
            Regression.ChartArea = "ChartArea1";
            Regression.ChartType = SeriesChartType.Point;
            Regression.MarkerStyle = MarkerStyle.Circle;
            Regression.MarkerColor = Color.White;
            Regression.MarkerBorderColor = Color.DodgerBlue;
            Regression.MarkerSize = 6;
            Regression.BorderWidth = 2;
            Regression.MarkerBorderWidth = 2;

            for(int i = 0; i < x.Length; i++)
            {
                Regression.Points.AddXY(x[i], y[i]);
            }
            this._chart.Series.Add(Regression);

            Series Regression2 = new Series();
            Regression2.Name = "Linear Fit";
            Regression2.ChartArea = "ChartArea1";
            Regression2.ChartType = SeriesChartType.Line;
            Regression2.Color = Color.DeepPink;
            Regression2.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Regression2.Points.AddXY(interval[i], newy[i]);
            }
            this._chart.Series.Add(Regression2);

            Series Regression3 = new Series();
            // This legend entry stands for both dashed turquoise lines of the S band. For example,
            // Gama 95 gives "± 95% CI".
            Regression3.Name = "± " + Convert.ToString(Model.Gama) + "% CI";
            Regression3.ChartArea = "ChartArea1";
            Regression3.ChartType = SeriesChartType.Line;
            Regression3.BorderDashStyle = ChartDashStyle.Dash;
            Regression3.Color = Color.DarkTurquoise;
            Regression3.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Regression3.Points.AddXY(interval[i], yUpperS[i]);
            }
            this._chart.Series.Add(Regression3);

            Series Regression4 = new Series();
            // The lower half of each band shares its colour with the upper half and is hidden from
            // the legend, so each band appears once in the legend.
            Regression4.IsVisibleInLegend = false;
            Regression4.ChartArea = "ChartArea1";
            Regression4.ChartType = SeriesChartType.Line;
            Regression4.BorderDashStyle = ChartDashStyle.Dash;
            Regression4.Color = Color.DarkTurquoise;
            Regression4.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Regression4.Points.AddXY(interval[i], yLowerS[i]);
            }
            this._chart.Series.Add(Regression4);

            // The F band is drawn only when n is 1.
            if(n == 1)
            {
                Series Regression5 = new Series();
                // The F band is labelled CL, while the S band is labelled CI. Its lower half is
                // again hidden from the legend.
                Regression5.Name = "± " + Convert.ToString(Model.Gama) + "% CL";
                Regression5.ChartArea = "ChartArea1";
                Regression5.ChartType = SeriesChartType.Line;
                Regression5.BorderDashStyle = ChartDashStyle.Dash;
                Regression5.Color = Color.MediumOrchid;
                Regression5.BorderWidth = 2;
                for(int i = 0; i < interval.Length; i++)
                {
                    Regression5.Points.AddXY(interval[i], yUpperF[i]); 
                }
                this._chart.Series.Add(Regression5);

                Series Regression6 = new Series();
                Regression6.IsVisibleInLegend = false;
                Regression6.ChartArea = "ChartArea1";
                Regression6.ChartType = SeriesChartType.Line;
                Regression6.BorderDashStyle = ChartDashStyle.Dash;
                Regression6.Color = Color.MediumOrchid;
                Regression6.BorderWidth = 2;
                for(int i = 0; i < interval.Length; i++)
                {
                    Regression6.Points.AddXY(interval[i], yLowerF[i]);
                }
                this._chart.Series.Add(Regression6);
            }

            if(I == 1)
            {
                Series Regression7 = new Series();
                Regression7.Name = "Ideal";
                Regression7.ChartArea = "ChartArea1";
                Regression7.ChartType = SeriesChartType.Line;
                Regression7.Color = Color.Black;
                Regression7.BorderWidth = 2;
                for(int i = 0; i < interval.Length; i++)
                {
                    // Each grid value is used for both coordinates, which gives the line y = x.
                    Regression7.Points.AddXY(interval[i], interval[i]);
                }
                this._chart.Series.Add(Regression7);
            }

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends["Legend1"].Position = new ElementPosition(20f, 8f, 18f, 20f);
            
            return this._chart;
        }

        /// <summary>
        /// Draws the linear fits of y against three predictor sets alongside the y = x line, on a
        /// common grid.
        /// </summary>
        public Chart InitRegressionComp(double[] x1, double[] x2, double[] x3, double[] y, string a, string b)
        {
            // The overall maximum across the three predictor arrays is taken in two steps.
            double allMax = Math.Max((double)x1.Max(), (double)x2.Max());
                        allMax = Math.Max(allMax, x3.Max());
            // All three fits share one x grid covering the combined range of x1, x2 and x3, so the
            // curves can be compared point for point.
            double [] interval = ESstatsmath.Intervalarray(Math.Min(Math.Min(x1.Min(), x2.Min()), x3.Min()), allMax, 10);
            // Each predictor set is fitted against the same y, so x1, x2 and x3 must each pair
            // with y by index.
            double slope1 = ESstatsmath.LregressionSlope(x1, y);
            double intercept1 = ESstatsmath.LregressionIntercept(x1, y);
            double slope2 = ESstatsmath.LregressionSlope(x2, y);
            double intercept2 = ESstatsmath.LregressionIntercept(x2, y);
            double slope3 = ESstatsmath.LregressionSlope(x3, y);
            double intercept3 = ESstatsmath.LregressionIntercept(x3, y);

            double[] newy1 = new double[interval.Length];
            double[] newy2 = new double[interval.Length];
            double[] newy3 = new double[interval.Length];
            
            for(int i = 0; i < interval.Length; i++)
            {
                newy1[i] = intercept1 + slope1 * interval[i];
                newy2[i] = intercept2 + slope2 * interval[i];
                newy3[i] = intercept3 + slope3 * interval[i];
            }
            // The Y bounds come from the three fitted lines only. The y = x line is not included.
            double[] yAllMax = new double[]{newy1.Max(), newy2.Max(), newy3.Max()};
            double[] yAllMin = new double[]{newy1.Min(), newy2.Min(), newy3.Min()};
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = a;
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The X bounds scale the grid ends by 0.9 and 1.1, so a grid from 2 to 20 gives an
            // axis from 1.8 to 22.
            array.AxisX.Minimum = 0.9 * interval.Min();
            array.AxisX.Maximum = 1.1 * interval.Max();
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // Fitted values from 5 to 30 give a Y axis from 4.5 to 33.
            array.AxisY.Minimum = 0.9*yAllMin.Min();
            array.AxisY.Maximum = 1.1*yAllMax.Max();
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Ideal = new Series();
            Ideal.Name = "Ideal";
            Ideal.ChartArea = "ChartArea1";
            Ideal.ChartType = SeriesChartType.Line;
            Ideal.Color = Color.Black;
            Ideal.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                // The reference line uses the grid value as both x and y, across the same grid as
                // the fits.
                Ideal.Points.AddXY(interval[i], interval[i]);
            }
            this._chart.Series.Add(Ideal);
            Series Linearr = new Series();
            Linearr.Name = "Linear";
            Linearr.ChartArea = "ChartArea1";
            Linearr.ChartType = SeriesChartType.Line;
            Linearr.Color = Color.Crimson;
            Linearr.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                // The fitted value is recomputed here instead of being read from newy1. The
                // numbers are the same.
                Linearr.Points.AddXY(interval[i], intercept1 + slope1 * interval[i]);
            }
            this._chart.Series.Add(Linearr);

            Series Polyy = new Series();
            // The names Linear, Polynomial and Power label the fits of x1, x2 and x3, in that
            // order. The same order is used in InitResiduals.
            Polyy.Name = "Polynomial";
            Polyy.ChartArea = "ChartArea1";
            Polyy.ChartType = SeriesChartType.Line;
            Polyy.Color = Color.DarkCyan;
            Polyy.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Polyy.Points.AddXY(interval[i], intercept2 + slope2 * interval[i]);
            }
            this._chart.Series.Add(Polyy);

            Series Poww = new Series();
            Poww.Name = "Power";
            Poww.ChartArea = "ChartArea1";
            Poww.ChartType = SeriesChartType.Line;
            Poww.Color = Color.CornflowerBlue;
            Poww.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Poww.Points.AddXY(interval[i], intercept3 + slope3 * interval[i]);
            }
            this._chart.Series.Add(Poww);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends["Legend1"].Position = new ElementPosition(20f, 8f, 18f, 18f);
            
            return this._chart;
        }

        /// <summary>
        /// Draws the deviation of each fit from the y = x line across the shared grid.
        /// </summary>
        public Chart InitResiduals(double[] x1, double[] x2, double[] x3, double[] y, string a, string b)
        {
            // The shared grid and the three fits are computed exactly as in InitRegressionComp, so
            // the residuals line up with the comparison chart.
            double allMax = Math.Max((double)x1.Max(), (double)x2.Max());
            allMax = Math.Max(allMax, x3.Max());
            double [] interval = ESstatsmath.Intervalarray(Math.Min(Math.Min(x1.Min(), x2.Min()), x3.Min()), allMax, 10);
            double slope1 = ESstatsmath.LregressionSlope(x1, y);
            double intercept1 = ESstatsmath.LregressionIntercept(x1, y);
            double slope2 = ESstatsmath.LregressionSlope(x2, y);
            double intercept2 = ESstatsmath.LregressionIntercept(x2, y);
            double slope3 = ESstatsmath.LregressionSlope(x3, y);
            double intercept3 = ESstatsmath.LregressionIntercept(x3, y);

            double[] newy1 = new double[interval.Length];
            double[] newy2 = new double[interval.Length];
            double[] newy3 = new double[interval.Length];
            double[] resid1 = new double[interval.Length];
            double[] resid2 = new double[interval.Length];
            double[] resid3 = new double[interval.Length];
            for(int i = 0; i < interval.Length; i++)
            {
                newy1[i] = intercept1 + slope1 * interval[i];
                newy2[i] = intercept2 + slope2 * interval[i];
                newy3[i] = intercept3 + slope3 * interval[i];
                // A residual here is the grid value minus the fitted value. Zero therefore means
                // the fit matches the y = x line at that point.
                resid1[i] = interval[i] - newy1[i];
                resid2[i] = interval[i] - newy2[i];
                resid3[i] = interval[i] - newy3[i];
            }
            // The Y range comes from the residual extremes across all three fits.
            double[] allMaxx = new double[]{resid1.Max(), resid2.Max(), resid3.Max()};
            double[] allMinn = new double[]{resid1.Min(), resid2.Min(), resid3.Min()};
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = a;
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0.9 * interval.Min();
            array.AxisX.Maximum = 1.1 * interval.Max();
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The same 0.9 and 1.1 scaling is applied as on the comparison chart. For example,
            // residuals from 1 to 3 give an axis from 0.9 to 3.3.
            array.AxisY.Minimum = 0.9*allMinn.Min();
            array.AxisY.Maximum = 1.1*allMaxx.Max();
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Ideal = new Series();
            Ideal.Name = "Ideal";
            Ideal.ChartArea = "ChartArea1";
            Ideal.ChartType = SeriesChartType.Line;
            Ideal.Color = Color.Black;
            Ideal.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                // The reference line for residuals is zero rather than y = x.
                Ideal.Points.AddXY(interval[i], 0);
            }
            this._chart.Series.Add(Ideal);
            Series Linearr = new Series();
            Linearr.Name = "Linear";
            Linearr.ChartArea = "ChartArea1";
            Linearr.ChartType = SeriesChartType.Line;
            Linearr.Color = Color.Crimson;
            Linearr.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                // This recomputes resid1 inline. The resid arrays are used only to set the Y
                // range.
                Linearr.Points.AddXY(interval[i], interval[i] - (intercept1 + slope1 * interval[i]));
            }
            this._chart.Series.Add(Linearr);

            Series Polyy = new Series();
            Polyy.Name = "Polynomial";
            Polyy.ChartArea = "ChartArea1";
            Polyy.ChartType = SeriesChartType.Line;
            Polyy.Color = Color.DarkCyan;
            Polyy.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Polyy.Points.AddXY(interval[i], interval[i] - (intercept2 + slope2 * interval[i]));
            }
            this._chart.Series.Add(Polyy);

            Series Poww = new Series();
            Poww.Name = "Power";
            Poww.ChartArea = "ChartArea1";
            Poww.ChartType = SeriesChartType.Line;
            Poww.Color = Color.CornflowerBlue;
            Poww.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Poww.Points.AddXY(interval[i], interval[i] - (intercept3 + slope3 * interval[i]));
            }
            this._chart.Series.Add(Poww);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends["Legend1"].Position = new ElementPosition(20f, 8f, 18f, 18f);
            
            return this._chart;
        }

        /// <summary>
        /// Draws the data against y = x with two fixed-width bands on either side.
        /// </summary>
        public Chart InitSizingAccuracyBands(double[] x, double[] y, string a, string b, double sb1, double sb2)
        {
            // The grid runs from 0 to the axis maximum, so the y = x line and the bands cover the
            // whole plot.
            double[] interval = ESstatsmath.Intervalarray(0, 1.1*x.Max(), 10);
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = a;
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisX.Minimum = 0;
            // A largest x of 10 gives both axes a range from 0 to 11.
            array.AxisX.Maximum = 1.1 * x.Max();
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            // Both axes use the same 0 to 1.1 * x.Max() range, so y = x is drawn at 45 degrees.
            array.AxisY.Maximum = 1.1 * x.Max();
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Regression = new Series();
            Regression.Name = "Data Points";
            Regression.ChartArea = "ChartArea1";
            Regression.ChartType = SeriesChartType.Point;
            Regression.MarkerStyle = MarkerStyle.Circle;
            Regression.MarkerColor = Color.White;
            Regression.MarkerBorderColor = Color.DodgerBlue;
            Regression.MarkerSize = 6;
            Regression.BorderWidth = 2;
            Regression.MarkerBorderWidth = 2;

            for(int i = 0; i < x.Length; i++)
            {
                // The Y range is derived from x alone, so a y value shows only when it lies
                // between 0 and 1.1 * x.Max().
                Regression.Points.AddXY(x[i], y[i]);
            }
            this._chart.Series.Add(Regression);

            Series Ideal = new Series();
            Ideal.Name = "Ideal";
            Ideal.ChartArea = "ChartArea1";
            Ideal.ChartType = SeriesChartType.Line;
            Ideal.Color = Color.Black;
            Ideal.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Ideal.Points.AddXY(interval[i], interval[i]);
            }
            this._chart.Series.Add(Ideal);
            Series Linearr = new Series();
            Linearr.Name = "± " + string.Format("{0:0.00}", sb1);
            Linearr.ChartArea = "ChartArea1";
            Linearr.ChartType = SeriesChartType.Line;
            Linearr.Color = Color.DarkTurquoise;
            Linearr.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                // The bands are parallel offsets of ±sb1 and ±sb2 from y = x. The legend names
                // show the offset to two decimals, for example "± 0.25".
                Linearr.Points.AddXY(interval[i], interval[i] + sb1);
            }
            this._chart.Series.Add(Linearr);
            Series Linearr2 = new Series();
            // The lower sb1 line is hidden from the legend, so a label such as "± 0.25" appears
            // once for both turquoise lines.
            Linearr2.IsVisibleInLegend = false;
            Linearr2.ChartArea = "ChartArea1";
            Linearr2.ChartType = SeriesChartType.Line;
            Linearr2.Color = Color.DarkTurquoise;
            Linearr2.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Linearr2.Points.AddXY(interval[i], interval[i] - sb1);
            }
            this._chart.Series.Add(Linearr2);

            Series Polyy = new Series();
            Polyy.Name = "± " + string.Format("{0:0.00}", sb2);
            Polyy.ChartArea = "ChartArea1";
            Polyy.ChartType = SeriesChartType.Line;
            Polyy.Color = Color.MediumOrchid;
            Polyy.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Polyy.Points.AddXY(interval[i], interval[i] + sb2);
            }
            this._chart.Series.Add(Polyy);
            Series Polyy2 = new Series();
            Polyy2.IsVisibleInLegend = false;
            Polyy2.ChartArea = "ChartArea1";
            Polyy2.ChartType = SeriesChartType.Line;
            Polyy2.Color = Color.MediumOrchid;
            Polyy2.BorderWidth = 2;
            for(int i = 0; i < interval.Length; i++)
            {
                Polyy2.Points.AddXY(interval[i], interval[i] - sb2);
            }
            this._chart.Series.Add(Polyy2);

            // No Size, Width or Height is set here, so the chart keeps its default size until
            // ChartToHTML sets one.
            this._chart.Legends["Legend1"].Position = new ElementPosition(20f, 8f, 20f, 20f);
            return this._chart;
        }

        /// <summary>
        /// Draws measured response points together with a separately sampled fit curve.
        /// </summary>
        public Chart InitResponseChart(double[] r, double[] X, double[] rr, double[] XX, string a, string b, string c, string d)
        {
            // Measured pairs (r, X) are drawn as hollow markers and a fit (rr, XX) as a line, with
            // both axes covering the two together.
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);       

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            // Both axes cover the data and the fit together, padded 10% on each side. This padding
            // assumes positive values.
            double[] Xmin = new double[] { r.Min(), rr.Min() };
            double[] Xmax = new double[] { r.Max(), rr.Max() };
            double[] Ymin = new double[] { X.Min(), XX.Min() };
            double[] Ymax = new double[] { X.Max(), XX.Max() };           
            array.AxisX.Title = a;
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // If r and rr span 1 to 5, the X axis runs from 0.9 to 5.5 with ticks every 0.92.
            array.AxisX.Minimum = 0.9 * Xmin.Min();
            array.AxisX.Maximum = 1.1 * Xmax.Max();
            array.AxisX.Interval = (1.1*Xmax.Max() - 0.9*Xmin.Min())/5;
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            array.AxisY.Title = b;
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0.9 *Ymin.Min();
            array.AxisY.Maximum = 1.1 * Ymax.Max();
            array.AxisY.Interval = (1.1*Ymax.Max() - 0.9*Ymin.Min())/5;
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Regression = new Series();
            // c and d become the legend labels. For example, c = "Amplitude" gives "Amplitude
            // Data", and the two names must differ.
            Regression.Name = c + " Data";
            Regression.ChartArea = "ChartArea1";
            Regression.ChartType = SeriesChartType.Point;
            Regression.MarkerStyle = MarkerStyle.Circle;
            Regression.MarkerColor = Color.White;
            Regression.MarkerBorderColor = Color.DodgerBlue;
            Regression.MarkerSize = 7;
            Regression.BorderWidth = 2;
            Regression.MarkerBorderWidth = 2;

            for(int i = 0; i < r.Length; i++)
            {
                // X pairs with r by index and must be at least as long.
                Regression.Points.AddXY(r[i], X[i]);
            }
            this._chart.Series.Add(Regression);

            Series Regression2 = new Series();
            Regression2.Name = d + " Fit";
            Regression2.ChartArea = "ChartArea1";
            Regression2.ChartType = SeriesChartType.Line;
            Regression2.Color = Color.DeepPink;
            Regression2.BorderWidth = 2;
            for(int i = 0; i < rr.Length; i++)
            {
                // The fit line is joined in rr order, so rr needs to be sorted for a smooth curve.
                Regression2.Points.AddXY(rr[i], XX[i]);
            }
            this._chart.Series.Add(Regression2);
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends[0].Position = new ElementPosition(20f, 8f, 20f, 15f);
            
            return this._chart;
        }

        /// <summary>
        /// Draws a noise histogram with a fitted distribution curve named a.
        /// </summary>
        public Chart InitHistogramChart(double[] Noise, double[] xc, double[] frequency, double[] NoiseInterval, double[] NoiseDistribution, int d, string a)
        {
            // Histogram bars and a fitted distribution line are plotted over the raw noise range,
            // with the Y scale set by whichever peak is taller.
            this._chart = new Chart();
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = "Noise";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // The X axis spans the raw Noise values, not the bin centres in xc, so a bar centred
            // beyond the raw range can fall partly outside the plot.
            array.AxisX.Minimum = Noise.Min();
            array.AxisX.Maximum = Noise.Max();
            // d sets the number of tick intervals across the noise range.
            array.AxisX.Interval = (Noise.Max() - Noise.Min()) / d;
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisX.LabelStyle.Format = "{0:0.00}";
            // The Y scale covers whichever peak is taller, the histogram or the fitted
            // distribution. It is rounded to an integer as on the false-call charts.
            double newmax = Convert.ToInt32(new double[] {frequency.Max(), NoiseDistribution.Max()}.Max());
            array.AxisY.Title = "Frequency of Occurrence";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            // A histogram peak of 12.4 and a curve peak of 9 give a newmax of 12, so the axis runs
            // to 13 with ticks every 2.6.
            array.AxisY.Maximum = newmax + 1;
            array.AxisY.Interval = (newmax + 1)/5;
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            array.AxisY.LabelStyle.Format = "{0:0.00}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series Histogram = new Series();
            Histogram.Name = "Noise Histogram";
            Histogram.ChartArea = "ChartArea1";
            Histogram.ChartType = SeriesChartType.Column;
            Histogram.Color = Color.MediumOrchid;
            Histogram.BorderWidth = 2;

            // Bar i is placed at centre xc[i] with height frequency[i], so the two arrays are
            // paired by index.
            for(int i = 0; i < xc.Length; i++)
            {
                Histogram.Points.AddXY(xc[i], frequency[i]);
            }
            this._chart.Series.Add(Histogram);

            Series Histogram2 = new Series();
            // a is used directly as the series name and legend label, so it must differ from
            // "Noise Histogram".
            Histogram2.Name = a;
            Histogram2.ChartArea = "ChartArea1";
            Histogram2.ChartType = SeriesChartType.Line;
            Histogram2.Color = Color.Black;
            Histogram2.BorderWidth = 2;
            for(int i = 0; i < NoiseInterval.Length; i++)
            {
                // NoiseDistribution pairs with NoiseInterval by index and must be at least as
                // long.
                Histogram2.Points.AddXY(NoiseInterval[i], NoiseDistribution[i]);
            }
            this._chart.Series.Add(Histogram2);
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";

            this._chart.Legends[0].Position = new ElementPosition(70f, 8f, 20f, 15f);
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// Draws the probability of a false call against the noise threshold.
        /// </summary>
        public Chart InitthFalseCallThresholdsChart(double[] Noise, double[] th, double[] FalseCall)
        {
            // FalseCall is drawn against th as a black line with markers. Noise is used only to
            // set the X range.
            this._chart = new Chart();
            //shapes data array and updates chart axis properties
            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisX.Title = "Noise Threshold";
            array.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            // Noise from 1 to 5 gives an axis from 0.9 to 5.5 with ticks every 0.92.
            array.AxisX.Minimum = 0.9 * Noise.Min();
            array.AxisX.Maximum = 1.1 * Noise.Max();
            array.AxisX.Interval = (1.1*Noise.Max() - 0.9*Noise.Min())/5;
            array.AxisX.MajorGrid.Enabled = true;
            array.AxisX.MinorGrid.Enabled = false;
            array.AxisX.LabelStyle.Format = "{0:0.00}";
                
            array.AxisY.Title = "Probability of False Call";
            array.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            array.AxisY.Minimum = 0;
            // The probability of a false call is shown as a percentage from 0 to 100.
            array.AxisY.Maximum = 100;
            array.AxisY.Interval = 20;
            array.AxisY.MajorGrid.Enabled = true;
            array.AxisY.MinorGrid.Enabled = false;
            // The Y labels have no decimals, so they read 0, 20, 40 and so on.
            array.AxisY.LabelStyle.Format = "{0:0}";
            array.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            array.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            // The same points are drawn twice, as a line and as large markers, so the markers are
            // drawn on the line.
            Series Th = new Series();
            Th.Name = "Data Points";
            Th.ChartArea = "ChartArea1";
            Th.ChartType = SeriesChartType.Line;
            Th.Color = Color.Black;
            Th.BorderWidth = 2;

            for(int i = 0; i < th.Length; i++)
            {
                Th.Points.AddXY(th[i], FalseCall[i]);
            }
            this._chart.Series.Add(Th);

            Series Th2 = new Series();
            // The names "Data Points" and "Best Fit" only keep the two series distinct. They are
            // not shown on the chart.
            Th2.Name = "Best Fit";
            Th2.ChartArea = "ChartArea1";
            Th2.ChartType = SeriesChartType.Point;
            Th2.MarkerStyle = MarkerStyle.Circle;
            Th2.MarkerSize = 12;
            Th2.MarkerColor = Color.MediumOrchid;
            for(int i = 0; i < th.Length; i++)
            {
                Th2.Points.AddXY(th[i], FalseCall[i]);
            }
            this._chart.Series.Add(Th2);
            
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Legends[0].Position = new ElementPosition(20f, 20f, 20f, 15f);
            // Clearing the legends removes the one just positioned, so this chart has no legend.
            this._chart.Legends.Clear();
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// Only an empty frame is built here. The caller fills the series by the names "POD" and
        /// "CL 95%", which must stay unchanged.
        /// </summary>
        public Chart InitPODChart()
        {
            // An area, a legend and two empty line series are created. No axis ranges are set, so
            // the chart scales itself once points arrive.
            this._chart = new Chart();

            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            // Only the Y axis gets a minor grid, drawn in silver.
            array.AxisY.MinorGrid.Enabled = true;
            array.AxisY.MinorGrid.LineColor = Color.Silver;
            // The X title is fixed to flaw height in mm, whatever Model.DataType says.
            array.AxisX.Title = " Flaw Height (mm)";
            
            array.AxisY.Title = "POD";

            Series series1 = new Series();
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Blue;
            series1.Legend = "Legend1";
            // LegendText overrides the label the legend shows. Here it equals the name, while
            // series2 shows its name "CL 95%".
            series1.LegendText = "POD";
            series1.Name = "POD";

            Series series2 = new Series();
            series2.BorderDashStyle = ChartDashStyle.Dash;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = Color.Fuchsia;
            series2.Legend = "Legend1";
            series2.Name = "CL 95%";
            
            this._chart.Series.Add(series1);
            this._chart.Series.Add(series2);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// Draws the inspection spread bars, all raw points, the model points, and one line for
        /// each polynomial coefficient set.
        /// </summary>
        public Chart InitModelAssistedBoundsChart(double[] inspectionXs, double[][] inspectionYs, IEnumerable<double[]> polyCoefs, double[] lowerBar, double[] upperBar, double[] modelXs, double[] modelYs)
        {
            // Every inner array must be non-empty, because Min and Max over an empty array throw.
            var minDataY = inspectionYs.Min(ys => ys.Min());
            // Over all inner arrays, {{1, 3}, {2, 7}} gives a maxDataY of 7 and a minDataY of 1.
            var maxDataY = inspectionYs.Max(ys => ys.Max());

            this._chart = new Chart();

            // Create chart area
            ChartArea area = new ChartArea();
            area.Name = "ChartArea1";
            this._chart.ChartAreas.Add(area);

            // Create legend
            Legend legend = new Legend();
            legend.Name = "Legend1";
            this._chart.Legends.Add(legend);

            // Initialize chart
            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            // Titles
            area.AxisX.Title = "X axis Title";

            // Font sizes
            area.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);

            // Range X
            area.AxisX.Minimum = 0.9 * inspectionXs.First();
            // The X range comes from the first and last inspection X, so inspectionXs is read as
            // ascending and must be non-empty. For example, 2 to 10 gives an axis from 1.8 to 11.
            area.AxisX.Maximum = 1.1 * inspectionXs.Last();

            // Grid lines
            area.AxisX.LabelStyle.Format = "{0:0.00}";
            area.AxisX.MajorGrid.Enabled = true;
            area.AxisX.MinorGrid.Enabled = false;

            // Title Y
            area.AxisY.Title = "Y axis Title";

            // Font sizes
            area.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);

            // Range Y
            area.AxisY.Minimum = minDataY * 0.9;
            // The Y range pads the raw data extremes by 10%, so data from 1 to 7 gives an axis
            // from 0.9 to 7.7. Model points, bars and polynomial lines do not enter this range.
            area.AxisY.Maximum = maxDataY * 1.1;

            // Grid lines
            area.AxisY.LabelStyle.Format = "{0:0.00}";
            area.AxisY.MajorGrid.Enabled = true;
            area.AxisY.MinorGrid.Enabled = false;

            // Tickmarks
            area.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            area.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            //Create model number of points series
            Series functionPoints = new Series();
            functionPoints.Name = "Model Points";
            functionPoints.ChartArea = "ChartArea1";
            functionPoints.ChartType = SeriesChartType.Point;
            functionPoints.MarkerStyle = MarkerStyle.Circle;
            functionPoints.MarkerColor = Color.White;
            functionPoints.MarkerBorderColor = Color.LawnGreen;
            functionPoints.MarkerSize = 6;
            functionPoints.BorderWidth = 4;
            functionPoints.MarkerBorderWidth = 3;
            for (int i = 0; i < modelXs.Length; i++)
            {
                // modelYs pairs with modelXs by index and must be at least as long.
                functionPoints.Points.AddXY(modelXs[i], modelYs[i]);
            }
            this._chart.Series.Add(functionPoints);

            // polyCoefs is enumerated once, and each coefficient array becomes one green line.
            // Each name uses the current series count, so the first line after Model Points is
            // "Range1" and the next is "Range2".
            foreach (var k in polyCoefs)
            {
                // Model line
                Series modelLine = new Series()
                {
                    Name    = "Range" + this._chart.Series.Count,
                    ChartArea = "ChartArea1",
                    ChartType = SeriesChartType.Line,
                    Color = Color.Green,
                    MarkerStyle = MarkerStyle.None,
                    MarkerColor = Color.White,
                    MarkerBorderColor = Color.DodgerBlue,
                    MarkerSize = 6,
                    BorderWidth = 2,
                    MarkerBorderWidth = 2
                };
                // Each polynomial is sampled at 50 evenly spaced x values across the axis range.
                // The axis Minimum and Maximum must therefore be set before this loop.
                foreach (var x in Generate.LinearSpaced(50, area.AxisX.Minimum, area.AxisX.Maximum))
                {
                    // Evaluate.Polynomial treats k as coefficients in ascending power order, so k
                    // = {1, 2} gives 1 + 2x. LinearSpaced includes both axis ends among the 50
                    // samples.
                    modelLine.Points.AddXY(x, Evaluate.Polynomial(x, k));
                }
                this._chart.Series.Add(modelLine);
            }

            // YValuesPerPoint is set to 3 in the initializer, before any point is added, because
            // each ErrorBar point carries three Y values.
            Series yRangeBars = new Series()
            {
                Name          = "Sampled Range",
                ChartArea     = "ChartArea1",
                ChartType     = SeriesChartType.ErrorBar,
                YValuesPerPoint = 3,
                MarkerSize      = 3,
                Color         = Color.Red
            };
            for (var i = 0; i < inspectionXs.Length; i++)
            {
                // An ErrorBar point takes three Y values in the order centre, lower, upper. The
                // centre is the midpoint, so lower 2 and upper 6 plot a bar from 2 to 6 centred on
                // 4.
                yRangeBars.Points.AddXY(inspectionXs[i], ((upperBar[i] + lowerBar[i]) * 0.5), lowerBar[i], upperBar[i]);
            }
            this._chart.Series.Add(yRangeBars);

            Series functionPointsInspection = new Series();
            functionPointsInspection.Name = "Data Points";
            functionPointsInspection.ChartArea = "ChartArea1";
            functionPointsInspection.ChartType = SeriesChartType.Point;
            functionPointsInspection.MarkerStyle = MarkerStyle.Circle;
            functionPointsInspection.MarkerColor = Color.White;
            functionPointsInspection.MarkerBorderColor = Color.DodgerBlue;
            functionPointsInspection.MarkerSize = 6;
            functionPointsInspection.BorderWidth = 2;
            functionPointsInspection.MarkerBorderWidth = 2;

            // Each X can carry any number of raw Y values. They all share that X, so they stack
            // vertically, and inspectionYs needs at least inspectionXs.Length arrays.
            for (int i = 0; i < inspectionXs.Length; i++)
            {
                // Add all original inspection points
                foreach (var y in inspectionYs[i])
                {
                    functionPointsInspection.Points.AddXY(inspectionXs[i], y);
                }
            }
            // The raw points are added last, so they are drawn over the bars and the lines.
            this._chart.Series.Add(functionPointsInspection);

            // Final chart size and render
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends[0].Position = new ElementPosition(20f, 8f, 18f, 20f);
            return this._chart;
        }

        /// <summary>
        /// Plots B0 against B1, coloured by likelihood, and marks the maximum-likelihood pair in
        /// black.
        /// </summary>
        public Chart InitModelAssistedScatterPlot(double[] B0s, double[] B1s, double[] likelihoods)
        {
            var palette = ESVisualizer.ESPalette.StandardPalette();
            // The palette range is set from the likelihoods themselves, so the lowest likelihood
            // maps to one end of the colour scale and the highest to the other.
            palette.MinValue = (float)likelihoods.Min();
            // The likelihoods are narrowed to float for the palette, and each point's colour below
            // is looked up with the same cast.
            palette.MaxValue = (float)likelihoods.Max();

            this._chart = new Chart();

            // Create chart area
            ChartArea area = new ChartArea();
            area.Name = "ChartArea1";
            this._chart.ChartAreas.Add(area);

            // Widens a bound away from the data whatever its sign. For example, a minimum of -2
            // becomes -2.2 and a minimum of 3 becomes 2.7, so the lowest point never lands on the
            // axis edge. A value of 0 stays 0 on both sides.
            Func<double, double> getLowerValue = (v) => v > 0 ? v * 0.9 : v * 1.1;
            Func<double, double> getUpperValue = (v) => v > 0 ? v * 1.1 : v * 0.9;

            // Create legend
            Legend legend = new Legend();
            legend.Name = "Legend1";
            this._chart.Legends.Add(legend);

            // Initialize chart
            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";

            // Titles
            area.AxisX.Title = "B0";

            // Font sizes
            area.AxisX.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);

            // Range X
            area.AxisX.Minimum = getLowerValue(B0s.Min());
            // B0 values from 2 to 5 give an axis from 1.8 to 5.5, and values from -4 to -1 give
            // -4.4 to -0.9.
            area.AxisX.Maximum = getUpperValue(B0s.Max());
            // If every B0 is the same, or all are zero, the minimum and maximum come out equal and
            // the axis would have no span. Adding 1 gives it a width.
            if(area.AxisX.Maximum == area.AxisX.Minimum)
            {
                // If every B0 is 0, both bounds are 0, so the axis becomes 0 to 1.
                area.AxisX.Maximum += 1;
            }

            // Grid lines
            area.AxisX.LabelStyle.Format = "{0:0.00}";
            area.AxisX.MajorGrid.Enabled = true;
            area.AxisX.MinorGrid.Enabled = false;

            // Title Y
            area.AxisY.Title = "B1";

            // Font sizes
            area.AxisY.TitleFont = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);

            // Range Y
            area.AxisY.Minimum = getLowerValue(B1s.Min());
            // B1 uses the same widening rule, so values from -3 to 6 give an axis from -3.3 to
            // 6.6.
            area.AxisY.Maximum = getUpperValue(B1s.Max());
            // This guards against equal bounds for B1, in the same way as for B0.
            if (area.AxisY.Maximum == area.AxisY.Minimum)
            {
                area.AxisY.Maximum += 1;
            }

            // Grid lines
            area.AxisY.LabelStyle.Format = "{0:0.00}";
            area.AxisY.MajorGrid.Enabled = true;
            area.AxisY.MinorGrid.Enabled = false;

            // Tickmarks
            area.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
            area.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

            Series scatter = new Series();
            scatter.Name = "Data Points";
            scatter.ChartArea = "ChartArea1";
            scatter.ChartType = SeriesChartType.Point;
            scatter.MarkerStyle = MarkerStyle.Diamond;
            scatter.MarkerColor = Color.White;
            scatter.MarkerSize = 6;
            scatter.BorderWidth = 2;
            scatter.MarkerBorderWidth = 2;
            for(int i = 0; i < B0s.Length; i++)
            {
                // B1s and likelihoods are read with the same index as B0s and must each be at
                // least as long.
                scatter.Points.AddXY(B0s[i], B1s[i]);
                // Points.Last() is the point just added, so each marker takes the palette colour
                // of its own likelihood.
                var point = scatter.Points.Last();
                point.Color = point.BorderColor = point.MarkerColor = palette.ValueColor((float)likelihoods[i]);
            }

            // This is the index with the largest likelihood. That point is appended a second time
            // after the loop, so it is drawn after the coloured copy and sits on top as a larger
            // black marker.
            var opt_i = Enumerable.Range(0, B0s.Length).MaxBy(i => likelihoods[i]);
            scatter.Points.AddXY(B0s[opt_i], B1s[opt_i]);
            var optPoint = scatter.Points.Last();
            optPoint.Color = optPoint.BorderColor = optPoint.MarkerColor = Color.Black;
            // The marker size comes from the series value of 6, so the best point is drawn at size
            // 12. Its border widths are also doubled from 2 to 4.
            optPoint.MarkerSize *= 2;
            optPoint.BorderWidth *= 2;
            optPoint.MarkerBorderWidth *= 2;
            // This scatter series has no legend entry, because its colours vary point by point.
            scatter.IsVisibleInLegend = false;

            this._chart.Series.Add(scatter);

            // Final chart size and render
            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            this._chart.Legends[0].Position = new ElementPosition(20f, 8f, 18f, 20f);
            return this._chart;
        }

        /// <summary>
        /// This is an empty frame like InitPODChart, with the same two series names for the caller
        /// to fill.
        /// </summary>
        public Chart InitSizingChart()
        {
            // This builds exactly the same frame as InitPODChart, including the POD axis titles
            // and series names.
            this._chart = new Chart();

            ChartArea array = new ChartArea();
            array.Name = "ChartArea1";
            this._chart.ChartAreas.Add(array);

            Legend legend1 = new Legend();
            legend1.Name = "Legend1";
            this._chart.Legends.Add(legend1);

            this._chart.Location = new Point(0, 0);
            this._chart.Name = "chart";
            array.AxisY.MinorGrid.Enabled = true;
            array.AxisY.MinorGrid.LineColor = Color.Silver;
            array.AxisX.Title = " Flaw Height (mm)";
            
            array.AxisY.Title = "POD";

            Series series1 = new Series();
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Blue;
            series1.Legend = "Legend1";
            series1.LegendText = "POD";
            series1.Name = "POD";

            Series series2 = new Series();
            series2.BorderDashStyle = ChartDashStyle.Dash;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = Color.Fuchsia;
            series2.Legend = "Legend1";
            series2.Name = "CL 95%";
            
            this._chart.Series.Add(series1);
            this._chart.Series.Add(series2);

            this._chart.Size = new Size(500, 500);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            this._chart.Width = 1000;
            this._chart.Height = 1000;
            return this._chart;
        }

        /// <summary>
        /// Writes the current chart as two PNG images, one at the requested size and one at three
        /// times that size, and passes both to Image2. _chart must already be set by one of the
        /// Init methods.
        /// </summary>
        public void ChartToHTML(int width = 570, int height = 430)
        {
            // The Width and Height set by the Init method are overwritten here, so the defaults of
            // 570 by 430 decide the size of the small image.
            this._chart.Width = width;
            this._chart.Height = height;
            // This bitmap is always 570 by 430, whatever width and height are passed, and is not
            // written to any file.
            var bmp = new Bitmap(570, 430);
            this._chart.DrawToBitmap(bmp, new Rectangle(0, 0, 570, 430));
            bmp.Dispose();
            // Each call to FormatTempFileName supplies the name for one save, with an empty first
            // argument, the PNG extension and the folder from Controller.TempPath().
            var filenameSmall = Utility.FormatTempFileName(string.Empty, "PNG", Controller.TempPath());
            // The size set just above decides the size of the saved image, so the resize must come
            // before each save.
            this.Chart.SaveImage(filenameSmall, ChartImageFormat.Png);

            // The large copy is three times the requested size. The defaults give 1710 by 1290.
            this._chart.Width = width * 3;
            this._chart.Height = height * 3;
            var filenameLarge = Utility.FormatTempFileName(string.Empty, "PNG", Controller.TempPath());
            this.Chart.SaveImage(filenameLarge, ChartImageFormat.Png);
            // Image2 receives the small file name first and the large one second. The chart is
            // left at the large size afterwards.
            this.Image2(filenameSmall, filenameLarge);
        }

        /// <summary>
        /// This returns true for columns to hide from report tables. The result depends on
        /// Model.DataType, so the same column can be hidden for one data type and shown for
        /// another.
        /// </summary>
        private bool ExcludeField(string FieldName)
        {
            // Internal bookkeeping columns are never shown in the report tables.
            if((FieldName == "GUID") || (FieldName == "Filtered"))
            {
                return true;
            }
            // A column with an empty name is also hidden.
            if(FieldName == "")
            {
                return true;
            }
            // Only the measured and sizing fields for the chosen dimension are kept. For depth
            // data, the position, length and height columns are hidden.
            if(Model.DataType == DataTypes.ActualDepth)
            {
                // For example, "AUTDepth" returns false here and is shown, while "DTLength"
                // returns true and is hidden.
                return ((((FieldName == "AUTPosition") || (FieldName == "AUTLength")) || (FieldName == "AUTHeight")) || (FieldName == "DTPosition")) || (FieldName == "DTLength") || (FieldName == "DTHeight");
            }
            if(Model.DataType == DataTypes.ActualLength)
            {
                // For length data the depth and height columns are hidden instead, so "AUTLength"
                // is shown and "AUTDepth" is hidden.
                return ((((FieldName == "AUTPosition") || (FieldName == "AUTDepth")) || (FieldName == "AUTHeight")) || (FieldName == "DTPosition")) || (FieldName == "DTDepth") || (FieldName == "DTHeight");
            }
            // For any other data type, no dimension field is excluded.
            return ((Model.DataType == DataTypes.ActualHeight) && ((((FieldName == "AUTPosition") || (FieldName == "AUTLength")) || (FieldName == "AUTDepth")) || (FieldName == "DTPosition") || (FieldName == "DTLength") || (FieldName == "DTDepth")));
        }

        /// <summary>
        /// The noise table is written with the same column and row rules as the inspection table.
        /// </summary>
        public void OutputNoiseData()
        {
            this.OutputData(Model.DataNoise);
        }

        /// <summary>
        /// The inspection table goes through the same OutputData path, so excluded and empty
        /// columns and filtered rows are handled identically.
        /// </summary>
        public void OutputInspectionData()
        {
            this.OutputData(Model.DataInspection);
        }
                
        /// <summary>
        /// A cell counts as empty if it is null, DBNull, or a string made only of whitespace. Any
        /// other value, including 0, counts as content.
        /// </summary>
        private bool IsCellEmpty(object cell)
        {
            // DBNull is the value a DataTable holds for a missing cell, so it is tested alongside
            // null.
            if(cell == null || cell is DBNull)
            {
                return true;
            }
            // The "is string" test runs first, so the "as" cast cannot give null here. A
            // non-string such as false counts as content.
            if(cell is string && string.IsNullOrWhiteSpace(cell as string))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes one cell of the current row. It takes the whole row, so the Hit column can read
        /// the Amplitude column of the same row.
        /// </summary>
        private void BuildCellText(DataRow dr, DataColumn col)
        {
            // The Hit column is shown as text. Its source depends on the analysis method.
            if (col.ColumnName == "Hit")
            {
                // In hit/miss mode the stored flag is shown directly. Otherwise the hit is
                // recomputed from the Amplitude against Model.Threshold, so with a threshold of
                // 50, an amplitude of 49.9 shows as Miss.
                if (Model.Method == Methods.HitMiss)
                {
                    // In hit/miss mode the cell must hold a bool, and the cast throws on DBNull.
                    base.TableCellText((bool)dr[col] ? "Hit" : "Miss");
                }
                else
                {
                    // Otherwise the hit is derived from amplitude. A null amplitude, or one that
                    // is not a float, compares false and shows as Miss. An amplitude equal to the
                    // threshold counts as a Hit.
                    base.TableCellText(dr["Amplitude"] as float? >= (Model.Threshold)? "Hit" : "Miss");
                }
            }
            else
            {
                // Interpolating the cell gives an empty string for DBNull and null.
                base.TableCellText($"{dr[col.ColumnName]}");
            }
        }

        /// <summary>
        /// Writes a table of the data, with a running row number followed by the visible columns.
        /// </summary>
        private void OutputData(DataTable data)
        {
            // Table and TableRow are paired with Table_ and TableRow_ below. They are opened and
            // closed in nested order, the header row first.
            base.Table();
            base.TableRow("class='HeaderSection'");
            // "#" heads the row-number column, which comes before the data columns.
            base.TableCellText("#");

            // A column is listed only if it is not excluded and at least one row has a non-empty
            // value. This check scans all rows, filtered ones included.
            var cols = data.Columns.Cast<DataColumn>().Where(col => !ExcludeField(col.ColumnName)).Where(col => data.AsEnumerable().Any(r => !IsCellEmpty(r[col])));
            var visableCols = new List<DataColumn>();
            // The columns are fixed once here, so the header and every row use the same list, and
            // the row scan runs only once.
            visableCols = cols.ToList();
            foreach (DataColumn col in visableCols)
            {
                // The header shows each column's caption from Model.FieldCaption, not the raw
                // column name.
                base.TableCell("", "<B>{0}</B>", new object[] { Model.FieldCaption(col.ColumnName) });
            }
            // This closes the header row before any data row is opened.
            base.TableRow_();

            // rowNo starts at 0 and is incremented before use, so the first row shown is numbered
            // 1.
            var rowNo = 0;
            // Rows are written in the table's own order. No sorting is applied.
            foreach (DataRow dr in data.Rows)
            {
                // Filtered rows are skipped. A missing Filtered value counts as not filtered.
                if (!dr.GetBool("Filtered", false))
                {
                    base.TableRow("class='RowSection'");
                    // The numbers count only the rows that are shown, so they stay consecutive
                    // after filtering.
                    ++rowNo;
                    // Each row begins with its number in the "#" column, which keeps it aligned
                    // with the header.
                    base.TableCellText("{0}", new object[]{ rowNo});

                    foreach (DataColumn col in visableCols)
                    {
                        // Cells use the same visableCols list as the header, so each row has one
                        // cell per header column after "#".
                        BuildCellText(dr, col);
                    }
                    base.TableRow_();
                }
            }
            // This closes the table opened at the start of the method.
            base.Table_();
        }
    }
}
