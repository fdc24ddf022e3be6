/*
 * Checks a remote XML release feed for a newer build of the running product and, when one exists,
 * shows an update dialog whose accepted result launches a downloaded setup file. AutoUpdateCheck
 * throttles checks with a stored last-check date, then runs the same private check that
 * CheckForUpdate exposes. That check loads the XML, requires the root's ProductName to match and
 * its ProductVersion to equal the first child's Version, and compares versions at the configured
 * level. Release notes are built as HTML from every child version newer than the running one, and
 * accepting the dialog starts the setup file and exits the process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text;

using SYTAREX.Services;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.WebUpdate
{
    public class sytarexWebUpdate
    {
        #region Public Fields
        public Bitmap AppIcon = Resources.Download;
        public string ProductName = "";
        public string ProductVersion = "";
        public string XMLUpdateURL = "";
        public string SetupParameters = "";
        #endregion

        #region WebUpdate Properties
        /// <summary>
        /// Names the root attribute that holds the setup download URL, so a feed can carry several
        /// URLs and the caller picks one.
        /// </summary>
        public string UpdateDownloadAttribute = "URL";
        /// <summary>
        /// The constructor always overwrites this default.
        /// </summary>
        public Utility.UpdateCompareLevel VersionCompare = Utility.UpdateCompareLevel.Patch;
        #endregion

        #region Constructor
        public sytarexWebUpdate(string ProductName, string ProductVersion, string XMLUpdateURL, string SetupParameters, Utility.UpdateCompareLevel VersionCompare)
        {
            this.ProductName = ProductName;
            this.ProductVersion = ProductVersion;
            this.XMLUpdateURL = XMLUpdateURL;
            this.VersionCompare = VersionCompare;
            this.SetupParameters = SetupParameters;
        }
        #endregion


        public void AutoUpdateCheck(int IntervalDays)
        {
            DateTime lastUpdate;

            // The date is stored as an OLE Automation number, and the default "0" maps to 30 Dec
            // 1899, so a first run always checks. An unparseable value falls back to today, which
            // makes the interval test below return early.
            try { lastUpdate = DateTime.FromOADate(Double.Parse(SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastAutoUpdate", "0"))); } catch { lastUpdate = DateTime.Today; }
            var currentDate = DateTime.Today;

            // For example, with IntervalDays 7 a gap of 7 days returns and a gap of 8 days
            // proceeds. A URL containing "debug.xml" skips this throttle.
            if ((currentDate.Subtract(lastUpdate).Days <= IntervalDays) && !XMLUpdateURL.Contains("debug.xml"))
                return;

            // The date is saved before the check runs, so a failed or cancelled check still counts
            // as this period's check.
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("LastAutoUpdate", DateTime.Today.ToOADate().ToString());

            DoCheckForUpdate(true);
        }


        public bool CheckForUpdate(bool Silent = false)
        {
            return DoCheckForUpdate(Silent);
        }

        private bool DoCheckForUpdate(bool Silent = false)
        {
            //Load the xml file from the specified server
            var doc = new XmlDocument();
            // With a null resolver, DTDs and external entities named in the downloaded XML are not
            // fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(XMLUpdateURL);
            }
            catch (Exception e)
            {
                // A load failure reports false and only shows a message when not silent.
                if (!Silent) MessageBox.Show(string.Format("Unable to perform check for update:\n{0}", e.Message), "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Check the product versions                       
            if (string.Compare(this.ProductName, doc.FirstChild.GetAttribute("ProductName", ""), true) != 0)
            {
                // The name test ignores case and throws even in silent mode, because nothing here
                // catches it.
                var e = new Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");
                throw e;
            }

            if (!doc.FirstChild.GetAttribute("ProductVersion", "").Equals(doc.FirstChild.FirstChild.GetAttribute("Version", "")))
            {
                var e = new Exception("The current Product Version does not match the Release Version.");
                throw e;
            }


            using (var f = new frmWebUpdate())
            {
                f.Text = string.Format("{0} Web Update", this.ProductName);
                f.AppIcon.Image = this.AppIcon;
                f.ProductName = this.ProductName;

                // The URL is read from the root attribute named by UpdateDownloadAttribute.
                f.DownloadURL = doc.FirstChild.GetAttribute(UpdateDownloadAttribute, "");


                //Check the version number
                if (Utility.VersionNumber(doc.FirstChild.GetAttribute("ProductVersion", ""), VersionCompare) <=
                    Utility.VersionNumber(this.ProductVersion, VersionCompare))
                {
                    // The feed version is not newer at the VersionCompare level, so this returns
                    // false and only shows the "no updates" dialog when not silent.
                    if (!Silent)
                    {
                        f.SetNoUpdatesAvailable();
                        f.ShowDialog();
                    }
                    return false;
                }

                //Craft the temp file name
                var sytarexFileSpec = new sytarexFileSpec(f.DownloadURL);
                var sytarexFileSpec2 = new sytarexFileSpec(Application.ExecutablePath);
                // Path.GetTempPath ends with a directory separator, so concatenating it with
                // FullName gives a path inside the temp folder.
                f.DownloadFileName = string.Format("{0}{1}", Path.GetTempPath(), sytarexFileSpec.FullName);

                f.SetUpdateAvailable(BuildReleaseHTML(doc), "");

                // The splash screen is hidden before the modal dialog is shown.
                SplashScreen.HideSplash();

                if (f.ShowDialog() == DialogResult.OK)
                {
                    var process = new Process();
                    process.StartInfo.FileName = f.DownloadFileName;
                    if (this.SetupParameters.Length > 0)
                    {
                        process.StartInfo.Arguments = this.SetupParameters;
                    }
                    process.Start();
                    // Environment.Exit does not return, so the current process ends right after
                    // the setup file is started.
                    Environment.Exit(-1);
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Produces a styled HTML page listing every child element of the root whose Version
        /// compares greater than ProductVersion at the VersionCompare level. Each entry gets a
        /// heading and a bullet list of its child nodes' text.
        /// </summary>
        private string BuildReleaseHTML(XmlDocument doc)
        {

            var sb = new StringBuilder("<html>");
            sb.AppendLine("<style>");
            sb.AppendLine("<!--");
            sb.AppendLine("body { font-family: Arial; font-size: 10pt; }");
            sb.AppendLine("h1   { font-family: Arial; font-size: 14pt; color: #000080; font-weight: bold; margin-left:0; margin-right:0; margin-top:28 }");
            sb.AppendLine("h2   { font-family: Arial; font-size: 10pt; color: #000080; font-weight: bold; margin-top:0; margin-bottom:4}");
            sb.AppendLine("h3   { font-family: Arial; font-size: 10pt; color: #000080; font-weight: bold; margin-top:12; margin-bottom:4}");
            sb.AppendLine("p    { font-family: Arial; font-size: 8pt; margin-top: 6; margin-bottom: 2 }");
            sb.AppendLine("li   { margin-top: 2; margin-bottom: 2 }");
            sb.AppendLine("ul   { margin-top: 2; margin-bottom: 2 }");
            sb.AppendLine("ol   { margin-top: 2; margin-bottom: 2 }");
            sb.AppendLine("tr   { font-family: Arial; font-size: 10pt }");
            sb.AppendLine("-->");
            sb.AppendLine("</style>");
            sb.AppendLine("<body style=\"border: 1px solid #808080;\" \"borderStyle:'solid';\" \"borderWidth:0;\" bgcolor=\"#FFFFFF\">");


            // OfType skips non-element children such as comments and whitespace.
            foreach (XmlElement version in doc.FirstChild.OfType<XmlElement>())
            {
                //Only process if the version is valid
                if (Utility.VersionNumber(version.GetAttribute("Version"), VersionCompare) > Utility.VersionNumber(this.ProductVersion, VersionCompare))
                {
                    //Write the version number
                    string releaseTitle = "Version " + version.GetAttribute("Version");
                    string releaseDate = version.GetAttribute("Date");
                    // Date is optional, so a missing Date gives "Version 2.1.0" with no suffix.
                    if (releaseDate.Length > 0) releaseTitle += " - " + releaseDate;
                    sb.AppendLine("<p><h2>" + releaseTitle + "</h2></p>");

                    sb.AppendLine("<ul>");
                    // Every child node, including plain text nodes, becomes one list item holding
                    // its InnerText.
                    foreach (XmlNode changeNode in version.ChildNodes)
                        sb.AppendLine("<li>" + changeNode.InnerText + "</li>");
                    sb.AppendLine("</ul>");
                }
            }

            sb.AppendLine("</body>");
            sb.Append("</html>");

            return sb.ToString();
        }
    }
}
