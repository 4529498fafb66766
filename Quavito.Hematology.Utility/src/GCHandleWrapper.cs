/*
 * Owns a GCHandle on a managed object so that the handle is freed when the wrapper is disposed.
 * Alloc is the only way to create a wrapper. ToIntPtr turns its handle into a pointer that native
 * code can hold, and FromIntPtr turns such a pointer back into the target.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    public class GCHandleWrapper<TTarget> : DisposableObjectBase
    {
        /// <summary>
        /// Null before Alloc assigns it and again after Dispose frees it; in those states Target
        /// gives default and ToIntPtr gives IntPtr.Zero.
        /// </summary>
        private GCHandle? handle = null;

        private GCHandleWrapper() { }

        public TTarget Target 
        {
            get
            {
                if (handle.HasValue)
                {
                    return (TTarget)handle.Value.Target;
                }
                return default(TTarget);
            }
        }

        public static GCHandleWrapper<TTarget> Alloc(TTarget target, GCHandleType handleType)
        {
            return new GCHandleWrapper<TTarget> 
            { 
                handle = GCHandle.Alloc(target, handleType) 
            };
        }

        public static IntPtr ToIntPtr(GCHandleWrapper<TTarget> handle)
        {
            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            if (handle.handle.HasValue)
            {
                return GCHandle.ToIntPtr(handle.handle.Value);
            }
            return IntPtr.Zero;
        }

        public static TTarget FromIntPtr(IntPtr gchandlePtr)
        {
            GCHandle handle = GCHandle.FromIntPtr(gchandlePtr);
            object target = handle.Target;
            // A null target, or one of another type, fails the is test and yields default instead
            // of an InvalidCastException.
            if (target is TTarget)
            {
                return (TTarget)target;
            }
            return default(TTarget);
        }

        protected override void Dispose(bool isDisposing)
        {
 	        base.Dispose(isDisposing);
            if (handle.HasValue)
            {
                handle.Value.Free();
                // Clearing the field makes a second Dispose skip Free, which must not run twice on
                // the same handle.
                handle = null;
            }
        }
    }
}
