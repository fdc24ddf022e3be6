namespace ixreLor
{
    using LicenseResources;

    partial class frmRegister
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button bSend;
        private System.Windows.Forms.CheckBox cbMailing;
        private System.Windows.Forms.Button bNoEmail;
        private System.Windows.Forms.Button bRegister;
        private System.Windows.Forms.TextBox tbRegEmail;
        private System.Windows.Forms.Label lblRegEmail;
        private System.Windows.Forms.TextBox tbRegnameLast;
        private System.Windows.Forms.Label lblRegnameLast;
        private System.Windows.Forms.TextBox tbRegnameFirst;
        private System.Windows.Forms.Label lblRegnameFirst;
        private System.Windows.Forms.TextBox tbSerialNumber;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Button bPhone;

        public frmRegister(ixreLor.SoftLicense SoftLicense)
        {
            this.srvSoftLicense = SoftLicense;

            InitializeComponent();

            tbSerialNumber.Text = srvSoftLicense.SerialNumber;

        }

        public string SerialNumber
        {
            get { return tbSerialNumber.Text; }
            set { tbSerialNumber.Text = value; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRegister));
            this.lblStatus = new System.Windows.Forms.Label();
            this.bSend = new System.Windows.Forms.Button();
            this.cbMailing = new System.Windows.Forms.CheckBox();
            this.bNoEmail = new System.Windows.Forms.Button();
            this.bRegister = new System.Windows.Forms.Button();
            this.tbRegEmail = new System.Windows.Forms.TextBox();
            this.lblRegEmail = new System.Windows.Forms.Label();
            this.tbRegnameLast = new System.Windows.Forms.TextBox();
            this.lblRegnameLast = new System.Windows.Forms.Label();
            this.tbRegnameFirst = new System.Windows.Forms.TextBox();
            this.lblRegnameFirst = new System.Windows.Forms.Label();
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.bPhone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = (System.Windows.Forms.AnchorStyles)BlobReader.ReadInt32(2796);
            this.lblStatus.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(2800), (System.Drawing.FontStyle)BlobReader.ReadInt32(2804), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(2808), (byte)BlobReader.ReadInt32(2812));
            this.lblStatus.ForeColor = System.Drawing.Color.Gray;
            this.lblStatus.Location = new System.Drawing.Point(BlobReader.ReadInt32(2816), BlobReader.ReadInt32(2820));
            this.lblStatus.Name = StringTable.ReadString(4845);
            this.lblStatus.Size = new System.Drawing.Size(BlobReader.ReadInt32(2824), BlobReader.ReadInt32(2828));
            this.lblStatus.TabIndex = BlobReader.ReadInt32(2832);
            this.lblStatus.Text = StringTable.ReadString(332);
            this.lblStatus.TextAlign = (System.Drawing.ContentAlignment)BlobReader.ReadInt32(2836);
            this.lblStatus.Visible = BlobReader.ReadInt32(2840) != 0;
            // 
            // bSend
            // 
            this.bSend.Anchor = (System.Windows.Forms.AnchorStyles)BlobReader.ReadInt32(2844);
            this.bSend.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(2848), (System.Drawing.FontStyle)BlobReader.ReadInt32(2852), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(2856), (byte)BlobReader.ReadInt32(2860));
            this.bSend.Location = new System.Drawing.Point(BlobReader.ReadInt32(2864), BlobReader.ReadInt32(2868));
            this.bSend.Name = StringTable.ReadString(7448);
            this.bSend.Size = new System.Drawing.Size(BlobReader.ReadInt32(2872), BlobReader.ReadInt32(2876));
            this.bSend.TabIndex = BlobReader.ReadInt32(2880);
            this.bSend.Text = StringTable.ReadString(7481);
            this.bSend.UseVisualStyleBackColor = BlobReader.ReadInt32(2884) != 0;
            this.bSend.Click += new System.EventHandler(this.bSend_Click);
            // 
            // cbMailing
            // 
            this.cbMailing.AutoSize = BlobReader.ReadInt32(2888) != 0;
            this.cbMailing.Checked = BlobReader.ReadInt32(2892) != 0;
            this.cbMailing.CheckState = (System.Windows.Forms.CheckState)BlobReader.ReadInt32(2896);
            this.cbMailing.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(2900), (System.Drawing.FontStyle)BlobReader.ReadInt32(2904), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(2908), (byte)BlobReader.ReadInt32(2912));
            this.cbMailing.Location = new System.Drawing.Point(BlobReader.ReadInt32(2916), BlobReader.ReadInt32(2920));
            this.cbMailing.Name = StringTable.ReadString(4687);
            this.cbMailing.Size = new System.Drawing.Size(BlobReader.ReadInt32(2924), BlobReader.ReadInt32(2928));
            this.cbMailing.TabIndex = BlobReader.ReadInt32(2932);
            this.cbMailing.Text = StringTable.ReadString(4718);
            this.cbMailing.UseVisualStyleBackColor = BlobReader.ReadInt32(2936) != 0;
            // 
            // bNoEmail
            // 
            this.bNoEmail.Anchor = (System.Windows.Forms.AnchorStyles)BlobReader.ReadInt32(2940);
            this.bNoEmail.DialogResult = (System.Windows.Forms.DialogResult)BlobReader.ReadInt32(2944);
            this.bNoEmail.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(2948), (System.Drawing.FontStyle)BlobReader.ReadInt32(2952), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(2956), (byte)BlobReader.ReadInt32(2960));
            this.bNoEmail.Location = new System.Drawing.Point(BlobReader.ReadInt32(2964), BlobReader.ReadInt32(2968));
            this.bNoEmail.Name = StringTable.ReadString(176);
            this.bNoEmail.Size = new System.Drawing.Size(BlobReader.ReadInt32(2972), BlobReader.ReadInt32(2976));
            this.bNoEmail.TabIndex = BlobReader.ReadInt32(2980);
            this.bNoEmail.Text = StringTable.ReadString(7516);
            this.bNoEmail.UseVisualStyleBackColor = BlobReader.ReadInt32(2984) != 0;
            this.bNoEmail.Click += new System.EventHandler(this.bNoEmail_Click);
            // 
            // bRegister
            // 
            this.bRegister.Anchor = (System.Windows.Forms.AnchorStyles)BlobReader.ReadInt32(2988);
            this.bRegister.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(2992), (System.Drawing.FontStyle)BlobReader.ReadInt32(2996), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3000), (byte)BlobReader.ReadInt32(3004));
            this.bRegister.Location = new System.Drawing.Point(BlobReader.ReadInt32(3008), BlobReader.ReadInt32(3012));
            this.bRegister.Name = StringTable.ReadString(7545);
            this.bRegister.Size = new System.Drawing.Size(BlobReader.ReadInt32(3016), BlobReader.ReadInt32(3020));
            this.bRegister.TabIndex = BlobReader.ReadInt32(3024);
            this.bRegister.Text = StringTable.ReadString(7574);
            this.bRegister.UseVisualStyleBackColor = BlobReader.ReadInt32(3028) != 0;
            this.bRegister.Click += new System.EventHandler(this.bRegister_Click);
            // 
            // tbRegEmail
            // 
            this.tbRegEmail.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3032), (System.Drawing.FontStyle)BlobReader.ReadInt32(3036), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3040), (byte)BlobReader.ReadInt32(3044));
            this.tbRegEmail.Location = new System.Drawing.Point(BlobReader.ReadInt32(3048), BlobReader.ReadInt32(3052));
            this.tbRegEmail.Name = StringTable.ReadString(4500);
            this.tbRegEmail.Size = new System.Drawing.Size(BlobReader.ReadInt32(3056), BlobReader.ReadInt32(3060));
            this.tbRegEmail.TabIndex = BlobReader.ReadInt32(3064);
            // 
            // lblRegEmail
            // 
            this.lblRegEmail.AutoSize = BlobReader.ReadInt32(3068) != 0;
            this.lblRegEmail.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3072), (System.Drawing.FontStyle)BlobReader.ReadInt32(3076), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3080), (byte)BlobReader.ReadInt32(3084));
            this.lblRegEmail.ForeColor = System.Drawing.Color.Navy;
            this.lblRegEmail.Location = new System.Drawing.Point(BlobReader.ReadInt32(3088), BlobReader.ReadInt32(3092));
            this.lblRegEmail.Name = StringTable.ReadString(4517);
            this.lblRegEmail.Size = new System.Drawing.Size(BlobReader.ReadInt32(3096), BlobReader.ReadInt32(3100));
            this.lblRegEmail.TabIndex = BlobReader.ReadInt32(3104);
            this.lblRegEmail.Text = StringTable.ReadString(4530);
            // 
            // tbRegnameLast
            // 
            this.tbRegnameLast.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3108), (System.Drawing.FontStyle)BlobReader.ReadInt32(3112), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3116), (byte)BlobReader.ReadInt32(3120));
            this.tbRegnameLast.Location = new System.Drawing.Point(BlobReader.ReadInt32(3124), BlobReader.ReadInt32(3128));
            this.tbRegnameLast.Name = StringTable.ReadString(4541);
            this.tbRegnameLast.Size = new System.Drawing.Size(BlobReader.ReadInt32(3132), BlobReader.ReadInt32(3136));
            this.tbRegnameLast.TabIndex = BlobReader.ReadInt32(3140);
            // 
            // lblRegnameLast
            // 
            this.lblRegnameLast.AutoSize = BlobReader.ReadInt32(3144) != 0;
            this.lblRegnameLast.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3148), (System.Drawing.FontStyle)BlobReader.ReadInt32(3152), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3156), (byte)BlobReader.ReadInt32(3160));
            this.lblRegnameLast.ForeColor = System.Drawing.Color.Navy;
            this.lblRegnameLast.Location = new System.Drawing.Point(BlobReader.ReadInt32(3164), BlobReader.ReadInt32(3168));
            this.lblRegnameLast.Name = StringTable.ReadString(4562);
            this.lblRegnameLast.Size = new System.Drawing.Size(BlobReader.ReadInt32(3172), BlobReader.ReadInt32(3176));
            this.lblRegnameLast.TabIndex = BlobReader.ReadInt32(3180);
            this.lblRegnameLast.Text = StringTable.ReadString(4575);
            // 
            // tbRegnameFirst
            // 
            this.tbRegnameFirst.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3184), (System.Drawing.FontStyle)BlobReader.ReadInt32(3188), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3192), (byte)BlobReader.ReadInt32(3196));
            this.tbRegnameFirst.Location = new System.Drawing.Point(BlobReader.ReadInt32(3200), BlobReader.ReadInt32(3204));
            this.tbRegnameFirst.Name = StringTable.ReadString(4472);
            this.tbRegnameFirst.Size = new System.Drawing.Size(BlobReader.ReadInt32(3208), BlobReader.ReadInt32(3212));
            this.tbRegnameFirst.TabIndex = BlobReader.ReadInt32(3216);
            // 
            // lblRegnameFirst
            // 
            this.lblRegnameFirst.AutoSize = BlobReader.ReadInt32(3220) != 0;
            this.lblRegnameFirst.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3224), (System.Drawing.FontStyle)BlobReader.ReadInt32(3228), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3232), (byte)BlobReader.ReadInt32(3236));
            this.lblRegnameFirst.ForeColor = System.Drawing.Color.Navy;
            this.lblRegnameFirst.Location = new System.Drawing.Point(BlobReader.ReadInt32(3240), BlobReader.ReadInt32(3244));
            this.lblRegnameFirst.Name = StringTable.ReadString(4487);
            this.lblRegnameFirst.Size = new System.Drawing.Size(BlobReader.ReadInt32(3248), BlobReader.ReadInt32(3252));
            this.lblRegnameFirst.TabIndex = BlobReader.ReadInt32(3256);
            this.lblRegnameFirst.Text = StringTable.ReadString(1928);
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3260), (System.Drawing.FontStyle)BlobReader.ReadInt32(3264), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3268), (byte)BlobReader.ReadInt32(3272));
            this.tbSerialNumber.Location = new System.Drawing.Point(BlobReader.ReadInt32(3276), BlobReader.ReadInt32(3280));
            this.tbSerialNumber.Name = StringTable.ReadString(4441);
            this.tbSerialNumber.ReadOnly = BlobReader.ReadInt32(3284) != 0;
            this.tbSerialNumber.Size = new System.Drawing.Size(BlobReader.ReadInt32(3288), BlobReader.ReadInt32(3292));
            this.tbSerialNumber.TabIndex = BlobReader.ReadInt32(3296);
            this.tbSerialNumber.TabStop = BlobReader.ReadInt32(3300) != 0;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = BlobReader.ReadInt32(3304) != 0;
            this.lblSerialNumber.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3308), (System.Drawing.FontStyle)BlobReader.ReadInt32(3312), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3316), (byte)BlobReader.ReadInt32(3320));
            this.lblSerialNumber.ForeColor = System.Drawing.Color.Navy;
            this.lblSerialNumber.Location = new System.Drawing.Point(BlobReader.ReadInt32(3324), BlobReader.ReadInt32(3328));
            this.lblSerialNumber.Name = StringTable.ReadString(104);
            this.lblSerialNumber.Size = new System.Drawing.Size(BlobReader.ReadInt32(3332), BlobReader.ReadInt32(3336));
            this.lblSerialNumber.TabIndex = BlobReader.ReadInt32(3340);
            this.lblSerialNumber.Text = StringTable.ReadString(4414);
            // 
            // lblInstructions
            // 
            this.lblInstructions.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3344), (System.Drawing.FontStyle)BlobReader.ReadInt32(3348), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3352), (byte)BlobReader.ReadInt32(3356));
            this.lblInstructions.Location = new System.Drawing.Point(BlobReader.ReadInt32(3360), BlobReader.ReadInt32(3364));
            this.lblInstructions.Name = StringTable.ReadString(140);
            this.lblInstructions.Size = new System.Drawing.Size(BlobReader.ReadInt32(3368), BlobReader.ReadInt32(3372));
            this.lblInstructions.TabIndex = BlobReader.ReadInt32(3376);
            this.lblInstructions.Text = resources.GetString(StringTable.ReadString(153));
            // 
            // bPhone
            // 
            this.bPhone.Anchor = (System.Windows.Forms.AnchorStyles)BlobReader.ReadInt32(3380);
            this.bPhone.Font = new System.Drawing.Font(StringTable.ReadString(64), BlobReader.ReadSingle(3384), (System.Drawing.FontStyle)BlobReader.ReadInt32(3388), (System.Drawing.GraphicsUnit)BlobReader.ReadInt32(3392), (byte)BlobReader.ReadInt32(3396));
            this.bPhone.Location = new System.Drawing.Point(BlobReader.ReadInt32(3400), BlobReader.ReadInt32(3404));
            this.bPhone.Name = StringTable.ReadString(7605);
            this.bPhone.Size = new System.Drawing.Size(BlobReader.ReadInt32(3408), BlobReader.ReadInt32(3412));
            this.bPhone.TabIndex = BlobReader.ReadInt32(3416);
            this.bPhone.Text = StringTable.ReadString(7638);
            this.bPhone.UseVisualStyleBackColor = BlobReader.ReadInt32(3420) != 0;
            this.bPhone.Click += new System.EventHandler(this.bPhone_Click);
            // 
            // frmRegister
            // 
            this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)BlobReader.ReadInt32(3424);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(BlobReader.ReadInt32(3428), BlobReader.ReadInt32(3432));
            this.ControlBox = BlobReader.ReadInt32(3436) != 0;
            this.Controls.Add(this.bPhone);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.cbMailing);
            this.Controls.Add(this.bNoEmail);
            this.Controls.Add(this.bRegister);
            this.Controls.Add(this.tbRegEmail);
            this.Controls.Add(this.lblRegEmail);
            this.Controls.Add(this.tbRegnameLast);
            this.Controls.Add(this.lblRegnameLast);
            this.Controls.Add(this.tbRegnameFirst);
            this.Controls.Add(this.lblRegnameFirst);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle)BlobReader.ReadInt32(3440);
            this.Name = StringTable.ReadString(7673);
            this.Text = StringTable.ReadString(7696);
            this.Load += new System.EventHandler(this.frmRegister_Load);
            this.ResumeLayout(BlobReader.ReadInt32(3444) != 0);
            this.PerformLayout();
        }
    }
}
