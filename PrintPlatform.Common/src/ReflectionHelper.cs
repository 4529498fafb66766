/*
 * Uses reflection to map the values of a type's static fields to attributes attached to those
 * fields. The private helper pairs each static field declared on the type, public or not, with
 * each matching attribute. The public method then reads each field's current value and uses it as
 * the dictionary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 反射帮助类
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// 读取静态字段及其属性
        /// </summary>
        /// <typeparam name="TKey">静态字段类型</typeparam>
        /// <typeparam name="TAttribute">属性</typeparam>
        /// <param name="type">类型</param>
        /// <returns>静态字段集及其属性的映射表</returns>
        public static Dictionary<TKey, TAttribute> ReadStaticAttributes<TKey,TAttribute>(Type type) where TAttribute : Attribute
        {
            var attributes = ReadStaticFieldAttributes<TAttribute>(type);
            Dictionary<TKey, TAttribute> keyAttributes = new Dictionary<TKey, TAttribute>();
            foreach (var kv in attributes)
            {
                // GetValue(null) works because the field is static. The cast throws if the value
                // is not a TKey. Add throws if two fields hold the same value, or if one field
                // carries the attribute more than once.
                keyAttributes.Add((TKey)kv.Key.GetValue(null), kv.Value);
            }
            return keyAttributes;
        }

        /// <summary>
        /// 读取静态字段及其属性
        /// </summary>
        /// <typeparam name="TAttribute">属性类型</typeparam>
        /// <param name="type">类型</param>
        /// <returns>静态字段集及其属性列表</returns>
        private static List<KeyValuePair<FieldInfo, TAttribute>> ReadStaticFieldAttributes<TAttribute>(Type type) where TAttribute : Attribute
        {
            if (type == null)
                throw new ArgumentNullException("type");

            var fieldAttributes = new List<KeyValuePair<FieldInfo, TAttribute>>();
            // Constants are static fields too, so const members are included. Without
            // FlattenHierarchy, fields inherited from base types are not returned.
            var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField);
            foreach (var field in fields)
            {
                // Passing false ignores inherited attribute declarations. Filtering by
                // typeof(TAttribute) also matches subclasses of the attribute, so the as-cast
                // always succeeds.
                var attrs = field.GetCustomAttributes(typeof(TAttribute), false).Select(o => o as TAttribute);
                foreach (var attr in attrs)
                {
                    fieldAttributes.Add(new KeyValuePair<FieldInfo, TAttribute>(field, attr));
                }
            }
            return fieldAttributes;
        }
    }
}
