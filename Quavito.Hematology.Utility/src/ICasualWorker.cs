using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// A worker kept by <see cref="CasualWorkersService"/>, disposed when the service clears it.
    /// </summary>
    public interface ICasualWorker : IDisposable
    {
    }
}
