namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GraphDataType", Namespace="http://datacontracts.example/")]
    public enum GraphDataType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wbc = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rbc = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Plt = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Baso = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Diff = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ret = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nrbc = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PltO = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetExt = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wnb = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcVhf = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RbcSct = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Chromato = 12,
    }
}
