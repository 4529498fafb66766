using System;
using System.Runtime.InteropServices;
using System.Text;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Represents a disposable object which has unmanaged memory and point to it.
    /// </summary>
    public class UnmanagedMemoryHandle : IDisposable
    {
        /// <summary>
        /// Length and Ptr change together: disposal resets both, so a freed handle reports zero
        /// length.
        /// </summary>
        private int length = 0;
        private IntPtr ptr = IntPtr.Zero;

        /// <summary>
        /// Prevents a default instance of the <see cref="UnmanagedMemoryHandle"/> class from being created.
        /// </summary>
        private UnmanagedMemoryHandle()
        {
        }

        /// <summary>
        /// Build a instance of <see cref="UnmanagedMemoryHandle"/> with the specified bytes,
        /// and assign it to unmanaged memory.
        /// </summary>
        /// <param name="data">The unmanaged memory will refer to these bytes.</param>
        public UnmanagedMemoryHandle(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // An empty array still goes through AllocHGlobal with a size of zero.
            length = data.Length;
            ptr = Marshal.AllocHGlobal(length);
            // The copy only runs into a non-zero pointer, and IsInvalid reports the other case.
            if (ptr != IntPtr.Zero)
            {
                Marshal.Copy(data, 0, ptr, Length);
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="UnmanagedMemoryHandle" /> is reclaimed by garbage collection.
        /// </summary>
        ~UnmanagedMemoryHandle()
        {
            // Calls Dispose here to make sure the unmanaged memory will be cleaned up during
            // finalizing.
            Dispose(false);
        }

        /// <summary>
        /// Gets the pointer to unmanaged memory.
        /// </summary>
        public IntPtr Ptr
        {
            get { return ptr; }
        }

        /// <summary>
        /// Gets the length of bytes in unmanaged memory.
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Gets a value indicating whether current instance is an invalid handle who handles unmanaged resource.
        /// </summary>
        public bool IsInvalid
        {
            get { return ptr == IntPtr.Zero; }
        }

        /// <summary>
        /// Create a <see cref="UnmanagedMemoryHandle"/> by copying the specified text.
        /// The memory uesd by copied text will be released when the <see cref="UnmanagedMemoryHandle"/> instance
        /// is destroyed.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="encoding">The encoding used to covert text to bytes.</param>
        /// <returns>
        /// A new <see cref="UnmanagedMemoryHandle"/> instance which points to given text or <c>null</c> if
        /// encoding or text was null or any bytes convertion error or memory allocation error occur.
        /// </returns>
        public static UnmanagedMemoryHandle Create(String text, Encoding encoding)
        {
            // Null text or a null encoding gives null instead of an exception, unlike the
            // constructor, which throws on null data.
            if (text == null || encoding == null)
            {
                return null;
            }

            byte[] convertedBytes = InteropHelper.GetVariableLengthBytes(encoding, text, null);
            // A failed byte conversion also gives null, so callers must check the result before
            // using it.
            return convertedBytes != null ? new UnmanagedMemoryHandle(convertedBytes) : null;
        }

        /// <summary>
        /// Creates the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static UnmanagedMemoryHandle Create<T>(params T[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            int dataLength = 0;
            int size = 0;
            int length = 0;
            IntPtr ptr = IntPtr.Zero;
            bool isSuccess = false;
            try
            {
                dataLength = data.Length;
                // Marshal.SizeOf throws ArgumentException for types it cannot marshal, such as
                // generic types; the finally block still logs that failure.
                size = Marshal.SizeOf(typeof(T));
                // For example, three 4-byte ints give 12 bytes.
                length = dataLength * size;
                ptr = Marshal.AllocHGlobal(length);
                if (ptr == IntPtr.Zero)
                {
                    return null;
                }
                for (int index = 0; index < dataLength; index++)
                {
                    // Each element is written at offset size * index. fDeleteOld is false because
                    // the new memory holds no earlier structure to free.
                    Marshal.StructureToPtr(data[index], (ptr + (size * index)), false);
                }
                // The private constructor takes over the filled buffer directly, so the data is
                // not copied a second time.
                UnmanagedMemoryHandle unmanagedMemory = new UnmanagedMemoryHandle();
                unmanagedMemory.length = length;
                unmanagedMemory.ptr = ptr;
                // This is set only once the handle is complete. An exception or the early null
                // return leaves it false, so the finally block logs the details.
                isSuccess = true;
                return unmanagedMemory;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "UnmanagedMemoryHandle.Create:fail, data is {0}, dataLength is {1}, size is {2}, length is {3}, ptr is {4}, isSuccess is {5}.",
                    data, dataLength, size, length, ptr, isSuccess);
            }
        }

        /// <summary>
        /// Release the memory occupied.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Copies the bytes from the unmanaged memory.
        /// </summary>
        /// <returns>The bytes array read from unmanaged memory.</returns>
        public byte[] ReadBytes()
        {
            // An empty or disposed handle returns an empty array and never reads through the
            // pointer.
            if (length <= 0)
            {
                return new byte[0];
            }
            byte[] buffer = new byte[length];
            Marshal.Copy(ptr, buffer, 0, length);
            return buffer;
        }

        /// <summary>
        /// Read the string which in encoding format from unmanaged buffer,
        /// then remove the null char in string end.
        /// </summary>
        /// <param name="encoding">The encoding.</param>
        /// <returns>The trimmed string.</returns>
        public string ReadStringTrimmingNullChar(Encoding encoding)
        {
            return InteropHelper.GetStringTrimingNullChars(encoding, ReadBytes());
        }
        /// <summary>
        /// Releases unmanaged and managed  resources.
        /// </summary>
        /// <param name="isDisposing">If sets to <c>true</c>, releases both managed and unmanaged resources; otherwise, releases only unmanaged resources.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Zeroing the pointer makes a repeated Dispose, or the finalizer after an explicit
            // Dispose, do nothing.
            if (ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
                ptr = IntPtr.Zero;
                length = 0;
            }
        }
    }
}
