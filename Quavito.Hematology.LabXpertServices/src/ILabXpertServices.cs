namespace Quavito.Hematology.LabXpertServices {
    [System.Runtime.Serialization.DataContractAttribute(Name="SampleEmergencyWordsProvider", Namespace="http://datacontracts.example/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class SampleEmergencyWordsProvider : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyASAP {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyNone {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencyRoutine {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmergencySTAT {get; set;}
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ParaNameWordsProvider", Namespace="http://labdata.example/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class ParaNameWordsProvider : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AbnormalParams {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BasCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BasPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConCrp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Crp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultCrp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Eag {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EosCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EosPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EosbfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EosbfPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FrcCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FrcPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HSCrp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string H_Ipf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string H_NRPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hba1 {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hba1cIfcc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hba1cMonos {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hba1cNgsp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hbf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hct {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hdw {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HfbfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HfbfPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HfcCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HfcPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hfr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hgb {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HyperPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HypoPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImeCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImePercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImgCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImgPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InRCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InRPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ipf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IpfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Irf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string L_NRPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Lfr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Lmcv {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Lrbc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LybfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LybfPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LymCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LymPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LymX {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LymY {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LymZ {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MacCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MacPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mch {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mchc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mchr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mcv {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mfr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MicCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MicPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MnCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MnPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MobfPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonX {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonY {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MonZ {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mpc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mpm {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mpv {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mrv {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuCountbf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuPerbf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuX {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuY {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NeuZ {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nlr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NrbcCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NrbcPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pct {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pdw {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PdwSD {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plcc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plcr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plr {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plt {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PltI {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PltO {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PmnCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PmnPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RawCrp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Rbc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RbcBf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RbcO {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RbcbfR {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RdwCV {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RdwSD {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RetCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RetPercent {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Rhe {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Rpi {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Saa {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SaaCrp {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Smcv {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Srbc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TncB {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TncD {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TncN {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TncbfCount {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Wbc {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcB {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcBf {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcD {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcN {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcO {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WbcR {get; set;}
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="UnitConvertInfoCollection", Namespace="http://quavito.labxpert.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UnitConvertInfoCollection : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UnitConvertInfo[] Infos {get; set;}
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="UnitConvertInfo", Namespace="http://quavito.labxpert.com/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UnitConvertInfo : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Digit {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxDisplayValue {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinDisplayOrMaxDisplayDefaultUnit {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MinDisplayValue {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParamName {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Power {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitFormat {get; set;}
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="NoCanEditParamCollection", Namespace="http://labdata.example/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class NoCanEditParamCollection : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] NoCanEditParams {get; set;}
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CrpParamCollection", Namespace="http://labdata.example/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class CrpParamCollection : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {get; set;}
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] CrpParams {get; set;}
    }
}
