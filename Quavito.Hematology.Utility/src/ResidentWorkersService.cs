using System;
using System.Linq;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Provides a simple solution to manager multi-thread or non-contgious processing instances in one process, and allows all of them spin up logic when they activated.
    /// </summary>
    public class ResidentWorkersService : IdentifiedObjectsManagedServiceBase<String, IResidentWorker>, IDisposable
    {
        #region 单间实现

        /// <summary>
        /// Created when the type is initialised, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        static ResidentWorkersService instance = new ResidentWorkersService();

        /// <summary>
        /// The singleton instance of resident worker service.
        /// </summary>
        /// <value>The instance.</value>
        public static ResidentWorkersService Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region 构造和析构函数

        private ResidentWorkersService()
        {

        }

        ~ResidentWorkersService()
        {
            // Dispose(false) does nothing, so workers are deactivated or disposed only by explicit
            // calls.
            Dispose(false);
        }

        #endregion
        #region Private 方法
        private static void SafeDeactivate(IResidentWorker worker)
        {
            if (worker != null)
            {
                worker.Deactivate();
            }
        }
        #endregion

        #region 管理服务接口
        public void RegisterAndActivate(string id, IResidentWorker worker, bool activating)
        {
            // Register runs first, so a duplicate id throws before Activate is called on the new
            // worker.
            Register(id, worker);

            if (activating)
            {
                worker.Activate();
            }
        }

        public TResidentWorker UnregisterAndDeactivate<TResidentWorker>(string id, bool deactivating) where TResidentWorker : class, IResidentWorker
        {
            // result is null when the id was absent, which SafeDeactivate allows for. A worker
            // that is not a TResidentWorker is still deactivated, and null is returned.
            var result = Unregister(id);
            if (deactivating)
            {
                SafeDeactivate(result);
            }

            return result as TResidentWorker;
        }

        public void UnregisterAndDeactivateAll()
        {
            try
            {
                // The registry is emptied under the lock first. Deactivate then runs on the
                // detached workers outside the lock, so new registrations are not blocked.
                var oldObjects = ClearObjectsInternal();
                var actions = (oldObjects == null) ? new Action[]{} : oldObjects.Values.Select<IResidentWorker, Action>(w => w.Deactivate).ToArray();

                ThreadHelper.ConcurrentExecuteMultiActions(actions);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("ResidentWorkerService.UnregisterAndDeactivateAll:finisehd.");
            }
        }

        #endregion

        #region IDispose接口实现
        /// <summary>
        /// Releases all resources used by this <see cref="T:Quavito.Hematology.Utility.ResidentWorkersService"/> instance.
        /// </summary>
        /// <remarks>
        /// Call <see cref="Dispose"/> when you are finished using the <see cref="T:Quavito.Hematology.Utility.ResidentWorkersService"/>. The
        /// <see cref="Dispose"/> method leaves the <see cref="T:Quavito.Hematology.Utility.ResidentWorkersService"/> in an unusable state. After
        /// calling <see cref="Dispose"/>, you must release all references to the
        /// <see cref="T:Quavito.Hematology.Utility.ResidentWorkersService"/> so the garbage collector can reclaim the memory that the
        /// <see cref="T:Quavito.Hematology.Utility.ResidentWorkersService"/> was occupying.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // An empty registry is left behind, so the singleton stays usable after Dispose.
                var oldObjects = ClearObjectsInternal();
                var worksers = (oldObjects == null) ? new IResidentWorker[] { } : oldObjects.Values.ToArray();
                ThreadHelper.ConcurrentDisposeMultipleObject(worksers);
            }
        }

        #endregion
    }
}
