using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class sytarexScreen
    {
        /// <summary>
        /// Moves (and if need be shrinks) a normal-state form into the working area of the screen
        /// nearest to it, e.g. after a saved position from a screen that is gone.
        /// </summary>
        public static void VerifyScreenBounds(Form Form)
        {
            if (Form.WindowState != FormWindowState.Normal) return;
            Rectangle area = Screen.FromControl(Form).WorkingArea;
            int width = Math.Min(Form.Width, area.Width), height = Math.Min(Form.Height, area.Height);
            Form.Bounds = new Rectangle(Math.Max(area.Left, Math.Min(Form.Left, area.Right - width)),
                                        Math.Max(area.Top, Math.Min(Form.Top, area.Bottom - height)), width, height);
        }

        /// <summary>
        /// Places Form over the centre of the form that holds Owner (or of Owner itself).
        /// </summary>
        public static void CenterFormOnForm(Form Form, Control Owner)
        {
            Form parent = Owner.FindForm();
            Rectangle bounds = parent != null ? parent.Bounds : Owner.RectangleToScreen(Owner.ClientRectangle);
            Form.StartPosition = FormStartPosition.Manual;
            Form.Location = new Point(bounds.Left + (bounds.Width - Form.Width) / 2, bounds.Top + (bounds.Height - Form.Height) / 2);
        }

        public static Screen GetControlScreen(Control Control)
        {
            return Screen.FromControl(Control);
        }

        /// <summary>
        /// The working-area height of the smallest screen.
        /// </summary>
        public static int MinScreenHeight()
        {
            return Screen.AllScreens.Min(s => s.WorkingArea.Height);
        }
    }
}
