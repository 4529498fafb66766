/*
 * Keeps one process-wide CasualWorkersService that hands out ICasualWorker objects by string key
 * through its base class and disposes them all on demand. GetWorker passes the key twice, together
 * with defaultCapcity, to the base GetObject and casts the result to the requested type.
 * CreateObject is the override that builds an instance by reflection. ClearAll takes the
 * dictionary returned by ClearObjectsInternal and disposes its values. On an STA thread it
 * disposes them one after another, and otherwise in parallel through ThreadHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public class CasualWorkersService : WeakRefObjectsManageServiceBase<string, ICasualWorker>
    {
        /// <summary>
        /// The static initializer creates it, and the private constructor leaves Instance as the
        /// only way to reach the service.
        /// </summary>
        private static CasualWorkersService instance = new CasualWorkersService();
        private int defaultCapcity = 1000;

        private CasualWorkersService()
        {
        }

        public static CasualWorkersService Instance
        {
            get 
            {
                return instance;
            }
        }

        public TCasualWorker GetWorker<TCasualWorker>(string key) where TCasualWorker : class, ICasualWorker
        {
            TCasualWorker ret =default(TCasualWorker);
            ICasualWorker retWorker = GetObject<TCasualWorker>(key, key, defaultCapcity);
            // The as-cast gives null, rather than throwing, when the worker held under this key is
            // not a TCasualWorker.
            ret = retWorker as TCasualWorker;
            return ret;
        }

        public void ClearAll()
        {
            try
            {
                Dictionary<string, ICasualWorker> toDisposeObjects = ClearObjectsInternal();

                // With nothing taken out there is nothing to dispose, but the finally block still
                // writes the log line.
                if ((toDisposeObjects == null) || (toDisposeObjects.Count == 0))
                {
                    return;
                }

                //如果调用线程为STT时，非线程安全的组件无法被访问，依事件而运行的组件可能会卡死在该线程上。
                //故考虑使用多线程的方式并发方式来销毁组件，由于每个组件都再次启用线程的方式加载数据，总时间应该相差不大。
                ApartmentState aps = System.Threading.Thread.CurrentThread.GetApartmentState();
                if (aps == ApartmentState.STA)
                {
                    //非线程安全的全为序列执行
                    toDisposeObjects.Values.ToList().ForEach(p =>
                    {
                        if (p != null)
                        {
                            // Disposal runs on the calling thread, so an exception from one worker
                            // stops the remaining ones from being disposed.
                            p.Dispose();
                        }
                        return;
                    });
                }
                else
                {
                    // Null values are dropped here. ConcurrentExecuteMultiActions waits for every
                    // action and rethrows the first failure only after all of them have run.
                    Action[] actions = toDisposeObjects == null ? new Action[0] : (from p in toDisposeObjects.Values where p != null select new Action(p.Dispose)).ToArray();
                    ThreadHelper.ConcurrentExecuteMultiActions(actions);
                }
            }
            finally
            {
                // This line is written on every exit, including the early return and an exception
                // thrown from Dispose.
                GenericLogger<TraceLogger>.RecordInfo("CasualWorkersService.UnRegisterAll:finished.");
            }
        }


        protected override ICasualWorker CreateObject(Type type, params object[] createParameters)
        {
            // Throws when type has no constructor matching createParameters; an object that does
            // not implement ICasualWorker comes back as null.
            object worker = Activator.CreateInstance(type, createParameters);
            return worker as ICasualWorker;
        }

    }
}
