/*
 * Records a column's name, position and CLR type as a value that does not follow later changes to
 * the DataColumn. A snapshot is built directly or from a DataColumn through the internal
 * ToSnapshot. Equality compares all three parts, and the == and != operators go through
 * ObjectHelper.Equals. Hashing uses the name only, so equal snapshots always hash alike. Ordinal
 * is the one settable property.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 一个DataColumn的快照类型，主要是防止应用程序对这些属性进行修改
    /// http://msdn.microsoft.com/zh-cn/library/system.data.datacolumn(v=VS.80).aspx
    /// </summary>
    public class DataColumnSnapshot : IEquatable<DataColumnSnapshot>
    {
        /// <summary>
        /// 构造一个DataColumn快照对象
        /// </summary>
        /// <param name="srcColumnName">列名，不可以为null或者empty</param>
        /// <param name="srcOrdinal">列的下标，从0开始</param>
        /// <param name="srcDataType">列的数据类型，不能为null</param>
        public DataColumnSnapshot(string srcColumnName, int srcOrdinal, Type srcDataType)
        {
            // Empty names are rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(srcColumnName))
            {
                throw new ArgumentNullException("srcColumnName");
            }

            if (srcDataType == null)
            {
                throw new ArgumentNullException("srcDataType");
            }

            this.columnName = srcColumnName;
            // The ordinal is not range-checked; negative values are stored as given.
            this.ordinal = srcOrdinal;
            this.dataType = srcDataType;
        }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName
        {
            get { return this.columnName; }
        }

        /// <summary>
        /// 索引顺序
        /// </summary>
        public int Ordinal
        {
            get { return this.ordinal; }
            // Changing Ordinal changes Equals results but not GetHashCode, so a snapshot stored as
            // a hash key keeps its bucket, though a lookup with the old ordinal no longer matches
            // it.
            set { this.ordinal = value; }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public Type DataType
        {
            get { return this.dataType; }
        }

        /// <summary>
        /// 内部转换函数
        /// </summary>
        /// <param name="column">要转换dataColumn对象</param>
        /// <param name="ordinal">索引顺序</param>
        /// <returns>转换对象</returns>
        internal static DataColumnSnapshot ToSnapshot(DataColumn column, int ordinal)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            // The ordinal comes from the caller, not the column, so the snapshot may record a
            // position other than the column's index in its table.
            return new DataColumnSnapshot(column.ColumnName, ordinal, column.DataType);
        }

        /// <summary>
        /// 两个对象之间的相等比较
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>True相等，否则False不相等</returns>
        public static bool operator ==(DataColumnSnapshot obj1, DataColumnSnapshot obj2)
        {
            // Null handling for the operators is left to ObjectHelper.Equals; the typed Equals
            // itself returns false for a null argument.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 两个对象之间的不相等比较
        /// </summary>
        /// <param name="obj1">比较对象1</param>
        /// <param name="obj2">比较对象2</param>
        /// <returns>True不相等，否则False相等</returns>
        public static bool operator !=(DataColumnSnapshot obj1, DataColumnSnapshot obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<DataColumnSnapshot> members
        /// <summary>
        /// 判断给定的对象是否为等值对象类型
        /// </summary>
        /// <param name="other">等值对象类型</param>
        /// <returns>True相等，否则False不相等</returns>
        public bool Equals(DataColumnSnapshot other)
        {
            // Names are compared with string ==, which is ordinal and case-sensitive, and types by
            // reference; e.g. "Id" and "ID" at the same ordinal and type are unequal.
            bool isEquals = !object.ReferenceEquals(other, null)
                && this.columnName == other.columnName
                && this.ordinal == other.ordinal
                && this.dataType == other.dataType;
            return isEquals;
        }
        #endregion

        /// <summary>
        /// 重载处理对象是否相等
        /// </summary>
        /// <param name="obj">比较对象</param>
        /// <returns>相等，否则不相等</returns>
        public override bool Equals(object obj)
        {
            // A null or non-snapshot object becomes null through as, which the typed Equals treats
            // as unequal.
            return this.Equals(obj as DataColumnSnapshot);
        }

        /// <summary>
        /// 重载处理计算对象的HashCode值
        /// </summary>
        /// <returns>int类型的对象HashCode值</returns>
        public override int GetHashCode()
        {
            //如果两个对象相等，其返回的哈希代码也必须相等，这里只使用列名计算哈希值
            int tHashCodeValue = this.columnName.GetHashCode();
            return tHashCodeValue;
        }

        /// <summary>
        /// 返回对象的字符串表示形式
        /// </summary>
        /// <returns>对象的字符串表示</returns>
        public override string ToString()
        {
            // Produces (name, ordinal, type), e.g. (Age, 2, System.Int32).
            return string.Format(CultureInfo.CurrentCulture, "({0}, {1}, {2})", this.columnName, this.ordinal, this.dataType);
        }

        private Type dataType;
        private string columnName = string.Empty;
        private int ordinal = -1;
    }
}
