/*
 * Data contracts that carry daily sample-count statistics between services. SampleStatisticOption
 * describes the query: instrument serial numbers and types, an optional date range, two inclusion
 * flags and a statistic type. DailySampleStatisticKey pairs a blood mode with an analyse-mode
 * string, and it is used as the key of every count dictionary. Each SingleDaySampleStatisticResult
 * maps keys to integer counts for one date, while DailySampleStatisticsDto gathers the option, the
 * key list, the per-date results and a second key-to-count dictionary. Equality and hashing on the
 * key and option classes are value-based, so they work as dictionary keys and can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The contract namespace is part of the serialized form, so both ends of a connection must use
    /// the same value or members will not bind.
    /// </summary>
    [DataContract(Namespace = "http://labsystems.example/")]
    public class DailySampleStatisticsDto
    {
        [DataMember]
        public List<DailySampleStatisticKey> StatisticItems
        {
            get { return statisticItems; }
            set { statisticItems = value; }
        }

        [DataMember]
        public List<SingleDaySampleStatisticResult> StatisticResults
        {
            get { return statisticResults; }
            set { statisticResults = value; }
        }

        [DataMember]
        public Dictionary<DailySampleStatisticKey, int> StaticItemAllDaysSum
        {
            get { return staticItemAllDaysSum; }
            set { staticItemAllDaysSum = value; }
        }

        [DataMember]
        public SampleStatisticOption StatisticOption
        {
            get { return statisticOption; }
            set { statisticOption = value; }
        }

        /// <summary>
        /// These initializers give a new instance empty collections and a default option.
        /// DataContractSerializer runs neither constructors nor field initializers when it
        /// deserializes, so a member missing from the payload stays null afterward.
        /// </summary>
        private SampleStatisticOption statisticOption = new SampleStatisticOption();
        private List<DailySampleStatisticKey> statisticItems = new List<DailySampleStatisticKey>();
        private List<SingleDaySampleStatisticResult> statisticResults = new List<SingleDaySampleStatisticResult>();
        private Dictionary<DailySampleStatisticKey, int> staticItemAllDaysSum = new Dictionary<DailySampleStatisticKey, int>();
    }

    /// <summary>
    /// Value-typed key used in Dictionary&lt;DailySampleStatisticKey, int&gt; maps. Its setters
    /// change both equality and hash, so a key must not be modified after it has been inserted into
    /// a dictionary, or lookups will no longer find it.
    /// </summary>
    [DataContract(Namespace = "http://labsystems.example/")]
    public class DailySampleStatisticKey : IEquatable<DailySampleStatisticKey>
    {
        private BloodMode statisticBloodMode;
        [DataMember]
        public BloodMode StatisticBloodMode
        {
            get { return statisticBloodMode; }
            set { statisticBloodMode = value; }
        }

        [DataMember]
        public string StatisticAnalyseMode
        {
            get { return statisticAnalyseMode; }
            set { statisticAnalyseMode = value; }
        }

        private string statisticAnalyseMode = string.Empty;
        /// <summary>
        /// There is no parameterless constructor, and a null analyse mode is accepted here. Equals
        /// compares it with ==, and GetHashCode maps it to 0.
        /// </summary>
        public DailySampleStatisticKey(BloodMode srcstatisticBloodMode, string srcAnalyseMode)
        {
            statisticBloodMode = srcstatisticBloodMode;
            statisticAnalyseMode = srcAnalyseMode;
        }

        public static bool operator ==(DailySampleStatisticKey obj1, DailySampleStatisticKey obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(DailySampleStatisticKey obj1, DailySampleStatisticKey obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<DailySampleStatisticKey> Members
        public bool Equals(DailySampleStatisticKey other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            // String == is an ordinal, case-sensitive comparison, and both the analyse mode and
            // the blood mode must match.
            return StatisticAnalyseMode == other.StatisticAnalyseMode && StatisticBloodMode == other.StatisticBloodMode;
        }
        #endregion
        #region Overrides of Object
        public override bool Equals(object obj)
        {
            return Equals(obj as DailySampleStatisticKey);
        }
        /// <summary>
        /// Only the analyse mode feeds the hash. Equal keys share that string, which keeps the hash
        /// consistent with Equals. Keys with the same analyse mode but different blood modes land
        /// in the same bucket and are then separated by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return StatisticAnalyseMode == null ? 0 : StatisticAnalyseMode.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Query settings for a statistics run. It is cloneable and compared by value, so callers can
    /// detect whether the settings changed between two requests.
    /// </summary>
    [DataContract(Namespace = "http://labsystems.example/")]
    public class SampleStatisticOption : ICloneable, IEquatable<SampleStatisticOption>
    {
        private DailySampleStatistiType statisticType;

        [DataMember]
        public List<string> StatisticInstrumentSerialNo
        {
            get { return statisticInstrumentSerialNo; }
            set { statisticInstrumentSerialNo = value; }
        }

        [DataMember]
        public DateTime? BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }

        [DataMember]
        public DateTime? EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        [DataMember]
        public bool ContainRepeatResult
        {
            get
            {
                return containRepeatResult;
            }
            set
            {
                containRepeatResult = value;
            }
        }

        [DataMember]
        public bool ContainBackGroundSample
        {
            get { return containBackGroundSample; }
            set { containBackGroundSample = value; }
        }

        [DataMember]
        public List<InstrumentType> StatisticInstrumentType
        {
            get { return statisticInstrumentType; }
            set { statisticInstrumentType = value; }
        }

        [DataMember]
        public DailySampleStatistiType StatisticType
        {
            get { return statisticType; }
            set { statisticType = value; }
        }

        private List<string> statisticInstrumentSerialNo = new List<string>();
        private List<InstrumentType> statisticInstrumentType = new List<InstrumentType>();

        private DateTime? beginDate;
        private DateTime? endDate;
        private bool containRepeatResult;
        private bool containBackGroundSample;

        #region "Override"
        public static bool operator ==(SampleStatisticOption obj1, SampleStatisticOption obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(SampleStatisticOption obj1, SampleStatisticOption obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        /// <summary>
        /// The text follows the current culture, so the dates format differently from machine to
        /// machine. The two lists are joined with commas, and an empty list prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "SampleStatisticOption(statisticInstrumentType ={0}, beginDate = {1}, endDate ={2},containRepeatResult = {3}, containBackGroundSample = {4}, statisticInstrumentType = {5}, statisticType = {6})",
                string.Join(",", statisticInstrumentSerialNo), beginDate, endDate, containRepeatResult, containBackGroundSample, string.Join(",", statisticInstrumentType), statisticType);
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// ToList creates new list objects, so adding or removing entries on the clone leaves the
        /// source lists untouched. The remaining fields are copied by value.
        /// </summary>
        public object Clone()
        {
            return new SampleStatisticOption
            {
                statisticInstrumentSerialNo = statisticInstrumentSerialNo.ToList(),
                beginDate = beginDate,
                endDate = endDate,
                containRepeatResult = containRepeatResult,
                containBackGroundSample = containBackGroundSample,
                statisticInstrumentType = statisticInstrumentType.ToList(),
                statisticType = statisticType
            };
        }
        #endregion

        #region IEquatable<SampleStatisticOption> Members
        /// <summary>
        /// The two lists go through the CollectionAdditory helper, while every other field is
        /// compared directly. For DateTime? the == operator is lifted: two nulls are equal, and a
        /// null against a date is not.
        /// </summary>
        public bool Equals(SampleStatisticOption other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            return CollectionAdditory.UniqueCollectionEqualsIncludingNull(statisticInstrumentSerialNo, other.statisticInstrumentSerialNo) &&
                   BeginDate == other.BeginDate && EndDate == other.EndDate &&
                   ContainRepeatResult == other.ContainRepeatResult && ContainBackGroundSample == other.ContainBackGroundSample &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(statisticInstrumentType, other.statisticInstrumentType) &&
                   statisticType == other.statisticType;
        }
        #endregion
        #region Overrides of Object
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleStatisticOption);
        }
        /// <summary>
        /// Only BeginDate feeds the hash, which stays consistent with Equals because equal options
        /// share BeginDate. Options that differ only in other fields hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return BeginDate == null ? 0 : BeginDate.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Counts for one date, keyed by statistic key. StatisticDate is nullable, and nothing here
    /// ties the dictionary's keys to the DTO's StatisticItems list.
    /// </summary>
    [DataContract(Namespace = "http://labsystems.example/")]
    public class SingleDaySampleStatisticResult
    {
        private DateTime? statisticDate;
        [DataMember]
        public Dictionary<DailySampleStatisticKey, int> SingleDayStatisticResults
        {
            get { return singleDayStatisticResults; }
            set { singleDayStatisticResults = value; }
        }
        [DataMember]
        public DateTime? StatisticDate
        {
            get { return statisticDate; }
            set { statisticDate = value; }
        }

        private Dictionary<DailySampleStatisticKey, int> singleDayStatisticResults = new Dictionary<DailySampleStatisticKey, int>();
    }
}
