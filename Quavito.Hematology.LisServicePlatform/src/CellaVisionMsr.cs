/*
 * Wraps a CellaVisionMessage in the inherited AstmMsr behaviour, adding nothing.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public class CellaVisionMsr : AstmMsr
    {
        public CellaVisionMsr(CellaVisionMessage srcMessage) : base(srcMessage) { }
    }
}
