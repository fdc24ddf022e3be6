/*
 * Main window of the inspection-analysis tool. It ties the parameter controls, the three data
 * grids (inspection, noise, model-assisted) and the HTML report pane to the shared static Model
 * and Controller. Every parameter control funnels into SaveParameters, which copies all control
 * values into Model and reruns the current processor through Controller; LoadParameters copies
 * them back the other way. File, print, help and licence commands are passed on to Controller or
 * to the report builder. Any command that would discard the workspace first calls SaveChanges,
 * which can cancel it. Go is a separate static routine that fits a censored regression to an a-hat
 * vs a processor's data.
 */
using ZALLELIO.Processors;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Services;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZALLELIO
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Recent-file menu helper built over mnuFileRecent; choosing an entry raises
        /// OpenRecentFile.
        /// </summary>
        sytarexRecentFileList srvRecentFileList;
        /// <summary>
        /// Path of the open workspace, set only by SetCurrentFile; Save and SaveChanges pass it to
        /// Controller.Save.
        /// </summary>
        private string _strFileName;
        /// <summary>
        /// Processor whose results the CSV export writes; export does nothing while this is null.
        /// </summary>
        ISTATUSProcessor processor;

        /// <summary>
        /// Last data grid to receive focus (inspection or noise). It is set on Enter and not
        /// cleared on Leave, and cmdDeleteRow_Click uses it to pick the grid to delete from.
        /// </summary>
        public Control CurrentEditor;

        /// <summary>
        /// Set while LoadParameters fills the controls, so that RefreshChart, run when the first of the
        /// two chart check boxes is set, does not copy the other, not yet filled, over the loaded value.
        /// </summary>
        private bool _loadingParameters;

        public frmMain()
        {
            InitializeComponent();
            // The three data views share dataPanel and are all docked to fill it, so only the one
            // brought to the front is visible.
            dataviewInspection.Dock = DockStyle.Fill;
            dataviewNoise.Dock = DockStyle.Fill;
            dataviewMAPOD.Dock = DockStyle.Fill;
            // The second argument is passed as null.
            srvRecentFileList = new sytarexRecentFileList(mnuFileRecent, null);
            srvRecentFileList.OpenRecentFile += OpenRecentFile;

            dataPanel.Dock = DockStyle.Fill;
            html.Dock = DockStyle.Fill;
            panelData.Dock = DockStyle.Fill;

            // Hides the assistant browser pane until OpenAssistant shows it.
            splitMain.Panel2Collapsed = true;

            // The Init calls run after InitializeComponent because they fill designer-created
            // controls. Setting combo indexes there raises the designer-wired SelectedIndexChanged
            // handlers, which call SaveParameters.
            InitViewGallery();
            InitProcessorList();
            InitMAPOD();
            InitConfidenceBounds();

            // Runs last so it also localizes the items the Init methods added.
            StaticLocalization.LocalizeControls(this);
        }

        /// <summary>
        /// Fills the combo in the order of ConfidenceMethodNames. SaveParameters maps the selected
        /// index into ConfidenceMethodTypes, so the two lists must stay index-aligned.
        /// </summary>
        private void InitConfidenceBounds()
        {
            foreach (var s in ConfidenceBounds.ConfidenceMethodNames)
            {
                cmbConfidenceMethod.Items.Add(s);
            }
            // Index 0 assumes at least one method name; an empty list would make this assignment
            // throw.
            cmbConfidenceMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the model-assisted distributions by name. SaveParameters parses the selected name
        /// back and falls back to Uniform if parsing fails.
        /// </summary>
        private void InitMAPOD()
        {
            foreach (var s in ModelAssistedPOD.DistributionOptions.DistributionNames)
            {
                cmbMAPODDistribution.Items.Add(s);
            }
            cmbMAPODDistribution.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the Split/Data/Chart picker for the data and chart panes, then applies the Split
        /// item at once so the layout and button match on start.
        /// </summary>
        void InitViewGallery()
        {
            GalleryDropDown gallery = new GalleryDropDown(ViewSelected);

            GalleryItem gap = gallery.AddItem("Split", "Split View", "Show source data and processor results in a split view.", Properties.Resources.ViewSplit);
            gallery.AddItem("Data", "Data View", "Show the source data table only.", Properties.Resources.ViewData);
            gallery.AddItem("Chart", "Chart View", "Show the processed results only.", Properties.Resources.ViewChart);

            cmdView.DropDown = gallery;
            ViewSelected(gap, gap.Key);
        }

        /// <summary>
        /// key "Data" collapses the chart pane, "Chart" collapses the data pane, and any other key
        /// shows both. For example, key "Chart" leaves only the report pane visible.
        /// </summary>
        void ViewSelected(object sender, string key)
        {
            if (key == "Data")
            {
                splitDataCharts.Panel1Collapsed = false;
                splitDataCharts.Panel2Collapsed = true;
                cmdView.Image = Properties.Resources.ViewSmallData;
            }
            else if (key == "Chart")
            {
                splitDataCharts.Panel1Collapsed = true;
                splitDataCharts.Panel2Collapsed = false;
                cmdView.Text = "Chart";
                cmdView.Image = Properties.Resources.ViewSmallChart;
            }
            else
            {
                splitDataCharts.Panel1Collapsed = false;
                splitDataCharts.Panel2Collapsed = false;
                cmdView.Text = "Split";
                cmdView.Image = Properties.Resources.ViewSmallSplit;
            }

            // Overwrites the text set in the branches with the item's caption, so the button
            // always shows the chosen item's caption. A sender that is not a GalleryItem would
            // make this throw.
            cmdView.Text = (sender as GalleryItem).Caption;
        }

        /// <summary>
        /// Exposes the inspection view's inner grid to code outside the form.
        /// </summary>
        internal DataGridView DataGrid
        {
            get
            {
                return dataviewInspection.DataGrid;
            }
        }

        internal DataGridView DataGridNoise
        {
            get
            {
                return dataviewNoise.DataGrid;
            }
        }

        internal DataGridView DataGridMAPOD
        {
            get
            {
                return dataviewMAPOD.DataGrid;
            }
        }

        /// <summary>
        /// Row filter currently entered in the inspection view.
        /// </summary>
        internal string FilterWhere
        {
            get
            {
                return dataviewInspection.FilterWhere;
            }
        }

        /// <summary>
        /// Opens the exact path picked from the recent-file list, once unsaved changes are dealt
        /// with as Open deals with them.
        /// </summary>
        private void OpenRecentFile(string filename)
        {
            if (!SaveChanges())
            {
                return;
            }

            Controller.Open(filename);
        }
        /// <summary>
        /// The study list shown to the user comes from the StartChartMenu popup assigned at the
        /// end. cmdProcessorSelector_Click later casts the drop-down back to Popup, so this
        /// assignment must stay a Popup.
        /// </summary>
        void InitProcessorList()
        {
            GalleryDropDown dd = new GalleryDropDown(ProcessorSelected);

            dd.AddItem("AhatvsA", "A hat vs A", "This processor runs A hat Vs. A model on the data set", Properties.Resources.Chart);

            dd.AddItem("Logit", "Logit", "This processor runs Logit Binary (Hit/Miss) model on the data set", Properties.Resources.Chart);
            dd.AddItem("LogLog", "LogLog", "This processor runs LogLog Binary (Hit/Miss) model on the data set",  Properties.Resources.Chart);
            dd.AddItem("Probit", "Probit", "This processor runs Probit Binary (Hit/Miss) model on the data set", Properties.Resources.Chart);
            dd.AddItem("CLogLog", "CLogLog", "This processor runs CLogLog Binary (Hit/Miss) model on the data set", Properties.Resources.Chart);

            dd.AddItem("SizingAccuracy", "Sizing Accuracy", "Sizing Acuracy Study", Properties.Resources.Chart);
            dd.AddItem("MLE", "MLE", "Description of MLE goes here", Properties.Resources.Chart);
            dd.AddItem("NoiseStudy", "Noise Study", "Probability of Flase Call Calculation", Properties.Resources.Chart);

            cmdProcessorSelector.DropDown = new Popup(new StartChartMenu());
        }

        /// <summary>
        /// Starts the study picked in the processor gallery; MLE has no processor.
        /// </summary>
        void ProcessorSelected(object sender, string key)
        {
            switch (key)
            {
                case "AhatvsA": Controller.StartChartAhatvsA(); break;
                case "Logit": Controller.StartChartLogit(); break;
                case "LogLog": Controller.StartChartLogLog(); break;
                case "Probit": Controller.StartChartProbit(); break;
                case "CLogLog": Controller.StartChartCLogLog(); break;
                case "SizingAccuracy": Controller.StartChartSizingAccuracy(); break;
                case "NoiseStudy": Controller.StartChartNoiseStudy(); break;
            }
        }

        /// <summary>
        /// On load the form restores its saved window settings and makes processors available. It
        /// then saves and reloads the parameters so that Model and the controls agree before the
        /// first UI refresh.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            bool debug = System.Diagnostics.Debugger.IsAttached;
            // The flag is forced to false, so the model-assisted controls and the
            // development-tools menu below stay hidden.
            debug = false;
            valNumMAIterations.Visible = debug;
            chkModelAssisted.Visible = debug;
            valNumMAValsPerPoint.Visible = debug;
            valNumMAPointsToGenerate.Visible = debug;

            mnuDevTools.Visible = debug;

            sytarexRegistry.FormSetting.Load(this);
            sytarexRegistry.FormSetting.InitMainForm(this, true);

            // Must come before SaveParameters, which ends by refreshing the current processor
            // through Controller.
            Controller.InitProcessors();

            // Pushes the method's defaults into Model and then reads them back, leaving both sides
            // matched.
            UpdateUIState();
            SaveParameters();
            LoadParameters();
        }

        /// <summary>
        /// Text shown on the study selector button.
        /// </summary>
        public string CurrentProcessorCaption
        {
            get
            {
                return cmdProcessorSelector.Text;
            }

            set
            {
                cmdProcessorSelector.Text = value;
            }
        }

        /// <summary>
        /// Cancels the close when the user backs out of the save prompt; window settings are stored
        /// only when the close goes ahead.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SaveChanges())
            {
                e.Cancel = true;
                return;
            }

            sytarexRegistry.FormSetting.Save(this);
        }

        /// <summary>
        /// Close then raises FormClosing, which calls SaveChanges again. Model.IsDirty is already
        /// false by then, so the user is not asked twice.
        /// </summary>
        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }

            this.Close();
        }

        /// <summary>
        /// As with Open, Exit and Check for Update, an unsaved workspace is offered for saving
        /// first, and a cancel stops the command.
        /// </summary>
        private void mnuFileNew_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }

            Controller.New();
        }

        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }

            // Passes an empty path, whereas OpenRecentFile passes the chosen file.
            Controller.Open("");
        }

        /// <summary>
        /// Saves to the current path; Save As passes an empty path instead.
        /// </summary>
        private void mnuFileSave_Click(object sender, EventArgs e)
        {
            Controller.Save(_strFileName);
        }

        /// <summary>
        /// Sets threshold, saturation and confidence sliders to the units, range and default values
        /// of the chosen method, then updates the grid columns to match. The values are reset each
        /// time: UT threshold 40 and saturation 100 (percent, max 2000); ET threshold 0.5 and
        /// saturation 10 (max 100).
        /// </summary>
        void UpdateUIState()
        {
            UpdateGroupCaptions();

            if (cmdMethodUT.Checked)
            {
                valThreshold.UnitMode = UnitModes.Percent;
                valThreshold.Format = "0";
                valThreshold.Max = 2000;
                valThreshold.Value = 40;
                valThreshold.Increment = 1;

                valSaturation.UnitMode = UnitModes.Percent;
                valSaturation.Format = "0";
                valSaturation.Max = 2000;
                valSaturation.Value = 100;
                valSaturation.Increment = 1;

                valGama.UnitMode = UnitModes.Percent;
                valGama.Format = "0";
                valGama.Max = 100;
                valGama.Increment = 1;

            }
            else if (cmdMethodET.Checked)
            {
                valThreshold.UnitMode = UnitModes.SiTime;
                valThreshold.Format = "0.00";
                valThreshold.Max = 100;
                valThreshold.Value = 0.5F;
                valThreshold.Increment = 0.01F;

                valSaturation.UnitMode = UnitModes.SiTime;
                valSaturation.Format = "0.00";
                valSaturation.Max = 100;
                valSaturation.Value = 10;
                valSaturation.Increment = 0.01F;

                valGama.UnitMode = UnitModes.Percent;
                valGama.Format = "0";
                valGama.Max = 100;
                valGama.Increment = 1;
            }
            else
            {
                // Hit/miss branch: threshold max 0.5, and saturation range and value are both 0.
                valThreshold.UnitMode = UnitModes.SiTime;
                valThreshold.Format = "0.00";
                valThreshold.Max = .5f;
                valThreshold.Value = 0.5F;
                valThreshold.Increment = 0.01F;

                valSaturation.UnitMode = UnitModes.SiTime;
                valSaturation.Format = "0.00";
                valSaturation.Max = 0f;
                valSaturation.Value = 0F;
                valSaturation.Increment = 0.01F;

                valGama.UnitMode = UnitModes.Percent;
                valGama.Format = "0";
                valGama.Max = 100;
                valGama.Increment = 1;
            }

            // Hit/miss data uses the Hit column in place of Amplitude, so only one of the two is
            // ever shown.
            dataviewInspection.DataGrid.Columns["Amplitude"].Visible = !cmdHitMiss.Checked;
            dataviewInspection.DataGrid.Columns["Hit"].Visible = cmdHitMiss.Checked;
            // Only UT and ET rename the Amplitude header; in hit/miss the column is hidden and its
            // header is left as it was.
            if (cmdMethodUT.Checked)
            {
                dataviewInspection.DataGrid.Columns["Amplitude"].HeaderText = "Percent";
            }
            else if (cmdMethodET.Checked)
            {
                dataviewInspection.DataGrid.Columns["Amplitude"].HeaderText = "Amplitude";
            }

            dataviewInspection.UpdateGroupCaptions();
        }

        internal void UpdateGroupCaptions()
        {
            
        }

        /// <summary>
        /// Passes the chosen file to Controller.Import; a cancelled dialog imports nothing.
        /// </summary>
        private void cmdFileImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Import Data";
                ofd.Filter = "CSV|*.csv|Excel|*.xls;*.xlsx";
                // FilterIndex is 1-based, so 2 preselects the Excel filter.
                ofd.FilterIndex = 2;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    Controller.Import(ofd.FileName);
                }
            }
        }

        /// <summary>
        /// Records the current workspace path. A non-empty name is added to the recent list, stored
        /// in the registry as last file and folder, and shown in the title as "Product - path". An
        /// empty name resets the title to the product name. A null name throws on Length.
        /// </summary>
        public void SetCurrentFile(string FileName)
        {
            if (FileName.Length > 0)
            {
                srvRecentFileList.AddRecentFile(FileName);
                sytarexRegistry.AppSetting.Save(@"LastOpenFile", FileName);
                sytarexRegistry.AppSetting.Save(@"LastOpenFolder", sytarexFileSpec.ExtractPath(FileName));
                this.Text = string.Format("{0} - {1}", Application.ProductName, FileName);
            }
            else
            {
                this.Text = Application.ProductName;
            }

            // Stored in both cases, so an empty name clears the current path.
            _strFileName = FileName;
        }

        /// <summary>
        /// The empty path is what separates Save As from Save.
        /// </summary>
        private void mnuFileSaveAs_Click(object sender, EventArgs e)
        {
            Controller.Save("");
        }

        private void mnuFilePreferences_Click(object sender, EventArgs e)
        {
            using (frmOptions frm = new frmOptions())
            {
                frm.ShowDialog(this);
            }
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout frm = new frmAbout())
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Each slider, check box and combo handler below just calls SaveParameters, so any edit is
        /// copied to Model and the current study is rerun.
        /// </summary>
        private void valThreshold_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valSaturation_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valGama_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        /// <summary>
        /// The three method buttons are kept mutually exclusive by hand: each click clears the
        /// other two before the UI and Model are updated.
        /// </summary>
        private void cmdMethodUT_Click(object sender, EventArgs e)
        {
            cmdMethodUT.Checked = true;
            cmdMethodET.Checked = false;
            cmdHitMiss.Checked = false;
            UpdateUIState();
            SaveParameters();
        }

        private void cmdMethodET_Click(object sender, EventArgs e)
        {
            cmdMethodUT.Checked = false;
            cmdMethodET.Checked = true;
            cmdHitMiss.Checked = false;
            UpdateUIState();
            SaveParameters();
        }

        /// <summary>
        /// Clears all three measure-type buttons so that the click handlers below can check exactly
        /// one.
        /// </summary>
        private void ToggleOffDataType()
        {
            cmdActualLength.Checked = false;
            cmdActualHeight.Checked = false;
            cmdActualDepth.Checked = false;
        }

        private void cmdActualLength_Click(object sender, EventArgs e)
        {
            ToggleOffDataType();
            cmdActualLength.Checked = true;
            SaveParameters();
        }

        private void cmdActualHeight_Click(object sender, EventArgs e)
        {
            ToggleOffDataType();
            cmdActualHeight.Checked = true;
            
            SaveParameters();
        }

        private void cmdActualDepth_Click(object sender, EventArgs e)
        {
            ToggleOffDataType();
            cmdActualDepth.Checked = true;
            
            SaveParameters();
        }

        /// <summary>
        /// Copies every parameter control into the shared Model, then reruns the current processor.
        /// If neither UT nor hit/miss is checked, the method falls back to ET. If no measure-type
        /// button is checked, Model.DataType keeps its previous value.
        /// </summary>
        public void SaveParameters()
        {
            if (cmdMethodUT.Checked)
                Model.Method = Methods.UT;
            else if (cmdHitMiss.Checked)
                Model.Method = Methods.HitMiss;
            else
                Model.Method = Methods.ET;

            if (cmdActualLength.Checked)
                Model.DataType = DataTypes.ActualLength;
            else if (cmdActualHeight.Checked)
                Model.DataType = DataTypes.ActualHeight;
            else if (cmdActualDepth.Checked)
                Model.DataType = DataTypes.ActualDepth;

            // The model-assisted counts are truncated to int; for example, a slider value of 40.7
            // is stored as 40.
            Model.Threshold = valThreshold.Value;
            Model.Saturation = valSaturation.Value;
            Model.Gama = valGama.Value;
            Model.ModelAssisted = chkModelAssisted.Checked;
            Model.ModelAssistedNumIterations = (int)valNumMAIterations.Value;
            Model.ModelAssistedNumPointsToGenerate = (int)valNumMAPointsToGenerate.Value;
            Model.ModelAssistedNumValuesPerPoint = (int)valNumMAValsPerPoint.Value;
            Model.ModelAssistedMaxIterations = (int)valNumMAIterationsHardMax.Value;
            // An unparsable or null selection falls back to Uniform.
            Model.ModelAssistedDistribution = ModelAssistedPOD.DistributionOptions.ParseDistribution(cmbMAPODDistribution.SelectedItem, ModelAssistedPOD.DistributionOptions.Distribution.Uniform);
            Model.ModelAssistedOnlyCountConverged = chkModelAssistedOnlyConvergedIterations.Checked;

            if (chkChartDescriptions.Checked)
                Model.ShowChartDescriptions = true;
            else
                Model.ShowChartDescriptions = false;

            // The iteration cap is only editable when just converged iterations are counted, and
            // the model-assisted panel follows its check box.
            valNumMAIterationsHardMax.Enabled = chkModelAssistedOnlyConvergedIterations.Checked;
            pnlModelAssisted.Visible = chkModelAssisted.Checked;

            // With no selection (index -1) Model keeps its previous confidence method.
            if (cmbConfidenceMethod.SelectedIndex >= 0)
            {
                Model.ConfidenceMethod = ConfidenceBounds.ConfidenceMethodTypes[cmbConfidenceMethod.SelectedIndex];
            }

            // Every call ends by recomputing the current study, so each parameter edit triggers a
            // rerun.
            Controller.RefreshCurrentProcessor();
        }

        /// <summary>
        /// Reverse of SaveParameters: sets each control from Model. Setting these values can raise
        /// the controls' change events, so a maintainer should expect SaveParameters to run during
        /// loading.
        /// </summary>
        public void LoadParameters()
        {
            _loadingParameters = true;
            // All three buttons are set from one Method value, so at most one ends up checked; the
            // slider ranges and grid columns follow it before the values are set.
            cmdMethodUT.Checked = Model.Method == Methods.UT;
            cmdMethodET.Checked = Model.Method == Methods.ET;
            cmdHitMiss.Checked = Model.Method == Methods.HitMiss;
            UpdateUIState();

            cmdActualLength.Checked = Model.DataType == DataTypes.ActualLength;
            cmdActualHeight.Checked = Model.DataType == DataTypes.ActualHeight;
            cmdActualDepth.Checked = Model.DataType == DataTypes.ActualDepth;

            valThreshold.Value = Model.Threshold;
            valSaturation.Value = Model.Saturation;
            valGama.Value = Model.Gama;
            chkModelAssisted.Checked = Model.ModelAssisted;
            chkModelAssistedOnlyConvergedIterations.Checked = Model.ModelAssistedOnlyCountConverged;
            valNumMAIterations.Value = Model.ModelAssistedNumIterations;
            valNumMAIterationsHardMax.Value = Model.ModelAssistedMaxIterations;
            valNumMAPointsToGenerate.Value = Model.ModelAssistedNumPointsToGenerate;
            valNumMAValsPerPoint.Value = Model.ModelAssistedNumValuesPerPoint;
            cmbMAPODDistribution.SelectedIndex = ModelAssistedPOD.DistributionOptions.Distributions.ToList().IndexOf(Model.ModelAssistedDistribution);

            chkChartDescriptions.Checked = Model.ShowChartDescriptions;
            chkOutputData.Checked = Model.OutputData;

            // If Model holds a method not in ConfidenceMethodTypes, IndexOf gives -1 and the combo
            // is left with no selection.
            cmbConfidenceMethod.SelectedIndex = ConfidenceBounds.ConfidenceMethodTypes.IndexOf(Model.ConfidenceMethod);

            dataviewInspection.UpdateGroupCaptions();

            // Repeats the enable and visibility rules from SaveParameters so the panel matches the
            // loaded values.
            valNumMAIterationsHardMax.Enabled = chkModelAssistedOnlyConvergedIterations.Checked;
            pnlModelAssisted.Visible = chkModelAssisted.Checked;
            _loadingParameters = false;
        }

        /// <summary>
        /// Writes the processor's results to the chosen CSV file. The menu item in the designer is
        /// wired to mnuFileExport_Click_1 instead.
        /// </summary>
        private void mnuFileExport_Click(object sender, EventArgs e)
        {
            if (processor != null)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Title = "Export to CSV";
                    sfd.Filter = "CSV|*.csv";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        processor.ExportToCSV(sfd.FileName);
                    }
                }
            }
        }

        private void mnuFilePrint_Click(object sender, EventArgs e)
        {
            html.DoPrint();
        }

        private void mnuFilePrintPreview_Click(object sender, EventArgs e)
        {
            html.ShowPrintPreviewDialog();
        }

        private void mnuFilePageSetup_Click(object sender, EventArgs e)
        {
            html.ShowPageSetupDialog();
        }

        /// <summary>
        /// Shows a status message and a wait cursor. An empty message or "Ready" (any case,
        /// surrounding spaces ignored) resets the label to "Ready" and clears the wait cursor. A
        /// message starting with "+" is appended without the plus sign; for example, "Loading"
        /// followed by "+ done" gives "Loading done". A null message throws on Length.
        /// </summary>
        public void Status(string Message = "", bool ShowWaitCursor = true)
        {
            if (Message.Length == 0 || string.Compare(Message.Trim(), "Ready", true) == 0)
            {
                lblStatus.Text = "Ready";

                Application.UseWaitCursor = false;
                this.Cursor = Cursors.Default;
            }
            else
            {
                if (Message.StartsWith("+"))
                    lblStatus.Text += Message.Substring(1);
                else
                    lblStatus.Text = Message;

                // The wait cursor is set both on the form and application-wide; only a "Ready"
                // call clears it.
                if (ShowWaitCursor)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.UseWaitCursor = true;
                }
            }

            // Forces a repaint now, so the text appears even while a long job keeps the UI thread
            // busy.
            this.Invalidate();
            this.Update();
        }

        private void cmdCopyReport_Click(object sender, EventArgs e)
        {
            html.CopyReportToClipboard();
        }

        private void mnuHelpCheckForUpdate_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }

            Controller.CheckForUpdate(false);
        }

        /// <summary>
        /// On successful deactivation the workspace goes through Save with an empty path, then the
        /// application exits.
        /// </summary>
        private void mnuHelpDeactivateLicense_Click(object sender, EventArgs e)
        {
            if (Controller.GetLicenseManager().DeActivate())
            {
                Controller.Save("");
                Application.Exit();
            }
        }

        /// <summary>
        /// Sends Ctrl+X to the focused control, so cut and copy work on whichever editor has focus.
        /// </summary>
        private void mnuEditCut_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^x");
        }

        private void mnuEditCopy_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^c");
        }

        /// <summary>
        /// Pastes clipboard text into the inspection grid and its Model table. The first call is
        /// made with true, and only if it returns true is the same paste repeated with false.
        /// </summary>
        private void mnuEditPaste_Click(object sender, EventArgs e)
        {
            string text = Clipboard.GetText();
            if (ZALLELIO.ViewInspectionData.PasteRows(dataviewInspection.DataGrid, Model.DataInspection, text, true))
            {
                ZALLELIO.ViewInspectionData.PasteRows(dataviewInspection.DataGrid, Model.DataInspection, text, false);
            }
        }

        /// <summary>
        /// Returns true when the caller may go on and false when it must stop. A clean workspace
        /// returns true at once. Otherwise the user is asked: Save saves to the current path, Don't
        /// Save discards, and either result clears the dirty flag.
        /// </summary>
        public bool SaveChanges()
        {
            if (!Model.IsDirty)
            {
                return true;
            }

            DialogResult ret = VerboseMessageBox.Show
                (
                    StaticLocalization.GetLocalizedString("Would you like to save your Workspace?"),
                    StaticLocalization.GetLocalizedString("Save Workspace"),
                    MessageBoxIcon.Question,
                    StaticLocalization.GetLocalizedString("Save"),
                    StaticLocalization.GetLocalizedString("Don't Save")
                );
            // The Save button maps to DialogResult.OK and Don't Save maps to DialogResult.No.
            if (ret == DialogResult.OK)
            {
                Controller.Save(_strFileName);
                Model.IsDirty = false;
                return true;
            }
            else if (ret == DialogResult.No)
            {
                Model.IsDirty = false;
                return true;
            }

            // Any other result, such as closing the prompt, leaves the workspace dirty and makes
            // the caller abort.
            return false;
        }

        /// <summary>
        /// With fewer than 27 inspection rows it writes a one-line "Not enough data." report
        /// instead of opening the recommendation dialog. For example, 26 rows gives the message and
        /// 27 opens the dialog. A null table skips the check and opens the dialog.
        /// </summary>
        private void cmdRecomendModel_Click(object sender, EventArgs e)
        {
            if (Model.DataInspection != null && Model.DataInspection.Rows.Count < 27)
            {
                html.HTMLStart("STATUS", Properties.Resources.Stylesheet);
                html.P("Not enough data.");
                html.HTMLEnd();
                html.Render();
                // Resets the status bar to Ready and clears any wait cursor.
                Status();
                return;
            }
                
            using (frmRecomendModel frm = new frmRecomendModel())
            {
                frm.ShowDialog(this);
            }  
        }

        private void cmdShowFilter_CheckStateChanged(object sender, EventArgs e)
        {
            dataviewInspection.FilterVisible = cmdShowFilter.Checked;
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            UpdateGroupCaptions();
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            UpdateGroupCaptions();
        }

        /// <summary>
        /// Overwrites the DT position, length, depth and height of every inspection row with the
        /// matching AUT values.
        /// </summary>
        private void cmdToolCopyAUTToActual_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in Model.DataInspection.Rows)
            {
                dr["DTPosition"] = dr["AUTPosition"];
                dr["DTLength"] = dr["AUTLength"];
                dr["DTDepth"] = dr["AUTDepth"];
                dr["DTHeight"] = dr["AUTHeight"];
            }
        }

        /// <summary>
        /// Menu export of the data set; like import, the Excel filter is preselected and the file
        /// is passed to Controller.Export.
        /// </summary>
        private void mnuFileExport_Click_1(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = "Export Data";
                sfd.Filter = "CSV|*.csv|Excel|*.xlsx;*.xls";
                sfd.FilterIndex = 2;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    Controller.Export(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Opens the help file named in the HelpProvider's namespace.
        /// </summary>
        private void mnuHelpContents_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        private void cmdAssistantClose_Click(object sender, EventArgs e)
        {
            splitMain.Panel2Collapsed = true;
        }

        private void OpenAssistant(string ID)
        {
            string page = string.Format(@"mk:@MSITStore:{0}::{1}", SYTAREX.Services.Utility.ApplicationPathFileSpec("ZALLELIO.chm"), ID);
            assistantBrowser.Navigate(page);
            splitMain.Panel2Collapsed = false;
        }

        private void mnuOpenAssistantPage(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            // The topic page is kept in the menu item's Tag; a null Tag becomes an empty string.
            this.OpenAssistant(SafeDataCaster.ToString(tsmi.Tag, ""));
        }

        /// <summary>
        /// Shared CheckedChanged handler of the chart-description and output-data check boxes; it
        /// copies both flags to Model and reruns the study, except while LoadParameters runs.
        /// </summary>
        private void RefreshChart(object sender, EventArgs e)
        {
            if (_loadingParameters)
                return;
            if (chkChartDescriptions.Checked)
                Model.ShowChartDescriptions = true;
            else
                Model.ShowChartDescriptions = false;
            if (chkOutputData.Checked)
                Model.OutputData = true;
            else
                Model.OutputData = false;

            Controller.RefreshCurrentProcessor();
        }

        private void cmdDataIInspection_Click(object sender, EventArgs e)
        {
            ViewInspectionData();
        }

        /// <summary>
        /// Brings the inspection view to the front and names it on the selector. The filter button
        /// is shown only here, since only this view has a filter.
        /// </summary>
        public void ViewInspectionData()
        {
            dataviewInspection.BringToFront();
            cmdDataSelector.Text = cmdDataIInspection.Text;
            cmdShowFilter.Visible = true;
        }

        public void ViewNoiseData()
        {
            dataviewNoise.BringToFront();
            cmdDataSelector.Text = cmdDataNoise.Text;
            cmdShowFilter.Visible = false;
        }

        public void ViewMAPODData()
        {
            dataviewMAPOD.BringToFront();
            cmdDataSelector.Text = cmdMAPODData.Text;
            cmdShowFilter.Visible = false;
        }

        private void cmdDataNoise_Click(object sender, EventArgs e)
        {
            ViewNoiseData();
        }

        private void cmdMAPODData_Click(object sender, EventArgs e)
        {
            ViewMAPODData();
        }

        public void ClearCriteria()
        {
            dataviewInspection.ClearCriteria();
        }

        private void cmdRefreshProcessor_Click(object sender, EventArgs e)
        {
            Controller.RefreshCurrentProcessor(true);
        }

        internal void timerHASPCheck_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The delete-row button is live only while one of the editable grids has focus; Enter also
        /// records which grid it acts on.
        /// </summary>
        private void dataviewInspection_Enter(object sender, EventArgs e)
        {
            cmdDeleteRow.Enabled = true;
            CurrentEditor = dataviewInspection;
        }

        private void dataviewInspection_Leave(object sender, EventArgs e)
        {
            cmdDeleteRow.Enabled = false;
        }

        private void dataviewNoise_Leave(object sender, EventArgs e)
        {
            cmdDeleteRow.Enabled = false;
        }

        private void dataviewNoise_Enter(object sender, EventArgs e)
        {
            cmdDeleteRow.Enabled = true;
            CurrentEditor = dataviewNoise;
        }

        /// <summary>
        /// Deletes from the grid that last had focus, which is the inspection or noise grid; with
        /// any other editor recorded, nothing happens.
        /// </summary>
        private void cmdDeleteRow_Click(object sender, EventArgs e)
        {
            if (CurrentEditor == dataviewInspection)
            {
                dataviewInspection.DeleteRow();
            }
            else if (CurrentEditor == dataviewNoise)
            {
                dataviewNoise.DeleteRow();
            }
        }

        private void chkOutputData_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hit/miss selection: clears the other method buttons and zeroes Model.Threshold before
        /// the UI is switched to hit/miss ranges and the parameters are saved.
        /// </summary>
        private void cmdHitMiss_Click(object sender, EventArgs e)
        {
            cmdMethodUT.Checked = false;
            cmdMethodET.Checked = false;
            cmdHitMiss.Checked = true;
            Model.Threshold = 0;
            UpdateUIState();
            SaveParameters();
        }

        /// <summary>
        /// Before the study menu opens, its items are enabled or disabled for the current method.
        /// This relies on DropDown being the Popup set in InitProcessorList.
        /// </summary>
        private void cmdProcessorSelector_Click(object sender, EventArgs e)
        {
            (((Popup)cmdProcessorSelector.DropDown).Content as StartChartMenu).UpdateEnabledState(Model.Method);
        }

        /// <summary>
        /// Gives outside code direct access to the inspection view control.
        /// </summary>
        public ViewInspectionData DataViewInspection
        {
            get
            {
                return dataviewInspection;
            }
        }

        private void chkModelAssisted_CheckedChanged(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valNumMAIterations_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valNumMAPointsToGenerate_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valNumMAValsPerPoint_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void valNumMAIterationsHardMax_Changed(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void chkModelAssistedOnlyConvergedIterations_CheckedChanged(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void cmbMAPODDistribution_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveParameters();
        }

        private void cmbConfidenceMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveParameters();
        }

        /// <summary>
        /// Development button that runs the solver and confidence-bound checks below and the
        /// distribution tests in a row.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            TestNR();

            test();

            ZALLELIO.ModelAssistedPOD.DistributionOptions.TestLogNormalDistribution();
            ZALLELIO.ModelAssistedPOD.DistributionOptions.TestWeibullDistribution();
        }

        /// <summary>
        /// Runs PROCESSORHELPER.NewtonRaphson on the system x² + y² − 2 = 0 and x + y = 0, whose
        /// roots are (1, −1) and (−1, 1), starting from (0.5, 9.0).
        /// </summary>
        public void TestNR()
        {
            Func<double[], double>[] f = { 
                                           (double[] dd) => { return dd[0]*dd[0] + dd[1]*dd[1] - 2;},
                                           (double[] dd) => { return dd[0] + dd[1];}  };
            // J[i, j] holds the partial derivative of f[i] with respect to variable j; for
            // example, J[0, 0] is 2x, the derivative of x² + y² − 2.
            Func<double[], double>[,] J = { { (double[] dd) => { return 2 * dd[0]; },  (double[] dd) => { return 2 * dd[1]; } },
                                            { (double[] dd) => { return 1; }, (double[] dd) => { return 1; } } };

            var sol = Processors.PROCESSORHELPER.NewtonRaphson(new double[] { 0.5, 9.0 }, f, J);
        }

        /// <summary>
        /// Calls statsmath.ChengIles twice with fixed reference inputs: first a 3×3 matrix, then a
        /// 2×2 matrix with sigma fixed at 1. Results come back through the sigma, mu and xhit out
        /// parameters.
        /// </summary>
        public void test()
        {
            //retrieved from matlab for confidence interval test
            //array A
            double[,] A = new double[3, 3];
            A[0, 0] = 349.294955562913;
            A[0, 1] = 1176.72639989115;
            A[0, 2] = 0.000176536424705276;
            A[1, 0] = 1176.72639989115;
            A[1, 1] = 4165.80436088571;
            A[1, 2] = 0.00384563199634158;
            A[2, 0] = 0.000176536424705276;
            A[2, 1] = 0.00384563199634158;
            A[2, 2] = 698.591217516115;
            //constant signa_mle
            double signa_mle = 1.70914194595459;
            double mu_mle = 2.5811603787;
            double xhit_mle = 0.37173655225;
            int n = 141;
            double sigma, mu, xhit;
            ESstatsmath.ChengIles(MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfArray(A), signa_mle, mu_mle, xhit_mle, n, out sigma, out mu, out xhit);
            //APOD test
            mu_mle = 2.437547013;
            signa_mle = 1;
            xhit_mle = 0.396759899463738;
            n = 141;
            double[,] B =  {{135.9284769, 40.73903322},
                            {40.73903322, 108.5526966}};
            //confidence bounds
            ESstatsmath.ChengIles(MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfArray(B), signa_mle, mu_mle, xhit_mle, n, out sigma, out mu, out xhit);
        }

        /// <summary>
        /// Fits a censored linear regression of Y (logSize) on X (size) by maximum likelihood.
        /// Amplitudes below Threshold count as left-censored, those at or above Model.Saturation as
        /// right-censored, and the rest as exact points. It starts from least squares and then
        /// takes Newton steps.
        /// </summary>
        public static void Go(PAhatvsA obj, double Threshold)
        {
            // An a-hat vs a processor holds one X, Y, amplitude and actual size per data item,
            // copied into parallel arrays below.
            int ndata = obj.ProcessorData.Count;
            double[] size = new double[ndata];
            double[] logSize = new double[ndata];
            double[] Amplitude = new double[ndata];
            double[] Actual = new double[ndata];
            // Sa is the lower censoring limit and Sb the upper; an amplitude exactly equal to Sa
            // counts as uncensored.
            double Sa = Threshold;
            double Sb = Model.Saturation;

            var i = 0;
            foreach (var dItem in obj.ProcessorData)
            {
                Amplitude[i] = dItem.Amplitude;
                Actual[i] = dItem.ActualSize;
                size[i] = dItem.X;
                logSize[i] = dItem.Y;
                i++;
            }

            // Starting values come from ordinary least squares of logSize on size.
            double b1hat = ESstatsmath.LregressionSlope(size, logSize);
            double b0hat = ESstatsmath.LregressionIntercept(size, logSize);
            // The starting scale is the sample standard deviation of logSize itself, not of the
            // regression residuals.
            double RMSE = ESstatsmath.StdDevSample(logSize);

            // Likelihood at the starting values; it is a running product that the loop below
            // recomputes on each pass.
            double ll = 1;
            double[] a = new double[ndata];
            for (int k = 0; k < ndata; k++)
            {
                // Standardized residual a = (y − (b0 + b1·x)) / RMSE. For example, y = 3, b0 = 1,
                // b1 = 1, x = 1 and RMSE = 0.5 give a = 2.
                a[k] = (logSize[k] - (b0hat + b1hat * size[k])) / RMSE;
                // A censored-low point adds Φ(a), an exact point adds φ(a)/RMSE, and a
                // censored-high point adds 1 − Φ(a).
                if (Amplitude[k] < Sa)
                {
                    ll = ll * ESstatsmath.NormalCDF(a[k]);
                }
                else if (Amplitude[k] >= Sa && Amplitude[k]<Sb)
                {
                    ll = ll * (1 / RMSE) * ESstatsmath.NormPDF(a[k]);
                }
                else
                {
                    ll = ll * (1 - ESstatsmath.NormalCDF(a[k]));
                }
            }
            //calculate the solution using NR method
            for (int iterHat = 0; iterHat < 2000; iterHat++)
            {
                //update the jacobian matrix
                double[] f = new double[3];

                //update the hessian matrix
                double[,] h = new double[3, 3];

                // Each pass, up to 2000, rebuilds the gradient f and Hessian h for (b0, b1, RMSE)
                // and the likelihood from the current estimates.
                ll = 1;
                for (int i1 = 0; i1 < ndata; i1++)
                {
                    double aa = (logSize[i1] - (b0hat + b1hat * size[i1])) / RMSE;
                    // lpdf_a is φ/Φ and rpdf_a is φ/(1 − Φ), the inverse Mills ratios for left and
                    // right censoring. For example, at aa = 0 both are about 0.3989 / 0.5 ≈ 0.798.
                    double lpdf_a = ESstatsmath.NormPDF(aa) / ESstatsmath.NormalCDF(aa);
                    double rpdf_a = ESstatsmath.NormPDF(aa) / (1 - ESstatsmath.NormalCDF(aa));
                    // Left-censored term: the derivatives of log Φ(aa) are taken with respect to
                    // intercept, slope and scale.
                    if (Amplitude[i1] < Sa)
                    {
                        f[0] = f[0] + lpdf_a;
                        f[1] = f[1] + size[i1] * lpdf_a;
                        f[2] = f[2] + (-aa) * lpdf_a;
                        double h_1_1 = lpdf_a * (aa + lpdf_a);
                        double h_1_2 = lpdf_a * (aa * (aa + lpdf_a) - 1);
                        h[0, 0] = h[0, 0] + h_1_1;
                        h[0, 1] = h[0, 1] + size[i1] * h_1_1;
                        h[0, 2] = h[0, 2] + h_1_2;
                        h[1, 1] = h[1, 1] + Math.Pow(size[i1], 2) * h_1_1;
                        h[1, 2] = h[1, 2] + size[i1] * h_1_2;
                        h[2, 2] = h[2, 2] + aa * lpdf_a * (-2 + aa * (aa + lpdf_a));
                        ll = ll * ESstatsmath.NormalCDF(aa);
                    }
                    else if (Amplitude[i1] >= Sa && Amplitude[i1] < Sb)
                    {
                        // Exact-point term: the derivatives of the normal log density are taken
                        // with respect to intercept, slope and scale.
                        f[0] = f[0] - aa;
                        f[1] = f[1] - size[i1]*aa;
                        f[2] = f[2] + aa*aa - 1;
                        h[0, 0] = h[0, 0] + 1;
                        h[0, 1] = h[0, 1] + size[i1];
                        h[0, 2] = h[0, 2] + 2 * aa;
                        h[1, 1] = h[1, 1] + Math.Pow(size[i1], 2);
                        h[1, 2] = h[1, 2] + 2 * size[i1] * aa;
                        h[2, 2] = h[2, 2] + (3 * Math.Pow(aa, 2) - 1);
                        ll = ll * (1 / RMSE) * ESstatsmath.NormPDF(aa);
                    }
                    else
                    {
                        // Right-censored term: the same derivatives as the left-censored case,
                        // built from rpdf_a with the signs reversed.
                        f[0] = f[0] + (-rpdf_a);
                        f[1] = f[1] + (-size[i1] * rpdf_a);
                        f[2] = f[2] + (aa * rpdf_a);
                        double h_1_1 = (-rpdf_a) * (aa - rpdf_a);
                        double h_3_3 = (-aa) * rpdf_a * (-2 + aa * (aa - rpdf_a));
                        h[0, 0] = h[0, 0] + h_1_1;
                        h[0, 1] = h[0, 1] + size[i1] * h_1_1;
                        h[0, 2] = h[0, 2] + (-rpdf_a) * (aa * (aa - rpdf_a) - 1);
                        h[1, 1] = h[1, 1] + Math.Pow(size[i1], 2) * h_1_1;
                        h[1, 2] = h[1, 2] + (-size[i1]) * rpdf_a * (aa * (aa - rpdf_a) - 1);
                        h[2, 2] = h[2, 2] + h_3_3;
                        ll = ll * (1 - ESstatsmath.NormalCDF(aa));
                    }
                }
                //hessian matrix is a symmetric matrix, therefore flipping the diagonal is fine
                h[1, 0] = h[0, 1];
                // Fills the lower triangle by symmetry, since only the upper triangle was summed.
                h[2, 1] = h[1, 2];
                h[2, 0] = h[0, 2];
                //update the b0hat, b1hat and rmse
                double tb0hat = RMSE * (f[0] / h[0, 0]);
                // Each parameter's step is its gradient component divided by its own Hessian
                // diagonal entry, scaled by RMSE; the off-diagonal terms are not used in the
                // update.
                double tb1hat = RMSE * (f[1] / h[1, 1]);
                double trmse = (-RMSE) * f[2] / h[2, 2];

                //reffer old parameters using new ones 
                b0hat = b0hat - tb0hat;
                // All three updates use step sizes computed from the old RMSE, because RMSE itself
                // is changed last.
                b1hat = b1hat - tb1hat;
                RMSE = RMSE - trmse;
                //check convergence
                double v1 = Math.Max(Math.Abs(tb0hat), Math.Max(Math.Abs(tb1hat), Math.Abs(trmse)));
                // Stops once every step is below 1e-6 in absolute size; otherwise the loop ends
                // after 2000 passes with the latest estimates.
                if (Math.Max(Math.Abs(trmse), v1) < 1e-6)
                    break;
            }

            // Size at which the fitted line reaches the natural log of the threshold. For example,
            // Sa = 40, b0 = 1 and b1 = 2 give (3.689 − 1) / 2 ≈ 1.344. A threshold of zero or
            // below makes the log −∞ or NaN.
            double apodVal = (Math.Log(Sa, Math.Exp(1)) - b0hat) / b1hat;
            // Spread term: fitted scale divided by slope; for example, RMSE = 0.5 and b1 = 2 give
            // 0.25.
            double varApodVal = RMSE/b1hat;
        }
    }
}
