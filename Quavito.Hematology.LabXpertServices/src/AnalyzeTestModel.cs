using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="AnalyzeTestModel", Namespace="http://quavito.labxpert.example/", IsReference=true)]
    [DebuggerStepThrough]
    public class AnalyzeTestModel : IRepeatTest, IExtensibleDataObject
    {
		private ExtensionDataObject extensionDataField;

		private string AnalyseModeTextField;

		private DateTime? AnalyseTimeField;

		private string InstrumentNameField;

		private bool IsCurrentTestField;

		private ParamModel[] ParametersField;

		private ReportType ReportTypeField;

		private string TestIDField;

		private TubePosition TubePositionField;

		private TestType TypeField;

		[DataMember]
		public string AnalyseModeText
		{
			get
			{
				return this.AnalyseModeTextField;
			}
			set
			{
				this.AnalyseModeTextField = value;
			}
		}

		[DataMember]
		public DateTime? AnalyseTime
		{
			get
			{
				return this.AnalyseTimeField;
			}
			set
			{
				this.AnalyseTimeField = value;
			}
		}

		[DataMember]
		public string InstrumentName
		{
			get
			{
				return this.InstrumentNameField;
			}
			set
			{
				this.InstrumentNameField = value;
			}
		}

		[DataMember]
		public bool IsCurrentTest
		{
			get
			{
				return this.IsCurrentTestField;
			}
			set
			{
				this.IsCurrentTestField = value;
			}
		}

        [DataMember]
		public ParamModel[] Parameters
		{
			get
			{
				return this.ParametersField;
			}
			set
			{
				this.ParametersField = value;
			}
		}

		[DataMember]
		public ReportType ReportType
		{
			get
			{
				return this.ReportTypeField;
			}
			set
			{
				this.ReportTypeField = value;
			}
		}

		[DataMember]
		public string TestID
		{
			get
			{
				return this.TestIDField;
			}
			set
			{
				this.TestIDField = value;
			}
		}

		[DataMember]
		public TubePosition TubePosition
		{
			get
			{
				return this.TubePositionField;
			}
			set
			{
				this.TubePositionField = value;
			}
		}

		[DataMember]
		public TestType Type
		{
			get
			{
				return this.TypeField;
			}
			set
			{
				this.TypeField = value;
			}
		}

		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
    }
}
