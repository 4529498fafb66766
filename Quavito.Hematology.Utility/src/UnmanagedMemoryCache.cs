using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Helps to manage unmanaged memory.
    /// </summary>
    public class UnmanagedMemoryCache : DisposableObjectBase
    {
        /// <summary>
        /// The cache owns every handle it returns, and disposing the cache frees them all. Callers
        /// must not use a handle after that.
        /// </summary>
        private List<UnmanagedMemoryHandle> memories = new List<UnmanagedMemoryHandle>();

        /// <summary>
        /// Create new unmanaged memory.
        /// </summary>
        /// <param name="data">The data.</param>
        public UnmanagedMemoryHandle New<T>(params T[] data)
        {
            UnmanagedMemoryHandle handle = UnmanagedMemoryHandle.Create<T>(data);
            if (handle == null)
            {
                // When creation fails, nothing is tracked and the caller gets null.
                return null;
            }
            memories.Add(handle);
            return handle;
        }

        /// <summary>
        /// News the specified bytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        public UnmanagedMemoryHandle New(byte[] bytes)
        {
            UnmanagedMemoryHandle handle = new UnmanagedMemoryHandle(bytes);
            memories.Add(handle);
            return handle;
        }

        /// <summary>
        /// Releases unmanaged and managed resources.
        /// </summary>
        /// <param name="isDisposing">If set to <c>true</c>, releases both managed and unmanaged resources; otherwise, releases only unmanaged resources.</param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Each handle is freed, then the list is cleared, so a second dispose has nothing left
            // to free.
            memories.ForEach(m => m.Dispose());
            memories.Clear();
        }
    }
}
