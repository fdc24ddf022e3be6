/*
 * Holds one name and value as strings and converts between them and "Name = Value" text.
 */
using System;

namespace SYTAREX.Services
{
    public class IWVariable
    {
        public string Name;
        public string Value;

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

        public string Join()
        {
            return Name + " = " + Value;
        }

        public void Split(string item)
        {
            // Only a '=' after the first character splits the text: "A = 1" gives A and 1, while
            // "=1" or "A1" leaves both fields unchanged.
            int pos = item.IndexOf("=");
            if (pos > 0)
            {
                Name = item.Substring(0, pos).Trim();
                Value = item.Substring(pos + 1).Trim();
            }
        }
    }
}
