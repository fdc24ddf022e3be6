using System.Drawing;
using System.Windows.Forms;

namespace ixreLor.Activation {
    /// <summary>
    /// Registration by Telephone: shows the serial number to tell support; OK when registered.
    /// </summary>
    public class frmRegisterPhone : Form {
        public SoftLicense srvSoftLicense;
        private TextBox tbSerialNumber = new TextBox { Location = new Point(130, 20), Width = 260, ReadOnly = true };

        public frmRegisterPhone(SoftLicense SoftLicense) {
            this.srvSoftLicense = SoftLicense;
            this.Text = "Registrierung per Telefon";
            this.ClientSize = new Size(410, 100);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            var btnOK = new Button { Text = "OK", Location = new Point(230, 60), DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Abbrechen", Location = new Point(315, 60), DialogResult = DialogResult.Cancel };
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] {
                new Label { Text = "Seriennummer:", Location = new Point(20, 23), AutoSize = true },
                tbSerialNumber, btnOK, btnCancel });
            SerialNumber = SoftLicense.SerialNumber;
        }

        public string SerialNumber {
            get { return tbSerialNumber.Text; }
            set { tbSerialNumber.Text = value; }
        }
    }
}
