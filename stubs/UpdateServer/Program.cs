/*
 * Stand-in for the update server that Evraro.ProjectManage.Client talks to; the real server can't
 * be had here. Written from Client's calls: it speaks the same packets (mark, filter id, data) on
 * 127.0.0.1 and serves one product from a folder, with the description file beside it
 * (<folder>.xml, one element whose attributes Client.ParseXml reads, plus UpdateDesc, the text
 * that ends the version list). The product key is the folder's name.
 *
 * Paths are listed as "\relative\path|yyyy-MM-dd HH:mm:ss" with a leading backslash, so that they
 * join onto the client's folders whatever its path-separator string is. A file named
 * <version><u.eg(333658076)> (e.g. 4.0 and that token) is the main-file build for that framework
 * version; it is listed under the name that VerifyVer reads that version back from.
 *
 * Start: mono UpdateServer.exe <product folder> [port, 1224 by default]
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Evraro.ProjectManage;
using Evraro.Tools;

namespace UpdateServer
{
    public class Server
    {
        private readonly TcpListener _listener;
        private readonly string _folder;
        private readonly string _key;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly Dictionary<string, int> _limits = new Dictionary<string, int>();

        public Server(string folder, int port)
        {
            _folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            _key = Path.GetFileName(_folder);
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public IPEndPoint EndPoint { get { return (IPEndPoint)_listener.LocalEndpoint; } }

        public string DescriptionFile { get { return _folder + ".xml"; } }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_connections)
                foreach (Connection c in _connections.ToArray()) c.Socket.Close();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try { socket = _listener.AcceptSocket(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }

                string ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                Connection connection = new Connection(socket);
                lock (_connections)
                {
                    int limit;
                    if (_limits.TryGetValue(ip, out limit) && _connections.FindAll(c => c.Ip == ip).Count >= limit)
                    {
                        socket.Close();
                        continue;
                    }
                    _connections.Add(connection);
                }
                Thread reader = new Thread(() => Serve(connection));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        private void Serve(Connection c)
        {
            try
            {
                byte mark;
                string id;
                byte[] data;
                while (c.Read(out mark, out id, out data)) Handle(c, mark, id, data);
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            lock (_connections) _connections.Remove(c);
            c.Socket.Close();
        }

        private void Handle(Connection c, byte mark, string id, byte[] data)
        {
            if (mark >= 30)
            {
                foreach (Connection other in Others(c, false)) other.Send(id, mark, data);
                return;
            }
            string text = data == null ? string.Empty : Encoding.UTF8.GetString(data);
            switch ((EMark)mark)
            {
                case EMark.InstInfo:
                    c.Send(string.Empty, mark, null);
                    break;
                case EMark.UpdateDesc:
                    if (text == _key) c.Product = true;
                    c.Send(string.Empty, mark, text == _key ? Encryption.ZipCompress(Encoding.UTF8.GetBytes(File.ReadAllText(DescriptionFile))) : null);
                    break;
                case EMark.ProductVer:
                    c.Send(string.Empty, mark, text.StartsWith(_key) ? Encoding.UTF8.GetBytes(VersionList()) : null);
                    break;
                case EMark.FileData:
                    int k = text.IndexOf('|');
                    string file = k < 0 || text.Substring(0, k) != _key ? null : Resolve(text.Substring(k + 1));
                    c.Send(string.Empty, mark, file != null && File.Exists(file) ? Encryption.ZipCompress(File.ReadAllBytes(file)) : null);
                    break;
                case EMark.GetServerList:
                    c.Send(string.Empty, mark, text.Length == 0 ? null : Encoding.ASCII.GetBytes(EndPoint.Address + ":" + EndPoint.Port + "\r\n"));
                    break;
                case EMark.SetCount:
                    string[] vals = text.Split('|');
                    lock (_connections) _limits[vals[0]] = int.Parse(vals[1]);
                    break;
                case EMark.Uploadin:
                    k = text.IndexOf('|');
                    c.Upload = k >= 0 && text.Substring(0, k) == _key ? new Dictionary<string, byte[]>() : null;
                    if (c.Upload != null) c.UploadDesc = text.Substring(k + 1);
                    c.Send(string.Empty, mark, new byte[] { (byte)(c.Upload != null ? 1 : 0) });
                    break;
                case EMark.UploadinAndEnd:
                    c.UploadFile = c.Upload == null ? null : Resolve(text);
                    c.Send(string.Empty, mark, new byte[] { (byte)(c.UploadFile != null ? 1 : 0) });
                    break;
                case EMark.UploadinAndEnd_Yes:
                    bool stored = c.UploadFile != null && data != null;
                    if (stored) c.Upload[c.UploadFile] = Encryption.ZipDecompress(data);
                    c.UploadFile = null;
                    c.Send(string.Empty, mark, new byte[] { (byte)(stored ? 1 : 0) });
                    break;
                case EMark.UploadEnd:
                    bool done = c.Upload != null && text == _key;
                    if (done) EndUpload(c);
                    c.Send(string.Empty, mark, new byte[] { (byte)(done ? 1 : 0) });
                    if (done) foreach (Connection other in Others(c, true)) other.Send(string.Empty, (byte)EMark.Reboot, null);
                    break;
            }
        }

        private List<Connection> Others(Connection c, bool product)
        {
            lock (_connections) return _connections.FindAll(o => o != c && (!product || o.Product));
        }

        /// <summary>
        /// The product's files, then each main-file build, then the update description.
        /// </summary>
        private string VersionList()
        {
            StringBuilder list = new StringBuilder();
            foreach (string file in Directory.GetFiles(_folder, "*", SearchOption.AllDirectories))
            {
                string time = File.GetLastWriteTime(file).ToString("yyyy-MM-dd HH:mm:ss");
                float version;
                string entry = BuildVersion(Path.GetFileName(file), out version) ? BuildEntry(version) : file.Substring(_folder.Length).Replace(Path.DirectorySeparatorChar, '\\');
                list.Append(entry).Append('|').Append(time).Append(';');
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(DescriptionFile);
            XmlAttribute desc = doc.DocumentElement.Attributes["UpdateDesc"];
            return list.Append(desc == null ? string.Empty : desc.Value).ToString();
        }

        private static bool BuildVersion(string name, out float version)
        {
            version = 0F;
            string suffix = u.eg(333658076);
            return name.EndsWith(suffix) && float.TryParse(name.Remove(name.Length - suffix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out version);
        }

        /// <summary>
        /// VerifyVer drops the last four characters of the name and reads the version from the
        /// rest; zeros pad the version so that the stand-in's longer token still reads back as it.
        /// </summary>
        private static string BuildEntry(float version)
        {
            return version.ToString("0.0", CultureInfo.InvariantCulture) + "0000000000" + u.eg(333658076);
        }

        /// <summary>
        /// The file in the product folder for a listed name, or null outside it.
        /// </summary>
        private string Resolve(string name)
        {
            foreach (string file in Directory.GetFiles(_folder))
            {
                float version;
                if (BuildVersion(Path.GetFileName(file), out version) && BuildEntry(version) == name) return file;
            }
            string path = Path.GetFullPath(_folder + Path.DirectorySeparatorChar + name.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
            return path.StartsWith(_folder + Path.DirectorySeparatorChar) ? path : null;
        }

        /// <summary>
        /// Stores the uploaded folder as the product's new files and the new update description.
        /// </summary>
        private void EndUpload(Connection c)
        {
            foreach (KeyValuePair<string, byte[]> file in c.Upload)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllBytes(file.Key, file.Value);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(DescriptionFile);
            doc.DocumentElement.SetAttribute("UpdateDesc", c.UploadDesc);
            doc.Save(DescriptionFile);
            c.Upload = null;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <product folder> [port]");
                return 2;
            }
            Server server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 1224);
            server.Start();
            Console.WriteLine("serving {0} on {1}", server._key, server.EndPoint);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>
    /// One client's line: packets are mark(1) idLength(1) dataLength(4, -1 for none) id data.
    /// </summary>
    class Connection
    {
        public readonly Socket Socket;
        public readonly string Ip;
        public bool Product;
        public Dictionary<string, byte[]> Upload;
        public string UploadFile;
        public string UploadDesc;
        private readonly NetworkStream _stream;

        public Connection(Socket socket)
        {
            Socket = socket;
            Ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            _stream = new NetworkStream(socket);
        }

        public bool Read(out byte mark, out string id, out byte[] data)
        {
            byte[] head = new byte[6];
            mark = 0;
            id = null;
            data = null;
            if (!ReadExactly(head)) return false;
            mark = head[0];
            byte[] idBytes = new byte[head[1]];
            if (!ReadExactly(idBytes)) return false;
            id = Encoding.UTF8.GetString(idBytes);
            int length = BitConverter.ToInt32(head, 2);
            if (length < 0) return true;
            data = new byte[length];
            return ReadExactly(data);
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int offset = 0; offset < buffer.Length;)
            {
                int n = _stream.Read(buffer, offset, buffer.Length - offset);
                if (n <= 0) return false;
                offset += n;
            }
            return true;
        }

        public void Send(string id, byte mark, byte[] data)
        {
            byte[] idBytes = Encoding.UTF8.GetBytes(id ?? string.Empty);
            MemoryStream packet = new MemoryStream();
            packet.WriteByte(mark);
            packet.WriteByte((byte)idBytes.Length);
            packet.Write(BitConverter.GetBytes(data == null ? -1 : data.Length), 0, 4);
            packet.Write(idBytes, 0, idBytes.Length);
            if (data != null) packet.Write(data, 0, data.Length);
            lock (this)
            {
                try { _stream.Write(packet.ToArray(), 0, (int)packet.Length); }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }
    }
}
