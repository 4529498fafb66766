namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// A Lis request that can compare its content with another request
    /// </summary>
    public interface ILisRequest
    {
        /// <summary>
        /// Tells whether this request carries the same content as another request.
        /// </summary>
        bool IsConentEqual(ILisRequest other);
    }
}
