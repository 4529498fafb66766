namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The rack and tube position of a Lis order
    /// </summary>
    public interface ILisOrderSierlNoParameter
    {
        /// <summary>
        /// Either position may be null; check HasValue before reading it.
        /// </summary>
        int? RackID { get; }
        int? TubeID { get; }
    }
}
