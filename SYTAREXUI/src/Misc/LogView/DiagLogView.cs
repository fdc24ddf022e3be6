using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.LogView
{
    /// <summary>
    /// Read-only log of diagnostic text with a Close button that raises ClosePressed.
    /// </summary>
    public class DiagLogView : UserControl
    {
        private TextBox txtLog;
        private Button cmdClose;

        public event EventHandler ClosePressed;

        public DiagLogView()
        {
            txtLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f) };
            cmdClose = new Button { Text = "Close", Dock = DockStyle.Bottom };
            cmdClose.Click += (s, e) => { if (ClosePressed != null) ClosePressed(this, e); };
            Controls.Add(txtLog);
            Controls.Add(cmdClose);
        }
    }
}
