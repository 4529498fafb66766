/*
 * Shows and edits a list of custom parameters plus a send-to-LIS flag that are stored through the
 * server config service. On entering, RefreshUI fetches the config, fills one grid row per
 * parameter and keeps that parameter's DTO in the row's Tag, then greys out the read-only columns.
 * The add, edit and delete buttons change only the grid, using UserDefineParamForm dialogs, and
 * nothing reaches the server until CanLeave runs. CanLeave turns the grid back into a DTO,
 * compares it with a freshly fetched server copy, and on Yes saves it and records a log string
 * built from that same DTO.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public partial class UserDefineParamSetup : ModulePanel
    {
        /// <summary>
        /// 自定义参数颜色：浅灰色
        /// </summary>
        Color readOnlyColor = Color.FromArgb(0xE0, 0xE0, 0xE0);

        /// <summary>
        /// 最大自定义参数个数
        /// </summary>
        readonly int maxUserDefineParamCount = 10;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserDefineParamSetup()
        {
            InitializeComponent();
        }

        #region 资源加载

        public override void LoadCtrlsText()
        {
            // ModellPanel中自动处理内嵌于this下的控件的资源加载
            base.LoadCtrlsText();

            // 处理不在this下的控件
            btn_AddNewParam.Text = ResManager.GetStrOrId("IDS_NEW");
            btn_EditParam.Text = ResManager.GetStrOrId("IDS_EDIT");
            btn_DeleteParam.Text = ResManager.GetStrOrId("IDS_DELETE");
            cbx_Comm.Text = ResManager.GetStrOrId("IDS_CMD_SEND_TO_LIS");

            // DataGridView columns are components rather than controls in the Controls tree, so
            // their header texts are set here one by one.
            paramNameCol.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            lowLimitCol.HeaderText = ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT");
            highLimitCol.HeaderText = ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT");
            paramUnitCol.HeaderText = ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT");
            precisionCol.HeaderText = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_PRECISION");
            inUseCol.HeaderText = ResManager.GetStrOrId("IDS_SET_ENABLE");
            formulaCol.HeaderText = ResManager.GetStrOrId("IDS_CUSTOM_PARAM_EXPRESSION");
        }

        #endregion
        
        #region 必须重写基类的接口

        /// <summary>
        /// 是否可以正常退出
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // This flag changes only on the Yes branch, so the trace in the finally block is
            // written on every other path too: No, Cancel, an unchanged grid and a failed save.
            bool saveOk = false;
            try
            {
                // Commits any pending cell edit, which here can only be the in-use checkbox, so
                // that CollectCustomParamConfig reads the value the user just clicked.
                customParamTab.EndEdit();

                // This placeholder is replaced inside IsChanged, which assigns the collected grid
                // data through the ref parameter.
                UserCustomParamConfigDto configDto = new UserCustomParamConfigDto();
                // 已经修改
                if (IsChanged(ref configDto))
                {
                    DialogResult dlgResult = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SET_SAVE_CURRENT_SETTRING"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                    switch (dlgResult)
                    {
                        case DialogResult.Yes:// 保存，然后退出
                            // The DTO saved here is the same object that IsChanged built from the
                            // grid, so its formulas are already in the data-layer form.
                            saveOk = ClientServiceOP.Instance.ServerConfigService.SetCustomParamConfig(configDto);
                            if (saveOk)
                            {
                                // 记录参数变动
                                string logStr = CreateCustomParamLogStr(configDto);
                                // The log is recorded only when the save reports success.
                                ClientServiceOP.Instance.ServerConfigService.RecordCustomParamLog(logStr);
                            }
                            return saveOk;
                        case DialogResult.No:// 不保存，直接退出
                            return true;
                        default:// 取消
                            return false;
                    }
                }

                // 未修改，直接退出
                return base.CanLeave();
            }
            finally
            {
                if (!saveOk)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDefineParamSetup.CanLeave:fail, saveOk is false");
                }
            }
        }
        
        /// <summary>
        /// Reloads from the server every time the panel is entered, which discards any unsaved grid
        /// edits left from an earlier visit.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            RefreshUI();
        }

        #endregion

        #region ui methord

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            UserCustomParamConfigDto configDto = GetCustomParamConfigDto();
            FillDataGridView(configDto);

            // Runs after the grid has been filled and resets every column except the in-use
            // checkbox to read-only with the grey back colour.
            SetDgvCellStyle();
        }

        #endregion
        #region datagridview data

        #region 是否改变相关

        /// <summary>
        /// 界面上的数据是否被修改了
        /// </summary>
        /// <returns></returns>
        private bool IsChanged(ref UserCustomParamConfigDto configDto)
        {
            configDto = CollectCustomParamConfig();
            // Fetches a fresh copy from the server on each call instead of using a cached one; the
            // result is whatever the != operator of UserCustomParamConfigDto gives.
            UserCustomParamConfigDto oldConfigDto = GetCustomParamConfigDto();
            return configDto != oldConfigDto;
        }

        /// <summary>
        /// 获取界面上的自定义参数设置信息
        /// </summary>
        /// <returns></returns>
        private UserCustomParamConfigDto CollectCustomParamConfig()
        {
            UserCustomParamConfigDto configDto = new UserCustomParamConfigDto();

            string inUseColName = inUseCol.Name;

            // 采集通信控件的：通信设置信息
            configDto.IsComm2Lis = cbx_Comm.Checked;

            // 采集表格中的：自定义参数信息
            int rowCount = customParamTab.Rows.Count;
            // Rows are read in grid order, so the saved array keeps the order shown on screen.
            List<UserCustomParameterDto> userParamList = new List<UserCustomParameterDto>();
            for (int i = 0; i < rowCount; i++)
            {
                // A row whose Tag is missing or is not a UserCustomParameterDto is skipped.
                // FillDatagridViewRow sets the Tag last, so a row whose fill threw partway through
                // is left out here.
                object rowTag = customParamTab.Rows[i].Tag;
                if (rowTag == null)
                {
                    continue;
                }

                // This is the same object held in the row's Tag, not a copy, so the formula
                // conversion and the IsUse assignment below change the DTO that the row keeps.
                UserCustomParameterDto paramDto = rowTag as UserCustomParameterDto;
                if (paramDto == null)
                {
                    continue;
                }
                    
                // 公式要得到数据层形式的
                paramDto.Formula = RuleCtrDataTanslater.ParamRuleToTrans(paramDto.Formula);

                // 是否启用
                object isPopup = customParamTab[inUseColName, i].Value;
                // Anything other than a boxed true, including a null cell, counts as not in use.
                paramDto.IsUse = isPopup is bool && (bool)isPopup;

                userParamList.Add(paramDto);
            }
            configDto.UserCustomParams = userParamList.ToArray();

            return configDto;
        }

        #endregion

        #region --获取配置数据--

        /// <summary>
        /// 填充表格
        /// </summary>
        /// <param name="configDto"></param>
        private void FillDataGridView(UserCustomParamConfigDto configDto)
        {
            // A null config leaves the checkbox and the existing rows as they were.
            if (null == configDto)
            {
                return;
            }

            // 通信是否启用
            cbx_Comm.Checked = configDto.IsComm2Lis;

            // 自定义参数
            customParamTab.Rows.Clear();
            // A null parameter array is handled like an empty one, which leaves the grid cleared.
            int count = configDto.UserCustomParams == null ? 0 : configDto.UserCustomParams.Length;
            try
            {
                for (int i = 0; i < count; i++)
                {
                    AddRow(configDto.UserCustomParams[i]);
                }
            }
            catch (Exception ex)
            {
                // A non-critical exception is logged and swallowed, which leaves the rows added
                // before the failure in the grid; a critical one is rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获取服务端的自定义参数数据
        /// </summary>
        /// <returns></returns>
        private UserCustomParamConfigDto GetCustomParamConfigDto()
        {
            UserCustomParamConfigDto configDto = null;

            configDto = ClientServiceOP.Instance.ServerConfigService.GetCustomParamConfig();
            if (configDto != null)
            {
                return configDto;
            }
       
            // Falls back to an empty DTO, so callers never receive null from this method.
            return new UserCustomParamConfigDto();
        }
        #endregion

        #region --增加、编辑、删除自定义参数--

        /// <summary>
        /// 增加自定义参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddNewParam(object sender, EventArgs e)
        {
            int rowCount = customParamTab.Rows.Count;
            // The cap is checked against the current row count, including rows not yet saved; with
            // 10 rows shown, adding is refused.
            if (rowCount >= this.maxUserDefineParamCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"),
                    ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            // Collects every name already in the grid and passes the list to the dialog; a null
            // cell is added as an empty string.
            List<string> paraNameRecList = new List<string>();// 已经存在的参数名
            for (int i = 0; i < rowCount; i++)
            {
                string paraName = customParamTab[paramNameCol.Name, i].Value == null
                    ? string.Empty : customParamTab[paramNameCol.Name, i].Value.ToString();
                paraNameRecList.Add(paraName);
            }

            UserCustomParameterDto paramDto = new UserCustomParameterDto();
            // A new parameter starts enabled, with the highest precision UIHelper allows.
            paramDto.Precision = UIHelper.MaxUserCustomParamPrecision;
            paramDto.IsUse = true;
            using (UserDefineParamForm dlg = new UserDefineParamForm(paraNameRecList))
            {
                dlg.CustomParamDto = paramDto;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    paramDto = dlg.CustomParamDto;
                    AddRow(paramDto);
                }
            }
        }

        /// <summary>
        /// 编辑自定义参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditParam(object sender, EventArgs e)
        {
            // 获取选中行
            DataGridViewSelectedRowCollection selectedRows = customParamTab.SelectedRows;
            DataGridViewRow selectedRow = selectedRows.Count <= 0 ? null : selectedRows[0];
            if (selectedRow == null)
            {
                return;
            }
            // Only rows that carry a UserCustomParameterDto can be edited; selecting anything else
            // does nothing.
            UserCustomParameterDto paramDto = selectedRow.Tag == null ? null : selectedRow.Tag as UserCustomParameterDto;
            if (paramDto == null)
            {
                return;
            }
            int selRowIndex = selectedRow.Index;

            int rowCount = customParamTab.Rows.Count;
            List<string> paraNameRecList = new List<string>();// 已经存在的参数名
            // Leaves out the selected row's own name, so keeping the same name is not counted as a
            // clash with itself.
            for (int i = 0; i < rowCount; i++)
            {
                // 当前行去掉
                if (i != selRowIndex)
                {
                    string paraName = customParamTab[paramNameCol.Name, i].Value == null
                                          ? string.Empty : customParamTab[paramNameCol.Name, i].Value.ToString();
                    paraNameRecList.Add(paraName);
                }

            }

            using (UserDefineParamForm dlg = new UserDefineParamForm(paraNameRecList))
            {
                // "是否启用"从界面上获取，而不是从预存的paramDto中直接取
                object isUse=customParamTab[inUseCol.Name, selRowIndex].Value;
                // The checkbox may have been toggled since the row was filled, so the DTO is
                // updated from the cell before the dialog sees it.
                paramDto.IsUse = isUse is bool && (bool)isUse;

                dlg.CustomParamDto = paramDto;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    paramDto = dlg.CustomParamDto;
                    // Rewrites the cells of the same row index and replaces its Tag with the DTO
                    // the dialog returns.
                    FillDatagridViewRow(selRowIndex, paramDto);
                }
            }
        }

        /// <summary>
        /// 删除自定义参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteParam(object sender, EventArgs e)
        {
            // 获取选中行
            DataGridViewSelectedRowCollection selectedRows = customParamTab.SelectedRows;
            DataGridViewRow selectedRow = selectedRows.Count <= 0 ? null : selectedRows[0];
            if (selectedRow == null)
            {
                return;
            }

            // 二次确认
            if (DialogResult.OK == MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_ENSURE_DELETE")
                , ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
            {
                // 删除行
                customParamTab.Rows.Remove(selectedRow);
            }
        }
        #endregion

        #region --填充单行数据(增加或编辑行)--

        /// <summary>
        /// 填充单个自定义参数数据
        /// </summary>
        /// <param name="paramDto"></param>
        private void AddRow(UserCustomParameterDto paramDto)
        {
            if (null == paramDto)
            {
                return;
            }

            // Rows.Add() returns the index of the new empty row, and that index is then filled.
            int rowIndex = customParamTab.Rows.Add();
            FillDatagridViewRow(rowIndex, paramDto);
        }

        /// <summary>
        /// 填充自定义参数数据
        /// </summary>
        private void FillDatagridViewRow(int rowIndex, UserCustomParameterDto paramDto)
        {
            if (rowIndex < 0 || paramDto == null)
            {
                return;
            }

            try
            {
                // The formula is shown in its view form, the reverse of the ParamRuleToTrans
                // conversion that CollectCustomParamConfig applies.
                customParamTab[paramNameCol.Name, rowIndex].Value = paramDto.ParamName;
                customParamTab[lowLimitCol.Name, rowIndex].Value = GetLimitShowStr(paramDto.LowLimit, paramDto.Precision);
                customParamTab[highLimitCol.Name, rowIndex].Value = GetLimitShowStr(paramDto.HighLimit, paramDto.Precision);
                customParamTab[paramUnitCol.Name, rowIndex].Value = paramDto.Unit;
                customParamTab[precisionCol.Name, rowIndex].Value = paramDto.Precision.ToString();
                customParamTab[inUseCol.Name, rowIndex].Value = paramDto.IsUse;
                customParamTab[formulaCol.Name, rowIndex].Value = RuleCtrDataTanslater.ParamRuleToView(paramDto.Formula);

                // The Tag is set only after all cells are written, so it holds a DTO only when
                // every cell assignment succeeded.
                customParamTab.Rows[rowIndex].Tag = paramDto;
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed here, as in FillDataGridView.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获取显示的数据
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="digit"></param>
        private string GetLimitShowStr(double? limit, int digit)
        {
            // A missing limit is shown as an empty cell rather than as 0.
            if (!limit.HasValue)
            {
                return string.Empty;
            }

            // Builds a fixed-point format string; for example, a limit of 3.14159 with a precision
            // of 2 gives "F2" and the text "3.14", formatted in the current culture.
            string limitFormat = string.Format("F{0}", digit);
            return limit.Value.ToString(limitFormat);
        }

        /// <summary>
        /// 设置表格样式
        /// </summary>
        private void SetDgvCellStyle()
        {
            // 参数名称
            paramNameCol.ReadOnly = true;
            // The inUseCol column is left editable and is not given this colour, so the enable
            // checkbox is the only cell the user can change directly.
            paramNameCol.DefaultCellStyle.BackColor = readOnlyColor;
            // 下限
            lowLimitCol.ReadOnly = true;
            lowLimitCol.DefaultCellStyle.BackColor = readOnlyColor;
            // 上限
            highLimitCol.ReadOnly = true;
            highLimitCol.DefaultCellStyle.BackColor = readOnlyColor;
            // 参数单位
            paramUnitCol.ReadOnly = true;
            paramUnitCol.DefaultCellStyle.BackColor = readOnlyColor;
            // 参数精度
            precisionCol.ReadOnly = true;
            precisionCol.DefaultCellStyle.BackColor = readOnlyColor;
            // 计算公式
            formulaCol.ReadOnly = true;
            formulaCol.DefaultCellStyle.BackColor = readOnlyColor;
        }

        #endregion

        #endregion

        #region 日志处理

        /// <summary>
        /// 根据配置数据生成日志字符串
        /// </summary>
        /// <param name="configDto"></param>
        /// <returns></returns>
        private string CreateCustomParamLogStr(UserCustomParamConfigDto configDto)
        {
            if (configDto == null)
            {
                // A null config produces an empty log string, which CanLeave still passes to
                // RecordCustomParamLog.
                GenericLogger<TraceLogger>.RecordInfo("UserDefineParamSetup.CreateCustomParamLogStr: configDto is null");
                return string.Empty;
            }

            StringBuilder logBiulder = new StringBuilder();

            // 通信到LIS
            string printProtocolValue = configDto.IsComm2Lis
                ? ResManager.GetStrOrId("IDS_OPEN")
                : ResManager.GetStrOrId("IDS_CLOSE");
            // The string opens with the LIS segment, written as "label:open-or-close text; ".
            logBiulder.Append(
                string.Format("{0}:{1}; ", ResManager.GetStrOrId("IDS_CMD_SEND_TO_LIS"), printProtocolValue));

            // 自定义参数
            if (configDto.UserCustomParams != null)
            {
                int length = configDto.UserCustomParams.Length;
                for (int i = 0; i < length; i++)
                {
                    UserCustomParameterDto paramDto = configDto.UserCustomParams[i];
                    // Each parameter adds one segment of seven "label:value" pairs separated by ",
                    // " and ending in "; ". The limits use the same formatting as the grid, and
                    // the formula is turned back into its view form for readability.
                    logBiulder.Append(string.Format("{0}:{1}, {2}:{3}, {4}:{5}, {6}:{7}, {8}:{9}, {10}:{11}, {12}:{13}; ",
                        ResManager.GetStrOrId("IDS_TITLE_PARAMETER"),
                        paramDto.ParamName,
                        ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT"),
                        GetLimitShowStr(paramDto.LowLimit, paramDto.Precision),
                        ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT"),
                        GetLimitShowStr(paramDto.HighLimit, paramDto.Precision),
                        ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT"),
                        paramDto.Unit,
                        ResManager.GetStrOrId("IDS_CUSTOM_PARAM_PRECISION"),
                        paramDto.Precision.ToString(),
                        ResManager.GetStrOrId("IDS_SET_ENABLE"),

                        paramDto.IsUse ? ResManager.GetStrOrId("IDS_OPEN") : ResManager.GetStrOrId("IDS_CLOSE"),
                        ResManager.GetStrOrId("IDS_CUSTOM_PARAM_EXPRESSION"),
                        RuleCtrDataTanslater.ParamRuleToView(paramDto.Formula)));
                }
            }

            return logBiulder.ToString(); 
        }
        #endregion
    }
}
