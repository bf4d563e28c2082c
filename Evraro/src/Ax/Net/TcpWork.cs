/*
 * Keeps one TCP line open to the first reachable endpoint in a list and carries framed packets
 * over it. Connect opens the socket on a pool thread, and a dedicated background thread then reads
 * packets and hands each one to the owning TcpClient. When that reader fails or the peer closes,
 * the line is marked Abnormal and reported. A pool thread then retries Open every three seconds
 * until it succeeds or Close sets Dispose. _sendLock guards _socket and State together, so
 * senders, the reader's teardown and Close always see a socket that matches the state. Each change
 * is reported through the owner's On methods on whichever thread made it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ax.Net
{
    /// <summary>
    /// 连接状态
    /// </summary>
    public enum SocketState
    {
        /// <summary>
        /// A live socket; SendPacket writes only in this state.
        /// </summary>
        Connect,
        /// <summary>
        /// The line dropped after connecting. Only the read loop sets this, and while it holds,
        /// Reconnect keeps retrying and a SendPacket with a wait keeps sleeping.
        /// </summary>
        Abnormal,
        /// <summary>
        /// No endpoint accepted the first connect attempt.
        /// </summary>
        Failure,
        /// <summary>
        /// Idle. This is both the starting state and what Close sets, and Reconnect stops when it
        /// sees it.
        /// </summary>
        Dispose
    }

    /// <summary>
    /// 收到的数据包
    /// </summary>
    public class ReceiveData
    {
        public byte Mark { get; private set; }
        /// <summary>
        /// Null when the frame's length field was negative; an empty array when it was 0.
        /// </summary>
        public byte[] Data { get; private set; }

        internal ReceiveData(byte mark, byte[] data)
        {
            Mark = mark;
            Data = data;
        }
    }

    public delegate void ConnectChangedEventHandler(WorkBase work, SocketState state);
    public delegate void ReconnectedEventHandler(WorkBase work);
    public delegate void ReceivedEventHandler(WorkBase work, ReceiveData e);

    /// <summary>
    /// 一条连接
    /// </summary>
    public abstract class WorkBase
    {
        public SocketState State { get; protected set; }

        /// <summary>
        /// 异步连接，结果由连接状态事件通知
        /// </summary>
        public abstract void Connect();
    }

    /// <summary>
    /// Tcp连接。封包：标记(1) 过滤值长度(1) 数据长度(4，-1为空) 过滤值 数据
    /// </summary>
    public class TcpWork : WorkBase
    {
        /// <summary>
        /// Milliseconds Reconnect sleeps before each new attempt.
        /// </summary>
        private const int ReconnectInterval = 3000;

        private readonly Evraro.Net.TcpClient _owner;
        private readonly IPEndPoint[] _endPoints;
        private readonly object _sendLock = new object();
        private Socket _socket;
        private Thread _reader;

        internal TcpWork(Evraro.Net.TcpClient owner, IPEndPoint[] endPoints)
        {
            _owner = owner;
            _endPoints = endPoints;
            // Starting as Dispose makes State read as not connected until Open succeeds.
            State = SocketState.Dispose;
        }

        public override void Connect()
        {
            // Returns at once; the outcome arrives later through OnConnectChanged on a pool
            // thread.
            ThreadPool.QueueUserWorkItem(delegate { Open(false); });
        }

        /// <summary>
        /// Tries the endpoints in order and keeps the first socket that connects. With reconnect
        /// true a total failure is silent and returns false so Reconnect can loop; otherwise
        /// Failure is set and reported.
        /// </summary>
        private bool Open(bool reconnect)
        {
            Socket socket = null;
            // A null endpoint list counts as empty and leads straight to failure.
            foreach (IPEndPoint ep in _endPoints ?? new IPEndPoint[0])
            {
                try
                {
                    socket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    // Disables Nagle buffering so small packets go out at once.
                    socket.NoDelay = true;
                    socket.Connect(ep);
                    break;
                }
                catch
                {
                    // Closes the half-made socket before the next endpoint is tried, so a failed
                    // attempt leaves nothing open.
                    if (socket != null) socket.Close();
                    socket = null;
                }
            }

            if (socket == null)
            {
                if (reconnect) return false;
                State = SocketState.Failure;
                _owner.OnConnectChanged(this, SocketState.Failure);
                return false;
            }

            // The socket and the state are published together, so SendPacket never sees Connect
            // paired with an old socket.
            lock (_sendLock)
            {
                _socket = socket;
                State = SocketState.Connect;
            }
            // The connect is reported before the reader starts, so a line that drops at once is
            // reported after it.
            if (reconnect) _owner.OnReconnected(this);
            else _owner.OnConnectChanged(this, SocketState.Connect);

            // One reader per successful Open. The loop gets its own socket as an argument, so it
            // can later tell whether _socket was replaced. IsBackground keeps it from holding the
            // process open.
            _reader = new Thread(ReadLoop);
            _reader.IsBackground = true;
            _reader.Start(socket);
            return true;
        }

        private void ReadLoop(object state)
        {
            Socket socket = (Socket)state;
            try
            {
                // Header is mark (1), filter length (1), data length (4, via BitConverter, so in
                // machine byte order). For mark 12, filter "ab" and 3 data bytes on a
                // little-endian machine: 0C 02 03 00 00 00, then "ab", then the data.
                byte[] head = new byte[6];
                while (true)
                {
                    ReadExactly(socket, head);
                    // The filter value is read only to keep framing aligned and is not passed on.
                    byte[] id = new byte[head[1]];
                    ReadExactly(socket, id);
                    int length = BitConverter.ToInt32(head, 2);
                    byte[] data = null;
                    // Any negative length means no data, giving Data = null.
                    if (length >= 0)
                    {
                        data = new byte[length];
                        ReadExactly(socket, data);
                    }
                    _owner.OnReceived(this, new ReceiveData(head[0], data));
                }
            }
            catch (Exception) { }

            // Any read failure ends up here, including the peer closing (ReadExactly's
            // EndOfStreamException) or Close shutting the socket.
            lock (_sendLock)
            {
                // If Close already set Dispose, or a newer socket replaced this one, the drop is
                // expected and nothing is reported. Otherwise this thread owns the teardown.
                if (_socket != socket || State != SocketState.Connect) return;
                State = SocketState.Abnormal;
                _socket = null;
            }
            socket.Close();
            _owner.OnConnectChanged(this, SocketState.Abnormal);
            // Retrying runs on a pool thread, so this reader thread ends right after queueing it.
            ThreadPool.QueueUserWorkItem(Reconnect);
        }

        /// <summary>
        /// 断线后重新连接，直到成功或关闭
        /// </summary>
        private void Reconnect(object state)
        {
            // Ends when Open switches the state to Connect or Close sets Dispose. The state is
            // checked again after the sleep, so a Close during the wait stops the retry.
            while (State == SocketState.Abnormal)
            {
                Thread.Sleep(ReconnectInterval);
                if (State == SocketState.Abnormal && Open(true)) return;
            }
        }

        /// <summary>
        /// Socket.Receive may return fewer bytes than asked, so this loops until the buffer is
        /// full. A return of 0 means the peer closed and is turned into EndOfStreamException. An
        /// empty buffer returns at once.
        /// </summary>
        private static void ReadExactly(Socket socket, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int n = socket.Receive(buffer, offset, buffer.Length - offset, SocketFlags.None);
                if (n <= 0) throw new EndOfStreamException();
                offset += n;
            }
        }

        /// <summary>
        /// 发送数据包
        /// </summary>
        /// <param name="id">服务端转发的过滤值</param>
        /// <param name="mark">数据包说明</param>
        /// <param name="data">数据，可为空</param>
        public bool SendPacket(string id, byte mark, byte[] data)
        {
            return SendPacket(id, mark, data, 0);
        }

        /// <summary>
        /// 发送数据包，断线重连中最多等待wait秒
        /// </summary>
        public bool SendPacket(string id, byte mark, byte[] data, int wait)
        {
            // Sleeps in 100 ms steps only while reconnecting. wait = 1 gives at most 10 steps;
            // wait = 0 gives none.
            for (int i = 0; i < wait * 10 && State == SocketState.Abnormal; i++)
                Thread.Sleep(100);

            // A null id is sent as empty. The filter length must fit in one byte, so an id over
            // 255 UTF-8 bytes is refused.
            byte[] idBytes = Encoding.UTF8.GetBytes(id ?? string.Empty);
            if (idBytes.Length > 255) return false;
            // Null data is framed as length -1 with no payload; an empty array as length 0.
            int length = data == null ? -1 : data.Length;
            // Math.Max keeps -1 from shrinking the buffer. Empty id with 10 data bytes gives a
            // 16-byte packet.
            byte[] packet = new byte[6 + idBytes.Length + Math.Max(length, 0)];
            packet[0] = mark;
            packet[1] = (byte)idBytes.Length;
            BitConverter.GetBytes(length).CopyTo(packet, 2);
            idBytes.CopyTo(packet, 6);
            if (data != null) data.CopyTo(packet, 6 + idBytes.Length);

            // The lock keeps packets from different threads from interleaving and holds the socket
            // steady against Close and the reader's teardown.
            lock (_sendLock)
            {
                // Not connected gives false rather than an exception.
                if (State != SocketState.Connect || _socket == null) return false;
                try
                {
                    int offset = 0;
                    // Send may write only part of the buffer, so the loop continues from the
                    // returned offset.
                    while (offset < packet.Length)
                        offset += _socket.Send(packet, offset, packet.Length - offset, SocketFlags.None);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 关闭连接，之后可再次Connect
        /// </summary>
        /// <param name="wait">是否等待接收线程结束</param>
        public void Close(bool wait)
        {
            Socket socket;
            lock (_sendLock)
            {
                // Dispose is set first and under the lock, so the reader's teardown check sees it.
                // The reader then neither reports Abnormal nor starts Reconnect, and any running
                // Reconnect loop stops.
                State = SocketState.Dispose;
                socket = _socket;
                _socket = null;
            }
            // With no open socket (never connected, or already dropped), there is nothing to shut
            // and no join.
            if (socket == null) return;
            // Shutdown can throw on an already broken line; that is ignored because the socket is
            // closed anyway.
            try { socket.Shutdown(SocketShutdown.Both); }
            catch { }
            socket.Close();

            Thread reader = _reader;
            // Waits up to 5 s for the reader. This is skipped when Close runs on the reader thread
            // itself, for example from a Received handler, since a thread cannot join itself.
            if (wait && reader != null && reader != Thread.CurrentThread) reader.Join(5000);
        }
    }
}
