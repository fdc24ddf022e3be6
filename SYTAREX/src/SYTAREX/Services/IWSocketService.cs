/*
 * Talks to an IW endpoint over the inherited socket by sending braced text commands such as
 * {Execute ...}, {Set ...} and {get ...}, and by parsing the braced replies. Each request goes out
 * through Send. IWReceive arms Receive with IWProcessResponse, which parses each reply, routes it
 * by its command word and then re-arms itself. Blocking calls clear a result field, set Sync mode
 * and poll until IWProcessResponse fills that field or TIMEOUT milliseconds pass. ASync calls
 * leave results to handlers and events. The receive mode, stored handler and result fields are
 * shared by all requests, and the helpers at the end build and parse messages without using the
 * socket.
 */
using SYTAREX.Services.XMLocalize;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using SYTAREX.Services.Types;

namespace SYTAREX.Services
{
    public class IWSocketService : SocketService
    {
        #region Minumium Functions

        #region Events

        #region IWValue


        /// <summary>
        /// Signature for receivers of a parsed value reply; the dictionary maps each variable name
        /// to its trimmed value text.
        /// </summary>
        public delegate void IWGetVariblesReceivedDelegate(IWDictionary Variables);
        /// <summary>
        /// Raised for async value replies only when no per-call handler has been stored by
        /// IWGetVariablesASync.
        /// </summary>
        public new event IWGetVariblesReceivedDelegate IWGetVariblesReceived;

        /// <summary>
        /// Per-call handler set by the handler overload of IWGetVariablesASync. It is never cleared
        /// in this class, so it keeps taking every later async value reply ahead of the event.
        /// </summary>
        private IWGetVariblesReceivedDelegate _IWGetVariblesReceivedHandler;

        #endregion

        #region IWTable
        public delegate void IWGetTableReceivedDelegate(DataTable dt);
        /// <summary>
        /// Raised for xmltable replies that arrive while the mode is ASync.
        /// </summary>
        public event IWGetTableReceivedDelegate IWGetTableReceived;
        #endregion

        #region IWMessage
        public delegate void IWMessageReceivedDelegate(string Message);
        /// <summary>
        /// Raised for replies whose command word is neither value nor xmltable, with the command
        /// and its data joined into one string.
        /// </summary>
        public event IWMessageReceivedDelegate IWMessageReceived; 
        #endregion

        #endregion

        /// <summary>
        /// Filled by IWProcessResponse in Sync mode; the blocking getters null these before sending
        /// and poll until they are set.
        /// </summary>
        private IWDictionary _recVariables;
        private DataTable _recTable;

        /// <summary>
        /// Execute a command, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        public void IWExecuteASync(string Command)
        {
            IWExecuteASync(null, Command);
        }
        /// <summary>
        /// Execute a command, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        public void IWExecuteASync(DataSentCallback callback, string Command)
        {
            // Doubled braces are literal in String.Format, so Command "Start" gives {Execute /nr,
            // Start}; the Set builders use the same /nr flag.
            string message = String.Format("{{Execute /nr, {0}}}", Command);
            Send(callback, message);
            Wait();
        }

        /// <summary>
        /// Execute a command and wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public string IWExecute(string Command)
        {
            // No /nr flag here, so a reply is expected. _recExecuteResponse is cleared first and
            // is set by any parsed reply, so the loop below ends on the next reply, whatever its
            // command word.
            string message = String.Format("{{Execute {0}}}", Command);
            _recExecuteResponse = null;
            Send(null, message);
            IWReceive();

            // Loops until IWProcessResponse stores a reply; with no reply within TIMEOUT it throws.
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recExecuteResponse == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + message);
                Wait();
            }

            // Only the text after the first comma is returned, trimmed: data "ok, 42" gives "42".
            // Data without a comma is returned whole.
            if (_recExecuteResponse.Contains(","))
                _recExecuteResponse = _recExecuteResponse.Substring(_recExecuteResponse.IndexOf(",") + 1).Trim();

            return _recExecuteResponse;
        }

        #region Get
        /// <summary>
        /// Set a variable, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        private bool _blnSendComplete;
        /// <summary>
        /// Names and values alternate, so ("a","1","b","2") sends {Set /nr, a = 1, b = 2}, and an
        /// odd count throws in the IWDictionary constructor before anything is sent. The method
        /// waits for the send to complete, not for a reply, by looping on Wait until
        /// IWSetVariablesComplete, which is passed to Send as the callback, sets _blnSendComplete.
        /// </summary>
        public void IWSetVariables(params string[] Variables)
        {
            IWDictionary d = new IWDictionary(Variables);
            string message = d.SetCommand(false);
            _blnSendComplete = false;
            Send(IWSetVariablesComplete, message);
            while (!_blnSendComplete)
                Wait();
        }
        /// <summary>
        /// Send-completion callback for IWSetVariables; the flag it sets ends that method's loop.
        /// </summary>
        private void IWSetVariablesComplete()
        {
            _blnSendComplete = true;
        }

        /// <summary>
        /// Set a variable, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        public void IWSetVariablesASync(params string[] Variables)
        {
            IWSetVariablesASync(null, Variables);
        }

        /// <summary>
        /// Set a variable, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        public void IWSetVariablesASync(DataSentCallback callback, params string[] Variables)
        {
            // Uses the same pairing rule and message as IWSetVariables but returns after one Wait.
            // Completion is reported only through callback, which may be null.
            IWDictionary d = new IWDictionary(Variables);
            string message = d.SetCommand(false);
            Send(callback, message);
            Wait();
        }
        public void IWSetVariablesASync(IWDictionary Variables)
        {
            IWSetVariablesASync(null, Variables);
        }
        public void IWSetVariablesASync(DataSentCallback callback, IWDictionary Variables)
        {
            string message = Variables.SetCommand(false);
            Send(callback, message);
            Wait();
        }

        public void IWSetVariablesASync(List<IWVariable> Variables)
        {
            IWSetVariablesASync(null, Variables);
        }
        public void IWSetVariablesASync(DataSentCallback callback,
            List<IWVariable> Variables)
        {
            // Each variable adds ", name = value", so two variables give {Set /nr, a = 1, b = 2}
            // and an empty list gives {Set /nr}.
            StringBuilder sbVariables = new StringBuilder();
            foreach (IWVariable variable in Variables)
            {
                sbVariables.Append(String.Format(", {0}", variable.Join()));
            }

            string message = String.Format("{{Set /nr{0}}}",
                sbVariables);
            Send(callback, message);
            Wait();
        }
        #endregion

        /// <summary>
        /// Get a variable, and don't wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        public void IWGetVariablesASync(IWGetVariblesReceivedDelegate IWGetVariblesReceivedHandler, params string[] Variables)
        {
            // The handler is stored for every later async value reply, not just the reply to this
            // request.
            _IWGetVariblesReceivedHandler = IWGetVariblesReceivedHandler;
            // Names are joined with bare commas: ("a","b") sends {get a,b}.
            string message = String.Format("{{get {0}}}",
                String.Join(",", Variables));

            Send(null, message);
            Wait();
            // The mode is set after the send, and Receive is armed directly with
            // IWProcessResponse, which routes the value reply to the stored handler or to the
            // event.
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Leaves the stored handler untouched, so a handler set by an earlier call still takes the
        /// reply ahead of IWGetVariblesReceived.
        /// </summary>
        public void IWGetVariablesASync(params string[] Variables)
        {
            string message = String.Format("{{get {0}}}",
                String.Join(",", Variables));

            Send(null, message);
            Wait();
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Read by IWProcessResponse. In Sync mode value and table replies go into the result
        /// fields; in ASync mode they go to handlers and events. The get methods set the mode, and
        /// it stays as last set.
        /// </summary>
        private enum RecieveModes { Sync, ASync }
        private RecieveModes _RecieveMode = RecieveModes.ASync;

        /// <summary>
        /// Get a variable, and wait for the response.
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public IWDictionary IWGetVariables(params string[] Variables)
        {
            string message = String.Format("{{get {0}}}",
                String.Join(",", Variables));

            // Sync mode and a null slot are set before sending, so the reply cannot be routed to
            // the async path or mistaken for an earlier result.
            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;
            Send(null, message);
            Wait();
            IWReceive();
            // A reply with no name=value items still ends the loop, returning an empty dictionary.
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + message);
                Wait();
            }

            return _recVariables;


        }

        /// <summary>
        /// Returns the first value the reply dictionary yields, or "" when the reply held no
        /// name=value item.
        /// </summary>
        public string IWGetVariable(string Variable)
        {
            string message = String.Format("{{get {0}}}",
                Variable);

            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;
            // The request is sent once and a receive is armed for its reply.
            Send(null, message);
            Wait();
            IWReceive();
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + message);
                Wait();
            }
            foreach (string val in _recVariables.Values)
                return val;
            return "";
        }


        /// <summary>
        /// Calls each subscriber in turn. A subscriber whose target is an ISynchronizeInvoke that
        /// needs marshalling, such as a Windows Forms control, runs through its blocking Invoke. An
        /// exception from any subscriber is swallowed, so the remaining subscribers still run.
        /// </summary>
        protected void SafeRaiseIWGetVariblesReceived(IWGetVariblesReceivedDelegate Event, IWDictionary Variables)
        {
            if (Event != null)
            {
                foreach (IWGetVariblesReceivedDelegate d in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke SyncInvoke = d.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if (SyncInvoke != null && SyncInvoke.InvokeRequired)
                            SyncInvoke.Invoke(d, new object[] { Variables });
                        else
                            d(Variables);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Get a table
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public DataTable IWGetTable(string ExposedName)
        {
            string message = String.Format("{{get {0}}}",
                ExposedName);
            _RecieveMode = RecieveModes.Sync;
            _recTable = null;
            Send(null, message);
            Wait();
            IWReceive();
            // ParseIWXMLTable returns null when the data is empty; the receive callback then stores
            // an empty table, so this loop ends.
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recTable == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + message);
                Wait();
            }

            return _recTable;
        }

        public void IWGetTableASync(string ExposedName)
        {
            string message = String.Format("{{get {0}}}",
                ExposedName);
            Send(null, message);
            Wait();
            _RecieveMode = RecieveModes.ASync;
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Uses the same per-subscriber marshalling and exception swallowing as
        /// SafeRaiseIWGetVariblesReceived, for table subscribers.
        /// </summary>
        protected void SafeRaiseIWGetTableReceived(IWGetTableReceivedDelegate Event, DataTable dt)
        {
            if (Event != null)
            {
                foreach (IWGetTableReceivedDelegate d in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke SyncInvoke = d.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if (SyncInvoke != null && SyncInvoke.InvokeRequired)
                            SyncInvoke.Invoke(d, new object[] { dt });
                        else
                            d(dt);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Handles receiving events from the socket
        /// </summary>
        public void IWReceive()
        {
            // Arms one receive; IWProcessResponse calls this again after each reply it handles.
            Receive(IWProcessResponse);
        }

        /// <summary>
        /// Callback to process a response
        /// </summary>
        private string _recExecuteResponse;
        /// <summary>
        /// Handles the data from GetCurrentData. Every parsed reply is stored as the execute
        /// response, which is what ends IWExecute's loop. Value replies then become a dictionary,
        /// xmltable replies become a table, and any other command goes to IWMessageReceived.
        /// </summary>
        void IWProcessResponse()
        {
            string Command, Data;
            if (ParseIWMessage(GetCurrentData(), out Command, out Data))
            {
                // Trap the response if there's one waiting.
                _recExecuteResponse = Data;

                if (Command == "value")
                {
                    IWDictionary Dict = new IWDictionary();
                    // Each comma-separated item should contain '='; an item without one is
                    // skipped. A value containing a comma is split across items.
                    foreach (string Item in Data.Split(','))
                    {
                        if (Item.IndexOf("=") < 0) continue;
                        // Example: data "a = 1, b = 2" gives a -> "1" and b -> "2". A repeated
                        // name makes Dict.Add throw.
                        string Variable = Item.Substring(0, Item.IndexOf("=")).Trim();
                        string Value = Item.Substring(Item.IndexOf("=") + 1).Trim();
                        Dict.Add(Variable, Value);
                    }

                    // Sync stores the result for a blocking getter. Otherwise the stored per-call
                    // handler wins over the event, and with neither the dictionary is dropped.
                    if (_RecieveMode == RecieveModes.Sync)
                    {
                        _recVariables = Dict;
                    }
                    else if (_IWGetVariblesReceivedHandler != null)
                    {
                        SafeRaiseIWGetVariblesReceived(_IWGetVariblesReceivedHandler, Dict);
                    }
                    else if (IWGetVariblesReceived != null)
                    {
                        SafeRaiseIWGetVariblesReceived(IWGetVariblesReceived, Dict);
                    }
                }
                else if (Command == "xmltable")
                {
                    if (_RecieveMode == RecieveModes.Sync)
                    {
                        _recTable = ParseIWXMLTable(Data) ?? new DataTable();
                    }
                    else if (IWGetTableReceived != null)
                    {
                        // Async subscribers receive null when the reply carried no XML after {XML.
                        SafeRaiseIWGetTableReceived(IWGetTableReceived, ParseIWXMLTable(Data));
                    }
                }
                else if (IWMessageReceived != null)
                {
                    // The handle is signalled and receiving re-armed before the handlers run, so a
                    // slow handler does not hold up the socket. The command word and any data
                    // after it are passed as the message.
                    _waitHandle.Set();
                    IWReceive();
                    SafeRaiseMessageReceived(IWMessageReceived, Data.Length > 0 ? Command + " " + Data : Command);
                }
            }
            // Reached for every reply, parsed or not, so a blank reply still signals the handle
            // and re-arms receiving.
            _waitHandle.Set();
            IWReceive();
        }

        /// <summary>
        /// Follows the same dispatch rules as the other SafeRaise helpers, for plain message
        /// subscribers.
        /// </summary>
        protected void SafeRaiseMessageReceived(IWMessageReceivedDelegate Event, string Message )
        {
            if (Event != null)
            {
                foreach (IWMessageReceivedDelegate d in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke SyncInvoke = d.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if (SyncInvoke != null && SyncInvoke.InvokeRequired)
                            SyncInvoke.Invoke(d, new object[] { Message });
                        else
                            d(Message);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Take an IW message and parse it out.
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Command"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private bool ParseIWMessage(string Message, out string Command, out string Data)
        {
            // Both outputs start empty, so the only false return, for a blank message, leaves them
            // as "".
            Command = "";
            Data = "";

            Message = Message.Trim();
            if (Message.Length == 0) return false;
            // XML table replies are matched before brace handling. The data is everything from the
            // first '<'; with no '<' it stays empty, which ParseIWXMLTable turns into null.
            if (Message.StartsWith("{XML"))
            {
                Command = "xmltable";
                if (Message.Contains("<"))
                    Data = Message.Substring(Message.IndexOf("<"));
                return true;
            }

            // "{Value a=1}" gives command "value" and data "a=1".
            // Anything else, including a braced reply with no space, becomes the command and
            // returns true.
            if (Message[0] == '{' && Message[Message.Length - 1] == '}')
            {
                Message = Message.Substring(1, Message.Length - 2);
                if (Message.Contains(" "))
                {
                    // Only this path lowercases the command, so "{Value a=1}" and "{value a=1}"
                    // both route as value. Commands from the other paths keep their case.
                    Command = Message.Substring(0, Message.IndexOf(" ")).Trim().ToLower();
                    Data = Message.Substring(Message.IndexOf(" ")).Trim();
                    return true;
                }
            }
            Command = Message;
            return true;
        }

        /// <summary>
        /// Assumes an IW table from an XML request...
        ///   {XML 1} <xml version="1.0" encoding="utf-16"?><Results version="1" cols="5" rows="20" status="4"><DataSchema><Property Name="MachineRole" Edits="0" Type="string" Style="2" /><Property Name="MachineName" Edits="0" Type="string" Style="2" /><Property Name="Description" Edits="0" Type="string" Style="2" /><Property Name="State" Edits="0" Type="string" Style="2" /><Property Name="CurrentRoll" Edits="0" Type="string" Style="2" /></DataSchema>
        /// then the data as text which can be parsed into a datatable
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private DataTable ParseIWXMLTable(string Data)
        {
            // Blank data gives null. Any later failure still returns the table built so far,
            // because ret is created before parsing and the catch discards the exception.
            if (Data.Trim().Length == 0) return null;

            DataTable ret = null;
            try
            {
                ret = new DataTable();

                //roundabout xml processing
                XmlDocument doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external resources referenced by the
                // XML.
                doc.XmlResolver = null;
                doc.LoadXml(Data.Trim());

                Dictionary<string, List<string>> data = new Dictionary<string, List<string>>();

                // Every Property element with Style='2', at any depth, becomes a column named by
                // its Name attribute. The text of its child elements, in order, becomes that
                // column's values.
                foreach (XmlNode dschema in doc.SelectNodes("//Property[@Style='2']"))
                {
                    if (dschema is XmlElement)
                    {
                        XmlElement ele = (XmlElement)dschema;
                        // A repeated Name makes Columns.Add throw, which ends the parse with the
                        // columns added so far.
                        ret.Columns.Add(ele.GetAttribute("Name"));
                        List<string> t = new List<string>();
                        // A non-element child, such as text, makes this cast throw and ends the
                        // parse early.
                        foreach (XmlElement val in dschema.ChildNodes)
                            t.Add(val.InnerText);
                        data.Add(ele.GetAttribute("Name"), t);
                    }
                }

                // The row count comes from the first column: two columns of three values each
                // build three rows. With no matching Property, Columns[0] throws and an empty
                // table is returned. A column shorter than the first throws partway through and
                // keeps the rows already added.
                int count = data[ret.Columns[0].ColumnName].Count;

                for (int i = 0; i < count; i++)
                {
                    DataRow dr = ret.NewRow();
                    foreach (string key in data.Keys)
                    {
                        dr[key] = data[key][i];
                    }
                    ret.Rows.Add(dr);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        #endregion

        #region Parse and Create Messages;

        /// <summary>
        /// Create a SET Command message given a model
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        public string CreateSetMessage(List<IWVariable> variableList)
        {
            // Variables are joined with ", ", so a=1 and b=2 give {Set /nr, a = 1, b = 2}. Because
            // the prefix is fixed, an empty list gives {Set /nr, }.
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(variable.Join());
            }

            return "{Set /nr, " + sb + "}";
        }

        public string CreateSetMessage(IWVariable variable)
        {
            List<IWVariable> list = new List<IWVariable>();
            list.Add(variable);
            return CreateSetMessage(list);
        }

        /// <summary>
        /// Create a GET Command message given a model
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        public string CreateGetMessage(List<IWVariable> variableList)
        {
            // Only the names are used: a and b give {Get a, b}, and an empty list gives {Get }.
            // Unlike IWGetVariables, this capitalises the word and separates names with a comma
            // and a space.
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(variable.Name);
            }

            return "{Get " + sb + "}";
        }

        public string CreateGetMessage(IWVariable variable)
        {
            List<IWVariable> list = new List<IWVariable>();
            list.Add(variable);

            return CreateGetMessage(list);
        }

        // Sample Value Message
        // {Value ServiceState (1.0000)}

        /// <summary>
        /// Parse a value message into a model.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public List<IWVariable> ParseValueMessage(string message)
        {
            List<IWVariable> model = new List<IWVariable>();

            // A message that fails ValidateValueMessage gives an empty list rather than an
            // exception.
            if (!ValidateValueMessage(message))
                return model;

            // Drops the six characters of "{Value" and the final character, so "{Value a=1, b=2}"
            // leaves " a=1, b=2".
            message = message.Substring(6, message.Length - 7);

            string[] items = message.Split(new char[] { ',' });

            foreach (string item in items)
            {
                IWVariable variable = new IWVariable();
                // IWVariable.Split trims both sides. An item with no '=' after its first character
                // still adds a variable with empty Name and Value.
                variable.Split(item);
                model.Add(variable);
            }          

            return model;
        }

        /// <summary>
        /// Returns everything after the first ']': "[1]&lt;x/&gt;" gives "&lt;x/&gt;". With no ']',
        /// or one at index 0, it returns "".
        /// </summary>
        public string ParseXMLMessage(string message)
        {
            string xml = "";
            int startPoint;
            startPoint = message.IndexOf("]");
            if (startPoint > 0)
            {
                 xml = message.Substring(startPoint +1 );
            }
            return xml;
        }


        /// <summary>
        /// Reads the word between the first character and the first space. "{Value a=1}" has its
        /// space at index 6, Substring(1, 6) is "Value ", and trimming gives "Value". No space, or
        /// a space at index 0 or 1, gives "".
        /// </summary>
        public string GetMessageHeader(string message)
        {
            int endPoint;
            endPoint = message.IndexOf(" ");
            if (endPoint < 2)
                return "";
            string messageHeader = message.Substring(1, endPoint).Trim();
            return messageHeader;
        }

        /// <summary>
        /// Requires at least ten characters and "Value" at indexes 1 to 5, so "{Value a=1}" (11
        /// characters) passes. The opening and closing characters are not checked.
        /// </summary>
        private bool ValidateValueMessage(string message)
        {
            if (message.Length < 10)
                return false;
            string messageHeader = message.Substring(1, 5);
            if (messageHeader != "Value")
                return false;
            return true;
        }

        #endregion
    }
}
