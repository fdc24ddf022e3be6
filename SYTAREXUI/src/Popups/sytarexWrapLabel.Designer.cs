namespace SYTAREX.UI.Popups
{
    partial class sytarexWrapLabel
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
            this.SuspendLayout();
            // 
            // sytarexWrapLabel
            // 
            this.DoubleBuffered = true;
            this.Name = "sytarexWrapLabel";
            this.Resize += new System.EventHandler(this.sytarexWrapLabel_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.sytarexWrapLabel_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
