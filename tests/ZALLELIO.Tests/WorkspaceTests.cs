using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic.Gallery;
using ZALLELIO.Processors;
using Xunit;

namespace ZALLELIO.Tests
{
    [Collection("MainForm")]
    public class WorkspaceTests
    {
        const string Workspace = "<STATUSDocument Threshold=\"0.3\" Saturation=\"5\" Gama=\"90\" DataType=\"4\" Method=\"1\" ShowChartDescriptions=\"false\" OutputData=\"true\"><Data>"
            + "<DataItem IndicationID=\"A1\" Operator=\"Op\" Hit=\"true\" Amplitude=\"1.5\" AUTHeight=\"2\" DTHeight=\"2.5\" Side=\"L\" Zone=\"Z\" Type=\"T\" />"
            + "<DataItem IndicationID=\"A2\" Amplitude=\"3\" DTLength=\"4\" /></Data><DataNoise><NoiseDataItem IndicationID=\"N1\" Noise=\"0.2\" /></DataNoise></STATUSDocument>";

        // A private field, looked up through the base classes as well.
        static T F<T>(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        static void Click(frmMain frm, string item)
        {
            var c = F<object>(frm, item);
            c.GetType().GetMethod("PerformClick").Invoke(c, null);
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

        static string StatusFile(string xml = Workspace)
        {
            string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".status");
            if (xml != null) File.WriteAllText(f, xml);
            return f;
        }

        static frmMain Main()
        {
            Directory.CreateDirectory(Controller.TempPath());
            var frm = new frmMain();
            Controller.MainForm = frm;
            frm.Show();
            Controller.ShowNoProcessor();
            Controller.New();
            return frm;
        }

        // Runs act and answers each dialog it opens in turn: a button caption clicks that button, a
        // path is typed into a file dialog and accepted, and null closes the dialog.
        static void Answer(Action act, params string[] answers)
        {
            int i = 0;
            Form last = null;
            EventHandler answer = (o, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (f == null || f is frmMain || f == last || !f.Visible) return;
                last = f;
                string a = answers[i++];
                if (a == null) f.Close();
                else if (f.GetType().Name != "DialogForm") All(f).OfType<Button>().First(b => b.Text == a).PerformClick();
                else
                {
                    var dlg = F<FileDialog>(f, "owner");
                    F<ComboBox>(dlg, "fileNameComboBox").Text = a;
                    F<Button>(dlg, "openSaveButton").PerformClick();
                }
            };
            Application.Idle += answer;
            try { act(); }
            finally { Application.Idle -= answer; }
            Assert.Equal(answers.Length, i);
        }

        static string[] Rows(DataTable t) => t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Skip(1))).ToArray();

        static string[] Ids(DataGridView g) => g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells["IndicationID"].Value)).ToArray();

        static string Parameters() => string.Join("|", Model.Method, Model.DataType, Model.Threshold, Model.Saturation, Model.Gama, Model.ModelAssisted,
            Model.ModelAssistedOnlyCountConverged, Model.ModelAssistedNumIterations, Model.ModelAssistedMaxIterations, Model.ModelAssistedNumPointsToGenerate,
            Model.ModelAssistedNumValuesPerPoint, Model.ModelAssistedDistribution, Model.ShowChartDescriptions, Model.OutputData, Model.ConfidenceMethod);

        static void HeaderClick(DataGridView g, string column) => typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(g, new object[] { new DataGridViewCellMouseEventArgs(g.Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });

        // Clicks a cell (a click gives the grid the focus).
        static void ClickCell(DataGridView g, int row, string column)
        {
            var r = g.GetCellDisplayRectangle(g.Columns[column].Index, row, false);
            g.Focus();
            typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0) });
        }

        // Types into the current cell: a key begins the edit where none is open.
        static void Type(DataGridView g, string text)
        {
            if (!g.IsCurrentCellInEditMode) g.BeginEdit(true);
            g.EditingControl.Text = text;
        }

        static void Key(DataGridView g, Keys key) => typeof(DataGridView).GetMethod("ProcessDataGridViewKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { new KeyEventArgs(key) });

        static void Pump(Func<bool> done)
        {
            for (var end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end; )
                Application.DoEvents();
        }

        [Fact]
        public void NewAsksToSaveAndBindsThreeEmptyTables()
        {
            using (var frm = Main())
            {
                Model.DataInspection.Rows.Add(Guid.NewGuid().ToString())["IndicationID"] = "A1";
                Answer(() => Click(frm, "mnuFileNew"), "Don't Save");
                var tables = new[] { frm.DataGrid, frm.DataGridNoise, frm.DataGridMAPOD }.Select(g => ((BindingSource)g.DataSource).DataSource).ToArray();
                Assert.Equal(new[] { Model.DataInspection, Model.DataNoise, Model.DataMAPOD }, tables);
                Assert.All(tables, t => Assert.Empty(((DataTable)t).Rows));
                Assert.False(Model.IsDirty);
            }
        }

        [Fact]
        public void OpenFillsGridsAndParametersFromPathRecentListAndLastFile()
        {
            string file = StatusFile();
            using (var frm = Main())
            {
                Action opened = () =>
                {
                    Assert.Equal(new[] { "A1", "A2" }, Ids(frm.DataGrid));
                    Assert.Equal(new[] { "N1" }, Ids(frm.DataGridNoise));
                    // The hidden noise grid does not take the keyboard from the rebinding.
                    Assert.False(frm.DataGridNoise.IsCurrentCellInEditMode);
                    Assert.Equal("ET|ActualHeight|0.3|5|90|False|True", string.Join("|", Model.Method, Model.DataType, Model.Threshold, Model.Saturation, Model.Gama, Model.ShowChartDescriptions, Model.OutputData));
                    Assert.Equal(new[] { 0.3f, 5f, 90f }, new[] { "valThreshold", "valSaturation", "valGama" }.Select(v => F<SpinSlider>(frm, v).Value));
                    Assert.True(frm.DataGrid.Columns["Amplitude"].Visible);
                    Assert.EndsWith(" - " + file, frm.Text);
                    Assert.False(Model.IsDirty);
                    Controller.New();
                    Assert.Empty(Ids(frm.DataGrid));
                };
                // The Open dialog and the command line pass the path to Controller.Open.
                Controller.Open(file);
                opened();
                // Unsaved edits are offered for saving first, as Open does.
                Model.DataInspection.Rows.Add(Guid.NewGuid().ToString())["IndicationID"] = "A3";
                Answer(() => F<ToolStripMenuItem>(frm, "mnuFileRecent").DropDownItems[0].PerformClick(), "Don't Save");
                opened();
                // AutoLoad opens the last file at start.
                Controller.Open(sytarexRegistry.AppSetting.Load("LastOpenFile"));
                opened();
            }
        }

        [Fact]
        public void SaveAsAndSaveWriteWhatOpenReadsBack()
        {
            using (var frm = Main())
            {
                Controller.Open(StatusFile());
                Click(frm, "cmdHitMiss");
                Model.DataNoise.Rows.Add(Guid.NewGuid().ToString(), "N2", 0.5f);
                string rows = string.Join("\n", Rows(Model.DataInspection).Concat(Rows(Model.DataNoise))), parameters = Parameters();
                string file = StatusFile(null);
                // Mono's file dialog starts in the desktop folder and complains when it is missing.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
                Answer(() => Click(frm, "mnuFileSaveAs"), file);
                Controller.New();
                Click(frm, "cmdMethodUT");
                Controller.Open(file);
                Assert.Equal(rows, string.Join("\n", Rows(Model.DataInspection).Concat(Rows(Model.DataNoise))));
                Assert.Equal(parameters, Parameters());
                Assert.True(frm.DataGrid.Columns["Hit"].Visible);

                Model.DataInspection.Rows[1]["Side"] = "R";
                Click(frm, "mnuFileSave");
                Controller.Open(file);
                Assert.Equal("R", Model.DataInspection.Rows[1]["Side"]);
            }
        }

        [Theory]
        [InlineData("mnuFileExit", "Save")]
        [InlineData("mnuFileExit", "Don't Save")]
        [InlineData(null, null)]
        public void ExitAndClosingAskToSave(string menu, string answer)
        {
            string file = StatusFile();
            using (var frm = Main())
            {
                Controller.Open(file);
                Model.DataInspection.Rows[0]["Side"] = "R";
                frm.Width = 801 + (answer ?? "").Length;
                Answer(() => { if (menu == null) frm.Close(); else Click(frm, menu); }, answer);
                Assert.Equal(answer == null, frm.Visible);
                Assert.Equal(answer == "Save", File.ReadAllText(file).Contains("Side=\"R\""));
                if (answer != null)
                    Assert.Equal(frm.Width.ToString(), sytarexRegistry.LoadSetting("Width", "", @"FormSettings\frmMain"));
                Model.IsDirty = false;
            }
        }

        [Fact]
        public void DataSelectorAndLayoutGalleryBringTheirPanesForward()
        {
            using (var frm = Main())
            {
                foreach (var (item, view) in new[] { ("cmdDataNoise", "dataviewNoise"), ("cmdMAPODData", "dataviewMAPOD"), ("cmdDataIInspection", "dataviewInspection") })
                {
                    Click(frm, item);
                    var v = F<Control>(frm, view);
                    Assert.Equal(0, v.Parent.Controls.GetChildIndex(v));
                    Assert.Equal(F<ToolStripItem>(frm, item).Text, F<ToolStripItem>(frm, "cmdDataSelector").Text);
                    Assert.Equal(view == "dataviewInspection", F<ToolStripItem>(frm, "cmdShowFilter").Visible);
                }
                var split = F<SplitContainer>(frm, "splitDataCharts");
                var gallery = (GalleryDropDown)F<ToolStripDropDownItem>(frm, "cmdView").DropDown;
                foreach (var (key, data, chart) in new[] { ("Data", true, false), ("Chart", false, true), ("Split", true, true) })
                {
                    typeof(GalleryDropDown).GetMethod("ListItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gallery, new object[] { gallery.Item(key), key });
                    Assert.Equal((data, chart), (!split.Panel1Collapsed, !split.Panel2Collapsed));
                    Assert.Equal(gallery.Item(key).Caption, F<ToolStripItem>(frm, "cmdView").Text);
                }
            }
        }

        [Fact]
        public void PasteChecksEveryValueBeforeAddingRows()
        {
            using (var frm = Main())
            {
                var g = frm.DataGrid;
                // With no cell chosen the paste starts at the first one.
                Clipboard.SetText("A1\tOp\t12.5\nA2\tOp\t20\n");
                Click(frm, "mnuEditPaste");
                Clipboard.SetText("A3\tOp\t7\nA4\tOp\tlarge\n");
                g.CurrentCell = g.Rows[0].Cells["IndicationID"];
                Click(frm, "mnuEditPaste");
                Assert.Equal(new[] { "A1|Op||12.5", "A2|Op||20" }, Model.DataInspection.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Skip(1).Take(4))));
                Assert.Equal(new[] { "A1", "A2" }, Ids(g));
            }
        }

        [Fact]
        public void DeleteRowRemovesFromTheGridThatLastHadFocus()
        {
            using (var frm = Main())
            {
                Controller.Open(StatusFile(Workspace.Replace("</DataNoise>", "<NoiseDataItem IndicationID=\"N2\" /></DataNoise>")));
                foreach (var (view, grid, row, left) in new[] { ("cmdDataNoise", frm.DataGridNoise, 1, "N1"), ("cmdDataIInspection", frm.DataGrid, 0, "A2") })
                {
                    Click(frm, view);
                    grid.Focus();
                    grid.CurrentCell = grid.Rows[row].Cells["IndicationID"];
                    Model.IsDirty = false;
                    Click(frm, "cmdDeleteRow");
                    Assert.Equal(new[] { left }, Ids(grid));
                    Assert.True(Model.IsDirty);
                }
                Assert.Equal(new[] { "A2", "N1" }, Model.DataInspection.Rows.Cast<DataRow>().Concat(Model.DataNoise.Rows.Cast<DataRow>()).Select(r => r["IndicationID"]));
            }
        }

        [Fact]
        public void HeaderClickSortsAndASecondClickReverses()
        {
            using (var frm = Main())
            {
                foreach (var a in new[] { 20f, 10f, 30f })
                    Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "A" + a, null, null, a);
                Controller.ReBindGrid();
                var g = frm.DataGrid;
                foreach (var order in new[] { "A10 A20 A30", "A30 A20 A10" })
                {
                    HeaderClick(g, "Amplitude");
                    Assert.Equal(order, string.Join(" ", Ids(g)));
                }
            }
        }

        [Fact]
        public void FilterFlagsRowsAndLeavesThemOutOfTheStudy()
        {
            using (var frm = Main())
            {
                Model.DataType = DataTypes.ActualLength;
                for (int i = 1; i <= 12; i++)
                    Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "A" + i, null, null, 10f * i, null, null, null, null, null, null, null, null, null, i % 2 == 0 ? "L" : "R");
                Click(frm, "cmdShowFilter");
                var filter = frm.DataViewInspection.filter;
                Assert.True(filter.Visible);
                var amplitude = filter.AddCriteria("Amplitude");
                amplitude.Operator = "Between";
                amplitude.Value = "30";
                All(amplitude).OfType<TextBox>().Single().Text = "100";
                var side = filter.AddCriteria("Side");
                side.Operator = "Is";
                side.Value = "L";
                Pump(() => Model.DataInspection.Rows.Cast<DataRow>().Any(r => true.Equals(r["Filtered"])));
                Assert.Equal("A1 A2 A3 A5 A7 A9 A11 A12", string.Join(" ", Model.DataInspection.Rows.Cast<DataRow>().Where(r => true.Equals(r["Filtered"])).Select(r => r["IndicationID"])));
                var study = new ProcessorDataList();
                study.LoadData(Model.DataInspection, Model.DataType);
                Assert.Equal(new[] { 40.0, 60, 80, 100 }, study.Select(d => (double)d.Amplitude));
                // A criterion's remove button filters again.
                filter.RemoveCriteria(side);
                Assert.Equal(8, Model.DataInspection.Rows.Cast<DataRow>().Count(r => false.Equals(r["Filtered"])));
            }
        }

        [Fact]
        public void TypingInTheNewRowAddsARowWithItsKeyUnderASort()
        {
            using (var frm = Main())
            {
                Controller.Open(StatusFile());
                var g = frm.DataGrid;
                HeaderClick(g, "Amplitude");
                // Clicks a cell and types into it (null leaves it as it is).
                Action<int, string, string> type = (row, column, text) =>
                {
                    ClickCell(g, row, column);
                    if (text != null) Type(g, text);
                };
                type(0, "Amplitude", "9");
                type(1, "IndicationID", null);
                type(g.NewRowIndex, "IndicationID", "A3");
                type(g.CurrentCellAddress.Y, "Amplitude", "7.5");
                type(0, "IndicationID", null);
                type(g.NewRowIndex, "IndicationID", null);
                type(1, "Side", null);
                Pump(() => g.Rows.Count == 4);
                Assert.Equal(new[] { "A2", "A3", "A1" }, Ids(g));
                Assert.Equal(new[] { "A1|9|False", "A2|3|False", "A3|7.5|False" }, Model.DataInspection.Rows.Cast<DataRow>().Select(r => string.Join("|", r["IndicationID"], r["Amplitude"], r["Filtered"])));
                Assert.True(Guid.TryParse((string)Model.DataInspection.Rows[2]["GUID"], out _));
                Assert.True(Model.IsDirty);
            }
        }

        [Fact]
        public void ValuesTypedUnderASortWithDownStayInTheirRows()
        {
            using (var frm = Main())
            {
                foreach (var a in new[] { 20f, 10f, 30f })
                    Model.DataInspection.Rows.Add(Guid.NewGuid().ToString(), "A" + a, null, null, a);
                Controller.ReBindGrid();
                var g = frm.DataGrid;
                HeaderClick(g, "Amplitude");
                // A10 sorts to the end, and the move goes on to the row that comes second then (A30).
                ClickCell(g, 0, "Amplitude");
                Type(g, "50");
                Key(g, Keys.Down);
                Type(g, "5");
                Key(g, Keys.Down);
                Assert.Equal(new[] { "A20|20", "A10|50", "A30|5" }, Model.DataInspection.Rows.Cast<DataRow>().Select(r => string.Join("|", r["IndicationID"], r["Amplitude"])));
            }
        }

        [Fact]
        public void NoiseValuesTypedWithDownOrEnterBecomeRowsAndNoBlankOne()
        {
            using (var frm = Main())
            {
                Click(frm, "cmdDataNoise");
                var g = frm.DataGridNoise;
                // A click on the new row's Noise cell while its ID cell is current, then keys only; then a click on the
                // new row that the last key entered.
                ClickCell(g, g.NewRowIndex, "Noise");
                foreach (var (text, key) in new[] { ("12.1", Keys.Down), ("9.8", Keys.Down), ("11.4", Keys.Return) })
                {
                    Type(g, text);
                    Key(g, key);
                }
                ClickCell(g, g.NewRowIndex, "Noise");
                Type(g, "2.1");
                Key(g, Keys.Return);
                Application.DoEvents();
                Assert.Equal(new object[] { 12.1f, 9.8f, 11.4f, 2.1f }, Model.DataNoise.Rows.Cast<DataRow>().Select(r => r["Noise"]));
                Assert.Equal(g.NewRowIndex, g.CurrentCellAddress.Y);
            }
        }

        [Fact]
        public void HelpAboutOpensTheAboutBox()
        {
            using (var frm = Main())
                Answer(() => Click(frm, "mnuHelpAbout"), "OK");
        }
    }
}
