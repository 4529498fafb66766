/*
 * Declares a delegate that takes an IAsyncResult and returns an object.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public delegate object AsynchronousOperationCallback(IAsyncResult result);
}
