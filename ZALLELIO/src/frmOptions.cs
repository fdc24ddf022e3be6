using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.Services;

namespace ZALLELIO
{
    /// <summary>
    /// Tools > Options: the AutoLoad setting Program.Main reads to open the last workspace at start.
    /// OK saves it; Cancel leaves it as it was.
    /// </summary>
    public class frmOptions : Form
    {
        private CheckBox chkAutoLoad;
        private Button cmdOK;
        private Button cmdCancel;

        public frmOptions()
        {
            InitializeComponent();
            chkAutoLoad.Checked = sytarexRegistry.AppSetting.LoadBool("AutoLoad");
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            sytarexRegistry.AppSetting.SaveBool("AutoLoad", chkAutoLoad.Checked);
        }

        private void InitializeComponent()
        {
            this.chkAutoLoad = new CheckBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // chkAutoLoad
            // 
            this.chkAutoLoad.AutoSize = true;
            this.chkAutoLoad.Location = new Point(12, 15);
            this.chkAutoLoad.Name = "chkAutoLoad";
            this.chkAutoLoad.TabIndex = 0;
            this.chkAutoLoad.Text = "Open the last workspace at start";
            this.chkAutoLoad.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(116, 50);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(197, 50);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(284, 85);
            this.Controls.Add(this.chkAutoLoad);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
