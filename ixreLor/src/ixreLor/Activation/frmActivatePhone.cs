using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixreLor.Activation {
    /// <summary>
    /// License Activation by Telephone: the user tells support the serial number and types in the
    /// key given back; only a key the license accepts can be stored.
    /// </summary>
    public class frmActivatePhone : Form {
        public SoftLicense srvSoftLicense;
        private TextBox txtActivationKey = new TextBox { Location = new Point(150, 50), Width = 240 };
        private Button btnActivate = new Button { Text = "Aktivieren", Location = new Point(230, 90) };
        private Button btnCancel = new Button { Text = "Abbrechen", Location = new Point(315, 90), DialogResult = DialogResult.Cancel };

        public frmActivatePhone(SoftLicense SoftLicense) {
            this.srvSoftLicense = SoftLicense;
            this.Text = "Aktivierung per Telefon";
            this.ClientSize = new Size(410, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] {
                new Label { Text = "Seriennummer:", Location = new Point(20, 20), AutoSize = true },
                new Label { Text = SoftLicense.SerialNumber, Location = new Point(130, 20), AutoSize = true },
                new Label { Text = "Aktivierungsschlüssel:", Location = new Point(20, 53), AutoSize = true },
                txtActivationKey, btnActivate, btnCancel });
            txtActivationKey.TextChanged += (s, e) => btnActivate.Enabled = srvSoftLicense.IsValidLicense(txtActivationKey.Text.ToUpper());
            btnActivate.Enabled = false;
            btnActivate.Click += btnActivate_Click;
        }

        private void btnActivate_Click(object sender, EventArgs e) {
            this.srvSoftLicense.SetSoftwareKey(txtActivationKey.Text.ToUpper());
            this.DialogResult = DialogResult.OK;
        }
    }
}
