namespace Quavito.Hematology.LabXpertServices {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="HighLowAlaram", Namespace="http://datacontracts.example/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum HighLowAlaram : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 2,
    }
}
