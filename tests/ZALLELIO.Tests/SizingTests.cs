using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class SizingTests
    {
        // Measured = 1.1 × actual plus noise of sd 0.2; the instrument response is 10 × actual.
        static string Run(Action start, int rows, params string[] unchecks)
        {
            Directory.CreateDirectory(Controller.TempPath());
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                Controller.ShowNoProcessor();
                Model.New();
                Model.DataType = DataTypes.ActualHeight;
                for (int i = 0; i < rows; i++)
                {
                    double a = 1 + i * 0.3, m = 1.1 * a + 0.2 * ESstatsmath.Normsinv(((i * 7) % 30 + 0.5) / 30);
                    Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "", null, null, (float)(10 * a), null, null, null, null, (float)m, null, null, null, (float)a);
                }
                foreach (var box in unchecks)
                    ((CheckBox)frm.Controls.Find("UISizingOptimization", true)[0].Controls[box]).Checked = false;
                start();
                var html = frm.html.GetHTML();
                foreach (Match m in Regex.Matches(html, "\"([^\"]+\\.PNG)\""))
                    Assert.True(File.Exists(m.Groups[1].Value), m.Groups[1].Value);
                return html;
            }
        }

        static double Cell(string html, string label)
        {
            return double.Parse(Regex.Match(html, Regex.Escape(label) + @"</B></TD>\s*<TD[^>]*>([-\d.]+)<").Groups[1].Value);
        }

        [Fact]
        public void SizingAccuracyFindsTheSlopeOfMeasuredOnActual()
        {
            var html = Run(Controller.StartChartSizingAccuracy, 30);
            Assert.InRange(Cell(html, "Regression Slope"), 1.08, 1.12);
            Assert.InRange(Cell(html, "Regression Intercept"), -0.1, 0.1);
            Assert.True(Cell(html, "R<sup>2</sup>") > 0.99);
            Assert.Equal(4, Regex.Matches(html, "\\.PNG\"").Count);
            Assert.DoesNotMatch(@"</TD>\s*</TD>", html);
        }

        [Fact]
        public void SizingAccuracyReportsFewerThanElevenRowsLeftByTheFilter()
        {
            var html = Run(() =>
            {
                Model.DataInspection.Rows[0]["Filtered"] = true;
                Model.DataInspection.Rows[1]["Filtered"] = true;
                Controller.StartChartSizingAccuracy();
            }, 12);
            Assert.InRange(Cell(html, "Regression Slope"), 0.9, 1.3);
            Assert.Equal(4, Regex.Matches(html, "\\.PNG\"").Count);
        }

        [Fact]
        public void SizingOptimizationShowsTheCheckedFits()
        {
            var html = Run(Controller.StartChartSizingOptimization, 30, "chkpoly", "chkexp");
            Assert.Contains("Optimized Linear Sizing Curve", html);
            Assert.Contains("Optimized Sizing Curves Comparison", html);
            Assert.DoesNotContain("Polynomial Least Squares", html);
            Assert.DoesNotContain("Power Least Squares", html);
            Assert.Equal(12, Regex.Matches(html, "\\.PNG\"").Count);
            Assert.InRange(double.Parse(Regex.Match(html, @"Linear: Measured  Height = ([\d.]+)").Groups[1].Value), 0.095, 0.105);
        }

        [Fact]
        public void ModelAssistedRunFillsTheMAPODGrid()
        {
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                Controller.New();
                Model.DataType = DataTypes.ActualHeight;
                Model.ModelAssisted = true;
                Model.ModelAssistedNumIterations = 20;
                try
                {
                    for (int a = 1; a <= 6; a++)
                        for (int k = 0; k < 4; k++)
                            Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "", null, null, (float)(5 + 8 * a + 3 * k), null, null, null, null, null, null, null, null, (float)a);
                    Controller.StartChartAhatvsA();
                }
                finally { Model.ModelAssisted = false; }
                var rows = frm.DataGridMAPOD.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
                Assert.Equal(6, rows.Count);
                Assert.Equal("13.00, 16.00, 19.00, 22.00", rows[0].Cells["PointValues"].FormattedValue);
                Assert.Equal(1f, rows[0].Cells["UniformR2"].Value);
            }
        }
    }
}
