/*
 * Hosts a quality-control settings editor inside a panel and drives it from a set of command menu
 * items. OnInstrumentChanged picks the editor class from the current instrument's QC channel type
 * and places it as the panel's only child. GetSetBase later finds that child, and the enter, leave
 * and menu-click handlers forward their work to it. Menu visibility is worked out in GetMenus from
 * the channel, a sync permission read once at construction, and the group-quality check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCLJSetPanel : QCPanelBase
    {
        /// <summary>
        /// Starts at the application base directory and is passed by ref to the editor's
        /// ReadMqiFile, so a change the editor makes carries over to the next read.
        /// </summary>
        private string mqiFilePath;
        /// <summary>
        /// Set once in InitMenuItems from the user's SyncQcSet permission; GetMenus hides the sync
        /// item and InitMenuItems disables it when this is false.
        /// </summary>
        private bool supportSyncQCSetting;

        private CommandMenuItem lxmReadFile = new CommandMenuItem();
        private CommandMenuItem lxmOnLineReadFile = new CommandMenuItem();
        private CommandMenuItem lxmSave = new CommandMenuItem();
        private CommandMenuItem lxmCopySet = new CommandMenuItem();
        private CommandMenuItem lxmGetPreValue = new CommandMenuItem();
        private CommandMenuItem lxmSyncQCSet = new CommandMenuItem();
        private CommandMenuItem lxmParamDisplaySet = new CommandMenuItem();

        /// <summary>
        /// Reloads the HCP model and environment config on every read. It returns false if either
        /// is null, and true only when EQCState is on and the current language is Chinese.
        /// </summary>
        private bool IsSurportGroupQuality
        {
            get
            {
                HCPModel hcpModel = ClientServiceOP.Instance.HCPManagerService.LoadHCP();
                EnvironmentConfig environmentConfig = ConfigProvider.ReadConfig<EnvironmentConfig>();
                if (hcpModel == null || environmentConfig == null)
                {
                    return false;
                }
                return hcpModel.EQCState && environmentConfig.CurrLanguage == MRLanguageType.Chinese;
            }
        }

        /// <summary>
        /// True only for the blood routine, CRP and body fluid channels, and false when no
        /// instrument info is current.
        /// </summary>
        private bool SupportReadMqi
        {
            get
            {
                QCDetailInstrumentInfo qcDetailInstrumentInfo = CurrentQCSupportIVDInfo;
                return qcDetailInstrumentInfo != null
                    && ((InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.BloodRoutine
                    || (InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.CRP
                    || (InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.BodyFluid);
            }
        }

        public QCLJSetPanel()
        {
            InitializeComponent();
            InitMenuItems();
            AutoScaleMode = AutoScaleMode.None;
            mqiFilePath = AppDomain.CurrentDomain.BaseDirectory;
        }

        #region QCPanelBase

        /// <summary>
        ///  标准的菜单列表
        /// </summary>
        public override List<QCCommandBarItem> GetMenus()
        {
            // Collects the items that are created hidden. Items added under the channel and
            // permission checks are added again by the unconditional block below. For a blood
            // routine channel, every item except lxmParamDisplaySet ends up in this list.
            List<CommandMenuItem> hiddenCommandControls = new List<CommandMenuItem>();
            bool supportReadMqi = this.SupportReadMqi;
            if (!supportReadMqi)
            {
                hiddenCommandControls.Add(lxmReadFile);
                hiddenCommandControls.Add(lxmOnLineReadFile);
            }

            if (!supportSyncQCSetting)
            {
                hiddenCommandControls.Add(lxmSyncQCSet);
            }

            // CRP and A1c channels also hide the parameter display item, so for them every item in
            // the menu is hidden.
            if (IsCrpIVD)
            {
                hiddenCommandControls.Add(lxmParamDisplaySet);
            }

            if (QCHelper.IsA1cQChannel(instrumentQCChannelType))
            {
                hiddenCommandControls.Add(lxmCopySet);
                hiddenCommandControls.Add(lxmParamDisplaySet);
            }

            hiddenCommandControls.Add(this.lxmSave);
            hiddenCommandControls.Add(this.lxmReadFile);
            hiddenCommandControls.Add(lxmOnLineReadFile);
            hiddenCommandControls.Add(this.lxmCopySet);
            hiddenCommandControls.Add(this.lxmGetPreValue);
            hiddenCommandControls.Add(this.lxmSyncQCSet);
            // Removes entries added twice, such as lxmReadFile when MQI reading is not supported.
            hiddenCommandControls = hiddenCommandControls.Distinct().ToList();

            List<CommandMenuItem> allMenuList = new List<CommandMenuItem>();
            // The online MQI download item appears in the menu only when group quality is
            // supported. The other six items are always listed in the same order.
            if (!IsSurportGroupQuality)
            {
                allMenuList = new List<CommandMenuItem>() { this.lxmSave, this.lxmReadFile, this.lxmCopySet, this.lxmGetPreValue, this.lxmSyncQCSet,lxmParamDisplaySet };
            }
            else
            {
                allMenuList = new List<CommandMenuItem>() { this.lxmSave, this.lxmReadFile, this.lxmOnLineReadFile, this.lxmCopySet, this.lxmGetPreValue, this.lxmSyncQCSet, lxmParamDisplaySet };
            }
            // Each listed item gets a command bar item, with true passed for every item not in the
            // hidden list.
            return allMenuList.Select(c => this.CreateCommandBarItem(c, !hiddenCommandControls.Contains(c))).ToList();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmReadFile.Text = ResManager.GetStrOrId("IDS_BUTTON_LOAD_FILE");
            lxmOnLineReadFile.Text = ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_FROM_CLOUD");
            lxmSave.Text = ResManager.GetStrOrId("IDS_SAVE");
            lxmCopySet.Text = ResManager.GetStrOrId("IDS_BUTTONTEXT_DUPLICATE");
            lxmGetPreValue.Text = ResManager.GetStrOrId("IDS_BUTTON_GET_PREDEF");
            lxmSyncQCSet.Text = ResManager.GetStrOrId("IDS_BUTTON_SYNC_QC_SET");
            lxmParamDisplaySet.Text = ResManager.GetStrOrId("IDS_QC_PARAM_SET");
        }

        /// <summary>
        /// The hosted editor can veto leaving before the base class is asked; with no editor, only
        /// the base class decides.
        /// </summary>
        public override bool CanLeave()
        {
            QCLJSetBase setBase = GetSetBase();
            if (setBase != null && !setBase.CanLeave())
            {
                return false;
            }
            return base.CanLeave();
        }

        protected override void OnInstrumentChanged()
        {
            // Disposes the previous editor first, so the panel never holds more than one child for
            // GetSetBase to read.
            CommonHelper.ClearAndDisposeChildren(this.panel);
            QCDetailInstrumentInfo qcDetailInstrumentInfo = CurrentQCSupportIVDInfo;
            if (qcDetailInstrumentInfo!=null)
            {
                // Channel types other than CRP, A1c, body fluid and blood routine leave p null.
                // The panel then stays empty, and menu clicks do nothing.
                QCLJSetBase p = null;
                if ((InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.CRP)
                {
                    p = new QCLJSetCrp();
                }
                else if (QCHelper.IsA1cQChannel((InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType))
                {
                    p = new QCLJSetA1c();
                }
                else if ((InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.BodyFluid
                    || (InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType == InstrumentQCChannelType.BloodRoutine )
                {
                    p = new QCLJSetBloodRoutine();
                }

                if (p != null)
                {
                    // Serial number, channel and instrument type are handed to the editor before
                    // it is shown.
                    p.SetSerialNo(qcDetailInstrumentInfo.SerialNo, (InstrumentQCChannelType)qcDetailInstrumentInfo.InstrumentQCChannelType, qcDetailInstrumentInfo.InstrumentType);
                    p.Dock = DockStyle.Fill;
                    // Setting Parent adds the editor to panel.Controls, which is where GetSetBase
                    // looks for it.
                    p.Parent = panel;
                }
            }
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            // The base class's TimerQcSetToken is stopped on every entry before the editor's
            // EnterModule runs.
            TimerQcSetToken.Stop();
            QCLJSetBase setBase = GetSetBase();
            if (setBase != null)
            {
                setBase.EnterModule();
            }
        }

        protected override void OnLeave()
        {
            base.OnLeave();
            QCLJSetBase setBase = GetSetBase();
            if (setBase != null)
            {
                setBase.LeaveModule();
            }

        } 
        #endregion

        /// <summary>
        /// Returns the first child of the panel, or null if the panel is empty or that child is not
        /// a QCLJSetBase.
        /// </summary>
        private QCLJSetBase GetSetBase()
        {
            if (this.panel.Controls.Count > 0)
            {
                return this.panel.Controls[0] as QCLJSetBase;
            }
            return null;
        }

        private void InitMenuItems()
        {
            // All seven items share OnMenuItemClick, which tells them apart by reference.
            List<CommandMenuItem> allBtns = new List<CommandMenuItem>() { lxmReadFile, lxmSave, lxmCopySet, lxmGetPreValue, lxmOnLineReadFile, lxmSyncQCSet, lxmParamDisplaySet };
            foreach (CommandMenuItem menuItem in allBtns)
            {
                menuItem.Click += OnMenuItemClick;
            }
            QCGraphHelper.InitMenuStyle(lxmSave, QCMenuType.Save);
            QCGraphHelper.InitMenuStyle(lxmReadFile, QCMenuType.ReadFile);
            QCGraphHelper.InitMenuStyle(lxmCopySet, QCMenuType.Copy);
            QCGraphHelper.InitMenuStyle(lxmOnLineReadFile, QCMenuType.OnLineReadFile);
            QCGraphHelper.InitMenuStyle(lxmGetPreValue, QCMenuType.GetPreValue);
            QCGraphHelper.InitMenuStyle(lxmSyncQCSet, QCMenuType.SyncQCSet);
            QCGraphHelper.InitMenuStyle(lxmParamDisplaySet, QCMenuType.ParamDisplay);
            // The permission is checked only here, at construction, so a permission change after
            // the panel is built is not picked up.
            supportSyncQCSetting = ClientServiceOP.Instance.UserService.Validate(AuthCode.SyncQcSet);
            lxmSyncQCSet.Enabled = supportSyncQCSetting;
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            if (item != null)
            {
                // Save and both read actions run without asking CanLeave. Any other item first
                // calls CanLeave, and nothing happens if the editor or base class refuses.
                if (item == this.lxmSave || item == this.lxmReadFile || item == this.lxmOnLineReadFile || CanLeave())
                {
                    QCLJSetBase setBase = GetSetBase();
                    if (setBase != null)
                    {
                        if (item == this.lxmReadFile)
                        {
                            // Passed by ref so the directory the editor leaves in mqiFilePath is
                            // kept for the next read.
                            setBase.ReadMqiFile(ref this.mqiFilePath);
                        }
                        else if (item == this.lxmOnLineReadFile)
                        {
                            // The clicked item is passed through to the editor, as it is for the
                            // sync action.
                            setBase.OnLineDownLoadMqiFile(item);
                        }
                        else if (item == this.lxmSave)
                        {
                            setBase.Save();
                        }
                        else if (item == this.lxmCopySet)
                        {
                            setBase.CopySet();
                        }
                        else if (item == this.lxmGetPreValue)
                        {
                            setBase.GetPreValue();
                        }
                        else if (item == lxmSyncQCSet)
                        {
                            setBase.SyncQCSet(item);
                        }
                        else if (item == lxmParamDisplaySet)
                        {
                            setBase.SetParamDisplay();
                        }
                    }
                }
            }
        }
    }
}
