using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Evraro.Tests
{
    /// <summary>
    /// A product folder served by the stand-in update server, and Client's jobs each run in an
    /// AppDomain of its own, since Client keeps all its state in statics.
    /// </summary>
    public sealed class UpdateFixture : IDisposable
    {
        public const string Key = "Valvoro";
        public readonly string Root = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
        public readonly string Folder;
        public readonly UpdateServer.Server Server;
        /// <summary>
        /// The user's keys that the programs under test write (the news client's settings, the
        /// product's Uninstall entry) with their values, or null for no key, put back on Dispose.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, object>> userKeys = new Dictionary<string, Dictionary<string, object>>();

        public UpdateFixture() : this(0)
        {
        }

        /// <summary>
        /// The product installs by default into Root\app (written the way the description names
        /// a folder, without the drive).
        /// </summary>
        internal UpdateFixture(int port)
        {
            foreach (string path in new[] { "Software\\App\\" + Key, "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + Key })
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                    userKeys[path] = key == null ? null : key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            Folder = Path.Combine(Root, Key);
            Directory.CreateDirectory(Path.Combine(Folder, "data"));
            File.WriteAllText(Path.Combine(Folder, "App.exe"), "main build");
            File.WriteAllText(Path.Combine(Folder, "data", "cfg.txt"), "config");
            File.WriteAllText(Path.Combine(Folder, "4.0333658076"), "main build for 4.0");
            string image;
            using (Bitmap bitmap = new Bitmap(3, 2))
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                image = Convert.ToBase64String(ms.ToArray());
            }
            File.WriteAllText(Folder + ".xml", "<Product MainFile=\"\\App.exe\" CompanyName=\"Co\" HomeUrl=\"http://home.example\" IconPath=\"\" ProductName=\"快讯通\" Version=\"1.0.0\" DefaultInstallPath=\"" + InstallPath + "\" Exclude=\"\" InstallImage=\"" + image + "\" UnInstallImage=\"\" UpdateDesc=\"修复若干问题\" />");
            Server = new UpdateServer.Server(Folder, port);
            Server.Start();
        }

        public string InstallPath
        {
            get { return Path.Combine(Root, "app").TrimStart('/').Replace('/', '\\'); }
        }

        public string NewFolder()
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Runs job in a new AppDomain with the server's port and the named values as its data.
        /// </summary>
        public void Isolated(CrossAppDomainDelegate job, params object[] data)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain = AppDomain.CreateDomain("client" + Guid.NewGuid().ToString("N"), null, setup);
            domain.SetData("port", Server.EndPoint.Port);
            for (int i = 0; i + 1 < data.Length; i += 2) domain.SetData((string)data[i], data[i + 1]);
            domain.SetData("job", job);
            domain.DoCallBack(RunJob);
        }

        /// <summary>
        /// Runs the job in its domain; a failure comes back as plain text, since the assertions'
        /// own exceptions do not cross domains.
        /// </summary>
        static void RunJob()
        {
            try
            {
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("job"))();
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
        }

        public void Dispose()
        {
            Server.Stop();
            foreach (KeyValuePair<string, Dictionary<string, object>> saved in userKeys)
            {
                Registry.CurrentUser.DeleteSubKeyTree(saved.Key, false);
                if (saved.Value != null)
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(saved.Key))
                        foreach (KeyValuePair<string, object> value in saved.Value) key.SetValue(value.Key, value.Value);
            }
            try { Directory.Delete(Root, true); }
            catch (IOException) { }
        }
    }
}
