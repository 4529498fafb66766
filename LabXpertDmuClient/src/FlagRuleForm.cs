/*
 * A dialog for composing a flag rule as text, where operator buttons and clicks on the alert list
 * insert tokens through RuleInputHelper.RefreshRuleText and list entries go in as the localized
 * alert name wrapped in square brackets. On Load the text box takes RuleCtrFlagViewExp and the
 * list is filled from the constructor's alerts that have an entry in
 * DictionaryServiceOP.AlertIdsMap. OK runs CheckVaid, and the canExit flag it sets decides in
 * FormClosing whether a non-user close may proceed. When the form closes, RuleCtrFlagViewExp is
 * overwritten with the text box content whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class FlagRuleForm : MRFormFoundation
    {
        /// <summary>
        /// Set false by a failed OK and true by a valid OK or by Cancel; it is read only for close
        /// reasons other than user closing and application exit, so it is what keeps the dialog
        /// open after a rejected OK.
        /// </summary>
        private bool canExit;
        /// <summary>
        /// Upper bound on how many distinct alert names FlagCountValid may find in the rule text.
        /// </summary>
        private readonly int flagLimit = 200;

        private List<AbnormalAlert> supportAlerts = new List<AbnormalAlert>();

        public FlagRuleForm(List<AbnormalAlert> srcSupportAlerts)
        {
            InitializeComponent();

            // A null list becomes empty so the Load loop can run without a null check.
            supportAlerts = srcSupportAlerts == null ?
                new List<AbnormalAlert>() :
                srcSupportAlerts;
        }

        /// <summary>
        /// The caller sets this before showing the form and reads it afterwards; callers must check
        /// DialogResult, because cancelling also writes the edited text back.
        /// </summary>
        public string RuleCtrFlagViewExp { get; set; }

        /// <summary>
        /// Groups are appended in a fixed order: Wbc, Rbc and Plt, then Crp and Saa only when
        /// requested. For example, includeCrp false and includeSaa true gives Wbc + Rbc + Plt +
        /// Saa, and absent groups add nothing.
        /// </summary>
        public static List<AbnormalAlert> GetAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts, bool includeCrp, bool includeSaa)
        {
            List<AbnormalAlert> retVal = new List<AbnormalAlert>();

            AddAlerts(alerts, RuleAlertGroup.Wbc, retVal);
            AddAlerts(alerts, RuleAlertGroup.Rbc, retVal);
            AddAlerts(alerts, RuleAlertGroup.Plt, retVal);

            if (includeCrp)
            {
                AddAlerts(alerts, RuleAlertGroup.Crp, retVal);
            }
            if (includeSaa)
            {
                AddAlerts(alerts, RuleAlertGroup.Saa, retVal);
            }
            return retVal;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // Replaces the designer's literal captions with resource strings; the operator buttons
            // keep their fixed texts.
            this.Text = ResManager.GetString("IDS_SET_FLAG_RULE");
            columnHeaderFlagName.Text = ResManager.GetString("IDS_SET_FLAG_NAME");
            btnClear.Text = ResManager.GetString("IDS_COMMON_CLEAR");
            btnOK.Text = ResManager.GetString("IDS_OK");
            btnCancel.Text = ResManager.GetString("IDS_CANCEL");
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            RuleCtrFlagViewExp = textBoxFlagRule.Text;
        }
#region

        private static void AddAlerts(Dictionary<RuleAlertGroup, AbnormalAlert[]> src, RuleAlertGroup group, List<AbnormalAlert> dst)
        {
            // A null dictionary, a missing group and a null array all add nothing.
            AbnormalAlert[] tempAlerts = src != null && src.ContainsKey(group) ? src[group] : null;
            if (tempAlerts != null)
            {
                dst.AddRange(tempAlerts);
            }
        }

        /// <summary>
        /// Each bracketed name must equal, ignoring case, the localized name of any entry in
        /// AlertIdsMap, not only the supported alerts. Text with no bracketed content passes. For
        /// example, "[A] AND [B]" passes only if both A and B match.
        /// </summary>
        private static bool ParamNamesValid(string ruleText)
        {
            bool valid = false;
            string[] paramNames = RuleInputHelper.ExtractBractContent(ruleText);
            string paramNameInKeyMap = string.Empty;

            if (paramNames == null || paramNames.Length <= 0)
            {
                return true;
            }
            for (int i = 0; i < paramNames.Length; i++)
            {
                valid = false;
                foreach (var item in DictionaryServiceOP.AlertIdsMap)
                {                    
                    paramNameInKeyMap = ResManager.GetString(item.Value).ToLower();
                    //判断参数是否存在
                    if (paramNames[i].ToLower() == paramNameInKeyMap)
                    {
                        valid = true;
                        break;
                    }
                }

                if (!valid)
                {
                    return false;
                }
            }

            return true;
        }

        private void OnFlagRuleFormLoad(object sender, EventArgs e)
        {
            textBoxFlagRule.Text = RuleCtrFlagViewExp;
            // Places the caret after the loaded text.
            textBoxFlagRule.SelectionStart = textBoxFlagRule.Text.Length; //将光标移动到结尾

            listViewFlagRule.Items.Clear();

            foreach (AbnormalAlert alert in supportAlerts)
            {
                // Alerts with no entry in the map are left out of the list.
                if (DictionaryServiceOP.AlertIdsMap.ContainsKey(alert))
                {
                    string temp = ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert]);
                    ListViewItem listItem = new ListViewItem();
                    listItem.Text = temp;
                    listViewFlagRule.Items.Add(listItem);
                }
            }
        }

        private void OnBtnORClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(textBoxFlagRule, "OR");
        }

        private void OnBtnAndClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(textBoxFlagRule, "AND");
        }

        private void OnBtnNotClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(textBoxFlagRule, "NOT");
        }

        private void OnBtnLeftBracketClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(textBoxFlagRule, "(");
        }

        private void OnBtnRightBracketClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(textBoxFlagRule, ")");
        }

        private void OnBtnClearClick(object sender, EventArgs e)
        {
            textBoxFlagRule.Text = string.Empty;
        }

        private void OnBtnOKClick(object sender, EventArgs e)
        {
            string invalidPrompt = string.Empty;
            if (!CheckVaid(out invalidPrompt))
            {
                MRMsgTipsHelp.Instance.ShowTips(textBoxFlagRule, invalidPrompt, textBoxFlagRule.Width / 2, textBoxFlagRule.Height / 2);
                canExit = false;
                return;
            }

            canExit = true;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            canExit = true;
        }

        private void OnListViewFlagRuleMouseDown(object sender, MouseEventArgs e)
        {
            // The hit test uses each item's Bounds, and only the first match is inserted; its
            // brackets are what ParamNamesValid later extracts.
            foreach (ListViewItem item in listViewFlagRule.Items)
            {
                if (item.Bounds.Contains(e.Location))
                {
                    RuleInputHelper.RefreshRuleText(textBoxFlagRule, "[" + item.Text + "]");
                    break;
                }
            }
        }

        private void OnFlagRuleFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close or an application exit is always allowed; any other close reason
            // follows canExit.
            if (CloseReason.UserClosing != e.CloseReason && CloseReason.ApplicationExitCall != e.CloseReason)
            {
                e.Cancel = !canExit;
            }
            else
            {
                e.Cancel = false;
            }
        }

        protected virtual bool CheckVaid(out string invalidPromptMsg)
        {            
            // The prompt is set first so every early false return carries it; it is cleared only
            // on success.
            invalidPromptMsg = ResManager.GetStrOrId("IDS_INVALID_INPUT");
            //判断规则中Flag的数量是否超过上限
            if (!FlagCountValid())
            {
                return false;
            }
            //判断规则中使用的Flag是否为支持的Flag
            if (!ParamNamesValid(textBoxFlagRule.Text))
            {
                return false;
            }
            // The later checks run on the translated text, not on what the user typed.
            string transText = RuleCtrDataTanslater.FlagRuleToTrans(textBoxFlagRule.Text);            

            //规则中包含的非英文的特殊字符
            if (RuleInputHelper.HasSBCcaseChar(transText))
            {
                return false;
            }

            transText = transText.Replace("\r\n", " ");
            int starLen;
            // The loop repeats until a pass shortens nothing. For example, "A\r\n\r\nAND" becomes
            // "A  AND" and then "A AND".
            do
            {
                starLen = transText.Length;
                transText = transText.Replace("  ", " ");
            } while (starLen != transText.Length);//剩余单个空格          
            transText = transText.Trim();           

            //规则有效性判断 
            bool isValid = string.IsNullOrEmpty(transText) || ClientServiceOP.Instance.SpecialistService.IsExpressionValid(transText);
             
            // A rule that is empty after trimming counts as valid without calling the service.
            if (isValid)
            {
                invalidPromptMsg = string.Empty;
            }

            return isValid;
        }

        private bool FlagCountValid()
        {
            // Counts map entries whose localized name occurs anywhere as a substring. A name used
            // several times counts once, and a name contained inside another name is counted as
            // well.
            int flagCount = 0;
            string sourceExp = textBoxFlagRule.Text;

            foreach (KeyValuePair<AbnormalAlert, string> item in DictionaryServiceOP.AlertIdsMap)
            {
                if (sourceExp.Contains(ResManager.GetString(item.Value)))
                {
                    flagCount++;
                }
            }
            
            if(flagCount > flagLimit)
            {
                return false;
            }
            return true;
        }
        #endregion

        private void OnListViewFlagRuleClientSizeChanged(object sender, EventArgs e)
        {
            // Keeps the single column 23 pixels narrower than the list whenever its size changes.
            columnHeaderFlagName.Width = listViewFlagRule.Width - 23;
        }
    }
}
