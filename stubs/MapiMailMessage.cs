/*
 * Stand-in for the Windows Simple MAPI mail message (a host feature: the user's mail program).
 * There is no MAPI here, so the message keeps its subject, body, recipients and files, and
 * ShowDialog hands nothing on. Named in the README.
 */
using System.Collections.Generic;

namespace SYTAREX.Services
{
    public class MapiMailMessage
    {
        public MapiMailMessage(string subject, string body)
        {
            Subject = subject;
            Body = body;
        }

        public string Subject { get; }
        public string Body { get; }
        public List<string> Recipients { get; } = new List<string>();
        public List<string> Files { get; } = new List<string>();

        public void ShowDialog() { }
    }
}
