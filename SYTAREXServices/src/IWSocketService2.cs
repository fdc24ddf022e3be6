using System;

using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace SYTAREX.Services
{
    public class IWSocketService2
    {
        public delegate void IWGetVariblesReceivedDelegate(IWDictionary Variables);
        public delegate void IWGetTableReceivedDelegate(DataTable dt);
        public delegate void IWMessageReceivedDelegate(string Message);

        private enum RecieveModes { Sync, ASync }

        private IWGetVariblesReceivedDelegate _IWGetVariblesReceivedHandler;
        public event IWGetVariblesReceivedDelegate IWGetVariblesReceived;

        private IWGetTableReceivedDelegate _IWGetTableReceivedHandler = null;
        public event IWGetTableReceivedDelegate IWGetTableReceived;

        public event IWMessageReceivedDelegate IWMessageReceived;


        #region Constants
        private const string DEFAULT_IP = "127.0.0.1";
        private const int DEFAULT_PORT = 750;
        private const int BUFFER_SIZE = (8 * 1024);
        private const int TIMEOUT = 10000;
        #endregion
        #region StateObject
        // State object for receiving data from remote device.
        public class StateObject
        {
            // Size of receive buffer.
            public const int BufferSize = 32 * 1024;
            // Client socket.
            public Socket Socket = null;
            // Receive buffer.
            public byte[] Buffer = new byte[BufferSize];
            // Received data string.
            public StringBuilder Message = new StringBuilder();

            public StateObject(Socket Socket)
            {
                this.Socket = Socket;
            }
        };
        #endregion

        private Socket _socket;
        private StringBuilder _currentData;

        protected EventWaitHandle _waitHandle;

        int _intBracketCount = 0;
        
        RecieveModes _RecieveMode = RecieveModes.ASync;

        IWDictionary _recVariables;
        DataTable _recTable;
        string _recExecuteResponse;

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


        private void InitSocket()
        {
            // Initialize the socket
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Increase the read and write buffer sizes
            _socket.ReceiveBufferSize = BUFFER_SIZE;
            _socket.SendBufferSize = BUFFER_SIZE;
        }

        public bool Connect(bool Silent = true)
        {
            try
            {
                if (IsConnected()) return true;
                if (_socket != null) _socket.Close();
                InitSocket();
                // A new socket is created before each connect, because a socket that was closed or
                // shut down cannot connect again.
                _socket.Connect(IPAddress.Parse(DEFAULT_IP), DEFAULT_PORT);
                BeginReceive();
            }
            catch (Exception error)
            {
                if(!Silent)
                    MessageBox.Show("Connect Error: " + error.Message, "Error");
                return false;
            }
            return true;
        }




        public bool Disconnect()
        {
            // Dont do anything if not connected
            if (!_socket.Connected) return true;

            // Disconnect
            try
            {
                _socket.Shutdown(SocketShutdown.Both);
                _socket.Close();
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception error)
            {
                MessageBox.Show("Disconnect Error: " + error.Message, "Error");
                return false;
            }
            return true;
        }



        public bool IsConnected()
        {
            return _socket.Connected;
        }

        public void Wait()
        {
            bool wait = _waitHandle.WaitOne(TIMEOUT);
        }

        #region BeginReceive
        // Listen for all incoming messages
        public void BeginReceive()
        {
            try
            {
                // Create the state object.
                StateObject state = new StateObject(_socket);
                // The receive buffer is 32 KB, larger than the 8 KB socket buffers set in
                // InitSocket.
                _socket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        #endregion

        #region ReceiveCallback
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                System.Diagnostics.Debug.Print("ReceiveCallback");
                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                // Read data from the remote device.
                int bytesRead = state.Socket.EndReceive(ar);
                if (bytesRead > 0)
                {
                    // There might be more data, so store the data received so far.
                    string s = Encoding.ASCII.GetString(state.Buffer, 0, bytesRead);
                    state.Message.Append(s);

                    // A read that stops short of the 32 KB buffer size is taken as the end of a
                    // reply; only a read that fills the buffer waits for another read before the
                    // reply is processed.
                    if (bytesRead < StateObject.BufferSize)
                    {
                        IWProcessResponse(state.Message.ToString());

                        return;
                    }
                    else
                    {
                        // Get the rest of the data.
                        state.Socket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                    }
                }
                else
                {
                    // All the data has arrived; process it, otherwise close socket
                    System.Diagnostics.Debug.Print("All Data Recieved 2");
                    // Zero bytes read means the remote end closed the connection; whatever text
                    // has been gathered is still processed, and only an empty or single-character
                    // remainder leads to disconnecting.
                    if (state.Message.Length > 1)
                    {

                        IWProcessResponse(state.Message.ToString());

                        return;
                    }

                    Disconnect();


                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Keep listening on the current socket so later replies are still read.
                StateObject failed = ar.AsyncState as StateObject;
                if (failed != null && failed.Socket == _socket && IsConnected()) BeginReceive();
            }
        }

        #endregion

        #region Send
        public void Send(string Message)
        {
            // Connects on demand; if connecting fails the message is dropped without notice,
            // because the connect runs silently.
            if (!Connect(true)) return;
            // Clears any pending split-XML state so that the reply to this command is parsed as a
            // new message.
            _strLastCommand = "";
            _strLastMessage = "";
            

            System.Diagnostics.Debug.Print("IW :: {0}", Message);

            StateObject state = new StateObject(_socket);
            state.Buffer = Encoding.ASCII.GetBytes(Message);
            _socket.Send(state.Buffer, 0, state.Buffer.Length, SocketFlags.None);
        }

 
        public void SendAsync(string Message) {

            System.Diagnostics.Debug.Print("IW :: {0}", Message);

            StateObject state = new StateObject(_socket);
            state.Buffer = Encoding.ASCII.GetBytes(Message);
            // The wait handle is reset before BeginSend is called, so a reply processed after the
            // send keeps its Set.
            _waitHandle.Reset();
            _socket.BeginSend(state.Buffer, 0, state.Buffer.Length, 0, ar =>
            {
                try
                {
                    state.Socket.EndSend(ar);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }, state);

        }


        private void OnSendCallback(IAsyncResult ar)
        {
            _waitHandle.Set();
        }

        #endregion

        #region IWExecute

        public void IWExecute(string Command)
        {
            
            string strCmd = string.Format("{{Execute /nr, {0}}}", Command);
            Send(strCmd);
        }

        public string IWExecuteASync(string Command)
        {

            string strCmd = string.Format("{{Execute /nr, {0}}}", Command);
            SendAsync(strCmd);
            return "";
        }
        #endregion

        #region SetVariables
        /// <summary>
        /// Takes a comma seperated list in this format "Interaction=Open"
        /// </summary>
        public void IWSetVariables(params string[] Variables)
        {
            // The strings are passed to IWDictionary, which builds the Set command text.
            string strCmd = new IWDictionary( Variables).SetCommand(false);
            Send(strCmd);
        }


        public void IWSetVariablesASync(params string[] Variables)
        {
            string strCmd = new IWDictionary(Variables).SetCommand(false);
            SendAsync(strCmd);
        }

        public void IWSetVariablesASync(IWDictionary Variables)
        {
            string strCmd = Variables.SetCommand(false);
            SendAsync(strCmd);
        }

        public void IWSetVariablesASync(List<IWVariable> Variables)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable V in Variables)
            {
                sb.Append(string.Format(", {0}", V.Join()));
            }
            
            // Each variable is prefixed with ", ", so two variables give "{Set /nr, a=1, b=2}".
            string strCmd = string.Format("{{Set /nr{0}}}", sb);
            Send(strCmd);
        }
        #endregion

        #region GetVariables

        /// <summary>
        /// Takes a comma seperated list in this format "Interaction,InteractionEditing" 
        /// or string + char arrays
        /// {"Interaction","InteractionEditing"}
        /// </summary>
        public void IWGetVariablesASync(IWGetVariblesReceivedDelegate IWGetVariblesReceivedHandler, params string[] Variables)
        {
            // The handler is stored and used for every later asynchronous "value" reply, ahead of
            // the IWGetVariblesReceived event, until it is replaced.
            _IWGetVariblesReceivedHandler = IWGetVariblesReceivedHandler;
            _RecieveMode = RecieveModes.ASync;
            string strCmd = string.Format("{{get {0}}}", string.Join(",", Variables));
            Send(strCmd);
        }

        public void IWGetVariablesASync(params string[] Variables)
        {
            string strCmd = string.Format("{{get {0}}}", string.Join(",", Variables));
            _RecieveMode = RecieveModes.ASync;
            Send(strCmd);
        }

        public IWDictionary IWGetVariables(params string[] Variables)
        {
            string strCmd = string.Format("{{get {0}}}", string.Join(",", Variables));
            // Switches the shared receive mode to Sync, so the next "value" reply fills
            // _recVariables instead of raising events; the mode stays Sync until IWGetTableASync
            // or IWGetVariablesASync sets it back.
            _RecieveMode = RecieveModes.Sync;

            // Cleared before sending so that only a reply arriving after this call ends the loop;
            // The loop waits for a reply for at most TIMEOUT (10 seconds) in all, then throws.
            _recVariables = null;
            Send(strCmd);
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + strCmd);
                Wait();
            }

            return _recVariables;
        }


        public string IWGetVariable(string Variable)
        {
            string strCmd = string.Format("{{get {0}}}", Variable);
            _RecieveMode = RecieveModes.Sync;

            _recVariables = null;
            Send(strCmd);
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recVariables == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + strCmd);
                Wait();
            }


            // Returns only the first value in the reply, or an empty string when the reply holds
            // no values.
            foreach(string val in _recVariables.Values)
            {
                return val;
            }

            return "";
        }

        protected void SafeRaiseIWGetVariblesReceived(IWGetVariblesReceivedDelegate Event, IWDictionary Variables)
        {
            if (Event != null)
            {
                foreach (IWGetVariblesReceivedDelegate invoker in Event.GetInvocationList())
                    {
                    ISynchronizeInvoke SynchronizeInvcoke = invoker.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((SynchronizeInvcoke != null) && (SynchronizeInvcoke.InvokeRequired))
                            SynchronizeInvcoke.Invoke(invoker, new object[] { Variables });
                        else
                            invoker(Variables);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region DataSet
        public DataTable IWGetTable(string ExposedName)
        {



            string strCmd = string.Format("{{get {0}}}", ExposedName);
            _RecieveMode = RecieveModes.Sync;
            _recTable = null;

            // Reset before each table request, although bracket counting is not used in processing
            // replies.
            _intBracketCount = 0;

            Send(strCmd);
            DateTime deadline = DateTime.Now.AddMilliseconds(TIMEOUT);
            while (_recTable == null)
            {
                if (DateTime.Now > deadline) throw new TimeoutException("No reply to " + strCmd);
                Wait();
            }

            return _recTable;

        }

        public void IWGetTableASync(string ExposedName)
        {
         
            string strCmd = string.Format("{{get {0}}}", ExposedName);
            // Sets the shared mode back to ASync, so later "value" and table replies are raised as
            // events.
            _RecieveMode = RecieveModes.ASync;
            Send(strCmd);
        }

        protected void SafeRaiseIWGetTableReceived(IWGetTableReceivedDelegate Event, DataTable dt)
        {
            if (Event != null)
            {
                foreach (IWGetTableReceivedDelegate invoker in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvcoke = invoker.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((SynchronizeInvcoke != null) && (SynchronizeInvcoke.InvokeRequired))
                            SynchronizeInvcoke.Invoke(invoker, new object[] { dt });
                        else
                            invoker(dt);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region IWProcessResponse
        private void IWProcessResponse(string Message)
        {
            string Command;
            string Data;

            // A non-empty last command means an earlier "{XML" header arrived without its body, so
            // this whole read is treated as the body of that command instead of being parsed as a
            // new message.
            if (_strLastCommand.Length > 0)
            {
                Command = _strLastCommand;
                Data = Message;
            }
            else
            {
                if (!ParseIWMessage(Message, out Command, out Data)) return;
            }
            



            System.Diagnostics.Debug.Print("Command : {0}", Command);
            System.Diagnostics.Debug.Print("Data    : {0}", Data);

            _recExecuteResponse = Data;

            switch (Command)
            {
                case "value":

                    IWDictionary dict = new IWDictionary();


                    // Splitting on every comma cuts apart a value that itself contains a comma,
                    // so a part with no "=" is joined back onto the value before it; parts before
                    // the first "=" are skipped.
                    string Variable = null;
                    string Value = null;
                    foreach (string strSet in Data.Split(','))
                    {
                        int intEq = strSet.IndexOf("=");
                        if (intEq < 0)
                        {
                            if (Variable != null) Value += "," + strSet;
                            continue;
                        }
                        if (Variable != null) dict.Add(Variable, Value.Trim());
                        Variable = strSet.Substring(0, intEq).Trim();
                        Value = strSet.Substring(intEq + 1);
                    }
                    if (Variable != null) dict.Add(Variable, Value.Trim());

                    if (_RecieveMode == RecieveModes.Sync)
                    {
                        _recVariables = dict;
                    }
                    else if (_IWGetVariblesReceivedHandler != null)
                    {
                        SafeRaiseIWGetVariblesReceived(_IWGetVariblesReceivedHandler, dict);
                    }
                    else if(IWGetVariblesReceived != null)
                    {
                        SafeRaiseIWGetVariblesReceived(IWGetVariblesReceived,dict);
                    }

                    // Each reply ends the receive that delivered it, so a new receive has to be
                    // started here or no further replies would ever be read.
                    BeginReceive();
                    break;

                case "xmltable":

                    if (_RecieveMode == RecieveModes.Sync)
                    {
                        if (Data.Length > 0) {


                            // An earlier read that did not parse as XML is kept in _strLastMessage
                            // and prefixed here, so a table split across reads is parsed again
                            // once the next part arrives.
                            if (!String.IsNullOrEmpty(_strLastMessage)) Data = _strLastMessage + Data;
                            _recTable = ParseIWXMLTable(Data);
                            // ParseIWXMLTable returns null when the XML does not load, so the
                            // waiting IWGetTable loop keeps waiting; an empty but well-formed
                            // reply returns an empty table and ends the wait.
                            if (_recTable == null)
                            {
                                _strLastMessage = Data;
                                _strLastCommand = "xmltable";
                            }
                            else
                            {
                                _strLastCommand = "";
                                _strLastMessage = "";
                            }
                            BeginReceive(); 
                        }
                        else
                        {
                            // The header came with no XML in it, so the next read is routed
                            // straight to this case as table data.
                            _strLastCommand = "xmltable";
                            BeginReceive();  
                        }

                        break;
                    }



                    // Listening restarts before the table is parsed and the events are raised.
                    BeginReceive();

                    // If parsing fails, subscribers receive null rather than a table.
                    if(_IWGetTableReceivedHandler != null)
                        SafeRaiseIWGetTableReceived(_IWGetTableReceivedHandler, ParseIWXMLTable(Data));
                    else if(IWGetTableReceived != null)
                        SafeRaiseIWGetTableReceived(IWGetTableReceived, ParseIWXMLTable(Data));


                    break;



                default:
                    BeginReceive();

                    if (IWMessageReceived != null)
                    {
                        // Messages that are neither value nor table replies pass on their
                        // command word followed by any data part.
                        SafeRaiseMessageReceived(IWMessageReceived, Data.Length > 0 ? Command + " " + Data : Command);
                    }

                    break;
            }


            // Wakes any thread blocked in Wait; the sync getters then check their result field
            // again and wait once more if it is still null.
            _waitHandle.Set();

        }
        #endregion

        private void ProcessBracketCount(string Data)
        {
            int x;
            for (x = 0; x < Data.Length; x++)
            {
                if (Data[x] == '<')
                    _intBracketCount++;
                else if (Data[x] == '>')
                    _intBracketCount--;
            }

        }

        protected void SafeRaiseMessageReceived(IWMessageReceivedDelegate Event, string Message)
        {
            if (Event != null)
            {
                foreach (IWMessageReceivedDelegate invoker in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvcoke = invoker.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((SynchronizeInvcoke != null) && (SynchronizeInvcoke.InvokeRequired))
                            SynchronizeInvcoke.Invoke(invoker, new object[] { Message });
                        else
                            invoker(Message);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #region ParseIWMessage
        private bool ParseIWMessage(string Message, out string Command, out string Data)
        {
            Command = "";
            Data = "";
            Message = Message.Trim();

            System.Diagnostics.Debug.Print("\r\nIW Message : {0}", Message);

            // XML 
            if(Message.StartsWith("{XML"))
            {
                Command = "xmltable";
                if (Message.Contains("<")) Data = Message.Substring(Message.IndexOf("<"));
                return true;
            }

            // Trim off brackets
            if ((Message[0]== '{') && ((Message[Message.Length- 1] == '}')))
            {
                Message = Message.Substring(1, Message.Length - 2);
                if (Message.Contains(" "))
                {
                    // The command word is lower-cased, so "{Value a=1}" is matched by the "value"
                    // case.
                    Command = Message.Substring(0, Message.IndexOf(" ")).Trim().ToLower();
                    Data = Message.Substring(Message.IndexOf(" ")).Trim();
                    return true;
                }
            }

            // A message with no braces or no space is handled whole as a command with no data.
            Command = Message;
            return true;
        }

        #region ParseIWXMLTable

        private DataTable ParseIWXMLTable(string Data)
        {
            DataTable dt = new DataTable();
            if ((Data = Data.Trim()).Length == 0) return dt;

            // Data back from engine seems to sometimes have unvalid characters at the start or end

            if (!(Data.StartsWith("<")))
            {
                // Leading characters before the first '<' are cut off; if there is no '<' at all,
                // Substring(-1) throws outside the try block.
                Data = Data.Substring(Data.IndexOf("<"));
            }

            

            try
            {

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(Data.Trim());

                Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();

                // Get Table Header Names
                foreach (XmlNode node in xdoc.SelectNodes("//Property[@Style='2']"))
                {
                    if (node is XmlElement)
                    {
                        XmlElement e = (XmlElement)node;
                        dt.Columns.Add(e.GetAttribute("Name"));

                        List<string> lst = new List<string>();
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            lst.Add(child.InnerText);
                        }
                        // A repeated Name throws in both Columns.Add and dict.Add, which is caught
                        // below and gives the table read so far.
                        dict.Add(e.GetAttribute("Name"), lst);

                    }

                }

                // Get Rows
                int intMaxRows = dt.Columns.Count > 0 ? dict[dt.Columns[0].ColumnName].Count : 0;
                for (int i = 0; i < intMaxRows; i++)
                {
                    DataRow dr = dt.NewRow();
                    bool bHasData = false;

                    foreach (string strKey in dict.Keys)
                    {
                        string strX = dict[strKey][i];
                        // Rows whose values are all empty, "0" or "False" are left out of the
                        // table.
                        if (!String.IsNullOrEmpty(strX) && strX != "0" && strX != "False")
                            bHasData = true;

                        dr[strKey] = dict[strKey][i];


                    }

                    if (bHasData) dt.Rows.Add(dr);

                }



            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.Print("\r\n\r\n\r\nParse Table:\r\n{0}\r\n\r\n{1}", ex.Message, Data);
                return ex is XmlException ? null : dt;
            }


            return dt;
        }


        #endregion

        #endregion



        #region Helper Methods

        /// <summary>
        /// Creates an IW Set command of the form:
        /// {Set /nr, queryClasses.Interaction=Open, interaction=7, interactionEditing=true}
        /// </summary>
        /// <param name="variableList">Collection of fully qualified IW variables and their values</param>
        /// <returns></returns>
        public string CreateSetMessage(List<IWVariable> variableList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable v in variableList)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(v.Join());
            }

            return "{Set /nr, " + sb + "}";
        }
        /// <summary>
        /// Overload to create an IW Set command for a single variable
        /// </summary>
        /// <param name="variable">The fully qualified variable name and value to Set</param>
        /// <returns></returns>
        public string CreateSetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);

            return CreateSetMessage(variableList);

        }
        /// <summary>
        /// Creates an IW Get command of the form:
        /// {Get queryClasses.Interaction, interaction, interactionEditing}
        /// </summary>
        /// <param name="variableList">Fully qualified variables to retrieve from IW</param>
        /// <returns></returns>
        public string CreateGetMessage(List<IWVariable> variableList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IWVariable v in variableList)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(v.Name);
            }

            return "{Get " + sb + "}";
        }
        /// <summary>
        /// Overload to create an IW Get command for a single variable
        /// </summary>
        /// <param name="variable">Fully qualified variable name to get from IW</param>
        /// <returns></returns>
        public string CreateGetMessage(IWVariable variable)
        {
            List<IWVariable> variableList = new List<IWVariable>();
            variableList.Add(variable);

            return CreateGetMessage(variableList);

        }
        /// <summary>
        /// Creates a List of IWVariables from an IW value response message
        /// </summary>
        /// <param name="message">The message containing the response from a previous IW Get command</param>
        /// <returns></returns>
        public List<IWVariable> ParseValueMessage(string message)
        {
            List<IWVariable> variableList = new List<IWVariable>();

            if (!ValidateValueMessage(message)) return variableList;

            // With "{Value a=1}", starting at 6 skips "{Value" and taking Length - 7 drops the
            // closing brace, leaving " a=1".
            message = message.Substring(6, message.Length - 7); // Strip {Value and }

            string[] response = message.Split(',');
            foreach (string v in response)
            {
                IWVariable variable = new IWVariable();
                variable.Split(v);
                variableList.Add(variable);
            }

            return variableList;
        }
        /// <summary>
        /// Strips off the xmltable header information
        /// </summary>
        /// <param name="message">The full xmltable message including header</param>
        /// <returns></returns>
        public string ParseXMLMessage(string message)
        {
            string strXML = "";

            // Everything after the first ']' is returned; a message with no ']', or with ']' as
            // its first character, gives an empty string.
            int intPos = message.IndexOf("]");
            if (intPos > 0)
            {
                strXML = message.Substring(intPos + 1);
            }

            return strXML;
        }
        /// <summary>
        /// Extracts the information from the beginning of a message up to the first space.
        /// This is generally very useful to get an idea of how to treat a response
        /// </summary>
        /// <param name="message">The whole message</param>
        /// <returns></returns>
        public string GetMessageHeader(string message)
        {
            int position = message.IndexOf(" ");
            // A space at position 0 or 1 gives an empty header, because the message must start
            // with "{" and have at least one character of header after it.
            if (position < 2) return "";// Must start with "{" - also cannot be empty

            // The length is the space's position, so the space is included and then trimmed off;
            // "{Get a" gives "Get".
            return message.Substring(1, position).Trim();

        }


        private bool ValidateValueMessage(string message)
        {
            // A value reply shorter than 10 characters is treated as invalid and gives an empty
            // list.
            if (message.Length < 10) return false; // Not long enough
            string Head = message.Substring(1, 5);
            if (Head != "Value") return false;
            return true;
        }

        #endregion
    }













}
