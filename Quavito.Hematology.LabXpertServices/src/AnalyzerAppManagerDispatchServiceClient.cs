namespace Quavito.Hematology.LabXpertServices {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnalyzerAppManagerDispatchServiceClient : System.ServiceModel.ClientBase<Quavito.Hematology.LabXpertServices.AnalyzerAppManagerDispatchService>, Quavito.Hematology.LabXpertServices.AnalyzerAppManagerDispatchService {
        
        public AnalyzerAppManagerDispatchServiceClient() {
        }
        
        public AnalyzerAppManagerDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnalyzerAppManagerDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyzerAppManagerDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyzerAppManagerDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LabXpertServices.CellaVisionCommunicationSpecification GetCellaVisionCommunicationConfig(string clientid) {
            return base.Channel.GetCellaVisionCommunicationConfig(clientid);
        }
        
        public bool SetCellaVisionCommunicationConfig(string clientid, LabXpertServices.CellaVisionCommunicationSpecification spec) {
            return base.Channel.SetCellaVisionCommunicationConfig(clientid, spec);
        }
        
        public string GetsDefaultAnalyzerProtocol(string clientid) {
            return base.Channel.GetsDefaultAnalyzerProtocol(clientid);
        }
        
        public CommonTypes.AnalyzerInfo[] GetAnalyzers(string clientid) {
            return base.Channel.GetAnalyzers(clientid);
        }
        
        public bool SetAnalyzers(string clientid, CommonTypes.AnalyzerInfo[] list, bool isActivelyChanged) {
            return base.Channel.SetAnalyzers(clientid, list, isActivelyChanged);
        }
        
        public int[] GetServerOccupiedTCPPort(string clientid) {
            return base.Channel.GetServerOccupiedTCPPort(clientid);
        }
        
        public int GetCellaVisionCommucationDefaultPort(string clientid) {
            return base.Channel.GetCellaVisionCommucationDefaultPort(clientid);
        }
        
        public CommonTypes.AnalyzerInfo[] SearchAnalyzers(string clientid) {
            return base.Channel.SearchAnalyzers(clientid);
        }
        
        public CommonTypes.RackOrder[] GetRackOrders(string clientid, string analyzerID) {
            return base.Channel.GetRackOrders(clientid, analyzerID);
        }
        
        public bool UpdateRackOrders(string clientid, string flowLineID, CommonTypes.RackOrder[] list) {
            return base.Channel.UpdateRackOrders(clientid, flowLineID, list);
        }
        
        public CommonTypes.TubeOrderData[] GetTubeOrders(string clientid, string analyzerID) {
            return base.Channel.GetTubeOrders(clientid, analyzerID);
        }
        
        public CommonTypes.TubeOrderData AddTubeOrder(string clientid, string analyzerID, CommonTypes.TubeOrderData order) {
            return base.Channel.AddTubeOrder(clientid, analyzerID, order);
        }
        
        public bool AddTubeOrders(string clientid, string analyzerID, CommonTypes.TubeOrderData[] orders) {
            return base.Channel.AddTubeOrders(clientid, analyzerID, orders);
        }
        
        public CommonTypes.TubeOrderData UpdateTubeOrder(string clientid, string analyzerID, CommonTypes.TubeOrderData order) {
            return base.Channel.UpdateTubeOrder(clientid, analyzerID, order);
        }
        
        public CommonTypes.TubeOrderData RedoTubeOrder(string clientid, string analyzerID, CommonTypes.TubeOrderData order) {
            return base.Channel.RedoTubeOrder(clientid, analyzerID, order);
        }
        
        public bool DeleteTubeOrder(string clientid, string analyzerID, string[] ids) {
            return base.Channel.DeleteTubeOrder(clientid, analyzerID, ids);
        }
        
        public string[] AutoCreateTubeOrdersSmpleIDs(string clientid, string startSampleId, int sampleCount) {
            return base.Channel.AutoCreateTubeOrdersSmpleIDs(clientid, startSampleId, sampleCount);
        }
        
        public CommonTypes.TubePosition[] AutoCreateTubeOrdersTubePos(string clientid, System.Nullable<int> rackNo, System.Nullable<int> tubeNo, int sampleCount) {
            return base.Channel.AutoCreateTubeOrdersTubePos(clientid, rackNo, tubeNo, sampleCount);
        }
        
        public string[] GetSupportRBModes(string clientid, string analyzerID) {
            return base.Channel.GetSupportRBModes(clientid, analyzerID);
        }
        
        public string[] GetSupportModes(string clientid, CommonTypes.InstrumentType instrumentType) {
            return base.Channel.GetSupportModes(clientid, instrumentType);
        }
        
        public string[] GetCustomSampleTabAnalyzeModeCollection(string clientid, string[] analyzerIds) {
            return base.Channel.GetCustomSampleTabAnalyzeModeCollection(clientid, analyzerIds);
        }
        
        public bool PollAnalyzerSummary(string clientid, string version) {
            return base.Channel.PollAnalyzerSummary(clientid, version);
        }
        
        public Applications.AnalyzerSummaryModel GetAnalyzerSummaryModel(string clientid) {
            return base.Channel.GetAnalyzerSummaryModel(clientid);
        }
        
        public string[] PollUnknownIvds(string clientid) {
            return base.Channel.PollUnknownIvds(clientid);
        }
        
        public bool DetectAndAuthorize(string clientid) {
            return base.Channel.DetectAndAuthorize(clientid);
        }
        
        public CommonTypes.InstrumentType[] GetInstrumentTypesBySerialAlias(string clientid, LabXpertServices.InstrumentSerialAlias alias) {
            return base.Channel.GetInstrumentTypesBySerialAlias(clientid, alias);
        }
        
        public bool IsMulInstrumentQCChannel(string clientid, CommonTypes.InstrumentType instrumentType) {
            return base.Channel.IsMulInstrumentQCChannel(clientid, instrumentType);
        }
        
        public int GetDataChannelDefautPort(string clientid) {
            return base.Channel.GetDataChannelDefautPort(clientid);
        }
        
        public bool IsSupportSuggestedSampleNo(string clientid, string analyzerID) {
            return base.Channel.IsSupportSuggestedSampleNo(clientid, analyzerID);
        }
        
        public string GetFlowLineNameByAnalyzerID(string clientid, string analyzerID) {
            return base.Channel.GetFlowLineNameByAnalyzerID(clientid, analyzerID);
        }
        
        public System.Collections.Generic.Dictionary<string, int> GetAnimalSpeciesByInstrumentType(string clientid, CommonTypes.InstrumentType instrumentType) {
            return base.Channel.GetAnimalSpeciesByInstrumentType(clientid, instrumentType);
        }
        
        public CoreDomains.ProtocolVersionDismatchRecord GetVersionDismatchInfo(string clientid) {
            return base.Channel.GetVersionDismatchInfo(clientid);
        }
    }
}
