/*
 * Holds a snapshot of one test: its identity, analysis settings, rack and tube position,
 * instrument, and result and transmit states. It is filled either through the property setters or
 * copied from an ITest. Equality compares all fifteen fields, while the hash uses the identifier
 * alone, so equal summaries always hash alike. GetLater chooses between an existing and a new
 * summary, preferring ones that have an analyze mode and then the later analysis time. ReportType
 * is not stored but derived from the test type each time it is read.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 检测摘要
    /// </summary>
    public class TestSummary : IEquatable<TestSummary>
    {
        /// <summary>
        /// 标识符
        /// </summary>
        /// <remarks>
        /// 这个属性是唯一性属性
        /// </remarks>
        private string identifier = string.Empty;

        /// <summary>
        /// 检测方式
        /// </summary>
        private string analyzeMode = string.Empty;

        /// <summary>
        /// 检测类型
        /// </summary>
        private TestType type;

        /// <summary>
        /// 血液模式
        /// </summary>
        private BloodMode bloodMode;

        /// <summary>
        /// 样本模式
        /// </summary>
        private SampleMode sampleMode;

        /// <summary>
        /// 结果状态类型
        /// </summary>
        private ResultType state;

        /// <summary>
        /// 仪器名称
        /// </summary>
        private string instrumentName = string.Empty;

        /// <summary>
        /// 分析时间
        /// </summary>
        private DateTime? analyzeTime;

        /// <summary>
        /// 仪器序列号
        /// </summary>
        private string instrumentSerialNo = string.Empty;

        /// <summary>
        /// 机型类型
        /// </summary>
        private InstrumentType instrumentType;

        /// <summary>
        /// 试管架序号
        /// </summary>
        private int? rackID = null;

        /// <summary>
        /// 试管位置
        /// </summary>
        private int? tubeID = null;

        /// <summary>
        /// 试管架编号
        /// </summary>
        private string rackCode = string.Empty;

        /// <summary>
        /// 试管架标识
        /// </summary>
        private string rackIdentifier = string.Empty;

        /// <summary>
        /// 传输状态
        /// </summary>
        private TransmitState transmitState;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <remarks>
        /// 供DAL层使用
        /// </remarks>
        public TestSummary()
        {
        }

        /// <summary>
        /// 根据ITest生成
        /// </summary>
        /// <param name="test">ITest</param>
        public TestSummary(ITest test)
        {
            // A null test is rejected before any field is set.
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }

            // AnalyseInfo is read once. When it is missing, each analysis field takes a fixed
            // fallback: empty strings, null time and positions, WholeBlood, Auto and
            // InstrumentType.None.
            var analyzeInfo = test.AnalyseInfo;
            // The identifier comes straight from the test; GetHashCode relies on it.
            identifier = test.Identifier;
            type = test.Type;
            analyzeMode = analyzeInfo == null ? string.Empty : analyzeInfo.AnalyseMode;
            bloodMode = analyzeInfo == null ? BloodMode.WholeBlood : analyzeInfo.BloodMode;
            sampleMode = analyzeInfo == null ? SampleMode.Auto : analyzeInfo.SampleMode;
            analyzeTime = analyzeInfo == null ? default(DateTime?) : analyzeInfo.AnalyseTime;
            instrumentSerialNo = analyzeInfo == null ? string.Empty : analyzeInfo.InstrumentSerialNo;
            rackID = analyzeInfo == null ? default(int?) : analyzeInfo.RackID;
            tubeID = analyzeInfo == null ? default(int?) : analyzeInfo.TubeID;
            rackCode = analyzeInfo == null ? string.Empty : analyzeInfo.RackCode;
            rackIdentifier = analyzeInfo == null ? string.Empty : analyzeInfo.RackIdentifier;
            // Transmit state and result state come from the test itself, so they are filled even
            // when there is no analysis info.
            transmitState = test.TransmitState;
            state = test.State;
            instrumentName = analyzeInfo == null ? string.Empty : analyzeInfo.InstrumentName;
            instrumentType = analyzeInfo == null ? InstrumentType.None : analyzeInfo.InstrumentType;
        }

        /// <summary>
        /// 得到该TestSummary对应的ReportType
        /// </summary>
        public ReportType ReportType
        {
            get
            {
                // Recomputed from Type through ReportTypeHelper on every read, so a change to Type
                // changes the result.
                return ReportTypeHelper.GetReport(this.type);
            }
        }

        /// <summary>
        /// Gets or sets 标识符
        /// </summary>
        public string Identifier
        {
            get
            {
                return this.identifier;
            }

            set
            {
                // Assigned without checks. GetHashCode uses this field, so changing it while the
                // summary is a hash set member or dictionary key leaves it in the wrong bucket.
                this.identifier = value;
            }
        }

        /// <summary>
        /// Gets or sets 检测全类型
        /// </summary>
        public TestType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                // Changing the type also changes ReportType, which is derived from it.
                this.type = value;
            }
        }

        /// <summary>
        /// Gets or sets 检测方式
        /// </summary>
        public string AnalyzeMode
        {
            get
            {
                return this.analyzeMode;
            }

            set
            {
                // A null or empty value makes GetLater treat this summary as having no analyze
                // mode.
                this.analyzeMode = value;
            }
        }

        /// <summary>
        /// Gets or sets 血液模式
        /// </summary>
        public BloodMode BloodMode
        {
            get
            {
                return this.bloodMode;
            }

            set
            {
                // Both the ITest constructor and Equals use this field; WholeBlood is the fallback
                // when there is no analysis info.
                this.bloodMode = value;
            }
        }

        /// <summary>
        /// Gets or sets 样本模式
        /// </summary>
        public SampleMode SampleMode
        {
            get
            {
                return this.sampleMode;
            }

            set
            {
                this.sampleMode = value;
            }
        }

        /// <summary>
        /// Gets or sets 结果状态类型
        /// </summary>
        public ResultType State
        {
            get
            {
                return this.state;
            }

            set
            {
                // Set directly from ITest.State in the ITest constructor, whether or not analysis
                // info exists.
                this.state = value;
            }
        }

        /// <summary>
        /// Gets or sets 仪器名称
        /// </summary>
        public string InstrumentName
        {
            get
            {
                return this.instrumentName;
            }

            set
            {
                this.instrumentName = value;
            }
        }

        /// <summary>
        /// Gets or sets 分析时间
        /// </summary>
        public DateTime? AnalyzeTime
        {
            get
            {
                return this.analyzeTime;
            }

            set
            {
                // GetLater compares this value; a null time never wins against a set one.
                this.analyzeTime = value;
            }
        }

        /// <summary>
        /// Gets or sets 仪器序列号
        /// </summary>
        public string InstrumentSerialNo
        {
            get
            {
                return this.instrumentSerialNo;
            }

            set
            {
                this.instrumentSerialNo = value;
            }
        }

        /// <summary>
        /// Gets or sets 机型类型
        /// </summary>
        public InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }

            set
            {
                this.instrumentType = value;
            }
        }

        /// <summary>
        /// Gets or sets 试管架架号
        /// </summary>
        public int? RackID
        {
            get
            {
                return this.rackID;
            }

            set
            {
                // Null means the rack number is unknown, which is also the fallback when there is
                // no analysis info.
                this.rackID = value;
            }
        }

        /// <summary>
        /// Gets or sets 试管架位置
        /// </summary>
        public int? TubeID
        {
            get
            {
                return this.tubeID;
            }

            set
            {
                // Null means the tube position is unknown; Equals treats two nulls as equal.
                this.tubeID = value;
            }
        }

        /// <summary>
        /// Gets or sets 试管架条码
        /// </summary>
        public string RackCode
        {
            get
            {
                return this.rackCode;
            }

            set
            {
                this.rackCode = value;
            }
        }

        /// <summary>
        /// Gets or sets 试管架标识
        /// </summary>
        public string RackIdentifier
        {
            get
            {
                return this.rackIdentifier;
            }

            set
            {
                // Starts as an empty string; the ITest constructor copies it from the analysis
                // info when that exists.
                this.rackIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets 传输状态
        /// </summary>
        public TransmitState TransmitState
        {
            get
            {
                return this.transmitState;
            }

            set
            {
                // Copied from the test even when there is no analysis info.
                this.transmitState = value;
            }
        }

        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>两个对象是否相等</returns>
        public static bool operator ==(TestSummary obj1, TestSummary obj2)
        {
            // The operator hands the whole decision to ObjectHelper.Equals rather than comparing
            // fields here.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断两个对象是否不相等
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>两个对象是否不相等</returns>
        public static bool operator !=(TestSummary obj1, TestSummary obj2)
        {
            // Defined as the negation of the same call, so == and != always give opposite answers.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>  
        /// 选择两个摘要中较晚的一个
        /// </summary>
        /// <remarks>
        /// 无检测方式的摘要不被选择，均有检测方式时选择分析时间较晚的摘要。
        /// </remarks> 
        /// <param name="currentTest">原有的摘要</param>
        /// <param name="newTest">新增的摘要</param>
        /// <returns>选择的结果</returns>
        public static TestSummary GetLater(TestSummary currentTest, TestSummary newTest)
        {
            // A null new summary keeps the current one, even when that is also null. A null
            // current summary takes the new one.
            if (newTest == null)
            {
                return currentTest;
            }
            else if (currentTest == null)
            {
                return newTest;
            }

            // string.IsNullOrEmpty treats both null and "" as having no analyze mode.
            var hasMode = !string.IsNullOrEmpty(currentTest.analyzeMode);
            var hasNewMode = !string.IsNullOrEmpty(newTest.analyzeMode);

            // The new summary's mode is checked first, so when neither summary has a mode, the
            // current one is kept.
            if (!hasNewMode)
            {
                return currentTest;
            }
            else if (!hasMode)
            {
                return newTest;
            }

            var newTime = newTest.analyzeTime;
            var time = currentTest.analyzeTime;
            // With modes on both sides, the new summary wins only if its time is set and the
            // current time is either null or strictly earlier. Equal times keep the current
            // summary. A null new time keeps the current one. A null current time against a new
            // time of 10:00 picks the new one.
            if (!(newTime != null && (time == null || newTime.Value > time.Value)))
            {
                return currentTest;
            }

            return newTest;
        }

        /// <summary>
        /// 判断本摘要与另一个对象是否相等
        /// </summary>
        /// <param name="other">另一个对象</param>
        /// <returns>两个对象是否相等</returns>
        public bool Equals(TestSummary other)
        {
            // A null argument is unequal. Strings are compared ordinally with ==, and nullable
            // fields are equal when both are null.
            return !ReferenceEquals(other, null) &&
                this.identifier == other.identifier &&
                this.type == other.type &&
                this.analyzeMode == other.analyzeMode &&
                this.bloodMode == other.bloodMode &&
                this.sampleMode == other.sampleMode &&
                this.analyzeTime == other.analyzeTime &&
                this.instrumentSerialNo == other.instrumentSerialNo &&
                this.rackID == other.rackID &&
                this.tubeID == other.tubeID &&
                this.rackCode == other.rackCode &&
                this.rackIdentifier == other.rackIdentifier &&
                this.transmitState == other.transmitState &&
                this.state == other.state &&
                this.instrumentName == other.instrumentName &&
                this.instrumentType == other.instrumentType;
        }

        /// <summary>
        /// 判断本摘要与另一个对象是否相等
        /// </summary>
        /// <param name="obj">另一个对象</param>
        /// <returns>两个对象是否相等</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a TestSummary becomes null through "as" and so compares
            // unequal.
            return this.Equals(obj as TestSummary);
        }

        /// <summary>
        /// 获取HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        /// <remarks>
        /// 由于摘要里使用Identifier作为主键，
        /// 所以直接将Identifier的HashCode作为摘要的HashCode
        /// </remarks>
        public override int GetHashCode()
        {
            // The hash uses only the identifier. Summaries that are equal share an identifier, so
            // they also share a hash.
            return this.identifier.GetHashCode();
        }

        /// <summary>
        /// 获取字符串表示
        /// </summary>
        /// <returns>字符串表示</returns>
        public override string ToString()
        {
            // Formatted with the current culture, so the text of the analysis time depends on the
            // thread's culture settings.
            return string.Format(
                CultureInfo.CurrentCulture,
                "TestSummary(identifier={0}, type={1}, analyzeMode={2}, analyzeTime={3}, instrumentSerialNo={4}, rackID={5}, tubeID={6}, rackCode={7}, rackIdentifier={8}， transmitState={9}, bloodMode={10}, sampleMode={11}, state={12}, instrumentName={13}, instrumentType={14})",
                this.identifier,
                this.type,
                this.analyzeMode,
                this.analyzeTime,
                this.instrumentSerialNo,
                this.rackID,
                this.tubeID,
                this.rackCode,
                this.rackIdentifier,
                this.transmitState,
                this.bloodMode,
                this.sampleMode,
                this.state,
                this.instrumentName,
                this.instrumentType);
        }
    }
}
