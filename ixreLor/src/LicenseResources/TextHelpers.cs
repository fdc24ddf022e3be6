using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace LicenseResources
{
    internal static class TextHelpers
    {
        /// <summary>
        /// Looks up the system's web proxy (it may search the network) and lets it use the user's logon.
        /// </summary>
        internal static void EnsureConfigured()
        {
            WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// A 25-character code of letters and digits in five groups, e.g. "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY".
        /// </summary>
        internal static string NormalizeCode(string code)
        {
            if (!Regex.IsMatch(code, "^[A-Z0-9]{25}$"))
                throw new FormatException();
            return Regex.Replace(code, "(.{5})(?!$)", "$1-");
        }

        internal static void SaveTextToFile(string text)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "ixreLor.log"), DateTime.Now + " " + text + Environment.NewLine);
        }
    }
}
