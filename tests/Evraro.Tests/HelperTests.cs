/*
 * Checks the Helper utilities and the self-closing message box: each enum value mapped to its
 * Description text, Chinese text reduced to pinyin initials, and timestamps in Unix seconds
 * converted both ways.
 */
using System;
using System.ComponentModel;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Declared out of numeric order, with only Gold described, so the test sees both the key
        /// order and the value for a member with no description.
        /// </summary>
        enum Market
        {
            [Description("黄金")]
            Gold = 2,
            Oil = 1
        }

        [Fact]
        public void GetEnumDescListsEveryValueWithItsDescription()
        {
            var list = Helper.GetEnumDesc<Market>();
            // Keys come back in numeric order, Oil (1) before Gold (2), not in declaration order.
            Assert.Equal(new[] { Market.Oil, Market.Gold }, list.Keys);
            Assert.Equal("黄金", list[Market.Gold]);
            Assert.Equal(string.Empty, list[Market.Oil]);
        }

        [Fact]
        public void GetChineseSpellGivesInitialsUnderTheChineseCodePage()
        {
            // The expected initials hold only under code page 936, so the environment is checked
            // first and a wrong machine fails here.
            Assert.Equal(936, System.Text.Encoding.Default.CodePage);
            Assert.Equal("CJRL", Helper.GetChineseSpell("财经日历"));
            // Digits, Latin letters and the full-width comma pass through unchanged; only Chinese
            // characters become initials.
            Assert.Equal("A1x", Helper.GetChineseSpell("安1x"));
            Assert.Equal("CJ，RL", Helper.GetChineseSpell("财经，日历"));
        }

        [Fact]
        public void TimestampsRoundTripInSeconds()
        {
            DateTime time = new DateTime(2026, 12, 14, 8, 30, 15);
            string stamp = Helper.GetTimestamp(time);
            Assert.Equal(time, Helper.TimestampToDateTime(stamp));
            // The extra 250 ms is dropped, since the stamp counts whole seconds.
            Assert.Equal(time, Helper.TimestampToDateTime(Helper.GetTimestamp(time.AddMilliseconds(250))));
            // A stamp is read as seconds after the epoch in local time, so "60" is one minute past
            // it.
            Assert.Equal(new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(60), Helper.TimestampToDateTime("60"));
        }
    }
}

namespace Evraro.Tests
{
    public class MessageBoxTimeoutTests
    {
        [Fact]
        public void TheBoxClosesItselfAndDoesNotAnswerNo()
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var answer = MessageBoxTimeout.Show(500, "初始化产品信息时发生异常，是否尝试重新连接？", "连接失败", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            // Nobody clicks, so after 500 ms the box must close by itself with some answer other
            // than No.
            Assert.NotEqual(System.Windows.Forms.DialogResult.No, answer);
            Assert.InRange(watch.ElapsedMilliseconds, 400, 10000);
        }
    }
}
