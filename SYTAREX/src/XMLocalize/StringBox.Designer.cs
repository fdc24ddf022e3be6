using System.Drawing;
using System.Windows.Forms;

namespace XMLocalize
{
public partial class StringBox
{
    private System.ComponentModel.IContainer components = null;
    private TextBox txtString;
    private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
    private ToolStripButton cmdTranslate;
    private ToolStripLabel lblLocale;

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
        this.txtString = new System.Windows.Forms.TextBox();
        this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
        this.cmdTranslate = new System.Windows.Forms.ToolStripButton();
        this.lblLocale = new System.Windows.Forms.ToolStripLabel();
        this.toolbar.SuspendLayout();
        this.SuspendLayout();
        // 
        // txtString
        // 
        this.txtString.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtString.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtString.Location = new System.Drawing.Point(0, 30);
        this.txtString.Multiline = true;
        this.txtString.Name = "txtString";
        this.txtString.Size = new System.Drawing.Size(505, 45);
        this.txtString.TabIndex = 1;
        this.txtString.TextChanged += new System.EventHandler(this.txtString_TextChanged);
        // 
        // toolbar
        // 
        this.toolbar.AutoSize = false;
        this.toolbar.ClickThrough = true;
        this.toolbar.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
        this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
        this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdTranslate,
            this.lblLocale});
        this.toolbar.Location = new System.Drawing.Point(0, 0);
        this.toolbar.Name = "toolbar";
        this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2010;
        this.toolbar.OverrideBackground = true;
        this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
        this.toolbar.ShowButtonAlways = false;
        this.toolbar.ShowDropButtonAlways = false;
        this.toolbar.ShowItemToolTips = false;
        this.toolbar.Size = new System.Drawing.Size(505, 30);
        this.toolbar.SuppressHighlighting = false;
        this.toolbar.TabIndex = 2;
        this.toolbar.Text = "plasticToolStrip1";
        // 
        // cmdTranslate
        // 
        this.cmdTranslate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.cmdTranslate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cmdTranslate.Image = global::XMLocalize.Properties.Resources.Translate;
        this.cmdTranslate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.cmdTranslate.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cmdTranslate.Name = "cmdTranslate";
        this.cmdTranslate.Size = new System.Drawing.Size(23, 22);
        this.cmdTranslate.Text = "toolStripButton1";
        this.cmdTranslate.Click += new System.EventHandler(this.cmdTranslate_Click);
        // 
        // lblLocale
        // 
        this.lblLocale.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.lblLocale.Name = "lblLocale";
        this.lblLocale.Size = new System.Drawing.Size(45, 22);
        this.lblLocale.Text = "Locale";
        // 
        // StringBox
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.txtString);
        this.Controls.Add(this.toolbar);
        this.Name = "StringBox";
        this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
        this.Size = new System.Drawing.Size(505, 79);
        this.toolbar.ResumeLayout(false);
        this.toolbar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
