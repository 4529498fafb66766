namespace Quavito.Hematology.LabXpertServices
{
    using System.Runtime.Serialization;
    using System;
    using Quavito.Hematology.Utility;

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DailySampleStatisticKey", Namespace = "http://labsystems.example/")]
    public class DailySampleStatisticKey : System.IEquatable<DailySampleStatisticKey>, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string StatisticAnalyseModeField;

        private BloodMode StatisticBloodModeField;

        public DailySampleStatisticKey(BloodMode srcstatisticBloodMode, string srcAnalyseMode)
        {
            this.StatisticBloodMode = srcstatisticBloodMode;
            this.StatisticAnalyseMode = srcAnalyseMode;
        }

        public static bool operator ==(DailySampleStatisticKey obj1, DailySampleStatisticKey obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(DailySampleStatisticKey obj1, DailySampleStatisticKey obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(DailySampleStatisticKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return this.StatisticAnalyseMode == other.StatisticAnalyseMode && this.StatisticBloodMode == other.StatisticBloodMode;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DailySampleStatisticKey);
        }

        public override int GetHashCode()
        {
            if (this.StatisticAnalyseMode == null)
            {
                return 0;
            }

            return this.StatisticAnalyseMode.GetHashCode();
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
        public string StatisticAnalyseMode
        {
            get
            {
                return this.StatisticAnalyseModeField;
            }
            set
            {
                this.StatisticAnalyseModeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public BloodMode StatisticBloodMode
        {
            get
            {
                return this.StatisticBloodModeField;
            }
            set
            {
                this.StatisticBloodModeField = value;
            }
        }
    }
}
