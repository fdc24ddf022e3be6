/*
 * Asks for the user's name, email and phone and the steps that led to the error, for the report
 * ErrorMessage sends. The contact details are kept under the key ErrorMessage reads them from.
 */
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Dialogs
{
    public class ErrorUserInput : Form
    {
        const string rootKey = @"HKEY_CURRENT_USER\Software\Error\";

        public TextBox txtName;
        public TextBox txtEMail;
        public TextBox txtPhone;
        public TextBox txtSteps;

        public ErrorUserInput()
        {
            Text = "Send Error to Support";
            Font = new Font("Tahoma", 8F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 330);

            txtName = AddField("Name :", 12, "ErrorUserName");
            txtEMail = AddField("eMail :", 40, "ErrorUserEMail");
            txtPhone = AddField("Phone :", 68, "ErrorUserPhone");
            Controls.Add(new Label { Text = "Steps to reproduce the error:", Location = new Point(12, 100), AutoSize = true });
            txtSteps = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 120), Size = new Size(376, 160) };
            Controls.Add(txtSteps);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 295) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(313, 295) };
            ok.Click += (s, e) =>
            {
                Registry.SetValue(rootKey, "ErrorUserName", txtName.Text);
                Registry.SetValue(rootKey, "ErrorUserEMail", txtEMail.Text);
                Registry.SetValue(rootKey, "ErrorUserPhone", txtPhone.Text);
            };
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private TextBox AddField(string caption, int top, string valueName)
        {
            TextBox box = new TextBox { Location = new Point(80, top), Width = 308, Text = Registry.GetValue(rootKey, valueName, "") as string ?? "" };
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            Controls.Add(box);
            return box;
        }
    }
}
