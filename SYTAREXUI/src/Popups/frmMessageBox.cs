/*
 * Modal message dialog: it localizes its controls on creation, grows to fit the wrapped message,
 * and each button stores its DialogResult and hides the form so ShowDialog returns that value.
 */
using System;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    public partial class frmMessageBox : Form
    {
        public frmMessageBox()
        {
            InitializeComponent();
            Services.StaticLocalization.LocalizeControls(this, tooltip);
        }
        private const int PAD = 12;

        private void frmMessageBox_Layout(object sender, LayoutEventArgs e)
        {
            // Height minus ClientSize.Height is the border and caption size, so the client area
            // becomes button plus label plus 48. For example, 26 + 16 + 48 = 90.
            Height = Height - ClientSize.Height + cmdOK.Height + lblMessage.Height + 48;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void cmdNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Hide();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }
    }
}
