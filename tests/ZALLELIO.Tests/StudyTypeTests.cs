using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZALLELIO.Processors;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class StudyTypeTests
    {
        static void AddRow(double size, double amplitude)
        {
            Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "", null, null, (float)amplitude, null, null, null, null, null, null, null, null, (float)size);
        }

        // â = 5 + 4a plus noise of sd 3, so â crosses the threshold 40 at a = 8.75.
        static void SignalRows()
        {
            for (int i = 0; i < 30; i++)
                AddRow(1 + i * 0.5, 5 + 4 * (1 + i * 0.5) + 3 * ESstatsmath.Normsinv(((i * 7) % 30 + 0.5) / 30));
        }

        // Six rows a size; the share of hits follows POD = 1 / (1 + exp(-1.2 (a - 5))).
        static void HitMissRows()
        {
            for (int a = 1; a <= 10; a++)
            {
                int hits = (int)Math.Round(6 / (1 + Math.Exp(-1.2 * (a - 5))));
                for (int k = 0; k < 6; k++)
                    AddRow(a, k < hits ? 80 : 0);
            }
        }

        // Runs a study on the rows given and returns the report, after checking that the HTML file
        // and every chart image it names were written.
        static string Run(Action rows, Action start, ConfidenceMethods method = ConfidenceMethods.Wald, string panel = null, params string[] boxes)
        {
            Directory.CreateDirectory(Controller.TempPath());
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                Controller.ShowNoProcessor();
                Model.New();
                Model.DataType = DataTypes.ActualHeight;
                Model.Threshold = 40f;
                Model.Saturation = 100f;
                Model.Gama = 95f;
                Model.OutputData = boxes.Length > 0;
                Model.ConfidenceMethod = method;
                rows();
                foreach (var box in boxes)
                    ((CheckBox)frm.Controls.Find(panel, true)[0].Controls[box]).Checked = true;
                start();
                var html = frm.html.GetHTML();
                Assert.Equal(html, File.ReadAllText(Path.Combine(Controller.TempPath(), "STATUS.html")));
                foreach (Match m in Regex.Matches(html, "\"([^\"]+\\.PNG)\""))
                    Assert.True(File.Exists(m.Groups[1].Value), m.Groups[1].Value);
                return html;
            }
        }

        // The POD parameter table as heading → value.
        static Dictionary<string, double> Parameters(string html)
        {
            var table = html.Substring(html.IndexOf("POD Parameters Table"));
            Func<string, string[]> cells = row =>
            {
                var r = table.Substring(table.IndexOf(row));
                return Regex.Matches(r.Substring(0, r.IndexOf("</TR>")), "<TD[^>]*>(.*?)</TD>").Cast<Match>()
                    .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")).ToArray();
            };
            return cells("HeaderSection").Zip(cells("RowSection"), (k, v) => new { k, v })
                .ToDictionary(p => p.k, p => double.TryParse(p.v, out var d) ? d : double.NaN);
        }

        static readonly Dictionary<string, Action> Starts = new Dictionary<string, Action>
        {
            ["AhatvsA"] = () => Controller.StartChartAhatvsA(false),
            ["AhatvsANT"] = () => Controller.StartChartAhatvsA(true),
            ["Logit"] = () => Controller.StartChartLogit(false),
            ["LogitNT"] = () => Controller.StartChartLogit(true),
            ["Probit"] = () => Controller.StartChartProbit(false),
            ["LogLog"] = () => Controller.StartChartLogLog(false),
            ["CLogLog"] = () => Controller.StartChartCLogLog(false),
        };

        [Theory]
        [InlineData("AhatvsA", 7.5, 10)]
        [InlineData("AhatvsANT", 7, 11)]
        [InlineData("Logit", 4, 6)]
        [InlineData("LogitNT", 4, 6)]
        [InlineData("Probit", 4, 6)]
        [InlineData("LogLog", 4, 6)]
        [InlineData("CLogLog", 4, 6)]
        public void StudyTypeReportsItsPODSizes(string study, double a50Min, double a50Max)
        {
            var html = Run(study.StartsWith("Ahat") ? SignalRows : (Action)HitMissRows, Starts[study]);
            var p = Parameters(html);
            Assert.InRange(p["a50"], a50Min, a50Max);
            Assert.InRange(p["a90"], p["a50"], 15);
            Assert.InRange(p["a90/95"], p["a90"], 20);
            Assert.Equal(study.EndsWith("NT"), p.ContainsKey("Number of Bins"));
            Assert.DoesNotMatch(@"</TD>\s*</TD>", html);
        }

        /// <summary>
        /// The likelihood of a hit at score z is the model's own POD at z, as the fit's iterations
        /// take it.
        /// </summary>
        [Fact]
        public void HitMissLikelihoodFollowsTheModelsLink()
        {
            var all = new AllProcessorData { DataOptions = new ProcessorDataOptions() };
            var theta = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(new[] { 0.0, 1.0 });
            foreach (var (model, pod) in new (Func<AllProcessorData, ProcessorCalculations>, double)[] {
                (ProcessorCalcluationBuilder.Logit, 1 / (1 + Math.Exp(-1))), (ProcessorCalcluationBuilder.Probit, MathNet.Numerics.Distributions.Normal.CDF(0, 1, 1)),
                (ProcessorCalcluationBuilder.LogLog, Math.Exp(-Math.Exp(-1))), (ProcessorCalcluationBuilder.CLogLog, 1 - Math.Exp(-Math.Exp(1))) })
                Assert.Equal(pod, model(all).Likelihood(all.DataOptions, theta, 1, 1, 1), 10);
        }

        /// <summary>
        /// With every response between threshold and saturation the â vs a fit is a plain linear
        /// regression, so its AIC is n ln(2π RSS/n) + n + 2·3.
        /// </summary>
        [Fact]
        public void AhatvsAReportsTheAICOfItsRegression()
        {
            double[] a = Enumerable.Range(0, 30).Select(i => 12 + i * 0.3).ToArray();
            double[] y = a.Select((x, i) => (double)(float)(5 + 4 * x + 3 * ESstatsmath.Normsinv(((i * 7) % 30 + 0.5) / 30))).ToArray();
            var html = Run(() => { for (int i = 0; i < 30; i++) AddRow(a[i], y[i]); }, Starts["AhatvsA"], ConfidenceMethods.Wald, "UIAhatvsA", "chkShowStatisticalCharts");
            double b1 = ESstatsmath.LregressionSlope(a, y), b0 = ESstatsmath.LregressionIntercept(a, y);
            double rss = a.Select((x, i) => Math.Pow(y[i] - b0 - b1 * x, 2)).Sum();
            Assert.Equal(30 * Math.Log(2 * Math.PI * rss / 30) + 30 + 6, double.Parse(Regex.Match(html, @"AIC = ([-\d.]+)").Groups[1].Value), 0.02);
        }

        /// <summary>
        /// In the Hit/Miss measure (threshold 0.5) a study takes the ticked Hit boxes as 1 and the
        /// others as 0, as it takes 1/0 amplitudes at that threshold.
        /// </summary>
        [Fact]
        public void HitMissMeasureTakesTheHitColumn()
        {
            Action ones = () =>
            {
                HitMissRows();
                Model.Threshold = 0.5f;
                foreach (System.Data.DataRow r in Model.DataInspection.Rows)
                    r["Amplitude"] = (float)r["Amplitude"] > 40 ? 1f : 0f;
            };
            var amplitudes = Parameters(Run(ones, Starts["Logit"]));
            var hits = Parameters(Run(() =>
            {
                ones();
                Model.Method = Methods.HitMiss;
                foreach (System.Data.DataRow r in Model.DataInspection.Rows)
                {
                    r["Hit"] = (float)r["Amplitude"] == 1f;
                    r["Amplitude"] = DBNull.Value;
                }
            }, Starts["Logit"]));
            Model.Method = Methods.UT;
            Assert.InRange(hits["a50"], 4, 6);
            Assert.Equal(amplitudes, hits);
        }

        [Theory]
        [InlineData("AhatvsA", "UIAhatvsA", 14, "chkplots", "chkthopt", "chkShowStatisticalCharts")]
        [InlineData("Logit", "UILogit", 9, "chkthopt", "chkConv")]
        public void CheckBoxesAddTheirSections(string study, string panel, int charts, params string[] boxes)
        {
            var html = Run(study == "Logit" ? HitMissRows : (Action)SignalRows, Starts[study], ConfidenceMethods.Wald, panel, boxes);
            Assert.Equal(charts * 2, Regex.Matches(html, "\\.PNG\"").Count);
            Assert.Equal(boxes.Contains("chkplots"), html.Contains("Regression Plot"));
            Assert.Contains("Threshold Optimization Plot", html);
            Assert.Contains("Convergence Plot", html);
            Assert.Contains("Likelihood Plot", html);
            Assert.Contains("<TD >" + Model.DataInspection.Rows.Count + "</TD>", html);
        }

        [Theory]
        [InlineData("AhatvsA")]
        [InlineData("Logit")]
        public void ConfidenceMethodsGiveTheirOwnBounds(string study)
        {
            var p = ConfidenceBounds.ConfidenceMethodTypes.ToDictionary(m => m, m => Parameters(Run(study == "Logit" ? HitMissRows : (Action)SignalRows, Starts[study], m)));
            Assert.All(p.Values, v => Assert.True(v["a90/95"] > v["a90"]));
            Assert.Equal(4, p.Values.Select(v => v["a90/95"]).Distinct().Count());
            Assert.True(p[ConfidenceMethods.Wilson]["a90/95"] < p[ConfidenceMethods.ClopperPearson]["a90/95"]);
        }

        [Fact]
        public void StudyTypeWithTenRowsIsNotEnoughData()
        {
            var html = Run(() => { for (int i = 1; i <= 10; i++) AddRow(i, 4 * i); }, Starts["AhatvsA"]);
            Assert.Contains("Not enough data.", html);
            Assert.DoesNotContain("POD Parameters Table", html);
        }

        [Fact]
        public void StudyTypeReportsRowsOfSizeZero()
        {
            var html = Run(() => { HitMissRows(); Model.DataInspection.Rows[2]["DTHeight"] = 0f; }, Starts["Logit"]);
            Assert.Contains("Row 3 cannot have a size of 0", html);
            Assert.DoesNotContain("POD Parameters Table", html);
        }
    }
}
