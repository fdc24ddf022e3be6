using System.Windows.Forms;
using SYTAREX.Services;
using Xunit;

namespace ZALLELIO.Tests
{
    public class OptionsAboutTests
    {
        static void SetAutoLoad(bool value)
        {
            using (var frm = new frmOptions())
            {
                frm.Show();
                ((CheckBox)frm.Controls.Find("chkAutoLoad", true)[0]).Checked = value;
                ((Button)frm.Controls.Find("cmdOK", true)[0]).PerformClick();
            }
        }

        [Fact]
        public void OptionsSavesAutoLoadAsProgramReadsIt()
        {
            bool before = sytarexRegistry.AppSetting.LoadBool("AutoLoad");
            sytarexRegistry.AppSetting.SaveBool("AutoLoad", false);
            SetAutoLoad(true);
            Assert.True(sytarexRegistry.AppSetting.LoadBool("AutoLoad"));
            sytarexRegistry.AppSetting.SaveBool("AutoLoad", before);
        }
    }
}
