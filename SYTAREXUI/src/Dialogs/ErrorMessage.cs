/*
 * Shows a modal dialog for an unexpected exception and can turn it into an HTML error report sent
 * to the support address. ShowException stores the exception in a static field, fills in the
 * message and details text, and opens the form collapsed. The Details button switches the form
 * between its collapsed and expanded heights. Sending goes through EMailSupport, which builds the
 * report from the user's contact details, the steps, the details text and operating system
 * properties, copies it to the clipboard and posts it through EmailService. The Close button sends
 * the same report without asking when a per-user registry flag is set and no debugger is attached.
 */
using SYTAREX.Services;
using SYTAREX.UI.HTML;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using Microsoft.Win32;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

namespace SYTAREX.UI.Dialogs
{
    public class ErrorMessage : Form
    {
        /// <summary>
        /// Registry key holding the auto-send flag and the stored name, email and phone that
        /// cmdOK_Click reads. Registry.GetValue returns null when the key itself is absent.
        /// </summary>
        const string rootKey = @"HKEY_CURRENT_USER\Software\Error\";
        const string SUPPORT_EMAIL = @"support@vendor.example";
        const int WIDTH = 600;

        /// <summary>
        /// Shared by every instance. EMailSupport and the copy and email buttons dereference it, so
        /// ShowException must set it before the form is shown.
        /// </summary>
        public static Exception LastException;

        public enum SendErrorBy
        {
            Outlook,
            SMTP,
        }
        /// <summary>
        /// Chooses which branch cmdEMail_Click takes; it starts as SMTP.
        /// </summary>
        private SendErrorBy SendErrorTransport = SendErrorBy.SMTP;
        /// <summary>
        /// Recipient for both the mail draft and EmailService. ShowException replaces it with its
        /// SupportEMail argument.
        /// </summary>
        private string _strSupportEMail = @"support@vendor.example";

        private System.ComponentModel.IContainer components = null;
        private PictureBox img;
        private Label lblMessage;
        private Button cmdDetails;
        private TextBox txtDetails;
        private Button cmdEMail;
        private Button cmdOK;
        private Label lblMessage2;
        private Button cmdCopyException;
        private SuperTooltip tips;
        private PictureBox progress;

        /// <summary>
        /// Gives the stored exception's message and stack trace on two lines, or an empty string
        /// when nothing has been stored.
        /// </summary>
        public static string LastExceptionText
        {
            get
            {
                if (LastException == null) return "";
                return $"{LastException.Message}\n{LastException.StackTrace}";
            }
        }

        public ErrorMessage()
        {
            InitializeComponent();
            // Collapses the form to its compact height before it is first shown, so only the
            // message and buttons are visible.
            HideDetails();


            this.Text = $@"{sytarexRegistry.ProductName} Error";
        }

        
        public static void ShowException(Exception exception, string Details = "", string SupportEMail = SUPPORT_EMAIL)
        {
            // Store away the exception
            LastException = exception;

            // Format the details nicley
            Details = Details.Replace("\r\n\r\n\r\n", "\r\n\r\n");
            // Each pass turns three consecutive CRLFs into two, so a second pass tightens longer
            // runs. Four line breaks become three after the first pass and two after this one.
            Details = Details.Replace("\r\n\r\n\r\n", "\r\n\r\n");

            // Create the error form
            using (ErrorMessage f = new ErrorMessage())
            {

                // The copy-type button is shown only while a debugger is attached.
                f.cmdCopyException.Visible = Debugger.IsAttached;
                f._strSupportEMail = SupportEMail;
                f.lblMessage.Text = $"An unhandled exception has occured.  {sytarexRegistry.ProductName} will attempt to continue. \n\n{exception.Message}";

                // Extra details follow the stack trace after three line breaks. With empty details
                // the text box holds the stack trace alone.
                if (Details.Length > 0)
                    f.txtDetails.Text = $"{exception.StackTrace}\r\n\r\n\r\n{Details}";
                else
                    f.txtDetails.Text = exception.StackTrace;

                f.HideDetails();

                // Show The Dialog
                f.ShowDialog();
            }
        }

        private void ShowDetails()
        {
            txtDetails.Visible = true;
            // Fixed expanded height of 512; the anchored text box stretches to fill it.
            Size = new Size(WIDTH, 512);
        }

        private void HideDetails()
        {
            txtDetails.Visible = false;
            // Makes the client area end 6 pixels below the text box top. txtDetails.Top is 150, so
            // the client height is 156, plus the frame and title bar height found as Height minus
            // ClientRectangle.Height. The buttons end at 144, so they stay visible.
            Size = new Size(WIDTH, txtDetails.Top + (Height - ClientRectangle.Height) + 6);
        }

        private void cmdDetails_Click(object sender, EventArgs e)
        {
            if (txtDetails.Visible) HideDetails(); else ShowDetails();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // If the email is enabled, send it.
            if (!Debugger.IsAttached && SafeDataCaster.ToBool(Microsoft.Win32.Registry.GetValue(rootKey, "ErrorAutoSend", false), false))
            {
                try
                {
                    // The stored contact values default to empty strings, while a missing key or a
                    // non-string value arrives as null. Steps are empty, so the report lists one
                    // blank step. Any failure shows a message, and the form still closes.
                    EMailSupport("", Microsoft.Win32.Registry.GetValue(rootKey, "ErrorUserName", "") as string,
                                     Microsoft.Win32.Registry.GetValue(rootKey, "ErrorUserEMail", "") as string,
                                     Microsoft.Win32.Registry.GetValue(rootKey, "ErrorUserPhone", "") as string);
                }
                catch
                {
                    MessageBox.Show("Unable to send email to support");
                }
            }

            Close();
        }

        private void cmdEMail_Click(object sender, EventArgs e)
        {

            // The mail-draft branch opens a prefilled message and leaves the dialog open. The SMTP
            // branch first asks the user for contact details and steps.
            switch (SendErrorTransport)
            {
                case SendErrorBy.Outlook:

                    OutlookHelper.NewEMail(_strSupportEMail,
                       $"{sytarexRegistry.ProductName} Support",
                       $"Please provide a list of steps that the support team could use to reproduce this error:\n\n\n{LastException.Message}\n\n{txtDetails.Text}");

                    break;

                case SendErrorBy.SMTP:

                    using (ErrorUserInput u = new ErrorUserInput())
                    {
                        // Whether the user confirms or cancels the input dialog, this dialog
                        // closes afterwards.
                        if (u.ShowDialog() == DialogResult.OK)
                        {
                            // Hide the Details
                            HideDetails();

                            lblMessage.Text = "Sending error details to support...\r\n\r\nThank you for helping us to improve our software!";
                            lblMessage2.Visible = false;
                            // Sets the client height to img.Top plus img.Bottom, 12 + 60 = 72
                            // pixels: an equal 12-pixel margin above and below the icon, plus the
                            // window frame.
                            Height = img.Top + img.Bottom + Height - ClientSize.Height;


                            // Call Email Support
                            try
                            {
                                // Any exception from the send is handled here and shows a
                                // message.
                                EMailSupport(u.txtSteps.Text, u.txtName.Text, u.txtEMail.Text, u.txtPhone.Text);
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Unable to send email to support");
                            }

                        }

                        // Close the window
                        Close();
                    }
                    break;

            }
        }

        /// <summary>
        /// Builds the report and sends it on the UI thread, so the buttons are disabled first to
        /// block a second send or a close while it runs.
        /// </summary>
        private void EMailSupport(string Steps = "", string UserName = "", string UserEMail = "", string UserPhone = "")
        {
            // Show status
            lblMessage.Text = "Sending error details to support...\r\n\r\nThank you for helping us to improve our software!";
            lblMessage2.Visible = false;
            Height = img.Top + img.Bottom + Height - ClientSize.Height;

            cmdOK.Enabled = false;
            cmdEMail.Enabled = false;
            cmdDetails.Enabled = false;
            progress.Visible = true;
            // Invalidate followed by Update repaints at once, before the blocking work below holds
            // up the message loop, so the status text and progress image appear.
            Invalidate();
            Update();


            // Build An HTML Document
            HTMLBuilder h = new HTMLBuilder();
            h.HTMLStart("Error Report", true);
            h.P("", "<font size=\"3\" color=\"#000080\"><b>{0} {1}</b></font><br/>", sytarexRegistry.ProductName, sytarexRegistry.ProductVersion);
            // From Information
            h.P("", "<br><font size=\"3\" color=\"#000080\"><b>From:</b></font>");
            h.Table();
            h.TableRow(); h.TableCell("align=\"right\" ", "<font size=\"2\" color=\"#505050\">Name : </font>"); h.TableCell("", "<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserName); h.TableRow_();
            h.TableRow(); h.TableCell("align=\"right\" ", "<font size=\"2\" color=\"#505050\">eMail : </font>"); h.TableCell("", "<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserEMail); h.TableRow_();
            h.TableRow(); h.TableCell("align=\"right\" ", "<font size=\"2\" color=\"#505050\">Phone : </font>"); h.TableCell("", "<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", UserPhone); h.TableRow_();
            h.Table_();

            // Error Information
            h.P("", "<br><font size=\"3\" color=\"#000080\"><b>Error:</b></font>");
            h.P("", "<font color=\"#505050\"><b>{0}</b> - {1}</font>", LastException.GetType(), LastException.Message);

            // Steps to Reproduce
            h.P("", "<br><font size=\"3\" color=\"#000080\"><b>Steps to reproduce:</b></font>");
            h.ListOrdered();
            // Splits on '\n' only, so steps typed in a multiline box keep a trailing '\r'. Empty
            // Steps yields one empty list item.
            foreach (string str in Steps.Split('\n'))
                h.ListItem("<font color=\"#505050\">{0}</font>", str);
            h.ListOrdered_();

            // Extra Details.
            string strDetails = this.txtDetails.Text.Replace("\n", "<br>");
            // Newlines have become <br>, and the known section headings in the details text get
            // the same heading style as the report's own headings.
            strDetails = strDetails.Replace("Connection:", "<font size=\"3\" color=\"#000080\"><b>Connection:</b></font>");
            strDetails = strDetails.Replace("User Info:", "<font size=\"3\" color=\"#000080\"><b>User Info:</b></font>");
            strDetails = strDetails.Replace("Diagnostics Log:", "<font size=\"3\" color=\"#000080\"><b>Diagnostics Log:</b></font>");
            h.P("", "<br><font size=\"3\" color=\"#000080\"><b>Error Details:</b></font>");
            h.P("", "<font color=\"#505050\">{0}</font>", strDetails);


            // Source Information
            try
            {
                // Any failure outside the inner catch, such as creating the WMI class, is caught
                // by the empty outer catch, and the report goes out without a complete source
                // section.
                h.P(@"<font size=""3"" color=""#000080""><b>Source Info:</b></font>");
                ManagementClass osClassObject = new ManagementClass("Win32_OperatingSystem");

                h.Table();
                try
                {
                    h.TableRow();
                    h.TableCell("align=\"right\" ", "<font size=\"2\" color=\"#505050\">UserName : </font>");
                    h.TableCell("", "<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", System.Environment.UserName);
                    h.TableRow_();
                    // Every property of every Win32_OperatingSystem instance becomes a name/value
                    // row after the user name row.
                    foreach (ManagementObject managementObject in osClassObject.GetInstances())
                    {
                        foreach (PropertyData prop in (managementObject as ManagementObject).Properties)
                        {
                            h.TableRow();
                            h.TableCell("align=\"right\" ", "<font size=\"2\" color=\"#505050\">{0} : </font>", prop.Name);
                            h.TableCell("", "<font size=\"2\" color=\"#505050\"><b>{0}</b></font>", prop.Value);
                            h.TableRow_();
                        }
                    };
                }
                catch (Exception oe)
                {
                    // A failure while enumerating writes one row with the exception type and
                    // message, and the table is still closed below.
                    h.TableRow();
                    h.TableCell("colspan=\"2\"", @"Unable to output Instance Properties: {0} - {1}</font>", oe.GetType(), oe.Message);
                    h.TableRow_();
                }

                h.Table_();
            }
            catch {}

            // The report is placed on the clipboard before the send, so it is there even when the
            // send below throws.
            Clipboard.SetText(h.GetHTML());

            // Internet Email
            EmailService v = new EmailService("https://vendor.example/Software/EmailService.asp", "https://mail.vendor.example/EmailService.asp");
            // The support address fills both of the first two arguments. Exceptions from the
            // service propagate to the caller, which decides what message is shown.
            v.Send(_strSupportEMail, _strSupportEMail, $"{sytarexRegistry.ProductName} Support", h.GetHTML(), true);

        }

        private void cmdCopyException_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // Copies only the full type name, not the message or stack trace, and throws if
            // LastException was never set.
            Clipboard.SetText(LastException.GetType().FullName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The buttons sit at y 121 and the details box at y 150, the positions
        /// HideDetails uses to cut the form off. lblMessage's text is overwritten by ShowException
        /// and EMailSupport.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMessage));
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.tips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.cmdCopyException = new System.Windows.Forms.Button();
            this.cmdEMail = new System.Windows.Forms.Button();
            this.cmdDetails = new System.Windows.Forms.Button();
            this.img = new System.Windows.Forms.PictureBox();
            this.progress = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.img)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(66, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(485, 72);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "The teardown is complete with a few more interesting bits of information. First, the battery is very easy to remove (and thus, replace) after removing the two screws.";
            this.tips.SetToolTipImage(this.lblMessage, null);
            // 
            // txtDetails
            // 
            this.txtDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDetails.BackColor = System.Drawing.Color.White;
            this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDetails.Location = new System.Drawing.Point(12, 150);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetails.Size = new System.Drawing.Size(588, 322);
            this.txtDetails.TabIndex = 4;
            this.tips.SetToolTipImage(this.txtDetails, null);
            this.txtDetails.Visible = false;
            // 
            // cmdOK
            // 
            this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdOK.Location = new System.Drawing.Point(90, 121);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "Close";
            this.tips.SetToolTipImage(this.cmdOK, null);
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblMessage2
            // 
            this.lblMessage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage2.Location = new System.Drawing.Point(66, 84);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(534, 29);
            this.lblMessage2.TabIndex = 1;
            this.lblMessage2.Text = "Sending error reports help the development team identify and resolve problems. \r\nPlease help us improve our software.";
            this.tips.SetToolTipImage(this.lblMessage2, null);
            // 
            // tips
            // 
            this.tips.InitialDelay = 1000;
            this.tips.ShowDelay = 10000;
            // 
            // cmdCopyException
            // 
            this.cmdCopyException.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCopyException.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCopyException.Image = SYTAREX.UI.Properties.Resources.EditCopy;
            this.cmdCopyException.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCopyException.Location = new System.Drawing.Point(409, 121);
            this.cmdCopyException.Name = "cmdCopyException";
            this.cmdCopyException.Size = new System.Drawing.Size(25, 23);
            this.cmdCopyException.TabIndex = 0;
            this.cmdCopyException.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tips.SetToolTip(this.cmdCopyException, "Copy Exception\nCopy the exception type information into the clipboard.");
            this.tips.SetToolTipImage(this.cmdCopyException, null);
            this.cmdCopyException.UseVisualStyleBackColor = true;
            this.cmdCopyException.Click += new System.EventHandler(this.cmdCopyException_Click);
            // 
            // cmdEMail
            // 
            this.cmdEMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEMail.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdEMail.Image = SYTAREX.UI.Properties.Resources.eMail;
            this.cmdEMail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdEMail.Location = new System.Drawing.Point(440, 121);
            this.cmdEMail.Name = "cmdEMail";
            this.cmdEMail.Size = new System.Drawing.Size(160, 23);
            this.cmdEMail.TabIndex = 0;
            this.cmdEMail.Text = "Send Error to Support ";
            this.cmdEMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tips.SetToolTipImage(this.cmdEMail, null);
            this.cmdEMail.UseVisualStyleBackColor = true;
            this.cmdEMail.Click += new System.EventHandler(this.cmdEMail_Click);
            // 
            // cmdDetails
            // 
            this.cmdDetails.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDetails.Image = SYTAREX.UI.Properties.Resources.ArrowDown;
            this.cmdDetails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdDetails.Location = new System.Drawing.Point(12, 121);
            this.cmdDetails.Name = "cmdDetails";
            this.cmdDetails.Size = new System.Drawing.Size(72, 23);
            this.cmdDetails.TabIndex = 1;
            this.cmdDetails.Text = "Details ";
            this.cmdDetails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tips.SetToolTipImage(this.cmdDetails, null);
            this.cmdDetails.UseVisualStyleBackColor = true;
            this.cmdDetails.Click += new System.EventHandler(this.cmdDetails_Click);
            // 
            // img
            // 
            this.img.Image = ((System.Drawing.Image)(resources.GetObject("img.Image")));
            this.img.Location = new System.Drawing.Point(12, 12);
            this.img.Name = "img";
            this.img.Size = new System.Drawing.Size(48, 48);
            this.img.TabIndex = 0;
            this.img.TabStop = false;
            this.tips.SetToolTipImage(this.img, null);
            // 
            // progress
            // 
            this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progress.Image = SYTAREX.UI.Properties.Resources.animatedCircle;
            this.progress.Location = new System.Drawing.Point(552, 12);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(48, 48);
            this.progress.TabIndex = 6;
            this.progress.TabStop = false;
            this.progress.Visible = false;
            this.tips.SetToolTipImage(this.progress, null);
            // 
            // ErrorMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(612, 484);
            this.ControlBox = false;
            this.Controls.Add(this.progress);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.cmdCopyException);
            this.Controls.Add(this.cmdEMail);
            this.Controls.Add(this.cmdDetails);
            this.Controls.Add(this.lblMessage2);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.img);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ErrorMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error";
            this.tips.SetToolTipImage(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.img)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
