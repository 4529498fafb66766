/*
 * Shows a sample's microscope white-cell differential as an editable grid of check box, localized
 * parameter name and one-decimal percentage, and writes the grid back to the sample view model.
 * SetModel moves the event subscriptions to the new model and calls RefreshParams, which rebuilds
 * the rows from viewModel.ViewModel.MicroCheckResult and keeps a JSON snapshot of it in srcList.
 * When the model raises UpdateMicroParams, EditParameters reads the grid through GetdgvData and
 * stores it only if it differs from that snapshot. The model's BeginEdited and EndEdited events
 * drive SetEditState. The add, delete, counter, copy and correct buttons each stop unless
 * TryBeginEdit succeeds. Grid cells hold localized names, so strToNameDic, built in LoadCtrlsText,
 * must exist before any code maps a row back to its parameter key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary> 
    /// 显微镜分析 WBC 分类结果面板 
    /// </summary>
    public partial class MicroWbcPanel : ModulePanel
    {
        #region variant

        /// <summary>
        /// JSON snapshot of MicroCheckResult, taken in RefreshParams; EditParameters compares the
        /// grid against it so that unchanged rows are not written back.
        /// </summary>
        private List<String> srcList;
        // 白细胞分类结果参数名称，接后可折叠的参数
        private String strUnFold = "▼";
        // wbc动态表格上一次操作是否为▼ 
        private bool unFold;
            // wbc表格提示工具栏
        private MRToolTip tip = new MRToolTip();

        protected MRGroupBox mrGroupBox1;
        private MRPlainButton btnDel;//删除按键
        private MRPlainButton btnAdd;//添加按键
        protected MRPlainButton btnCountTool;//计数按键
        /// <summary>
        /// The designer gives the grid three columns: a check box marking rows for deletion, a name
        /// combo holding localized text, and a value text column limited to 0–100 with one decimal
        /// digit.
        /// </summary>
        protected SetupDataGridView dgv;
        private DataGridViewCheckBoxColumn colCheck;//删除列 
        /// <summary>
        /// Cells in this column hold localized display text, not parameter keys; strToNameDic
        /// converts that text back to a key.
        /// </summary>
        protected DataGridViewComboBoxColumn colName;//参数名列
        protected DGVTextBoxColumn colValue;//参数结果列
        protected MRPlainButton btnRevise;
        protected MRPlainButton btnInsert;

        /// <summary>
        /// The sample view model whose events this panel subscribes to; it is null until SetModel
        /// runs, and most handlers return early while it is null.
        /// </summary>
        private ISampleViewModel viewModel;//模型
        /// <summary>
        /// Maps each localized name in colName's item list back to its MicroCheckIdsMap key. It is
        /// null until LoadCtrlsText creates it, so GetdgvData and InsertParam depend on that call
        /// having run.
        /// </summary>
        private Dictionary<String, string> strToNameDic;//dgv中参数name与实际参数name映射关系
        #endregion

        #region 构造
        /// <summary>
        /// SetEditState(false) has no effect here because viewModel is still null, so the grid
        /// keeps the designer's settings until a model arrives.
        /// </summary>
        public MicroWbcPanel()
        {
            this.InitializeComponent();
            // InitDgv is virtual and called from the constructor, so an override in a derived
            // class runs before that class's own constructor body.
            this.InitDgv();
            this.InitImg();
            //设置编辑状态
            this.SetEditState(false);
            //bug 760，all the panel of red blood need to be registered for double click
            this.dgv.CellMouseDoubleClick += OnResultDgvCellMouseDoubleClick;
        }

        /// <summary>
        /// Fixed to BloodRoutine; SetEditState, the correct and copy buttons and the double-click
        /// handler all use it to choose the report type and its current test.
        /// </summary>
        private ReportType Report
        {
            get
            {
                return ReportType.BloodRoutine;
            }
        }

        /// 和 Report 内容相同，为方便使用添加的接口
        public List<ReportType> Reports
        {
            get
            {
                // Passed to viewModel.BeginEdit, so editing starts for every report type grouped
                // under the blood-routine target.
                return SimpleReportOperateTarget.BloodRoutine.Reports;
            }
        }
        #endregion

        #region ModulePanel override
        /// <summary>
        /// Tooltips are set each time the handle is created and removed again in OnHandleDestroyed,
        /// so each handle lifetime reads fresh resource strings.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);            
            tip.SetToolTip(this.btnRevise, ResManager.GetStrOrId("IDS_MICROSCOPIC_CORRECT_REPORT_PARAM"));
            tip.SetToolTip(this.btnInsert, ResManager.GetStrOrId("IDS_MICROSCOPIC_COPY_INSTRUMENT_WBC_PER"));
            tip.SetToolTip(this.btnCountTool, ResManager.GetStrOrId("IDS_WBC_COUNTER_COUNTERTOOL"));
            tip.SetToolTip(this.btnAdd, ResManager.GetStrOrId("IDS_NEW"));
            tip.SetToolTip(this.btnDel, ResManager.GetStrOrId("IDS_DELETE"));
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            tip.RemoveAll();
        }

        #region property
        //as compare helper
        protected List<String> SrcList
        {
            get
            {
                return srcList;
            }

            set
            {
                srcList = value;
            }
        }

        /// <summary>
        /// Setting this property swaps the model without moving the event subscriptions that
        /// SetModel handles.
        /// </summary>
        protected ISampleViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }
        #endregion

        /// <summary>
        /// 加载参数名称
        /// </summary>
        private void LoadComboboxParams()
        {
            // Clearing first keeps repeated LoadCtrlsText calls from duplicating items.
            this.colName.Items.Clear();
            foreach (string strKey in DictionaryServiceOP.MicroCheckIdsMap.Keys)
            {
                // The column's own item list holds every key except Other, in map order; the
                // editing combo gets its items through the overload below.
                if (strKey == DictionaryServiceOP.MicroCheckParaNameWords.Other)
                {
                    continue;
                }
                var text = ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[strKey]);
                colName.Items.Add(text);
            }
            //set drop down max lines
            colName.MaxDropDownItems = colName.Items.Count;
        }
        /// <summary>
        /// 加载Combobox参数名称(重载)
        /// </summary>
        /// <param name="ctrl">combobox控件</param>
        /// <param name="bFold">是否折叠标志</param>
        private void LoadComboboxParams(ComboBox ctrl, bool bFold = false)
        {
            ctrl.Items.Clear();
            foreach (string strKey in DictionaryServiceOP.MicroCheckIdsMap.Keys)
            {
                // && binds tighter than ||. With bFold false, every key except Other is added, and
                // Other too if it is in MicroCheckMajorParamList. With bFold true, only keys in
                // MicroCheckMajorParamList are added.
                if (!bFold && strKey != DictionaryServiceOP.MicroCheckParaNameWords.Other ||
                    DictionaryServiceOP.MicroCheckMajorParamList.Contains(strKey))
                {
                    var text = ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[strKey]);
                    ctrl.Items.Add(text);
                }
                //最后，把 ▼ 添加进去 
                if (bFold && strKey == DictionaryServiceOP.MicroCheckParaNameWords.Other)
                {
                    // The ▼ marker is appended when the loop reaches the Other key, so it sits
                    // where Other falls in map order; OnParamNameChanged catches a pick of it.
                    ctrl.Items.Add(strUnFold);
                }
            }
        }
        /// <summary>
        /// 加载参数名称和其实际含义的映射关系
        /// </summary>
        private void LoadStrToNameDic()
        {
            // Uses the same keys as the column's item list, so each name the column offers has an
            // entry. Dictionary.Add throws if two keys localize to the same text.
            foreach (string strKey in DictionaryServiceOP.MicroCheckIdsMap.Keys)//以DictionaryService类中MicroCheckParaNameMap为准
            {
                if (strKey == DictionaryServiceOP.MicroCheckParaNameWords.Other)
                {
                    continue;
                }
                var text = ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[strKey]);
                strToNameDic.Add(text,strKey);
            }
        }
        /// <summary>
        /// 加载资源文件
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");           
            this.mrGroupBox1.Text = ResManager.GetString("IDS_WBC_SORT_RESULT");
            // A new dictionary on each call lets the mapping follow a change of language without
            // duplicate-key errors from LoadStrToNameDic.
            strToNameDic = new Dictionary<string, string>();
            LoadStrToNameDic();
            LoadComboboxParams();
        }
        #endregion

        #region 公有接口

        public override Boolean CanLeave()
        {
            // Only a value row with no name blocks leaving. The 100 % total is neither shown nor
            // enforced here, because showTip is false.
            return this.InputValid(false);
        }
       
        /// <summary>
        /// 设置模型
        ///  MicroAnalyzerResultPanel.OnSetModel => this.SetModel
        /// </summary>
        /// <param name="model"></param>
        public void SetModel(ISampleViewModel model)
        {
            // The old model is detached first so its events stop reaching this panel;
            // RefreshParams then rebuilds the grid from the new model.
            this.UnRegisterEvents();

            viewModel = model;

            this.RegisterEvents();

            this.RefreshParams();
        }

        #endregion

        #region 保护方法

        virtual public void UnRegisterEvents()
        {
            // The model is null on the first SetModel call, so there is nothing to detach.
            if (viewModel != null)
            {
                //参数集发生变化
                viewModel.ViewModelChanged -= this.OnViewModelChanged;

                //开始编辑状态指数发生变化
                viewModel.BeginEdited -= this.OnViewModelBeginEdited;

                //编辑标本参数的状态发生变化
                viewModel.EndEdited -= this.OnViewModelEndEdited;

                //MicroAnalyzerResultPanel.OnParameterLeave => this.ModModel.UpdateMicroParams 
                //我的操作是修改了值, 从而强制保存文件
                viewModel.UpdateMicroParams -= this.OnViewModelUpdateViewMode;
            }
        }

        #endregion

        #region 私有方法

        /// <summary> 
        /// 初始化一些公用的dgv
        /// </summary>
        virtual protected void InitDgv()
        {

        }
        /// <summary>
        /// 初始化按键图片
        /// </summary>
        private void InitImg()
        {
            // Every state image is drawn at the revise button's size. All five buttons are 34x34
            // in the designer, so one size serves them all; txtHeight stays 0 for every call.
            Size SFHbtn = new Size(this.btnRevise.Width, this.btnRevise.Height);
            int txtHeight = 0;

            //纠正按键图片
            this.btnRevise.NormalImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_RevisonResult_Available, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnRevise.FloatImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_RevisonResult_Float, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnRevise.FocusImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_RevisonResult_Focus, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnRevise.InvalidImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_RevisonResult_Invalid, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnRevise.PressedImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_RevisonResult_Press, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorPress);

            //插入按键
            this.btnInsert.NormalImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_InsertProject_Available, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnInsert.FloatImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_InsertProject_Float, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnInsert.FocusImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_InsertProject_Focus, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnInsert.InvalidImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_InsertProject_Invalid, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnInsert.PressedImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_InsertProject_Press, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorPress);

            //计数按键图片
            this.btnCountTool.NormalImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Calculator_Available, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnCountTool.FloatImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Calculator_Float, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnCountTool.FocusImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Calculator_Focus, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnCountTool.InvalidImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Calculator_Invalid, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnCountTool.PressedImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Calculator_Press, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorPress);

            //增加按键图片
            this.btnAdd.NormalImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Plus_Available, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnAdd.FloatImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Plus_Float, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnAdd.FocusImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Plus_Focus, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnAdd.InvalidImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Plus_Invalid, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnAdd.PressedImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Plus_Press, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorPress);

            //删除按键图片
            this.btnDel.NormalImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Reduce_Available, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnDel.FloatImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Reduce_Float, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnDel.FocusImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Reduce_Focus, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnDel.InvalidImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Reduce_Invalid, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnDel.PressedImg = UIHelper.GetCommandImage(SFHbtn, txtHeight, global::LabXpertDmuClient.Properties.Resources.SFH_Button_Reduce_Press, ContentAlignment.MiddleCenter, LabXpertColorTable.Instance.HistoryBtnColorPress);

        }

        /// <summary>
        /// 刷新参数
        /// </summary>
        virtual protected void RefreshParams()
        {
            // Collapses the name list again, so the next drop-down shows the short list with ▼.
            unFold = false;
            // This -= pairs with the += at the end, so Dgv_CellValueChanged stays out of the
            // rebuild and repeated refreshes keep only one subscription.
            this.dgv.CellValueChanged -= Dgv_CellValueChanged;
            this.dgv.Rows.Clear();
            if (viewModel != null && viewModel.ViewModel != null && viewModel.ViewModel.MicroCheckResult != null)
            {
                    // for as future
                srcList = CompareHelper.GetJsonListFromArray(viewModel.ViewModel.MicroCheckResult);

                // Each parameter name must be a MicroCheckIdsMap key, or the lookup throws
                // KeyNotFoundException.
                foreach (ParamModel param in viewModel.ViewModel.MicroCheckResult)
                {
                    // A non-empty result that does not parse as a number gets no row at all. A
                    // null or empty result gets a row with a name and no value.
                    if (param.Result != null && param.Result.ToString() != string.Empty)
                    {
                        Double t = 0;
                        // A result of 12.34 is shown as 12.3, and 7 as 7.0, formatted in the
                        // current culture.
                        if (double.TryParse(param.Result.ToString(),out t))
                        {
                           // 精确到小数点后1位
                            this.dgv.Rows.Add(false, ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[param.Name]), t.ToString("F1",System.Globalization.CultureInfo.CurrentCulture));
                        }
                         
                    }
                    else//为空
                    {
                        this.dgv.Rows.Add(false, ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[param.Name]));
                    }
                }
                // Editability follows the model's current state, so a refresh during editing keeps
                // the grid editable.
                this.SetEditState(viewModel.IsEditing);
            }
            else
            {
                this.SetEditState(false);
            }
            // No row is left selected after the rebuild.
            this.dgv.ClearSelection();
            this.dgv.CellValueChanged += Dgv_CellValueChanged;
            this.dgv.EditingControlShowing += OnDgvParamEditingControlShowing;
        }

        virtual protected void OnDgvParamEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox cb = e.Control as ComboBox;
            // Only the name column's combo editor gets these handlers; the check and value columns
            // use other editors.
            if (cb == null || dgv.CurrentCell.OwningColumn.Name != colName.Name)
            {
                return;
            }

            // DataGridView reuses its editing control, so detaching before attaching keeps each
            // handler subscribed only once however often the editor is shown.
            cb.SelectedIndexChanged -= OnParamNameChanged;
            cb.SelectedIndexChanged += OnParamNameChanged;

            cb.DropDown -= OnDropDown;
            cb.DropDown += OnDropDown;
        }

        virtual protected void OnDropDown(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // The cell's name is read first because reloading the items clears the combo's
            // selection and text.
            var txt = dgv[colName.Index, dgv.CurrentCell.RowIndex].Value == null ? String.Empty : dgv[colName.Index, dgv.CurrentCell.RowIndex].Value.ToString();
            // While unFold is false, the short major list with ▼ is loaded; after ▼ has been
            // chosen, the full list is loaded.
            LoadComboboxParams(cb, !unFold);
            cb.Text = txt;
            // Writing the same text back keeps the cell value in step with the editor after the
            // reload.
            dgv[colName.Index, dgv.CurrentCell.RowIndex].Value = txt;
        }

        virtual protected void OnParamNameChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            var txt = dgv[colName.Index, dgv.CurrentCell.RowIndex].Value == null ? String.Empty : dgv[colName.Index, dgv.CurrentCell.RowIndex].Value.ToString();
            //当点▼时，表格的参数名 和combobox显示表格的参数名要保持一致
            if (cb != null && cb.Text == this.strUnFold)
            {
                // Detached so the reload and the text reset below do not re-enter this handler;
                // OnDgvParamEditingControlShowing reattaches it the next time the editor is shown.
                cb.SelectedIndexChanged -= OnParamNameChanged;
                // unFold is shared by all rows and stays true until RefreshParams resets it, so
                // later drop-downs on any row open with the full list.
                unFold = true;
                LoadComboboxParams(cb, !unFold);
                // Reopens the list so the user can pick from the full names without clicking
                // again.
                cb.DroppedDown = true;
                cb.Text = txt;
                // Restoring the earlier name keeps ▼ from ever being stored as a parameter name.
                dgv[colName.Index, dgv.CurrentCell.RowIndex].Value = txt;
            }
        }

        /// <summary>
        /// 增加按键触发事件
        /// </summary>
        virtual protected void OnBtnAddClick(object sender, EventArgs e)
        {
            // A row is added only once the model is editing. The new row starts empty, and
            // GetdgvData ignores it until a name is chosen.
            bool beginedit = TryBeginEdit();

            if (!beginedit)
            {
                return;
            }

            this.dgv.Rows.Add();
        }

        /// <summary>
        /// 设置编辑状态
        /// </summary>
        /// <param name="isEdit"></param>
        virtual protected void SetEditState(bool isEdit)
        {
            if (viewModel == null)
            {
                return;
            }
            ///断言 canBeginEdit 是可编辑的ReportType组
            bool canBeginEdit = viewModel.BeginEditOKReportTypes.Contains(Report);
            // isReadOnly is true when the grid should be editable: the model must be editing, and
            // BloodRoutine must be among its editable report types.
            bool isReadOnly = isEdit && canBeginEdit;

            this.dgv.ReadOnly = !isReadOnly;
            
            //控件离开时，确保用户不直接改输入是合法的
            if (isReadOnly)
            {
                // While the grid is editable, validating the group box runs InputValid with tips
                // and cancels the focus change when a value row has no name.
                this.mrGroupBox1.Validating += OnMicroWbcPanelValidating;
            }
            else
            {
                this.mrGroupBox1.Validating -= OnMicroWbcPanelValidating;
            }
        }

         /// <summary>
        /// 修改参数值
        /// </summary>   
        virtual protected void EditParameters()
        {
            // GetdgvData commits any open cell edit before reading the rows.
            List<ParamModel> pms = this.GetdgvData();
            
            // The snapshot comparison runs only when the row count matches; a different count
            // always counts as a change and is written.
            if (srcList != null && srcList.Count == pms.Count) //未增加微观参数
            {
                //如果原始参数和新的参数没变化，就不需要处理了
                List<String> newList = CompareHelper.GetJsonListFromArray(pms.ToArray());

                if (!CompareHelper.HasChange(this.srcList, newList, false))
                {
                    return;
                }
            }

            if (viewModel.ViewModel == null)
            {
                return;
            }

            // The whole grid replaces MicroCheckResult, so deleted rows drop out of the model;
            // EditMicroParameters is called after the array is set.
            viewModel.ViewModel.MicroCheckResult = pms.ToArray();

            viewModel.EditMicroParameters();
        }

        /// <summary>
        /// 如果模块被编辑了，控件离开时，确保用户不直接改输入是合法的
        /// </summary>
        virtual protected void OnMicroWbcPanelValidating(object sender, CancelEventArgs e)
        {
            // InputValid returns false only for a value without a name; a total other than 100
            // shows a tip but lets validation pass.
            if (this.InputValid(true) == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 注册各种事件
        /// </summary>
        virtual protected void RegisterEvents()
        {
            // Mirrors UnRegisterEvents handler for handler; a handler added here but not removed
            // there would let a replaced model keep calling this panel.
            if (viewModel != null)
            {
                viewModel.ViewModelChanged += this.OnViewModelChanged;
                viewModel.BeginEdited += this.OnViewModelBeginEdited;
                viewModel.EndEdited += this.OnViewModelEndEdited;
                //MicroAnalyzerResultPanel.OnParameterLeave 我的操作是修改了值, 从而强制保存文件
                viewModel.UpdateMicroParams += this.OnViewModelUpdateViewMode;
            }
        } 

        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <returns>成功进入编辑状态, return true; otherwise false</returns>
        protected bool TryBeginEdit()
        {
            // Returns true without a call when the model is already editing. Otherwise the result
            // of BeginEdit for Reports decides. It returns false when there is no model or no
            // sample.
            bool result = false;
            if (viewModel != null && viewModel.ViewModel != null)
            {
                result = viewModel.IsEditing;
                if (!result)
                {
                    result = viewModel.BeginEdit(this.Reports);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取dgv表格中的数据
        /// </summary>
        private List<ParamModel> GetdgvData()
        {
            // EndEdit commits the cell being edited so its latest text is read.
            this.dgv.EndEdit();

            List<ParamModel> result = new List<ParamModel>();
            foreach (DataGridViewRow row in this.dgv.Rows)
            {
                // A row without a name is skipped even if it has a value.
                if (row.Cells[colName.Index].Value != null && row.Cells[colName.Index].Value.ToString() != string.Empty)
                {
                    // The name goes through strToNameDic, which throws for unknown text.
                    // Double.Parse uses the current culture and throws on non-numeric text, and an
                    // empty value cell gives a null Result.
                    ParamModel pm = new ParamModel(new ParamObject())
                    {
                        Name = strToNameDic[row.Cells[colName.Index].Value.ToString()],
                        Result = row.Cells[colValue.Index].Value == null ? null : (Object)Double.Parse(row.Cells[colValue.Index].Value.ToString())
                    };
                    result.Add(pm);
                }
            }
            return result;
        }

        private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //进度条控件创建时会报错，增加此判断不影响使用
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                // Header cells raise this event with negative indexes and have no value to format.
                return;
            }
            var cell = this.dgv[e.ColumnIndex, e.RowIndex];
            // Only the value column is reformatted: typing 7 becomes 7.0 and 12.34 becomes 12.3,
            // in the current culture.
            if (cell != null && this.dgv.Columns[e.ColumnIndex] == this.colValue)
            {
                Double d = 0;
                // Text that does not parse is left as typed.
                if (cell.Value != null && Double.TryParse(cell.Value.ToString(), out d))
                {
                    cell.Value = d.ToString("F1",System.Globalization.CultureInfo.CurrentCulture);
                }
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="dicData">需排序的数据</param>
        private void SortData(ref Dictionary<String, Double> dicData)
        {
            // A null or empty dictionary is left as it is.
            if (dicData == null || dicData.Count == 0)
            {
                return;
            }
            Dictionary<String, Double> sortData = new Dictionary<String, Double>();
            //根据对应关系刷新
            foreach (var item in DictionaryServiceOP.MicroCheckIdsMap.Keys)
            {
                // Rebuilds the dictionary in MicroCheckIdsMap key order and drops counter keys
                // that are not in the map; for an absent key, FirstOrDefault returns a default
                // pair whose Key is null.
                if (dicData.FirstOrDefault(d => d.Key == item).Key != null)
                {
                    sortData.Add(item, dicData[item]);
                }
            }

            // The caller's reference is replaced through ref, so BtnCountTool_Click enumerates the
            // reordered dictionary.
            dicData = sortData;
        }
        /// <summary>
        /// 计数按键触发事件
        /// </summary>
        private void BtnCountTool_Click(object sender, EventArgs e)
        {
            bool beginedit = TryBeginEdit();

            if (!beginedit)
            {
                return;
            }

            // The using block disposes the counter form whether or not the user accepts it.
            using (var form = new WbcCounterForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    var data = form.GetData();
                    this.SortData(ref data);
                    // An accepted count replaces every existing row, including rows entered by
                    // hand; the Other entry is not shown.
                    this.dgv.Rows.Clear();
                    foreach (var item in data.Keys)
                    {
                        if (item != DictionaryServiceOP.MicroCheckParaNameWords.Other)
                        {
                            this.dgv.Rows.Add(false,
                                              ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[item]),
                                              data[item].ToString("F1",System.Globalization.CultureInfo.CurrentCulture));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 全列有数据时判断是否等于100
        /// </summary>
        /// <param name="showTip"></param>
        /// <returns></returns>
        private bool InputValid(bool showTip)
        {
            //不验证 异常类型
            Double rate = 0;
            // Becomes true once any row has a value; with no values at all, the total tip is
            // skipped.
            bool hasInputVlaue = false;
            foreach (DataGridViewRow row in this.dgv.Rows)
            {
                // A row without a value is ignored whatever its name.
                if (row.Cells[colValue.Index].Value != null)
                {
                    // //有指名了名称，但是 Combobox 为空(以前是之前在Delphi中是用Memo实现的，且值无所谓). 
                    if (row.Cells[colName.Index].Value == null)
                    {
                        // The tip points at the name cell of the first offending row, and checking
                        // stops there.
                        MRMsgTipsHelp.Instance.ShowTips(this.dgv, colName.Index, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                        return false;
                    }
                    // Values parse in the current culture, matching the F1 strings that
                    // RefreshParams, Dgv_CellValueChanged and InsertParam write.
                    rate += Double.Parse(row.Cells[colValue.Index].Value.ToString(),System.Globalization.CultureInfo.CurrentCulture);
                    hasInputVlaue = true;
                }
            }
            if (showTip)
            {
                // The tip appears when FloatCompare.Compare with tolerance 0.001 reports that the
                // sum differs from 100. For example, 60.0 + 30.0 + 5.0 shows the tip with 95%, yet
                // the method still returns true.
                if (hasInputVlaue && FloatCompare.Compare(rate, 100, 0.001) != 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this, this.Width / 2, 5, ResManager.GetStrOrId("IDS_WBC_TOTAL_PERCENTAGE") + rate.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%");
                }
            }
            return true;
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        private void BtnDel_Click(object sender, EventArgs e)
        {
            bool beginedit = TryBeginEdit();

            if (!beginedit)
            {
                return;
            }

            if (this.dgv.Rows.Count > 0)
            {
                // Walking backwards keeps RemoveAt from shifting rows that have not been checked
                // yet.
                for (int i = this.dgv.Rows.Count - 1; i >= 0; i--)
                {
                    // Only rows whose check cell is true are removed. A row added by the add
                    // button has a null check cell and is skipped until ticked.
                    if (this.dgv[colCheck.Index, i].Value != null && (bool)this.dgv[colCheck.Index, i].Value == true)
                    {
                        this.dgv.Rows.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 该函数在DGV活动的时候处理进入结果校正面板
        /// </summary>
        private void OnResultDgvCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only left-button double-clicks are handled.
            if (MouseButtons.Left == e.Button)
            {
                bool beginEditAction = false;

                // Header double-clicks carry RowIndex -1 and are ignored, as are clicks made
                // without a model or sample.
                if (e.RowIndex >= 0 && viewModel != null && viewModel.ViewModel != null)
                {
                    // If the model is not editing, editing starts for Reports and the result is
                    // not checked; if it is already editing, the report type goes to
                    // HandleReportTypeEditStatus instead.
                    if (!viewModel.IsEditing)
                    {
                        viewModel.BeginEdit(this.Reports);
                        beginEditAction = true;
                    }
                    if (!beginEditAction)
                    {
                        viewModel.HandleReportTypeEditStatus(Report);
                    }
                }
            }
        }

        /// <summary>
        /// 参数集发生变化
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            // A model change rebuilds the grid and resets unFold.
            this.RefreshParams();
        }

        /// <summary>
        /// 结束编辑状态
        /// </summary>
        private void OnViewModelEndEdited(object sender, EventArgs e)
        {
            this.SetEditState(false);
        }

        /// <summary>
        /// 进入开始编辑状态
        /// </summary>
        private void OnViewModelBeginEdited(object sender, EventArgs e)
        {
            this.SetEditState(true);
        }

        /// <summary>
        /// 保存微观体系中rbc相关参数
        /// </summary>
        private void OnViewModelUpdateViewMode(object sender, EventArgs e)
        {
            // The model requests the grid contents, and EditParameters writes them only if they
            // changed.
            EditParameters();
        }

        /// <summary>
        /// 结果校正按键触发事件
        /// </summary>
        private void OnbtnRevise_Click(object sender, EventArgs e)
        {
            // Only rows with a value are offered for correction, and at least one is required.
            List<ParamModel> pmList = GetdgvData();
            List<ParamModel> newPms = new List<ParamModel>();
            foreach (var item in pmList)
            {
                if (item.Result != null && item.Result.ToString() != string.Empty)
                {
                    newPms.Add(item);
                }
            }

            if (newPms == null || newPms.Count == 0)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            // The correction needs the current blood-routine test with its parameters and test
            // ids; if any of them is missing, or editing cannot start, the click ends with no
            // message.
            SampleModelDto smdto = viewModel == null ? null : viewModel.ViewModel;
            TestModel wbcTest = smdto == null ? null : smdto.GetReportCurrentTest(this.Report);
            ParamModel[] pms = wbcTest == null ? null : wbcTest.Parameters;
            string[] wbcTestIdsBeforeCorrect = wbcTest == null ? null : wbcTest.TestIds;

            if (wbcTest == null || pms == null || wbcTestIdsBeforeCorrect == null)
            {
                return;
            }
            else if (!TryBeginEdit())
            {
                return;
            }

            // The dialog receives the test's parameters, the microscope rows that have values, the
            // sample identifier and the test's ids.
            var microCorrectForm = new MicroCorrectOption(pms.ToList(), newPms, smdto.Identifier, wbcTestIdsBeforeCorrect);
            var isOK = microCorrectForm.ShowDialog();

            if (isOK != DialogResult.OK)
            {
                return;
            }

            // The chosen parameters go to MicroCorrectParams for the BloodRoutine report; a
            // cancelled dialog or null data leaves the model unchanged.
            var correntParam = microCorrectForm.GetData();

            if (correntParam == null)
            {
                return;
            }

            viewModel.MicroCorrectParams(this.Report, correntParam.ToArray());
        }
        #endregion

        #region dgv

        /// <summary>
        /// 要插入的参数
        /// NEU%、LYM%、MON%、EOS%、BAS%，如果dgv已存在且无值，则写入
        /// </summary>
        private void OnbtnInsert_Click(object sender, EventArgs e)
        {
            // Copying needs the current blood-routine test with parameters and a model that is
            // editing or can start editing.
            SampleModelDto smdto = viewModel == null ? null : viewModel.ViewModel;
            TestModel wbcTest = smdto == null ? null : smdto.GetReportCurrentTest(this.Report);
            ParamModel[] pms = wbcTest == null ? null : wbcTest.Parameters;

            if (wbcTest == null || pms == null)
            {
                return;
            }
            else if (!TryBeginEdit())
            {
                return;
            }

            // The five percentages are inserted in this order. Any percentage the test lacks
            // arrives as null, and InsertParam returns at once.
            ParamModel[] alldms = wbcTest.Parameters;
            // 只复制百分比参数，绝对值不复制到微观
            // modified for bug:0003037 [A]加入淋巴、单核、嗜酸、嗜碱
            InsertParam(alldms.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.NeuPercent));
            InsertParam(alldms.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.LymPercent));
            InsertParam(alldms.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.MonPercent));
            InsertParam(alldms.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.EosPercent));
            InsertParam(alldms.FirstOrDefault(p => p.Name == DictionaryServiceOP.ParamNameWords.BasPercent));
            // End Modified [A]
        }
        /// <summary>
        /// 插入单个参数
        /// </summary>
        /// <param name="model"></param>
        private void InsertParam(ParamModel model)
        {
            if (model == null)
            {
                return;
            }

            // 0: 正常  1: 字典中名字不存在仪器中 名字  2: 字典中不存在名字
            int abnormity = 0;
            // abnormity and otherInfo record the step reached for the log: 0 before the grid scan,
            // 1 while rows are matched, and 2 while a new row is added.
            string otherInfo = string.Empty;

            try
            {
                // ConvertToMicName turns the instrument percentage name into its microscope key,
                // so NeuPercent becomes Neu.
                string key = model.Name;

                //wbc仪器中参数名字为NEU%时，微观字典中名字为NEU
                //将需要插入的单个列名为NEU%、LYM%、MON%、EOS%、BAS%的中性粒细胞百分比参数名字转换为相应微观名称
                string name = ConvertToMicName(key);

                object oldValue = model.Result;

                // The instrument value is converted to the % unit through UnitConvertInfos, based
                // on the parameter's own unit.
                object currentValue = UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, key, oldValue, model.Unit, "%", oldValue);

                // Only a double result is written, as F1 text in the current culture; anything
                // else becomes null, which leaves the cell empty.
                string value = currentValue == null || !(currentValue is double) ? null : ((double)currentValue).ToString("F1",System.Globalization.CultureInfo.CurrentCulture);

                //传进来的是(NEU% LYM% MON% EOS% BAS%)中的一个(其实是指定插入项目，除了NEU%，还可以修改为其他几项)
                //dgv中已经存在但原先没有值的项目名且未落值的项目名==传进来的项目名才允许写入
                //如果传进来的项目名和dgv中已存在的项目名均写入，会有几项异常为重复写入值
                //增加对dgv原先为(无)判断规则
                foreach (DataGridViewRow row in this.dgv.Rows)
                {
                    // add row name
                    abnormity = 1;
                    otherInfo = row.Cells[colName.Index].Value == null ? string.Empty : row.Cells[colName.Index].Value.ToString();

                    // The first row whose name maps to the same key ends the search. It is filled
                    // only if its value is empty, so a value already entered is never overwritten
                    // and no duplicate row is added.
                    if (row.Cells[colName.Index].Value != null && strToNameDic[row.Cells[colName.Index].Value.ToString()] == name)
                    {
                        if (row.Cells[colValue.Index].Value == null)
                        {
                            row.Cells[colValue.Index].Value = value;
                        }
                        return;
                    }
                }

                abnormity = 2;
                otherInfo = name;
                // When no row matches, a new row is appended with the name and value;
                // MicroCheckIdsMap[name] throws if name is not one of its keys.
                this.dgv.Rows.Add(false, ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap[name]), value);

            }
            catch (Exception exception)
            {
                // Logs the failing step, both dictionaries in full and the exception. Only
                // exceptions for which ExceptionHelper.IsCritialException returns true are
                // rethrown, so OnbtnInsert_Click goes on to the next parameter after any other
                // failure.
                GenericLogger<TraceLogger>.RecordInfo("!@# MicroWbcPanel.InsertParam catch exception(cannot found key in dictionary, step:{0}, key is {1}, model.name is {2}.", abnormity, otherInfo, model.Name);
                // refer DictionaryServiceOP.MicroCheckIdsMap's for key
                GenericLogger<TraceLogger>.RecordInfo("Dictionary strToNameDic's count:{0}", strToNameDic.Count);
                if (strToNameDic.Count > 0)
                {
                    foreach (var item in strToNameDic)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Dictionary strToNameDic's key:{0}, value:{1}", item.Key, item.Value);
                    }
                }

                GenericLogger<TraceLogger>.RecordInfo("Dictionary MicroCheckIdsMap's count:{0}", DictionaryServiceOP.MicroCheckIdsMap.Count);
                if (DictionaryServiceOP.MicroCheckIdsMap.Count > 0)
                {
                    foreach (var item in DictionaryServiceOP.MicroCheckIdsMap)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Dictionary MicroCheckIdsMap's key:{0}, value:{1}", item.Key, item.Value);
                    }
                }
                GenericLogger<ExceptionLogger>.RecordInfo(exception);

                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// 参数名字转换，目前只是wbc记数参数
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ConvertToMicName(string name)
        {
            // Maps each of the five instrument percentage names to its microscope key; any other
            // name returns string.Empty.
            if (name == DictionaryServiceOP.ParamNameWords.NeuPercent)
            {
                return DictionaryServiceOP.MicroCheckParaNameWords.Neu;
            }
            if (name == DictionaryServiceOP.ParamNameWords.LymPercent)
            {
                return DictionaryServiceOP.MicroCheckParaNameWords.Lym;
            }
            if (name == DictionaryServiceOP.ParamNameWords.MonPercent)
            {
                return DictionaryServiceOP.MicroCheckParaNameWords.Mon;
            }
            if (name == DictionaryServiceOP.ParamNameWords.EosPercent)
            {
                return DictionaryServiceOP.MicroCheckParaNameWords.Eos;
            }
            if (name == DictionaryServiceOP.ParamNameWords.BasPercent)
            {
                return DictionaryServiceOP.MicroCheckParaNameWords.Bas;
            }
            return string.Empty;
        }
        #endregion
    }
}
