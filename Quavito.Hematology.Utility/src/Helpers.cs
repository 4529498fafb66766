/*
 * Small building blocks for native interop: a mutable two-value pair, static conversions between
 * unmanaged memory, strings, byte arrays and marshalled structures, and a reflection dump of a
 * structure's marshalled size and field offsets. Most of the string and byte helpers turn a zero
 * pointer, null text or a non-positive length into an empty or default result instead of failing.
 * The three that encode or decode through an Encoding catch exceptions and rethrow only those that
 * ExceptionHelper.IsCritialException marks critical. GetVariableLengthBuffer chains
 * GetVariableLengthBytes into an UnmanagedMemoryHandle.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;

namespace Quavito.Hematology.Utility
{
    public class Pair<TFirst, TSecond> : IEquatable<Pair<TFirst, TSecond>>
    {
        public Pair(TFirst pairFirst, TSecond pairSecond)
        {
            this.first = pairFirst;
            this.second = pairSecond;
        }

        public TFirst First
        {
            get { return this.first; }
            set { this.first = value; }
        }

        public TSecond Second
        {
            get { return this.second; }
            set { this.second = value; }
        }

        /// <summary>
        /// A null other gives false. Both members are compared through ObjectHelper.Equals.
        /// </summary>
        public bool Equals(Pair<TFirst, TSecond> other)
        {
            return !ReferenceEquals(other, null)
                   && ObjectHelper.Equals(this.first, other.first)
                   && ObjectHelper.Equals(this.second, other.second);
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Pair<TFirst, TSecond>);
        }

        /// <summary>
        /// The hash comes from First alone, or 0 when First is null, so pairs that differ only in
        /// Second share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (!ReferenceEquals(this.first, null))
            {
                return this.first.GetHashCode();
            }

            return 0;
        }

        TFirst first = default(TFirst);
        TSecond second = default(TSecond);
    }
    
    public class InteropHelper
    {
        private InteropHelper()
        {
        }
        
        /// <summary>
        /// Length counts UTF-16 characters, and the result is cut at the first NUL. For example, a
        /// buffer holding "AB\0\0" read with length 4 gives "AB".
        /// </summary>
        public static string GetUniStringTrimingNullEnd(IntPtr ptr, int length)
        {
            if (ptr == IntPtr.Zero || length <= 0)
            {
                return string.Empty;
            }

            string stringValue = Marshal.PtrToStringUni(ptr, length);
            int i = stringValue.IndexOf('\0');
            return i < 0 ? stringValue : stringValue.Substring(0, i);
        }
        
        /// <summary>
        /// Same as the Unicode version, but the length counts single-byte ANSI characters.
        /// </summary>
        public static string GetAnsiStringTrimingNullEnd(IntPtr ptr, int length)
        {
            if (ptr == IntPtr.Zero || length <= 0)
            {
                return string.Empty;
            }
            
            string stringValue = Marshal.PtrToStringAnsi(ptr, length);
            int i = stringValue.IndexOf('\0');
            return i < 0 ? stringValue : stringValue.Substring(0, i);
        }

        /// <summary>
        /// Only trailing NULs are removed here, unlike the pointer readers, which cut at the first
        /// NUL. "A\0B\0\0" becomes "A\0B". Null bytes decode as an empty string.
        /// </summary>
        public static string GetStringTrimingNullChars(Encoding encoding, byte[] bytes)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            try
            {
                bytes = bytes == null ? new byte[0] : bytes;
                string asciiString = encoding.GetString(bytes);
                asciiString = asciiString.TrimEnd('\0');
                return asciiString;
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the encoded text followed by two zero bytes: "AB" in ASCII gives 41 42 00 00.
        /// For null input or a non-critical failure, the same defaultRet array is returned.
        /// </summary>
        public static byte[] GetVariableLengthBytes(Encoding encoding, string text, byte[] defaultRet) 
        {
            if (encoding == null || text == null)
            {
                return defaultRet;
            }
            
            try
            {
                byte[] textAsciiBytes = encoding.GetBytes(text);
                int ret1Length = textAsciiBytes.Length + 2;
                byte[] ret1 = new byte[ret1Length];
                Array.Copy(textAsciiBytes, ret1, textAsciiBytes.Length);
                return ret1;
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                
                return defaultRet;
            }
        }
        
        /// <summary>
        /// Pads with zeros or truncates to exactly byteArrayLength bytes. "ABCDE" in ASCII with
        /// length 3 gives the bytes for "ABC"; with length 8 it gives five bytes and three zeros.
        /// Truncation counts bytes, so with a multibyte encoding it can split a character.
        /// </summary>
        public static byte[] GetBytes(Encoding encoding, string text, int byteArrayLength)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            if (byteArrayLength < 0)
            {
                throw new ArgumentOutOfRangeException("byteArrayLength");
            }
            
            try
            {
                text = text == null ? string.Empty : text;
                byte[] bytes = encoding.GetBytes(text);
                byte[] ret = new byte[byteArrayLength];
                int copyLen = Math.Min(byteArrayLength, bytes.Length);
                Array.Copy(bytes, ret, copyLen);
                return ret;
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return new byte[byteArrayLength];
            }
        }

        public static T PtrToStructure<T>(IntPtr ptr)
        {
            return (T) Marshal.PtrToStructure(ptr, typeof (T));
        }
        
        /// <summary>
        /// Reads count structures laid end to end at Marshal.SizeOf spacing. With a size of 12,
        /// item 2 is read at ptrStart + 24. A count of zero or less gives an empty list.
        /// </summary>
        public static List<T> PtrToStructures<T>(IntPtr ptrStart, int count)
        {
            var type = typeof (T);
            int structSize = Marshal.SizeOf(type);
            var structList = new List<T>();
            for (int i = 0; i < count; i++)
            {
                IntPtr ptr = ptrStart + i * structSize;
                T structObj = (T) Marshal.PtrToStructure(ptr, type);
                structList.Add(structObj);
            }

            return structList;
        }
        
        /// <summary>
        /// Truncates to bufLength, or pads with default(T). A null value yields an array of
        /// defaults.
        /// </summary>
        public static T[] GetFixedLengthBuffer<T>(T[] value, int bufLength)
        {
            value = value == null ? new T[0] : value;
            T[] array = new T[bufLength];
            int arrayLength = value.Length;
            int copyLength = Math.Min(arrayLength, bufLength);
            Array.Copy(value, array, copyLength);
            return array;
        }

        public static UnmanagedMemoryHandle GetVariableLengthBuffer(Encoding encoding, string text)
        {
            if (encoding == null || text == null)
            {
                return null;
            }
            
            byte[] portMessage;
            {
                // These four zero bytes are the result used when encoding fails in a non-critical
                // way.
                byte[] defaultValue = new byte[4];
                portMessage = InteropHelper.GetVariableLengthBytes(encoding, text, defaultValue);
            }
            if (portMessage != null)
            {
                return new UnmanagedMemoryHandle(portMessage);
            }

            return null;
        }
        
        /// <summary>
        /// A zero pointer or non-positive length gives null when defaultNull is set, and an empty
        /// array otherwise. Any other input copies exactly length bytes.
        /// </summary>
        public static byte[] GetBytes(IntPtr ptr, int length, bool defaultNull)
        {
            if (ptr == IntPtr.Zero || length <= 0)
            {
                if (!defaultNull)
                {
                    return new byte[0];
                }

                return null;
            }

            var bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            return bytes;
        }
    }

    public class InteropStructLayout
    {
        public Type Type 
        { 
            get { return this.type; } 
        }
        
        public int Size 
        {
            get { return this.size; }
        }
        
        public List<InteropStructFieldInfo> Fields
        {
            get { return this.fields; }
        }

        public static InteropStructLayout Dump<T>()
        {
            var type = typeof(T);
            return Dump(type);
        }

        /// <summary>
        /// Returns null when Marshal.SizeOf rejects the type. Public and non-public instance fields
        /// are examined, and any field that GetField cannot measure is left out of Fields.
        /// </summary>
        public static InteropStructLayout Dump(Type type)
        {
            try
            {
                int size = Marshal.SizeOf(type);
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                var fieldinfos = type.GetFields(flags);
                var fields = (from f in fieldinfos
                              select GetField(type, f)
                                  into fdata
                                  where fdata != null
                                  select fdata).ToList();
                var layout = new InteropStructLayout { type = type, size = size, fields = fields };
                return layout;
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Field size is Marshal.SizeOf of the field's own type, which throws ArgumentException for
        /// types such as string. Such fields return null and drop out of the dump.
        /// </summary>
        private static InteropStructFieldInfo GetField(Type type, System.Reflection.FieldInfo info)
        {
            if (type == null || info == null)
            {
                return null;
            }

            try
            {
                string name = info.Name;
                int size = Marshal.SizeOf(info.FieldType);
                IntPtr offset = Marshal.OffsetOf(type, name);
                var field = new InteropStructFieldInfo(name, size, offset);
                return field;
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        
        Type type;
        int size;
        List<InteropStructFieldInfo> fields = new List<InteropStructFieldInfo>();
    }
}
