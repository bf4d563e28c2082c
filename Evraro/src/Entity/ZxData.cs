using System;
using System.Collections.Generic;

using Evraro.Tools.Serialization;

namespace Evraro.Entity
{
    /// <summary>
    /// 资讯数据容器
    /// </summary>
    public class ZxData 
    {
        /// <summary>
        /// 栏目
        /// </summary>
        public string Group { get; private set; }
        /// <summary>
        /// 关注机构
        /// </summary>
        public string Sites { get; private set; }
        /// <summary>
        /// 紧急度
        /// </summary>
        public bool IsStress { get; set; }
        /// <summary>
        /// 数据标签
        /// </summary>
        public int Tag { get; set; }
        /// <summary>
        /// 列表
        /// </summary>
        public List<ZxInfo> ZxInfos { get; set; }

        /// <summary>
        /// Drops only the list reference; it does not implement IDisposable.
        /// </summary>
        public void Dispose()
        {
            ZxInfos = null;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="group"></param>
        /// <param name="sites"></param>
        public ZxData(string group, string sites)
        {
            // ZxInfos starts as an empty list, never null, until Dispose.
            ZxInfos = new List<ZxInfo>();
            Group = group;
            Sites = sites;
        }
    }

    /// <summary>
    /// Its Deserialize builds the ZxData with a ZxInfo for each entry of its list.
    /// </summary>
    class ZxDataConverter : JavaScriptConverter
    {
        /// <summary>
        /// 反序列化 自定义类
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="type"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object Deserialize(IDictionary<string, object> data, Type type, JavaScriptSerializer serializer)
        {
            ZxData zxData = new ZxData((string)data["Group"], (string)data["Sites"]);
            zxData.Tag = (int)data["Tag"];
            zxData.IsStress = (bool)data["IsStress"];
            foreach (IDictionary<string, object> dictionary in (System.Collections.IEnumerable)data["ZxInfos"])
            {
                ZxInfo zxInfo = new ZxInfo();
                // ID is unboxed as int, so it only fits when the parsed value is an int; a long would
                // throw.
                zxInfo.ID = (int)dictionary["ID"];
                zxInfo.Time = (DateTime)dictionary["Time"];
                zxInfo.Title = (string)dictionary["Title"];
                zxInfo.Content = (string)dictionary["Content"];
                zxInfo.Hyperlink = (string)dictionary["Hyperlink"];
                zxInfo.Praise = (int)dictionary["Praise"];
                // newID is not read and stays null.
                zxInfo.IsStress = (bool)dictionary["IsStress"];
                zxInfo.User = (string)dictionary["User"];
                zxData.ZxInfos.Add(zxInfo);
            }
            return zxData;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            Dictionary<string, object> items = new Dictionary<string, object>();
            ZxData vals = obj as ZxData;
            items.Add("Group", vals.Group);
            items.Add("Sites", vals.Sites);
            items.Add("Tag", vals.Tag);
            items.Add("IsStress", vals.IsStress);
            items.Add("ZxInfos", vals.ZxInfos);
            return items;
        }
        /// <summary>
        /// 自定义类型
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return new Type[] { typeof(ZxData) }; }
        }
    }
}
