/*
 * Defines the data passed with consistency-sample events and the internal contexts carried while
 * an order or result for a consistency sample is handled. The prepare arguments carry a tube and
 * analyzer fixed at construction, plus a settable group and sample. The two derived kinds add
 * either the arriving results or the query with its creation time. Equality on the prepare and
 * order arguments compares their members mostly by reference, and their hash codes come from the
 * sample alone, so equal instances hash alike.
 */
namespace Quavito.Hematology.CoreDomains
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

    using Quavito.Hematology.CommonTypes;
    using Utility = Quavito.Hematology.Utility;

    /// <summary>
    /// Collects the state of one order operation on a consistency sample and turns it into an
    /// OrderConsistencySampleOperationResult. The lock object and query time are fixed at
    /// construction; the rest is set afterwards.
    /// </summary>
    internal class OrderConsistencySampleOperationContext
    {
        IConsistencySample consistencySample;
        IConsistencyGroup consistencyGroup;
        /// <summary>
        /// Only stored and handed back through OperateLock; this class never locks on it itself.
        /// </summary>
        protected Object operateLock;
        AnalyzerResponse order;
        OrderSampleOperationType operationType;
        DateTime queryTime = DateTime.MinValue;
        
        internal OrderConsistencySampleOperationContext(Object srcOperateLock, DateTime srcQueryTime)
        {
            this.operateLock = srcOperateLock;
            this.queryTime = srcQueryTime;
        }
        
        public Object OperateLock
        {
            get { return this.operateLock; }
        }

        public DateTime QueryTime
        {
            get { return this.queryTime; }
        }

        public IConsistencySample ConsistencySample
        {
            get
            { return this.consistencySample; }
            set
            { this.consistencySample = value; }
        }

        public IConsistencyGroup ConsistencyGroup
        {
            get
            { return this.consistencyGroup; }
            set
            { this.consistencyGroup = value; }
        }

        public AnalyzerResponse Order
        {
            get
            { return this.order; }
            set
            { this.order = value; }
        }

        public OrderSampleOperationType OperationType
        {
            get
            { return this.operationType; }
            set
            { this.operationType = value; }

        }

        internal OrderConsistencySampleOperationResult ToResult()
        {
            // A null order yields a result marked SkipAnalyze with an empty analyze mode;
            // otherwise the mode is read from the order's AnalyzeInfo.
            return new OrderConsistencySampleOperationResult()
            {
                ConsistencySample = this.consistencySample,
                Type = this.operationType,
                SkipAnalyze = this.order == null,
                AnalyzeMode = this.order == null ? string.Empty : this.order.AnalyzeInfo.AnalyseMode
            };
        }

        /// <summary>
        /// Lists sample, group, query time and order under the current culture; the operation type
        /// is not shown.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "consistencySample={0}, consistencyGroup={1}, queryTime={2}, order={3}",
                this.consistencySample,
                this.consistencyGroup,
                this.queryTime,
                this.order);
        }
    }

    /// <summary>
    /// Pairs a group and a consistency sample with the lock object supplied at construction; like
    /// the order context, it only stores the lock and never takes it.
    /// </summary>
    internal class ConsistencyResultOperationContext
    {
        IConsistencyGroup group;
        IConsistencySample consistencySample;
        protected Object operateLock;

        internal ConsistencyResultOperationContext(Object srcOperateLock)
        {
            this.operateLock = srcOperateLock;
        }

        public Object OperateLock
        {
            get { return this.operateLock; }
        }

        public IConsistencyGroup Group
        {
            get
            { return this.group; }
            set
            { this.group = value; }
        }

        public IConsistencySample ConsistencySample
        {
            get
            { return this.consistencySample; }
            set
            { this.consistencySample = value; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "consistencySample={0}, group={1}",
                this.consistencySample,
                this.group);
        }
    }

    /// <summary>
    /// Tube and analyzer are fixed at construction and are read-only; group and sample have public
    /// setters and start as null.
    /// </summary>
    public class ConsistencySamplePrepareEventArgs : EventArgs, IEquatable<ConsistencySamplePrepareEventArgs>
    {
        protected IConsistencyGroup consistencyGroup;
        protected IConsistencySample consistencySample;
        protected ITube tube;
        protected IAnalyzer analyzer;

        /// <summary>
        /// Internal, so only this assembly creates these arguments; the derived kinds pass tube and
        /// analyzer through here.
        /// </summary>
        internal ConsistencySamplePrepareEventArgs(ITube srcTube, IAnalyzer srcAnalyzer)
        {
            this.tube = srcTube;
            this.analyzer = srcAnalyzer;
        }

        public IConsistencyGroup ConsistencyGroup
        {
            get
            { return this.consistencyGroup; }
            set
            { this.consistencyGroup = value; }
        }

        public IConsistencySample ConsistencySample
        {
            get
            { return this.consistencySample; }
            set
            { this.consistencySample = value; }
        }

        public ITube Tube
        {
            get { return this.tube; }
        }

        public IAnalyzer Analyzer
        {
            get { return this.analyzer; }
        }

        #region Equals

        public static bool operator==(ConsistencySamplePrepareEventArgs obj1, ConsistencySamplePrepareEventArgs obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator!=(ConsistencySamplePrepareEventArgs obj1, ConsistencySamplePrepareEventArgs obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<SamplePrepareEventArgs> 成员

        /// <summary>
        /// Two instances are equal only when all four members are the same references or both null;
        /// a null other gives false.
        /// </summary>
        public bool Equals(ConsistencySamplePrepareEventArgs other)
        {
            return !object.ReferenceEquals(other, null)
                && object.ReferenceEquals(this.consistencyGroup, other.consistencyGroup)
                && object.ReferenceEquals(this.consistencySample, other.consistencySample)
                && object.ReferenceEquals(this.tube, other.tube)
                && object.ReferenceEquals(this.analyzer, other.analyzer);
        }

        #endregion

        public override bool Equals(object obj)
        {
            // An object of any other type, or null, becomes null through the as cast and so
            // compares unequal.
            return this.Equals(obj as ConsistencySamplePrepareEventArgs);
        }

        /// <summary>
        /// Uses only the sample, which equal instances share, so the hash agrees with Equals.
        /// Because the sample can be set later, changing it while the instance sits in a hashed
        /// collection breaks lookups.
        /// </summary>
        public override int GetHashCode()
        {
            IConsistencySample obj = this.consistencySample;
            if (obj != null)
            {
                return obj.GetHashCode();
            }
            return 0;
        }
        #endregion

        public override string ToString()
        {
            const string format = "SamplePrepareEventArgs(consistencyGroup={0}, consistencySample={1}, tube={2}, analyzer={3})";
            return string.Format(CultureInfo.CurrentCulture, format, this.consistencyGroup, this.consistencySample, this.tube, this.analyzer);
        }
    }

    /// <summary>
    /// Adds the arriving AnalyzerResults to the prepare arguments; the results are fixed at
    /// construction.
    /// </summary>
    public class ConsistencyResultArrivingPrepareEventArgs : ConsistencySamplePrepareEventArgs, IEquatable<ConsistencyResultArrivingPrepareEventArgs>
    {
        AnalyzerResults results;
        
        internal ConsistencyResultArrivingPrepareEventArgs(AnalyzerResults srcResults,ITube srcTube, IAnalyzer srcAnalyzer)
            : base(srcTube, srcAnalyzer)
        {
            this.results = srcResults;
            this.tube = srcTube;
            this.analyzer = srcAnalyzer;
        }
      
        public AnalyzerResults Results
        {
            get
            {
                return this.results;
            }
        }

        #region Equals
        public static bool operator ==(ConsistencyResultArrivingPrepareEventArgs obj1, ConsistencyResultArrivingPrepareEventArgs obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ConsistencyResultArrivingPrepareEventArgs obj1, ConsistencyResultArrivingPrepareEventArgs obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(ConsistencyResultArrivingPrepareEventArgs other)
        {
            // The base comparison returns false for a null other before results is read. Results
            // are then compared with the == operator of AnalyzerResults.
            return base.Equals(other)
                   && (this.results == other.results);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencyResultArrivingPrepareEventArgs);
        }

        public override int GetHashCode()
        {
            // Results are left out of the hash; equal instances still hash alike because they
            // share the sample.
            return base.GetHashCode();
        }
        #endregion


        public override string ToString()
        {
            const string format = "ConsistencyResultArrivingPrepareEventArgs({0}, results={1})";
            // Wraps the base text, so the output nests the SamplePrepareEventArgs(...) form
            // inside.
            return string.Format(CultureInfo.CurrentCulture, format, base.ToString(), this.results);
        }
    }

    /// <summary>
    /// Adds the query being answered and the time the arguments were created; both are fixed at
    /// construction.
    /// </summary>
    public class QueryingConsistencySamplePrepareEventArgs : ConsistencySamplePrepareEventArgs, IEquatable<QueryingConsistencySamplePrepareEventArgs>
    {
        AnalyzerQuery query;
        DateTime createTime = DateTime.MinValue;

        internal QueryingConsistencySamplePrepareEventArgs(DateTime srcCreateTime, AnalyzerQuery srcQuery ,ITube srcTube, IAnalyzer srcAnalyzer)
            : base(srcTube, srcAnalyzer)
        {
            this.createTime = srcCreateTime;
            this.query = srcQuery;
        }

        public DateTime CreateTime
        {
            get
            {
                return this.createTime;
            }
        }

        public AnalyzerQuery Query
        {
            get
            {
                return this.query;
            }
        }

        #region Equals

        public bool Equals(QueryingConsistencySamplePrepareEventArgs other)
        {
            // A null other is rejected by the base comparison first. The creation times must match
            // to the tick, and the queries are compared with the == operator of AnalyzerQuery.
            return  base.Equals(other)
                    && this.createTime == other.createTime
                    && this.query == other.query;        
        }

        public override bool Equals(object obj)
        {
                return this.Equals(obj as QueryingConsistencySamplePrepareEventArgs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
    
    /// <summary>
    /// Carries a query, the consistency sample and tube it concerns, and a settable Order for the
    /// response.
    /// </summary>
    public class ConsistencySampleOrderEventArgs : EventArgs, IEquatable<ConsistencySampleOrderEventArgs>
    {
        AnalyzerQuery query;
    	IConsistencySample sample;
    	ITube tube;
		AnalyzerResponse order;

        /// <summary>
        /// Order starts as null until it is set.
        /// </summary>
        internal ConsistencySampleOrderEventArgs(AnalyzerQuery srcQuery,IConsistencySample srcSample, ITube srcTube)
        {
            this.query = srcQuery;
            this.sample = srcSample;
            this.tube = srcTube;
        }

        public AnalyzerQuery Query
        {
            get { return this.query; }
        }

        public IConsistencySample Sample
        {
            get { return this.sample; }
        }

        public ITube Tube
        {
            get { return this.tube; }
        }

        /// <summary>
        /// The only settable member; it is not part of Equals or GetHashCode, so setting it never
        /// changes equality or the hash.
        /// </summary>
        public AnalyzerResponse Order
        {
            get { return this.order; }
            set { this.order = value; }
        }

        #region Equals
        public static bool operator ==(ConsistencySampleOrderEventArgs obj1, ConsistencySampleOrderEventArgs obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ConsistencySampleOrderEventArgs obj1, ConsistencySampleOrderEventArgs obj2)
        {
            return !Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<ConsistencySampleOrderEventArgs> 成员

        public bool Equals(ConsistencySampleOrderEventArgs other)
        {
            // The query uses the == operator of AnalyzerQuery, while sample and tube must be the
            // same references.
            return !object.ReferenceEquals(other, null)
                && (this.query == other.query)
                && (object.ReferenceEquals(this.sample, other.sample))
                && (object.ReferenceEquals(this.tube, other.tube));
        }

        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConsistencySampleOrderEventArgs);
        }

        public override int GetHashCode()
        {
            IConsistencySample obj = this.sample;
            if (obj != null)
            {
                return obj.GetHashCode();
            }
            return 0;
        }
        #endregion

        public override string ToString()
        {
            const string format = "ConsistencySampleOrderEventArgs(query={0}, sample={1}, tube={2})";
            return string.Format(CultureInfo.CurrentCulture, format, this.query, this.sample, this.tube);
        }
    }

	/// <summary>
	/// Reports that samples related to a consistency group changed; all three values are checked
	/// once in the constructor and are read-only afterwards.
	/// </summary>
	public class GroupRelatedSampleEventArgs : EventArgs
	{
        private List<Quavito.Hematology.CommonTypes.ConsistencyGroupRelatedSample> samples;
        private IConsistencyGroup group;

        private GroupRelatedSampleChangedType changedType;

        public GroupRelatedSampleEventArgs(IConsistencyGroup srcGroup, List<Quavito.Hematology.CommonTypes.ConsistencyGroupRelatedSample> srcSamples, GroupRelatedSampleChangedType type)
        {
            // Each failed check throws before any field is set, so no partly filled instance is
            // returned.
            if (srcGroup == null)
            {
                throw new ArgumentNullException("srcGroup");
            }

            if (srcSamples == null)
            {
                throw new ArgumentNullException("srcSamples");
            }

            // None is rejected, so every instance names an actual kind of change.
            if (type == GroupRelatedSampleChangedType.None)
            {
                throw new ArgumentException("type");
            }

            this.group = srcGroup;
            // The list is stored by reference, so changes the caller makes afterwards are visible
            // to handlers.
            this.samples = srcSamples;
            this.changedType = type;
        }

        public List<Quavito.Hematology.CommonTypes.ConsistencyGroupRelatedSample> Samples
        {
            get { return this.samples; }
        }
        public IConsistencyGroup Group
        {
            get { return this.group; }
        }
        public GroupRelatedSampleChangedType ChangedType
        {
            get { return this.changedType; }
        }

        public override string ToString()
        {
            // The list prints through List's own ToString, which shows its type name, not the
            // items.
            return string.Format(CultureInfo.InvariantCulture,
                            "GroupRelatedSampleEventArgs(Group = {0}, Sample = {1}, OperateType = {2})", this.group, this.samples, this.changedType);
        }
   }

    /// <summary>
    /// Wraps the results that arrived; the value is fixed at construction and not checked, so it
    /// may be null.
    /// </summary>
    public class ConsistencyResultArrivedEventArgs:EventArgs
    {
        AnalyzerResults results;
        public ConsistencyResultArrivedEventArgs(AnalyzerResults srcResults)
        {
            this.results = srcResults;
        }
        public AnalyzerResults Results
        {
            get{
                return results;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "GroupRelatedSampleEventArgs(results = {0})", this.results);
        }
    }
}
