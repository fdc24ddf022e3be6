/*
 * A modal WinForms dialog activates the license held by a SoftLicense object. Each edit of the key
 * box re-runs IsValidLicense to enable or disable Activate. Activate stores the key with
 * SetSoftwareKey and closes the dialog with a result read at runtime. Send E-Mail builds a message
 * from the license's details and starts a process for it. The constructor must run
 * InitializeComponent before calling the text handler, because the handler reads the controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace ixreLor.Activation {
    using LicenseResources;
    /// <summary>
    /// License Activation by EMail
    /// </summary>
    public class frmActivateEMail : Form {
        public SoftLicense srvSoftLicense;
        private IContainer components;
        private TextBox txtActivationKey;
        private Label lblInfo;
        private Label lblKey;
        private Button btnCancel;
        private Button btnActivate;
        private Button btnSendEMail;

        public frmActivateEMail(SoftLicense SoftLicense) {
            // Assigned before any handler runs, since each handler reads or updates this license.
            this.srvSoftLicense = SoftLicense;
            InitializeComponent();
            // Sets the Activate button's starting state before the form is shown, so it starts
            // disabled unless the empty key already counts as valid.
            txtActivationKey_TextChanged(null,null);
        }

        private void txtActivationKey_TextChanged(object sender,EventArgs e) {
            // The key is upper-cased before checking, so lower-case typing is accepted; the
            // Activate click repeats the same check.
            this.btnActivate.Enabled = this.srvSoftLicense.IsValidLicense(this.txtActivationKey.Text.ToUpper());
        }

        private static void SendEMail(string address,string subject,string body) {
            // The address, subject and body fill placeholders 0, 1 and 2 of the template, and one
            // substring of the body is replaced before formatting.
            string url = string.Format(StringTable.ReadString(456),address,subject,body.Replace(StringTable.ReadString(519),StringTable.ReadString(522)));
            Process process = new Process();
            process.StartInfo.FileName = url;
            // With UseShellExecute false, the target must be a runnable file rather than a URL
            // handed to the shell.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = false;
            bool started = process.Start();
        }

        private void btnSendEMail_Click(object sender,EventArgs e) {
            string format = StringTable.ReadString(535);
            // Five license fields fill placeholders 0 to 4 in this order: serial number, owner
            // name, company, owner e-mail and software key.
            string body = string.Format(format,this.srvSoftLicense.SerialNumber,this.srvSoftLicense.OwnerName,this.srvSoftLicense.OwnerCompany,this.srvSoftLicense.OwnerEMail,this.srvSoftLicense.SoftwareKey);
            // Goes to the license's support address; the subject is the product name plus a fixed
            // suffix.
            SendEMail(this.srvSoftLicense.SupportEMail,this.srvSoftLicense.ProductName + StringTable.ReadString(705),body);
        }

        private void btnCancel_Click(object sender,EventArgs e) {
            // The form closes as soon as DialogResult is set to anything but None.
            this.DialogResult = (DialogResult)BlobReader.ReadInt32(452);
        }

        private void btnActivate_Click(object sender,EventArgs e) {
            // An invalid key does nothing here, so Enter on a bad key leaves the dialog open.
            if(this.srvSoftLicense.IsValidLicense(this.txtActivationKey.Text.ToUpper())) {
                // The key is passed as typed, not upper-cased, although it was checked
                // upper-cased.
                this.srvSoftLicense.SetSoftwareKey(txtActivationKey.Text);
                DialogResult result = MessageBox.Show(StringTable.ReadString(1));
                this.DialogResult = (DialogResult)BlobReader.ReadInt32(456);
                // Hide keeps the form object alive for a caller that reads its state after the
                // dialog returns.
                this.Hide();
            }
        }

        protected override void Dispose(bool disposing) {
            // components stays null unless something assigns it, so the null check guards the
            // call.
            if(disposing) {
                if(this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Esc triggers Cancel because Cancel is also the form's CancelButton, and with ControlBox
        /// false the title bar has no close box.
        /// </summary>
        private void InitializeComponent() {
            this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblKey = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnSendEMail = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtActivationKey
            // 
            this.txtActivationKey.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(460),FontStyle.Regular,GraphicsUnit.Pixel,((byte)(0)));
            this.txtActivationKey.Location = new System.Drawing.Point(96, 92);
            this.txtActivationKey.Name = StringTable.ReadString(77);
            this.txtActivationKey.Size = new System.Drawing.Size(300, 23);
            this.txtActivationKey.TabIndex = 0;
            this.txtActivationKey.TextChanged += this.txtActivationKey_TextChanged;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(500),FontStyle.Bold,GraphicsUnit.Pixel,((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.Navy;
            this.lblInfo.Location = new System.Drawing.Point(40, 32);
            this.lblInfo.Name = StringTable.ReadString(104);
            this.lblInfo.Size = new System.Drawing.Size(360, 40);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = StringTable.ReadString(117);
            // 
            // lblKey
            // 
            this.lblKey.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(536),FontStyle.Regular,GraphicsUnit.Pixel,((byte)(0)));
            this.lblKey.Location = new System.Drawing.Point(40, 80);
            this.lblKey.Name = StringTable.ReadString(140);
            this.lblKey.Size = new System.Drawing.Size(60, 40);
            this.lblKey.TabIndex = 4;
            this.lblKey.Text = StringTable.ReadString(744);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(576),FontStyle.Regular,GraphicsUnit.Pixel,((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(240, 132);
            this.btnCancel.Name = StringTable.ReadString(176);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = StringTable.ReadString(195);
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += this.btnCancel_Click;
            // 
            // btnActivate
            // 
            this.btnActivate.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(616),FontStyle.Regular,GraphicsUnit.Pixel,((byte)(0)));
            this.btnActivate.Location = new System.Drawing.Point(152, 132);
            this.btnActivate.Name = StringTable.ReadString(208);
            this.btnActivate.Size = new System.Drawing.Size(80, 23);
            this.btnActivate.TabIndex = 0;
            this.btnActivate.Text = StringTable.ReadString(231);
            this.btnActivate.UseVisualStyleBackColor = false;
            this.btnActivate.Click += this.btnActivate_Click;
            // 
            // btnSendEMail
            // 
            this.btnSendEMail.Font = new Font(StringTable.ReadString(64),BlobReader.ReadSingle(656),FontStyle.Regular,GraphicsUnit.Pixel,((byte)(0)));
            this.btnSendEMail.Location = new System.Drawing.Point(64, 132);
            this.btnSendEMail.Name = StringTable.ReadString(1132);
            this.btnSendEMail.Size = new System.Drawing.Size(80, 23);
            this.btnSendEMail.TabIndex = 5;
            this.btnSendEMail.Text = StringTable.ReadString(1157);
            this.btnSendEMail.UseVisualStyleBackColor = false;
            this.btnSendEMail.Click += this.btnSendEMail_Click;
            // 
            // frmActivateEMail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 170);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnSendEMail);
            this.Controls.Add(this.txtActivationKey);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblKey);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = StringTable.ReadString(1194);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.ReadString(1227);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
