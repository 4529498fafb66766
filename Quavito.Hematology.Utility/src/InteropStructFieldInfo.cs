/*
 * Describes one field of a marshaled structure by name, unmanaged size and byte offset. GetField
 * builds it from a structure type and a FieldInfo through Marshal.SizeOf and Marshal.OffsetOf. The
 * size has no public accessor and shows only in ToString. Invalid input gives null instead of an
 * exception.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Interop Struct字段信息
    /// datetime: 2013-07-16
    /// 1、仅用作比较，无其他用途，不能转换相关数值
    /// 2、仅用于固定内存大小的数据结构
    /// </summary>
    public class InteropStructFieldInfo
    {
        /// <summary>
        /// 初始化小结构
        /// </summary>
        /// <param name="srcName">字段名</param>
        /// <param name="srcSize">字段大小</param>
        /// <param name="srcOffset">字段偏移量</param>

        internal InteropStructFieldInfo(string srcName, int srcSize, IntPtr srcOffset)
        {
            // Values are stored as given; the internal constructor performs no checks, leaving
            // validation to GetField.
            this.name = srcName;
            this.size = srcSize;
            this.offset = srcOffset;
        }

        /// <summary>
        /// 字段名
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// 字段偏移量
        /// </summary>
        public IntPtr Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        /// <summary>
        /// 根据类型和字段信息生成InteropStructFieldInfo实例
        /// </summary>
        /// <param name="type">结构类型</param>
        /// <param name="field">字段信息</param>
        /// <returns></returns>
        public static InteropStructFieldInfo GetField(Type type, FieldInfo field)
        {
            if (type == null || field == null)
            {
                return null;
            }

            try
            {
                string tName = field.Name;
                // This is the marshaled size of the field's type, which can differ from its
                // managed size; an int field gives 4.
                int tSize = Marshal.SizeOf(field.FieldType);
                // The offset is looked up by name in type, so the FieldInfo may come from another
                // type as long as type has a field of that name.
                IntPtr tOffset = Marshal.OffsetOf(type, tName);
                return new InteropStructFieldInfo(tName, tSize, tOffset);
            }
            catch (ArgumentNullException)//type不是结构类型
            {
                // The ArgumentNullException clause must come before the ArgumentException one
                // because it derives from it; both turn a failure into null, while other
                // exceptions still propagate.
                return null;
            }
            catch (ArgumentException)//field不属于type
            {
                return null;
            }
        }

        /// <summary>
        /// 获取对象字符串
        /// </summary>
        /// <returns>对象字符串</returns>
        public override string ToString()
        {
            // Prints name(size) at offset, e.g. "Count(4) at 8".
            return string.Format(CultureInfo.CurrentCulture, "{0}({1}) at {2}", this.name, this.size, this.offset);
        }

        /// <summary>
        /// 字段大小
        /// </summary>
        private int size;
        /// <summary>
        /// 字段偏移量
        /// </summary>
        private IntPtr offset;
        /// <summary>
        /// 字段名
        /// </summary>
        private string name = string.Empty;
    }
}
