/*
 * Keeps a caption's height matched to its word-wrapped text. Setting Text or resizing the control
 * measures the string at the current client width and sets Height from the result. Painting draws
 * the same string wrapped inside the client rectangle, using the same font and width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{

    internal partial class sytarexWrapLabel : UserControl
    {

        private string _Text = "Caption";


        public sytarexWrapLabel()
        {
            InitializeComponent();
        }


        #region ~Properties~ 

        [System.ComponentModel.Description("The caption that will appear on the tool button.")]
         [System.ComponentModel.Category("Appearance")]
         [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible),
         System.ComponentModel.Browsable(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public override string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                AutoSize();
                Invalidate();
            }
        }
     

        #endregion


        #region ~Methods~


        private void AutoSize()
        {
            using (Graphics HDC = this.CreateGraphics())
            {
                using (StringFormat SF = new StringFormat())
                {
                    SF.Trimming = StringTrimming.Word;
                    SizeF MS = HDC.MeasureString(_Text, Font, ClientRectangle.Width);
                    // MeasureString wraps at the client width, so a string needing three lines
                    // gets the height of three lines, and the cast drops any fraction. Setting
                    // Height raises Resize, which measures again at the unchanged width, gets the
                    // same height and stops.
                    Height = (int)MS.Height;
                }
            }
        }


        #endregion


        #region ~Form Events~


        private void sytarexWrapLabel_Paint(object sender, PaintEventArgs e)
        {
            Graphics G = e.Graphics;
            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Drawing into the rectangle whose width was measured makes the wrapping match the
            // computed height.
            using (SolidBrush B = new SolidBrush(ForeColor))
            {
                G.DrawString(_Text, Font, B, ClientRectangle);
            }
        }


        private void sytarexWrapLabel_Resize(object sender, EventArgs e)
        {
            AutoSize();
        }


        #endregion
    }
}
