/*
 * Extension method that adds an endpoint behavior to a WCF client's endpoint, skips a null
 * behavior, and returns the same client so calls can be chained.
 */
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Quavito.Hematology.LabXpertServices {
    /// <summary>
    /// Wcf客户端继承
    /// </summary>
    public static class ClientBaseExt {
        public static ClientBase<T> AddBehavior<T>(this ClientBase<T> src, IEndpointBehavior behavior) where T : class {
            if (behavior != null) {
                src.Endpoint.Behaviors.Add(behavior);
            }

            return src;
        }
    }
}
