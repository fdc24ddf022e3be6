/*
 * Checks an XML update manifest loaded from XMLUpdateURL and offers updates through two classes.
 * sytarexWebResourceUpdate compares an integer ResourceVersion attribute with the caller's. It
 * then builds a non-modal frmWebResourceUpdate on the owner control's thread, hands it an action
 * that installs the download beside the executable, and blocks the calling thread on the form's
 * ResetEvent. sytarexWebUpdate compares product version strings, shows a modal frmWebUpdate with
 * HTML release notes built from the manifest, and on OK launches the downloaded setup and ends the
 * process. Both AutoUpdateCheck methods keep the day of the last automatic check as an OLE
 * Automation date in the LastAutoUpdate app setting.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using SYTAREX.Services;

namespace SYTAREX.UI.WebUpdate
{
    /// <summary>
    /// Updates a single named resource (a file or zip of files) rather than the whole product; the
    /// manifest's root must carry matching ProductName and ResourceName attributes.
    /// </summary>
    public class sytarexWebResourceUpdate
    {
        /// <summary>
        /// Local integer version; an update is offered only when the manifest's ResourceVersion is
        /// strictly greater.
        /// </summary>
        public int ResourceVersion;
        public System.Drawing.Bitmap AppIcon = global::SYTAREX.UI.Properties.Resources.Download;
        public string ProductName = "";
        public string ProductVersion = "";
        public string ResourceName = "";
        /// <summary>
        /// Passed to XmlDocument.Load, so it may be a URL or a local file path.
        /// </summary>
        public string XMLUpdateURL = "";
        public string SetupParameters = "";
        /// <summary>
        /// Name of the manifest root attribute that holds the download URL.
        /// </summary>
        public string UpdateDownloadAttribute = "URL";
        /// <summary>
        /// Combined with the executable's folder to give the install destination.
        /// </summary>
        public string RelativeExtractPath = "";
        public string DisplayName = "";
        public SYTAREX.Services.Utility.UpdateCompareLevel VersionCompare = SYTAREX.Services.Utility.UpdateCompareLevel.BUILD;

        /// <summary>
        /// Target of Invoke, so it must already have a window handle when a check runs.
        /// </summary>
        public Control owner = null;
        /// <summary>
        /// Assigned on the owner's thread in OnControlThread and then read on the calling thread
        /// once Invoke returns.
        /// </summary>
        public frmWebResourceUpdate frm = null;
        public bool AutoDownload;

        public sytarexWebResourceUpdate(Control Owner, string DisplayName, string ProductName, string ProductVersion, string ResourceName, int ResourceVersion, string RelativeExtractPath, string XMLUpdateURL, string SetupParameters, SYTAREX.Services.Utility.UpdateCompareLevel VersionCompare, bool autoDownload)
        {
            this.ProductName = ProductName;
            this.ProductVersion = ProductVersion;
            this.XMLUpdateURL = XMLUpdateURL;
            this.VersionCompare = VersionCompare;
            this.SetupParameters = SetupParameters;
            this.ResourceName = ResourceName;
            this.ResourceVersion = ResourceVersion;
            this.RelativeExtractPath = RelativeExtractPath;
            this.DisplayName = DisplayName;
            this.AutoDownload = autoDownload;
            this.owner = Owner;
        }

        /// <summary>
        /// Runs a silent check only when more than IntervalDays whole days have passed. For
        /// example, a stored date 10 days old with IntervalDays 7 checks, because 10 &gt; 7. A
        /// 7-day-old date is skipped.
        /// </summary>
        public void AutoUpdateCheck(int IntervalDays)
        {
            DateTime lastDate;
            try
            {
                // A missing setting defaults to "0", OA date zero, which is far in the past, so
                // the first call always checks.
                lastDate = DateTime.FromOADate(double.Parse(SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastAutoUpdate", "0")));
            }
            catch
            {
                // An unparsable stored value counts as today, so the check is skipped and nothing
                // is saved.
                lastDate = DateTime.Today;
            }
            // A manifest URL containing "debug.xml" bypasses the interval and checks on every
            // call.
            if ((DateTime.Today.Subtract(lastDate).Days <= IntervalDays) && (!XMLUpdateURL.Contains("debug.xml")))
                return;
            // Saved before the check runs, so a check that throws still postpones the next
            // attempt.
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("LastAutoUpdate", DateTime.Today.ToOADate().ToString());
            DoCheckForUpdate(true);
        }

        /// <summary>
        /// Unlike sytarexWebUpdate, load failures and manifest mismatches reach the caller as
        /// exceptions.
        /// </summary>
        public void CheckForUpdate(bool Silent = false)
        {
            DoCheckForUpdate(Silent);
        }

        void DoCheckForUpdate(bool Silent = false)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(XMLUpdateURL);
            // FirstChild is the document's first node, which is the root element only when no
            // declaration or comment precedes it. ProductName is compared case-insensitively,
            // ResourceName exactly.
            if (string.Compare(ProductName, doc.FirstChild.GetAttribute("ProductName", ""), true) != 0)
                throw new System.Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");
            if (!doc.FirstChild.GetAttribute("ResourceName", "").Equals(ResourceName))
                throw new System.Exception("The specified resource does not match the resource in the XMLUpdateURL.");

            // Invoke runs synchronously, so frm is set by the time it returns. WaitOne then blocks
            // until ResetEvent is set, which happens at once in the no-update path.
            owner.Invoke(new Action(() => OnControlThread(Silent, doc)));

            if(frm != null)
                frm.ResetEvent.WaitOne();

        }

        /// <summary>
        /// Builds and shows the update form on the UI thread and decides whether an update exists.
        /// </summary>
        private void OnControlThread(bool Silent, XmlDocument doc)
        {
            frm = new frmWebResourceUpdate();
            frm.Text = String.Format("{0} Web Update", ResourceName);
            frm.AppIcon.Image = AppIcon;
            frm.ProductName = DisplayName;
            frm.DownloadURL = doc.FirstChild.GetAttribute(UpdateDownloadAttribute, "");


            // A missing attribute reads as 0. For example, manifest 6 against local 5 proceeds,
            // while 5 against 5 stops here.
            if (doc.FirstChild.GetAttributeInt("ResourceVersion", 0) <= ResourceVersion)
            {
                if (!Silent)
                {
                    frm.SetNoUpdatesAvailable();
                    frm.Show();
                }
                // Set even when silent, otherwise DoCheckForUpdate would wait indefinitely.
                frm.ResetEvent.Set();
                return;
            }

            SYTAREX.Services.sytarexFileSpec specFile = new SYTAREX.Services.sytarexFileSpec(frm.DownloadURL);
            SYTAREX.Services.sytarexFileSpec specEXE = new SYTAREX.Services.sytarexFileSpec(Application.ExecutablePath);

            // GetTempPath ends with a separator, so plain concatenation gives a valid path such as
            // the temp folder plus the URL's file name.
            frm.DownloadFileName = String.Format("{0}{1}", Path.GetTempPath(), specFile.FullName);

            // No release notes are supplied for resource updates.
            frm.SetUpdateAvailable("", "");

            SYTAREX.UI.Dialogs.SplashScreen.HideSplash();

            // The form decides when to run this; it installs into the executable's folder joined
            // with RelativeExtractPath.
            frm.PerformUpdate = new Action(() =>
            {
                String DestinationPath = Path.Combine(specEXE.Path, RelativeExtractPath);
                // The ".zip" test is case-insensitive; any other file is copied under its download
                // name, overwriting an existing copy.
                if (frm.DownloadFileName.ToLower().EndsWith(".zip"))
                {

                    ExtractAndMoveFiles(frm.DownloadFileName, DestinationPath);
                }
                else
                {
                    String destName = Path.Combine(DestinationPath, specFile.FullName);
                    File.Copy(frm.DownloadFileName, destName, true);
                }

            }); 

            frm.TopLevel = true;


            frm.Show();
            // Lets the form start downloading without waiting for the user.
            if (AutoDownload)
            {
                frm.AutoDownload();
            }
        }

        /// <summary>
        /// Extracts the downloaded archive into a fresh GUID-named temp folder so earlier
        /// extractions cannot collide. It recreates the folder tree under destFolder, copies every
        /// file with overwrite, and then removes the temp folder.
        /// </summary>
        private void ExtractAndMoveFiles(string sourceFile, string destFolder)
        {
            String tempPath = Path.GetTempPath();
            String tempFolder = Path.Combine(tempPath, Guid.NewGuid().ToString());
            ZipFile.ExtractToDirectory(frm.DownloadFileName, tempFolder);

            // Create all directories
            foreach (string dirPath in Directory.GetDirectories(tempFolder, "*", SearchOption.AllDirectories))
            {
                // Maps a temp path onto the destination. For example, T\guid\sub with destFolder D
                // becomes D\sub.
                string targetDir = dirPath.Replace(tempFolder.TrimEnd('\\'), destFolder.TrimEnd('\\'));
                if (!Directory.Exists(targetDir))
                    Directory.CreateDirectory(targetDir);
            }

            // Copy all the files
            foreach (string newPath in Directory.GetFiles(tempFolder, "*.*", SearchOption.AllDirectories))
                File.Copy(newPath, newPath.Replace(tempFolder.TrimEnd('\\'), destFolder.TrimEnd('\\')), true);
            // Recursive delete, so the extracted copies go too; the destination keeps its own
            // copies.
            Directory.Delete(tempFolder, true);
            return;


        }
    }

    /// <summary>
    /// Updates the whole product by comparing version strings and launching a setup program.
    /// </summary>
    public class sytarexWebUpdate
    {
        public System.Drawing.Bitmap AppIcon = global::SYTAREX.UI.Properties.Resources.Download;
        public string ProductName = "";
        public string ProductVersion = "";
        public string XMLUpdateURL = "";
        public string SetupParameters = "";
        public string UpdateDownloadAttribute = "URL";
        public SYTAREX.Services.Utility.UpdateCompareLevel VersionCompare = SYTAREX.Services.Utility.UpdateCompareLevel.BUILD;

        public sytarexWebUpdate(string ProductName, string ProductVersion, string XMLUpdateURL, string SetupParameters, SYTAREX.Services.Utility.UpdateCompareLevel VersionCompare)
        {
            this.ProductName = ProductName;
            this.ProductVersion = ProductVersion;
            this.XMLUpdateURL = XMLUpdateURL;
            this.VersionCompare = VersionCompare;
            this.SetupParameters = SetupParameters;
        }

        /// <summary>
        /// Does an autoupdate check if the given interval has passed
        /// </summary>
        /// <param name="IntervalDays">The number of days between update checks</param>
        public void AutoUpdateCheck(int IntervalDays)
        {
            DateTime lastDate;
            try
            {
                lastDate = DateTime.FromOADate( double.Parse(SYTAREX.Services.sytarexRegistry.AppSetting.Load("LastAutoUpdate", "0")));
            }
            catch
            {
                lastDate = DateTime.Today;
            }
            if ((DateTime.Today.Subtract(lastDate).Days <= IntervalDays) && (!XMLUpdateURL.Contains("debug.xml")))
                return;
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("LastAutoUpdate", DateTime.Today.ToOADate().ToString());
            DoCheckForUpdate(true);
        }

        /// <summary>
        /// Checks for an update
        /// </summary>
        /// <remarks>
        /// If the product version in the update file does not match its latest release version, an exception is thrown.
        /// </remarks>
        /// <returns>True if the update setup was started</returns>
        public bool CheckForUpdate(bool Silent = false)
        {
            return DoCheckForUpdate(Silent);
        }

        /// <summary>
        /// Load failures are reported in a message box unless Silent and return false. Manifest
        /// mismatches throw.
        /// </summary>
        bool DoCheckForUpdate(bool Silent = false)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(XMLUpdateURL);
            }
            catch(Exception ex)
            {
                if(!Silent)
                    MessageBox.Show(String.Format("Unable to perform check for update:\n{0}", ex.Message), "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (String.Compare(ProductName, doc.FirstChild.GetAttribute("ProductName", ""), true) != 0)
                throw new System.Exception("The specified Product Name does not match the Product Name in the XMLUpdateURL.");
            // The root's ProductVersion must equal the Version of the root's first child, so the
            // newest release entry is expected first.
            if (!doc.FirstChild.GetAttribute("ProductVersion", "").Equals(doc.FirstChild.FirstChild.GetAttribute("Version", "")))
                throw new System.Exception("The current Product Version does not match the Release Version.");
            // Disposed when the block exits on every return path.
            using (frmWebUpdate frm = new frmWebUpdate())
            {

                frm.Text = String.Format("{0} Web Update", ProductName);
                frm.AppIcon.Image = AppIcon;
                frm.ProductName = ProductName;
                frm.DownloadURL = doc.FirstChild.GetAttribute(UpdateDownloadAttribute, "");
                // Both versions are reduced to numbers at the VersionCompare level. An update
                // exists only when the manifest's number is strictly greater.
                if (SYTAREX.Services.Utility.VersionNumber(doc.FirstChild.GetAttribute("ProductVersion", ""), VersionCompare) <= 
                    SYTAREX.Services.Utility.VersionNumber(ProductVersion,VersionCompare))
                {
                    if(!Silent)
                    {
                        frm.SetNoUpdatesAvailable();
                        frm.ShowDialog();
                    }
                    return false;
                }

                SYTAREX.Services.sytarexFileSpec specFile = new SYTAREX.Services.sytarexFileSpec(frm.DownloadURL);
                SYTAREX.Services.sytarexFileSpec specEXE = new SYTAREX.Services.sytarexFileSpec(Application.ExecutablePath);

                frm.DownloadFileName = String.Format("{0}{1}", Path.GetTempPath(), specFile.FullName);

                // Release notes list every release newer than the running version.
                frm.SetUpdateAvailable(BuildReleaseHTML(doc), "");

                SYTAREX.UI.Dialogs.SplashScreen.HideSplash();

                // On OK the downloaded file is started, with SetupParameters as arguments if any,
                // and the process ends with exit code -1.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    System.Diagnostics.Process pc1 = new System.Diagnostics.Process();
                    pc1.StartInfo.FileName = frm.DownloadFileName;
                    if (SetupParameters.Length > 0)
                        pc1.StartInfo.Arguments = SetupParameters;
                    pc1.Start();
                    Environment.Exit(-1);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds a styled HTML page with one heading and bullet list per root child element. Each
        /// child node's InnerText becomes a list item, inserted as-is.
        /// </summary>
        private string BuildReleaseHTML(XmlDocument doc)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<html>");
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

            // The loop body is the following if statement alone. Elements whose Version is not
            // newer than ProductVersion are left out.
            foreach (XmlElement xe in doc.FirstChild.OfType<XmlElement>())

                if (SYTAREX.Services.Utility.VersionNumber(xe.GetAttribute("Version"), VersionCompare) >
                        SYTAREX.Services.Utility.VersionNumber(ProductVersion, VersionCompare))
                {
                    string ver = "Version " + xe.GetAttribute("Version");
                    string date = xe.GetAttribute("Date");
                    // With a Date, the heading reads "Version 2.1 - " followed by the date;
                    // without one, just "Version 2.1".
                    if (date.Length > 0)
                        ver = ver + " - " + date;
                    sb.AppendLine("<p><h2>" + ver + "</h2></p>");
                    sb.AppendLine("<ul>");
                    foreach (XmlNode xn in xe.ChildNodes)
                        sb.AppendLine("<li>" + xn.InnerText + "</li>");
                    sb.AppendLine("</ul>");
                }

            sb.AppendLine("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }

    }
}
