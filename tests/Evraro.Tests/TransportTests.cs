/*
 * Checks the TCP client's wire format and the states it reports. A real listener on the loopback
 * interface stands in as the server, reads the packet the client sends and writes back answer
 * frames; the events are collected in blocking collections so the test thread can wait on them
 * with a timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ax.Net;
using Xunit;

namespace Evraro.Tests
{
    public class TransportTests
    {
        /// <summary>
        /// Read may return fewer bytes than asked for, so it loops; a return of 0 means the peer
        /// closed, and it throws rather than return a short buffer.
        /// </summary>
        static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) throw new System.IO.EndOfStreamException();
                offset += n;
            }
            return buffer;
        }

        [Fact]
        public void APacketReachesTheServerAndItsAnswerComesBackAsReceived()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var states = new BlockingCollection<SocketState>();
            var received = new BlockingCollection<ReceiveData>();
            var client = new Evraro.Net.TcpClient();
            client.ConnectChanged += (work, state) => states.Add(state);
            client.Received += (work, e) => received.Add(e);
            WorkBase line = null;
            // A second handler keeps the connection's work object, which is what sends packets.
            client.ConnectChanged += (work, state) => line = work;
            try
            {
                // Port 1 is listed first, yet the first reported state must be Connect, once the
                // listener's endpoint is reached.
                client.Connect(new[] { new IPEndPoint(IPAddress.Loopback, 1), (IPEndPoint)listener.LocalEndpoint }, 0);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    Assert.True(states.TryTake(out SocketState state, 5000));
                    Assert.Equal(SocketState.Connect, state);
                    Assert.True(((TcpWork)line).SendPacket("f1", 120, Encoding.UTF8.GetBytes("问")));

                    NetworkStream stream = server.GetStream();
                    // The frame header is 6 bytes: the mark, the name's length in one byte, then
                    // the data length as an Int32 in BitConverter's byte order; "f1" with "问"
                    // (three UTF-8 bytes) gives 120, 2, 3, 0, 0, 0.
                    byte[] head = ReadExactly(stream, 6);
                    Assert.Equal(120, head[0]);
                    Assert.Equal("f1", Encoding.UTF8.GetString(ReadExactly(stream, head[1])));
                    Assert.Equal("问", Encoding.UTF8.GetString(ReadExactly(stream, BitConverter.ToInt32(head, 2))));

                    // The answer: mark 121 with data, then mark 3 with no data at all.
                    byte[] answer = { 121, 0, 2, 0, 0, 0, 0x4F, 0x4B, 3, 0, 0xFF, 0xFF, 0xFF, 0xFF };
                    stream.Write(answer, 0, answer.Length);
                    Assert.True(received.TryTake(out ReceiveData e, 5000));
                    Assert.Equal(121, e.Mark);
                    Assert.Equal("OK", Encoding.ASCII.GetString(e.Data));
                    Assert.True(received.TryTake(out e, 5000));
                    Assert.Equal(3, e.Mark);
                    Assert.Null(e.Data);

                    // A dropped line is reported as Abnormal, and sending on it fails.
                    server.Client.Close();
                    Assert.True(states.TryTake(out state, 5000));
                    Assert.Equal(SocketState.Abnormal, state);
                    Assert.False(((TcpWork)line).SendPacket("", 120, null));
                }
            }
            finally
            {
                client.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void ARefusedConnectIsReportedAsFailure()
        {
            // A free port is taken from a listener that is then stopped, so nothing listens there
            // and the connect is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endPoint = (IPEndPoint)listener.LocalEndpoint;
            listener.Stop();

            var states = new BlockingCollection<SocketState>();
            var client = new Evraro.Net.TcpClient();
            client.ConnectChanged += (work, state) => states.Add(state);
            client.Connect(new[] { endPoint }, 0);
            Assert.True(states.TryTake(out SocketState result, 5000));
            Assert.Equal(SocketState.Failure, result);
            client.Dispose();
        }
    }
}
