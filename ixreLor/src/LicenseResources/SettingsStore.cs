using System;
using System.Collections.Generic;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Runtime;
using System.IO;
using System.Xml;

namespace LicenseResources
{
    internal class SettingsStore 
    { 
       private List<string> flags = new List<string>();
        internal Dictionary<string, string> Values = new Dictionary<string, string>();

        internal List<string> Aliases = new List<string>();
        private string label = "";
        private string owner = "";
        private string location = "";
        private string selectedPage = "";

        /// <summary>
        /// Remark is saved only when some other change triggers Persist.
        /// </summary>
        public string Remark = "";
        /// <summary>
        /// The file is read if it exists. Otherwise a file with empty settings is written at once,
        /// so later loads always find one.
        /// </summary>
        internal SettingsStore()
        {
            string strFilePath = GetStoragePath();
            if (File.Exists(strFilePath))
            {
                Load();
            }
            else
            {
                Persist();
            }
        }

        internal string GetValue(string key)
        {
            if (key.Length == 0)
                return "";

            try
            {
                if (this.Values.ContainsKey(key))
                {
                   return this.Values[key];
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        internal void SetValue(string key, string value)
        {
            // Empty keys or values are ignored, so a stored value cannot be cleared to "" through
            // this method.
            if (key.Length == 0 || value.Length == 0)
                return;

            if (this.Values.ContainsKey(key))
            {
                this.Values[key] = value;
            }
            else
            {
                this.Values.Add(key, value);
            }

            Persist();
        }

        internal string GetSelectedPage()
        {
            try
            {
                return this.selectedPage;
            }
            catch
            {
                return "";
            }
        }

        internal void SetSelectedPage(string page)
        {
            this.selectedPage = page;
            Persist();
        }

        internal bool HasFlag(string flag)
        {
            // An empty flag is answered from BlobReader rather than from the list.
            if (flag.Length == 0)
                return BlobReader.ReadInt32(1148) != 0;

            return this.flags.Contains(flag);
        }

        
        internal void AddFlag(string flag)
        {

            // Flags are stored upper-cased, but HasFlag and RemoveFlag compare exactly. Callers
            // must pass the upper-case form to find or remove one.
            flag = flag.ToUpper();

            if (flag.Length == 0)
                return;

            if (!this.flags.Contains(flag))
            {
                this.flags.Add(flag);
                Persist();
            }
        }

        internal void RemoveFlag(string flag)
        {
            if (flag.Length == 0)
                return;

            if (this.flags.Contains(flag))
            {
                // Contains was checked just above, so this Remove always succeeds.
                bool res = this.flags.Remove(flag);
                Persist();

            }
        }

        /// <summary>
        /// The return value comes from BlobReader on both success and failure, not from the outcome
        /// of the save itself.
        /// </summary>
        internal bool TrySave()
        {
            try
            {
                Persist();

                return BlobReader.ReadInt32(1152) != 0;
            }
            catch
            {
               return BlobReader.ReadInt32(1156) != 0;
            }
        }


        public void SetDetails(string label, string owner, string location)
        {
            this.label = label;
            this.owner = owner;
            this.location = location;

            Persist();

        }

        public string Label
        {
            get { return this.label; }
            // These setters change memory only. Use SetDetails to have the change written to disk.
            set { this.label = value; }
        }

        public string Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// The whole file is rebuilt and overwritten on each call, so every member must be written
        /// here or it is lost.
        /// </summary>
        internal void Persist()
        {
            XmlDocument doc = new XmlDocument();
            // Load reads these exact element and attribute names, so any rename here must be made
            // there too. The attribute names differ from the field names they hold.
            XmlElement ele = doc.CreateElement("HardLicense");
            XmlNode eleNode = doc.AppendChild(ele);

            ele.SetAttribute("SoftAddress", this.selectedPage);
            ele.SetAttribute("LastSoftAddress", this.Remark);
            ele.SetAttribute("LicensedMemory", label);
            ele.SetAttribute("LicensedUser", owner);
            ele.SetAttribute("TrialAddresses", location);

            XmlElement accounts = doc.CreateElement("Accounts");
            XmlNode accountsNode = ele.AppendChild(accounts);
            foreach (string account in Values.Keys)
            {
                XmlElement area = doc.CreateElement("Area");
                XmlNode areaNode = accounts.AppendChild(area);
                area.SetAttribute("Key", account);
                area.SetAttribute("Value", Values[account]);
            }

            XmlElement hards = doc.CreateElement("Hards");
            XmlNode hardsNode = ele.AppendChild(hards);

            foreach (string hard in flags)
            {
                XmlElement hardEle = doc.CreateElement("Hard");
                XmlNode hardNode = hards.AppendChild(hardEle);
                hardEle.SetAttribute("Key", hard);
            }


            XmlElement hardsDisabled = doc.CreateElement("DisabledSytarexMachines");
            XmlNode hardsDisabledNode = ele.AppendChild(hardsDisabled);

            string hardDisabled;
            foreach (string hard in Aliases)
            {
                hardDisabled = hard;

                XmlElement hardEleDisabled = doc.CreateElement("HardDisabled");
                XmlNode hardNodeDisabled = hardsDisabled.AppendChild(hardEleDisabled);
                hardEleDisabled.SetAttribute("Key", hardDisabled);
            }


            doc.Save(GetStoragePath());
        }

        private void Load()
        {
            string strFilePath = GetStoragePath();

            if (!File.Exists(strFilePath))
            {
                return;
            }


            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the file are never fetched.
            doc.XmlResolver = null;
            doc.Load(strFilePath);

            // The root must be the document's first child. Persist writes no XML declaration, so
            // its own files meet this. A file that starts with a declaration or comment fails this
            // cast.
            XmlElement rootNode = (XmlElement)doc.FirstChild;

            location = rootNode.GetAttribute("TrialAddresses");

            this.Remark = rootNode.GetAttribute("LastSoftAddress");

            this.selectedPage = rootNode.GetAttribute("SoftAddress");

            label = rootNode.GetAttribute("LicensedMemory");
            owner = rootNode.GetAttribute("LicensedUser");
            XmlElement accounts = (XmlElement)rootNode.SelectSingleNode("Accounts");

            if (accounts != null)
            {
                foreach (XmlElement area in accounts.SelectNodes("Area"))
                {
                    // Add throws on a key that appears twice in the file. A file written by
                    // Persist never has duplicates, since its keys come from a dictionary.
                    this.Values.Add(area.GetAttribute("Key"), area.GetAttribute("Value"));
                }
            }

            accounts = (XmlElement)rootNode.SelectSingleNode("Hards");


            if (accounts != null)
            {
                foreach (XmlElement area in accounts.SelectNodes("Hard"))
                {
                    this.flags.Add(area.GetAttribute("Key"));
                }
            }


            accounts = (XmlElement)rootNode.SelectSingleNode("DisabledSytarexMachines");


            if (accounts != null)
            {
                foreach (XmlElement area in accounts.SelectNodes("HardDisabled"))
                {
                    this.Aliases.Add(area.GetAttribute("Key"));
                }
            }
        }
        internal static string GetStoragePath()
        {

            // Folders are tried in this order, and the first one that exists or can be created
            // wins. The third is the user's home folder, built from two variables, for example
            // "C:" + "\Users\name".
            List<string> paths = new List<string>();

            paths.Add(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            paths.Add(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\sytarexSoft");
            paths.Add(Environment.GetEnvironmentVariable("SystemDrive") + Environment.GetEnvironmentVariable("HOMEPATH"));

            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    return BuildFilePath(path);

                }
                else
                {
                    // The attempt is logged before the create, and again below if the create
                    // fails.
                    TextHelpers.SaveTextToFile(StringTable.ReadString(2930) + path);
                    try
                    {
                        DirectoryInfo dir = Directory.CreateDirectory(path);
                       
                    }
                    catch
                    {

                    }

                    if (Directory.Exists(path))
                    {
                        return BuildFilePath(path);
                    }
                    else
                    {
                        TextHelpers.SaveTextToFile(StringTable.ReadString(2957) + path);
                    }

                }
            }

            // The result is empty when no folder could be used. Later saves and loads then get an
            // empty path.
            return ""; //not find
        }

        private static string BuildFilePath(string folder)
        {
            // For example, "C:\ProgramData" gives "C:\ProgramData\sytarexLicense1.xml".
            return folder + @"\sytarexLicense1.xml";
        }


    }
}
