namespace ZALLELIO.Processors
{
    public class UIProbit : ProcessorUI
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

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.chkConv = new System.Windows.Forms.CheckBox();
            this.chkthopt = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioLnA = new System.Windows.Forms.RadioButton();
            this.radioA = new System.Windows.Forms.RadioButton();
            this.BinSlider = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblType = new System.Windows.Forms.Label();
            this.lblNordtest = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(104, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // chkConv
            // 
            this.chkConv.AutoSize = true;
            this.chkConv.Location = new System.Drawing.Point(9, 39);
            this.chkConv.Name = "chkConv";
            this.chkConv.Size = new System.Drawing.Size(199, 18);
            this.chkConv.TabIndex = 2;
            this.chkConv.Text = "Show Model Convergence Plots";
            this.chkConv.UseVisualStyleBackColor = true;
            this.chkConv.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // chkthopt
            // 
            this.chkthopt.AutoSize = true;
            this.chkthopt.Location = new System.Drawing.Point(9, 9);
            this.chkthopt.Margin = new System.Windows.Forms.Padding(9);
            this.chkthopt.Name = "chkthopt";
            this.chkthopt.Size = new System.Drawing.Size(216, 18);
            this.chkthopt.TabIndex = 1;
            this.chkthopt.Text = "Show Threshold Optimization Plots";
            this.chkthopt.UseVisualStyleBackColor = true;
            this.chkthopt.CheckedChanged += new System.EventHandler(this.OptionsChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioLnA);
            this.panel1.Controls.Add(this.radioA);
            this.panel1.Location = new System.Drawing.Point(9, 86);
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
            // BinSlider
            // 
            this.BinSlider.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.BinSlider.CaptionWidth = 100;
            this.BinSlider.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Regular;
            this.BinSlider.FillVisible = true;
            this.BinSlider.Format = "0";
            this.BinSlider.Glyph = null;
            this.BinSlider.HardMax = 10000000F;
            this.BinSlider.HardMin = -10000000F;
            this.BinSlider.HideDisabledText = false;
            this.BinSlider.Increment = 1F;
            this.BinSlider.Location = new System.Drawing.Point(9, 138);
            this.BinSlider.Max = 15F;
            this.BinSlider.MaximumSize = new System.Drawing.Size(99100, 15);
            this.BinSlider.Min = 5F;
            this.BinSlider.MinimumSize = new System.Drawing.Size(80, 15);
            this.BinSlider.Name = "BinSlider";
            this.BinSlider.OverrideMax = true;
            this.BinSlider.ScaleValue = 5F;
            this.BinSlider.ShowDisabledValue = true;
            this.BinSlider.Size = new System.Drawing.Size(260, 15);
            this.BinSlider.TabIndex = 7;
            this.BinSlider.Text = "Number of Bins";
            this.BinSlider.TicSpace = 0F;
            this.BinSlider.UnitLabel = "";
            this.BinSlider.UnitMode = SYTAREX.UI.UnitModes.IN;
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
            this.lblType.Location = new System.Drawing.Point(6, 69);
            this.lblType.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(69, 14);
            this.lblType.TabIndex = 13;
            this.lblType.Text = "Data Type";
            // 
            // lblNordtest
            // 
            this.lblNordtest.AutoSize = true;
            this.lblNordtest.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNordtest.Location = new System.Drawing.Point(6, 121);
            this.lblNordtest.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
            this.lblNordtest.Name = "lblNordtest";
            this.lblNordtest.Size = new System.Drawing.Size(61, 14);
            this.lblNordtest.TabIndex = 14;
            this.lblNordtest.Text = "Nordtest";
            // 
            // UIProbit
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblNordtest);
            this.Controls.Add(this.BinSlider);
            this.Controls.Add(this.chkConv);
            this.Controls.Add(this.chkthopt);
            this.Name = "UIProbit";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private PProbit processor = new PProbit();
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox chkConv;
        private System.Windows.Forms.CheckBox chkthopt;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioLnA;
        private System.Windows.Forms.RadioButton radioA;
        private SYTAREX.UI.Graphite.SpinSlider BinSlider;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblNordtest;

        /// <summary>
        /// Constructor
        /// </summary>
        public UIProbit() {
            InitializeComponent();
        }

        /// <summary>
        /// Show the nordTest option
        /// </summary>
        public void ShowNordTest() {
            this.lblNordtest.Visible = this.BinSlider.Visible = true;
        }

        /// <summary>
        /// Hide the nordTest option
        /// </summary>
        public void HideNordTest() {
            this.lblNordtest.Visible = this.BinSlider.Visible = false;
        }

        public void SetDataType(bool a, bool lna) {
            if (lna) {
                this.radioLnA.Checked = true;
                this.radioA.Checked = false;
            } else if (a) {
                this.radioA.Checked = true;
                this.radioLnA.Checked = false;
            }
        }

        public override void InitProcessorParameters(ProcessorDataList Data) {
            processor.ProcessorData = Data;
            processor.ShowThresholdChart = chkthopt.Checked;
            chkthopt.Visible = Model.Method != Methods.HitMiss;
            processor.ShowStatisticalChart = chkConv.Checked;
            processor.ShowChartDescription = Model.ShowChartDescriptions;
            if (BinSlider.Visible) {
                processor.NordTest = true;
                processor.NumberOfBins = BinSlider.ValueInt;
            } else processor.NordTest = false;

        }

        public override void ExecuteCalculation()
        {
            if (BinSlider.Visible) {
                processor.ProcessorData.BinData(BinSlider.ValueInt);
                if (radioA.Checked) {
                    processor.ProcessorData.LawnData(LawnTypes.A);
                    processor.lna = false;
                }
                if (radioLnA.Checked) {
                    processor.ProcessorData.LawnData(LawnTypes.LawnA);
                    processor.lna = true;
                }
                processor.ExecuteCalculation();
            } else {
                if (radioA.Checked) {
                    processor.ProcessorData.LawnData(LawnTypes.A);
                    processor.lna = false;
                }
                if (radioLnA.Checked) {
                    processor.ProcessorData.LawnData(LawnTypes.LawnA);
                    processor.lna = true;
                }
                processor.ExecuteCalculation();

            }
        }

        public override void GenerateReport(ZALLELIO.ReportBuilder reportBuilder)
        {
            processor.GenerateReport(reportBuilder);
        }

        public override void ExportToCSV(string FileName)
        {
            processor.ExportToCSV(FileName);
        }


        private void OptionsChanged(object sender, System.EventArgs e)
        {
            Controller.RefreshCurrentProcessor(false, null);
        }


    }
}
