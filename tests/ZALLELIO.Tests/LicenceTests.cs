using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixreLor;
using Xunit;

namespace ZALLELIO.Tests
{
    /// <summary>
    /// The licence check and the activation screen, against the licence server stand-in.
    /// </summary>
    public class LicenceTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        // As Controller.GetLicenseManager builds it.
        static SoftLicense License() =>
            new SoftLicense("ZALLELIO5", "<LICENSE_KEY>") { ProductName = "STATUS 5", AllowTrial = false };

        static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        static frmActivate Activation(SoftLicense license, string serial)
        {
            var form = new frmActivate(license);
            Get<TextBox>(form, "txtOwnerName").Text = "Max Muster";
            Get<TextBox>(form, "txtOwnerCompany").Text = "Muster GmbH";
            Get<TextBox>(form, "txtOwnerMail").Text = "max@muster.de";
            form.SerialNumber = serial;
            return form;
        }

        [Fact]
        public void CheckRefusesOnCleanMachine()
        {
            Assert.Equal(SoftLicense.ActivationLevels.None, License().Active(false));
        }

        [Fact]
        public void DeactivateUnlicensedDoesNothing()
        {
            Assert.False(License().DeActivate());
        }

        [Fact]
        public void OnlineActivationIsRefused()
        {
            string caption = null, text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => !(f is frmActivate)).ToList())
                {
                    caption = box.Text;
                    text = (string)box.GetType().GetField("msgbox_text", Any)?.GetValue(box);
                    box.Close();
                }
            };
            using (var server = new LicenseServer(0))
            using (var form = Activation(new SoftLicense("ZALLELIO5", "") { ProductName = "STATUS 5", ServerUrl = server.Url }, "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"))
            {
                timer.Start();
                typeof(frmActivate).GetMethod("cmdActivateOnline_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                timer.Dispose();
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            Assert.Equal("Registrierung konnte nicht erfolgen", caption);
            Assert.StartsWith("Refused", text);
            Assert.Equal("", License().SoftwareKey);
            Assert.Equal(SoftLicense.ActivationLevels.None, License().Active(false));
        }

        [Fact]
        public void InvalidSerialKeepsActivationDisabled()
        {
            using (var form = Activation(License(), "ABCDE-12345"))
            {
                Assert.All(new[] { "cmdActivateOnline", "cmdActivateTelephone", "cmdActivateEMail" },
                    b => Assert.False(Get<Button>(form, b).Enabled));
                form.SerialNumber = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";
                Assert.True(Get<Button>(form, "cmdActivateOnline").Enabled);
            }
        }
    }
}
