using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.LabXpertServices {
    
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="UserCustomParameterDto", Namespace="http://contracts.example/")]
    [DebuggerStepThrough()]
    public class UserCustomParameterDto : object, IExtensibleDataObject, IEquatable<UserCustomParameterDto> {
        
        private ExtensionDataObject extensionDataField;
        
        private string FormulaField;
        
        private System.Nullable<double> HighLimitField;
        
        private bool IsUseField;
        
        private System.Nullable<double> LowLimitField;
        
        private string ParamNameField;
        
        private int PrecisionField;
        
        private string UnitField;

        [DataMember()]
        public string Formula {
            get {
                return this.FormulaField;
            }
            set {
                this.FormulaField = value;
            }
        }

        [DataMember()]
        public System.Nullable<double> HighLimit {
            get {
                return this.HighLimitField;
            }
            set {
                this.HighLimitField = value;
            }
        }

        [DataMember()]
        public bool IsUse {
            get {
                return this.IsUseField;
            }
            set {
                this.IsUseField = value;
            }
        }

        [DataMember()]
        public System.Nullable<double> LowLimit {
            get {
                return this.LowLimitField;
            }
            set {
                this.LowLimitField = value;
            }
        }

        [DataMember()]
        public string ParamName {
            get {
                return this.ParamNameField;
            }
            set {
                this.ParamNameField = value;
            }
        }

        [DataMember()]
        public int Precision {
            get {
                return this.PrecisionField;
            }
            set {
                this.PrecisionField = value;
            }
        }

        [DataMember()]
        public string Unit {
            get {
                return this.UnitField;
            }
            set {
                this.UnitField = value;
            }
        }

        public static bool operator ==(UserCustomParameterDto obj1, UserCustomParameterDto obj2) {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(UserCustomParameterDto obj1, UserCustomParameterDto obj2) {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override bool Equals(object obj) {
            return Equals(obj as UserCustomParameterDto);
        }

        public bool Equals(UserCustomParameterDto other) {
            if ((object)other == null) return false;

            var formula1 = Formula == null ? null : Formula.Replace(" ", "");
            var formula2 = other.Formula == null ? null : other.Formula.Replace(" ", "");

            return this.ParamName == other.ParamName &&
                this.LowLimit == other.LowLimit &&
                this.HighLimit == other.HighLimit &&
                this.Unit == other.Unit &&
                this.Precision == other.Precision &&
                this.IsUse == other.IsUse &&
                formula1 == formula2;
        }

        public override int GetHashCode() {
            return this.ParamName == null ? 0 : this.ParamName.GetHashCode();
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
