namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Declares no members, so instances carry no data.
    /// </summary>
    public class NtfsFileRecord
    {
    }
}
