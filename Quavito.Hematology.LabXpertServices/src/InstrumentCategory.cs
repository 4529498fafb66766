namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InstrumentCategory", Namespace="http://datacontracts.example/")]
    public enum InstrumentCategory : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnKnown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BloodCell = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Biochemical = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Immune = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Urine = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Molecule = 5,
    }
}
