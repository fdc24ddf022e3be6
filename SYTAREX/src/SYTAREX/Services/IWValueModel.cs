using System;
using System.Collections.Generic;
using System.Text;

namespace SYTAREX.Services
{
    /// <summary>
    /// String-to-string map of variable names to values, built from alternating name/value
    /// arguments.
    /// </summary>
    public class IWDictionary : Dictionary<string, string>
    {
        /// <summary>
        /// Simple IW Dictionary building, which goes
        /// Name1, value1, name2, value2
        /// </summary>
        /// <param name="Variables"></param>
        public IWDictionary(params string[] Variables)
        {
            // throw an error when we have mismatched pairs
            if (Variables.Length % 2 != 0)
                throw (new Exception("Variable pairing mismatch."));

            // ("a","1","b","2") gives a=1 and b=2; a repeated name throws from Add.
            for (int i = 0; i < Variables.Length / 2; i++ )
            {
                this.Add(Variables[i*2], Variables[i*2+1]);
            }
        }

        /// <summary>
        /// With Response false, gives "{Set /nr, a = 1}"; with true, gives "{Set , a = 1}".
        /// </summary>
        public string SetCommand(bool Response = false)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in this.Keys)
            {
                sb.Append(String.Format(", {0} = {1}", key, base[key]));
            }

            string _nr = "";
            if (!Response)
                _nr = "/nr";

            return (String.Format("{{Set {1}{0}}}",
                sb.ToString(), _nr));
        }

        public void Debug()
        {
            // Find longest key name.
            int longestKey = 0;
            foreach (string key in this.Keys)
                if (key.Length > longestKey)
                    longestKey = key.Length;

            foreach (string key in this.Keys)
            {
            }
        }

    }

    public class IWVariable
    {
        #region Public Properties

        public string Name;
        public string Value;

        #endregion

        #region Constructors

        public IWVariable()
        {
            Name = "";
            Value = "";
        }

        public IWVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Merge Name and Value pair int SetCommand element, or for
        /// the XMessageLibrary: Property.
        /// </summary>
        /// <returns></returns>
        public string Join()
        {
            return (String.Format("{0} = {1}", Name, Value));
        }

        /// <summary>
        /// Take an Set Command element or XMessageLibrary Property element and
        /// split it into Name, and Value fields.
        /// </summary>
        /// <param name="item"></param>
        public void Split(string item)
        {
            // A missing '=', or one at index 0, leaves Name and Value unchanged.
            int delim = item.IndexOf("=");
            if (delim > 0)
            {
                Name = item.Substring(0, delim).Trim();
                Value = item.Substring(delim + 1).Trim();
            }
        }

        #endregion
    }
}
