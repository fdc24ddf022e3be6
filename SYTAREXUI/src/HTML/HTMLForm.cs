using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.HTML
{
    /// <summary>
    /// A window that fills itself with an HTMLBrowser; callers build the page through HTML,
    /// call HTML.Render() and show the form.
    /// </summary>
    public class HTMLForm : Form
    {
        public HTMLBrowser HTML = new HTMLBrowser();

        public HTMLForm()
        {
            HTML.Dock = DockStyle.Fill;
            Controls.Add(HTML);
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
