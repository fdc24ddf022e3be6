/*
 * Makes a form see-through while it is dragged: each move in normal window state drops Opacity to
 * 0.75 and starts a one-second timer. The timer tick, the end of a resize or activation restores
 * full opacity. The timer is created only in OnLoad, and canMove is set there as well, so moves
 * made before the form loads never touch it.
 */
using System;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    public class TransparentMoveForm : Form
    {

        #region "Supporting Functions"

        bool canMove = false;
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            this.Opacity = 1.0;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (canMove)
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.Opacity = 0.75;
                    timerOpacity.Start();
                }
                else
                {
                    this.Opacity = 1.0;
                }
            }

        }

        /// <summary>
        /// -1 means leave that value unchanged, so MoveForm(Left: 200) moves the form only
        /// sideways.
        /// </summary>
        public void MoveForm(int Top = -1, int Left = -1, int Width = -1, int Height = -1)
        {
            if (Top != -1) this.Top = Top;
            if (Left != -1) this.Left = Left;
            if (Width != -1) this.Width = Width;
            if (Height != -1) this.Height = Height;
        }

        private System.Windows.Forms.Timer timerOpacity;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.timerOpacity = new System.Windows.Forms.Timer();
            timerOpacity.Interval = 1000;
            this.timerOpacity.Tick += new EventHandler(timerOpacity_Tick);
            this.Opacity = 1;
            canMove = true;
        }
        private void timerOpacity_Tick(object sender, EventArgs e)
        {
            this.Opacity = 1.0;
            timerOpacity.Stop();
        }


        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.Opacity = 1;
        }

        #endregion
    }
}
