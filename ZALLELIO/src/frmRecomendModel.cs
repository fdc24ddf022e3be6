using System;
using System.Drawing;
using System.Windows.Forms;
using ZALLELIO.Processors;

namespace ZALLELIO
{
    /// <summary>
    /// Fits every model the data's Method allows (the four hit/miss models on a and ln(a), or â vs a
    /// on a/ln(a) and â/ln(â)) and lists their AIC and BIC; the lowest AIC is recommended. A failed
    /// fit reports an AIC of 0 (see Generic.CalcCCC) and is left out of the choice.
    /// </summary>
    public class frmRecomendModel : Form
    {
        private Label lblRecommended;
        private Label lblNote;
        private ListView lstModels;
        private ColumnHeader colModel;
        private ColumnHeader colDataType;
        private ColumnHeader colAIC;
        private ColumnHeader colBIC;
        private Button cmdOK;
        private string _best;
        private double _bestAIC = double.MaxValue;

        public frmRecomendModel()
        {
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            if (Model.Method == Methods.HitMiss)
            {
                foreach (bool lna in new[] { false, true })
                {
                    Fit(new PLogit(), "Logit", lna, false);
                    Fit(new PProbit(), "Probit", lna, false);
                    Fit(new PLogLog(), "LogLog", lna, false);
                    Fit(new PCLogLog(), "CLogLog", lna, false);
                }
            }
            else
            {
                foreach (bool lna in new[] { false, true })
                    foreach (bool lnahat in new[] { false, true })
                        Fit(new PAhatvsA(), "\x00e2 vs a", lna, lnahat);
            }
            lblRecommended.Text = _best == null ? "No model converged." : "Recommended model: " + _best;
            Cursor.Current = Cursors.Default;
        }

        private void Fit(ProcessorWrapper p, string name, bool lna, bool lnahat)
        {
            p.ProcessorData.LoadData(Model.DataInspection, Model.DataType);
            if (lna) p.ProcessorData.LawnData(LawnTypes.LawnA);
            if (lnahat) p.ProcessorData.LawnData(LawnTypes.LawnAhat);
            p.lna = lna;
            p.lnahat = lnahat;
            p.ExecuteCalculation();
            string type = (lna ? "ln(a)" : "a") + (p is PAhatvsA ? (lnahat ? ", ln(\x00e2)" : ", \x00e2") : "");
            lstModels.Items.Add(new ListViewItem(new[] { name, type, p.AIC.ToString("0.00"), p.BIC.ToString("0.00") }));
            if (p.AIC != 0 && !double.IsNaN(p.AIC) && !double.IsInfinity(p.AIC) && p.AIC < _bestAIC)
            {
                _bestAIC = p.AIC;
                _best = name + " (" + type + ")";
            }
        }

        private void InitializeComponent()
        {
            this.lblRecommended = new Label();
            this.lblNote = new Label();
            this.lstModels = new ListView();
            this.colModel = new ColumnHeader();
            this.colDataType = new ColumnHeader();
            this.colAIC = new ColumnHeader();
            this.colBIC = new ColumnHeader();
            this.cmdOK = new Button();
            this.SuspendLayout();
            // 
            // lblRecommended
            // 
            this.lblRecommended.AutoSize = true;
            this.lblRecommended.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblRecommended.Location = new Point(12, 12);
            this.lblRecommended.Name = "lblRecommended";
            // 
            // lstModels
            // 
            this.lstModels.Columns.AddRange(new ColumnHeader[] { this.colModel, this.colDataType, this.colAIC, this.colBIC });
            this.lstModels.FullRowSelect = true;
            this.lstModels.Location = new Point(12, 36);
            this.lstModels.Name = "lstModels";
            this.lstModels.Size = new Size(360, 180);
            this.lstModels.TabIndex = 0;
            this.lstModels.View = View.Details;
            this.colModel.Text = "Model";
            this.colModel.Width = 90;
            this.colDataType.Text = "Data Type";
            this.colDataType.Width = 90;
            this.colAIC.Text = "AIC";
            this.colAIC.TextAlign = HorizontalAlignment.Right;
            this.colAIC.Width = 80;
            this.colBIC.Text = "BIC";
            this.colBIC.TextAlign = HorizontalAlignment.Right;
            this.colBIC.Width = 80;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new Point(12, 226);
            this.lblNote.Name = "lblNote";
            this.lblNote.Text = "Lower AIC and BIC values indicate a better model fit.";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(297, 246);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // frmRecomendModel
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new Size(384, 281);
            this.Controls.Add(this.lblRecommended);
            this.Controls.Add(this.lstModels);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.cmdOK);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecomendModel";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Recommend Model";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
