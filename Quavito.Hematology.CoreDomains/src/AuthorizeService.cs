/*
 * Reports whether any detected entry has type DETECT_IP_TYPE_CAL3000, using one shared instance
 * created eagerly behind a private constructor. The native detection call runs on a task that the
 * caller waits on, and the result is logged before it is returned.
 */
using System;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    public class AuthorizeService : IAuthorizeService
    {
        private AuthorizeService() { }

        private static AuthorizeService instance = new AuthorizeService();
        public static AuthorizeService Instance
        {
            get { return AuthorizeService.instance; }
        }

        public bool DetectCanAuthorize()
        {
            bool hasCal3000 = false;
            IPDetectNativeMethods.NodeIvdInfo[] reexams = null;
            System.Threading.Tasks.Task[] tasks = new System.Threading.Tasks.Task[] { System.Threading.Tasks.Task.Factory.StartNew(() => { reexams = IPDetectNativeMethods.DetectIvdIPInfo(60003, 5000, 0); }) };
            // Waiting here means reexams is already assigned when it is read below. A null result
            // leaves the answer false. An exception from the native call is rethrown here, wrapped
            // in an AggregateException.
            System.Threading.Tasks.Task.WaitAll(tasks);
            if (reexams != null)
            { 
                hasCal3000 = reexams.Any(r => r.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_CAL3000); 
            }
            GenericLogger<TraceLogger>.RecordInfo("AuthorizeService.DetectAndAuthorize: hasCal3000 is {0}", hasCal3000);
            return hasCal3000;
        }
    }
}
