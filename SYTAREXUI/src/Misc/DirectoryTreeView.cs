/*
 * Shows a folder tree that fills in only when opened: each drive or folder that may have children
 * first gets a single placeholder child tagged WAIT, and expanding the node swaps that placeholder
 * for the real subfolders, each with its own placeholder. Every node's Tag holds its full path:
 * empty for My Computer, and a marker string for the UNC entry. The Path property reads that Tag,
 * and SetCurrentPath walks it segment by segment to reselect a folder. InitTree rebuilds the whole
 * tree and runs whenever the root, folder display or UNC option changes. Selection changes and
 * successful deletes raise PathChanged.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing;

namespace SYTAREX.UI.Misc
{
    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\Misc\\DirectoryTree\\DirectoryTreeView.toolbox.png")]
    public class DirectoryTreeView : TreeView
    {
        /// <summary>
        /// Off by default; while false the right-click delete menu never appears.
        /// </summary>
        private bool _blnAllowDelete;
        /// <summary>
        /// Passed straight to Directory.Delete: when false, deleting a folder that still has
        /// contents fails and the error is shown in a message box.
        /// </summary>
        private bool _blnDeleteRecursive;
        /// <summary>
        /// Holds the drive list; SetCurrentPath starts its walk here unless a Desktop or My
        /// Documents prefix matches first.
        /// </summary>
        private TreeNode _nodeComputer;
        /// <summary>
        /// Null unless Root is Desktop; in Desktop mode SetCurrentPath returns early while it is
        /// null.
        /// </summary>
        private TreeNode _nodeDesktop;
        private TreeNode _nodeDocuments;
        /// <summary>
        /// When true, each new folder is probed for subfolders, so leaf folders get no placeholder
        /// and show no expand sign; when false every folder gets one.
        /// </summary>
        private bool _blnExamineSubFolders = true;
        private bool _blnShowAddUNC = true;
        private bool _blnShowFolders = true;
        /// <summary>
        /// Only the Desktop value is tested; any other value builds a tree with My Computer at the
        /// top level.
        /// </summary>
        private DirTreeRoot _Root;

        public event EventHandler PathChanged;

        public DirectoryTreeView() : base()
        {
            InitializeComponent();
            // InitTree must follow InitializeComponent because nodes are added with image keys
            // from the image list set up there.
            InitTree();
        }

        // Handle dispose of components
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ImageList imgIcons;
        private ToolStripMenuItem cmdFolderDelete;
        private ContextMenuStrip menuFolders;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::SYTAREX.UI.Misc.DirectoryTreeView));
            this.imgIcons = new System.Windows.Forms.ImageList(this.components);
            this.menuFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdFolderDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgIcons
            // 
            this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgIcons.Images.SetKeyName(0, "Desktop");
            this.imgIcons.Images.SetKeyName(1, "Documents");
            this.imgIcons.Images.SetKeyName(2, "CD");
            this.imgIcons.Images.SetKeyName(3, "Removable");
            this.imgIcons.Images.SetKeyName(4, "FolderClosed");
            this.imgIcons.Images.SetKeyName(5, "FolderOpen");
            this.imgIcons.Images.SetKeyName(6, "HardDrive");
            this.imgIcons.Images.SetKeyName(7, "MyComputer");
            this.imgIcons.Images.SetKeyName(8, "Share");
            this.imgIcons.Images.SetKeyName(9, "Wait");
            // 
            // menuFolders
            // 
            this.menuFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFolderDelete});
            this.menuFolders.Name = "menuFolders";
            this.menuFolders.Size = new System.Drawing.Size(144, 26);
            // 
            // cmdFolderDelete
            // 
            this.cmdFolderDelete.Image = global::SYTAREX.UI.Properties.Resources.FolderDelete;
            this.cmdFolderDelete.Name = "cmdFolderDelete";
            this.cmdFolderDelete.Size = new System.Drawing.Size(143, 22);
            this.cmdFolderDelete.Text = "Delete Folder";
            this.cmdFolderDelete.Click += new System.EventHandler(this.cmdFolderDelete_Click);
            // 
            // DirectoryTreeView
            // 
            this.ImageIndex = 0;
            this.ImageList = this.imgIcons;
            this.LineColor = System.Drawing.Color.Black;
            this.SelectedImageIndex = 0;
            this.ShowRootLines = false;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DirectoryTreeView_MouseUp);

            this.ItemDrag += DirectoryTreeView_ItemDrag;

            this.menuFolders.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Designer generated code

        #region Properties

        public DirTreeRoot Root
        {
            get { return _Root; }
            // Rebuilding clears every node, so the current selection and expanded state are lost.
            set { _Root = value; InitTree(); }
        }

        public string Path
        {
            // Returns whatever string the selected node's Tag holds, or empty when nothing is
            // selected or the Tag is missing.
            get { if ((SelectedNode != null) && (SelectedNode.Tag != null)) return (string)SelectedNode.Tag; else return ""; }
            set { SetCurrentPath(value); }
        }

        public bool ExamineSubFolders
        {
            get { return _blnExamineSubFolders; }
            // Unlike ShowFolders this does not rebuild the tree, so only folders loaded afterwards
            // follow the new value.
            set { _blnExamineSubFolders = value; }
        }

        public bool AllowDelete
        {
            get { return _blnAllowDelete; }
            set { _blnAllowDelete = value; }
        }

        public bool DeleteRecursive
        {
            get { return _blnDeleteRecursive; }
            set { _blnDeleteRecursive = value; }
        }

        public bool ShowAddUNC
        {
            get { return _blnShowAddUNC; }
            set { _blnShowAddUNC = value; InitTree(); }
        }

        public bool ShowFolders
        {
            get { return _blnShowFolders; }
            set { _blnShowFolders = value; InitTree(); }
        }
        #endregion Properties

        #region Overrides

        public override void Refresh()
        {
            // The selection is captured before InitTree clears all nodes and is then reselected,
            // which re-expands the tree down to that folder.
            string strCurrentPath = Path;
            InitTree();
            Path = strCurrentPath;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Loading failure, such as a drive that is not ready, cancels the expansion, so the
            // node stays collapsed with its placeholder and can be tried again.
            e.Cancel = (! ExpandNode(e.Node));
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);

            // The UNC entry is recognised only by its Tag; clicking it blanks the text and turns
            // label editing on just for this edit, and OnAfterLabelEdit turns it off again.
            if ((e.Node.Tag as string) == "***UNC")
            {
                e.Node.Text = "";
                LabelEdit = true;
                e.Node.BeginEdit();
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            LabelEdit = false;
            // e.Label is null when the edit ends without a change, and Directory.Exists then
            // returns false, so that case also restores the prompt.
            if (Directory.Exists(e.Label))
            {
                // A valid path turns this node into an ordinary folder node whose Tag is the path,
                // and a fresh UNC entry is appended after it, so several shares can be mapped.
                e.Node.Tag = e.Label;
                e.Node.Text = e.Label;
                AddSubFolders(e.Node);
                e.Node.Expand();
                AddUNCNode();
            }
            else
            {
                // The prompt text is put back because the click handler blanked it before editing.
                e.CancelEdit = true;
                e.Node.Text = "Click to Map UNC Path";
                return;
            }
            base.OnAfterLabelEdit(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (PathChanged != null)
                PathChanged(this, e);
        }

        #endregion Overrides

        #region Private Methods and Functions

        private void InitTree()
        {
            // Clearing drops every node, so the node fields are reassigned in both branches below.
            Nodes.Clear();

            if (_Root == DirTreeRoot.Desktop)
            {
                #region Desktop

                // First, the desktop
                _nodeDesktop = Nodes.Add("DESKTOP", "Desktop", "Desktop");
                // Folders on the desktop appear after My Documents and My Computer because they
                // are added last.
                _nodeDesktop.Tag = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                // Next, the personal documents
                _nodeDocuments = AddMyDocumentsNode(_nodeDesktop);

                // Next, the computer
                _nodeComputer = AddMyComputerNode(_nodeDesktop);

                // Finally, add any folders attached to the desktop
                AddSubFolders(_nodeDesktop);
                _nodeDesktop.Expand();

                #endregion Desktop
            }
            else
            {
                _nodeDocuments = null;
                _nodeDesktop = null;
                _nodeComputer = AddMyComputerNode(null);
                _nodeComputer.Expand();
            }

            // The UNC entry is always added last, at the top level.
            if (_blnShowAddUNC)
                AddUNCNode();
        }

        private TreeNode AddUNCNode()
        {
            TreeNode nodeUNC = Nodes.Add("Click to Map UNC Path");
            nodeUNC.ImageKey = "Share";
            nodeUNC.SelectedImageKey = nodeUNC.ImageKey;
            nodeUNC.Tag = "***UNC";
            return nodeUNC;
        }

        private TreeNode AddMyDocumentsNode(TreeNode Parent)
        {
            TreeNode nodeDocuments = Parent.Nodes.Add("My Documents");
            nodeDocuments.ImageKey = "Documents";
            nodeDocuments.SelectedImageKey = nodeDocuments.ImageKey;
            // My Documents always gets a placeholder, so its folders are only read when it is
            // first expanded.
            nodeDocuments.Tag = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            AddWaitNode(nodeDocuments);
            return nodeDocuments;
        }

        private TreeNode AddMyComputerNode(TreeNode Parent)
        {
            TreeNode nodeComputer;

            if (Parent == null) 
            {
                nodeComputer = Nodes.Add("MyComputer", "My Computer", "MyComputer");
            }
            else 
            {
                 nodeComputer = Parent.Nodes.Add("MyComputer", "My Computer", "MyComputer");
            }

            nodeComputer.SelectedImageKey = nodeComputer.ImageKey;
            // An empty Tag lets path walking start here: AppendPath with an empty base gives just
            // the segment, so C: becomes C:\ and matches a drive's Tag.
            nodeComputer.Tag = "";

            foreach (DriveInfo driveDir in DriveInfo.GetDrives())
            {
                // Drive nodes are keyed and tagged by DriveInfo.Name, a root such as C:\, which is
                // what AppendPath produces for a drive segment.
                TreeNode nodeDrive = nodeComputer.Nodes.Add(driveDir.Name, DriveLabel(driveDir), DriveImageKey(driveDir));
                nodeDrive.SelectedImageKey = nodeDrive.ImageKey;
                nodeDrive.Tag = driveDir.Name;
                // Without ShowFolders, drives get no placeholder, so they have no children and no
                // folders are ever loaded under them.
                if (_blnShowFolders)
                    AddWaitNode(nodeDrive);
            };

            return nodeComputer;
        }

        private string DriveLabel(DriveInfo Drive)
        {
            string strLabel = "";

            // VolumeLabel is only read when the drive is ready.
            if (Drive.IsReady && Drive.VolumeLabel.Length > 0)
                strLabel = Drive.VolumeLabel;

            if (strLabel.Length == 0)
            {
                // Other drive types keep an empty label: an unlabelled network drive Z:\ becomes "
                // (Z:)".
                switch (Drive.DriveType)
                {
                    case DriveType.Fixed:
                        strLabel = "Local Disk";
                        break;
                    case DriveType.CDRom:
                        strLabel = "DVD Drive";
                        break;
                    case DriveType.Removable:
                        strLabel = "Removable Disk";
                        break;
                }
            }

            // Example: an unlabelled fixed drive named C:\ gives "Local Disk (C:)", because the
            // first two characters of the name are the letter and the colon.
            strLabel = strLabel + " (" + Drive.Name.Substring(0, 2) + ")";

            return strLabel;
        }

        private string DriveImageKey(DriveInfo Drive)
        {
            switch (Drive.DriveType)
            {
                case DriveType.Fixed:
                    return "HardDrive";
                case DriveType.CDRom:
                    return "CD";
                case DriveType.Removable:
                    return "Removable";
                default:
                    // Network, RAM and unknown drive types reuse the hard-drive icon.
                    return "HardDrive";
            }
        }

        private void AddWaitNode(TreeNode Parent)
        {
            // Each node that may have children gets exactly one such child, and ExpandNode
            // recognises it by the WAIT Tag.
            TreeNode nodeWait = Parent.Nodes.Add("Please Wait...");
            nodeWait.Tag = "WAIT";
            nodeWait.ImageKey = "Wait";
        }

        private bool ExpandNode(TreeNode Parent)
        {
            // Anything other than a placeholder in first place means the children are already
            // loaded, so expansion proceeds without reading the disk again.
            if ((string)Parent.Nodes[0].Tag != "WAIT")
                return true;
            else
                return AddSubFolders(Parent);
        }

        private bool AddSubFolders(TreeNode Parent)
        {
            TreeNode nodeFolder;

            // A node without a Tag has nothing to load and is allowed to expand.
            if (Parent.Tag == null)
                return true;

            DirectoryInfo dirParent = new DirectoryInfo((string)Parent.Tag);
            try
            {
                // For a path on a lettered drive, the check is whether that drive is ready; a UNC
                // path makes the DriveInfo constructor throw, so the catch falls back to checking
                // that the folder exists.
                DriveInfo driveCheck = new DriveInfo((string)Parent.Tag);
                if (!driveCheck.IsReady) {
                    return false;
                }
            }
            catch
            {
                if (!(dirParent.Exists)) {
                    return false;
                }
            }

            UseWaitCursor = true;
            // The wait cursor stays on while the folder list is read and sorted and the child
            // nodes are built.
            DirectoryInfo[] dirSubDirs;
            try
            {
                dirSubDirs = dirParent.GetDirectories();
            }
            catch
            {
                UseWaitCursor = false;
                return false;
            }
            IComparer dirSorter = new DirTreeSorter();
            Array.Sort(dirSubDirs, dirSorter);

            // The placeholder is removed only after the listing has been read; a freshly mapped
            // UNC node has none to remove.
            if ((Parent.Nodes.Count > 0) && ((string)Parent.Nodes[0].Tag == "WAIT"))
                Parent.Nodes.RemoveAt(0);

            foreach (DirectoryInfo subDir in dirSubDirs)
            {
                nodeFolder = Parent.Nodes.Add(subDir.Name);
                nodeFolder.ImageKey = "FolderClosed";
                nodeFolder.SelectedImageKey = "FolderOpen";
                nodeFolder.ToolTipText = subDir.FullName;
                // The full path goes in the Tag, which Path, SetCurrentPath and delete all rely
                // on.
                nodeFolder.Tag = subDir.FullName;

                if (_blnExamineSubFolders)
                {
                    try
                    {
                        // The probe is wrapped so that a folder which cannot be listed, for
                        // example because access is denied, simply gets no placeholder.
                        if (subDir.GetDirectories().Length > 0)
                            AddWaitNode(nodeFolder);
                    }
                    catch { }
                }
                else
                    AddWaitNode(nodeFolder);
            }
            UseWaitCursor = false;
            return true;
        }

        private void SetCurrentPath(string Path)
        {
            TreeNode NewPath = _nodeComputer;

            if (_Root == DirTreeRoot.Desktop)
            {
                if (_nodeDesktop == null)
                    return;

                // A matched prefix is cut off so the rest is relative to that node; a later My
                // Documents match overrides a Desktop match.
                if (Path.StartsWith((string)_nodeDesktop.Tag, StringComparison.InvariantCultureIgnoreCase) && (Path.Length == ((string)_nodeDesktop.Tag).Length || Path[((string)_nodeDesktop.Tag).Length] == '\\'))
                {
                    NewPath = _nodeDesktop;
                    Path = Path.Substring((_nodeDesktop.Tag as string).Length);
                }

                if (Path.StartsWith((string)_nodeDocuments.Tag, StringComparison.InvariantCultureIgnoreCase) && (Path.Length == ((string)_nodeDocuments.Tag).Length || Path[((string)_nodeDocuments.Tag).Length] == '\\'))
                {
                    NewPath = _nodeDocuments;
                    Path = Path.Substring((_nodeDocuments.Tag as string).Length);
                }
            }

            // An empty remainder, from an exact prefix match or an empty path, selects the start
            // node itself.
            if (Path.Length == 0)
            {
                SelectedNode = NewPath;
                return;
            }

            // Example: C:\Data\Old splits into C:, Data and Old; each step builds the child path
            // with AppendPath (C:\, then C:\Data, then C:\Data\Old) and looks for it among the
            // current node's children.
            string[] Paths = Path.Split(Convert.ToChar("\\"));

            // Expanding before each lookup loads that level's folders through OnBeforeExpand.
            NewPath.Expand();

            foreach (string p in Paths)
            {
                TreeNode NextPath = FindChildNodeByTag(NewPath, AppendPath((string)NewPath.Tag, p));
                // A segment with no matching child is skipped, so the walk keeps the last node it
                // found and selects that.
                if (NextPath != null)
                {
                    NewPath = NextPath;
                    NewPath.Expand();
                }
            }

            SelectedNode = NewPath;
            NewPath.EnsureVisible();
        }

        private string AppendPath(string Path1, string Path2)
        {
            string Path = Path1;
            if ((Path.Length > 0) && (!Path.EndsWith("\\")))
                Path = Path + "\\";

            Path = Path + Path2;

            // A bare drive such as C: gets a trailing backslash so it matches the C:\ Tag of a
            // drive node; longer results get none.
            if (Path.Length == 2)
                Path = Path + "\\";

            return Path;
        }

        private TreeNode FindChildNodeByTag(TreeNode Parent, string Tag)
        {
            foreach (TreeNode Node in Parent.Nodes)
            {
                // The comparison ignores case, matching how Windows treats paths.
                if (string.Compare((string)Node.Tag, Tag, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return Node;
            }

            return null;
        }

        #endregion Private Methods and Functions

        #region Events

        private void DirectoryTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode Node = GetNodeAt(e.Location);

                if (Node != null)
                {
                    // The menu applies only to the node that is already selected, and only to
                    // folder nodes built by AddSubFolders, the only nodes with FolderOpen as
                    // selected image; drives, My Computer, Desktop, My Documents and the UNC entry
                    // are excluded.
                    if (Node != SelectedNode)
                        return;

                    if (Node.SelectedImageKey != "FolderOpen")
                        return;

                    if (_blnAllowDelete == true)
                        menuFolders.Show(this.PointToScreen(e.Location));
                }
            }
        }

        private void cmdFolderDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The node is removed only after the folder is deleted; any failure leaves the
                // tree unchanged and shows the exception message.
                Directory.Delete((string)this.SelectedNode.Tag, _blnDeleteRecursive);
                this.SelectedNode.Remove();
                // PathChanged is raised because removing the selected node changes the selection.
                if (PathChanged != null)
                    PathChanged(this, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Delete Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DirectoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged TreeNode itself is the drag data, offered as a move.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        #endregion Events
    }

    #region Helper Classes

    class DirTreeSorter : IComparer
    {
        #region IComparer Interface Implementation

        public int Compare(object x, object y)
        {
            DirectoryInfo dirNodeX = (DirectoryInfo)x;
            DirectoryInfo dirNodeY = (DirectoryInfo)y;

            // Null sorts before any folder; names compare using the current culture's string
            // rules.
            if (dirNodeX == null)
                return -1;

            if (dirNodeY == null)
                return 1;

            return dirNodeX.Name.CompareTo(dirNodeY.Name);
        }

        #endregion IComparer Interface Implementation
    }


    #endregion Helper Classes
}
