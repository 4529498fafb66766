/*
 * Represents an error as an immutable pair of an ErrorCode and an arbitrary details object, with
 * value equality so results can be compared and logged. Equality checks the code first, then the
 * details by reference or by the details object's own Equals. The hash code uses only the code,
 * which keeps it consistent with that equality.
 */
namespace Quavito.Hematology.CoreDomains
{
	using System;
	using System.Globalization;

    using Utility = Quavito.Hematology.Utility;

    /// <summary>
    /// <remarks>
    /// 本结构代表了一个错误的信息。
    /// </remarks>
    /// </summary>
    public struct ErrorInfo : IEquatable<ErrorInfo>
    {
        /// <summary>
        /// Both fields are set only by the constructor; a default-constructed struct has null
        /// details and default(ErrorCode) as its code.
        /// </summary>
        private ErrorCode code;
        private object details;

        /// <summary>
        /// 构造一个错误信息的实例。
        /// </summary>
        /// <param name="srcCode"><see cref="ErrorInfo.Code"/>。</param>
        /// <param name="srcDetails"><see cref="ErrorInfo.Details"/>。</param>
        public ErrorInfo(ErrorCode srcCode, object srcDetails)
        {
            this.code = srcCode;
            this.details = srcDetails;
        }

        /// <summary>
        /// 取得错误代码编码<see cref="ErrorCode.Ok"/>对应的<see cref="ErrorInfo"/>。
        /// </summary>
        public static ErrorInfo Ok
        {
            get
            {
                // A new value is built on each access; any two such values compare equal because
                // both have null details.
                return new ErrorInfo(ErrorCode.Ok, null);
            }
        }

        /// <summary>
        /// 取得错误代码编码<see cref="ErrorCode.InvalidOperation"/>对应的<see cref="ErrorInfo"/>。
        /// </summary>
        public static ErrorInfo InvalidOperation
        {
            get
            {
                return new ErrorInfo(ErrorCode.InvalidOperation, null);
            }
        }

        /// <summary>
        /// 取得错误的代码编码。
        /// </summary>
        public ErrorCode Code
        {
            get { return this.code; }
        }

        /// <summary>
        /// 取得错误的详细信息。
        /// </summary>
        public object Details
        {
            get { return this.details; }
        }

        #region Equals
        #region 实现相等比较
        #region 实现操作符“双等号”
        /// <summary>
        /// 实现操作符“双等号”。
        /// </summary>
        /// <remarks>
        /// <para>如果设计缺陷在于执行“实例1 == 实例2”时将出现无限递归。请通过“实例1.Equals(实例2)”代替“实例1 == 实例2”。</para>
        /// <para>本操作符执行“两个不同的引用（包括空引用）同时为空引用”时返回true，执行“仅其中一个为空引用”时返回false，
        /// 其它情况下自动调用非OperatorOverloading方法的虚方法<see cref="Object.Equals(Object)"/>。
        /// <seealso cref="ObjectHelper.Equals{T}(T, T)"/>/></para>
        /// </remarks>
        public static bool operator ==(ErrorInfo obj1, ErrorInfo obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region 实现操作符“不等于号”
        /// <summary>
        /// 实现操作符“不等于号”。
        /// </summary>
        public static bool operator !=(ErrorInfo obj1, ErrorInfo obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region 实现IEquatable<T>
        #region Equals
        /// <summary>
        /// 判断本结构的实例本身是否与参数对应的目标相同。
        /// </summary>
        /// <param name="other"><see cref="ErrorInfo"/>的对象。</param>
        /// <returns>返回与参数对应的目标是否相同。</returns>
        public bool Equals(ErrorInfo other)
        {
            if (this.code != other.code)
            {
                return false;
            }

            //本object.ReferenceEquals检查的目的是过滤this.details和other.details同时为空引用及完全相同引用的情况。
            if (object.ReferenceEquals(this.details, other.details))
            {
                return true;
            }

            // Reached only when the details references differ. If either side is null the result
            // is false; otherwise the details type decides, e.g. two separate string instances
            // with the same text compare equal.
            return (this.details != null)
                && (other.details != null)
                && this.details.Equals(other.details);
        }
        #endregion
        #endregion

        #region 实现Object
        #region Equals
        /// <summary>
        /// 判断指定的对象与本结构的实例本身是否相同。
        /// </summary>
        /// <param name="obj">需要比较的对象。当它不是本类的类型时将调用基类的比较，基类的比较有可能导致比较失败。</param>
        public override bool Equals(object obj)
        {
            // A boxed ErrorInfo goes to the typed comparison. Anything else, including null, falls
            // through to ValueType.Equals, which returns false for null or for an object of
            // another type.
            if (obj is ErrorInfo) 
            {
                return this.Equals((ErrorInfo)obj);
            }

            return base.Equals(obj);
        }//Equals(object)
        #endregion

        #region 重写Object.GetHashCode
        /// <summary>
        /// 取得该结构的实例的散列码。
        /// </summary>
        public override int GetHashCode()
        {
            // Instances that differ only in details share a hash, which is allowed because Equals
            // then tells them apart.
            return (int)this.code;
        }
        #endregion

        #region 重写Object.ToString
        /// <summary>
        /// 取得描述该结构的实例的序列化字符串。
        /// </summary>
        public override string ToString()
        {
            const string format = "ErrorInfo(code={0}, details={1})";
            // Details are formatted with their own ToString under the current culture, and null
            // details appear as empty text.
            return string.Format(CultureInfo.CurrentCulture, format, this.code, this.details);
        }//ToString()
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
