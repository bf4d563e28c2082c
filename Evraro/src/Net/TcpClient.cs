/*
 * Owns at most one TcpWork at a time and re-raises its connection, reconnect and packet events.
 * Handlers run on the TcpWork's pool or reader threads, not the caller's.
 */
using System;
using System.Net;
using Ax.Net;

namespace Evraro.Net
{
    /// <summary>
    /// Tcp客户端：打开连接并转发其事件
    /// </summary>
    public class TcpClient : IDisposable
    {
        private TcpWork _work;

        public event ConnectChangedEventHandler ConnectChanged;
        public event ReconnectedEventHandler Reconnected;
        public event ReceivedEventHandler Received;

        /// <summary>
        /// 依次尝试连接服务端列表，结果由ConnectChanged通知
        /// </summary>
        /// <param name="endPoints">服务端列表</param>
        /// <param name="broadcastType">广播类型</param>
        public void Connect(IPEndPoint[] endPoints, byte broadcastType)
        {
            // The earlier line is closed without waiting, so its reader and reconnect loop stop
            // before the new one starts.
            if (_work != null) _work.Close(false);
            _work = new TcpWork(this, endPoints);
            _work.Connect();
        }

        internal void OnConnectChanged(WorkBase work, SocketState state)
        {
            // Copying to a local means an unsubscribe between the check and the call cannot leave
            // a null delegate.
            ConnectChangedEventHandler handler = ConnectChanged;
            if (handler != null) handler(work, state);
        }

        internal void OnReconnected(WorkBase work)
        {
            ReconnectedEventHandler handler = Reconnected;
            if (handler != null) handler(work);
        }

        internal void OnReceived(WorkBase work, ReceiveData e)
        {
            ReceivedEventHandler handler = Received;
            if (handler != null) handler(work, e);
        }

        public void Dispose()
        {
            // Closes with a wait for the reader thread, which TcpWork.Close bounds at 5 s.
            if (_work != null) _work.Close(true);
            _work = null;
        }
    }
}
