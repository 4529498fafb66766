/*
 * Event argument classes for sample handling: preparing a sample's history, preparing a sample
 * when results arrive or an analyzer queries, ordering and reordering, invalid orders, and generic
 * sample operations. Values passed to constructors are read-only. Settable properties such as
 * History, Sample, Order, TubeOrder, QueryState, HasRelisFail and IsUpdated let a handler pass
 * results back to the code that raised the event. The classes route == and != through
 * ObjectHelper.Equals and implement typed Equals mostly by reference comparison of their members.
 * Each takes its hash from a single member. Derived classes chain to base.Equals and extend the
 * base text of ToString.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Carries a sample in, and lets a handler hand its history back through the settable History.
    /// </summary>
    public class SampleHistoryPrepareEventArgs : EventArgs, IEquatable<SampleHistoryPrepareEventArgs>
    {
        #region Private Integrant

        private ISample sample = null;

        private ISampleHistory history = null;

        #endregion

        #region Internal Ctor

        /// <summary>
        /// History starts null and stays null unless a handler sets it.
        /// </summary>
        internal SampleHistoryPrepareEventArgs(ISample srcSample)
        {
            sample = srcSample;
        }

        #endregion

        #region Public Properties

        public ISample Sample
        {
            get
            {
                return sample;
            }
        }

        public ISampleHistory History
        {
            get
            {
                return history;
            }
            set
            {
                history = value;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(SampleHistoryPrepareEventArgs obj1, SampleHistoryPrepareEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleHistoryPrepareEventArgs obj1, SampleHistoryPrepareEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleHistoryPrepareEventArgs other)
        {
            // Both members are compared by reference, so two arguments holding equal but distinct
            // history objects are unequal.
            return !object.ReferenceEquals(other, null) &&
                object.ReferenceEquals(sample, other.sample) &&
                object.ReferenceEquals(history, other.history);
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleHistoryPrepareEventArgs);
        }

        public override int GetHashCode()
        {
            // The hash comes from the sample alone, which is fixed at construction, so setting
            // History never changes it.
            return sample == null ? 0 : sample.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SampleHistoryPrepareEventArgs(sample={0}, history={1})", sample, history);
        }

        #endregion
    }

    /// <summary>
    /// Carries the tube and analyzer. Sample starts null and is filled in through its setter,
    /// typically by a handler. Fields are protected so derived classes can assign them.
    /// </summary>
    public class SamplePrepareEventArgs : EventArgs, IEquatable<SamplePrepareEventArgs>
    {
        #region Integrant

        protected ISample sample = null;

        protected ITube tube = null;

        protected IAnalyzer analyzer = null;

        #endregion

        #region Ctor

        internal SamplePrepareEventArgs(ITube srcTube, IAnalyzer srcAnalyzer)
        {
            tube = srcTube;
            analyzer = srcAnalyzer;
        }

        #endregion

        #region Public Properties

        public ISample Sample
        {
            get
            {
                return sample;
            }
            set
            {
                sample = value;
            }
        }

        public ITube Tube
        {
            get
            {
                return tube;
            }
        }

        public IAnalyzer Analyzer
        {
            get
            {
                return analyzer;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(SamplePrepareEventArgs obj1, SamplePrepareEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SamplePrepareEventArgs obj1, SamplePrepareEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SamplePrepareEventArgs other)
        {
            // Checks other for null before reading its fields. Derived Equals methods start with
            // base.Equals(other), so a null argument returns false before their own fields are
            // touched.
            return !object.ReferenceEquals(other, null) &&
                object.ReferenceEquals(sample, other.sample) &&
                object.ReferenceEquals(tube, other.tube) &&
                object.ReferenceEquals(analyzer, other.analyzer);
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SamplePrepareEventArgs);
        }

        public override int GetHashCode()
        {
            // Sample is settable, so the hash of an instance changes once Sample is assigned.
            return sample == null ? 0 : sample.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SamplePrepareEventArgs(sample={0}, tube={1}, analyzer={2})", sample, tube, analyzer);
        }

        #endregion
    }

    /// <summary>
    /// Adds the analyzer results to the tube and analyzer of the base. It overrides neither Equals
    /// nor GetHashCode, so results play no part in equality.
    /// </summary>
    public class ResultArrivingPrepareEventArgs : SamplePrepareEventArgs
    {
        #region Integrant

        private AnalyzerResults results = null;

        #region Ctor

        internal ResultArrivingPrepareEventArgs(AnalyzerResults srcResults, ITube srcTube, IAnalyzer srcAnalyzer)
            : base(srcTube, srcAnalyzer)
        {
            results = srcResults;
            tube = srcTube;
            analyzer = srcAnalyzer;
        }

        #endregion

        #endregion

        #region Public Properties

        public AnalyzerResults Results
        {
            get
            {
                return results;
            }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // Nests the base text, giving for example
            // ResultArrivingPrepareEventArgs(SamplePrepareEventArgs(...), results=...).
            return string.Format(CultureInfo.CurrentCulture, "ResultArrivingPrepareEventArgs({0}, results={1})", base.ToString(), results);
        }

        #endregion
    }

    /// <summary>
    /// Adds the work day, creation time and analyzer query to the tube and analyzer of the base.
    /// </summary>
    public class QueryingSamplePrepareEventArgs : SamplePrepareEventArgs, IEquatable<QueryingSamplePrepareEventArgs>
    {
        #region Integrant

        private WorkDay workday = null;

        private AnalyzerQuery query = null;

        private DateTime createTime = DateTime.MinValue;

        #region Ctor

        internal QueryingSamplePrepareEventArgs(WorkDay srcWorkday, DateTime srcCreateTime, AnalyzerQuery srcQuery, ITube srcTube, IAnalyzer srcAnalyzer)
            : base(srcTube, srcAnalyzer)
        {
            workday = srcWorkday;
            createTime = srcCreateTime;
            query = srcQuery;
        }

        #endregion

        #endregion

        #region Public Properties

        public WorkDay Workday
        {
            get
            {
                return workday;
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return createTime;
            }
        }

        public AnalyzerQuery Query
        {
            get
            {
                return query;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(QueryingSamplePrepareEventArgs obj1, QueryingSamplePrepareEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QueryingSamplePrepareEventArgs obj1, QueryingSamplePrepareEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(QueryingSamplePrepareEventArgs other)
        {
            // WorkDay and AnalyzerQuery are compared with ==, which uses their own operator if
            // they declare one and reference equality otherwise. DateTime == compares ticks only
            // and ignores Kind.
            return base.Equals(other) &&
                this.workday == other.workday &&
                createTime == other.createTime &&
                this.query == other.query;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            // GetHashCode is inherited from the base (sample only); this stays consistent because
            // equal instances must share the same sample reference.
            return Equals(obj as QueryingSamplePrepareEventArgs);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "QueryingSamplePrepareEventArgs({0}, workday={1}, createTime={2}, query={3})", base.ToString(), workday, createTime, query);
        }

        #endregion
    }

    /// <summary>
    /// Common base for order and reorder events. It carries the query, sample, analyzer, tube, LIS
    /// link, user order state and sample history, all fixed at construction. ToString names the
    /// runtime type, and the field list comes from the virtual GetFieldsDebuggingString that
    /// derived classes extend.
    /// </summary>
    public class SampleOrderBaseEventArgs : EventArgs, IEquatable<SampleOrderBaseEventArgs>
    {
        #region Integrant

        protected AnalyzerQuery query = null;

        protected ISample sample = null;

        protected IAnalyzer analyzer = null;

        protected ITube tube = null;

        protected ILis lis = null;

        /// <summary>
        /// Private, unlike the other fields; derived classes read it through OrderUserState.
        /// </summary>
        private IOrderUserState orderUserState = null;

        protected ISampleHistory sampleHistory = null;

        #region Ctor

        internal SampleOrderBaseEventArgs(
            AnalyzerQuery srcQuery,
            ISample srcSample, 
            IAnalyzer srcAnalyzer, 
            ITube srcTube, 
            ILis srcLis, 
            IOrderUserState srcOrderUserState,
            ISampleHistory srcSampleHistory)
        {
            query = srcQuery;
            sample = srcSample;
            analyzer = srcAnalyzer;
            tube = srcTube;
            lis = srcLis;
            orderUserState = srcOrderUserState;
            sampleHistory = srcSampleHistory;
        }

        #endregion

        #endregion

        #region Public Properties

        public AnalyzerQuery Query
        {
            get
            {
                return query;
            }
        }

        public ISample Sample
        {
            get
            {
                return sample;
            }
        }

        public IAnalyzer Analyzer
        {
            get
            {
                return analyzer;
            }
        }

        public ITube Tube
        {
            get
            {
                return tube;
            }
        }

        public ILis Lis
        {
            get
            {
                return lis;
            }
        }

        public IOrderUserState OrderUserState
        {
            get { return orderUserState; }
        }

        public ISampleHistory SampleHistory
        {
            get { return sampleHistory; }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(SampleOrderBaseEventArgs obj1, SampleOrderBaseEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleOrderBaseEventArgs obj1, SampleOrderBaseEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleOrderBaseEventArgs other)
        {
            // The query is compared with ==, the order user state with its own Equals, and the
            // sample, analyzer, tube and LIS by reference. Equals is called on this instance's
            // orderUserState, so comparing needs it to be non-null. sampleHistory does not take
            // part.
            return !object.ReferenceEquals(other, null) &&
                this.query == other.query &&
                orderUserState.Equals(other.orderUserState) &&
                object.ReferenceEquals(this.sample, other.sample) &&
                object.ReferenceEquals(this.analyzer, other.analyzer) &&
                object.ReferenceEquals(this.tube, other.tube) &&
                object.ReferenceEquals(this.lis, other.lis);
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleOrderBaseEventArgs);
        }

        public override int GetHashCode()
        {
            // Derived order and reorder classes reuse this sample-only hash, so their settable
            // fields never affect it.
            return sample == null ? 0 : sample.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}({1})", this.GetTypeName(), this.GetFieldsDebuggingString());
        }

        protected string GetTypeName()
        {
            // GetType gives the runtime type, so SampleOrderEventArgs and SampleReorderEventArgs
            // print their own names without overriding ToString.
            Type type = this.GetType();
            return type.Name;
        }

        protected virtual string GetFieldsDebuggingString()
        {
            // sampleHistory is not included in the debug text.
            return string.Format
            (
                CultureInfo.CurrentCulture,
                "query={0}, sample={1}, analyzer={2}, tube={3}, lis={4}, orderUserState={5}",
                query,
                sample,
                analyzer,
                tube,
                lis,
                orderUserState
            );
        }

        #endregion
    }

    /// <summary>
    /// Adds outputs a handler fills in: the analyzer response order, the tube order and the query
    /// state.
    /// </summary>
    public class SampleOrderEventArgs : SampleOrderBaseEventArgs, IEquatable<SampleOrderEventArgs>
    {
        #region Integrant

        private AnalyzerResponse order = null;

        private ITubeOrder tubeOrder = null;

        private SampleQueryState queryState;

        #region Ctor

        internal SampleOrderEventArgs(
            AnalyzerQuery srcQuery,
            ISample srcSample, 
            IAnalyzer srcAnalyzer, 
            ITube srcTube, 
            ILis srcLis, 
            IOrderUserState srcOrderUserState,
            ISampleHistory srcSampleHistory)
            : base(srcQuery, srcSample, srcAnalyzer, srcTube, srcLis, srcOrderUserState, srcSampleHistory)
        {
        }

        #endregion

        #endregion

        #region Public Properties

        public AnalyzerResponse Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        public ITubeOrder TubeOrder
        {
            get
            {
                return tubeOrder;
            }
            set
            {
                tubeOrder = value;
            }
        }

        public SampleQueryState QueryState
        {
            get
            {
                return queryState;
            }
            set
            {
                queryState = value;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(SampleOrderEventArgs obj1, SampleOrderEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleOrderEventArgs obj1, SampleOrderEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleOrderEventArgs other)
        {
            // Base equality first, then the order with ==, the tube order by reference and the
            // query state with ==.
            return base.Equals(other) &&
                order == other.order &&
                object.ReferenceEquals(this.tubeOrder, other.tubeOrder) &&
                this.queryState == other.queryState;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleOrderEventArgs);
        }

        public override int GetHashCode()
        {
            // Kept as the base hash (sample only), so setting Order, TubeOrder or QueryState does
            // not change it.
            return base.GetHashCode();
        }

        #endregion

        #region Protected Methods

        protected override string GetFieldsDebuggingString()
        {
            // Appends this class's outputs after the base field list, inside the TypeName(...)
            // wrapper from ToString.
            return string.Format
            (
                CultureInfo.CurrentCulture,
                "{0}, order={1}, tubeOrder={2}, queryState={3}",
                base.GetFieldsDebuggingString(),
                order,
                tubeOrder,
                queryState
            );
        }

        #endregion
    }

    /// <summary>
    /// Reorder variant of the order event. A handler reports through HasRelisFail, IsUpdated and
    /// TubeOrder.
    /// </summary>
    public class SampleReorderEventArgs : SampleOrderBaseEventArgs, IEquatable<SampleReorderEventArgs>
    {
        #region Integrant

        /// <summary>
        /// False until a handler sets it.
        /// </summary>
        private bool hasRelisFail = false;

        /// <summary>
        /// whether sample and tube is modified 
        /// </summary>
        private bool isUpdated = false;

        /// <summary>
        /// Null until a handler supplies a tube order.
        /// </summary>
        private ITubeOrder tubeOrder = null;

        #region Ctor

        internal SampleReorderEventArgs(
            AnalyzerQuery srcQuery,
            ISample srcSample, 
            IAnalyzer srcAnalyzer, 
            ITube srcTube, 
            ILis srcLis, 
            IOrderUserState srcOrderUserState,
            ISampleHistory srcSampleHistory)
            : base(srcQuery, srcSample, srcAnalyzer, srcTube, srcLis, srcOrderUserState, srcSampleHistory)
        {
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// If it has RELIS_FAIL
        /// </summary>
        public bool HasRelisFail
        {
            get
            {
                return hasRelisFail;
            }
            set
            {
                hasRelisFail = value;
            }
        }

        /// <summary>
        /// whether sample and tube is modified 
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                return isUpdated;
            }
            set
            {
                isUpdated = value;
            }
        }

        public ITubeOrder TubeOrder
        {
            get
            {
                return tubeOrder;
            }
            set
            {
                tubeOrder = value;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(SampleReorderEventArgs obj1, SampleReorderEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleReorderEventArgs obj1, SampleReorderEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleReorderEventArgs other)
        {
            // Base equality first, then both flags by value and the tube order by reference.
            return base.Equals(other) &&
                hasRelisFail == other.hasRelisFail &&
                isUpdated == other.isUpdated &&
                object.ReferenceEquals(tubeOrder, other.tubeOrder);
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleReorderEventArgs);
        }

        public override int GetHashCode()
        {
            // Base hash only, so the handler-set flags and tube order do not change it.
            return base.GetHashCode();
        }

        #endregion

        #region Protected Methods

        protected override string GetFieldsDebuggingString()
        {
            // HasRelisFail goes through its property and isUpdated through its field; both return
            // the stored value.
            return string.Format
            (
                CultureInfo.CurrentCulture,
                "{0}, hasRelisFail={1}, isUpdated={2}, tubeOrder={3}",
                base.GetFieldsDebuggingString(),
                HasRelisFail,
                isUpdated,
                tubeOrder
            );
        }

        #endregion
    }

    /// <summary>
    /// Describes an order query that could not be served. The query time, work day and query are
    /// fixed at construction, and a handler may attach a sample afterwards.
    /// </summary>
    public class InvalidSampleOrderEventArgs : EventArgs, IEquatable<InvalidSampleOrderEventArgs>
    {
        #region Integrant

        private DateTime queryTime = DateTime.MinValue;

        private WorkDay workday = null;

        private AnalyzerQuery query = null;

        private ISample sample = null;

        #region Ctor

        internal InvalidSampleOrderEventArgs(
            DateTime srcQueryTime, 
            WorkDay srcWorkday, 
            AnalyzerQuery srcQuery)
        {
            queryTime = srcQueryTime;
            workday = srcWorkday;
            query = srcQuery;
        }

        #endregion

        #endregion

        #region Public Properties

        public DateTime QueryTime
        {
            get
            {
                return queryTime;
            }
        }

        public WorkDay WorkDay
        {
            get
            {
                return workday;
            }
        }

        public AnalyzerQuery Query
        {
            get
            {
                return query;
            }
        }

        public ISample Sample
        {
            get
            {
                return sample;
            }
            set
            {
                sample = value;
            }
        }

        #endregion

        #region Equal Methods

        public static bool operator ==(InvalidSampleOrderEventArgs obj1, InvalidSampleOrderEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(InvalidSampleOrderEventArgs obj1, InvalidSampleOrderEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(InvalidSampleOrderEventArgs other)
        {
            // Every member is compared with ==. For the ISample interface this is reference
            // comparison, because operators are not looked up on interface types. For DateTime it
            // compares ticks.
            return !object.ReferenceEquals(other, null) &&
                this.queryTime == other.queryTime &&
                this.workday == other.workday &&
                this.query == other.query &&
                this.sample == other.sample;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as InvalidSampleOrderEventArgs);
        }

        public override int GetHashCode()
        {
            // The hash comes from the query, which is fixed at construction, so assigning Sample
            // later does not change it.
            return query == null ? 0 : (query.GetHashCode());
        }

        public override string ToString()
        {
            // Prints the four values in parentheses with no type name.
            return string.Format(CultureInfo.CurrentCulture, "({0}, {1}, {2}, {3})", queryTime, workday, query, sample);
        }

        #endregion
    }

    /// <summary>
    /// General argument for an operation on one sample; its constructor is public, unlike most
    /// others here.
    /// </summary>
    public class SampleOperateEventArgs : EventArgs
    {
        #region Public Properties
        /// <summary>
        /// 要操作的sample
        /// </summary>
        public ISample Sample { get; set; }
        #endregion
        #region Ctor
        public SampleOperateEventArgs(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            // The null check covers construction only; the public setter stores whatever it is
            // given.
            this.Sample = sample;
        }
        #endregion
        #region Equal methods

        public static bool operator ==(SampleOperateEventArgs obj1, SampleOperateEventArgs obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleOperateEventArgs obj1, SampleOperateEventArgs obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(SampleOperateEventArgs other)
        {
            // Sample is typed as ISample, so == here compares references.
            return !object.ReferenceEquals(other, null) && this.Sample == other.Sample;
        }
        #endregion

        #region Public methods

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleOperateEventArgs);
        }

        public override int GetHashCode()
        {
            // Null is checked again here because the setter can assign null after construction.
            return this.Sample == null ? 0 : (this.Sample.GetHashCode());
        }
        #endregion
    }
}
