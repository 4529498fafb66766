using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.LabXpertServices {
    
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="TestModel", Namespace="http://quavito.labxpert.example/", IsReference=true)]
    [DebuggerStepThrough()]
    public class TestModel : IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private System.Collections.Generic.Dictionary<GraphDataType, byte[]> AllGraphicsField;
        
        private AnalyseInfo AnalyseInfoField;
        
        private string AnalyseModeTextField;
        
        private CrpAnalyseInfo CrpAnalyseInfoField;
        
        private AbnormalAlert[] FlagAlarmsField;
        
        private GraphData GraphDataField;
        
        private GraphDataType[] GraphDataTypesField;
        
        private string IdentifierField;
        
        private bool IsCurrentTestField;
        
        private bool IsMicroCorrectedField;
        
        private bool IsPrintableField;
        
        private MicroCheckVerifyInfo MicroCheckVerifyInfoField;
        
        private ReportType ModelReportTypeField;
        
        private ParamModel[] ParametersField;
        
        private QFlagValue[] QFlagsField;
        
        private GraphDataType[] ReportGraphDataTypesField;
        
        private GraphDataType[] ResearchGraphDataTypesField;
        
        private AnalyseInfo SaaAnalyseInfoField;
        
        private SmearAnalyseInfo SmearAnalyseInfoField;
        
        private SmearResult SmearResultField;

        [DataMember()]
        public System.Collections.Generic.Dictionary<GraphDataType, byte[]> AllGraphics {
            get {
                return this.AllGraphicsField;
            }
            set {
                this.AllGraphicsField = value;
            }
        }

        [DataMember()]
        public AnalyseInfo AnalyseInfo {
            get {
                return this.AnalyseInfoField;
            }
            set {
                this.AnalyseInfoField = value;
            }
        }

        [DataMember()]
        public string AnalyseModeText {
            get {
                return this.AnalyseModeTextField;
            }
            set {
                this.AnalyseModeTextField = value;
            }
        }

        [DataMember()]
        public CrpAnalyseInfo CrpAnalyseInfo {
            get {
                return this.CrpAnalyseInfoField;
            }
            set {
                this.CrpAnalyseInfoField = value;
            }
        }

        [DataMember()]
        public AbnormalAlert[] FlagAlarms {
            get {
                return this.FlagAlarmsField;
            }
            set {
                this.FlagAlarmsField = value;
            }
        }

        [DataMember()]
        public GraphData GraphData {
            get {
                return this.GraphDataField;
            }
            set {
                this.GraphDataField = value;
            }
        }

        [DataMember()]
        public GraphDataType[] GraphDataTypes {
            get {
                return this.GraphDataTypesField;
            }
            set {
                this.GraphDataTypesField = value;
            }
        }

        [DataMember()]
        public string Identifier {
            get {
                return this.IdentifierField;
            }
            set {
                this.IdentifierField = value;
            }
        }

        [DataMember()]
        public bool IsCurrentTest {
            get {
                return this.IsCurrentTestField;
            }
            set {
                this.IsCurrentTestField = value;
            }
        }

        [DataMember()]
        public bool IsMicroCorrected {
            get {
                return this.IsMicroCorrectedField;
            }
            set {
                this.IsMicroCorrectedField = value;
            }
        }

        [DataMember()]
        public bool IsPrintable {
            get {
                return this.IsPrintableField;
            }
            set {
                this.IsPrintableField = value;
            }
        }

        [DataMember()]
        public MicroCheckVerifyInfo MicroCheckVerifyInfo {
            get {
                return this.MicroCheckVerifyInfoField;
            }
            set {
                this.MicroCheckVerifyInfoField = value;
            }
        }

        [DataMember()]
        public ReportType ModelReportType {
            get {
                return this.ModelReportTypeField;
            }
            set {
                this.ModelReportTypeField = value;
            }
        }

        [DataMember()]
        public ParamModel[] Parameters {
            get {
                return this.ParametersField;
            }
            set {
                this.ParametersField = value;
            }
        }

        [DataMember()]
        public QFlagValue[] QFlags {
            get {
                return this.QFlagsField;
            }
            set {
                this.QFlagsField = value;
            }
        }

        [DataMember()]
        public GraphDataType[] ReportGraphDataTypes {
            get {
                return this.ReportGraphDataTypesField;
            }
            set {
                this.ReportGraphDataTypesField = value;
            }
        }

        [DataMember()]
        public GraphDataType[] ResearchGraphDataTypes {
            get {
                return this.ResearchGraphDataTypesField;
            }
            set {
                this.ResearchGraphDataTypesField = value;
            }
        }

        [DataMember()]
        public AnalyseInfo SaaAnalyseInfo {
            get {
                return this.SaaAnalyseInfoField;
            }
            set {
                this.SaaAnalyseInfoField = value;
            }
        }

        [DataMember()]
        public SmearAnalyseInfo SmearAnalyseInfo {
            get {
                return this.SmearAnalyseInfoField;
            }
            set {
                this.SmearAnalyseInfoField = value;
            }
        }

        [DataMember()]
        public SmearResult SmearResult {
            get {
                return this.SmearResultField;
            }
            set {
                this.SmearResultField = value;
            }
        }
        public AnalyseInfoBase GetAnalyzeInfo(TestType type) {
            switch (type) {
                case TestType.BloodRoutine:
                case TestType.HbA1c:
                    return AnalyseInfo;
                case TestType.Crp:
                    return CrpAnalyseInfo;
                case TestType.Smear:
                    return SmearAnalyseInfo;
                case TestType.SAA:
                    return SaaAnalyseInfo;
                default:
                    return null;
            }
        }

        private string[] TestIdsField;

        [DataMember()]
        public string[] TestIds {
            get {
                return this.TestIdsField;
            }
            set {
                this.TestIdsField = value;
            }
        }

        private ThirdPartyScanningTestModel ThirdPartyScanningTestField;

        [DataMember()]
        public ThirdPartyScanningTestModel ThirdPartyScanningTest {
            get {
                return this.ThirdPartyScanningTestField;
            }
            set {
                this.ThirdPartyScanningTestField = value;
            }
        }

        private string crpTestIdField;

        [DataMember()]
        public string crpTestId {
            get {
                return this.crpTestIdField;
            }
            set {
                this.crpTestIdField = value;
            }
        }

        private string saaTestIdField;

        [DataMember()]
        public string saaTestId {
            get {
                return this.saaTestIdField;
            }
            set {
                this.saaTestIdField = value;
            }
        }

        public List<string> GetCurrentTestIds() {
            List<String> currentList = new List<string>(); ;
            string bloodRoutineid = this.Identifier;
            string crpId = this.crpTestId;
            string saaId = this.saaTestId;

            currentList.Add(bloodRoutineid);
            currentList.Add(crpId);
            currentList.Add(saaId);
            currentList.RemoveAll(m => string.IsNullOrEmpty(m));
            return currentList;
        }

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
