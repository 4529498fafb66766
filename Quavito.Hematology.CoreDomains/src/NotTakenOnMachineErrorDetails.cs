/*
 * Holds details for an error where a sample was not taken onto the machine: sample state per
 * report type, the query state, the remaining test items text and a test count. Instances are
 * created only inside this assembly and expose their values through getters, though the dictionary
 * is shared by reference. Equality compares all four values, and the hash uses the test count
 * alone.
 */
namespace Quavito.Hematology.CoreDomains
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

    using CommonTypes = Quavito.Hematology.CommonTypes;
    using Utility = Quavito.Hematology.Utility;

    /// <summary>
    /// <remarks>
    /// 本类代表了样本未能上机的错误的详细信息。
    /// </remarks>
    /// </summary>
    public class NotTakenOnMachineErrorDetails : IEquatable<NotTakenOnMachineErrorDetails>
    {
        /// <summary>
        /// The constructor replaces this initializer with its argument, stored without copying, so
        /// the caller's later changes show up here and in equality.
        /// </summary>
        private Dictionary<CommonTypes.ReportType, CommonTypes.SampleState> reportStates = new Dictionary<CommonTypes.ReportType, CommonTypes.SampleState>();
        private CommonTypes.SampleQueryState queryState;
        private string remainTestItems = string.Empty;
        private int testCount;

        /// <summary>
        /// Internal, so only code in this assembly builds these details; all four values are stored
        /// as given, without checks.
        /// </summary>
        internal NotTakenOnMachineErrorDetails(Dictionary<CommonTypes.ReportType, CommonTypes.SampleState> srcReportStates, CommonTypes.SampleQueryState srcQueryState, string srcRemainTestItems, int srcTestCount)
        {
            this.reportStates = srcReportStates;
            this.queryState = srcQueryState;
            this.remainTestItems = srcRemainTestItems;
            this.testCount = srcTestCount;
        }

        public Dictionary<CommonTypes.ReportType, CommonTypes.SampleState> ReportStates
        {
            get { return this.reportStates; }
        }

        public CommonTypes.SampleQueryState QueryState
        {
            get { return this.queryState; }
        }

        public string RemainTestItems
        {
            get { return this.remainTestItems; }
        }

        public int TestCount
        {
            get { return this.testCount; }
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
        public static bool operator ==(NotTakenOnMachineErrorDetails obj1, NotTakenOnMachineErrorDetails obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region 实现操作符“不等于号”
        /// <summary>
        /// 实现操作符“不等于号”。
        /// </summary>
        public static bool operator !=(NotTakenOnMachineErrorDetails obj1, NotTakenOnMachineErrorDetails obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region 实现IEquatable<T>
        #region Equals
        /// <summary>
        /// 判断本类的实例本身是否与参数对应的目标相同。
        /// </summary>
        /// <param name="other"><see cref="NotTakenOnMachineErrorDetails"/>的对象，为空引用时返回false，不会引发异常。</param>
        /// <returns>返回与参数对应的目标是否相同，空引用认为不等。</returns>
        public bool Equals(NotTakenOnMachineErrorDetails other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The dictionaries go through CollectionAdditory.DictionaryEquals; remainTestItems
            // uses string ==, which compares contents ordinally rather than references.
            return Utility.CollectionAdditory.DictionaryEquals(this.reportStates, other.reportStates)
                && this.queryState == other.queryState
                && this.remainTestItems == other.remainTestItems
                && this.testCount == other.testCount;
        }
        #endregion
        #endregion

        #region 实现Object
        #region Equals
        /// <summary>
        /// 判断指定的对象与本类的实例本身是否相同。
        /// </summary>
        /// <param name="obj">需要比较的对象。</param>
        public override bool Equals(object obj)
        {
            // An object of another type, or null, becomes null through the as cast and compares
            // unequal.
            return this.Equals(obj as NotTakenOnMachineErrorDetails);
        }//Equals(object)
        #endregion

        #region 重写Object.GetHashCode
        /// <summary>
        /// 取得该类的实例的散列码。
        /// </summary>
        public override int GetHashCode()
        {
            // Equal instances always share testCount, so this agrees with Equals; instances
            // differing only in other fields collide.
            return this.testCount;
        }
        #endregion

        #region 重写Object.ToString
        /// <summary>
        /// 取得描述该类的实例的序列化字符串。
        /// </summary>
        public override string ToString()
        {
            const string format = "(reportStates={0}, queryState={1}, remainTestItems={2}, testCount={3})";
            // Each dictionary entry prints through KeyValuePair's ToString as [key, value], joined
            // by +, so two entries read [k1, v1]+[k2, v2]; an empty dictionary gives an empty
            // part.
            return string.Format(CultureInfo.CurrentCulture, format, string.Join("+", this.reportStates.ToArray()), this.queryState, this.remainTestItems, this.testCount);
        }//ToString()
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
