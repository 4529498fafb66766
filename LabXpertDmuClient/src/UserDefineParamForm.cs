/*
 * Edits one user-defined parameter in a modal dialog: its name, an optional reference range, unit,
 * display precision, a formula and an in-use flag. The caller supplies the names of the existing
 * custom parameters to the constructor and may set CustomParamDto before showing the form; on Load
 * the text boxes are restricted, the clickable parameter list and the precision list are filled,
 * and the DTO is copied into the controls. The formula box is read-only, so it changes only
 * through the keypad buttons and list clicks, which all append through RefreshFormulaText or trim
 * text from its end. OK runs the name, range and formula checks in that order and stops at the
 * first failure. Only when all three pass does it replace CustomParamDto with a new DTO built from
 * the controls and set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public partial class UserDefineParamForm : MRFormFoundation
    {
        /// <summary>
        /// Applied as the name box MaxLength in SetTextBoxProperty; ValidateParamNameInput does not
        /// check the length again.
        /// </summary>
        private readonly int maxUserDefineParamNameLength = 8;
        /// <summary>
        /// Inclusive bounds for each non-empty limit, compared at refRangeCompareDigit digits; both
        /// values are also formatted into the out-of-range tip.
        /// </summary>
        private readonly double minRefRangeLowLimit = -9999.9999;
        private readonly double maxRefRangeHighLimit = 9999.9999;
        /// <summary>
        /// Limits how many decimals the two limit boxes accept while typing. Saved values are
        /// rounded to the chosen precision instead.
        /// </summary>
        private readonly int maxRefRangeDecimalDigits = 4;
        private readonly int maxUnitLength = 8;
        /// <summary>
        /// Number of digits FloatCompare.FmtCompare uses for the bound checks and for the
        /// low-versus-high check.
        /// </summary>
        private int refRangeCompareDigit = DictionaryServiceOP.ParamConstValues.ParameterValueElipsionDigits;
        private UserCustomParameterDto customParamDto = new UserCustomParameterDto();
        /// <summary>
        /// Filled once in the constructor and used by ValidateParamNameInput; SetTextBoxProperty
        /// builds a separate copy for the name box.
        /// </summary>
        private List<char> validParamNameChars = new List<char>();
        /// <summary>
        /// Maps each built-in parameter id to its localized name. Only the names are used, to
        /// reject a custom name that equals a built-in one.
        /// </summary>
        private Dictionary<string, string> allParameterIdsMap = new Dictionary<string, string>();
        private List<string> existCustomParamNames = new List<string>();

        public UserDefineParamForm(List<string> srcExistCustomParamNames)
        {
            InitializeComponent();

            // A null list is replaced with an empty one, so the duplicate-name check can call
            // AddRange on it without a null test.
            existCustomParamNames = srcExistCustomParamNames == null ? new List<string>()
                : srcExistCustomParamNames;
            validParamNameChars = CreateValidParamNameChars();
            allParameterIdsMap = CreateAllParametersIdsMap();
        }

        /// <summary>
        /// Read by the caller after the dialog closes. After a successful OK it is a new object,
        /// not the instance that was set beforehand.
        /// </summary>
        public UserCustomParameterDto CustomParamDto
        {
            get { return customParamDto; }
            set { customParamDto = value; }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SCAN_PARAM_CUSTOM");
            this.columnHeaderParaName.Text = ResManager.GetStrOrId("IDS_SET_PARAM_SHORT_NAME");
            this.btn_Ok.Text = ResManager.GetStrOrId("IDS_OK");
            this.btn_Cancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.lbl_ParamName.Text = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.lbl_Range.Text = ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE");
            this.lbl_Unit.Text = ResManager.GetStrOrId("IDS_MENU_SET_PARAUNIT");
            this.lbl_Pricison.Text = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_PRECISION");
            this.lbl_Formula.Text = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_EXPRESSION");
            this.gpb_CalSymbol.Text = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_OPERATOR");
            this.btn_Backspace.Text = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_BACKSPACE");
            this.btn_Clear.Text = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_CLEAR");
            // The dot key shows the current culture's decimal separator, which is the same text
            // OnBtnDotClick inserts. This keeps the label, the inserted text and double parsing in
            // agreement.
            this.btn_dot.Text = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        /// <summary>
        /// Hit-tests the click point against each item's bounds and appends the first matching name
        /// wrapped in square brackets; a click on empty space adds nothing.
        /// </summary>
        private void OnListViewParamNameMouseDown(object sender, MouseEventArgs e)
        {            
            foreach (ListViewItem item in this.lv_ParamNameList.Items)
            {
                if (item.Bounds.Contains(e.Location))
                {
                    string input = "[" + item.Text + "]";
                    RefreshFormulaText(input);
                    break;
                }
            }
        }

        private void RefreshParamNameList()
        {
            this.lv_ParamNameList.Items.Clear();
            // The service gives parameter identifiers; each one is shown by its display name from
            // DataDictionary.
            string[] displayParams = ClientServiceOP.Instance.ServerConfigService.GetCustomParamDisplayParams();
            if (displayParams == null)
            {
                displayParams = new string[] { };
            }
            foreach (string displayParam in displayParams)
            {
                ListViewItem curItem = new ListViewItem();
                curItem.Text = DataDictionary.GetParamName(displayParam);
                this.lv_ParamNameList.Items.Add(curItem);
            }
        }

        private void OnUserDefineParamFormLoad(object sender, EventArgs e)
        {
            this.SetTextBoxProperty();
            this.RefreshParamNameList();
            // The precision entries must exist before RefreshCustomParam sets the combo text, so
            // that the text can match an entry in the drop-down-only list.
            this.InitPrecisionList(); 
            this.RefreshCustomParam(this.customParamDto);
        }

        /// <summary>
        /// Appends at the end of the formula, never at the caret; null or empty input is ignored. A
        /// non-critical exception is logged and swallowed, and a critical one is rethrown.
        /// </summary>
        private void RefreshFormulaText(string inputStr)
        {
            if (string.IsNullOrEmpty(inputStr)) return;
            try
            {
                string formulaOld = this.tb_FormulaInput.Text;
                this.tb_FormulaInput.Text = formulaOld + inputStr;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }               
            }
        }

        private void InitPrecisionList()
        {
            this.cmb_Precision.Items.Clear();
           
            // The bound is inclusive, so the list holds MaxUserCustomParamPrecision + 1 whole
            // numbers, starting at 0.
            for (int i = 0; i <= UIHelper.MaxUserCustomParamPrecision; i++)
            {
                this.cmb_Precision.Items.Add(i);
            }
        }

        private void RefreshCustomParam(UserCustomParameterDto customParamDto)
        {
            if (null == customParamDto) return;
            this.tb_ParamNameInput.Text = customParamDto.ParamName;
            int precision = customParamDto.Precision;
            // A precision outside 0..max is replaced by the maximum, not by the nearer bound, so
            // -1 is shown as the maximum as well.
            if (precision > UIHelper.MaxUserCustomParamPrecision || precision < 0)
            {
                precision = UIHelper.MaxUserCustomParamPrecision;
            }
            this.cmb_Precision.Text = precision.ToString();
            // The stored limits are shown with exactly that many decimals; with precision 2, a low
            // limit of 3.14159 is shown as "3.14" and an absent limit as an empty box.
            string fmt = string.Format("F{0}", precision);
            this.tb_LowLimitInput.Text = DoubleNull2String(customParamDto.LowLimit, fmt);
            this.tb_HighLimitInput.Text = DoubleNull2String(customParamDto.HighLimit, fmt);
            this.tb_Unit.Text = customParamDto.Unit;
            // The stored formula is converted to its display form here; GetCustomParamFromUI and
            // ValidateFormulaInput use ParamRuleToTrans to convert it back.
            this.tb_FormulaInput.Text = RuleCtrDataTanslater.ParamRuleToView(customParamDto.Formula);
            this.cbx_InUse.Checked = customParamDto.IsUse;
        }

        private void OnBtnRightBracketClick(object sender, EventArgs e)
        {
            RefreshFormulaText(")");
        }

        private void OnBtnLeftBracketClick(object sender, EventArgs e)
        {
            RefreshFormulaText("(");
        }

        private void OnBtnAddClick(object sender, EventArgs e)
        {
            RefreshFormulaText("+");
        }

        private void OnBtnDotClick(object sender, EventArgs e)
        {
            RefreshFormulaText(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        private void OnBtnAbsClick(object sender, EventArgs e)
        {
            RefreshFormulaText("ABS");
        }

        private void OnBtnLogClick(object sender, EventArgs e)
        {
            RefreshFormulaText("LOG");
        }

        private void OnBtnSubClick(object sender, EventArgs e)
        {
            RefreshFormulaText("-");
        }

        private void OnBtn3Click(object sender, EventArgs e)
        {
            RefreshFormulaText("3");
        }

        private void OnBtn2Click(object sender, EventArgs e)
        {
            RefreshFormulaText("2");
        }

        private void OnBtnSquareClick(object sender, EventArgs e)
        {
            RefreshFormulaText("SQRT");
        }

        private void OnBtnPowerClick(object sender, EventArgs e)
        {
            RefreshFormulaText("^");
        }

        private void OnBtnMulClick(object sender, EventArgs e)
        {
            RefreshFormulaText("×");
        }

        private void OnBtn6Click(object sender, EventArgs e)
        {
            RefreshFormulaText("6");
        }

        private void OnBtn5Click(object sender, EventArgs e)
        {
            RefreshFormulaText("5");
        }

        private void OnBtnClearClick(object sender, EventArgs e)
        {
            try
            {
                this.tb_FormulaInput.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Removes one character per press, so a multi-character token such as "ABS" or a bracketed
        /// parameter name needs several presses; on an empty formula it does nothing.
        /// </summary>
        private void OnBtnBackSpaceClick(object sender, EventArgs e)
        {
            try
            {
                string formulaOld = this.tb_FormulaInput.Text;
                if (string.IsNullOrEmpty(formulaOld)) return;
                int strLen = formulaOld.Length;
                this.tb_FormulaInput.Text = formulaOld.Substring(0, strLen - 1);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnBtnDivClick(object sender, EventArgs e)
        {
            RefreshFormulaText("/");
        }

        private void OnBtn9Click(object sender, EventArgs e)
        {
            RefreshFormulaText("9");
        }

        private void OnBtn8Click(object sender, EventArgs e)
        {
            RefreshFormulaText("8");
        }

        private void OnBtn0Click(object sender, EventArgs e)
        {
            RefreshFormulaText("0");
        }

        private void OnBtn1Click(object sender, EventArgs e)
        {
            RefreshFormulaText("1");
        }

        private void OnBtn4Click(object sender, EventArgs e)
        {
            RefreshFormulaText("4");
        }

        private void OnBtn7Click(object sender, EventArgs e)
        {
            RefreshFormulaText("7");
        }

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // Leaves DialogResult unchanged on failure, so the dialog stays open with the tip
            // shown by the failing check.
            if (ValidateInput())
            {
                customParamDto = GetCustomParamFromUI();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private UserCustomParameterDto GetCustomParamFromUI()
        {
            var retVal = new UserCustomParameterDto();
            // Name, unit and formula are trimmed here. The formula is converted back from display
            // form with ParamRuleToTrans.
            retVal.ParamName = this.tb_ParamNameInput.Text.Trim();
            // Each limit is rounded to the selected precision, away from zero at the midpoint;
            // with precision 0, 2.5 is saved as 3 and -2.5 as -3. An empty box is saved as null.
            retVal.LowLimit = GetLimitFromUI(tb_LowLimitInput);
            retVal.HighLimit = GetLimitFromUI(tb_HighLimitInput);
            retVal.Unit = this.tb_Unit.Text.Trim();
            retVal.Precision = GetPrecisionFromUI();
            retVal.Formula = RuleCtrDataTanslater.ParamRuleToTrans(this.tb_FormulaInput.Text.Trim());
            retVal.IsUse = this.cbx_InUse.Checked;
            return retVal;
        }

        private bool ValidateInput()
        {
            // Short-circuit order matters: a later check runs only if the earlier ones pass, so
            // the user sees only one tip at a time.
            return ValidateParamNameInput() && ValidateRefRangeInput() && ValidateFormulaInput();
        }

        private bool ValidateParamNameInput()
        {
            bool retVal = true;
            // The name is lowercased, and so are the names it is compared with, so "ABC" and "abc"
            // count as duplicates.
            string paramName = this.tb_ParamNameInput.Text.ToLower();
            
            var existParamNames = allParameterIdsMap.Values.ToList();
            // Built-in localized names and the caller's custom names are compared alike. If the
            // caller's list includes the name of the parameter being edited, keeping that name is
            // rejected.
            existParamNames.AddRange(existCustomParamNames);
            existParamNames = existParamNames.Select(p => p.ToLower()).ToList();

            // Every character must be one of the 57 allowed (five symbols plus ASCII letters), so
            // digits and spaces fail here.
            if (string.IsNullOrEmpty(paramName) || !paramName.All(p => this.validParamNameChars.Contains(p)))
            {
				MRMsgTipsHelp.Instance.ShowTips(this.tb_ParamNameInput, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                retVal = false;
            }
            else if (existParamNames.Contains(paramName))
            {
				MRMsgTipsHelp.Instance.ShowTips(this.tb_ParamNameInput, ResManager.GetStrOrId("IDS_SCAN_NOTE_NOREPEAT_PARAM"));
                retVal = false;
            }
            else
            {
                retVal = true;
            }

            if (!retVal)
            {
                this.tb_ParamNameInput.Focus();
            }
            return retVal;
        }

        private bool ValidateRefRangeInput()
        {
            // Each box is checked on its own first, so an empty box passes and a bad one gets
            // focus and a tip.
            if (!ValidateRefRangeTextBoxInput(this.tb_LowLimitInput)) return false;
            if (!ValidateRefRangeTextBoxInput(this.tb_HighLimitInput)) return false;

            String lowLimit = this.tb_LowLimitInput.Text;
            String highLimit = this.tb_HighLimitInput.Text;
            // The order check runs only when both limits are given; a range open at one end is
            // accepted.
            if (!string.IsNullOrEmpty(lowLimit) && !string.IsNullOrEmpty(highLimit))
            {
                double nLowLimit = 0.0;
                double nHighLimit = 0.0;
                if (!Double.TryParse(lowLimit, out nLowLimit))
                {
                    return false;
                }
                if (!double.TryParse(highLimit, out nHighLimit))
                {
                    return false;
                }
                // Only a low limit greater than the high one fails; equal limits pass. For
                // example, low 5 and high 3 is rejected, while 3 and 3 is accepted.
                if (0 < FloatCompare.FmtCompare(nLowLimit, nHighLimit, this.refRangeCompareDigit))
                {
					MRMsgTipsHelp.Instance.ShowTips(this.tb_HighLimitInput, ResManager.GetStrOrId("IDS_SET_NOTE_LIMIT_ERR"));
                    this.tb_HighLimitInput.Focus();
                    return false;
                }
                return true;
            }
            return true;
        }

        private bool ValidateFormulaInput()
        {
            string formula = this.tb_FormulaInput.Text;
            bool retVal = false;
            if (string.IsNullOrEmpty(formula))
            {
				MRMsgTipsHelp.Instance.ShowTips(this.tb_FormulaInput, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }
            // The formula is converted from display form before the server service judges it.
            // Unlike the other checks, a failure here shows a tip without moving focus.
            formula = RuleCtrDataTanslater.ParamRuleToTrans(formula);
            retVal = ClientServiceOP.Instance.ServerConfigService.IsCustomFormulaExpressionValid(formula);
            
            if (!retVal)
            {
				MRMsgTipsHelp.Instance.ShowTips(this.tb_FormulaInput, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
            }

            return retVal;
        }

        private bool ValidateRefRangeTextBoxInput(MRTextBox refRangeTextBox)
        {
            bool retVal = false;
            if (null == refRangeTextBox) return false;
            string textStr = refRangeTextBox.Text;
            if (string.IsNullOrEmpty(textStr))
            {
                retVal = true;
            }
            else
            {
                double result = 0.0;
                // double.TryParse uses the current culture, which matches the decimal separator
                // inserted by the dot key.
                if (!double.TryParse(textStr, out result))
                {
					MRMsgTipsHelp.Instance.ShowTips(refRangeTextBox, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    retVal = false;
                }
                else if (0 > FloatCompare.FmtCompare(result, this.minRefRangeLowLimit, this.refRangeCompareDigit)
                    || 0 < FloatCompare.FmtCompare(result, this.maxRefRangeHighLimit, this.refRangeCompareDigit))
                {
					MRMsgTipsHelp.Instance.ShowTips(refRangeTextBox, 
                        string.Format(ResManager.GetStrOrId("IDS_SET_REFGROUP_PARAM_RANGE"),
                        this.minRefRangeLowLimit, this.maxRefRangeHighLimit));
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }

            if (!retVal)
            {
                refRangeTextBox.Focus();
            }
            return retVal;
        }

        private List<char> CreateValidParamNameChars()
        {
            List<char> ret = new List<char>();
            // Five symbols plus 26 lowercase and 26 uppercase ASCII letters make 57 characters.
            // Digits are not included.
            ret.Add('#');
            ret.Add('%');
            ret.Add('&');
            ret.Add('-');
            ret.Add('_');
            for (char i = 'a'; i <= 'z'; i++)
            {
                ret.Add(i);
            }
            for (char i = 'A'; i <= 'Z'; i++)
            {
                ret.Add(i);
            }
            return ret;
        }

        private Dictionary<string, string> CreateAllParametersIdsMap()
        {
            var existIds = DictionaryServiceOP.ParamIdsMap.Values.ToList();
            Dictionary<string, string> retMap = new Dictionary<string, string>();
            foreach (var paramId in existIds)
            {
                // The indexer overwrites any repeated id, so each id appears once, with the last
                // localized name.
                retMap[paramId] = ResManager.GetStrOrId(paramId);
            }
            return retMap;
        }

        private String DoubleNull2String(double? value, String fmt)
        {
            // A missing value or an empty format gives an empty box. A formatting failure that is
            // not critical is logged and also gives an empty string.
            if (!value.HasValue || string.IsNullOrEmpty(fmt)) return string.Empty;

            try
            {
                double valueDouble = (double)value;
                return valueDouble.ToString(fmt);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        private double? GetLimitFromUI(MRTextBox limitTb)
        {
            if (null == limitTb) return null;
            String limitStr = limitTb.Text;
            double limitValue = 0.0;
            if (string.IsNullOrEmpty(limitStr))
            {
                return null;
            }
            // Text that fails to parse is saved as null. ValidateRefRangeInput runs before this on
            // the OK path and rejects such text there.
            if (Double.TryParse(limitStr, out limitValue))
            {
                int precision = GetPrecisionFromUI();
                return Math.Round(limitValue, precision, MidpointRounding.AwayFromZero);
            }
            return null;
        }

        private int GetPrecisionFromUI()
        {
            String precisionStr = this.cmb_Precision.Text;
            int precision = UIHelper.MaxUserCustomParamPrecision;

            try
            {
                // An empty combo text makes Convert.ToInt32 throw a format error, which is logged,
                // and the maximum precision is used instead.
                precision = Convert.ToInt32(precisionStr);
                return precision;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return UIHelper.MaxUserCustomParamPrecision;
            }
        }

        private void SetTextBoxProperty()
        {
            this.tb_ParamNameInput.MaxLength = this.maxUserDefineParamNameLength;
            var advTemp = tb_ParamNameInput.AdvancedProperty;
            advTemp.InputType = InputControl.SpecificChar;
            // The name box accepts while typing the same 57 characters that ValidateParamNameInput
            // checks on OK.
            advTemp.AllowInputChars = CreateValidParamNameChars().ToArray();

            this.tb_Unit.MaxLength = this.maxUnitLength;

            advTemp = tb_LowLimitInput.AdvancedProperty;
            advTemp.DecimalDigits = this.maxRefRangeDecimalDigits;
            // The changed AdvancedProperty value is assigned back to each limit box so that the
            // new decimal limit takes effect.
            tb_LowLimitInput.AdvancedProperty = advTemp;

            advTemp = tb_HighLimitInput.AdvancedProperty;
            advTemp.DecimalDigits = this.maxRefRangeDecimalDigits;
            tb_HighLimitInput.AdvancedProperty = advTemp;
        }
    }
}
