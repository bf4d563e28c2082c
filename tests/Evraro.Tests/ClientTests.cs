/*
 * Runs xUnit tests for the static update Client against a loopback server, covering Init, version
 * checks, syncing, download, upload, forwarding, close and connection limits. Each test passes a
 * static body to UpdateFixture.Isolated along with named values. Each body reads those values back
 * from the current AppDomain through Data. Client's state is static, and static state is per
 * AppDomain. For that reason the upload test starts a second domain to act as a second,
 * independent client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ax.Net;
using Evraro.ProjectManage;
using Microsoft.Win32;
using Xunit;

namespace Evraro.Tests
{
    public class ClientTests : IClassFixture<UpdateFixture>
    {
        readonly UpdateFixture fixture;

        public ClientTests(UpdateFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reads a value stored in the current AppDomain. The cast throws if the stored type
        /// differs, and for a value type it also throws if nothing is stored.
        /// </summary>
        static T Data<T>(string name)
        {
            return (T)AppDomain.CurrentDomain.GetData(name);
        }

        static IPEndPoint[] Servers()
        {
            // The one server is the loopback address on the port stored as "port".
            return new[] { new IPEndPoint(IPAddress.Loopback, Data<int>("port")) };
        }

        static string Today
        {
            // Today's date as a short date in the current culture. Uploadin and SendPacket are
            // given this and also a non-date string, which they are expected to reject.
            get { return DateTime.Now.Date.ToShortDateString(); }
        }

        [Fact]
        public void InitWithServersFillsTheInstallInfoAndKeepsTheServerList()
        {
            fixture.Isolated(InitWithServers);
        }

        static void InitWithServers()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            Assert.Equal("快讯通", Client.InstallInfo.ProductName);
            Assert.Equal("1.0.0", Client.InstallInfo.Version);
            Assert.Equal("http://home.example", Client.InstallInfo.HomeUrl);
            Assert.Equal("\\App.exe", Client.InstallInfo.IconPath);
            Assert.Equal("\\App.exe", Client.MainFile);
            Assert.EndsWith("\\app", Client.DefaultInstallPath);
            // The install image is expected to be exactly 3 by 2 pixels.
            Assert.Equal(new System.Drawing.Size(3, 2), Client.InstallImage.Size);
            Assert.Null(Client.UnInstallImage);
            // The list is joined by the hidden separator, here its stand-in token, which then
            // takes the place of the list's first character.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("333658016"))
                Assert.Equal("33658084127.0.0.1", key.GetValue("333658005"));
        }

        [Fact]
        public void InitWithAPortReadsTheServersBackFromTheRegistry()
        {
            fixture.Isolated(InitWithPort);
        }

        static void InitWithPort()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("333658016"))
                key.SetValue("333658005", "127.0.0.1");
            // This overload takes only a port. The address comes from the registry value written
            // just above.
            Assert.True(Client.Init(UpdateFixture.Key, Data<int>("port")));
            Assert.Equal("1.0.0", Client.InstallInfo.Version);

            // What Init with a list writes back, under the stand-in separator, no longer parses.
            Assert.False(Client.Init(UpdateFixture.Key, Data<int>("port")));
        }

        [Fact]
        public void InitFailsWithNoServerOrAServerThatHangsUp()
        {
            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Accepts one connection and closes it at once, so the client connects and then loses
            // the line. Stop aborts a still-pending accept with a SocketException, which is
            // swallowed here.
            Thread hangUp = new Thread(() => { try { listener.AcceptSocket().Close(); } catch (SocketException) { } });
            hangUp.Start();
            try
            {
                // The chosen port reaches the isolated run as "refusing".
                fixture.Isolated(InitFails, "refusing", port);
            }
            finally
            {
                listener.Stop();
            }
        }

        static void InitFails()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("333658016"))
                key.SetValue("333658005", "127.0.0.1");
            // Nothing is expected to listen on loopback port 1. A failed Init is expected to
            // delete the stored server value, while the registry key itself stays.
            Assert.False(Client.Init(UpdateFixture.Key, new[] { new IPEndPoint(IPAddress.Loopback, 1) }));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("333658016"))
                Assert.Null(key.GetValue("333658005"));
            // A server that accepts and then hangs up is also a failure, and it leaves no version
            // in InstallInfo.
            Assert.False(Client.Init(UpdateFixture.Key, new[] { new IPEndPoint(IPAddress.Loopback, Data<int>("refusing")) }));
            Assert.Null(Client.InstallInfo.Version);
        }

        [Fact]
        public void VerifyVerFindsNewerFilesAndNothingOnceTheyAreThere()
        {
            // A fresh, empty target guarantees that every product file counts as missing.
            fixture.Isolated(VerifyVer, "target", fixture.NewFolder(), "product", fixture.Folder);

            // With no main-file build on the server the changed files are still found.
            using (UpdateFixture own = new UpdateFixture())
            {
                // A separate fixture is used so that deleting from its folder leaves the class
                // fixture's product whole.
                File.Delete(Path.Combine(own.Folder, "4.0333658076"));
                own.Isolated(VerifyVer, "target", own.NewFolder(), "product", own.Folder);
            }
        }

        static void VerifyVer()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            // The file names start with a backslash, so paths become target + "/" + "\\App.exe".
            // Windows path calls accept that mixed separator.
            Client.TargetFolder = Data<string>("target") + "/";
            Assert.True(Client.VerifyVer());
            Assert.Equal("修复若干问题", Client.UpdateDesc);

            foreach (string file in new[] { "\\App.exe", "\\data\\cfg.txt" })
            {
                string source = Data<string>("product") + file;
                Directory.CreateDirectory(Path.GetDirectoryName(Client.TargetFolder + file));
                File.Copy(source, Client.TargetFolder + file);
                // Each copy is made one second newer than its source, so no file counts as changed
                // and VerifyVer is expected to return false.
                File.SetLastWriteTime(Client.TargetFolder + file, File.GetLastWriteTime(source).AddSeconds(1));
            }
            Assert.False(Client.VerifyVer());
        }

        [Fact]
        public void SynchroDownloadsTheNewerFilesWithItsEvents()
        {
            fixture.Isolated(Synchro, "target", fixture.NewFolder(), "root", fixture.NewFolder());
        }

        static void Synchro()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            Client.TargetFolder = Data<string>("target") + "/";
            // Downloads land under RootFolder, not TargetFolder, as the reads at the end of this
            // method show.
            Client.RootFolder = Data<string>("root") + "/";
            List<string> events = new List<string>();
            ManualResetEvent done = new ManualResetEvent(false);
            // The handlers are added before Synchro starts, so no event can fire before they are
            // there.
            Client.SynchroFile += file => events.Add("file " + file);
            Client.ProgressChanged += (i, sum) => events.Add(i + "/" + sum);
            Client.SynchroFulfill += material => { events.Add("fulfill " + material); done.Set(); };

            Assert.True(Client.VerifyVer());
            Client.Synchro();
            // Client waits up to 30 s for an answer it missed, once a file at worst.
            Assert.True(done.WaitOne(100000));
            Assert.Contains("file \\App.exe", events);
            Assert.Contains("file \\data\\cfg.txt", events);
            // The main-file build's own entry joins its parts with the hidden separator, so it
            // has none that SyncFiles can split: it counts but is not fetched.
            Assert.Equal(new[] { "1/3", "2/3", "fulfill False" }, events.FindAll(e => !e.StartsWith("file ")));
            // IsSyncFulfill is expected to be true even though the fulfill event reported False.
            Assert.True(Client.IsSyncFulfill);
            Assert.Equal("config", File.ReadAllText(Client.RootFolder + "\\data\\cfg.txt"));
            Assert.Equal("main build", File.ReadAllText(Client.RootFolder + "\\App.exe"));
        }

        [Fact]
        public void ServerListsComeBackWithAndWithoutAKey()
        {
            fixture.Isolated(ServerLists);
        }

        static void ServerLists()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            string expected = "127.0.0.1:" + Data<int>("port");
            // The list holds "address:port" strings. Asking with the "Valvoro" key gives the same
            // list, and an empty key gives null.
            Assert.Equal(new[] { expected }, Client.GetServerList());
            Assert.Equal(new[] { expected }, Client.GetServerList("Valvoro"));
            // Servers() returns a new array on each call. Assert.Equal compares the elements, and
            // IPEndPoint compares by address and port.
            Assert.Equal(Servers(), SyncUpdate.GetIPEndPoint("Valvoro"));
            Assert.Equal(Servers(), SyncUpdate.GetIPEndPoint());
            Assert.Null(Client.GetServerList(string.Empty));
            Assert.Null(SyncUpdate.GetIPEndPoint(string.Empty));
        }

        [Fact]
        public void DownFileFetchesAFileButNotOneTheServerLacks()
        {
            fixture.Isolated(MissingFile);
        }

        static void MissingFile()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            Assert.False(Client.DownFile("missing.txt"));

            // DownFile writes into the test host's own startup folder, so the finally block
            // removes the file even when an assertion fails.
            string file = System.Windows.Forms.Application.StartupPath + "\\App.exe";
            try
            {
                Assert.True(Client.DownFile("App.exe"));
                Assert.Equal("main build", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void UploadinStoresTheFolderAsTheProductsFilesAndRebootsItsClients()
        {
            // A separate fixture is used because the upload replaces its product's files.
            using (UpdateFixture own = new UpdateFixture())
            {
                string upload = Path.Combine(own.NewFolder(), "333657602");
                Directory.CreateDirectory(Path.Combine(upload, "sub"));
                File.WriteAllText(Path.Combine(upload, "sub", "new.txt"), "uploaded");
                own.Isolated(Upload, "upload", upload);
                // After the isolated run returns, the uploaded tree sits in the product folder,
                // and the ".xml" file beside that folder records the description.
                Assert.Equal("uploaded", File.ReadAllText(Path.Combine(own.Folder, "sub", "new.txt")));
                Assert.Contains("UpdateDesc=\"新版本\"", File.ReadAllText(own.Folder + ".xml"));
            }
        }

        static void Upload()
        {
            ManualResetEvent rebooted = new ManualResetEvent(false);
            // The handler is added before Init so that a Reboot pushed right after connecting is
            // not missed.
            Client.Reboot += () => rebooted.Set();
            Assert.True(Client.Init(UpdateFixture.Key, Servers(), false));

            // The uploader is a second client of the product on its own line.
            AppDomain.CurrentDomain.SetData("uploaded", false);
            // The new domain reuses this domain's setup, so it loads the same assemblies but holds
            // its own static Client.
            AppDomain other = AppDomain.CreateDomain("uploader", null, AppDomain.CurrentDomain.SetupInformation);
            // Data reads only the current domain, so the values the uploader needs are copied into
            // the new domain.
            other.SetData("port", Data<int>("port"));
            other.SetData("upload", Data<string>("upload"));
            // DoCallBack runs Uploader in the other domain and returns when it is done. The reboot
            // wait that follows can then see this client's notice.
            other.DoCallBack(Uploader);
            Assert.True(rebooted.WaitOne(40000));
        }

        static void Uploader()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers()));
            // An upload whose date is not today's short date is expected to be refused.
            Assert.False(Client.Uploadin(UpdateFixture.Key, Data<string>("upload"), "新版本", "not today"));
            Assert.True(Client.Uploadin(UpdateFixture.Key, Data<string>("upload"), "新版本", Today));
        }

        [Fact]
        public void PacketsFromOneClientReachTheOthers()
        {
            fixture.Isolated(Forward);
        }

        static void Forward()
        {
            BlockingQueue received = new BlockingQueue();
            Client.Received += (w, e) => received.Add(e.Mark + " " + Encoding.UTF8.GetString(e.Data));
            Assert.True(Client.Init(UpdateFixture.Key, Servers(), false));

            BlockingQueue other = new BlockingQueue();
            Evraro.Net.TcpClient line = new Evraro.Net.TcpClient();
            WorkBase work = null;
            // The handler captures the line's WorkBase so the test can later send on it directly.
            line.ConnectChanged += (w, state) => { work = w; other.Add(state.ToString()); };
            line.Received += (w, e) => other.Add(e.Mark + " " + Encoding.UTF8.GetString(e.Data));
            line.Connect(Servers(), 0);
            Assert.Equal("Connect", other.Take());

            // The packet with a wrong date and the one with mark 20 come first. The next thing the
            // second line takes is expected to be the mark 120 packet, so neither of them was
            // forwarded.
            Client.SendPacket("not today", 120, Encoding.UTF8.GetBytes("ignored"));
            Client.SendPacket(Today, 20, Encoding.UTF8.GetBytes("system mark"));
            Client.SendPacket(Today, 120, Encoding.UTF8.GetBytes("行情"));
            Assert.Equal("120 行情", other.Take());

            ((TcpWork)work).SendPacket(string.Empty, 130, Encoding.UTF8.GetBytes("快讯"));
            Assert.Equal("130 快讯", received.Take());
            line.Dispose();
        }

        [Fact]
        public void CloseLetsTheNextCallReconnectAndDisposeEndsTheClient()
        {
            fixture.Isolated(CloseAndDispose);
        }

        static void CloseAndDispose()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers(), false));
            Client.Close();
            // The pause gives Close time to end the line. The next call then has to reconnect to
            // return a list.
            Thread.Sleep(300);
            Assert.NotNull(Client.GetServerList());

            Client.Dispose();
            // After Dispose the client answers nothing, and GetServerList returns null.
            Assert.Null(Client.GetServerList());
        }

        [Fact]
        public void SetConnectCountLimitsTheServersLinesFromAnAddress()
        {
            // A separate fixture keeps the limit set here away from the class fixture shared by
            // the other tests.
            using (UpdateFixture own = new UpdateFixture())
                own.Isolated(ConnectCount);
        }

        static void ConnectCount()
        {
            Assert.True(Client.Init(UpdateFixture.Key, Servers(), false));
            Client.SetConnectCount("127.0.0.1", 1);
            // The pause gives the server time to apply the limit before the second line connects.
            Thread.Sleep(500);

            BlockingQueue states = new BlockingQueue();
            Evraro.Net.TcpClient line = new Evraro.Net.TcpClient();
            line.ConnectChanged += (w, state) => states.Add(state.ToString());
            line.Connect(Servers(), 0);
            Assert.Equal("Connect", states.Take());
            // The extra line connects and is then dropped, which it reports as Abnormal.
            Assert.Equal("Abnormal", states.Take());
            line.Dispose();
        }
    }

    /// <summary>
    /// Strings handed from a line's reader thread to the test, with a time limit.
    /// </summary>
    class BlockingQueue
    {
        /// <summary>
        /// The collection is unbounded, so Add never blocks the reader thread that calls it.
        /// </summary>
        readonly System.Collections.Concurrent.BlockingCollection<string> items = new System.Collections.Concurrent.BlockingCollection<string>();

        public void Add(string item)
        {
            items.Add(item);
        }

        public string Take()
        {
            string item;
            // Waits up to 40 seconds. If nothing arrives, the test fails with "nothing arrived"
            // instead of hanging.
            Assert.True(items.TryTake(out item, 40000), "nothing arrived");
            return item;
        }
    }
}
