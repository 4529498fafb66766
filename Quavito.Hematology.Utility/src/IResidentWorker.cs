using System;


namespace Quavito.Hematology.Utility
{
    // IResidentWorker should be the key part for toplevel-framework
    public interface IResidentWorker : IDisposable
    {
        /// <summary>
        /// Activate and Deactivate are separate from Dispose, which is also required through
        /// IDisposable.
        /// </summary>
        void Activate();
        void Deactivate();
    }
}
