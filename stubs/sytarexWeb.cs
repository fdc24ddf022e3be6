/*
 * Stand-in for the online translation web service, which can't be reached here. Every request
 * fails with a WebException, as an unreachable service does; the batch translation skips a
 * string whose translation fails, so existing texts are kept. Named in the README.
 */
using System.Net;

namespace SYTAREX.Services
{
    public static class sytarexWeb
    {
        public enum LangPair
        {
            EnglishToChineseSimplified,
            EnglishToFrench,
            EnglishToGerman,
            EnglishToItalian,
            EnglishToJapanese,
            EnglishToKorean,
            EnglishToPortuguese,
            EnglishToRussian,
            EnglishToSpanish
        }

        public static string Translate(string Text, LangPair Pair)
        {
            throw new WebException("The translation service is not available.");
        }
    }
}
