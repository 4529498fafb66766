/*
 * Checks and saves the analyzer settings edited in this panel. The analyzer grid, the LIS grid and
 * the scanner panel are checked, and the first failure shows a tip at the cell at fault.
 * `SaveAnalyzerSet` turns `realData` into DTOs and sets each port from the default protocol of its
 * instrument type. It then sends them to the service on a background worker while a progress view
 * is shown. Helpers merge search results into `viewFlowData`, count analyzers by distinct IP, move
 * single analyzers into a flow line and build default names. They share `viewFlowData` and the
 * `dgv` rows, whose Tag is either an `AnalyzerViewModel` or an `IVDInfo`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AnalyzerSetPanel : SizeSensoryModulePanel
    {
        #region Validate

        /// <summary>
        /// Runs the checks in a fixed order: analyzer grid, then the LIS grid if visible, then the
        /// scanner panel if visible, then the total count. It returns false at the first failure.
        /// Rows that `IsIgnoreRow` marks are removed from the grid only when every analyzer row has
        /// passed.
        /// </summary>
        private bool ValidateInput()
        {
            // Writes the text of the floating IP editor into its cell before `EndEdit`, so an IP
            // still being typed is part of the check.
            this.SetIPCellValue(this.ipAddrCtrl);
            this.dgv.EndEdit();

            // Groups are expanded first, through the same handler the grid uses, so that collapsed
            // groups are handled like expanded ones before the rows are walked.
            this.ExpandRows();
            // `sns` is shared by single-analyzer rows and `IVDInfo` rows, so a serial number must
            // be unique across both kinds. `names` and `ips` are filled only from single-analyzer
            // rows.
            HashSet<string> sns = new HashSet<string>(), names = new HashSet<string>(), ips = new HashSet<string>();
            List<GroupDataGridViewRow> ignoreRows = new List<GroupDataGridViewRow>();
            foreach (GroupDataGridViewRow row in this.dgv.Rows)
            {
                // Ignored rows are gathered here and removed after the loop, because removing them
                // would change `dgv.Rows` while it is being enumerated.
                if (IsIgnoreRow(row))
                {
                    ignoreRows.Add(row);
                    continue;
                }
                if (row.Tag is AnalyzerViewModel)
                {
                    AnalyzerViewModel model = (AnalyzerViewModel)row.Tag;
                    // A non-null `ControlDevice` marks a flow-line row. Only its control IP,
                    // skipped for small lines, and its name are checked here. Its instruments are
                    // checked through their own `IVDInfo` rows.
                    if (model.ControlDevice != null)
                    {
                        if (!model.IsSmallLine && !CommunictionHelper.ValidateIpAddress(model.ControlDevice.IP))
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgv, this.colIP.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_IP_ADDRESS"));
                            return false;
                        }

                        if (model.Name == "CellaVision")
                        {
                            MRMsgTipsHelp.Instance.ShowTips(dgv, this.colName.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                            return false;
                        }
                        continue;
                    }

                    //-------设备验证
                    if (string.IsNullOrEmpty(model.IVDs[0].SerialNo) || sns.Contains(model.IVDs[0].SerialNo))
                    {
                        // An empty serial number and one already seen give the same tip. For
                        // example, a second row with serial S1 fails because S1 is already in
                        // `sns`.
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colSerialNo.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_SERIAL_NO"));
                        return false;
                    }
                    sns.Add(model.IVDs[0].SerialNo);

                    if (string.IsNullOrEmpty(model.IVDs[0].Name))
                    {
                        // The tips for an empty or repeated name are placed on the serial-number
                        // column, not the name column.
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colSerialNo.Index, row.Index, ResManager.GetString("IDS_ERROR_NAME_EMPTY"));
                        return false;
                    }
                    if (names.Contains(model.IVDs[0].Name))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colSerialNo.Index, row.Index, ResManager.GetString("IDS_ERROR_NAME_REPEAT"));
                        return false;
                    }
                    names.Add(model.IVDs[0].Name);

                    if (!CommunictionHelper.ValidateIpAddress(model.IVDs[0].IP))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colIP.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_IP_ADDRESS"));
                        return false;
                    }

                    // Only single analyzers are compared here. An IP used by a flow-line
                    // instrument row is never added to `ips`, so it does not clash with a single
                    // analyzer.
                    if (ips.Contains(model.IVDs[0].IP))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colSerialNo.Index, row.Index, ResManager.GetString("IDS_ERROR_IP_REPEAT"));
                        return false;
                    }
                    ips.Add(model.IVDs[0].IP);

                    // `InstrumentType.None` means no type was picked in the type column.
                    if (model.IVDs[0].InstrumentType == InstrumentType.None)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colType.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }

                    if (model.IVDs[0].Name == "CellaVision")
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colName.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }
                    continue;
                }
                //----校验关联的血生化设备
                if (row.Tag is IVDInfo)
                {
                    // Instrument rows under a flow line are checked for serial, IP format, type
                    // and the reserved name. They are not checked for repeated names or repeated
                    // IPs.
                    IVDInfo ivd = (IVDInfo)row.Tag;
                    if (string.IsNullOrEmpty(ivd.SerialNo) || sns.Contains(ivd.SerialNo))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colSerialNo.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_SERIAL_NO"));
                        return false;
                    }
                    sns.Add(ivd.SerialNo);

                    if (!CommunictionHelper.ValidateIpAddress(ivd.IP))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colIP.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_IP_ADDRESS"));
                        return false;
                    }

                    if (ivd.InstrumentType == InstrumentType.None)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colType.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }

                    if (ivd.Name == "CellaVision")
                    {
                        MRMsgTipsHelp.Instance.ShowTips(dgv, this.colName.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }
                }
            }

            // This point is reached only when all analyzer rows passed, so ignored rows stay in
            // the grid after any failure above.
            foreach (DataGridViewRow row in ignoreRows)
            {
                this.dgv.Rows.Remove(row);
            }

            //---lis
            var lisName = new HashSet<string>();
            if (this.pnlLis.Visible)
            {
                this.SetIPCellValue(this.ipAddrCtrlLis);
                this.dgvLis.EndEdit();
                HashSet<string> ipls = new HashSet<string>();
                foreach (DataGridViewRow row in this.dgvLis.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // A null cell is treated as an empty string, and every value is trimmed
                        // before it is checked, so a name with spaces around it counts the same as
                        // the bare name.
                        string cv = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
                        if (cell.ColumnIndex == this.colNameLis.Index)
                        {
                            if (string.IsNullOrEmpty(cv) || lisName.Contains(cv) || cv == "CellaVision")
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.dgvLis, this.colNameLis.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                                return false;
                            }
                            lisName.Add(cv);
                        }
                        else if (cell.ColumnIndex == this.colIPLis.Index)
                        {
                            if (!CommunictionHelper.ValidateIpAddress(cv) || ipls.Contains(cv))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.dgvLis, this.colIPLis.Index, row.Index, ResManager.GetString("IDS_SET_INVALID_IP_ADDRESS"));
                                return false;
                            }
                            ipls.Add(cv);
                        }
                        else if (cell.ColumnIndex == this.colPortLis.Index)
                        {
                            // `ValidateNetPort` signals an invalid port with `int.MinValue`, and
                            // any other result is accepted.
                            if (CommunictionHelper.ValidateNetPort(cv) == int.MinValue)
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.dgvLis, this.colPortLis.Index, row.Index, ResManager.GetString("IDS_INVALID_INPUT"));
                                return false;
                            }
                        }
                    }
                }
            }

            if (this.pnlScanner.Visible)
            {
                // The serial numbers from the analyzer grid and the LIS names are passed together,
                // with the cloud share directory names that already exist, to the hematology
                // scanner check.
                List<string> allNames = sns.ToList();
                allNames.AddRange(lisName.ToList());
                List<string> cloudFolders = UIHelper.GetLisShareDirectoryNames();//已经存在的云共享目录
                if (!ValidateHemaScannerInput(allNames, cloudFolders))
                {
                    return false;
                }
                if (!ValidateCellaVisionScannerInput())
                {
                    return false;
                }
            }

            // The limit counts flow lines, single analyzers by distinct IP and every LIS row, as
            // worked out in `GetAnalyzerCount`.
            if (GetAnalyzerCount() > UIHelper.MaxAnalyzerCount)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 展开分组行
        /// </summary>
        private void ExpandRows()
        {
            // The collapsed group rows are collected first, and the expand handler, called with
            // each row's current index, runs only after the enumeration of `dgv.Rows` has
            // finished.
            List<GroupDataGridViewRow> selectedRows = new List<GroupDataGridViewRow>();
            foreach (GroupDataGridViewRow r in dgv.Rows)
            {
                if (r.IsgroupRow && !r.Group.Expanded)
                {
                    selectedRows.Add(r);
                }
            }
            foreach (GroupDataGridViewRow r in selectedRows)
            {
                r.Group.Expanded = true;
                this.Ondgv_ExpandCollapseChanged(null, new ExpandCollapseChangedEventArgs(r.Index, r.Group.Expanded));
            }
        }


        #endregion


        #region Operations

        /// <summary>
        /// 保存分析仪设置
        /// </summary>
        private bool SaveAnalyzerSet(bool isActivelyChanged)
        {
            // `ret` stays false unless the worker's service call has returned true by the time
            // `BeginProgress` returns. The failure message below depends on that value.
            bool ret = false;
            AnalyzerInfo[] models = AnalyzerHelper.ViewModel2DTO(this.realData);
            //-----更换协议
            foreach (AnalyzerInfo ai in models)
            {
                // Uses `Order - 1` as the grid row index, so the type is read from the row at that
                // position. For example, Order 3 reads the type cell of row 2. The type text is
                // matched against the configured analyzer names. When several protocols match the
                // default, the last one wins.
                string instrumentName = this.dgv[this.colType.Index, ai.Order - 1].Value.ToString();
                foreach (AnalyzerSetInfo sai in this.analyzerProtocolCfgInfo.Analyzers)
                {
                    if (sai.Name == instrumentName)
                    {
                        foreach (ProtocolInfo pi in this.analyzerProtocolCfgInfo.Protocols)
                        {
                            if (pi.Name == sai.DefaultProtocol)
                            {
                                ai.IVDs[0].Port = pi.Port;
                            }
                        }
                    }
                }
            }
            BackgroundWorker worker = new BackgroundWorker();
            // The service call runs off the UI thread. The `finally` block ends the progress view
            // through `BeginInvoke` whether the call succeeds or throws.
            worker.DoWork += (s, e) =>
            {
                try
                {
                    ret = ClientServiceOP.Instance.AnalyzerManagerService.SetAnalyzers(models, isActivelyChanged);
                }
                finally
                {
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
                    }));
                }
            };

            ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            worker.RunWorkerAsync();
            // The progress view starts after the worker has been launched, with a 20 second (20 *
            // 1000 ms) limit.
            ProgressShowController.BeginProgress(this, this, new BeginWorkEventArgs(ResManager.GetStrOrId("IDS_REFRESH_CONNECTION_IN_PROCESS"),
                                                  20 * 1000, false));

            if (!ret)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            // These refresh steps run whether or not the save succeeded.
            AnalyzerCfgModel.Instance.TryUpdateBindingAnalyzerName();
            AnalyzerCfgModel.Instance.RaiseAnalyzerChanged();
            ClientServiceOP.Instance.AnalyzerManagerService.SynchroOpt();
            return ret;
        }

        private bool SaveCellaVisionCommunicationConfig()
        {
            CellaVisionCommunicationSpecification cellaVisionCommunication = this.GetCellaVisionCommunicationFromUI();
            // The service result is passed back unchanged.
            bool isSuccess = ClientServiceOP.Instance.AnalyzerManagerService.SetCellaVisionCommunicationConfig(cellaVisionCommunication);
            return isSuccess;
        }

        /// <summary>
        /// 保存CV订单设置
        /// </summary>
        private bool SaveCellaVisionOrderSetup()
        {
            bool ret = false;
            var configInfo = GetCVOrderSetupFromUI();
            // The value from the UI is sent as is, and the service result is passed back to the
            // caller.
            ret = ClientServiceOP.Instance.ServerConfigService.SetCellaVisionOrderStup(configInfo);
            return ret;
        }

        #endregion


        #region Helpers

        /// <summary>
        /// For each single-analyzer row that shares the IP of `groupRow`, `groupRow` included, the
        /// model is dropped from `viewFlowData` by reference and its row is removed. Its one
        /// instrument then moves into `flowLine` and gets a new row placed after the flow line's
        /// existing children.
        /// </summary>
        private void Single2Flowline(GroupDataGridViewRow groupRow, AnalyzerViewModel flowLine)
        {
            List<GroupDataGridViewRow> sameIpRows = this.GetSameIPOfSingleRows(groupRow);
            foreach (GroupDataGridViewRow r in sameIpRows)
            {
                AnalyzerViewModel model = (AnalyzerViewModel)r.Tag;
                this.viewFlowData.RemoveAll(p => object.ReferenceEquals(p, model));
                this.dgv.Rows.Remove(r);

                IVDInfo ivd = model.IVDs[0];
                flowLine.IVDs.Add(ivd);
                // The moved instrument is cleared from the old model, so the model no longer holds
                // it once it is out of `viewFlowData`.
                model.IVDs.Clear();

                foreach (GroupDataGridViewRow lineRow in this.dgv.Rows)
                {
                    if (lineRow.Tag == flowLine)
                    {
                        // The count already includes the added instrument. For example, with the
                        // flow-line row at index 4 and 2 instruments now, the new row goes in at
                        // index 6.
                        int index2Insert = lineRow.Index + flowLine.IVDs.Count;
                        this.InsertRow(index2Insert, ivd, lineRow.Group);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns `groupRow` first. An empty IP returns only `groupRow`. Otherwise every other
        /// single analyzer (no `ControlDevice`) whose first instrument has the same IP is added.
        /// </summary>
        private List<GroupDataGridViewRow> GetSameIPOfSingleRows(GroupDataGridViewRow groupRow)
        {
            List<GroupDataGridViewRow> rows = new List<GroupDataGridViewRow>();
            rows.Add(groupRow);
            string ip = ((AnalyzerViewModel)groupRow.Tag).IVDs[0].IP;
            if (!string.IsNullOrEmpty(ip))
            {
                foreach (GroupDataGridViewRow r in this.dgv.Rows)
                {
                    if (r.Tag is AnalyzerViewModel && r != groupRow)
                    {
                        AnalyzerViewModel model = (AnalyzerViewModel)r.Tag;
                        if (model.ControlDevice == null && model.IVDs[0].IP == ip)
                        {
                            rows.Add(r);
                        }
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Collects `groupRow` and every other instrument row with the same IP that
        /// `SearchAnalyzerByIVD` places in the same analyzer. If neither row has an owner, both
        /// owners are null and they also match.
        /// </summary>
        private List<GroupDataGridViewRow> GetSameIPOfFlowLineIVDRows(GroupDataGridViewRow groupRow)
        {
            List<GroupDataGridViewRow> rows = new List<GroupDataGridViewRow>();
            rows.Add(groupRow);
            IVDInfo ivdinfo = (IVDInfo)groupRow.Tag;
            string ip = ivdinfo.IP;
            if (!string.IsNullOrEmpty(ip))
            {
                AnalyzerViewModel model = this.SearchAnalyzerByIVD(ivdinfo);
                foreach (GroupDataGridViewRow r in this.dgv.Rows)
                {
                    if (r.Tag is IVDInfo && r != groupRow)
                    {
                        IVDInfo ivd = (IVDInfo)r.Tag;
                        AnalyzerViewModel otherModel = this.SearchAnalyzerByIVD(ivd);
                        if (otherModel == model && ivd.IP == ip)
                        {
                            rows.Add(r);
                        }
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// 获取分析仪的总数
        /// </summary>
        private int GetAnalyzerCount(string singleIp = null)
        {
            // Each flow line counts once. Each single analyzer with an empty IP counts once.
            // Single analyzers that share an IP count once together. A given `singleIp` is entered
            // into the set first, so analyzers with that IP add nothing. LIS rows are added at the
            // end. For example, one flow line, singles with IPs A, A, empty and B, and 2 LIS rows
            // give 1+1+1+1+2 = 6, or 5 when `singleIp` is A.
            int count = 0;

            HashSet<string> ips = new HashSet<string>();
            if (!string.IsNullOrEmpty(singleIp))
            {
                ips.Add(singleIp);
            }
            foreach (var analyzer in this.viewFlowData)
            {
                if (analyzer.ControlDevice != null)
                {
                    count++;
                }
                else if (string.IsNullOrEmpty(analyzer.IVDs[0].IP))
                {
                    count++;
                }
                else if (!ips.Contains(analyzer.IVDs[0].IP))
                {
                    ips.Add(analyzer.IVDs[0].IP);
                    count++;
                }
            }
            return count + this.dgvLis.Rows.Count;
        }

        /// <summary>
        /// 生成默认分析仪设备名称
        /// </summary>
        private string GenerateDefaulName(bool isSmallLine)
        {
            // Tries the prefix, then prefix_1, prefix_2 and so on until no name clashes. For a
            // small line only small-line flow lines count as a clash, and for any other line every
            // flow line does. With X and X_1 taken, the result is X_2.
            string prefix = isSmallLine ? ResManager.GetString("IDS_SET_DEFAULT_NAME_CAL3000") : ResManager.GetString("IDS_SET_DEFAULT_NAME_CAL8000");
            string postfix = string.Empty;
            int counter = 0;
            List<AnalyzerViewModel> flowLines = this.GetFlowLines();
            while (flowLines.FirstOrDefault(p => (isSmallLine ? p.IsSmallLine : true) && p.Name == prefix + postfix) != null)
            {
                counter++;
                postfix = "_" + counter.ToString();
            }
            return prefix + postfix;
        }

        /// <summary>
        /// 获取流水线设备
        /// </summary>
        private List<AnalyzerViewModel> GetFlowLines()
        {
            List<AnalyzerViewModel> models = new List<AnalyzerViewModel>();
            // Only entries with a `ControlDevice` are flow lines, and single analyzers are left
            // out.
            foreach (var analyzer in this.viewFlowData)
            {
                if (analyzer.ControlDevice != null)
                {
                    models.Add(analyzer);
                }
            }
            return models;
        }

        private bool RefreshUI(List<AnalyzerViewModel> list)
        {
            // A null or empty result leaves the view unchanged and returns false.
            if (list == null || list.Count == 0)
            {
                return false;
            }
            if (this.viewFlowData == null || this.viewFlowData.Count == 0)
            {
                // When nothing is shown yet, the search list itself becomes `viewFlowData`.
                this.viewFlowData = list;
            }
            else
            {
                foreach (AnalyzerViewModel analyzer in list)
                {
                    // Recomputed on each pass, so a flow line added earlier in this loop can be
                    // matched by a later one.
                    List<AnalyzerViewModel> flowLines = this.GetFlowLines();
                    if (analyzer.ControlDevice != null)
                    {
                        // Matches a large flow line whose control IP is empty or equal to the
                        // found one. A new line is added only while the count is under the limit.
                        var same = flowLines.FirstOrDefault(p => !p.IsSmallLine && (string.IsNullOrEmpty(p.ControlDevice.IP) || p.ControlDevice.IP == analyzer.ControlDevice.IP));
                        if (same == null)
                        {
                            if (this.GetAnalyzerCount() < UIHelper.MaxAnalyzerCount)
                            {
                                this.viewFlowData.Add(analyzer);
                            }
                        }
                        else
                        {
                            same.ControlDevice.IP = analyzer.ControlDevice.IP;
                            same.ControlDevice.SerialNo = analyzer.ControlDevice.SerialNo;
                            // An existing name is kept and is only filled in when it is empty.
                            same.Name = string.IsNullOrEmpty(same.Name) ? analyzer.Name : same.Name;
                            foreach (var ivd in same.IVDs)
                            {
                                // Instruments already held whose serial is missing from the search
                                // result are appended to the found list, unless their serial is
                                // empty. Those found in both keep the existing name if it is not
                                // empty. The merged found list then replaces `same.IVDs`.
                                IVDInfo sameIVD = analyzer.IVDs.FirstOrDefault(p => !string.IsNullOrEmpty(p.SerialNo) && p.SerialNo == ivd.SerialNo);
                                if (sameIVD == null)
                                {
                                    if (!string.IsNullOrEmpty(ivd.SerialNo))
                                    {
                                        analyzer.IVDs.Add(ivd);
                                    }
                                }
                                else
                                {
                                    sameIVD.Name = string.IsNullOrEmpty(ivd.Name) ? sameIVD.Name : ivd.Name;
                                }
                            }
                            same.IVDs = analyzer.IVDs;
                        }
                    }
                    else
                    {
                        // Matches a single analyzer whose serial is empty or equal to the found
                        // one, and copies its connection fields over while keeping an existing
                        // name.
                        var same = this.viewFlowData.FirstOrDefault(p => p.ControlDevice == null && (string.IsNullOrEmpty(p.IVDs[0].SerialNo) || p.IVDs[0].SerialNo == analyzer.IVDs[0].SerialNo));
                        if (same == null)
                        {
                            // The found IP is entered into the set first, so existing single
                            // analyzers at that IP are left out of the count used for the limit.
                            if (this.GetAnalyzerCount(analyzer.IVDs[0].IP) < UIHelper.MaxAnalyzerCount)
                            {
                                this.viewFlowData.Add(analyzer);
                            }
                        }
                        else
                        {
                            same.IVDs[0].IP = analyzer.IVDs[0].IP;
                            same.IVDs[0].InstrumentType = analyzer.IVDs[0].InstrumentType;
                            same.IVDs[0].SerialNo = analyzer.IVDs[0].SerialNo;
                            same.IVDs[0].ProtocolType = analyzer.IVDs[0].ProtocolType;
                            same.IVDs[0].Name = string.IsNullOrEmpty(same.IVDs[0].Name) ? analyzer.IVDs[0].Name : same.IVDs[0].Name;
                            same.IVDs[0].Port = analyzer.IVDs[0].Port;
                        }
                    }
                }
            }
            this.RefreshFlowLine();
            return true;
        }

        /// <summary>
        /// Counts the instruments of one analyzer by distinct IP, with each empty IP counted on its
        /// own. A null model gives 0. For example, IPs A, A, empty and B give 3.
        /// </summary>
        private int GetAnalyzerDisaffinityIPIVDCount(AnalyzerViewModel model)
        {
            int count = 0;
            if (model != null)
            {
                HashSet<string> ips = new HashSet<string>();
                foreach (IVDInfo i in model.IVDs)
                {
                    if (string.IsNullOrEmpty(i.IP))
                    {
                        count++;
                    }
                    else if (!ips.Contains(i.IP))
                    {
                        ips.Add(i.IP);
                        count++;
                    }
                }
            }
            return count;
        }

        private void SetIPCellValue(IPAddrCtrl ctrl)
        {
            // The editor's Tag holds the cell it is editing. Without one, or with a cell no longer
            // in a grid, nothing changes.
            DataGridViewCell cell = ctrl.Tag as DataGridViewCell;
            if (cell == null || cell.DataGridView == null)
            {
                return;
            }
            cell.DataGridView.BringToFront();
            // After the grid is brought to the front, the editor text is written into the cell and
            // the editor is hidden.
            cell.Value = ctrl.Text;
            ctrl.Visible = false;
        }

        /// <summary>
        /// Returns the first analyzer whose instrument list contains `ivd`, or null if none does.
        /// </summary>
        private AnalyzerViewModel SearchAnalyzerByIVD(IVDInfo ivd)
        {
            foreach (AnalyzerViewModel vm in this.viewFlowData)
            {
                if (vm.IVDs.Contains(ivd))
                {
                    return vm;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the search on a background worker with an 11000 ms progress view, and the progress
        /// calls are posted to the UI thread through `BeginInvoke`. When the worker completes, a
        /// notice is shown if nothing was found. `handle` is then always called, with null when the
        /// search threw before `list` was set.
        /// </summary>
        private void AutoSearch(Func<List<AnalyzerViewModel>, bool> handle, string title)
        {
            List<AnalyzerViewModel> list = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, ex) =>
            {
                try
                {
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
                        ProgressShowController.BeginProgress(this, this, new BeginWorkEventArgs(title, 11000, false));
                    }));
                    AnalyzerInfo[] lines = ClientServiceOP.Instance.AnalyzerManagerService.SearchAnalyzers();
                    list = AnalyzerHelper.DTO2ViewModel(lines);
                }
                finally
                {
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
                    }));
                }
            };
            worker.RunWorkerCompleted += (s, ex) => 
            {
                if (list == null || list.Count == 0)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_IP_DETECT_NOTHING"));
                }
                handle(list);
            };
            worker.RunWorkerAsync();
        }

        #endregion
    }
}
