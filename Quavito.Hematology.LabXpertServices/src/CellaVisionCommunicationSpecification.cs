using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LabXpertServices
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CellaVisionCommunicationSpecification", Namespace = "http://quavito.labxpert.com/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class CellaVisionCommunicationSpecification : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string EncodingAppConfigNameField;

        public static bool operator ==(CellaVisionCommunicationSpecification obj1, CellaVisionCommunicationSpecification obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CellaVisionCommunicationSpecification obj1, CellaVisionCommunicationSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(CellaVisionCommunicationSpecification other)
        {
            return !ReferenceEquals(other, null)
                && this.EncodingAppConfigName == other.EncodingAppConfigName;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CellaVisionCommunicationSpecification);
        }

        public override int GetHashCode()
        {
            return this.EncodingAppConfigName != null ? this.EncodingAppConfigName.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", new object[] {
                this.EncodingAppConfigName});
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
        public string EncodingAppConfigName
        {
            get
            {
                return this.EncodingAppConfigNameField;
            }
            set
            {
                this.EncodingAppConfigNameField = value;
            }
        }
    }
}
