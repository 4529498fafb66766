namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Media CellaVision Msq message segment.
    /// </summary>
    public class CellaVisionMsq : AstmMsq
    {
        /// <summary>
        /// Constructor with a 'LisMessage'.
        /// </summary>
        /// <param name="srcMessage">Message instance with this segment.</param>
        public CellaVisionMsq(CellaVisionMessage srcMessage)
            : base(srcMessage)
        {
        }
    }
}
