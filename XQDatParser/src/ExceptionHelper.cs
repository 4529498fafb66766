/*
 * Classifies a caught exception as critical or not, so that catch-all handlers elsewhere can
 * swallow ordinary failures but rethrow severe runtime, interop, threading, reflection and
 * resource errors.
 */
using System;
using System.Security;
using System.Resources;
 
 
namespace XQDatParser
{
    internal static class ExceptionHelper
    {
        /// <summary>
        /// Returns true only when the exception is a SystemException and also matches one of the
        /// listed types; anything outside SystemException is never critical. The is checks also
        /// match subclasses, so MissingMethodException, which derives from MemberAccessException,
        /// counts as critical too.
        /// </summary>
        public static bool IsCritialException(Exception e)
        {
            if (!(e is System.SystemException))
            {
                return false;
            }
            // Any match negates one term and makes the whole condition false, which reaches return
            // true; an ArgumentException or IOException matches none and returns false.
            if (!(e is OutOfMemoryException) && !(e is System.StackOverflowException) && !(e is System.DataMisalignedException) 
                && !(e is System.MemberAccessException) && !(e is System.AccessViolationException) && !(e is System.AppDomainUnloadedException) && !(e is System.BadImageFormatException) && !(e is System.CannotUnloadAppDomainException) && !(e is System.TypeUnloadedException) && !(e is System.ContextMarshalException) && !(e is System.TypeLoadException) && !(e is System.InvalidProgramException) && !(e is System.OperationCanceledException) && !(e is System.TypeInitializationException) && !(e is System.Runtime.InteropServices.COMException) && !(e is System.Runtime.InteropServices.SEHException) && !(e is System.Runtime.InteropServices.InvalidOleVariantTypeException) && !(e is System.Runtime.InteropServices.MarshalDirectiveException) && !(e is System.Runtime.InteropServices.InvalidComObjectException) && !(e is System.Runtime.InteropServices.SafeArrayRankMismatchException) && !(e is System.Runtime.InteropServices.SafeArrayTypeMismatchException) && !(e is System.Security.VerificationException) && !(e is System.Reflection.AmbiguousMatchException) && !(e is System.Reflection.ReflectionTypeLoadException) && !(e is System.Threading.AbandonedMutexException) && !(e is System.Threading.SynchronizationLockException) && !(e is System.Threading.ThreadAbortException) && !(e is System.Threading.ThreadInterruptedException) && !(e is System.Threading.ThreadStateException) && !(e is System.Threading.ThreadStartException) && !(e is System.Threading.SemaphoreFullException) && !(e is MissingManifestResourceException) && !(e is MissingSatelliteAssemblyException) && !(e is System.ComponentModel.LicenseException) && !(e is System.ComponentModel.WarningException))
            {
                return false;
            }
            return true;
        }
    }
}
