namespace Quavito.Hematology.Utility
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the com object.
    /// </summary>
    /// <typeparam name="T">The type of com object.</typeparam>
    public class ComObjectBase<T> : DisposableObjectBase
        where T : class, new()
    {
        /// <summary>
        /// The com object.
        /// </summary>
        private T comObj = new T();

        /// <summary>
        /// Gets the com object.
        /// </summary>
        /// <typeparam name="TInterface">The type of interface.</typeparam>
        /// <returns>The com object whose type is specified by type parameter.</returns>
        public TInterface GetComObject<TInterface>() where TInterface : class
        {
            // The "as" cast returns null when the object does not support TInterface, rather than
            // throwing. It also returns null after Dispose.
            return this.comObj as TInterface;
        }

        /// <summary>
        /// Gets the com object.
        /// </summary>
        /// <returns>The com object.</returns>
        public T GetComObject()
        {
            // This is null after Dispose.
            return this.comObj;
        }

        /// <summary>
        /// Clean the unmanaged resources.
        /// </summary>
        /// <param name="isDisposing">Value indicating whether this is disposing.</param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // already released.
            T tempObj = this.comObj;
            // The field is cleared before the release, so a second Dispose finds null and returns.
            // The release happens at most once.
            this.comObj = null;
            if (tempObj == null)
            {
                return;
            }

            // Once the wrapper's reference count reaches zero, any reference handed out earlier
            // through GetComObject can no longer be used.
            Marshal.ReleaseComObject(tempObj);
            tempObj = null;
        }
    }
}
