namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// Why ServiceConnection raised NetBreak.
    /// </summary>
    public enum NetBreakReason
    {
        Timeout,
        NullReturnValue,
    }
}
