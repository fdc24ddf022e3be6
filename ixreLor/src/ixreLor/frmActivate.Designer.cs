namespace ixreLor
{
partial class frmActivate
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblDescription;
    private System.Windows.Forms.Label lblActivationKey;
    private System.Windows.Forms.TextBox txtActivationKey;
    private System.Windows.Forms.TextBox txtOwnerName;
    private System.Windows.Forms.Label lblOwnerName;
    private System.Windows.Forms.TextBox txtOwnerMail;
    private System.Windows.Forms.Label lblOwnerMail;
    private System.Windows.Forms.TextBox txtOwnerCompany;
    private System.Windows.Forms.Label lblOwnerCompany;
    private System.Windows.Forms.Button cmdActivateOnline;
    private System.Windows.Forms.Button cmdActivateTelephone;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.CheckBox chkTrialVersion;
    private System.Windows.Forms.Button cmdActivateEMail;
    private System.Windows.Forms.Label lblCodeInfoTitle;
    private System.Windows.Forms.TextBox lblCodeInfo;
    private System.Windows.Forms.Label lblOnline;
    public System.Windows.Forms.Button cmdTrial;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        lblDescription = new System.Windows.Forms.Label();
        lblActivationKey = new System.Windows.Forms.Label();
        txtActivationKey = new System.Windows.Forms.TextBox();
        txtOwnerName = new System.Windows.Forms.TextBox();
        lblOwnerName = new System.Windows.Forms.Label();
        txtOwnerMail = new System.Windows.Forms.TextBox();
        lblOwnerMail = new System.Windows.Forms.Label();
        txtOwnerCompany = new System.Windows.Forms.TextBox();
        lblOwnerCompany = new System.Windows.Forms.Label();
        cmdActivateOnline = new System.Windows.Forms.Button();
        cmdActivateTelephone = new System.Windows.Forms.Button();
        cmdCancel = new System.Windows.Forms.Button();
        chkTrialVersion = new System.Windows.Forms.CheckBox();
        cmdActivateEMail = new System.Windows.Forms.Button();
        lblCodeInfoTitle = new System.Windows.Forms.Label();
        lblCodeInfo = new System.Windows.Forms.TextBox();
        lblOnline = new System.Windows.Forms.Label();
        cmdTrial = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblDescription
        // 
        lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblDescription.Location = new System.Drawing.Point(12, 9);
        lblDescription.Name = "lblDescription";
        lblDescription.Size = new System.Drawing.Size(456, 40);
        lblDescription.TabIndex = 0;
        lblDescription.Text = "Bitte geben Sie Ihren Schlüsselcode und Ihre Benutzerdaten ein.";
        // 
        // lblActivationKey
        // 
        lblActivationKey.AutoSize = true;
        lblActivationKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblActivationKey.ForeColor = System.Drawing.Color.Navy;
        lblActivationKey.Location = new System.Drawing.Point(12, 60);
        lblActivationKey.Name = "lblActivationKey";
        lblActivationKey.Size = new System.Drawing.Size(95, 15);
        lblActivationKey.TabIndex = 1;
        lblActivationKey.Text = "Schlüsselcode:";
        // 
        // txtActivationKey
        // 
        txtActivationKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        txtActivationKey.Location = new System.Drawing.Point(140, 57);
        txtActivationKey.Name = "txtActivationKey";
        txtActivationKey.Size = new System.Drawing.Size(328, 21);
        txtActivationKey.TabIndex = 2;
        txtActivationKey.TextChanged += new System.EventHandler(OnChanged);
        // 
        // txtOwnerName
        // 
        txtOwnerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        txtOwnerName.Location = new System.Drawing.Point(140, 150);
        txtOwnerName.Name = "txtOwnerName";
        txtOwnerName.Size = new System.Drawing.Size(328, 21);
        txtOwnerName.TabIndex = 6;
        txtOwnerName.TextChanged += new System.EventHandler(OnChanged);
        // 
        // lblOwnerName
        // 
        lblOwnerName.AutoSize = true;
        lblOwnerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblOwnerName.ForeColor = System.Drawing.Color.Navy;
        lblOwnerName.Location = new System.Drawing.Point(12, 153);
        lblOwnerName.Name = "lblOwnerName";
        lblOwnerName.Size = new System.Drawing.Size(42, 15);
        lblOwnerName.TabIndex = 5;
        lblOwnerName.Text = "Name:";
        // 
        // txtOwnerMail
        // 
        txtOwnerMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        txtOwnerMail.Location = new System.Drawing.Point(140, 204);
        txtOwnerMail.Name = "txtOwnerMail";
        txtOwnerMail.Size = new System.Drawing.Size(328, 21);
        txtOwnerMail.TabIndex = 10;
        txtOwnerMail.TextChanged += new System.EventHandler(OnChanged);
        // 
        // lblOwnerMail
        // 
        lblOwnerMail.AutoSize = true;
        lblOwnerMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblOwnerMail.ForeColor = System.Drawing.Color.Navy;
        lblOwnerMail.Location = new System.Drawing.Point(12, 207);
        lblOwnerMail.Name = "lblOwnerMail";
        lblOwnerMail.Size = new System.Drawing.Size(48, 15);
        lblOwnerMail.TabIndex = 9;
        lblOwnerMail.Text = "E-Mail:";
        // 
        // txtOwnerCompany
        // 
        txtOwnerCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        txtOwnerCompany.Location = new System.Drawing.Point(140, 177);
        txtOwnerCompany.Name = "txtOwnerCompany";
        txtOwnerCompany.Size = new System.Drawing.Size(328, 21);
        txtOwnerCompany.TabIndex = 8;
        txtOwnerCompany.TextChanged += new System.EventHandler(OnChanged);
        // 
        // lblOwnerCompany
        // 
        lblOwnerCompany.AutoSize = true;
        lblOwnerCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblOwnerCompany.ForeColor = System.Drawing.Color.Navy;
        lblOwnerCompany.Location = new System.Drawing.Point(12, 180);
        lblOwnerCompany.Name = "lblOwnerCompany";
        lblOwnerCompany.Size = new System.Drawing.Size(42, 15);
        lblOwnerCompany.TabIndex = 7;
        lblOwnerCompany.Text = "Firma:";
        // 
        // cmdActivateOnline
        // 
        cmdActivateOnline.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cmdActivateOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        cmdActivateOnline.Location = new System.Drawing.Point(12, 330);
        cmdActivateOnline.Name = "cmdActivateOnline";
        cmdActivateOnline.Size = new System.Drawing.Size(110, 28);
        cmdActivateOnline.TabIndex = 12;
        cmdActivateOnline.Text = "Daten sind unvollständig";
        cmdActivateOnline.UseVisualStyleBackColor = true;
        cmdActivateOnline.Click += new System.EventHandler(cmdActivateOnline_Click);
        // 
        // cmdActivateTelephone
        // 
        cmdActivateTelephone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cmdActivateTelephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        cmdActivateTelephone.Location = new System.Drawing.Point(244, 330);
        cmdActivateTelephone.Name = "cmdActivateTelephone";
        cmdActivateTelephone.Size = new System.Drawing.Size(110, 28);
        cmdActivateTelephone.TabIndex = 14;
        cmdActivateTelephone.Text = "Per Telefon";
        cmdActivateTelephone.UseVisualStyleBackColor = true;
        cmdActivateTelephone.Click += new System.EventHandler(cmdActivateTelephone_Click);
        // 
        // cmdCancel
        // 
        cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        cmdCancel.Location = new System.Drawing.Point(360, 330);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(110, 28);
        cmdCancel.TabIndex = 15;
        cmdCancel.Text = "Abbrechen";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // chkTrialVersion
        // 
        chkTrialVersion.AutoSize = true;
        chkTrialVersion.Checked = true;
        chkTrialVersion.CheckState = System.Windows.Forms.CheckState.Checked;
        chkTrialVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        chkTrialVersion.Location = new System.Drawing.Point(140, 235);
        chkTrialVersion.Name = "chkTrialVersion";
        chkTrialVersion.Size = new System.Drawing.Size(200, 19);
        chkTrialVersion.TabIndex = 11;
        chkTrialVersion.Text = "Testversion";
        chkTrialVersion.UseVisualStyleBackColor = true;
        // 
        // cmdActivateEMail
        // 
        cmdActivateEMail.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cmdActivateEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        cmdActivateEMail.Location = new System.Drawing.Point(128, 330);
        cmdActivateEMail.Name = "cmdActivateEMail";
        cmdActivateEMail.Size = new System.Drawing.Size(110, 28);
        cmdActivateEMail.TabIndex = 13;
        cmdActivateEMail.Text = "Per E-Mail";
        cmdActivateEMail.UseVisualStyleBackColor = true;
        cmdActivateEMail.Click += new System.EventHandler(cmdActivateEMail_Click);
        // 
        // lblCodeInfoTitle
        // 
        lblCodeInfoTitle.AutoSize = true;
        lblCodeInfoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblCodeInfoTitle.Location = new System.Drawing.Point(12, 90);
        lblCodeInfoTitle.Name = "lblCodeInfoTitle";
        lblCodeInfoTitle.Size = new System.Drawing.Size(75, 15);
        lblCodeInfoTitle.TabIndex = 3;
        lblCodeInfoTitle.Text = "Information:";
        // 
        // lblCodeInfo
        // 
        lblCodeInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblCodeInfo.Location = new System.Drawing.Point(140, 87);
        lblCodeInfo.Name = "lblCodeInfo";
        lblCodeInfo.ReadOnly = true;
        lblCodeInfo.Size = new System.Drawing.Size(328, 21);
        lblCodeInfo.TabIndex = 4;
        // 
        // lblOnline
        // 
        lblOnline.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        lblOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        lblOnline.ForeColor = System.Drawing.Color.Gray;
        lblOnline.Location = new System.Drawing.Point(12, 300);
        lblOnline.Name = "lblOnline";
        lblOnline.Size = new System.Drawing.Size(456, 20);
        lblOnline.TabIndex = 17;
        lblOnline.Text = "Online";
        lblOnline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        lblOnline.Visible = false;
        // 
        // cmdTrial
        // 
        cmdTrial.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        cmdTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        cmdTrial.Location = new System.Drawing.Point(12, 265);
        cmdTrial.Name = "cmdTrial";
        cmdTrial.Size = new System.Drawing.Size(110, 28);
        cmdTrial.TabIndex = 16;
        cmdTrial.Text = "Testen";
        cmdTrial.UseVisualStyleBackColor = true;
        cmdTrial.Click += new System.EventHandler(cmdTrial_Click);
        // 
        // frmActivate
        // 
        AcceptButton = cmdActivateOnline;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(480, 370);
        this.Controls.Add(cmdTrial);
        this.Controls.Add(cmdActivateEMail);
        this.Controls.Add(chkTrialVersion);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdActivateTelephone);
        this.Controls.Add(cmdActivateOnline);
        this.Controls.Add(txtOwnerMail);
        this.Controls.Add(lblOwnerMail);
        this.Controls.Add(txtOwnerCompany);
        this.Controls.Add(lblOwnerCompany);
        this.Controls.Add(txtOwnerName);
        this.Controls.Add(lblOwnerName);
        this.Controls.Add(txtActivationKey);
        this.Controls.Add(lblActivationKey);
        this.Controls.Add(lblDescription);
        this.Controls.Add(lblCodeInfo);
        this.Controls.Add(lblCodeInfoTitle);
        this.Controls.Add(lblOnline);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "frmActivate";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Aktivierung";
        Load += new System.EventHandler(frmActivate_Load);
        Activated += new System.EventHandler(frmActivate_Activated);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
