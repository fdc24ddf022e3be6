using System;
using System.Diagnostics;
using System.Windows.Forms;

using ixreLor.WebReference;
using LicenseResources;

namespace ixreLor {
    public partial class frmRegister : System.Windows.Forms.Form {
        // Copy from calling function for access here
        public SoftLicense srvSoftLicense;

        // Go to next Frame to enter the Registration Phone Number
        private void bPhone_Click (object sender, EventArgs e) {
            // always force dialog with SerialNumber
            ixreLor.Activation.frmRegisterPhone entPhoneNumber = new ixreLor.Activation.frmRegisterPhone(srvSoftLicense);
            entPhoneNumber.SerialNumber = this.SerialNumber;
            DialogResult drResult = entPhoneNumber.ShowDialog(this);

            if (entPhoneNumber.DialogResult == DialogResult.OK) {
            // If dialog box was closed by a Registration we can stop editing
            this.DialogResult = DialogResult.OK;
            this.Hide();
            } else {
            // Restore Focus on Form
            this.Activate();
            // After a cancelled phone dialog, focus returns to the first name so the user can keep
            // editing.
            tbRegnameFirst.Focus();
            }
        }

        private void frmRegister_Load (object sender, EventArgs e) {
            // Load in Some Default sample User Contact Information
            // For debugging purposes only
            if (Debugger.IsAttached) {
            // Sample contact details are filled in only when a debugger is attached.
            tbRegnameFirst.Text = StringTable.ReadString(7124);
            tbRegnameLast.Text = StringTable.ReadString(7151);
            tbRegEmail.Text = StringTable.ReadString(7188);
            }
        }

        private void bSend_Click (object sender, EventArgs e) {

            // Format text to be emailed with end-user information
            string mailTemplate = StringTable.ReadString(7251);
            // Template placeholders: {0} serial number, {1} first name, {2} last name, {3} e-mail.
            string mailBody = string.Format(mailTemplate, tbSerialNumber.Text, tbRegnameFirst.Text, tbRegnameLast.Text, tbRegEmail.Text);


            // Send an email through the default mail client
            createoutlookEmailandsend(srvSoftLicense.SupportEMail, srvSoftLicense.ProductName + StringTable.ReadString(7356), mailBody);
            // Close the form
            bNoEmail_Click(sender, e);
        }

        private static void createoutlookEmailandsend ( string oaddress, string subj,  string bod ) {
            // Newlines become %0a so the mail client keeps the body's line breaks.
            string sendTo = string.Format("mailto:{0}?subject={1}&body={2}", oaddress, subj, bod.Replace("\n", "%0a"));

            Process p = new Process( );
            p.StartInfo.FileName = sendTo;
            // Shell execute is required so the mailto URI opens the default mail handler instead
            // of being run as a program.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.RedirectStandardOutput = false;
            p.Start( );
        }

        // If user registred over Internet
        private void bRegister_Click (object sender, EventArgs e) {
            try {
                // The finally block clears the wait cursor even when the service call throws.
                this.UseWaitCursor = true;
                ActivationService service = new ActivationService("");
                string retVal = service.RegisterSerialNumber(tbSerialNumber.Text, srvSoftLicense.ProductName, tbRegnameFirst.Text, tbRegnameLast.Text, tbRegEmail.Text, cbMailing.Checked);
                // An empty reply is replaced with stored text so the prefix test below has
                // something to read.
                if (retVal.Length == 0)
                    retVal = StringTable.ReadString(3627);

                // A reply shorter than four characters throws here, and the catch below shows that
                // exception's message instead of either result box.
                if (retVal.Substring(0, 4) == "SUCC") {
                    // On a SUCC reply the text after the four-character prefix is shown and the
                    // form stays open.
                    DialogResult result = MessageBox.Show(retVal.Substring(4) + StringTable.ReadString(3661), StringTable.ReadString(3720), MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
            DialogResult = DialogResult.OK;
            DialogResult result = MessageBox.Show(StringTable.ReadString(7383));
                    this.Hide();
                }
            } catch (Exception ex) {
                DialogResult result = MessageBox.Show(ex.Message);
            } finally {
                // Restore Cursor to normal mode
                this.UseWaitCursor = false;
            }
        }

        // With this don't try to register
        // Come back to it later
        private void bNoEmail_Click (object sender, EventArgs e) {
            // If dialog box was closed by a Registration we can stop editing
            DialogResult = DialogResult.OK;
            this.Hide();
        } }
}
