/*
 * Stand-in for the online Google translation service, which can't be reached here. It gives no
 * translation: every request fails with a WebException, as an unreachable service does; the
 * editor reports it and leaves the texts as they were. Named in the README.
 */
using System.Net;

namespace SYTAREX
{
    public static class GoogleTranslator
    {
        public static string Translate(string Text, string ToLanguage, string FromLanguage)
        {
            throw new WebException("The translation service is not available.");
        }
    }
}
