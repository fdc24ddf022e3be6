/*
 * The dialog of sytarexWebUpdate: it says whether a newer version is out and shows its release
 * notes; OK on an available update downloads DownloadURL to DownloadFileName before closing.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace SYTAREX.UI.WebUpdate
{
    public class frmWebUpdate : Form
    {
        public PictureBox AppIcon = new PictureBox { Location = new Point(12, 12), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.CenterImage };
        public new string ProductName = "";
        public string DownloadURL = "";
        public string DownloadFileName = "";

        private Label lblMessage = new Label { Location = new Point(72, 12), Size = new Size(396, 48), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private WebBrowser browser = new WebBrowser { Location = new Point(12, 72), Size = new Size(456, 238), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
        private Button cmdOK = new Button { Text = "OK", Location = new Point(312, 322), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 322), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Visible = false };
        private bool _blnUpdateAvailable;

        public frmWebUpdate()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 357);
            Controls.AddRange(new Control[] { AppIcon, lblMessage, browser, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            cmdOK.Click += cmdOK_Click;
            ClientSize = new Size(480, 107);
        }

        public void SetUpdateAvailable(string ReleaseHTML, string Message)
        {
            _blnUpdateAvailable = true;
            lblMessage.Text = Message.Length > 0 ? Message : $"A new version of {ProductName} is available.\r\nClick OK to download and install it.";
            browser.DocumentText = ReleaseHTML;
            browser.Visible = cmdCancel.Visible = true;
            ClientSize = new Size(480, 357);
        }

        public void SetNoUpdatesAvailable()
        {
            lblMessage.Text = $"You have the latest version of {ProductName}.";
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (_blnUpdateAvailable)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    using (WebClient client = new WebClient())
                        client.DownloadFile(DownloadURL, DownloadFileName);
                }
                catch (Exception ex)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show($"Unable to download the update:\n{ex.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
