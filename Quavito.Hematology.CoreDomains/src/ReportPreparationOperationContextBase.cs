/*
 * Defines the state carried through one report-preparation operation on a sample. A shared base
 * holds a freshly named CompositeStopWatch, a lock object supplied by the caller, and the sample
 * and history entities. Two derived contexts fix their stopwatch names and take a query time and
 * workday at construction. The order context also collects order, tube order, operation type and
 * query state through setters, then packs part of them into an OrderSampleOperationResult through
 * ToResult. ToString chains through the virtual GetFieldsDebuggingString so that each subclass
 * appends its fields after the base ones. ReportServiceSetting, a cloneable setting with value
 * equality over one string, is defined alongside.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 报告准备中操作上下文基类。封装该操作上下文的可重复使用的成员。
    /// </summary>
    internal class ReportPreparationOperationContextBase
    {
        #region 字段

        protected CompositeStopWatch stopWatch;
        /// <summary>
        /// Kept only by reference and exposed through OperateLock; nothing in these classes locks
        /// on it or creates it.
        /// </summary>
        protected object operateLock;

        protected ISample sample;　//样本费数据库实体 
        protected ISampleHistory history;　//分析数据数据库实体

        #endregion

        #region 构造

        /// <summary>
        /// Each context gets its own new stopwatch under the given name, while the lock object is
        /// shared with whoever passed it in.
        /// </summary>
        internal ReportPreparationOperationContextBase(string stopWatchName, object srcOperateLock)
        {
            this.stopWatch = new CompositeStopWatch(stopWatchName);
            this.operateLock = srcOperateLock;
        }

        #endregion

        #region 属性

        public CompositeStopWatch StopWatch
        {
            get { return stopWatch; }
        }

        public object OperateLock
        {
            get { return operateLock; }
        }

        public ISample Sample { get => sample; set => sample = value; }
        public ISampleHistory History { get => history; set => history = value; }

        #endregion

        #region 调试函数

        /// <summary>
        /// The type name comes from GetType, so a derived instance prints its own class name, e.g.
        /// "OrderSampleOperationContext(sample=..., history=..., queryTime=...)".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}({1})", GetTypeName(), GetFieldsDebuggingString());
        }
        protected string GetTypeName()
        {
            var type = GetType();
            return type.Name;
        }
        /// <summary>
        /// Overrides call this first and append their own fields after it. A null sample or history
        /// formats as empty text rather than throwing.
        /// </summary>
        protected virtual string GetFieldsDebuggingString()
        {
            return string.Format(CultureInfo.CurrentCulture, "sample={0}, history={1}", sample, history);
        }

        #endregion
    }

    /// <summary>
    /// 送检时，报告准备中操作上下文。封装该操作上下文的可重复使用的成员。
    /// </summary>
    internal class OrderSampleOperationContext : ReportPreparationOperationContextBase
    {
        #region 字段
        
        /// <summary>
        /// The MinValue default is never observed, because the only constructor always overwrites
        /// it.
        /// </summary>
        private DateTime queryTime = DateTime.MinValue;    //服务器查询时间
        private WorkDay workday;   //工作日
        private AnalyzerResponse order;
        private ITubeOrder tubeOrder;
        private OrderSampleOperationType operationType;

        private SampleQueryState queryState;
        /// <summary>
        /// Starts false and changes only through the HasRelisFail setter.
        /// </summary>
        private bool hasRelisFail = false;

        #endregion

        #region 构造

        internal OrderSampleOperationContext(object srcOperateLock, DateTime srcQueryTime, WorkDay srcWorkday)
            : base("Order", srcOperateLock)
        {
            this.queryTime = srcQueryTime;
            this.workday = srcWorkday;
        }

        #endregion

        #region 属性

        /// <summary>服务器查询时间</summary>
        public DateTime QueryTime
        {
            get{ return queryTime; }
        }

        /// <summary>工作日</summary>
        public WorkDay WorkDay
        {
            get { return workday; }
        }

        public AnalyzerResponse Order
        {
            get { return order; }
            set { order = value; }
        }

        public ITubeOrder TubeOrder
        {
            get { return tubeOrder; }
            set { tubeOrder = value; }
        }

        public OrderSampleOperationType OperationType
        {
            get { return operationType; }
            set { operationType = value; }
        }

        public SampleQueryState QueryState
        {
            get { return queryState; }
            set { queryState = value; }
        }
        public bool HasRelisFail
        {
            get { return hasRelisFail; }
            set { hasRelisFail = value; }
        }
        #endregion
        /// <summary>
        /// Only the sample, history and operation type are carried over; tube order, query state,
        /// query time and hasRelisFail stay behind in the context. SkipAnalyze is true only when an
        /// order has been set and its IsSkip is true. A null order gives false instead of throwing.
        /// </summary>
        internal OrderSampleOperationResult ToResult()
        {
            return new OrderSampleOperationResult()
            {
                Sample = this.sample,
                History = this.history,
                Type = this.operationType,

                SkipAnalyze = (this.order != null) && this.order.IsSkip
            };
        }

        #region 调试函数

        protected override string GetFieldsDebuggingString()
        {
            // Base fields come first, then this context's own fields, matching the chaining set up
            // in the base class.
            return string.Format(CultureInfo.CurrentCulture, "{0}, queryTime={1}, workday={2}, order={3}, tubeOrder={4}, queryState={5}, hasRelisFail={6}",
                 base.GetFieldsDebuggingString(), queryTime, workday, order, tubeOrder, queryState, hasRelisFail);
        }

        #endregion
    }

    /// <summary>
    /// 送检无效时，报告准备中操作上下文。封装该操作上下文的可重复使用的成员。
    /// </summary>
    internal class OrderInvalidSampleOperationContext : ReportPreparationOperationContextBase
    {
        #region 字段

        private DateTime queryTime = DateTime.MinValue;    //服务器查询时间
        private WorkDay workday;   //工作日

        #endregion

        #region 构造

        /// <summary>
        /// Unlike the order context, this context has no setters of its own beyond Sample and
        /// History, so its query time and workday are fixed once built.
        /// </summary>
        internal OrderInvalidSampleOperationContext(object srcOperateLock, DateTime srcQueryTime, WorkDay srcWorkday)
            : base("OrderInvalid", srcOperateLock)
        {
            this.queryTime = srcQueryTime;
            this.workday = srcWorkday;
        }

        #endregion

        #region 属性

        /// <summary>服务器查询时间</summary>
        public DateTime QueryTime
        {
            get { return queryTime; }
        }

        /// <summary>工作日</summary>
        public WorkDay WorkDay
        {
            get { return workday; }
        }

        #endregion

        #region 调试函数

        protected override string GetFieldsDebuggingString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}, queryTime={1}, workDay={2}",
                base.GetFieldsDebuggingString(), queryTime, workday);
        }

        #endregion
    }
    /// <summary>
    /// 报告服务设置
    /// </summary>
    public class ReportServiceSetting : ICloneable, IEquatable<ReportServiceSetting>
    {
        /// <summary>
        /// 主构造
        /// </summary>
        public ReportServiceSetting()
        {
        }
        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="src">源对象。</param>
        /// <exception cref="System.ArgumentNullException">源对象为null。</exception>
        public ReportServiceSetting(ReportServiceSetting src)
        {
            // The parameter name passed to the exception matches the argument name "src".
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Only one field exists, so copying it makes a complete copy. Because strings are
            // immutable, later changes to either object's property do not affect the other.
            queryLisFailHistoryActorIds = src.queryLisFailHistoryActorIds;
        }
        #region 字段
        private string queryLisFailHistoryActorIds = string.Empty;
        #endregion
        /// <summary>
        /// 查找必要时要查询两次是否上传成功的actorld
        /// </summary>
        public string QueryLisFailHistoryActorIds
        {
            get { return queryLisFailHistoryActorIds; }
            set { queryLisFailHistoryActorIds = value; }
        }
        #region 运算符重载
        /// <summary>
        /// 判断两个对象是否相等。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>这两个对象是否相等。</returns>
        public static bool operator ==(ReportServiceSetting obj1, ReportServiceSetting obj2)
        {
            return ObjectHelper.Equals(obj1,obj2);
        }

        /// <summary>
        /// 判断两个对象是否不相等。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>这两个对象是否不相等。</returns>
        public static bool operator !=(ReportServiceSetting obj1, ReportServiceSetting obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        #region ICloneable成员
        /// <summary>
        /// 克隆。
        /// </summary>
        /// <returns>克隆得到的新对象。</returns>
        public object Clone()
        {
            return new ReportServiceSetting(this);
        }

        #endregion

        #region IEquatable<ReportServiceSetting>成员
        /// <summary>
        /// 判断另一个对象是否等于此对象。
        /// </summary>
        /// <param name="other">另一个对象。</param>
        /// <returns>两个对象是否相等。</returns>
        public bool Equals(ReportServiceSetting other)
        {
            // ReferenceEquals tests for null without going through the overloaded == operator
            // defined above.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The string == operator compares by value with ordinal, case-sensitive rules, so
            // "1,2" and "1, 2" are not equal.
            return (this.queryLisFailHistoryActorIds == other.queryLisFailHistoryActorIds);
        }

        #endregion

        #region override
        /// <summary>
        /// 判断对象是否相等。
        /// </summary>
        /// <param name="obj">是否与此实例相等的对象。</param>
        /// <returns>指定的对象是否等于当前对象。</returns>
        public override bool Equals(object obj)
        {
            // The "as" cast yields null for any object that is not a ReportServiceSetting, and the
            // typed Equals then returns false.
            return this.Equals(obj as ReportServiceSetting);
        }

        /// <summary>
        /// 计算此对象的哈希码。
        /// </summary>
        /// <returns>此对象的哈希码。</returns>
        public override int GetHashCode()
        {
            // The hash is taken from the same single field that Equals compares, so two settings
            // that are equal also produce the same hash code.
            return this.queryLisFailHistoryActorIds.GetHashCode();
        }

        /// <summary>
        /// 得到此类的每个字段的字符串形式。该字符串形式可用作调试和测试。
        /// </summary>
        /// <returns>此类的每个字段的字符串形式。</returns>
        public override string ToString()
        {
            // Output looks like "ReportServiceSetting(queryLisFailHistoryActorIds=...)", with the
            // raw string value inserted unchanged.
            return string.Format(
                CultureInfo.CurrentCulture,
                "ReportServiceSetting(queryLisFailHistoryActorIds={0})",
                queryLisFailHistoryActorIds);
        }
        #endregion
    }
}
