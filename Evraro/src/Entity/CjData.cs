/*
 * Holds a typed, dated list of CjInfo records and converts it to and from the dictionary form used
 * by Evraro.Tools.Serialization. Serialize writes Type, Date and CjInfos under their property
 * names. Deserialize reads them back under the same keys and rebuilds every list entry field by
 * field, so its key strings must match the CjInfo property names.
 */
using System;
using System.Collections.Generic;


namespace Evraro.Entity
{
    /// <summary>
    /// 财经数据容器
    /// </summary>
    public class CjData
    {
        /// <summary>
        /// 类型补充说明
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// 财经列表
        /// </summary>
        public List<CjInfo> CjInfos { get; set; }
        /// <summary>
        /// Only drops the list reference. Type and Date are kept, and any later read of CjInfos
        /// gets null.
        /// </summary>
        public void Dispose()
        {
            CjInfos = null;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="t"></param>
        /// <param name="date"></param>
        public CjData(string t, string date)
        {
            Type = t;
            Date = date;
            // The constructor always creates an empty list, so Deserialize can call Add on CjInfos
            // without a null check.
            CjInfos = new List<CjInfo>();
        }
    }


    /// <summary>
    /// Its Deserialize builds the CjData with a CjInfo for each entry of its list.
    /// </summary>
    class CjDataConverter : Evraro.Tools.Serialization.JavaScriptConverter
    {
        /// <summary>
        /// 反序列化 自定义类
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="type"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object Deserialize(IDictionary<string, object> data, Type type, Evraro.Tools.Serialization.JavaScriptSerializer serializer)
        {
            // Type and Date are read with direct casts. A missing key throws KeyNotFoundException,
            // and a non-string value throws InvalidCastException, which ends the whole conversion.
            CjData cjData = new CjData((string)data["Type"], (string)data["Date"]);
            // Each entry of CjInfos must itself be a string-keyed dictionary, or the foreach cast
            // throws.
            foreach (IDictionary<string, object> dictionary in (System.Collections.IEnumerable)data["CjInfos"])
            {
                CjInfo cjInfo = new CjInfo();
                // A boxed number can only be unboxed to its exact type, so a direct (long) cast
                // would throw if the value arrived as an int. Going through text avoids that: a
                // boxed 42 becomes "42" and then 42L.
                cjInfo.ID = long.Parse(dictionary["ID"].ToString());//必须再次转换
                cjInfo.PredictTime = (string)dictionary["PredictTime"];
                cjInfo.State = (string)dictionary["State"];
                cjInfo.Site = (string)dictionary["Site"];
                cjInfo.Nfi = (string)dictionary["Nfi"];
                cjInfo.Nature = (string)dictionary["Nature"];
                cjInfo.Before = (string)dictionary["Before"];
                cjInfo.Forecast = (string)dictionary["Forecast"];
                cjInfo.Reality = (string)dictionary["Reality"];
                cjInfo.Effect = (string)dictionary["Effect"];
                cjInfo.EffectBad = (string)dictionary["EffectBad"];
                cjInfo.EffectGood = (string)dictionary["EffectGood"];
                cjInfo.EffectMid = (string)dictionary["EffectMid"];
                // These unboxing casts need exactly a DateTime, an int and a bool. Time,
                // EffectType and ShowKey get no text-parsing fallback like ID does.
                cjInfo.Time = (DateTime)dictionary["Time"];
                cjInfo.User = (string)dictionary["User"];
                cjInfo.newID = (string)dictionary["newID"];
                cjInfo.EffectType = (int)dictionary["EffectType"];
                cjInfo.Classify = (string)dictionary["Classify"];
                cjInfo.ShowKey = (bool)dictionary["ShowKey"];
                cjData.CjInfos.Add(cjInfo);
            }
            return cjData;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override IDictionary<string, object> Serialize(object obj, Evraro.Tools.Serialization.JavaScriptSerializer serializer)
        {
            Dictionary<string, object> items = new Dictionary<string, object>();
            // obj is expected to be a CjData, the only type listed in SupportedTypes. Any other
            // object makes vals null, and the first Add throws.
            CjData vals = obj as CjData;
            items.Add("Type", vals.Type);
            items.Add("Date", vals.Date);
            // The list is added as it is. The serializer parameter is not used in this method.
            items.Add("CjInfos", vals.CjInfos);
            return items;
        }
        /// <summary>
        /// 自定义类型
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return new Type[] { typeof(CjData) }; }
        }

    }
}
