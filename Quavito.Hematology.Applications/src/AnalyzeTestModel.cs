/*
 * Builds serializable summaries of single analysis tests, plus a comparer for ordering raw tests.
 * FromTest is the only path that fills an AnalyzeTestModel. It reads the test's analysis info,
 * turns the mode into display text and picks an instrument label. For CRP and SAA tests it also
 * builds parameter models converted to the caller's units. Several properties ignore assignment,
 * so their values come only from the private fields that FromTest sets. AnalyzeTestModelComparer
 * orders tests by type, then by analysis time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.example/", IsReference = true)]
    public class AnalyzeTestModel
    {
        private string testID = string.Empty;
        private string analyseModeText = string.Empty;
        private DateTime? analyseTime = DateTimeHelper.Now;
        private TubePosition tubePosition = new TubePosition();
        private TestType type;
        private string instrumentName = string.Empty;
        private bool isCurrent;
        private List<ParamModel> paramModel = new List<ParamModel>();

        /// <summary>
        /// Computed from the stored test type on every read, so it always matches Type. The setter
        /// discards its value.
        /// </summary>
        [DataMember]
        public ReportType ReportType
        {
            get
            {
                return ReportTypeHelper.GetReport(type);
            }
            set
            {
            }
        }

        /// <summary>
        /// True only when FromTest saw the source test in the Matched state. The setter discards
        /// assigned values.
        /// </summary>
        [DataMember]
        public bool IsCurrentTest
        {
            get
            {
                return isCurrent;
            }
            set
            {
            }
        }

        [DataMember]
        public string AnalyseModeText
        {
            get
            {
                return analyseModeText;
            }
            set
            {
                analyseModeText = value;
            }
        }

        [DataMember]
        public DateTime? AnalyseTime
        {
            get
            {
                return analyseTime;
            }
            set
            {
                analyseTime = value;
            }
        }

        [DataMember]
        public TubePosition TubePosition
        {
            get
            {
                return tubePosition;
            }
            set
            {
                tubePosition = value;
            }
        }

        [DataMember]
        public TestType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [DataMember]
        public string TestID
        {
            get
            {
                return testID;
            }
            set
            {
                testID = value;
            }
        }

        /// <summary>
        /// Holds the instrument name, or the serial number when FromTest found the name null or
        /// empty. Assignment is ignored.
        /// </summary>
        [DataMember]
        public string InstrumentName
        {
            get
            {
                return instrumentName;
            }
            set
            {
            }
        }

        /// <summary>
        /// Null unless the test is CRP or SAA and units were supplied (see GetParamModels). The
        /// setter is a no-op.
        /// </summary>
        [DataMember]
        public List<ParamModel> Parameters
        {
            get
            {
                return paramModel;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns null when the test or its AnalyseInfo is null, so callers must handle a missing
        /// model. Otherwise copies mode text, time, tube position, type, identifier, current state,
        /// instrument label and parameters into a new model.
        /// </summary>
        internal static AnalyzeTestModel FromTest(ITest srcTest, Dictionary<string, string> curUnits)
        {
            if (srcTest == null)
            {
                return null;
            }

            AnalyseInfoBase analyseInfo = srcTest.AnalyseInfo;
            if (null == analyseInfo)
            {
                return null;
            }

            // The initializer writes the private fields directly, because the setters of
            // IsCurrentTest, InstrumentName and Parameters discard values.
            return new AnalyzeTestModel
            {
                analyseModeText = AnalyzeModeWords.GetText(analyseInfo.AnalyseMode),
                analyseTime = analyseInfo.AnalyseTime,
                tubePosition = analyseInfo.TubePosition,
                type = srcTest.Type,
                testID = srcTest.Identifier,
                isCurrent = srcTest.State == ResultType.Matched,
                instrumentName = string.IsNullOrEmpty(analyseInfo.InstrumentName) ? analyseInfo.InstrumentSerialNo : analyseInfo.InstrumentName,
                paramModel = GetParamModels(srcTest, curUnits)
            };
        }

        /// <summary>
        /// Returns null for a null test or unit map, or for any test type other than Crp and SAA.
        /// For those two types it converts each source parameter to the current unit and wraps it
        /// in a ParamModel. It then asks InstrumentService to set the use type of each model for
        /// this one test.
        /// </summary>
        private static List<ParamModel> GetParamModels(ITest test, Dictionary<string, string> curUnits)
        {
            if (test == null || curUnits == null)
            {
                return null;
            }

            if (test.Type != TestType.Crp && test.Type != TestType.SAA)
            {
                return null;
            }

            Parameters sources = test.Parameters;
            // Conversion runs before the ParamModels are built, so the models are made from the
            // converted parameters.
            sources.ForEach(p => UnitConvertor.ConvertParamToCurrentUnit(p, curUnits));
            List<ParamModel> targets = sources.Select(p => new ParamModel(p)).ToList();
            InstrumentService.Instance.SetParamUseType(new List<ITest> { test }, targets, (p, m) => p.SetParamUseType(m));
            return targets;
        }
    }

    /// <summary>
    /// Orders first by the numeric value of the test type, then by analysis time. A null test
    /// counts as Unknown type with no time. A missing time counts as DateTime.MinValue, so among
    /// tests of one type, untimed ones sort before timed ones.
    /// </summary>
    internal class AnalyzeTestModelComparer : IComparer<ITest>
    {
        public int Compare(ITest test1, ITest test2)
        {
            var type1 = test1 == null ? TestType.Unknown : test1.Type;
            var type2 = test2 == null ? TestType.Unknown : test2.Type;
            int typeCompare = (int)type1 - (int)type2;

            if (typeCompare != 0)
            {
                return typeCompare;
            }

            var time1 = test1 == null ? null : test1.AnalyzeTime;
            var time2 = test2 == null ? null : test2.AnalyzeTime;

            DateTime t1 = !time1.HasValue ? DateTime.MinValue : time1.Value;
            DateTime t2 = !time2.HasValue ? DateTime.MinValue : time2.Value;
            return DateTime.Compare(t1, t2);
        }
    }
}
