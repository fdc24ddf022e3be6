namespace SYTAREX.UI.HTML
{
    partial class HTMLBrowser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.browser = new System.Windows.Forms.WebBrowser();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdPrintSetup = new System.Windows.Forms.ToolStripButton();
            this.cmdPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.cmdPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdFileSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.cmdFileSendMail = new System.Windows.Forms.ToolStripButton();
            this.cmdRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.Location = new System.Drawing.Point(0, 30);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.Size = new System.Drawing.Size(702, 325);
            this.browser.TabIndex = 1;
            this.browser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.browser_Navigating);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdPrintSetup,
            this.cmdPrintPreview,
            this.cmdPrint,
            this.toolStripLabel1,
            this.cmdFileSave,
            this.toolStripLabel2,
            this.toolStripButton1,
            this.toolStripLabel3,
            this.cmdCopy,
            this.toolStripLabel4,
            this.cmdFileSendMail,
            this.cmdRefresh});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(702, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // cmdPrintSetup
            // 
            this.cmdPrintSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPrintSetup.Image = SYTAREX.UI.Properties.Resources.FilePageSetup;
            this.cmdPrintSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPrintSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPrintSetup.Name = "cmdPrintSetup";
            this.cmdPrintSetup.Size = new System.Drawing.Size(23, 22);
            this.cmdPrintSetup.Text = "Page Setup";
            this.cmdPrintSetup.Click += new System.EventHandler(this.cmdPrintSetup_Click);
            // 
            // cmdPrintPreview
            // 
            this.cmdPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPrintPreview.Image = SYTAREX.UI.Properties.Resources.FilePreview;
            this.cmdPrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPrintPreview.Name = "cmdPrintPreview";
            this.cmdPrintPreview.Size = new System.Drawing.Size(23, 22);
            this.cmdPrintPreview.Text = "Print Preview";
            this.cmdPrintPreview.Click += new System.EventHandler(this.cmdPrintPreview_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.Image = SYTAREX.UI.Properties.Resources.FilePrint;
            this.cmdPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(52, 22);
            this.cmdPrint.Text = "Print";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // cmdFileSave
            // 
            this.cmdFileSave.Image = SYTAREX.UI.Properties.Resources.FileSave;
            this.cmdFileSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileSave.Name = "cmdFileSave";
            this.cmdFileSave.Size = new System.Drawing.Size(51, 22);
            this.cmdFileSave.Text = "Save";
            this.cmdFileSave.Click += new System.EventHandler(this.cmdFileSave_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel2.Text = " ";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = SYTAREX.UI.Properties.Resources.Report;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(53, 22);
            this.toolStripButton1.Text = "Excel";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel3.Text = " ";
            // 
            // cmdCopy
            // 
            this.cmdCopy.Image = SYTAREX.UI.Properties.Resources.EditCopy;
            this.cmdCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new System.Drawing.Size(55, 22);
            this.cmdCopy.Text = "Copy";
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel4.Text = " ";
            // 
            // cmdFileSendMail
            // 
            this.cmdFileSendMail.Image = SYTAREX.UI.Properties.Resources.FileMail;
            this.cmdFileSendMail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileSendMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileSendMail.Name = "cmdFileSendMail";
            this.cmdFileSendMail.Size = new System.Drawing.Size(79, 22);
            this.cmdFileSendMail.Text = "Send Mail";
            this.cmdFileSendMail.Click += new System.EventHandler(this.cmdFileSendMail_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdRefresh.Image = SYTAREX.UI.Properties.Resources.Refresh;
            this.cmdRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(66, 22);
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // HTMLBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browser);
            this.Controls.Add(this.toolbar);
            this.Name = "HTMLBrowser";
            this.Size = new System.Drawing.Size(702, 355);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton cmdPrintSetup;
        private System.Windows.Forms.ToolStripButton cmdPrintPreview;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        public SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        public System.Windows.Forms.WebBrowser browser;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        public System.Windows.Forms.ToolStripButton cmdPrint;
        public System.Windows.Forms.ToolStripButton cmdFileSave;
        public System.Windows.Forms.ToolStripButton cmdCopy;
        public System.Windows.Forms.ToolStripButton cmdFileSendMail;
        public System.Windows.Forms.ToolStripButton cmdRefresh;
        public System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
