/*
 * Converts domain objects from a hematology third-party cell-scanning test, and several result and
 * status values, into classes marked for the DataContractSerializer. ThirdPartyScanningTestModel's
 * constructor is the entry point: it validates the test, builds the analysis text, then calls one
 * static factory per observation kind (WBC, RBC, PLT, Other) plus one that merges the non-WBC
 * frames. Every factory returns a fresh object even when its source observation is null, and
 * frames always pass through ToFrameData, so only Identifier and State reach the model. ParamModel
 * and RefGroupModel copy values out of parameter objects, and AlarmSampleModel reports counts from
 * its lists when they exist and from stored numbers otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 第三方平台找细胞测试数据
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/", IsReference = true)]
    public class ThirdPartyScanningTestModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ThirdPartyScanningTestModel(IThirdPartyScanningTest test)
        {
            // The argument is checked before any member of test is read, so a null test fails with
            // ArgumentNullException instead of a NullReferenceException partway through the
            // assignments.
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }
            Identifier = test.Identifier;
            // The as cast yields null when test.AnalyseInfo is not an AnalyseInfo, and the next
            // statement reads AnalyseMode from it, so the constructor requires that concrete type.
            AnalyseInfo = test.AnalyseInfo as AnalyseInfo;
            // AnalyseInfo must be assigned before this line because the mode text is taken from
            // the property, not from test.
            ScanningTestInfo = new ThirdPartyScanningTestInfo(AnalyzeModeWords.GetText(AnalyseInfo.AnalyseMode),
                test.SignOperator, test.SignTime, test.ResultComment);
            // The five factories each read test independently and share no state, so their order
            // does not change the result.
            WbcData = CreateWbcScanningData(test);
            RbcData = CreateRbcScanningData(test);
            PltData = CreatePltScanningData(test);
            OtherData =  CreateOtherScanningData(test);
            NonWbcFrames = CreateNonWbcFrames(test);
        }

        /// <summary>
        /// 唯一标示
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 分析相关选项
        /// </summary>
        [DataMember]
        public AnalyseInfo AnalyseInfo { get; set; }

        /// <summary>
        /// 测试相关信息
        /// </summary>
        [DataMember]
        public ThirdPartyScanningTestInfo ScanningTestInfo { get; set; }

        /// <summary>
        /// WBC找细胞
        /// </summary>
        [DataMember]
        public ThirdPartyScanningWbcObservationData WbcData { get; set; }

        /// <summary>
        /// RBC找细胞
        /// </summary>
        [DataMember]
        public ThirdPartyScanningRbcObservationData RbcData { get; set; }

        /// <summary>
        /// PLT找细胞
        /// </summary>
        [DataMember]
        public ThirdPartyScanningPltObservationData PltData { get; set; }

        /// <summary>
        /// Other找细胞
        /// </summary>
        [DataMember]
        public ThirdPartyScanningOtherObservationData OtherData { get; set; }

        /// <summary>
        /// 由RBC、PLT、Other三类非WBC的找细胞结果产生的图片
        /// </summary>
        [DataMember]
        public List<HemaScanningFrameData> NonWbcFrames { get; set; }

        /// <summary>
        /// 创建WBC的找细胞
        /// </summary>
        private static ThirdPartyScanningWbcObservationData CreateWbcScanningData(IThirdPartyScanningTest test)
        {
            // Returning this empty object when the observation is null keeps WbcData non-null, but
            // its WbcCategories, NonWbcCategories and NotClassedCategory then stay null rather
            // than empty.
            var wbcData = new ThirdPartyScanningWbcObservationData();
            var wbc = test.ThirdPartyScanningWbcObservation;
            if (wbc == null)
            {
                return wbcData;
            }

            wbcData.Remark = wbc.Remark;
            wbcData.IsConfirmedReuslt = wbc.IsComfirmResult;
            var wbcCategories = new List<ThirdPartyScanningCellCategoryData>();
            var nonWbcCategories = new List<ThirdPartyScanningCellCategoryData>();
            // The lists are attached before the loop fills them, so additions made through the
            // local variables show up in wbcData.
            wbcData.WbcCategories = wbcCategories;
            wbcData.NonWbcCategories = nonWbcCategories;
            // The placeholder has Type "NotClassed" but no Measurement or Frames; it remains only
            // if no category maps to the NotClassed group, and if several do, the last one
            // processed wins.
            wbcData.NotClassedCategory = new ThirdPartyScanningCellCategoryData {Type = "NotClassed"};
            var categories = wbc.Categories;
            var instrumentType = test.InstrumentType;
            if (categories != null && categories.Count > 0)
            {
                foreach (var category in categories)
                {
                    var categoryData = new ThirdPartyScanningCellCategoryData();
                    categoryData.Type = category.Type;
                    // Every category must carry a Measurement, since Clone is called on it
                    // unconditionally; the model keeps the cast result of Clone rather than the
                    // domain object's own instance.
                    categoryData.Measurement = (ThirdPartyScanningCellCategoryMeasurement) category.Measurement.Clone();
                    var frames = category.Frames;
                    // A null or empty frame list both become an empty list, so categoryData.Frames
                    // is never null.
                    categoryData.Frames = (frames == null || frames.Count <= 0) ? new List<HemaScanningFrameData>() : 
                        frames.Select(f => ToFrameData(f)).ToList();
                    // The remark is read from the cloned measurement assigned just above, so this
                    // line must stay after that assignment.
                    categoryData.CellCategoryRemark = categoryData.Measurement.CellCategoryRemark;
                    // The group depends on both the category type and the instrument type, so the
                    // same type string can land in different lists for different instruments; a
                    // category whose group matches none of the three branches is dropped.
                    var group = ThirdPartyScanningCellCategoryTypes.GetGroup(category.Type, instrumentType);
                    if (ThirdPartyScanningCellCategoryGroup.Leukocytes == group)
                    {
                        wbcCategories.Add(categoryData);
                    }
                    else if (ThirdPartyScanningCellCategoryGroup.NonLeukocytes == group)
                    {
                        nonWbcCategories.Add(categoryData);
                    }
                    else if (ThirdPartyScanningCellCategoryGroup.NotClassed == group)
                    {
                        wbcData.NotClassedCategory = categoryData;
                    }
                }
            }

            return wbcData;
        }

        /// <summary>
        /// 创建RBC的找细胞
        /// </summary>
        private static ThirdPartyScanningRbcObservationData CreateRbcScanningData(IThirdPartyScanningTest test)
        {
            // As with WBC, a missing RBC observation yields an object with only default values.
            var data = new ThirdPartyScanningRbcObservationData();
            var rbc = test.ThirdPartyScanningRbcObservation;
            if (rbc == null)
            {
                return data;
            }
            data.Remark = rbc.Remark;
            data.BasicInfo = rbc.BasicInfo;
            // BasicInfo and Mophologies are assigned directly, so the model and the domain
            // observation share the same Mophologies list instance.
            data.Mophologies = rbc.Mophologies;
            data.IsConfirmedReuslt = rbc.IsComfirmResult;
            return data;
        }

        /// <summary>
        /// 创建Plt的找细胞
        /// </summary>
        private static ThirdPartyScanningPltObservationData CreatePltScanningData(IThirdPartyScanningTest test)
        {
            // Mirrors the RBC factory field for field, with the PLT observation and its own
            // BasicInfo type.
            var data = new ThirdPartyScanningPltObservationData();
            var plt = test.ThirdPartyScanningPltObservation;
            if (plt == null)
            {
                return data;
            }
            data.Remark = plt.Remark;
            data.BasicInfo = plt.BasicInfo;
            data.Mophologies = plt.Mophologies;
            data.IsConfirmedReuslt = plt.IsComfirmResult;
            return data;
        }

        /// <summary>
        /// 创建Other的找细胞
        /// </summary>
        private static ThirdPartyScanningOtherObservationData CreateOtherScanningData(IThirdPartyScanningTest test)
        {
            // Only the remark is taken from the Other observation; its frames are handled in
            // CreateNonWbcFrames.
            var data = new ThirdPartyScanningOtherObservationData();
            var other = test.ThirdPartyScanningOtherObservation;
            if (other == null)
            {
                return data;
            }
            data.Remark = other.Remark;
            return data;
        } 

        /// <summary>
        /// 创建非WBC的图片信息
        /// </summary>
        private static List<HemaScanningFrameData> CreateNonWbcFrames(IThirdPartyScanningTest test)
        {
            var rbc = test.ThirdPartyScanningRbcObservation;
            var plt = test.ThirdPartyScanningPltObservation;
            var other = test.ThirdPartyScanningOtherObservation;

            // A missing observation contributes an empty list; a present observation must have
            // non-null Frames, because Union throws ArgumentNullException on a null sequence.
            var rbcFrames = rbc == null ? new List<IThirdPartyScanningFrame>() : rbc.Frames;
            var pltFrames = plt == null ? new List<IThirdPartyScanningFrame>() : plt.Frames;
            var otherFrames = other == null ? new List<IThirdPartyScanningFrame>() : other.Frames;
            var frames = new List<IThirdPartyScanningFrame>();
            // Union keeps first-seen order and drops frames that compare equal, so RBC frames come
            // first, then new PLT frames, then new Other frames; for example RBC [a, b] and PLT
            // [b, c] with the same b give [a, b, c].
            frames = frames.Union(rbcFrames).ToList();
            frames = frames.Union(pltFrames).ToList();
            frames = frames.Union(otherFrames).ToList();
            return frames.Select(f => ToFrameData(f)).ToList();
        }

        /// <summary>
        /// 转换
        /// </summary>
        private static HemaScanningFrameData ToFrameData(IThirdPartyScanningFrame frame)
        {
            // Only the identifier and state are copied, so nothing else from the domain frame is
            // carried into the serialized model.
            return new HemaScanningFrameData
            {
                Identifier = frame.Identifier,
                State = frame.State
            };
        }
    }

    /// <summary>
    /// WBC result split into leukocyte and non-leukocyte category lists plus one not-classed
    /// category, as filled by CreateWbcScanningData.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ThirdPartyScanningWbcObservationData
    {
        [DataMember]
        public List<ThirdPartyScanningCellCategoryData> WbcCategories { get; set; }

        [DataMember]
        public List<ThirdPartyScanningCellCategoryData> NonWbcCategories { get; set; }

        [DataMember]
        public ThirdPartyScanningCellCategoryData NotClassedCategory { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public bool IsConfirmedReuslt { get; set; }
    }

    /// <summary>
    /// One scanning cell category with its measurement, frames and a remark copied from the
    /// measurement.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ThirdPartyScanningCellCategoryData
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public ThirdPartyScanningCellCategoryMeasurement Measurement { get; set; } 

        [DataMember]
        public List<HemaScanningFrameData> Frames { get; set; }

        [DataMember]
        public string CellCategoryRemark { get; set; }
    }

    /// <summary>
    /// Reduced frame record used by both category frames and NonWbcFrames.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class HemaScanningFrameData
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public ThirdPartyScanningFrameState State { get; set; }
    }

    /// <summary>
    /// RBC morphology result; all members stay at their defaults when the test has no RBC
    /// observation.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ThirdPartyScanningRbcObservationData
    {
        [DataMember]
        public ThirdPartyScanningRBCMophologyBasicInfo BasicInfo { get; set; }

        [DataMember]
        public List<ThirdPartyScanningMophology> Mophologies { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public bool IsConfirmedReuslt { get; set; }
    }

    /// <summary>
    /// PLT counterpart of the RBC data, differing only in the BasicInfo type.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ThirdPartyScanningPltObservationData
    {
        [DataMember]
        public ThirdPartyScanningPLTMophologyBasicInfo BasicInfo { get; set; }

        [DataMember]
        public List<ThirdPartyScanningMophology> Mophologies { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public bool IsConfirmedReuslt { get; set; }
    }

    /// <summary>
    /// The Other observation contributes only its remark here.
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ThirdPartyScanningOtherObservationData
    {
        [DataMember]
        public string Remark { get; set; }
    }

    /// <summary>
    /// 临时类型，代表一个结果的某个参数
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class ParamModel : ParamObject
    {
        /// <summary>
        /// No initializer, so this stays null until PrintHistoryResult is set.
        /// </summary>
        private object printHistoryResult;
        /// <summary>
        /// Starts as HintResult.Empty and neither constructor changes it, while HintResult and
        /// RefHintResult are set to default(HintResult).
        /// </summary>
        private HintResult printHintResult = HintResult.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ParamModel(ParamObject obj)
        {
            // Copies the base parameter values from the source and resets every
            // ParamModel-specific member to its default, with use type RePort and display digits
            // 0.
            this.Name = obj.Name;
            this.FullName = obj.Name;
            this.Result = obj.Result;
            this.OrgResult = obj.OrgResult;
            this.RefResult = obj.RefResult;
            this.Unit = obj.Unit;
            this.Flag = obj.Flag;
            this.OrgFlag = obj.OrgFlag;
            this.RefFlag = obj.RefFlag;
            this.High = obj.High;
            this.Low = obj.Low;
            this.Comment = obj.Comment;
            this.Status = obj.Status;
            this.DCResultDtoAbs = default(DeltaCheckResultDto);
            this.DCResultDtoPercent = default(DeltaCheckResultDto);
            this.HintResult = default(HintResult);
            this.RefHintResult = default(HintResult);
            this.ParamUseType = ParamUseType.RePort;
            this.CustomParamDispalyDigital = 0;
        }

        /// <summary>
        /// A custom parameter has a single result, so Result, OrgResult and RefResult all receive
        /// obj.Result, flags start as None, limits come from HighLimit and LowLimit, and Precision
        /// becomes the display digits.
        /// </summary>
        public ParamModel(CustomParamObject obj)
        {
            this.Name = obj.ParamName;
            this.FullName = obj.ParamName;
            this.Result = obj.Result;
            this.OrgResult = obj.Result;
            this.RefResult = obj.Result;
            this.Unit = obj.Unit;
            this.Flag = ParamFlag.None;
            this.OrgFlag = ParamFlag.None;
            this.RefFlag = ParamFlag.None;
            this.High = obj.HighLimit;
            this.Low = obj.LowLimit;
            this.Comment = string.Empty;
            this.Status = obj.Status;
            this.DCResultDtoAbs = default(DeltaCheckResultDto);
            this.DCResultDtoPercent = default(DeltaCheckResultDto);
            this.HintResult = default(HintResult);
            this.RefHintResult = default(HintResult);
            this.ParamUseType = ParamUseType.RePort;
            this.CustomParamDispalyDigital = obj.Precision;
            // This later assignment overrides the RePort value set above, so every model built
            // from a CustomParamObject ends with ParamUseType.Custom.
            this.ParamUseType = ParamUseType.Custom;
        }

        /// <summary>
        /// 灰度相对值
        /// </summary>
        [DataMember]
        public DeltaCheckResultDto DCResultDtoAbs { get; set; }

        /// <summary>
        /// 灰度百分比
        /// </summary>
        [DataMember]
        public DeltaCheckResultDto DCResultDtoPercent { get; set; }

        /// <summary>
        /// 参数的提示结果
        /// </summary>
        [DataMember]
        public HintResult HintResult { get; set; }

        /// <summary>
        /// 参考组的提示结果
        /// </summary>
        [DataMember]
        public HintResult RefHintResult { get; set; }

        /// <summary>
        /// 打印参数的提示结果
        /// </summary>
        [DataMember]
        public HintResult PrintHintResult
        {
            get { return printHintResult; }
            set { printHintResult = value; }
        }

        /// <summary>
        /// 打印历史结果
        /// </summary>
        [DataMember]
        public object PrintHistoryResult 
        {
            get { return this.printHistoryResult; }
            set { printHistoryResult = value; }
        }

        [DataMember]
        public ParamUseType ParamUseType { get; set; }

        /// <summary>
        /// 定性参数显示选项
        /// </summary>
        [DataMember]
        public int CustomParamDispalyDigital { get; set; }

        /// <summary>
        /// The ParamObject constructor copies the base values but resets the ParamModel-specific
        /// members, so the statements after it copy those members back from this instance.
        /// </summary>
        public object Clone()
        {
            var model = new ParamModel(this);
            model.DCResultDtoAbs = this.DCResultDtoAbs;
            model.DCResultDtoPercent = this.DCResultDtoPercent;
            model.HintResult = this.HintResult;
            model.PrintHintResult = this.PrintHintResult;
            model.RefHintResult = this.RefHintResult;
            model.ParamUseType = this.ParamUseType;
            model.CustomParamDispalyDigital = this.CustomParamDispalyDigital;
            return model;
        }

        /// <summary>
        /// Combines base equality with the extra members; hints are compared by HintStr and Hlalarm
        /// only, and printHistoryResult, typed object, is compared with ==, which is reference
        /// equality, so equal boxed values still differ.
        /// </summary>
        public bool Equals(ParamModel other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return base.Equals(other) &&
                this.DCResultDtoAbs == other.DCResultDtoAbs &&
                this.DCResultDtoPercent == other.DCResultDtoPercent &&
                this.HintResult.HintStr == other.HintResult.HintStr &&
                this.HintResult.Hlalarm == other.HintResult.Hlalarm &&
                this.printHintResult == other.printHintResult &&
                this.printHistoryResult == other.printHistoryResult &&
                this.RefHintResult.HintStr == other.RefHintResult.HintStr &&
                this.RefHintResult.Hlalarm == other.RefHintResult.Hlalarm &&
                this.ParamUseType == other.ParamUseType && 
                this.CustomParamDispalyDigital == other.CustomParamDispalyDigital;
        }
        public override bool Equals(object obj)
        {
            // The as cast turns any non-ParamModel argument into null, which the typed overload
            // answers with false.
            return this.Equals(obj as ParamModel);
        }

        public override int GetHashCode()
        {
            // The hash uses Name alone, so Name must not be null, and models that differ only in
            // other members share a hash code.
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            // Formatting uses the current culture, so numeric parts of the text can vary between
            // machines.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "ParamModel(Base={0}, DCResultDtoAbs={1}, DCResultDtoPercent={2}, HintResult={3}, RefHintResult={4}, ParamUseType={5}, CustomParamDispalyDigital={6})",
                base.ToString(),
                this.DCResultDtoAbs,
                this.DCResultDtoPercent,
                this.HintResult,
                this.RefHintResult,
                this.ParamUseType,
                this.CustomParamDispalyDigital);
        }

        public override void SetParamUseType(ParamUseType paramUseType)
        {
            // Stores the value in this class's ParamUseType property, the one compared in Equals
            // and copied in Clone.
            this.ParamUseType = paramUseType;
        }
    }

    /// <summary>
    /// 参考组模型
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class RefGroupModel
    {
        [DataMember]
        public string RefGroupName { get; set; }

        [DataMember]
        public List<RefLimit> RefLimits { get; set; }

        /// <summary>
        /// Builds one RefLimit per parameter, taking its name, unit and high and low limits; a null
        /// parameter list leaves RefLimits empty rather than null.
        /// </summary>
        public RefGroupModel(string refGroupName, List<ParamModel> parameters)
        {
            this.RefGroupName = refGroupName;
            this.RefLimits = new List<RefLimit>();
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    var refLimit = new RefLimit();
                    refLimit.ParamName = param.Name;
                    refLimit.Unit = param.Unit;
                    refLimit.HighLimit = param.High;
                    refLimit.LowLimit = param.Low;
                    this.RefLimits.Add(refLimit);
                }
            }
        }

        /// <summary>
        /// The name is always replaced, but a null newRefLimits keeps the current limits unchanged.
        /// </summary>
        public void UpdateRefGroup(
            string refGroupName,
            List<RefLimit> newRefLimits)
        {
            this.RefGroupName = refGroupName;
            if (newRefLimits != null)
            {
                // Clearing first makes this a replacement, not a merge, so an empty list removes
                // all limits; each added entry is the result of Clone rather than the caller's
                // instance.
                RefLimits.Clear();
                foreach (var refLimit in newRefLimits)
                {
                    RefLimits.Add((RefLimit)refLimit.Clone());
                }
            }
        }
    }

    /// <summary>
    /// 编辑状态
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class SampleEditStatus
    {
        /// <summary>
        /// Every permission starts as NoAuthority and the report map starts empty, so a caller must
        /// grant edits explicitly.
        /// </summary>
        private OperateResult canEditSample = OperateResult.NoAuthority;
        private OperateResult sampleInfoEditOpResult = OperateResult.NoAuthority;
        private OperateResult patientInfoEditOpResult = OperateResult.NoAuthority;
        private Dictionary<ReportType, OperateResult> reportEditOpResults = new Dictionary<ReportType, OperateResult>();

        [DataMember]
        public OperateResult CanEditSample
        {
            get { return canEditSample; }
            set { canEditSample = value; }
        }

        [DataMember]
        public OperateResult SampleInfoEditOpResult
        {
            get { return sampleInfoEditOpResult; }
            set { sampleInfoEditOpResult = value; }
        }

        [DataMember]
        public OperateResult PatientInfoEditOpResult
        {
            get { return patientInfoEditOpResult; }
            set { patientInfoEditOpResult = value; }
        }

        [DataMember]
        public Dictionary<ReportType, OperateResult> ReportEditOpResults
        {
            get { return reportEditOpResults; }
            set { reportEditOpResults = value; }
        }
    }

    [DataContract(Namespace = "http://interactive.example/")]
    public class AlarmSampleModel
    {
        /// <summary>
        /// These backing counts are used only when the matching list is null; the lists have no
        /// DataMember, and the DataContractSerializer does not run the constructor, so a
        /// deserialized instance has null lists and falls back to these numbers.
        /// </summary>
        private int dangerSamplesCount;
        private int tatWarningSamplesCount;
        private int tatAlarmSamplesCount;
        private int statSamplesCount;
        private int asapSamplesCount;
        [DataMember]
        public int DangerSamplesCount
        {
            get
            {
                // On a constructed instance the list exists, so setting DangerSamplesCount to 5
                // while DangerSamples holds 2 entries still reads back 2.
                return this.DangerSamples != null ? this.DangerSamples.Count : this.dangerSamplesCount;
            }

            // The setter keeps the incoming value so a deserialized instance, which has no list,
            // can return it. When the list is present the getter derives the count from the
            // list.
            set
            {
                this.dangerSamplesCount = value;
            }
        }

        [DataMember]
        public int TATWarningSamplesCount
        {
            get
            {
                // Same rule as DangerSamplesCount: the list count wins whenever
                // TATWarningAlarmSamples is non-null.
                return this.TATWarningAlarmSamples != null ? this.TATWarningAlarmSamples.Count : this.tatWarningSamplesCount;
            }

            set
            {
                // Stored only for instances whose list is null, such as a deserialized one.
                this.tatWarningSamplesCount = value;
            }
        }

        [DataMember]
        public int TATAlarmSamplesCount
        {
            get
            {
                // Uses TATAlarmSamples, a list separate from the TAT warning list above.
                return this.TATAlarmSamples != null ? this.TATAlarmSamples.Count : this.tatAlarmSamplesCount;
            }

            set
            {
                this.tatAlarmSamplesCount = value;
            }
        }

        [DataMember]
        public int STATSamplesCount
        {
            get
            {
                // The STAT count follows the same list-first rule.
                return this.STATSamples != null ? this.STATSamples.Count : this.statSamplesCount;
            }

            set
            {
                this.statSamplesCount = value;
            }
        }

        [DataMember]
        public int ASAPSamplesCount
        {
            get
            {
                // The ASAP count follows the same list-first rule.
                return this.ASAPSamples != null ? this.ASAPSamples.Count : this.asapSamplesCount;
            }

            set
            {
                this.asapSamplesCount = value;
            }
        }
        /// <summary>
        /// Changed and the five lists carry no DataMember, so only the counts cross serialization.
        /// </summary>
        public bool Changed { get; set; }
        public List<string> DangerSamples { get; set; }
        public List<string> TATWarningAlarmSamples { get; set; }
        public List<string> TATAlarmSamples { get; set; }
        public List<string> STATSamples { get; set; }
        public List<string> ASAPSamples { get; set; }

        /// <summary>
        /// Creating empty lists here makes every count on a newly constructed instance come from a
        /// list, starting at 0.
        /// </summary>
        public AlarmSampleModel()
        {
            this.DangerSamples = new List<string>();
            this.TATWarningAlarmSamples = new List<string>();
            this.TATAlarmSamples = new List<string>();
            this.STATSamples = new List<string>();
            this.ASAPSamples = new List<string>();
            this.Changed = false;
        }
    }

    /// <summary>
    /// 错误样本
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public class AbnormalSampleModel
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so a missing analysis time reads as that value rather than
        /// as an unset state.
        /// </summary>
        DateTime analyzeTime = DateTime.MinValue;
        /// <summary>
        /// Strings start empty and RakcIndex null, but AnalyzeModes is not set and stays null;
        /// RakcIndex and InstrumentSerialNo have no DataMember and are left out of serialization.
        /// </summary>
        public AbnormalSampleModel()
        {
            this.Identifier = string.Empty;
            this.SampleId = string.Empty;
            this.SuggestSampleId = string.Empty;
            // A new TubePosition is created so DispatchTubePosition is non-null on a constructed
            // instance.
            this.DispatchTubePosition = new TubePosition();
            this.TubePos = string.Empty;
            this.RakcIndex = null;
            this.InstrumentSerialNo = string.Empty;
        }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string SampleId { get; set; }

        [DataMember]
        public string SuggestSampleId { get; set; }

        /// <summary>
        /// 分配盛样管位置
        /// </summary>
        [DataMember]
        public TubePosition DispatchTubePosition { get; set; }

        [DataMember]
        public DateTime AnalyzeTime
        {
            get
            {
                return this.analyzeTime;
            }
            set
            {
                analyzeTime = value;
            }
        }

        [DataMember]
        public List<string> AnalyzeModes { get; set; }

        /// <summary>
        /// 样本管位置
        /// </summary>
        [DataMember]
        public string TubePos { get; set; }

        /// <summary>
        /// Rakc号
        /// </summary>
        public int? RakcIndex { get; set; }

        /// <summary>
        /// 仪器型号
        /// </summary>
        public string InstrumentSerialNo { get; set; }

    }

    /// <summary>
    /// 轮询结果
    /// </summary>
    [DataContract(Namespace = "http://interactive.example/")]
    public struct CollectionPollResult
    {
        /// <summary>
        /// As a struct, a default CollectionPollResult has the default State and a null AddSamples.
        /// </summary>
        [DataMember]
        public CollectionState State { get; set; }

        /// <summary>
        /// Maps a string key to its sample group type; it may be null, so callers must check before
        /// reading it.
        /// </summary>
        [DataMember]
        public Dictionary<string, SampleGroupType> AddSamples { get; set; }
    }
}
