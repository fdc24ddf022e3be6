using System.Windows.Forms;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// The "Select Study Type" panel shown until a study is chosen; it calculates nothing.
    /// </summary>
    public class UINoProcessor : ProcessorUI
    {
        public UINoProcessor()
        {
            Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = Properties.Resources.no_processor, SizeMode = PictureBoxSizeMode.CenterImage });
        }

        public override bool IsRealTimeProcessor()
        {
            return true;
        }

        public override bool PreValidateData(ReportBuilder reportBuilder)
        {
            return false;
        }
    }
}
