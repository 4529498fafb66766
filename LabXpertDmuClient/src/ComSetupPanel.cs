/*
 * Settings panel for LIS communication: it shows the stored link, protocol, graph, QC-code and
 * auto-communication settings, keeps dependent controls consistent, and writes the edits back
 * through the LIS manager and server-config services. Load caches the protocol dictionary, fills
 * the protocol list and only then attaches the protocol and ACK handlers. Each OnEnter reloads
 * lisModel and the transmit state into the controls and then runs the correction helpers. CanLeave
 * runs ValidateInput, then IsChanged, asks the user, and on Yes runs Save, which calls SaveLis
 * (with both auto-comm saves) before SaveDirectTransmit. The methods share lisModel, the cached
 * dictionary and the receivingSampleResultFromLIS flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ComSetupPanel : ModulePanel
    {
        #region No UI的私有数据类型

        /// <summary>
        /// Flags, so IsChanged can report both parts at once: Lis (1) OR DirectTransmit (2) gives
        /// 3. CanLeave only compares the result with None, so either bit alone brings up the save
        /// prompt.
        /// </summary>
        [Flags]
        private enum CommSetupChangedData
        {
            None = 0,
            Lis = 1,
            DirectTransmit = 2
        }



        /// <summary>
        /// Compared with LisProtocolDescription.Product values from the protocol dictionary.
        /// GetRadioButtonSpecifiedProduct and GetVersionComboboxSpecifiedByProduct map each of
        /// these three strings to its controls, and a dictionary product spelled any other way gets
        /// no radio button or version list.
        /// </summary>
        private const string ProductBC6800 = "BC-6800";

        private const string ProductLabXpert = "vetXpert";

        private const string ProductBC6000 = "BC-6000";

        private const int MaxAnalyzerCount = 4;
        #endregion

        #region No UI的私有数据

        /// <summary>
        /// Shows invalid-input hints for 3000 ms in SaveLis and ValidateInput. It is created in the
        /// constructor and released in Dispose.
        /// </summary>
        private MRToolTip toolTip;

        /// <summary>
        /// Snapshot of the stored LIS settings, reloaded from LoadLis by RefreshComSetup on every
        /// OnEnter. The change checks compare the controls with it, and SaveLis writes the control
        /// values into this same object before EditLis persists it. It is null when LoadLis returns
        /// nothing.
        /// </summary>
        private Quavito.Hematology.Applications.LisModel lisModel;

        /// <summary>
        /// Cached once in ComSetupPanel_Load and read by OnProtocolSelectedIndexChanged for the
        /// BC-6800 version list. Every other lookup queries the service's ProtocolDictionary again.
        /// </summary>
        private IEnumerable<LisProtocolDescription> protocolDictionary;

        /// <summary>
        /// 接受LIS的样本结果
        /// </summary>
        private bool receivingSampleResultFromLIS = false;
        #endregion

        #region No UI的属性定义

        /// <summary>
        /// Converts the spinner's seconds to the milliseconds stored in CommunicationInfo, e.g. 5
        /// gives 5000. RefreshComSetup divides by 1000 with integer division, so a stored 2500 is
        /// shown as 2, and IsSendInterruptChanged then sees 2500 against 2000 as a change.
        /// </summary>
        int SendInterrupt
        {
            get
            {
                return Convert.ToInt32(this.numSendInterrupt.Value) * 1000;
            }
        }

        /// <summary>
        /// 通信类型
        /// </summary>
        CommunicationChannel Channel
        {
            // Any state other than the network radio means a file channel. On a network
            // connection, the server checkbox chooses the TCP server, otherwise the TCP client.
            get
            {
                if (this.rdoNetConnect.Checked)
                {
                    return this.cbxComTcpType.Checked ? CommunicationChannel.TcpServer : CommunicationChannel.TcpClient;
                }
                else
                {
                    return CommunicationChannel.Files;
                }
            }
        }

        /// <summary>
        /// True when the ACK checkbox is ticked, even if the checkbox is disabled.
        /// RefreshSendInterruptInputState combines it with the HL7 test.
        /// </summary>
        bool NeedAck
        {
            get
            {
                return this.cbxAck.Checked;
            }
        }

        /// <summary>
        /// Read by RefreshLisOrderInputState. SaveLis writes the checkbox directly into
        /// LisIsTwoWay.
        /// </summary>
        bool IsLisTwoWay
        {
            get
            {
                return this.cboxLisTwoWay.Checked;
            }
        }
        #endregion

        /// <summary>
        /// Builds the designer controls, creates the tooltip, hides the unused product and channel
        /// controls, and preselects the vetXpert product before any settings are loaded.
        /// </summary>
        public ComSetupPanel()
        {
            this.InitializeComponent();
            this.toolTip = new MRToolTip();
            DoHideItems();

            // Checking this hidden radio button raises OnProduct_CheckedChanged, which enables
            // only the vetXpert version list. GetProductAndVersion then reports vetXpert until
            // RefreshComSetup or CorrectProductAndVersionsSelection checks another product.
            this.rbtnLabXpert.Checked = true;

        }

        /// <summary>
        /// Replaces the designer's placeholder texts with resource strings and refills the graph
        /// lists. Because it resets each graph list to index 0, OnEnter has to restore the stored
        /// selections after it runs.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            //专家系统做服务端
            this.cbxComTcpType.Text = ResManager.GetString("IDS_SET_LABXPERT_AS_SERVER");

            //LIS设置
            this.lblLisSet.Text = ResManager.GetString("IDS_LIS_SET");

            //IP地址
            this.lblIPAddress.Text = ResManager.GetString("IDS_GESETTING_COMMNICATION_IPADDRESS");

            //端口
            this.lblPort.Text = ResManager.GetString("IDS_GESETTING_COMMNICATION_PORT");
            this.lblResultPort.Text = ResManager.GetString("IDS_SAMPLE_RESULT_PORT");

            //协议类型
            this.lblProtocol.Text = ResManager.GetString("IDS_SET_PROTOCOL_TYPR");
            this.groupBoxVer.Text = ResManager.GetString("IDS_VERSION");

            //样本直接发送
            this.chkDirectTransmit.Text = ResManager.GetStrOrId("IDS_SET_SAMPLE_DIRECT_COMM");

            ////样本自动通信
            this.cbxCommAfterAudit.Text = ResManager.GetStrOrId("IDS_SAMPLE_REPORT_AUTO_COMM");

            ////L-J质控数据自动通信
            this.chkAutoComQC.Text = ResManager.GetStrOrId("IDS_SAMPLE_AUTO_COMM_QC_DATA");

            ////Ack同步通信
            this.cbxAck.Text = ResManager.GetStrOrId("IDS_SET_ACK_SYNCH");

            ////Ack超时                                       
            this.lblAckTimeout.Text = ResManager.GetStrOrId("IDS_SET_ACK_TIMEOUT");

            ////(秒)
            this.lblSecond.Text = "(" + ResManager.GetStrOrId("IDS_COMMON_SECOND") + ")";

            ////打印位图数据传输
            this.cbxPrint.Text = ResManager.GetStrOrId("IDS_SET_PRINTBITIMG_TRANS");

            ////直方图传输方式
            this.lblHistGraph.Text = ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_HISTTRANS");

            ////散点图传输方式
            this.lblScatterGraph.Text = ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_SCATTERTRANS");

            ////色谱图传输方式
            this.lblChromatoGraph.Text = ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_CHROMATOGRAM");

            // The complete graph list from the communication catalog is shared by all three graph
            // lists. CorrectGraphTransmitSelection later narrows each list to what the selected
            // protocol supports. Setting SelectedIndex to 0 below requires at least one entry,
            // since ComboBox rejects an index beyond its items.
            object[] objs = GetGraphStrings().Cast<object>().ToArray();

            //直方图
            this.cmbHistGraph.Items.Clear();
            this.cmbHistGraph.Items.AddRange(objs);
            this.cmbHistGraph.SelectedIndex = 0;

            //散点图
            this.cmbScatterGraph.Items.Clear();
            this.cmbScatterGraph.Items.AddRange(objs);
            this.cmbScatterGraph.SelectedIndex = 0;

            //色谱图
            this.cmbChromatoGraph.Items.Clear();
            this.cmbChromatoGraph.Items.AddRange(objs);
            this.cmbChromatoGraph.SelectedIndex = 0;

            //质控编号
            this.colQCcode.HeaderText = ResManager.GetString("IDS_STATIC_LJ_SAMPLE_ID");

            //添加
            this.btnQCAdd.Text = ResManager.GetString("IDS_NEW");

            //删除
            this.btnQCDelete.Text = ResManager.GetString("IDS_DELETE");

            this.lblTip.Text = ResManager.GetString("IDS_QC_SAMPLE_ID_TIPS");

            this.gboxInternet.Text = ResManager.GetString("IDS_SET_NETWORK_SETTING");
            this.gboxProtocol.Text = ResManager.GetString("IDS_SET_PROTOCOL_SETTING");
            this.gboxTransfer.Text = ResManager.GetString("IDS_SET_NORMAL_SAMPLE_COMM");
            this.gboxQC.Text = ResManager.GetString("IDS_SET_QC_SAMPLE_COMM");

            //双向LIS通信
            this.cboxLisTwoWay.Text = ResManager.GetString("IDS_GESETTING_COMMNICATION_BILISHIS");
            //根据出生日期计算年龄
            this.cboxCalAge.Text = ResManager.GetString("IDS_MODIFY_AGE_ACCORDING_TO_BIRTHDAY");

            this.cboxLJ.Text = ResManager.GetString("IDS_TRANSMIT_LJQC_AS_REPORT");
            //修改结果后自动通信
            this.chxCommAfterEdit.Text = ResManager.GetStrOrId("IDS_SET_AUTOCOMM_AFTER_MODIFY_RESULT ");
            //Invalid样本自动通信
            this.chxInvalid.Text = ResManager.GetStrOrId("IDS_SET_AUTOCOMM_INVALID");
            //复查标记
            this.lblReviewedPostfix.Text = ResManager.GetStrOrId("IDS_PARAM_SMAER_VALIDATED_FLAG_STRING");
            //CRP
            this.chkCRP.Text = ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            //守护者
            this.rbtnLabXpert.Text = ResManager.GetStrOrId("IDS_SET_LABXPERT");
            //协议版本
            this.lblVersion.Text = ResManager.GetStrOrId("IDS_SET_PROTOCOL_VERSION");


            this.rdoNetConnect.Text = ResManager.GetStrOrId("IDS_SET_LIS_COMM_VIA_NETWORK");
            this.rdoFileShare.Text = ResManager.GetStrOrId("IDS_LIS_SET_FILE_SHARING");
            this.lblResultDir.Text = ResManager.GetStrOrId("IDS_LIS_SET_FILE_LABXPERT_SEND");
            this.lblWorksheetDir.Text = ResManager.GetStrOrId("IDS_LIS_SET_FILE_LABXPERT_RECEIVE");
            this.lblRemoteDirTip.Text = ResManager.GetStrOrId("IDS_LIS_SET_FILE_NOTE_GUEST_PSW");
            this.lblSendInterrupt.Text = ResManager.GetStrOrId("IDS_SET_LIS_SENDING_INTERVAL_TIME");
            // Wrapped in parentheses like lblSecond, giving a label such as "(seconds)" next to
            // the spinner.
            this.lblSendInterruptUnit.Text = "(" + ResManager.GetStrOrId("IDS_COMMON_SECOND") + ")";
            this.cbxReCommAfterCRPCorrect.Text = ResManager.GetStrOrId("IDS_RECOMM_AFTER_CRP_CORRECT");

            this.cbxReceivingSampleResultFromLIS.Text =
                ResManager.GetStrOrId("IDS_RECEIVING_SAMPLERESULT_FROM_LIS");
            this.lblCommOccasion.Text = ResManager.GetStrOrId("IDS_AUTOCOMM_OCCASION");

            this.gboxLisOrder.Text = ResManager.GetStrOrId("IDS_LIS_SIGN_SET");
            this.chkUseTubePosForOrder.Text = ResManager.GetStrOrId("IDS_FILL_RACK_POSITION");
            this.chkQueryInvalidSample.Text = ResManager.GetStrOrId("IDS_QUERY_INVALID_SAMPLE");
            this.lblLisOrderSerialNoDefinition.Text = ResManager.GetStrOrId("IDS_SERIALNO_GEN_RULE");
            this.lblLisOrderStartRackID.Text = ResManager.GetStrOrId("IDS_START_RACK_NO");

        }

        /// <summary>
        /// Replaces the occasion choices with the list UIHelper builds for the given stored
        /// occasion. SetCommAdvanceConfig can select a stored occasion string only after this list
        /// has been filled.
        /// </summary>
        void LoadCmbCommOccasionItems(AutoCommOccasion autoCommOccasion)
        {
            List<string> lstAutoCommOccasion = UIHelper.GetAutoCommOptionsList(autoCommOccasion);
            this.cmbCommOccasion.Items.Clear();
            this.cmbCommOccasion.Items.AddRange(lstAutoCommOccasion.ToArray());
        }

        /// <summary>
        /// The order of these two items matters. SaveAutoComm and IsLisModelChanged read index 0 as
        /// AutoCommWithoutAudit and any other index as AutoCommAfterAudit, and RefreshComSetup
        /// selects index 1 only for AutoCommAfterAudit.
        /// </summary>
        void LoadCmbAutoCommTypeItems()
        {
            this.cmbAutoCommType.Items.Clear();
            this.cmbAutoCommType.Items.Add(ResManager.GetStrOrId("IDS_AUTO_COMM_WITHOUT_AUDIT"));
            this.cmbAutoCommType.Items.Add(ResManager.GetStrOrId("IDS_AUTO_COMM_AFTER_VALIDATION"));
        }

        /// <summary>
        /// 
        /// 拷贝文本框中的数据到数据源中，此操作主要处理文本框中的数据不为空，
        /// 但是数据源中的无法被修改的情况
        /// </summary>
        private void CheckEmptyToModifyBack()
        {
            // A NumericUpDown keeps its last accepted Value when the user clears the text. Copying
            // Value back into Text restores the display for the spinner that SaveLis checks for
            // emptiness in the current ACK state. For example, clearing numAck while Value is 3
            // brings its text back to "3".
            if (this.cbxAck.Checked
            && this.numAck.Text == string.Empty)
            {
                this.numAck.Text = this.numAck.Value.ToString();
            }

            if (!this.cbxAck.Checked
                        && this.numSendInterrupt.Text == string.Empty)
            {
                this.numSendInterrupt.Text = this.numSendInterrupt.Value.ToString();
            }
        }


        /// <summary>
        /// Returns false to keep the user on the panel. Invalid input always blocks leaving.
        /// Unchanged settings fall through to the base check, and changed settings depend on the
        /// user's Yes/No/Cancel answer.
        /// </summary>
        public override bool CanLeave()
        {
            bool validInput = false;
            CommSetupChangedData changed = CommSetupChangedData.None;
            DialogResult dlgRes = DialogResult.None;
            bool saveRes = false;
            bool hasError = false; //方便排查问题

            try
            {
                // Runs first, so that IsChanged never reads a QC-code cell that is empty;
                // GetQcCodes calls ToString on every cell value.
                validInput = ValidateInput();
                if (!validInput)
                {
                    return false;
                }

                // Either changed part triggers the same prompt, and Save writes both parts
                // regardless of which one changed.
                changed = IsChanged();
                if (changed != CommSetupChangedData.None)
                {
                    dlgRes = MRMessageBox.Show(this
                  , ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING")
                  , ResManager.GetString("IDS_SET_TIP_CAPTION_HINT")
                  , MessageBoxButtons.YesNoCancel);
                    switch (dlgRes)
                    {
                        case DialogResult.Yes:
                            // Yes allows leaving only if every save step succeeds. A failure sets
                            // hasError, which is the only case that writes the diagnostic line in
                            // the finally block.
                            saveRes = Save();
                            hasError = hasError || !saveRes;
                            return saveRes;
                        case DialogResult.No:
                            // No discards the edits. The next OnEnter reloads the controls from
                            // the services, so only the spinner texts need repairing here.
                            this.CheckEmptyToModifyBack();
                            return true;
                        // Cancel, or closing the box, keeps the panel open with the edits in
                        // place.
                        default:
                            return false;
                    }
                }

                // Nothing changed, but a cleared spinner text is still restored before the base
                // class decides.
                this.CheckEmptyToModifyBack();
                return base.CanLeave();
            }
            finally
            {
                // Runs on every return path, including the early return for invalid input, but
                // logs only when a save failed.
                if (hasError)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.CanLeave:fail, validateInputRes is {0}, changed is {1}, dlgres is {2}, saveRes is {3}, hasError is {4}."
                        , validInput, changed, dlgRes, saveRes, hasError);
                }
            }
        }

        /// <summary>
        /// Order matters: RefreshComSetup reloads lisModel and the controls, and
        /// SetCommAdvanceConfig then sets the receivingSampleResultFromLIS flag that ValidateInput
        /// and SaveLis use for the result port.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            RefreshComSetup();
            SetCommAdvanceConfigVisiablity();
            SetCommAdvanceConfig();
        }

        /// <summary>
        /// Hidden controls keep their Checked and Text values. Channel, GetProductAndVersion and
        /// SaveLis still read them, so the values RefreshComSetup puts into them still decide what
        /// is saved.
        /// </summary>
        protected void DoHideItems()
        {
            this.grpFileShare.Visible = false;
            this.rdoFileShare.Visible = false;

            this.rbtn6800.Visible = false;
            this.rbtn6000.Visible = false;

            this.cmb6800Version.Visible = false;
            this.cmb6000Version.Visible = false;

            this.chkCRP.Visible = false;

            this.cboxCalAge.Visible = false;

            this.gboxLisOrder.Visible = false;
            this.grpNetConnect.Visible = false;
            this.rdoNetConnect.Visible = false;
            this.groupBoxVer.Visible = false;
            this.rbtnLabXpert.Visible = false;
            this.cboxLisTwoWay.Visible = false;
        }

        /// <summary>
        /// Converts between the LabXpertServices and CommonTypes enums and returns the catalog's
        /// display string. IsGraphChanged and RefreshComSetup compare and select list items by this
        /// text, so it has to match an entry from GetGraphStrings.
        /// </summary>
        static string GraphToString(CommunicationGraphData graph)
        {
            var s = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
            return s.CommunicationGraphDataToString((Quavito.Hematology.CommonTypes.CommunicationGraphData)graph);
           
        }

        /// <summary>
        /// The reverse of GraphToString. The print-bitmap flag goes to the catalog along with the
        /// text, so the same list item can map to a different stored graph value when cbxPrint is
        /// ticked.
        /// </summary>
        static CommunicationGraphData StringToGraph(bool isPrint, string str)
        {
            var s = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
            return (Quavito.Hematology.LabXpertServices.CommunicationGraphData)s.StringToCommunicationGraph(str, isPrint);
        }

        /// <summary>
        /// Every graph display string. LoadCtrlsText uses it before a protocol is known.
        /// </summary>
        static List<string> GetGraphStrings()
        {
            var s = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
            return s.GetCommunicationGraphDataStrings();
            
        }

        /// <summary>
        /// Only the display strings for the given graph values, as used by
        /// CorrectGraphTransmitSelection for the selected protocol.
        /// </summary>
        static List<string> GetGraphStrings(IList<Quavito.Hematology.CommonTypes.CommunicationGraphData> graphs)
        {
            var s = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
            return s.GetCommunicationGraphDataStrings(graphs);
            
        }
        /// <summary>
        /// Finds the dictionary entry whose localized protocol name, product and version all match
        /// and returns its Name, which SaveLis stores as ProtocolVersion and RefreshComSetup uses
        /// to find the entry again. Any miss, including a null dictionary, returns an empty string
        /// and logs the inputs.
        /// </summary>
        static string GetProtocolItem(string protocol, string ver, string product)
        {
            IEnumerable<LisProtocolDescription> dict = null;
            LisProtocolDescription item = null;
            bool isSuccess = false;

            try
            {
                dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;

                if (dict == null)
                {
                    return string.Empty;
                }

                // Protocols are matched by their display text, because cmbProtocol holds
                // ResManager strings rather than resource ids. The first matching entry wins.
                item = dict.FirstOrDefault(i => ResManager.GetStrOrId(i.TypeIds) == protocol
                                && i.Product == product
                                && i.Version == ver);
                if (item == null)
                {
                    return string.Empty;
                }
                else
                {
                    isSuccess = true;
                    return item.Name;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.GetProtocolItem:fail, protocolType is {0}, product is {1}, ver is {2}, dict is {3}, item is {4}, isSuccess is {5}."
                        , protocol, product, ver, dict, item, isSuccess);
                }
            }
        }

        /// <summary>
        /// Uses the first entry with the given protocol display name, whatever its product or
        /// version. An unknown protocol gives an empty array, which leaves the graph lists with no
        /// items and a null selection.
        /// </summary>
        static Quavito.Hematology.CommonTypes.CommunicationGraphData[] GetSupportedGraphs(string protocol)
        {
            IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            LisProtocolDescription item = dict == null ? null : dict.FirstOrDefault(i => ResManager.GetStrOrId(i.TypeIds) == protocol);
            if (item == null)
            {
                return new Quavito.Hematology.CommonTypes.CommunicationGraphData[] { };
            }
            return item.SupportedGraphs;
        }

        /// <summary>
        /// Tells whether the protocol allows the file-share channel. An unknown protocol or a null
        /// dictionary gives false, and CorrectChannelSelection then forces the network radio
        /// button.
        /// </summary>
        static bool GetSupportedChannels(string protocol)
        {
            IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            LisProtocolDescription item = dict == null ? null : dict.FirstOrDefault(i => ResManager.GetStrOrId(i.TypeIds) == protocol);
            return item == null ? false : item.SupportFileChannel;
        }

        /// <summary>
        /// Every entry for the protocol across all products and versions. A null dictionary gives
        /// an empty array, so later steps see no products.
        /// </summary>
        static IList<LisProtocolDescription> GetProtocolDescriptions(string protocol)
        {
            IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            if (dict == null)
            {
                return new LisProtocolDescription[] { };
            }

            return dict.Where(d => ResManager.GetStrOrId(d.TypeIds) == protocol).ToArray();
        }

        /// <summary>
        /// The distinct products across the whole dictionary. CorrectProductAndVersionsSelection
        /// enables or disables each product's radio button against this list.
        /// </summary>
        static IList<string> GetAllProducts()
        {
            IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            if (dict == null)
            {
                return new string[] { };
            }
            return dict.Select(d => d.Product).Distinct().ToArray();
        }

        /// <summary>
        /// Like GetSupportedChannels, but for the send-interval option. An unknown protocol gives
        /// false.
        /// </summary>
        static bool SupportSendInterrupt(string protocol)
        {
            IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            LisProtocolDescription item = dict == null ? null : dict.FirstOrDefault(i => ResManager.GetStrOrId(i.TypeIds) == protocol);
            return item == null ? false : item.SupportSendInterrupt;
        }

        /// <summary>
        /// LIS order inputs are editable only for network + two-way + HL7. "Query invalid" also
        /// needs tube-position ordering. With no protocol selected the inputs are disabled.
        /// </summary>
        void RefreshLisOrderInputState()
        {
            CommunicationCatalogs catalogs = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;

            CommunicationChannel channel = this.Channel;
            // Channel is converted to the CommonTypes enum so the catalog can decide whether it is
            // a network channel; both TCP modes are network channels, while Files is not.
            bool isNet = catalogs.IsNetwork((Quavito.Hematology.CommonTypes.CommunicationChannel)channel);
            bool isLisTwoWay = this.IsLisTwoWay;
            bool isHl7 = IsHl7Protocol(this.cmbProtocol.Text);

            bool enableInput = isNet && isLisTwoWay && isHl7;

            this.chkUseTubePosForOrder.Enabled = enableInput;
            this.tbLisOrderStartRackID.Enabled = enableInput;
            // For example, network with two-way HL7 and tube-position ordering unticked leaves the
            // rack ID editable but the invalid-sample query disabled.
            this.chkQueryInvalidSample.Enabled = enableInput && this.chkUseTubePosForOrder.Checked;
        }

        /// <summary>
        /// Enables the send interval only for a network channel whose protocol supports it, and
        /// disables it when HL7 uses ACK.
        /// </summary>
        void RefreshSendInterruptInputState()
        {
            CommunicationCatalogs catalogs = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;

            CommunicationChannel channel = this.Channel;
            bool isNet = catalogs.IsNetwork((Quavito.Hematology.CommonTypes.CommunicationChannel)channel);
            bool isNeedack = this.NeedAck;
            string protocol = this.cmbProtocol.Text;
            bool isHl7 = IsHl7Protocol(protocol);

            bool enableAck = isHl7 && isNeedack;

            // For example, a TCP client on HL7 with ACK ticked gives isNet true and enableAck
            // true, so the spinner is disabled. Unticking ACK enables it if HL7 supports a send
            // interval.
            this.numSendInterrupt.Enabled = isNet
                && SupportSendInterrupt(protocol)
                && !enableAck;
        }

        /// <summary>
        /// 修正传输选项
        /// </summary>
        private void CorrectGraphTransmitSelection(ComboBox cmb, List<string> graphs)
        {
            // Read before Clear, because clearing the items also clears the selection.
            string old = this.ItemToString(cmb.SelectedItem);

            cmb.Items.Clear();
            cmb.Items.AddRange(graphs.Cast<object>().ToArray());

            // A previous choice that the new protocol still supports is kept. For example, if the
            // choice was a bitmap option and the new list still contains it, it stays selected;
            // otherwise the first entry is selected, or nothing when the list is empty.
            bool isSelected = graphs.Contains(old);
            if (isSelected)
            {
                cmb.SelectedItem = old;
            }
            else
            {
                cmb.SelectedItem = graphs.FirstOrDefault();
            }
        }

        private void CorrectGraphTransmitSelection()
        {
            string protocol = this.cmbProtocol.Text;
            // Uses the protocol's first dictionary entry, so all three graph lists get the same
            // supported set.
            var graphs = GetSupportedGraphs(protocol);
            List<string> gStrs = GetGraphStrings(graphs);

            CorrectGraphTransmitSelection(this.cmbHistGraph, gStrs);
            CorrectGraphTransmitSelection(this.cmbScatterGraph, gStrs);
            CorrectGraphTransmitSelection(this.cmbChromatoGraph, gStrs);
        }

        /// <summary>
        /// 修正传输通道
        /// </summary>
        private void CorrectChannelSelection()
        {
            string protocol = this.cmbProtocol.Text;
            bool isFileSupported = GetSupportedChannels(protocol);
            // Disabling the file radio button is not enough on its own when it is already checked,
            // so the network radio button is checked as well. That raises
            // OnRdoNetSetCheckedChanged, which updates the ACK and order controls.
            this.rdoFileShare.Enabled = isFileSupported;
            if (!isFileSupported)
            {
                this.rdoNetConnect.Checked = true;
            }
        }

        /// <summary>
        /// Makes the product radio buttons and version lists agree with the protocol. The current
        /// product is kept if the protocol offers it, otherwise the first offered product is used.
        /// Its version list is reduced to the single highest version, and products the protocol
        /// lacks are disabled.
        /// </summary>
        private void CorrectProductAndVersionsSelection()
        {
            string protocol = this.cmbProtocol.Text;

            IList<LisProtocolDescription> dict = GetProtocolDescriptions(protocol);
            // Distinct products in dictionary order. Their first entry becomes the fallback
            // product.
            string[] products = dict.Select(d => d.Product).Distinct().ToArray();

            string oldProduct = string.Empty;
            string oldVer = string.Empty;
            bool oldWithCrp = false;
            // The product and version currently chosen. Only oldProduct is used below; the version
            // is read again for the product that will be chosen next.
            GetProductAndVersion(out oldProduct, out oldVer, out oldWithCrp);
            bool isOldProductCompatible = products.Contains(oldProduct);
            string nextProduct = !isOldProductCompatible ? products.FirstOrDefault() : oldProduct;

            // Max compares version strings with the default string comparer, so for "1.0" and
            // "1.2" the list holds just "1.2". With no products, nextProduct is null and Max of an
            // empty sequence of strings yields null, so the list holds null.
            string[] nextVers =
                new string[] { dict.Where(d => d.Product == nextProduct).Select(d => d.Version).Max() };
            string oldVersionSpecifiedByNewProduct =
                this.GetVersionSpecifiedByProduct(nextProduct);
            // The version already shown in the chosen product's list survives only if it equals
            // that single highest version.
            bool isOldVersionCompatible = nextVers.Contains(oldVersionSpecifiedByNewProduct);
            string nextVer = !isOldVersionCompatible ? nextVers.FirstOrDefault() : oldVersionSpecifiedByNewProduct;

            MRRadioButton correctPR = GetRadioButtonSpecifiedProduct(nextProduct);
            ComboBox correctCmb = GetVersionComboboxSpecifiedByProduct(nextProduct);

            #region 处理禁用
            // Disables every radio button whose product the protocol lacks, so the user cannot
            // pick a product the selected protocol has no entry for.
            IList<string> allPras = GetAllProducts();
            foreach (string p in allPras)
            {
                MRRadioButton rb = GetRadioButtonSpecifiedProduct(p);
                bool isSupport = products.Contains(p);
                if (rb != null)
                {
                    rb.Enabled = isSupport;
                }
            }
            #endregion

            // The version items are filled before the radio button is checked, because checking it
            // raises OnProduct_CheckedChanged and enables this list; the selection is made only
            // after both steps.
            if (correctCmb != null)
            {
                correctCmb.Items.Clear();
                correctCmb.Items.AddRange(nextVers);
            }
            if (correctPR != null)
            {
                correctPR.Checked = true;
            }
            if (correctCmb != null)
            {
                correctCmb.SelectedItem = nextVer;
            }
        }

        /// <summary>
        /// Returns the text of the product's version list, or an empty string for a product that
        /// has no list.
        /// </summary>
        string GetVersionSpecifiedByProduct(string product)
        {
            ComboBox cb = this.GetVersionComboboxSpecifiedByProduct(product);
            if (cb != null)
            {
                return cb.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps a product string to its version list. Any other string, including empty or null,
        /// gives null, and callers skip the list in that case.
        /// </summary>
        ComboBox GetVersionComboboxSpecifiedByProduct(string product)
        {
            switch (product)
            {
                case ProductLabXpert:
                    return this.cmbLabXpertVersion;
                case ProductBC6800:
                    return this.cmb6800Version;
                case ProductBC6000:
                    return this.cmb6000Version;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a product string to its radio button. Unknown products give null, and callers skip
        /// them.
        /// </summary>
        MRRadioButton GetRadioButtonSpecifiedProduct(string product)
        {
            switch (product)
            {
                case ProductLabXpert:
                    return this.rbtnLabXpert;
                case ProductBC6800:
                    return this.rbtn6800;
                case ProductBC6000:
                    return this.rbtn6000;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="product">BC6800或者LabXpert或者BC6000</param>
        /// <param name="version">指定产品的版本</param>
        /// <param name="withCrp">是否支持CRP所用协议，目前仅限BC6800</param>
        void GetProductAndVersion(out string product, out string version, out bool withCrp)
        {
            product = string.Empty;
            version = string.Empty;
            withCrp = false;
            // The first checked radio button wins, in the order vetXpert, BC-6800, BC-6000. If
            // none is checked, all three outputs stay empty or false, and GetProtocolItem then
            // finds no entry.
            if (this.rbtnLabXpert.Checked)
            {
                product = ProductLabXpert;
                version = this.cmbLabXpertVersion.Text;
                return;
            }

            if (this.rbtn6800.Checked)
            {
                product = ProductBC6800;
                version = this.cmb6800Version.Text;
                withCrp = this.chkCRP.Checked;
                return;
            }

            if (this.rbtn6000.Checked)
            {
                product = ProductBC6000;
                version = this.cmb6000Version.Text;
                return;
            }
        }

        /// <summary>
        /// Runs once, when the control is first loaded. OnEnter can run many times afterwards and
        /// relies on the protocol list filled here.
        /// </summary>
        private void ComSetupPanel_Load(object sender, EventArgs e)
        {
            this.protocolDictionary = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
            this.InitProtocolSelectionItems(this.protocolDictionary);
            // These handlers are attached only after the lists are filled, so filling cmbProtocol
            // does not run the product correction against a half-built dictionary. From here on,
            // each protocol change made by RefreshComSetup also runs
            // OnProtocolSelectedIndexChanged.
            this.cmbProtocol.SelectedIndexChanged += this.OnProtocolSelectedIndexChanged;
            this.cbxAck.CheckedChanged += this.OnAckCheckedChanged;
        }

        private void InitProtocolSelectionItems(IEnumerable<LisProtocolDescription> dict)
        {
            if (dict == null)
            {
                throw new ArgumentNullException("dict");
            }

            // The same resource id appears once per product and version, so duplicates are removed
            // before the ids are turned into display names.
            IEnumerable<string> protocols = dict.Select(i => i.TypeIds).Distinct();


            IEnumerable<string> labxpertVers =
                dict.Where(p => p.Product == ProductLabXpert).Select(i => i.Version).Distinct();

            this.cmbProtocol.Items.Clear();
            // The list shows localized names. Every later lookup (IsHl7Protocol, GetProtocolItem,
            // the support queries) translates dictionary ids the same way before comparing them.
            this.cmbProtocol.Items.AddRange(protocols.Select(ids => ResManager.GetStrOrId(ids)).ToArray());
            this.cmbLabXpertVersion.Items.Clear();
            // 仅添加vetXpert的最高版本
            this.cmbLabXpertVersion.Items.Add(labxpertVers.Max());

            if (this.cmbLabXpertVersion.Items.Count > 0)
            {
                this.cmbLabXpertVersion.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The ACK timeout is editable only while ACK is ticked, and the send interval depends on
        /// ACK too, so both are refreshed.
        /// </summary>
        void OnAckCheckedChanged(object sender, EventArgs e)
        {
            this.numAck.Enabled = this.cbxAck.Checked;
            this.RefreshSendInterruptInputState();
        }

        void OnProtocolSelectedIndexChanged(object sender, EventArgs e)
        {
            bool isHl7 = this.IsHl7Protocol(this.cmbProtocol.SelectedItem.ToString());
            CommunicationCatalogs catalogs = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;

            // Ack同步通信
            this.cbxAck.Enabled = catalogs.IsAckEnabled(this.rdoNetConnect.Checked, isHl7);
            // The timeout follows both the ACK checkbox's enabled state and its checked state. A
            // disabled but still ticked ACK leaves the timeout disabled.
            this.numAck.Enabled = this.cbxAck.Enabled && this.cbxAck.Checked;

            // BC-6800 versions in dictionary order, from the dictionary cached at Load.
            IList<string> vers = protocolDictionary
                .Where(p => p.Product == ProductBC6800)
                .Select(i => i.Version).Distinct().ToList();

            // For a non-HL7 protocol the first distinct BC-6800 version is dropped. For example,
            // versions [A, B, C] become [B, C], and B is then selected.
            if (!isHl7 && vers.Count > 0)
            {
                vers.RemoveAt(0);
            }
            this.cmb6800Version.Items.Clear();
            this.cmb6800Version.Items.AddRange(vers.ToArray());
            if (this.cmb6800Version.Items.Count > 0)
            {
                this.cmb6800Version.SelectedIndex = 0;
            }

            // The channel is corrected before the product, so the product correction runs with the
            // channel radio buttons already valid for the new protocol.
            this.CorrectChannelSelection();

            this.CorrectProductAndVersionsSelection();
        }

        /// <summary>
        /// Compares against the localized HL7 display name, so it works on text from cmbProtocol
        /// and not on resource ids.
        /// </summary>
        bool IsHl7Protocol(string name)
        {
            return name == ResManager.GetStrOrId("IDS_SET_PROTOCOL_HL7");
        }

        /// <summary>
        /// Checks the input again and copies it into lisModel, then persists it with EditLis,
        /// followed by the sample and QC auto-communication settings. The &amp;&amp; chain
        /// short-circuits: if EditLis fails, neither auto-communication setting is saved.
        /// Assignments made before an early return stay on the in-memory lisModel until
        /// RefreshComSetup reloads it.
        /// </summary>
        bool SaveLis()
        {
            string ip = string.Empty;
            bool isIPValid = false;
            int portNum = int.MinValue;
            int resultPort = int.MinValue;
            bool editLisRes = false;
            bool isSuccess = false;

            try
            {

                // The same empty-spinner rules that CheckEmptyToModifyBack repairs. Here they
                // block the save and show a hint on the spinner instead.
                if (this.cbxAck.Checked && this.numAck.Text == string.Empty)
                {
                    this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.numAck, 3000);
                    return false;
                }
                if (!this.cbxAck.Checked
                    && this.numSendInterrupt.Text == string.Empty)
                {
                    this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.numSendInterrupt, 3000);
                    return false;
                }

                // Mirrors Channel: network with the server box ticked is TcpServer, network
                // without it is TcpClient, and anything else is Files.
                if (this.rdoNetConnect.Checked)
                {
                    //连接
                    if (this.cbxComTcpType.Checked)
                    {
                        lisModel.CommunicationInfo.ChannelType = Quavito.Hematology.CommonTypes.CommunicationChannel.TcpServer;
                    }
                    else
                    {
                        lisModel.CommunicationInfo.ChannelType = Quavito.Hematology.CommonTypes.CommunicationChannel.TcpClient;
                        // Only the TCP client needs an address. In server mode the IP control is
                        // disabled and IPAddress keeps its stored value.
                        ip = this.ipAddrCtrl.Text;
                        isIPValid = CommunictionHelper.ValidateIpAddress(ip);
                        if (!isIPValid)
                        {
                            this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.ipAddrCtrl, 3000);
                            return false;
                        }

                        lisModel.CommunicationInfo.IPAddress = ip;
                    }
                    // int.MinValue is the value this code treats as an unusable port text; both
                    // port checks rely on it.
                    portNum = CommunictionHelper.ValidateNetPort(this.txtPort.Text);

                    if (portNum == int.MinValue)
                    {
                        this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.txtPort, 3000);
                        return false;
                    }
                    // The flag comes from the stored transmit state set in SetCommAdvanceConfig,
                    // not from the checkbox. When it is false, ResultPort keeps its stored value
                    // and is not compared with Port.
                    if (this.receivingSampleResultFromLIS)
                    {
                        resultPort = CommunictionHelper.ValidateNetPort(this.txtResultPort.Text);
                        if (resultPort == int.MinValue)
                        {
                            this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.txtResultPort, 3000);
                            return false;
                        }

                        // For example, a port of 5000 with a result port of 5000 is rejected. The
                        // hint is attached to the main port box.
                        if (portNum == resultPort)
                        {
                            this.toolTip.Show(ResManager.GetStrOrId("IDS_COMM_SET_PORT_CANNOT_SAME"), this.txtPort, 3000);
                            return false;
                        }
                        lisModel.CommunicationInfo.ResultPort = resultPort;
                    }
                    lisModel.CommunicationInfo.Port = portNum;

                    // ACK settings are written only for HL7 over the network. For other protocols
                    // NeeAck and AckTimeout keep their stored values, and IsAckTimeOutChanged
                    // ignores them as well.
                    if (IsHl7Protocol(this.cmbProtocol.Text))
                    {
                        lisModel.CommunicationInfo.NeeAck = this.cbxAck.Checked;
                        // The spinner holds seconds and the model stores milliseconds, e.g. 3
                        // becomes 3000.
                        lisModel.CommunicationInfo.AckTimeout = Convert.ToInt32(this.numAck.Value) * 1000;
                    }
                }
                else
                {
                    //文件连接
                    lisModel.CommunicationInfo.ChannelType = Quavito.Hematology.CommonTypes.CommunicationChannel.Files;
                    lisModel.CommunicationInfo.ResultDirectory = this.txtResultDir.Text.Trim();
                    lisModel.CommunicationInfo.WorksheetDirectory = this.txtWorksheetDir.Text.Trim();
                }

                // Written for every channel, including file sharing, even though the spinner is
                // disabled outside network channels.
                lisModel.CommunicationInfo.SendInterrupt = this.SendInterrupt;

                lisModel.CommunicationInfo.EnableLisOrder = this.chkUseTubePosForOrder.Checked;
                lisModel.CommunicationInfo.QueryInvalid = this.chkQueryInvalidSample.Checked;
                // Only the RackTubeSum part of the order serial-number specification has a start
                // rack. If the specification has no such part, the start-rack text is not saved
                // anywhere.
                LisOrderSerialNoPartSpecification orderRackSpec =
                    lisModel.CommunicationInfo.OrderSerialNoSpecification.FirstOrDefault(
                        p => p.Type == LisOrderSerialNoPartSpecificationType.RackTubeSum);
                if (orderRackSpec != null)
                {
                    // The start rack ID falls back to 1 when the text is not an integer. It is
                    // written only if the specification has a RackTubeSum part.
                    orderRackSpec.StartRackID = ToInt(this.tbLisOrderStartRackID.Text, 1);
                }
                string product;
                string ver;
                bool withCrp;
                // These outputs select the dictionary entry whose Name becomes ProtocolVersion. If
                // there is no match, an empty ProtocolVersion is stored.
                this.GetProductAndVersion(out product, out ver, out withCrp);
                lisModel.CommunicationInfo.ProtocolVersion =
                    GetProtocolItem(this.cmbProtocol.Text, ver, product);
                lisModel.CommunicationInfo.IsPrintbitimgTrans = this.cbxPrint.Checked;
                // The print flag is passed along, so the stored graph value depends on both the
                // selected item and cbxPrint. An empty selection passes an empty string to the
                // catalog.
                lisModel.CommunicationInfo.HistGraph
                    = (Quavito.Hematology.CommonTypes.CommunicationGraphData)StringToGraph(this.cbxPrint.Checked, ItemToString(this.cmbHistGraph.SelectedItem));
                lisModel.CommunicationInfo.ScatterGraph
                    = (Quavito.Hematology.CommonTypes.CommunicationGraphData)StringToGraph(this.cbxPrint.Checked, ItemToString(this.cmbScatterGraph.SelectedItem));
                // The chromatogram setting is saved only when an A1C instrument is connected, the
                // same condition that makes its list visible in RefreshComSetup.
                if (UIHelper.IsConnectA1CInstrument())
                {
                    lisModel.CommunicationInfo.ChromatoGraph
                        = (Quavito.Hematology.CommonTypes.CommunicationGraphData)StringToGraph(this.cbxPrint.Checked, ItemToString(this.cmbChromatoGraph.SelectedItem));
                }

                // GetQcCodes reads every grid row. ValidateInput has already rejected rows that
                // are empty or only whitespace.
                lisModel.CommunicationInfo.QualityCodes = GetQcCodes().ToList();

                lisModel.CommunicationInfo.LisIsTwoWay = this.cboxLisTwoWay.Checked;
                // CalAge is written only for two-way LIS. Otherwise it keeps its stored value, and
                // IsLisModelChanged uses that stored value for the same reason.
                if (this.cboxLisTwoWay.Checked)
                {
                    lisModel.CommunicationInfo.CalAge = this.cboxCalAge.Checked;

                }

                lisModel.CommunicationInfo.LJAsSample = this.cboxLJ.Checked;
                lisModel.CommunicationInfo.ReviewedPostfix = this.txtReviewedPostfix.Text.Trim();
                lisModel.CommunicationInfo.WithCrp = withCrp;



                // The auto-communication settings go through separate service calls after EditLis.
                // Each one reports success without saving when the user lacks SetAutoComm.
                editLisRes = ClientServiceOP.Instance.LisManagerService.EditLis(lisModel)
                    && this.SaveAutoComm()
                    && this.SaveAutoCommQC();
                if (!editLisRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.SaveLis:fail, ip is {0}, isIPValid is {1}, portNum is {2}, editLisRes is {3}, isSuccess is {4}."
                        , ip, isIPValid, portNum, editLisRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns defaultValue for any text int.TryParse rejects, e.g. "" or "12a" give the
        /// default and "7" gives 7.
        /// </summary>
        int ToInt(string text, int defaultValue)
        {
            int res = 0;
            if (!int.TryParse(text, out res))
            {
                return defaultValue;
            }
            return res;
        }

        /// <summary>
        /// Without SetsServerDirectTransmitState permission, this saves nothing and reports success, so Save
        /// still succeeds.
        /// </summary>
        bool SaveDirectTransmit()
        {
            bool allowSetsDirectTransmitState = false;
            TransmitInfo info = default(TransmitInfo);
            bool saveRes = false;
            bool isSuccess = false;

            try
            {
                // Checked before reading the current state, so a user without the permission
                // triggers no server query.
                allowSetsDirectTransmitState = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetsServerDirectTransmitState);
                if (!allowSetsDirectTransmitState)
                {
                    isSuccess = true;
                    return true;
                }

                // Starts from the stored state, so the fields left unset below keep their stored
                // values.
                info = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryDirectTransmitState();
                info.DirectTransmit = this.chkDirectTransmit.Checked;
                // Edit and invalid-sample communication and the occasion are written only while
                // direct transmit is on. Turning it off keeps their previous stored values, which
                // IsDirectTransmitChanged also ignores in that case.
                if (info.DirectTransmit)
                {
                    info.CommAfterEdit = this.chxCommAfterEdit.Checked;
                    info.CommInvalid = this.chxInvalid.Checked;
                    info.AutoCommOccasion = (Quavito.Hematology.CommonTypes.AutoCommOccasion)UIHelper.GetAutoCommOccasion(this.ItemToString(this.cmbCommOccasion.SelectedItem));
                }

                // These two are written whatever the direct-transmit state.
                info.ReCommAfterCRPCorrect = this.cbxReCommAfterCRPCorrect.Checked;
                info.ReceivingSampleResultFromLIS = this.cbxReceivingSampleResultFromLIS.Checked;

                saveRes = ServerConfigDataManager.Instance.ServerConfigViewModel.SetsDirectTransmitState(info);
                if (!saveRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.SaveDirectTransmit:fail, allowSetsDirectTransmitState is {0}, TransmitInfo is {1}, saveRes is {2}, isSuccess is {3}."
                        , allowSetsDirectTransmitState, info, saveRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Without SetAutoComm permission, this saves nothing and reports success. An unchecked box
        /// saves NotAutoComm.
        /// </summary>
        bool SaveAutoComm()
        {
            bool allowSetAutoComm = false;
            bool saveRes = false;
            bool isSuccess = false;
            AutoCommType isAutoComm = AutoCommType.AutoCommClosed;

            try
            {
                allowSetAutoComm = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetAutoComm);
                if (!allowSetAutoComm)
                {
                    isSuccess = true;
                    return true;
                }

                if (this.cbxCommAfterAudit.Checked)
                {
                    // Same mapping as IsLisModelChanged: index 0 of cmbAutoCommType gives
                    // AutoCommWithoutAudit, any other index gives AutoCommAfterAudit.
                    isAutoComm = this.cmbAutoCommType.SelectedIndex == 0 ? AutoCommType.AutoCommWithoutAudit : AutoCommType.AutoCommAfterAudit;
                }
                saveRes = ClientServiceOP.Instance.ServerConfigService.SetSampleAutoCommType(isAutoComm);

                if (!saveRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.SaveAutoComm:fail, allowSetAutoComm is {0}, isAutoComm is {1}, saveRes is {2}, isSuccess is {3}."
                        , allowSetAutoComm, isAutoComm, saveRes, isSuccess);
                }
            }
        }
        /// <summary>
        /// Saves the QC auto-communication flag. Like SaveAutoComm it checks the SetAutoComm
        /// permission, and without it saves nothing and reports success.
        /// </summary>
        bool SaveAutoCommQC()
        {
            bool allowSetAutoComm = false;
            bool isAutoComm = false;
            bool saveRes = false;
            bool isSuccess = false;

            try
            {
                allowSetAutoComm = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetAutoComm);
                if (!allowSetAutoComm)
                {
                    isSuccess = true;
                    return true;
                }

                isAutoComm = this.chkAutoComQC.Checked;
                saveRes = ClientServiceOP.Instance.ServerConfigService.SetIsAutoCommQC(isAutoComm);

                if (!saveRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.SaveAutoCommQC:fail, allowSetAutoComm is {0}, isAutoComm is {1}, saveRes is {2}, isSuccess is {3}."
                        , allowSetAutoComm, isAutoComm, saveRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Saves the LIS part first and the direct-transmit part only if that succeeded. Nothing is
        /// rolled back, so a failure in SaveDirectTransmit leaves the LIS settings already stored.
        /// </summary>
        bool Save()
        {
            bool saveLisRes = false;
            bool saveDirectTransmitRes = false;
            bool isSuccess = false;

            try
            {
                saveLisRes = this.SaveLis();
                if (!saveLisRes)
                {
                    return false;
                }

                saveDirectTransmitRes = this.SaveDirectTransmit();
                if (!saveDirectTransmitRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ComSetupPanel.Save:fail, saveLisRes is {0}, saveDirectTransmitRes is {1}, isSuccess is {2}."
                        , saveLisRes, saveDirectTransmitRes, isSuccess);
                }
            }
        }



        /// <summary>
        /// Checks the inputs without saving. The network branch validates the address and ports,
        /// and the file branch validates both directories. QC codes and the start rack are checked
        /// for either channel. Port errors set validInput and let the later checks run, but other
        /// failures return immediately.
        /// </summary>
        bool ValidateInput()
        {
            bool validInput = true;

            if (this.rdoNetConnect.Checked)
            {
                // The address is needed only for the TCP client, matching SaveLis.
                if (!this.cbxComTcpType.Checked)
                {
                    if (!CommunictionHelper.ValidateIpAddress(this.ipAddrCtrl.Text))
                    {
                        this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.ipAddrCtrl, 3000);

                        validInput = false;
                        return validInput;
                    }
                }
                // Validated and checked against the server's occupied TCP ports before the
                // invalid-port result is tested. An invalid port is int.MinValue, and the error
                // branch handles it first.
                int portNum = CommunictionHelper.ValidateNetPort(this.txtPort.Text);
                List<int> occupiedPorts = CommunictionHelper.GetServerOccupiedTCPPort();
                bool isOccupied = occupiedPorts.Contains(portNum);
                // A port already used by this LIS link counts as occupied by itself. For example,
                // with a stored port of 5000 and 5000 in the occupied list, 5000 is accepted,
                // while another occupied port such as 6000 is rejected.
                bool sameAsOld = portNum == this.lisModel.CommunicationInfo.Port;
                if (portNum == int.MinValue)
                {
                    this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.txtPort, 3000);

                    validInput = false;
                }
                else if (isOccupied)
                {
                    if (!sameAsOld)
                    {
                        this.toolTip.Show(ResManager.GetStrOrId("IDS_PORT_EXISTED"), this.txtPort, 3000);
                        validInput = false;
                    }
                }

                // The result port is checked only when the stored transmit state receives sample
                // results from LIS, the same flag SaveLis uses.
                if (this.receivingSampleResultFromLIS)
                {
                    int resultPort = CommunictionHelper.ValidateNetPort(this.txtResultPort.Text);
                    bool resultIsOccupied = occupiedPorts.Contains(resultPort);
                    bool resultSameAsOld = resultPort == this.lisModel.CommunicationInfo.ResultPort;
                    if (resultPort == int.MinValue)
                    {
                        this.toolTip.Show(ResManager.GetStrOrId("IDS_INVALID_INPUT"), this.txtResultPort, 3000);
                        validInput = false;
                    }
                    else if (resultIsOccupied)
                    {
                        if (!resultSameAsOld)
                        {
                            this.toolTip.Show(ResManager.GetStrOrId("IDS_PORT_EXISTED"), this.txtResultPort, 3000);
                            validInput = false;
                        }
                    }
                    // Returns at once, overriding any result from earlier checks. Two ports that
                    // are both invalid are also equal (int.MinValue) and end here too.
                    if (portNum == resultPort)
                    {
                        this.toolTip.Show(ResManager.GetStrOrId("IDS_COMM_SET_PORT_CANNOT_SAME"), this.txtPort, 3000);

                        return false;
                    }
                }
            }
            else
            {
                // The result directory is checked first, and the worksheet directory only if it
                // passes, so at most one hint is shown.
                if (!ValidateShareDirectory(this.txtResultDir) || !ValidateShareDirectory(this.txtWorksheetDir))
                {
                    return false;
                }
                // The two directories are compared ignoring case, so "Share" and "share" count as
                // the same folder and are rejected.
                if (String.Equals(this.txtResultDir.Text, this.txtWorksheetDir.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.txtWorksheetDir, ResManager.GetStrOrId("IDS_LIS_SET_FILE_NOTE_CHANGE_DIR")
                        , 3000);
                    return false;
                }
            }

            // EndEdit commits a cell still in edit mode; without it a code just typed would not
            // yet be in the cell value checked below.
            this.dgvQCcode.EndEdit();
            if (this.dgvQCcode.Rows.Count > 0)
            {
                for (int i = 0; i < this.dgvQCcode.Rows.Count; i++)
                {
                    // Any row that is null or only whitespace blocks leaving, and the cell is made
                    // current so the user lands on it.
                    if (this.dgvQCcode[0, i].Value == null || this.dgvQCcode[0, i].Value.ToString().Trim().Length == 0)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgvQCcode, 0, i, "IDS_INVALID_INPUT");
                        this.dgvQCcode.CurrentCell = this.dgvQCcode[0, i];
                        return false;
                    }
                }
            }

            // The start rack must parse as an integer even while its box is disabled. An empty
            // text, which RefreshComSetup writes when no RackTubeSum part exists, fails this
            // check.
            int startRackID = 0;
            string startRackIDText = this.tbLisOrderStartRackID.Text;
            if (!int.TryParse(startRackIDText, out startRackID))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.tbLisOrderStartRackID, "IDS_INVALID_INPUT");
                return false;
            }

            return validInput;
        }

        /// <summary>
        /// Rejects empty text, the reserved hematology share names (ignoring case), and paths the
        /// file-system helper rejects. Text starting with two backslashes is checked as a remote
        /// UNC path, anything else as a folder name.
        /// </summary>
        bool ValidateShareDirectory(MRTextBox tbx)
        {
            string txt = tbx.Text;
            if (string.IsNullOrEmpty(txt))
            {
                MRMsgTipsHelp.Instance.ShowTips(tbx, "IDS_INVALID_INPUT");
                return false;
            }

            List<string> shareNames = UIHelper.GetHemaShareDirectoryNames();
            if (shareNames.Any(p => p.ToLower() == txt.ToLower()))
            {
                MRMsgTipsHelp.Instance.ShowTips(tbx, "IDS_INVALID_INPUT");
                return false;
            }
            if (txt.StartsWith("\\\\"))
            {
                if (!FileSystemOperator.IsRemotePathValid(txt))
                {
                    MRMsgTipsHelp.Instance.ShowTips(tbx, "IDS_INVALID_INPUT");
                    return false;
                }
            }
            else
            {
                if (!FileSystemOperator.IsFolderNameValid(txt))
                {
                    MRMsgTipsHelp.Instance.ShowTips(tbx, "IDS_INVALID_INPUT");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when any stored LIS field, or the sample or QC auto-communication setting, differs
        /// from the controls. It performs the same channel-dependent comparisons that SaveLis
        /// writes. With no lisModel it always reports a change.
        /// </summary>
        bool IsLisModelChanged()
        {
            bool changed = false;

            AutoCommType isAutoComm = AutoCommType.AutoCommClosed;
            if (this.cbxCommAfterAudit.Checked)
            {
                isAutoComm = this.cmbAutoCommType.SelectedIndex == 0 ? AutoCommType.AutoCommWithoutAudit : AutoCommType.AutoCommAfterAudit;
            }

            // The auto-communication values are compared with the server's current settings, not
            // with lisModel.
            AutoCommType oldAutoComm = ClientServiceOP.Instance.ServerConfigService.QuerySampleAutoCommType();
            bool oldAutoCommQC = ClientServiceOP.Instance.ServerConfigService.QueryIsAutoCommQC();

            if (this.lisModel != null)
            {
                // 根据GUI的状态判定通道
                bool channelChanged = false;
                // Only the fields SaveLis would write for the selected channel are compared. For
                // example, in server mode an edited IP text is ignored.
                if (this.rdoNetConnect.Checked)
                {
                    if (this.cbxComTcpType.Checked)
                    {
                        channelChanged = lisModel.CommunicationInfo.ChannelType != Quavito.Hematology.CommonTypes.CommunicationChannel.TcpServer;
                    }
                    else
                    {
                        channelChanged = lisModel.CommunicationInfo.ChannelType != Quavito.Hematology.CommonTypes.CommunicationChannel.TcpClient;

                        if (!channelChanged)
                        {
                            // The IP address counts only for the TCP client, matching SaveLis.
                            channelChanged = channelChanged || lisModel.CommunicationInfo.IPAddress != this.ipAddrCtrl.Text;
                        }

                    }
                }
                else
                {
                    // The directory comparisons ignore case, as ValidateInput does.
                    channelChanged = channelChanged || lisModel.CommunicationInfo.ChannelType != Quavito.Hematology.CommonTypes.CommunicationChannel.Files;
                    channelChanged =
                        channelChanged ||
                        !String.Equals(lisModel.CommunicationInfo.ResultDirectory, this.txtResultDir.Text, StringComparison.CurrentCultureIgnoreCase);
                    channelChanged = channelChanged ||
                        !String.Equals(lisModel.CommunicationInfo.WorksheetDirectory, this.txtWorksheetDir.Text, StringComparison.CurrentCultureIgnoreCase);
                }

                // Both ports are compared even when the result port is hidden. An unparsable text
                // becomes int.MinValue and then differs from any stored port.
                int portNum = CommunictionHelper.ValidateNetPort(this.txtPort.Text);
                int resultPort = CommunictionHelper.ValidateNetPort(this.txtResultPort.Text);
                string product;
                string ver;
                bool withCrp;
                this.GetProductAndVersion(out product, out ver, out withCrp);
                // When two-way LIS is off, the stored CalAge is used, because SaveLis does not
                // write CalAge in that case and a hidden checkbox should not count as a change.
                bool calAge = this.cboxLisTwoWay.Checked ? this.cboxCalAge.Checked : lisModel.CommunicationInfo.CalAge;

                // Order of the checks does not matter for the result, but the || chain stops at
                // the first difference, so later service queries such as the graph catalog are
                // skipped once a change is found.
                if (channelChanged
                    || lisModel.CommunicationInfo.Port != portNum
                    || lisModel.CommunicationInfo.ResultPort != resultPort
                    || lisModel.CommunicationInfo.ProtocolVersion != GetProtocolItem(this.cmbProtocol.Text, ver, product)
                    || oldAutoComm != isAutoComm
                    || oldAutoCommQC != this.chkAutoComQC.Checked
                    || this.IsAckTimeOutChanged(this.cmbProtocol.Text)
                    || this.IsSendInterruptChanged()
                    || this.IsGraphChanged()
                    || CompareHelper.HasChange(this.GetQcCodes(), new List<string>(lisModel.CommunicationInfo.QualityCodes), true)
                    || lisModel.CommunicationInfo.LisIsTwoWay != this.cboxLisTwoWay.Checked
                    || lisModel.CommunicationInfo.CalAge != calAge
                    || lisModel.CommunicationInfo.LJAsSample != this.cboxLJ.Checked
                    || lisModel.CommunicationInfo.ReviewedPostfix != this.txtReviewedPostfix.Text.Trim()
                    || lisModel.CommunicationInfo.WithCrp != withCrp
                    || this.IsLisOrderChanged()
                    )
                {
                    changed = true;
                }
            }
            else
            {
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Only HL7 carries ACK settings. For any other protocol both fields are ignored, matching
        /// SaveLis.
        /// </summary>
        bool IsAckTimeOutChanged(string name)
        {
            bool changed = false;
            if (IsHl7Protocol(name))
            {
                if (lisModel.CommunicationInfo.AckTimeout != Convert.ToInt32(this.numAck.Value) * 1000
                    || lisModel.CommunicationInfo.NeeAck != cbxAck.Checked)
                {
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Works even without lisModel, treating missing stored values as unchecked boxes and an
        /// empty start rack.
        /// </summary>
        private bool IsLisOrderChanged()
        {
            CommunicationInfo info = this.lisModel == null ? null : this.lisModel.CommunicationInfo;
            bool enableLisOrderOld = info != null && info.EnableLisOrder;
            bool queryInvalidOld = info != null && info.QueryInvalid;
            LisOrderSerialNoPartSpecification orderRackSpec = info == null ? null :
                info.OrderSerialNoSpecification.FirstOrDefault(s => s.Type == LisOrderSerialNoPartSpecificationType.RackTubeSum);
            string startRackOld = orderRackSpec == null ? string.Empty : orderRackSpec.StartRackID.ToString();
            // The start rack is compared as text after trimming, so a stored 1 and a typed "01"
            // count as different even though both parse to 1.
            return enableLisOrderOld != this.chkUseTubePosForOrder.Checked
                || queryInvalidOld != this.chkQueryInvalidSample.Checked
                || startRackOld != this.tbLisOrderStartRackID.Text.Trim();
        }

        /// <summary>
        /// Uses the seconds-to-milliseconds conversion of SendInterrupt, so stored values that are
        /// not whole seconds always count as changed.
        /// </summary>
        bool IsSendInterruptChanged()
        {
            return lisModel.CommunicationInfo.SendInterrupt != this.SendInterrupt;
        }

        /// <summary>
        /// Null-safe ToString for list selections. An empty list gives an empty string.
        /// </summary>
        string ItemToString(object item)
        {
            if (item != null)
            {
                return item.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares display strings, converting the stored graph values with GraphToString. The
        /// chromatogram counts only when an A1C instrument is connected, matching SaveLis.
        /// </summary>
        bool IsGraphChanged()
        {
            bool changed = false;

            if (lisModel.CommunicationInfo.IsPrintbitimgTrans != this.cbxPrint.Checked
                        || this.ItemToString(this.cmbHistGraph.SelectedItem) != GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)lisModel.CommunicationInfo.HistGraph)
                        || this.ItemToString(this.cmbScatterGraph.SelectedItem) != GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)lisModel.CommunicationInfo.ScatterGraph)
                        || (UIHelper.IsConnectA1CInstrument()
                        && this.ItemToString(this.cmbChromatoGraph.SelectedItem) != GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)lisModel.CommunicationInfo.ChromatoGraph))
                )
            {
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Calls ToString on every first cell without a null check, so callers must run after
        /// ValidateInput has rejected empty rows.
        /// </summary>
        List<string> GetQcCodes()
        {
            List<string> codes = new List<string>();
            foreach (DataGridViewRow row in this.dgvQCcode.Rows)
            {
                codes.Add(row.Cells[0].Value.ToString().Trim());
            }

            return codes;
        }

        /// <summary>
        /// Without SetsServerDirectTransmitState permission this never reports a change, matching
        /// SaveDirectTransmit.
        /// </summary>
        bool IsDirectTransmitChanged()
        {
            // Matches SaveDirectTransmit: without the permission nothing would be saved, so
            // nothing counts as changed.
            bool allow = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetsServerDirectTransmitState);
            if (!allow)
            {
                return false;
            }

            TransmitInfo oldInfo = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryDirectTransmitState();
            // The occasion is parsed from the selected text; an empty selection still goes through
            // UIHelper.
            TransmitInfo newInfo = new TransmitInfo()
            {
                DirectTransmit = this.chkDirectTransmit.Checked,
                CommAfterEdit = this.chxCommAfterEdit.Checked,
                CommInvalid = this.chxInvalid.Checked,
                ReCommAfterCRPCorrect = this.cbxReCommAfterCRPCorrect.Checked,
                ReceivingSampleResultFromLIS = this.cbxReceivingSampleResultFromLIS.Checked,
                AutoCommOccasion = (Quavito.Hematology.CommonTypes.AutoCommOccasion)UIHelper.GetAutoCommOccasion(this.ItemToString(this.cmbCommOccasion.SelectedItem)),
            };

            // Switching direct transmit on or off is always a change.
            if (newInfo.DirectTransmit != oldInfo.DirectTransmit)
            {
                return true;
            }

            // 为啥要加这个判定: 
            // 样本透传勾选状态改变不会导致传输状态的改变, 中间有可能取了一个对象作为默认状态
            return newInfo.DirectTransmit &&
                (newInfo.CommAfterEdit != oldInfo.CommAfterEdit
                || newInfo.CommInvalid != oldInfo.CommInvalid
                || newInfo.ReCommAfterCRPCorrect != oldInfo.ReCommAfterCRPCorrect
                || newInfo.ReceivingSampleResultFromLIS != oldInfo.ReceivingSampleResultFromLIS
                || newInfo.AutoCommOccasion != oldInfo.AutoCommOccasion);
        }

        /// <summary>
        /// Runs both comparisons so that each part sets its own flag bit. For example, a new port
        /// alone gives Lis, and adding a changed direct-transmit box gives Lis | DirectTransmit.
        /// </summary>
        CommSetupChangedData IsChanged()
        {
            CommSetupChangedData changed = CommSetupChangedData.None;

            bool lisChanged = IsLisModelChanged();
            changed |= lisChanged ? CommSetupChangedData.Lis : CommSetupChangedData.None;

            bool directTransmitChanged = IsDirectTransmitChanged();
            changed |= directTransmitChanged ? CommSetupChangedData.DirectTransmit : CommSetupChangedData.None;

            return changed;
        }
        /// <summary>
        /// 传输内容改变
        /// </summary>
        private void OnCmbProtocolSelectedValueChanged(object sender, EventArgs e)
        {

            // Wired to both cmbProtocol and cmbAutoCommType in the designer, so changing the
            // auto-communication type also refreshes these input states and re-narrows the graph
            // lists.
            this.RefreshSendInterruptInputState();
            this.RefreshLisOrderInputState();

            this.CorrectGraphTransmitSelection();



        }

        private void OncbxComTcpType_CheckedChanged(object sender, EventArgs e)
        {
            // In server mode the panel listens rather than connects, so the address is disabled;
            // the send interval is refreshed because Channel switches between TcpServer and
            // TcpClient.
            this.lblIPAddress.Enabled = !this.cbxComTcpType.Checked;
            this.ipAddrCtrl.Enabled = !this.cbxComTcpType.Checked;

            this.RefreshSendInterruptInputState();
        }
        #region 界面刷新

        /// <summary>
        /// 刷新LisModel
        /// </summary>
        private void RefreshComSetup()
        {
            // Replaces lisModel and fills every control from it, then from the server transmit
            // state, and finally runs the correction helpers so the shown values agree with the
            // selected protocol.
            lisModel = ClientServiceOP.Instance.LisManagerService.LoadLis();
            CommunicationInfo info = this.lisModel == null ? null : this.lisModel.CommunicationInfo;
            if (this.lisModel != null)
            {
                this.ipAddrCtrl.Text = this.lisModel.CommunicationInfo.IPAddress;
                this.txtPort.Text = this.lisModel.CommunicationInfo.Port.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.txtResultPort.Text = this.lisModel.CommunicationInfo.ResultPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this.cbxComTcpType.Checked = this.lisModel.CommunicationInfo.ChannelType == Quavito.Hematology.CommonTypes.CommunicationChannel.TcpServer;

                IEnumerable<LisProtocolDescription> dict = ClientServiceOP.Instance.LisManagerService.ProtocolDictionary;
                // The stored ProtocolVersion is the Name written by GetProtocolItem. The matching
                // dictionary entry's protocol, product and version then drive the controls; with no
                // match the protocol and product shown stay as they are.
                LisProtocolDescription item = dict.FirstOrDefault(i => i.Name == this.lisModel.CommunicationInfo.ProtocolVersion);
                string protocolName = item == null ? this.cmbProtocol.Text : ResManager.GetStrOrId(item.TypeIds);
                // Selecting a protocol raises OnProtocolSelectedIndexChanged once Load has
                // attached it, which resets the BC-6800 versions and corrects the product; the
                // product and version below are applied after that.
                this.cmbProtocol.SelectedItem = protocolName;

                // Only BC-6800 carries a CRP flag back into the controls. For vetXpert the version
                // list keeps whatever CorrectProductAndVersionsSelection chose.
                if (item != null && item.Product == ProductLabXpert)
                {
                    this.rbtnLabXpert.Checked = true;
                }
                else if (item != null && item.Product == ProductBC6800)
                {
                    this.rbtn6800.Checked = true;
                    this.cmb6800Version.SelectedItem = item.Version;
                    this.chkCRP.Checked = this.lisModel.CommunicationInfo.WithCrp;
                }
                else if (item != null && item.Product == ProductBC6000)
                {
                    this.rbtn6000.Checked = true;
                    this.cmb6000Version.SelectedItem = item.Version;
                }

                bool isAFileChannel = this.lisModel.CommunicationInfo.ChannelType == Quavito.Hematology.CommonTypes.CommunicationChannel.Files;
                CommunicationCatalogs catalogs = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
                //Ack同步通信
                this.cbxAck.Enabled = catalogs.IsAckEnabled(!isAFileChannel, this.IsHl7Protocol(protocolName));
                // ACK values are loaded only for HL7; for other protocols the spinners keep the
                // values from the previous visit.
                if (this.IsHl7Protocol(protocolName))
                {
                    this.cbxAck.Checked = this.lisModel.CommunicationInfo.NeeAck;
                    // Milliseconds become whole seconds by integer division, e.g. 3000 gives 3.
                    // NumericUpDown rejects values outside 1 to 600, so the stored timeout must
                    // fall within that range.
                    this.numAck.Value = this.lisModel.CommunicationInfo.AckTimeout / 1000;
                }

                //发送间隔
                this.numSendInterrupt.Value = this.lisModel.CommunicationInfo.SendInterrupt / 1000;

                //文件通信路径
                this.txtResultDir.Text = lisModel.CommunicationInfo.ResultDirectory;
                this.txtWorksheetDir.Text = lisModel.CommunicationInfo.WorksheetDirectory;
                // Both radio buttons are set explicitly, so each raises OnRdoNetSetCheckedChanged
                // and the channel-dependent enabling follows the stored channel.
                this.rdoFileShare.Checked = isAFileChannel;
                this.rdoNetConnect.Checked = !isAFileChannel;

                //以打印位图数据传输checkbox
                this.cbxPrint.Checked = this.lisModel.CommunicationInfo.IsPrintbitimgTrans;

                // Selects by display string. A string that is not in the list leaves the previous
                // selection, which CorrectGraphTransmitSelection later keeps or replaces.
                this.cmbHistGraph.SelectedItem = GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)this.lisModel.CommunicationInfo.HistGraph);
                this.cmbScatterGraph.SelectedItem = GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)this.lisModel.CommunicationInfo.ScatterGraph);

                // The chromatogram row is shown only with an A1C instrument, and SaveLis and
                // IsGraphChanged use the same test.
                bool isConnectA1C = UIHelper.IsConnectA1CInstrument();
                this.lblChromatoGraph.Visible = isConnectA1C;
                this.cmbChromatoGraph.Visible = isConnectA1C;
                if (isConnectA1C)
                {
                    this.cmbChromatoGraph.SelectedItem = GraphToString((Quavito.Hematology.LabXpertServices.CommunicationGraphData)this.lisModel.CommunicationInfo.ChromatoGraph);
                }

                // The grid is rebuilt from the stored codes, so rows added or deleted on an
                // earlier visit without saving are discarded.
                this.dgvQCcode.Rows.Clear();
                foreach (string qccode in this.lisModel.CommunicationInfo.QualityCodes)
                {
                    this.dgvQCcode.Rows.Add(new object[] { qccode });
                }

                this.cboxLisTwoWay.Checked = this.lisModel.CommunicationInfo.LisIsTwoWay;
                this.cboxCalAge.Checked = this.lisModel.CommunicationInfo.CalAge;
                this.cboxLJ.Checked = this.lisModel.CommunicationInfo.LJAsSample;
                this.txtReviewedPostfix.Text = this.lisModel.CommunicationInfo.ReviewedPostfix;
            }

            // The LIS order fields are set even without a lisModel, falling back to unchecked
            // boxes and an empty start rack.
            this.chkUseTubePosForOrder.Checked = info != null && info.EnableLisOrder;
            this.chkQueryInvalidSample.Checked = info != null && info.QueryInvalid;
            LisOrderSerialNoPartSpecification orderRackSpec = info == null ? null :
                info.OrderSerialNoSpecification.FirstOrDefault(s => s.Type == LisOrderSerialNoPartSpecificationType.RackTubeSum);
            this.tbLisOrderStartRackID.Text = orderRackSpec == null ? string.Empty : orderRackSpec.StartRackID.ToString();

            AutoCommType isAutoComm = ClientServiceOP.Instance.ServerConfigService.QuerySampleAutoCommType();
            // The checkbox shows whether automatic communication is on at all; the type list below
            // records which kind.
            this.cbxCommAfterAudit.Checked = isAutoComm != AutoCommType.AutoCommClosed;

            this.chkAutoComQC.Checked = ClientServiceOP.Instance.ServerConfigService.QueryIsAutoCommQC();

            TransmitInfo transmitInfo = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryDirectTransmitState();
            // The result port controls follow the stored transmit state, not the hidden checkbox.
            if (transmitInfo.ReceivingSampleResultFromLIS)
            {
                this.lblResultPort.Visible = true;
                this.txtResultPort.Visible = true;
            }
            else
            {
                this.lblResultPort.Visible = false;
                this.txtResultPort.Visible = false;
            }
            // The occasion list is filled before SetCommAdvanceConfig selects the stored occasion
            // string in it.
            LoadCmbCommOccasionItems((Quavito.Hematology.LabXpertServices.AutoCommOccasion)transmitInfo.AutoCommOccasion);
            LoadCmbAutoCommTypeItems();
            // Index 1 is the after-validation item added by LoadCmbAutoCommTypeItems. Every other
            // stored type, including closed, shows index 0.
            this.cmbAutoCommType.SelectedIndex = isAutoComm == AutoCommType.AutoCommAfterAudit ? 1 : 0;

            // The refresh and correction steps run last, because they read the channel, protocol,
            // ACK and two-way values set above.
            this.RefreshLisOrderInputState();
            this.RefreshSendInterruptInputState();

            this.CorrectGraphTransmitSelection();

            this.CorrectChannelSelection();

            // Run once more after the selections above, so the product, version and enabled radio
            // buttons match the stored protocol.
            this.CorrectProductAndVersionsSelection();
        }


        /// <summary>
        /// Applies the user's permissions to the advanced communication controls. Without
        /// SetAutoComm, both auto-communication checkboxes are disabled and their save methods
        /// store nothing.
        /// </summary>
        private void SetCommAdvanceConfigVisiablity()
        {
            bool allow;

            // 样本透传
            allow = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetsServerDirectTransmitState);
            this.chkDirectTransmit.Visible = allow;
            this.chkDirectTransmit.Visible = false;


            // 样品自动通信
            allow = ClientServiceOP.Instance.UserService.Validate(AuthCode.SetAutoComm);
            // Auto-communication needs SetAutoComm, the same permission SaveAutoComm checks.
            this.cbxCommAfterAudit.Enabled = allow;

            // L-J质控数据自动通信, 现在的实际数据控制在具体的开关按钮. 
            // 设置权限的时候会覆盖所有开关的数据
            this.chkAutoComQC.Enabled = allow;

            //仅3020有,暂时不使用
            bool visable = false;
            // These two checkboxes stay hidden, so the values SaveDirectTransmit writes for them
            // come from what SetCommAdvanceConfig puts in them.
            this.cbxReCommAfterCRPCorrect.Visible = visable;


            this.cbxReceivingSampleResultFromLIS.Visible = visable;


        }

        private void SetCommAdvanceConfig()
        {
            TransmitInfo info = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryDirectTransmitState();
            this.chkDirectTransmit.Checked = info.DirectTransmit;
            this.chxCommAfterEdit.Checked = info.CommAfterEdit;
            this.chxInvalid.Checked = info.CommInvalid;
            this.cbxReCommAfterCRPCorrect.Checked = info.ReCommAfterCRPCorrect;
            this.cbxReceivingSampleResultFromLIS.Checked = info.ReceivingSampleResultFromLIS;

            this.chkDirectTransmit.Checked = false;
            this.chxCommAfterEdit.Checked = false;
            this.chxInvalid.Checked = false;
            this.cbxReCommAfterCRPCorrect.Checked = false;
            this.cbxReceivingSampleResultFromLIS.Checked = false;
            // Taken from the stored server state, not from the checkbox, so ValidateInput and
            // SaveLis check the result port according to what is saved on the server.
            this.receivingSampleResultFromLIS = info.ReceivingSampleResultFromLIS;

            // Selects the stored occasion by its display string. The string has to be among the
            // items LoadCmbCommOccasionItems put in during RefreshComSetup; otherwise the
            // selection does not change.
            this.cmbCommOccasion.SelectedItem = UIHelper.GetAutoCommOccasionString((Quavito.Hematology.LabXpertServices.AutoCommOccasion)info.AutoCommOccasion);
        }
        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        private void OnbtnQCAdd_Click(object sender, EventArgs e)
        {

            // Adds an empty row and makes its cell current. Because the grid edits on enter,
            // typing starts right away, and ValidateInput blocks leaving until the row is filled
            // or deleted.
            int index = this.dgvQCcode.Rows.Add();

            this.dgvQCcode.Focus();
            this.dgvQCcode.CurrentCell = this.dgvQCcode[0, index];

        }

        /// <summary>
        /// 删除
        /// </summary>
        private void OnbtnQCDelete_Click(object sender, EventArgs e)
        {
            // Deletes the row holding the current cell after confirmation. With no current row it
            // does nothing.
            DataGridViewRow row = this.dgvQCcode.CurrentRow;

            if (row == null)
            {
                return;
            }

            DialogResult dlgRes = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE")
                , ResManager.GetStrOrId("IDS_DELETE")
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question);

            if (dlgRes != DialogResult.Yes)
            {
                return;
            }

            this.dgvQCcode.Rows.Remove(row);
        }

        /// <summary>
        /// Shared by all three product radio buttons. Each version list, and the CRP box for
        /// BC-6800, is enabled only while its product is checked.
        /// </summary>
        private void OnProduct_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbLabXpertVersion.Enabled = this.rbtnLabXpert.Checked;

            this.cmb6800Version.Enabled = this.rbtn6800.Checked;

            this.chkCRP.Enabled = this.rbtn6800.Checked;

            this.cmb6000Version.Enabled = this.rbtn6000.Checked;

        }

        /// <summary>
        /// Direct transmit and sample auto-communication exclude each other: ticking this one
        /// clears the other, and cbxCommAfterAudit_CheckedChanged does the reverse. Its sub-options
        /// are visible only while it is ticked.
        /// </summary>
        private void OnchkDirectTransmit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDirectTransmit.Checked)
            {
                this.cbxCommAfterAudit.Checked = false;
            }
            this.chxCommAfterEdit.Visible = this.chkDirectTransmit.Checked;
            this.chxInvalid.Visible = this.chkDirectTransmit.Checked;
            this.lblCommOccasion.Visible = this.chkDirectTransmit.Checked;
            this.cmbCommOccasion.Visible = this.chkDirectTransmit.Checked;
        }

        /// <summary>
        /// Birthday-based age is offered only for two-way LIS, and two-way LIS is one of the
        /// conditions for the order inputs.
        /// </summary>
        private void cboxLisTwoWay_CheckedChanged(object sender, EventArgs e)
        {
            this.cboxCalAge.Visible = this.cboxLisTwoWay.Checked;

            this.RefreshLisOrderInputState();
        }

        /// <summary>
        /// Ticking auto-communication clears direct transmit. The auto-communication type list is
        /// editable only while this box is ticked.
        /// </summary>
        private void cbxCommAfterAudit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbxCommAfterAudit.Checked)
            {
                this.chkDirectTransmit.Checked = false;
            }

            this.cmbAutoCommType.Enabled = this.cbxCommAfterAudit.Checked;
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice; it reads the Checked
        /// state of both buttons and gives the same result each time. The ACK timeout needs the
        /// network channel, an enabled ACK and a ticked ACK.
        /// </summary>
        private void OnRdoNetSetCheckedChanged(object sender, EventArgs e)
        {
            this.grpNetConnect.Enabled = this.rdoNetConnect.Checked;
            this.grpFileShare.Enabled = this.rdoFileShare.Checked;
            CommunicationCatalogs catalogs = ClientServiceOP.Instance.LisManagerService.CommunicationCatalogs;
            this.cbxAck.Enabled = catalogs.IsAckEnabled(this.rdoNetConnect.Checked, this.IsHl7Protocol(this.cmbProtocol.Text));
            this.numAck.Enabled = this.rdoNetConnect.Checked && this.cbxAck.Enabled && this.cbxAck.Checked;
            this.lblAckTimeout.Enabled = this.rdoNetConnect.Checked;
            this.RefreshSendInterruptInputState();
            this.RefreshLisOrderInputState();
        }

        private void OnChkUseTubePosForOrderCheckedChanged(object sender, EventArgs e)
        {
            this.RefreshLisOrderInputState();
        }

        #region Dispose

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The tooltip is created in the constructor rather than by the designer, so it is
            // released here, apart from the components container.
            if (this.toolTip != null)
            {
                this.toolTip.Dispose();
                this.toolTip = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
