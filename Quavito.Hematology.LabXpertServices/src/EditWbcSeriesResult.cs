namespace Quavito.Hematology.LabXpertServices {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EditWbcSeriesResult", Namespace="http://datacontracts.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EditWbcSeriesResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoEditWbcsPercent = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EidtWbcsPercentAndSumEqualHundred = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EditWbcsPercentAndSumNoEqualHundred = 2,
    }
}
