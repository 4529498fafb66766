/*
 * Reads and writes objects of type T as UTF-8 XML files or streams through XmlSerializeHelper,
 * running every call under one lock. The lock object is a static field of a generic class, so each
 * type argument T gets its own lock. Calls for different T are therefore not serialized against
 * each other.
 */
using System.IO;
using System.Text;
namespace Quavito.Hematology.Utility
{
    public class ObjectSerializer<T> : IObjectSerializer<T> where T : class
    {
        /// <summary>
        /// 默认编码方式
        /// </summary>
        private static readonly Encoding DefaultCoding = Encoding.UTF8;

        /// <summary>
        /// 指定文件读取写入 同步锁
        /// </summary>
        private static object synobj = new object();

        /// <summary>
        /// 序列化对象 
        /// </summary>
        /// <param name="obj">序列化对象</param>
        /// <param name="fullPath">路径</param>
        /// <returns></returns>
        public bool Write(T obj, string fullPath)
        {
            lock (synobj)
            {
                return XmlSerializeHelper.SerializeToFile(obj, fullPath, DefaultCoding);
            }
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="fullPath">指定文件</param>
        /// <returns></returns>
        public T Read(string fullPath)
        {
            lock (synobj)
            {
                // A missing file gives null instead of an exception. The check runs inside the
                // lock, so a Write from this class for the same T cannot happen between the check
                // and the read.
                if (!File.Exists(fullPath))
                {
                    return null;
                }
                return XmlSerializeHelper.DeserializeFromFile<T>(fullPath, DefaultCoding);
            }
        }

        /// <summary>
        /// 序列化对象 
        /// </summary>
        /// <param name="obj">序列化对象</param>
        /// <param name="s">流</param>
        /// <returns></returns>
        public bool Write(T obj, Stream s)
        {
            lock (synobj)
            {
                return XmlSerializeHelper.SerializeToStream(obj, s, DefaultCoding);
            }
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="s">指定文件</param>
        /// <returns></returns>
        public T Read(Stream s)
        {
            lock (synobj)
            {
                // A null or unreadable stream gives null.
                if (s == null || (!s.CanRead))
                {
                    return null;
                }
                return XmlSerializeHelper.DeserializeFromStream<T>(s, DefaultCoding);
            }
        }

    }
}
