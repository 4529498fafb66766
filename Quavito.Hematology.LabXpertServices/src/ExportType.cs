namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportType", Namespace="http://datacontracts.example/")]
    public enum ExportType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Selected = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecifyDateTime = 2,
    }
}
