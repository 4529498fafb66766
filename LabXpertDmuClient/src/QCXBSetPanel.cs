/*
 * Lets the user view and edit the X-B quality-control settings: the number of samples per group,
 * an on/off switch, a reference value and deviation limit for each parameter, and a low/high
 * validity range for each parameter. OnEnter queries the saved settings, falling back to the
 * defaults when the result is null or empty. It then loads the current parameter units and calls
 * Fresh, which fills the controls and records curModel as the baseline. GetModelFromUI reads the
 * controls back into a model, and IsChanged compares that model with curModel at each parameter's
 * display precision. Save and CanLeave validate the input and then call UpdateXBSet, which reloads
 * the panel through OnEnter when the update succeeds. Cell handlers reformat typed numbers and set
 * a column's decimal digits when one of its cells is entered.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// X-B设置
    /// </summary>
    public partial class QCXBSetPanel : QCPanelBase
    {
        /// <summary>
        /// Each parameter takes three grid columns: the name, then two values. A column index
        /// modulo 3 of 0 is the name cell whose Tag holds the bound object. For example, column 2
        /// gives 2 - 2 % 3 = 0, so the handlers look up the Tag in column 0.
        /// </summary>
        private const int OneParamColSpan = 3;
        /// <summary>
        /// Baseline set by Fresh when not recovering. IsChanged compares edits against it, and
        /// GetModelFromUI copies its Identifier, so Fresh must run before either of them is used.
        /// </summary>
        private QCXBSetModel curModel;
        /// <summary>
        /// Unit for each parameter name, loaded from the server configuration in OnEnter.
        /// GetCurrentUnit returns an empty string when a name is missing or the map is null.
        /// </summary>
        private Dictionary<string, string> curParamUnits;
        /// <summary>
        /// Command-bar items. Their Click events are wired in InitMenuItems, and OnMenuItemClick
        /// tells them apart by reference.
        /// </summary>
        private CommandMenuItem lxmSave = new CommandMenuItem();
        private CommandMenuItem lxmRecoverSet = new CommandMenuItem();
        /// <summary>
        /// Grey background for the parameter-name columns, and for the value columns when the limit
        /// grid is locked.
        /// </summary>
        private Color readOnlyColor = Color.FromArgb(224, 224, 224);
        private Color defaultColor = Color.White;
        /// <summary>
        /// 初始化相关数据
        /// </summary>
        public QCXBSetPanel()
        {
            // The field initializers have already created lxmSave and lxmRecoverSet, so the menus
            // can be wired before the designer controls exist.
            InitMenuItems();
            InitializeComponent();
            // Replaces the Font scaling mode that InitializeComponent sets.
            AutoScaleMode = AutoScaleMode.None;
            // Subscribed only after InitializeComponent, because the grids don't exist before it
            // runs.
            dgvLimit.CellValueChanged += OnDgvLimitCellValueChanged;
            dgvCondition.CellValueChanged += OnDgvConditionCellValueChanged;
            dgvLimit.CellEnter += OnParamDgv_CellEnter;
            dgvCondition.CellEnter += OnParamDgv_CellEnter;
        } // void

        /// <summary>
        /// 初始化菜单
        /// </summary>
        public override List<QCCommandBarItem> GetMenus()
        {
            // Both items are wrapped with the instrument's X-B support flag, with Save listed
            // before Recover.
            var userSetting = this.IsSupportXBQC;
            return new List<CommandMenuItem> { lxmSave, lxmRecoverSet }
                .Select(c => CreateCommandBarItem(c, userSetting)).ToList();
        }

        #region Overrides

        /// <summary>
        /// 加载控件的多语言
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Replaces the designer's '#'-prefixed placeholder texts with resource strings.
            // lblRange and lblInput keep their own text; Fresh later sets lblInput to the model's
            // setter.
            base.LoadCtrlsText();

            lblTitle.Text = ResManager.GetStrOrId("IDS_MENU_XBQC");
            lblInputTitle.Text = ResManager.GetStrOrId("IDS_STATIC_SETTER");
            lblSampleNum.Text = ResManager.GetStrOrId("IDS_STATIC_SAMPLE_NUM1");
            lblUseable.Text = ResManager.GetStrOrId("IDS_MENU_XBQC");
            rbtnOpen.Text = ResManager.GetStrOrId("IDS_RADIO_OPEN");
            rbtnClose.Text = ResManager.GetStrOrId("IDS_RADIO_CLOSE");

            lblLimit.Text = ResManager.GetStrOrId("IDS_STATIC_QC_REF_LIMIT");
            lblCondition.Text = ResManager.GetStrOrId("IDS_TEXT_XB_SET_SAMPLE_VALID_SET");
            // A chained assignment gives the name columns of both grids the same header.
            colParamName.HeaderText =
            colConditionName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colLimit.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            colRef.HeaderText = ResManager.GetStrOrId("IDS_QC_LIMIT_ABS");

            colLow.HeaderText = ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT");
            colHigh.HeaderText = ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT");

            lxmSave.Text = ResManager.GetStrOrId("IDS_SAVE");
            lxmRecoverSet.Text = ResManager.GetStrOrId("IDS_BUTTON_DEFAULT_VALUE");
        } // void

        /// <summary>
        /// 是否可以离开当前界面
        /// </summary>
        public override bool CanLeave()
        {
            // The panel is hidden when the instrument doesn't support X-B (see
            // OnInstrumentChanged), so there is nothing to save.
            if (!pnlBody.Visible)
            {
                return true;
            } // if

            var model = GetModelFromUI();
            if (IsChanged(model))
            {
                // Yes saves, No discards the edits, and Cancel stays on the panel.
                var result = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                    ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        // If validation fails, the user stays on the panel. Otherwise, leaving is
                        // allowed only if the update succeeds.
                        if (!ValidateInput())
                        {
                            return false;
                        } // if
                        return UpdateXBSet(model);
                    case DialogResult.No:
                        // Discards the edits by refilling all controls from the saved baseline.
                        Fresh(curModel, true);
                        return true;
                    // Cancel, or closing the dialog, keeps the user on the panel.
                    default:
                        return false;
                } // switch
            } // if

            // With no pending edits, the decision is left to the base class.
            return base.CanLeave();
        } // bool

        #endregion

        #region EventProcessors

        protected override void OnInstrumentChanged()
        {
            // Visibility follows the new instrument's X-B support, then OnEnter reloads the data
            // for that instrument.
            pnlBody.Visible = IsSupportXBQC;
            OnEnter();
        } // void

        /// <summary>
        /// 设置界面获取焦点
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            // 不支持X-B质控的不加载
            if (!pnlBody.Visible)
            {
                return;
            } // if

            // Each entry re-queries the server, so the panel always shows the stored settings
            // rather than any earlier unsaved edits.
            var model = ClientServiceOP.Instance.QCManagementService.QueryXBSet();

            // 第一次查询获取空或不合法的值, 则认为没有设定过, 使用缺省参数设置
            if (model == null || model.IsEmpty)
            {
                model = ClientServiceOP.Instance.QCManagementService.QueryXBDefaultSet();
            } // if
            // These units are for the blood-routine mode. They feed the digit lookup on cell entry
            // and the unit fallback in GetModelFromUI.
            curParamUnits = ClientServiceOP.Instance.ServerConfigService
                .GetCurrentParamUnits(AnalyzeModeGroup.BloodRoutine);
            // freshLimit is true, so both grids are rebuilt and this model becomes the new
            // baseline.
            Fresh(model, true);
        } // void

        /// <summary>
        /// Returns an empty string for null, so two nulls compare as equal. Otherwise it formats
        /// with fmt in the current culture: with "0.0", both 5.04 and 5.01 become "5.0".
        /// </summary>
        private static string FormatValue(double? value, string fmt)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.Value.ToString(fmt, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Logs and returns an empty string when the units map is null or lacks the parameter.
        /// </summary>
        private string GetCurrentUnit(string paramName)
        {
            if (curParamUnits != null && curParamUnits.ContainsKey(paramName))
            {
                return curParamUnits[paramName];
            }
            GenericLogger<TraceLogger>.RecordInfo("QCXBSetPanel.GetCurrentUnit failed. " +
                "curParamUnits is {0}, paramName is {1}", curParamUnits, paramName);
            return string.Empty;
        }

        private QCXBSetModel GetModelFromUI()
        {
            // 将界面数据转成Model
            var model = QCXBSetModel.Empty;
            // Marked non-empty so the server treats this model as a real setting.
            model.IsEmpty = false;
            model.QCInstrumentInfo = new QCInstrumentInfo
            {
                SerialNo = this.SerialNo    // 流水号保存到质控单元
            };
            // Copies the Identifier of the loaded baseline, so curModel must already be set.
            model.Identifier = curModel.Identifier;

            // 样本数/组(默认20, 20~200)
            int sampleCount = 0;
            // If the text doesn't parse, SamplesPerPoint keeps the value from QCXBSetModel.Empty.
            // ValidateInput rejects such text separately.
            if (int.TryParse(txtSampleNum.Text, out sampleCount))
            {
                model.SamplesPerPoint = sampleCount;
            }

            // X-B质控项使用方式(打开/关闭)
            model.Useable = rbtnOpen.Checked;

            // 参考值和偏差限
            var refLimits = new List<QCParamRefLimit>();
            // Commits any cell still being edited, so that Cells[].Value holds what the user
            // typed.
            this.dgvLimit.EndEdit();
            foreach (DataGridViewRow row in this.dgvLimit.Rows)
            {
                var limit = new QCParamRefLimit();
                // Fresh stores the source QCParamRefLimit in the name cell's Tag. The Tag supplies
                // the internal parameter name and unit, which the displayed name doesn't.
                var bindRow = row.Cells[0].Tag as QCParamRefLimit;
                limit.ParamName = bindRow != null ? bindRow.ParamName : string.Empty;
                double value = 0.0;
                // Column 1 is the reference value and column 2 the deviation limit. A blank or
                // unparseable cell becomes the invalidValue sentinel of -100000.
                limit.RefValue = (row.Cells[1].Value != null
                    && double.TryParse(row.Cells[1].Value.ToString(), out value)) ? value : invalidValue;
                limit.Limit = (row.Cells[2].Value != null
                    && double.TryParse(row.Cells[2].Value.ToString(), out value)) ? value : invalidValue;
                // Without a bound object, the unit comes from the current server units.
                limit.Unit = bindRow != null ? bindRow.Unit : GetCurrentUnit(limit.ParamName);
                refLimits.Add(limit);
            }
            model.RefLimits = refLimits.ToArray();

            // X-B质控的样本有效性范围
            var conditions = new List<ParamRange>();
            // Same steps as the limit grid: commit pending edits, then read the low value from
            // column 1 and the high value from column 2.
            this.dgvCondition.EndEdit();
            foreach (DataGridViewRow row in this.dgvCondition.Rows)
            {
                var cond = new ParamRange();
                var bindRow = row.Cells[0].Tag as ParamRange;
                cond.ParamName = bindRow != null ? bindRow.ParamName : string.Empty;
                double value = 0.0;
                cond.LowValue = (row.Cells[1].Value != null
                    && double.TryParse(row.Cells[1].Value.ToString(), out value)) ? value : invalidValue;
                cond.HighValue = (row.Cells[2].Value != null
                    && double.TryParse(row.Cells[2].Value.ToString(), out value)) ? value : invalidValue;
                // Without a bound object, a condition gets an empty unit rather than a lookup.
                cond.Unit = bindRow != null ? bindRow.Unit : string.Empty;
                conditions.Add(cond);
            }
            model.Conditions = conditions.ToArray();

            return model;
        }

        /// <summary>
        /// Returns false for a null model and true when there is no baseline. Any difference in
        /// sample count, switch state or row counts counts as a change.
        /// </summary>
        private bool IsChanged(QCXBSetModel model)
        {
            if (model == null)
            {
                return false;
            } 

            var current = curModel;
            if (current == null)
            {
                return true;
            } 

            if (model.SamplesPerPoint != current.SamplesPerPoint
                || model.Useable != current.Useable
                || model.RefLimits.Count != current.RefLimits.Count
                || model.Conditions.Count != current.Conditions.Count)
            {
                return true;
            } 

            foreach (var item in model.RefLimits)
            {
                // Values are compared as formatted strings, so a difference below the displayed
                // precision is no change. With "0.00", 1.234 and 1.231 both give "1.23". Row order
                // doesn't matter, because a match is found by parameter name.
                string fmt = ParamResultHelper.GetResultFormat(item.ParamName, item.Unit);
                if (current.RefLimits.FirstOrDefault(r => 
                (r.ParamName == item.ParamName
                && FormatValue(r.Limit, fmt) == FormatValue(item.Limit, fmt)
                && FormatValue(r.RefValue, fmt) == FormatValue(item.RefValue, fmt))) == null)
                {
                    return true;
                } // if
            } // foreach

            foreach (var item in model.Conditions)
            {
                string fmt = ParamResultHelper.GetResultFormat(item.ParamName, item.Unit);
                if (current.Conditions.FirstOrDefault(c =>
                (c.ParamName == item.ParamName
                && FormatValue(c.LowValue, fmt) == FormatValue(item.LowValue, fmt)
                && FormatValue(c.HighValue, fmt) == FormatValue(item.HighValue, fmt))) == null)
                {
                    return true;
                } // if
            } // foreach

            return false;
        } // bool

        private bool ValidateInput()
        {
            var val = 0;
            // The inclusive range 20–200 matches lblRange. The text box itself allows 0–200, so
            // values 0–19 can be typed but are rejected here.
            if (!int.TryParse(txtSampleNum.Text, out val) || val < 20 || val > 200)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtSampleNum, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            } // if

            var locVal = 0.0;
            foreach (DataGridViewRow row in dgvLimit.Rows)
            {
                // Both the reference value and the limit must parse as numbers. The check stops at
                // the first bad cell and shows a tip on it.
                if (row.Cells[1].Value == null || !double.TryParse(row.Cells[1].Value.ToString(), out locVal))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvLimit, 1, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                } // if

                if (row.Cells[2].Value == null || !double.TryParse(row.Cells[2].Value.ToString(), out locVal))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvLimit, 2, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                } // if
            } // foreach

            var lowVal = 0.0;
            var highVal = 0.0;
            foreach (DataGridViewRow row in dgvCondition.Rows)
            {
                if (row.Cells[1].Value == null || !double.TryParse(row.Cells[1].Value.ToString(), out lowVal))
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvCondition, 1, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                } // if

                // The high value must parse and be no lower than the low value. Low 5 with high 5
                // passes; low 5 with high 4 puts the tip on the high cell.
                if (row.Cells[2].Value == null
                    || !double.TryParse(row.Cells[2].Value.ToString(), out highVal) || highVal < lowVal)
                {
                    MRMsgTipsHelp.Instance.ShowTips(dgvCondition, 2, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                } // if
            } // foreach

            return true;
        }
        #endregion

        #region Private Methods

        private void InitMenuItems()
        {
            // Wraps both items through GetMenus and subscribes OnMenuItemClick to each wrapped
            // command's Click.
            var menus = GetMenus();
            foreach (var item in menus)
            {
                item.Command.Click += OnMenuItemClick;
            } // foreach

            // Applies the Save and Recover styles to the two items.
            QCGraphHelper.InitMenuStyle(lxmSave, QCMenuType.Save);
            QCGraphHelper.InitMenuStyle(lxmRecoverSet, QCMenuType.Recover);
        } // void

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // Any sender other than lxmSave or lxmRecoverSet is ignored.
            var sendMenu = sender as CommandMenuItem;
            if (sendMenu == null)
            {
                return;
            } // if

            if (sendMenu == lxmSave)
            {
                Save();
            }
            else if (sendMenu == lxmRecoverSet)
            {
                Recover();
            }
        } // void

        /// <summary>
        /// Sentinel that GetModelFromUI writes for a blank or unparseable value cell.
        /// </summary>
        private const double invalidValue = -100000;
        /// <summary>
        /// When isRecover is true, the controls show the given values but curModel and the setter
        /// label stay unchanged, so the restored defaults count as edits to be saved. When
        /// freshLimit is false, the limit grid is left as it is.
        /// </summary>
        private void Fresh(QCXBSetModel model, bool freshLimit, bool isRecover = false)
        {
            if (model == null)
            {
                return;
            } 

            if (!isRecover)
            {
                curModel = model;
                lblInput.Text = model.InputPerson;
            }// if

            txtSampleNum.Text = model.SamplesPerPoint.ToString();
            // Both radio buttons are set explicitly, so the pair always matches Useable.
            rbtnOpen.Checked = model.Useable;
            rbtnClose.Checked = !model.Useable;

            // 参考值和偏差限(参考值或者偏差限可以编辑, 则参数下所有的可编辑)
            if (freshLimit)
            {
                this.dgvLimit.Rows.Clear();
                // A CurrentNo above zero locks the whole limit grid and greys its value columns.
                // Recover then passes false for freshLimit, so locked values aren't overwritten.
                this.dgvLimit.ReadOnly = model.CurrentNo > 0;
                this.colParamName.ReadOnly = true;
                this.colParamName.DefaultCellStyle.BackColor = readOnlyColor;
                this.colLimit.DefaultCellStyle.BackColor = dgvLimit.ReadOnly ? readOnlyColor : defaultColor;
                this.colRef.DefaultCellStyle.BackColor = dgvLimit.ReadOnly ? readOnlyColor : defaultColor;
                foreach (var limitParam in model.RefLimits)
                {
                    this.dgvLimit.Rows.Add();
                    // The source object is kept in the name cell's Tag for GetModelFromUI and the
                    // cell handlers.
                    this.dgvLimit[0, this.dgvLimit.RowCount - 1].Tag = limitParam;
                    this.dgvLimit.Rows[this.dgvLimit.RowCount - 1].SetValues(DataDictionary.GetParamName(limitParam.ParamName),
                        limitParam.RefValue.Value, limitParam.Limit.Value);
                }
            } // if

            // X-B质控的样本有效性范围
            this.dgvCondition.Rows.Clear();
            // The condition grid is rebuilt on every call, whatever freshLimit is, and only its
            // name column is locked.
            this.colConditionName.ReadOnly = true;
            this.colConditionName.DefaultCellStyle.BackColor = readOnlyColor;
            foreach (var condParam in model.Conditions)
            {
                this.dgvCondition.Rows.Add();
                this.dgvCondition[0, this.dgvCondition.RowCount - 1].Tag = condParam;
                // The low and high values are passed as they are, so a null value shows as a blank
                // cell.
                this.dgvCondition.Rows[this.dgvCondition.RowCount - 1].SetValues(DataDictionary.GetParamName(condParam.ParamName),
                    condParam.LowValue, condParam.HighValue);
            }
            // Moves the focus to the title label, away from the grids and text box that were just
            // refilled.
            lblTitle.Focus();
        }

        private void Save()
        {
            var model = GetModelFromUI();
            // Saving stops on invalid input, and does nothing without a message when nothing has
            // changed.
            if (!ValidateInput() || !IsChanged(model))
            {
                return;
            }
            // The result is not needed here; UpdateXBSet reports a failure itself.
            UpdateXBSet(model);
        }

        private void Recover()
        {
            // Shows the server defaults without storing them. They are saved only by a later Save,
            // or by answering Yes in CanLeave.
            var model = ClientServiceOP.Instance.QCManagementService.QueryXBDefaultSet();
            Fresh(model, !this.dgvLimit.ReadOnly, true);
        } // void

        /// <summary>
        /// 更新X-B设置
        /// </summary>
        private bool UpdateXBSet(QCXBSetModel model)
        {
            // Stamps the signature of the logged-in user, or an empty string if no one is logged
            // in.
            model.InputPerson = ClientServiceOP.Instance.UserLoginService.LoginUserInfo == null
                ? string.Empty : ClientServiceOP.Instance.UserLoginService.LoginUserInfo.Signature;

            bool result = ClientServiceOP.Instance.QCManagementService.UpdateXBSet(model);
            if (result)
            {
                // A successful update reloads through OnEnter, which resets curModel, so IsChanged
                // is false again.
                OnEnter();
            }
            else
            {
                // On failure, curModel is kept, so the unsaved edits remain detectable.
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_SAVE_FAIL"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            }
            return result;
        }

        /// <summary>
        /// Reformats a typed limit value to its parameter's display format. For example, with
        /// "0.00", typing 3 shows "3.00". Header indices below zero and the name column are
        /// skipped.
        /// </summary>
        private void OnDgvLimitCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0
                || e.ColumnIndex < 0)
            {
                return;
            }

            // 如果非第一列, 格式化显示
            if (e.ColumnIndex % OneParamColSpan == 0)   // 质控单元列
            {
                return;
            }

            var dgv = sender as DataGridView;
            if (dgv == null)
            {
                return;
            }

            var currentCell = dgv[e.ColumnIndex, e.RowIndex];
            var locVal = 0.0;
            if (currentCell.Value == null || !double.TryParse(currentCell.Value.ToString(), out locVal))
            {
                return;
            }

            // Goes back to the name cell of the same parameter block to read the bound
            // QCParamRefLimit.
            var bindRow = dgv[e.ColumnIndex - e.ColumnIndex % OneParamColSpan, e.RowIndex]
                .Tag as QCParamRefLimit;
            string paramName = bindRow != null ? bindRow.ParamName : string.Empty;
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }

            // If no format is found, the typed text is left unchanged.
            string fmt = bindRow != null ? ParamResultHelper.GetResultFormat(paramName, bindRow.Unit) : string.Empty;
            if (!string.IsNullOrEmpty(fmt))
            {
                currentCell.Value = locVal.ToString(fmt, CultureInfo.CurrentCulture);
            } // if
        }

        /// <summary>
        /// Same reformatting as the limit grid, but the name cell's Tag must hold a ParamRange.
        /// </summary>
        private void OnDgvConditionCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0
                || e.ColumnIndex < 0)
            {
                return;
            }

            // 如果非第一列, 格式化显示
            if (e.ColumnIndex % OneParamColSpan == 0)   // 质控单元列
            {
                return;
            }

            var dgv = sender as DataGridView;
            if (dgv == null)
            {
                return;
            }

            var currentCell = dgv[e.ColumnIndex, e.RowIndex];
            var locVal = 0.0;
            if (currentCell.Value == null || !double.TryParse(currentCell.Value.ToString(), out locVal))
            {
                return;
            }

            var bindRow = dgv[e.ColumnIndex - e.ColumnIndex % OneParamColSpan, e.RowIndex]
                .Tag as ParamRange;
            string paramName = bindRow != null ? bindRow.ParamName : string.Empty;
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }

            string fmt = bindRow != null ? ParamResultHelper.GetResultFormat(paramName, bindRow.Unit) : string.Empty;
            if (!string.IsNullOrEmpty(fmt))
            {
                currentCell.Value = locVal.ToString(fmt, CultureInfo.CurrentCulture);
            } // if
        }

        /// <summary>
        /// Shared by both grids. colParamName has index 0, and each grid puts its name column
        /// first, so this skips the name column in either grid.
        /// </summary>
        private void OnParamDgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // 参数列不处理
            if (e.ColumnIndex <= colParamName.Index)
            {
                return;
            }

            // 单位和小数点
            var dgv = sender as DataGridView;
            // Tries both bound types, so that one handler serves the condition grid and the limit
            // grid.
            var bindRow = dgv[e.ColumnIndex - e.ColumnIndex % OneParamColSpan, e.RowIndex].Tag as ParamRange;
            var rangeRow = dgv[e.ColumnIndex - e.ColumnIndex % OneParamColSpan, e.RowIndex].Tag as QCParamRefLimit;
            string paramName = string.Empty;
            if (bindRow != null)
            {
                paramName = bindRow.ParamName;
            } // if
            else if (rangeRow != null)
            {
                paramName = rangeRow.ParamName;
            } // else
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            } // if

            // Uses the current server unit rather than the bound object's unit, which the
            // value-formatting handlers use.
            string unit = GetCurrentUnit(paramName);
            int digit = ParamResultHelper.GetResultDigit(paramName, unit);
            // A negative digit count means the lookup failed. It is logged and the column is left
            // as it is.
            if (digit < 0)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCXBSetPanel: GetResultDigit is failed, " +
                                                      "paramname is {0}, unit is {1}.", paramName, unit);
                return;
            }

            // Passes the entered column and the digit count to SetDgvColumnDigit; the column is
            // null if it isn't an MRDataGridViewTextBoxColumn.
            SetDgvColumnDigit(dgv.Columns[e.ColumnIndex] as MRDataGridViewTextBoxColumn, digit);
        } // void

        #endregion
    } // class
} // namespace
