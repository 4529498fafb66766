/*
 * Event handlers of the analyzer setup panel, which edits analyzers in three grids. The line grid
 * dgv is backed by the viewFlowData list, while the LIS grid and the hema scanner grid hold their
 * models only in row Tags. OnEnter loads the analyzers from the service, splits standalone entries
 * and hands each channel to its grid. The add, delete and convert handlers change viewFlowData and
 * the dgv rows together, so that each group row carries an AnalyzerViewModel and its expanded
 * IVDInfo child rows follow it directly. An IPAddrCtrl overlay is moved onto the current IP cell,
 * and authorization runs on a BackgroundWorker.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using System.ComponentModel;
using CellaVisionConfigEncodingEntry = Quavito.Hematology.CommonTypes.CellaVisionConfigEncodingEntry;
using ControlDeviceInfo = Quavito.Hematology.CommonTypes.ControlDeviceInfo;
using IVDInfo = Quavito.Hematology.CommonTypes.IVDInfo;
using InstrumentType = Quavito.Hematology.CommonTypes.InstrumentType;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    public partial class AnalyzerSetPanel : SizeSensoryModulePanel
    {
        protected override void OnEnter()
        {
            base.OnEnter();

            // The raw DTOs are kept in srcDatas, and the grids are built from view models
            // converted from them.
            this.srcDatas = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            List<AnalyzerViewModel> lstAnalyzerView = AnalyzerHelper.DTO2ViewModel(this.srcDatas);

            //跟新未授权的IVD拆分成单个
            lstAnalyzerView = CompareHelper.GetListFromJsonList<AnalyzerViewModel>(CompareHelper.GetJsonListFromArray(lstAnalyzerView.ToArray()));
            // lstTemp receives every model in its original order, and any models split off from it
            // are placed directly after it.
            List<AnalyzerViewModel> lstTemp = new List<AnalyzerViewModel>();
            foreach (var item in lstAnalyzerView)
            {
                lstTemp.Add(item);

                // A model without a control device is a standalone entry. It keeps only its first
                // IVD, and each further IVD becomes a model of its own with the same channel,
                // named after that IVD. Example: IVDs A, B, C give the original with A, then a new
                // model with B, then one with C.
                if (item.ControlDevice == null)//不在联机  下面挂的是IVD
                {
                    // Index 1 is always taken and then removed, so the loop moves the IVDs in
                    // order and stops when one is left. A model with zero or one IVD is not
                    // changed.
                    while (item.IVDs.Count > 1)
                    {
                        AnalyzerViewModel newItem = new AnalyzerViewModel();
                        newItem.Channel = item.Channel;
                        newItem.ControlDevice = null;
                        newItem.Name = item.IVDs[1].Name;

                        newItem.IVDs.Add(item.IVDs[1]);

                        lstTemp.Add(newItem);
                        item.IVDs.RemoveAt(1);
                    }
                }

            }

            // Only comm-port models go to the line grid. LIS goes to the LIS grid, the hema and
            // CellaVision channels go to the scanner grid, and other channels are not shown.
            this.viewFlowData = lstTemp.Where(v => v.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel).ToList();

            // viewFlowData must be set before RefreshFlowLine, because the line grid is drawn from
            // it.
            RefreshFlowLine();

            RefreshLisSingle(lstTemp.Where(v => v.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.LisChannel).ToList());

            RefreshScanner(lstTemp.Where(p => p.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.HemaChannel||p.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CellaVisionChannel).ToList());

            RefreshCellaVisionOrderSetup();
        }
        protected override void OnSizeHelperAdjustSizeChanged(object sender, SizeEventArgs e)
        {
            base.OnSizeHelperAdjustSizeChanged(sender, e);
            // Scrolling is turned on only at the small size type and turned off at the others.
            AdjustAutoScroll();
        }

        private void AdjustAutoScroll()
        {
            SizeType sizeType = SizeHelper.Instance.CurSizeType;
            bool isSmallSize = sizeType == SizeType.Small;
            this.AutoScroll = isSmallSize;
        }

        //展开、折叠子项
        private void Ondgv_ExpandCollapseChanged(object sender, ExpandCollapseChangedEventArgs e)
        {
            // Child rows are expected to sit directly under their group row, at RowIndex + 1 up to
            // RowIndex + IVDs.Count.
            GroupDataGridViewRow groupRow = this.dgv.Rows[e.RowIndex] as GroupDataGridViewRow;
            if (!groupRow.IsgroupRow)
            {
                return;
            }

            if (groupRow.Tag is AnalyzerViewModel)
            {
                AnalyzerViewModel model = (AnalyzerViewModel)groupRow.Tag;
                int nIndex = e.RowIndex;

                for (int i = 0; i < model.IVDs.Count; i++)
                {
                    // Expanding inserts the IVDs in list order at the first positions below the
                    // group row. Collapsing removes the row just below the group row once per IVD,
                    // so it relies on the child rows matching IVDs.Count and nothing else being
                    // between them.
                    if (e.Expanded)
                    {
                        InsertRow(nIndex + i + 1, model.IVDs[i], groupRow.Group);
                    } 
                    else
                    {
                        this.dgv.Rows.RemoveAt(nIndex + 1);
                    }
                  
                }

                // The group row is selected again after the rows change, so the button states
                // refresh for the line itself.
                groupRow.Selected = true;
            }
        }

        //delete按钮能否使用
        private void Ondgv_SelectionChanged(object sender, EventArgs e)
        {
            // The three buttons are reset first, so a selection that matches no branch leaves them
            // disabled or hidden.
            this.btnDelete.Enabled = false;
            this.btnConvert.Enabled = false;
            this.btnAuthorize.Visible = false;
            if (this.dgv.SelectedRows.Count > 0)
            {
                GroupDataGridViewRow groupRow = this.dgv.SelectedRows[0] as GroupDataGridViewRow;
                if (groupRow == null)
                {
                    return;
                }

                Licence licence = LicenceServiceOP.GetLicence();
                // A missing licence counts as invalid, so the authorize button can still appear.
                bool isValid = licence != null && licence.IsValid;

                if (groupRow.Tag is AnalyzerViewModel)
                {
                    this.btnDelete.Enabled = true;
                    this.btnAuthorize.Visible = !isValid && ((AnalyzerViewModel)groupRow.Tag).IsSmallLine;//小机+授权无效 可以授权

                    // Only standalone entries can be moved onto a line, and the button is enabled
                    // only when GetFlowLines returns a list.
                    if (((AnalyzerViewModel)groupRow.Tag).ControlDevice == null)
                    {
                        this.btnConvert.Text = ResManager.GetString("IDS_SET_INSTRUMENT_ON_FLOW_LINE");//"到流水线上"

                        if (GetFlowLines() != null)
                        {
                            this.btnConvert.Enabled = true;
                        }
                    }
                }
                else if (groupRow.Tag is IVDInfo)
                {
                    this.btnConvert.Text = ResManager.GetString("IDS_SET_CHANGE_TO_SINGLE_INSTRUMENT");//"到单机上"

                    AnalyzerViewModel model = SearchAnalyzerByIVD((IVDInfo)groupRow.Tag);
                    this.btnAuthorize.Visible = !isValid && model != null && model.IsSmallLine;

                    // An IVD can be deleted only while its line has at least one other IVD, so a
                    // line is never left empty by this button.
                    if (model != null && model.IVDs.Count > 1)
                    {
                        this.btnDelete.Enabled = true;
                    }

                    // Splitting is offered only when GetAnalyzerDisaffinityIPIVDCount returns more
                    // than one for the parent line.
                    if (GetAnalyzerDisaffinityIPIVDCount(model) > 1)//按联机下IP不同来分割
                    {
                        this.btnConvert.Enabled = true;
                    }
                }
            }
        }

        //LIS  Delete是否可用
        private void OndgvLis_SelectionChanged(object sender, EventArgs e)
        {
            // The LIS delete button is enabled when any LIS row is selected.
            this.btnDeleteLis.Enabled = this.dgvLis.SelectedRows.Count > 0;
        }

        private void OnDgvSetupHemaScannerSelectionChanged(object sender, EventArgs e)
        {
            this.btnDeleteHemaScanner.Enabled = this.setupHemaScanner.SelectedRows.Count > 0;
        }

        private void OnbtnDelete_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count > 0)
            {
                // Nothing is removed unless the user confirms with Yes.
                DialogResult dlgResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }

                GroupDataGridViewRow groupRow = this.dgv.SelectedRows[0] as GroupDataGridViewRow;
                if (groupRow == null)
                {
                    return;
                }

                if (groupRow.Tag is AnalyzerViewModel)
                {
                    AnalyzerViewModel model = (AnalyzerViewModel)groupRow.Tag;
                    // The model is removed by reference and not by Equals, so only this exact
                    // instance leaves viewFlowData.
                    this.viewFlowData.RemoveAll(m => ReferenceEquals(m, model));

                    if (groupRow.IsgroupRow && groupRow.Group.Expanded)//把子项删除
                    {
                        // When the group is expanded, child rows are removed from the bottom up so
                        // the indexes still to be removed do not shift. Example: a group row at
                        // index 3 with 2 IVDs removes row 5, then row 4, and row 3 goes last
                        // below.
                        for (int i = model.IVDs.Count; i > 0; i--)
                        {
                            this.dgv.Rows.RemoveAt(groupRow.Index + i);
                        }
                    }
                }
                else if (groupRow.Tag is IVDInfo)
                {
                    IVDInfo ivd = (IVDInfo)groupRow.Tag;
                    // The IVD is removed from every line model that holds it. The list being
                    // changed is the model's IVDs and not viewFlowData, so the foreach stays
                    // valid.
                    foreach (var item in this.viewFlowData)
                    {
                        if (item.IVDs.Contains(ivd))
                        {
                            item.IVDs.Remove(ivd);
                        }
                    }

                }

                // The selected row, whether a line or an IVD, is always removed after its model
                // has been updated.
                this.dgv.Rows.Remove(groupRow);
            }
        }

        //转换按钮
        private void OnbtnConvert_Click(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count > 0)
            {
                GroupDataGridViewRow groupRow = this.dgv.SelectedRows[0] as GroupDataGridViewRow;
                if (groupRow == null)
                {
                    return;
                }

                if (groupRow.Tag is AnalyzerViewModel)
                {
                    // A single line is used straight away. With several lines the user picks one
                    // from the context menu.
                    List<AnalyzerViewModel> models = GetFlowLines();
                    if (models.Count > 0)
                    {
                        if (models.Count == 1)
                        {
                            Single2Flowline(groupRow, models[0]);
                        }
                        else
                        {
                            // The menu is cleared first so entries from an earlier click do not
                            // pile up.
                            this.contextMenu.Items.Clear();

                            foreach (var item in models)
                            {
                                // Each lambda captures its own foreach variable, so every menu
                                // entry moves the row to the line it names.
                                this.contextMenu.Items.Add(item.Name, null, (obj, args) =>
                                {
                                    Single2Flowline(groupRow, item);
                                });
                            }

                            // The menu is centred horizontally on the convert button.
                            this.contextMenu.Show(this.btnConvert, (this.btnConvert.Width - this.contextMenu.Width) / 2, 0);
                        }
                    }
                }
                else if (groupRow.Tag is IVDInfo)//切割IVD  联机里面按照IP切割
                {
                    AnalyzerViewModel pvm = SearchAnalyzerByIVD((IVDInfo)groupRow.Tag);
                    if (GetAnalyzerDisaffinityIPIVDCount(pvm) > 1)///切割IVD  联机里面按照IP切割
                    {
                        // Each row returned by GetSameIPOfFlowLineIVDRows is taken out of its line
                        // and becomes a standalone comm-port model.
                        List<GroupDataGridViewRow> rows = GetSameIPOfFlowLineIVDRows(groupRow);

                        foreach (var row in rows)
                        {
                            IVDInfo ivd = (IVDInfo)row.Tag;

                            // The break stops at the first model holding the IVD. It also keeps
                            // the foreach from going on after the list it walks has been changed.
                            foreach (var item in this.viewFlowData)
                            {
                                if (item.IVDs.Contains(ivd))
                                {
                                    item.IVDs.Remove(ivd);
                                    break;
                                }
                            }

                            this.dgv.Rows.Remove(row);

                            AnalyzerViewModel pviewModel = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel };
                            pviewModel.Name = ivd.Name;
                            pviewModel.IVDs.Add(ivd);

                            this.viewFlowData.Add(pviewModel);

                            // New standalone rows are appended at the end of the grid without a
                            // group.
                            InsertRow(this.dgv.Rows.Count, pviewModel, null);
                        }
                    }
                }
            }
        }

        //删除LIS
        private void OnbtnDeleteLis_Click(object sender, EventArgs e)
        {
            if (this.dgvLis.SelectedRows.Count > 0)
            {
                DialogResult dlgResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }

                // Only the grid row is removed, because LIS models live only in the row Tags.
                DataGridViewRow selectedRow = this.dgvLis.SelectedRows[0];
                if (selectedRow == null)
                {
                    return;
                }
                this.dgvLis.Rows.Remove(selectedRow);
            }
        }

        private void OnBtnDeleteHemaScannerClick(object sender, EventArgs e)
        {
            // Scanner rows are removed the same way as LIS rows, after confirmation and from the
            // grid only.
            if (this.setupHemaScanner.SelectedRows.Count > 0)
            {
                DialogResult dlgResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }

                DataGridViewRow selectedRow = this.setupHemaScanner.SelectedRows[0];
                if (selectedRow == null)
                {
                    return;
                }
                this.setupHemaScanner.Rows.Remove(selectedRow);
            }
        }

        //more按钮
        private void OnbtnMore_Click(object sender, EventArgs e)
        {
            // Toggles the LIS panel but keeps it open while the LIS grid has rows. Example: panel
            // open with 0 rows closes, panel open with 2 rows stays open, and a closed panel
            // opens.
            SetLisPanelVisible(!this.pnlLis.Visible || this.dgvLis.Rows.Count > 0);
        }

        //connect third party scanner
        private void OnBtnConnectScannerClick(object sender, EventArgs e)
        {
            // Same toggle as the LIS panel, except the scanner panel also stays open while the
            // CellaVision radio button is checked.
            SetScannerPanelVisible(!this.pnlScanner.Visible 
                || this.setupHemaScanner.Rows.Count > 0 
                || this.rbConnectCellaVision.Checked);
        }

        private void SetLisPanelVisible(bool visible)
        {
            this.pnlLis.Visible = visible;
            // The button text ends in "<<" while the panel is shown and in ">>" while it is
            // hidden.
            this.btnMore.Text = ResManager.GetStrOrId("IDS_INSTRUMENT_SETTING_ENABLE_6800") + (this.pnlLis.Visible ? "<<" : ">>");
        }

        private void SetScannerPanelVisible(bool isVisible)
        {
            this.pnlScanner.Visible = isVisible;
            this.btnConnectScanner.Text = ResManager.GetStrOrId("IDS_CONNECT_THIRD_SCANNER") + (isVisible ? "<<" : ">>");
        }

        private void OnCmbCellaVisionEncodingFormat(object sender, ListControlConvertEventArgs e)
        {
            // Format handler of the encoding combo box. Each CellaVisionConfigEncodingEntry is
            // shown as the localized text of its Ids, and any other value is shown as an empty
            // string.
            CellaVisionConfigEncodingEntry entity = (e == null) ? null : (e.Value as CellaVisionConfigEncodingEntry);
            e.Value = entity == null ? string.Empty : ResManager.GetStrOrId(entity.Ids);
        }

        //在LIS下面添加＋
        private void OnbtnAddLis_Click(object sender, EventArgs e)
        {
            // GetAnalyzerCount(null) is checked against MaxAnalyzerCount, so the LIS, line and
            // small line add buttons all share one limit.
            if (GetAnalyzerCount(null) >= UIHelper.MaxAnalyzerCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            AnalyzerViewModel pvm = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.LisChannel };
            // A LIS model starts with one blank IVD of type None, whose IP fills the second cell.
            pvm.IVDs.Add(new IVDInfo() { SerialNo = string.Empty, InstrumentType = InstrumentType.None });

            this.dgvLis.Rows.Add(pvm.Name, pvm.IVDs[0].IP, string.Empty);

            // The new row is the last one, and it gets the model as its Tag so later code can find
            // the model from the row.
            DataGridViewRow row = this.dgvLis.Rows[this.dgvLis.Rows.Count - 1];
            row.Tag = pvm;
            row.Selected = true;
        }

        private void OnBtnAddHemaScannerClick(object sender, EventArgs e)
        {
            // Scanner rows have their own limit, MaxHemaCount, counted only from this grid's rows.
            if (this.setupHemaScanner.Rows.Count >= UIHelper.MaxHemaCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            // The model uses the hema channel and the hema slide scanner instrument type.
            AnalyzerViewModel pvm = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.HemaChannel };
            pvm.IVDs.Add(new IVDInfo() { SerialNo = string.Empty, InstrumentType = InstrumentType.HemaSlideScanner, ReceiveDir= string.Empty, SendDir= string.Empty });

            // Rows.Add returns the new row's index, which is then used to tag and select the row.
            var index = this.setupHemaScanner.Rows.Add(pvm.Name, pvm.IVDs[0].ReceiveDir, pvm.IVDs[0].SendDir);

            var row = this.setupHemaScanner.Rows[index];
            row.Tag = pvm;
            row.Selected = true;
        }

        private void OnbtnAddLine_Click(object sender, EventArgs e)
        {
            if (GetAnalyzerCount(null) >= UIHelper.MaxAnalyzerCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            AnalyzerViewModel pvm = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel };
            // A new line gets a Cal3000 control device with a fresh GUID as its identifier. Its
            // default name depends on IsSmallLine.
            pvm.ControlDevice = new ControlDeviceInfo() { Identifier = Guid.NewGuid().ToString(), ControlDeviceType = Quavito.Hematology.CommonTypes.ControlDeviceType.Cal3000 };
            pvm.Name = GenerateDefaulName(pvm.IsSmallLine);//设置名称

            int port = ClientServiceOP.Instance.AnalyzerManagerService.GetDataChannelDefautPort();
            // The line starts with one IVD on the data channel port given by the service.
            pvm.IVDs.Add(new IVDInfo() { Port = port });

            //跟新数据模型
            this.viewFlowData.Add(pvm);

            //添加这一行
            InsertRow(this.dgv.Rows.Count, pvm, null);

            //展开当前行
            ExpandRows();
        }


        private void OnbtnAuthorize_Click(object sender, EventArgs e)
        {
            bool ret = false;
            // The DoWork lambda runs on a worker thread, so the progress UI calls are queued to
            // the UI thread with BeginInvoke.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, ex) =>
            {
                try
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
                        ProgressShowController.BeginProgress(this, this, new BeginWorkEventArgs(ResManager.GetStrOrId("IDS_AUTHORIZE_OBTAIN"), 150 * 40, true));
                    }));

                    // ret is captured by both lambdas. If DetectAndAuthorize throws, ret stays
                    // false and the completed handler shows the failure message.
                    ret = ClientServiceOP.Instance.AnalyzerManagerService.DetectAndAuthorize();
                }
                finally
                {
                    // The finally block makes sure the progress display is ended even when the
                    // authorize call throws.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
                    }));
                }
            };

            worker.RunWorkerCompleted += (s, ex) =>
            {
                // Because the worker is started from the UI thread, RunWorkerCompleted runs there,
                // and the button can be hidden directly.
                if (ret)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_AUTHORIZE_SUCCESS"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    this.btnAuthorize.Visible = false;
                }
                else
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_AUTHORIZE_FAIL_TIPS"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            };

            worker.RunWorkerAsync();
        }

        private void Ondgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //增加保护措施
            if (e.RowIndex < 0)
            {
                return;
            }

            GroupDataGridViewRow row = this.dgv.Rows[e.RowIndex] as GroupDataGridViewRow;
            if (row == null)
            {
                return;
            }

            DataGridViewCell cell = this.dgv[e.ColumnIndex, e.RowIndex];
            if (cell == null)
            {
                return;
            }

            // Cell text is trimmed, and a null value is stored as an empty string.
            string val = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();

            if (row.Tag is AnalyzerViewModel)
            {
                AnalyzerViewModel model = (AnalyzerViewModel)row.Tag;
                // For a line, only name, IP and serial number are stored. Name goes to the model,
                // while IP and serial number go to the control device. Type and protocol edits on
                // a line row are not stored.
                if (model.ControlDevice != null)
                {
                    //smart line
                    if (this.colName.Index == e.ColumnIndex)
                    {
                        model.Name = val;
                    }
                    else if (this.colIP.Index == e.ColumnIndex)
                    {
                        model.ControlDevice.IP = val;
                    }
                    else if (this.colSerialNo.Index == e.ColumnIndex)
                    {
                        model.ControlDevice.SerialNo = val;
                    }
                }
                else
                {
                    //small line 
                    if (this.colName.Index == e.ColumnIndex)
                    {
                        // A standalone entry keeps its data in its first IVD, so its name is
                        // written both to that IVD and to the model shown in the row.
                        model.IVDs[0].Name = val;
                        model.Name = val;
                    }
                    else if (this.colIP.Index == e.ColumnIndex)
                    {
                        model.IVDs[0].IP = val;
                    }
                    else if (this.colType.Index == e.ColumnIndex)
                    {
                        model.IVDs[0].InstrumentType = AnalyzerHelper.GetInstrumentTypeFromStr(val);
                    }
                    else if (this.colSerialNo.Index == e.ColumnIndex)
                    {
                        model.IVDs[0].SerialNo = val;
                    }
                    else if (this.colProtocol.Index == e.ColumnIndex)
                    {
                        model.IVDs[0].ProtocolType = val;
                    }
                }
            }
            else if (row.Tag is IVDInfo)
            {
                IVDInfo ivd = (IVDInfo)row.Tag;

                // An IVD child row stores name, IP, type and serial number. Protocol edits are not
                // stored here.
                if (this.colName.Index == e.ColumnIndex)
                {
                    ivd.Name = val;

                }
                else if (this.colIP.Index == e.ColumnIndex)
                {
                    ivd.IP = val;
                }
                else if (this.colType.Index == e.ColumnIndex)
                {
                    ivd.InstrumentType = AnalyzerHelper.GetInstrumentTypeFromStr(val);
                }
                else if (this.colSerialNo.Index == e.ColumnIndex)
                {
                    ivd.SerialNo = val;
                }
            }
        }

        private void OnbtnAddSamllLine_Click(object sender, EventArgs e)
        {
            if (GetAnalyzerCount(null) >= UIHelper.MaxAnalyzerCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

            // The callback builds a Cal8000 line from the list it is given. It is passed to
            // AutoSearch with the add cabinet caption, and it always returns true.
            Func<List<AnalyzerViewModel>, bool> cb = (List<AnalyzerViewModel> list) =>
            {
                AnalyzerViewModel pvm = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel };
                pvm.ControlDevice = new ControlDeviceInfo() { Identifier = Guid.NewGuid().ToString(), ControlDeviceType = Quavito.Hematology.CommonTypes.ControlDeviceType.Cal8000 };
                pvm.Name = GenerateDefaulName(pvm.IsSmallLine);//设置名称

                pvm.ControlDevice.IP = string.Empty;
                foreach (var item in list)
                {
                    // Only standalone models contribute IVDs, and only IVDs that have an IP or a
                    // serial number.
                    if (item.ControlDevice == null)//未授权
                    {
                        pvm.IVDs.AddRange(item.IVDs.Where(i => !string.IsNullOrEmpty(i.IP) || !string.IsNullOrEmpty(i.SerialNo)));
                    }
                }

                //如果刷入的IVD都是冲突的 需要新列出
                bool hasIVD = pvm.IVDs.Count > 0;
                // When no IVD qualifies, the line gets two blank IVDs on the default data channel
                // port.
                if (!hasIVD)
                {
                    int port = ClientServiceOP.Instance.AnalyzerManagerService.GetDataChannelDefautPort();
                    pvm.IVDs.Add(new IVDInfo() { Port = port });
                    pvm.IVDs.Add(new IVDInfo() { Port = port });
                }

                //跟新数据模型
                this.viewFlowData.Add(pvm);

                //添加这一行
                InsertRow(this.dgv.Rows.Count, pvm, null);

                //展开当前行
                ExpandRows();
                return true;
            };

            AutoSearch(cb, ResManager.GetStrOrId("IDS_SET_ADD_CABINET_INSTRUMENT"));
        }

        private void OnipAddrCtrl_LostFocus(object sender, EventArgs e)
        {
            // When the IP control loses focus, its text is handed to SetIPCellValue.
            SetIPCellValue((IPAddrCtrl)sender);
        }

        private void OncontextMenu_MouseLeave(object sender, EventArgs e)
        {
            // The line picker menu closes as soon as the mouse leaves it.
            this.contextMenu.Hide();
        }

        private void Ondgv_CurrentCellChanged(object sender, EventArgs e)
        {
            // Both grids use the same overlay logic, each with its own IP column and IPAddrCtrl.
            FreshIPCtrl(this.dgv, this.colIP, this.ipAddrCtrl);
        }

        private void OndgvLis_CurrentCellChanged(object sender, EventArgs e)
        {
            FreshIPCtrl(this.dgvLis, this.colIPLis, this.ipAddrCtrlLis);
        }

        //刷新IPCtrl位置
        private void FreshIPCtrl(DataGridView dgv, DataGridViewColumn col, IPAddrCtrl ctrl)
        {
            //在当前单元格的位置显示输入框
            if (dgv.CurrentCell != null && dgv.CurrentCell.ColumnIndex == col.Index && !dgv.CurrentCell.ReadOnly)
            {
                DataGridViewCell cell = dgv.CurrentCell;
                Rectangle rect = dgv.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
                // GetCellDisplayRectangle gives grid coordinates, so the grid's location is added.
                // Example: a cell at (120, 40) in a grid at (10, 200) places the control at (130,
                // 240).
                rect.X += dgv.Location.X;
                rect.Y += dgv.Location.Y;

                ctrl.SetBounds(rect.X, rect.Y, rect.Width, rect.Height);
                ctrl.Visible = true;
                ctrl.BringToFront();
                // The cell is stored in Tag before the text is loaded, so SetIPCellValue can later
                // find the cell to write back to.
                ctrl.Tag = cell;
                ctrl.Text = (cell.Value == null) ? string.Empty : cell.Value.ToString();

                return;
            }

            //修改cell值
            SetIPCellValue(ctrl);
        }
    }
}
