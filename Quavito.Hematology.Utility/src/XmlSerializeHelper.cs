/*
 * Converts objects to and from XML with XmlSerializer, for strings, files and caller-owned
 * streams. Every serialize path goes through SerializeInternal, which picks the serializer from
 * the object's runtime type and writes indented XML in the requested encoding. Every deserialize
 * path ends in XmlSerializer.Deserialize over a reader from CreateSafeReader. Failures are mostly
 * logged and reported as an empty string, false or default(T), though argument checks throw and
 * exception types not caught here propagate.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// XML序列化和反序列化帮助类
    /// </summary>
    public static class XmlSerializeHelper
    {
        /// <summary>
        /// 序列化到字符串
        /// </summary>
        /// <param name="obj">待序列化的对象实例</param>
        /// <param name="encoding">指定序列化使用的编码方案</param>
        /// <returns>序列化成的字符串</returns>
        public static string Serialize(object obj, Encoding encoding)
        {
            // The argument checks throw, while serialization failures come back as an empty
            // string.
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            //声明一个MemoryStream用于写入序列化好的信息
            try
            {
                // The MemoryStream survives the XmlWriter's disposal inside SerializeInternal
                // because XmlWriter.Create leaves the stream open by default, which lets it be
                // rewound and read below.
                using (MemoryStream stream = new MemoryStream())
                {
                    //将对象序列化XML到上面定义的内存中
                    if (!SerializeInternal(stream, obj, encoding))
                    {
                        return string.Empty;
                    }

                    //将内存流重置到起始位置
                    stream.Position = 0;

                    //声明一个StreamReader来对指定内存中的所有序列化好的XML
                    StreamReader sr = new StreamReader(stream, encoding);
                    // The StreamReader uses the same encoding and by default detects and skips a
                    // byte order mark, so a preamble written by the XmlWriter does not appear in
                    // the returned string.
                    return sr.ReadToEnd();
                }
            }
            catch (OutOfMemoryException ex)
            {
                // Only OutOfMemoryException and IOException are turned into an empty string here;
                // other exceptions propagate.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return string.Empty;
            }
            catch (IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 序列化到文件
        /// </summary>
        /// <param name="obj">待序列化的对象实例</param>
        /// <param name="path">序列化后文件的存储路径</param>
        /// <param name="encoding">指定序列化使用的编码方案</param>
        /// <returns>true成功，false失败</returns>
        public static bool SerializeToFile(object obj, string path, Encoding encoding)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            // FileSystemOperator.CreateFile is called with true before the stream opens; if it
            // reports failure, no stream is opened and false is returned.
            if (!FileSystemOperator.CreateFile(path, true))
            {
                return false;
            }

            // FileMode.Create truncates an existing file, and exceptions from opening or writing
            // the FileStream are not caught here.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                return SerializeInternal(fs, obj, encoding);
            }
        }

        /// <summary>
        /// 序列化到打开的文件流
        /// </summary>
        /// <param name="obj">待序列化的对象实例</param>
        /// <param name="fs">打开的文件流</param>
        /// <param name="encoding">指定序列化使用的编码方案</param>
        /// <returns>true成功，false失败</returns>
        public static bool SerializeToStream(object obj, Stream fs, Encoding encoding)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // A stream that exists but is not writable is also reported as ArgumentNullException.
            // The stream is written from its current position and left open for the caller.
            if (fs == null || !fs.CanWrite)
            {
                throw new ArgumentNullException("fs");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            return SerializeInternal(fs, obj, encoding);
        }

        /// <summary>
        /// 反序列化字符串
        /// </summary>
        /// <typeparam name="T">反序列化成的类型</typeparam>
        /// <param name="str">待反序列化的字符串</param>
        /// <param name="encoding">指定反序列化使用的编码方案</param>
        /// <returns>反序列化的结果对象，失败为null</returns>
        public static T Deserialize<T>(string str, Encoding encoding)
        {
            // Unlike the other entry points, a null or empty string or a null encoding returns
            // default(T) instead of throwing; default(T) is null for reference types.
            if (string.IsNullOrEmpty(str))
            {
                //待反序列化的字符串为空
                return default(T);
            }
            if (encoding == null)
            {
                //编码方案指定为空
                return default(T);
            }

            //声明XmlSerializer对象,并根据类型参数指定具体反序列化成的类型
            try
            {
                // The string is turned into bytes with the given encoding and then decoded with
                // that same encoding. A character the encoding cannot represent surfaces as
                // EncoderFallbackException only when the encoding's fallback throws.
                XmlSerializer xmlformat = new XmlSerializer(typeof(T));

                //声明一个用于反序列化的内存流并指定特定编码方式处理
                using (MemoryStream ms = new MemoryStream(encoding.GetBytes(str)))
                {
                    //将指定反序列化的内存流导入一个StreamReader
                    StreamReader sr = new StreamReader(ms, encoding);

                    //进行反序列化操作
                    using (XmlReader reader = CreateSafeReader(sr))
                    {
                        // XmlSerializer reports malformed XML, or a root element that does not
                        // match T, as InvalidOperationException; it is logged and turned into
                        // default(T) below.
                        return (T)xmlformat.Deserialize(reader);
                    }
                }
            }
            catch (EncoderFallbackException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
        }

        /// <summary>
        /// 反序列化文件
        /// </summary>
        /// <typeparam name="T">反序列化成的类型</typeparam>
        /// <param name="path">待反序列化文件路径</param>
        /// <param name="encoding">指定反序列化使用的编码方案</param>
        /// <returns>反序列化的结果对象，失败为null</returns>
        public static T DeserializeFromFile<T>(string path, Encoding encoding)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            try
            {
                // ReadAllText decodes with the given encoding, though a byte order mark in the
                // file takes precedence. An empty file reaches Deserialize's empty-string check
                // and yields default(T).
                string strXml = System.IO.File.ReadAllText(path, encoding);
                return Deserialize<T>(strXml, encoding);
            }
            catch (PathTooLongException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (IOException ex)
            {
                // Missing files and directories arrive as IOException subclasses. These file
                // errors are logged and return default(T), while any other exception type
                // propagates.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
        }

        /// <summary>
        /// 反序列化文件
        /// </summary>
        /// <typeparam name="T">反序列化成的类型</typeparam>
        /// <param name="s">待反序列化的打开好的输入流</param>
        /// <param name="encoding">指定反序列化使用的编码方案</param>
        /// <returns>反序列化的结果对象，失败为null</returns>
        public static T DeserializeFromStream<T>(Stream s, Encoding encoding)
        {
            // As in SerializeToStream, an unreadable stream is reported as ArgumentNullException;
            // reading starts at the stream's current position.
            if (s == null || !s.CanRead)
            {
                throw new ArgumentNullException("s");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            //声明XmlSerializer对象,并根据类型参数指定具体反序列化成的类型
            try
            {
                XmlSerializer xmlformat = new XmlSerializer(typeof(T));

                //将输入流导入一个StreamReader并指定特定编码方式处理
                StreamReader sr = new StreamReader(s, encoding);

                //进行反序列化操作
                using (XmlReader reader = CreateSafeReader(sr))
                {
                    // Disposing the XmlReader leaves the StreamReader and the caller's stream
                    // open, since XmlReader.Create does not close its input by default.
                    return (T)xmlformat.Deserialize(reader);
                }
            }
            catch (EncoderFallbackException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return default(T);
            }
        }

        /// <summary>
        /// 创建不解析外部实体的XmlReader
        /// </summary>
        /// <param name="textReader">输入的文本读取器</param>
        /// <returns>XmlReader实例</returns>
        private static XmlReader CreateSafeReader(TextReader textReader)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DtdProcessing.Ignore skips a DOCTYPE instead of failing on it, and a null
            // XmlResolver stops the reader from fetching any external resource.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            return XmlReader.Create(textReader, readerSettings);
        }

        /// <summary>
        /// 序列化到指定的流对象
        /// </summary>
        /// <param name="stream">指定的流对象</param>
        /// <param name="obj">待序列化的对象实例</param>
        /// <param name="encoding">指定序列化使用的编码方案</param>
        /// <returns>true成功，false失败</returns>
        private static bool SerializeInternal(Stream stream, object obj, Encoding encoding)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            try
            {
                //使用XmlSerializer对象的Serialize
                //方法序列化obj,并指定将产出的XML输入上面创建好的内存流
                XmlSerializer xml = new XmlSerializer(obj.GetType());
                // The serializer is built from obj.GetType(), so the runtime type is written
                // rather than the declared one. The output uses four-space indentation, CRLF line
                // breaks and the given encoding.
                XmlWriterSettings xmlWriterSttings = new XmlWriterSettings();
                xmlWriterSttings.Indent = true;
                xmlWriterSttings.NewLineChars = "\r\n";
                xmlWriterSttings.Encoding = encoding;
                xmlWriterSttings.IndentChars = "    ";
                using (XmlWriter writer = XmlWriter.Create(stream, xmlWriterSttings))
                {
                    // Disposing the writer flushes the XML into the stream but does not close it,
                    // so the caller keeps ownership of the stream.
                    xml.Serialize(writer, obj);
                }

                return true;
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer usually wraps the real cause as the inner exception, so both are
                // logged before false is returned.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ex.InnerException != null)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex.InnerException);
                }
                return false;
            }
        }
    }
}
