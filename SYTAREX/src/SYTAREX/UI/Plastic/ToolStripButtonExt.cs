/*
 * A ToolStripButton with a public ShowButtonAlways field, false by default.
 */
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    public class ToolStripButtonExt:ToolStripButton
    {
        public bool ShowButtonAlways = false;
    }
}
