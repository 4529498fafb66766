/*
 * Wraps a CellaVisionMessage in the inherited AstmMSC behaviour, adding nothing.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public class CellaVisionMsc : AstmMSC
    {
        public CellaVisionMsc(CellaVisionMessage srcMessage) : base(srcMessage) { }
    }
}
