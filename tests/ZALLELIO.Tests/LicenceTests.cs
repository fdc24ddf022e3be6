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

        /// <summary>
        /// The start's check opens the activation screen; cancelling it refuses the start.
        /// </summary>
        [Fact]
        public void StartRefusesWhenActivationIsCancelled()
        {
            bool shown = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.OfType<frmActivate>().ToList())
                {
                    shown = true;
                    Get<Button>(form, "cmdCancel").PerformClick();
                }
            };
            timer.Start();
            Assert.False(Controller.PerformLicenseCheck());
            timer.Dispose();
            Assert.True(shown);
        }

        /// <summary>
        /// A key written by hand into the registry does not pass the check.
        /// </summary>
        [Fact]
        public void StoredKeyDoesNotPassTheCheck()
        {
            Controller.GetLicenseManager().SetSoftwareKey("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
            try
            {
                Assert.Equal(SoftLicense.ActivationLevels.None, Controller.GetLicenseManager().Active(true));
            }
            finally
            {
                Assert.True(Controller.GetLicenseManager().DeActivate());
            }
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
            using (var form = Activation(Controller.GetLicenseManager(), "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"))
            {
                form.srvSoftLicense.ServerUrl = server.Url;
                timer.Start();
                typeof(frmActivate).GetMethod("cmdActivateOnline_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                timer.Dispose();
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            Assert.Equal("Registrierung konnte nicht erfolgen", caption);
            Assert.StartsWith("Refused", text);
            Assert.Equal("", Controller.GetLicenseManager().SoftwareKey);
        }

        [Fact]
        public void InvalidSerialKeepsActivationDisabled()
        {
            using (var form = Activation(Controller.GetLicenseManager(), "ABCDE-12345"))
            {
                Assert.All(new[] { "cmdActivateOnline", "cmdActivateTelephone", "cmdActivateEMail" },
                    b => Assert.False(Get<Button>(form, b).Enabled));
                form.SerialNumber = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";
                Assert.True(Get<Button>(form, "cmdActivateOnline").Enabled);
            }
        }
    }
}
