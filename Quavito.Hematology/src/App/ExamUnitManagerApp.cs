/*
 * Keeps one process-wide manager that takes the first exam unit from the repository, starts it and
 * then its monitor, and later stops them in the same order. StartApp loads the unit, attaches
 * OnMonitorFinish, then calls RunExamUnit and RunMonitor, each of which stops before it starts.
 * StopApp stops the unit, then the monitor, detaches the handler and clears the field. The
 * examUnit field is the shared state: OnMonitorFinish needs it set, deploys the event's info,
 * saves the unit and restarts it. DepolyTransmitUnit saves the start-up setting and then starts or
 * stops through the singleton, and IsNeedCloseExamUnit reads that same setting.
 */
namespace Quavito.Hematology.App
{
    using System;
    using Quavito.Hematology.CoreDomain;
    using Quavito.Hematology.CommonType;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 下位机管理者，负责下位机生命周期<br/>
    /// 由通讯单元启动
    /// </summary>
    /// <remarks>
    /// 1.IExamUnitManagerApp接口中暂时没有监控流程
    /// 2.暂时不考虑类是否线程安全的问题，因为暂时是有消息循环的单线程程序
    /// </remarks>
    public class ExamUnitManagerApp : IExamUnitManagerApp
    {
        /// <summary>
        /// 唯一对象
        /// </summary>
        /// <remarks>类实例的生存期应该跟道应用程序退出时被释放</remarks>
        private static readonly ExamUnitManagerApp instance = new ExamUnitManagerApp();

        /// <summary>
        /// 下位机对象
        /// </summary>
        private IExamUnit examUnit;

        #region IExamUnitManagerApp 成员

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static IExamUnitManagerApp Instance
        {
            get
            {
                // Every caller, DepolyTransmitUnit included, gets this same object and so works on
                // the same examUnit field.
                return instance;
            }
        }

        /// <summary>
        /// 下位机是否应该进入关闭流程
        /// </summary>
        /// <remarks>
        /// 根据以下规则:<br/>
        /// if (isAutoRun)
        /// {
        ///    根据startWithApplication，设置启动下位机或者关闭下位机;
        /// }
        /// else
        /// {
        ///    不启动/不关闭下位机;
        /// }
        /// </remarks>
        /// <param name="isAutoRun">
        /// 传入参数isAutoRun具有的意义:
        /// true: 自动模式，应用程序无需询问医生是否启动/关闭下位机
        /// false: 非自动模式，应用程序询问医生是否启动/关闭下位机
        /// </param>
        public static bool IsNeedCloseExamUnit(bool isAutoRun)
        {
            // Outside auto mode the answer is false and no configuration is read.
            if (!isAutoRun)
            {
                return false;
            }

            // Building StartUpSetConfig reads the stored value and throws
            // InvalidOperationException if that read fails, so in auto mode this method can throw.
            var startUpSetConfig = new StartUpSetConfig();
            // Example: in auto mode with RunWhenStart true the result is false; in auto mode with
            // RunWhenStart false the method logs and returns true.
            if (startUpSetConfig.RunWhenStart)
            {
                return false;
            }

            GenericLogger<TraceLogger>.RecordInfo("IsNeedCloseExamUnit(): Need to close examunit.");

            return true;
        }

        /// <summary>
        /// 终止下位机实例<br/>
        /// </summary>
        /// <returns>是否成功</returns>
        public bool StopApp()
        {
            // With no unit held, because it was never started or was already stopped, there is
            // nothing to stop, and the call counts as success.
            if (examUnit == null)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("StopApp(): examUnit is null."));
                return true;
            }

            // If either stop fails the method returns early and leaves the handler attached and
            // examUnit set, so a later StopApp retries both steps.
            var ret = examUnit.StopExamUnit();
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("StopApp(): StopExamUnit fail. isStopSuccess is {0}.", ret));
                return false;
            }

            ret = examUnit.StopMonitor();
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("StopApp(): StopMonitor fail. isStopSuccess is {0}.", ret));
                return false;
            }

            // The handler is detached before the field is cleared, so OnMonitorFinish cannot run
            // against a null examUnit and throw.
            examUnit.MonitorFinish -= OnMonitorFinish;

            examUnit = null;
            return true;
        }

        /// <summary>
        /// 启动下位机实例<br/>
        /// </summary>
        /// <returns>true 启动成功/ false 启动失败</returns>
        /// <exception cref="Quavito.Hematology.CoreDomain.DataAccessException"> 
        ///     1. 获取下位机实例失败<br/>
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     1. 获取examUnit失败<br/>
        /// </exception>
        /// <remarks>
        /// 因使用单例模式，启动之前必须确保没有Dispose其他实例<br/>
        /// </remarks>
        public bool StartApp()
        {
            // There is no catch here. Repository errors and the ArgumentException below reach the
            // caller, and the finally block only logs the unit held on exit.
            try
            {
                var examUnitRepository = RepositoryFactory.GetRepository<IExamUnitRepository>(typeof(IExamUnit));
                var examUnits = examUnitRepository.GetExamUnits();
                // A null list becomes an ArgumentException. Otherwise only the first element is
                // used.
                if (examUnits == null)
                {
                    string exceptionMesage = string.Format("StartApp(): examUnit");
                    throw new ArgumentException(exceptionMesage);
                }

                examUnit = examUnits[0];
                // The handler is attached before either start, so it is already in place when
                // RunMonitor starts the monitor.
                examUnit.MonitorFinish += OnMonitorFinish;

                // The unit must run before its monitor. If RunExamUnit fails the monitor is not
                // started, but examUnit stays assigned and subscribed until StopApp.
                var ret = RunExamUnit(examUnit);
                if (!ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("StartApp(): RunExamUnit fail. ret is {0}.", ret));
                    return false;
                }

                ret = RunMonitor(examUnit);
                if (!ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("StartApp(): RunMonitor fail. ret is {0}.", ret));
                    return false;
                }

                return true;
            }
            finally
            {
                // Runs on success, on a false return and on an exception alike.
                GenericLogger<TraceLogger>.RecordInfo("ExamUnitManagerApp.StartApp(): finished, examUnit is {0}.", examUnit);
            }
        }

        /// <summary>
        /// 部启下位机的启停
        /// </summary>
        /// <param name="isStart">true:启动下位机/false 停止下位机</param>
        /// <returns>true 操作成功/false 操作失败</returns>
        public bool DepolyTransmitUnit(bool isStart)
        {
            // Reads the current setting, which can throw, then overwrites RunWhenStart with
            // isStart and saves it before acting. The stored choice therefore changes even if the
            // start or stop that follows fails.
            var startUpSetConfig = new StartUpSetConfig();
            startUpSetConfig.RunWhenStart = isStart;
            startUpSetConfig.UpdateConfig(false);

            var isRunSuccess = false;
            if (startUpSetConfig.RunWhenStart)
            {
                // Instance is this same singleton, so this is the StartApp of the current object.
                if (ExamUnitManagerApp.Instance.StartApp())
                {
                    GenericLogger<TraceLogger>.RecordInfo("ExamUnitManagerApp.DepolyTransmitUnit(): StartApp succeed. isStart is {0}.", isStart);
                    isRunSuccess = true;
                }
                else
                {
                    // A failed start is reported as an exception, not as a false return.
                    throw new InvalidOperationException("DepolyTransmitUnit: StartApp");
                }
            }
            else
            {
                if (ExamUnitManagerApp.Instance.StopApp())
                {
                    GenericLogger<TraceLogger>.RecordInfo("ExamUnitManagerApp.DepolyTransmitUnit(): StopApp succeed. isStart is {0}.", isStart);
                    // A successful stop also yields false, so the return value is true only after
                    // a successful start.
                    isRunSuccess= false;
                }
                else
                {
                    throw new InvalidOperationException("DepolyTransmitUnit: StopApp");
                }
            }

            return isRunSuccess;
        }

        /// <summary>
        /// 启动下位机实例
        /// </summary>
        /// <param name="examUnit">下位机实例</param>
        /// <returns>启动情况</returns>
        /// <exception cref="System.ArgumentNullException">
        ///     examUnit参数非法
        /// </exception>
        private bool RunExamUnit(IExamUnit examUnit)
        {
            // Stopping first means a repeated StartApp, or the restart from OnMonitorFinish,
            // begins from a stopped unit. A failed stop skips the start.
            if (examUnit == null)
            {
                throw new ArgumentNullException("RunExamUnit(): examUnit");
            }

            var ret = examUnit.StopExamUnit();
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("RunExamUnit(): StopExamUnit fail. isStopSuccess is {0}.", ret));
                return false;
            }

            var startResult = examUnit.StartExamUnit();
            if (!startResult)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("RunExamUnit(): StartExamUnit fail. startResult is {0}.", startResult));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 启动下位机监视服务<br/>
        /// </summary>
        /// <param name="examUnit">下位机实例</param>
        /// <returns>启动情况</returns>
        private bool RunMonitor(IExamUnit examUnit)
        {
            if (examUnit == null)
            {
                throw new ArgumentNullException("RunMonitor(): examUnit");
            }

            // Same stop-then-start order as RunExamUnit, applied to the monitor.
            var ret = examUnit.StopMonitor();
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("RunMonitor(): StopMonitor fail. isStopSuccess is {0}.", ret));
                return false;
            }

            var startResult = examUnit.StartMonitor();
            if (!startResult)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("RunMonitor(): StartMonitor fail. startResult is {0}.", startResult));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 处理IExamUnit的MonitorFinish事件
        /// </summary>
        /// <param name="obj">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void OnMonitorFinish(object obj, MonitorFinishEventArgs e)
        {
            // The handler works on the examUnit field, not on the event sender, so it requires
            // StartApp to have set that field.
            if (examUnit == null)
            {
                string exceptionMesage = "OnMonitorFinish(): examUnit";
                throw new ArgumentNullException(exceptionMesage);
            }

            // deploy examunit with detections information
            ExamUnitInfo examUnitInfo = e.ExamUnitInfoAfterMonitorFinish;
            // The event must carry the unit info. Without it the handler throws before anything is
            // deployed or saved.
            if (examUnitInfo == null)
            {
                string exceptionMessage = "OnMonitorFinish(): dectingInfos";
                throw new ArgumentException(exceptionMessage);
            }
            
            // deploy
            var ret = examUnit.DeployExamUnit(examUnitInfo);
            // If deploying fails, nothing is saved and the unit is not restarted.
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo("OnMonitorFinish(): DeployExamUnit fail. ret is {0}.", ret);
                return;
            }

            // persistence to database
            try
            {
                // The unit is saved only after a successful deploy. A false from Update logs and
                // returns without a restart.
                var examUnitRepository = RepositoryFactory.GetRepository<IExamUnitRepository>(typeof(IExamUnit));
                ret = examUnitRepository.Update(examUnit);
                if (!ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo("OnMonitorFinish(): Update fail. ret is {0}.", ret);
                    return;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                // Non-critical exceptions are logged and swallowed, which skips the restart.
                // Critical ones are rethrown with a bare throw, which keeps the original stack
                // trace.
                if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return;
            }

            // After saving, the unit is stopped and started again through RunExamUnit; the monitor
            // is not restarted here.
            ret = RunExamUnit(examUnit);
            if (!ret)
            {
                GenericLogger<TraceLogger>.RecordInfo(string.Format("OnMonitorFinish(): RunExamUnit fail. ret is {0}.", ret));
                return;
            }
        }
        #endregion
    }
}
