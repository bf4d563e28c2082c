/*
 * Defines the shared base for cached messages (read flag, ID and publish time) and the CjInfo
 * record built on it. InfoBase lets each subclass report a kind through Alias and a deleted state
 * through IsDel. CjInfo answers 1 for Alias and treats an empty Nfi as deleted. Description and
 * Category attributes tag the properties with names such as AutoID, AutoKey and Field, and tag the
 * class with Calendar. CjInfo also orders itself by PredictTime through IComparable.
 */
using System;
using System.ComponentModel;


namespace Evraro.Entity
{
    /// <summary>
    /// 缓存信息基类
    /// </summary>
    public class InfoBase
    {
        /// <summary>
        /// 是否已读
        /// </summary>
        public bool isRead { get; set; }

        /// <summary>
        /// 信息ID
        /// </summary>
        [Description("AutoID"), Category("AutoKey")]
        public long ID { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [Description("Time"), Category("Field")]
        public DateTime Time { get; set; }

        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="tiem"></param>
        public void SetTime(string tiem)
        {
            // DateTime.Parse reads the text with the current culture. On text it cannot read it
            // throws FormatException, and Time keeps its old value.
            DateTime temp = DateTime.Parse(tiem);
            // A parsed time more than 30 days ahead of now is moved back one year. For example, if
            // now is 5 January and temp is 28 December of the same year, Now minus temp is about
            // -357 days. That is below -30, so temp becomes 28 December of the previous year.
            if ((DateTime.Now.Subtract(temp)).TotalDays < -30)
            {
                temp = temp.AddYears(-1);
            }
            Time = temp;
        }

        /// <summary>
        /// The backing field starts false, and only the private setter writes it. CjInfo and ZxInfo
        /// override IsDel with their own getters, so this field is not read for them.
        /// </summary>
        private bool isDel = false;
        /// <summary>
        /// 是否被删除
        /// </summary>
        public virtual bool IsDel
        {
            get { return isDel; }
            private set { isDel = value; }
        }

        /// <summary>
        /// The base returns -1, CjInfo returns 1 and ZxInfo returns 0, so the value tells the
        /// subclasses apart.
        /// </summary>
        public virtual int Alias
        {
            get { return -1; }
        }
    }


    /// <summary>
    /// 财经信息
    /// </summary>
    [Category("Calendar")]
    public class CjInfo : InfoBase, IComparable
    {
        /// <summary>
        /// 编辑人
        /// </summary>
        [Description("EditUser"), Category("Field")]
        public string User { get; set; }
        /// <summary>
        /// 执行编号
        /// </summary>
        [Description("newID"), Category("Field")]
        public string newID { get; set; }
        /// <summary>
        /// 预测时间
        /// </summary>
        [Description("PredictTime"), Category("Field")]
        public string PredictTime { get; set; }
        /// <summary>
        /// 偏移量
        /// </summary>
        [Description("State"), Category("Field")]
        public string State { get; set; }
        /// <summary>
        /// 机构
        /// </summary>
        [Description("Site"), Category("Field")]
        public string Site { get; set; }
        /// <summary>
        /// 国家（简写）
        /// </summary>
        [Description("NFI"), Category("Field")]
        public string Nfi { get; set; }
        /// <summary>
        /// 重要性
        /// </summary>
        [Description("Nature"), Category("Field")]
        public string Nature { get; set; }
        /// <summary>
        /// 修正前
        /// </summary>
        [Description("Before"), Category("Field")]
        public string Before { get; set; }
        /// <summary>
        /// 预测值
        /// </summary>
        [Description("Forecast"), Category("Field")]
        public string Forecast { get; set; }
        /// <summary>
        /// 实际值
        /// </summary>
        [Description("Reality"), Category("Field")]
        public string Reality { get; set; }
        /// <summary>
        /// 影响
        /// </summary>
        [Description("Effect"), Category("Field")]
        public string Effect { get; set; }
        /// <summary>
        /// 蓝红不等于
        /// </summary>
        [Description("EffectType"), Category("Field")]
        public int EffectType { get; set; }
        /// <summary>
        /// 数据分类
        /// </summary>
        [Description("Classify"), Category("Field")]
        public string Classify { get; set; }
        /// <summary>
        /// 显示关键数据
        /// </summary>
        [Description("ShowKey"), Category("Field")]
        public bool ShowKey { get; set; }
        /// <summary>
        /// 影响
        /// </summary>
        public string EffectBad { get; set; }
        /// <summary>
        /// 影响
        /// </summary>
        public string EffectGood { get; set; }
        /// <summary>
        /// 影响
        /// </summary>
        public string EffectMid { get; set; }
        /// <summary>
        /// 客户端使用
        /// </summary>
        public bool IsOut { get; set; }

        /// <summary>
        /// Sets the fields used for display and for IsDel to empty strings rather than null. User,
        /// newID, PredictTime, Classify and the three Effect* fields stay null until assigned,
        /// which matters for CompareTo.
        /// </summary>
        public CjInfo()
        {
            State = "";
            Site = "";
            Nfi = "";
            Nature = "";
            Before = "";
            Forecast = "";
            Reality = "";
            Effect = "";
        }

        public override int Alias
        {
            get { return 1; }
        }


        /// <summary>
        /// Overrides only the getter: a null or empty Nfi counts as deleted. Because the
        /// constructor sets Nfi to an empty string, a new CjInfo is deleted until Nfi is given a
        /// value.
        /// </summary>
        public override bool IsDel
        {
            get { return Nfi == null || Nfi.Length == 0; }
        }
        public override string ToString()
        {
            // A leading space is followed by Time in the current culture's format.
            return " " + Time.ToString();
        }

        #region IComparable成员

        public int CompareTo(object obj)
        {
            // Any object that is not a CjInfo, including null, compares as equal (0).
            if (obj is CjInfo)
            {
                CjInfo temp = obj as CjInfo;
                // Orders ascending by the PredictTime strings, using culture-aware string
                // comparison. this.PredictTime must be non-null, because the constructor leaves it
                // unset. The other side may be null, since any string compares greater than null.
                return this.PredictTime.CompareTo(temp.PredictTime);
            }
            else
                return 0;
        }

        #endregion
    }
}
