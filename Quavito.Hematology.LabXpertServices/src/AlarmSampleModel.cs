namespace Quavito.Hematology.LabXpertServices
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AlarmSampleModel", Namespace = "http://interactive.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class AlarmSampleModel : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int ASAPSamplesCountField;

        private int DangerSamplesCountField;

        private int STATSamplesCountField;

        private int TATAlarmSamplesCountField;

        private int TATWarningSamplesCountField;

        public bool HasUrgencySample()
		{
			return DangerSamplesCount != 0 || TATAlarmSamplesCount != 0 || TATWarningSamplesCount != 0 || STATSamplesCount != 0 || ASAPSamplesCount != 0;
		}

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ASAPSamplesCount
        {
            get
            {
                return this.ASAPSamplesCountField;
            }
            set
            {
                this.ASAPSamplesCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DangerSamplesCount
        {
            get
            {
                return this.DangerSamplesCountField;
            }
            set
            {
                this.DangerSamplesCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int STATSamplesCount
        {
            get
            {
                return this.STATSamplesCountField;
            }
            set
            {
                this.STATSamplesCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TATAlarmSamplesCount
        {
            get
            {
                return this.TATAlarmSamplesCountField;
            }
            set
            {
                this.TATAlarmSamplesCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TATWarningSamplesCount
        {
            get
            {
                return this.TATWarningSamplesCountField;
            }
            set
            {
                this.TATWarningSamplesCountField = value;
            }
        }
    }
}
