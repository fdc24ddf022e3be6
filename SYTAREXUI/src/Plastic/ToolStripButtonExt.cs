/*
 * ToolStripButton with an added public ShowButtonAlways flag field.
 */
using System.Windows.Forms;
namespace SYTAREX.UI.Plastic
{
    public class ToolStripButtonExt : ToolStripButton
    {
        public bool ShowButtonAlways;
        public ToolStripButtonExt():base() { }
    }
}
