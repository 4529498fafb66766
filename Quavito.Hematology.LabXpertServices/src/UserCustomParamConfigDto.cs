namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="UserCustomParamConfigDto", Namespace="http://contracts.example/")]
    [DebuggerStepThrough()]
    public class UserCustomParamConfigDto : object, IExtensibleDataObject, IEquatable<UserCustomParamConfigDto> {
        
        private ExtensionDataObject extensionDataField;
        
        private bool IsComm2LisField;
        
        private UserCustomParameterDto[] UserCustomParamsField;
        
        [DataMember()]
        public bool IsComm2Lis {
            get {
                return this.IsComm2LisField;
            }
            set {
                this.IsComm2LisField = value;
            }
        }

        [DataMember()]
        public UserCustomParameterDto[] UserCustomParams {
            get {
                return this.UserCustomParamsField;
            }
            set {
                this.UserCustomParamsField = value;
            }
        }

        public static bool operator ==(UserCustomParamConfigDto obj1, UserCustomParamConfigDto obj2) {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(UserCustomParamConfigDto obj1, UserCustomParamConfigDto obj2) {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override bool Equals(object obj) {
            return Equals(obj as UserCustomParamConfigDto);
        }

        public bool Equals(UserCustomParamConfigDto other) {
            if ((object)other == null) return false;
            if (this.IsComm2Lis != other.IsComm2Lis) return false;

            var length1 = UserCustomParams == null ? 0 : UserCustomParams.Length;
            var length2 = other.UserCustomParams == null ? 0 : other.UserCustomParams.Length;

            if (length1 != length2) return false;

            for (int i = 0; i < length1; i++) {
                if (this.UserCustomParams[i] != other.UserCustomParams[i]) return false;
            }

            return true;
        }

        public override int GetHashCode() {
            return this.UserCustomParams == null ? 0 : this.UserCustomParams.Length;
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
