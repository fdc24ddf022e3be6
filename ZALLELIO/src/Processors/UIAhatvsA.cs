/*
 * Hosts the option controls for the â-versus-a analysis and drives one PAhatvsA that lives as long
 * as the panel. The host calls InitProcessorParameters to copy control state and the data list
 * onto the processor, then ExecuteCalculation to prepare that list and run the calculation; report
 * and CSV export only pass through. Nordtest mode is not stored in a field: the slider's Visible
 * state decides whether the data is binned before the a and â scale transforms run. Every option
 * control raises OptionsChanged, which asks the controller for an immediate refresh.
 */
using ZALLELIO.Properties;
using SYTAREX.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// Options panel for the â-versus-a analysis. It turns its check boxes, scale radio buttons and
    /// bin slider into settings on a PAhatvsA instance it owns, and forwards calculation, report
    /// and CSV export to that instance.
    /// </summary>
    public class UIAhatvsA : ProcessorUI
    {
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Feeds PAhatvsA.ShowStatisticalChart, labelled as the model convergence plots.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShowStatisticalCharts;
        private System.Windows.Forms.CheckBox chkthopt;
        private System.Windows.Forms.RadioButton radioLnA;
        private System.Windows.Forms.RadioButton radioA;
        /// <summary>
        /// Holds the â and ln(â) buttons, so they form a radio group separate from the a group in
        /// panel1.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioAhat;
        private System.Windows.Forms.RadioButton radiolnAhat;
        private Panel panel1;
        /// <summary>
        /// Created once and reused on every refresh, so settings not rewritten on a later call keep
        /// their earlier values.
        /// </summary>
        private PAhatvsA processor = new PAhatvsA();
        /// <summary>
        /// Whether this slider is visible is what switches the Nordtest mode on or off. The
        /// designer limits it to whole values from 5 to 15.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider BinSlider; 
        /// <summary>
        /// Feeds ShowRegressionChart.
        /// </summary>
        private CheckBox chkplots;
        private Label lblType;
        private Label lblNordtest;

        /// <summary>
        /// The designer code checks a and â and sets the slider to 5, so the first calculation uses
        /// a, â and 5 bins if Nordtest is shown.
        /// </summary>
        public UIAhatvsA()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the label and slider together. Their visibility is the only Nordtest flag read by
        /// InitProcessorParameters and ExecuteCalculation.
        /// </summary>
        public void ShowNordTest()
        {
            lblNordtest.Visible = BinSlider.Visible = true;
        }

        public void HideNordTest()
        {
            // After this, InitProcessorParameters clears NordTest and ExecuteCalculation skips
            // BinData.
            lblNordtest.Visible = BinSlider.Visible = false;
        }

        public override bool IsRealTimeProcessor()
        {
            return true;
        }

        /// <summary>
        /// Copies the current control state to the processor. It has to run before
        /// ExecuteCalculation so the processor has its ProcessorData.
        /// </summary>
        public override void InitProcessorParameters(ProcessorDataList Data)
        {
            // ExecuteCalculation calls BinData and LawnData on this same list, so it must be
            // assigned before those run.
            processor.ProcessorData = Data;
            processor.ShowStatisticalChart = chkShowStatisticalCharts.Checked;
            processor.ShowThresholdChart = chkthopt.Checked;
            // The threshold option is hidden for hit/miss models, but its checked state is left as
            // it is.
            chkthopt.Visible = Model.Method != Methods.HitMiss;
            processor.ShowRegressionChart = chkplots.Checked;
            // Taken from the model rather than from a control on this panel.
            processor.ShowChartDescription = Model.ShowChartDescriptions;

            // The bin count is passed on only in Nordtest mode. Otherwise NumberOfBins keeps
            // whatever value it last had.
            if (BinSlider.Visible)
            {
                processor.NordTest = true;
                // ValueInt gives the whole slider value, for example 7 when the slider shows 7.
                processor.NumberOfBins = BinSlider.ValueInt;
            }
            else processor.NordTest = false;
        }

        /// <summary>
        /// Sets one radio button in each scale group. If no a/ln(a) and â/ln(â) pair is set, or
        /// both flags of a group are false, all four buttons stay unchanged.
        /// </summary>
        public void SetDataType(bool a, bool lna, bool ahat, bool lnahat)
        {
            // The pairs are tested in a fixed order, so SetDataType(true, true, true, false) picks
            // a and â. Each Checked change raises CheckedChanged and therefore OptionsChanged, so
            // one call can trigger several refreshes.
            if (a & ahat)
            {
                radioA.Checked = true;
                radioLnA.Checked = false;
                radioAhat.Checked = true;
                radiolnAhat.Checked = false;
            }
            else if (a & lnahat)
            {
                radioA.Checked = true;
                radioLnA.Checked = false;
                radioAhat.Checked = false;
                radiolnAhat.Checked = true;
            }
            else if (lna & ahat)
            {
                radioA.Checked = false;
                radioLnA.Checked = true;
                radioAhat.Checked = true;
                radiolnAhat.Checked = false;
            }
            else if (lna & lnahat)
            {
                radioA.Checked = false;
                radioLnA.Checked = true;
                radioAhat.Checked = false;
                radiolnAhat.Checked = true;
            }
        }

        /// <summary>
        /// Both branches run the same transforms and then the calculation. They differ only in the
        /// BinData call.
        /// </summary>
        public override void ExecuteCalculation()
        {
            // In Nordtest mode the data is binned first, and the scale transforms are applied
            // after binning.
            if (BinSlider.Visible)
            {
                // Example: slider at 8 with ln(a) and â checked runs BinData(8), LawnData(LawnA),
                // LawnData(Ahat), sets lna true and lnahat false, then calculates.
                processor.ProcessorData.BinData(BinSlider.ValueInt);

                // Each panel holds one radio group, so exactly one size choice and one response
                // choice is checked. Two LawnData calls always run, one per axis.
                if (radioA.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.A);
                    // The lna and lnahat flags tell the processor which scale the prepared data is
                    // on, so they must match the LawnData call made just before.
                    processor.lna = false;
                }
                if (radioLnA.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.LawnA);
                    processor.lna = true;
                }
                if (radioAhat.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.Ahat);
                    processor.lnahat = false;
                }
                if (radiolnAhat.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.LawnAhat);
                    processor.lnahat = true;
                }

                // Runs only after the data list has been binned and transformed.
                processor.ExecuteCalculation();
            }
            else
            {
                if (radioA.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.A);
                    processor.lna = false;
                }
                if (radioLnA.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.LawnA);
                    processor.lna = true;
                }
                if (radioAhat.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.Ahat);
                    processor.lnahat = false;
                }
                if (radiolnAhat.Checked)
                {
                    processor.ProcessorData.LawnData(LawnTypes.LawnAhat);
                    processor.lnahat = true;
                }
                processor.ExecuteCalculation();
            }
        }

        public override void GenerateReport(ReportBuilder reportBuilder)
        {
            // Passes straight through to the processor.
            processor.GenerateReport(reportBuilder);
        }

        /// <summary>
        /// Passes straight through to the processor.
        /// </summary>
        public override void ExportToCSV(string FileName)
        {
            processor.ExportToCSV(FileName);
        }

        /// <summary>
        /// Every option control is wired here, so any change refreshes the current processor at
        /// once. This is consistent with IsRealTimeProcessor returning true.
        /// </summary>
        private void OptionsChanged(object sender, EventArgs e)
        {
            // Switching a radio pair raises CheckedChanged on both buttons, once for the one
            // losing its check and once for the one gaining it, so one click can request two
            // refreshes.
            Controller.RefreshCurrentProcessor(false, null);
        }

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
            // Base disposal also releases the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShowStatisticalCharts = new System.Windows.Forms.CheckBox();
            this.chkthopt = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioAhat = new System.Windows.Forms.RadioButton();
            this.radiolnAhat = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioLnA = new System.Windows.Forms.RadioButton();
            this.radioA = new System.Windows.Forms.RadioButton();
            this.chkplots = new System.Windows.Forms.CheckBox();
            this.BinSlider = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblType = new System.Windows.Forms.Label();
            this.lblNordtest = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkShowStatisticalCharts
            // 
            this.chkShowStatisticalCharts.AutoSize = true;
            this.chkShowStatisticalCharts.Location = new System.Drawing.Point(9, 39);
            this.chkShowStatisticalCharts.Name = "chkShowStatisticalCharts";
            this.chkShowStatisticalCharts.Size = new System.Drawing.Size(199, 18);
            this.chkShowStatisticalCharts.TabIndex = 1;
            this.chkShowStatisticalCharts.Text = "Show Model Convergence Plots";
            this.chkShowStatisticalCharts.UseVisualStyleBackColor = true;
            this.chkShowStatisticalCharts.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // chkthopt
            // 
            this.chkthopt.AutoSize = true;
            this.chkthopt.Location = new System.Drawing.Point(9, 72);
            this.chkthopt.Name = "chkthopt";
            this.chkthopt.Size = new System.Drawing.Size(216, 18);
            this.chkthopt.TabIndex = 3;
            this.chkthopt.Text = "Show Threshold Optimization Plots";
            this.chkthopt.UseVisualStyleBackColor = true;
            this.chkthopt.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioAhat);
            this.panel2.Controls.Add(this.radiolnAhat);
            this.panel2.Location = new System.Drawing.Point(9, 144);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(127, 23);
            this.panel2.TabIndex = 5;
            // 
            // radioAhat
            // 
            this.radioAhat.AutoSize = true;
            this.radioAhat.Checked = true;
            this.radioAhat.Location = new System.Drawing.Point(0, -2);
            this.radioAhat.Name = "radioAhat";
            this.radioAhat.Size = new System.Drawing.Size(31, 18);
            this.radioAhat.TabIndex = 0;
            this.radioAhat.TabStop = true;
            this.radioAhat.Text = "â";
            this.radioAhat.UseVisualStyleBackColor = true;
            this.radioAhat.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // radiolnAhat
            // 
            this.radiolnAhat.AutoSize = true;
            this.radiolnAhat.Location = new System.Drawing.Point(48, -2);
            this.radiolnAhat.Name = "radiolnAhat";
            this.radiolnAhat.Size = new System.Drawing.Size(50, 18);
            this.radiolnAhat.TabIndex = 0;
            this.radiolnAhat.Text = "ln(â)";
            this.radiolnAhat.UseVisualStyleBackColor = true;
            this.radiolnAhat.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioLnA);
            this.panel1.Controls.Add(this.radioA);
            this.panel1.Location = new System.Drawing.Point(9, 119);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(127, 23);
            this.panel1.TabIndex = 1;
            // 
            // radioLnA
            // 
            this.radioLnA.AutoSize = true;
            this.radioLnA.Location = new System.Drawing.Point(48, 0);
            this.radioLnA.Name = "radioLnA";
            this.radioLnA.Size = new System.Drawing.Size(50, 18);
            this.radioLnA.TabIndex = 0;
            this.radioLnA.Text = "ln(a)";
            this.radioLnA.UseVisualStyleBackColor = true;
            this.radioLnA.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // radioA
            // 
            this.radioA.AutoSize = true;
            this.radioA.Checked = true;
            this.radioA.Location = new System.Drawing.Point(0, 0);
            this.radioA.Name = "radioA";
            this.radioA.Size = new System.Drawing.Size(31, 18);
            this.radioA.TabIndex = 0;
            this.radioA.TabStop = true;
            this.radioA.Text = "a";
            this.radioA.UseVisualStyleBackColor = true;
            this.radioA.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // chkplots
            // 
            this.chkplots.AutoSize = true;
            this.chkplots.Location = new System.Drawing.Point(9, 9);
            this.chkplots.Margin = new System.Windows.Forms.Padding(9);
            this.chkplots.Name = "chkplots";
            this.chkplots.Size = new System.Drawing.Size(149, 18);
            this.chkplots.TabIndex = 5;
            this.chkplots.Text = "Show Regression Plots";
            this.chkplots.UseVisualStyleBackColor = true;
            this.chkplots.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // BinSlider
            // 
            this.BinSlider.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Top;
            this.BinSlider.CaptionWidth = 100;
            this.BinSlider.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider_Edit;
            this.BinSlider.FillVisible = true;
            this.BinSlider.Format = "0";
            this.BinSlider.Glyph = null;
            this.BinSlider.HardMax = 10000000F;
            this.BinSlider.HardMin = -10000000F;
            this.BinSlider.HideDisabledText = false;
            this.BinSlider.Increment = 1F;
            this.BinSlider.Location = new System.Drawing.Point(9, 196);
            this.BinSlider.Max = 15F;
            this.BinSlider.MaximumSize = new System.Drawing.Size(99100, 15);
            this.BinSlider.Min = 5F;
            this.BinSlider.MinimumSize = new System.Drawing.Size(80, 15);
            this.BinSlider.Name = "BinSlider";
            this.BinSlider.OverrideMax = true;
            this.BinSlider.ScaleValue = 5F;
            this.BinSlider.ShowDisabledValue = true;
            this.BinSlider.Size = new System.Drawing.Size(270, 15);
            this.BinSlider.TabIndex = 6;
            this.BinSlider.Text = "Number of Bins";
            this.BinSlider.TicSpace = 0F;
            this.BinSlider.UnitLabel = "";
            this.BinSlider.UnitMode = SYTAREX.UI.UnitModes.None;
            this.BinSlider.UnitSystem = SYTAREX.UI.UnitsSystems.Metric;
            this.BinSlider.UnitWidth = 45;
            this.BinSlider.Value = 5F;
            this.BinSlider.ValueCM = 0.5F;
            this.BinSlider.ValueDM = 0.05F;
            this.BinSlider.ValueFT = 0.0164042F;
            this.BinSlider.ValueIN = 0.1968505F;
            this.BinSlider.ValueM = 0.005F;
            this.BinSlider.ValueMM = 5F;
            this.BinSlider.Changed += new System.EventHandler(this.OptionsChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblType.Location = new System.Drawing.Point(6, 102);
            this.lblType.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(69, 14);
            this.lblType.TabIndex = 9;
            this.lblType.Text = "Data Type";
            // 
            // lblNordtest
            // 
            this.lblNordtest.AutoSize = true;
            this.lblNordtest.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNordtest.Location = new System.Drawing.Point(6, 179);
            this.lblNordtest.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
            this.lblNordtest.Name = "lblNordtest";
            this.lblNordtest.Size = new System.Drawing.Size(61, 14);
            this.lblNordtest.TabIndex = 10;
            this.lblNordtest.Text = "Nordtest";
            // 
            // UIAhatvsA
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblNordtest);
            this.Controls.Add(this.BinSlider);
            this.Controls.Add(this.chkplots);
            this.Controls.Add(this.chkthopt);
            this.Controls.Add(this.chkShowStatisticalCharts);
            this.Margin = new System.Windows.Forms.Padding(9);
            this.Name = "UIAhatvsA";
            this.Size = new System.Drawing.Size(282, 538);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
