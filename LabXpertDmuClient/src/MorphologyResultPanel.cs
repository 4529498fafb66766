/*
 * Shows morphology check results as a grid with two columns: a read-only parameter name and a
 * drop-down result level. The drop-down choices come from the server's morphology configuration,
 * which prefers ModifyValue over the localized DefaultIds string. Stored results that are missing
 * from the configuration are added as choices too. RefreshParams loads rows from the view model
 * and keeps a JSON snapshot in SrcList. EditParameters rebuilds the list from the grid and writes
 * it back only when it differs from that snapshot. A MorphologyCfgChanged subscription rebuilds
 * the choices while the panel is registered.
 */
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;

    using Quavito.Hematology.LabXpertServices;
    using System.Windows.Forms;

    public class MorphologyResultPanel : MicroWbcPanel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Column names used to find cells by name in every row, so they must match the Name given
        /// to each column in InitDgv.
        /// </summary>
        private readonly string colParamName = "Param";
        private readonly string colResultName = "Result";

        /// <summary>
        /// 构造方法
        /// </summary>
        public MorphologyResultPanel()
        {
            // The buttons hidden below belong to the base panel and are not used for morphology
            // results.
            this.InitializeComponent();
     
            // 去掉标尺相关按钮
            this.btnCountTool.Visible = false;
            this.btnRevise.Visible = false;
            this.btnInsert.Visible = false;
        }

        /// <summary>
        /// 加载控件文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // 形态学结果
            mrGroupBox1.Text = ResManager.GetString("IDS_SET_MORPHOLOGY");
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        public override void UnRegisterEvents()
        {
            // Paired with RegisterEvents; leaving the handler attached would keep the singleton
            // view model raising events into this panel.
            base.UnRegisterEvents();
           
            //services  MorphologyCfgChanged
            ServerConfigDataManager.Instance.ServerConfigViewModel.MorphologyCfgChanged -= this.OnMorphologyCfgChanged;
        }

        /// <summary>
        /// 是否能离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // No leave check is made here, and OnMicroWbcPanelValidating is left empty.
            return true;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            //services  MorphologyCfgChanged
            ServerConfigDataManager.Instance.ServerConfigViewModel.MorphologyCfgChanged += this.OnMorphologyCfgChanged;
        }

        /// <summary>
        /// 初始化Dgv
        /// </summary>
        protected override void InitDgv()
        {
            // 删除列
            dgv.Columns.Remove(colName);
            // The base panel's name and value columns are removed before this panel's own two
            // columns are appended.
            dgv.Columns.Remove(colValue);

            // 参数
            MRDataGridViewTextBoxColumn colParam = UIHelper.DgvAddTextColumn(
                this.dgv,
                colParamName,
                ResManager.GetString("IDS_TITLE_PARAMETER"),
                40,
                false);
            colParam.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colParam.SortMode = DataGridViewColumnSortMode.NotSortable;

            // 结果
            DataGridViewComboBoxColumn colResult = new DataGridViewComboBoxColumn();
            colResult.MinimumWidth = 100;
            colResult.Width = 100;
            // With Nothing, no drop-down button is drawn until the cell is being edited.
            colResult.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            colResult.HeaderText = ResManager.GetString("IDS_MORPHOLOGY_LEVEL");
            colResult.Name = this.colResultName;
            dgv.Columns.Add(colResult);

            // dgv 绑定下拉数据源
            colResult.Items.Clear();
            // A null DTO or a null Result leaves the choice list empty; stored values are then
            // added by RefreshParams.
            MorphologyConfigDto morphologyCfgArray = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryMorphologyCfg();
            if (morphologyCfgArray != null && morphologyCfgArray.Result != null)
            {
                foreach (var cfgItem in morphologyCfgArray.Result)
                {
                    // A non-empty ModifyValue takes priority; otherwise the text is looked up from
                    // the DefaultIds resource key.
                    string item = string.IsNullOrEmpty(cfgItem.ModifyValue) ? ResManager.GetString(cfgItem.DefaultIds) : cfgItem.ModifyValue;

                    colResult.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 设置编辑状态
        /// </summary>
        /// <param name="isEdit"></param>
        protected override void SetEditState(bool isEdit)
        {
            base.SetEditState(isEdit);
            // Applied after the base sets the edit state, so the parameter name stays read-only
            // even while editing; only the result can be changed.
            this.dgv.Columns[this.colParamName].ReadOnly = true;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnBtnAddClick(object sender, System.EventArgs e)
        {
            // If editing cannot begin, the selection dialog is not shown.
            if (!this.TryBeginEdit())
            {
                return;
            }

            MorphologyFieldSeletct frm = new MorphologyFieldSeletct();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                List<string> selections = frm.GetSelections();
                List<string> toAdd = new List<string>();
                foreach (string s in selections)
                {
                    bool isInDgv = false;
                    // Each selection is compared against every row with a case-sensitive,
                    // current-culture comparison. Rows with an empty name never match.
                    foreach (DataGridViewRow row in this.dgv.Rows)
                    {
                        object name = row.Cells[this.colParamName].Value;
                        if (name != null && !string.IsNullOrEmpty(name.ToString())
                            && string.Compare(s, name.ToString(), false, CultureInfo.CurrentCulture) == 0)
                        {
                            isInDgv = true;
                        }
                    }

                    if (!isInDgv)
                    {
                        toAdd.Add(s);
                    }
                }

                foreach (string s in toAdd)
                {
                    // The three values fill the leading column, the name and the result. New rows
                    // start with an empty result.
                    this.dgv.Rows.Add(new object[] { false, s, string.Empty });
                }
            }
        }

        /// <summary>
        /// 显示前的必要判断
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnMicroWbcPanelValidating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// 刷新参数
        /// </summary>
        protected override void RefreshParams()
        {
            // Rows are cleared before anything else, so a view model without results leaves an
            // empty grid that is not editable.
            this.dgv.Rows.Clear();

            if (this.ViewModel != null 
                && this.ViewModel.ViewModel != null
                && this.ViewModel.ViewModel.MorphologyCheckResult != null)
            {
                // 保存初始每行参数
                this.SrcList = CompareHelper.GetJsonListFromArray(this.ViewModel.ViewModel.MorphologyCheckResult);
                
                // 动态加载下拉列表项
                DataGridViewComboBoxColumn comboboxColumn = this.dgv.Columns[this.colResultName] as DataGridViewComboBoxColumn;
                foreach (var item in this.ViewModel.ViewModel.MorphologyCheckResult)
                {
                    this.dgv.Rows.Add(new object[] { false, item.Name, item.Result });

                    // 将不存在的参数项加到下拉列表中
                    if (!comboboxColumn.Items.Contains(item.Result))
                    {
                        // A combo cell can only show a value that is among its column's Items, so
                        // a stored result unknown to the current configuration is added as a
                        // choice.
                        comboboxColumn.Items.Add(item.Result);
                    }
                }

                this.SetEditState(this.ViewModel.IsEditing);
            }
            else
            {
                this.SetEditState(false);
            }

            // Clears the selection that adding rows can leave behind.
            this.dgv.ClearSelection();
        }

        /// <summary>
        /// 编辑参数
        /// </summary>
        protected override void EditParameters()
        {
            // Commits the value of a cell still in edit, so the last choice is read below.
            this.dgv.EndEdit();

            // 获取每一项
            List<ParamModel> currMorphologyCheckResult = new List<ParamModel>();
            foreach (DataGridViewRow row in this.dgv.Rows)
            {
                // Rows with no parameter name are not saved.
                if (row.Cells[this.colParamName].Value != null)
                {
                    // 结果项最终保存值需要转换
                    object select = row.Cells[this.colResultName].Value == null ? string.Empty : row.Cells[this.colResultName].Value;
                    currMorphologyCheckResult.Add(new ParamModel(new Quavito.Hematology.CommonTypes.ParamObject())
                    {
                        Name = row.Cells[this.colParamName].Value.ToString(),
                        Result = select
                    });
                }
            }

            // 判断是否更改
            if (this.SrcList != null && this.SrcList.Count == currMorphologyCheckResult.Count)
            {
                List<string> newList = CompareHelper.GetJsonListFromArray(currMorphologyCheckResult.ToArray());
                if (!CompareHelper.HasChange(this.SrcList, newList, false))
                {
                    return;
                }
            }

            // 赋值，然后立即编辑
            if (this.ViewModel == null || this.ViewModel.ViewModel == null)
            {
                return;
            }

            // The grid's rows replace the view model's results before EditMorphologyParameters is
            // called.
            this.ViewModel.ViewModel.MorphologyCheckResult = currMorphologyCheckResult.ToArray();
            this.ViewModel.EditMorphologyParameters();
        }

        /// <summary>
        /// 类型配置改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMorphologyCfgChanged(object sender, MorphologyCfgArgs e)
        {
            // 动态加载下拉列表项
            DataGridViewComboBoxColumn comboboxColumn = this.dgv.Columns[this.colResultName] as DataGridViewComboBoxColumn;

            // 1. 清空下拉框内容 
            comboboxColumn.Items.Clear();

            // 2. 刷新每一行的内容
            MorphologyConfigDto morphologyCfgArray = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryMorphologyCfg();
            if (morphologyCfgArray != null && morphologyCfgArray.Result != null)
            {
                foreach (var cfgItem in morphologyCfgArray.Result)
                {
                    string item = string.IsNullOrEmpty(cfgItem.ModifyValue) ? ResManager.GetString(cfgItem.DefaultIds) : cfgItem.ModifyValue;
                    
                    comboboxColumn.Items.Add(item);
                }
            }

            // After the choices are rebuilt, each current row value missing from the new
            // configuration is added back so its cell can still be shown.
            foreach (DataGridViewRow row in this.dgv.Rows)
            {
                var item = row.Cells[this.colResultName].Value;
                if (item != null && !comboboxColumn.Items.Contains(item))
                {
                    comboboxColumn.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // MorphologyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "MorphologyPanel";
            this.Size = new System.Drawing.Size(705, 640);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
