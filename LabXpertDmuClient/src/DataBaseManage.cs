/*
 * Watches in the background for databases that need automatic repair and warns the user once.
 * Init, called once with an owner window, starts a five-second UI timer. Each tick runs a
 * BackgroundWorker that asks the application service for damaged databases. The completion handler
 * raises the warning dialog over the owner window. The gettingDamagedDataBase flag makes ticks
 * skip while a query is running. The isPrompt flag limits the warning to one per process.
 */
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 数据库检测
    /// </summary>
    public class DataBaseManage
    {
        /// <summary>
        /// 后门的进程名字
        /// </summary>
        private const string LABXPERTMANAGENAME = "vetXpertManage";
        /// <summary>
        /// Eagerly created singleton; the private constructor keeps Instance the only way to reach
        /// it.
        /// </summary>
        private static DataBaseManage instance = new DataBaseManage();
        /// <summary>
        /// Set and cleared on the worker thread; a tick that sees it true starts no new query.
        /// </summary>
        private bool gettingDamagedDataBase = false;
        /// <summary>
        /// Never reset, so after the first detection no further warning is shown for the life of
        /// the process.
        /// </summary>
        private bool isPrompt = false;
        private Timer timer;
        private IWin32Window owner;
        private bool isInit = false;

        public static DataBaseManage Instance
        {
            get
            {
                return DataBaseManage.instance;
            }
        }

        private DataBaseManage()
        {
        }

        /// <summary>
        /// 初始化用户界面管理对象
        /// </summary>
        /// <param name="owner">父窗口</param>
        public void Init(IWin32Window owner)
        {
            // Later calls are ignored, so the owner and timer from the first call stay in use.
            if (this.isInit)
            {
                return;
            }

            this.isInit = true;

            this.owner = owner;

            this.timer = new Timer();
            this.timer.Tick += Ontimer_Tick;
            // A query is attempted every 5000 ms, unless the previous one is still running.
            this.timer.Interval = 5000;
            this.timer.Start();
        }

        void Ontimer_Tick(object sender, EventArgs e)
        {
            if (this.gettingDamagedDataBase)
            {
                return;
            }

            List<string> damagedDatabases = null;

            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (s, de) =>
            {
                try
                {
                    this.gettingDamagedDataBase = true;

                    //获取需要修复停止的数据库
                    var autoFixDatabases = ApplicationServiceOP.GetAutoFixDamagedDataBases();
                    // A null reply becomes an empty list, so the completion handler sees zero
                    // items and shows nothing.
                    damagedDatabases = autoFixDatabases == null ? new List<string>() : autoFixDatabases.ToList();
                }
                finally
                {
                    // Cleared in finally so a throwing service call does not block later ticks;
                    // damagedDatabases then stays null and no warning is shown for that round.
                    this.gettingDamagedDataBase = false;
                }
            };

            backgroundWorker.RunWorkerCompleted += (s, ex) =>
            {
                //如果数据库需要修复，则提示用户关闭客户端。
                if (damagedDatabases != null && damagedDatabases.Count > 0 && !this.isPrompt)
                {
                    // If a process with the manage tool's name is running, the warning is marked
                    // as given without showing it, so it is suppressed for good.
                    if (Process.GetProcessesByName(LABXPERTMANAGENAME).Length > 0)
                    {
                        this.isPrompt = true;
                        return;
                    }

                    this.isPrompt = true;

                    if (LabXpertThemeManager.IsOperatorView)
                    {
                        MRMessageBox.Show(
                            this.owner,
                            ResManager.GetStrOrId("IDS_DATABASE_REPAIR_AT_SERVER"),
                            ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                            MessageBoxButtons.OKCancel);
                    }
                    else
                    {
                        MRMessageBox.Show(
                            this.owner,
                            ResManager.GetStrOrId("IDS_DATABASE_REPAIR_AT_SERVER"),
                            ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                            MessageBoxButtons.OKCancel);
                    }
                }
            };

            backgroundWorker.RunWorkerAsync();
        }
    }
}
