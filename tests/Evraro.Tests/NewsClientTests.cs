/*
 * Runs the news client's main window in the test process and checks how it reacts to page
 * messages, button presses, closing to the tray and the About box. NewsClientFixture builds one
 * MainForm for the whole class on a UI thread of its own; every test reaches it through Run, which
 * executes on that thread and then drains queued messages, while Field and Call reach private
 * members by reflection. Tests share that one window, so what one test changes (visibility, lists,
 * static install data) is still there for the next.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evraro.Entity;
using Evraro.ProjectManage;
using Evraro.Windows.Forms;
using Microsoft.Win32;
using Project;
using Xunit;

namespace Evraro.Tests
{
    /// <summary>
    /// One news client for the class (Client keeps its connection in statics): the main window
    /// built on a UI thread of its own, connected to the update stand-in on port 1224 through the
    /// hosts file, with nothing newer to download.
    /// </summary>
    public sealed class NewsClientFixture : IDisposable
    {
        /// <summary>
        /// Created when the fixture is, so the update server listens before the window connects.
        /// </summary>
        public readonly UpdateFixture Updates = new UpdateFixture(1224);
        public MainForm Form;
        private readonly Thread ui;

        public NewsClientFixture()
        {
            // Removed before the client starts; the launcher test deletes the same file before
            // starting the client.
            File.Delete(Path.Combine(Updates.Folder, "4.0333658076"));
            // MainFormClose is "0" while the window runs; Dispose sets it to "1" just before
            // closing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\App\\" + UpdateFixture.Key))
                key.SetValue("MainFormClose", "0");
            InstallInfo info = new InstallInfo(UpdateFixture.Key);
            ManualResetEvent ready = new ManualResetEvent(false);
            // A WinForms window belongs to the thread that creates it, so the form is built and
            // its message loop run on this thread, and all later access goes through Invoke.
            ui = new Thread(() =>
            {
                Form = new MainForm(info);
                ready.Set();
                Application.Run(Form);
            });
            // A background thread cannot keep the test process alive if the window never closes;
            // STA is the apartment WinForms needs.
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits up to 200 s for the constructor to finish, since the window is only usable
            // after that.
            Assert.True(ready.WaitOne(200000));
        }

        /// <summary>
        /// Runs action on the window's thread, then lets what it posted run too.
        /// </summary>
        public void Run(Action<MainForm> action)
        {
            Exception error = null;
            Form.Invoke((MethodInvoker)delegate
            {
                // An exception is caught on the UI thread, so it cannot break the message loop,
                // and is carried back to the test thread.
                try { action(Form); }
                catch (Exception e) { error = e; }
            });
            // A second Invoke runs only after the first returns, so DoEvents handles what the
            // action posted before Run returns.
            Form.Invoke((MethodInvoker)delegate { Application.DoEvents(); });
            // The full text, UI-side stack trace included, becomes the message of the new
            // exception.
            if (error != null) throw new Exception(error.ToString());
        }

        public object Field(string name)
        {
            // Private instance fields of MainForm only; an unknown name leaves GetField returning
            // null and the call throws.
            return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Call(string name, params object[] args)
        {
            typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        public void Dispose()
        {
            try
            {
                Form.isEnter = true;
                // Invoke would throw on a window with no handle or one already disposed, so
                // closing is skipped then.
                if (Form.IsHandleCreated && !Form.IsDisposed)
                    Form.Invoke((MethodInvoker)delegate
                    {
                        ((RegistryKey)Field("regKey")).SetValue("MainFormClose", "1");
                        Form.tipsForm.Dispose();
                        // Closing the form on its own thread ends Application.Run, which lets the
                        // thread end and the Join return.
                        Form.Close();
                    });
                ui.Join(10000);
            }
            finally
            {
                // The update server is disposed even if closing the window throws.
                Updates.Dispose();
            }
        }
    }

    public class NewsClientTests : IClassFixture<NewsClientFixture>
    {
        readonly NewsClientFixture client;

        public NewsClientTests(NewsClientFixture client)
        {
            this.client = client;
        }

        static MouseEventArgs At(FormButton button)
        {
            // Clicks the middle of the button: bounds at (100, 0) sized 30 by 20 give the point
            // (115, 10).
            return new MouseEventArgs(MouseButtons.Left, 1, button.Bounds.X + button.Bounds.Width / 2, button.Bounds.Y + button.Bounds.Height / 2, 0);
        }

        void Press(MainForm form, FormButton button)
        {
            // Calls the protected handler through reflection, as a real left click on the form
            // would reach it.
            typeof(MainFormBase).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { At(button) });
        }

        [Fact]
        public void TheMainWindowIsConnectedAndTitledFromTheServersDescription()
        {
            client.Run(form =>
            {
                Assert.Equal("快讯通", form.Text);
                Assert.Equal("快讯通", ((NotifyIcon)client.Field("notifyIcon")).Text);
                Assert.Equal("1.0.0", Client.InstallInfo.Version);
                Assert.NotNull(form.tipsForm);
            });
        }

        [Fact]
        public void PagesMessagesReachThePopupListAndItsEffectFilter()
        {
            // The page bridge is called from the test thread, not through Run.
            WebJs page = (WebJs)client.Field("WebJs");
            MsgListView list = client.Form.tipsForm.msgListView1;
            int before = list.ItemCount;
            page.sendData("{\"type\":\"1\",\"ID\":7001,\"Time\":\"2026-12-14 09:30:00\",\"Title\":\"美联储维持利率不变\",\"Content\":\"\",\"Hyperlink\":\"\",\"Praise\":0,\"IsStress\":false,\"User\":\"\"}");
            // A calendar release: 31 characters before its '#' fields and 24 after them.
            page.sendData("{\"type\":\"2\",\"page\":\"rili\",\"d\":\"21:30#非农就业#20#18#25#高#金银|外汇#20261214 21:30:00#美国#7002\",\"ts\":\"17657000000000\"}");
            page.sendData("{\"type\":\"2\",\"page\":\"rili\",\"d\":\"21:30#失业率#4#4#---#中#|#20261214 21:30:00#美国#7003\",\"ts\":\"17657000000000\"}");
            // An empty action still drains the UI queue, so the messages sent above are handled
            // before the list is counted.
            client.Run(form => { });
            // Three messages go in and the list grows by two.
            Assert.Equal(before + 2, list.ItemCount);
            Assert.True(client.Form.tipsForm.Visible);

            // The effect filter: 23 characters before the list and 3 after it.
            page.sendData("{\"type\":\"3\",\"effects\":\"金银,外汇\" }");
            // Each name in the comma-separated list switches its effect on; names left out stay
            // off.
            Assert.True(list.ShowBullionEffect && list.ShowForexEffect && !list.ShowOilEffect);
            page.sendData("{\"type\":\"3\",\"effects\":\"\" }");
            // An empty list switches every effect off.
            Assert.False(list.ShowBullionEffect || list.ShowForexEffect || list.ShowOilEffect);
        }

        [Fact]
        public void MenuButtonsBringTheirPageToTheFront()
        {
            client.Run(form =>
            {
                Panel main = (Panel)client.Field("mainPanel");
                Press(form, form.formbuttonHQ);
                // Index 0 among the panel's children is the front of the z-order, so each press
                // must bring its own browser to the top.
                Assert.Equal(0, main.Controls.GetChildIndex((Control)client.Field("hqBrowser")));
                Press(form, form.formbuttonDP);
                Assert.Equal(0, main.Controls.GetChildIndex((Control)client.Field("dpBrowser")));
                Press(form, form.formbuttonKX);
                Assert.Equal(0, main.Controls.GetChildIndex((Control)client.Field("zxBrowser")));
            });
        }

        [Fact]
        public void TheMoreButtonPopsUpTheMenuAndAnItemClosesIt()
        {
            MenuList menu = (MenuList)client.Field("menuList");
            client.Run(form =>
            {
                FormButton more = null;
                // The "More" button lives in the base class's private button list, not in a field
                // of its own.
                foreach (FormButton b in (System.Collections.Generic.List<FormButton>)typeof(Evraro.Windows.Forms.FormBase).GetField("ButtonList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form))
                    if (b.Name == "More") more = b;
                // Here FormBase's handler is called rather than MainFormBase's.
                typeof(Evraro.Windows.Forms.FormBase).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { At(more) });
            });
            Assert.True(menu.Visible);
            // The three items of the "Main" group, in order.
            Assert.Equal(new[] { "意见反馈", "帮助", "关于我们" }, new[] { menu.GetItem("Main", 0).Text, menu.GetItem("Main", 1).Text, menu.GetItem("Main", 2).Text });
            // The item is passed as the handler's argument, as its click event would pass it.
            client.Run(form => client.Call("menuList_ToolItemClick", menu.GetItem("Main", "help")));
            Assert.False(menu.Visible);
        }

        [Fact]
        public void ClosingHidesTheWindowToTheTrayAndATrayClickBringsItBack()
        {
            // Pressing the close button hides the window; the form is not disposed.
            client.Run(form => Press(form, form.CloseButton));
            Assert.False(client.Form.Visible);
            Assert.False(client.Form.IsDisposed);
            // Still running: its handle stays on record.
            Assert.NotEqual("0", ((RegistryKey)client.Field("regKey")).GetValue("Handle"));
            // A left click on the tray icon, with no sender, shows the window again.
            client.Run(form => client.Call("notifyIcon_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.True(client.Form.Visible);
        }

        [Fact]
        public void AboutShowsTheRegisteredVersionAndHomeAddress()
        {
            InstallInfo registered = new InstallInfo(UpdateFixture.Key);
            registered.Version = "2.3.4";
            registered.HomeUrl = "home.example";
            // Program.InstallInfo is static and is set through reflection; it keeps this value
            // after the test.
            typeof(Program).GetProperty("InstallInfo").SetValue(null, registered);
            client.Run(form =>
            {
                // The About box reads the registered version and home address when created on the
                // UI thread.
                using (AboutForm about = new AboutForm())
                {
                    Assert.Equal("2.3.4", ((Label)typeof(AboutForm).GetField("verLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(about)).Text);
                    Assert.Equal("home.example", ((Label)typeof(AboutForm).GetField("homeLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(about)).Text);
                }
            });
        }
    }

    public class LauncherTests
    {
        /// <summary>
        /// Waits until a shown top-level window has that title.
        /// </summary>
        static bool HasWindow(string title)
        {
            // Up to 600 rounds 200 ms apart (two minutes or more); a title must match exactly
            // after trimming.
            for (int i = 0; i < 600; i++)
            {
                foreach (string id in Gui.Windows())
                    if (Gui.Xdo("getwindowname " + id).Trim() == title) return true;
                Thread.Sleep(200);
            }
            return false;
        }

        [Fact]
        public void WithNoArgumentItOpensTheNewsClientAndWithOneTheInstaller()
        {
            // With no argument the launcher must show the news client; with "setup" the installer.
            string launcher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXSANIA0.exe");
            using (UpdateFixture fixture = new UpdateFixture(1224))
            {
                // The same file the fixture removes before the client starts.
                File.Delete(Path.Combine(fixture.Folder, "4.0333658076"));
                // Disposing the Gui kills the news client before the installer is started.
                using (new Gui(launcher, ""))
                    Assert.True(HasWindow("快讯通"));
                using (new Gui(launcher, "setup"))
                    Assert.True(HasWindow("快讯通安装"));
            }
        }
    }
}
