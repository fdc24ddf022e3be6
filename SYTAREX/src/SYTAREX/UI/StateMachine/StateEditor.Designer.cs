using SYTAREX.UI.Plastic;
using SYTAREX.UI.Graphite;

namespace SYTAREX.UI.StateMachine
{
	partial class StateEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateEditor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeStates = new SYTAREX.UI.Graphite.GraphiteTree();
            this.imgTree = new System.Windows.Forms.ImageList(this.components);
            this.Toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdAddState = new System.Windows.Forms.ToolStripButton();
            this.cmdTransitionAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdXmlCopy = new System.Windows.Forms.ToolStripButton();
            this.cmdXmlPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdMoveUp = new System.Windows.Forms.ToolStripButton();
            this.cmdMoveDown = new System.Windows.Forms.ToolStripButton();
            this.panelTransition = new System.Windows.Forms.Panel();
            this.chkRaiseSave = new System.Windows.Forms.CheckBox();
            this.tbNewState = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdStateTypeDemote = new System.Windows.Forms.ToolStripButton();
            this.cmdStateTypeNeutral = new System.Windows.Forms.ToolStripButton();
            this.cmdStateTypePromote = new System.Windows.Forms.ToolStripButton();
            this.label7 = new System.Windows.Forms.Label();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRoles = new System.Windows.Forms.TextBox();
            this.txtTransNotificationSubject = new System.Windows.Forms.TextBox();
            this.txtTransNotificationMessage = new System.Windows.Forms.TextBox();
            this.txtTransNotificationList = new System.Windows.Forms.TextBox();
            this.txtTransDescription = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtTransVerb = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panelState = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.txtFields = new System.Windows.Forms.TextBox();
            this.chkLocked = new System.Windows.Forms.CheckBox();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtIStateDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIStateName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Header = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.menuTransition = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dsfsfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.Preview = new SYTAREX.UI.StateMachine.StateBar(this.components);
            this.txtEventCaption = new System.Windows.Forms.TextBox();
            this.lblEventCaption = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.Toolbar.SuspendLayout();
            this.panelTransition.SuspendLayout();
            this.tbNewState.SuspendLayout();
            this.panelState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            this.menuTransition.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeStates);
            this.splitContainer1.Panel1.Controls.Add(this.Toolbar);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel2.Controls.Add(this.panelTransition);
            this.splitContainer1.Panel2.Controls.Add(this.panelState);
            this.splitContainer1.Panel2.Controls.Add(this.Header);
            this.splitContainer1.Size = new System.Drawing.Size(1442, 739);
            this.splitContainer1.SplitterDistance = 326;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeStates
            // 
            this.treeStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeStates.Font = new System.Drawing.Font("Tahoma", 9F);
            this.treeStates.ImageIndex = 0;
            this.treeStates.ImageList = this.imgTree;
            this.treeStates.Location = new System.Drawing.Point(0, 30);
            this.treeStates.Name = "treeStates";
            this.treeStates.SelectedImageIndex = 0;
            this.treeStates.ShowNodeToolTips = true;
            this.treeStates.ShowRootLines = false;
            this.treeStates.Size = new System.Drawing.Size(326, 709);
            this.treeStates.TabIndex = 1;
            this.treeStates.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeStates_AfterSelect);
            // 
            // imgTree
            // 
            this.imgTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTree.ImageStream")));
            this.imgTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTree.Images.SetKeyName(0, "StateItem.png");
            this.imgTree.Images.SetKeyName(1, "TransDemote.png");
            this.imgTree.Images.SetKeyName(2, "TransNeutral.png");
            this.imgTree.Images.SetKeyName(3, "TransPromote.png");
            // 
            // Toolbar
            // 
            this.Toolbar.AutoSize = false;
            this.Toolbar.ClickThrough = true;
            this.Toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.Toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.Toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSave,
            this.toolStripSeparator1,
            this.cmdAddState,
            this.cmdTransitionAdd,
            this.cmdDelete,
            this.toolStripSeparator2,
            this.cmdXmlCopy,
            this.cmdXmlPaste,
            this.toolStripSeparator3,
            this.cmdMoveUp,
            this.cmdMoveDown});
            this.Toolbar.Location = new System.Drawing.Point(0, 0);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.Toolbar.OverrideBackground = false;
            this.Toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.Toolbar.ShowButtonAlways = false;
            this.Toolbar.ShowDropButtonAlways = false;
            this.Toolbar.Size = new System.Drawing.Size(326, 30);
            this.Toolbar.SuppressHighlighting = false;
            this.Toolbar.TabIndex = 0;
            this.Toolbar.Text = "toolStrip1";
            // 
            // cmdSave
            // 
            this.cmdSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdSave.Image")));
            this.cmdSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(23, 22);
            this.cmdSave.Text = "toolStripButton1";
            this.cmdSave.Visible = false;
            this.cmdSave.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // cmdAddState
            // 
            this.cmdAddState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAddState.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddState.Image")));
            this.cmdAddState.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddState.Name = "cmdAddState";
            this.cmdAddState.Size = new System.Drawing.Size(23, 22);
            this.cmdAddState.Text = "Add State";
            this.cmdAddState.Click += new System.EventHandler(this.cmdAddState_Click);
            // 
            // cmdTransitionAdd
            // 
            this.cmdTransitionAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdTransitionAdd.Image = ((System.Drawing.Image)(resources.GetObject("cmdTransitionAdd.Image")));
            this.cmdTransitionAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransitionAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransitionAdd.Name = "cmdTransitionAdd";
            this.cmdTransitionAdd.ShowDropDownArrow = false;
            this.cmdTransitionAdd.Size = new System.Drawing.Size(20, 22);
            this.cmdTransitionAdd.Text = "Add Transition";
            this.cmdTransitionAdd.DropDownOpening += new System.EventHandler(this.cmdTransitionAdd_DropDownOpening);
            // 
            // cmdDelete
            // 
            this.cmdDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelete.Image")));
            this.cmdDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(23, 22);
            this.cmdDelete.Text = "Delete";
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator2.Text = "   ";
            // 
            // cmdXmlCopy
            // 
            this.cmdXmlCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdXmlCopy.Image = global::SYTAREX.UI.Properties.Resources.EditCopy;
            this.cmdXmlCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdXmlCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdXmlCopy.Name = "cmdXmlCopy";
            this.cmdXmlCopy.Size = new System.Drawing.Size(23, 22);
            this.cmdXmlCopy.Text = "toolStripButton1";
            this.cmdXmlCopy.ToolTipText = "Copy XML Configuration to Clipboard";
            this.cmdXmlCopy.Click += new System.EventHandler(this.cmdCopyXml_Click);
            // 
            // cmdXmlPaste
            // 
            this.cmdXmlPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdXmlPaste.Image = global::SYTAREX.UI.Properties.Resources.EditPaste;
            this.cmdXmlPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdXmlPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdXmlPaste.Name = "cmdXmlPaste";
            this.cmdXmlPaste.Size = new System.Drawing.Size(23, 22);
            this.cmdXmlPaste.Text = "toolStripButton1";
            this.cmdXmlPaste.ToolTipText = "Paste XML Configuration from Clipboard";
            this.cmdXmlPaste.Click += new System.EventHandler(this.cmdXmlPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator3.Text = "   ";
            // 
            // cmdMoveUp
            // 
            this.cmdMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveUp.Image = global::SYTAREX.UI.Properties.Resources.ItemMoveUp;
            this.cmdMoveUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveUp.Name = "cmdMoveUp";
            this.cmdMoveUp.Size = new System.Drawing.Size(23, 22);
            this.cmdMoveUp.Text = "toolStripButton1";
            this.cmdMoveUp.Click += new System.EventHandler(this.cmdMoveUp_Click);
            // 
            // cmdMoveDown
            // 
            this.cmdMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveDown.Image = global::SYTAREX.UI.Properties.Resources.ItemMoveDown;
            this.cmdMoveDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveDown.Name = "cmdMoveDown";
            this.cmdMoveDown.Size = new System.Drawing.Size(23, 22);
            this.cmdMoveDown.Text = "toolStripButton3";
            this.cmdMoveDown.Click += new System.EventHandler(this.cmdMoveDown_Click);
            // 
            // panelTransition
            // 
            this.panelTransition.Controls.Add(this.chkRaiseSave);
            this.panelTransition.Controls.Add(this.tbNewState);
            this.panelTransition.Controls.Add(this.label7);
            this.panelTransition.Controls.Add(this.cboState);
            this.panelTransition.Controls.Add(this.label14);
            this.panelTransition.Controls.Add(this.label12);
            this.panelTransition.Controls.Add(this.lblEventCaption);
            this.panelTransition.Controls.Add(this.label11);
            this.panelTransition.Controls.Add(this.label10);
            this.panelTransition.Controls.Add(this.label9);
            this.panelTransition.Controls.Add(this.label1);
            this.panelTransition.Controls.Add(this.txtRoles);
            this.panelTransition.Controls.Add(this.txtEventCaption);
            this.panelTransition.Controls.Add(this.txtTransNotificationSubject);
            this.panelTransition.Controls.Add(this.txtTransNotificationMessage);
            this.panelTransition.Controls.Add(this.txtTransNotificationList);
            this.panelTransition.Controls.Add(this.txtTransDescription);
            this.panelTransition.Controls.Add(this.label5);
            this.panelTransition.Controls.Add(this.txtTransVerb);
            this.panelTransition.Controls.Add(this.label6);
            this.panelTransition.Controls.Add(this.label8);
            this.panelTransition.Location = new System.Drawing.Point(566, 33);
            this.panelTransition.Name = "panelTransition";
            this.panelTransition.Size = new System.Drawing.Size(524, 485);
            this.panelTransition.TabIndex = 4;
            // 
            // chkRaiseSave
            // 
            this.chkRaiseSave.AutoSize = true;
            this.chkRaiseSave.Location = new System.Drawing.Point(84, 359);
            this.chkRaiseSave.Name = "chkRaiseSave";
            this.chkRaiseSave.Size = new System.Drawing.Size(89, 17);
            this.chkRaiseSave.TabIndex = 11;
            this.chkRaiseSave.Text = "Save Record";
            this.chkRaiseSave.UseVisualStyleBackColor = true;
            // 
            // tbNewState
            // 
            this.tbNewState.AutoSize = false;
            this.tbNewState.ClickThrough = true;
            this.tbNewState.Dock = System.Windows.Forms.DockStyle.None;
            this.tbNewState.Font = new System.Drawing.Font("Calibri", 10F);
            this.tbNewState.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.tbNewState.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tbNewState.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdStateTypeDemote,
            this.cmdStateTypeNeutral,
            this.cmdStateTypePromote});
            this.tbNewState.Location = new System.Drawing.Point(84, 43);
            this.tbNewState.Name = "tbNewState";
            this.tbNewState.OverrideBackground = false;
            this.tbNewState.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.tbNewState.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tbNewState.ShowButtonAlways = false;
            this.tbNewState.ShowDropButtonAlways = false;
            this.tbNewState.Size = new System.Drawing.Size(260, 26);
            this.tbNewState.SuppressHighlighting = false;
            this.tbNewState.TabIndex = 5;
            this.tbNewState.Text = "toolStrip1";
            // 
            // cmdStateTypeDemote
            // 
            this.cmdStateTypeDemote.Image = global::SYTAREX.UI.Properties.Resources.TransDemote;
            this.cmdStateTypeDemote.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdStateTypeDemote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStateTypeDemote.Name = "cmdStateTypeDemote";
            this.cmdStateTypeDemote.Size = new System.Drawing.Size(74, 18);
            this.cmdStateTypeDemote.Text = "Demote";
            this.cmdStateTypeDemote.Click += new System.EventHandler(this.cmdStateTypeDemote_Click);
            // 
            // cmdStateTypeNeutral
            // 
            this.cmdStateTypeNeutral.Image = global::SYTAREX.UI.Properties.Resources.TransNeutral;
            this.cmdStateTypeNeutral.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdStateTypeNeutral.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStateTypeNeutral.Name = "cmdStateTypeNeutral";
            this.cmdStateTypeNeutral.Size = new System.Drawing.Size(71, 18);
            this.cmdStateTypeNeutral.Text = "Neutral";
            this.cmdStateTypeNeutral.Click += new System.EventHandler(this.cmdStateTypeNeutral_Click);
            // 
            // cmdStateTypePromote
            // 
            this.cmdStateTypePromote.Image = global::SYTAREX.UI.Properties.Resources.TransPromote;
            this.cmdStateTypePromote.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdStateTypePromote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStateTypePromote.Name = "cmdStateTypePromote";
            this.cmdStateTypePromote.Size = new System.Drawing.Size(77, 18);
            this.cmdStateTypePromote.Text = "Promote";
            this.cmdStateTypePromote.Click += new System.EventHandler(this.cmdStateTypePromote_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 75);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "New State";
            // 
            // cboState
            // 
            this.cboState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.FormattingEnabled = true;
            this.cboState.Location = new System.Drawing.Point(84, 72);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(437, 21);
            this.cboState.TabIndex = 10;
            this.cboState.SelectedIndexChanged += new System.EventHandler(this.cboState_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 360);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Events";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 337);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Roles";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 250);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Subject";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 276);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 37);
            this.label10.TabIndex = 9;
            this.label10.Text = "Notification Message";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 189);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 34);
            this.label9.TabIndex = 9;
            this.label9.Text = "Notification List";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Description";
            // 
            // txtRoles
            // 
            this.txtRoles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRoles.Location = new System.Drawing.Point(84, 334);
            this.txtRoles.Name = "txtRoles";
            this.txtRoles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRoles.Size = new System.Drawing.Size(437, 20);
            this.txtRoles.TabIndex = 8;
            // 
            // txtTransNotificationSubject
            // 
            this.txtTransNotificationSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransNotificationSubject.Location = new System.Drawing.Point(84, 247);
            this.txtTransNotificationSubject.Name = "txtTransNotificationSubject";
            this.txtTransNotificationSubject.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTransNotificationSubject.Size = new System.Drawing.Size(437, 20);
            this.txtTransNotificationSubject.TabIndex = 8;
            // 
            // txtTransNotificationMessage
            // 
            this.txtTransNotificationMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransNotificationMessage.Location = new System.Drawing.Point(84, 273);
            this.txtTransNotificationMessage.Multiline = true;
            this.txtTransNotificationMessage.Name = "txtTransNotificationMessage";
            this.txtTransNotificationMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTransNotificationMessage.Size = new System.Drawing.Size(437, 55);
            this.txtTransNotificationMessage.TabIndex = 8;
            // 
            // txtTransNotificationList
            // 
            this.txtTransNotificationList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransNotificationList.Location = new System.Drawing.Point(84, 186);
            this.txtTransNotificationList.Multiline = true;
            this.txtTransNotificationList.Name = "txtTransNotificationList";
            this.txtTransNotificationList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTransNotificationList.Size = new System.Drawing.Size(437, 55);
            this.txtTransNotificationList.TabIndex = 8;
            // 
            // txtTransDescription
            // 
            this.txtTransDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransDescription.Location = new System.Drawing.Point(84, 99);
            this.txtTransDescription.Multiline = true;
            this.txtTransDescription.Name = "txtTransDescription";
            this.txtTransDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTransDescription.Size = new System.Drawing.Size(437, 55);
            this.txtTransDescription.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(524, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "Transition";
            // 
            // txtTransVerb
            // 
            this.txtTransVerb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransVerb.Location = new System.Drawing.Point(84, 19);
            this.txtTransVerb.Name = "txtTransVerb";
            this.txtTransVerb.Size = new System.Drawing.Size(437, 20);
            this.txtTransVerb.TabIndex = 1;
            this.txtTransVerb.TextChanged += new System.EventHandler(this.txtTransVerb_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 22);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Verb";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 48);
            this.label8.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "Type";
            // 
            // panelState
            // 
            this.panelState.Controls.Add(this.label15);
            this.panelState.Controls.Add(this.txtFields);
            this.panelState.Controls.Add(this.chkLocked);
            this.panelState.Controls.Add(this.picPreview);
            this.panelState.Controls.Add(this.label13);
            this.panelState.Controls.Add(this.label4);
            this.panelState.Controls.Add(this.txtIStateDescription);
            this.panelState.Controls.Add(this.label2);
            this.panelState.Controls.Add(this.txtIStateName);
            this.panelState.Controls.Add(this.label3);
            this.panelState.Location = new System.Drawing.Point(36, 28);
            this.panelState.Name = "panelState";
            this.panelState.Size = new System.Drawing.Size(524, 202);
            this.panelState.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 101);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 35);
            this.label15.TabIndex = 13;
            this.label15.Text = "Required Fields";
            // 
            // txtFields
            // 
            this.txtFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFields.Location = new System.Drawing.Point(84, 98);
            this.txtFields.Multiline = true;
            this.txtFields.Name = "txtFields";
            this.txtFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFields.Size = new System.Drawing.Size(437, 38);
            this.txtFields.TabIndex = 12;
            // 
            // chkLocked
            // 
            this.chkLocked.AutoSize = true;
            this.chkLocked.Location = new System.Drawing.Point(84, 141);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Size = new System.Drawing.Size(204, 17);
            this.chkLocked.TabIndex = 11;
            this.chkLocked.Text = "Record edits locked while in this state";
            this.chkLocked.UseVisualStyleBackColor = true;
            // 
            // picPreview
            // 
            this.picPreview.BackColor = System.Drawing.Color.White;
            this.picPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.picPreview.Location = new System.Drawing.Point(0, 170);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new System.Drawing.Size(524, 32);
            this.picPreview.TabIndex = 10;
            this.picPreview.TabStop = false;
            this.picPreview.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 142);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Locked";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Description";
            // 
            // txtIStateDescription
            // 
            this.txtIStateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIStateDescription.Location = new System.Drawing.Point(84, 45);
            this.txtIStateDescription.Multiline = true;
            this.txtIStateDescription.Name = "txtIStateDescription";
            this.txtIStateDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtIStateDescription.Size = new System.Drawing.Size(437, 47);
            this.txtIStateDescription.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(524, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "State Item";
            // 
            // txtIStateName
            // 
            this.txtIStateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIStateName.Location = new System.Drawing.Point(84, 19);
            this.txtIStateName.Name = "txtIStateName";
            this.txtIStateName.Size = new System.Drawing.Size(437, 20);
            this.txtIStateName.TabIndex = 1;
            this.txtIStateName.TextChanged += new System.EventHandler(this.txtIStateName_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 22);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Name";
            // 
            // Header
            // 
            this.Header.AutoSize = false;
            this.Header.ClickThrough = true;
            this.Header.Font = new System.Drawing.Font("Calibri", 10F);
            this.Header.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.Header.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Header.Location = new System.Drawing.Point(0, 0);
            this.Header.Name = "Header";
            this.Header.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.Header.OverrideBackground = false;
            this.Header.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.Header.ShowButtonAlways = true;
            this.Header.ShowDropButtonAlways = false;
            this.Header.Size = new System.Drawing.Size(1112, 30);
            this.Header.SuppressHighlighting = false;
            this.Header.TabIndex = 0;
            this.Header.Text = "toolStrip2";
            // 
            // menuTransition
            // 
            this.menuTransition.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dsfsfToolStripMenuItem});
            this.menuTransition.Name = "menuTransition";
            this.menuTransition.Size = new System.Drawing.Size(100, 26);
            // 
            // dsfsfToolStripMenuItem
            // 
            this.dsfsfToolStripMenuItem.Name = "dsfsfToolStripMenuItem";
            this.dsfsfToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
            this.dsfsfToolStripMenuItem.Text = "dsfsf";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 23);
            // 
            // Preview
            // 
            this.Preview.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Preview.CurrentState = "Initiated";
            this.Preview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Preview.Location = new System.Drawing.Point(0, 739);
            this.Preview.MaximumSize = new System.Drawing.Size(2000, 21);
            this.Preview.MinimumSize = new System.Drawing.Size(21, 21);
            this.Preview.Name = "Preview";
            this.Preview.ShowStateLabel = true;
            this.Preview.Size = new System.Drawing.Size(1442, 21);
            this.Preview.TabIndex = 1;
            this.Preview.Toolbar = null;
            this.Preview.XML = "<StateMachine />";
            // 
            // txtEventCaption
            // 
            this.txtEventCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEventCaption.Location = new System.Drawing.Point(84, 160);
            this.txtEventCaption.Name = "txtEventCaption";
            this.txtEventCaption.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEventCaption.Size = new System.Drawing.Size(437, 20);
            this.txtEventCaption.TabIndex = 8;
            // 
            // lblEventCaption
            // 
            this.lblEventCaption.AutoSize = true;
            this.lblEventCaption.Location = new System.Drawing.Point(3, 163);
            this.lblEventCaption.Name = "lblEventCaption";
            this.lblEventCaption.Size = new System.Drawing.Size(74, 13);
            this.lblEventCaption.TabIndex = 9;
            this.lblEventCaption.Text = "Event Caption";
            // 
            // StateEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.Preview);
            this.Name = "StateEditor";
            this.Size = new System.Drawing.Size(1442, 760);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.panelTransition.ResumeLayout(false);
            this.panelTransition.PerformLayout();
            this.tbNewState.ResumeLayout(false);
            this.tbNewState.PerformLayout();
            this.panelState.ResumeLayout(false);
            this.panelState.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.menuTransition.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private GraphiteTree treeStates;
        private PlasticToolStrip Toolbar;
        private PlasticToolStrip Header;
        private System.Windows.Forms.ToolStripButton cmdAddState;
        private System.Windows.Forms.ImageList imgTree;
        private System.Windows.Forms.Panel panelTransition;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cboState;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTransDescription;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtTransVerb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panelState;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtIStateDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtIStateName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picPreview;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolStripButton cmdSave;
        private System.Windows.Forms.ContextMenuStrip menuTransition;
        private System.Windows.Forms.ToolStripMenuItem dsfsfToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton cmdTransitionAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton cmdDelete;
        private StateBar Preview;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private PlasticToolStrip tbNewState;
        private System.Windows.Forms.ToolStripButton cmdStateTypeDemote;
        private System.Windows.Forms.ToolStripButton cmdStateTypeNeutral;
        private System.Windows.Forms.ToolStripButton cmdStateTypePromote;
        private System.Windows.Forms.ToolStripButton cmdXmlCopy;
        private System.Windows.Forms.ToolStripButton cmdXmlPaste;
        private System.Windows.Forms.ToolStripButton cmdMoveUp;
        private System.Windows.Forms.ToolStripButton cmdMoveDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtTransNotificationMessage;
        private System.Windows.Forms.TextBox txtTransNotificationList;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtTransNotificationSubject;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtRoles;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator3;
        private System.Windows.Forms.CheckBox chkLocked;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkRaiseSave;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtFields;
        private System.Windows.Forms.Label lblEventCaption;
        private System.Windows.Forms.TextBox txtEventCaption;
	}
}
