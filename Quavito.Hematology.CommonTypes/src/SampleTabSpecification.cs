/*
 * SampleTabSpecification is a data-contract object holding the filter criteria of one sample tab:
 * its name and type, several single-valued states, and many list-valued criteria that use null
 * where no list was set. The copy constructor, which Clone also uses, builds new lists;
 * FilterMachine and RackInfo elements are cloned, while other list elements are carried over as
 * they are. Equals compares every field and uses CollectionAdditory for the lists, while the hash
 * comes from the name alone. RackInfo follows the same copy, clone and equality pattern for its
 * flag and list of RackRange.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    ///自定义方式。
    /// </summary>
    [DataContractAttribute(Namespace = "http://quavito.labxpert.com/")]
    public class SampleTabSpecification
        :
        ICloneable,
        IEquatable<SampleTabSpecification>,
        ISampleQuerierFilterCondition
    {
        /// <summary>
        /// Leaves the field defaults: an empty name, an empty reportTypes list and null for every
        /// other list.
        /// </summary>
        public SampleTabSpecification()
        {
        }

        /// <summary>
        /// All lists are stored by reference without copying, so later changes the caller makes to
        /// them show up in this object; null is accepted for any of them.
        /// </summary>
        public SampleTabSpecification(SampleTabType srcSampleTabType, string srcSampleTabName,
            List<ReportType> srcreportTypes, List<FilterMachine> srcFilterMachines, RackInfo srcRackInfo,
            List<ItemType> srcProjectTypes, List<ReexamState> srcReexamTypes,
            List<SampleTabSampleState> srcSampleTabSampleState, SampleScanState srcSampleScanState,
            SampleTabPrintState srcPrintState, SampleTabDangerState srcDangerState,
            List<SampleTabTATState> srcTatState, List<SampleTabEmergencyState> srcEmergencyState,
            List<SampleTabCommunicationState> srcTransmitState, List<AbnormalAlertType> srcSampleAlertFlags,
            List<BloodMode> srcBloodModes, List<SampleMode> srcSamleModes, List<string> srcAnalyzeModes)
        {
            sampleTabType = srcSampleTabType;
            sampleTabName = srcSampleTabName;
            reportTypes = srcreportTypes;
            filterMachines = srcFilterMachines;
            rackInfo = srcRackInfo;
            projectTypes = srcProjectTypes;
            reexamTypes = srcReexamTypes;
            sampleTabSampleState = srcSampleTabSampleState;
            printState = srcPrintState;
            transmitState = srcTransmitState;
            sampleScanState = srcSampleScanState;
            sampleAlertFlags = srcSampleAlertFlags;
            bloodModes = srcBloodModes;
            samleModes = srcSamleModes;
            analyzeModes = srcAnalyzeModes;
            dangerState = srcDangerState;
            emergencyState = srcEmergencyState;
            tatState = srcTatState;
        }

        /// <summary>
        /// Deep copy used by Clone.
        /// </summary>
        public SampleTabSpecification(SampleTabSpecification src)
        {
            if (null == src)
            {
                throw new System.ArgumentNullException("src");
            }

            this.sampleTabType = src.sampleTabType;
            this.sampleTabName = src.sampleTabName;
            // Select(a => a).ToList() builds a new list holding the same elements, so adding or
            // removing items in the copy leaves the source list alone; null stays null instead of
            // becoming empty.
            this.reportTypes = (null != src.reportTypes) ? src.reportTypes.Select(a => a).ToList() : null;
            // Each FilterMachine is cloned so edits to a machine in the copy do not reach the
            // source; a null element would throw here.
            this.filterMachines = (null != src.filterMachines) ? src.filterMachines.Select(f => (FilterMachine) f.Clone()).ToList() : null;
            // RackInfo.Clone goes through its own copy constructor, which also clones each
            // RackRange.
            this.rackInfo = (null != src.rackInfo) ? (RackInfo)src.rackInfo.Clone() : null;
            this.projectTypes = (null != src.projectTypes) ? src.projectTypes.Select(p => p).ToList() : null;
            this.reexamTypes = (null != src.reexamTypes) ? src.reexamTypes.Select(r => r).ToList() : null;
            this.sampleTabSampleState = (null != src.sampleTabSampleState) ? src.sampleTabSampleState.Select(s => s).ToList() : null;
            this.printState = src.printState;
            this.transmitState = (null != src.transmitState) ? src.transmitState.Select(t => t).ToList() : null;
            this.sampleScanState = src.sampleScanState;
            this.sampleAlertFlags = (null != src.sampleAlertFlags) ? src.sampleAlertFlags.Select(a => a).ToList() : null;
            this.bloodModes = (null != src.bloodModes) ? src.bloodModes.Select(b => b).ToList() : null;
            this.samleModes = (null != src.samleModes) ? src.samleModes.Select(s => s).ToList() : null;
            this.analyzeModes = (null != src.analyzeModes) ? src.analyzeModes.Select(a => a).ToList() : null;
            this.dangerState = src.dangerState;
            this.tatState = (null != src.tatState) ? src.tatState.Select(t => t).ToList() : null;
            this.emergencyState = (null != src.emergencyState) ? src.emergencyState.Select(e => e).ToList() : null;
        }

        /// <summary>
        /// 平台自定义类型
        /// </summary>
        [DataMemberAttribute]
        public SampleTabType CusSampleTabType
        {
            get { return this.sampleTabType; }
            set { this.sampleTabType = value; }
        }

        /// <summary>
        /// 标签名称
        /// </summary>
        [DataMemberAttribute]
        public string SampleTabName
        {
            get { return sampleTabName; }
            set { sampleTabName = value; }
        }

        /// <summary>
        /// 筛选的仪器
        /// </summary>
        [DataMemberAttribute]
        public List<FilterMachine> FilterMachines
        {
            get { return filterMachines; }
            set { filterMachines = value; }
        }
        
        /// <summary>
        /// 试管架排数类型
        /// </summary>
        [DataMemberAttribute]
        public RackInfo RackInfo
        {
            get { return rackInfo; }
            set { rackInfo = value; }
        }

        /// <summary>
        /// 项目类型
        /// </summary>
        [DataMemberAttribute]
        public List<ItemType> ProjectTypes
        {
            get { return projectTypes; }
            set { projectTypes = value; }
        }

        /// <summary>
        /// 复查类型。
        /// </summary>
        [DataMemberAttribute]
        public List<ReexamState> ReexamTypes
        {
            get { return reexamTypes; }
            set { reexamTypes = value; }
        }

        /// <summary>
        /// 检测状态。
        /// </summary>
        [DataMemberAttribute]
        public List<SampleTabSampleState> SampleTabSampleState
        {
            get { return sampleTabSampleState; }
            set { sampleTabSampleState = value; }
        }

        /// <summary>
        /// 打印状态。
        /// </summary>
        [DataMemberAttribute]
        public SampleTabPrintState PrintState
        {
            get { return printState; }
            set { printState = value; }
        }

        /// <summary>
        /// 传输状态。
        /// </summary>
        [DataMemberAttribute]
        public List<SampleTabCommunicationState> TransmitState
        {
            get { return transmitState; }
            set { transmitState = value; }
        }

        ///<summary>
        /// 扫描状态，外观检测结果。
        /// </summary>
        [DataMemberAttribute]
        public SampleScanState SampleScanState
        {
            get { return sampleScanState; }
            set { sampleScanState = value; }
        }

        ///<summary>
        /// 结果提示。
        /// </summary>
        [DataMemberAttribute]
        public List<AbnormalAlertType> SampleAlertFlags
        {
            get { return sampleAlertFlags; }
            set { sampleAlertFlags = value; }
        }

        ///<summary>
        /// 血细胞模式
        /// </summary>
        [DataMemberAttribute]
        public List<BloodMode> BloodModes
        {
            get { return bloodModes; }
            set { bloodModes = value; }
        }

        ///<summary>
        /// 样本模式
        /// </summary>
        [DataMemberAttribute]
        public List<SampleMode> SamleModes
        {
            get { return samleModes; }
            set { samleModes = value; }
        }

        ///<summary>
        /// 分析模式
        /// </summary>
        [DataMemberAttribute]
        public List<string> AnalyzeModes
        {
            get { return analyzeModes; }
            set { analyzeModes = value; }
        }

        /// <summary>
        /// 报告类型。
        /// </summary>
        [DataMemberAttribute]
        public List<ReportType> ReportTypes
        {
            get { return reportTypes; }
            set { reportTypes = value; }
        }

        /// <summary>
        /// 危急值类型。
        /// </summary>
        [DataMemberAttribute]
        public SampleTabDangerState SampleTabDangerState
        {
            get { return dangerState; }
            set { dangerState = value; }
        }

        /// <summary>
        /// 时间超时类型。
        /// </summary>
        [DataMemberAttribute]
        public List<SampleTabTATState> SampleTabTATStates
        {
            get { return tatState; }
            set { tatState = value; }
        }

        /// <summary>
        /// 急诊类型状态。
        /// </summary>
        [DataMemberAttribute]
        public List<SampleTabEmergencyState> SampleTabEmergencyStates
        {
            get { return emergencyState; }
            set { emergencyState = value; }
        }

        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals, so == compares content rather than
        /// references.
        /// </summary>
        public static bool operator ==(SampleTabSpecification obj1, SampleTabSpecification obj2)
        {
            return ObjectHelper.Equals<SampleTabSpecification>(obj1, obj2);
        }

        public static bool operator !=(SampleTabSpecification obj1, SampleTabSpecification obj2)
        {
            return !ObjectHelper.Equals<SampleTabSpecification>(obj1, obj2);
        }

        /// <summary>
        /// Returns a new object built by the copy constructor, not this instance.
        /// </summary>
        public object Clone()
        {
            return new SampleTabSpecification(this);
        }

        public bool Equals(SampleTabSpecification other)
        {
            // Null never equals an instance.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Every field takes part; list fields go through UniqueCollectionEqualsIncludingNull,
            // rackInfo through RackInfo's overloaded ==, and names through ordinal string
            // comparison.
            return sampleTabType == other.sampleTabType
                && this.sampleTabName == other.sampleTabName
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.reportTypes, other.reportTypes)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.filterMachines, other.filterMachines)
                && this.rackInfo == other.rackInfo
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.projectTypes, other.projectTypes)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.sampleTabSampleState, other.sampleTabSampleState)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.reexamTypes, other.reexamTypes)
                && this.printState == other.printState
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.transmitState, other.transmitState) 
                && this.sampleScanState == other.sampleScanState
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.bloodModes, other.bloodModes)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.samleModes, other.samleModes)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.analyzeModes, other.analyzeModes)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.sampleAlertFlags, other.sampleAlertFlags)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.tatState, other.tatState)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.emergencyState, other.emergencyState)
                && this.dangerState == other.dangerState;
        }

        public override bool Equals(object obj)
        {
            // An argument of any other type becomes null through the as cast and so compares
            // unequal.
            return Equals(obj as SampleTabSpecification);
        }

        public override int GetHashCode()
        {
            // Only the name feeds the hash; equal objects share a name and therefore a hash, a
            // null name gives 0, and tabs with the same name but different filters collide and are
            // separated by Equals.
            return this.SampleTabName == null ? 0 : this.SampleTabName.GetHashCode();
        }

        /// <summary>
        /// 字符串表示。
        /// </summary>
        /// <returns>SampleTabSpecification 的字符串表示。</returns>
        public override string ToString()
        {
            // Most lists are formatted with the default object ToString and so show their type
            // name, not their items; only the TAT and emergency lists are joined with "+", with
            // null turned into an empty list first.
            return string.Format(
                CultureInfo.CurrentCulture,
                "SampleTabSpecification(SampleTabName={0}, ReportTypes  ={1}, FilterMachines={2}, rackInfo={3},ProjectTypes={4},"
                + "SampleTabSampleState={5},ReexamTypes={6},PrintState={7},TransmitState={8},SampleScanState={9},BloodModes={10},Sa"
                + "mleModes={11},AnalyzeModes={12},SampleAlertFlags={13}, DangerState={14}, TATState={15}, EmergencyState={16})",
                sampleTabName,
                reportTypes,
                filterMachines,
                rackInfo,
                projectTypes,
                sampleTabSampleState,
                reexamTypes,
                printState,
                transmitState,
                sampleScanState,
                bloodModes,
                samleModes,
                analyzeModes,
                sampleAlertFlags,
                dangerState,
                string.Join("+", tatState ?? new List<SampleTabTATState>()),
                string.Join("+", emergencyState ?? new List<SampleTabEmergencyState>()));
        }

        /// <summary>
        /// 平台自定义类型。
        /// </summary>
        private SampleTabType sampleTabType;

        /// <summary>
        /// 标签名称。
        /// </summary>
        private string sampleTabName = string.Empty;

        /// <summary>
        /// 筛选的仪器。
        /// </summary>
        private List<FilterMachine> filterMachines = null;

        /// <summary>
        /// 试管架排数类型。
        /// </summary>
        private RackInfo rackInfo = null;

        /// <summary>
        /// 项目类型。
        /// </summary>
        private List<ItemType> projectTypes = null;

        /// <summary>
        /// 复查类型。
        /// </summary>
        private List<ReexamState> reexamTypes = null;

        /// <summary>
        /// 检测状态。
        /// </summary>
        private List<SampleTabSampleState> sampleTabSampleState = null;

        /// <summary>
        /// 扫描状态。
        /// </summary>
        private SampleScanState sampleScanState;

        /// <summary>
        /// 打印状态。四个状态未打印、已打印、打印失败、不打印
        /// </summary>
        private SampleTabPrintState printState;

        /// <summary>
        /// 危急值类型。
        /// </summary>
        private SampleTabDangerState dangerState;

        /// <summary>
        /// 时间超时类型。
        /// </summary>
        private List<SampleTabTATState> tatState = null;

        /// <summary>
        /// 急诊类型状态。
        /// </summary>
        private List<SampleTabEmergencyState> emergencyState = null;

        /// <summary>
        /// 传输状态。
        /// </summary>
        private List<SampleTabCommunicationState> transmitState = null;

        /// <summary>
        /// 样本提示信息。
        /// </summary>
        private List<AbnormalAlertType> sampleAlertFlags = null;

        /// <summary>
        /// 血细胞模式。
        /// </summary>
        private List<BloodMode> bloodModes = null;

        /// <summary>
        /// 样本模式。
        /// </summary>
        private List<SampleMode> samleModes = null;

        /// <summary>
        /// 分析模式。
        /// </summary>
        private List<string> analyzeModes = null;

        /// <summary>
        /// 报告类型。
        /// </summary>
        private List<ReportType> reportTypes = new List<ReportType>();
    }

    /// <summary>
    /// 试管架排数类型。
    /// </summary>
    [DataContractAttribute(Namespace = "http://quavito.labxpert.com/")]
    public class RackInfo
        :
        ICloneable,
        IEquatable<RackInfo>
    {
        /// <summary>
        /// Leaves IsOpenRack false and RackRanges null.
        /// </summary>
        public RackInfo()
        {
        }

        /// <summary>
        /// Deep copy used by Clone.
        /// </summary>
        public RackInfo(RackInfo src)
        {
            if (null == src)
            {
                throw new System.ArgumentNullException("src");
            }

            this.isOpenRack = src.isOpenRack;
            // Each RackRange is cloned into a new list; a null list stays null and a null element
            // would throw.
            this.rackRanges = (null != src.RackRanges) ? src.RackRanges.Select(r => (RackRange) r.Clone()).ToList() : null;
        }

        /// <summary>
        /// 是否自定义试管架类型。
        /// </summary>
        [DataMemberAttribute]
        public bool IsOpenRack
        {
            get { return this.isOpenRack; }
            set { this.isOpenRack = value; }
        }

        /// <summary>
        /// 自定义试管架数目。
        /// </summary>
        [DataMemberAttribute]
        public List<RackRange> RackRanges
        {
            get { return this.rackRanges; }
            set { this.rackRanges = value; }
        }

        public static bool operator ==(RackInfo obj1, RackInfo obj2)
        {
            return ObjectHelper.Equals<RackInfo>(obj1, obj2);
        }

        public static bool operator !=(RackInfo obj1, RackInfo obj2)
        {
            return !ObjectHelper.Equals<RackInfo>(obj1, obj2);
        }

        /// <summary>
        /// Returns a new object built by the copy constructor.
        /// </summary>
        public object Clone()
        {
            return new RackInfo(this);
        }

        public bool Equals(RackInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equal only if the flag matches and the range lists compare equal under
            // UniqueCollectionEqualsIncludingNull.
            return this.IsOpenRack == other.IsOpenRack
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.RackRanges, other.RackRanges);
        }

        public override bool Equals(object obj)
        {
            // Other types become null through the as cast and compare unequal.
            return Equals(obj as RackInfo);
        }

        public override int GetHashCode()
        {
            // Gives 0 when RackRanges is null and otherwise the flag's hash, so at most three
            // distinct hash values occur.
            return this.RackRanges == null ? 0 : this.IsOpenRack.GetHashCode();
        }

        /// <summary>
        /// 字符串表示。
        /// </summary>
        /// <returns>RackInfo 的字符串表示。</returns>
        public override string ToString()
        {
            // RackRanges is formatted with the default List ToString, which shows the type name
            // rather than the ranges.
            return string.Format(CultureInfo.CurrentCulture, "RackInfo(IsOpenRack={0}, RackRanges={1})", this.IsOpenRack, this.RackRanges);
        }

        /// <summary>
        /// 是否自定义试管架类型。
        /// </summary>
        private bool isOpenRack = false;

        /// <summary>
        /// 自定义试管架数目（表示单个试管架的起始范围）。
        /// </summary>
        private List<RackRange> rackRanges = null;
    }
}
