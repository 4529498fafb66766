
/*
 * Exposes a single check of whether authorizing is currently possible.
 */
namespace Quavito.Hematology.CoreDomains
{
    public interface IAuthorizeService
    {
        bool DetectCanAuthorize();
    }
}
