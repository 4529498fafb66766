/*
 * Declares four outcomes of waiting on a kernel object handle: Fail, Object, Abandoned or Timeout.
 */
using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;


namespace Quavito.Hematology.Utility
{
    public enum KernelObjectHandleWaitResultType
    {
        Fail,
        Object,
        Abandoned,
        Timeout
    }
}
