using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class RecommendModelTests
    {
        static System.Data.DataRow AddRow(float size, float amplitude)
        {
            return Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "", null, null, amplitude, null, null, null, null, null, null, null, null, size);
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
        }

        [Fact]
        public void LogitDataRecommendsLogit()
        {
            Model.New();
            Model.Method = Methods.HitMiss;
            Model.DataType = DataTypes.ActualHeight;
            Model.Threshold = 0.5f;
            // Forty rows a size, the size placed where POD = 1 / (1 + exp(-1.2 (a - 5))) equals the
            // share of ticked Hit boxes, so only the logit curve in a fits every share exactly.
            foreach (int hits in new[] { 1, 2, 4, 10, 20, 30, 36, 38, 39 })
                for (int k = 0; k < 40; k++)
                    AddRow((float)(5 + Math.Log(hits / (40.0 - hits)) / 1.2), 0f)["Hit"] = k < hits;
            using (var frm = new frmRecomendModel())
                Assert.Equal("Recommended model: Logit (a)", frm.Controls.Find("lblRecommended", true)[0].Text);
        }

        [Fact]
        public void FewerThan27RowsIsNotEnoughData()
        {
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                Model.New();
                for (int i = 1; i <= 26; i++)
                    AddRow(i, 50f);
                var item = All(frm).OfType<ToolStrip>().SelectMany(s => s.Items.Find("cmdRecomendModel", true)).First();
                item.PerformClick();
                Assert.Contains("Not enough data.", frm.html.GetHTML());
            }
        }
    }
}
