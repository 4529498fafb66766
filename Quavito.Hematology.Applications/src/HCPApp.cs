/*
 * Manages the active HCP's EQC on/off setting and related helper types. HCPApp reads the current
 * state into an HCPModel, and on edit changes the state in memory, saves it through the HCP
 * repository and records a user log entry. If the save does not succeed, the old state is
 * restored. HCPCommunicationApp is a singleton whose Init and Uninit look up the active HCP and
 * write a trace entry when none is active. RuleDetailExpandInfo pairs a list of analysis modes
 * with a list of times.
 */
using System;
using System.Collections.Generic;
using static EQCTransferHandle.EQCChannelDataDefine;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// HCP app
    /// </summary>
    internal class HCPApp : ServiceProviderBase, IHCPApp
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="srcContext">Client service provider context.</param>
        public HCPApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
        }

        #endregion

        #region IHCPApp

        /// <summary>
        /// Load HCP.
        /// </summary>
        /// <returns>Return null if no HCP is activated.</returns>
        public HCPModel LoadHCP()
        {
            IHCP hcp = HCPActivateService.Instance.ActiveHCP;
            if (hcp == null)
            {
                return null;
            }
            // The model is built from the EQC state alone.
            return new HCPModel(hcp.EQCState);
        }

        /// <summary>
        /// Edit HCP.
        /// </summary>
        /// <param name="hcp">New attribute of HCP.</param>
        /// <returns>Return false if edit failure.</returns>
        public bool EditHCP(HCPModel hcp)
        {
            IHCPRepository reps = null;
            bool updateRes = false;
            bool isSuccess = false;
            IHCP activeHCP = null;
            // Stays false on the early return below, so the finally block never reads a null hcp
            // or activeHCP.
            bool stateChanged = false;

            try
            {
                activeHCP = HCPActivateService.Instance.ActiveHCP;
                if (activeHCP == null || hcp == null)
                {
                    return false;
                }

                // When the state is unchanged, the method succeeds without touching the repository
                // or the user log.
                stateChanged = activeHCP.EQCState != hcp.EQCState;

                if (stateChanged)
                {
                    // The in-memory state changes before the write. It is restored if the
                    // repository is missing or Update returns false.
                    activeHCP.UpdateEQCState(hcp.EQCState);
                    // The repository is looked up by the IHCP type and cast to IHCPRepository.
                    reps = (IHCPRepository)RepositoryFactory.GetRepository(typeof(IHCP));
                    if (reps == null)
                    {
                        return false;
                    }
                    // Saves activeHCP, which already holds the new state from the call above.
                    updateRes = reps.Update(activeHCP);
                    if (updateRes)
                    {
                        // The user log entry is written only after a successful save; its wording
                        // follows the new state, on or off.
                        string enableStr = hcp.EQCState ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE");
                        UserLogger.RecordEvent(string.Empty,
                                               LogHelper.GetOperatorStr(Context),
                                               LogType.OtherLog,
                                               ResManager.GetStrOrId("IDS_QC_BETWEEN_OTHER_LABS"), ResManager.GetStrOrId("IDS_ENABLE_QC_BETWEEN_OTHER_LABS") + ": " + enableStr.ToString(), LogHelper.GetAccessLevel(Context));

                    }
                    isSuccess = updateRes;
                }
                else
                {
                    isSuccess = true;
                }
                return isSuccess;
            } 
            finally
            {
                // Runs on every exit, including the early returns and exceptions. A changed state
                // that was not saved is restored, and the log is written only when isSuccess is false.
                if (stateChanged && !isSuccess)
                {
                    // Since stateChanged means the old and new flags differ, negating the new flag
                    // gives back the old one. Example: a change from false to true whose save
                    // fails sets the state back to false.
                    activeHCP.UpdateEQCState(!hcp.EQCState);
                }
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "HCPApp.Update:fail, activeHCP is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}, stateChanged is {4}.", activeHCP, reps, updateRes, isSuccess, stateChanged);
            }
        }

        #endregion
    }

    /// <summary>
    /// 多中心质控与EQC通讯应用
    /// </summary>
    public class HCPCommunicationApp
    {
        /// <summary>
        /// 单例模式
        /// </summary>
        private HCPCommunicationApp()
        {
        }

        /// <summary>
        /// Created once when the type is initialized; the private constructor keeps other code from
        /// making more instances.
        /// </summary>
        private static HCPCommunicationApp instance = new HCPCommunicationApp();

        /// <summary>
        /// 实例化
        /// </summary>
        public static HCPCommunicationApp Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Registration only looks up the active HCP; with none active, a trace entry is
            // written.
            RegisterHCPEvents();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Uninit()
        {
            // Mirrors Init: looks up the active HCP and writes a trace entry when none is active.
            UnregisterHCPEvents();
        }

        private void RegisterHCPEvents()
        {
            IHCP activeHCP = null;
            bool ok = false;
            try
            {
                activeHCP = HCPActivateService.Instance.ActiveHCP;
                if (activeHCP == null)
                {
                    return;
                }
                // Set only once an active HCP was found, so the finally block logs just the case
                // where none is active.
                ok = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!ok, "HCPCommunicationApp.RegisterHCPEvents:fail, hcp is {0}.", activeHCP);
            }
        }

        private void UnregisterHCPEvents()
        {
            IHCP activeHCP = null;
            bool ok = false;
            try
            {
                activeHCP = HCPActivateService.Instance.ActiveHCP;
                if (activeHCP == null)
                {
                    return;
                }
                // Set only once an active HCP was found, so the log in the finally block is
                // written only when none is active.
                ok = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!ok, "HCPCommunicationApp.UnregisterHCPEvents:fail, hcp is {0}.", activeHCP);
            }
        }
    }

    /// <summary>
    /// 级联拓展信息类型(修改RuleViolation类型将数据与高度耦合，因此设置此拓展类型)
    /// </summary>
    public class RuleDetailExpandInfo
    {
        List<string> analyseModes;
        List<DateTime?> analyseTimes;
        /// <summary>
        /// 级联拓展信息构造函数
        /// </summary>
        /// <param name="srcAnalyseModes">分析模式集合</param>
        /// <param name="srcAnalyseTimes">失控时间集合</param>
        public  RuleDetailExpandInfo(List<string> srcAnalyseModes, List<DateTime?> srcAnalyseTimes) 
        {
            // The caller's list objects are stored by reference, so later changes by the caller
            // appear through the properties. Null arguments stay null.
            analyseModes = srcAnalyseModes;
            analyseTimes = srcAnalyseTimes;
        }

        /// <summary>
        /// 级联拓展信息默认构造函数
        /// </summary>
        public  RuleDetailExpandInfo()
        {
            // Starts with two empty lists, so both properties are non-null.
            analyseModes = new List<string>();
            analyseTimes = new List<DateTime?>();
        }

        /// <summary>
        /// 分析模式集合
        /// </summary>
        public List<string> AnalyseModes
        {
            get
            {
                // Returns the stored list itself, so callers can add to it or change it in place.
                return this.analyseModes;
            }
        }

        /// <summary>
        /// 失控时间集合
        /// </summary>
        public List<DateTime?> AnalyseTimes
        {
            get
            {
                // Returns the stored list itself; its entries may be null, since the element type
                // is DateTime?.
                return this.analyseTimes;
            }
        }
    }
}
