/*
 * Runs a hidden form whose only visible part is a tray icon that reports a Windows service's state
 * and offers start, stop, licence and exit commands. At construction it registers a local remoting
 * object whose ServiceStateChanged callback stores each new state in curServiceState, and it reads
 * the current state once from a remote observation object. Both paths end in
 * RefreshServiceStateUI, which sets the icon and tooltip. While the state is transitional, a 500
 * ms timer alternates two icons. Closing the form unhooks the callback and the channel, and a
 * system locale change calls the static UpdateLocaleHandler.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Microsoft.Win32;
using System.ComponentModel;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.Logger;

namespace LabXpertManage
{
    public partial class NotifyManage : MRFormFoundation
    {
        /// <summary>
        /// Service name passed to every Run and Stop call on serviceManage.
        /// </summary>
        private const string WINSERVICENAME = "vetXpertWinService";
        public delegate void UpdateLocaleDel();
        /// <summary>
        /// Static hook called on a system locale change. Program assigns it before the form is
        /// created; while it is null, a locale change does nothing beyond the trace.
        /// </summary>
        public static UpdateLocaleDel UpdateLocaleHandler;
        /// <summary>
        /// Starts as None, so the tray shows the stopped icon and text until a state is read or
        /// reported.
        /// </summary>
        private ServiceState curServiceState = ServiceState.None;
        private IServiceManage serviceManage;
        private LicenceForm licenceFrm;
        private bool isShowExitFrm = false;
        private bool isShowErrorFrm = false;
        private SwitchThreadWrapper invoker;
        private ServiceStateNotifier localStateNotifier;
        private ServiceObservation remotingStateManager;
        /// <summary>
        /// Chooses which of the two starting icons the next timer tick shows; it is toggled on
        /// every tick spent in a transitional state.
        /// </summary>
        private bool bDynamicFlag = false;
        public NotifyManage()
        {
            this.InitializeComponent();
            this.LoadCtrlsText();
            // Created after InitializeComponent and before Init, because the state callback
            // registered in Init refreshes the UI through it.
            this.invoker = new SwitchThreadWrapper(this);
            this.Init();
            DataBaseManage.Instance.Init(this, this);
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += this.SystemEvents_UserPreferenceChanged;
        }

        public void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Only a first value: RefreshServiceStateUI later replaces it with this title plus a
            // state line.
            this.notifyIcon.Text = ResManager.GetStrOrId("IDS_LABXPERT_SERVER_SOFTWARE");
            this.tsmiStart.Text = ResManager.GetStrOrId("IDS_START_SERVICE");
            this.tsmiStop.Text = ResManager.GetStrOrId("IDS_STOP_SERVICE");
            this.tsmiLicence.Text = ResManager.GetStrOrId("IDS_LICENCE_MANAGE");
            this.tsmiExit.Text = ResManager.GetStrOrId("IDS_EXIT_SYSTEM");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        private void Init()
        {
            // Must run before UpdateCurServiceState, which reads remotingStateManager. If
            // registration fails, that field stays null and the state stays None.
            this.InitRemotingService();
            this.UpdateCurServiceState();
            this.serviceManage = new WinServiceManage();
            this.tsmiStart.Click += this.OntsmiStart_Click;
            this.tsmiStop.Click += this.OntsmiStop_Click;
            this.tsmiLicence.Click += this.OntsmiLicence_Click;
            this.tsmiExit.Click += this.OntsmiExit_Click;
            this.timer.Tick += this.Ontimer_Tick;
            // A tick every 500 ms swaps the icon, so one full blink cycle of the two starting
            // icons takes 1 s.
            this.timer.Interval = 500;
            this.timer.Start();
        }

        public void LocalServiceStateReceiverOnServiceStateChanged(Object sender, ServiceStateChangedEventArgs serviceStateChangedEventArgs)
        {
            // A repeated report of the same state is ignored, so it causes neither a refresh nor a
            // log entry.
            if (this.curServiceState != serviceStateChangedEventArgs.State)
            {
                this.curServiceState = serviceStateChangedEventArgs.State;
                // Posted through invoker rather than called directly, since the callback is raised
                // by the remoting layer and RefreshServiceStateUI touches the tray icon.
                this.invoker.TryBeginInvoke(this.RefreshServiceStateUI);
                GenericLogger<TraceLogger>.RecordInfo("LocalServiceStateReceiverOnServiceStateChanged. New state:  {0}.", this.curServiceState.ToString());
            }
        }

        private void InitRemotingService()
        {
            try
            {
                this.localStateNotifier = new ServiceStateNotifier();
                this.localStateNotifier.ServiceStateChanged += this.LocalServiceStateReceiverOnServiceStateChanged;

                // The notifier is registered for remote access under its ObjectName and Port; its
                // ServiceStateChanged event is what feeds curServiceState.
                RemoteRegisterHelper<ServiceStateNotifier>.RegisterServiceObject(this.localStateNotifier, ServiceStateNotifier.ObjectName, ServiceStateNotifier.Port);

                // If the registration above throws a SocketException, this line is skipped and
                // remotingStateManager stays null.
                this.remotingStateManager = RemoteRegisterHelper<ServiceObservation>.GetServiceObject(ServiceObservation.ObjectName, ServiceObservation.Port);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
        }

        private void Ontimer_Tick(object sender, System.EventArgs e)
        {
            // Only the three transitional states blink. For every other state, the icon stays as
            // RefreshServiceStateUI set it.
            switch (this.curServiceState)
            {
                case ServiceState.Starting:
                case ServiceState.DataMaintaining:
                case ServiceState.Initializing:
                    // 闪烁提示图标
                    this.notifyIcon.Icon = bDynamicFlag ? Properties.Resources.starting_2 : Properties.Resources.starting_1;
                    bDynamicFlag = !bDynamicFlag;
                    break;
                default:
                    break;
            }
        }

        private void UpdateCurServiceState()
        {
            try
            {
                // 服务启动需要时间，此时可能获取不到状态
                if (this.remotingStateManager != null)
                {
                    // Reading State can fail with a socket or remoting exception while the service
                    // is still coming up. The exception is logged and the previous state is kept.
                    this.curServiceState = this.remotingStateManager.State;
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                GenericLogger<TraceLogger>.RecordInfo("UpdateCurServiceState.Remoting fail, Exception is {0}.", e.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
            catch (System.Runtime.Remoting.RemotingException e)
            {
                GenericLogger<TraceLogger>.RecordInfo("UpdateCurServiceState.Remoting fail, Exception is {0}.", e.ToString());
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
            // Runs even after a caught failure, so the icon and tooltip match curServiceState.
            // Exceptions of any other type propagate and skip it.
            this.RefreshServiceStateUI();
        }

        private void RefreshDynamicStartingIcon()
        {

        }

        private void RefreshServiceStateUI()
        {
            string title = ResManager.GetStrOrId("IDS_LABXPERT_SERVER_SOFTWARE") + "\r\n";
            string serverStatusDescript = string.Empty;
            // Starting, DataMaintaining and Initializing set only the text; their icon comes from
            // the timer's blink.
            switch (this.curServiceState)
            {
                case ServiceState.None:
                    this.notifyIcon.Icon = Properties.Resources.stop;
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_STOP");
                    break;
                case ServiceState.Starting:
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_STARTING");
                    break;
                case ServiceState.DataMaintaining:
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_DATA_MAINTAINING");
                    break;
                case ServiceState.Initializing:
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_INITIALIZING");
                    break;
                case ServiceState.Running:
                    this.notifyIcon.Icon = Properties.Resources.run;
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_RUNNING");
                    break;
                default:
                    this.notifyIcon.Icon = Properties.Resources.stop;
                    serverStatusDescript = title + ResManager.GetStrOrId("IDS_SERVICE_STOP");
                    break;
            }

            // NotifyIcon.Text accepts at most 63 characters, so longer text is cut. For example, a
            // 70-character title plus status keeps its first 63 characters and loses the end of
            // the status line.
            if (serverStatusDescript.Length > 63)
            {
                GenericLogger<TraceLogger>.RecordInfo("NotifyManage.RefreshServiceStateUI: notice text lenght over 63, Length is： {0}.", serverStatusDescript.Length);
                serverStatusDescript = serverStatusDescript.Substring(0, 63);
            }
            this.notifyIcon.Text = serverStatusDescript;
        }

        private void OntsmiStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any failure is logged and reported through ShowErrorFrm instead of propagating
                // out of the menu handler.
                this.serviceManage.Run(WINSERVICENAME);
            }
            catch (Exception exp)
            {
                GenericLogger<TraceLogger>.RecordInfo("NotifyManage.Run:fail, Exception is {0}.", exp.ToString());
                this.ShowErrorFrm();
            }
        }

        private void OntsmiStop_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.serviceManage.Stop(WINSERVICENAME);
            }
            catch (Exception exp)
            {
                GenericLogger<TraceLogger>.RecordInfo("NotifyManage.Stop:fail, Exception is {0}.", exp.ToString());
                this.ShowErrorFrm();
            }
        }

        private void OntsmiLicence_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The service is started before the licence dialog opens. If Run throws, the
                // dialog is not shown and the error message appears instead.
                this.serviceManage.Run(WINSERVICENAME);
                // 授权管理窗体只能打开一个
                if (this.licenceFrm == null)
                {
                    // ShowDialog blocks until the dialog closes, so licenceFrm is non-null exactly
                    // while the dialog is open. A second click during that time opens nothing.
                    this.licenceFrm = new LicenceForm();
                    this.licenceFrm.ShowDialog(this);
                    this.licenceFrm = null;
                }
            }
            catch (Exception exp)
            {
                GenericLogger<TraceLogger>.RecordInfo("NotifyManage.Licence:fail, Exception is {0}.", exp.ToString());
                this.ShowErrorFrm();
            }
        }

        private void OntsmiExit_Click(object sender, System.EventArgs e)
        {
            // 退出窗体只能打开一个
            if (!this.isShowExitFrm)
            {
                // Set before the modal message box so that a repeated Exit click while it is open
                // does nothing. It is cleared after the box closes, whichever button was chosen.
                this.isShowExitFrm = true;
                DialogResult res = MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_QUIT_ENSURE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    // Closing this form ends Application.Run in Program, after raising FormClosed.
                    this.Close();
                }
                this.isShowExitFrm = false;
            }
        }

        private void OnNotifyManage_Shown(object sender, System.EventArgs e)
        {
            // The form starts minimized and off the taskbar. Hiding it once it is shown leaves the
            // tray icon as the only UI.
            this.Visible = false;
        }

        private void ShowErrorFrm()
        {
            if (!this.isShowErrorFrm)
            {
                // Same guard as the exit prompt: failures that happen while the error box is open
                // do not stack further boxes.
                this.isShowErrorFrm = true;
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_SERVER_ABNORMAL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                this.isShowErrorFrm = false;
            }
        }

        private void NotifyManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The event is unhooked only if the notifier was created, but the channel is
            // unregistered in either case.
            if (null != this.localStateNotifier)
            {
                this.localStateNotifier.ServiceStateChanged -= this.LocalServiceStateReceiverOnServiceStateChanged;
            }

            RemoteRegisterHelper<ServiceStateNotifier>.UnregisterChannel(ServiceStateNotifier.ObjectName);
            // Hidden here, while the message loop runs: Mono's NotifyIcon otherwise takes itself
            // off the tray in its finalizer, after the loop has ended, and the process fails.
            this.notifyIcon.Visible = false;
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Preference changes of any other category are ignored.
            if (e.Category == UserPreferenceCategory.Locale)
            {
                GenericLogger<TraceLogger>.RecordInfo("NotifyManage.SystemEvents_UserPreferenceChanged,category:{0}",e.Category.ToString());
                if (UpdateLocaleHandler != null)
                {
                    UpdateLocaleHandler();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // SystemEvents is static and holds on to its subscribers, so the handler is removed
            // before the components are disposed.
            Microsoft.Win32.SystemEvents.UserPreferenceChanged -= this.SystemEvents_UserPreferenceChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
