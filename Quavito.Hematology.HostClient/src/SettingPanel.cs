/*
 * Base settings panel built on a validate, collect, compare, save cycle that subclasses fill in
 * through the protected virtual hooks. Save and CanLeave share this cycle: validation runs first,
 * then OnCollectChanged gathers edits, and OnDoSave is called only when IsSettingChanged reports a
 * difference. CanLeave asks the user about unsaved or invalid edits and either stays, discards by
 * reloading content, or saves before leaving. CanShowTips lets validators tell silent checks from
 * ones that should show tips.
 */
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    public class SettingPanel : ModuleTitlePanel, ISettingPanel
    {
        #region Constructors

        public SettingPanel()
        {
            this.BackColor = ThemeManager.Instance.ColorTable.TabPanelBack;
            // Defaults to true so validators show tips unless ValidateEdit temporarily turns them
            // off.
            this.CanShowTips = true;
        }

        #endregion

        #region Propertyes

        protected bool CanShowTips
        {
            get;
            set;
        }

        #endregion

        #region Virtual Methods

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            if (!DesignerHelper.IsDesignTime)
            {
                // Content loading is skipped in the designer, where the hooks could touch
                // runtime-only services.
                OnInitContent();
            }

            this.TitleText = Utility.ResManager.GetStrOrId("IDS_MENU_SET");
        }

        /// <summary>
        /// 进入Panel
        /// </summary>
        public virtual void EntryPanel()
        {
        }

        /// <summary>
        /// 离开Panel
        /// </summary>
        public virtual void LeavePanel()
        {
        }

        /// <summary>
        /// 验证编辑
        /// </summary>
        /// <param name="showTips">是否显示提示信息</param>
        /// <returns></returns>
        public virtual bool ValidateEdit(bool showTips)
        {
            try
            {
                // Lets subclass validators read whether to show tips; the finally block restores
                // true even if validation throws.
                CanShowTips = showTips;
                // Only enabled and visible child controls are validated, so hidden or disabled
                // inputs cannot block a save.
                return this.ValidateChildren(ValidationConstraints.Enabled | ValidationConstraints.Visible);
            }
            finally
            {
                CanShowTips = true;
            }
        }

        /// <summary>
        /// 进行保存动作
        /// </summary>
        public virtual bool Save()
        {
            if (!ValidateEdit(true))
            {
                return false;
            }

            OnCollectChanged();

            if (!IsSettingChanged())
            {
                // Valid but unchanged settings count as a successful save without calling
                // OnDoSave.
                return true;
            }

            return OnDoSave();
        }

        /// <summary>
        /// 是否可以离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            if (DesignerHelper.IsDesignTime)
            {
                return true;
            }

            // None means valid and unchanged, so the panel leaves without prompting.
            AskSaveReason reason = NeedAsk();
            if (reason == AskSaveReason.None)
            {
                OnPreLeave();
                return true;
            }

            DialogResult dr = MsgTipsHelp.Instance.ShowAskSaveMsg();
            switch (dr)
            {
                case DialogResult.Cancel: 
                    return false;
                case DialogResult.No: 
                    // Choosing No discards edits by reloading the content before leaving.
                    OnInitContent();
                    OnPreLeave();
                    return true;
                case DialogResult.Yes:
                    if (reason == AskSaveReason.Invalid)
                    {
                        // Invalid edits cannot be saved, so validation runs again with tips shown
                        // and the panel stays.
                        ValidateEdit(true);
                        return false;
                    }

                    if (!OnDoSave())
                    {
                        MsgTipsHelp.Instance.ShowTipsAtCursor("IDS_CALIB_SAVEFAILURE");
                        // On a failed save the user is told, the edits are reverted by reloading,
                        // and the panel still leaves.
                        OnInitContent();
                    }

                    OnPreLeave();
                    return true;
            }

            // Any other dialog result leaves the panel without calling OnPreLeave.
            return true;
        }

        #endregion

        #region Inner Functions

        protected static void ShowInvalidTips(Control ctrl)
        {
            MsgTipsHelp.Instance.ShowTips(ctrl, "IDS_COMMON_INPUTFAIL");
        }

        protected virtual AskSaveReason NeedAsk()
        {
            // Validates silently so the check itself shows no tips before the save prompt.
            if (!ValidateEdit(false))
            {
                return AskSaveReason.Invalid;
            }

            OnCollectChanged();
            if (!IsSettingChanged())
            {
                return AskSaveReason.None;
            }

            return AskSaveReason.Changed;
        }

        protected virtual void OnInitContent()
        {
        }

        protected virtual void OnCollectChanged()
        {
        }

        protected virtual bool IsSettingChanged()
        {
            return false;
        }

        protected virtual bool OnDoSave()
        {
            return true;
        }

        protected virtual void OnPreLeave()
        {
        }

        #endregion
    }
}
