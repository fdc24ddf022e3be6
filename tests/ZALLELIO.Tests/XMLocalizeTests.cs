using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.Services;
using XMLocalize;
using Xunit;

namespace XMLocalize.Tests
{
    /// <summary>
    /// The localization editor's jobs, run through frmMain's own (private) handlers on a shown
    /// window; modal dialogs are answered by a timer.
    /// </summary>
    public class XMLocalizeTests : IDisposable
    {
        // Written exactly as SaveXMLoc writes it.
        const string TwoLocales =
            "<Localization App=\"Demo\" Default=\"English\">\n" +
            "  <Locale ID=\"English\" Font=\"\">\n" +
            "    <Group ID=\"Menu\" Glyph=\"Form\">\n" +
            "      <String ID=\"1001\" Value=\"Open\" />\n" +
            "      <String ID=\"1002\" Value=\"Save\" />\n" +
            "    </Group>\n" +
            "  </Locale>\n" +
            "  <Locale ID=\"French\" Font=\"\">\n" +
            "    <Group ID=\"Menu\" Glyph=\"Form\">\n" +
            "      <String ID=\"1001\" Value=\"Ouvrir\" />\n" +
            "    </Group>\n" +
            "  </Locale>\n" +
            "</Localization>";

        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string dir = Path.Combine(Path.GetTempPath(), "xmloc" + Guid.NewGuid().ToString("N"));
        readonly frmMain main;
        // Loading stores the file as the last one opened; the test host shares that setting.
        readonly string lastOpen = sytarexRegistry.AppSetting.Load("LastOpenFile", "");

        public XMLocalizeTests()
        {
            Directory.CreateDirectory(dir);
            Type program = typeof(frmMain).Assembly.GetType("XMLocalize.Program");
            program.GetField("srvOptions").SetValue(null, new frmOptions());
            main = new frmMain();
            program.GetField("MainForm").SetValue(null, main);
            main.Show();
        }

        public void Dispose()
        {
            main.Dispose();
            sytarexRegistry.AppSetting.Save("LastOpenFile", lastOpen);
            Directory.Delete(dir, true);
        }

        string Write(string name, string xml)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, xml);
            return file;
        }

        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        static void Call(object o, string handler, object sender = null, EventArgs e = null) =>
            o.GetType().GetMethod(handler, Any).Invoke(o, new[] { sender, e ?? EventArgs.Empty });

        static void Accept(Form f) => f.AcceptButton.PerformClick();

        static void Click(Form f, string button) => ((Button)f.Controls.Find(button, true)[0]).PerformClick();

        /// <summary>
        /// Runs act while a timer hands each new modal window, in turn, to the next step.
        /// </summary>
        static void WithDialogs(Action act, params Action<Form>[] steps)
        {
            var queue = new Queue<Action<Form>>(steps);
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Modal && !seen.Contains(x));
                    if (f != null && queue.Count > 0)
                    {
                        seen.Add(f);
                        queue.Dequeue()(f);
                    }
                };
                timer.Start();
                act();
            }
            Assert.Empty(queue);
        }

        TreeNode Node(string id) => Get<TreeView>(main, "treeLocale").Nodes.Find(id, true).Single();

        [Fact]
        public void Open_FillsTreeFromBothLocales_AndSavesBackUnchanged()
        {
            string file = Write("two.xml", TwoLocales);
            Get<OpenFileDialog>(main, "dlgFileOpen").FileName = file;
            WithDialogs(() => Call(main, "cmdFileOpen_Click"), Accept);

            TreeNode menu = main.GetRootNode().Nodes[0];
            Assert.Equal("Demo", main.GetRootNode().Text);
            Assert.Equal("Menu", menu.Text);
            Assert.Equal(new[] { "Open", "Save" }, menu.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "English", "French" }, main.listLocales.Select(l => l.Name));
            Assert.Equal("Ouvrir", main.GetStrings("1001")["French"]);

            Call(main, "cmdFileSave_Click");
            Assert.Equal(TwoLocales, File.ReadAllText(file));
        }

        [Fact]
        public void AddString_SavedAndReopened_KeepsNewIdAndTexts()
        {
            string file = Write("two.xml", TwoLocales);
            main.LoadXMLoc(file);
            TreeView tree = Get<TreeView>(main, "treeLocale");
            tree.SelectedNode = main.GetRootNode().Nodes[0];

            Call(main, "cmdStringAdd_Click");
            TreeNode added = tree.SelectedNode;
            Assert.Equal("1003", added.Name);
            added.EndEdit(true);
            Call(main, "treeLocale_AfterLabelEdit", tree, new NodeLabelEditEventArgs(added, "Print"));
            Get<StringList>(main, "strings").Controls.OfType<StringBox>().Single(b => b.Locale == "French").LString = "Imprimer";
            Call(main, "cmdFileSave_Click");

            main.LoadXMLoc(file);
            Assert.Equal("Print", Node("1003").Text);
            Assert.Equal("Menu", Node("1003").Parent.Text);
            Assert.Equal("Imprimer", main.GetStrings("1003")["French"]);
        }

        [Fact]
        public void AddString_NamingCancelled_LaterRenameIsNoAdd()
        {
            main.LoadXMLoc(Write("two.xml", TwoLocales));
            TreeView tree = Get<TreeView>(main, "treeLocale");
            tree.SelectedNode = main.GetRootNode().Nodes[0];
            Call(main, "cmdStringAdd_Click");
            TreeNode added = tree.SelectedNode;
            added.EndEdit(true);
            Call(main, "treeLocale_AfterLabelEdit", tree, new NodeLabelEditEventArgs(added, null));

            // Only a new string is translated, which here would report the unreachable service.
            Get<CheckBox>(typeof(frmMain).Assembly.GetType("XMLocalize.Program").GetField("srvOptions").GetValue(null), "chkAutoTranslate").Checked = true;
            tree.SelectedNode = Node("1002");
            string told = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal); if (f != null) { told = f.Text; Accept(f); } };
                timer.Start();
                Call(main, "treeLocale_AfterLabelEdit", tree, new NodeLabelEditEventArgs(Node("1002"), "Save file"));
            }
            Assert.Null(told);
        }

        [Fact]
        public void Drag_OntoOwnDescendant_OrOfTheRoot_LeavesTree()
        {
            main.LoadXMLoc(Write("two.xml", TwoLocales));
            TreeView tree = Get<TreeView>(main, "treeLocale");
            TreeNode menu = main.GetRootNode().Nodes[0];
            menu.Expand();
            foreach (TreeNode dragged in new[] { main.GetRootNode(), menu })
            {
                typeof(frmMain).GetField("tnodeDrag", Any).SetValue(main, dragged);
                System.Drawing.Point pt = tree.PointToScreen(Node("1001").Bounds.Location + new System.Drawing.Size(2, 2));
                Call(main, "treeLocale_DragDrop", tree, new DragEventArgs(null, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Same(main.GetRootNode(), menu.Parent);
                Assert.Same(menu, Node("1001").Parent);
            }
        }

        [Fact]
        public void Open_AfterEdits_AsksToSave()
        {
            string file = Write("two.xml", TwoLocales);
            main.LoadXMLoc(file);
            TreeView tree = Get<TreeView>(main, "treeLocale");
            tree.SelectedNode = Node("1001");
            Call(main, "treeLocale_AfterLabelEdit", tree, new NodeLabelEditEventArgs(Node("1001"), "Open file"));

            WithDialogs(() => main.LoadXMLoc(Write("other.xml", TwoLocales)), f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Assert.Contains("<String ID=\"1001\" Value=\"Open file\" />", File.ReadAllText(file));
        }

        [Fact]
        public void Find_ListsMatchingTextWithIdAndLocale()
        {
            main.LoadXMLoc(Write("two.xml", TwoLocales));
            FindBox find = Get<FindBox>(main, "theFindBox");
            Get<TextBox>(find, "txtString").Text = "OUVR";
            Call(find, "cmdFind_Click");

            ListViewItem hit = Get<ListView>(find, "lstResults").Items.Cast<ListViewItem>().Single();
            Assert.Equal(new[] { "1001", "French", "Ouvrir" }, hit.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }

        [Fact]
        public void TableView_ShowsOneLocale_AndFiltersMissing()
        {
            main.LoadXMLoc(Write("two.xml", TwoLocales));
            Call(main, "cmdViewTable_Click");
            DataGridView grid = Get<DataGridView>(main, "gridStrings");
            Func<IEnumerable<LocaleTableItem>> rows = () => grid.Rows.Cast<DataGridViewRow>().Select(r => (LocaleTableItem)r.DataBoundItem);

            Assert.Equal("French", grid.Columns["Localized"].HeaderText);
            Assert.Equal(new[] { "Ouvrir", "" }, rows().Select(i => i.LocalizedString));

            Call(main, "cmdFilterTranslated_Click", Get<ToolStripButton>(main, "cmdFilterTranslated"));
            Assert.Equal("1002", rows().Single().StringID);
        }

        [Fact]
        public void TableEdit_KeptOnReturnToTree_AndSaved()
        {
            string file = Write("two.xml", TwoLocales);
            main.LoadXMLoc(file);
            TreeView tree = Get<TreeView>(main, "treeLocale");
            tree.SelectedNode = Node("1002");
            Call(main, "cmdViewTable_Click");
            Get<DataGridView>(main, "gridStrings").Rows[1].Cells["Localized"].Value = "Enregistrer";

            Call(main, "cmdViewTree_Click");
            tree.SelectedNode = Node("1001");
            Call(main, "cmdFileSave_Click");
            Assert.Contains("<String ID=\"1002\" Value=\"Enregistrer\" />", File.ReadAllText(file));
        }

        [Fact]
        public void ImportUpdate_TakesNewTranslation()
        {
            main.LoadXMLoc(Write("two.xml", TwoLocales));
            string update = Write("update.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + TwoLocales.Replace("\"Ouvrir\" />", "\"Ouvrir\" />\n      <String ID=\"1002\" Value=\"Enregistrer\" />"));
            Get<OpenFileDialog>(main, "dlgFileOpen").FileName = update;

            WithDialogs(() => Call(main, "cmdFileImportUpdate_Click"), Accept, f => { Click(f, "cmdUpdateAll"); Click(f, "cmdClose"); });
            Assert.Equal("Enregistrer", main.GetStrings("1002")["French"]);
        }

        [Fact]
        public void Open_NonNumericId_IsReported_AndOpenFileStays()
        {
            string good = Write("two.xml", TwoLocales);
            main.LoadXMLoc(good);
            string caption = null;
            WithDialogs(() => main.LoadXMLoc(Write("bad.xml", TwoLocales.Replace("1002", "10x2").Replace("French", "German"))), f => { caption = f.Text; Accept(f); });

            Assert.Equal("Open", caption);
            Assert.EndsWith(good, main.Text);
            Assert.Equal("Open", Node("1001").Text);
            // The open file keeps its own locales, so saving it writes them back.
            Assert.Equal(new[] { "English", "French" }, main.listLocales.Select(l => l.Name));
            Call(main, "cmdFileSave_Click");
            Assert.Equal(TwoLocales, File.ReadAllText(good));
        }

        [Fact]
        public void OptionsOK_KeepsChoices_AndEnablesMainWindowAgain()
        {
            WithDialogs(() => Call(main, "cmdFileOptions_Click"), f => { ((CheckBox)f.Controls.Find("chkAutoTranslate", true)[0]).Checked = true; Click(f, "cmdOK"); });
            Assert.True(((frmOptions)typeof(frmMain).Assembly.GetType("XMLocalize.Program").GetField("srvOptions").GetValue(null)).AutoTranslate);
            Assert.True(main.Enabled);
        }
    }
}
