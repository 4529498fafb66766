using Quavito.Hematology.Authority.Cert;
using Quavito.Hematology.Authority.Reader;
using Quavito.Hematology.Authority;
using Quavito.Hematology.Authority.Identity;
using Quavito.Hematology.Authority.WorkMode;
using Quavito.Hematology.Authority.Error;
using Quavito.Hematology.Authority.Common;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Exposes one check, answering as a bool whether authorization can be done now.
    /// </summary>
    public interface IAuthorizeService
    {
        bool DetectCanAuthorize();
    }
}
