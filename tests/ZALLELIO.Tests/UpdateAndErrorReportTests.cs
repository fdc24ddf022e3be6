using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.WebUpdate;
using Xunit;

namespace ZALLELIO.Tests
{
    public class UpdateAndErrorReportTests
    {
        // Runs Check for Update as Controller does against an update XML in the temp folder; gives the dialog's message.
        static string CheckForUpdate(string latest)
        {
            string xml = Path.Combine(Path.GetTempPath(), "zallelio_update.xml");
            File.WriteAllText(xml, $"<Update ProductName=\"ZALLELIO\" ProductVersion=\"{latest}\" URL=\"{new Uri(xml)}\"><Release Version=\"{latest}\"><Change>Fixes</Change></Release></Update>");
            string told = null;
            EventHandler close = (o, e) =>
            {
                var f = Application.OpenForms.OfType<frmWebUpdate>().FirstOrDefault();
                if (f == null) return;
                told = f.Controls.OfType<Label>().First().Text;
                f.Close();
            };
            Application.Idle += close;
            try { Assert.False(new sytarexWebUpdate("ZALLELIO", "1.2.0.0", xml, "-u", Utility.UpdateCompareLevel.Change).CheckForUpdate()); }
            finally { Application.Idle -= close; }
            return told;
        }

        [Fact]
        public void CheckForUpdateTellsWhetherANewerVersionIsOut()
        {
            Assert.StartsWith("A new version of ZALLELIO is available.", CheckForUpdate("1.2.0.1"));
            Assert.Equal("You have the latest version of ZALLELIO.", CheckForUpdate("1.2.0.0"));
        }

        [Fact]
        public void ShowExceptionBuildsTheReportWithTheMessage()
        {
            // The send goes through a proxy on this machine, which records each request's first
            // line and hangs up, instead of to the support service.
            var proxy = WebRequest.DefaultWebProxy;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var requests = new List<string>();
            Task.Run(() => { while (true) using (var c = listener.AcceptTcpClient()) lock (requests) requests.Add(new StreamReader(c.GetStream()).ReadLine()); });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Each form is answered once: the nested loop of a closing dialog can go idle again.
            var answered = new HashSet<Form>();
            EventHandler drive = (o, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (f == null || !answered.Add(f)) return;
                if (f is ErrorMessage) ((Button)f.Controls.Find("cmdEMail", true)[0]).PerformClick();
                else if (f is ErrorUserInput) f.AcceptButton.PerformClick();
                else f.Close();
            };
            Clipboard.Clear();
            Application.Idle += drive;
            try { ErrorMessage.ShowException(new InvalidOperationException("Reading the workspace failed")); }
            finally { Application.Idle -= drive; WebRequest.DefaultWebProxy = proxy; listener.Stop(); }
            Assert.Contains("<b>System.InvalidOperationException</b> - Reading the workspace failed", Clipboard.GetText());
            // The report and the sender's details go through an encrypted tunnel, never as plain HTTP.
            lock (requests)
            {
                Assert.NotEmpty(requests);
                Assert.All(requests, r => Assert.StartsWith("CONNECT ", r));
            }
        }
    }
}
