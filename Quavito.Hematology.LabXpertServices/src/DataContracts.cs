#pragma warning disable 1591

namespace Quavito.Hematology.LabXpertServices {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;
    
    
    /// <summary>
    /// SampleTabSpecification  样本页签配置信息
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SampleTabSpecification", Namespace="http://quavito.labxpert.com/")]
    public partial class SampleTabSpecification : IEquatable<SampleTabSpecification>, ICloneable, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string[] AnalyzeModesField;
        
        private BloodMode[] BloodModesField;
        
        private SampleTabType CusSampleTabTypeField;
        
        private FilterMachine[] FilterMachinesField;
        
        private SampleTabPrintState PrintStateField;
        
        private ItemType[] ProjectTypesField;
        
        private RackInfo RackInfoField;
        
        private ReexamState[] ReexamTypesField;
        
        private ReportType[] ReportTypesField;
        
        private SampleMode[] SamleModesField;
        
        private AbnormalAlertType[] SampleAlertFlagsField;
        
        private SampleScanState SampleScanStateField;
        
        private SampleTabDangerState SampleTabDangerStateField;

        private SampleTabEmergencyState[] SampleTabEmergencyStatesField;
        
        private string SampleTabNameField;
        
        private SampleTabSampleState[] SampleTabSampleStateField;
        
        private SampleTabTATState[] SampleTabTATStatesField;
        
        private SampleTabCommunicationState[] TransmitStateField;

        /// <summary>
        /// 构造方法
        /// </summary>
        public SampleTabSpecification()
        {
        }
        #region 实现ICloneable、IEquatable
        /// <summary>
        /// 构造方法（我们包含了几个集合，我们都需要拷贝集合）
        /// </summary>
        /// <param name="src"></param>
        public SampleTabSpecification(SampleTabSpecification src)
        {
            this.CusSampleTabType = src.CusSampleTabType;
            this.SampleTabName = src.SampleTabName;
            this.ReportTypes = src.ReportTypes == null ? null : src.ReportTypes.Select(p => p).ToArray();
            this.FilterMachines = src.FilterMachines == null ? null : src.FilterMachines.Select(f => (FilterMachine)f.Clone()).ToArray();
            this.RackInfo = null == src.RackInfo ? null : (RackInfo)(src.RackInfo).Clone();
            this.ProjectTypes = src.ProjectTypes == null ? null : src.ProjectTypes.Select(p => p).ToArray();
            this.SampleTabSampleState = src.SampleTabSampleState == null ? null : src.SampleTabSampleState.Select(p => p).ToArray();
            this.ReexamTypes = src.ReexamTypes == null ? null : src.ReexamTypes.Select(p => p).ToArray();
            this.PrintState = src.PrintState;
            this.TransmitState = src.TransmitState == null ? null : src.TransmitState.Select(t => t).ToArray();
            this.SampleScanState = src.SampleScanState;
            this.SampleAlertFlags = src.SampleAlertFlags == null ? null : src.SampleAlertFlags.Select(p => p).ToArray();
            this.BloodModes = src.BloodModes == null ? null : src.BloodModes.Select(p => p).ToArray();
            this.SamleModes = src.SamleModes == null ? null : src.SamleModes.Select(p => p).ToArray();
            this.AnalyzeModes = src.AnalyzeModes == null ? null : src.AnalyzeModes.Select(p => p).ToArray();
            this.SampleTabDangerState = src.SampleTabDangerState;
            this.SampleTabTATStates = src.SampleTabTATStates == null ? null : src.SampleTabTATStates.Select(t => t).ToArray();
            this.SampleTabEmergencyStates = src.SampleTabEmergencyStates==null ? null : src.SampleTabEmergencyStates.Select(e => e).ToArray();

        }
        /// <summary>
        /// 相等运算符——“==”
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(SampleTabSpecification obj1, SampleTabSpecification obj2)
        {
            return ObjectHelper.Equals<SampleTabSpecification>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符——“!=”
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(SampleTabSpecification obj1, SampleTabSpecification obj2)
        {
            return !ObjectHelper.Equals<SampleTabSpecification>(obj1, obj2);
        }
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new SampleTabSpecification(this);
        }
        /// <summary>
        /// 提供比较当前对象与另外一个对象的访问方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SampleTabSpecification other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            return this.CusSampleTabType == other.CusSampleTabType &&
                   this.SampleTabName == other.SampleTabName &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ReportTypes, other.ReportTypes) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.FilterMachines, other.FilterMachines) &&
                   this.RackInfo == other.RackInfo &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ProjectTypes, other.ProjectTypes) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.SampleTabSampleState, other.SampleTabSampleState) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.ReexamTypes, other.ReexamTypes) &&
                   this.PrintState == other.PrintState &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.TransmitState, other.TransmitState) &&
                   this.SampleScanState == other.SampleScanState &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.BloodModes, other.BloodModes) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.SamleModes, other.SamleModes) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.AnalyzeModes, other.AnalyzeModes) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.SampleAlertFlags, other.SampleAlertFlags) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.SampleTabTATStates, other.SampleTabTATStates) &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.SampleTabEmergencyStates, other.SampleTabEmergencyStates) && 
                   this.SampleTabDangerState == other.SampleTabDangerState;
        }

        public override int GetHashCode()
        {
            if (SampleTabName != null)
            {
                return SampleTabName.GetHashCode();
            }
            return 0;
        }



        /// <summary>
        /// 相同内容的普通对象Equal，这个方法也会执行成功
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleTabSpecification);
        }
        #endregion
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AnalyzeModes {
            get {
                return this.AnalyzeModesField;
            }
            set {
                this.AnalyzeModesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public BloodMode[] BloodModes {
            get {
                return this.BloodModesField;
            }
            set {
                this.BloodModesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabType CusSampleTabType {
            get {
                return this.CusSampleTabTypeField;
            }
            set {
                this.CusSampleTabTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterMachine[] FilterMachines {
            get {
                return this.FilterMachinesField;
            }
            set {
                this.FilterMachinesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabPrintState PrintState {
            get {
                return this.PrintStateField;
            }
            set {
                this.PrintStateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemType[] ProjectTypes {
            get {
                return this.ProjectTypesField;
            }
            set {
                this.ProjectTypesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public RackInfo RackInfo {
            get {
                return this.RackInfoField;
            }
            set {
                this.RackInfoField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReexamState[] ReexamTypes {
            get {
                return this.ReexamTypesField;
            }
            set {
                this.ReexamTypesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReportType[] ReportTypes {
            get {
                return this.ReportTypesField;
            }
            set {
                this.ReportTypesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleMode[] SamleModes {
            get {
                return this.SamleModesField;
            }
            set {
                this.SamleModesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public AbnormalAlertType[] SampleAlertFlags {
            get {
                return this.SampleAlertFlagsField;
            }
            set {
                this.SampleAlertFlagsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleScanState SampleScanState {
            get {
                return this.SampleScanStateField;
            }
            set {
                this.SampleScanStateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabDangerState SampleTabDangerState {
            get {
                return this.SampleTabDangerStateField;
            }
            set {
                this.SampleTabDangerStateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabEmergencyState[] SampleTabEmergencyStates {
            get {
                return this.SampleTabEmergencyStatesField;
            }
            set {
                this.SampleTabEmergencyStatesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SampleTabName {
            get {
                return this.SampleTabNameField;
            }
            set {
                this.SampleTabNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabSampleState[] SampleTabSampleState {
            get {
                return this.SampleTabSampleStateField;
            }
            set {
                this.SampleTabSampleStateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabTATState[] SampleTabTATStates {
            get {
                return this.SampleTabTATStatesField;
            }
            set {
                this.SampleTabTATStatesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SampleTabCommunicationState[] TransmitState {
            get {
                return this.TransmitStateField;
            }
            set {
                this.TransmitStateField = value;
            }
        }
    }
    /// <summary>
    /// 机架描述Model  实现相等性接口
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RackInfo", Namespace="http://quavito.labxpert.com/")]
    public partial class RackInfo : ICloneable, IEquatable<RackInfo>, System.Runtime.Serialization.IExtensibleDataObject
	{
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IsOpenRackField;
        
        private RackRange[] RackRangesField;

        public RackInfo()
        {
        }
        #region 实现ICloneable、IEquatable
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="src"></param>
        public RackInfo(RackInfo src)
        {
            if (null == src) throw new ArgumentNullException("src");
            this.IsOpenRack = src.IsOpenRack;
            this.RackRanges = src.RackRanges == null ? null : src.RackRanges.Select(r => (RackRange)r.Clone()).ToArray();
        }
        /// <summary>
        /// 相等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(RackInfo obj1, RackInfo obj2)
        {
            return ObjectHelper.Equals<RackInfo>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(RackInfo obj1, RackInfo obj2)
        {
            return !ObjectHelper.Equals<RackInfo>(obj1, obj2);
        }
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new RackInfo(this);
        }
        /// <summary>
        /// 提供比较当前对象与另外一个对象的访问方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(RackInfo other)
        {
            if(object.ReferenceEquals(other, null))
            {
                return false;
            }
            return this.IsOpenRack == other.IsOpenRack &&
                   CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.RackRanges, other.RackRanges);

        }

        public override int GetHashCode()
        {
            if(IsOpenRack)
            {
                return IsOpenRack.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// 相同内容的普通对象Equal，这个方法也会执行成功
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RackInfo);
        }
        #endregion
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOpenRack {
            get {
                return this.IsOpenRackField;
            }
            set {
                this.IsOpenRackField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RackRange[] RackRanges {
            get {
                return this.RackRangesField;
            }
            set {
                this.RackRangesField = value;
            }
        }
    }
    /// <summary>
    /// 机架Range  实现相等性接口
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RackRange", Namespace="http://hemo-data.example/")]
    public partial class RackRange : IEquatable<RackRange>, ICloneable, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<int> EndRangeField;
        
        private System.Nullable<int> StartRangeField;

        public RackRange()
        {
        }
        #region 实现ICloneable、IEquatable
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="src"></param>
        public RackRange(RackRange src)
        {
            this.StartRange = src.StartRange;
            this.EndRange = src.EndRange;
        }
        /// <summary>
        /// 相等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(RackRange obj1, RackRange obj2)
        {
            return ObjectHelper.Equals<RackRange>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(RackRange obj1, RackRange obj2)
        {
            return !ObjectHelper.Equals<RackRange>(obj1, obj2);
        }
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new RackRange(this);
        }
        /// <summary>
        /// 提供比较当前对象与另外一个对象的访问方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(RackRange other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            return this.StartRange == other.StartRange &&
                   this.EndRange == other.EndRange;

        }

        public override int GetHashCode()
        {
            if (StartRange != null)
            {
                return StartRange.GetHashCode();
            }
            return 0;
        }
        /// <summary>
        /// 相同内容的普通对象Equal，这个方法也会执行成功
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RackRange);
        }
        #endregion
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EndRange {
            get {
                return this.EndRangeField;
            }
            set {
                this.EndRangeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> StartRange {
            get {
                return this.StartRangeField;
            }
            set {
                this.StartRangeField = value;
            }
        }
    }
    /// <summary>
    /// 过滤仪器描述Model  实现相等性接口
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterMachine", Namespace="http://hemo-data.example/")]
    public partial class FilterMachine : IEquatable<FilterMachine>, ICloneable, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string AnalyzerIdentifierField;
        
        private string[] FilterIVDField;

        public FilterMachine()
        {
        }
        #region 实现ICloneable、IEquatable
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="src"></param>
        public FilterMachine(FilterMachine src)
        {
            this.AnalyzerIdentifier = src.AnalyzerIdentifier;
            this.FilterIVD = src.FilterIVD == null ? null : src.FilterIVD.Select(f => f).ToArray();
        }
        /// <summary>
        /// 相等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(FilterMachine obj1, FilterMachine obj2)
        {
            return ObjectHelper.Equals<FilterMachine>(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(FilterMachine obj1, FilterMachine obj2)
        {
            return !ObjectHelper.Equals<FilterMachine>(obj1, obj2);
        }
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new FilterMachine(this);
        }
        /// <summary>
        /// 提供比较当前对象与另外一个对象的访问方法
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(FilterMachine other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            return string.Equals(this.AnalyzerIdentifier, other.AnalyzerIdentifier)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.FilterIVD, other.FilterIVD);
        }

        public override int GetHashCode()
        {
            if(AnalyzerIdentifier != null)
            {
                return AnalyzerIdentifier.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// 相同内容的普通对象Equal，这个方法也会执行成功
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as FilterMachine);
        }
        #endregion
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnalyzerIdentifier {
            get {
                return this.AnalyzerIdentifierField;
            }
            set {
                this.AnalyzerIdentifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] FilterIVD {
            get {
                return this.FilterIVDField;
            }
            set {
                this.FilterIVDField = value;
            }
        }
    }
    /// <summary>
    /// ThirdPartyScanningTestModel  三方玻片扫描测试项目描述实体类
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThirdPartyScanningTestModel", Namespace="http://interactive.example/", IsReference=true)]
    public partial class ThirdPartyScanningTestModel : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        #region 属性
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private AnalyseInfo AnalyseInfoField;

        private string IdentifierField;

        private HemaScanningFrameData[] NonWbcFramesField;

        private ThirdPartyScanningOtherObservationData OtherDataField;

        private ThirdPartyScanningPltObservationData PltDataField;

        private ThirdPartyScanningRbcObservationData RbcDataField;

        private ThirdPartyScanningTestInfo ScanningTestInfoField;

        private ThirdPartyScanningWbcObservationData WbcDataField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalyseInfo AnalyseInfo {
            get {
                return this.AnalyseInfoField;
            }
            set {
                this.AnalyseInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Identifier {
            get {
                return this.IdentifierField;
            }
            set {
                this.IdentifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HemaScanningFrameData[] NonWbcFrames {
            get {
                return this.NonWbcFramesField;
            }
            set {
                this.NonWbcFramesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThirdPartyScanningOtherObservationData OtherData {
            get {
                return this.OtherDataField;
            }
            set {
                this.OtherDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThirdPartyScanningPltObservationData PltData {
            get {
                return this.PltDataField;
            }
            set {
                this.PltDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThirdPartyScanningRbcObservationData RbcData {
            get {
                return this.RbcDataField;
            }
            set {
                this.RbcDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThirdPartyScanningTestInfo ScanningTestInfo {
            get {
                return this.ScanningTestInfoField;
            }
            set {
                this.ScanningTestInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThirdPartyScanningWbcObservationData WbcData {
            get {
                return this.WbcDataField;
            }
            set {
                this.WbcDataField = value;
            }
        }

        // get当前测试的仪器类型
        private InstrumentType TestInstrumentType
        {
            get { return AnalyseInfo != null ? AnalyseInfo.InstrumentType : InstrumentType.None; }
        }

        // 来自Hema仪器的测试
        public Boolean IsHemaTest
        {
            get { return InstrumentType.HemaSlideScanner == TestInstrumentType; }
        }
        
        // 来自CellVision仪器的测试
        public Boolean IsCellaVisionTest
        {
            get { return InstrumentType.CVSlideScanner == TestInstrumentType; }
        }
        #endregion
    }
}

#pragma warning restore 1591
