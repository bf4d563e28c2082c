using System;
using System.Collections.Generic;

namespace Evraro.Tools.Serialization
{
    /// <summary>
    /// 自定义类型转换器，交由框架的 System.Web.Script.Serialization 调用
    /// </summary>
    public abstract class JavaScriptConverter
    {
        public abstract object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer);
        public abstract IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer);
        public abstract IEnumerable<Type> SupportedTypes { get; }
    }

    /// <summary>
    /// JSON 序列化，交由框架的 System.Web.Script.Serialization.JavaScriptSerializer
    /// </summary>
    public class JavaScriptSerializer
    {
        private readonly System.Web.Script.Serialization.JavaScriptSerializer _serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        public void RegisterConverters(IEnumerable<JavaScriptConverter> converters)
        {
            List<System.Web.Script.Serialization.JavaScriptConverter> list = new List<System.Web.Script.Serialization.JavaScriptConverter>();
            foreach (JavaScriptConverter converter in converters) list.Add(new Adapter(converter, this));
            _serializer.RegisterConverters(list);
        }

        public T Deserialize<T>(string input)
        {
            return _serializer.Deserialize<T>(input);
        }

        private class Adapter : System.Web.Script.Serialization.JavaScriptConverter
        {
            private readonly JavaScriptConverter _converter;
            private readonly JavaScriptSerializer _owner;

            public Adapter(JavaScriptConverter converter, JavaScriptSerializer owner)
            {
                _converter = converter;
                _owner = owner;
            }

            public override object Deserialize(IDictionary<string, object> dictionary, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                return _converter.Deserialize(dictionary, type, _owner);
            }

            public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                return _converter.Serialize(obj, _owner);
            }

            public override IEnumerable<Type> SupportedTypes
            {
                get { return _converter.SupportedTypes; }
            }
        }
    }
}
