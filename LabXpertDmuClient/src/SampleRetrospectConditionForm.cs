/*
 * Collects the conditions for tracing samples back either by reagent or by QC, and hands them to
 * the caller as a DBQueryCondition. The constructor fills the instrument filter and the reagent
 * type combo from the server configuration service, then selects reagent mode before hooking the
 * radio buttons. Switching mode clears the lot number and the instrument selection. OK closes the
 * dialog only after CheckValid passes, and the caller then reads Condition and TraceType, both
 * rebuilt from the controls on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本追溯条件窗体
    /// </summary>
    public partial class SampleRetrospectConditionForm : MRFormFoundation
    {
        #region MEMBERS(AND APIs)

        /// <summary>
        /// Pairs each reagent type with its localized display name. Several types may share one
        /// name, so the combo shows the names once each and RegType maps a name back to every
        /// matching type.
        /// </summary>
        private List<KeyValuePair<ReagentType, string>> regTypeShowstringMap = new List<KeyValuePair<ReagentType, string>>();

        /// <summary>
        /// 返回样本追溯条件
        /// </summary>
        public DBQueryCondition Condition
        {
            // Builds a new condition on each read from the radio mode, the trimmed lot number and
            // the selected instrument serial numbers.
            get
            {
                //是质控追溯
                if (rdoQC.Checked)
                {
                    QCRetrospectQueryCondition qcRetrospectCondition = new QCRetrospectQueryCondition { LotNo = LotNo };
                    string[] selectedIvds = SelectedIvds;
                    return ServiceClientsExtension.CreateQCRetrospectCondition(qcRetrospectCondition, selectedIvds);
                }
                //是试剂追溯
                else
                {
                    ReagentRetrospectQueryCondition reagRetrospectCondition = new ReagentRetrospectQueryCondition { LotNo = LotNo, RegType = RegType.ToArray() };
                    string[] selectedIvds = SelectedIvds;
                    return ServiceClientsExtension.CreateReagentRetrospectCondition(reagRetrospectCondition, selectedIvds);
                }
            }
        }

        private List<ReagentType> RegType
        {
            get
            {
                List<ReagentType> outputReagentType = new List<ReagentType>();
                string selectString = cmbReagentType.SelectedItem as string;
                // Gathers every type whose name equals the selected item. For example, if two
                // types both localize to the same name, selecting that name yields both types.
                foreach (KeyValuePair<ReagentType, string> kvPair in regTypeShowstringMap)
                {
                    if (kvPair.Value == selectString)
                    {
                        outputReagentType.Add(kvPair.Key);
                    }
                }
                return outputReagentType;
            }
        }

        private string LotNo
        {
            get
            {
                return txtQCLotNo.Text.Trim();
            }
        }

        /// <summary>
        /// 获取控件中已选中的项对应的SN
        /// </summary>
        private string[] SelectedIvds
        {
            get
            {
                string[] tempSNs = ctrlIvds.SelectedIvds;
                // A null selection becomes an empty array, so both condition builders always
                // receive an array.
                tempSNs = tempSNs ?? new string[] { };
                return tempSNs;
            }
        }

        public SearchType TraceType
        {
            get
            {
                // Any state other than reagent checked is reported as QC retrospect.
                return rdoReagent.Checked ? SearchType.ReagentRetrospect : SearchType.QCRetrospect;
            }
        }
        #endregion

        #region 构造函数
        public SampleRetrospectConditionForm()
        {
            InitializeComponent();
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            //IVD过滤控件初始化
            var tempDicKVpairs = ClientServiceOP.Instance.ServerConfigService.GetQCSupportSerialNos();
            // A null reply becomes an empty dictionary, so the filter control is never given null.
            tempDicKVpairs = tempDicKVpairs ?? new Dictionary<string, string>();
            ctrlIvds.SetIvds(tempDicKVpairs);
            InitCmbReagentType();
            // Reagent mode is set before the handlers are attached, so this first check does not
            // clear the inputs or reset the instrument filter.
            rdoReagent.Checked = true;
            // Both buttons share one handler, which reads the checked state of the buttons rather
            // than the sender.
            rdoReagent.CheckedChanged += OnCheckedChanged;
            rdoQC.CheckedChanged += OnCheckedChanged;
        }

        #endregion

        #region 重载FormFoundation
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_SETUP_SAMPLE_TRECEBACK");
            lblQCLotNo.Text = ResManager.GetStrOrId("IDS_LOT_NO");
            lblIVDs.Text = ResManager.GetStrOrId("IDS_ADVANCE_SEARCH_FILTER_INSTRUMENT");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            rdoReagent.Text = ResManager.GetStrOrId("IDS_SAMPLE_TRACING_REAGENT");
            rdoQC.Text = ResManager.GetStrOrId("IDS_QC");
            lblReagent.Text = ResManager.GetStrOrId("IDS_SAMPLE_TRACING_REAGENT");
        }

        #endregion

        #region 控件相应函数
        // 响应“确定”按钮的点击
        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // On invalid input DialogResult stays unset, so the form stays open with a tip on the
            // offending control.
            if (!CheckValid())
            {
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        // 响应“取消”按钮的点击
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        // 检测是否输入有效
        private bool CheckValid()
        {
            string strLotNo = LotNo;
            // Reagent mode is refused when the combo holds no reagent types. This is checked
            // before the lot number, so an empty combo is reported first.
            if (TraceType == SearchType.ReagentRetrospect && cmbReagentType.Items.Count == 0)
            {
                cmbReagentType.Focus();
                MRMsgTipsHelp.Instance.ShowTips(cmbReagentType, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            // The trimmed lot number must pass QCHelper's rule in both modes.
            if (!QCHelper.IsValidLotNo(strLotNo))
            {
                txtQCLotNo.Focus();
                MRMsgTipsHelp.Instance.ShowTips(txtQCLotNo, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                return false;
            }

            return true;

        }

        private void OnCheckedChanged(Object sender, EventArgs e)
        {
            //质控
            if (rdoQC.Checked)
            {
                lblReagent.Visible = false;
                cmbReagentType.Visible = false;
                // Each switch clears the lot number and resets the instruments, so input from one
                // mode is not carried into the other.
                txtQCLotNo.Clear();
                ctrlIvds.ResetIvds();
            }
            //试剂
            else if (rdoReagent.Checked)
            {
                lblReagent.Visible = true;
                cmbReagentType.Visible = true;
                txtQCLotNo.Clear();
                ctrlIvds.ResetIvds();
            }
        }

        private void InitCmbReagentType()
        {
            var allRegTypes = ClientServiceOP.Instance.ServerConfigService.GetAllReagentTypes(false);
            regTypeShowstringMap.Clear();
            foreach (ReagentType rt in allRegTypes)
            {
                regTypeShowstringMap.Add(new KeyValuePair<ReagentType, string>(rt, ResManager.GetStrOrId(DictionaryServiceOP.ReagentIdsMap[rt])));
            }
            // Distinct keeps the order of first occurrence, so names appear in the order the types
            // were returned.
            var tempTypeNames = regTypeShowstringMap.Select(p => p.Value).Distinct().ToArray();

            cmbReagentType.Items.Clear();


            foreach (var typeName in tempTypeNames)
            {
                cmbReagentType.Items.Add(typeName);
            }
            // The first name is preselected when any exist. Otherwise the index is -1, and RegType
            // then yields no types.
            cmbReagentType.SelectedIndex = cmbReagentType.Items.Count > 0 ? 0 : -1;
        }
        #endregion
    }
}
