namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A finding with frames and a remark only.
    /// </summary>
    public interface IThirdPartyScanningOtherObservation : IThirdPartyScanningObservationWithFrames, IThirdPartyScanningObservationBase, IEntityObject<string>
    {
    }
}
