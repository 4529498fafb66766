namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstrumentQCChannelType", Namespace="http://datacontracts.example/")]
    public enum InstrumentQCChannelType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BloodRoutine = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CRP = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BodyFluid = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cS = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cE = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cV = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        A1cSetGroupChannels = 56,
    }
}
