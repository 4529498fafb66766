namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Message segment for sample information.
    /// </summary>
    public class CellaVisionMso : AstmMso
    {
        /// <summary>
        /// C0nstructor with a 'LisMessage'.
        /// </summary>
        /// <param name="srcMessage">Message instance with this segment.</param>
        public CellaVisionMso(CellaVisionMessage srcMessage)
            : base(srcMessage)
        {
        }
    }
}
