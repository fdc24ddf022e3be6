/*
 * Relays UI notifications as events: status text, message-bar text, progress percentages,
 * diagnostic log text and component messages. It can also ask a subscriber for the parent form.
 * Each sending method formats its input and raises the matching event only when a handler is
 * attached, so with no subscribers the calls do nothing. Return values from component message
 * handlers are discarded.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;

namespace SYTAREX.Services
{
    public class MessageBroker
    {
        public delegate void DiagLogEventHandler(string Text);

        public event DiagLogEventHandler DiagLogEvent;
        public event DiagLogEventHandler DiagLogExecutionTimeEvent;

        public delegate void StatusMessageHandler(string Message);

        public event StatusMessageHandler StatusMessage;
        public event StatusMessageHandler BarMessage;
        public delegate void ProgressHandler(int Percent);
        public event ProgressHandler ProgressMessage;

        public delegate string ComponentMessageHandler(object sender, string message, EventArgs args);

        public event ComponentMessageHandler ComponentMessage;

        public delegate Form GetParentFormHandler();

        public event GetParentFormHandler GetParentForm;

        public void SendComponentMessageQuickFind(object sender, string Key)
        {
            // Sends the fixed message "DoQuickFind" with the key wrapped in SecondaryKeyEventArgs.
            // Unlike SendComponentMessage, it does not drop a null sender.
            if (ComponentMessage != null)
                ComponentMessage(sender, "DoQuickFind", new SecondaryKeyEventArgs(Key));
        }
        public void SendComponentMessage(object sender, string message, EventArgs args = null)
        {
            // A null sender silently drops the message, even when handlers exist.
            if ((ComponentMessage == null)
                || (sender == null))
                return;
            ComponentMessage(sender, message, args);
        }
        public void SendStatusMessage(string Format, params object[] Args)
        {
            // String.Format throws FormatException if Format refers to more arguments than Args
            // holds.
            SendStatusMessage(String.Format(Format, Args));
        }
        public void SendStatusMessage(string Message = "")
        {
            if (StatusMessage != null)
                StatusMessage(Message);
        }

        public void SendProgressMessage(int Percent)
        {
            // Only the upper bound is clamped: 150 becomes 100, but negative values pass through
            // unchanged.
            if (Percent > 100)
                Percent = 100;
            if (ProgressMessage != null)
                ProgressMessage(Percent);
        }

        public void AddMessageBar(string Message)
        {
            if (BarMessage != null)
                BarMessage(Message);
        }
        public void DiagLog(SqlCommand cmd)
        {
            var sb = new StringBuilder(cmd.CommandText);
            sb.AppendLine();
            foreach (SqlParameter param in cmd.Parameters)
            {
                // Each parameter is written on its own indented line beneath the SQL text, e.g. "
                // @id = 5".
                sb.AppendLine(string.Format("   {0} = {1}", param.ParameterName, param.Value));
            }
            DiagLog(sb.ToString());
        }
        public void DiagLog(string Format, params object[] Args)
        {
            DiagLog(String.Format(Format, Args));
        }
        public void DiagLog(string Text)
        {
            if (DiagLogEvent != null)
                DiagLogEvent(String.Format("\n\n{0}", Text));
        }

        public void DiagLogExecutionTime(TimeSpan time)
        {
            // The first field is total minutes, not the minutes component. For example, 1 h 5 min
            // 3.25 s formats as "Execution Time: 65:03:0250".
            string Text = String.Format("Execution Time: {0:00}:{1:00}:{2:0000}",
                                        (int)time.TotalMinutes, time.Seconds, time.Milliseconds);
            if (DiagLogExecutionTimeEvent != null)
                DiagLogExecutionTimeEvent(Text);
        }

        public void DiagLogError(Exception err)
        {
            DiagLog(String.Format("ERROR : {0}", err.Message));
        }

        public Form ParentForm
        {
            // This is null when no provider is subscribed. Otherwise it is whatever the last
            // subscribed provider returns.
            get { return GetParentForm != null ? GetParentForm() : null; }
        }
    }

    public class SecondaryKeyEventArgs : EventArgs
    {
        public string Key;
        public SecondaryKeyEventArgs(string Key)
        {
            this.Key = Key;
        }
    }
}
