/*
 * Drives the installer program as a user would, through xdotool, and checks what it leaves on disk
 * and in the registry. Gui starts the program under mono, finds its new top-level window by
 * comparing window lists taken before and after the start, and records the window's screen origin
 * so that every click and typed field is given relative to the window. The tests run quick and
 * custom installs, the updater and the uninstaller, then check the synced files, the uninstall
 * registry entry and the shortcuts. Until polls each effect, because the program works on while
 * the test thread only sleeps.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Evraro.ProjectManage;
using Microsoft.Win32;
using Xunit;

namespace Evraro.Tests
{
    /// <summary>
    /// The installer's own program (mono Insert.exe) on the test's display, used as a person
    /// would through xdotool, against the update stand-in on port 1224, which the hosts file
    /// names soft.updates.example.
    /// </summary>
    sealed class Gui : IDisposable
    {
        /// <summary>
        /// The process is killed in Dispose if it is still running.
        /// </summary>
        public readonly Process App;
        /// <summary>
        /// Screen position of the window's top-left corner; Click and Type add their offsets to it.
        /// </summary>
        public readonly int X, Y;

        public Gui(string exe, string arg)
        {
            // The executable path is quoted so a folder with spaces stays one argument; arg is
            // appended as it stands.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arg);
            info.UseShellExecute = false;
            info.WorkingDirectory = Path.GetDirectoryName(exe);
            // Its window is the first shown top-level window that was not there before.
            string[] before = Windows();
            App = Process.Start(info);
            // Client may wait 30 s for an answer it missed before the window shows.
            for (int i = 0; i < 1200 && !App.HasExited; i++)
            {
                // The first listed window that was absent before the start, or "" while none has
                // appeared yet.
                string id = Array.Find(Windows(), w => Array.IndexOf(before, w) < 0) ?? "";
                if (id.Length > 0)
                {
                    // The --shell output holds lines such as X=120 and Y=80, from which the two
                    // numbers are taken.
                    string shell = Xdo("getwindowgeometry --shell " + id);
                    X = int.Parse(Regex.Match(shell, "X=(\\d+)").Groups[1].Value);
                    Y = int.Parse(Regex.Match(shell, "Y=(\\d+)").Groups[1].Value);
                    // Gives the window a second before the first click is sent.
                    Thread.Sleep(1000);
                    return;
                }
                Thread.Sleep(100);
            }
            // After 1200 polls of 100 ms (two minutes), or if the program exits first, it is
            // killed before the throw so no process is left behind.
            Dispose();
            throw new TimeoutException("no window");
        }

        public static string[] Windows()
        {
            // Only visible windows one level below the root; the name pattern "." matches any
            // window that has a name, and each id arrives on its own line.
            return Xdo("search --maxdepth 1 --onlyvisible --name .").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string Xdo(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.StandardOutputEncoding = System.Text.Encoding.UTF8;
            // A UTF-8 locale and UTF-8 decoding keep Chinese window titles intact for the title
            // checks in LauncherTests.
            info.EnvironmentVariables["LC_ALL"] = "C.UTF-8";
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full output pipe cannot hold the
                // child and this call up against each other.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(10000);
                return output;
            }
        }

        public void Click(int x, int y)
        {
            // mousemove takes screen coordinates, so the window origin is added to the offset.
            Xdo("mousemove " + (X + x) + " " + (Y + y) + " click 1");
            Thread.Sleep(500);
        }

        public void Type(int x, int y, string text)
        {
            // Clicks into the field, selects and erases its text, then types the new text; unlike
            // Click it does not pause afterwards.
            Xdo("mousemove " + (X + x) + " " + (Y + y) + " click 1 key ctrl+a BackSpace type '" + text + "'");
        }

        public void Dispose()
        {
            // Kill only while the program runs; the wait lets it finish exiting either way.
            if (!App.HasExited) App.Kill();
            App.WaitForExit(5000);
        }
    }

    public class InstallerTests
    {
        /// <summary>
        /// The uninstall entry in the current user's hive, under the product key the fixture also
        /// uses.
        /// </summary>
        const string Uninstall = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + UpdateFixture.Key;
        static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "/快讯通.lnk";
        /// <summary>
        /// The start menu shortcut and the desktop shortcut, both expected after an install or an
        /// update.
        /// </summary>
        static readonly string[] Links = { "/快讯通/快讯通.lnk", Desktop };
        static readonly string Insert = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Insert.exe");

        /// <summary>
        /// Polls up to 1000 times, 100 ms apart (about 100 seconds), and returns true as soon as
        /// done holds.
        /// </summary>
        static bool Until(Func<bool> done)
        {
            for (int i = 0; i < 1000; i++)
            {
                if (done()) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Clears every shortcut, including the uninstall one, so the next check only sees
        /// shortcuts made after it.
        /// </summary>
        static void DeleteLinks()
        {
            foreach (string link in Links) if (File.Exists(link)) File.Delete(link);
            if (File.Exists("/快讯通/卸载快讯通.lnk")) File.Delete("/快讯通/卸载快讯通.lnk");
        }

        /// <summary>
        /// The product synced into the folder (its separator token as a folder of its own),
        /// registered, and its shortcuts written.
        /// </summary>
        static void AssertInstalled(string folder)
        {
            // The folder is passed as the failure message, so a timeout shows where the file was
            // expected.
            Assert.True(Until(() => File.Exists(folder + "333657602/App.exe")), folder);
            Assert.True(Until(() => Array.TrueForAll(Links, File.Exists)));
            // The contents show that the file came from the main build the update server serves.
            Assert.Equal("main build", File.ReadAllText(folder + "333657602/App.exe"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Uninstall))
            {
                Assert.Equal("快讯通", key.GetValue("DisplayName"));
                Assert.Equal("1.0.0", key.GetValue("DisplayVersion"));
                // The registry holds a Windows-style path, so the slashes are turned into
                // backslashes to compare; the uninstaller is the program's path with "_卸载.exe"
                // appended.
                Assert.Equal(folder.Replace('/', '\\') + "333657602\\App.exe_卸载.exe", key.GetValue("UninstallString"));
            }
            // The start menu's uninstall link starts that uninstaller.
            Assert.True(Until(() => File.Exists("/快讯通/卸载快讯通.lnk")));
            byte[] link = File.ReadAllBytes("/快讯通/卸载快讯通.lnk");
            // The target path is stored in the shortcut as a NUL-terminated string in the default
            // code page, so those exact bytes are looked for.
            byte[] target = System.Text.Encoding.Default.GetBytes(folder.Replace('/', '\\') + "333657602\\App.exe_卸载.exe\0");
            // Compares the target with the byte run at each start offset in the shortcut, so it
            // can sit anywhere in the file.
            Assert.Contains(target, Enumerable.Range(0, link.Length - target.Length).Select(i => link.Skip(i, target.Length)));
            // Leaves no shortcuts for the next test.
            DeleteLinks();
        }

        [Fact]
        public void QuickInstallWaitsForTheAgreementThenInstallsTheProduct()
        {
            using (UpdateFixture fixture = new UpdateFixture(1224))
            using (Gui setup = new Gui(Insert, "setup"))
            {
                // The fixture gives a Windows path; backslashes become slashes and a leading "/"
                // is added to reach it on this file system.
                string folder = "/" + fixture.InstallPath.Replace('\\', '/');
                // Clicks at window offsets (24, 410), then (295, 334).
                setup.Click(24, 410);
                setup.Click(295, 334);
                Thread.Sleep(1000);
                // After the first pair of clicks nothing is synced; the same pair again then
                // installs, which is the wait for the agreement that the test name describes.
                Assert.False(Directory.Exists(folder + "333657602"));

                setup.Click(24, 410);
                setup.Click(295, 334);
                AssertInstalled(folder);

                // The finish button tries to start the product and closes the wizard.
                setup.Click(295, 334);
                // The wizard must close by itself within ten seconds of the finish click.
                Assert.True(setup.App.WaitForExit(10000));
            }
        }

        [Fact]
        public void CustomInstallRefusesABadPathThenInstallsIntoTheChosenFolder()
        {
            using (UpdateFixture fixture = new UpdateFixture(1224))
            using (Gui setup = new Gui(Insert, "setup"))
            {
                // A fresh folder with a subfolder that does not exist yet, to be typed in as the
                // custom path.
                string folder = fixture.NewFolder() + "/chosen";
                setup.Click(507, 410);
                // "abc" is a relative path, which the installer must refuse.
                setup.Type(243, 321, "abc");
                setup.Click(529, 402);
                // The refusal's message box, over the wizard.
                Thread.Sleep(1500);
                // Dismisses the refusal box; its button sits at this offset from the wizard's
                // origin.
                setup.Click(295, 219);
                // Nothing was synced relative to the working directory under the refused name.
                Assert.False(Directory.Exists("abc333657602"));

                // The path is typed the way a Windows user writes it, with backslashes.
                setup.Type(243, 321, folder.Replace('/', '\\'));
                setup.Click(529, 402);
                AssertInstalled(folder);
            }
        }

        [Fact]
        public void TheUpdaterRecreatesTheShortcuts()
        {
            using (UpdateFixture fixture = new UpdateFixture(1224))
            using (Gui updater = new Gui(Insert, "/u"))
            {
                // The shortcuts are removed first, so finding them again shows that the updater
                // wrote them.
                DeleteLinks();
                // Starts the update from the updater window.
                updater.Click(330, 195);
                Assert.True(Until(() => Array.TrueForAll(Links, File.Exists)));
                DeleteLinks();
            }
        }

        [Fact]
        public void UninstallUnregistersTheProductAndDeletesItsFiles()
        {
            using (UpdateFixture fixture = new UpdateFixture(1224))
            {
                // The uninstaller deletes the files in its own folder, so it runs from a copy in a
                // new folder and the test's own output stays intact.
                string app = fixture.NewFolder();
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Insert)))
                    if (file.EndsWith(".dll") || file.EndsWith("Insert.exe")) File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
                InstallInfo info = new InstallInfo(UpdateFixture.Key);
                info.Version = "1.0.0";
                // Registers the product and writes the shortcuts, as an install would, so the
                // uninstaller has something to remove.
                Deploy.RegisterProduct(info);
                Deploy.CreateLink(Path.Combine(app, "Insert.exe"), null, null, 0, "/快讯通/快讯通", Desktop);

                using (Gui updater = new Gui(Path.Combine(app, "Insert.exe"), "/u"))
                {
                    // Two clicks in the updater window: the first at (44, 127), the second at
                    // (330, 195), the same spot the update test clicks.
                    updater.Click(44, 127);
                    updater.Click(330, 195);
                    // Every file in the copied folder must go, then the desktop shortcut and the
                    // whole start menu folder.
                    Assert.True(Until(() => Directory.GetFiles(app).Length == 0));
                    Assert.True(Until(() => !File.Exists(Desktop) && !Directory.Exists("/快讯通")));
                }
                // OpenSubKey returns null for a key that no longer exists, so null means the
                // product was unregistered.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Uninstall))
                    Assert.Null(key);
            }
        }
    }

    public class InstallerControlsTests
    {
        [Fact]
        public void ProcessBarKeepsMinimumMaximumAndValueInOrder()
        {
            // Traces the bar's clamping rules: Value stays within Minimum and Maximum, Minimum
            // never drops below 0, and moving one bound past the others drags them along.
            控件重绘.ProcessBar bar = new 控件重绘.ProcessBar();
            bar.Maximum = 200;
            bar.Value = 50;
            Assert.Equal(50, bar.Value);
            // 300 is above Maximum 200, so Value becomes 200; -5 is below Minimum 0, so it becomes
            // 0.
            bar.Value = 300;
            Assert.Equal(200, bar.Value);
            bar.Value = -5;
            Assert.Equal(0, bar.Value);
            bar.Minimum = -3;
            // A negative Minimum is raised to 0.
            Assert.Equal(0, bar.Minimum);
            bar.Value = 150;
            bar.Maximum = 100;
            // Lowering Maximum to 100 under a Value of 150 pulls Value down to 100.
            Assert.Equal(100, bar.Value);
            bar.Minimum = 20;
            Assert.Equal(20, bar.Minimum);
            bar.Minimum = 150;
            // Raising Minimum to 150, above Maximum 100, lifts both Maximum and Value to 150.
            Assert.Equal(150, bar.Maximum);
            Assert.Equal(150, bar.Value);
        }

        /// <summary>
        /// Exposes the protected mouse-enter and mouse-leave handlers so the test can hover without
        /// a real pointer.
        /// </summary>
        class Btn : Insert.BtnLabel
        {
            public void MouseIn() { OnMouseEnter(EventArgs.Empty); }
            public void MouseOut() { OnMouseLeave(EventArgs.Empty); }
        }

        [Fact]
        public void BtnLabelTakesItsHoverColoursOnlyWhenSetToChange()
        {
            Btn btn = new Btn();
            btn.BackColor = System.Drawing.Color.Blue;
            btn.ForeColor = System.Drawing.Color.White;
            btn.HoverBackColor = System.Drawing.Color.Navy;
            btn.HoverFontColor = System.Drawing.Color.Yellow;
            btn.MouseIn();
            // With isChangeColor still unset, hovering leaves the normal colours in place.
            Assert.Equal(System.Drawing.Color.Blue, btn.BackColor);

            btn.MouseOut();
            btn.isChangeColor = true;
            btn.MouseIn();
            Assert.Equal(System.Drawing.Color.Navy, btn.BackColor);
            Assert.Equal(System.Drawing.Color.Yellow, btn.ForeColor);
            btn.MouseOut();
            // Leaving restores the colours set before the hover.
            Assert.Equal(System.Drawing.Color.Blue, btn.BackColor);
            Assert.Equal(System.Drawing.Color.White, btn.ForeColor);
        }
    }
}
