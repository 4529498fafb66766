/*
 * Implements the dispose pattern: the public Dispose and the finalizer both route into virtual
 * Dispose(bool), which only records that the object is disposed, and subclasses override it to
 * free resources.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public class DisposableObjectBase : IDisposable
    {
        #region IDisposable Members

        private bool isDisposed;

        ~DisposableObjectBase()
        {
            Dispose(false);
        }

        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }

        /// <summary>
        /// 释放占用的资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Skips the finalizer, because cleanup has already run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            this.isDisposed = true;
        }

        #endregion
    }
}
