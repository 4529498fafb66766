/*
 * Wraps a CellaVisionMessage in the inherited AstmMst behaviour, adding nothing.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public class CellaVisionMst : AstmMst
    {
        public CellaVisionMst(CellaVisionMessage srcMessage) : base(srcMessage) { }
    }
}
