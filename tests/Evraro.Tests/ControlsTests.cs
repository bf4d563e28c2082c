/*
 * Drives the custom WinForms controls through their protected hooks and checks the geometry and
 * click results they produce. Each test class derives a small subclass that makes OnMouseDown,
 * OnMouseClick, WndProc or MainPaint callable. The tests then feed synthetic left-button events at
 * chosen points and assert which button, item or row each one hits. Painting into an off-screen
 * bitmap is used where a result is read only after a paint, and reflection reaches private fields
 * the controls do not expose. Tests that show windows or move the real cursor rely on Ui.Pump so
 * that queued window messages run before the asserts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Evraro.Entity;
using Evraro.Windows.Forms;
using Evraro.Windows.Forms.Menu;
using Xunit;

namespace Evraro.Tests
{
    /// <summary>
    /// Shared helpers for the synthetic-input tests; both members are static and hold no state.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Builds a single left-button press at a client point with no wheel delta, the only kind
        /// of event these tests send.
        /// </summary>
        public static MouseEventArgs Left(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        public static void Pump()
        {
            // Five rounds of DoEvents with a short sleep, about a tenth of a second in all, let
            // Show, hide and close work posted to the queue finish before a test reads Visible or
            // IsDisposed. Messages posted while one round runs are handled in a later round.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }

    public class FormBaseTests
    {
        /// <summary>
        /// Opens MainFormBase's protected AddButton, AddMenuButton and OnMouseDown to the test, and
        /// records in Clicks the Name of every FormButton whose click reaches OnFormButtonClick.
        /// </summary>
        class TestForm : MainFormBase
        {
            public readonly List<string> Clicks = new List<string>();
            public void Add(FormButton button) { AddButton(button); }
            public FormButton AddMenu(string name, bool check) { return AddMenuButton(new FormButton(new Bitmap(78, 78), name, ""), check); }
            public void Down(int x, int y) { OnMouseDown(Ui.Left(x, y)); }
            protected override void OnFormButtonClick(FormButton button) { Clicks.Add(button.Name); }
        }

        [Fact]
        public void CaptionButtonsLayOutRightToLeftAndTheirClicksAct()
        {
            using (TestForm form = new TestForm())
            {
                // The extra button's 24-pixel image matches the 24-pixel step between the caption
                // buttons asserted below.
                FormButton extra = new FormButton(new Bitmap(24, 24), "Extra", "更多");
                form.Add(extra);
                form.Add(new FormButton(null, "&Close", "reserved"));
                form.BorderWidth = 1;
                form.Size = new Size(300, 200);
                // Trace for a 300-wide form with BorderWidth 1: Close starts at 300 - 1 - 24 =
                // 275, and each following button sits 24 pixels further left, so Max is at 251,
                // Min at 227 and the first added button at 203. Top equals the border width.
                Assert.Equal(new[] { 275, 251, 227, 203 }, new[] { form.CloseButton.Bounds.Left, form.MaxButton.Bounds.Left, form.MinButton.Bounds.Left, extra.Bounds.Left });
                Assert.Equal(1, form.CloseButton.Bounds.Top);

                // x = 210 lies inside the extra button's span 203..226, so only its name is
                // recorded.
                form.Down(210, 10);
                Assert.Equal(new[] { "Extra" }, form.Clicks);
                // 255 falls in Max (251..274). The first press maximises and the second restores,
                // so the button toggles on the current WindowState.
                form.Down(255, 10);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                form.Down(255, 10);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                // 230 falls in Min (227..250), which minimises while the form has a taskbar entry.
                form.Down(230, 10);
                Assert.Equal(FormWindowState.Minimized, form.WindowState);
                // Restored so that the hide check below starts from a normal window.
                form.WindowState = FormWindowState.Normal;

                // Without a taskbar entry, Min hides the window instead.
                form.ShowInTaskbar = false;
                // Show plus Pump creates the window and handles its first messages, so the later
                // Visible check reflects the Min press and not the startup state.
                form.Show();
                Ui.Pump();
                form.Down(230, 10);
                Assert.False(form.Visible);
                form.Show();
                Ui.Pump();
                // 280 falls in Close (275..299). IsDisposed is read only after another pump, so
                // the close is allowed to arrive through the message queue.
                form.Down(280, 10);
                Ui.Pump();
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void MenuButtonsSpreadFromTheLeftAndAClickSelectsACheckStyleButton()
        {
            using (TestForm form = new TestForm())
            {
                // Sets an 800 by 400 form; every menu button asserted below lies within it.
                form.Size = new Size(800, 400);
                FormButton[] menu = new FormButton[5];
                // M1 to M4 are check-style (i < 4), and M5 is a plain button.
                for (int i = 0; i < 5; i++) menu[i] = form.AddMenu("M" + (i + 1), i < 4);
                // The lefts start at 195 and step by 88. A press at x = 290 therefore lands in M2
                // (from 283), and a press at x = 550 lands in M5 (from 547).
                Assert.Equal(new[] { 195, 283, 371, 459, 547 }, Array.ConvertAll(menu, b => b.Bounds.Left));
                Assert.Equal(23, menu[0].Bounds.Top);
                // The first check-style button is selected as it is added.
                Assert.Equal(new[] { "M1" }, form.Clicks);

                // Pressing M2 twice records it only once, because a check-style button that is
                // already selected raises no further click. The plain M5 reports every press.
                form.Down(290, 30);
                form.Down(290, 30);
                form.Down(550, 30);
                form.Down(550, 30);
                Assert.Equal(new[] { "M1", "M2", "M5", "M5" }, form.Clicks);
            }
        }
    }

    public class DockFormTests
    {
        class TestDock : DockForm
        {
            /// <summary>
            /// Delivers a raw message to the form's own WndProc with zero wParam and lParam. It
            /// reads Handle, so the window must already exist.
            /// </summary>
            public void Message(int msg)
            {
                Message m = System.Windows.Forms.Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
                WndProc(ref m);
            }
        }

        [Fact]
        public void DraggedToTheTopEdgeItHidesWhenThePointerLeavesAndComesBackOnIt()
        {
            using (TestDock form = new TestDock())
            {
                // Manual start keeps the given Bounds, which the docking coordinates below depend
                // on.
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = new Rectangle(200, 200, 300, 200);
                form.Show();
                Ui.Pump();

                // Drag by the title band until the pointer touches the screen's top edge.
                Cursor.Position = new Point(300, 210);
                // lParam stays zero in every message, so the drag responds to the real cursor
                // positions set between the messages.
                form.Message(0x201);
                Cursor.Position = new Point(300, 2);
                form.Message(0x200);
                form.Message(0x202);
                // Left is unchanged at 200, while Top ends at -8 once the pointer reached y = 2.
                Assert.Equal(new Point(200, -8), form.Location);

                Cursor.Position = new Point(700, 500);
                Message leave = System.Windows.Forms.Message.Create(form.Handle, 675, IntPtr.Zero, IntPtr.Zero);
                // PreFilterMessage is called directly, as an application message filter would call
                // it, with the pointer already far outside the form.
                form.PreFilterMessage(ref leave);
                Assert.True(form.IsDock);
                // With Height 200, Top -199 leaves a single pixel row of the form on screen, which
                // is the strip the pointer can come back onto.
                Assert.Equal(-199, form.Top);

                Cursor.Position = new Point(300, 0);
                Message move = System.Windows.Forms.Message.Create(form.Handle, 512, IntPtr.Zero, IntPtr.Zero);
                // A move message with the pointer on the top edge undocks the form and brings it
                // fully back to Top 0.
                form.PreFilterMessage(ref move);
                Assert.False(form.IsDock);
                Assert.Equal(0, form.Top);
            }
        }
    }

    public class MenuTests
    {
        class TestMenu : MenuList
        {
            /// <summary>
            /// The height is clamped to at least 1 because a zero-height Bitmap throws, and the
            /// menu may have no height yet.
            /// </summary>
            public void PaintNow() { using (Bitmap bmp = new Bitmap(Width, Math.Max(Height, 1))) using (Graphics g = Graphics.FromImage(bmp)) MainPaint(g); }
            public void ClickAt(int x, int y) { OnMouseClick(Ui.Left(x, y)); }
        }

        class TestTools : ToolsMenu
        {
            /// <summary>
            /// Uses a fixed 200-pixel bitmap height because the test reads this control's Height
            /// only after the paint.
            /// </summary>
            public void PaintNow() { using (Bitmap bmp = new Bitmap(Width, 200)) using (Graphics g = Graphics.FromImage(bmp)) MainPaint(g); }
            public void ClickAt(int x, int y) { OnMouseClick(Ui.Left(x, y)); }
        }

        [Fact]
        public void MenuListSizesItsGroupsAndClicksEachKindOfItem()
        {
            TestMenu menu = new TestMenu();
            // Zero padding and a LineSpacing of 2 make the expected height depend only on the
            // font's text height h.
            menu.Padding = new Padding(0);
            menu.LineSpacing = 2;
            menu.Width = 120;
            ToolItemGroup main = new ToolItemGroup("Main");
            main.AddItem("a", "按钮", ToolItemType.Button);
            main.AddItem("r1", "选项一", ToolItemType.RadioButton);
            main.AddItem("r2", "选项二", ToolItemType.RadioButton);
            ToolItemGroup exit = new ToolItemGroup("Exit");
            exit.Spacing = 6;
            exit.AddItem("title", "标题", ToolItemType.Label);
            menu.AddGroup(main);
            menu.AddGroup(exit);
            int h = TextRenderer.MeasureText("B", menu.Font).Height;
            // Each of the three main items adds h + 4, the exit group's label adds h + 6 from its
            // Spacing, and 2 more is added. Worked example with h = 17: 3 * 21 + 23 + 2 = 88.
            Assert.Equal(3 * (h + 4) + (h + 6) + 2, menu.Height);

            List<string> clicks = new List<string>();
            menu.ToolItemClick += item => clicks.Add(item.Name);
            menu.PaintNow();
            // y = 2 hits the first row, the plain button a. It is reported but leaves r1, the
            // group's initially selected radio item, in place.
            menu.ClickAt(10, 2);
            Assert.Equal("r1", main.SelectItem.Name);
            // 2 * (h + 4) + 2 lands in the third row, r2, which becomes the selection and is
            // reported.
            menu.ClickAt(10, 2 * (h + 4) + 2);
            Assert.Equal("r2", main.SelectItem.Name);
            // This y lands in the exit group's label row. A label raises no ToolItemClick, so the
            // list stays a, r2.
            menu.ClickAt(10, 3 * (h + 4) + 2 + 2);
            Assert.Equal(new[] { "a", "r2" }, clicks);
        }

        [Fact]
        public void ToolsMenuWrapsItsIconsAndClicksTheOneUnderThePointer()
        {
            TestTools tools = new TestTools();
            tools.Padding = new Padding(4);
            tools.Width = 100;
            ToolItemGroup group = new ToolItemGroup("Tools");
            foreach (string name in new[] { "a", "b", "c", "d" })
                group.AddItem(name, name, ToolItemType.Label).Image = new Bitmap(16, 16);
            tools.AddGroup(group);
            tools.PaintNow();
            // Two rows of 16-pixel icons separated by 12, inside 4 pixels of padding: 4 + 16 + 12
            // + 16 + 4 = 52.
            Assert.Equal(4 + 16 + 12 + 16 + 4, tools.Height);

            List<string> clicks = new List<string>();
            tools.ToolItemClick += item => clicks.Add(item.Name);
            tools.ClickAt(34, 6);
            // That (6, 34) hits d shows only three icons fit in the first row at width 100, so d
            // starts the second row.
            tools.ClickAt(6, 34);
            // A point outside every icon reports nothing.
            tools.ClickAt(90, 90);
            Assert.Equal(new[] { "b", "d" }, clicks);
        }

        [Fact]
        public void ToolItemGroupSelectsByIndexAndFindsItems()
        {
            TestMenu menu = new TestMenu();
            ToolItemGroup group = new ToolItemGroup("G");
            menu.AddGroup(group);
            group.AddItem("x", "X", ToolItemType.Button);
            group.AddItem("y", "Y", ToolItemType.RadioButton);
            group.AddItem("z", "Z", ToolItemType.RadioButton);
            // SelectIndex starts at 1: the first radio item, not the button at index 0, is
            // selected as items are added.
            Assert.Equal(1, group.SelectIndex);

            List<string> clicks = new List<string>();
            menu.ToolItemClick += item => clicks.Add(item.Name);
            // Setting 2 selects z and raises ToolItemClick through the menu the group belongs to.
            // The values 5 and -1 are out of range and are ignored without a click.
            group.SelectIndex = 2;
            group.SelectIndex = 5;
            group.SelectIndex = -1;
            Assert.Equal(2, group.SelectIndex);
            Assert.Equal(new[] { "z" }, clicks);
            Assert.Equal("x", group.GetItem(0).Name);
            // GetItem returns null, rather than throwing, for an index past the end or an unknown
            // name.
            Assert.Null(group.GetItem(3));
            Assert.Equal("Y", group.GetItem("y").Text);
            Assert.Null(group.GetItem("w"));
        }
    }

    public class MessageViewTests
    {
        [Fact]
        public void BindMessageFindsEachLinkAndAnEmptyMessageHidesIt()
        {
            MessageView view = new MessageView();
            // Each anchor becomes one hyperlink entry, in document order, taking its Url from href
            // and its Length from the len attribute.
            view.BindMessage("今日<a href=\"http://a.example\" len=\"4\">非农数据</a>与<a href=\"http://b.example/x\" len=\"2\">加息</a>");
            Assert.True(view.Visible);
            // HyperlinkList and its element type's Url and Length properties are read by
            // reflection. Renaming any of them breaks this test at run time, with no compile
            // error.
            var links = (System.Collections.IList)typeof(MessageView).GetField("HyperlinkList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(2, links.Count);
            Type link = links[0].GetType();
            Assert.Equal("http://b.example/x", link.GetProperty("Url").GetValue(links[1]));
            Assert.Equal(4, link.GetProperty("Length").GetValue(links[0]));
            Assert.Equal(2, link.GetProperty("Length").GetValue(links[1]));

            // An empty message hides the view instead of leaving it shown.
            view.BindMessage("");
            Assert.False(view.Visible);
        }
    }

    public class ListViewTests
    {
        class TestList : MsgListView
        {
            /// <summary>
            /// Returns the height that MainPaint reports through its ref size after laying out
            /// every item.
            /// </summary>
            public float PaintNow()
            {
                SizeF size = SizeF.Empty;
                using (Bitmap bmp = new Bitmap(Width, Height))
                using (Graphics g = Graphics.FromImage(bmp))
                    MainPaint(g, 0, 0, ref size);
                return size.Height;
            }
        }

        /// <summary>
        /// Builds a ZxInfo whose only ordering key is the day of one fixed month. The non-empty
        /// default title keeps IsDel false.
        /// </summary>
        static ZxInfo News(long id, int day, string title = "标题")
        {
            return new ZxInfo { ID = id, Title = title, Time = new DateTime(2026, 12, day) };
        }

        [Fact]
        public void AddInfoReplacesByIdDropsDeletedKeepsMaxCountAndSorts()
        {
            TestList list = new TestList();
            list.MaxCount = 3;
            Assert.True(list.AddInfo("s", new InfoBase[] { News(1, 1), News(2, 3), News(3, 2) }, true));
            // Sorted newest first: ID 2 (day 3), ID 3 (day 2), ID 1 (day 1).
            Assert.Equal(new long[] { 2, 3, 1 }, list.Items.ConvertAll(i => i.Info.ID));

            // The incoming ID 3 replaces the stored one instead of adding a duplicate, and its
            // later day moves it to the front.
            list.AddInfo("s", new InfoBase[] { News(3, 5, "改") }, false);
            Assert.Equal(new long[] { 3, 2, 1 }, list.Items.ConvertAll(i => i.Info.ID));
            Assert.Equal("改", ((ZxInfo)list.GetFirstInfo).Title);

            // An empty title makes the item count as deleted, so ID 2 is removed, and this call
            // returns false.
            Assert.False(list.AddInfo("s", new InfoBase[] { News(2, 3, "") }, false));
            Assert.Equal(new long[] { 3, 1 }, list.Items.ConvertAll(i => i.Info.ID));

            // Adding ID 4 (day 4) and ID 5 (day 6) gives four items, ordered 5, 3, 4, 1, so the
            // oldest, ID 1, is dropped to keep three.
            list.AddInfo("s", new InfoBase[] { News(4, 4), News(5, 6) }, false);
            Assert.Equal(new long[] { 5, 3, 4 }, list.Items.ConvertAll(i => i.Info.ID));
            // An empty batch changes nothing and returns false.
            Assert.False(list.AddInfo("s", new InfoBase[0], false));

            // A new copy replaces the item of its own alias, not another alias's with that ID.
            TestList two = new TestList();
            // The CjInfo and the ZxInfo share ID 1 but differ in Alias (1 and 0), so both are
            // stored.
            two.AddInfo("s", new InfoBase[] { new CjInfo { ID = 1, Nfi = "非农", State = "美国", Time = new DateTime(2026, 12, 5) }, News(1, 1) }, true);
            two.AddInfo("s", new InfoBase[] { News(1, 2, "改") }, false);
            // The release stays first because its day 5 is newer than the news item's day 2. Only
            // the Alias 0 entry took the new title.
            Assert.Equal(new[] { 1, 0 }, two.Items.ConvertAll(i => i.Info.Alias));
            Assert.Equal("改", ((ZxInfo)two.Items[1].Info).Title);
        }

        [Fact]
        public void APaintLaysOutNewsAndReleaseRows()
        {
            TestList list = new TestList();
            list.Size = new Size(360, 400);
            list.BannerList = new ImageList();
            list.BannerList.Images.Add("other", new Bitmap(16, 16));
            list.ShowForexEffect = true;
            list.AddInfo("s", new InfoBase[]
            {
                News(1, 2),
                new CjInfo { ID = 2, Nfi = "非农就业", State = "美国", PredictTime = "21:30", Nature = "高", EffectGood = "外汇 金银", Time = new DateTime(2026, 12, 1) },
                // A one-character effect is drawn whole.
                new CjInfo { ID = 3, Nfi = "零售", State = "美国", PredictTime = "21:30", Nature = "低", Effect = "涨", Time = new DateTime(2026, 11, 30) }
            }, true);
            float height = list.PaintNow();
            var news = list.Items.Find(i => i.Info.Alias == 0);
            var release = list.Items.Find(i => i.Info.Alias == 1);
            // A news row is one text height plus 10 and a release row is four text heights plus
            // 10. The reported total for one news row and two release rows is their sum.
            Assert.Equal(news.TextSize.Height + 10f, news.Bounds.Height, 1);
            Assert.Equal(release.TextSize.Height * 4 + 10f, release.Bounds.Height, 1);
            Assert.Equal(news.Bounds.Height + 2 * release.Bounds.Height, height, 1);
            // Rows abut: each row's Top equals the previous row's Bottom.
            Assert.Equal(list.Items[0].Bounds.Bottom, list.Items[1].Bounds.Top, 1);
        }
    }

    public class CalendarViewTests
    {
        /// <summary>
        /// Invokes the private calendarData object's MainPaint by reflection. Its last parameter is
        /// passed by reference, so Invoke writes the resulting size back into args[3], which is
        /// read after the call.
        /// </summary>
        static float PaintHeight(CalendarView view)
        {
            object data = typeof(CalendarView).GetField("calendarData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            // The array is declared outside the using block so that args[3] can still be read once
            // the bitmap is disposed.
            object[] args = { null, 0f, 0f, SizeF.Empty };
            using (Bitmap bmp = new Bitmap(view.Width, view.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                args[0] = g;
                data.GetType().GetMethod("MainPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, args);
            }
            return ((SizeF)args[3]).Height;
        }

        static CjData Set(string type, int rows)
        {
            // Rows in a set are identical except for their ID, name and time.
            CjData set = new CjData(type, "2026-12-14");
            for (int i = 0; i < rows; i++)
                set.CjInfos.Add(new CjInfo { ID = i, Nfi = "指标" + i, State = "美国", Site = "华盛顿", PredictTime = "21:3" + i, Nature = "高", Before = "1", Forecast = "2", Reality = "3", Effect = "利多金银", Time = new DateTime(2026, 12, 14) });
            return set;
        }

        [Fact]
        public void APaintLaysOutTheFourTablesFromItsDataAndNoDataWithout()
        {
            CalendarView view = new CalendarView();
            view.Size = new Size(900, 600);
            float empty = PaintHeight(view);

            // Four tables that each hold data must add more than 50 pixels apiece over the empty
            // layout.
            view.SetCjData(Set("EconomicCalendars", 2), Set("ImportThings", 1), Set("HolidayNotices", 1), Set("NationalDebts", 1));
            Assert.Equal(2, view.GetItems("EconomicCalendars").Count);
            // An unknown type gives null rather than an empty list.
            Assert.Null(view.GetItems("Other"));
            float full = PaintHeight(view);
            Assert.True(full > empty + 4 * 50, full + " vs " + empty);

            CjData two = Set("EconomicCalendars", 2);
            two.CjInfos[1].Effect = "涨";
            // When only the economic calendar is passed, the height must fall above the empty
            // layout and below the full one.
            view.SetCjData(two);
            float one = PaintHeight(view);
            Assert.True(one > empty && one < full, one + " between " + empty + " and " + full);
        }
    }

    public class DropDownTests
    {
        [Fact]
        public void PopupShowsTheControlAndCloseHidesIt()
        {
            using (Form owner = new Form())
            {
                owner.Show();
                Label label = new Label { Text = "菜单", Size = new Size(80, 40) };
                DropDown dropDown = new DropDown();
                // Shows the label in a popup whose client origin lands at the given screen point.
                // The InRange checks allow up to 4 pixels of offset.
                dropDown.PopupControl(label, new Point(100, 100));
                Ui.Pump();
                Assert.True(label.Visible);
                Point at = label.PointToScreen(Point.Empty);
                Assert.InRange(at.X, 100, 104);
                Assert.InRange(at.Y, 100, 104);
                // Close hides the hosted control along with the popup.
                dropDown.Close();
                Ui.Pump();
                Assert.False(label.Visible);
            }
        }
    }

    public class XmlDocumentBoxTests
    {
        [Fact]
        public void BindXmlTakesGoodXmlAndThrowsOnBad()
        {
            XmlDocumentBox box = new XmlDocumentBox();
            box.BindXml("<root><item a=\"1\"/></root>");
            // A mismatched closing tag surfaces as the parser's XmlException rather than being
            // swallowed.
            Assert.Throws<System.Xml.XmlException>(() => box.BindXml("<root><item></root>"));
        }
    }
}
