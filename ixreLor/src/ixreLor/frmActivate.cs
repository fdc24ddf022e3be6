/*
 * Runs the activation dialog: it checks the key and owner data as the user types, then activates
 * online, or hands off to an e-mail or telephone dialog. The constructor stores the shared license
 * object, builds the controls and runs a first check. The key box and the three owner boxes all
 * route TextChanged through OnChanged to SetOnlineState, which colours the fields, refreshes the
 * code information and enables the activation buttons only for a valid serial number. Before any
 * activation path goes on, the typed data is copied back into the license object.
 */
using System;
using System.Web.Services.Protocols;
using LicenseResources;

namespace ixreLor
{
public partial class frmActivate : System.Windows.Forms.Form
{
    /// <summary>
    /// Shared license object; ReadAndUpdateData writes the box contents into it, and the child
    /// activation dialogs receive it.
    /// </summary>
    public SoftLicense srvSoftLicense;

    public frmActivate(SoftLicense SoftLicense)
    {
        srvSoftLicense = SoftLicense;
        // The controls must exist before the next two lines set the key text and evaluate it.
        InitializeComponent();
        txtActivationKey.Text = srvSoftLicense.SerialNumber;
        SetOnlineState();
    }

    #region [ Properties ]

    /// <summary>
    /// Writing this property changes the key box, whose TextChanged handler re-runs the whole
    /// validation.
    /// </summary>
    public string SerialNumber
    {
        get => txtActivationKey.Text;
        set => txtActivationKey.Text = value;
    }

    #endregion

    #region [ Form Events ]

    private void frmActivate_Load(object sender, EventArgs e)
    {
        Text = System.Windows.Forms.Application.ProductName + " aktivieren";
        // Each assignment raises TextChanged, so the owner fields are re-validated with the stored
        // values.
        txtOwnerName.Text = srvSoftLicense.OwnerName;
        txtOwnerCompany.Text = srvSoftLicense.OwnerCompany;
        txtOwnerMail.Text = srvSoftLicense.OwnerEMail;
    }

    /// <summary>
    /// Activated fires each time the form regains focus, not only on first display. DoEvents lets
    /// the cursor and the waiting text repaint before the configuration call blocks.
    /// </summary>
    private void frmActivate_Activated(object sender, EventArgs e)
    {
        this.UseWaitCursor = true;
        System.Windows.Forms.Application.DoEvents();
        lblCodeInfo.Text = "Suche online ... bitte warten";
        System.Windows.Forms.Application.DoEvents();
        try
        {
            TextHelpers.EnsureConfigured();
        }
        catch
        {
        }

        // Cleared here because SetOnlineState below rebuilds the code information from the key
        // box.
        lblCodeInfo.Text = "";
        this.UseWaitCursor = false;
        SetOnlineState();
    }

    #endregion

    #region [ User Input & Control Events ]

    /// <summary>
    /// Copies all four boxes into the license object; called before online success and before
    /// opening the e-mail or telephone dialog.
    /// </summary>
    private void ReadAndUpdateData()
    {
        srvSoftLicense.OwnerName = txtOwnerName.Text;
        srvSoftLicense.OwnerCompany = txtOwnerCompany.Text;
        srvSoftLicense.OwnerEMail = txtOwnerMail.Text;
        srvSoftLicense.SerialNumber = txtActivationKey.Text;
    }

    /// <summary>
    /// Recomputes field colours, the online button caption, the code information and the enabled
    /// state of the three activation buttons.
    /// </summary>
    private void SetOnlineState()
    {
        bool bDataRead = CheckUserInput();
        try
        {
            // Dashes are ignored when counting; "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY" has 29 characters
            // but 25 after stripping, so it is normalized.
            var sCode = txtActivationKey.Text.Replace("-", "").ToUpper();
            if (sCode.Length == 25)
            {
                lblCodeInfo.Text = TextHelpers.NormalizeCode(sCode);
            }
            else
            {
                lblCodeInfo.Text = "Sie haben nicht den vollständigen Schlüsselcode eingegeben.";
            }
        }
        catch
        {
            lblCodeInfo.Text = "Der Schlüsselcode ist ungültig.";
        }

        // An empty result from NormalizeCode gets a gray explanatory text instead. Online
        // activation later sends this box's text as the code.
        if (lblCodeInfo.Text.Length == 0)
        {
            lblCodeInfo.Text = "Der Schlüsselcode ist nur bei Abschluss eines Wartungsvertrages verfügbar.";
            lblCodeInfo.ForeColor = System.Drawing.Color.DarkGray;
        }
        else
        {
            lblCodeInfo.ForeColor = System.Drawing.Color.Black;
        }

        // Only the serial number gates these buttons; the owner-data result is not used here, so
        // online activation re-checks it on click.
        if (!srvSoftLicense.IsValidSerialNumber(txtActivationKey.Text.ToUpper()))
        {
            txtActivationKey.BackColor = System.Drawing.Color.Yellow;
            cmdActivateOnline.Enabled = false;
            cmdActivateTelephone.Enabled = false;
            cmdActivateEMail.Enabled = false;
            return;
        }

        txtActivationKey.BackColor = System.Drawing.Color.White;
        cmdActivateTelephone.Enabled = true;
        cmdActivateEMail.Enabled = true;
        cmdActivateOnline.Enabled = true;
    }

    private void OnChanged(object sender, EventArgs e)
    {
        SetOnlineState();
    }

    /// <summary>
    /// Marks an empty box yellow and returns false; any text, even spaces, counts as filled.
    /// </summary>
    private bool CheckTextBox(System.Windows.Forms.TextBox txt)
    {
        if (txt.Text.Length > 0)
        {
            txt.BackColor = System.Drawing.Color.White;
            return true;
        }

        txt.BackColor = System.Drawing.Color.Yellow;
        return false;
    }

    /// <summary>
    /// All owner fields must be filled and the e-mail valid; the online button says so.
    /// </summary>
    private bool CheckUserInput()
    {
        // The non-short-circuit & makes all three boxes get coloured even when the first one
        // already fails.
        bool bOK = CheckTextBox(txtOwnerName) & CheckTextBox(txtOwnerCompany) & CheckTextBox(txtOwnerMail);
        if (!IsValidEmail(txtOwnerMail.Text))
        {
            txtOwnerMail.BackColor = System.Drawing.Color.Yellow;
            bOK = false;
        }

        // On success the caption is taken from the hidden lblOnline label.
        cmdActivateOnline.Text = bOK ? lblOnline.Text : "Daten sind unvollständig";
        return bOK;
    }

    public static bool IsValidEmail(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
            return false;

        email = email.Trim();

        if (System.Text.RegularExpressions.Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                System.Text.RegularExpressions.RegexOptions.CultureInvariant
                | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
        {
            var pattern =
                @"^[^@\s]+@(?=.{1,253}$)(?:(?:[A-Za-z0-9](?:[A-Za-z0-9-]{0,61}[A-Za-z0-9])?\.)+[A-Za-z]{2,63})$";
            return System.Text.RegularExpressions.Regex.IsMatch(email, pattern,
                System.Text.RegularExpressions.RegexOptions.CultureInvariant
                | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        return false;
    }

    #endregion

    #region [ Dialog Control Events ]

    private void cmdActivateOnline_Click(object sender, EventArgs e)
    {
        if (!CheckUserInput())
        {
            var i = System.Windows.Forms.MessageBox.Show(this,
                "Sie müssen alle Felder der Benutzerdaten richtig ausfüllen.", "Daten sind unvollständig",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
        else
        {
            try
            {
                UseWaitCursor = true;
                var srvActivate = new WebReference.ActivationService(srvSoftLicense.ServerUrl);
                var sResult = srvActivate.ActivateSoftwareKey(lblCodeInfo.Text, srvSoftLicense.ProductName,
                    txtOwnerName.Text, txtOwnerCompany.Text, txtOwnerMail.Text, chkTrialVersion.Checked);
                if (sResult.Length == 0)
                    sResult = "ERROR_Connecting_Server";
                // An "ERROR" prefix marks failure; Substring(6) drops the prefix and its
                // separator, so "ERROR_Connecting_Server" shows "Connecting_Server".
                if (sResult.Substring(0, 5) == "ERROR")
                {
                    var res = System.Windows.Forms.MessageBox.Show(sResult.Substring(6) + "\r\n" + "\r\n",
                        "Registrierung konnte nicht erfolgen", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The data is stored and the returned key is saved before DialogResult is set
                    // to OK and the dialog hides.
                    ReadAndUpdateData();
                    srvSoftLicense.SetSoftwareKey(sResult);
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    var i = System.Windows.Forms.MessageBox.Show(
                        "Ihr Programm wurde erfolgreich registriert. " + "\r\n" +
                        "Bitte starten Sie das Programm neu.");
                    var user = new SettingsStore();
                    user.SetDetails(txtOwnerName.Text, txtOwnerCompany.Text, txtOwnerMail.Text);
                    Hide();
                }
            }
            catch (Exception ex)
            {
                var z = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                UseWaitCursor = false;
            }
        }
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
        Hide();
    }

    private void cmdActivateEMail_Click(object sender, EventArgs e)
    {
        // The data is copied first so that the child dialog works with the current input; only its
        // OK result closes this dialog.
        ReadAndUpdateData();
        var form = new ixreLor.Activation.frmActivateEMail(srvSoftLicense);
        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Hide();
        }
    }

    private void cmdActivateTelephone_Click(object sender, EventArgs e)
    {
        ReadAndUpdateData();
        var form = new ixreLor.Activation.frmActivatePhone(srvSoftLicense);
        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Hide();
        }
    }

    private void cmdTrial_Click(object sender, EventArgs e)
    {
        // Retry signals the caller that the user chose to test instead of activating.
        DialogResult = System.Windows.Forms.DialogResult.Retry;
    }

    #endregion
}
}
