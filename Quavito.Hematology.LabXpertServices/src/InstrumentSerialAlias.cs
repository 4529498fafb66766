namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstrumentSerialAlias", Namespace="http://datacontracts.example/")]
    public enum InstrumentSerialAlias : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6800 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6000NoRet = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6000Ret = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6000 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BloodRoutine = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Crp = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Smear = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SupportReexam = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC6800Plus = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500 = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500B = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500CRP = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500Ret = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500NotRet = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HBA = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC7500CS = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC60RVet = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC5000Vet = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BC75RVet = 19,
    }
}
