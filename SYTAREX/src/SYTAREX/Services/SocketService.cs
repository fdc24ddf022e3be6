using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Xml.XPath;
using System.ComponentModel;
using System.Threading;
using System.Data;

namespace SYTAREX.Services
{
    /// <summary>
    /// Provides services for connecting, sending and receiving
    /// data over a socket interface.
    /// </summary>
    public class SocketService
    {
        #region Constants

        // Default settings
        private const string DEFAULT_IP = "127.0.0.1";
        private const int DEFAULT_PORT = 750;

        // Buffer and timeout
        private const int BUFFER_SIZE = 8192;
        protected const int TIMEOUT = 2000; // 2 sec

        #endregion

        // This is used for buffering outgoing and incoming data
        // in this class.
        private StringBuilder _currentData;

        /// <summary>
        /// A wait handle will be released from the SetEvent method.
        /// </summary>
        protected EventWaitHandle _waitHandle;
        #region Callback Methods and Delegates

        /// <summary>
        /// Callback method executed when data is received.
        /// </summary>
        public delegate void DataReceivedCallback();

        /// <summary>
        /// Callback method executed when data is sent.
        /// </summary>
        public delegate void DataSentCallback();

        // Internal references to the Callbacks listed above.
        private DataReceivedCallback _receivedCallback;
        private DataSentCallback _sentCallback;

        #endregion

        /// <summary>
        /// Current Socket Instance
        /// </summary>
        private Socket _socket;

        /// <summary>
        /// Last data sent.
        /// </summary>
        private string _strLastSend;

        /// <summary>
        /// Protected method so that only this class and inheritors have access to
        /// the event processing architecture.
        /// </summary>
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            // This will notify anyone subscribed to the event.
            // This is how Windows events are processed
            if (Event != null)
            {
                foreach (EventHandler Handler in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SynchronizeInvoke = Handler.Target as ISynchronizeInvoke;

                    try
                    {
                        if (SynchronizeInvoke != null && SynchronizeInvoke.InvokeRequired)
                        {
                            SynchronizeInvoke.Invoke(Handler, new object[] { this, Args });
                        }
                        else
                        {
                            Handler(this, Args);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Constructor for the SocketService class
        /// </summary>
        public SocketService()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.ReceiveBufferSize = BUFFER_SIZE;
            _socket.SendBufferSize = BUFFER_SIZE;
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _currentData = new StringBuilder();
        }

        /// <summary>
        /// Connects to the server on port 750.
        /// </summary>
        /// <returns>Connection status</returns>
        public bool Connect()
        {
            try
            {
                // Initially connect to the Sim Manager at port 750
                if (IsConnected()) return true;
                _socket.Connect(IPAddress.Parse(DEFAULT_IP), DEFAULT_PORT);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Connect Error: " + ex.Message, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnect from the current socket service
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
        /// Determines if the socket is currently connected.
        /// </summary>
        /// <returns>Status of the socket.</returns>
        public bool IsConnected()
        {
            return _socket.Connected;
        }

        /// <summary>
        /// Send Data through the socket service.
        /// </summary>
        /// <param name="callback">Callback method when data has be transmitted.</param>
        /// <param name="data">Data to be told.</param>
        public void Send(DataSentCallback callback, string data)
        {
            // Make sure we've sent data first before we set the callback
            _strLastSend = data;
            // The callback is stored before SendData starts the send, so OnSendCallback can find
            // it.
            _sentCallback = callback;

            _currentData.Clear();
            _currentData.Append(data);
            SendData();
        }

        /// <summary>
        /// A simple byte array wrapper to send out methods.
        /// </summary>
        private class SocketPacket
        {
            public byte[] Buffer = new byte[BUFFER_SIZE];
        }

        /// <summary>
        /// An initial method to send currently buffered data.
        /// </summary>
        private void SendData()
        {
            if (!_socket.Connected)
            {
                return;
            }

            try
            {
                // Lock the wait handle
                _waitHandle.Reset();

                // Begin an Async Send
                SocketPacket packet = new SocketPacket();
                packet.Buffer = System.Text.Encoding.ASCII.GetBytes(_currentData.ToString());
                _socket.BeginSend(packet.Buffer, 0, packet.Buffer.Length, SocketFlags.None,
                    new AsyncCallback(OnSendCallback), packet);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Send Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// A method called back when data is completely sent.
        /// </summary>
        /// <param name="ar">IAsyncResult associated with data sent event.</param>
        private void OnSendCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
            {
                return;
            }

            try
            {
                // End the active Send
                SocketPacket packet = (SocketPacket)ar.AsyncState;
                int charsSent = _socket.EndSend(ar);

                // The sent callback runs only when at least one byte went out; a zero-byte send
                // gives no notification.
                if (charsSent > 0)
                {
                    // Call the local delegate
                    if (_sentCallback != null)
                        _sentCallback();
                }

                // Release the WaitHandle
                _waitHandle.Set();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Send Callback Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Receives data over the socket, calling back when completed.
        /// </summary>
        /// <param name="callback">Callback method.</param>
        public void Receive(DataReceivedCallback callback = null)
        {
            _receivedCallback = callback;

            // Clearing here drops any data left from the previous send, since Send and Receive
            // share this buffer.
            _currentData.Clear();
            ReceiveData();
        }

        /// <summary>
        /// Receives available data on the socket.  This data is buffered 
        /// into the _currentBuffer where it waits for complete transmission.
        /// </summary>
        private void ReceiveData()
        {
            if (!_socket.Connected)
            {
                return;
            }

            try
            {
                // Lock the Wait handle
                _waitHandle.Reset();

                // Begin an Async Receive
                SocketPacket packet = new SocketPacket();

                _socket.BeginReceive(packet.Buffer, 0, packet.Buffer.Length, SocketFlags.None,
                     new AsyncCallback(OnReceiveCallback), packet);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Receive Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// A callback method executed as data is received over the socket.  Data 
        /// is accumulated until another is ready to be received.
        /// </summary>
        /// <param name="ar">IAsyncResult associated with data received event.</param>
        private void OnReceiveCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
            {
                return;
            }

            try
            {
                // End the Async Receive
                SocketPacket packet = (SocketPacket)ar.AsyncState;
                int charsRead = _socket.EndReceive(ar);

                if (charsRead > 0)
                {
                    string recDbg = System.Text.Encoding.ASCII.GetString(packet.Buffer, 0, charsRead);
                    _currentData.Append(recDbg);

                    // If there is more data to read, continue reading...
                    if (_socket.Available > 0)
                    {
                        ReceiveData();
                        return;
                    }
                    else
                    {
                        // Call the local delegate
                        if (_receivedCallback != null)
                            _receivedCallback();
                    }

                    // Release the WaitHandle
                    _waitHandle.Set();
                }
                else
                {
                    // The remote side closed the connection
                    _waitHandle.Set();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Receive Callback Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Gets the current buffer of data.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentData()
        {
            return _currentData.ToString();
        }

        /// <summary>
        /// Blocks the thread while an async call is in progress.
        /// </summary>
        public void Wait()
        {
            _waitHandle.WaitOne(TIMEOUT);
        }
    }
}
