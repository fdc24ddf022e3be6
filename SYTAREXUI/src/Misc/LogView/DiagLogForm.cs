/*
 * A window that hosts a DiagLogView, which fills its whole client area and closes when the view
 * raises ClosePressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.LogView
{
    public class DiagLogForm : Form
    {
        private IContainer components;
        public DiagLogView logView;

        public DiagLogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view only signals the request, and this form does the closing.
        /// </summary>
        private void logView_ClosePressed(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logView = new DiagLogView();
            this.SuspendLayout();
            //
            // logView
            //
            this.logView.Dock = DockStyle.Fill;
            this.logView.Location = new Point(0, 0);
            this.logView.Name = "logView";
            this.logView.Size = new Size(947, 483);
            this.logView.TabIndex = 0;
            this.logView.ClosePressed += new EventHandler(this.logView_ClosePressed);
            //
            // DiagLogForm
            //
            this.ClientSize = new Size(947, 483);
            this.Controls.Add(this.logView);
            this.Name = "DiagLogForm";
            this.ResumeLayout(false);
        }
    }
}
