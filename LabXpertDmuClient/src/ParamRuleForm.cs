/*
 * Lets the user build a parameter rule expression in a multi-line text box. The operator buttons
 * and clicks in the parameter list each insert a token through RuleInputHelper.RefreshRuleText. On
 * load, the text box is filled from RuleCtrlParmViewExp and the list from selectableParameterIds.
 * OK runs CheckValid and sets canExit, which the FormClosing handler reads to allow or hold back a
 * button-driven close. On every close, OnClosed copies the text back into RuleCtrlParmViewExp,
 * whichever button ended the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 设置参数规则窗体
    /// </summary>
    public partial class ParamRuleForm : MRFormFoundation
    {
        /// <summary>
        /// Tokens inserted by the AND and OR buttons.
        /// </summary>
        private const string S_AND = "AND";      //逻辑运算常量 与
        private const string S_OR = "OR";        //逻辑运算常量 或
        /// <summary>
        /// Set true by Cancel and by OK only when the rule passes CheckValid; read in
        /// OnParamRuleFormFormClosing to decide whether a non-user close may go ahead.
        /// </summary>
        private bool canExit;
        private MRToolTip tipsHandler;
        /// <summary>
        /// Upper bound on how many distinct selectable parameters ParamCountValid may find in the
        /// rule text.
        /// </summary>
        private readonly int paramLimit = 200;
        /// <summary>
        /// Parameter ids after ToParameterIds; drives both the list shown on load and the name and
        /// count checks on OK.
        /// </summary>
        List<string> selectableParameterIds = new List<string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ParamRuleForm(List<string> parameters)
        {
            // Must run before the KeyPress subscription below, because it creates
            // textBoxParamRule.
            InitializeComponent();

            this.selectableParameterIds = ToParameterIds(parameters);
            this.tipsHandler = new MRToolTip();
            this.textBoxParamRule.KeyPress += this.OnRuleKeyPress;
        }

        /// <summary>
        /// 获取和设置表达式
        /// </summary>
        public string RuleCtrlParmViewExp { get; set; }

        /// <summary>
        /// 可选参数
        /// </summary>
        /// <param name="supportParameters"></param>
        /// <returns></returns>
        public static List<string> GetSelectableParameters(Dictionary<RuleParamGroup, string[]> supportParameters, bool includeCrp, bool includeSaa)
        {
            // Group order here fixes the order of the list in the form: the five report groups,
            // then Crp and Saa only when their flags are set, then Research last. Groups missing
            // from the dictionary add nothing, and duplicates across groups are kept.
            List<string> result = new List<string>();
            AddParameters(supportParameters, RuleParamGroup.WbcReport, result);
            AddParameters(supportParameters, RuleParamGroup.RbcReport, result);
            AddParameters(supportParameters, RuleParamGroup.PltReport, result);
            AddParameters(supportParameters, RuleParamGroup.RetReport, result);
            AddParameters(supportParameters, RuleParamGroup.NrbcReport, result);
            if (includeCrp)
            {
                AddParameters(supportParameters, RuleParamGroup.Crp, result);
            }
            if (includeSaa)
            {
                AddParameters(supportParameters, RuleParamGroup.Saa, result);
            }
            AddParameters(supportParameters, RuleParamGroup.Research, result);
            return result;
        }

        /// <summary>
        /// 加载待显示文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Replaces the designer's fixed captions with localized resource strings.
            this.Text = ResManager.GetString("IDS_SET_PARAM_RULE");
            this.columnHeaderParaCode.Text = ResManager.GetString("IDS_SET_PARAM_SHORT_NAME");
            this.btnClear.Text = ResManager.GetString("IDS_COMMON_CLEAR");
            this.btnOK.Text = ResManager.GetString("IDS_OK");
            this.btnCancel.Text = ResManager.GetString("IDS_CANCEL");
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs after any close, OK or Cancel alike, so the property always ends up holding the
            // current text.
            RuleCtrlParmViewExp = textBoxParamRule.Text;
        }

        #region 静态方法
        private static void AddParameters(Dictionary<RuleParamGroup, string[]> src, RuleParamGroup group, List<string> dst)
        {
            // A null dictionary, an absent group or a null array all add nothing, so callers may
            // pass partial maps.
            string[] parameters = ((src != null) && src.ContainsKey(group)) ? src[group] : null;
            if (parameters != null)
            {
                dst.AddRange(parameters);
            }
        }

        /// <summary>
        /// 将参数转换为参数id
        /// </summary>
        /// <param name="paramNames"></param>
        /// <returns></returns>
        static List<string> ToParameterIds(List<string> paramNames)
        {
            // Each name with an entry in ParamIdsMap is replaced by its mapped id, and a name
            // without an entry passes through unchanged. Null or empty results are dropped, and a
            // null list yields an empty list.
            var paramIdsMap = DictionaryServiceOP.ParamIdsMap;
            List<string> ids = new List<string>();
            if (paramNames != null)
            {
                foreach (string pname in paramNames)
                {
                    string id = paramIdsMap.ContainsKey(pname) ? paramIdsMap[pname] : pname;
                    if (!string.IsNullOrEmpty(id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// 检查参数名是否有效
        /// </summary>
        /// <param name="selectableParameterIds"></param>
        /// <param name="ruleText"></param>
        /// <returns></returns>
        static bool ParamNamesValid(List<string> selectableParameterIds, string ruleText)
        {
            // Every bracketed name in the rule must equal, ignoring case, the display text of some
            // selectable id. A rule with no brackets passes. For "[A]+[B]", both A and B must
            // match, and the first miss returns false at once.
            bool isValid = false;
            string[] tmpParams = RuleInputHelper.ExtractBractContent(ruleText);
            if ((null == tmpParams) || (tmpParams.Length <= 0)) { return true; }// # case0

            for (int i = 0; i < tmpParams.Length; i++)                         // # case1:
            {
                isValid = false;
                foreach (string id in selectableParameterIds)
                {
                    if (tmpParams[i].ToLower() == ResManager.GetStrOrId(id).ToLower())
                    {
                        isValid = true;
                        break;
                    }
                }
                if (!isValid) { return false; }
            }

            return true;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// 规则文本框按键处理：全角字符转为半角
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRuleKeyPress(object sender, KeyPressEventArgs e)
        {
            // The full-width range U+FF00..U+FF5E sits 65248 (0xFEE0) above ASCII 0x20..0x7E, so
            // subtracting maps each key to its half-width form; for example, U+FF0B '＋' becomes
            // U+002B '+'. The ideographic space U+3000 is outside the range and passes unchanged.
            if (e.KeyChar >= '＀' && e.KeyChar <= '～')
            {
                e.KeyChar = (char)(e.KeyChar - 65248);
            }
        }

        /// <summary>
        /// + 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnAddClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "+");
        }

        /// <summary>
        /// - 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnSubClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "-");
        }

        /// <summary>
        /// × 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnMulClick(object sender, EventArgs e)
        {
            // Inserts the token that RuleCtrDataTanslater names ViewMul rather than a literal; the
            // power button does the same with ViewPow.
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, RuleCtrDataTanslater.ViewMul);
        }

        /// <summary>
        /// / 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnDivClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "/");
        }

        /// <summary>
        /// &lt; 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnSmallClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "<");
        }

        /// <summary>
        /// &gt; 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnBigClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, ">");
        }

        /// <summary>
        /// = 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnEqualClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "=");
        }

        /// <summary>
        /// &gt;= 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnBigEquClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, ">=");
        }

        /// <summary>
        /// &lt;= 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnSmallEquClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "<=");
        }

        /// <summary>
        /// &lt;&gt; 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnNotEquClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "<>");
        }

        /// <summary>
        /// OR 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnOrClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, S_OR); // 逻辑运算 OR
        }

        /// <summary>
        /// AND 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnAndClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, S_AND); //逻辑运算
        }

        /// <summary>
        /// ( 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnLeftBracketClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "(");
        }

        /// <summary>
        /// ) 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnRightBracketClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, ")");
        }

        /// <summary>
        /// SQRT 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnSqrtClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "SQRT");
        }

        /// <summary>
        /// POW 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnPowClick(object sender, EventArgs e)
        {
            RuleInputHelper.RefreshRuleText(this.textBoxParamRule, RuleCtrDataTanslater.ViewPow);
        }

        /// <summary>
        /// 清空按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnClearClick(object sender, EventArgs e)
        {
            // Empties the rule; an empty rule later passes CheckValid without the service call.
            this.textBoxParamRule.Text = string.Empty;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // A failed check shows a two-second tip over the text box and leaves canExit false, so
            // the OK button's DialogResult close is cancelled in FormClosing and the form stays
            // open for editing.
            if (!CheckValid())
            {
                this.tipsHandler.Show(ResManager.GetString("IDS_INVALID_INPUT"), this.textBoxParamRule, 2 * 1000 /* 2 Sec*/);
                canExit = false;
                return;
            }
            canExit = true;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            canExit = true;
        }

        /// <summary>
        /// 窗体加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParamRuleFormLoad(object sender, EventArgs e)
        {
            // Places the caret after the loaded text. A null property leaves Text empty, because a
            // TextBox returns an empty string for null, so Length is 0 rather than an error.
            this.textBoxParamRule.Text = this.RuleCtrlParmViewExp;
            this.textBoxParamRule.SelectionStart = this.textBoxParamRule.Text.Length;
            this.listViewParamRule.Items.Clear();

            //初始化参数选择列表
            ListViewItem item;
            foreach (string s in selectableParameterIds)
            {
                item = new ListViewItem();
                // The same GetStrOrId display text is what ParamNamesValid and ParamCountValid
                // compare against, so what the list shows and what validation accepts stay in
                // step.
                item.Text = ResManager.GetStrOrId(s);
                this.listViewParamRule.Items.Add(item);
            }

            this.listViewParamRule.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        private void OnListViewParamRuleMouseDown(object sender, MouseEventArgs e)
        {
            foreach (ListViewItem item in this.listViewParamRule.Items)
            {
                // Hit-tests the click point against each row and inserts the first matching name
                // wrapped in square brackets, the form that ExtractBractContent reads back in
                // ParamNamesValid.
                if (item.Bounds.Contains(e.Location))
                {
                    RuleInputHelper.RefreshRuleText(this.textBoxParamRule, "[" + item.Text + "]");
                    break;
                }
            }
        }

        /// <summary>
        /// 窗体关闭前处理 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParamRuleFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // The title-bar close (UserClosing) and application exit always proceed. Any other
            // reason, such as the close that follows a button's DialogResult, is blocked unless
            // canExit is true.
            if (CloseReason.UserClosing != e.CloseReason && CloseReason.ApplicationExitCall != e.CloseReason)
            {
                e.Cancel = !canExit;
                return;
            }
            e.Cancel = false;
        }
        #endregion

        #region 内部方法

        /// <summary>           
        /// 检查输入是否有效 
        /// </summary> 
        /// <returns></returns>
        private bool CheckValid()
        {
            // Checks run in order and stop at the first failure: bracketed names, parameter count,
            // then the translated rule for full-width characters, then the remote expression
            // check.
            if (!ParamNamesValid(selectableParameterIds, this.textBoxParamRule.Text))
            {
                return false;
            }

            if (!ParamCountValid())
            {
                return false;
            }

            string transRule = RuleCtrDataTanslater.ParamRuleToTrans(this.textBoxParamRule.Text);
            if (RuleInputHelper.HasSBCcaseChar(transRule))
            {
                return false;
            }

            // 外部表达式多行显示处理
            transRule = transRule.Replace("\r\n", " ");

            // Repeats until the length stops changing, so any run of spaces shrinks to one. For
            // example, four spaces become two on the first pass, one on the second, and the third
            // pass changes nothing and ends the loop.
            int prelen = transRule.Length;
            do
            {
                prelen = transRule.Length;
                transRule = transRule.Replace("  ", " "); // 去除多余空格

            } while (prelen != transRule.Length);
            // Trimming lets a rule of only whitespace or line breaks collapse to empty.
            transRule = transRule.Trim();

            // An empty rule counts as valid without calling the specialist service; anything else
            // is judged by the service.
            bool isValid = string.IsNullOrEmpty(transRule)
                || ClientServiceOP.Instance.SpecialistService.IsExpressionValid(transRule);

            return isValid;

        }

        /// <summary>
        /// 检查规则中所用参数个数是否有效
        /// </summary>
        /// <returns></returns>
        private bool ParamCountValid()
        {
            // 规则中出现的参数的总数目
            int paramCount = 0;
            // Counts each selectable id at most once, however often it appears, by a plain
            // substring search of its display text in the whole rule. A name that appears inside a
            // longer name is therefore counted as well.
            foreach (string id in selectableParameterIds)
            {
                if (this.textBoxParamRule.Text.Contains(ResManager.GetStrOrId(id)))
                {
                    ++paramCount;
                }
            }

            return paramCount <= this.paramLimit;
        }

        /// <summary>
        /// 参数列表大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListViewParamRuleClientSizeChanged(object sender, EventArgs e)
        {
            // Keeps the single column's width tied to the list's current width, less a fixed 23
            // pixels.
            this.columnHeaderParaCode.Width = this.listViewParamRule.Width - 23;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // tipsHandler is created in the constructor rather than through components, so it is
            // disposed here; nulling it makes a second Dispose call skip it.
            if (this.tipsHandler != null)
            {
                this.tipsHandler.Dispose();
                this.tipsHandler = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
