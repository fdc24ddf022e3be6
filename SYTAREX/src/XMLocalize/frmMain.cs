/*
 * Main window of the localization editor. It reads an XML file of Locale elements into a tree
 * where the app is the root, groups are inner nodes and each string node's Tag holds an LStrings
 * map from locale name to text; the table view is built from those same nodes. Loading first
 * merges every locale's strings by ID into a StringTable, then builds the tree shape from the
 * default locale only, while saving walks the tree once per locale and writes the non-empty texts
 * back. The editor panels hold the selected node's data only until the selection moves:
 * AfterSelect calls UpdateCurrentNode before replacing tnodeCurrent, so many commands re-select a
 * node first to commit pending edits. Node kinds are told apart by image index, and the view mode
 * decides whether lookup and translation act on the tree or on the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.Services;
using System.Xml;
using Test.Prototype.BreadCrumb;
using SYTAREX.UI.HTML;
using SYTAREX.UI.Plastic;

namespace XMLocalize
{
    /// <summary>
    /// The find box and the import, export, replace and locale-select dialogs are each given this
    /// form as objMain, so its public members are what they can reach through that reference.
    /// </summary>
    public class frmMain : Form
    {
        //Tree icons
        private const int IMG_APP =                13;																		//Solution icon
		/// <summary>
		/// These indexes match the App and String slots of imgTree (SetKeyName 13 and 14).
		/// IsNodeApp and IsNodeString compare a node's ImageIndex against them, so a node's kind
		/// depends on these numbers staying in step with the image list.
		/// </summary>
		private const int IMG_STRING = 14;																		//Code

        //Display modes
        public enum ViewModes : int
        {
            /// <summary>
            /// Tree edits one string at a time in the per-locale text panel; Table shows one row
            /// per string for a single chosen locale, built fresh by LoadGrid.
            /// </summary>
            Tree = 0,
            Table = 1
        }


        /// <summary>
        /// Read from the root's Default attribute on load; it picks which Locale element supplies
        /// the tree's groups, order and captions, and it seeds the default-language combo box.
        /// </summary>
        string mstrDefaultLocale = "English";				//Default localization
		/// <summary>
		/// Set to 1000 before parsing, so a new string gets at least 1001; e.g. with 1042 as the
		/// highest stored ID, the next added string gets 1043. Every ID must parse as Int32 or the
		/// load fails.
		/// </summary>
		int mintMaxID;																	  //Largest ID encountered during load
	
		/// <summary>
		/// Empty until a file is opened or saved; Save falls back to Save As while it is empty, and
		/// both import commands compare against it to refuse the open file.
		/// </summary>
		private string mstrFileName = "";														//Current filename

		/// <summary>
		/// Rebuilt on every load; each new string gets an empty entry for every locale in it, and
		/// SaveXMLoc writes one Locale element per entry.
		/// </summary>
		public List<LocaleInfo> listLocales;												//Supported locales

		/// <summary>
		/// Kept apart from treeLocale.SelectedNode because AfterSelect must still see the previous
		/// node so it can save that node's panel before this field is replaced.
		/// </summary>
		private TreeNode tnodeCurrent = null;										//Currently selected node
		/// <summary>
		/// Set on mouse down to whatever node is under the pointer, or null, and cleared on mouse
		/// up or after a drop.
		/// </summary>
		private TreeNode tnodeDrag = null;													//Node in process of being dragged
		private bool mblnInDrag = false;												//In drag
		/// <summary>
		/// Lets AfterLabelEdit tell the first naming of a freshly added node from an ordinary
		/// rename, so auto-translation runs only for new strings.
		/// </summary>
		private bool mblnInAdd = false;													//True if adding new strings/nodes
        /// <summary>
        /// Read by CurrentStringID, LocateString and cmdTranslate_Click to choose between the tree
        /// and the grid; it changes only near the end of SetViewMode.
        /// </summary>
        private ViewModes _viewMode = ViewModes.Tree;
        SYTAREX.Services.sytarexRecentFileList srvRecentFileList;
        /// <summary>
        /// Set by edits, deletes and translations; cleared after a successful load or save.
        /// </summary>
        private bool _blnChanged = false;

		public frmMain()
		{
			InitializeComponent();
            // Runs while the tree is still empty, so the selection it saves and restores is blank
            // and the CurrentStringID setter ignores it.
            SetViewMode(ViewModes.Tree);
		}//frmMain

		private void frmMain_Load(object sender, EventArgs e)
		{
			//Open registry based form as desired
            sytarexRegistry.FormSetting.InitMainForm(this, true);
            sytarexRegistry.FormSetting.Load(this);
            // Splitter positions are stored as strings, with the designer value as the fallback so
            // a first run keeps the layout; a stored value that is not a number makes Int32.Parse
            // throw.
            this.viewTree.SplitterDistance = Int32.Parse(sytarexRegistry.AppSetting.Load("splitMain.SplitterDistance", this.viewTree.SplitterDistance.ToString()));
            this.splitFind.SplitterDistance = Int32.Parse(sytarexRegistry.AppSetting.Load("splitFind.SplitterDistance", this.splitFind.SplitterDistance.ToString()));

            // Register the recent file list control
            srvRecentFileList = new sytarexRecentFileList(this.cmdFilesRecentWorkspaces, null);
            // Picking an entry from the recent list goes straight to LoadXMLoc.
            srvRecentFileList.OpenRecentFile += OpenRecentFile;

            // Show/hide the find box
            cmdFind.Checked = !sytarexRegistry.AppSetting.LoadBool("ShowFind", true);
            // The checked state was just set to the opposite of the saved one, and this toggle
            // flips it back while collapsing or showing the find panel; e.g. a saved true becomes
            // false, then the click makes it true and shows the panel.
            cmdFind_Click(null, null);
            // The find box calls back into this form through this reference.
            theFindBox.objMain = this;

            //Fill panels
            panelApp.Dock = DockStyle.Fill;
			panelGroup.Dock = DockStyle.Fill;
			panelString.Dock = DockStyle.Fill;
            // Every image key except App and String becomes both a glyph choice for an existing
            // group and an entry in the add-group drop-down. Those two are left out because they
            // mark the app root and the string nodes.
            foreach (string s in imgTree.Images.Keys)
            {
                if (s != "App" && s != "String")
                {
                    ToolStripItem mnu = contextGroupGlyph.Items.Add(s);
                    mnu.Image = imgTree.Images[s];
                    mnu.Click += GroupGlyphMenuItem;

                    mnu = cmdGroupAdd.DropDownItems.Add(s);
                    mnu.Image = imgTree.Images[s];
                    mnu.Click += AddGroup;
                }
            }
		}//frmMain_Load

        /// <summary>
        /// Open recent file handler
        /// </summary>
        /// <param name="FileName"></param>
        void OpenRecentFile(string FileName)
        {
            // On a failed load, LoadXMLoc shows the error and removes the name from the recent
            // list.
            this.LoadXMLoc(FileName);
        }

        /// <summary>
        /// Change the glyph of the current group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void GroupGlyphMenuItem(object sender, EventArgs e)
		{
			ToolStripItem mnu = (ToolStripItem)sender;
			// The menu caption is the image key, so it doubles as the glyph name; GroupLoad then
			// refreshes the picture and label on the group panel.
			tnodeCurrent.ImageKey = mnu.Text;
			tnodeCurrent.SelectedImageKey = tnodeCurrent.ImageKey;
			GroupLoad();
		}//GroupGlyph

		private void AddGroup(object sender, EventArgs e)
		{
			// Writes the open panel back to the selected node before the tree changes.
			UpdateCurrentNode(); 
			
			TreeNode iNode = tnodeCurrent;

			// A new group goes beside a selected string, i.e. under its parent group; with the app
			// root or a group selected, it goes directly beneath that node.
			if (IsNodeString(iNode))
				iNode = iNode.Parent;

			TreeNode newNode = iNode.Nodes.Add("New Group");
            // The sender is one of the add-group drop-down items built in frmMain_Load, whose
            // caption is the glyph key.
            string glyphkey = (sender as ToolStripMenuItem).Text;
			newNode.ImageKey = glyphkey;
			newNode.SelectedImageKey = glyphkey;
			treeLocale.SelectedNode = newNode;
			
			// Set before BeginEdit so AfterLabelEdit sees it when the user finishes naming the
			// node.
			mblnInAdd = true;
			newNode.BeginEdit();
		}//AddGroup

        /// <summary>
        /// Only the layout and the find-panel visibility are persisted here; the open file name was
        /// already stored on load.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsaved changes: Yes saves them first, Cancel keeps the editor open.
            if (!SaveChanges())
            {
                e.Cancel = true;
                return;
            }
            // Save registry based form settings
            sytarexRegistry.FormSetting.Save(this);
            sytarexRegistry.AppSetting.Save("splitMain.SplitterDistance", this.viewTree.SplitterDistance.ToString());
            sytarexRegistry.AppSetting.Save("splitFind.SplitterDistance", this.splitFind.SplitterDistance.ToString());
            sytarexRegistry.AppSetting.SaveBool("ShowFind", this.cmdFind.Checked);
        }

        /// <summary>
        /// Offers unsaved changes for saving before they would be dropped; false when the user
        /// cancels.
        /// </summary>
        private bool SaveChanges()
        {
            if (_blnChanged)
            {
                DialogResult result = MessageBox.Show("Save the changes?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    return false;
                if (result == DialogResult.Yes)
                    cmdFileSave_Click(this, EventArgs.Empty);
            }
            return true;
        }

        #region Event Handlers
        private void cmdFileExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        void strings_DefaultChanged(object sender, EventArgs e)
        {
            // Keeps the tree caption in step with the default text as it is edited, cut to its
            // first line.
            tnodeCurrent.Text = ShortString(strings.DefaultValue);
            _blnChanged = true;
        }

        void treeLocale_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives null on empty space, which MouseMove treats as nothing to drag.
            tnodeDrag = treeLocale.HitTest(e.Location).Node;
        }

        void treeLocale_MouseUp(object sender, MouseEventArgs e)
        {
            CancelDrag();
        }//treeLocale_MouseUp

        /// <summary>
        /// Returns the text up to the first marker. The verbatim @"\n" is the two characters
        /// backslash and n, and it is checked before a real CRLF; e.g. "Line1\r\nLine2" gives
        /// "Line1", and text with neither marker comes back whole.
        /// </summary>
        string ShortString(string LongString)
        {
            // The name of the node should contain only up to the first \n or \r
            if (LongString.Contains(@"\n"))
            {
                return LongString.Substring(0, LongString.IndexOf(@"\n"));
            }
            else if (LongString.Contains("\r\n"))
            {
                return LongString.Substring(0, LongString.IndexOf("\r\n"));
            }
            else
                return LongString;
        }//ShortName

        void treeLocale_MouseMove(object sender, MouseEventArgs e)
        {
            // Starts a move only while the left button is held over a recorded node; DoDragDrop
            // blocks until the drop or the cancel completes.
            if (!mblnInDrag && tnodeDrag != null && e.Button == MouseButtons.Left)
                treeLocale.DoDragDrop(tnodeDrag, DragDropEffects.Move);
        }//treeLocale_MouseMove

        private void CancelDrag()
        {
            tnodeDrag = null;
            mblnInDrag = false;
        }//CancelDrag

        void treeLocale_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }//treeLocale_DragOver

        void treeLocale_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs carries screen coordinates, so they are mapped into the tree's client
            // area before hit-testing.
            System.Drawing.Point pt = treeLocale.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode tNode = treeLocale.HitTest(pt).Node;

            if (tNode != null)
            {
                // Dropping a node onto itself leaves the tree unchanged.
                if (tNode == tnodeDrag)
                    return;
                // A string is not a container, so a drop onto a string moves the dragged node into
                // that string's group.
                if (IsNodeString(tNode))
                    tNode = tNode.Parent;
                // A node cannot go under itself or its own descendants, which also keeps the app
                // root, the ancestor of every node, in place.
                for (TreeNode tnodeUp = tNode; tnodeUp != null; tnodeUp = tnodeUp.Parent)
                    if (tnodeUp == tnodeDrag)
                        return;
                // The node is detached from its old parent before it is added under the new one.
                tnodeDrag.Parent.Nodes.Remove(tnodeDrag);
                tNode.Nodes.Add(tnodeDrag);
            }
            CancelDrag();
        }//treeLocale_DragDrop

        void treeLocale_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null) //Edit was cancelled
            {
                e.CancelEdit = true;
                mblnInAdd = false;
                return;
            }
            // The new caption is copied into the matching panel field, which GroupSave later
            // writes back to the node.
            if (IsNodeApp(e.Node))
                txtAppName.Text = e.Label;
            if (IsNodeGroup(e.Node))
                txtGroupName.Text = e.Label;
            if (IsNodeString(e.Node))
            {
                // For a string node, the caption being edited is the default-language text itself.
                strings.DefaultValue = e.Label;
                // Auto-translation runs only for a string just created by cmdStringAdd_Click,
                // never on a later rename; the clipboard copy runs after every string edit when
                // that option is on.
                if (mblnInAdd && Program.srvOptions.AutoTranslate)
                    cmdTranslate_Click(sender, null);
                if (Program.srvOptions.CopyNewStrings)
                    cmdCopyLString_Click(sender, null);
            }
            // Cleared after every completed edit, so a later rename of the same node is not
            // treated as new.
            mblnInAdd = false;
            _blnChanged = true;
        }//treeLocale_AfterLabelEdit

        private void cmdFileOptions_Click(object sender, EventArgs e)
        {
            TreeNode tNode = tnodeCurrent;
            // Selecting the root fires AfterSelect, which writes any pending panel edit back to
            // its node before the options dialog can change the locale list.
            treeLocale.SelectedNode = GetRootNode();
            GetRootNode(); //Updates nodes
            Program.srvOptions.InitLocaleList(this);
            Program.srvOptions.ShowDialog(this);
            // The dialog may change listLocales, so the string editor and the locale menus are
            // rebuilt from it afterwards.
            strings.Initialize(listLocales);
            LoadLocaleList();
            // Re-selecting the saved node reloads its panel into the rebuilt editor.
            treeLocale.SelectedNode = tNode;
            this.Focus();
        }//cmdFileOptions_Click

        private void txtAppName_TextChanged(object sender, EventArgs e)
        {
            // Also fires when AppLoad fills the box, which just writes the same caption back.
            tnodeCurrent.Text = txtAppName.Text;
        }//txtAppName_TextChanged

        private void txtGroupName_TextChanged(object sender, EventArgs e)
        {
            tnodeCurrent.Text = txtGroupName.Text;
        }

        private void cmdTranslate_Click(object sender, EventArgs e)
        {
            Status("Requesting Google translation...");

            // In tree mode the string editor translates the current string for its locales; in
            // table mode only the selected row is translated, into the chosen locale.
            try
            {
                if (_viewMode == ViewModes.Tree)
                {
                    // Translate from tree mode
                    strings.TranslateAll();
                }
                else
                {
                    // Translate a single row
                    if (gridStrings.SelectedRows.Count == 0)
                    {
                        // With no row selected, the status is cleared and nothing changes.
                        Status();
                        return;
                    }
                    DataGridViewRow row = gridStrings.SelectedRows[0];
                    LocaleTableItem item = row.DataBoundItem as LocaleTableItem;
                    // The target language is the Localized column header, which LoadGrid sets to the
                    // chosen locale; the source language is always English.
                    item.LocalizedString = SYTAREX.GoogleTranslator.Translate(item.Default, gridStrings.Columns["Localized"].HeaderText, "English");
                }
                _blnChanged = true;
            }
            catch (System.Net.WebException ex)
            {
                // The service can't be reached: the texts stay as they were.
                MessageBox.Show(ex.Message, "Translate", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Status();
        }

        private void cmdCopyLString_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // Copies "$", the string's ID, a space and its tree caption; e.g. node 1005 shown as
            // "Open" gives "$1005 Open".
            Clipboard.SetText(string.Format("${0} {1}", tnodeCurrent.Name, tnodeCurrent.Text));
        }

        private void cmdFind_Click(object sender, EventArgs e)
        {
            // Toggles the button's own checked state and shows the find panel only while it is
            // checked; frmMain_Load relies on this toggle to restore the saved state.
            cmdFind.Checked = !cmdFind.Checked;
            splitFind.Panel2Collapsed = !cmdFind.Checked;
            if (cmdFind.Checked)
                theFindBox.Focus();
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Get reads the selection from whichever view is active and returns "" when nothing is
        /// selected; set finds the ID in the active view and ignores blank values. SetViewMode uses
        /// the pair to keep the selection across a view change.
        /// </summary>
        public string CurrentStringID
        {
            set
            {
                if (value.Trim().Length == 0)
                    return;
                LocateString(value);
            }
            get
            {
                switch(_viewMode)
                {
                    case ViewModes.Tree:
                        return (treeLocale.SelectedNode != null) ? treeLocale.SelectedNode.Name : "";

                    case ViewModes.Table:
                        if (gridStrings.SelectedRows.Count == 0)
                            return "";

                        // Grid rows are bound to LocaleTableItem objects, so the ID comes from the
                        // bound item.
                        LocaleTableItem item = gridStrings.SelectedRows[0].DataBoundItem as LocaleTableItem;
                        return item.StringID;
                }
                return "";
            }
        }

        private void LoadGrid()
        {
            Status("Loading strings...");

            // The filter button's caption is its state: "All" lists every string, and "Missing"
            // lists only strings with no text for the chosen locale.
            bool blnFilter = (cmdFilterTranslated.Text == "All");

            BindingListEx<LocaleTableItem> items = new BindingListEx<LocaleTableItem>();
            // The tree is flattened in tree order, so rows appear in the same order as the strings
            // in the tree.
            List<TreeNode> nodes = this.GetNodes(treeLocale, null);
            foreach (TreeNode tnode in nodes)
            {
                if (IsNodeString(tnode))
                {
                    // Each row wraps the tree node itself, read for the locale named on the
                    // column-B button.
                    LocaleTableItem item = new LocaleTableItem(tnode, cmdColumnBLocale.Text);
                    if (blnFilter || item.LocalizedString.Length == 0)
                        items.Add(item);
                }
            }
            this.gridStrings.DataSource = items;
            // Headers are set after binding; cmdTranslate_Click reads the Localized header back as
            // the target language.
            gridStrings.Columns["Default"].HeaderText = "English";
            gridStrings.Columns["Localized"].HeaderText = cmdColumnBLocale.Text;
            // Called directly so the text columns are sized for the new data.
            gridStrings_Resize(null, null);
            Status();
        }

        /// <summary>
        /// Returns every node, not just strings, in depth-first pre-order, and callers filter with
        /// IsNodeString; e.g. App &gt; Menu &gt; {1001, 1002} gives App, Menu, 1001, 1002.
        /// </summary>
        List<TreeNode> GetNodes(TreeView tree, TreeNodeCollection root = null)
        {
            var nodes = new List<TreeNode>();

            if (root == null)
                root = tree.Nodes;

            foreach (TreeNode topNode in root)
            {
                AppendChildNodes(topNode, nodes);
            }

            return nodes;
        }

        void AppendChildNodes(TreeNode parent, List<TreeNode> list)    
        {
            list.Add(parent);
            foreach (var node in parent.Nodes)
                AppendChildNodes(node as TreeNode, list);
        }

        public void LoadXMLoc(string FileName)
        {
            // Trim the file name
            FileName = FileName.Trim();
            // A blank name is a no-op, as is a cancel of the save prompt, and this early return
            // also skips the SetViewMode call at the end.
            if (FileName.Length == 0 || !SaveChanges())
                return;

            // A load that fails partway gives these back, so the open file stays as it was.
            string strDefaultLocale = mstrDefaultLocale;
            List<LocaleInfo> oldLocales = listLocales;
            int intMaxID = mintMaxID;
            TreeNode tnodeOldTop = GetRootNode();

            try
            {
                // Open the xml file
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(FileName);
                // Get the XML root
                XmlNode xnodeRoot = xmlDoc.DocumentElement;
                // The root's Default attribute names the locale whose element shapes the tree.
                this.mstrDefaultLocale = XMLExtensions.GetAttribute(xnodeRoot, "Default");
                //Load the locales

                listLocales = new List<LocaleInfo>();
                // ID and Font are read from every child of the root, but only Locale elements are
                // kept in the list.
                foreach (XmlNode xnode in xnodeRoot.ChildNodes)
                {
                    LocaleInfo locale = new LocaleInfo();
                    locale.Name = xnode.Attributes.GetNamedItem("ID").Value;
                    locale.Font = XMLExtensions.GetAttribute(xnode, "Font", "");
                    if (xnode.Name == "Locale")
                        listLocales.Add(locale);
                }
                // Sorted once here; the string editor and both locale menus are built from this
                // order.
                listLocales.Sort();
                strings.Initialize(listLocales);
                LoadLocaleList();
                

                //Load Strings into String Table
                StringTable theStringTable = new StringTable();
                // Pass one merges every locale's strings by ID into the table, so each ID maps to
                // one LStrings that holds all its translations.
                LoadStringTable(xnodeRoot, theStringTable);

                //Load tree against the string table
                this.treeLocale.Nodes.Clear();
                TreeNode tnodeTop = new TreeNode(XMLExtensions.GetAttribute(xnodeRoot, "App"), IMG_APP, IMG_APP);
                // Pass two takes groups, order and captions only from the default locale's
                // element, and each string node's Tag is the shared LStrings from the table.
                // Strings that appear only under other locales get no node, so SaveXMLoc, which
                // walks the tree, does not write them back. If no Locale has this ID, loading ends
                // in the catch below.
                XmlNode xnodeLocale = xnodeRoot.SelectSingleNode("//Locale[@ID='" + mstrDefaultLocale + "']");
                LoadLocaleNode(xnodeLocale, tnodeTop, ref theStringTable);
                tnodeTop.Expand();
                this.treeLocale.Nodes.Add(tnodeTop);

                // Update UI
                SetCurrentFile(FileName);
                // Selecting the root fires AfterSelect, which shows the application panel.
                SelectFirstNode();
                _blnChanged = false;
                sytarexRegistry.AppSetting.Save("LastOpenFile", FileName);

            }
            catch (Exception ex)
            {
                // Any parse or load error lands here, including a missing ID or Value attribute or
                // a non-numeric ID, and the file is dropped from the recent list.
                MessageBox.Show(ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srvRecentFileList.RemoveRecentFile(FileName);
                mstrDefaultLocale = strDefaultLocale;
                listLocales = oldLocales;
                mintMaxID = intMaxID;
                strings.Initialize(listLocales);
                LoadLocaleList();
                if (GetRootNode() == null && tnodeOldTop != null)
                    this.treeLocale.Nodes.Add(tnodeOldTop);
            }

            // Reached on success and on failure alike, so the tree view is shown after every
            // attempt.
            SetViewMode(ViewModes.Tree);
        }

        private void SelectColumnBLocale(object sender, EventArgs e)
        {
            // The drop-down items are created in LoadLocaleList with locale names as captions; the
            // picked caption becomes the grid's locale before the grid reloads.
            cmdColumnBLocale.Text = (sender as ToolStripItem).Text;
            LoadGrid();
        }

        private void LoadLocaleList()
        {
            // Clear the dropdown
            cmdColumnBLocale.DropDownItems.Clear();
            cboDefaultLocale.Items.Clear();

            // Cancel if there isn't any list
            if (listLocales == null)
                return;

            // Add items from the locales
            foreach (LocaleInfo li in listLocales)
            {
                cboDefaultLocale.Items.Add(li.Name);

                // English is left out of the column-B choices because the grid's Default column
                // already shows English.
                if (li.Name != "English")
                    cmdColumnBLocale.DropDownItems.Add(li.Name, Properties.Resources.String, SelectColumnBLocale);
            }
            // With a drop-down-list combo box, setting Text selects the matching item when one
            // exists.
            this.cboDefaultLocale.Text = mstrDefaultLocale;
        }

        /// <summary>
        /// Selects the top-level app node, which fires AfterSelect; that commits the previous
        /// node's panel and shows the app panel. Throws when the tree is empty.
        /// </summary>
        private void SelectFirstNode()
        {
            TreeNode tnode = this.treeLocale.Nodes[0];
            while (tnode.Parent != null)
                tnode = tnode.Parent;
            this.treeLocale.SelectedNode = tnode;
        }

        private void LoadStringTable(XmlNode Root, StringTable theStringTable)
        {
            // Reset on each load, so IDs from a previously opened file do not carry over into new
            // IDs.
            this.mintMaxID = 1000;
            //Load up the strings for each locale
            foreach (XmlNode nodeLocale in Root.ChildNodes)
            {
                if (nodeLocale.Name == "Locale")
                {
                    LoadStringTableString(nodeLocale, theStringTable, nodeLocale.Attributes.GetNamedItem("ID").Value);
                }
            }
        }//LoadStringTable

        /// <summary>
        /// Recursive: String children are recorded, and any other child is treated as a group and
        /// descended into with the same locale.
        /// </summary>
        private void LoadStringTableString(XmlNode nodeLocal, StringTable theStringTable, string Locale)
        {
            foreach (XmlNode xnode in nodeLocal.ChildNodes)
            {
                if (xnode.Name == "String")
                {
                    string ID = xnode.Attributes.GetNamedItem("ID").Value;
                    // Tracks the highest numeric ID across all locales; an ID that is not a whole
                    // number throws and ends the load.
                    if (Int32.Parse(ID) > mintMaxID)
                        mintMaxID = Int32.Parse(ID);
                    LStrings theStrings;
                    // E.g. ID 1005 with "Open" under English and "Ouvrir" under French gives
                    // table["1005"] = {English: Open, French: Ouvrir}.
                    if (!theStringTable.ContainsKey(ID))
                    {
                        theStrings = new LStrings();
                        theStringTable.Add(ID, theStrings);
                    }
                    else
                        theStrings = theStringTable[ID];
                    // If an ID occurs twice under the same locale, the first value is kept.
                    if (!theStrings.ContainsKey(Locale))
                    {
                        theStrings.Add(Locale, xnode.Attributes.GetNamedItem("Value").Value);
                    }//if
                }//if
                else
                {
                    this.LoadStringTableString(xnode, theStringTable, Locale);
                }//else - group
            }//foreach
        }//LoadStringTableString

        /// <summary>
        /// Unlike LoadStringTableString, this method handles only String and Group elements; any
        /// other element is skipped with its children.
        /// </summary>
        private void LoadLocaleNode(XmlNode Parent, TreeNode TreeParent, ref StringTable theStringTable)
        {
            foreach (XmlNode xnode in Parent.ChildNodes)
            {
                if (xnode.Name == "String")
                {
                    string ID = xnode.Attributes.GetNamedItem("ID").Value;
                    string Value = xnode.Attributes.GetNamedItem("Value").Value;

                    // The caption is the shortened default text, and the node's Name carries the
                    // ID that LocateStringNode and saving rely on.
                    TreeNode tnode = new TreeNode(ShortString(Value), IMG_STRING, IMG_STRING);
                    tnode.Name = ID;
                    TreeParent.Nodes.Add(tnode);
                    // The ID is always in the table here, because pass one also read the default
                    // locale.
                    tnode.Tag = theStringTable[ID];
                }
                else if (xnode.Name == "Group")
                {
                    string ID = xnode.Attributes.GetNamedItem("ID").Value;
                    // A group's caption is its ID, and SaveXMLocLocale writes the caption back as
                    // the ID, so renaming a group renames it in the file.
                    TreeNode tnode = new TreeNode(ID);
                    // A group without a Glyph attribute gets the Form image.
                    tnode.ImageKey = XMLExtensions.GetAttribute(xnode, "Glyph", "Form");
                    tnode.SelectedImageKey = XMLExtensions.GetAttribute(xnode, "Glyph", "Form");
                    TreeParent.Nodes.Add(tnode);
                    this.LoadLocaleNode(xnode, tnode, ref theStringTable);
                }//else
            }//foreach
        }//LoadLocaleNode

        /// <summary>
        /// Used by both load and save: it records the name, titles the window and adds the file to
        /// the recent list.
        /// </summary>
        private void SetCurrentFile(string FileName)
        {
            this.mstrFileName = FileName;
            this.Text = Application.ProductName + " - " + mstrFileName;
            srvRecentFileList.AddRecentFile(FileName);
        }//SetCurrentFile

        /// <summary>
        /// Returns null for an empty tree; otherwise it returns the first top-level node, which is
        /// the app node.
        /// </summary>
        public TreeNode GetRootNode()
        {
            if (treeLocale.Nodes.Count == 0)
                return null;

            TreeNode tnode = treeLocale.Nodes[0];
            while (tnode.Parent != null)
                tnode = tnode.Parent;

            return tnode;
        }//GetRootNode

        private void SaveXMLoc(string FileName)
        {
            TreeNode tnodeSelect = tnodeCurrent;
            // Selecting the root commits the open panel's edits into the current node's LStrings
            // before anything is written.
            treeLocale.SelectedNode = GetRootNode();
            TreeNode tnodeRoot = GetRootNode();

            XmlDocument theXML = new XmlDocument();
            XmlElement xnodeLocalization;

            // The app name comes from the root caption and Default from the combo box, so changing
            // the combo box changes which locale shapes the tree on the next load.
            xnodeLocalization = XMLExtensions.AddElement(theXML, "Localization", "", "App", tnodeRoot.Text, "Default", cboDefaultLocale.Text);
            // The tree is walked once per locale, so every Locale element gets the same group
            // structure.
            foreach (LocaleInfo locale in listLocales)
            {
                XmlElement xnodeLocale = XMLExtensions.AddElement(xnodeLocalization, "Locale", "", "ID", locale.Name, "Font", locale.Font);
                this.SaveXMLocLocale(xnodeLocale, tnodeRoot, locale.Name);
            }

            theXML.Save(FileName);
            this.SetCurrentFile(FileName);

            // Restoring the selection reloads that node's panel.
            treeLocale.SelectedNode = tnodeSelect;
            // Cleared only when the write above has not thrown.
            _blnChanged = false;
        }//SaveXMLoc

        private void SaveXMLocLocale(XmlNode nodeRoot, TreeNode tnodeRoot, string Locale)
        {
            // Only direct children are iterated here; groups recurse with their new XML element as
            // the parent.
            for (TreeNode tnode = tnodeRoot.FirstNode; tnode != null; tnode = tnode.NextNode)
            {
                if (IsNodeGroup(tnode))
                {
                    XmlNode nodeChild = XMLExtensions.AddElement(nodeRoot, "Group", "", "ID", tnode.Text, "Glyph", tnode.ImageKey);
                    this.SaveXMLocLocale(nodeChild, tnode, Locale);
                }
                if (IsNodeString(tnode))
                {
                    LStrings theStrings;
                    string theValue;
                    // A missing Tag, or one that is not an LStrings, counts as no text.
                    try
                    {
                        theStrings = (LStrings)tnode.Tag;
                        if (theStrings.ContainsKey(Locale))
                            theValue = theStrings[Locale];
                        else
                            theValue = "";
                    }
                    catch
                    {
                        theValue = "";
                    }
                    // Empty texts are left out, so a blank translation and a missing one look the
                    // same in the file; saved values are trimmed.
                    if (theValue.Length > 0)
                        XMLExtensions.AddElement(nodeRoot, "String", "", "ID", tnode.Name, "Value", theValue.Trim());
                }//if
            }//foreach
        }//SaveXMLocLocale

        public void SetViewMode(ViewModes mode)
        {
            cmdViewTable.Checked = (mode == ViewModes.Table);
            cmdViewTree.Checked = (mode == ViewModes.Tree);

            // Add string, add group and delete exist only in tree view; the locale picker, the
            // filter and the report exist only in table view.
            cmdAddString.Visible = cmdGroupAdd.Visible = cmdDelete.Visible = cmdViewTree.Checked;
            cmdReport.Visible = cmdColumnBLocale.Visible = cmdFilterTranslated.Visible = cmdViewTable.Checked;

            // Save the currently selected string
            string ID = CurrentStringID;

            // The ID was read before _viewMode changes, so it comes from the view being left; it
            // is restored after _viewMode is set, so LocateString searches the view being entered.
            switch(mode)
            {
                case ViewModes.Tree:
                    viewTree.BringToFront();
                    viewTree.Dock = DockStyle.Fill;
                    // The string panel is reloaded from its node, so it shows the table's edits,
                    // the one still being typed in the grid too.
                    gridStrings.EndEdit();
                    if (tnodeCurrent != null)
                        StringLoad();
                    break;

                case ViewModes.Table:
                    viewTable.BringToFront();
                    viewTable.Dock = DockStyle.Fill;
                    // The grid is rebuilt on every switch to table view, so it shows tree edits
                    // made since the last switch, the open panel's too.
                    UpdateCurrentNode();
                    LoadGrid();
                    break;
            }

            _viewMode = mode;
            
            // Restore the currently selected string
            CurrentStringID = ID;
        }
        #endregion

        #region Node Methods
        private void treeLocale_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Must run before tnodeCurrent is replaced, because it saves the panel into the node
            // that was selected until now.
            UpdateCurrentNode();
            tnodeCurrent = this.treeLocale.SelectedNode;
            // The app node is matched on ImageIndex directly; after that, IsNodeString separates
            // strings, and every other node gets the group panel.
            if (e.Node.ImageIndex == IMG_APP)
            {
                AppLoad();
                panelApp.BringToFront();
            }
            else
                if (IsNodeString(e.Node))
                {
                    StringLoad();
                    panelString.BringToFront();

                    //Update the toolbar
                    this.cmdDelete.ToolTipText = "Delete selected string";
                }
                else
                {
                    GroupLoad();
                    panelGroup.BringToFront();

                    //Update the toolbar
                    this.cmdDelete.ToolTipText = "Delete selected node";
                }
            // Deleting the app root is never offered.
            this.cmdDelete.Enabled = !IsNodeApp();

            //Update the toolbar
            this.cmdCopyLString.Enabled = IsNodeString();
        }//treeLocale_AfterSelect

        private void GroupLoad()
        {
            if (!IsNodeGroup(tnodeCurrent))
                return;
            txtGroupName.Text = tnodeCurrent.Text;
            // Shows the group's glyph image from imgTree and its key name.
            picGroupGlyph.Image = imgTree.Images[tnodeCurrent.ImageKey];
            lblGroupGlyph.Text = tnodeCurrent.ImageKey;
        }//GroupLoad

        private void GroupSave()
        {
            if (!IsNodeGroup(tnodeCurrent))
                return;
            tnodeCurrent.Text = txtGroupName.Text;
        }//GroupSave

        private void StringLoad()
        {
            if (!IsNodeString(tnodeCurrent))
                return;
            // The Tag object itself is handed to the editor, and StringSave hands it back so the
            // edits land in that node's LStrings.
            LStrings theStrings = (LStrings)tnodeCurrent.Tag;
            lblString.Text = "String " + tnodeCurrent.Name;
            strings.LoadStrings(ref theStrings);
        }//StringLoad

        /// <summary>
        /// An empty message or "Ready" (any case, outer spaces ignored) resets the bar, hides the
        /// progress bar and clears the wait cursor. Any other text is shown, with a wait cursor
        /// unless ShowWaitCursor is false.
        /// </summary>
        public void Status(string Message = "", bool ShowWaitCursor = true)
        {
            if (Message.Length == 0 || string.Compare(Message.Trim(), "Ready", true) == 0)
            {
                lblStatus.Text = "Ready";
                StatusProgress.Visible = false;
                StatusProgress.Enabled = false;

                Application.UseWaitCursor = false;
                this.Cursor = Cursors.Default;
            }
            else
            {
                lblStatus.Text = Message;

                if (ShowWaitCursor)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.UseWaitCursor = true;
                }
            }
            // Processes pending messages so the status repaints before the long operation that
            // usually follows.
            Application.DoEvents();
        }

        private void StringSave()
        {
            if (!IsNodeString(tnodeCurrent))
                return;
            LStrings theStrings = (LStrings)tnodeCurrent.Tag;
            strings.SaveStrings(ref theStrings);
        }//StringSave

        private void AppLoad()
        {
            if (!IsNodeApp(tnodeCurrent))
                return;
            txtAppName.Text = tnodeCurrent.Text;
        }//AppLoad

        private void AppSave()
        {
            if (!IsNodeApp(tnodeCurrent))
                return;
            tnodeCurrent.Text = txtAppName.Text;
        }//AppSave

        /// <summary>
        /// Writes the panel back into tnodeCurrent: strings through the editor, groups from the
        /// name box. The app caption already follows txtAppName as it changes.
        /// </summary>
        private void UpdateCurrentNode()
        {
            if (tnodeCurrent == null)
                return;
            if (IsNodeApp(tnodeCurrent))
                return;
            else if (IsNodeString(tnodeCurrent))
                StringSave();
            else
                GroupSave();
        }//UpdateCurrentNode

        private bool IsNodeApp()
        {
            return this.IsNodeApp(this.tnodeCurrent);
        }
        /// <summary>
        /// The kind depends only on ImageIndex; callers must pass a non-null node.
        /// </summary>
        private bool IsNodeApp(TreeNode theNode)
        {
            return theNode.ImageIndex == IMG_APP;
        }//IsNodeApp

        private bool IsNodeString()
        {
            return this.IsNodeString(this.tnodeCurrent);
        }
        public bool IsNodeString(TreeNode theNode)
        {
            return theNode.ImageIndex == IMG_STRING;
        }//IsNodeString

        private bool IsNodeGroup()
        {
            return IsNodeGroup(tnodeCurrent);
        }
        /// <summary>
        /// Any node that is neither the app nor a string by image index counts as a group.
        /// </summary>
        public bool IsNodeGroup(TreeNode theNode)
        {
            return (!IsNodeApp(theNode) && !IsNodeString(theNode));
        }//IsNodeGroup
        #endregion

        #region Toolbar Commands
        private void cmdFileSave_Click(object sender, EventArgs e)
        {
            // Saves in place when a file name is known; otherwise it asks for one.
            if (this.mstrFileName.Length > 0)
            {
                this.SaveXMLoc(mstrFileName);
            }
            else
            {
                cmdFileSaveAs_Click(sender, e);
            }
        }//cmdFileSave_Click

        private void cmdOpen_Click(object sender, EventArgs e)
        {
            if (this.dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                this.LoadXMLoc(this.dlgFileOpen.FileName);
            }
        }//cmdFileOpen_Click

        private void cmdFileOpen_Click(object sender, EventArgs e)
        {
            cmdOpen_Click(sender, e);
        }

        private void cmdFileSaveAs_Click(object sender, EventArgs e)
        {
            if (this.dlgFileSave.ShowDialog(this) == DialogResult.OK)
            {
                this.SaveXMLoc(dlgFileSave.FileName);
            }
        }//cmdFileSaveAs_Click

        private void cmdSave_Click(object sender, EventArgs e)
        {
            cmdFileSave_Click(sender, e);
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            TreeNode theNext;
            // The selection moves to the next sibling, or else to the parent, so it stays on a
            // node that survives the removal.
            if (this.tnodeCurrent.NextNode != null)
            {
                theNext = this.tnodeCurrent.NextNode;
            }
            else
            {
                theNext = this.tnodeCurrent.Parent;
            }
            // Only a group with children needs confirmation; a string or an empty group is removed
            // at once.
            if (IsNodeGroup(tnodeCurrent) && tnodeCurrent.FirstNode != null)
                if (MessageBox.Show("Are you sure you want to delete this group node and all of the items under it?", "Delete Group", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

            tnodeCurrent.Remove();
            treeLocale.SelectedNode = theNext;
            _blnChanged = true;
        }//cmdDelete_Click

        private void cmdGroupAdd_Click(object sender, EventArgs e)
        {
            contextGroupAdd.Show();
        }

        private void cmdStringAdd_Click(object sender, EventArgs e)
        {
            UpdateCurrentNode();

            TreeNode iNode = tnodeCurrent;

            if (IsNodeString(iNode))
                iNode = iNode.Parent;

            // IDs are not reused within a session; e.g. with 1042 as the highest loaded ID, two
            // adds give 1043 and 1044 even if the first is deleted.
            mintMaxID += 1;
            TreeNode newNode = iNode.Nodes.Add(mintMaxID.ToString(), "New String", IMG_STRING, IMG_STRING);
            LStrings theStrings = new LStrings();
            // Every known locale gets an empty entry, so the editor shows a row for each.
            foreach (LocaleInfo locale in listLocales)
                theStrings.Add(locale.Name, "");
            newNode.Tag = theStrings;
            treeLocale.SelectedNode = newNode;

            mblnInAdd = true;
            newNode.BeginEdit();
        }//cmdStringAdd_Click
        #endregion

        #region String Manipulation
        /// <summary>
        /// Does nothing when the ID is not found. In tree mode the selection change fires
        /// AfterSelect; in table mode the row is selected and scrolled to the top.
        /// </summary>
        public void LocateString(string ID)
        {
            switch(_viewMode)
            {
                case ViewModes.Tree:
                    TreeNode tNode = LocateStringNode(GetRootNode(), ID);
                    if (tNode != null)
                    {
                        tNode.EnsureVisible();
                        treeLocale.SelectedNode = tNode;
                    }
                    break;

                case ViewModes.Table:
                    DataGridViewRow row = LocateStringRow(ID);
                    if (row != null)
                    {
                        gridStrings.ClearSelection();
                        row.Selected = true;
                        gridStrings.FirstDisplayedScrollingRowIndex = row.Index;
                    }
                    break;
            }
        }

        /// <summary>
        /// Scans only the bound rows, so in table view a string can be found only if the current
        /// filter shows it.
        /// </summary>
        private DataGridViewRow LocateStringRow(string ID)
        {
            foreach (DataGridViewRow row in gridStrings.Rows)
            {
                if ((row.DataBoundItem as LocaleTableItem).StringID == ID)
                    return row;
            }

            return null;
        }

        /// <summary>
        /// Searches the tree whichever view is active, and returns the node's live LStrings or
        /// null.
        /// </summary>
        public LStrings GetStrings(string ID)
        {
            TreeNode tNode = LocateStringNode(GetRootNode(), ID);
            if (tNode != null)
            {
                return (LStrings)tNode.Tag;
            }
            return null;
        }

        /// <summary>
        /// Builds the path from the root down; e.g. a string captioned Open inside group File under
        /// app MyApp gives "MyApp -&gt; File -&gt; Open".
        /// </summary>
        public string GetStringLocation(string ID)
        {
            string Location = "";
            TreeNode tnode = LocateStringNode(GetRootNode(), ID);
            if (tnode != null)
            {
                Location = tnode.Text;
                tnode = tnode.Parent;
                while (tnode != null)
                {
                    Location = tnode.Text + " -> " + Location;
                    tnode = tnode.Parent;
                }
            }
            return Location;
        }

        /// <summary>
        /// Depth-first search of the descendants of tnode (tnode itself is not compared); returns
        /// the first node whose Name equals ID, or null.
        /// </summary>
        private TreeNode LocateStringNode(TreeNode tnode, string ID)
        {
            foreach (TreeNode tnodeSub in tnode.Nodes)
            {
                if (tnodeSub.Name == ID)
                    return tnodeSub;
                TreeNode theResult = LocateStringNode(tnodeSub, ID);
                if (theResult != null)
                    return theResult;
            }
            return null;
        }

        private void cmdFileImportTranslation_Click(object sender, EventArgs e)
        {
            if (this.dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                if (dlgFileOpen.FileName == this.mstrFileName)
                {
                    MessageBox.Show("You cannot import the file you currently have open.", "Import Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Selecting the root first commits pending edits before the import dialog
                    // reads or changes strings.
                    SelectFirstNode();
                    frmImportTranslation theImport = new frmImportTranslation();
                    theImport.objMain = this;
                    theImport.Initialize(dlgFileOpen.FileName);
                    theImport.ShowDialog(this);
                }
            }
        }//cmdFileImportTranslation_Click

        private void cmdFileImportUpdate_Click(object sender, EventArgs e)
        {
            if (this.dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                if (dlgFileOpen.FileName == this.mstrFileName)
                {
                    MessageBox.Show("You cannot import the file you currently have open.", "Import Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    SelectFirstNode();
                    frmImportUpdate theImport = new frmImportUpdate();
                    theImport.objMain = this;
                    theImport.Initialize(dlgFileOpen.FileName);
                    theImport.ShowDialog(this);
                }
            }
        }//cmdFileImportUpdate_Click

        private void cmdFileExport_Click(object sender, EventArgs e)
        {
            // Commits the open panel so the export sees the latest text.
            UpdateCurrentNode();
            frmExport theExport = new frmExport();
            theExport.objMain = this;
            theExport.ShowDialog(this);
        }//cmdFileExport_Click

        /// <summary>
        /// Returns the chosen locale name, or "" when the dialog is cancelled; callers treat "" as
        /// abort.
        /// </summary>
        public string PromptForLocale(string Title, string OKCaption)
        {
            return PromptForLocale(Title, OKCaption, this.listLocales);
        }

        public string PromptForLocale(string Title, string OKCaption, List<LocaleInfo> Locales)
        {
            frmLocaleSelect theSelect = new frmLocaleSelect();
            theSelect.InitList(Title, OKCaption, Locales);
            theSelect.objMain = this;
            if (theSelect.ShowDialog(this) == DialogResult.OK)
                return theSelect.Locale;
            else
                return "";
        }//PromptForLocale

        private int NumStrings()
        {
            return NumSubStrings(treeLocale.Nodes);
        }

        /// <summary>
        /// Counts every node in the collection and below, app and groups included; e.g. App &gt;
        /// Menu &gt; {1001, 1002} gives 4. Used as the progress maximum, so it is at least the
        /// number of strings translated.
        /// </summary>
        private int NumSubStrings(TreeNodeCollection nodes)
        {
            int iResult = nodes.Count;
            foreach (TreeNode tnode in nodes)
            {
                iResult += NumSubStrings(tnode.Nodes);
            }

            return iResult;
        }


        private void cmdToolsTranslateLocale_Click(object sender, EventArgs e)
        {
            string theLocaleNew;
            theLocaleNew = PromptForLocale("Translate Locale", "Translate");
            if (theLocaleNew.Length == 0)
                return;

            Program.ProgressInit(NumStrings());
            TranslateLocale(GetRootNode(), theLocaleNew, false);
            Program.Status();
        }

        private void cmdTranslateMissingStrings_Click(object sender, EventArgs e)
        {
            string theLocaleNew;
            theLocaleNew = PromptForLocale("Translate Locale", "Translate");
            if (theLocaleNew.Length == 0)
                return;

            Program.ProgressInit(NumStrings());
            TranslateLocale(GetRootNode(), theLocaleNew, true);
            Program.Status();
        }
        /// <summary>
        /// Walks the tree below tnodeRoot and translates each string's English text into Locale.
        /// With OnlyMissingStrings, a string is skipped when its LStrings already has a key for
        /// Locale, even an empty one, so strings added this session, which get empty entries for
        /// every locale, are skipped too.
        /// </summary>
        private void TranslateLocale(TreeNode tnodeRoot, string Locale, bool OnlyMissingStrings)
        {
            for (TreeNode tnode = tnodeRoot.FirstNode; tnode != null; tnode = tnode.NextNode)
            {
                if (IsNodeGroup(tnode))
                {
                    TranslateLocale(tnode, Locale, OnlyMissingStrings);
                }
                if (IsNodeString(tnode))
                {
                    try
                    {
                        // A string with no English entry throws here and is skipped by the empty
                        // catch, as is any failed translation.
                        string theValue = ((LStrings)tnode.Tag)["English"];
                        // Keeps the window painting and responsive during the long loop.
                        Application.DoEvents();

                        if (!((LStrings)tnode.Tag).ContainsKey(Locale) || !OnlyMissingStrings)
                        {
                            Program.ProgressInc(theValue);
                            ((LStrings)tnode.Tag)[Locale] = this.strings.TranslateString(theValue, Locale);
                        }
                    }
                    catch
                    {
                    }
                }//if
            }//foreach
        }//TranslateLocale
        #endregion

        #region Options
        void txtQuickFindID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter jumps to the typed ID in the active view and clears the box.
                LocateString(txtQuickFindID.Text.Trim());
                txtQuickFindID.Text = "";
            }

        }
        #endregion

        private void cmdReplace_Click(object sender, EventArgs e)
        {
            frmReplace theReplace = new frmReplace();
            theReplace.objMain = this;
            theReplace.Initialize();
            theReplace.ShowDialog(this);
        }//cmdReplace_Click

        /// <summary>
        /// Attaches the file on disk by its current name, so edits not yet saved are not included.
        /// </summary>
        private void cmdFileSubmit_Click(object sender, EventArgs e)
        {
            // Mail up the file
            MapiMailMessage msgxMessage = new MapiMailMessage("ZennoRia Localization", "");
            msgxMessage.Recipients.Add("localization@vendor.example");
            msgxMessage.Files.Add(mstrFileName);
            msgxMessage.ShowDialog();
        }

        private void cmdViewTree_Click(object sender, EventArgs e)
        {
            SetViewMode(ViewModes.Tree);
        }

        private void cmdViewTable_Click(object sender, EventArgs e)
        {
            SetViewMode(ViewModes.Table);
        }

        /// <summary>
        /// E.g. a grid 877 wide with the 50-pixel ID column gives (877 - 50 - 20) / 2 = 403 for
        /// each text column; 20 pixels are held back from the split.
        /// </summary>
        private void gridStrings_Resize(object sender, EventArgs e)
        {
            // Resize the string/localized columns to be half width
            gridStrings.Columns["Default"].Width = gridStrings.Columns["Localized"].Width = (gridStrings.Width - gridStrings.Columns["ID"].Width - 20) / 2;
        }

        private void findBox1_Load(object sender, EventArgs e)
        {

        }

        private void cmdFilterTranslated_Click(object sender, EventArgs e)
        {
            ToolStripItem tsi = sender as ToolStripItem;
            // The caption is the state; it flips between "All" and "Missing" and the grid reloads
            // with the new filter.
            if (tsi.Text == "All")
            {
                tsi.Text = "Missing";
            }
            else
            {
                tsi.Text = "All";
            }
            LoadGrid();
        }

        /// <summary>
        /// Lists the same strings LoadGrid would show for the current filter and locale, as an HTML
        /// table of English text with an empty cell for the translation. n counts the rows written,
        /// so with the All filter the closing total covers every string, not just missing ones.
        /// </summary>
        private void cmdReport_Click(object sender, EventArgs e)
        {
            Status("Generating report...");

            bool blnFilter = (cmdFilterTranslated.Text == "All");

            HTMLForm form = new HTMLForm();
            form.HTML.HTMLStart(string.Format("{0} {1}", cmdFilterTranslated.Text, cmdColumnBLocale.Text));
            form.HTML.H1(string.Format("{0} {1}", cmdFilterTranslated.Text, cmdColumnBLocale.Text));
            form.HTML.Table("border='1' cellspacing='0'");
            form.HTML.TableRow();
            form.HTML.TableCell("width='75%'", "<B>English</B>");
            form.HTML.TableCell("width='25%'", "<b>{0}</b>", cmdColumnBLocale.Text);
            form.HTML.TableRow_();

            var n = 0;
            List<TreeNode> nodes = this.GetNodes(treeLocale, null);
            foreach (TreeNode tnode in nodes)
            {
                if (IsNodeString(tnode))
                {
                    LocaleTableItem item = new LocaleTableItem(tnode, cmdColumnBLocale.Text);
                    if (blnFilter || item.LocalizedString.Length == 0)
                    {
                        n += 1;
                        form.HTML.TableRow();
                        // CRLF line breaks in the default text become HTML breaks.
                        form.HTML.TableCell("width='75%'", item.Default.Replace("\r\n", "<BR>"));
                        form.HTML.TableCell("width='25%'", "&nbsp;");
                        form.HTML.TableRow_();
                    }
                }
            }
            // The status is cleared before the modal report is shown.
            Status();

            form.HTML.Table_();
            form.HTML.H2("{0} missing strings.", n);

            form.HTML.Render();
            form.ShowDialog(this);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer-created components held in components, such as the image list and
        /// context menus.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both view panels sit in splitFind's top half, and SetViewMode brings one of them to the
        /// front; imgTree slots 13 and 14 are named App and String to match IMG_APP and IMG_STRING.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuMain = new SYTAREX.UI.Plastic.PlasticMenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFilesRecentWorkspaces = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFileSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileImportTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileImportUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFileOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolsTranslateLocale = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdTranslateMissingStrings = new System.Windows.Forms.ToolStripMenuItem();
            this.imgTree = new System.Windows.Forms.ImageList(this.components);
            this.contextGroupGlyph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.contextGroupAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.StatusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitFind = new System.Windows.Forms.SplitContainer();
            this.viewTable = new System.Windows.Forms.Panel();
            this.gridStrings = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Default = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Localized = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.breadCrumbBar1 = new Test.Prototype.BreadCrumb.BreadCrumbBar();
            this.treeLocale = new SYTAREX.UI.Graphite.GraphiteTree();
            this.viewTree = new System.Windows.Forms.SplitContainer();
            this.panelApp = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboDefaultLocale = new System.Windows.Forms.ComboBox();
            this.txtAppName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelString = new System.Windows.Forms.Panel();
            this.strings = new StringList();
            this.lblString = new System.Windows.Forms.Label();
            this.panelGroup = new System.Windows.Forms.Panel();
            this.lblGroupGlyph = new System.Windows.Forms.Label();
            this.picGroupGlyph = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.theFindBox = new FindBox();
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdOpen = new System.Windows.Forms.ToolStripButton();
            this.cmdSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAddString = new System.Windows.Forms.ToolStripButton();
            this.cmdGroupAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdDelete = new System.Windows.Forms.ToolStripButton();
            this.cmdColumnBLocale = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdFilterTranslated = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripLabel();
            this.cmdFind = new System.Windows.Forms.ToolStripButton();
            this.cmdReplace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripLabel();
            this.cmdCopyLString = new System.Windows.Forms.ToolStripButton();
            this.txtQuickFindID = new System.Windows.Forms.ToolStripTextBox();
            this.cmdViewTable = new System.Windows.Forms.ToolStripButton();
            this.cmdViewTree = new System.Windows.Forms.ToolStripButton();
            this.cmdTranslate = new System.Windows.Forms.ToolStripButton();
            this.cmdReport = new System.Windows.Forms.ToolStripButton();
            this.menuMain.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitFind)).BeginInit();
            this.splitFind.Panel1.SuspendLayout();
            this.splitFind.Panel2.SuspendLayout();
            this.splitFind.SuspendLayout();
            this.viewTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStrings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewTree)).BeginInit();
            this.viewTree.Panel1.SuspendLayout();
            this.viewTree.Panel2.SuspendLayout();
            this.viewTree.SuspendLayout();
            this.panelApp.SuspendLayout();
            this.panelString.SuspendLayout();
            this.panelGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picGroupGlyph)).BeginInit();
            this.plasticToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.ClickThrough = true;
            this.menuMain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuMain.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.toolsToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.menuMain.ShowButtonAlways = false;
            this.menuMain.Size = new System.Drawing.Size(1084, 24);
            this.menuMain.SuppressHighlighting = false;
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileOpen,
            this.cmdFilesRecentWorkspaces,
            this.cmdFileSave,
            this.cmdFileSaveAs,
            this.toolStripMenuItem2,
            this.cmdFileSubmit,
            this.cmdFileImportTranslation,
            this.cmdFileImportUpdate,
            this.cmdFileExport,
            this.toolStripMenuItem3,
            this.cmdFileOptions,
            this.toolStripMenuItem1,
            this.cmdFileExit});
            this.mnuFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 19);
            this.mnuFile.Text = "File";
            // 
            // cmdFileOpen
            // 
            this.cmdFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileOpen.Image")));
            this.cmdFileOpen.Name = "cmdFileOpen";
            this.cmdFileOpen.Size = new System.Drawing.Size(181, 22);
            this.cmdFileOpen.Text = "Open...";
            this.cmdFileOpen.Click += new System.EventHandler(this.cmdFileOpen_Click);
            // 
            // cmdFilesRecentWorkspaces
            // 
            this.cmdFilesRecentWorkspaces.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFilesRecentWorkspaces.Name = "cmdFilesRecentWorkspaces";
            this.cmdFilesRecentWorkspaces.Size = new System.Drawing.Size(181, 22);
            this.cmdFilesRecentWorkspaces.Text = "Recent Files";
            // 
            // cmdFileSave
            // 
            this.cmdFileSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileSave.Image")));
            this.cmdFileSave.Name = "cmdFileSave";
            this.cmdFileSave.Size = new System.Drawing.Size(181, 22);
            this.cmdFileSave.Text = "Save";
            this.cmdFileSave.Click += new System.EventHandler(this.cmdFileSave_Click);
            // 
            // cmdFileSaveAs
            // 
            this.cmdFileSaveAs.Name = "cmdFileSaveAs";
            this.cmdFileSaveAs.Size = new System.Drawing.Size(181, 22);
            this.cmdFileSaveAs.Text = "Save As...";
            this.cmdFileSaveAs.Click += new System.EventHandler(this.cmdFileSaveAs_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(178, 6);
            // 
            // cmdFileSubmit
            // 
            this.cmdFileSubmit.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileSubmit.Image")));
            this.cmdFileSubmit.Name = "cmdFileSubmit";
            this.cmdFileSubmit.Size = new System.Drawing.Size(181, 22);
            this.cmdFileSubmit.Text = "Submit Changes...";
            this.cmdFileSubmit.Click += new System.EventHandler(this.cmdFileSubmit_Click);
            // 
            // cmdFileImportTranslation
            // 
            this.cmdFileImportTranslation.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileImportTranslation.Image")));
            this.cmdFileImportTranslation.Name = "cmdFileImportTranslation";
            this.cmdFileImportTranslation.Size = new System.Drawing.Size(181, 22);
            this.cmdFileImportTranslation.Text = "Import Translation...";
            this.cmdFileImportTranslation.Click += new System.EventHandler(this.cmdFileImportTranslation_Click);
            // 
            // cmdFileImportUpdate
            // 
            this.cmdFileImportUpdate.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileImportUpdate.Image")));
            this.cmdFileImportUpdate.Name = "cmdFileImportUpdate";
            this.cmdFileImportUpdate.Size = new System.Drawing.Size(181, 22);
            this.cmdFileImportUpdate.Text = "Import Update...";
            this.cmdFileImportUpdate.Click += new System.EventHandler(this.cmdFileImportUpdate_Click);
            // 
            // cmdFileExport
            // 
            this.cmdFileExport.Name = "cmdFileExport";
            this.cmdFileExport.Size = new System.Drawing.Size(181, 22);
            this.cmdFileExport.Text = "Export...";
            this.cmdFileExport.Click += new System.EventHandler(this.cmdFileExport_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(178, 6);
            // 
            // cmdFileOptions
            // 
            this.cmdFileOptions.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileOptions.Image")));
            this.cmdFileOptions.Name = "cmdFileOptions";
            this.cmdFileOptions.Size = new System.Drawing.Size(181, 22);
            this.cmdFileOptions.Text = "Options...";
            this.cmdFileOptions.Click += new System.EventHandler(this.cmdFileOptions_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(178, 6);
            // 
            // cmdFileExit
            // 
            this.cmdFileExit.Name = "cmdFileExit";
            this.cmdFileExit.Size = new System.Drawing.Size(181, 22);
            this.cmdFileExit.Text = "Exit";
            this.cmdFileExit.Click += new System.EventHandler(this.cmdFileExit_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdToolsTranslateLocale,
            this.cmdTranslateMissingStrings});
            this.toolsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 19);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // cmdToolsTranslateLocale
            // 
            this.cmdToolsTranslateLocale.Name = "cmdToolsTranslateLocale";
            this.cmdToolsTranslateLocale.Size = new System.Drawing.Size(205, 22);
            this.cmdToolsTranslateLocale.Text = "Batch Translate Locale";
            this.cmdToolsTranslateLocale.Click += new System.EventHandler(this.cmdToolsTranslateLocale_Click);
            // 
            // cmdTranslateMissingStrings
            // 
            this.cmdTranslateMissingStrings.Name = "cmdTranslateMissingStrings";
            this.cmdTranslateMissingStrings.Size = new System.Drawing.Size(205, 22);
            this.cmdTranslateMissingStrings.Text = "Translate Missing Strings";
            this.cmdTranslateMissingStrings.Click += new System.EventHandler(this.cmdTranslateMissingStrings_Click);
            // 
            // imgTree
            // 
            this.imgTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTree.ImageStream")));
            this.imgTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTree.Images.SetKeyName(0, "Form");
            this.imgTree.Images.SetKeyName(1, "Panel");
            this.imgTree.Images.SetKeyName(2, "Split");
            this.imgTree.Images.SetKeyName(3, "Group");
            this.imgTree.Images.SetKeyName(4, "Solution");
            this.imgTree.Images.SetKeyName(5, "Class");
            this.imgTree.Images.SetKeyName(6, "Component");
            this.imgTree.Images.SetKeyName(7, "Control");
            this.imgTree.Images.SetKeyName(8, "Tab");
            this.imgTree.Images.SetKeyName(9, "MenuStrip");
            this.imgTree.Images.SetKeyName(10, "ContextMenu");
            this.imgTree.Images.SetKeyName(11, "ToolStrip");
            this.imgTree.Images.SetKeyName(12, "ToolTip");
            this.imgTree.Images.SetKeyName(13, "App");
            this.imgTree.Images.SetKeyName(14, "String");
            // 
            // contextGroupGlyph
            // 
            this.contextGroupGlyph.Name = "contextGroupGlyph";
            this.contextGroupGlyph.Size = new System.Drawing.Size(61, 4);
            // 
            // dlgFileSave
            // 
            this.dlgFileSave.DefaultExt = "xmloc";
            this.dlgFileSave.Filter = "XML Localization File (*.xmloc)|*.xmloc";
            // 
            // dlgFileOpen
            // 
            this.dlgFileOpen.DefaultExt = "xmloc";
            this.dlgFileOpen.Filter = "XML Localization File (*.xmloc)|*.xmloc";
            // 
            // contextGroupAdd
            // 
            this.contextGroupAdd.Name = "contextGroupGlyph";
            this.contextGroupAdd.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusProgress,
            this.lblStatus,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 657);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.statusStrip1.ShowButtonAlways = false;
            this.statusStrip1.ShowDropButtonAlways = false;
            this.statusStrip1.Size = new System.Drawing.Size(1084, 25);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusProgress
            // 
            this.StatusProgress.Name = "StatusProgress";
            this.StatusProgress.Size = new System.Drawing.Size(100, 16);
            this.StatusProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.StatusProgress.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 15);
            this.lblStatus.Text = "Ready";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(19, 15);
            this.toolStripStatusLabel1.Text = "    ";
            // 
            // splitFind
            // 
            this.splitFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitFind.Location = new System.Drawing.Point(0, 54);
            this.splitFind.Name = "splitFind";
            this.splitFind.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitFind.Panel1
            // 
            this.splitFind.Panel1.Controls.Add(this.viewTable);
            this.splitFind.Panel1.Controls.Add(this.viewTree);
            // 
            // splitFind.Panel2
            // 
            this.splitFind.Panel2.Controls.Add(this.theFindBox);
            this.splitFind.Size = new System.Drawing.Size(1084, 603);
            this.splitFind.SplitterDistance = 452;
            this.splitFind.TabIndex = 4;
            // 
            // viewTable
            // 
            this.viewTable.Controls.Add(this.gridStrings);
            this.viewTable.Controls.Add(this.breadCrumbBar1);
            this.viewTable.Location = new System.Drawing.Point(22, 283);
            this.viewTable.Name = "viewTable";
            this.viewTable.Size = new System.Drawing.Size(877, 132);
            this.viewTable.TabIndex = 4;
            // 
            // gridStrings
            // 
            this.gridStrings.AllowUserToAddRows = false;
            this.gridStrings.AllowUserToDeleteRows = false;
            this.gridStrings.AllowUserToResizeColumns = false;
            this.gridStrings.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridStrings.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridStrings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridStrings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridStrings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridStrings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.Default,
            this.Localized});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridStrings.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridStrings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridStrings.Location = new System.Drawing.Point(0, 18);
            this.gridStrings.MultiSelect = false;
            this.gridStrings.Name = "gridStrings";
            this.gridStrings.RowHeadersVisible = false;
            this.gridStrings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridStrings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridStrings.Size = new System.Drawing.Size(877, 114);
            this.gridStrings.TabIndex = 1;
            this.gridStrings.Resize += new System.EventHandler(this.gridStrings_Resize);
            // 
            // ID
            // 
            this.ID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ID.DataPropertyName = "StringID";
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ID.DefaultCellStyle = dataGridViewCellStyle3;
            this.ID.Frozen = true;
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Width = 50;
            // 
            // Default
            // 
            this.Default.DataPropertyName = "Default";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Default.DefaultCellStyle = dataGridViewCellStyle4;
            this.Default.Frozen = true;
            this.Default.HeaderText = "Default";
            this.Default.Name = "Default";
            this.Default.ReadOnly = true;
            // 
            // Localized
            // 
            this.Localized.DataPropertyName = "LocalizedString";
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Localized.DefaultCellStyle = dataGridViewCellStyle5;
            this.Localized.HeaderText = "Localized";
            this.Localized.Name = "Localized";
            // 
            // breadCrumbBar1
            // 
            this.breadCrumbBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.breadCrumbBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(221)))), ((int)(((byte)(229)))));
            this.breadCrumbBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.breadCrumbBar1.Location = new System.Drawing.Point(0, 0);
            this.breadCrumbBar1.MaximumSize = new System.Drawing.Size(3000, 18);
            this.breadCrumbBar1.MinimumSize = new System.Drawing.Size(30, 18);
            this.breadCrumbBar1.Name = "breadCrumbBar1";
            this.breadCrumbBar1.RenderStyle = Test.Prototype.BreadCrumb.BreadCrumbBar.BreadCrumbBarStyles.Grey;
            this.breadCrumbBar1.ShowGlyph = true;
            this.breadCrumbBar1.ShowHome = false;
            this.breadCrumbBar1.Size = new System.Drawing.Size(877, 18);
            this.breadCrumbBar1.TabIndex = 0;
            this.breadCrumbBar1.Text = "breadCrumbBar1";
            this.breadCrumbBar1.TreeNode = null;
            this.breadCrumbBar1.TreeView = this.treeLocale;
            // 
            // treeLocale
            // 
            this.treeLocale.AllowDrop = true;
            this.treeLocale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeLocale.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeLocale.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeLocale.GlyphChecked = ((System.Drawing.Bitmap)(resources.GetObject("treeLocale.GlyphChecked")));
            this.treeLocale.GlyphUnChecked = ((System.Drawing.Bitmap)(resources.GetObject("treeLocale.GlyphUnChecked")));
            this.treeLocale.HideSelection = false;
            this.treeLocale.HilightBackground = System.Drawing.Color.RoyalBlue;
            this.treeLocale.HilightText = System.Drawing.Color.White;
            this.treeLocale.ImageIndex = 0;
            this.treeLocale.ImageList = this.imgTree;
            this.treeLocale.LabelEdit = true;
            this.treeLocale.Location = new System.Drawing.Point(0, 0);
            this.treeLocale.Margin = new System.Windows.Forms.Padding(0);
            this.treeLocale.Name = "treeLocale";
            this.treeLocale.SelectedImageIndex = 0;
            this.treeLocale.Selecting = false;
            this.treeLocale.Size = new System.Drawing.Size(328, 258);
            this.treeLocale.TabIndex = 0;
            this.treeLocale.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeLocale_AfterLabelEdit);
            this.treeLocale.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeLocale_AfterSelect);
            this.treeLocale.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeLocale_DragDrop);
            this.treeLocale.DragOver += new System.Windows.Forms.DragEventHandler(this.treeLocale_DragOver);
            this.treeLocale.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeLocale_MouseDown);
            this.treeLocale.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeLocale_MouseMove);
            this.treeLocale.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeLocale_MouseUp);
            // 
            // viewTree
            // 
            this.viewTree.Location = new System.Drawing.Point(0, 0);
            this.viewTree.Name = "viewTree";
            // 
            // viewTree.Panel1
            // 
            this.viewTree.Panel1.Controls.Add(this.treeLocale);
            // 
            // viewTree.Panel2
            // 
            this.viewTree.Panel2.Controls.Add(this.panelApp);
            this.viewTree.Panel2.Controls.Add(this.panelString);
            this.viewTree.Panel2.Controls.Add(this.panelGroup);
            this.viewTree.Size = new System.Drawing.Size(984, 258);
            this.viewTree.SplitterDistance = 328;
            this.viewTree.TabIndex = 3;
            // 
            // panelApp
            // 
            this.panelApp.BackColor = System.Drawing.SystemColors.Control;
            this.panelApp.Controls.Add(this.label4);
            this.panelApp.Controls.Add(this.label3);
            this.panelApp.Controls.Add(this.cboDefaultLocale);
            this.panelApp.Controls.Add(this.txtAppName);
            this.panelApp.Controls.Add(this.label2);
            this.panelApp.Location = new System.Drawing.Point(26, 17);
            this.panelApp.Name = "panelApp";
            this.panelApp.Size = new System.Drawing.Size(544, 77);
            this.panelApp.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(544, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = " Application";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Default Language";
            // 
            // cboDefaultLocale
            // 
            this.cboDefaultLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultLocale.FormattingEnabled = true;
            this.cboDefaultLocale.Location = new System.Drawing.Point(101, 45);
            this.cboDefaultLocale.Name = "cboDefaultLocale";
            this.cboDefaultLocale.Size = new System.Drawing.Size(121, 21);
            this.cboDefaultLocale.TabIndex = 4;
            // 
            // txtAppName
            // 
            this.txtAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAppName.Location = new System.Drawing.Point(36, 19);
            this.txtAppName.Name = "txtAppName";
            this.txtAppName.Size = new System.Drawing.Size(505, 20);
            this.txtAppName.TabIndex = 3;
            this.txtAppName.TextChanged += new System.EventHandler(this.txtAppName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 22);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            // 
            // panelString
            // 
            this.panelString.BackColor = System.Drawing.SystemColors.Control;
            this.panelString.Controls.Add(this.strings);
            this.panelString.Controls.Add(this.lblString);
            this.panelString.Location = new System.Drawing.Point(29, 202);
            this.panelString.Name = "panelString";
            this.panelString.Size = new System.Drawing.Size(544, 130);
            this.panelString.TabIndex = 1;
            // 
            // strings
            // 
            this.strings.AutoScroll = true;
            this.strings.BackColor = System.Drawing.SystemColors.Control;
            this.strings.DefaultValue = "";
            this.strings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.strings.Location = new System.Drawing.Point(0, 16);
            this.strings.Name = "strings";
            this.strings.Padding = new System.Windows.Forms.Padding(0, 4, 4, 0);
            this.strings.Size = new System.Drawing.Size(544, 114);
            this.strings.TabIndex = 8;
            this.strings.Text = "stringList1";
            this.strings.DefaultChanged += new System.EventHandler(this.strings_DefaultChanged);
            // 
            // lblString
            // 
            this.lblString.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblString.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblString.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblString.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblString.Location = new System.Drawing.Point(0, 0);
            this.lblString.Name = "lblString";
            this.lblString.Size = new System.Drawing.Size(544, 16);
            this.lblString.TabIndex = 7;
            this.lblString.Text = " String";
            // 
            // panelGroup
            // 
            this.panelGroup.Controls.Add(this.lblGroupGlyph);
            this.panelGroup.Controls.Add(this.picGroupGlyph);
            this.panelGroup.Controls.Add(this.label5);
            this.panelGroup.Controls.Add(this.txtGroupName);
            this.panelGroup.Controls.Add(this.label1);
            this.panelGroup.Location = new System.Drawing.Point(26, 110);
            this.panelGroup.Name = "panelGroup";
            this.panelGroup.Size = new System.Drawing.Size(544, 83);
            this.panelGroup.TabIndex = 0;
            // 
            // lblGroupGlyph
            // 
            this.lblGroupGlyph.AutoSize = true;
            this.lblGroupGlyph.Location = new System.Drawing.Point(28, 19);
            this.lblGroupGlyph.Name = "lblGroupGlyph";
            this.lblGroupGlyph.Size = new System.Drawing.Size(35, 13);
            this.lblGroupGlyph.TabIndex = 10;
            this.lblGroupGlyph.Text = "label8";
            // 
            // picGroupGlyph
            // 
            this.picGroupGlyph.ContextMenuStrip = this.contextGroupGlyph;
            this.picGroupGlyph.Location = new System.Drawing.Point(6, 19);
            this.picGroupGlyph.Name = "picGroupGlyph";
            this.picGroupGlyph.Size = new System.Drawing.Size(16, 16);
            this.picGroupGlyph.TabIndex = 9;
            this.picGroupGlyph.TabStop = false;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(544, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = " Group";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGroupName.Location = new System.Drawing.Point(36, 38);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(505, 20);
            this.txtGroupName.TabIndex = 1;
            this.txtGroupName.TextChanged += new System.EventHandler(this.txtGroupName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // theFindBox
            // 
            this.theFindBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.theFindBox.Location = new System.Drawing.Point(0, 0);
            this.theFindBox.Name = "theFindBox";
            this.theFindBox.Size = new System.Drawing.Size(1084, 147);
            this.theFindBox.TabIndex = 0;
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdOpen,
            this.cmdSave,
            this.toolStripSeparator4,
            this.cmdAddString,
            this.cmdGroupAdd,
            this.cmdDelete,
            this.cmdColumnBLocale,
            this.cmdFilterTranslated,
            this.toolStripSeparator5,
            this.cmdFind,
            this.cmdReplace,
            this.toolStripSeparator6,
            this.cmdCopyLString,
            this.txtQuickFindID,
            this.cmdViewTable,
            this.cmdViewTree,
            this.cmdTranslate,
            this.cmdReport});
            this.plasticToolStrip1.Location = new System.Drawing.Point(0, 24);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = false;
            this.plasticToolStrip1.ShowDropButtonAlways = false;
            this.plasticToolStrip1.Size = new System.Drawing.Size(1084, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 5;
            this.plasticToolStrip1.Text = "plasticToolStrip1";
            // 
            // cmdOpen
            // 
            this.cmdOpen.Image = ((System.Drawing.Image)(resources.GetObject("cmdOpen.Image")));
            this.cmdOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdOpen.Name = "cmdOpen";
            this.cmdOpen.Size = new System.Drawing.Size(56, 22);
            this.cmdOpen.Text = "Open";
            this.cmdOpen.Click += new System.EventHandler(this.cmdFileOpen_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdSave.Image")));
            this.cmdSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(51, 22);
            this.cmdSave.Text = "Save";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(16, 22);
            this.toolStripSeparator4.Text = "   ";
            // 
            // cmdAddString
            // 
            this.cmdAddString.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddString.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddString.Image")));
            this.cmdAddString.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddString.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddString.Name = "cmdAddString";
            this.cmdAddString.Size = new System.Drawing.Size(23, 22);
            this.cmdAddString.Text = "toolStripButton3";
            this.cmdAddString.Click += new System.EventHandler(this.cmdStringAdd_Click);
            // 
            // cmdGroupAdd
            // 
            this.cmdGroupAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdGroupAdd.Image = ((System.Drawing.Image)(resources.GetObject("cmdGroupAdd.Image")));
            this.cmdGroupAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdGroupAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdGroupAdd.Name = "cmdGroupAdd";
            this.cmdGroupAdd.Size = new System.Drawing.Size(29, 22);
            this.cmdGroupAdd.Text = "toolStripButton4";
            this.cmdGroupAdd.Click += new System.EventHandler(this.cmdGroupAdd_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelete.Image")));
            this.cmdDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(23, 22);
            this.cmdDelete.Text = "toolStripButton5";
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdColumnBLocale
            // 
            this.cmdColumnBLocale.Image = global::XMLocalize.Properties.Resources.Translate;
            this.cmdColumnBLocale.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdColumnBLocale.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdColumnBLocale.Name = "cmdColumnBLocale";
            this.cmdColumnBLocale.Size = new System.Drawing.Size(72, 22);
            this.cmdColumnBLocale.Text = "French";
            // 
            // cmdFilterTranslated
            // 
            this.cmdFilterTranslated.Image = global::XMLocalize.Properties.Resources.Filter;
            this.cmdFilterTranslated.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFilterTranslated.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFilterTranslated.Name = "cmdFilterTranslated";
            this.cmdFilterTranslated.Size = new System.Drawing.Size(41, 22);
            this.cmdFilterTranslated.Text = "All";
            this.cmdFilterTranslated.Click += new System.EventHandler(this.cmdFilterTranslated_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(16, 22);
            this.toolStripSeparator5.Text = "   ";
            // 
            // cmdFind
            // 
            this.cmdFind.Image = ((System.Drawing.Image)(resources.GetObject("cmdFind.Image")));
            this.cmdFind.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.Size = new System.Drawing.Size(50, 22);
            this.cmdFind.Text = "Find";
            this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
            // 
            // cmdReplace
            // 
            this.cmdReplace.Image = ((System.Drawing.Image)(resources.GetObject("cmdReplace.Image")));
            this.cmdReplace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReplace.Name = "cmdReplace";
            this.cmdReplace.Size = new System.Drawing.Size(68, 22);
            this.cmdReplace.Text = "Replace";
            this.cmdReplace.Click += new System.EventHandler(this.cmdReplace_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(16, 22);
            this.toolStripSeparator6.Text = "   ";
            // 
            // cmdCopyLString
            // 
            this.cmdCopyLString.Image = ((System.Drawing.Image)(resources.GetObject("cmdCopyLString.Image")));
            this.cmdCopyLString.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCopyLString.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCopyLString.Name = "cmdCopyLString";
            this.cmdCopyLString.Size = new System.Drawing.Size(95, 22);
            this.cmdCopyLString.Text = "Copy LString";
            this.cmdCopyLString.Click += new System.EventHandler(this.cmdCopyLString_Click);
            // 
            // txtQuickFindID
            // 
            this.txtQuickFindID.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.txtQuickFindID.Name = "txtQuickFindID";
            this.txtQuickFindID.Size = new System.Drawing.Size(100, 25);
            this.txtQuickFindID.ToolTipText = "Quick Find String ID";
            this.txtQuickFindID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQuickFindID_KeyDown);
            // 
            // cmdViewTable
            // 
            this.cmdViewTable.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewTable.Image = global::XMLocalize.Properties.Resources.ViewTable;
            this.cmdViewTable.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewTable.Name = "cmdViewTable";
            this.cmdViewTable.Size = new System.Drawing.Size(23, 22);
            this.cmdViewTable.Text = "Table View";
            this.cmdViewTable.Click += new System.EventHandler(this.cmdViewTable_Click);
            // 
            // cmdViewTree
            // 
            this.cmdViewTree.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewTree.Image = global::XMLocalize.Properties.Resources.ViewTree;
            this.cmdViewTree.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewTree.Name = "cmdViewTree";
            this.cmdViewTree.Size = new System.Drawing.Size(23, 22);
            this.cmdViewTree.Text = "Tree View";
            this.cmdViewTree.Click += new System.EventHandler(this.cmdViewTree_Click);
            // 
            // cmdTranslate
            // 
            this.cmdTranslate.Image = global::XMLocalize.Properties.Resources.tbbTranslate;
            this.cmdTranslate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTranslate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTranslate.Name = "cmdTranslate";
            this.cmdTranslate.Size = new System.Drawing.Size(75, 22);
            this.cmdTranslate.Text = "Translate";
            this.cmdTranslate.Click += new System.EventHandler(this.cmdTranslate_Click);
            // 
            // cmdReport
            // 
            this.cmdReport.Image = global::XMLocalize.Properties.Resources.Report;
            this.cmdReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.Size = new System.Drawing.Size(62, 22);
            this.cmdReport.Text = "Report";
            this.cmdReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1084, 682);
            this.Controls.Add(this.splitFind);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.plasticToolStrip1);
            this.Controls.Add(this.menuMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitFind.Panel1.ResumeLayout(false);
            this.splitFind.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitFind)).EndInit();
            this.splitFind.ResumeLayout(false);
            this.viewTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStrings)).EndInit();
            this.viewTree.Panel1.ResumeLayout(false);
            this.viewTree.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewTree)).EndInit();
            this.viewTree.ResumeLayout(false);
            this.panelApp.ResumeLayout(false);
            this.panelApp.PerformLayout();
            this.panelString.ResumeLayout(false);
            this.panelGroup.ResumeLayout(false);
            this.panelGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picGroupGlyph)).EndInit();
            this.plasticToolStrip1.ResumeLayout(false);
            this.plasticToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private SYTAREX.UI.Plastic.PlasticMenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem cmdFileExit;
        /// <summary>
        /// Its key order must keep App at slot 13 and String at slot 14.
        /// </summary>
        private System.Windows.Forms.ImageList imgTree;
        private System.Windows.Forms.ContextMenuStrip contextGroupGlyph;
        private System.Windows.Forms.ToolStripMenuItem cmdFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cmdFileSave;
        private System.Windows.Forms.ToolStripMenuItem cmdFileSaveAs;
        private System.Windows.Forms.SaveFileDialog dlgFileSave;
        private System.Windows.Forms.OpenFileDialog dlgFileOpen;
        private System.Windows.Forms.ToolTip toolTipProvider;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cmdFileOptions;
        private System.Windows.Forms.ContextMenuStrip contextGroupAdd;
        private System.Windows.Forms.ToolStripMenuItem cmdFileImportTranslation;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem cmdFileExport;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmdToolsTranslateLocale;
        private SYTAREX.UI.Plastic.PlasticStatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripProgressBar StatusProgress;
        public System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.SplitContainer splitFind;
        private System.Windows.Forms.SplitContainer viewTree;
        /// <summary>
        /// Holds the whole document: each string node's Tag is its LStrings, which both views and
        /// saving read.
        /// </summary>
        private SYTAREX.UI.Graphite.GraphiteTree treeLocale;
        private System.Windows.Forms.Panel panelApp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its text is written as the Default attribute on save.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDefaultLocale;
        private System.Windows.Forms.TextBox txtAppName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelString;
        /// <summary>
        /// Per-locale editor for the selected string; LoadStrings and SaveStrings move data between
        /// it and the node's LStrings, and Initialize runs again whenever listLocales changes.
        /// </summary>
        private StringList strings;
        private System.Windows.Forms.Label lblString;
        private System.Windows.Forms.Panel panelGroup;
        private System.Windows.Forms.Label lblGroupGlyph;
        private System.Windows.Forms.PictureBox picGroupGlyph;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Lives in splitFind's bottom half, which cmdFind_Click collapses or shows.
        /// </summary>
        private FindBox theFindBox;
        private System.Windows.Forms.ToolStripMenuItem cmdFileImportUpdate;
        private System.Windows.Forms.ToolStripMenuItem cmdTranslateMissingStrings;
        private System.Windows.Forms.ToolStripMenuItem cmdFileSubmit;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripButton cmdOpen;
        private System.Windows.Forms.ToolStripButton cmdSave;
        private System.Windows.Forms.ToolStripButton cmdAddString;
        private System.Windows.Forms.ToolStripDropDownButton cmdGroupAdd;
        private System.Windows.Forms.ToolStripButton cmdDelete;
        private System.Windows.Forms.ToolStripButton cmdFind;
        private System.Windows.Forms.ToolStripButton cmdReplace;
        private System.Windows.Forms.ToolStripButton cmdCopyLString;
        private System.Windows.Forms.ToolStripTextBox txtQuickFindID;
        private System.Windows.Forms.ToolStripMenuItem cmdFilesRecentWorkspaces;
        private System.Windows.Forms.ToolStripButton cmdViewTable;
        private System.Windows.Forms.ToolStripButton cmdViewTree;
        /// <summary>
        /// SetViewMode brings this panel or viewTree to the front and docks it to fill.
        /// </summary>
        private System.Windows.Forms.Panel viewTable;
        private System.Windows.Forms.DataGridView gridStrings;
        private Test.Prototype.BreadCrumb.BreadCrumbBar breadCrumbBar1;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator6;
        /// <summary>
        /// Its caption is the locale shown in the grid's Localized column and in the report; it
        /// starts as French until a locale is picked.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdColumnBLocale;
        private System.Windows.Forms.ToolStripButton cmdTranslate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Default;
        private System.Windows.Forms.DataGridViewTextBoxColumn Localized;
        /// <summary>
        /// Its caption is the filter state, All or Missing, read by LoadGrid and cmdReport_Click.
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdFilterTranslated;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripButton cmdReport;
        #endregion
    }
}
