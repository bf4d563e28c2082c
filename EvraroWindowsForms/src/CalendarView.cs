using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evraro.Entity;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// The economic calendar: hosts CalendarData, which draws the tables from the data sets this
    /// view is handed.
    /// </summary>
    public class CalendarView : Control
    {
        private readonly CalendarData calendarData;
        private readonly Dictionary<string, List<CjInfo>> items = new Dictionary<string, List<CjInfo>>();

        [Category("外观"), Description("重要性图标")]
        public Dictionary<string, Image> NatureImages { get; set; }

        [Category("外观"), Description("表格标题字体")]
        public Font TitleFont { get; set; }

        [Category("外观"), Description("列标题字体")]
        public Font ColumnFont { get; set; }

        public CalendarView()
        {
            NatureImages = new Dictionary<string, Image>();
            TitleFont = Font;
            ColumnFont = Font;
            calendarData = new CalendarData(this);
            calendarData.Dock = DockStyle.Fill;
            calendarData.EffectFont = Font;
            Controls.Add(calendarData);
        }

        /// <summary>
        /// Hands the view its data: each set by its Type (EconomicCalendars, ImportThings,
        /// HolidayNotices, NationalDebts), replacing what it had.
        /// </summary>
        public void SetCjData(params CjData[] data)
        {
            items.Clear();
            foreach (CjData set in data) items[set.Type] = set.CjInfos;
            calendarData.ResLoad();
        }

        /// <summary>
        /// The rows of one data set, or null when the view has none of that type.
        /// </summary>
        public List<CjInfo> GetItems(string type)
        {
            List<CjInfo> list;
            return items.TryGetValue(type, out list) ? list : null;
        }
    }
}
