/*
 * Converts objects to JSON strings with DataContractJsonSerializer and compares the results to
 * detect whether a set of records changed. An array becomes either a dictionary keyed by a named
 * property or a plain list of JSON strings. A snapshot taken before editing and one taken after
 * are then passed to one of the HasChange overloads. The GetListFrom methods reverse the process
 * by deserializing the stored strings back into objects of a given type. Comparison is on exact
 * serialized text, so any member the serializer writes counts toward a change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Reflection;

namespace LabXpertDmuClient
{
    public class CompareHelper
    {
        /// <summary>
        /// 对一个对象进行json序列化
        /// </summary>
        public static string GetJsonStr<T>(T t)
        {
            // Returns null for a null input. The serializer is built from the runtime type rather
            // than from T, so a derived object is written with its own data members.
            string jsonStr = null;
            if (t != null)
            {
                Type type = t.GetType();
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractJsonSerializer ds = new DataContractJsonSerializer(type);
                    ds.WriteObject(ms, t);
                    jsonStr = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            return jsonStr;
        }

        /// <summary>
        /// 对一个对象数据进行json序列化
        /// </summary>
        public static string GetJsonStrFromArray(object[] array)
        {
            string jsonStr = null;
            if (array != null)
            {
                // GetType returns the actual array type, for example Foo[] when a Foo[] is passed
                // as object[], so the elements are written using that element type.
                Type type = array.GetType();
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractJsonSerializer ds = new DataContractJsonSerializer(type);
                    ds.WriteObject(ms, array);
                    jsonStr = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            return jsonStr;
        }

        /// <summary>
        /// 对一个数组,按照一定的有序元素排序,转化成无序的字典
        /// </summary>
        /// <param name="array">需要转化的数组</param>
        /// <param name="filed">用于区分列表是不是相同的关键字段属性名</param>
        public static Dictionary<string, string> GetJsonDicFromArray(object[] array, string filed)
        {
            // A null array yields an empty dictionary, not null.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (array != null)
            {
                Type type = null;
                PropertyInfo info = null;
                DataContractJsonSerializer ds = null;
                foreach (var obj in array)
                {
                    // The type, the key property and the serializer all come from the first
                    // element and are reused for every later element. The method therefore assumes
                    // every element shares the first element's type.
                    if (type == null)
                    {
                        type = obj.GetType();
                    }
                    if (info == null)
                    {
                        info = type.GetProperty(filed);
                    }
                    // When the named property does not exist on the type, every element is skipped
                    // and the result is empty.
                    if (info != null)
                    {
                        object keyObj = info.GetValue(obj, null);
                        if (keyObj != null)
                        {
                            string key = keyObj.ToString();
                            // Elements whose key is null or empty are dropped, and for a repeated
                            // key only the first element is kept. For example, keys "A", "B", "A"
                            // give two entries.
                            if (!string.IsNullOrEmpty(key) && !dic.ContainsKey(key))
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    if (ds == null)
                                    {
                                        ds = new DataContractJsonSerializer(type);
                                    }
                                    ds.WriteObject(ms, obj);
                                    string value = Encoding.UTF8.GetString(ms.ToArray());
                                    dic.Add(key, value);
                                }
                            }
                        }
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 对一个数组,转化成json的list列表
        /// </summary>
        public static List<string> GetJsonListFromArray(object[] array)
        {
            // Unlike the dictionary form, every element is kept, including duplicates, in array
            // order. A null array gives an empty list.
            List<string> list = new List<string>();
            if (array != null)
            {
                Type type = null;
                DataContractJsonSerializer ds = null;
                foreach (var obj in array)
                {
                    if (type == null)
                    {
                        type = obj.GetType();
                    }
                    using (MemoryStream ms = new MemoryStream())
                    {
                        if (ds == null)
                        {
                            ds = new DataContractJsonSerializer(type);
                        }
                        ds.WriteObject(ms, obj);
                        string value = Encoding.UTF8.GetString(ms.ToArray());
                        list.Add(value);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 是否有修改，进行内容比对，条数不一样则认定已被修改
        /// </summary>
        public static bool HasChange(Dictionary<string, string> srcDic, Dictionary<string, string> newDic)
        {
            // A null on either side, or differing counts, counts as a change. Because the counts
            // are equal, finding every source key in newDic is enough to show that the key sets
            // match. The result is then true only if some JSON value differs.
            if (srcDic != null && newDic != null && srcDic.Count == newDic.Count)
            {
                foreach (var key in srcDic.Keys)
                {
                    if ((!newDic.ContainsKey(key)) || (srcDic[key] != newDic[key]))
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否有修改，进行list内容比对，条数不一样则认定已被修改，isOrder参数决定是否对顺序进行比较
        /// </summary>
        public static bool HasChange(List<string> srcList, List<string> newList, bool isOrder = false)
        {
            // This overload uses the same null and count rule as the dictionary overload.
            if (srcList != null && newList != null && srcList.Count == newList.Count)
            {
                if (isOrder)//对有序列表，直接遍历进行比较
                {
                    for (int i = 0; i < srcList.Count; i++)
                    {
                        if (srcList[i] != newList[i])
                        {
                            return true;
                        }
                    }
                }
                else//对无序的列表,转化成字典进行比较
                {
                    // Without order, each list becomes a map from string to occurrence count. So
                    // ["a","b","a"] and ["b","a","a"] both give {a:2, b:1} and compare equal,
                    // while ["a","a","b"] and ["a","b","b"] differ in their counts.
                    Dictionary<string, int> oldDic = GetDicFromList(srcList);
                    Dictionary<string, int> newDic = GetDicFromList(newList);
                    // The number of distinct strings can differ even when the list lengths match,
                    // for example ["a","a"] against ["a","b"].
                    if (oldDic.Count != newDic.Count)
                    {
                        return true;
                    }
                    foreach (var key in oldDic.Keys)
                    {
                        if ((!newDic.ContainsKey(key)) || (oldDic[key] != newDic[key]))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据一个dic创建相应类型的一个列表,列表类型指定为Json对象类型
        /// </summary>
        public static List<T> GetListFromJsonDic<T>(Dictionary<string, string> dic) where T : class
        {
            List<T> list = new List<T>();
            // The dictionary must not be null, and an empty one gives an empty list. Keys are
            // ignored and only values are deserialized. Values that do not come back as T are
            // skipped. Result order follows dictionary enumeration.
            if (dic.Count > 0)
            {

                DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(T));
                foreach (var key in dic.Keys)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Each JSON string is written to a fresh stream and rewound to the start,
                        // because ReadObject reads from the current position.
                        byte[] bytes = Encoding.UTF8.GetBytes(dic[key]);
                        ms.Write(bytes, 0, bytes.Length);
                        ms.Seek(0, SeekOrigin.Begin);
                        T obj = ds.ReadObject(ms) as T;
                        if (obj != null)
                        {
                            list.Add(obj);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 根据json列表创建相应类型的一个列表,列表类型指定为Json对象类型
        /// </summary>
        public static List<T> GetListFromJsonList<T>(List<string> list) where T : class
        {
            List<T> ret = new List<T>();
            // This works like the dictionary version but keeps list order. The list itself must
            // not be null.
            if (list.Count > 0)
            {
                DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(T));
                foreach (var json in list)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(json);
                        ms.Write(bytes, 0, bytes.Length);
                        ms.Seek(0, SeekOrigin.Begin);
                        T obj = ds.ReadObject(ms) as T;
                        if (obj != null)
                        {
                            ret.Add(obj);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 根据列表转为字典
        /// </summary>
        static Dictionary<string, int> GetDicFromList(List<string> list)
        {
            // Builds the occurrence counts used by the unordered comparison.
            Dictionary<string, int> dic = new Dictionary<string, int>();
            foreach (string json in list)
            {
                if (dic.ContainsKey(json))
                {
                    dic[json]++;
                }
                else
                {
                    dic.Add(json, 1);
                }
            }
            return dic;
        }
    }
}
