using Evraro.Entity;
using Evraro.Tools.Serialization;

namespace Evraro.Tools
{
    /// <summary>
    /// JSON 工具，注册实体的转换器
    /// </summary>
    public class Json
    {
        /// <summary>
        /// 反序列化JSON字符串
        /// </summary>
        public static T JsDeserialize<T>(string json)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.RegisterConverters(new JavaScriptConverter[] { new ZxDataConverter(), new CjDataConverter(), new HqDataConverter(), new StockCollectConverter() });
            return serializer.Deserialize<T>(json);
        }
    }
}
