/*
 * Shows an HTML fragment in a modal dialog by placing it into a template from resources and
 * loading the result into a browser control, with an OK button to dismiss it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Popups
{
    public class HTMLMessageBox : Form
    {
        private IContainer components;
        private WebBrowser Browser;
        private Button cmdOK;

        public HTMLMessageBox()
        {
            InitializeComponent();
        }

        public static void Show(String Caption, String HTML)
        {
            using (HTMLMessageBox MsgBox = new HTMLMessageBox())
            {
                MsgBox.Text = Caption;
                // Every "{{HTML}}" placeholder in the template is replaced with the fragment
                // exactly as given, without encoding.
                MsgBox.Browser.DocumentText = Resources.HTMLTemplate.Replace("{{HTML}}", HTML);
                // The using block disposes the form once ShowDialog returns.
                MsgBox.ShowDialog();
            }
        }

        public static void Show(IWin32Window owner, String Caption, String HTML)
        {
            using (HTMLMessageBox MsgBox = new HTMLMessageBox())
            {
                MsgBox.Text = Caption;
                MsgBox.Browser.DocumentText = Resources.HTMLTemplate.Replace("{{HTML}}", HTML);
                MsgBox.ShowDialog(owner);
            }
        }

        private void HTMLMessageBox_Resize(object sender, EventArgs e)
        {
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Hiding a modal form ends ShowDialog, so Show then returns and disposes the form.
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Browser = new WebBrowser();
            this.cmdOK = new Button();
            this.SuspendLayout();
            //
            // Browser
            //
            this.Browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Browser.Location = new Point(0, 0);
            this.Browser.MinimumSize = new Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.Size = new Size(509, 374);
            this.Browser.TabIndex = 0;
            //
            // cmdOK
            //
            this.cmdOK.Anchor = AnchorStyles.Bottom;
            this.cmdOK.Location = new Point(217, 380);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            //
            // HTMLMessageBox
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(509, 407);
            this.ControlBox = false;
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.Browser);
            this.Name = "HTMLMessageBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "HTMLMessageBox";
            this.Resize += new EventHandler(this.HTMLMessageBox_Resize);
            this.ResumeLayout(false);
        }
    }
}
