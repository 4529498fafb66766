/*
 * Moves analyzer settings between the panel's grids and AnalyzerViewModel lists, in both
 * directions. Each row of dgv carries either an AnalyzerViewModel or an IVDInfo in its Tag, and
 * InsertRow and FreshRowCells fill the row's cells from that Tag. IsAnalyzerSetChanged works in
 * the other direction: it merges viewFlowData with the LIS grid and the scanner controls into
 * realData, orders the result, and compares it with srcDatas. The Refresh methods reload dgv,
 * dgvLis and the scanner controls from models. The shared state is viewFlowData, realData,
 * srcDatas and the grid rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using CellaVisionConfigEncodingEntry = Quavito.Hematology.CommonTypes.CellaVisionConfigEncodingEntry;
using CellaVisionOrderSetupConfigDto = Quavito.Hematology.CommonTypes.CellaVisionOrderSetupConfigDto;
using IVDInfo = Quavito.Hematology.CommonTypes.IVDInfo;

namespace LabXpertDmuClient
{
    public partial class AnalyzerSetPanel
    {
        // 为数据网格视图创建添加行指令, 单击添加行按钮时调用
        private void OnbtnAddInstrument_Click(object sender, EventArgs e)
        {
            // The default is a new comm-port analyzer; the model is replaced only when the
            // selected row is an IVD child whose analyzer can be found.
            AnalyzerViewModel model = new AnalyzerViewModel() { Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel };
            int defaultPort = ClientServiceOP.Instance.AnalyzerManagerService.GetDataChannelDefautPort();
            // When an IVD row is selected, a new IVD with the default port joins that row's
            // analyzer and group; this branch skips the MaxAnalyzerCount check below.
            if (dgv.SelectedRows.Count > 0)
            {
                GroupDataGridViewRow row = dgv.SelectedRows[0] as GroupDataGridViewRow;
                if (row.Tag is IVDInfo)
                {
                    AnalyzerViewModel found = SearchAnalyzerByIVD(row.Tag as IVDInfo);
                    if (found != null)
                    {
                        model = found;
                        IVDInfo ivd = new IVDInfo() { Port = defaultPort };
                        model.IVDs.Add(ivd);
                        // Puts the new row after the group's last IVD row, assuming the group's
                        // IVD rows are consecutive. Example: the selected row is at index 5 and is
                        // IVD position 1 of a model that now has 4 IVDs, so 5 + (4 - (1 + 1)) = 7.
                        int index = row.Index + (model.IVDs.Count - (model.IVDs.IndexOf(row.Tag as IVDInfo) + 1));
                        InsertRow(index, ivd, row.Group);
                        return;
                    }
                }
            }
            // When the limit is reached, a hint is shown and nothing is added to viewFlowData or
            // the grid.
            if (GetAnalyzerCount(null) >= UIHelper.MaxAnalyzerCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }
            // A new analyzer starts with one IVD on the default port and is added at the end of
            // both viewFlowData and the grid.
            model.IVDs.Add(new IVDInfo() { Port = defaultPort });
            viewFlowData.Add(model);
            InsertRow(dgv.Rows.Count, model);
        }

        private void OnbtnSearch_Click(object sender, EventArgs e)
        {
            AutoSearch(RefreshUI, ResManager.GetStrOrId("IDS_AUTO_DETECT_SERVER_IP"));
        }

        private void FillCellaVisionEncodings()
        {
            // A null array from the service is treated as empty. The first entry is then selected,
            // or no entry if the array is empty.
            cmbCVEncoding.Items.Clear();

            CellaVisionConfigEncodingEntry[] entries = ClientServiceOP.Instance.DictionaryService.CellaVisionEncodings;
            entries = entries == null ? new CellaVisionConfigEncodingEntry[0] : entries;

            cmbCVEncoding.Items.AddRange(entries.Cast<object>().ToArray());

            int count = cmbCVEncoding.Items.Count;
            object item = count <= 0 ? null : cmbCVEncoding.Items[0];
            cmbCVEncoding.SelectedItem = item;
        }

        /// <summary>
        /// 判定分析仪的顺序是否与当前显示的顺序相同
        /// </summary>
        bool IsAnalyzerSequenceChanged(List<AnalyzerViewModel> analyzers)
        {
            // Compares only up to the shorter of the list and the grid, so extra trailing entries
            // on either side don't count as a change. A model's serial comes from its
            // ControlDevice if it has one, otherwise from its first IVD.
            for (int index = 0; index < analyzers.Count && index < dgv.RowCount; index++)
            {
                AnalyzerViewModel model = analyzers[index];
                string serialNo = model.ControlDevice != null ? model.ControlDevice.SerialNo : model.IVDs[0].SerialNo;
                if (serialNo != dgv[colSerialNo.Index, index].Value.ToString()) return true;
            }
            return false;
        }

        /// <summary>
        /// 待显示的分析仪的顺序
        /// </summary>
        Dictionary<string, int> GetAnalyzerOrder()
        {
            // Maps each grid row's serial number to its 1-based row position; if a serial appears
            // twice, the later row wins.
            Dictionary<string, int> order = new Dictionary<string, int>();
            for (int order_index = 0; order_index < dgv.RowCount; order_index++)
            {
                order[dgv[colSerialNo.Index, order_index].Value.ToString()] = order_index + 1;
            }
            return order;
        }

        bool IsAnalyzerSetChanged()
        {
            Dictionary<string, int> order = null;
            // 在做数据处理之前判断是否需要修改分析仪的顺序
            List<AnalyzerViewModel> unMergedAnalyzers = CompareHelper.GetListFromJsonList<AnalyzerViewModel>
                (CompareHelper.GetJsonListFromArray(viewFlowData.ToArray()));
            // The order map is built only when the sequence differs; otherwise it stays null and
            // is never read.
            bool isSequenceChanged = IsAnalyzerSequenceChanged(unMergedAnalyzers);
            if (isSequenceChanged)
            {
                order = GetAnalyzerOrder();
            }
            // 未合并前的数据, 可能因为流检测, 检测出两个同样IP的分析仪, 要合并为一个端口
            for (int i = 0; i < unMergedAnalyzers.Count; i++)
            {
                AnalyzerViewModel model = unMergedAnalyzers[i];
                if (model.ControlDevice == null)
                {
                    AnalyzerViewModel single;
                    while ((single = unMergedAnalyzers.FirstOrDefault(p =>
                        p.ControlDevice == null && p != model
                        && p.IVDs[0].IP == model.IVDs[0].IP)) != null)
                    {
                        model.IVDs.Add(single.IVDs[0]);
                        unMergedAnalyzers.RemoveAll(m => ReferenceEquals(m, single));
                    }
                }
            }
            // 合并 LIS 单机 及 Scanner 到 AnalyzerViewModel
            MergeLisSingle(unMergedAnalyzers);
            MergeScanner(unMergedAnalyzers);
            int nextOrder = 1;
            // realData is reused across calls: it is created once and cleared on later calls.
            if (realData == null)
            {
                realData = new List<AnalyzerViewModel>(unMergedAnalyzers.Count);
            }
            else
            {
                realData.Clear();
            }
            foreach (AnalyzerViewModel item in unMergedAnalyzers)
            {
                // When the sequence changed, the Order is looked up by the first IVD's serial. An
                // entry with no IVDs or no matching serial gets 0 and is dropped below.
                if (isSequenceChanged)
                {
                    // 当序号发生变化时采用新序号
                    item.Order = order.FirstOrDefault(pair => item.IVDs.Count > 0 && pair.Key == item.IVDs[0].SerialNo).Value;
                }
                else
                {
                    // Without a reordering, the Order is simply the item's 1-based position in the
                    // merged list.
                    item.Order = nextOrder;// 默认序号。
                }
                // Null names on the analyzer and on each IVD are turned into empty strings before
                // comparison.
                item.Name = item.Name == null ? string.Empty : item.Name;
                item.IVDs.ForEach(p => p.Name = p.Name == null ? string.Empty : p.Name);
                nextOrder++;

                // 序号大于 0 的才是有效设备
                if (item.Order > 0)
                {
                    realData.Add(item);
                }
            }
            // realData ends up sorted by Order, so the comparison sees the grid's display
            // sequence.
            realData.Sort((m1, m2) => m1.Order.CompareTo(m2.Order));
            // Returns true when the built set is not equal to srcDatas converted to view models.
            return !CollectionAdditory.UniqueCollectionEquals(AnalyzerHelper.DTO2ViewModel(this.srcDatas), realData);
        }

        bool IsCellaVisionCommunicationConfigChanged()
        {
            CellaVisionCommunicationSpecification commUI = GetCellaVisionCommunicationFromUI();
            CellaVisionCommunicationSpecification comm = ClientServiceOP.Instance.AnalyzerManagerService.GetCellaVisionCommunicationConfig();

            // The result depends on how != is defined for CellaVisionCommunicationSpecification.
            return commUI != comm;
        }

        bool IsCellaVisionOrderSetupChanged()
        {
            CellaVisionOrderSetupConfigDto setupUI = GetCVOrderSetupFromUI();
            CellaVisionOrderSetupConfigDto setup = ClientServiceOP.Instance.ServerConfigService.GetCellaVisionOrderSetup();
            // A null setup from the server is compared as a default-constructed DTO. Only the
            // three mode flags and the WBC count are compared.
            setup = setup == null ? new CellaVisionOrderSetupConfigDto() : setup;

            if (setupUI.IsWBCModeUse != setup.IsWBCModeUse ||
                setupUI.IsRBCModeUse != setup.IsRBCModeUse ||
                setupUI.IsPLTModeUse != setup.IsPLTModeUse ||
                setupUI.CellaVisionWBCCount != setup.CellaVisionWBCCount) return true;

            return false;
        }

        private void MergeLisSingle(List<AnalyzerViewModel> analyzers)
        {
            // Rows without an AnalyzerViewModel tag are skipped. For tagged rows, the edited name,
            // IP and port are written into the tagged model itself, and its first IVD takes the
            // row's name.
            foreach (DataGridViewRow row in dgvLis.Rows)
            {
                AnalyzerViewModel model = row.Tag as AnalyzerViewModel;
                if (model != null)
                {
                    model.Name = row.Cells[colNameLis.Index].Value.ToString().Trim();
                    model.IVDs[0].Name = model.Name;
                    model.IVDs[0].IP = row.Cells[colIPLis.Index].Value.ToString().Trim();
                    // int.Parse throws if the port cell does not hold an integer.
                    model.IVDs[0].Port = int.Parse(row.Cells[colPortLis.Index].Value.ToString());

                    analyzers.Add(model);
                }
            }
        }

        private void MergeScanner(List<AnalyzerViewModel> analyzers)
        {
            // A null list gets nothing added. Otherwise the HemaScanner models and then the
            // CellaVision models read from the UI are appended.
            if (analyzers != null)
            {
                // 半自动大板的AnalyzerInfo
                List<AnalyzerViewModel> hemaScannerList = GetHemaScannerAnalyzerModelFromUI();
                analyzers.AddRange(hemaScannerList);
                // 找图片大板的AnalyzerInfo
                List<AnalyzerViewModel> cellaVisionModel = GetCellaVisionAnalyzerModelFromUI();
                analyzers.AddRange(cellaVisionModel);
            }
        }

        private void RefreshFlowLine()
        {
            // Rebuilds the grid from viewFlowData: each model becomes a row with a new group.
            // ExpandRows runs after all rows exist, then the first row is selected.
            dgv.Rows.Clear();
            for (int i = 0; i < viewFlowData.Count; i++)
            {
                InsertRow(i, viewFlowData[i]);
            }
            ExpandRows();
            if (dgv.Rows.Count > 0)
            {
                dgv.Rows[0].Selected = true;
            }
        }

        private void RefreshLisSingle(List<AnalyzerViewModel> list)
        {
            //refresh control
            bool isShowed = false; //to fresh panel in norlmal condition

            dgvLis.Rows.Clear();
            // i follows the index of each added row, because the grid was just cleared and rows
            // are only appended.
            int i = 0;
            foreach (AnalyzerViewModel model in list)
            {
                if (model.IVDs != null && model.IVDs.Count > 0)
                {
                    dgvLis.Rows.Add(model.Name, model.IVDs[0].IP,
                    CommunictionHelper.ValidateNetPort(model.IVDs[0].Port.ToString()) != int.MinValue ? model.IVDs[0].Port.ToString() : string.Empty);
                    dgvLis.Rows[i].Tag = model;
                    i++;
                    isShowed = true;
                }
            }

            // The LIS panel is shown and its delete button enabled only if at least one model with
            // an IVD was listed.
            SetLisPanelVisible(isShowed);
            this.btnDeleteLis.Enabled = isShowed;

            if (dgvLis.Rows.Count > 0)
            {
                dgvLis.Rows[0].Selected = true;
            }
        }

        private void RefreshScanner(List<AnalyzerViewModel> analyzerModels)
        {
            //refresh control
            bool hemaScannerVisible = false; //to fresh panel in norlmal condition
            bool isCVScannserVisible = false;

            setupHemaScanner.Rows.Clear();
            // 半自动大板是分析仪是 HemaScanner 通道类型的
            List<AnalyzerViewModel> hemaScannerModels = analyzerModels == null ? new List<AnalyzerViewModel>()
                : analyzerModels.Where(p => p.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.HemaChannel).ToList();
            foreach (AnalyzerViewModel model in hemaScannerModels)
            {
                if (model.IVDs != null && model.IVDs.Count > 0)
                {
                    // Each listed HemaScanner row shows the name and the first IVD's receive and
                    // send directories.
                    var index = setupHemaScanner.Rows.Add(model.Name, model.IVDs[0].ReceiveDir, model.IVDs[0].SendDir);
                    setupHemaScanner.Rows[index].Tag = model;
                    hemaScannerVisible = true;
                }
            }

            //找图大板及小板，在一起处理
            {
                bool isCellaVisionMode = false;
                // GetCellaVisionPort returns the port and, through isCellaVisionMode, whether
                // CellaVision is in use; the port text is filled in either way.
                int port = GetCellaVisionPort(analyzerModels, out isCellaVisionMode);

                //cella vision port
                tbCellaVisionPort.Text = port.ToString();

                //选小板或大板
                if (isCellaVisionMode) rbConnectCellaVision.Checked = true;
                else if (hemaScannerVisible) rbConnectHema.Checked = true;
                else rbConnectHema.Checked = true;

                //Scanner Setting Tab visable
                SetScannerPanelVisible(hemaScannerVisible || isCellaVisionMode);
                // The scanner panel is shown if either kind is present, but the delete button
                // depends only on HemaScanner rows.
                this.btnDeleteHemaScanner.Enabled = hemaScannerVisible;

                if (setupHemaScanner.Rows.Count > 0)
                {
                    setupHemaScanner.Rows[0].Selected = true;
                }
            }
        }

        private void RefreshCellaVisionOrderSetup()
        {
            //Encoding
            var commSpec = ClientServiceOP.Instance.AnalyzerManagerService.GetCellaVisionCommunicationConfig();
            // The encoding entry whose Name matches the server config is selected. A null config
            // makes the predicate false for every entry.
            UIHelper.Select<CellaVisionConfigEncodingEntry>(this.cmbCVEncoding, e => commSpec != null && e != null
                && commSpec.EncodingAppConfigName == e.Name);

            CellaVisionOrderSetupConfigDto setup = ClientServiceOP.Instance.ServerConfigService.GetCellaVisionOrderSetup();
            // A missing server setup fills the controls with a default DTO's values.
            setup = setup == null ? new CellaVisionOrderSetupConfigDto() : setup;
            this.cbxCellaVisionWBCMode.Checked = setup.IsWBCModeUse;
            this.cbxCellaVisionRBCMode.Checked = setup.IsRBCModeUse;
            this.cbxCellaVisionPLTMode.Checked = setup.IsPLTModeUse;
            this.tbCellaVisionWBCCount.Text = setup.CellaVisionWBCCount.ToString();
        }

        private void OnConnectScannerChanged(object sender, EventArgs e)
        {
            // Only the group box of the checked radio button is enabled.
            this.gpbConnectHema.Enabled = this.rbConnectHema.Checked;
            this.gpbConnectCellaVision.Enabled = this.rbConnectCellaVision.Checked;
        }

        // 将传入的对象插入分析仪面板的指定的某一行上, 
        private void InsertRow(int index, object model, IGridGroup group = null)
        {
            // A negative index or a null model inserts nothing.
            if (index < 0)
            {
                return;
            }
            if (model == null) return;
            // An empty row is inserted first; the Tag, group and cells are set on it afterwards.
            this.dgv.Rows.Insert(index, new object[0]);
            GroupDataGridViewRow insertedRow = this.dgv.Rows[index] as GroupDataGridViewRow;
            insertedRow.Selected = false;
            insertedRow.Tag = model;
            // Without a given group the row gets a new GridGroup; IVD rows added to an analyzer
            // pass that analyzer's group.
            insertedRow.Group = group != null ? group : new GridGroup();
            // A model with a ControlDevice becomes a group header row. Any AnalyzerViewModel row
            // starts collapsed.
            if (model is AnalyzerViewModel)
            {
                if (((AnalyzerViewModel)model).ControlDevice == null)
                {
                    insertedRow.Group.Expanded = false;
                    insertedRow.IsgroupRow = false;
                }
                else
                {
                    insertedRow.IsgroupRow = true;
                    insertedRow.Group.Expanded = false;
                }
            }
            insertedRow.Selected = true;
            FreshRowCells(insertedRow);
            // Mono begins editing the current cell inside Rows.Insert, before the cells are set;
            // the editor takes their values here, so ending the edit keeps them.
            this.dgv.RefreshEdit();
        }

        private void FreshRowCells(int index)
        {
            GroupDataGridViewRow row = this.dgv.Rows[index] as GroupDataGridViewRow;
            if (row == null) return;
            FreshRowCells(row);
        }

        private void FreshRowCells(GroupDataGridViewRow row)
        {
            // For a model with a ControlDevice, serial and IP come from the device and the type is
            // blank. Type and serial become read-only, and IP is read-only when IsSmallLine is
            // set.
            if (row.Tag is AnalyzerViewModel)
            {
                AnalyzerViewModel tempDTO = (AnalyzerViewModel)row.Tag;

                if (tempDTO.ControlDevice != null)
                {
                    row.Cells[colSerialNo.Index].Value = tempDTO.ControlDevice.SerialNo;
                    row.Cells[colType.Index].Value = string.Empty;
                    row.Cells[colIP.Index].Value = tempDTO.ControlDevice.IP;
                    row.Cells[colIP.Index].ReadOnly = tempDTO.IsSmallLine;
                    row.Cells[colType.Index].ReadOnly = true;
                    row.Cells[colSerialNo.Index].ReadOnly = true;
                }
                else
                {
                    // For a standalone model, the cells come from its first IVD, and only this
                    // case fills the protocol cell.
                    row.Cells[colSerialNo.Index].Value = tempDTO.IVDs[0].SerialNo;
                    row.Cells[colIP.Index].Value = tempDTO.IVDs[0].IP;
                    row.Cells[colType.Index].Value = AnalyzerHelper.GetStrFromInstrumentType(tempDTO.IVDs[0].InstrumentType);
                    row.Cells[colProtocol.Index].Value = tempDTO.IVDs[0].ProtocolType;
                }
                row.Cells[colName.Index].Value = tempDTO.Name;
            }
            else if (row.Tag is IVDInfo)
            {
                // IVD child rows show name, serial, IP and type, but no protocol.
                IVDInfo tempDTO = (IVDInfo)row.Tag;
                row.Cells[colName.Index].Value = tempDTO.Name;
                row.Cells[colSerialNo.Index].Value = tempDTO.SerialNo;
                row.Cells[colIP.Index].Value = tempDTO.IP;
                row.Cells[colType.Index].Value = AnalyzerHelper.GetStrFromInstrumentType(tempDTO.InstrumentType);
            }
        }

        private bool IsIgnoreRow(GroupDataGridViewRow row)
        {
            // A row counts as ignorable when every cell that is not of type Image is null or an
            // empty string.
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (cell.ValueType.Name != "Image" && cell.Value != null && cell.Value != "")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
