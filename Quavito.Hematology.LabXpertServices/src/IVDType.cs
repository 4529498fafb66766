namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IVDType", Namespace="http://datacontracts.example/")]
    public enum IVDType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BloodRoutine = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CRP = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SMST = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Scanner = 4,
    }
}
