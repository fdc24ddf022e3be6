/*
 * Maps parameter names to values stored as the attributes of a single XML element named by
 * NodeName. LoadXml replaces the contents, the Xml property rebuilds the element from the current
 * entries, and the getters fall back to a default for absent names.
 */
#region Using Directives

using System.Collections.Generic;
using System.Xml;

#endregion

namespace SYTAREX.Services.Types
{
    public class ParameterDictionary : Dictionary<string, string>
    {
        #region Public Properties

        /// <summary>
        /// Used both to find the element when loading and to name it when writing. The string
        /// constructor always loads with this default name, since the field is set before the
        /// constructor body runs.
        /// </summary>
        public string NodeName = "ParameterDictionary";

        #endregion

        public ParameterDictionary(string xml)
        {
            LoadXml(xml);
        }

        public ParameterDictionary( )
        {
        }

        #region Public Functions

        public void LoadXml(string Xml)
        {
            this.Clear();

            // An empty string leaves the dictionary empty. So does XML that fails to parse or
            // lacks a root element named NodeName, since the exception is discarded.
            if (Xml.Length > 0)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(Xml);
                    XmlElement ele = (XmlElement)doc.SelectSingleNode(NodeName);
                    foreach (XmlAttribute attr in ele.Attributes)
                        this.Add(attr.Name, attr.Value);
                }
                catch
                {
                }
            }
        }

        public string Xml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement command = doc.CreateElement(NodeName);
                doc.AppendChild(command);
                foreach (string key in this.Keys)
                    command.SetAttribute(key, this[key]);
                return (doc.OuterXml);
            }
        }

        public string GetParameterValue(string Name)
        {
            return this.GetParameterValue(Name, "");
        }

        /// <summary>
        /// A missing or empty value returns Default. Any other text goes to SafeDataCaster.ToBool
        /// with false as its fallback.
        /// </summary>
        public bool GetParameterValuesBool(string Name, bool Default = true)
        {
            string val = this.GetParameterValue(Name);
            if (val.Length == 0)
                return (Default);
            else
            {
                return (SafeDataCaster.ToBool(val, false));
            }
        }

        public string GetParameterValue(string Name, string Default = "")
        {
            if (this.ContainsKey(Name))
                return (base[Name]);
            else
                return (Default);
        }
        #endregion
    }
}
