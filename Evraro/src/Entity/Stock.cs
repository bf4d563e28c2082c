/*
 * Keeps Stock entries in a dictionary keyed by string and converts that collection to and from the
 * dictionary form of Evraro.Tools.Serialization. Each Stock carries an index, a main flag, a
 * decimals count and a free-form DetailList. Deserialize rebuilds the entries one by one under
 * their original keys.
 */
using System;
using System.Collections.Generic;

using Evraro.Tools.Serialization;

namespace Evraro.Entity
{
    public class StockCollect
    {
        public Dictionary<string, Stock> StockList { get; private set; }

        public StockCollect()
        {
            StockList = new Dictionary<string, Stock>();
        }
    }

    public class Stock
    {
        public int Index { get; private set; }
        public bool IsMain { get; set; }
        public int Decimals { get; private set; }
        public Dictionary<string, object> DetailList { get; set; }


        /// <summary>
        /// Chains to Stock(int) first, so DetailList exists before Name and Jys are written into
        /// it. Index is then set a second time to the same value.
        /// </summary>
        public Stock(int index, string name, string jys, int decimals)
            : this(index)
        {
            //内部初始化
            DetailList["Name"] = name;
            DetailList["Jys"] = jys;
            Index = index;
            Decimals = decimals;
        }

        public Stock(int index)
        {
            // Creating the dictionary here lets both constructors, and any caller, write detail
            // entries without a null check.
            DetailList = new Dictionary<string, object>();
            Index = index;
        }
    }

    class StockCollectConverter : JavaScriptConverter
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
            StockCollect value = new StockCollect();
            object details;
            // A missing or null StockList leaves an empty collection.
            if (dictionary.TryGetValue("StockList", out details))
            {
                if (details != null)
                {
                    // The StockList value must be exactly a Dictionary<string, object>. Each entry
                    // value must be a string-keyed dictionary holding an int Index, an int
                    // Decimals and a bool IsMain.
                    foreach (KeyValuePair<string, object> detail in (Dictionary<string, object>)details)
                    {
                        IDictionary<string, object> dict = (IDictionary<string, object>)detail.Value;
                        // Name and Jys come in as placeholders; Decimals is read back.
                        Stock val = new Stock((int)dict["Index"], "", "", (int)dict["Decimals"]);
                        val.IsMain = (bool)dict["IsMain"];
                        object ss;
                        if (dict.TryGetValue("DetailList", out ss))
                        {
                            // When DetailList is present, its value replaces the dictionary the
                            // constructor built, which drops the empty Name and Jys entries. A
                            // null value here leaves DetailList null.
                            val.DetailList = (Dictionary<string, object>)ss;
                        }
                        // Each Stock is stored under the same key it had in the incoming
                        // dictionary.
                        value.StockList[detail.Key] = val;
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
            StockCollect value = obj as StockCollect;
            // Only the StockList dictionary is written, under the same key that Deserialize looks
            // for.
            items.Add("StockList", value.StockList);
            return items;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return new Type[] { typeof(StockCollect) }; }
        }
    }
}
