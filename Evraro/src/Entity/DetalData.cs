using System;
using System.Collections.Generic;

namespace Evraro.Entity
{
    /// <summary>
    /// 详细行情
    /// </summary>
    public class DetalData 
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; private set; }
        /// <summary>
        /// 报价时间
        /// </summary>
        public DateTime QuoteTime { get; internal set; }
        /// <summary>
        /// 详细行情信息内容
        /// </summary>
        public Dictionary<String, Object> DetalList { get; set; }

        /// <summary>
        /// DetalList stays null until set.
        /// </summary>
        public DetalData(string code, DateTime time)
        {
            Code = code;
            QuoteTime = time;
        }
    }
}
