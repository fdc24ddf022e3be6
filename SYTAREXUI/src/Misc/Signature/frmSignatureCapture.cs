/*
 * A dialog that captures a freehand signature. Mouse-down starts a stroke, each mouse-move draws a
 * segment into an off-screen 500x100 bitmap, and mouse-up ends the stroke. Paint copies that
 * bitmap to the picture box and overlays a dashed baseline. Accept and Cancel set DialogResult and
 * close the dialog, and Clear whitens the bitmap. The bitmap is internal so that callers can read
 * the strokes after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.Misc.Signature
{
    public class frmSignatureCapture : Form
    {
        private IContainer components;
        private PictureBox panelSignature;
        private PlasticToolStrip plasticToolStrip1;
        private ToolStripButton cmdOK;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton cmdClear;
        private ToolStripButton cmdCancel;
        private Label label1;

        /// <summary>
        /// Strokes live here rather than on screen, so they survive repaints. The panel is 502x102
        /// with a one-pixel border, which leaves a client area matching this size.
        /// </summary>
        internal Bitmap _buffer = new Bitmap(500, 100);
        /// <summary>
        /// Point.Empty means no stroke is in progress. A press exactly at (0,0) looks the same, so
        /// moves after it draw nothing.
        /// </summary>
        private Point _ptLast = Point.Empty;

        public frmSignatureCapture()
        {
            InitializeComponent();
        }

        private void panelSignature_Paint(object sender, PaintEventArgs e)
        {
            // Paint from buffer
            e.Graphics.DrawImage(_buffer, 0, 0);
            using (Pen pn = new Pen(Color.DarkGray))
            {
                pn.DashStyle = DashStyle.Dash;
                // The baseline is drawn only on screen, never into _buffer, so it is not part of
                // the captured image.
                e.Graphics.DrawLine(pn, 10, 70, 490, 70);
            }
        }

        private void panelSignature_MouseDown(object sender, MouseEventArgs e)
        {
            _ptLast = e.Location;
        }

        private void panelSignature_MouseUp(object sender, MouseEventArgs e)
        {
            _ptLast = Point.Empty;
        }

        private void panelSignature_MouseMove(object sender, MouseEventArgs e)
        {
            if (_ptLast != Point.Empty)
            {
                // Draw into memory buffer
                using (Graphics g = Graphics.FromImage(_buffer))
                {
                    using (Pen pn = new Pen(Color.Black))
                    {
                        pn.Width = 2;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        // Each move joins the previous point to the current one, so a fast drag
                        // still gives a continuous line.
                        g.DrawLine(pn, _ptLast.X, _ptLast.Y, e.Location.X, e.Location.Y);
                    }
                }
                // Prepare for next event
                _ptLast = e.Location;
                // Request repaint through event
                panelSignature.Invalidate();
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set before closing so that a ShowDialog caller sees OK and knows to
            // read _buffer.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            using (Graphics g = Graphics.FromImage(_buffer))
            {
                // This paints over every stroke in the buffer. The panel must be invalidated
                // because the screen still shows the old image.
                g.FillRectangle(Brushes.White, 0, 0, _buffer.Width, _buffer.Height);
                panelSignature.Invalidate();
            }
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
            this.panelSignature = new PictureBox();
            this.label1 = new Label();
            this.plasticToolStrip1 = new PlasticToolStrip();
            this.cmdOK = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cmdClear = new ToolStripButton();
            this.cmdCancel = new ToolStripButton();
            ((ISupportInitialize)this.panelSignature).BeginInit();
            this.plasticToolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // panelSignature
            //
            this.panelSignature.BackColor = Color.White;
            this.panelSignature.BorderStyle = BorderStyle.FixedSingle;
            this.panelSignature.Location = new Point(14, 68);
            this.panelSignature.Name = "panelSignature";
            this.panelSignature.Size = new Size(502, 102);
            this.panelSignature.TabIndex = 0;
            this.panelSignature.TabStop = false;
            this.panelSignature.Paint += new PaintEventHandler(this.panelSignature_Paint);
            this.panelSignature.MouseDown += new MouseEventHandler(this.panelSignature_MouseDown);
            this.panelSignature.MouseMove += new MouseEventHandler(this.panelSignature_MouseMove);
            this.panelSignature.MouseUp += new MouseEventHandler(this.panelSignature_MouseUp);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new Size(487, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Use your mouse or touch pen to transcribe your signature in the panel below:";
            //
            // plasticToolStrip1
            //
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new Font("Calibri", 10F, FontStyle.Bold);
            this.plasticToolStrip1.GripMargin = new Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new ToolStripItem[] {
                this.cmdOK,
                this.toolStripLabel1,
                this.cmdClear,
                this.cmdCancel});
            this.plasticToolStrip1.Location = new Point(0, 0);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = OfficeRendererStyles.Office2010;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = false;
            this.plasticToolStrip1.ShowDropButtonAlways = false;
            this.plasticToolStrip1.Size = new Size(530, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 1;
            this.plasticToolStrip1.Text = "plasticToolStrip1";
            //
            // cmdOK
            //
            this.cmdOK.Image = SYTAREX.UI.Properties.Resources.ButtonOK;
            this.cmdOK.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdOK.ImageTransparentColor = Color.Magenta;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(68, 22);
            this.cmdOK.Text = "Accept";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(23, 22);
            this.toolStripLabel1.Text = "     ";
            //
            // cmdClear
            //
            this.cmdClear.Image = SYTAREX.UI.Properties.Resources.EditClear;
            this.cmdClear.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdClear.ImageTransparentColor = Color.Magenta;
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new Size(57, 22);
            this.cmdClear.Text = "Clear";
            this.cmdClear.Click += new EventHandler(this.cmdClear_Click);
            //
            // cmdCancel
            //
            this.cmdCancel.Alignment = ToolStripItemAlignment.Right;
            this.cmdCancel.Image = SYTAREX.UI.Properties.Resources.ButtonCancel;
            this.cmdCancel.ImageScaling = ToolStripItemImageScaling.None;
            this.cmdCancel.ImageTransparentColor = Color.Magenta;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(66, 22);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            //
            // frmSignatureCapture
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(530, 188);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.plasticToolStrip1);
            this.Controls.Add(this.panelSignature);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmSignatureCapture";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Capture Signature";
            ((ISupportInitialize)this.panelSignature).EndInit();
            this.plasticToolStrip1.ResumeLayout(false);
            this.plasticToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
