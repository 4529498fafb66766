namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Media CellaVision Msp message segment.
    /// </summary>
    public class CellaVisionMsp : AstmMsp
    {
        /// <summary>
        /// C0nstructor with a 'LisMessage'.
        /// </summary>
        /// <param name="srcMessage">Message instance with this segment.</param>
        public CellaVisionMsp(CellaVisionMessage srcMessage)
            : base(srcMessage)
        {
        }
    }
}
