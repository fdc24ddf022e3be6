/*
 * Edits a workflow state machine held in a StateService, showing states as top-level tree nodes
 * and their transitions as child nodes, with each node's Tag holding the model object. Load or the
 * XML setter fills the service, and ServiceLoad then rebuilds the whole tree from it. Selecting a
 * node first writes the edit panel back into the object of the node being left, then loads the new
 * object into the state or transition panel. Adding and deleting change the service's collections
 * and rebuild the tree, while field edits update the tagged object and node text in place. The
 * StateBar preview is refreshed from the serialized XML after most edits, and Report renders the
 * tree as an HTML summary.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.HTML;
using SYTAREX.UI.Graphite;

namespace SYTAREX.UI.StateMachine
{
    /// <summary>
    /// The StateService is the model; the tree only mirrors it, and every node Tag references an
    /// object owned by the service's States collection or a state's Transitions.
    /// </summary>
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\StateMachine\StateEditor.toolbox.png")]
	public class StateEditor : UserControl
	{	
		#region Instance variables and properties

        /// <summary>
        /// Indexes into imgTree, whose designer keys put StateItem.png at 0.
        /// </summary>
        private const int
            IMGState = 0,
            IMGTransition = 1;

        /// <summary>
        /// Button values exchanged with StateTransition.TransitionTypeString in TransitionLoad and
        /// TransitionSave.
        /// </summary>
        private const string
            TTDemote  = "Demote",
            TTNeutral = "Neutral",
            TTPromote = "Promote";

		private StateService _srvState = new StateService();

        /// <summary>
        /// Set only by Load, and the save button writes back to it, so it stays null when content
        /// arrived through the XML property.
        /// </summary>
        private string _strFileName;

		public StateEditor()
		{
			InitializeComponent();
			// Both panels occupy the same area, so BringToFront in StateLoad or TransitionLoad
			// decides which one is visible.
			panelState.Dock = DockStyle.Fill;
			panelTransition.Dock = DockStyle.Fill;
		}

        /// <summary>
        /// The getter reads the service directly, so edits still sitting in the panel appear only
        /// after UpdateCurrent has run, as cmdCopyXml_Click does.
        /// </summary>
        public string XML
        {
            get { return _srvState.XML; }
            set 
            {
                // Clearing first nulls _nodeCurrent, so the next selection does not write panel
                // text into an object of the replaced machine.
                Clear();
                _srvState.XML = value;
                ServiceLoad();
            }
        }

        /// <summary>
        /// The save button starts hidden in the designer; a host shows it through this property.
        /// </summary>
        public bool ShowSave { get { return cmdSave.Visible; } set { cmdSave.Visible = value; } }

		#endregion	

		#region Public methods

        /// <summary>
        /// Loads the StateMachineXML file into the list.
        /// </summary>
        /// <param name="FileName">The file name and path</param>
        public void Load(string FileName)
        {
            _strFileName = FileName;
            _srvState.Load(FileName);
            ServiceLoad();
		}

		#endregion

		#region Loading

        /// <summary>
        /// Clears the entire user control.
        /// </summary>
        private void Clear()
        {
            // With _nodeCurrent null, UpdateCurrent and the TextChanged handlers return at once,
            // so blanking the text boxes below cannot write empty values into a model object.
            _nodeCurrent = null;
            treeStates.Nodes.Clear();
            txtIStateName.Text = "";
            txtIStateDescription.Text = "";
            txtTransDescription.Text = "";
            txtTransVerb.Text = "";
            txtFields.Text = "";
            chkRaiseSave.Checked = false;
        }

        /// <summary>
        /// SelectRootNode is false only when the caller selects a specific node itself, as
        /// cmdAddTransitionMenu_Click does with the new transition.
        /// </summary>
        private void ServiceLoad(bool SelectRootNode = true)
        {
            Clear();
            // Tree order follows the enumeration order of the service's collections.
            foreach (StateItem objState in _srvState.States.Values)
            {
                TreeNode nodeState = AddStateToTree(objState);
                foreach (StateTransition objTransition in objState.Transitions.Values)
                    AddTransitionToTree(objTransition, nodeState);
            }
            treeStates.ExpandAll();
            treeStates.Selecting = false;
            // Selecting the first node raises AfterSelect, which loads its panel; nothing is saved
            // first because Clear left _nodeCurrent null.
            if (treeStates.Nodes.Count > 0)
                if (SelectRootNode)
                    treeStates.SelectedNode = treeStates.Nodes[0];
        }
		
		#endregion

		#region State and Transition Event Handling

        /// <summary>
        /// The node whose object is loaded in the edit panels; it is null after Clear, and
        /// treeStates_AfterSelect moves it only after saving the node being left.
        /// </summary>
        private TreeNode _nodeCurrent;

        private Font fontNodeBold = new Font("Tahoma", 9, FontStyle.Bold);

        private TreeNode AddStateToTree(StateItem objState)
        {
            // Node text is the state name, and FindState matches on that text, so a name
            // identifies a state both in the tree and in the service.
            TreeNode nodeState = treeStates.Nodes.Add(objState.Name);
            nodeState.NodeFont = fontNodeBold;
		    nodeState.Tag = objState;
            UpdateStateNode(nodeState);
		    return nodeState;
        }

        private void UpdateStateNode(TreeNode nodeState)
        {
            StateItem objState = (StateItem)nodeState.Tag;
            nodeState.Text = objState.Name;
            nodeState.ImageIndex = IMGState;
            nodeState.SelectedImageIndex = nodeState.ImageIndex;
        }

        private TreeNode FindState(string StateName)
        {
            foreach (TreeNode nodeState in treeStates.Nodes)
                if (nodeState.Text == StateName)
                    return nodeState;
            return null;
        }

        private TreeNode AddTransitionToTree(StateTransition objTransition, TreeNode nodeState)
        {
            // Transition nodes show NodeName, which FindTransition matches against.
            TreeNode nodeTransition = nodeState.Nodes.Add(objTransition.NodeName);
            nodeTransition.Tag = objTransition;
            UpdateTransitionNode(nodeTransition);
            return nodeTransition;
        }

        private void UpdateTransitionNode(TreeNode nodeTransition)
        {
            StateTransition objTransition = (StateTransition)nodeTransition.Tag;
            nodeTransition.Text = objTransition.NodeName;
            // The numeric transition type plus two gives the imgTree index, and Report reads this
            // index back to choose its picture.
            nodeTransition.ImageIndex = (int)objTransition.TransitionType + 2;
            nodeTransition.SelectedImageIndex = nodeTransition.ImageIndex;
        }

        private bool NodeIsState(TreeNode node)
        {
            return node.Tag is StateItem;
        }

        private bool NodeIsTransition(TreeNode node)
        {
            return node.Tag is StateTransition;
        }

        private void treeStates_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The panel is saved into the node being left before _nodeCurrent moves; on a false
            // result the old node is selected again.
            if (!UpdateCurrent())
            {
                treeStates.SelectedNode = _nodeCurrent;
                return;
            }
            _nodeCurrent = e.Node;
            if (NodeIsState(_nodeCurrent))
                StateLoad();
            if (NodeIsTransition(_nodeCurrent))
                TransitionLoad();
            // The move buttons are enabled only when a sibling exists in that direction, and the
            // move handlers rely on this because they read PrevNode or NextNode without a null
            // check.
            cmdMoveUp.Enabled = e.Node.PrevNode != null;
            cmdMoveDown.Enabled = e.Node.NextNode != null;
            UpdatePreview();
        }

        private void UpdatePreview()
        {
            try
            {
                // Any exception while serializing, previewing or resolving the current state is
                // ignored, so the preview keeps its last content and typing is not interrupted.
                Preview.XML = this.XML;
                Preview.CurrentState = CurrentState().Name;
            }
            catch { }
        }

        /// <summary>
        /// Saves the current state or transition to the client side object, but doesn't commit any database updates.
        /// </summary>
        /// <returns>Returns true if the save operation is successful.</returns>
        public bool UpdateCurrent()
        {
            // Nothing is loaded into the panels yet, so there is nothing to write back.
            if (_nodeCurrent == null)
                return true;
            if (NodeIsState(_nodeCurrent) && !StateSave())
                return false;
            if (NodeIsTransition(_nodeCurrent))
                TransitionSave();
            return true;
        }

        private void txtIStateName_TextChanged(object sender, EventArgs e)
        {
            if (_nodeCurrent == null) return;
            // Only the node text follows typing here; the state's Name and its key in States
            // change in StateSave when the selection moves.
            _nodeCurrent.Text = txtIStateName.Text;
            UpdatePreview();
        }

        private void txtTransVerb_TextChanged(object sender, EventArgs e)
        {
            if (_nodeCurrent == null) return;
            // The verb goes straight into the object so the derived NodeName can be shown at once.
            StateTransition objTransition = (StateTransition)_nodeCurrent.Tag;
            objTransition.Verb = txtTransVerb.Text;
            _nodeCurrent.Text = objTransition.NodeName;
            UpdatePreview();
        }

        private void cboState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_nodeCurrent == null) return;
            StateTransition objTransition = (StateTransition)_nodeCurrent.Tag;
            objTransition.To = _srvState.States[cboState.Text];
            _nodeCurrent.Text = objTransition.NodeName;
        }

        private void cmdAddState_Click(object sender, EventArgs e)
        {
            if (!UpdateCurrent()) return;
            // AddState creates the state in the service, and the tree is rebuilt; the new node is
            // then found by name and selected, which loads it into the panel.
            StateItem objState = _srvState.AddState();
            ServiceLoad();
            treeStates.SelectedNode = FindState(objState.Name);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (!UpdateCurrent()) return;
            // Wired to cmdSave, this writes to the path given to Load after the open panel has
            // been saved into the model.
            _srvState.Save(_strFileName);
        }

        private void cmdAddTransitionMenu_Click(object sender, EventArgs e)
        {
            // This is the selected state, or the parent state when a transition is selected.
            StateItem from = CurrentState();
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            StateTransition objTransition = new StateTransition();
            // The menu item's Tag carries the target state set in
            // cmdTransitionAdd_DropDownOpening, and the verb defaults to the item text, such as
            // "To Approved".
            objTransition.To = (StateItem)item.Tag;
            objTransition.Verb = item.Text;
            // A transition back to its own state is made Neutral; any other keeps the type the
            // StateTransition constructor gives it.
            if (from == objTransition.To)
                objTransition.TransitionType = TransitionTypes.Neutral;
            // A source state may hold only one transition to each target, so a second one is
            // refused before anything is added.
            foreach (StateTransition objExisting in from.Transitions.Values)
                if (objExisting.To == objTransition.To)
                {
                    MessageBox.Show("There is already a transition to " + objExisting.To.Name);
                    return;
                }
            // Transitions are keyed by verb, and cmdDelete_Click removes them by that key.
            from.Transitions.Add(objTransition.Verb, objTransition);
            ServiceLoad(false);
            TreeNode nodeState = FindState(from.Name);
            // this shouldn't really happen
            if (nodeState == null)
                return;
            // The rebuilt tree holds new nodes, so the transition is found again by NodeName under
            // its state.
            treeStates.SelectedNode = FindTransition(nodeState, objTransition.NodeName);
        }

        private TreeNode FindTransition(TreeNode nodeState, string NodeName)
        {
            foreach (TreeNode nodeTransition in nodeState.Nodes)
                if (nodeTransition.Text == NodeName)
                    return nodeTransition;
            return null;
        }

        private void cmdTransitionAdd_DropDownOpening(object sender, EventArgs e)
        {
            StateItem objState = CurrentState();
            // The menu is rebuilt on every opening so it lists the current states, including the
            // selected one for self-transitions.
            cmdTransitionAdd.DropDown.Items.Clear();
            foreach (StateItem objFromState in _srvState.States.Values)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(
                    "To " + objFromState.Name,
                    global::SYTAREX.UI.Properties.Resources.StateTransition,
                    new EventHandler(cmdAddTransitionMenu_Click));
                item.Tag = objFromState;
                cmdTransitionAdd.DropDown.Items.Add(item);
            }
        }

        /// <summary>
        /// States are roots and transitions are their children, so at most one step up reaches the
        /// state.
        /// </summary>
        private StateItem CurrentState()
        {
            TreeNode nodeState = _nodeCurrent;
            if (nodeState == null)
                return null;
            while (!NodeIsState(nodeState))
                nodeState = _nodeCurrent.Parent;
            return (StateItem)nodeState.Tag;
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (_nodeCurrent == null) return;
            StateItem objState = CurrentState();
            if (NodeIsTransition(_nodeCurrent))
            {
                StateTransition objTransition = (StateTransition)_nodeCurrent.Tag;
                foreach (string strKey in objState.Transitions.Keys)
                    if (objState.Transitions[strKey] == objTransition)
                    {
                        objState.Transitions.Remove(strKey);
                        break;
                    }
                ServiceLoad();
                return;
            }
            if (NodeIsState(_nodeCurrent))
            {
                // Every transition in any state that targets the deleted state is removed first,
                // so no transition is left pointing at it, and then the state is removed by name.
                foreach (StateItem objFromState in _srvState.States.Values)
                    foreach (StateTransition objTransition in objFromState.GetTransitionsToState(objState))
                        objFromState.Transitions.Remove(objTransition.Verb);
                _srvState.States.Remove(objState.Name);
                ServiceLoad();
            }
        }

        private void cmdStateTypeDemote_Click(object sender, EventArgs e)
        {
            // The setter leaves exactly one type button checked, and TransitionTypeChanged then
            // copies it into the object.
            this.TransitionType = TTDemote;
            TransitionTypeChanged();
        }

        private void cmdStateTypeNeutral_Click(object sender, EventArgs e)
        {
            this.TransitionType = TTNeutral;
            TransitionTypeChanged();
        }

        private void cmdStateTypePromote_Click(object sender, EventArgs e)
        {
            this.TransitionType = TTPromote;
            TransitionTypeChanged();
        }

        private void TransitionTypeChanged()
        {
            // TransitionSave reads the type back from the checked button, so the button must be
            // set first; UpdateTransitionNode then recomputes the node's image from the new type.
            TransitionSave();
            UpdateTransitionNode(_nodeCurrent);
            UpdatePreview();
        }

        private void cmdCopyXml_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // The open panel is saved into the model before serializing, so the clipboard includes
            // edits not yet committed by a selection change.
            UpdateCurrent();
            System.Windows.Forms.Clipboard.SetText(XML);
        }
        
        private void cmdXmlPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // The XML setter clears the editor and reloads, and any exception it raises is
                // shown as a message box.
                this.XML = Clipboard.GetText();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        /// <summary>
        /// Only the tree order changes; the service collections are not touched. Example: siblings
        /// A(0), B(1), C(2) with C selected give nodePrevious B, and after C is removed, inserting
        /// at B's index 1 yields A, C, B.
        /// </summary>
        private void cmdMoveUp_Click(object sender, EventArgs e)
        {
            treeStates.SuspendLayout();
            TreeNode nodeForm = treeStates.SelectedNode;
            TreeNode nodePrevious = nodeForm.PrevNode;
            TreeNode nodeParent = nodeForm.Parent;
            if (nodeParent == null)
            {
                treeStates.Nodes.Remove(nodeForm);
                treeStates.Nodes.Insert(nodePrevious.Index, nodeForm);
            }
            else
            {
                nodeParent.Nodes.Remove(nodeForm);
                nodeParent.Nodes.Insert(nodePrevious.Index, nodeForm);
            }
            // Reselecting raises AfterSelect, which saves and reloads the panel and recomputes
            // which move buttons are enabled.
            treeStates.SelectedNode = nodeForm;
            treeStates.ResumeLayout();
        }

        /// <summary>
        /// The next sibling's index is read after the removal. Example: A(0), B(1), C(2) with A
        /// selected give nodeNext B, whose index becomes 0 once A is removed, so A is inserted at
        /// 1, giving B, A, C.
        /// </summary>
        private void cmdMoveDown_Click(object sender, EventArgs e)
        {
            treeStates.SuspendLayout();
            TreeNode nodeForm = treeStates.SelectedNode;
            TreeNode nodeNext = nodeForm.NextNode;
            TreeNode nodeParent = nodeForm.Parent;
            if (nodeParent == null)
            {
                treeStates.Nodes.Remove(nodeForm);
                treeStates.Nodes.Insert(nodeNext.Index + 1, nodeForm);
            }
            else
            {
                nodeParent.Nodes.Remove(nodeForm);
                nodeParent.Nodes.Insert(nodeNext.Index + 1, nodeForm);
            }
            treeStates.SelectedNode = nodeForm;
            treeStates.ResumeLayout();
        }
		
		#endregion

        #region Panel handling

        private void StateLoad()
        {
            StateItem objState = (StateItem)_nodeCurrent.Tag;
            // Setting the name fires txtIStateName_TextChanged, which writes the same name to the
            // node text.
            txtIStateName.Text = objState.Name;
            txtIStateDescription.Text = objState.Description;
            chkLocked.Checked = objState.RecordLock;
            txtFields.Text = objState.RequiredFields;
            panelState.BringToFront();
            cmdDelete.Text = "Delete selected state";
        }

        /// <summary>
        /// The state's own key is removed first so an unchanged name does not collide with itself.
        /// Example: renaming "Draft" to "Open" while "Open" exists re-adds "Draft" under its old
        /// key and returns false. Otherwise the state is re-added under its new name, keeping the
        /// key equal to Name.
        /// </summary>
        private bool StateSave()
        {
            StateItem objState = (StateItem)_nodeCurrent.Tag;
            _srvState.States.Remove(objState.Name);
            if (_srvState.States.ContainsKey(txtIStateName.Text))
            {
                _srvState.States.Add(objState.Name, objState);
                MessageBox.Show("There is already a state called " + txtIStateName.Text);
                return false;
            }
            objState.Name = txtIStateName.Text;
            objState.Description = txtIStateDescription.Text;
            objState.RecordLock = (bool)chkLocked.Checked;
            objState.RequiredFields = txtFields.Text;
            _srvState.States.Add(objState.Name, objState);
            _nodeCurrent.Text = objState.Name;
            return true;
        }


        #endregion

        #region Panel Transition

        /// <summary>
        /// The getter falls back to Promote when no button is checked; the setter leaves all three
        /// unchecked for an unknown string.
        /// </summary>
        private string TransitionType
        {
            get
            {
                if (this.cmdStateTypeDemote.Checked)
                    return TTDemote;
                if (this.cmdStateTypeNeutral.Checked)
                    return TTNeutral;
                return TTPromote;
            }
            set
            {
                this.cmdStateTypeDemote.Checked = false;
                this.cmdStateTypeNeutral.Checked = false;
                this.cmdStateTypePromote.Checked = false;
                if (value == TTDemote)
                    this.cmdStateTypeDemote.Checked = true;
                else
                    if (value == TTNeutral)
                        this.cmdStateTypeNeutral.Checked = true;
                    else
                        if (value == TTPromote)
                            this.cmdStateTypePromote.Checked = true;
            }
        }

        private void TransitionLoad()
        {
            StateTransition objTransition = (StateTransition)_nodeCurrent.Tag;
            txtTransVerb.Text = objTransition.Verb;
            txtTransDescription.Text = objTransition.Description;
            txtTransNotificationList.Text = objTransition.NotificationList;
            txtTransNotificationMessage.Text = objTransition.NotificationMessage;
            txtTransNotificationSubject.Text = objTransition.NotificationSubject;
            txtRoles.Text = objTransition.Roles;
            txtEventCaption.Text = objTransition.EventLogCaption;
            chkRaiseSave.Checked = objTransition.RaiseSaveEvent;
            cboState.Items.Clear();
            StateItem objState = (StateItem)_nodeCurrent.Parent.Tag;
            // Every state is offered as a target, including the parent; setting Text selects the
            // matching item, and cboState_SelectedIndexChanged writes the same target back.
            foreach (StateItem objInState in _srvState.States.Values)
                cboState.Items.Add(objInState.Name);
            if (objTransition.To != null)
                cboState.Text = objTransition.To.Name;
            // This restores the checked type button from the stored type string.
            this.TransitionType = objTransition.TransitionTypeString;
            panelTransition.BringToFront();
            cmdDelete.Text = "Delete selected transition";
        }
        
        private bool TransitionSave()
        {
            StateTransition objTransition = (StateTransition)_nodeCurrent.Tag;
            objTransition.Verb = txtTransVerb.Text;
            objTransition.Description = txtTransDescription.Text;
            objTransition.TransitionTypeString = TransitionType;
            objTransition.NotificationList = txtTransNotificationList.Text;
            objTransition.NotificationMessage = txtTransNotificationMessage.Text;
            objTransition.NotificationSubject = txtTransNotificationSubject.Text;
            objTransition.Roles = txtRoles.Text;
            objTransition.EventLogCaption = txtEventCaption.Text;
            objTransition.RaiseSaveEvent = chkRaiseSave.Checked;
            // An empty target selection leaves To as it was.
            if (cboState.Text.Length > 0)
                objTransition.To = _srvState.States[cboState.Text];
            return true;
        }
		
		#endregion

        /// <summary>
        /// Generate the HTML reporting page of all the choices.
        /// </summary>
        public void Report()
        {
            // The resource images are written to temporary files so the generated HTML can refer
            // to them by path.
            string strImageState       = Utility.FormatTempFileName("StateItem.png", "");
            string strImageTransitionP = Utility.FormatTempFileName("TransPromote.png", "");
            string strImageTransitionD = Utility.FormatTempFileName("TransDemote.png", "");
            string strImageTransitionN = Utility.FormatTempFileName("TransNeutral.png", "");
            global::SYTAREX.UI.Properties.Resources.StateItem.Save(strImageState);
            global::SYTAREX.UI.Properties.Resources.TransPromote.Save(strImageTransitionP);
            global::SYTAREX.UI.Properties.Resources.TransDemote.Save(strImageTransitionD);
            global::SYTAREX.UI.Properties.Resources.TransNeutral.Save(strImageTransitionN);

            using (HTMLForm frmHTML = new HTMLForm())
            {
                frmHTML.HTML.HTMLStart("States");
                frmHTML.HTML.H1("State Summary");
                frmHTML.HTML.Blockquote();
                // The report follows tree order, including any reordering made with the move
                // buttons.
                foreach (TreeNode nodeState in treeStates.Nodes)
                {
                    frmHTML.HTML.HardSpace(3);
                    frmHTML.HTML.Image(strImageState);
                    frmHTML.HTML.WriteLine(nodeState.Text);
                    frmHTML.HTML.BR("");
                }
                frmHTML.HTML.Blockquote_();
                frmHTML.HTML.H1("Transition Summary");
                foreach (TreeNode nodeState in treeStates.Nodes)
                {
                    frmHTML.HTML.H2(); 
                    frmHTML.HTML.Image(strImageState);
                    frmHTML.HTML.WriteLine(nodeState.Text);
                    frmHTML.HTML.H2_();
                    frmHTML.HTML.Blockquote();
                    foreach (TreeNode nodeTransition in nodeState.Nodes)
                    {
                        frmHTML.HTML.HardSpace(3);
                        // The picture is chosen from the node's ImageIndex set in
                        // UpdateTransitionNode: 3 gives the promote image, 1 the demote image, and
                        // any other value the neutral one.
                        if (nodeTransition.ImageIndex == 3)
                            frmHTML.HTML.Image(strImageTransitionP);
                        else
                            if (nodeTransition.ImageIndex == 1)
                                frmHTML.HTML.Image(strImageTransitionD);
                            else
                                frmHTML.HTML.Image(strImageTransitionN);
                        frmHTML.HTML.WriteLine(nodeTransition.Text);
                        frmHTML.HTML.BR("");
                    }
                    frmHTML.HTML.Blockquote_();
                }
                frmHTML.HTML.HTMLEnd();
                // The form's using block disposes it after the modal dialog closes.
                frmHTML.HTML.Render();
                frmHTML.ShowDialog();
            }
        }
	}
}
