/*
 * A user control for entering an age range as a lower value and unit, then an upper value and
 * unit, with an AgeData object as the exchange format. SetData and GetData convert between AgeData
 * and the four fields, formatting and parsing numbers with the current culture and mapping unit
 * text through DataDictionary. OnLoad replaces the designer's unit lists with entries from
 * ShortcutModel, and every unit check afterwards compares text against those loaded items.
 * Validating handlers tidy numbers and block leaving a unit box holding unknown text, while
 * AgeValid and AgeUnitValid are explicit checks that report the first bad field through a tip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
namespace LabXpertDmuClient
{
    public partial class AgeControl : UserControl
    {      
        

        public AgeControl()
        {
            InitializeComponent();
            
            // Replaces the label text set in InitializeComponent, so this must run after it.
            lblTo.Text = "-";
            // Both value boxes share one handler, and both unit boxes share another below.
            textBoxAgeLowerLimit.Validating += TextBoxAge_Validating;
            textBoxAgeUpperLimit.Validating += TextBoxAge_Validating;
            comboBoxAgeLowerLimitUnit.Validating += OnCmbAgeUnitValidating;
            comboBoxAgeUpperLimitUnit.Validating += OnCmbAgeUnitValidating;
        }

        /// <summary>
        /// 设置控件数据,不取单纯为年龄
        /// </summary>
        /// <param name="data"></param>
        public void SetData(AgeData data)
        {
            // A null limit becomes an empty box rather than 0, via AgeToStr.
            textBoxAgeLowerLimit.Text = AgeToStr(data.AgeLowerLimit);
            comboBoxAgeLowerLimitUnit.Text = DataDictionary.GetAgeTypeStr(data.AgeLowerLimitUnit);
            textBoxAgeUpperLimit.Text = AgeToStr(data.AgeUpperLimit);
            comboBoxAgeUpperLimitUnit.Text = DataDictionary.GetAgeTypeStr(data.AgeUpperLimitUnit);
        }


        /// <summary>
        /// 获取年龄数据 该为不单一获取年龄数据，打包在一起获取
        /// </summary>
        /// <returns></returns>
        public AgeData GetData()
        {
            // Values that do not parse come back as null, while unit text is trimmed before being
            // mapped to AgeType.
            return new AgeData
            {
                AgeLowerLimit = StrToAge(textBoxAgeLowerLimit.Text),
                AgeLowerLimitUnit = DataDictionary.GetAgeType(comboBoxAgeLowerLimitUnit.Text.Trim()),
                AgeUpperLimit = StrToAge(textBoxAgeUpperLimit.Text),
                AgeUpperLimitUnit = DataDictionary.GetAgeType(comboBoxAgeUpperLimitUnit.Text.Trim())
            };
        }

        /// <summary>
        /// 清空控件数据
        /// </summary>
        public void ClearData()
        {
            // Empty unit text is not an item of the loaded lists, so OnCmbAgeUnitValidating will
            // refuse to let focus leave an emptied unit box unless a unit is chosen.
            comboBoxAgeLowerLimitUnit.Text = string.Empty;
            comboBoxAgeUpperLimitUnit.Text = string.Empty;
            textBoxAgeLowerLimit.Text = string.Empty;
            textBoxAgeUpperLimit.Text = string.Empty;
        }

        /// <summary>
        /// 设置为编辑模式
        /// </summary>
        /// <param name="canEdit">False: 只读  True: 可编辑</param>
        public void SetEdit(bool canEdit)
        {
            // All four inputs share one read-only state; the label has no editable state.
            textBoxAgeLowerLimit.ReadOnly = !canEdit;
            comboBoxAgeLowerLimitUnit.ReadOnly = !canEdit;
            textBoxAgeUpperLimit.ReadOnly = !canEdit;
            comboBoxAgeUpperLimitUnit.ReadOnly = !canEdit;
        }

        /// <summary>
        /// 判断年龄上下限是否在0至MaxValue之间
        /// </summary>
        /// <returns></returns>
        public bool AgeValid()
        {
            // Builds the bounds from the raw box texts, with units trimmed as in GetData. A null
            // result means construction itself failed, and errors says why; otherwise the built
            // bounds are checked again by IsValid.
            AgeError errors = AgeError.None;
            //从界面的数值生产数据             
            RuleControlPatientAgeBounds ageBound = RuleControlPatientAgeBounds.CreateAndNormalize(textBoxAgeLowerLimit.Text, DataDictionary.GetAgeType(comboBoxAgeLowerLimitUnit.Text.Trim()),
                                                                                                 textBoxAgeUpperLimit.Text, DataDictionary.GetAgeType(comboBoxAgeUpperLimitUnit.Text.Trim()),
                                                                                                 out errors);
            if (ageBound == null)
            {
                ErrorTip(errors);
                return false;
            }

            errors = ageBound.IsValid();
            if (errors != AgeError.None)
            {
                ErrorTip(errors);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 当前选择的单位是否合法
        /// </summary>
        /// <returns></returns>
        public bool AgeUnitValid()
        {
            //年龄下限单位
            string lowerUnitStr = comboBoxAgeLowerLimitUnit.Text;
            // The text must exactly match a list item, untrimmed, so "月 " with a trailing space
            // fails here even though GetData would accept it. The lower unit is checked first, so
            // at most one tip is shown.
            if (!comboBoxAgeLowerLimitUnit.Items.Contains(lowerUnitStr))
            {
                ErrorTip(AgeError.LowerUnitError);
                return false;
            }

            //年龄上限单位
            string upperUnitStr = comboBoxAgeUpperLimitUnit.Text;
            if (!comboBoxAgeUpperLimitUnit.Items.Contains(upperUnitStr))
            {
                ErrorTip(AgeError.UpperUnitError);
                return false;
            }

            return true;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Shortcut data is attached before the unit lists are reloaded.
            FillShortcut();
            LoadAgeTypeText(comboBoxAgeLowerLimitUnit);
            LoadAgeTypeText(comboBoxAgeUpperLimitUnit);
        }

        #region private：error tips

        /// <summary>
        ///【弹出错误提示】
        /// 当前范围的错误分为以下几类：
        /// 1.年龄下限错误
        /// 2.年龄上限错误
        /// 3.下限单位错误
        /// 4.上限单位错误
        /// </summary>
        private void ErrorTip(AgeError e)
        {
            // The flags are tested in a fixed order and only the first match shows a tip. For
            // example, LowerValueError combined with UpperUnitError points only at the lower value
            // box.
            if ((e & AgeError.LowerValueError) != 0)
            {
                //范围下限值错误
                MRMsgTipsHelp.Instance.ShowTips(this.textBoxAgeLowerLimit, ResManager.GetString("IDS_INVALID_INPUT"));
            }
            else if ((e & AgeError.UpperValueError) != 0)
            {
                //范围上限值错误
                MRMsgTipsHelp.Instance.ShowTips(this.textBoxAgeUpperLimit, ResManager.GetString("IDS_INVALID_INPUT"));
            }
            else if ((e & AgeError.LowerUnitError) != 0)
            {
                //范围下限单位错误
                MRMsgTipsHelp.Instance.ShowTips(this.comboBoxAgeLowerLimitUnit, ResManager.GetString("IDS_INVALID_INPUT"));
            }
            else if ((e & AgeError.UpperUnitError) != 0)
            {
                //范围上限单位错误
                MRMsgTipsHelp.Instance.ShowTips(this.comboBoxAgeUpperLimitUnit, ResManager.GetString("IDS_INVALID_INPUT"));
            }
        }
        #endregion

        #region private: Utils

        /// <summary>
        /// 获取年龄单位字段值
        /// </summary>
        /// <param name="cmbBox"></param>
        private void LoadAgeTypeText(ComboBox cmbBox)
        {
            // Discards the four units added in InitializeComponent, so the selectable units are
            // whatever ShortcutModel returns for AgeUnit.
            cmbBox.Items.Clear();            
            List<string> shortcuts = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.AgeUnit,true);            
            shortcuts.ForEach(p => cmbBox.Items.Add(p));
        }

        /// <summary>
        /// 加载快捷键
        /// </summary>
        private void FillShortcut()
        {
            // Without an AgeUnit entry in the configuration, no shortcut data is attached, but the
            // lists are still loaded afterwards.
            if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.AgeUnit))
            {
                DataTable tableAge = ShortcutModel.Instance.ShortcutCfg[ShortcutField.AgeUnit];

                // Both unit boxes receive the same table and column settings.
                UIHelper.SetMRControlShortcutData(this.comboBoxAgeLowerLimitUnit, tableAge,
                        ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                UIHelper.SetMRControlShortcutData(this.comboBoxAgeUpperLimitUnit, tableAge,
                    ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
            }
        }

        /// <summary>
        /// 不允许输入01这样的数值上下限，输入01，失焦显示为1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxAge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox t = sender as TextBox;
            if (t!=null)
            {
                double result = 0;
                // Rewrites a parsed number in its shortest form, so "01" becomes "1" and "2.50"
                // becomes "2.5". Text that does not parse is left unchanged, and e.Cancel is not
                // set, so focus may still leave the box.
                if (double.TryParse(t.Text.Trim(),out result))
                {
                    t.Text = result.ToString();
                }
            }
        }

        /// <summary>
        /// 年龄转字符串显示
        /// </summary>
        /// <param name="age"></param>
        /// <returns></returns>
        private string AgeToStr(double? age)
        {
            // Uses the current culture, so 1.5 shows as "1,5" where the comma is the decimal
            // separator; StrToAge parses with the same culture, so the value survives a round
            // trip.
            if (age != null)
            {
                return ((double)age).ToString(CultureInfo.CurrentCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// 字符串转年龄(不要四舍五入)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private double? StrToAge(string str)
        {
            // NumberStyles.Any also accepts surrounding white space, group separators and currency
            // symbols. Empty or non-numeric text yields null, so "" and "abc" both give a null
            // limit.
            double age = 0;
            //如果输入为非数值类型，返回null
            if (!double.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out age))
            {
                return null;
            }
            return age;
        }

        /// <summary>
        /// 约束 年龄上下限单位
        /// 4.上下单位错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCmbAgeUnitValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MRComboBox combox = sender as MRComboBox;
            if (combox != null)
            {
                String text = combox.Text;
                // Setting e.Cancel keeps focus in the box until its text matches one of the loaded
                // unit items.
                if (!combox.Items.Contains(text))
                {
                    MRMsgTipsHelp.Instance.ShowTips(combox, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 判断年龄的限值数据是否有效
        /// </summary>
        /// <param name="agedatectrl"></param>
        /// <param name="age"></param>
        private bool AgeLimitDataValid(Control agedatectrl, out double age)
        {
            // Returns false when the text does not parse as a float in the current culture.
            age = 0;
            bool ret = false;
            string strData = agedatectrl.Text;
            if (double.TryParse(strData, NumberStyles.Float, null, out age))
            {
                // A value of exactly 0 passes even when RuleInputHelper does not report it as
                // Valid; for example, "0" or "0.0" always passes this check.
                AgeValidResult result = RuleInputHelper.IsAgeValid(strData);
                ret = (result == AgeValidResult.Valid);
                ret = ret || (age == 0.0);
            }
            return ret;
        }
        #endregion
    }

    /// <summary>
    /// 类名：AgeData
    /// 功能描述：年龄类，包括年龄值类型和年龄单位
    /// </summary>
    public class AgeData
    {
        /// <summary>
        /// 年龄上限
        /// </summary>
        public double? AgeUpperLimit { get; set; }

        /// <summary>
        ///  年龄下限
        /// </summary>
        public double? AgeLowerLimit { get; set; }

        /// <summary>
        /// 年龄下限单位
        /// </summary>
        public AgeType AgeLowerLimitUnit { get; set; }

        /// <summary>
        /// 年龄上限单位
        /// </summary>
        public AgeType AgeUpperLimitUnit { get; set; }
    }
}
