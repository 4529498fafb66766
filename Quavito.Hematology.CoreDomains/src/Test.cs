/*
 * Holds one analysis record of a sample: its state, test type, analysis info, parameter results,
 * flag alarms, graph data, CRP correction info and print and transmit state. Most reads and writes
 * lock the owner's SyncObj, so a sample and all of its tests share one monitor. Reference-type
 * state such as analysis info, parameters, alarms and correction info is cloned when it comes in
 * through the public properties and when it goes out, so callers hold copies. Sample-level facts
 * such as barcode, patient, tube position, remarks and report state are forwarded to the owner.
 * Parameter lookups convert units through UnitConvertor, and alarm queries read the alarm bytes as
 * a bit array indexed by the alert values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 属性下的检验记录。
    /// </summary>
    /// <remarks>
    /// 注意：该类是线程安全的。
    /// </remarks>
    internal class Test : EntityObject<string>, ITest
    {
        #region private fields

        /// <summary>
        /// Required owning sample, set once in the constructor; every lock in this class is taken
        /// on its SyncObj.
        /// </summary>
        private ISample owner;
        private ResultType state;
        private TestType type;
        private SmearResult smearResult;
        private ItemSource itemSource;
        private TestPrintState printState;
        private TransmitState transmitState;
        /// <summary>
        /// Set from the constructor id, which was already checked to be non-empty.
        /// </summary>
        private string identifier = string.Empty;
        /// <summary>
        /// Replaced only through the AnalyseInfo setter, which stores a clone, so no outside
        /// instance shares this object.
        /// </summary>
        private AnalyseInfoBase analyseInfo = new AnalyseInfo();
        /// <summary>
        /// Starts with an empty GraphData and a factory for new ones; the public GraphData getter
        /// hands out a LightClone of the current value.
        /// </summary>
        private LightWeight<GraphData> graphData =
            new LightWeight<GraphData>(new GraphData(), () => new GraphData(), true);
        /// <summary>
        /// Cached graphic bytes keyed by graph type, starting empty; the public getter returns this
        /// dictionary itself, so edits made through it reach the cache.
        /// </summary>
        private LightWeight<Dictionary<GraphDataType, byte[]>> allCacheGraphics =
            new LightWeight<Dictionary<GraphDataType, byte[]>>(new Dictionary<GraphDataType, byte[]>(),
                () => new Dictionary<GraphDataType, byte[]>(), true);
        /// <summary>
        /// Reads and writes through the public Parameters property clone this set;
        /// ParametersInteranl and IsMicroCorrected work on it directly.
        /// </summary>
        private Parameters parameters = new Parameters();
        private AbnormalAlarm flagAlarms = new AbnormalAlarm();
        /// <summary>
        /// Starts with two empty strings so the CorrectInfo getter has an object to clone before
        /// any setter runs.
        /// </summary>
        private CrpCorrectInfo correctInfo = new CrpCorrectInfo(string.Empty, string.Empty);

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor receives id before these checks run, because a base call always
        /// executes ahead of the constructor body.
        /// </summary>
        public Test(ISample srcOwner, string id)
            : base(id)
        {
            if (null == srcOwner)
            {
                throw new ArgumentNullException("srcOwner");
            }
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            owner = srcOwner;
            identifier = id;

            // Each test gets its own verify info; this auto-property is neither locked nor cloned.
            MicroCheckVerifyInfo = new MicroCheckVerifyInfo();
        }

        #endregion

        #region private&internal property

        /// <summary>
        /// Returns the live set with no lock and no clone, so changes made by assembly code take
        /// effect in the stored results at once.
        /// </summary>
        internal Parameters ParametersInteranl
        {
            get { return parameters; }
        }

        /// <summary>
        /// Unlike FlagAlarms, this setter stores the reference as given and accepts null; GetsAlert
        /// returns false when the field is null.
        /// </summary>
        internal AbnormalAlarm FlagAlarmInternal
        {
            get { return flagAlarms; }
            set { flagAlarms = value; }
        }

        /// <summary>
        /// Swaps the whole wrapper; if it is set to null, the public GraphData getter returns null.
        /// </summary>
        internal LightWeight<GraphData> GraphDataInternal
        {
            get
            {
                return graphData;
            }
            set
            {
                graphData = value;
            }
        }

        /// <summary>
        /// Same pattern as GraphDataInternal; a null wrapper makes AllCacheGraphics return null.
        /// </summary>
        internal LightWeight<Dictionary<GraphDataType, byte[]>> AllCacheGraphicsInternal
        {
            get
            {
                return allCacheGraphics;
            }
            set
            {
                allCacheGraphics = value;
            }
        }

        #endregion

        #region ITest属性及Getter函数

        public DateTime? AnalyzeTime
        {
            get
            {
                lock (SyncObj)
                {
                    return analyseInfo.AnalyseTime;
                }
            }
        }

        public string InstrumentSerialNo
        {
            get
            {
                lock (SyncObj)
                {
                    return analyseInfo.InstrumentSerialNo;
                }
            }
        }

        /// <summary>
        /// 获取所属样本。
        /// </summary>
        public ISample Owner
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// The owner is cast to the concrete Sample, so an owner of any other ISample type raises
        /// InvalidCastException here.
        /// </summary>
        public IReport Report
        {
            get
            {
                return ((Sample)owner).GetReportInternal(type.GetReport());
            }
        }

        /// <summary>
        /// 分析状态。
        /// </summary>
        public ResultType State
        {
            get
            {
                lock (SyncObj)
                {
                    return state;
                }
            }
            internal set
            {
                lock (SyncObj)
                {
                    state = value;
                }
            }
        }

        /// <summary>
        /// 试验类型。
        /// </summary>
        public TestType Type
        {
            get
            {
                lock (SyncObj)
                {
                    return type;
                }
            }
            internal set
            {
                lock (SyncObj)
                {
                    type = value;
                }
            }
        }

        /// <summary>
        /// 获取实际分析模式；若分析参数不完整或分析异常，则返回空字符串。
        /// </summary>
        public string ModeAnalyzed
        {
            get
            {
                lock (SyncObj)
                {
                    // A missing analysis time counts as not analysed, so the mode is reported as
                    // empty even if a mode string is stored.
                    return !analyseInfo.AnalyseTime.HasValue ? string.Empty : analyseInfo.AnalyseMode;
                }
            }
        }

        public AnalyseInfoBase AnalyseInfo
        {
            get
            {
                lock (SyncObj)
                {
                    // Returns a copy so callers cannot change the stored analysis info.
                    return (AnalyseInfoBase)analyseInfo.Clone();
                }
            }
            internal set
            {
                // Null is rejected before the lock is taken; the stored value is a clone of the
                // argument.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                lock (SyncObj)
                {
                    analyseInfo = (AnalyseInfoBase)value.Clone();
                }
            }
        }

        /// <summary>
        /// 获取镜检结果。
        /// </summary>
        public MicroCheckVerifyInfo MicroCheckVerifyInfo { get; set; }

        public SmearResult SmearResult
        {
            get { return smearResult; }
            internal set { smearResult = value; }
        }

        public ItemSource ItemSource
        {
            get
            {
                return itemSource;
            }
            internal set
            {
                itemSource = value;
            }
        }

        public GraphData GraphData
        {
            get
            {
                // A light clone of the current graph value, or null when the wrapper has been
                // cleared through GraphDataInternal.
                return (null == graphData) ? null : graphData.Value.LightClone();
            }
        }

        public Dictionary<GraphDataType, byte[]> AllCacheGraphics
        {
            get
            {
                return (null == allCacheGraphics) ? null : allCacheGraphics.Value;
            }
        }

        /// <summary>
        /// 当前的项目参数值，包括结果单位等级转换后的值。
        /// </summary>
        public Parameters Parameters
        {
            get
            {
                lock (SyncObj)
                {
                    // Clone made under the lock, so the caller gets a consistent snapshot.
                    return (Parameters)parameters.Clone();
                }
            }
            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                lock (SyncObj)
                {
                    parameters = (Parameters)value.Clone();
                }
            }
        }

        /// <summary>
        /// 当前登记的结果，并且结果已按当前登记的单位转换。
        /// </summary>
        public Parameters ParametersInCurrentUnit
        {
            get
            {
                lock (SyncObj)
                {
                    // The local copy shadows the field; unit conversion is applied to the copy,
                    // and the stored parameters keep their own units.
                    Parameters parameters = (Parameters)this.parameters.Clone();
                    UnitConvertor.UpdateParamsToCurrentUnit(parameters);
                    return parameters;
                }
            }
        }

        /// <summary>
        /// 获取标志性报警信息。
        /// </summary>
        public AbnormalAlarm FlagAlarms
        {
            get
            {
                lock (SyncObj)
                {
                    // Returns a copy of the alarms so the caller cannot change the stored flags.
                    return (AbnormalAlarm)flagAlarms.Clone();
                }
            }
            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                lock (SyncObj)
                {
                    flagAlarms = (AbnormalAlarm)value.Clone();
                }
            }
        }

        /// <summary>
        /// 获取条码内容。
        /// </summary>
        public string SampleIdentifier
        {
            get
            {
                // Read from the owner without taking the lock.
                return owner.SampleIdentifier;
            }
        }

        /// <summary>
        /// 获取样本信息。
        /// </summary>
        public SampleInfo SampleInfo
        {
            get
            {
                return owner.SampleInfo;
            }
        }

        /// <summary>
        /// 获取病人基本信息。
        /// </summary>
        public PatientInfo PatientInfo
        {
            get
            {
                return owner.PatientInfo;
            }
        }

        /// <summary>
        /// 在流水位置感应器中的位置。
        /// </summary>
        public TubePosition TubePosition
        {
            get
            {
                return owner.TubePosition;
            }
        }

        public string GetRemark(ReportType reportType)
        {
            return owner.GetRemark(reportType);
        }
        #endregion

        #region ITest属性及Getter函数

        public bool SupportsRecheck(ReportType reportType)
        {
            // Each AnalyseInfo read clones under the lock; the mode is used only when an analysis
            // time exists, otherwise it stays null.
            string strAnalyseMode = AnalyseInfo.AnalyseTime.HasValue
                                        ? AnalyseInfo.AnalyseMode
                                        : null;

            return (TestType.BloodRoutine == type || TestType.BloodRoutine == type)
                   && !string.IsNullOrEmpty(strAnalyseMode);
        }

        public bool ForceMicroCheck(ReportType reportType)
        {
            // True only for the default item source, an analysed test, and a test type that
            // IsSuggestedMicroCheck accepts.
            bool result = ItemSource == ItemSource.Default && AnalyseInfo.AnalyseTime.HasValue &&
                Type.IsSuggestedMicroCheck();
            return result;
        }

        public bool ForceManualCheck
        {
            get
            {
                // The value is the owning sample's flag.
                return null != owner && owner.ForceManualCheck;
            }
        }

        public bool IsMicroCorrected
        {
            get
            {
                lock (SyncObj)
                {
                    // Scans the live parameter set under the lock; an empty set gives false.
                    foreach (ParamObject item in parameters)
                    {
                        // Either the micro-check correction bit or the general corrected bit on
                        // any one parameter is enough to return true.
                        if ((item.Flag & ParamFlag.MicroCheckCorrectModify) == ParamFlag.MicroCheckCorrectModify
                            || (item.Flag & ParamFlag.Corrected) == ParamFlag.Corrected)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Read and written without the lock, unlike TransmitState.
        /// </summary>
        public TestPrintState PrintState
        {
            get
            {
                return printState;
            }
            internal set
            {
                printState = value;
            }
        }

        public CrpCorrectInfo CorrectInfo
        {
            get
            {
                lock (SyncObj)
                {
                    // Copies go in and out, so the stored correction info is changed only through
                    // this setter.
                    return (CrpCorrectInfo)correctInfo.Clone();
                }
            }
            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                lock (SyncObj)
                {
                    correctInfo = (CrpCorrectInfo)value.Clone();
                }
            }
        }

        public TransmitState TransmitState
        {
            get
            {
                // Public setter; both directions take the owner's lock.
                lock (SyncObj)
                {
                    return transmitState;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    transmitState = value;
                }
            }
        }

        public InstrumentType InstrumentType
        {
            get
            {
                lock (SyncObj)
                {
                    return analyseInfo.InstrumentType;
                }
            }
        }
        #endregion

        #region private&internal property

        internal object SyncObj
        {
            // Looked up on the owner at every access, so this test and its sample contend for the
            // same monitor.
            get { return owner.SyncObj; }
        }

        #endregion

        #region ITest方法

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Test(Identifier={0})", Identifier);
        }

        public DateTime? GetAnalyzeTime(ReportType reportType)
        {
            return owner.GetAnalyzeTime(reportType);
        }

        public SampleState GetReportState(ReportType reportType)
        {
            return owner.GetReportState(reportType);
        }

        /// <summary>
        /// The name is validated here; the lookup itself is done by the owner while its lock is
        /// held. Monitors are reentrant, so the owner can lock the same object again.
        /// </summary>
        public CustomParamObject GetCustomParam(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            lock (SyncObj)
            {
                return owner.GetCustomParam(parameterName);
            }
        }

        /// <summary>
        /// 在参数集中查找参数，并返回参数代表的描述性结果，并按照结果的单位转换规则转换。
        /// 如果不存在指定的参数则返回空值。
        /// </summary>
        /// <param name="parameterName">参数名。</param>
        /// <param name="unit">要求的单位。</param>
        /// <returns>结果</returns>
        /// <exception cref="ArgumentNullException">parameterName 为空或空引用时引发此异常。</exception>
        public ParameterResult GetsParameter(string parameterName, string unit)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            // Declared outside the lock so the finally block can log what was found.
            bool containsParam = false;
            ParameterResult ret = null;
            bool isSuccess = false;

            try
            {
                lock (SyncObj)
                {
                    // Names are compared with ordinal string equality; if names repeat, the first
                    // match wins.
                    ParamObject param = parameters.FirstOrDefault(p => p.Name == parameterName);

                    containsParam = param != null;

                    // A missing parameter counts as success, so it returns null and writes no log
                    // entry.
                    if (null == param)
                    {
                        isSuccess = true;
                        return null;
                    }

                    object resultObject = param.Result;
                    string curUnit = param.Unit;

                    object rValue;

                    //转换单位
                    rValue = UnitConvertor.UnitConvert(parameterName, curUnit, unit, resultObject, null);

                    // A null conversion result means no conversion was made; the result then keeps
                    // the stored value and the parameter's own unit instead of the requested one.
                    // Example: if the stored unit cannot be converted to the requested unit, the
                    // result keeps the stored value and stored unit.
                    if (null == rValue)
                    {
                        ret = new ParameterResult(parameterName, resultObject, curUnit);
                    }
                    else
                    {
                        ret = new ParameterResult(parameterName, rValue, unit);
                    }

                    isSuccess = true;
                    return ret;
                }
            }
            finally
            {
                // Runs after every exit path; it logs only when isSuccess was never set, that is,
                // when an exception escaped the lookup or the conversion.
                TraceLogger.RecordInfoIf(!isSuccess, "Test.GetsParameter:fail, parameterName is {0}, unit is {1}, containsParam is {2}, ret is {3}.", 
                    parameterName, unit, containsParam, ret
                    );
            }
        }

        /// <summary>
        /// 检查是否存在指定的报警信息。
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">alerts 为空引用时引发此异常。</exception>
        public bool GetsAlert(IEnumerable<AbnormalAlert> alerts)
        {
            if (null == alerts)
            {
                throw new ArgumentNullException("alerts");
            }

            // The early false returns below leave this flag false, so a null alarm object or null
            // alarm bytes are logged as failures.
            bool isSucceess = false;
            byte[] alarms = null;
            bool hasAlarms = false;
            try
            {
                lock (SyncObj)
                {
                    hasAlarms = null != flagAlarms;
                    if (!hasAlarms)
                    {
                        return false;
                    }
                    alarms = flagAlarms.GetAlarms();
                    if (null == alarms)
                    {
                        return false;
                    }

                    // BitArray numbers bits from the lowest bit of the first byte upward. Example:
                    // bytes {0x05} set bits 0 and 2, so an alert whose value is 2 matches.
                    BitArray alarmBitArray = new BitArray(alarms);

                    // Each alert's numeric value is used as a bit index.
                    var q = alerts.Cast<int>();
                    isSucceess = true;
                    // Indexes that are negative or past the last bit are skipped instead of
                    // throwing; the result is true if any requested alert bit is set.
                    return q.Any(i => i >= 0 && i < alarmBitArray.Count && alarmBitArray[i]);
                }
            }
            finally
            {
                if(!isSucceess)
                {
                    TraceLogger.RecordInfo("Test.GetsAlert:fail, alerts is {0}, hasAlarms is {1}, alarms is {2}, isSuccess is {3}.", 
                        alerts, hasAlarms, alarms, isSucceess
                        );
                }
            }
        }

        public bool CanGetRemainModes(IEnumerable<string> modes)
        {
            if (null == modes)
            {
                throw new ArgumentNullException("modes");
            }

            // Validation happens here; the owner decides the answer while its lock is held.
            lock (SyncObj)
            {
                return owner.CanGetRemainModes(modes);
            }
        }

        public List<string> GetRunRuleTestsIdentifier(ReportType reportType)
        {
            lock (this)
            {
                // A standalone test reports only its own identifier.
                return new List<string> { Identifier };
            }
        }

        public Parameters GetParametersInSpecificUnit(CurrentParamUnitConfig paramUnitConfig)
        {
            // The Parameters property returns a clone, so this conversion never changes the stored
            // results.
            Parameters parameters = Parameters;
            UnitConvertor.UpdateParamsToSpecificUnit(parameters, paramUnitConfig);
            return parameters;
        }

        /// <summary>
        /// 根据操作员id，获取是否为测试属性的分析者
        /// </summary>
        /// <param name="tester"></param>
        /// <returns></returns>
        public bool IsMatchTester(string tester)
        {
            lock (SyncObj)
            {
                // A null or empty tester returns false without reading the Tester value.
                if (!string.IsNullOrEmpty(tester) && analyseInfo.Tester.Contains(tester))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region internal method

        /// <summary>
        /// The next transmit state comes from TransmitState.Transmit given the attempt's outcome,
        /// and is stored under the owner's lock.
        /// </summary>
        internal void Transmit(bool isSuccess)
        {
            lock (SyncObj)
            {
                transmitState = transmitState.Transmit(isSuccess);
            }
        }
        #endregion
    }
}
