/*
 * Disposes an object only when it is non-null, so cleanup paths can call it unconditionally.
 */
using System;
using Quavito.Hematology.Utility;

namespace PrintPlatform.Common
{
    public static class ObjectHelper
    {
        public static void SafeDispose(IDisposable obj)
        {
            if (obj != null)
            {
                try
                {
                    obj.Dispose();
                }
                catch (Exception e)
                {
                    // Every Dispose exception is logged first, and only those classified as
                    // critical are rethrown.
                    ExceptionLog.WriteToLogFile(e);
                    if (ExceptionHelper.IsCritialException(e))
                        throw;
                }
            }
        }
    }
}
