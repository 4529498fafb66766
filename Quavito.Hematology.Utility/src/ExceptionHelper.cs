/*
 * Classifies an exception as critical by testing its runtime type against a fixed list of
 * framework exception types, returning true on the first match. It is a stateless extension method
 * on Exception, so callers can write ex.IsCritialException(). Because every test uses 'is',
 * derived types match too: for example, MissingMethodException counts through
 * MemberAccessException, and DllNotFoundException counts through TypeLoadException.
 */
using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// breif:异常帮助类.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Only SystemException subtypes can count as critical; anything else returns false
        /// immediately.
        /// </summary>
        public static bool IsCritialException(this Exception e)
        {
            // A null argument also returns false here, because null is never an instance of any
            // type, so calling the extension on a null reference does not throw. Exceptions that
            // derive straight from Exception, such as ApplicationException and its subtypes, also
            // stop at this check.
            if (!(e is SystemException))
                return false;
            // 'is' also matches subclasses, so TaskCanceledException counts through
            // OperationCanceledException. Cancellation and thread interruption are grouped here
            // too, so true does not mean the runtime is corrupted.
            return e is OutOfMemoryException || e is StackOverflowException || 
                e is DataMisalignedException || e is ExecutionEngineException || 
                e is MemberAccessException || e is AccessViolationException ||
                e is AppDomainUnloadedException || e is BadImageFormatException ||
                e is CannotUnloadAppDomainException || e is TypeUnloadedException || 
                e is ContextMarshalException || e is TypeLoadException || 
                e is InvalidProgramException || e is System.OperationCanceledException ||
                e is TypeInitializationException ||
                e is System.Runtime.InteropServices.COMException ||
                e is System.Runtime.InteropServices.SEHException || e is System.Runtime.InteropServices.InvalidOleVariantTypeException ||
                e is System.Runtime.InteropServices.MarshalDirectiveException || e is System.Runtime.InteropServices.InvalidComObjectException ||
                e is System.Runtime.InteropServices.SafeArrayRankMismatchException || e is System.Runtime.InteropServices.SafeArrayTypeMismatchException ||
                e is System.Security.VerificationException || e is System.Reflection.AmbiguousMatchException ||
                e is System.Reflection.ReflectionTypeLoadException || e is System.Threading.AbandonedMutexException || 
                e is System.Threading.SynchronizationLockException || e is System.Threading.ThreadAbortException ||
                e is System.Threading.ThreadInterruptedException || e is System.Threading.ThreadStateException ||
                e is System.Threading.ThreadStartException || e is System.Threading.SemaphoreFullException ||
                e is System.Resources.MissingManifestResourceException || e is System.Resources.MissingSatelliteAssemblyException ||
                e is System.Security.Policy.PolicyException || e is System.Security.Principal.IdentityNotMappedException ||
                e is System.ComponentModel.LicenseException || e is System.ComponentModel.WarningException;
        }
    }
}
