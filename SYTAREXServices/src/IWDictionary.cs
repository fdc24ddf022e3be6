/*
 * Holds name/value pairs as strings and renders them as a single Set command text. The constructor
 * reads names and values from alternating arguments, and Debug prints each pair to the debug
 * output.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SYTAREX.Services
{
    public class IWDictionary : Dictionary<string, string>
    {

        /// <summary>
        /// Arguments alternate name, value: ("A","1","B","2") gives {A:"1", B:"2"}. An odd count
        /// throws, and a repeated name makes Add throw.
        /// </summary>
        public IWDictionary(params string[] Variables)
        {
            if (Variables.Length % 2 != 0)
            {
                throw new Exception("Variable pairing mismatch.");
            }
            for (int _v = 0; _v < (Variables.Length / 2); _v++)
            {
                this.Add(Variables[_v * 2], Variables[(_v * 2) + 1]);
            }
        }
        public string SetCommand(bool Response = false)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string variable in this.Keys)
            {
                sb.Append(String.Format(", {0} = {1}", variable, this[variable]));
            }
            string resp = "";
            // Each pair adds ", name = value", so with Response false {A:"1"} renders as "{Set
            // /nr, A = 1}"; the doubled braces in the format are literal.
            if (!Response) resp = "/nr";
            return String.Format("{{Set {1}{0}}}", sb, resp);
        }

        public void Debug()
        {
            int maxLen = 0;
            foreach (string variable in this.Keys)
            {
                if (variable.Length > maxLen) maxLen = variable.Length;
            }
            foreach (string variable in this.Keys)
            {
                System.Diagnostics.Debug.Print("{0} = {1}", variable, this[variable]);
            }    
        }
    }
}
