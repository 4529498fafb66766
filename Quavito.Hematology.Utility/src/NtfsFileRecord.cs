namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Carries no data: an instance only tells that the file system returned a file record.
    /// </summary>
    public class NtfsFileRecord
    {
        internal static NtfsFileRecord FromBuffer(UnmanagedMemoryHandle memory, int size)
        {
            return new NtfsFileRecord();
        }
    }
}
