/*
 * A placeholder menu item with fixed loading text, the hourglass resource image and no click
 * handling of its own.
 */
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic
{
    /// <summary>A menu item that doesn't do anything but simply show a wait icon and "Loading..." message.</summary>
    public class ToolStripMenuWaitItem : ToolStripMenuItem
    {
        /// <summary>Displays a wait icon and "Loading..." message.</summary>
        public ToolStripMenuWaitItem()
        {
            // Failures while setting the text or image are ignored, which can leave the item only
            // partly set up.
            try
            {
                this.Text = "Loading...";
                this.Image = Resources.Hourglass;
            }
            catch
            {
                //Silence
            }
        }
    }
}
