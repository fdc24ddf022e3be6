namespace ZALLELIO
{
    public partial class frmMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menu = new SYTAREX.UI.Plastic.PlasticMenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpDeactivate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsRecomendModel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDevTools = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolCopyAUTToActual = new System.Windows.Forms.ToolStripMenuItem();
            this.status = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.sepSpaCER = new System.Windows.Forms.ToolStripStatusLabel();
            this.sep = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdFileNew = new System.Windows.Forms.ToolStripButton();
            this.cmdFileOpen = new System.Windows.Forms.ToolStripButton();
            this.cmdFileSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdFilePrint = new System.Windows.Forms.ToolStripButton();
            this.cmdCopyReport = new System.Windows.Forms.ToolStripButton();
            this.cmdEditCut = new System.Windows.Forms.ToolStripButton();
            this.cmdEditCopy = new System.Windows.Forms.ToolStripButton();
            this.cmdEditPaste = new System.Windows.Forms.ToolStripButton();
            this.cmdDeleteRow = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdRecomendModel = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.enteringDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importingDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdShowFilter = new System.Windows.Forms.ToolStripButton();
            this.cmdDataSelector = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdDataIInspection = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDataNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdMAPODData = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdView = new System.Windows.Forms.ToolStripDropDownButton();
            this.hitMissToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelData = new System.Windows.Forms.SplitContainer();
            this.groupProcessorParameters = new SYTAREX.UI.Graphite.GroupBox();
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.cmdProcessorSelector = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdRefreshProcessor = new System.Windows.Forms.ToolStripButton();
            this.panelGeneralParameters = new SYTAREX.UI.Graphite.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbConfidenceMethod = new System.Windows.Forms.ComboBox();
            this.chkModelAssisted = new System.Windows.Forms.CheckBox();
            this.cmdHitMiss = new SYTAREX.UI.Plastic.ToolButton();
            this.chkOutputData = new System.Windows.Forms.CheckBox();
            this.chkChartDescriptions = new System.Windows.Forms.CheckBox();
            this.cmdActualLength = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdActualDepth = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdActualHeight = new SYTAREX.UI.Plastic.ToolButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdMethodET = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdMethodUT = new SYTAREX.UI.Plastic.ToolButton();
            this.label1 = new System.Windows.Forms.Label();
            this.valGama = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSaturation = new SYTAREX.UI.Graphite.SpinSlider();
            this.valThreshold = new SYTAREX.UI.Graphite.SpinSlider();
            this.pnlModelAssisted = new System.Windows.Forms.Panel();
            this.valNumMAPointsToGenerate = new SYTAREX.UI.Graphite.SpinSlider();
            this.label3 = new System.Windows.Forms.Label();
            this.valNumMAIterations = new SYTAREX.UI.Graphite.SpinSlider();
            this.cmbMAPODDistribution = new System.Windows.Forms.ComboBox();
            this.valNumMAValsPerPoint = new SYTAREX.UI.Graphite.SpinSlider();
            this.valNumMAIterationsHardMax = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkModelAssistedOnlyConvergedIterations = new System.Windows.Forms.CheckBox();
            this.splitDataCharts = new System.Windows.Forms.SplitContainer();
            this.dataPanel = new System.Windows.Forms.Panel();
            this.dataviewMAPOD = new ViewMAPODData();
            this.dataviewNoise = new ViewNoiseData();
            this.dataviewInspection = new ViewInspectionData();
            this.html = new ReportBuilder();
            this.tips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.assistantBrowser = new System.Windows.Forms.WebBrowser();
            this.toolbarAssistant = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdAssistantClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.timerHASPCheck = new System.Windows.Forms.Timer(this.components);
            this.menu.SuspendLayout();
            this.status.SuspendLayout();
            this.toolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelData)).BeginInit();
            this.panelData.Panel1.SuspendLayout();
            this.panelData.Panel2.SuspendLayout();
            this.panelData.SuspendLayout();
            this.groupProcessorParameters.SuspendLayout();
            this.plasticToolStrip1.SuspendLayout();
            this.panelGeneralParameters.SuspendLayout();
            this.pnlModelAssisted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitDataCharts)).BeginInit();
            this.splitDataCharts.Panel1.SuspendLayout();
            this.splitDataCharts.Panel2.SuspendLayout();
            this.splitDataCharts.SuspendLayout();
            this.dataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.toolbarAssistant.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.ClickThrough = true;
            this.menu.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.menu.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuHelp,
            this.mnuEdit,
            this.mnuTools});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.menu.ShowButtonAlways = false;
            this.menu.Size = new System.Drawing.Size(1165, 26);
            this.menu.SuppressHighlighting = false;
            this.menu.TabIndex = 0;
            this.menu.Text = "plasticMenuStrip1";
            this.tips.SetToolTipImage(this.menu, null);
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileRecent,
            this.toolStripSeparator2,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.toolStripSeparator3,
            this.cmdFileImport,
            this.mnuFileExport,
            this.toolStripSeparator4,
            this.mnuFilePrint,
            this.mnuFilePrintPreview,
            this.mnuFilePageSetup,
            this.toolStripSeparator5,
            this.mnuFileExit});
            this.mnuFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(39, 21);
            this.mnuFile.Text = "File";
            this.tips.SetToolTipImage(this.mnuFile, null);
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileNew.Image")));
            this.mnuFileNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Size = new System.Drawing.Size(164, 22);
            this.mnuFileNew.Text = "New";
            this.tips.SetToolTipImage(this.mnuFileNew, null);
            this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileOpen.Image")));
            this.mnuFileOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Size = new System.Drawing.Size(164, 22);
            this.mnuFileOpen.Text = "Open...";
            this.tips.SetToolTipImage(this.mnuFileOpen, null);
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileRecent
            // 
            this.mnuFileRecent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileRecent.Name = "mnuFileRecent";
            this.mnuFileRecent.Size = new System.Drawing.Size(164, 22);
            this.mnuFileRecent.Text = "Recent Files";
            this.tips.SetToolTipImage(this.mnuFileRecent, null);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileSave.Image")));
            this.mnuFileSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.Size = new System.Drawing.Size(164, 22);
            this.mnuFileSave.Text = "Save...";
            this.tips.SetToolTipImage(this.mnuFileSave, null);
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(164, 22);
            this.mnuFileSaveAs.Text = "Save As...";
            this.tips.SetToolTipImage(this.mnuFileSaveAs, null);
            this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(161, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdFileImport
            // 
            this.cmdFileImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileImport.Name = "cmdFileImport";
            this.cmdFileImport.Size = new System.Drawing.Size(164, 22);
            this.cmdFileImport.Text = "Import...";
            this.tips.SetToolTipImage(this.cmdFileImport, null);
            this.cmdFileImport.Click += new System.EventHandler(this.cmdFileImport_Click);
            // 
            // mnuFileExport
            // 
            this.mnuFileExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExport.Name = "mnuFileExport";
            this.mnuFileExport.Size = new System.Drawing.Size(164, 22);
            this.mnuFileExport.Text = "Export...";
            this.tips.SetToolTipImage(this.mnuFileExport, null);
            this.mnuFileExport.Click += new System.EventHandler(this.mnuFileExport_Click_1);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(161, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator4, null);
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuFilePrint.Image")));
            this.mnuFilePrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.Size = new System.Drawing.Size(164, 22);
            this.mnuFilePrint.Text = "Print...";
            this.tips.SetToolTipImage(this.mnuFilePrint, null);
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("mnuFilePrintPreview.Image")));
            this.mnuFilePrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(164, 22);
            this.mnuFilePrintPreview.Text = "Print Preview...";
            this.tips.SetToolTipImage(this.mnuFilePrintPreview, null);
            this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
            // 
            // mnuFilePageSetup
            // 
            this.mnuFilePageSetup.Image = ((System.Drawing.Image)(resources.GetObject("mnuFilePageSetup.Image")));
            this.mnuFilePageSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePageSetup.Name = "mnuFilePageSetup";
            this.mnuFilePageSetup.Size = new System.Drawing.Size(164, 22);
            this.mnuFilePageSetup.Text = "Page Setup...";
            this.tips.SetToolTipImage(this.mnuFilePageSetup, null);
            this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePageSetup_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(161, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator5, null);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileExit.Image")));
            this.mnuFileExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(164, 22);
            this.mnuFileExit.Text = "Exit";
            this.tips.SetToolTipImage(this.mnuFileExit, null);
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpContents,
            this.toolStripSeparator7,
            this.mnuHelpCheckForUpdate,
            this.cmdHelpDeactivate,
            this.toolStripSeparator6,
            this.mnuHelpAbout});
            this.mnuHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(47, 21);
            this.mnuHelp.Text = "Help";
            this.tips.SetToolTipImage(this.mnuHelp, null);
            // 
            // mnuHelpContents
            // 
            this.mnuHelpContents.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpContents.Name = "mnuHelpContents";
            this.mnuHelpContents.Size = new System.Drawing.Size(197, 22);
            this.mnuHelpContents.Text = "Contents...";
            this.tips.SetToolTipImage(this.mnuHelpContents, null);
            this.mnuHelpContents.Click += new System.EventHandler(this.mnuHelpContents_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(194, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator7, null);
            // 
            // mnuHelpCheckForUpdate
            // 
            this.mnuHelpCheckForUpdate.Image = global::ZALLELIO.Properties.Resources.WebDownload;
            this.mnuHelpCheckForUpdate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpCheckForUpdate.Name = "mnuHelpCheckForUpdate";
            this.mnuHelpCheckForUpdate.Size = new System.Drawing.Size(197, 22);
            this.mnuHelpCheckForUpdate.Text = "Check for Update...";
            this.tips.SetToolTipImage(this.mnuHelpCheckForUpdate, null);
            this.mnuHelpCheckForUpdate.Click += new System.EventHandler(this.mnuHelpCheckForUpdate_Click);
            // 
            // cmdHelpDeactivate
            // 
            this.cmdHelpDeactivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpDeactivate.Name = "cmdHelpDeactivate";
            this.cmdHelpDeactivate.Size = new System.Drawing.Size(197, 22);
            this.cmdHelpDeactivate.Text = "Deactivate License...";
            this.tips.SetToolTipImage(this.cmdHelpDeactivate, null);
            this.cmdHelpDeactivate.Click += new System.EventHandler(this.mnuHelpDeactivateLicense_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(194, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator6, null);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Image = global::ZALLELIO.Properties.Resources.information;
            this.mnuHelpAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(197, 22);
            this.mnuHelpAbout.Text = "About...";
            this.tips.SetToolTipImage(this.mnuHelpAbout, null);
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste});
            this.mnuEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(43, 21);
            this.mnuEdit.Text = "Edit";
            this.tips.SetToolTipImage(this.mnuEdit, null);
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Image = global::ZALLELIO.Properties.Resources.EditCut;
            this.mnuEditCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.Size = new System.Drawing.Size(108, 22);
            this.mnuEditCut.Text = "Cut";
            this.tips.SetToolTipImage(this.mnuEditCut, null);
            this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Image = global::ZALLELIO.Properties.Resources.EditCopy;
            this.mnuEditCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.Size = new System.Drawing.Size(108, 22);
            this.mnuEditCopy.Text = "Copy";
            this.tips.SetToolTipImage(this.mnuEditCopy, null);
            this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Image = global::ZALLELIO.Properties.Resources.EditPaste;
            this.mnuEditPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.Size = new System.Drawing.Size(108, 22);
            this.mnuEditPaste.Text = "Paste";
            this.tips.SetToolTipImage(this.mnuEditPaste, null);
            this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsRecomendModel,
            this.toolStripSeparator1,
            this.mnuFilePreferences,
            this.mnuDevTools});
            this.mnuTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(51, 21);
            this.mnuTools.Text = "Tools";
            this.tips.SetToolTipImage(this.mnuTools, null);
            // 
            // mnuToolsRecomendModel
            // 
            this.mnuToolsRecomendModel.Image = global::ZALLELIO.Properties.Resources.Recomendation;
            this.mnuToolsRecomendModel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsRecomendModel.Name = "mnuToolsRecomendModel";
            this.mnuToolsRecomendModel.Size = new System.Drawing.Size(190, 22);
            this.mnuToolsRecomendModel.Text = "Recomend Model";
            this.tips.SetToolTipImage(this.mnuToolsRecomendModel, null);
            this.mnuToolsRecomendModel.Click += new System.EventHandler(this.cmdRecomendModel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            this.tips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // mnuFilePreferences
            // 
            this.mnuFilePreferences.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePreferences.Name = "mnuFilePreferences";
            this.mnuFilePreferences.Size = new System.Drawing.Size(190, 22);
            this.mnuFilePreferences.Text = "Options...";
            this.tips.SetToolTipImage(this.mnuFilePreferences, null);
            this.mnuFilePreferences.Click += new System.EventHandler(this.mnuFilePreferences_Click);
            // 
            // mnuDevTools
            // 
            this.mnuDevTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdToolCopyAUTToActual});
            this.mnuDevTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDevTools.Name = "mnuDevTools";
            this.mnuDevTools.Size = new System.Drawing.Size(190, 22);
            this.mnuDevTools.Text = "Development Tools";
            this.tips.SetToolTipImage(this.mnuDevTools, null);
            // 
            // cmdToolCopyAUTToActual
            // 
            this.cmdToolCopyAUTToActual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolCopyAUTToActual.Name = "cmdToolCopyAUTToActual";
            this.cmdToolCopyAUTToActual.Size = new System.Drawing.Size(189, 22);
            this.cmdToolCopyAUTToActual.Text = "Copy AUT to Actual";
            this.tips.SetToolTipImage(this.cmdToolCopyAUTToActual, null);
            this.cmdToolCopyAUTToActual.Click += new System.EventHandler(this.cmdToolCopyAUTToActual_Click);
            // 
            // status
            // 
            this.status.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.status.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.sepSpaCER,
            this.sep});
            this.status.Location = new System.Drawing.Point(0, 803);
            this.status.Name = "status";
            this.status.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Modern;
            this.status.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.status.ShowButtonAlways = false;
            this.status.ShowDropButtonAlways = false;
            this.status.Size = new System.Drawing.Size(1165, 27);
            this.status.TabIndex = 1;
            this.status.Text = "plasticStatusStrip1";
            this.tips.SetToolTipImage(this.status, null);
            // 
            // lblStatus
            // 
            this.lblStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblStatus.IsLink = true;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(45, 17);
            this.lblStatus.Text = "Ready";
            this.tips.SetToolTipImage(this.lblStatus, null);
            // 
            // sepSpaCER
            // 
            this.sepSpaCER.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sepSpaCER.Name = "sepSpaCER";
            this.sepSpaCER.Size = new System.Drawing.Size(1100, 17);
            this.sepSpaCER.Spring = true;
            this.tips.SetToolTipImage(this.sepSpaCER, null);
            // 
            // sep
            // 
            this.sep.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sep.Name = "sep";
            this.sep.Size = new System.Drawing.Size(14, 17);
            this.sep.Text = "  ";
            this.tips.SetToolTipImage(this.sep, null);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileNew,
            this.cmdFileOpen,
            this.cmdFileSave,
            this.toolStripLabel1,
            this.cmdFilePrint,
            this.cmdCopyReport,
            this.cmdEditCut,
            this.cmdEditCopy,
            this.cmdEditPaste,
            this.cmdDeleteRow,
            this.toolStripLabel2,
            this.cmdRecomendModel,
            this.toolStripLabel3,
            this.toolStripDropDownButton1,
            this.cmdShowFilter,
            this.cmdDataSelector,
            this.cmdView});
            this.toolbar.Location = new System.Drawing.Point(0, 26);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Modern;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(1165, 32);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 2;
            this.tips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdFileNew
            // 
            this.cmdFileNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFileNew.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileNew.Image")));
            this.cmdFileNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileNew.Name = "cmdFileNew";
            this.cmdFileNew.Size = new System.Drawing.Size(23, 24);
            this.cmdFileNew.Text = "New Data Set";
            this.tips.SetToolTipImage(this.cmdFileNew, null);
            this.cmdFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
            // 
            // cmdFileOpen
            // 
            this.cmdFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileOpen.Image")));
            this.cmdFileOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileOpen.Name = "cmdFileOpen";
            this.cmdFileOpen.Size = new System.Drawing.Size(23, 24);
            this.cmdFileOpen.Text = "Open Data File";
            this.tips.SetToolTipImage(this.cmdFileOpen, null);
            this.cmdFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // cmdFileSave
            // 
            this.cmdFileSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFileSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileSave.Image")));
            this.cmdFileSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileSave.Name = "cmdFileSave";
            this.cmdFileSave.Size = new System.Drawing.Size(23, 24);
            this.cmdFileSave.Text = "Save Data File";
            this.tips.SetToolTipImage(this.cmdFileSave, null);
            this.cmdFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(17, 24);
            this.toolStripLabel1.Text = "   ";
            this.tips.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdFilePrint
            // 
            this.cmdFilePrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFilePrint.Image = ((System.Drawing.Image)(resources.GetObject("cmdFilePrint.Image")));
            this.cmdFilePrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFilePrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFilePrint.Name = "cmdFilePrint";
            this.cmdFilePrint.Size = new System.Drawing.Size(23, 24);
            this.cmdFilePrint.Text = "toolStripButton1";
            this.tips.SetToolTipImage(this.cmdFilePrint, null);
            this.cmdFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // cmdCopyReport
            // 
            this.cmdCopyReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCopyReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCopyReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCopyReport.Name = "cmdCopyReport";
            this.cmdCopyReport.Size = new System.Drawing.Size(23, 24);
            this.cmdCopyReport.Text = "toolStripButton1";
            this.tips.SetToolTipImage(this.cmdCopyReport, null);
            this.cmdCopyReport.Click += new System.EventHandler(this.cmdCopyReport_Click);
            // 
            // cmdEditCut
            // 
            this.cmdEditCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditCut.Image = global::ZALLELIO.Properties.Resources.EditCut;
            this.cmdEditCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditCut.Name = "cmdEditCut";
            this.cmdEditCut.Size = new System.Drawing.Size(23, 24);
            this.cmdEditCut.Text = "toolStripButton1";
            this.tips.SetToolTipImage(this.cmdEditCut, null);
            this.cmdEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
            // 
            // cmdEditCopy
            // 
            this.cmdEditCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditCopy.Image = global::ZALLELIO.Properties.Resources.EditCopy;
            this.cmdEditCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditCopy.Name = "cmdEditCopy";
            this.cmdEditCopy.Size = new System.Drawing.Size(23, 24);
            this.cmdEditCopy.Text = "toolStripButton2";
            this.tips.SetToolTipImage(this.cmdEditCopy, null);
            this.cmdEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
            // 
            // cmdEditPaste
            // 
            this.cmdEditPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditPaste.Image = global::ZALLELIO.Properties.Resources.EditPaste;
            this.cmdEditPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditPaste.Name = "cmdEditPaste";
            this.cmdEditPaste.Size = new System.Drawing.Size(23, 24);
            this.cmdEditPaste.Text = "toolStripButton3";
            this.tips.SetToolTipImage(this.cmdEditPaste, null);
            this.cmdEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
            // 
            // cmdDeleteRow
            // 
            this.cmdDeleteRow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdDeleteRow.Enabled = false;
            this.cmdDeleteRow.Image = global::ZALLELIO.Properties.Resources.EditDelete;
            this.cmdDeleteRow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDeleteRow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDeleteRow.Name = "cmdDeleteRow";
            this.cmdDeleteRow.Size = new System.Drawing.Size(23, 24);
            this.cmdDeleteRow.Text = "toolStripButton1";
            this.tips.SetToolTip(this.cmdDeleteRow, "Delete Current Row");
            this.tips.SetToolTipImage(this.cmdDeleteRow, null);
            this.cmdDeleteRow.Click += new System.EventHandler(this.cmdDeleteRow_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(23, 24);
            this.toolStripLabel2.Text = "     ";
            this.tips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdRecomendModel
            // 
            this.cmdRecomendModel.Image = global::ZALLELIO.Properties.Resources.Recomendation;
            this.cmdRecomendModel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRecomendModel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRecomendModel.Name = "cmdRecomendModel";
            this.cmdRecomendModel.Size = new System.Drawing.Size(143, 24);
            this.cmdRecomendModel.Text = "Recommend Model";
            this.tips.SetToolTipImage(this.cmdRecomendModel, null);
            this.cmdRecomendModel.Click += new System.EventHandler(this.cmdRecomendModel_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(23, 24);
            this.toolStripLabel3.Text = "     ";
            this.tips.SetToolTipImage(this.toolStripLabel3, null);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enteringDataToolStripMenuItem,
            this.importingDataToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::ZALLELIO.Properties.Resources.Recomendation;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(91, 24);
            this.toolStripDropDownButton1.Text = "Assistant";
            this.tips.SetToolTip(this.toolStripDropDownButton1, "Assistant\nAssistants guide you through performing common tasks.");
            this.tips.SetToolTipImage(this.toolStripDropDownButton1, global::ZALLELIO.Properties.Resources.Recomendation);
            this.toolStripDropDownButton1.Visible = false;
            // 
            // enteringDataToolStripMenuItem
            // 
            this.enteringDataToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.enteringDataToolStripMenuItem.Name = "enteringDataToolStripMenuItem";
            this.enteringDataToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.enteringDataToolStripMenuItem.Tag = "Entering_Data.htm";
            this.enteringDataToolStripMenuItem.Text = "Entering Data";
            this.tips.SetToolTipImage(this.enteringDataToolStripMenuItem, null);
            this.enteringDataToolStripMenuItem.Click += new System.EventHandler(this.mnuOpenAssistantPage);
            // 
            // importingDataToolStripMenuItem
            // 
            this.importingDataToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.importingDataToolStripMenuItem.Name = "importingDataToolStripMenuItem";
            this.importingDataToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.importingDataToolStripMenuItem.Tag = "Importing_Data.htm";
            this.importingDataToolStripMenuItem.Text = "Importing Data";
            this.tips.SetToolTipImage(this.importingDataToolStripMenuItem, null);
            this.importingDataToolStripMenuItem.Click += new System.EventHandler(this.mnuOpenAssistantPage);
            // 
            // cmdShowFilter
            // 
            this.cmdShowFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowFilter.CheckOnClick = true;
            this.cmdShowFilter.Image = global::ZALLELIO.Properties.Resources.Filter_2;
            this.cmdShowFilter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowFilter.Name = "cmdShowFilter";
            this.cmdShowFilter.Size = new System.Drawing.Size(93, 24);
            this.cmdShowFilter.Text = "Show Filter";
            this.tips.SetToolTipImage(this.cmdShowFilter, null);
            this.cmdShowFilter.CheckStateChanged += new System.EventHandler(this.cmdShowFilter_CheckStateChanged);
            // 
            // cmdDataSelector
            // 
            this.cmdDataSelector.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdDataIInspection,
            this.cmdDataNoise,
            this.cmdMAPODData});
            this.cmdDataSelector.Image = global::ZALLELIO.Properties.Resources.View;
            this.cmdDataSelector.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDataSelector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDataSelector.Name = "cmdDataSelector";
            this.cmdDataSelector.Size = new System.Drawing.Size(131, 24);
            this.cmdDataSelector.Text = "Inspection Data";
            this.tips.SetToolTipImage(this.cmdDataSelector, null);
            // 
            // cmdDataIInspection
            // 
            this.cmdDataIInspection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDataIInspection.Name = "cmdDataIInspection";
            this.cmdDataIInspection.Size = new System.Drawing.Size(170, 22);
            this.cmdDataIInspection.Text = "Inspection Data";
            this.tips.SetToolTipImage(this.cmdDataIInspection, null);
            this.cmdDataIInspection.Click += new System.EventHandler(this.cmdDataIInspection_Click);
            // 
            // cmdDataNoise
            // 
            this.cmdDataNoise.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDataNoise.Name = "cmdDataNoise";
            this.cmdDataNoise.Size = new System.Drawing.Size(170, 22);
            this.cmdDataNoise.Text = "Noise Data";
            this.tips.SetToolTipImage(this.cmdDataNoise, null);
            this.cmdDataNoise.Click += new System.EventHandler(this.cmdDataNoise_Click);
            // 
            // cmdMAPODData
            // 
            this.cmdMAPODData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMAPODData.Name = "cmdMAPODData";
            this.cmdMAPODData.Size = new System.Drawing.Size(170, 22);
            this.cmdMAPODData.Text = "MAPOD Data";
            this.tips.SetToolTipImage(this.cmdMAPODData, null);
            this.cmdMAPODData.Click += new System.EventHandler(this.cmdMAPODData_Click);
            // 
            // cmdView
            // 
            this.cmdView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hitMissToolStripMenuItem});
            this.cmdView.Image = ((System.Drawing.Image)(resources.GetObject("cmdView.Image")));
            this.cmdView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdView.Name = "cmdView";
            this.cmdView.Size = new System.Drawing.Size(65, 24);
            this.cmdView.Text = "View";
            this.tips.SetToolTipImage(this.cmdView, null);
            // 
            // hitMissToolStripMenuItem
            // 
            this.hitMissToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.hitMissToolStripMenuItem.Name = "hitMissToolStripMenuItem";
            this.hitMissToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.hitMissToolStripMenuItem.Text = "Hit/Miss";
            this.tips.SetToolTipImage(this.hitMissToolStripMenuItem, null);
            // 
            // panelData
            // 
            this.panelData.BackColor = System.Drawing.Color.DarkGray;
            this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelData.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.panelData.Location = new System.Drawing.Point(0, 0);
            this.panelData.Name = "panelData";
            // 
            // panelData.Panel1
            // 
            this.panelData.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelData.Panel1.Controls.Add(this.groupProcessorParameters);
            this.panelData.Panel1.Controls.Add(this.panelGeneralParameters);
            this.tips.SetToolTipImage(this.panelData.Panel1, null);
            this.panelData.Panel1MinSize = 265;
            // 
            // panelData.Panel2
            // 
            this.panelData.Panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panelData.Panel2.Controls.Add(this.splitDataCharts);
            this.tips.SetToolTipImage(this.panelData.Panel2, null);
            this.panelData.Size = new System.Drawing.Size(877, 745);
            this.panelData.SplitterDistance = 265;
            this.panelData.SplitterWidth = 5;
            this.panelData.TabIndex = 5;
            this.tips.SetToolTipImage(this.panelData, null);
            // 
            // groupProcessorParameters
            // 
            this.groupProcessorParameters.BackColor = System.Drawing.Color.Transparent;
            this.groupProcessorParameters.BarHeight = 29;
            this.groupProcessorParameters.Caption = "Select Study";
            this.groupProcessorParameters.ClientColor = System.Drawing.SystemColors.Control;
            this.groupProcessorParameters.Collapsed = false;
            this.groupProcessorParameters.Controls.Add(this.plasticToolStrip1);
            this.groupProcessorParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupProcessorParameters.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Text | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Body | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Border;
            this.groupProcessorParameters.Glyph = null;
            this.groupProcessorParameters.Location = new System.Drawing.Point(0, 370);
            this.groupProcessorParameters.Margin = new System.Windows.Forms.Padding(3, 13, 3, 3);
            this.groupProcessorParameters.Name = "groupProcessorParameters";
            this.groupProcessorParameters.Size = new System.Drawing.Size(265, 375);
            this.groupProcessorParameters.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Graphite;
            this.groupProcessorParameters.TabIndex = 5;
            this.tips.SetToolTipImage(this.groupProcessorParameters, null);
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
            this.plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel4,
            this.cmdProcessorSelector,
            this.cmdRefreshProcessor});
            this.plasticToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Modern;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = false;
            this.plasticToolStrip1.ShowDropButtonAlways = true;
            this.plasticToolStrip1.ShowItemToolTips = false;
            this.plasticToolStrip1.Size = new System.Drawing.Size(265, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 0;
            this.plasticToolStrip1.Text = "plasticToolStrip1";
            this.tips.SetToolTipImage(this.plasticToolStrip1, null);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabel4.Size = new System.Drawing.Size(0, 22);
            this.tips.SetToolTipImage(this.toolStripLabel4, null);
            // 
            // cmdProcessorSelector
            // 
            this.cmdProcessorSelector.Image = ((System.Drawing.Image)(resources.GetObject("cmdProcessorSelector.Image")));
            this.cmdProcessorSelector.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProcessorSelector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProcessorSelector.Name = "cmdProcessorSelector";
            this.cmdProcessorSelector.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cmdProcessorSelector.Size = new System.Drawing.Size(68, 22);
            this.cmdProcessorSelector.Text = "Chart";
            this.tips.SetToolTipImage(this.cmdProcessorSelector, null);
            this.cmdProcessorSelector.Click += new System.EventHandler(this.cmdProcessorSelector_Click);
            // 
            // cmdRefreshProcessor
            // 
            this.cmdRefreshProcessor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdRefreshProcessor.Image = global::ZALLELIO.Properties.Resources.Refresh2;
            this.cmdRefreshProcessor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRefreshProcessor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRefreshProcessor.Name = "cmdRefreshProcessor";
            this.cmdRefreshProcessor.Size = new System.Drawing.Size(71, 22);
            this.cmdRefreshProcessor.Text = "Refresh";
            this.tips.SetToolTipImage(this.cmdRefreshProcessor, null);
            this.cmdRefreshProcessor.Visible = false;
            this.cmdRefreshProcessor.Click += new System.EventHandler(this.cmdRefreshProcessor_Click);
            // 
            // panelGeneralParameters
            // 
            this.panelGeneralParameters.BarHeight = 29;
            this.panelGeneralParameters.Caption = "General Parameters";
            this.panelGeneralParameters.ClientColor = System.Drawing.SystemColors.Control;
            this.panelGeneralParameters.Collapsed = false;
            this.panelGeneralParameters.Controls.Add(this.label4);
            this.panelGeneralParameters.Controls.Add(this.cmbConfidenceMethod);
            this.panelGeneralParameters.Controls.Add(this.chkModelAssisted);
            this.panelGeneralParameters.Controls.Add(this.cmdHitMiss);
            this.panelGeneralParameters.Controls.Add(this.chkOutputData);
            this.panelGeneralParameters.Controls.Add(this.chkChartDescriptions);
            this.panelGeneralParameters.Controls.Add(this.cmdActualLength);
            this.panelGeneralParameters.Controls.Add(this.cmdActualDepth);
            this.panelGeneralParameters.Controls.Add(this.cmdActualHeight);
            this.panelGeneralParameters.Controls.Add(this.label2);
            this.panelGeneralParameters.Controls.Add(this.cmdMethodET);
            this.panelGeneralParameters.Controls.Add(this.cmdMethodUT);
            this.panelGeneralParameters.Controls.Add(this.label1);
            this.panelGeneralParameters.Controls.Add(this.valGama);
            this.panelGeneralParameters.Controls.Add(this.valSaturation);
            this.panelGeneralParameters.Controls.Add(this.valThreshold);
            this.panelGeneralParameters.Controls.Add(this.pnlModelAssisted);
            this.panelGeneralParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGeneralParameters.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Border;
            this.panelGeneralParameters.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelGeneralParameters.Glyph = null;
            this.panelGeneralParameters.Location = new System.Drawing.Point(0, 0);
            this.panelGeneralParameters.Name = "panelGeneralParameters";
            this.panelGeneralParameters.Size = new System.Drawing.Size(265, 370);
            this.panelGeneralParameters.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Graphite;
            this.panelGeneralParameters.TabIndex = 0;
            this.tips.SetToolTipImage(this.panelGeneralParameters, null);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(5, 158);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(114, 14);
            this.label4.TabIndex = 22;
            this.label4.Text = "Confidence Method";
            this.tips.SetToolTipImage(this.label4, null);
            // 
            // cmbConfidenceMethod
            // 
            this.cmbConfidenceMethod.FormattingEnabled = true;
            this.cmbConfidenceMethod.Location = new System.Drawing.Point(124, 155);
            this.cmbConfidenceMethod.Name = "cmbConfidenceMethod";
            this.cmbConfidenceMethod.Size = new System.Drawing.Size(137, 22);
            this.cmbConfidenceMethod.TabIndex = 22;
            this.tips.SetToolTipImage(this.cmbConfidenceMethod, null);
            this.cmbConfidenceMethod.SelectedIndexChanged += new System.EventHandler(this.cmbConfidenceMethod_SelectedIndexChanged);
            // 
            // chkModelAssisted
            // 
            this.chkModelAssisted.AutoSize = true;
            this.chkModelAssisted.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkModelAssisted.Location = new System.Drawing.Point(6, 226);
            this.chkModelAssisted.Name = "chkModelAssisted";
            this.chkModelAssisted.Size = new System.Drawing.Size(106, 18);
            this.chkModelAssisted.TabIndex = 14;
            this.chkModelAssisted.Text = "Model Assisted";
            this.tips.SetToolTipImage(this.chkModelAssisted, null);
            this.chkModelAssisted.UseVisualStyleBackColor = true;
            this.chkModelAssisted.CheckedChanged += new System.EventHandler(this.chkModelAssisted_CheckedChanged);
            // 
            // cmdHitMiss
            // 
            this.cmdHitMiss.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdHitMiss.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Radio;
            this.cmdHitMiss.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdHitMiss.Checked = false;
            this.cmdHitMiss.CustomDraw = null;
            this.cmdHitMiss.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdHitMiss.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdHitMiss.DropDownControl = null;
            this.cmdHitMiss.DropDownMenu = null;
            this.cmdHitMiss.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdHitMiss.Image = null;
            this.cmdHitMiss.Location = new System.Drawing.Point(201, 36);
            this.cmdHitMiss.Margin = new System.Windows.Forms.Padding(2);
            this.cmdHitMiss.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdHitMiss.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdHitMiss.Name = "cmdHitMiss";
            this.cmdHitMiss.ShowArrow = false;
            this.cmdHitMiss.ShowDisabledBackground = true;
            this.cmdHitMiss.Size = new System.Drawing.Size(60, 22);
            this.cmdHitMiss.TabIndex = 12;
            this.cmdHitMiss.Text = "Hit/Miss";
            this.cmdHitMiss.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tips.SetToolTipImage(this.cmdHitMiss, null);
            this.cmdHitMiss.Click += new System.EventHandler(this.cmdHitMiss_Click);
            // 
            // chkOutputData
            // 
            this.chkOutputData.AutoSize = true;
            this.chkOutputData.Checked = true;
            this.chkOutputData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOutputData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOutputData.Location = new System.Drawing.Point(6, 202);
            this.chkOutputData.Name = "chkOutputData";
            this.chkOutputData.Size = new System.Drawing.Size(95, 18);
            this.chkOutputData.TabIndex = 13;
            this.chkOutputData.Text = "Output Data";
            this.tips.SetToolTipImage(this.chkOutputData, null);
            this.chkOutputData.UseVisualStyleBackColor = true;
            this.chkOutputData.CheckedChanged += new System.EventHandler(this.RefreshChart);
            this.chkOutputData.CheckStateChanged += new System.EventHandler(this.chkOutputData_CheckStateChanged);
            // 
            // chkChartDescriptions
            // 
            this.chkChartDescriptions.AutoSize = true;
            this.chkChartDescriptions.Checked = true;
            this.chkChartDescriptions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkChartDescriptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkChartDescriptions.Location = new System.Drawing.Point(6, 183);
            this.chkChartDescriptions.Name = "chkChartDescriptions";
            this.chkChartDescriptions.Size = new System.Drawing.Size(164, 18);
            this.chkChartDescriptions.TabIndex = 13;
            this.chkChartDescriptions.Text = "Show Charts Descriptions";
            this.tips.SetToolTipImage(this.chkChartDescriptions, null);
            this.chkChartDescriptions.UseVisualStyleBackColor = true;
            this.chkChartDescriptions.CheckedChanged += new System.EventHandler(this.RefreshChart);
            // 
            // cmdActualLength
            // 
            this.cmdActualLength.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdActualLength.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdActualLength.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdActualLength.Checked = true;
            this.cmdActualLength.CustomDraw = null;
            this.cmdActualLength.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdActualLength.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdActualLength.DropDownControl = null;
            this.cmdActualLength.DropDownMenu = null;
            this.cmdActualLength.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdActualLength.Image = global::ZALLELIO.Properties.Resources.DimWidth;
            this.cmdActualLength.Location = new System.Drawing.Point(76, 62);
            this.cmdActualLength.Margin = new System.Windows.Forms.Padding(2);
            this.cmdActualLength.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdActualLength.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdActualLength.Name = "cmdActualLength";
            this.cmdActualLength.ShowArrow = false;
            this.cmdActualLength.ShowDisabledBackground = true;
            this.cmdActualLength.Size = new System.Drawing.Size(66, 22);
            this.cmdActualLength.TabIndex = 11;
            this.cmdActualLength.Text = "Length";
            this.cmdActualLength.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tips.SetToolTipImage(this.cmdActualLength, null);
            this.cmdActualLength.Click += new System.EventHandler(this.cmdActualLength_Click);
            // 
            // cmdActualDepth
            // 
            this.cmdActualDepth.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdActualDepth.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Radio;
            this.cmdActualDepth.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdActualDepth.Checked = false;
            this.cmdActualDepth.CustomDraw = null;
            this.cmdActualDepth.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdActualDepth.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdActualDepth.DropDownControl = null;
            this.cmdActualDepth.DropDownMenu = null;
            this.cmdActualDepth.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdActualDepth.Image = global::ZALLELIO.Properties.Resources.DimDepth;
            this.cmdActualDepth.Location = new System.Drawing.Point(201, 62);
            this.cmdActualDepth.Margin = new System.Windows.Forms.Padding(2);
            this.cmdActualDepth.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdActualDepth.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdActualDepth.Name = "cmdActualDepth";
            this.cmdActualDepth.ShowArrow = false;
            this.cmdActualDepth.ShowDisabledBackground = true;
            this.cmdActualDepth.Size = new System.Drawing.Size(60, 22);
            this.cmdActualDepth.TabIndex = 12;
            this.cmdActualDepth.Text = "Depth";
            this.cmdActualDepth.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tips.SetToolTipImage(this.cmdActualDepth, null);
            this.cmdActualDepth.Click += new System.EventHandler(this.cmdActualDepth_Click);
            // 
            // cmdActualHeight
            // 
            this.cmdActualHeight.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdActualHeight.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Normal;
            this.cmdActualHeight.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdActualHeight.Checked = false;
            this.cmdActualHeight.CustomDraw = null;
            this.cmdActualHeight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdActualHeight.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdActualHeight.DropDownControl = null;
            this.cmdActualHeight.DropDownMenu = null;
            this.cmdActualHeight.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdActualHeight.Image = global::ZALLELIO.Properties.Resources.DimHeight;
            this.cmdActualHeight.Location = new System.Drawing.Point(142, 62);
            this.cmdActualHeight.Margin = new System.Windows.Forms.Padding(2);
            this.cmdActualHeight.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdActualHeight.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdActualHeight.Name = "cmdActualHeight";
            this.cmdActualHeight.ShowArrow = false;
            this.cmdActualHeight.ShowDisabledBackground = true;
            this.cmdActualHeight.Size = new System.Drawing.Size(63, 22);
            this.cmdActualHeight.TabIndex = 12;
            this.cmdActualHeight.Text = "Height";
            this.cmdActualHeight.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tips.SetToolTipImage(this.cmdActualHeight, null);
            this.cmdActualHeight.Click += new System.EventHandler(this.cmdActualHeight_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(-1, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 14);
            this.label2.TabIndex = 10;
            this.label2.Text = "MeasureType";
            this.tips.SetToolTipImage(this.label2, null);
            // 
            // cmdMethodET
            // 
            this.cmdMethodET.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdMethodET.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Normal;
            this.cmdMethodET.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdMethodET.Checked = false;
            this.cmdMethodET.CustomDraw = null;
            this.cmdMethodET.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdMethodET.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdMethodET.DropDownControl = null;
            this.cmdMethodET.DropDownMenu = null;
            this.cmdMethodET.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdMethodET.Image = null;
            this.cmdMethodET.Location = new System.Drawing.Point(142, 36);
            this.cmdMethodET.Margin = new System.Windows.Forms.Padding(2);
            this.cmdMethodET.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdMethodET.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdMethodET.Name = "cmdMethodET";
            this.cmdMethodET.ShowArrow = false;
            this.cmdMethodET.ShowDisabledBackground = true;
            this.cmdMethodET.Size = new System.Drawing.Size(60, 22);
            this.cmdMethodET.TabIndex = 9;
            this.cmdMethodET.Text = "Amplitude";
            this.cmdMethodET.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Near;
            this.tips.SetToolTipImage(this.cmdMethodET, null);
            this.cmdMethodET.Click += new System.EventHandler(this.cmdMethodET_Click);
            // 
            // cmdMethodUT
            // 
            this.cmdMethodUT.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Gradient;
            this.cmdMethodUT.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdMethodUT.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Common;
            this.cmdMethodUT.Checked = true;
            this.cmdMethodUT.CustomDraw = null;
            this.cmdMethodUT.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdMethodUT.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdMethodUT.DropDownControl = null;
            this.cmdMethodUT.DropDownMenu = null;
            this.cmdMethodUT.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdMethodUT.Image = null;
            this.cmdMethodUT.Location = new System.Drawing.Point(76, 36);
            this.cmdMethodUT.Margin = new System.Windows.Forms.Padding(2);
            this.cmdMethodUT.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdMethodUT.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdMethodUT.Name = "cmdMethodUT";
            this.cmdMethodUT.ShowArrow = false;
            this.cmdMethodUT.ShowDisabledBackground = true;
            this.cmdMethodUT.Size = new System.Drawing.Size(66, 22);
            this.cmdMethodUT.TabIndex = 8;
            this.cmdMethodUT.Text = "Percentage";
            this.cmdMethodUT.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Near;
            this.tips.SetToolTipImage(this.cmdMethodUT, null);
            this.cmdMethodUT.Click += new System.EventHandler(this.cmdMethodUT_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "Measure";
            this.tips.SetToolTipImage(this.label1, null);
            // 
            // valGama
            // 
            this.valGama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGama.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGama.CaptionWidth = 70;
            this.valGama.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valGama.FillVisible = true;
            this.valGama.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGama.Format = "0";
            this.valGama.Glyph = null;
            this.valGama.HardMax = 1E+07F;
            this.valGama.HardMin = -1E+07F;
            this.valGama.HideDisabledText = false;
            this.valGama.Increment = 1F;
            this.valGama.Key = null;
            this.valGama.Location = new System.Drawing.Point(6, 133);
            this.valGama.Max = 100F;
            this.valGama.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valGama.Min = 0F;
            this.valGama.MinimumSize = new System.Drawing.Size(93, 16);
            this.valGama.Name = "valGama";
            this.valGama.OverrideMax = true;
            this.valGama.ScaleValue = 80F;
            this.valGama.ShowDisabledValue = true;
            this.valGama.Size = new System.Drawing.Size(258, 16);
            this.valGama.TabIndex = 0;
            this.valGama.Text = "Confidence";
            this.valGama.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valGama, null);
            this.valGama.UnitLabel = "";
            this.valGama.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valGama.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valGama.UnitWidth = 20;
            this.valGama.Value = 80F;
            this.valGama.ValueCM = 8F;
            this.valGama.ValueDM = 0.8F;
            this.valGama.ValueFT = 0.2624672F;
            this.valGama.ValueIN = 3.149608F;
            this.valGama.ValueM = 0.08F;
            this.valGama.ValueMM = 80F;
            this.valGama.Changed += new System.EventHandler(this.valGama_Changed);
            // 
            // valSaturation
            // 
            this.valSaturation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valSaturation.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSaturation.CaptionWidth = 70;
            this.valSaturation.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valSaturation.FillVisible = true;
            this.valSaturation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valSaturation.Format = "0.00";
            this.valSaturation.Glyph = null;
            this.valSaturation.HardMax = 1E+07F;
            this.valSaturation.HardMin = -1E+07F;
            this.valSaturation.HideDisabledText = false;
            this.valSaturation.Increment = 1F;
            this.valSaturation.Key = null;
            this.valSaturation.Location = new System.Drawing.Point(6, 111);
            this.valSaturation.Max = 100F;
            this.valSaturation.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valSaturation.Min = 0F;
            this.valSaturation.MinimumSize = new System.Drawing.Size(93, 16);
            this.valSaturation.Name = "valSaturation";
            this.valSaturation.OverrideMax = true;
            this.valSaturation.ScaleValue = 0F;
            this.valSaturation.ShowDisabledValue = true;
            this.valSaturation.Size = new System.Drawing.Size(258, 16);
            this.valSaturation.TabIndex = 0;
            this.valSaturation.Text = "Saturation";
            this.valSaturation.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valSaturation, null);
            this.valSaturation.UnitLabel = "%";
            this.valSaturation.UnitMode = SYTAREX.UI.UnitModes.Percent;
            this.valSaturation.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valSaturation.UnitWidth = 20;
            this.valSaturation.Value = 0F;
            this.valSaturation.ValueCM = 0F;
            this.valSaturation.ValueDM = 0F;
            this.valSaturation.ValueFT = 0F;
            this.valSaturation.ValueIN = 0F;
            this.valSaturation.ValueM = 0F;
            this.valSaturation.ValueMM = 0F;
            this.valSaturation.Changed += new System.EventHandler(this.valSaturation_Changed);
            // 
            // valThreshold
            // 
            this.valThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valThreshold.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valThreshold.CaptionWidth = 70;
            this.valThreshold.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valThreshold.FillVisible = true;
            this.valThreshold.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valThreshold.Format = "0";
            this.valThreshold.Glyph = null;
            this.valThreshold.HardMax = 1E+07F;
            this.valThreshold.HardMin = -1E+07F;
            this.valThreshold.HideDisabledText = false;
            this.valThreshold.Increment = 1F;
            this.valThreshold.Key = null;
            this.valThreshold.Location = new System.Drawing.Point(6, 89);
            this.valThreshold.Max = 100F;
            this.valThreshold.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valThreshold.Min = 0F;
            this.valThreshold.MinimumSize = new System.Drawing.Size(93, 16);
            this.valThreshold.Name = "valThreshold";
            this.valThreshold.OverrideMax = true;
            this.valThreshold.ScaleValue = 0F;
            this.valThreshold.ShowDisabledValue = true;
            this.valThreshold.Size = new System.Drawing.Size(258, 16);
            this.valThreshold.TabIndex = 0;
            this.valThreshold.Text = "Threshold";
            this.valThreshold.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valThreshold, null);
            this.valThreshold.UnitLabel = "";
            this.valThreshold.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valThreshold.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valThreshold.UnitWidth = 20;
            this.valThreshold.Value = 0F;
            this.valThreshold.ValueCM = 0F;
            this.valThreshold.ValueDM = 0F;
            this.valThreshold.ValueFT = 0F;
            this.valThreshold.ValueIN = 0F;
            this.valThreshold.ValueM = 0F;
            this.valThreshold.ValueMM = 0F;
            this.valThreshold.Changed += new System.EventHandler(this.valThreshold_Changed);
            // 
            // pnlModelAssisted
            // 
            this.pnlModelAssisted.Controls.Add(this.valNumMAPointsToGenerate);
            this.pnlModelAssisted.Controls.Add(this.label3);
            this.pnlModelAssisted.Controls.Add(this.valNumMAIterations);
            this.pnlModelAssisted.Controls.Add(this.cmbMAPODDistribution);
            this.pnlModelAssisted.Controls.Add(this.valNumMAValsPerPoint);
            this.pnlModelAssisted.Controls.Add(this.valNumMAIterationsHardMax);
            this.pnlModelAssisted.Controls.Add(this.chkModelAssistedOnlyConvergedIterations);
            this.pnlModelAssisted.Location = new System.Drawing.Point(0, 218);
            this.pnlModelAssisted.Name = "pnlModelAssisted";
            this.pnlModelAssisted.Size = new System.Drawing.Size(265, 143);
            this.pnlModelAssisted.TabIndex = 22;
            this.tips.SetToolTipImage(this.pnlModelAssisted, null);
            // 
            // valNumMAPointsToGenerate
            // 
            this.valNumMAPointsToGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valNumMAPointsToGenerate.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNumMAPointsToGenerate.CaptionWidth = 70;
            this.valNumMAPointsToGenerate.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valNumMAPointsToGenerate.FillVisible = true;
            this.valNumMAPointsToGenerate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valNumMAPointsToGenerate.Format = "0";
            this.valNumMAPointsToGenerate.Glyph = null;
            this.valNumMAPointsToGenerate.HardMax = 1E+07F;
            this.valNumMAPointsToGenerate.HardMin = -1E+07F;
            this.valNumMAPointsToGenerate.HideDisabledText = false;
            this.valNumMAPointsToGenerate.Increment = 1F;
            this.valNumMAPointsToGenerate.Key = null;
            this.valNumMAPointsToGenerate.Location = new System.Drawing.Point(3, 67);
            this.valNumMAPointsToGenerate.Max = 200F;
            this.valNumMAPointsToGenerate.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valNumMAPointsToGenerate.Min = 1F;
            this.valNumMAPointsToGenerate.MinimumSize = new System.Drawing.Size(93, 16);
            this.valNumMAPointsToGenerate.Name = "valNumMAPointsToGenerate";
            this.valNumMAPointsToGenerate.OverrideMax = true;
            this.valNumMAPointsToGenerate.ScaleValue = 40F;
            this.valNumMAPointsToGenerate.ShowDisabledValue = true;
            this.valNumMAPointsToGenerate.Size = new System.Drawing.Size(279, 16);
            this.valNumMAPointsToGenerate.TabIndex = 16;
            this.valNumMAPointsToGenerate.Text = "Num Points";
            this.valNumMAPointsToGenerate.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valNumMAPointsToGenerate, null);
            this.valNumMAPointsToGenerate.UnitLabel = "";
            this.valNumMAPointsToGenerate.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valNumMAPointsToGenerate.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valNumMAPointsToGenerate.UnitWidth = 20;
            this.valNumMAPointsToGenerate.Value = 40F;
            this.valNumMAPointsToGenerate.ValueCM = 4F;
            this.valNumMAPointsToGenerate.ValueDM = 0.4F;
            this.valNumMAPointsToGenerate.ValueFT = 0.1312336F;
            this.valNumMAPointsToGenerate.ValueIN = 1.574804F;
            this.valNumMAPointsToGenerate.ValueM = 0.04F;
            this.valNumMAPointsToGenerate.ValueMM = 40F;
            this.valNumMAPointsToGenerate.Changed += new System.EventHandler(this.valNumMAPointsToGenerate_Changed);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 14);
            this.label3.TabIndex = 21;
            this.label3.Text = "Distribution";
            this.tips.SetToolTipImage(this.label3, null);
            // 
            // valNumMAIterations
            // 
            this.valNumMAIterations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valNumMAIterations.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNumMAIterations.CaptionWidth = 70;
            this.valNumMAIterations.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valNumMAIterations.FillVisible = true;
            this.valNumMAIterations.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valNumMAIterations.Format = "0";
            this.valNumMAIterations.Glyph = null;
            this.valNumMAIterations.HardMax = 1E+07F;
            this.valNumMAIterations.HardMin = -1E+07F;
            this.valNumMAIterations.HideDisabledText = false;
            this.valNumMAIterations.Increment = 1F;
            this.valNumMAIterations.Key = null;
            this.valNumMAIterations.Location = new System.Drawing.Point(3, 31);
            this.valNumMAIterations.Max = 50000F;
            this.valNumMAIterations.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valNumMAIterations.Min = 1F;
            this.valNumMAIterations.MinimumSize = new System.Drawing.Size(93, 16);
            this.valNumMAIterations.Name = "valNumMAIterations";
            this.valNumMAIterations.OverrideMax = true;
            this.valNumMAIterations.ScaleValue = 80F;
            this.valNumMAIterations.ShowDisabledValue = true;
            this.valNumMAIterations.Size = new System.Drawing.Size(279, 16);
            this.valNumMAIterations.TabIndex = 15;
            this.valNumMAIterations.Text = "Iterations";
            this.valNumMAIterations.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valNumMAIterations, null);
            this.valNumMAIterations.UnitLabel = "";
            this.valNumMAIterations.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valNumMAIterations.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valNumMAIterations.UnitWidth = 20;
            this.valNumMAIterations.Value = 80F;
            this.valNumMAIterations.ValueCM = 8F;
            this.valNumMAIterations.ValueDM = 0.8F;
            this.valNumMAIterations.ValueFT = 0.2624672F;
            this.valNumMAIterations.ValueIN = 3.149608F;
            this.valNumMAIterations.ValueM = 0.08F;
            this.valNumMAIterations.ValueMM = 80F;
            this.valNumMAIterations.Changed += new System.EventHandler(this.valNumMAIterations_Changed);
            // 
            // cmbMAPODDistribution
            // 
            this.cmbMAPODDistribution.FormattingEnabled = true;
            this.cmbMAPODDistribution.Location = new System.Drawing.Point(124, 108);
            this.cmbMAPODDistribution.Name = "cmbMAPODDistribution";
            this.cmbMAPODDistribution.Size = new System.Drawing.Size(137, 22);
            this.cmbMAPODDistribution.TabIndex = 20;
            this.tips.SetToolTipImage(this.cmbMAPODDistribution, null);
            this.cmbMAPODDistribution.SelectedIndexChanged += new System.EventHandler(this.cmbMAPODDistribution_SelectedIndexChanged);
            // 
            // valNumMAValsPerPoint
            // 
            this.valNumMAValsPerPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valNumMAValsPerPoint.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNumMAValsPerPoint.CaptionWidth = 70;
            this.valNumMAValsPerPoint.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valNumMAValsPerPoint.FillVisible = true;
            this.valNumMAValsPerPoint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valNumMAValsPerPoint.Format = "0";
            this.valNumMAValsPerPoint.Glyph = null;
            this.valNumMAValsPerPoint.HardMax = 1E+07F;
            this.valNumMAValsPerPoint.HardMin = -1E+07F;
            this.valNumMAValsPerPoint.HideDisabledText = false;
            this.valNumMAValsPerPoint.Increment = 1F;
            this.valNumMAValsPerPoint.Key = null;
            this.valNumMAValsPerPoint.Location = new System.Drawing.Point(3, 86);
            this.valNumMAValsPerPoint.Max = 30F;
            this.valNumMAValsPerPoint.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valNumMAValsPerPoint.Min = 1F;
            this.valNumMAValsPerPoint.MinimumSize = new System.Drawing.Size(93, 16);
            this.valNumMAValsPerPoint.Name = "valNumMAValsPerPoint";
            this.valNumMAValsPerPoint.OverrideMax = true;
            this.valNumMAValsPerPoint.ScaleValue = 5F;
            this.valNumMAValsPerPoint.ShowDisabledValue = true;
            this.valNumMAValsPerPoint.Size = new System.Drawing.Size(279, 16);
            this.valNumMAValsPerPoint.TabIndex = 17;
            this.valNumMAValsPerPoint.Text = "Num Vals";
            this.valNumMAValsPerPoint.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valNumMAValsPerPoint, null);
            this.valNumMAValsPerPoint.UnitLabel = "";
            this.valNumMAValsPerPoint.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valNumMAValsPerPoint.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valNumMAValsPerPoint.UnitWidth = 20;
            this.valNumMAValsPerPoint.Value = 5F;
            this.valNumMAValsPerPoint.ValueCM = 0.5F;
            this.valNumMAValsPerPoint.ValueDM = 0.05F;
            this.valNumMAValsPerPoint.ValueFT = 0.0164042F;
            this.valNumMAValsPerPoint.ValueIN = 0.1968505F;
            this.valNumMAValsPerPoint.ValueM = 0.005F;
            this.valNumMAValsPerPoint.ValueMM = 5F;
            this.valNumMAValsPerPoint.Changed += new System.EventHandler(this.valNumMAValsPerPoint_Changed);
            // 
            // valNumMAIterationsHardMax
            // 
            this.valNumMAIterationsHardMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valNumMAIterationsHardMax.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNumMAIterationsHardMax.CaptionWidth = 70;
            this.valNumMAIterationsHardMax.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valNumMAIterationsHardMax.FillVisible = true;
            this.valNumMAIterationsHardMax.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valNumMAIterationsHardMax.Format = "0";
            this.valNumMAIterationsHardMax.Glyph = null;
            this.valNumMAIterationsHardMax.HardMax = 1E+07F;
            this.valNumMAIterationsHardMax.HardMin = -1E+07F;
            this.valNumMAIterationsHardMax.HideDisabledText = false;
            this.valNumMAIterationsHardMax.Increment = 1F;
            this.valNumMAIterationsHardMax.Key = null;
            this.valNumMAIterationsHardMax.Location = new System.Drawing.Point(3, 49);
            this.valNumMAIterationsHardMax.Max = 50000F;
            this.valNumMAIterationsHardMax.MaximumSize = new System.Drawing.Size(115617, 16);
            this.valNumMAIterationsHardMax.Min = 1F;
            this.valNumMAIterationsHardMax.MinimumSize = new System.Drawing.Size(93, 16);
            this.valNumMAIterationsHardMax.Name = "valNumMAIterationsHardMax";
            this.valNumMAIterationsHardMax.OverrideMax = true;
            this.valNumMAIterationsHardMax.ScaleValue = 20000F;
            this.valNumMAIterationsHardMax.ShowDisabledValue = true;
            this.valNumMAIterationsHardMax.Size = new System.Drawing.Size(279, 16);
            this.valNumMAIterationsHardMax.TabIndex = 19;
            this.valNumMAIterationsHardMax.Text = "Max Iterations";
            this.valNumMAIterationsHardMax.TicSpace = 0F;
            this.tips.SetToolTipImage(this.valNumMAIterationsHardMax, null);
            this.valNumMAIterationsHardMax.UnitLabel = "";
            this.valNumMAIterationsHardMax.UnitMode = SYTAREX.UI.UnitModes.SiTime;
            this.valNumMAIterationsHardMax.UnitSystem = SYTAREX.UI.UnitsSystems.InternationalSystem;
            this.valNumMAIterationsHardMax.UnitWidth = 20;
            this.valNumMAIterationsHardMax.Value = 20000F;
            this.valNumMAIterationsHardMax.ValueCM = 2000F;
            this.valNumMAIterationsHardMax.ValueDM = 200F;
            this.valNumMAIterationsHardMax.ValueFT = 65.61681F;
            this.valNumMAIterationsHardMax.ValueIN = 787.402F;
            this.valNumMAIterationsHardMax.ValueM = 20F;
            this.valNumMAIterationsHardMax.ValueMM = 20000F;
            this.valNumMAIterationsHardMax.Changed += new System.EventHandler(this.valNumMAIterationsHardMax_Changed);
            // 
            // chkModelAssistedOnlyConvergedIterations
            // 
            this.chkModelAssistedOnlyConvergedIterations.AutoSize = true;
            this.chkModelAssistedOnlyConvergedIterations.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkModelAssistedOnlyConvergedIterations.Location = new System.Drawing.Point(112, 7);
            this.chkModelAssistedOnlyConvergedIterations.Name = "chkModelAssistedOnlyConvergedIterations";
            this.chkModelAssistedOnlyConvergedIterations.Size = new System.Drawing.Size(150, 18);
            this.chkModelAssistedOnlyConvergedIterations.TabIndex = 18;
            this.chkModelAssistedOnlyConvergedIterations.Text = "Only Count Converged";
            this.tips.SetToolTipImage(this.chkModelAssistedOnlyConvergedIterations, null);
            this.chkModelAssistedOnlyConvergedIterations.UseVisualStyleBackColor = true;
            this.chkModelAssistedOnlyConvergedIterations.CheckedChanged += new System.EventHandler(this.chkModelAssistedOnlyConvergedIterations_CheckedChanged);
            // 
            // splitDataCharts
            // 
            this.splitDataCharts.BackColor = System.Drawing.Color.DarkGray;
            this.splitDataCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDataCharts.Location = new System.Drawing.Point(0, 0);
            this.splitDataCharts.Name = "splitDataCharts";
            this.splitDataCharts.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitDataCharts.Panel1
            // 
            this.splitDataCharts.Panel1.Controls.Add(this.dataPanel);
            this.tips.SetToolTipImage(this.splitDataCharts.Panel1, null);
            // 
            // splitDataCharts.Panel2
            // 
            this.splitDataCharts.Panel2.Controls.Add(this.html);
            this.tips.SetToolTipImage(this.splitDataCharts.Panel2, null);
            this.splitDataCharts.Size = new System.Drawing.Size(607, 745);
            this.splitDataCharts.SplitterDistance = 255;
            this.splitDataCharts.TabIndex = 5;
            this.tips.SetToolTipImage(this.splitDataCharts, null);
            // 
            // dataPanel
            // 
            this.dataPanel.Controls.Add(this.dataviewMAPOD);
            this.dataPanel.Controls.Add(this.dataviewNoise);
            this.dataPanel.Controls.Add(this.dataviewInspection);
            this.dataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataPanel.Location = new System.Drawing.Point(0, 0);
            this.dataPanel.Name = "dataPanel";
            this.dataPanel.Size = new System.Drawing.Size(607, 255);
            this.dataPanel.TabIndex = 4;
            this.tips.SetToolTipImage(this.dataPanel, null);
            // 
            // dataviewMAPOD
            // 
            this.dataviewMAPOD.Location = new System.Drawing.Point(23, 26);
            this.dataviewMAPOD.Name = "dataviewMAPOD";
            this.dataviewMAPOD.Size = new System.Drawing.Size(499, 168);
            this.dataviewMAPOD.TabIndex = 2;
            this.tips.SetToolTipImage(this.dataviewMAPOD, null);
            // 
            // dataviewNoise
            // 
            this.dataviewNoise.Location = new System.Drawing.Point(58, 83);
            this.dataviewNoise.Name = "dataviewNoise";
            this.dataviewNoise.Size = new System.Drawing.Size(279, 138);
            this.dataviewNoise.TabIndex = 1;
            this.tips.SetToolTipImage(this.dataviewNoise, null);
            this.dataviewNoise.Enter += new System.EventHandler(this.dataviewNoise_Enter);
            this.dataviewNoise.Leave += new System.EventHandler(this.dataviewNoise_Leave);
            // 
            // dataviewInspection
            // 
            this.dataviewInspection.FilterVisible = false;
            this.dataviewInspection.Location = new System.Drawing.Point(184, 39);
            this.dataviewInspection.Margin = new System.Windows.Forms.Padding(0);
            this.dataviewInspection.Name = "dataviewInspection";
            this.dataviewInspection.Size = new System.Drawing.Size(572, 241);
            this.dataviewInspection.TabIndex = 0;
            this.tips.SetToolTipImage(this.dataviewInspection, null);
            this.dataviewInspection.Enter += new System.EventHandler(this.dataviewInspection_Enter);
            this.dataviewInspection.Leave += new System.EventHandler(this.dataviewInspection_Leave);
            // 
            // html
            // 
            this.html.Chart = null;
            this.html.DateFormat = "yyyy.MM.dd";
            this.html.Dock = System.Windows.Forms.DockStyle.Fill;
            this.html.HTMLPath = "";
            this.html.Location = new System.Drawing.Point(0, 0);
            this.html.MailBody = "";
            this.html.MailTo = "";
            this.html.MailToCc = "";
            this.html.Name = "html";
            this.html.ShowToolbar = false;
            this.html.Size = new System.Drawing.Size(607, 486);
            this.html.TabIndex = 2;
            this.tips.SetToolTipImage(this.html, null);
            // 
            // tips
            // 
            this.tips.InitialDelay = 1000;
            this.tips.ShowDelay = 10000;
            // 
            // splitMain
            // 
            this.splitMain.BackColor = System.Drawing.Color.DarkGray;
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitMain.Location = new System.Drawing.Point(0, 58);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.panelData);
            this.tips.SetToolTipImage(this.splitMain.Panel1, null);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.assistantBrowser);
            this.splitMain.Panel2.Controls.Add(this.toolbarAssistant);
            this.tips.SetToolTipImage(this.splitMain.Panel2, null);
            this.splitMain.Size = new System.Drawing.Size(1165, 745);
            this.splitMain.SplitterDistance = 877;
            this.splitMain.TabIndex = 6;
            this.tips.SetToolTipImage(this.splitMain, null);
            // 
            // assistantBrowser
            // 
            this.assistantBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assistantBrowser.Location = new System.Drawing.Point(0, 30);
            this.assistantBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.assistantBrowser.Name = "assistantBrowser";
            this.assistantBrowser.Size = new System.Drawing.Size(284, 715);
            this.assistantBrowser.TabIndex = 1;
            this.tips.SetToolTipImage(this.assistantBrowser, null);
            // 
            // toolbarAssistant
            // 
            this.toolbarAssistant.AutoSize = false;
            this.toolbarAssistant.ClickThrough = true;
            this.toolbarAssistant.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbarAssistant.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbarAssistant.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarAssistant.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdAssistantClose,
            this.toolStripLabel5});
            this.toolbarAssistant.Location = new System.Drawing.Point(0, 0);
            this.toolbarAssistant.Name = "toolbarAssistant";
            this.toolbarAssistant.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Modern;
            this.toolbarAssistant.OverrideBackground = false;
            this.toolbarAssistant.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbarAssistant.ShowButtonAlways = false;
            this.toolbarAssistant.ShowDropButtonAlways = false;
            this.toolbarAssistant.Size = new System.Drawing.Size(284, 30);
            this.toolbarAssistant.SuppressHighlighting = false;
            this.toolbarAssistant.TabIndex = 0;
            this.toolbarAssistant.Text = "plasticToolStrip2";
            this.tips.SetToolTipImage(this.toolbarAssistant, null);
            // 
            // cmdAssistantClose
            // 
            this.cmdAssistantClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdAssistantClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAssistantClose.Image = global::ZALLELIO.Properties.Resources.EditDelete;
            this.cmdAssistantClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAssistantClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAssistantClose.Name = "cmdAssistantClose";
            this.cmdAssistantClose.Size = new System.Drawing.Size(23, 22);
            this.cmdAssistantClose.Text = "toolStripButton1";
            this.tips.SetToolTipImage(this.cmdAssistantClose, null);
            this.cmdAssistantClose.Click += new System.EventHandler(this.cmdAssistantClose_Click);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel5.Image = global::ZALLELIO.Properties.Resources.Recomendation;
            this.toolStripLabel5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel5.Text = "toolStripLabel5";
            this.tips.SetToolTipImage(this.toolStripLabel5, null);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "ZALLELIO.chm";
            // 
            // timerHASPCheck
            // 
            this.timerHASPCheck.Interval = 20000;
            this.timerHASPCheck.Tick += new System.EventHandler(this.timerHASPCheck_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1165, 830);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.status);
            this.Controls.Add(this.menu);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menu;
            this.Name = "frmMain";
            this.Text = "Form1";
            this.tips.SetToolTipImage(this, null);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.panelData.Panel1.ResumeLayout(false);
            this.panelData.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelData)).EndInit();
            this.panelData.ResumeLayout(false);
            this.groupProcessorParameters.ResumeLayout(false);
            this.plasticToolStrip1.ResumeLayout(false);
            this.plasticToolStrip1.PerformLayout();
            this.panelGeneralParameters.ResumeLayout(false);
            this.panelGeneralParameters.PerformLayout();
            this.pnlModelAssisted.ResumeLayout(false);
            this.pnlModelAssisted.PerformLayout();
            this.splitDataCharts.Panel1.ResumeLayout(false);
            this.splitDataCharts.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitDataCharts)).EndInit();
            this.splitDataCharts.ResumeLayout(false);
            this.dataPanel.ResumeLayout(false);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            this.toolbarAssistant.ResumeLayout(false);
            this.toolbarAssistant.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SYTAREX.UI.Plastic.PlasticMenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        
        private SYTAREX.UI.Plastic.PlasticStatusStrip status;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNew;
        private System.Windows.Forms.ToolStripMenuItem cmdFileImport;
        private System.Windows.Forms.ToolStripMenuItem mnuFileRecent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
        private System.Windows.Forms.SplitContainer panelData;
        private SYTAREX.UI.Graphite.GroupBox panelGeneralParameters;
        private SYTAREX.UI.Graphite.SpinSlider valThreshold;
        private SYTAREX.UI.Graphite.SpinSlider valSaturation;
        private System.Windows.Forms.ToolStripButton cmdFileNew;
        private System.Windows.Forms.ToolStripButton cmdFileOpen;
        private System.Windows.Forms.ToolStripButton cmdFileSave;
        internal ReportBuilder html;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton cmdFilePrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePrintPreview;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePageSetup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton cmdCopyReport;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        internal SYTAREX.UI.Graphite.GroupBox groupProcessorParameters;
        private System.Windows.Forms.ToolStripStatusLabel sepSpaCER;
        private System.Windows.Forms.ToolStripStatusLabel sep;
        private System.Windows.Forms.Panel dataPanel;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpCheckForUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpDeactivate;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCut;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuEditPaste;
        private SYTAREX.UI.Popups.SuperTooltip tips;
        private SYTAREX.UI.Graphite.SpinSlider valGama;
        private System.Windows.Forms.ToolStripButton cmdRecomendModel;
        private System.Windows.Forms.ToolStripButton cmdShowFilter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton cmdEditCut;
        private System.Windows.Forms.ToolStripButton cmdEditCopy;
        private System.Windows.Forms.ToolStripButton cmdEditPaste;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsRecomendModel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePreferences;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton cmdProcessorSelector;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private SYTAREX.UI.Plastic.ToolButton cmdMethodET;
        private SYTAREX.UI.Plastic.ToolButton cmdMethodUT;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem enteringDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importingDataToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.SplitContainer splitDataCharts;
        private SYTAREX.UI.Plastic.ToolButton cmdActualDepth;
        private SYTAREX.UI.Plastic.ToolButton cmdActualHeight;
        private SYTAREX.UI.Plastic.ToolButton cmdActualLength;
        private System.Windows.Forms.ToolStripMenuItem mnuDevTools;
        private System.Windows.Forms.ToolStripMenuItem cmdToolCopyAUTToActual;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExport;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpContents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.WebBrowser assistantBrowser;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarAssistant;
        private System.Windows.Forms.ToolStripButton cmdAssistantClose;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.CheckBox chkChartDescriptions;
        private ViewInspectionData dataviewInspection;
        private System.Windows.Forms.ToolStripDropDownButton cmdDataSelector;
        private System.Windows.Forms.ToolStripMenuItem cmdDataIInspection;
        private System.Windows.Forms.ToolStripMenuItem cmdDataNoise;
        private ViewNoiseData dataviewNoise;
        public System.Windows.Forms.ToolStripButton cmdRefreshProcessor;
        private System.Windows.Forms.Timer timerHASPCheck;
        private System.Windows.Forms.ToolStripButton cmdDeleteRow;
        private System.Windows.Forms.CheckBox chkOutputData;
        private SYTAREX.UI.Plastic.ToolButton cmdHitMiss;
        private System.Windows.Forms.ToolStripDropDownButton cmdView;
        private System.Windows.Forms.ToolStripMenuItem hitMissToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkModelAssisted;
        private SYTAREX.UI.Graphite.SpinSlider valNumMAIterations;
        private SYTAREX.UI.Graphite.SpinSlider valNumMAPointsToGenerate;
        private SYTAREX.UI.Graphite.SpinSlider valNumMAValsPerPoint;
        private System.Windows.Forms.CheckBox chkModelAssistedOnlyConvergedIterations;
        private SYTAREX.UI.Graphite.SpinSlider valNumMAIterationsHardMax;
        public System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private ViewMAPODData dataviewMAPOD;
        private System.Windows.Forms.ToolStripMenuItem cmdMAPODData;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbMAPODDistribution;
        private System.Windows.Forms.Panel pnlModelAssisted;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbConfidenceMethod;
    }
}
