using System;
using System.Net.Sockets;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Data;

namespace SYTAREX.Services
{
    public class IWSocketService2
    {
        #region Constants

        // Default settings
        private const string DEFAULT_IP = "127.0.0.1";
        private const int DEFAULT_PORT = 750;

        // Buffer and timeout
        private const int BUFFER_SIZE = 8192;
        private const int TIMEOUT = 10000; // 10 sec

        #endregion

        /// <summary>
        /// Delegate for Async events
        /// </summary>
        /// <param name="Variables"></param>
        public delegate void IWGetVariblesReceivedDelegate(IWDictionary Variables);

        /// <summary>
        /// Delegate for Async events
        /// </summary>
        /// <param name="dt"></param>
        public delegate void IWGetTableReceivedDelegate(DataTable dt);

        // Internal async results handlers
        private IWGetVariblesReceivedDelegate _IWGetVariblesReceivedHandler;

        private IWGetTableReceivedDelegate _IWGetTableReceivedHandler;

        // Non-XML messages
        public delegate void IWMessageReceivedDelegate(string Message);

        // Events
        public event IWSocketService2.IWGetVariblesReceivedDelegate IWGetVariblesReceived;
        public event IWSocketService2.IWGetTableReceivedDelegate IWGetTableReceived;
        public event IWMessageReceivedDelegate IWMessageReceived;

        /// <summary>
        /// Determines if this should run in Async mode or not.
        /// </summary>
        private enum RecieveModes
        {
            Sync,
            ASync
        }

        private RecieveModes _RecieveMode = RecieveModes.ASync;
        private string _strLastCommand = "";
        private string _strLastMessage = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public IWSocketService2()
        {
            InitSocket();
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _currentData = new StringBuilder();
        }

        #region UseForInterface

        /// <summary>
        /// Bracket counter for terminating XML streams with nested data. 
        /// </summary>
        private int _intBracketCount = 0;

        /// <summary>
        /// Current Socket Instance
        /// </summary>
        private Socket _socket;

        /// <summary>
        /// Current Data Recieved
        /// </summary>
        private StringBuilder _currentData;

        /// <summary>
        /// Active Wait handle.
        /// </summary>
        protected EventWaitHandle _waitHandle;

        /// <summary>
        /// Data recieved from Get Variables command.
        /// </summary>
        private IWDictionary _recVariables;

        /// <summary>
        /// Data recieved from Get Table command.
        /// </summary>
        private DataTable _recTable;

        // Execute response
        private string _recExecuteResponse;

        /// <summary>
        /// Initial Socket.
        /// </summary>
        private void InitSocket()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.ReceiveBufferSize = BUFFER_SIZE;
            _socket.SendBufferSize = BUFFER_SIZE;
        }

        /// <summary>
        /// Connects to the server on port 750.
        /// </summary>
        /// <returns>Connection status</returns>
        public bool Connect(bool Silent = true)
        {
            try
            {
                // Initially connect to the Sim Manager at port 750
                if (IsConnected()) return true;

                _socket.Close();
                InitSocket();
                _socket.Connect(IPAddress.Parse(DEFAULT_IP), DEFAULT_PORT);

                // Init Async Reads
                BeginReceive();
            }
            catch (Exception ex)
            {
                if (!Silent)
                {
                    System.Windows.Forms.MessageBox.Show("Connect Error: " + ex.Message, "Error");
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnect from the IWServer.
        /// </summary>
        /// <returns>Socket status</returns>
        public bool Disconnect()
        {
            if (!_socket.Connected) return true;

            try
            {
                // Will terminate any outstanding send and recieve operations.
                _socket.Shutdown(SocketShutdown.Both);

                // Disable all opperations and release all resources.
                _socket.Close();

                // Re-initialize the socket
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Disconnect Error: " + ex.Message, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the IWServer is currently connected.
        /// </summary>
        /// <returns>True if connected, otherwise false.</returns>
        public bool IsConnected()
        {
            return _socket.Connected;
        }

        #endregion

        /// <summary>
        /// Blocks the thread while an async call is in progress.
        /// </summary>
        public void Wait()
        {
            _waitHandle.WaitOne(TIMEOUT);
        }

        /// <summary>
        /// Rudimentary object for recieving data.
        /// </summary>
        public class StateObject
        {
            public System.Net.Sockets.Socket Socket;
            public const int BufferSize = 32768;
            public byte[] Buffer = new byte[BufferSize];
            public System.Text.StringBuilder Message = new System.Text.StringBuilder();

            public StateObject(System.Net.Sockets.Socket Socket)
            {
                this.Socket = Socket;
            }
        }

        /// <summary>
        /// Starts the recieve data for this instance.
        /// </summary>
        public void BeginReceive()
        {
            try
            {
                StateObject state = new StateObject(this._socket);
                _socket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Client Data Recieved Callback.
        /// No error or expected data validation is performed
        /// until data packet is recieved.
        /// </summary>
        /// <param name="ar">IAsyncResult Data</param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Queue the data up for processing
                StateObject state = (StateObject)ar.AsyncState;

                // EndReceive returns 0 when the peer has closed the connection, which is handled
                // in the else branch below.
                int intBytesRead = state.Socket.EndReceive(ar);
                if (intBytesRead > 0)
                {
                    string recieved = System.Text.Encoding.ASCII.GetString(state.Buffer, 0, intBytesRead);
                    state.Message.Append(recieved);

                    // A read that fills less than the 32768-byte buffer is taken as the end of the
                    // reply and parsed at once; only a read that fills the buffer keeps reading
                    // into the same buffer and builder.
                    if (intBytesRead < StateObject.BufferSize)
                    {
                        // Parsing ends this receive chain; IWProcessResponse itself issues the
                        // next BeginReceive, so every path through it must call BeginReceive or
                        // reads stop.
                        IWProcessResponse(state.Message.ToString());
                    }
                    else
                    {
                        state.Socket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, SocketFlags.None,
                            new AsyncCallback(ReceiveCallback), state);
                    }
                }
                else
                {
                    // On a closed connection any text already gathered is still parsed; a single
                    // character or none is treated as nothing received, and the socket is torn
                    // down.
                    if (state.Message.Length > 1)
                    {
                        IWProcessResponse(state.Message.ToString());
                    }
                    else
                    {
                        Disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                if (((StateObject)ar.AsyncState).Socket == _socket && IsConnected())
                {
                    BeginReceive();
                }
            }
        }

        /// <summary>
        /// Simple method to send a string over the socket.
        /// This only works in Sync mode
        /// </summary>
        /// <param name="Message">A Message object to send.</param>
        public void Send(string Message)
        {
            if (!Connect())
                return;

            _strLastCommand = "";
            _strLastMessage = "";

            StateObject state = new StateObject(this._socket);
            state.Buffer = System.Text.Encoding.ASCII.GetBytes(Message);
            _socket.Send(state.Buffer, 0, state.Buffer.Length, SocketFlags.None);
        }

        /// <summary>
        /// Sends a string in Async mode
        /// Events should be hooked prior to this execution so that the
        /// caller is notified when the message is recieved by the 
        /// ReceiveCalback method.
        /// </summary>
        /// <param name="Message"></param>
        public void SendAsync(string Message)
        {
            StateObject state = new StateObject(this._socket);
            state.Buffer = System.Text.Encoding.ASCII.GetBytes(Message);
            // Reset comes before BeginSend, so a reply processed after the send keeps its Set.
            _waitHandle.Reset();
            _socket.BeginSend(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, ar =>
            {
                try
                {
                    state.Socket.EndSend(ar);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }, state);
        }

        /// <summary>
        /// Empty method to receive the return call
        /// from BeginSend
        /// </summary>
        /// <param name="ar"></param>
        private void OnSendCallback(IAsyncResult ar)
        {
            // This really just notifies the wait handle that the message has completed...
            _waitHandle.Set();
        }

        #region IW Commands

        /// <summary>
        /// Sends exectue command to IW with no response.
        /// The caller want to run methods that effect the
        /// IW state and to collect response data seperately.
        /// </summary>
        public void IWExecute(string Command)
        {
            string msg = String.Format("{{Execute /nr, {0}}}", Command);

            Send(msg);
        }

        public string IWExecuteASync(string Command)
        {
            string msg = String.Format("{{Execute /nr, {0}}}", Command);

            SendAsync(msg);
            return ("");
        }

        /// <summary>
        /// Synchronously set Variables to IW
        /// </summary>
        /// <remarks>
        /// Does not await response.  Use IWExecute() if responce data is
        /// desired.
        /// </remarks>
        /// 
        /// <param name="Variables">IW variables as string array</param>
        public void IWSetVariables(params string[] Variables)
        {
            string msg = new IWDictionary(Variables).SetCommand(false);
            Send(msg);
        }

        /// <summary>
        /// Asynchronously set Variables to IW
        /// </summary>
        /// <remarks>
        /// Does not await response.  Use IWExecute() if responce data is
        /// desired.
        /// </remarks>
        /// 
        /// <param name="Variables">IW variables as string array</param>
        public void IWSetVariablesASync(params string[] Variables)
        {
            string msg = new IWDictionary(Variables).SetCommand(false);
            SendAsync(msg); // No callback necessary for this command.
        }

        /// <summary>
        /// Asynchronously set Variables to IW
        /// </summary>
        /// <remarks>
        /// Does not await response.  Use IWExecute() if responce data is
        /// desired.
        /// </remarks>
        /// 
        /// <param name="Variables">IW variables IWDictionary</param>
        public void IWSetVariablesASync(IWDictionary Variables)
        {
            string msg = Variables.SetCommand(false);
            SendAsync(msg); // No callback necessary for this command.
        }


        /// <summary>
        /// Sends a set variable command to the IWServer
        /// </summary>
        /// <param name="Variables"></param>
        public void IWSetVariablesASync(List<IWVariable> Variables)
        {
            StringBuilder b = new StringBuilder();
            foreach (IWVariable v in Variables)
            {
                b.Append(String.Format(", {0}", v.Join()));
            }

            string msg = String.Format("{{Set /nr{0}}}", b);

            Send(msg);
        }

        /// <summary>
        /// Asynchronously get a list of Variables from IW using
        /// an explicit callback.
        /// </summary>
        /// <remarks>
        /// Callback will occur as event "IWGetVariblesReceived".
        /// </remarks>
        /// 
        /// <param name="IWGetVariblesReceivedHandler">Callback handler</param>
        /// <param name="Variables">Variables to Get</param>
        public void IWGetVariablesASync(IWGetVariblesReceivedDelegate IWGetVariblesReceivedHandler, params string[] Variables)
        {
            // Create an Async Get and issue callback to the IWGetVariblesReceivedHandler method with results.
            _IWGetVariblesReceivedHandler = IWGetVariblesReceivedHandler;
            string msg = String.Format("{{get {0}}}", String.Join(",", Variables));
            _RecieveMode = RecieveModes.ASync;
            Send(msg);
        }


        /// <summary>
        /// Asynchronously get a list of Variables from IW
        /// This method also uses an IWGetVariblesReceived event callback.
        /// </summary>
        /// <remarks>
        /// Callback will occur as event "IWGetVariblesReceived".
        /// </remarks>
        /// 
        /// <param name="Variables">Variables to Get</param>
        public void IWGetVariablesASync(params string[] Variables)
        {
            // Create an Async Get and Issue event when data recieved
            string msg = String.Format("{{get {0}}}", String.Join(",", Variables));
            _RecieveMode = RecieveModes.ASync;
            Send(msg);
        }

        /// <summary>
        /// Synchronously get a list of Variables from IW
        /// </summary>
        /// <remarks>
        /// Return IWDictionary from IW.
        /// </remarks>
        /// 
        /// <param name="Variables">Variables to Get</param>
        /// 
        /// <returns>IWDictionary of variable results as a Key/Value pair.</returns>
        public IWDictionary IWGetVariables(params string[] Variables)
        {
            string msg = String.Format("{{get {0}}}", String.Join(",", Variables));
            // Once set to Sync the mode stays so until IWGetTableASync or IWGetVariablesASync sets ASync, so later
            // replies are stored rather than raised as events.
            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;

            Send(msg);

            // The delay on this an async
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + msg);
                Wait();
            }

            return _recVariables;
        }

        public string IWGetVariable(string Variable)
        {
            string msg = String.Format("{{get {0}}}", Variable);
            _RecieveMode = RecieveModes.Sync;
            _recVariables = null;

            Send(msg);

            // The delay on this an async
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + msg);
                Wait();
            }

            // Returns the first value in the dictionary's enumeration order; an empty reply yields
            // "".
            foreach (string key in _recVariables.Values)
            {
                return key;
            }

            return "";
        }

        protected void SafeRaiseIWGetVariblesReceived(IWGetVariblesReceivedDelegate Event, IWDictionary Variables)
        {
            if (Event != null)
            {
                foreach (IWGetVariblesReceivedDelegate Handler in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvoke = Handler.Target as ISynchronizeInvoke;

                    try
                    {
                        if (SynchronizeInvoke != null && SynchronizeInvoke.InvokeRequired)
                        {
                            // Marshals only this handler to its owning thread.
                            SynchronizeInvoke.Invoke(Handler, new object[] { Variables });
                        }
                        else
                        {
                            Handler(Variables);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Synchronously get a table from the IW
        /// </summary>
        /// <param name="ExposedName">IW variable to process.</param>
        /// <returns>Table data as DataTable</returns>
        public DataTable IWGetTable(string ExposedName)
        {
            string msg = String.Format("{{get {0}}}", ExposedName);
            _RecieveMode = RecieveModes.Sync;
            _recTable = null;

            // Reset Bracket count
            _intBracketCount = 0;

            Send(msg);

            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recTable == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + msg);
                Wait();
            }

            return _recTable;
        }

        /// <summary>
        /// Asynchronously get a table from IW
        /// This method relies on the IWGetTableReceived event to notify
        /// the requesting object that the response is received.
        /// </summary>
        /// <param name="ExposedName"></param>
        public void IWGetTableASync(string ExposedName)
        {
            string msg = String.Format("{{get {0}}}", ExposedName);
            _RecieveMode = RecieveModes.ASync;
            Send(msg);

        }

        /// <summary>
        /// Notifies subscribers of current event.
        /// </summary>
        /// <param name="Event">The event of interest.</param>
        /// <param name="dt">DataTable value of the event.</param>
        protected void SafeRaiseIWGetTableReceived(IWGetTableReceivedDelegate Event, DataTable dt)
        {
            if (Event != null)
            {
                foreach (IWGetTableReceivedDelegate Handler in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvoke = Handler.Target as ISynchronizeInvoke;

                    try
                    {
                        if (SynchronizeInvoke != null && SynchronizeInvoke.InvokeRequired)
                        {
                            SynchronizeInvoke.Invoke(Handler, new object[] { dt });
                        }
                        else
                        {
                            Handler(dt);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region IW Response Processing

        /// <summary>
        /// Processes any messages recieved from the IWServer
        /// </summary>
        /// <param name="Message">A message recieved from the iwServer</param>
        private void IWProcessResponse(string Message)
        {
            // Extract Command
            string Command;
            string Data;

            // A non-empty _strLastCommand means an earlier chunk announced an xmltable reply, so
            // this message is raw continuation data with no brace header to parse.
            if (_strLastCommand.Length > 0)
            {
                Command = _strLastCommand;
                Data = Message;
            }
            else
            {
                if (!ParseIWMessage(Message, out Command, out Data))
                {
                    BeginReceive();
                    return;
                }
            }

            // Set before the command is known, so it holds the payload of every reply type, not
            // only Execute replies.
            _recExecuteResponse = Data;

            // Differentiate Result type 
            if (Command == "value")
            {
                // Create a Dictionary from the results Data
                IWDictionary Values = new IWDictionary();
                // Each comma piece is expected to contain "="; a piece without one is skipped.
                foreach (string s in Data.Split(new char[] { ',' }))
                {
                    if (s.IndexOf("=") < 0) continue;
                    string n = s.Substring(0, s.IndexOf("=")).Trim();
                    string v = s.Substring(s.IndexOf("=") + 1).Trim();

                    Values.Add(n, v);
                }

                // Notify recipient via the IWGetVariblesReceived event

                if (_RecieveMode == RecieveModes.Sync)
                {
                    _recVariables = Values;
                }
                else if (_IWGetVariblesReceivedHandler != null) // Callback wins
                {
                    SafeRaiseIWGetVariblesReceived(_IWGetVariblesReceivedHandler, Values);

                }
                else if (IWGetVariblesReceived != null)
                {
                    SafeRaiseIWGetVariblesReceived(IWGetVariblesReceived, Values);
                }

                // Restarting the read before the wait handle is set keeps the socket listening for
                // the next reply.
                BeginReceive(); // Clear the socket
            }
            else if (Command == "xmltable")
            {
                // Create a Dictionary from the XML
                if (_RecieveMode == RecieveModes.Sync)
                {
                    if (Data.Length > 0)
                    {
                        // Chunks that failed to parse are kept in _strLastMessage and prefixed to
                        // the next chunk until the joined text loads as XML.
                        if (!String.IsNullOrEmpty(_strLastMessage))
                        {
                            Data = _strLastMessage + Data;
                        }

                        _recTable = ParseIWXMLTable(Data);
                        // A null table means the XML was incomplete, so the loop in IWGetTable
                        // keeps waiting and the text is carried forward.
                        if (_recTable == null)
                        {
                            _strLastMessage = Data;
                            _strLastCommand = "xmltable";
                        }
                        else
                        {
                            // Clearing both fields after a good parse returns the next message to
                            // normal brace-header parsing.
                            _strLastCommand = "";
                            _strLastMessage = "";
                        }

                        // Clear the socket
                        BeginReceive();
                    }
                    else
                    {
                        // An "{XML" header with no "<" yet carries no data; remembering the
                        // command makes the next chunk be read as table data.
                        _strLastCommand = "xmltable";

                        // Wait for next chunk
                        BeginReceive();
                    }
                }
                else
                {
                    // Clear the socket
                    BeginReceive();

                    // Notify recipient via the IWGetTableReceived event
                    if (_IWGetTableReceivedHandler != null) // Callback wins
                    {
                        // Fire the callbaqck
                        SafeRaiseIWGetTableReceived(_IWGetTableReceivedHandler, ParseIWXMLTable(Data));
                    }
                    else if (IWGetTableReceived != null)
                    {
                        // Fire the event
                        SafeRaiseIWGetTableReceived(IWGetTableReceived, ParseIWXMLTable(Data));
                    }
                }
            }
            else // Send message to message event
            {
                BeginReceive(); // Clear the socket

                // Fire a Message event
                if (IWMessageReceived != null)
                {
                    SafeRaiseMessageReceived(IWMessageReceived, Data.Length > 0 ? Command + " " + Data : Command);
                }
            }

            // Set after every handled reply, including partial table chunks; Wait loops in the
            // sync getters check their result field again, so a set handle alone does not end
            // them.
            _waitHandle.Set();
        }

        /// <summary>
        /// Counts the terminating brackets as data is being received.
        /// For processing XMLTables in chunks.
        /// The socker buffer can only hold about 40K blocks of Data.
        /// XMLTables can sometimes be bigger than this, so the packets
        ///  must be stitched together in the application memory as each
        ///  packet is recieved.
        /// </summary>
        /// <param name="Data"></param>
        private void ProcessBracketCount(string Data)
        {
            // Brace detector
            int i;
            for (i = 0; i < Data.Length; i++)
            {
                if (Data[i] == '<')
                {
                    _intBracketCount++;
                }
                else if (Data[i] == '>')
                {
                    _intBracketCount--;
                }
            }
        }

        /// <summary>
        /// Notifies subscribers of a message.
        /// </summary>
        /// <param name="Event">The event of interest.</param>
        /// <param name="Message">A string value of the message event or IW message.</param>
        protected void SafeRaiseMessageReceived(IWMessageReceivedDelegate Event, string Message)
        {
            if (Event != null)
            {
                foreach (IWMessageReceivedDelegate Handler in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvoke = Handler.Target as ISynchronizeInvoke;

                    try
                    {
                        if (SynchronizeInvoke != null && SynchronizeInvoke.InvokeRequired)
                        {
                            SynchronizeInvoke.Invoke(Handler, new object[] { Message });
                        }
                        else
                        {
                            Handler(Message);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Parses and IW message into it's command and data pair.
        /// </summary>
        /// <param name="Message">The message to parse.</param>
        /// <param name="Command">The parsed command.</param>
        /// <param name="Data">The parsed data.</param>
        /// <returns>Returns true when the message was parsed.</returns>
        private bool ParseIWMessage(string Message, out string Command, out string Data)
        {
            Command = "";
            Data = "";

            // Trim off bad chars at the end.
            Message = Message.Trim();
            if (Message.Length == 0) return false;

            // An "{XML" header marks a table reply; the data starts at the first "<", since the
            // XML text itself is taken to begin with that character.
            if (Message.StartsWith("{XML"))
            {
                Command = "xmltable";

                if (Message.Contains("<"))
                {
                    // Shorcut for Get table, because the XML always starts with "<"
                    // and gets chopped off
                    Data = Message.Substring(Message.IndexOf("<"));
                }
                return true;
            }
            else if (Message[0] == '{' && Message[Message.Length - 1] == '}')
            {
                // First and Last characters are {} which is consistent across all response types
                Message = Message.Substring(1, Message.Length - 2);

                // A braced reply without a space falls through to the code below, which uses the
                // brace-stripped text as the command.
                if (Message.Contains(" "))
                {
                    // Parse the command
                    Command = Message.Substring(0, Message.IndexOf(" ")).Trim().ToLower();
                    Data = Message.Substring(Message.IndexOf(" ")).Trim();
                    return true;
                }
            }

            // Unrecognised text still returns true and is raised as a message event with the whole
            // text as its command.
            Command = Message;
            return true;
        }

        #endregion

        /// <summary>
        /// Parses an IW XMLTable into a DataTable
        /// </summary>
        /// <param name="Data">XML data to be parsed.</param>
        /// <returns>Returns a DataTable representation of the XML data.</returns>
        private DataTable ParseIWXMLTable(string Data)
        {
            DataTable dt = new DataTable();

            // Empty input yields an empty table, not null, which IWGetTable accepts as a finished
            // reply.
            if ((Data = Data.Trim()).Length == 0) return dt;
            if (!Data.StartsWith("<"))
            {
                Data = Data.Substring(Data.IndexOf("<"));
            }

            try
            {
                // Load the data into an XML Document
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the document from fetching any external resources while
                // loading.
                doc.XmlResolver = null;
                doc.LoadXml(Data.Trim());


                // Create a dictionary so that each XML entity set is a column
                // and the row data for each is included.
                Dictionary<string, List<string>> Cols = new Dictionary<string, List<string>>();

                // Iterate through the columns first
                foreach (XmlNode node in doc.SelectNodes("//Property[@Style='2']"))
                {
                    if (node is XmlElement)
                    {
                        // Create a column for each Property Style 2, aka column header
                        XmlElement element = (XmlElement)(node);
                        dt.Columns.Add(element.GetAttribute("Name"));

                        // Initially the dictionary is setup for each column grouping
                        List<string> l = new List<string>();
                        foreach (XmlNode childnode in node.ChildNodes)
                        {
                            l.Add(childnode.InnerText);

                        }
                        Cols.Add(element.GetAttribute("Name"), l);
                    }
                }

                // Find the longest column and add rows for each value in the column.
                // The dictionary is now transposed into a row and column grouping
                // instead of just a column grouping.
                //A DataTable is perfect for this.
                int lSize = Cols[dt.Columns[0].ColumnName].Count;
                for (int i = 0; i < lSize; i++)
                {
                    DataRow dr = dt.NewRow();
                    bool addRow = false;
                    foreach (string ck in Cols.Keys)
                    {
                        string value = Cols[ck][i];

                        // Determine if the row is empty
                        if (!String.IsNullOrEmpty(value) && value != "0" && value != "False")
                        {
                            addRow = true;
                        }

                        // Inject the value into the row
                        dr[ck] = Cols[ck][i];
                    }

                    if (addRow)
                        dt.Rows.Add(dr);
                }
            }
            catch (XmlException)
            {
                // Silent Fail: This is because the XML Message changes over time
                // and it is easier to handle the exceptions and allow the loop
                // to continue than to catch it after the fact to repost...
                return null;
            }
            catch (Exception)
            {
                // Well-formed XML with an unexpected layout yields the rows read so far.
                return dt;
            }

            return dt;
        }

        /// <summary>
        /// Create Set variable to string
        /// </summary>
        /// <param name="variableList"></param>
        /// <returns></returns>
        public string CreateSetMessage(List<IWVariable> variableList)
        {
            // Iterate through the list
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(variable.Join());
            }

            return ("{Set /nr, " + sb + "}");
        }

        public string CreateSetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);
            return CreateSetMessage(variableList);
        }

        public string CreateGetMessage(List<IWVariable> variableList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable variable in variableList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(variable.Name);
            }

            return ("{Get " + sb + "}");
        }


        public string CreateGetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);
            return CreateGetMessage(variableList);
        }

        /// <summary>
        /// Parses message returned for Value commands.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>Returns a list of variables that were returned.</returns>
        public List<IWVariable> ParseValueMessage(string message)
        {
            // Default list
            List<IWVariable> variableList = new List<IWVariable>();

            // Make sure syntax is correct {Value varname=varvalue, varname=varvalue}
            if (!ValidateValueMessage(message))
            {
                return variableList;
            }

            // Parse out name/value pairs from {Value varname=varvalue, varname=varvalue}
            message = message.Substring(6, message.Length - 7);
            string[] variables = (message.Split(','));

            // Iterate through the list
            foreach (string variable in variables)
            {
                // {varname=varvalue} pairs
                IWVariable vars = new IWVariable();
                vars.Split(variable);
                variableList.Add(vars);

            }
            return variableList;
        }

        public string ParseXMLMessage(string message)
        {
            string result = "";
            int start = message.IndexOf("]");
            // A "]" at position 0 is not accepted, so the result is "" in that case too.
            if (start > 0) result = message.Substring(start + 1);

            return result;
        }

        public string GetMessageHeader(string message)
        {
            int loc = message.IndexOf(" ");
            if (loc < 2) return "";

            // The result starts after the first character, which is taken to be "{"; "{Get x}"
            // gives "Get".
            return message.Substring(1, loc).Trim();
        }

        private bool ValidateValueMessage(string message)
        {
            // Shorter than 10 characters cannot hold "{Value", a name, "=" and "}", so it is
            // rejected.
            if (message.Length < 10)
            {
                return false;
            }

            string command = message.Substring(1, 5);
            if (command != "Value")
            {
                return false;
            }

            return true;
        }

    }

}
