/*
 * Builds, configures and shows an frmMessageBox, then returns the button result. The shorter
 * overloads fill in defaults and call the six-argument Show. That method sets the caption, message
 * and button texts, hides unused buttons and places the rest, chooses the icon and sizes the
 * label. It then shows the form modally and disposes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    public static class VerboseMessageBox
    {
        private const int PAD = 12;

        /// <summary>
        /// Shows OK and No without the extra cancel button.
        /// </summary>
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, string NoText)
        {
            return Show(Message, Caption, Icon, OKText, NoText, false);
        }

        /// <summary>
        /// A null NoText hides the No button, so only OK and optionally Cancel appear.
        /// </summary>
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, bool ShowCancel)
        {
            return Show(Message, Caption, Icon, OKText, null, ShowCancel);
        }

        /// <summary>
        /// A null caption makes the dialog use Application.ProductName, and no icon is shown.
        /// </summary>
        public static DialogResult Show(string Message, string OKText, string NoText, bool ShowCancel)
        {
            return Show(Message, null, MessageBoxIcon.None, OKText, NoText, ShowCancel);
        }

        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, string NoText, bool ShowCancel)
        {
            var dlg = new frmMessageBox();

            if (Caption != null)
            {
                dlg.Text = Caption;
            }
            else
            {
                dlg.Text = Application.ProductName;
            }

            dlg.lblMessage.Text = Message;

            if (OKText != null)
            {
                dlg.cmdOK.Text = OKText;
            }
            else
            {
                dlg.cmdOK.Text = "OK";
            }

            // When the No button is shown, Escape triggers it unless ShowCancel later makes
            // cmdCancel the cancel button.
            if (NoText != null)
            {
                dlg.cmdNo.Text = NoText;
                dlg.CancelButton = dlg.cmdNo;
            }
            else
            {
                dlg.cmdNo.Visible = false;
                dlg.cmdNo.Text = "";
            }

            // A lone OK is centered: 444 / 2 - 75 / 2 = 222 - 37 = 185. Otherwise it is
            // right-aligned: 444 - 75 - 12 = 357.
            if (NoText == null && !ShowCancel)
            {
                dlg.cmdOK.Left = dlg.ClientSize.Width / 2 - dlg.cmdOK.Width / 2;
            }
            else
            {
                dlg.cmdOK.Left = dlg.ClientSize.Width - dlg.cmdOK.Width - PAD;
            }

            if (ShowCancel)
            {
                dlg.cmdCancel.Visible = true;
                // Cancel sits 6 pixels left of OK. With the designer widths, 357 - 84 - 6 = 267.
                dlg.cmdCancel.Left = dlg.cmdOK.Left - dlg.cmdCancel.Width - 6;
                dlg.CancelButton = dlg.cmdCancel;
            }

            if (Icon == MessageBoxIcon.None)
            {
                dlg.imgIcon.Visible = false;
                dlg.lblMessage.Left = PAD;
            }
            else
            {
                // Hand, Stop, Warning and Information share values with Error, Exclamation and
                // Asterisk, so the branches below cover them. Any other value leaves no image, but
                // the label is still shifted.
                dlg.imgIcon.AutoSize = true;

                if (Icon == MessageBoxIcon.Question)
                {
                    dlg.imgIcon.Image = SystemIcons.Question.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Asterisk)
                {
                    dlg.imgIcon.Image = SystemIcons.Asterisk.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Error)
                {
                    dlg.imgIcon.Image = SystemIcons.Error.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Exclamation)
                {
                    dlg.imgIcon.Image = SystemIcons.Exclamation.ToBitmap();
                }

                dlg.lblMessage.Left = dlg.imgIcon.Right + PAD;
            }

            // Keeps a 24-pixel right margin. With no icon, 444 - 12 - 24 = 408.
            dlg.lblMessage.Width = dlg.ClientSize.Width - dlg.lblMessage.Left - 24;

            var result = dlg.ShowDialog((Form.ActiveForm));

            // The button handlers only hide the form, so it is disposed here after the result has
            // been read.
            if (dlg.imgIcon.Image != null) dlg.imgIcon.Image.Dispose();
            dlg.Dispose();

            return result;
        }
    }
}
