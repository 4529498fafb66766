/*
 * Declares a LIS test entity tied to its owning sample and its parameters.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILisTest: IEntityObject<string>
    {
        ISample Owner { get; }

        string LisTestId { get; }

        Parameters Parameters { get; }
    }
}
