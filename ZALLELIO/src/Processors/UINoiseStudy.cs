using MathNet.Numerics.Distributions;
using SYTAREX.Services;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZALLELIO.ModelAssistedPOD;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// Probability of False Call: fits normal, log-normal and Weibull distributions to the noise table
    /// and reports how much of the noise passes a threshold. The chosen distribution is drawn over the
    /// histogram and on the false-call charts; the table lists all three.
    /// </summary>
    public class UINoiseStudy : ProcessorUI
    {
        private static readonly string[] Names = { "Normal", "Log-Normal", "Weibull" };
        private static readonly double[] PFC = { 0.1, 0.05, 0.01 };

        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private RadioButton radioNormal;
        private RadioButton radioLogNormal;
        private RadioButton radioWeibull;
        private SYTAREX.UI.Graphite.SpinSlider BinSlider;
        private Label lblDistribution;
        private Label lblHistogram;
        private double[] _noise;
        private IContinuousDistribution[] _fits;
        private double[][] _params;

        public UINoiseStudy()
        {
            InitializeComponent();
        }

        public override bool IsRealTimeProcessor()
        {
            return true;
        }

        /// <summary>
        /// The study reads the noise table, not the inspection rows; like the inspection check in
        /// Controller, fewer than 11 noise values is too little.
        /// </summary>
        public override bool PreValidateData(ReportBuilder reportBuilder)
        {
            _noise = Model.DataNoise.AsEnumerable().Where(r => !r.IsNull("Noise")).Select(r => (double)r.GetFloat("Noise")).ToArray();
            if (_noise.Length >= 11)
                return true;
            reportBuilder.P("Not enough noise data.");
            return false;
        }

        public override void ExecuteCalculation()
        {
            var n = DistributionOptions.FitNormal(_noise);
            var l = DistributionOptions.FitLogNormal(_noise);
            var w = DistributionOptions.FitWeibull(_noise);
            _fits = new IContinuousDistribution[] { n, l, w };
            _params = new[] { new[] { n.Mean, n.StdDev }, new[] { l.Mu, l.Sigma }, new[] { w.Shape, w.Scale } };
        }

        private double Pdf(int i, double x)
        {
            var p = _params[i];
            return i == 0 ? ESstatsmath.NormalPDF(x, p[0], p[1]) : i == 1 ? ESstatsmath.LognormalPDF(x, p[0], p[1]) : ESstatsmath.WeibullPDF(x, p[0], p[1]);
        }

        /// <summary>
        /// The noise level below which the fraction p of the fitted noise lies, i.e. the threshold
        /// whose probability of false call is 1 - p.
        /// </summary>
        private double Quantile(int i, double p)
        {
            var q = _params[i];
            return i == 0 ? q[0] + ESstatsmath.Normsinv(p) * q[1] : i == 1 ? Math.Exp(ESstatsmath.Normsinv(p) * q[1] + q[0]) : ESstatsmath.WeibullCDFInverse(p, q[0], q[1]);
        }

        public override void GenerateReport(ReportBuilder reportBuilder)
        {
            int s = radioLogNormal.Checked ? 1 : radioWeibull.Checked ? 2 : 0;
            int d = BinSlider.ValueInt;
            double min = _noise.Min(), max = _noise.Max(), th = Model.Threshold;
            var p = _params[s];

            var hist = ESstatsmath.histogram(_noise, d);
            var xc = Enumerable.Range(0, hist.GetLength(0)).Select(k => hist[k, 0]).ToArray();
            var freq = Enumerable.Range(0, hist.GetLength(0)).Select(k => hist[k, 1]).ToArray();
            var x = ESstatsmath.Intervalarray(min, max, 100);
            var pdf = x.Select(v => Pdf(s, v)).ToArray();
            // The fitted curve is scaled to counts per bin so it sits on the histogram.
            var counts = pdf.Select(v => v * _noise.Length * (max - min) / d).ToArray();
            var fcx = x.Where(v => v >= th).ToArray();
            var fcpdf = fcx.Select(v => Pdf(s, v)).ToArray();
            var ths = ESstatsmath.Intervalarray(0.9 * min, 1.1 * max, 14);
            var pfc = ths.Select(t => 100 * (1 - _fits[s].CumulativeDistribution(t))).ToArray();

            reportBuilder.Table();
            reportBuilder.TableRow();
            reportBuilder.TableCell("width=`1%`");
            reportBuilder.H2("Noise Histogram - " + Names[s]);
            reportBuilder.InitHistogramChart(_noise, xc, freq, x, counts, d, Names[s]);
            reportBuilder.ChartToHTML(570, 430);
            if (Model.ShowChartDescriptions)
                reportBuilder.P("class=`chart_description`", "The histogram shows how often each noise level occurs in " + d + " bins; the black line is the fitted " + Names[s] + " distribution.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");
            reportBuilder.TableCell("width=`1%`");
            reportBuilder.H2("Probability of False Call - " + Names[s]);
            if (s == 0)
                reportBuilder.InitNormalFalseCallChart(x, pdf, fcx, fcpdf, p[0], p[1]);
            else if (s == 1)
                reportBuilder.InitLogNFalseCallChart(x, pdf, fcx, fcpdf, p[0], p[1]);
            else
                reportBuilder.InitWeibullFalseCallChart(x, pdf, fcx, fcpdf, p[0], p[1]);
            reportBuilder.ChartToHTML(570, 430);
            if (Model.ShowChartDescriptions)
                reportBuilder.P("class=`chart_description`", "The shaded part of the fitted noise distribution lies above the threshold of " + th + "; its area is the probability of false call. The vertical lines mark the noise levels that 90%, 95% and 99% of the noise stays below.");
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();

            reportBuilder.TableRow();
            reportBuilder.TableCell("width=`1%`");
            reportBuilder.H2("Probability of False Call vs. Threshold");
            reportBuilder.InitthFalseCallThresholdsChart(_noise, ths, pfc);
            reportBuilder.ChartToHTML(570, 430);
            if (Model.ShowChartDescriptions)
                reportBuilder.P("class=`chart_description`", "The percentage of noise above each threshold, from the fitted " + Names[s] + " distribution.");
            reportBuilder.TableCell_();
            reportBuilder.TableCell("width=`100%`", "&nbsp;");
            reportBuilder.TableCell("width=`1%`");
            reportBuilder.H2("Noise Distribution Parameters");
            reportBuilder.Table();
            reportBuilder.TableRow("class='HeaderSection'");
            reportBuilder.TableCell("", "<B>Distribution</B>");
            reportBuilder.TableCell("", "<B>Parameters</B>");
            reportBuilder.TableCell("", "<B>R<sup>2</sup></B>");
            reportBuilder.TableCell("", "<B>PFC at Threshold {0}</B>", th);
            foreach (var f in PFC)
                reportBuilder.TableCell("", "<B>Threshold for PFC {0:0%}</B>", f);
            reportBuilder.TableRow_();
            for (int i = 0; i < 3; i++)
            {
                reportBuilder.TableRow("class='RowSection'");
                reportBuilder.TableCell("", Names[i]);
                reportBuilder.TableCell("", i == 2 ? "β = {0:0.000}, θ = {1:0.000}" : "μ = {0:0.000}, σ = {1:0.000}", _params[i][0], _params[i][1]);
                reportBuilder.TableCell("", "{0:0.000}", DistributionOptions.CalculateR2(_fits[i], _noise));
                reportBuilder.TableCell("", "{0:0.00}%", 100 * (1 - _fits[i].CumulativeDistribution(th)));
                foreach (var f in PFC)
                    reportBuilder.TableCell("", "{0:0.000}", Quantile(i, 1 - f));
                reportBuilder.TableRow_();
            }
            reportBuilder.Table_();
            if (Model.ShowChartDescriptions)
                reportBuilder.P("class=`chart_description`", "PFC is the probability of false call: the chance that noise alone exceeds the threshold. For the log-normal fit μ and σ are those of ln(noise); for the Weibull fit β is the shape and θ the scale. R<sup>2</sup> compares the sorted noise with the fitted quantiles; the closer to 1, the better the fit.");
            reportBuilder.TableCell_();
            reportBuilder.TableRow_();
            reportBuilder.Table_();

            if (Model.OutputData)
                reportBuilder.OutputNoiseData();
        }

        /// <summary>
        /// Every option control is wired here, so a change rebuilds the report at once.
        /// </summary>
        private void OptionsChanged(object sender, EventArgs e)
        {
            Controller.RefreshCurrentProcessor(false, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblDistribution = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioNormal = new System.Windows.Forms.RadioButton();
            this.radioLogNormal = new System.Windows.Forms.RadioButton();
            this.radioWeibull = new System.Windows.Forms.RadioButton();
            this.lblHistogram = new System.Windows.Forms.Label();
            this.BinSlider = new SYTAREX.UI.Graphite.SpinSlider();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDistribution
            // 
            this.lblDistribution.AutoSize = true;
            this.lblDistribution.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDistribution.Location = new System.Drawing.Point(6, 9);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Text = "Noise Distribution";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioNormal);
            this.panel1.Controls.Add(this.radioLogNormal);
            this.panel1.Controls.Add(this.radioWeibull);
            this.panel1.Location = new System.Drawing.Point(9, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 23);
            this.panel1.TabIndex = 0;
            // 
            // radioNormal
            // 
            this.radioNormal.AutoSize = true;
            this.radioNormal.Checked = true;
            this.radioNormal.Location = new System.Drawing.Point(0, 0);
            this.radioNormal.Size = new System.Drawing.Size(70, 18);
            this.radioNormal.Name = "radioNormal";
            this.radioNormal.TabStop = true;
            this.radioNormal.Text = "Normal";
            this.radioNormal.UseVisualStyleBackColor = true;
            this.radioNormal.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // radioLogNormal
            // 
            this.radioLogNormal.AutoSize = true;
            this.radioLogNormal.Location = new System.Drawing.Point(75, 0);
            this.radioLogNormal.Size = new System.Drawing.Size(90, 18);
            this.radioLogNormal.Name = "radioLogNormal";
            this.radioLogNormal.Text = "Log-Normal";
            this.radioLogNormal.UseVisualStyleBackColor = true;
            this.radioLogNormal.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // radioWeibull
            // 
            this.radioWeibull.AutoSize = true;
            this.radioWeibull.Location = new System.Drawing.Point(170, 0);
            this.radioWeibull.Size = new System.Drawing.Size(70, 18);
            this.radioWeibull.Name = "radioWeibull";
            this.radioWeibull.Text = "Weibull";
            this.radioWeibull.UseVisualStyleBackColor = true;
            this.radioWeibull.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // lblHistogram
            // 
            this.lblHistogram.AutoSize = true;
            this.lblHistogram.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHistogram.Location = new System.Drawing.Point(6, 63);
            this.lblHistogram.Name = "lblHistogram";
            this.lblHistogram.Text = "Histogram";
            // 
            // BinSlider
            // 
            this.BinSlider.CaptionWidth = 100;
            this.BinSlider.Format = "0";
            this.BinSlider.Increment = 1F;
            this.BinSlider.Location = new System.Drawing.Point(7, 84);
            this.BinSlider.Max = 30F;
            this.BinSlider.Min = 5F;
            this.BinSlider.Name = "BinSlider";
            this.BinSlider.Size = new System.Drawing.Size(272, 15);
            this.BinSlider.TabIndex = 1;
            this.BinSlider.Text = "Number of Bins";
            this.BinSlider.Value = 10F;
            this.BinSlider.Changed += new System.EventHandler(this.OptionsChanged);
            // 
            // UINoiseStudy
            // 
            this.Controls.Add(this.lblDistribution);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblHistogram);
            this.Controls.Add(this.BinSlider);
            this.Name = "UINoiseStudy";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
