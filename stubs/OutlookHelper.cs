/*
 * Stand-in for the Outlook automation helper (Outlook is a host program, reached through COM).
 * There is no Outlook here, so no mail draft opens: both calls return without doing anything.
 * Named in the README.
 */
namespace SYTAREX.Services
{
    public static class OutlookHelper
    {
        public static void NewEMail(string To, string Subject, string Body) { }

        public static void NewEMailWithAttachment(string To, string Cc, string Subject, string Body, string FileName) { }
    }
}
