/*
 * Wraps one TCP socket to a fixed local endpoint and moves ASCII text over it with asynchronous
 * sends and reads. Send and Receive each store one callback, reset a manual-reset wait handle and
 * start the operation. The completion callbacks invoke the stored callback and set the handle,
 * which Wait blocks on for up to TIMEOUT. One StringBuilder holds the outgoing text during a send
 * and the gathered reply after a read. Errors are shown in message boxes, not thrown.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public class SocketService
    {
        #region Constants

        private const string DEFAULT_IP = "127.0.0.1";
        private const int DEFAULT_PORT = 750;
        private const int BUFFER_SIZE = 8192;
        /// <summary>
        /// In milliseconds; Wait and the polling loops in derived classes use it as their limit.
        /// </summary>
        protected const int TIMEOUT = 2000;

        #endregion

        /// <summary>
        /// Shared by sends and reads: each Send or Receive clears it, so only the latest text is
        /// held.
        /// </summary>
        private StringBuilder _currentData;
        /// <summary>
        /// Reset when an operation starts and set when it completes. As a manual-reset handle it
        /// stays signalled until the next operation, so a later Wait returns at once.
        /// </summary>
        protected EventWaitHandle _waitHandle;
        private Socket _socket;
        private string _strLastSend;

        private DataReceivedCallback _receivedCallback;
        private DataSentCallback _sentCallback;

        /// <summary>
        /// Structure for receiving data
        /// </summary>
        private class SocketPacket
        {
            /// <summary>
            /// Sized for one read; SendData replaces it with the encoded outgoing bytes.
            /// </summary>
            public byte[] Buffer = new byte[BUFFER_SIZE];
        }

        #region Delegates

        public delegate void DataReceivedCallback();
        public delegate void DataSentCallback();

        #endregion

        /// <summary>
        /// Runs each handler on its own. Where the target implements ISynchronizeInvoke and needs
        /// it, Invoke runs the handler on that target's thread and blocks until done. Handler
        /// exceptions are swallowed.
        /// </summary>
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            if (Event != null)
            {
                foreach (EventHandler handler in Event.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncer = handler.Target as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                        {
                            syncer.Invoke(handler, new object[] { this, Args });
                        }
                        else
                        {
                            handler(this, Args);
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        #region Constructors

        public SocketService()
        {

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.ReceiveBufferSize = BUFFER_SIZE;
            _socket.SendBufferSize = BUFFER_SIZE;
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _currentData = new StringBuilder();

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Connects to the Server at 127.0.0.1:750
        /// </summary>
        public bool Connect()
        {
            try
            {
                // Already connected counts as success; connection failures show a message box and
                // return false.
                if (IsConnected())
                    return true;
                _socket.Connect(IPAddress.Parse(DEFAULT_IP), DEFAULT_PORT);
            }
            catch (Exception e)
            {
                MessageBox.Show("Connect Error: " + e.Message, "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disconnects from the Server
        /// </summary>
        public bool Disconnect()
        {
            // Not being connected counts as success, and the existing socket is kept.
            if (!_socket.Connected) { return true; }
            try
            {
                _socket.Shutdown(SocketShutdown.Both);
                _socket.Close();
                // A closed Socket cannot be connected again, so a fresh one is created for the
                // next Connect.
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            catch (Exception e)
            {
                MessageBox.Show("Disconnect Error: " + e.Message, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines is the socket is connected to the sever
        /// </summary>
        public bool IsConnected()
        {
            return _socket.Connected;
        }

        /// <summary>
        /// Sends Data
        /// </summary>
        public void Send(DataSentCallback callback, string data)
        {
            _strLastSend = data;
            _sentCallback = callback;
            // Any received text still in the buffer is discarded; the outgoing text stays there
            // until the next read clears it.
            _currentData.Clear();
            _currentData.Append(data);
            SendData();
        }

        private void SendData()
        {
            // When not connected, nothing is sent, the handle is not reset and no callback runs. A
            // following Wait then returns according to the handle's earlier state.
            if (!_socket.Connected)
                return;
            try
            {
                _waitHandle.Reset();
                SocketPacket packet = new SocketPacket();
                packet.Buffer = Encoding.ASCII.GetBytes(_currentData.ToString());
                _socket.BeginSend(packet.Buffer, 0, packet.Buffer.Length, SocketFlags.None, new AsyncCallback(this.OnSendCallback), packet);
            }
            catch (Exception e)
            {
                MessageBox.Show("Send Error: " + e.Message, "Error");
            }
        }

        private void OnSendCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
                return;
            try
            {
                SocketPacket packet = (SocketPacket)ar.AsyncState;
                int bytesSent = _socket.EndSend(ar);
                // The sent callback runs only when EndSend reports bytes written; the handle is
                // set either way.
                if (bytesSent > 0)
                {
                    if (_sentCallback != null)
                        _sentCallback();
                }
                _waitHandle.Set();
            }
            catch (Exception e)
            {
                MessageBox.Show("Send Callback Error: " + e.Message, "Error");
            }
        }

        /// <summary>
        /// Receives Data
        /// </summary>
        public void Receive(DataReceivedCallback callback = null)
        {
            _receivedCallback = callback;
            _currentData.Clear();
            ReceiveData();
        }

        private void ReceiveData()
        {
            if (!_socket.Connected)
                return;
            try
            {
                _waitHandle.Reset();
                SocketPacket packet = new SocketPacket();
                _socket.BeginReceive(packet.Buffer, 0, packet.Buffer.Length, SocketFlags.None, new AsyncCallback(this.OnReceiveCallback), packet);
            }
            catch (Exception e)
            {
                MessageBox.Show("Receive Error: " + e.Message, "Error");
            }
        }

        private void OnReceiveCallback(IAsyncResult ar)
        {
            if (!_socket.Connected)
                return;
            try
            {
                SocketPacket packet = (SocketPacket)ar.AsyncState;
                int bytesRead = _socket.EndReceive(ar);
                // A zero-byte read means the peer closed the connection; waiters are then released
                // without invoking the callback.
                if (bytesRead > 0)
                {
                    string tmpData = Encoding.ASCII.GetString(packet.Buffer, 0, bytesRead);
                    _currentData.Append(tmpData);
                    // If more bytes are already waiting, another read starts and appends them, so
                    // the callback sees them together: 8192 bytes read with 1808 waiting yields
                    // one 10000-byte message. Bytes that arrive after Available reads zero go to
                    // the next read.
                    if (_socket.Available > 0)
                    {
                        ReceiveData();
                    }
                    else
                    {
                        if (_receivedCallback != null)
                            _receivedCallback();
                        _waitHandle.Set();
                    }
                }
                else
                    _waitHandle.Set();
            }
            catch (Exception e)
            {
                MessageBox.Show("Receive Callback Error: " + e.Message, "Error");
            }
        }

        /// <summary>
        /// Gets all of the Current Data in the Buffer
        /// </summary>
        public string GetCurrentData()
        {
            return _currentData.ToString();
        }


        /// <summary>
        /// Waits for until the last Send/Receive is Complete
        /// </summary>
        public void Wait()
        {
            // The result of WaitOne is ignored, so this returns after TIMEOUT even when the
            // operation has not completed; callers must check their own result.
            if (!_waitHandle.WaitOne(TIMEOUT))
            {
            }
        }

        #endregion
    }
}
