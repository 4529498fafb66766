/*
 * Provides the settings panel for a global hotkey (a modifier plus a function key), the UI
 * language and the instrument host IP, all kept in EnvironmentConfig. OnInitContent fills the
 * controls from the stored config. OnCollectChanged builds a fresh EnvironmentConfig from the
 * controls. IsSettingChanged and OnDoSave both read editEnvirCfg, which only OnCollectChanged
 * assigns, so it has to run before them. OnDoSave registers the hotkey first and then persists the
 * config. The Save and Cancel buttons both end by raising ViewReqireExit, Save only on success.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.Net;
using System.Linq;
using System.Collections.Generic;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    ///  系统设置视图
    /// </summary>
    public partial class SystemMainSetting : SettingPanel
    {
        /// <summary>
        /// 初始化标志
        /// </summary>
        private bool isIniting = false;

        /// <summary>
        /// 配置编辑数据
        /// </summary>        
        private EnvironmentConfig editEnvirCfg;

        /// <summary>
        /// 请求退出界面
        /// </summary>
        public event EventHandler ViewReqireExit;

        /// <summary>
        /// 系统设置
        /// </summary>
        public SystemMainSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        ///  加载控件显示内容
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            //设置按钮标签
            gpbxHotKey.Text = ResManager.GetStrOrId("IDS_SET_HOTKEY_TITLE");
            gpbxLang.Text = ResManager.GetStrOrId("IDS_SET_SERVICE_CURRENT_LANGUAGE");
            gpbxHostIp.Text = ResManager.GetStrOrId("IDS_SET_IP");
            btnSave.Text = ResManager.GetStrOrId("IDS_WKC_BUTTON_SAVE");
            btnCancel.Text = ResManager.GetStrOrId("IDS_COMMON_CANCEL");
            // The designer gives this label no text, so this localized note is its only content.
            lblLangDesc.Text = ResManager.GetStrOrId("IDS_SET_SERVICE_LANGUAGE_CHANGED_NOTE");        
        }

        /// <summary>
        /// 编辑数据合法性验证
        /// </summary>
        /// <param name="showTips">是否显示提示</param>
        /// <returns>true-合法</returns>
        public override bool ValidateEdit(bool showTips)
        {
            IPAddress ipAddress = null;
            string uiValue = txtIp.Text;
            // Null or blank input becomes an empty string, which TryParse rejects, so an empty box
            // is always invalid.
            uiValue = string.IsNullOrEmpty(uiValue) ? string.Empty : uiValue.Trim();

            bool valid = IPAddress.TryParse(uiValue, out ipAddress);
            valid = valid && (uiValue == ipAddress.ToString());

            if(!valid)
            {
                if(showTips)
                {
                    MsgTipsHelp.Instance.ShowTips(txtIp);
                }
            }
            // The && short-circuits, so the hotkey is only checked once the IP is valid, and at
            // most one tip is shown per validation.
            valid = valid && this.ValidateHotKey(showTips); 

            return valid;            
        } 

        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            // RegisteEvents unsubscribes before subscribing, so attaching more than once still
            // leaves a single handler.
            RegisteEvents();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            this.UnregisteEvents();
        }

        protected override void OnInitContent()
        {
            try
            {
                //防止重复执行
                if(isIniting)
                {
                    return;
                }
                // The finally block clears the flag again, so the guard only blocks re-entry while
                // initialization is running.
                isIniting = true;

                //初始化选项
                InitLanguage();
                InitHotKeys();
                // Reloading the IP from the stored config is what lets Cancel discard typed edits.
                EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
                this.txtIp.Text = config.HostIp;
            }
            finally
            {
                isIniting = false;
            }
        }

        protected override void OnCollectChanged()
        {
            editEnvirCfg = ConfigProvider.New<EnvironmentConfig>();//新创建，防止编辑后若用户点击"取消"操作被忽略

            //语言                             
            string langDesp = cmboxLang.Text;
            // Maps the shown text back to a LanguageType by a linear search, and the first
            // matching key wins. If nothing matches, CurrLanguage keeps whatever value New gave
            // it.
            foreach (LanguageType lang in MultiLanguageMap.LangTypeDisplayNames.Keys)
            {
                if (MultiLanguageMap.LangTypeDisplayNames[lang] == langDesp)
                {
                    editEnvirCfg.CurrLanguage = lang;
                    break;
                }
            }

            //热键
            MapViewItem ctrlKeySel = cmboxCtrlKey.SelectedItem as MapViewItem;
            MapViewItem vKeySel = cmboxVirKey.SelectedItem as MapViewItem;
            // An empty selection leaves the hotkey fields at the values from New rather than at
            // the stored ones.
            if (ctrlKeySel != null)
            {
                editEnvirCfg.HotCtrlKey = (KeyModifiers)ctrlKeySel.Identify;
            }
            if (vKeySel != null)
            {
                editEnvirCfg.HotVirtKey = (Keys)vKeySel.Identify;
            }

            // Stored as typed, without the Trim that ValidateEdit applied before comparing.
            editEnvirCfg.HostIp = this.txtIp.Text;
        }

        protected override bool IsSettingChanged()
        {
            return this.editEnvirCfg != ConfigProvider.ReadConfig<EnvironmentConfig>();
        }

        protected override bool OnDoSave()
        {
            // The hotkey is registered before anything is written. If registration fails, the
            // method returns before UpdateConfig and the config stays unchanged.
            if (!HotKeyManager.Instance.RegisteHotKey(editEnvirCfg.HotCtrlKey, editEnvirCfg.HotVirtKey))
            {
                MsgTipsHelp.Instance.ShowTips(cmboxVirKey, "IDS_HOTKEY_IN_USED");
                return false;
            }
           
            if (!this.editEnvirCfg.UpdateConfig(false))
            {
                MsgTipsHelp.Instance.ShowTipsAtCursor("IDS_CALIB_SAVEFAILURE");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 注册相关事件
        /// </summary>
        private void RegisteEvents()
        {
            // Unsubscribing first keeps repeated calls from adding duplicate handlers.
            this.UnregisteEvents();

            IHostViewModel viewModel = NextSampleApp.Intstance.ViewModel;
            viewModel.CanAppUsedChanged += new System.EventHandler(this.OnCanAppUsedChanged);
        }

        /// <summary>
        /// 反注册相关事件
        /// </summary>
        private void UnregisteEvents()
        {
            IHostViewModel viewModel = NextSampleApp.Intstance.ViewModel;
            // A freshly built delegate still removes the earlier one, because delegates compare
            // equal when their target and method match.
            viewModel.CanAppUsedChanged -= new System.EventHandler(this.OnCanAppUsedChanged);
        }

        /// <summary>
        /// 初始化热键
        /// </summary>
        private void InitHotKeys()
        {
            this.cmboxVirKey.Items.Clear();
            this.cmboxCtrlKey.Items.Clear();

            // The None entry shows as an empty string, so the user can pick a hotkey without a
            // modifier.
            MapViewItem[] ctrlKeys = new MapViewItem[]{
                new MapViewItem(KeyModifiers.None,  string.Empty),
                new MapViewItem(KeyModifiers.Alt,   KeyModifiers.Alt.ToString()),
                new MapViewItem(KeyModifiers.Ctrl,  KeyModifiers.Ctrl.ToString()),
                new MapViewItem(KeyModifiers.Shift, KeyModifiers.Shift.ToString()),
                new MapViewItem(KeyModifiers.Win,   KeyModifiers.Win.ToString()),               
            };

            EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
            KeyModifiers ctrKey = config.HotCtrlKey;
            Keys vKey = config.HotVirtKey;

            MapViewItem[] vKeys = null;
            List<MapViewItem> tempList = new List<MapViewItem>(36);
            // The < bound stops before F12, giving F2 through F11, which is ten items. The
            // capacity of 36 only sizes the list's initial buffer.
            for (Keys key = Keys.F2; key < Keys.F12; ++key)
            {
                tempList.Add(new MapViewItem(key, key.ToString()));
            }
            vKeys = tempList.ToArray();

            this.cmboxCtrlKey.Items.AddRange(ctrlKeys);
            this.cmboxVirKey.Items.AddRange(vKeys);

            //热键是否在ctrl键列表里
            MapViewItem ctrSel = ctrlKeys.FirstOrDefault(t =>
            {
                return (KeyModifiers)t.Identify == ctrKey;
            });
            //热键是否在虚拟键列表里
            MapViewItem vSel = vKeys.FirstOrDefault(t =>
            {
                return (Keys)t.Identify == vKey;
            });

            if(ctrSel != null)
            {
                this.cmboxCtrlKey.SelectedItem = ctrSel;
            }
            if(vSel != null)
            {
                this.cmboxVirKey.SelectedItem = vSel;
            }
        }

        /// <summary>
        /// 初始化语言
        /// </summary>
        private void InitLanguage()
        {
            this.cmboxLang.Items.Clear();
            string langDesp;
            foreach (LanguageType lang in MultiLanguageMap.LangTypeDisplayNames.Keys)
            {
                langDesp = MultiLanguageMap.LangTypeDisplayNames[lang];
                this.cmboxLang.Items.Add(langDesp);
            }

            // With a DropDownList style, setting Text selects the item with the same display
            // string.
            if (this.cmboxLang.Items.Count > 0)
            {
                EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
                this.cmboxLang.Text = MultiLanguageMap.LangTypeDisplayNames[config.CurrLanguage];
            }
        }


        /// <summary>
        /// 检查热键是否合法
        /// </summary>
        private bool ValidateHotKey(bool showTips)
        {
            MapViewItem ctrlKeySel = cmboxCtrlKey.SelectedItem as MapViewItem;
            MapViewItem vKeySel = cmboxVirKey.SelectedItem as MapViewItem;

            // A missing selection fails quietly, without a tip, even when showTips is true.
            if ((null == ctrlKeySel) || (null == vKeySel))
            {
                return false;
            }

            KeyModifiers cKey = (KeyModifiers)ctrlKeySel.Identify;
            Keys vKey = (Keys)vKeySel.Identify;

            // A rejected combination shows the same "in use" tip that OnDoSave shows when
            // registration fails.
            if (HotKeyManager.Instance.IsValidHotKey(cKey, vKey))
            {
                return true;
            }

            if (showTips)
            {
                MsgTipsHelp.Instance.ShowTips(this.cmboxVirKey, "IDS_HOTKEY_IN_USED");
            }
            return false;
        }

        /// <summary>
        /// 其他模块导致快捷响应的改变
        /// </summary>
        private void OnCanAppUsedChanged(object sender, EventArgs e)
        {
        }

        private void OnbtnSave_Click(object sender, EventArgs e)
        {
            // The view is only asked to exit when Save returns true. On failure the panel stays
            // open with its tip.
            if (this.Save())
            {
                DelegateHelper.RaiseEvent(this.ViewReqireExit, this);
            }
        }

        private void OnbtnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the controls from the stored config throws away unsaved edits before the
            // view is asked to exit.
            this.OnInitContent();
            DelegateHelper.RaiseEvent(this.ViewReqireExit, this);
        }
    }
}
