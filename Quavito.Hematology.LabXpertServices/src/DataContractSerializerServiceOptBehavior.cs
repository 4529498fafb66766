/*
 * Endpoint behavior that sets MaxItemsInObjectGraph on the data-contract serializer of every
 * operation of an endpoint, on both the client side and the service dispatch side. The constructor
 * is private, so the only instance comes from Instance, and a value set through
 * MaxItemsInObjectGraph applies to each endpoint the behavior is applied to afterwards.
 * ApplySerializationSettings does the work. The two Apply methods call it with the stored value,
 * which defaults to int.MaxValue. AddBindingParameters and Validate do nothing.
 */
using System.ServiceModel.Description;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 表示WCF对象的行为
    /// </summary>
    public class DataContractSerializerServiceOptBehavior : IEndpointBehavior
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        private DataContractSerializerServiceOptBehavior() { }

        /// <summary>
        /// 表示WCF对象的行为的实例
        /// </summary>
        public static DataContractSerializerServiceOptBehavior Instance
        {
            get
            {
                // Created on first read, and every later read returns the same object, so all
                // endpoints given Instance share one MaxItemsInObjectGraph value.
                if (instance == null)
                {
                    instance = new DataContractSerializerServiceOptBehavior();
                }
                return instance;
            }
        }

        /// <summary>
        /// 在对象图中最大的条目
        /// </summary>
        private int maxItemsInObjectGraph = int.MaxValue;


        /// <summary>
        /// 应用序列化的设置
        /// </summary>
        /// <param name="endpoint">服务器端点</param>
        /// <param name="maxItemsInObjectGraph">在对象图中最大的条目</param>
        internal static void ApplySerializationSettings(ServiceEndpoint endpoint, int maxItemsInObjectGraph)
        {
            // Walks the operations of the endpoint's contract; the endpoint's own behavior list is
            // not changed.
            foreach (OperationDescription op in endpoint.Contract.Operations)
            {
                foreach (IOperationBehavior b in op.Behaviors)
                {
                    DataContractSerializerOperationBehavior dcb =
                        b as DataContractSerializerOperationBehavior;
                    // Operations whose serializer behavior is of another type, such as
                    // XmlSerializerOperationBehavior, are skipped and keep their own limits.
                    if (dcb != null)
                    {
                        dcb.MaxItemsInObjectGraph = maxItemsInObjectGraph;
                    }
                }
            }
        }

        #region IEndpointBehavior Members

        /// <summary>
        /// 表示WCF对象的行为
        /// </summary>
        private static DataContractSerializerServiceOptBehavior instance;

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="endpoint">服务器节点</param>
        /// <param name="bindingParameters">绑定参数</param>
        void System.ServiceModel.Description.IEndpointBehavior.AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// 应用客户端
        /// </summary>
        /// <param name="endpoint">服务器节点</param>
        /// <param name="clientRuntime">客户端方法的行为</param>
        void System.ServiceModel.Description.IEndpointBehavior.ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            // Runs when WCF builds the client runtime for the endpoint, and uses the value held at
            // that moment.
            ApplySerializationSettings(endpoint, maxItemsInObjectGraph);
        }

        /// <summary>
        /// 应用服务器
        /// </summary>
        /// <param name="endpoint">服务器节点</param>
        /// <param name="endpointDispatcher">消息的调顿对象</param>
        void System.ServiceModel.Description.IEndpointBehavior.ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
            // Does the same on the service side, when the endpoint dispatcher is built.
            ApplySerializationSettings(endpoint, maxItemsInObjectGraph);
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="endpoint">服务器节点</param>
        void System.ServiceModel.Description.IEndpointBehavior.Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {
        }
        #endregion

        /// <summary>
        /// 在对象图中最大的条目
        /// </summary>
        public int MaxItemsInObjectGraph {
            get {
                return maxItemsInObjectGraph;
            }
            set {
                // The value is not validated; a new value reaches only endpoints whose Apply
                // methods run after it is set.
                maxItemsInObjectGraph = value;
            }
        }
    }
}
