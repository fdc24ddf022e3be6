/*
 * Stand-in for the online Google translation service, which can't be reached here. It gives no
 * translation: the result is "", which the editor treats as untranslated, so blank texts stay
 * blank and still count as missing. Named in the README.
 */
namespace SYTAREX
{
    public static class GoogleTranslator
    {
        public static string Translate(string Text, string ToLanguage, string FromLanguage)
        {
            return "";
        }
    }
}
