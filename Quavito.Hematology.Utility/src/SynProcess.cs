/*
 * Detects other running instances of a program through named mutexes. GetProcessState tries to
 * create a mutex named under Local\ for the current session, then one under Global\ for all
 * sessions, and reports a same-session instance first. The mutexes are never acquired; their
 * existence is the signal. This object must therefore stay alive and undisposed for as long as the
 * instance should be visible to others, and ReleaseSynObj or Dispose closes the mutexes.
 */
using System;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 进程同步
    /// </summary>
    public class SynProcess : IDisposable
    {
        /// <summary>
        /// 全局(所有登录用户)的进程同步对象
        /// </summary>
        private Mutex gproccessmutex = null;

        /// <summary>
        /// 当前登录用户的进程同步对象
        /// </summary>
        private Mutex lproccessmutex = null;

        /// <summary>
        /// 获取进程在Session0和子桌面Session中运行情况
        /// </summary>
        /// <param name="guid">进程同步标志</param>
        /// <returns>进程运行状态</returns>
        public ProcessState GetProcessState(string guid)
        {
            bool tIsSucceed = false;
            ProcessState tState = ProcessState.NoRun;
            //当前登录用户
            String tProccessName = String.Format("Local\\{0}", guid);
            // createdNew false means some process already has a mutex of this name in the session,
            // so the method stops with LocalRun without trying the global name.
            this.lproccessmutex = new System.Threading.Mutex(false, tProccessName, out tIsSucceed);
            if (!tIsSucceed)
            {
                tState = ProcessState.LocalRun;
                return tState;
            }

            tProccessName = String.Format("Global\\{0}", guid);
            //要检查其他登录用户是否也运行了相同的进程
            this.gproccessmutex = new System.Threading.Mutex(false, tProccessName, out tIsSucceed);
            if (!tIsSucceed)
            {
                tState = ProcessState.OtherUserRun;
                return tState;
            }

            // NoRun means both names were newly created by this call.
            return tState;
        }

        /// <summary>
        /// 释放同步对象
        /// </summary>
        public void ReleaseSynObj()
        {
            // Each mutex is closed only if it was created, so release works after an early return
            // or before GetProcessState has run.
            if (this.gproccessmutex != null)
            {
                this.gproccessmutex.Close();
            }

            if (this.lproccessmutex != null)
            {
                this.lproccessmutex.Close();
            }
        }

        #region 实现IDisposable接口
        /// <summary>
        /// IDisposable模式的方法，用于显示的外部调用或隐式调用
        /// </summary>
        public void Dispose()
        {
            //清理托管和非托管资源
            Dispose(true);
            GC.SuppressFinalize(this);    //通知垃圾回收器不再调用终结器
        }

        /// <summary>
        /// 重载Dispose方法，托管和非托管资源都清理，提供处理器可以覆盖的方法
        /// </summary>
        /// <param name="disposing">true表示托管资源和非托管资源都清理</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // 清理托管资源
                this.ReleaseSynObj();
            }
        }
        #endregion
    }
}
