/*
 * Speaks a brace-delimited text protocol over the base socket: commands such as {Execute ...},
 * {Set ...} and {get ...} go out through Send, and IWProcessResponse parses each reply once
 * Receive has read it. Blocking calls set the receive mode to Sync, clear a result field, send,
 * start a read, and then poll Wait until IWProcessResponse fills that field or TIMEOUT passes. In
 * ASync mode the same parser raises events instead, marshalled to a UI thread where a handler's
 * target needs it. IWProcessResponse starts a new read after every message, so one read stays
 * pending between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using System.Diagnostics;

namespace SYTAREX.Services
{
    public class IWSocketService : SocketService
    {
        /// <summary>
        /// Tells IWProcessResponse whether parsed values go to the result fields read by the
        /// blocking getters (Sync) or to the events (ASync). The last getter called sets it.
        /// </summary>
        private enum RecieveModes
        {
            Sync,
            ASync,
        }

        public delegate void IWGetVariblesReceivedDelegate(IWDictionary Variables);
        /// <summary>
        /// Set by the handler overload of IWGetVariablesASync and never cleared. Once set, it is
        /// raised in place of the IWGetVariblesReceived event for every later value reply.
        /// </summary>
        private IWGetVariblesReceivedDelegate _IWGetVariblesReceivedHandler;
        public event IWGetVariblesReceivedDelegate IWGetVariblesReceived;

        public delegate void IWGetTableReceivedDelegate(DataTable dt);
        public event IWGetTableReceivedDelegate IWGetTableReceived;

        public delegate void IWMessageReceivedDelegate(string Message);
        public event IWMessageReceivedDelegate IWMessageReceived;

        private RecieveModes _RecieveMode = RecieveModes.ASync;
        /// <summary>
        /// Result slots filled by IWProcessResponse; blocking callers set them to null first and
        /// treat non-null as the reply having arrived.
        /// </summary>
        private IWDictionary _recVariables;
        private DataTable _recTable;
        private string _recExecuteResponse;

        public void IWExecuteASync(string Command)
        {
            IWExecuteASync(null, Command);
        }

        public void IWExecuteASync(DataSentCallback callback, string Command)
        {
            // Unlike IWExecute, the command carries /nr and no reply is read. Wait only blocks
            // until the send completes or TIMEOUT passes.
            string Data = String.Format("{{Execute /nr, {0}}}", Command);
            Debug.Print("IW :: {0}", Data);
            Send(callback, Data);
            Wait();
        }

        public string IWExecute(string Command)
        {
            string Data = String.Format("{{Execute {0}}}", Command);
            Debug.Print("IW :: {0}", Data);
            // IWExecute does not set the receive mode: IWProcessResponse copies the Data of every
            // parsed reply into _recExecuteResponse, whatever its command.
            _recExecuteResponse = null;
            Send(null, Data);
            // Starting the read clears the buffer that still holds the outgoing text, so
            // GetCurrentData then returns only the reply.
            IWReceive();
            // The loop waits for a reply for at most TIMEOUT in all, then throws.
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recExecuteResponse == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + Data);
                Wait();
            }
            // Only the text after the first comma is returned, trimmed: Data "0, done" returns
            // "done". Data without a comma is returned whole.
            if (_recExecuteResponse.Contains(","))
            {
                _recExecuteResponse = _recExecuteResponse.Substring(_recExecuteResponse.IndexOf(",") + 1).Trim();
            }
            return _recExecuteResponse;
        }

        /// <summary>
        /// Set by IWSetVariablesComplete, which OnSendCallback invokes once the send has written at
        /// least one byte.
        /// </summary>
        bool _blnSendComplete;
        public void IWSetVariables(params string[] Variables)
        {
            string Data = new IWDictionary(Variables).SetCommand(false);
            Debug.Print("IW :: {0}", Data);
            _blnSendComplete = false;
            Send(IWSetVariablesComplete, Data);
            // The loop ends only after that callback has run; each pass blocks in Wait for up to
            // TIMEOUT.
            while (!_blnSendComplete)
                Wait();
        }

        private void IWSetVariablesComplete()
        {
            _blnSendComplete = true;
        }

        public void IWSetVariablesASync(params string[] Variables)
        {
            IWSetVariablesASync(null, Variables);
        }

        public void IWSetVariablesASync(DataSentCallback callback, params string[] Variables)
        {
            // An odd number of arguments makes the IWDictionary constructor throw before anything
            // is sent.
            string Data = new IWDictionary(Variables).SetCommand(false);
            Debug.Print("IW :: {0}", Data);
            Send(callback, Data);
            Wait();
        }

        public void IWSetVariablesASync(IWDictionary Variables)
        {
            IWSetVariablesASync(null, Variables);
        }

        public void IWSetVariablesASync(DataSentCallback callback, IWDictionary Variables)
        {
            string Data = Variables.SetCommand(false);
            Debug.Print("IW :: {0}", Data);
            Send(callback, Data);
            Wait();
        }

        public void IWSetVariablesASync(List<IWVariable> Variables)
        {
            IWSetVariablesASync(null, Variables);
        }

        public void IWSetVariablesASync(DataSentCallback callback, List<IWVariable> Variables)
        {
            StringBuilder parameters = new StringBuilder();
            foreach (IWVariable variable in Variables)
            {
                parameters.Append(String.Format(", {0}", variable.Join()));
            }
            // Builds the same text as SetCommand(false): a list with A=1 and B=2 gives "{Set /nr,
            // A = 1, B = 2}".
            string Data = String.Format("{{Set /nr{0}}}", parameters);
            Debug.Print("IW :: {0}", Data);
            Send(callback, Data);
            Wait();
        }

        public void IWGetVariablesASync(IWGetVariblesReceivedDelegate IWGetVariblesReceivedHandler, params string[] Variables)
        {
            // The stored handler outlives this call: IWProcessResponse prefers it to the
            // IWGetVariblesReceived event for all later value replies.
            _IWGetVariblesReceivedHandler = IWGetVariblesReceivedHandler;
            string Data = String.Format("{{get {0}}}", string.Join(",", Variables));
            Debug.Print("IW :: {0}", Data);
            Send(null, Data);
            Wait();
            // The mode is switched only after the send has completed or Wait has timed out; then a
            // new read is started with IWProcessResponse as its callback.
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Without a handler argument, any handler stored by the other overload still takes
        /// precedence over the event.
        /// </summary>
        public void IWGetVariablesASync(params string[] Variables)
        {
            string Data = String.Format("{{get {0}}}", string.Join(",", Variables));
            Debug.Print("IW :: {0}", Data);
            Send(null, Data);
            Wait();
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        public IWDictionary IWGetVariables(params string[] Variables)
        {
            // Names are joined with commas only: ("A","B") sends "{get A,B}".
            string Data = String.Format("{{get {0}}}", string.Join(",", Variables));
            Debug.Print("IW :: {0}", Data);
            // Sync mode and a null slot are set before sending, so the reply is stored in
            // _recVariables rather than raised as an event.
            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;
            Send(null, Data);
            Wait();
            IWReceive();
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + Data);
                Wait();
            }
            return _recVariables;
        }

        public string IWGetVariable(string Variable)
        {
            string Data = String.Format("{{get {0}}}", Variable);
            Debug.Print("IW :: {0}", Data);
            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;
            Send(null, Data);
            Wait();
            IWReceive();
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + Data);
                Wait();
            }
            // Returns the first value the dictionary enumerates, or "" when the reply held no name
            // = value pair.
            foreach (string value in _recVariables.Values)
            {
                return value;
            }
            return "";
        }

        /// <summary>
        /// Invokes each subscriber separately. A handler whose target implements ISynchronizeInvoke
        /// and reports InvokeRequired runs through Invoke, which blocks until it finishes. Any
        /// exception from a handler is swallowed, so the remaining handlers still run.
        /// </summary>
        protected void SafeRaiseIWGetVariblesReceived(IWGetVariblesReceivedDelegate Event, IWDictionary Variables)
        {
            if (Event != null)
            {
                foreach (IWGetVariblesReceivedDelegate handler in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncer = handler.Target as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                        {
                            // Invoke passes only this handler, so it alone runs on the UI thread
                            // for this entry.
                            syncer.Invoke(handler, new object[] { Variables });
                        }
                        else
                        {
                            handler(Variables);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }


        public DataTable IWGetTable(string ExposedName)
        {
            string Data = String.Format("{{get {0}}}", ExposedName);
            Debug.Print("IW :: {0}", Data);
            // Sync mode makes IWProcessResponse store the parsed table in _recTable instead of
            // raising IWGetTableReceived.
            _RecieveMode = RecieveModes.Sync;
            _recTable = null;
            Send(null, Data);
            Wait();
            //  wait for the response to finish
            IWReceive();
            // An empty XML part yields an empty table, which also ends this loop.
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recTable == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + Data);
                Wait();
            }
            return _recTable;
        }

        public void IWGetTableASync(string ExposedName)
        {
            string Data = String.Format("{{get {0}}}", ExposedName);
            Debug.Print("IW :: {0}", Data);
            Send(null, Data);
            Wait();
            // In ASync mode the table goes to IWGetTableReceived, which receives null when the
            // reply's XML part is empty.
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        protected void SafeRaiseIWGetTableReceived(IWGetTableReceivedDelegate Event, DataTable dt)
        {
            if (Event != null)
            {
                foreach (IWGetTableReceivedDelegate handler in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncer = handler.Target as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                        {
                            syncer.Invoke(handler, new object[] { dt });
                        }
                        else
                        {
                            handler(dt);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Starts a read whose completion runs IWProcessResponse, and that method calls this again.
        /// Reads therefore repeat for as long as the socket stays connected.
        /// </summary>
        public void IWReceive()
        {
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Runs as the receive callback on the socket's completion thread, with the buffer holding
        /// the whole text gathered by the read.
        /// </summary>
        private void IWProcessResponse()
        {
            string Command;
            string Data;
            if (ParseIWMessage(GetCurrentData(), out Command, out Data))
            {
                Debug.Print("Command : {0}", Command);
                Debug.Print("Data    : {0}", Data);
                _recExecuteResponse = Data;
                if (Command == "value")
                {
                    IWDictionary Variables = new IWDictionary();
                    // Pairs are split on ',' and '=', e.g. "A = 1, B = x" gives {A:"1", B:"x"}; a
                    // piece with no '=' is joined back onto the previous value.
                    string[] Variable = Data.Split(',');
                    List<string> pairs = new List<string>();
                    foreach (string var in Variable)
                    {
                        if (var.IndexOf("=") >= 0)
                            pairs.Add(var);
                        else if (pairs.Count > 0)
                            pairs[pairs.Count - 1] += "," + var;
                    }
                    foreach (string var in pairs)
                    {
                        // Every entry in pairs contains '=', so the split on the first '=' is
                        // defined. A name repeated in one reply makes Add throw; the receive
                        // callback's catch reports it, and the steps at the end of this method are
                        // skipped.
                        string variable = var.Substring(0, var.IndexOf("=")).Trim();
                        string value = var.Substring(var.IndexOf("=") + 1).Trim();
                        Variables.Add(variable, value);
                    }
                    if (_RecieveMode == RecieveModes.Sync)
                    {
                        _recVariables = Variables;
                    }
                    else
                    {
                        // A handler stored by IWGetVariablesASync wins over the public event; only
                        // one of the two is raised.
                        if (_IWGetVariblesReceivedHandler != null)
                        {
                            SafeRaiseIWGetVariblesReceived(_IWGetVariblesReceivedHandler, Variables);
                        }
                        else if (IWGetVariblesReceived != null)
                        {
                            SafeRaiseIWGetVariblesReceived(IWGetVariblesReceived, Variables);
                        }
                    }
                }
                else if (Command == "xmltable")
                {
                    if (_RecieveMode == RecieveModes.Sync)
                        _recTable = ParseIWXMLTable(Data) ?? new DataTable();
                    else
                    {
                        if (IWGetTableReceived != null)
                            SafeRaiseIWGetTableReceived(IWGetTableReceived, ParseIWXMLTable(Data));
                    }
                }
                else
                {
                    // Replies other than value and xmltable are raised only when IWMessageReceived
                    // has subscribers. The waiter is released and the next read started before
                    // raising, so a read is pending while handlers run. Without subscribers, such
                    // replies leave only the _recExecuteResponse copy.
                    if (IWMessageReceived != null)
                    {
                        _waitHandle.Set();
                        IWReceive();
                        // The message is the command alone when Data is empty; otherwise the
                        // command and Data are joined by a space, e.g. "ok done".
                        SafeRaiseMessageReceived(IWMessageReceived, Data.Length > 0 ? Command + " " + Data : Command);
                    }
                }
            }
            // Releases any Wait in the polling loops and starts the next read, which clears the
            // buffer for the following message.
            _waitHandle.Set();
            IWReceive();
        }

        protected void SafeRaiseMessageReceived(IWMessageReceivedDelegate Event, string Message)
        {
            if (Event != null)
            {
                foreach (IWMessageReceivedDelegate handler in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncer = handler.Target as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                        {
                            syncer.Invoke(handler, new object[] { Message });
                        }
                        else
                        {
                            handler(Message);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// "{XML" replies are tagged "xmltable" with Data from the first '&lt;'; "{Cmd rest}" gives
        /// a lowercased Cmd and trimmed rest; anything else becomes the command with empty Data. An
        /// empty message returns false.
        /// </summary>
        private bool ParseIWMessage(string Message, out string Command, out string Data)
        {
            Command = "";
            Data = "";
            Message = Message.Trim();
            if (Message.Length == 0) return false;
            Debug.Print(String.Format("\r\nIW Message : {0}", Message));
            // An "{XML" reply yields Data from the first '<' to the end of the trimmed message;
            // without any '<', Data stays empty.
            if (Message.StartsWith("{XML"))
            {
                Command = "xmltable";
                if (Message.Contains("<"))
                    Data = Message.Substring(Message.IndexOf("<"));
                return true;
            }
            else
            {
                // A braced message with a space splits at the first space: "{Value A = 1}" gives
                // command "value" and Data "A = 1".
                if (Message[0] == '{' && Message[Message.Length - 1] == '}')
                {
                    Message = Message.Substring(1, Message.Length - 2);
                    if (Message.Contains(" "))
                    {
                        Command = Message.Substring(0, Message.IndexOf(" ")).Trim().ToLower();
                        Data = Message.Substring(Message.IndexOf(" ")).Trim();
                        return true;
                    }
                }
                // A one-word braced message arrives here with its braces already stripped, so
                // "{Ok}" gives command "Ok", not lowercased. Unbraced text is kept whole.
                Command = Message;
                return true;
            }
        }

        /// <summary>
        /// Returns null for blank input. Otherwise it returns a table whose columns are the Name
        /// attributes of every Property element with Style 2, and whose cells are the inner texts
        /// of each such element's children.
        /// </summary>
        private DataTable ParseIWXMLTable(string Data)
        {
            DataTable dt;
            if (Data.Trim().Length == 0)  return null;
            dt = new DataTable();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Data.Trim());
                Dictionary<string, List<string>> columnValues = new Dictionary<string, List<string>>();
                foreach (XmlNode propertyNode in doc.SelectNodes("//Property[@Style='2']"))
                {
                    if (propertyNode is XmlElement)
                    {
                        XmlElement propertyElement = (XmlElement)propertyNode;
                        dt.Columns.Add(propertyElement.GetAttribute("Name"));
                        List<string> valueList = new List<string>();
                        // Child elements become values in order; a text or comment child fails the
                        // cast and ends parsing in the catch below.
                        foreach (XmlElement valueElement in propertyNode.ChildNodes)
                        {
                            valueList.Add(valueElement.InnerText);
                        }

                        columnValues.Add(propertyElement.GetAttribute("Name"), valueList);
                    }
                }
                // The row count comes from the first column: Property X with children 1, 2 and
                // Property Y with a, b give rows (1, a) and (2, b). With no matching Property, or
                // a column shorter than the first, the indexing throws and the partly filled table
                // is returned.
                int rowCount = columnValues[dt.Columns[0].ColumnName].Count;
                for (int _r = 0; _r < rowCount; _r++)
                {
                    DataRow row = dt.NewRow();
                    foreach (string key in columnValues.Keys)
                    {
                        row[key] = columnValues[key][_r];
                    }
                    dt.Rows.Add(row);
                }
            }
            catch (Exception err)
            {
                Debug.Print("\r\n\r\n\r\nParse Table:\r\n{0}\r\n\r\n{1}", err.Message, Data);
            }
            return dt;
        }

        /// <summary>
        /// Builds text only, without sending: A=1 and B=2 give "{Set /nr, A = 1, B = 2}", and an
        /// empty list gives "{Set /nr, }".
        /// </summary>
        public string CreateSetMessage(List<IWVariable> variableList)
        {
            StringBuilder parameters = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (parameters.Length > 0)
                    parameters.Append(", ");
                parameters.Append(variable.Join());
            }
            return "{Set /nr, " + parameters + "}";
        }

        public string CreateSetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);
            return CreateSetMessage(variableList);
        }

        /// <summary>
        /// Sends nothing. Names are joined with ", " after a capitalised Get, e.g. "{Get A, B}",
        /// unlike the "{get A,B}" text the getters send.
        /// </summary>
        public string CreateGetMessage(List<IWVariable> variableList)
        {
            StringBuilder parameters = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (parameters.Length > 0)
                    parameters.Append(", ");
                parameters.Append(variable.Name);
            }
            return "{Get " + parameters + "}";
        }

        public string CreateGetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);
            return CreateGetMessage(variableList);
        }

        /// <summary>
        /// Returns an empty list unless the message passes ValidateValueMessage.
        /// </summary>
        public List<IWVariable> ParseValueMessage(string message)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            if (!ValidateValueMessage(message))
                return variableList;
            // Drops the six characters "{Value" and the last character: "{Value A = 1, B = 2}"
            // leaves " A = 1, B = 2". Values containing commas are split here, and an item without
            // '=' gives a variable with empty name and value.
            message = message.Substring(6, message.Length - 7);
            string[] variables = message.Split(',');
            foreach (string item in variables)
            {
                IWVariable variable = new IWVariable();
                variable.Split(item);
                variableList.Add(variable);
            }
            return variableList;
        }

        public string ParseXMLMessage(string message)
        {
						string xmlBody = "";
            // Returns the text after the first ']', or "" when there is none or it is the first
            // character: "[T]<a/>" gives "<a/>".
            int index = message.IndexOf("]");
            if (index > 0)
            {
                xmlBody = message.Substring(index + 1);
            }
            return xmlBody;
        }

        public string GetMessageHeader(string message)
        {
            int index = message.IndexOf(" ");
            if (index < 2)
                return "";
            // Substring(1, index) takes the characters from position 1 through the first space,
            // which Trim removes: "{Value A = 1}" has its space at 6 and gives "Value". A space
            // before position 2 gives "".
            return message.Substring(1, index).Trim();
        }

        /// <summary>
        /// Requires at least 10 characters and "Value", case-sensitive, at positions 1 to 5; the
        /// first character is not checked.
        /// </summary>
        private bool ValidateValueMessage(string message)
        {
            if (message.Length < 10)
                return false;
            string header = message.Substring(1, 5);
            if (header != "Value")
                return false;
            return true;
        }

    }
}
