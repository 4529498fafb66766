using System;
using System.Net.NetworkInformation;


namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Determines whether the overlapped IO operation is complete.
    /// </summary>
    public enum DetectOverlappedIOResult
    {
        /// <summary>
        /// Pending is 0, so it is the default value of this enum.
        /// </summary>
        Pending,
        Finished,
        Exception
    }
}
