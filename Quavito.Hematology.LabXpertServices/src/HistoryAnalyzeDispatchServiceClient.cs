namespace Quavito.Hematology.LabXpertServices
{
	using System.Diagnostics;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using Quavito.Hematology.Applications;
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    	public class HistoryAnalyzeDispatchServiceClient : System.ServiceModel.ClientBase<HistoryAnalyzeDispatchService>, HistoryAnalyzeDispatchService
    	{
    		public HistoryAnalyzeDispatchServiceClient()
    		{
    		}
    		
    		public HistoryAnalyzeDispatchServiceClient(string endpointConfigurationName) : 
    				base(endpointConfigurationName)
    		{
    		}
    		
    		public HistoryAnalyzeDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
    				base(endpointConfigurationName, remoteAddress)
    		{
    		}
    		
    		public HistoryAnalyzeDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
    				base(endpointConfigurationName, remoteAddress)
    		{
    		}
    		
    		public HistoryAnalyzeDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
    				base(binding, remoteAddress)
    		{
    		}
    		
    		public RouteDataModel SampleRouteTrace(string id, string samplekey)
    		{
    			return base.Channel.SampleRouteTrace(id, samplekey);
    		}
    	}
}
