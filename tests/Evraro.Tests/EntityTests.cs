/*
 * Checks how the feed entities come out of Json.JsDeserialize and how they behave afterwards. It
 * covers field mapping for pushed news, calendar, news-group and stock payloads, and the year
 * rollback in SetTime. It also covers sort order and the IsDel and Alias rules that MsgListView
 * uses when merging items.
 */
using System;
using System.Collections.Generic;
using Evraro.Entity;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class EntityTests
    {
        [Fact]
        public void APushedNewsItemBecomesAZxInfo()
        {
            // The Time field here is a plain date-time string, while the payloads below use the
            // /Date(ms)/ form; both deserialize into DateTime.
            string data = @"{""type"":""1"",""ID"":42,""Time"":""2026-12-14 09:30:00"",""Title"":""美联储维持利率不变"",""Content"":""正文"",""Hyperlink"":""http://news.example/42"",""Praise"":3,""IsStress"":true,""User"":""编辑""}";
            ZxInfo zx = Json.JsDeserialize<ZxInfo>(data);
            Assert.Equal(42, zx.ID);
            Assert.Equal(new DateTime(2026, 12, 14, 9, 30, 0), zx.Time);
            Assert.Equal("美联储维持利率不变", zx.Title);
            Assert.Equal("http://news.example/42", zx.Hyperlink);
            Assert.Equal(3, zx.Praise);
            Assert.True(zx.IsStress);
            // A non-empty Title keeps IsDel false.
            Assert.False(zx.IsDel);
        }

        [Fact]
        public void CalendarNewsAndStockSetsComeBackWhole()
        {
            // The payload carries every CjInfo field, but only Type, Date, ID and Nfi are
            // asserted.
            CjData cj = Json.JsDeserialize<CjData>(@"{""Type"":""EconomicCalendars"",""Date"":""2026-12-14"",""CjInfos"":[{""ID"":7,""PredictTime"":""21:30"",""State"":""美国"",""Site"":""华盛顿"",""Nfi"":""非农"",""Nature"":""高"",""Before"":""1"",""Forecast"":""2"",""Reality"":""3"",""Effect"":""利多金银"",""EffectBad"":"""",""EffectGood"":""金银"",""EffectMid"":"""",""Time"":""\/Date(1797235200000)\/"",""User"":""u"",""newID"":""n"",""EffectType"":1,""Classify"":""c"",""ShowKey"":true}]}");
            Assert.Equal("EconomicCalendars", cj.Type);
            Assert.Equal("2026-12-14", cj.Date);
            Assert.Equal(7, cj.CjInfos[0].ID);
            Assert.Equal("非农", cj.CjInfos[0].Nfi);

            ZxData zx = Json.JsDeserialize<ZxData>(@"{""Group"":""g"",""Sites"":""s"",""Tag"":2,""IsStress"":true,""ZxInfos"":[{""ID"":1,""Time"":""\/Date(1797235200000)\/"",""Title"":""标题"",""Content"":"""",""Hyperlink"":"""",""Praise"":0,""IsStress"":false,""User"":""""}]}");
            Assert.Equal("s", zx.Sites);
            Assert.Equal(2, zx.Tag);
            Assert.Equal("标题", zx.ZxInfos[0].Title);

            // StockList is a dictionary keyed by symbol, and each entry's DetailList is itself a
            // string-keyed dictionary.
            StockCollect stocks = Json.JsDeserialize<StockCollect>(@"{""StockList"":{""au"":{""Index"":1,""IsMain"":true,""Decimals"":2,""DetailList"":{""Name"":""黄金""}}}}");
            Assert.Equal(2, stocks.StockList["au"].Decimals);
            Assert.Equal("黄金", stocks.StockList["au"].DetailList["Name"]);
        }

        [Fact]
        public void SetTimeMovesADateFarAheadBackAYear()
        {
            InfoBase info = new InfoBase();
            // Dates are built from today, so the rule is checked against the current day. A date
            // ten days ahead is kept as is.
            DateTime soon = DateTime.Now.Date.AddDays(10);
            info.SetTime(soon.ToString("yyyy-MM-dd"));
            Assert.Equal(soon, info.Time);

            DateTime far = DateTime.Now.Date.AddDays(40);
            // A date forty days ahead is read as belonging to the previous year and moves back one
            // year. The cutoff lies somewhere between 10 and 40 days.
            info.SetTime(far.ToString("yyyy-MM-dd"));
            Assert.Equal(far.AddYears(-1), info.Time);
        }

        [Fact]
        public void NewsSortsNewestFirstAndCalendarByPredictTime()
        {
            var news = new List<ZxInfo>
            {
                new ZxInfo { Title = "a", Time = new DateTime(2026, 1, 1) },
                new ZxInfo { Title = "b", Time = new DateTime(2026, 3, 1) },
                new ZxInfo { Title = "c", Time = new DateTime(2026, 2, 1) }
            };
            // ZxInfo sorts by Time descending, giving b, then c, then a.
            news.Sort();
            Assert.Equal("bca", news[0].Title + news[1].Title + news[2].Title);
            // Comparing with an object that is not a ZxInfo returns 0 instead of throwing.
            Assert.Equal(0, news[0].CompareTo("not news"));

            var calendar = new List<CjInfo>
            {
                new CjInfo { Nfi = "US", PredictTime = "21:30" },
                new CjInfo { Nfi = "CN", PredictTime = "09:30" }
            };
            // CjInfo sorts by PredictTime ascending, so 09:30 comes before 21:30.
            calendar.Sort();
            Assert.Equal("CN", calendar[0].Nfi);
            // A CjInfo without a PredictTime throws when compared, so calendar entries need a time
            // before they are sorted.
            Assert.Throws<NullReferenceException>(() => new CjInfo().CompareTo(calendar[0]));
        }

        [Fact]
        public void IsDelFollowsEachKindsRule()
        {
            // ZxInfo counts as deleted without a Title and CjInfo without an Nfi. A bare InfoBase
            // never does.
            Assert.True(new ZxInfo().IsDel);
            Assert.False(new ZxInfo { Title = "t" }.IsDel);
            Assert.True(new CjInfo().IsDel);
            Assert.False(new CjInfo { Nfi = "US" }.IsDel);
            Assert.False(new InfoBase().IsDel);
            // Alias tells the kinds apart: -1 for InfoBase, 0 for news and 1 for calendar entries.
            Assert.Equal(new[] { -1, 0, 1 }, new[] { new InfoBase().Alias, new ZxInfo().Alias, new CjInfo().Alias });
        }
    }
}
