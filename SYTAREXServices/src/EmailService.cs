using System.Collections.Specialized;
using System.Net;

namespace SYTAREX.Services
{
    /// <summary>
    /// Posts a mail to a web mail service as form fields: to the first URL, and when that fails to
    /// the second; a WebException leaves Send when neither takes it.
    /// </summary>
    public class EmailService
    {
        private readonly string _strURL;
        private readonly string _strBackupURL;

        public EmailService(string URL, string BackupURL)
        {
            _strURL = URL;
            _strBackupURL = BackupURL;
        }

        public void Send(string From, string To, string Subject, string Body, bool IsHTML)
        {
            var fields = new NameValueCollection { { "from", From }, { "to", To }, { "subject", Subject }, { "body", Body }, { "html", IsHTML ? "1" : "0" } };
            using (var client = new WebClient())
            {
                try
                {
                    client.UploadValues(_strURL, fields);
                }
                catch (WebException)
                {
                    client.UploadValues(_strBackupURL, fields);
                }
            }
        }
    }
}
