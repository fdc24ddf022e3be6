/*
 * Acts as the static hub between the main form, the data model and a set of study panels, each
 * exposing processor calls through ProcessorUI. InitProcessors stacks every panel in one
 * container. A StartChart method then optionally runs a model-assisted pass, sets the caption and
 * calls ActivateProcessor, which brings the panel forward and forces RefreshCurrentProcessor. That
 * refresh loads the data, runs the processor and writes an HTML report through MainForm.html.
 * File, import, export, grid binding, update and license calls act on the shared Model and
 * MainForm, so MainForm must be assigned before any of them.
 */
using ZALLELIO.Properties;
using ixreLor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ZALLELIO.Processors;
using ZALLELIO.ModelAssistedPOD;
using SYTAREX.Services;
using SYTAREX.UI.WebUpdate;

namespace ZALLELIO
{
    static class Controller
    {
        /// <summary>
        /// Default update address, used only when the registry holds no "UpdateURL" setting.
        /// </summary>
        internal const string UPDATE_URL = "http://updates.example/status5.xml";

        /// <summary>
        /// Every method here except Status dereferences this without a null check, so it must be
        /// set before any call.
        /// </summary>
        public static frmMain MainForm;
        private static UIAhatvsA _uiAhatvsA;
        private static UILogit _uiLogit;
        private static UILogLog _uiLogLog;
        private static UIProbit _uiProbit;
        private static UICLogLog _uiCLogLog;
        private static UINoiseStudy _uiNoiseStudy;
        private static UISizingAccuracy _uiSizingAccuracy;
        private static UISizingOptimization _uiSizingOptimization;
        private static UINoProcessor _uiNoProcessor;
        /// <summary>
        /// Stays null until the first ActivateProcessor call; RefreshCurrentProcessor does nothing
        /// while it is null.
        /// </summary>
        private static ProcessorUI _currentProcessor;

        internal static void InitProcessors()
        {
            // All nine panels share one container and overlap, so the one last brought to front is
            // the one seen. This must run before any StartChart or ShowNoProcessor call, since
            // those pass these fields, which are null until here.
            var container = MainForm.groupProcessorParameters;
            container.Controls.Add(_uiAhatvsA = new UIAhatvsA());
            container.Controls.Add(_uiLogit = new UILogit());
            container.Controls.Add(_uiLogLog = new UILogLog());
            container.Controls.Add(_uiProbit = new UIProbit());
            container.Controls.Add(_uiCLogLog = new UICLogLog());
            container.Controls.Add(_uiNoiseStudy = new UINoiseStudy());
            container.Controls.Add(_uiSizingAccuracy = new UISizingAccuracy());
            container.Controls.Add(_uiSizingOptimization = new UISizingOptimization());
            container.Controls.Add(_uiNoProcessor = new UINoProcessor());
        }

        public static void ActivateProcessor(ProcessorUI Processor, ModelAssistedDataListHelper modelAssisted = null)
        {
            _currentProcessor = Processor;
            _currentProcessor.BringToFront();
            // Size and Location are set before Dock; once Dock is Fill, the container lays the
            // panel out and these values no longer decide its bounds.
            _currentProcessor.Size = new Size(50, 50);
            _currentProcessor.Location = new Point(0, 30);
            _currentProcessor.Dock = DockStyle.Fill;
            // The refresh button shows only for panels that are not real-time, because
            // RefreshCurrentProcessor recomputes those only when forced.
            MainForm.cmdRefreshProcessor.Visible = ! _currentProcessor.IsRealTimeProcessor();
            // Forcing makes the report rebuild even in model-assisted mode or for a panel that is
            // not real-time, where an unforced refresh stops early.
            RefreshCurrentProcessor(true, modelAssisted);
        }

        public static void RefreshCurrentProcessor(bool ForceRefresh = false, ModelAssistedDataListHelper modelAssisted = null)
        {
            // In model-assisted mode only forced calls rebuild the report, so data edits alone do
            // not trigger a recalculation.
            if (Model.ModelAssisted && !ForceRefresh)
                return;

            if (_currentProcessor != null && Model.DataInspection != null)
            {
                // An unforced refresh of a panel that is not real-time only enables the button,
                // leaving the old report in place until the user asks.
                if (!_currentProcessor.IsRealTimeProcessor() && ! ForceRefresh)
                {
                    MainForm.cmdRefreshProcessor.Enabled = true;
                    return;
                }

                // The button stays disabled during the calculation, and the report is written from
                // scratch under TempPath.
                MainForm.Status("Calculating...");
                MainForm.cmdRefreshProcessor.Enabled = false;
                MainForm.html.HTMLPath = TempPath();
                MainForm.html.InitPODChart();
                MainForm.html.HTMLStart("STATUS", ZALLELIO.Properties.Resources.Stylesheet);

                if (Model.DataInspection != null || modelAssisted != null)
                {
                    // Plain inspection data need at least 11 rows, so a table of 10 rows only
                    // prints "Not enough data." The row count is not checked when a model-assisted
                    // helper supplies the data.
                    if (Model.DataInspection.Rows.Count < 11 && modelAssisted == null)
                        MainForm.html.P("Not enough data.");
                    else if (modelAssisted != null && modelAssisted.LastResults.DataList.Count == 0)
                    {
                        // An empty result list from the model-assisted run is reported as a
                        // failure to converge, followed by the helper's own report and no
                        // processor output.
                        MainForm.html.P("Failed to converge.");
                        modelAssisted.GenerateReport(MainForm.html);
                    }
                    else
                    {
                        ProcessorDataList list;

                        if (modelAssisted == null) 
                        {
                            // Without a helper, the list is rebuilt from the inspection table and
                            // data type on each refresh.
                            list = new ProcessorDataList();
                            list.LoadData(Model.DataInspection, Model.DataType);
                        }
                        else
                        {
                            // The helper's report is written before the processor's, so it heads
                            // the page.
                            list = modelAssisted.LastResults.DataList;
                            if (list != null)
                                modelAssisted.GenerateReport(MainForm.html);
                        }

                        if (list == null)
                        {
                            MainForm.html.P("Not enough data.");
                        }
                        else if (list.IsDataValid(MainForm.html)) {
                            // With a debugger attached, the same steps run without a try block, so
                            // exceptions stop in the debugger. Otherwise they are caught below and
                            // shown in the report.
                            if (Debugger.IsAttached) {
                                _currentProcessor.InitProcessorParameters(list);
                                // The order is fixed: load the parameters from the list,
                                // pre-validate (which may write to the report), calculate, report,
                                // then add the helper's second report.
                                if (_currentProcessor.PreValidateData(MainForm.html)) {
                                    _currentProcessor.ExecuteCalculation();
                                    _currentProcessor.GenerateReport(MainForm.html);
                                    if (modelAssisted != null)
                                        modelAssisted.GenerateReport2(MainForm.html);
                                }
                            } else {
                                try {
                                    _currentProcessor.InitProcessorParameters(list);
                                    if (_currentProcessor.PreValidateData(MainForm.html)) {
                                        _currentProcessor.ExecuteCalculation();
                                        _currentProcessor.GenerateReport(MainForm.html);
                                        if (modelAssisted != null)
                                            modelAssisted.GenerateReport2(MainForm.html);
                                    }
                                } catch (Exception ex) {
                                    MainForm.html.P("", "<B>{0}</B>", ex.Message);
                                    // Windows line breaks in the stack trace become <BR> so each
                                    // frame shows on its own line in the HTML.
                                    MainForm.html.P(ex.StackTrace.Replace("\r\n", "<BR>"));
                                }
                            }
                        }
                    }
                }

                // These closing calls run whichever branch was taken above, so every refresh
                // produces a complete, rendered page.
                MainForm.html.Body_();
                MainForm.html.HTML_();
                MainForm.html.HTMLEnd();
                MainForm.html.Render();
                MainForm.Status();
            }
        }

        public static SoftLicense GetLicenseManager()
        {
            // Each call returns a new license object, with trial use disabled.
            return new SoftLicense("ZALLELIO5", "<LICENSE_KEY>")
            {
                ProductName = "STATUS 5",
                AllowTrial = false
            };
        }

        public static void New()
        {
            // Resets the model, clears the current file name and the filter criteria, then rebinds
            // the grids to the new empty tables.
            Model.New();
            MainForm.SetCurrentFile("");
            MainForm.ClearCriteria();
            ReBindGrid();
            MainForm.ViewInspectionData();
        }

        public static void Open(string FileName = "")
        {
            // With no file name given, a .status picker is shown; cancelling leaves the model
            // untouched.
            if (String.IsNullOrEmpty(FileName)) 
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Filter = "STATUS|*.status";
                    if (dlg.ShowDialog() == DialogResult.OK)
                        FileName = dlg.FileName;
                    else
                        return;
                }
            }

            Model.Open(FileName);
            MainForm.SetCurrentFile(FileName);
            // Parameters are loaded into the form before the grids rebind. The study then drops to
            // the no-processor panel, so no report from the previous file stays on screen.
            MainForm.LoadParameters();
            ReBindGrid();
            MainForm.ViewInspectionData();
            ShowNoProcessor();
        }
        public static void Save(string FileName = "")
        {
            // With no file name given, a save picker is shown; cancelling writes nothing.
            if (String.IsNullOrEmpty(FileName))
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.Filter = "STATUS|*.status";
                    if (dlg.ShowDialog() == DialogResult.OK)
                        FileName = dlg.FileName;
                    else
                        return;
                }
            }

            Model.Save(FileName);
            MainForm.SetCurrentFile(FileName);
        }

        public static void ReBindGrid()
        {
            var d = Model.DataInspection;

            // Rows that the form's filter expression does not match get Filtered set to true, and
            // matched rows get false.
            var filteredRows = new List<DataRow>(d.Select(MainForm.FilterWhere));
            foreach (DataRow rDataRow in d.Rows)
                rDataRow["Filtered"] = !filteredRows.Contains(rDataRow);
            string SortDirection = "ASC";
            // The sort goes DESC only when the view's sort string equals the one remembered from
            // the previous call. Remembering is then cleared, so the next call goes ASC again. For
            // example, starting from an empty sort: first call ASC, second call ASC (the sort
            // string has changed), third call DESC.
            if (Model.DataInspection.DefaultView.Sort == _prevSort)
            {
                SortDirection = "DESC";
                _prevSort = "";
            }
            else
                _prevSort = Model.DataInspection.DefaultView.Sort;
            // Sorting on Filtered first puts matched rows (false) above filtered-out rows (true).
            if (MainForm.DataGrid.SortedColumn != null)
                Model.DataInspection.DefaultView.Sort = string.Format("Filtered ASC, {0} {1}",
                    MainForm.DataGrid.SortedColumn.DataPropertyName, SortDirection);
            else
                Model.DataInspection.DefaultView.Sort = string.Format("Filtered ASC");
            // Each of the three tables gets its own new BindingSource, replacing whatever its grid
            // was bound to before.
            var bs = new BindingSource();
            bs.DataSource = d;
            MainForm.DataGrid.DataSource = bs;

            d = Model.DataNoise;
            bs = new BindingSource();
            bs.DataSource = d;
            MainForm.DataGridNoise.DataSource = bs;

            d = Model.DataMAPOD;
            bs = new BindingSource();
            bs.DataSource = d;
            MainForm.DataGridMAPOD.DataSource = bs;

            MainForm.UpdateGroupCaptions();
        }

	    /// <summary>
	    /// Sort string remembered by ReBindGrid to decide between ASC and DESC; null until the
	    /// first call.
	    /// </summary>
	    private static string _prevSort;

        public static void Import(string fileName)
        {
            var f = new sytarexFileSpec(fileName);
            // The extension is compared without regard to case. CSV replaces the whole model
            // first, while Excel imports into the existing model without Model.New. Other
            // extensions import nothing, but the grids are still rebound.
            if (string.Compare(f.Extn, "CSV", true) == 0)
            {
                Model.New();
                Model.ImportCSV(fileName);
            }
            else if (string.Compare(f.Extn, "XLS", true) == 0 || string.Compare(f.Extn, "XLSX", true) == 0)
            {
                Model.ImportExcel(fileName);
            }

            ReBindGrid();
        }

        public static void Status(string Message = "", bool ShowWaitCursor = true)
        {
            if (MainForm != null)
                MainForm.Status(Message, ShowWaitCursor);
        }

        public static void CheckForUpdate(bool Silent = false)
        {
            // A registry setting overrides the built-in update address.
            var url = sytarexRegistry.AppSetting.Load("UpdateURL", Controller.UPDATE_URL);
            var updater = new sytarexWebUpdate(Application.ProductName, Application.ProductVersion, url, "-u", Utility.UpdateCompareLevel.Change);
            // The application quits when the updater reports true.
            if (updater.CheckForUpdate(Silent))
                Application.Exit();
        }

        public static bool PerformLicenseCheck()
        {
            // check the license status

            var license = Controller.GetLicenseManager();

            // The check fails only at activation level None; any other level passes.
            if (license.Active(false) == SoftLicense.ActivationLevels.None)
                return false;

            return true;
        }

        public static void Export(string fileName)
        {
            var f = new sytarexFileSpec(fileName);
            using (var dlg = new frmExportColumns())
            {
                // The column picker comes first. On cancel, or for an extension other than CSV,
                // XLS or XLSX, nothing is written.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (string.Compare(f.Extn, "CSV", true) == 0)
                    {
                        Model.ExportCSV(fileName, dlg.GetSelectedColumns());
                    }
                    else if (string.Compare(f.Extn, "XLS", true) == 0 || string.Compare(f.Extn, "XLSX", true) == 0)
                    {
                        Model.ExportXLS(fileName, dlg.GetSelectedColumns());
                    }
                }
            }
        }

        public static void StartChartNoiseStudy()
        {
            MainForm.CurrentProcessorCaption = "Noise Study";
            ActivateProcessor(_uiNoiseStudy);
        }

        public static void UpdateProgressBar(int pct)
        {
        }

        public static void StartChartAhatvsA(bool ShowNordTest = false, bool a = false, bool lna = false, bool ahat = false, bool lnahat= false)
        { 
            // In model-assisted mode the helper runs to completion before the panel activates,
            // creating each processor it needs through the factory. Its results then feed the
            // forced refresh.
            ModelAssistedDataListHelper modelAssisted = null;
            if (Model.ModelAssisted)
            {
                modelAssisted = new ModelAssistedDataListHelper();
                modelAssisted.Run(Model.DataInspection, Model.DataType, () => new PAhatvsA(),
                    (pct) => UpdateProgressBar(pct)
                );
            }

            if (ShowNordTest)
            {
                _uiAhatvsA.ShowNordTest();
                MainForm.CurrentProcessorCaption = "NordTest \x00e2 vs a";
            }
            else
            {
                _uiAhatvsA.HideNordTest();
                MainForm.CurrentProcessorCaption = "POD \x00e2 vs a";
            }
            // The four flags are passed to the panel as given.
            _uiAhatvsA.SetDataType(a, lna, ahat, lnahat);
            ActivateProcessor(_uiAhatvsA, modelAssisted);
        }

        public static void StartChartSizingAccuracy() {
            MainForm.CurrentProcessorCaption = "Sizing Accuracy";
            ActivateProcessor(_uiSizingAccuracy);
        }

        public static void StartChartSizingOptimization() {
            MainForm.CurrentProcessorCaption = "Sizing Optimization";
            ActivateProcessor(_uiSizingOptimization);
        }

        public static void StartChartLogit(bool ShowNordTest = false, bool a = false, bool lna = false)
        {
            // Follows the same pattern as StartChartAhatvsA with PLogit, passing two data-type
            // flags.
            ModelAssistedDataListHelper modelAssisted = null;
            if (Model.ModelAssisted)
            {
                modelAssisted = new ModelAssistedDataListHelper();
                modelAssisted.Run(Model.DataInspection, Model.DataType, () => new PLogit(),
                    (pct) => UpdateProgressBar(pct)
                );
            }

            if (ShowNordTest)
            {
                _uiLogit.ShowNordTest();
                MainForm.CurrentProcessorCaption = "NordTest Logit";
            }
            else
            {
                _uiLogit.HideNordTest();
                MainForm.CurrentProcessorCaption = "POD Logit";
            }
            _uiLogit.SetDataType(a, lna);
            ActivateProcessor(_uiLogit, modelAssisted);
        }

        public static void StartChartProbit(bool ShowNordTest = false, bool a = false, bool lna = false)
        {
            // Follows the same pattern, with PProbit as the processor factory.
            ModelAssistedDataListHelper modelAssisted = null;
            if (Model.ModelAssisted)
            {
                modelAssisted = new ModelAssistedDataListHelper();
                modelAssisted.Run(Model.DataInspection, Model.DataType, () => new PProbit(),
                    (pct) => UpdateProgressBar(pct)
                );
            }

            if (ShowNordTest)
            {
                _uiProbit.ShowNordTest();
                MainForm.CurrentProcessorCaption = "NordTest Probit";
            }
            else
            {
                _uiProbit.HideNordTest();
                MainForm.CurrentProcessorCaption = "POD Probit";
            }
            _uiProbit.SetDataType(a, lna);
            ActivateProcessor(_uiProbit, modelAssisted);
        }

        public static void StartChartLogLog(bool ShowNordTest = false, bool a = false, bool lna = false)
        {
            // Follows the same pattern, with PLogLog as the processor factory.
            ModelAssistedDataListHelper modelAssisted = null;
            if (Model.ModelAssisted)
            {
                modelAssisted = new ModelAssistedDataListHelper();
                modelAssisted.Run(Model.DataInspection, Model.DataType, () => new PLogLog(),
                    (pct) => UpdateProgressBar(pct)
                );
            }

            if (ShowNordTest)
            {
                _uiLogLog.ShowNordTest();
                MainForm.CurrentProcessorCaption = "NordTest LogLog";
            }
            else
            {
                _uiLogLog.HideNordTest();
                MainForm.CurrentProcessorCaption = "POD LogLog";
            }
            _uiLogLog.SetDataType(a, lna);
            ActivateProcessor(_uiLogLog, modelAssisted);
        }

        public static void StartChartCLogLog(bool ShowNordTest = false, bool a = false, bool lna = false)
        {
            // Follows the same pattern, with PCLogLog as the processor factory.
            ModelAssistedDataListHelper modelAssisted = null;
            if (Model.ModelAssisted)
            {
                modelAssisted = new ModelAssistedDataListHelper();
                modelAssisted.Run(Model.DataInspection, Model.DataType, () => new PCLogLog(),
                    (pct) => UpdateProgressBar(pct)
                );
            }

            if (ShowNordTest)
            {
                _uiCLogLog.ShowNordTest();
                MainForm.CurrentProcessorCaption = "NordTest CLogLog";
            }
            else
            {
                _uiCLogLog.HideNordTest();
                MainForm.CurrentProcessorCaption = "POD CLogLog";
            }
            _uiCLogLog.SetDataType(a, lna);
            ActivateProcessor(_uiCLogLog, modelAssisted);
        }

        public static void ShowNoProcessor()
        {
            // Shows the placeholder panel; Open calls this to clear any previous study.
            MainForm.CurrentProcessorCaption = "Select Study Type";
            ActivateProcessor(_uiNoProcessor);
        }

        public static  string TempPath()
        {
            // A STATUS subfolder of the temp folder, with a trailing separator.
            return Path.Combine(Path.GetTempPath(), "STATUS") + Path.DirectorySeparatorChar;
        }

        public static bool HASPOK()
        {
            // Returns true unconditionally.
            return true;
        }
	}
}
