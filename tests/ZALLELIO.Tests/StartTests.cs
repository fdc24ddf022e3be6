using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.Services;
using ZALLELIO.Processors;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class StartTests
    {
        /// <summary>
        /// Program.Main's steps past the licence check: the nine study panels with "Select Study
        /// Type" in front, and New binds three empty tables to the grids.
        /// </summary>
        [Fact]
        public void StartShowsStudyPanelsAndEmptyWorkspace()
        {
            Directory.CreateDirectory(Controller.TempPath());
            using (var frm = new frmMain())
            {
                Controller.MainForm = frm;
                frm.Show();
                sytarexScreen.VerifyScreenBounds(frm);
                Controller.ShowNoProcessor();
                Controller.New();

                var group = frm.groupProcessorParameters.Controls;
                var expected = new[] { typeof(UIAhatvsA), typeof(UILogit), typeof(UILogLog), typeof(UIProbit), typeof(UICLogLog),
                    typeof(UINoiseStudy), typeof(UISizingAccuracy), typeof(UISizingOptimization), typeof(UINoProcessor) };
                Assert.Equal(expected.Select(t => t.Name).OrderBy(n => n, System.StringComparer.Ordinal),
                    group.OfType<ProcessorUI>().Select(p => p.GetType().Name).OrderBy(n => n, System.StringComparer.Ordinal));
                Assert.IsType<UINoProcessor>(group[0]);
                Assert.Equal("Select Study Type", frm.CurrentProcessorCaption);

                var tables = new[] { frm.DataGrid, frm.DataGridNoise, frm.DataGridMAPOD }.Select(g => (DataTable)((BindingSource)g.DataSource).DataSource).ToList();
                Assert.Equal(new[] { "STATUSData", "STATUSDataNoise", "STATUSMAPODData" }, tables.Select(t => t.TableName));
                Assert.All(tables, t => Assert.Empty(t.Rows));
                Assert.Same(Model.DataNoise, tables[1]);
                // The model starts with the threshold and saturation the panel shows.
                Assert.Equal((40f, 100f), (Model.Threshold, Model.Saturation));
            }
        }
    }
}
