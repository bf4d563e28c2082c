/*
 * Checks Deploy's product registration and shortcut helpers against real system state. A product
 * is registered under a unique name, read back field by field, then unregistered. A shortcut is
 * written to two paths under a fresh temp folder and inspected byte by byte. Both tests remove
 * what they create.
 */
using System;
using System.IO;
using System.Text;
using Evraro.ProjectManage;
using Xunit;

namespace Evraro.Tests
{
    public class DeployTests
    {
        [Fact]
        public void ARegisteredProductIsReadBackAndUnregistered()
        {
            // The GUID suffix keeps the product name unique, so separate runs never read each
            // other's entries.
            string name = "DeployTest" + Guid.NewGuid().ToString("N");
            InstallInfo info = new InstallInfo(name);
            info.ProductName = "快讯";
            info.Version = "2.1";
            info.HomeUrl = "http://home.example";
            info.UninstallPath = "C:\\App\\App.exe /u";
            Deploy.RegisterProduct(info);

            InstallInfo back = new InstallInfo(name);
            Deploy.GetInstallInfo(back);
            Assert.Equal("快讯", back.ProductName);
            Assert.Equal("2.1", back.Version);
            Assert.Equal("http://home.example", back.HomeUrl);
            Assert.Equal("C:\\App\\App.exe /u", back.UninstallPath);

            Deploy.UnregisterProduct(name);
            InstallInfo gone = new InstallInfo(name);
            Deploy.GetInstallInfo(gone);
            // After UnregisterProduct, GetInstallInfo leaves Version null, which the test takes as
            // the product being gone.
            Assert.Null(gone.Version);
        }

        [Fact]
        public void CreateLinkWritesAShortcutFileAtEachPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                // The first path has no extension and its folder does not exist yet. The shortcut
                // still appears there with .lnk appended and the folder created.
                Deploy.CreateLink("C:\\App\\App.exe", "/u", "C:\\App\\App.ico", 1, dir + "/menu/卸载", dir + "/desk.lnk");
                byte[] link = File.ReadAllBytes(dir + "/menu/卸载.lnk");
                // Both paths receive byte-identical files.
                Assert.Equal(link, File.ReadAllBytes(dir + "/desk.lnk"));
                Assert.Equal(0x4C, BitConverter.ToInt32(link, 0));
                Assert.Equal(new Guid("00021401-0000-0000-C000-000000000046"), new Guid(link.Skip(4, 16)));
                Assert.Equal(1, BitConverter.ToInt32(link, 56));
                // The strings are UTF-16 at whatever offset the ANSI base path leaves them.
                string text = Encoding.Unicode.GetString(link) + Encoding.Unicode.GetString(link, 1, link.Length - 1);
                // Decoding the buffer once from byte 0 and again from byte 1 covers both
                // alignments. A UTF-16 string that starts at an odd offset therefore reads
                // correctly in the second half of text.
                Assert.Contains("C:\\App", text);
                Assert.Contains("/u", text);
                Assert.Contains("C:\\App\\App.ico", text);
            }
            finally
            {
                // The recursive delete removes the created subfolder and both files even when an
                // assertion failed.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
