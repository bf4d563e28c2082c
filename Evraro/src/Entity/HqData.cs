/*
 * Groups DetalData quotes under a Jys value and converts the group to and from the dictionary form
 * of Evraro.Tools.Serialization. Serialize writes Jys and the list as they are. Deserialize reads
 * them back and rebuilds each DetalData from its Code, its QuoteTime and an optional DetalList.
 */
using System;
using System.Collections.Generic;

using Evraro.Tools.Serialization;

namespace Evraro.Entity
{
    public class HqData
    {
        public string Jys { get; private set; }
        public List<DetalData> DetalDataList { get; set; }

        public HqData(string jys)
        {
            Jys = jys;
            // Starts with an empty list, so the converter can add to it directly.
            DetalDataList = new List<DetalData>();
        }
    }

    class HqDataConverter : JavaScriptConverter
    {
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="type"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            HqData value = new HqData((string)dictionary["Jys"]);
            object details;
            // DetalDataList is optional. If the key is missing, its value is null, or the value is
            // not exactly an ArrayList, the result keeps its empty list instead of failing.
            if (dictionary.TryGetValue("DetalDataList", out details))
            {
                if (details != null && details.GetType() == typeof(System.Collections.ArrayList))
                {
                    System.Collections.ArrayList items = (System.Collections.ArrayList)details;
                    // Each item must be exactly a Dictionary<string, object>. Code and QuoteTime
                    // must be present as a string and a DateTime, or the casts throw.
                    foreach (Dictionary<string, object> detail in items)
                    {
                        DetalData val = new DetalData((string)detail["Code"], (DateTime)detail["QuoteTime"]);
                        object ss;
                        // A missing or null DetalList leaves the new DetalData's DetalList null,
                        // because its constructor does not create one.
                        if (detail.TryGetValue("DetalList", out ss))
                        {
                            if (ss != null)
                            {
                                val.DetalList = (Dictionary<String, Object>)ss;
                            }
                        }
                        value.DetalDataList.Add(val);
                    }
                }
            }
            return value;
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
            // An obj that is not an HqData leaves val null, and the first Add throws.
            HqData val = obj as HqData;
            items.Add("Jys", val.Jys);
            items.Add("DetalDataList", val.DetalDataList);
            return items;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return new Type[] { typeof(HqData) }; }
        }
    }
}
