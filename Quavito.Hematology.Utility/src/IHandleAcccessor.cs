/*
 * Declares a single read-only property exposing a native handle as IntPtr.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public interface IHandleAcccessor
    {
        IntPtr Handle { get; }
    }
}
