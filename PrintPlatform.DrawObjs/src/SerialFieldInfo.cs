/*
 * Describes one field for custom serialization: name, type, value, default, an optional converter
 * and optional child fields. ConvertToObject parses JSON text into Type through
 * DataContractJsonSerializerHelper. It keeps the current Value when the text is empty or parsing
 * returns null, and then passes the result through the converter. Only Value can change after
 * construction.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 自定义序列化的字段描述：字段名（与对象的公共属性同名）、类型、当前值和缺省值。
    /// 有子字段时按子字段递归读写；converter把读出的值转成属性需要的类型（如LOGFONT转Font）。
    /// </summary>
    public class SerialFieldInfo
    {
        private readonly Func<object, object> converter;

        public SerialFieldInfo(string name, Type type, object value, object defValue)
            : this(name, type, value, defValue, null, null)
        {
        }

        public SerialFieldInfo(string name, Type type, object value, object defValue,
            Func<object, object> converter, List<SerialFieldInfo> extendFieldInfos)
        {
            Name = name;
            Type = type;
            Value = value;
            DefValue = defValue;
            this.converter = converter;
            ExtendFieldInfos = extendFieldInfos;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public object Value { get; set; }

        public object DefValue { get; private set; }

        public List<SerialFieldInfo> ExtendFieldInfos { get; private set; }

        /// <summary>
        /// 由JSON串还原字段值；空串或无法还原时保留当前值，最后经converter转换
        /// </summary>
        public void ConvertToObject(string text)
        {
            object result = Value;
            if (!string.IsNullOrEmpty(text))
            {
                object parsed = DataContractJsonSerializerHelper.Instance.ConvertToObject(Type, text);
                if (parsed != null)
                {
                    result = parsed;
                }
            }
            // The converter runs even when nothing was parsed, so it may receive the existing
            // Value and must accept it.
            Value = converter != null ? converter(result) : result;
        }
    }
}
