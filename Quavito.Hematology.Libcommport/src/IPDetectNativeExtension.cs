/*
 * Filters a node's fixed-size IVD slot array down to entries whose type lies strictly between the
 * first and last enum markers, dropping unused slots.
 */
using System;
using System.Linq;

namespace Quavito.Hematology.Libcommport
{
    public static class IPDetectNativeExtension
    {
        #region Method

        public static IPDetectNativeMethods.SingalIvdInfo[] ValidSingalIvdInfo( this IPDetectNativeMethods.NodeIvdInfo info )
        {
            return info.IvdInfos.Where( i => IPDetectNativeMethods.IsDetectIpTypeValid( i.Type ) ).ToArray();
        }
        #endregion Method
    }
}
