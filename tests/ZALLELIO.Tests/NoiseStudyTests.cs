using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class NoiseStudyTests
    {
        [Fact]
        public void NormalNoiseGivesItsMeanAndFalseCallThreshold()
        {
            Directory.CreateDirectory(Controller.TempPath());
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                Model.New();
                Model.DataType = DataTypes.ActualHeight;
                // Noise N(10, 2) at evenly spaced quantiles; a threshold of 10 + 1.2816 * 2 passes 10% of it.
                Model.Threshold = 12.563f;
                for (int i = 1; i <= 11; i++)
                    Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "I" + i, null, null, 50f, null, null, null, null, null, null, null, null, (float)i);
                for (int i = 1; i <= 200; i++)
                    Model.DataNoise.Rows.Add(Guid.NewGuid().ToString(), "N" + i, (float)(10 + 2 * ESstatsmath.Normsinv((i - 0.5) / 200)));

                Controller.StartChartNoiseStudy();

                var html = frm.html.GetHTML();
                var row = html.Substring(html.IndexOf(">Normal</TD>"));
                var cells = Regex.Matches(row.Substring(0, row.IndexOf("</TR>")), ">([^<>]*)</TD>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal("10.000", Regex.Match(cells[1], @"= ([\d.]+)").Groups[1].Value);
                Assert.InRange(double.Parse(cells[3].TrimEnd('%')), 9.5, 10.5);
                Assert.InRange(double.Parse(cells[4]), 12.45, 12.6);
            }
        }
    }
}
