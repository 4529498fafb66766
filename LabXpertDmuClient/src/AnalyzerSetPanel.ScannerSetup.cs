/*
 * Validates and collects the scanner settings entered in the analyzer setup panel, and handles
 * moving rows in a grid up and down. For hematology slide scanners, ValidateHemaScannerInput first
 * calls GetHemaScannerAnalyzerModelFromUI. That call writes each grid row's cell values into the
 * AnalyzerViewModel held in the row's Tag. The models are then checked for unique names and for
 * distinct, valid receive and send folders. CellaVision settings come from text boxes, check boxes
 * and a combo box. Each parser falls back to the cellaVisionScannerPort or cellaVisionWBCCount
 * field when the text is not an integer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AnalyzerSetPanel : SizeSensoryModulePanel
    {
        #region 单元格输入校验
        /// <summary>
        /// Returns false at the first bad row, after showing a tip on the offending cell. Names
        /// must be non-empty, unique within the grid and absent from otherSerialNos, and they may
        /// not be the reserved "CellaVision". Folders must pass IsFolderNameValid and must not
        /// appear in existShareDirs. No folder may repeat across receive and send folders of any
        /// row, compared case-insensitively. Null lists are treated as empty.
        /// </summary>
        private bool ValidateHemaScannerInput(List<string> otherSerialNos, List<string> existShareDirs)
        {
            //先结束当前单元格编辑，以确保数据实体更新(checkbox需要)
            this.setupHemaScanner.EndEdit();
            //这里存储本次已经存的的共享路径，用于共享目录验证
            HashSet<string> serialNos = new HashSet<string>();
            // Case-insensitive, so "Recv" and "recv" in two rows count as a repeat. The serialNos
            // set above uses the default case-sensitive comparer.
            HashSet<string> shareDirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int rowIndex = 0;
            if (otherSerialNos == null)
            {
                otherSerialNos = new List<string>();
            }
            if (existShareDirs == null)
            {
                existShareDirs = new List<string>();
            }
            // Builds the models by writing the grid values into each row's Tag model. Calling this
            // validator therefore also updates those models, even when it returns false.
            var hemaScannerAnalyzersToUpdate = GetHemaScannerAnalyzerModelFromUI();
            if (hemaScannerAnalyzersToUpdate != null && hemaScannerAnalyzersToUpdate.Count > 0)
            {
                foreach (var current in hemaScannerAnalyzersToUpdate)
                {
                    string serialNo = current.Name;
                    // otherSerialNos.Contains is case-sensitive, so a name differing only in case
                    // from an existing one passes here.
                    if (string.IsNullOrEmpty(serialNo) || serialNos.Contains(serialNo)
                                      || otherSerialNos.Contains(serialNo)
                                      || serialNo == "CellaVision")
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHemaScannerName.Index, rowIndex, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }
                    serialNos.Add(serialNo);

                    // A model without IVDs fails silently, with no tip shown.
                    if (current.IVDs == null || current.IVDs.Count == 0)//设计上不存在这种情况
                    {
                        return false;
                    }
                    //接收目录
                    string recvDir = current.IVDs[0].ReceiveDir;
                    // An existing share directory blocks the folder regardless of case.
                    if (!FileSystemOperator.IsFolderNameValid(recvDir) || existShareDirs.Any(p => p.ToLower() == recvDir.ToLower()))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHemaScannerReceiveDir.Index, rowIndex, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }
                    // Catches a receive folder that equals any receive or send folder of an
                    // earlier row.
                    if (shareDirs.Contains(recvDir))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHemaScannerReceiveDir.Index, rowIndex, ResManager.GetStrOrId("IDS_HEMA_FILENAME_REPEAT"));
                        return false;
                    }
                    shareDirs.Add(recvDir);

                    //发送目录
                    string sendDir = current.IVDs[0].SendDir;
                    if (!FileSystemOperator.IsFolderNameValid(sendDir) || existShareDirs.Any(p => p.ToLower() == sendDir.ToLower()))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHeamScannerSendDir.Index, rowIndex, ResManager.GetString("IDS_INVALID_INPUT"));
                        return false;
                    }
                    // Within one row, the send folder must differ from the receive folder.
                    if (string.Equals(recvDir, sendDir, StringComparison.OrdinalIgnoreCase))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHeamScannerSendDir.Index, rowIndex, ResManager.GetStrOrId("IDS_LIS_SET_FILE_NOTE_CHANGE_DIR"));
                        return false;
                    }
                    // Catches a send folder already used as any folder in an earlier row.
                    if (shareDirs.Contains(sendDir))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.setupHemaScanner, this.colHeamScannerSendDir.Index, rowIndex, ResManager.GetStrOrId("IDS_HEMA_FILENAME_REPEAT"));
                        return false;
                    }
                    shareDirs.Add(sendDir);

                    rowIndex++;
                }
            }

            return true;
        }

        private bool ValidateCellaVisionScannerInput()
        {
            #region 端口验证
            // All checks apply only when the CellaVision option is selected; otherwise the method
            // returns true.
            if (this.rbConnectCellaVision.Checked)
            {
                /*
                * 验证要求：
                * 1. 验证输入值是否为有效的数字
                * 2. 验证输入值是否为有效的TCP端口
                * 3. 验证输入的端口是否被当前服务使用, 如果被当前服务使用, 则需检查是否CellaVision的端口被当前服务使用
                * 检查相应值
                */
                int port = CommunictionHelper.ValidateNetPort(this.tbCellaVisionPort.Text);
                var occupiedPorts = CommunictionHelper.GetServerOccupiedTCPPort();
                // ValidateNetPort signals an unusable value with int.MinValue.
                if (port == int.MinValue)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.tbCellaVisionPort, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }
                // An occupied port is accepted only if it is the port already stored for the
                // CellaVision channel, which the running service may hold itself. Example: stored
                // 5000 and entered 5000 gives portChanged false, so it passes even though
                // occupied. Entering an occupied 5001 fails.
                bool portChanged = true;
                var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                // A null analyzer list from the service is treated as empty, so any occupied port
                // counts as changed.
                List<AnalyzerInfo> analyzersOld = analyzers == null ? new List<AnalyzerInfo>() : analyzers.ToList();
                var analyzerOld = analyzersOld.FirstOrDefault(p => p.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CellaVisionChannel);
                if (analyzerOld != null && analyzerOld.IVDs != null && analyzerOld.IVDs.Count > 0)
                {
                    var ivd = analyzerOld.IVDs[0];
                    if (ivd.Port == port)
                    {
                        portChanged = false;
                    }
                }
                bool isPortUsed = occupiedPorts.Contains(port);
                if (isPortUsed)
                {
                    if (portChanged)
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.tbCellaVisionPort, ResManager.GetStrOrId("IDS_PORT_EXISTED"));
                        return false;
                    }
                }
                #endregion
                #region WBC分类数目
                string numStr = this.tbCellaVisionWBCCount.Text;
                // Only checks that the text parses as an integer; no range is enforced here.
                int? numDigit = ConvertHelper.TryParseInt(numStr);
                if (numDigit == null)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.tbCellaVisionWBCCount, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }
                #endregion
            }

            return true;
        }

        /// <summary>
        /// Returns an empty list when the hematology option is not selected. Each returned model is
        /// the row's own Tag object, updated in place, not a copy. Rows whose Tag is not an
        /// AnalyzerViewModel are skipped.
        /// </summary>
        private List<AnalyzerViewModel> GetHemaScannerAnalyzerModelFromUI()
        {
            List<AnalyzerViewModel> hemaScannerAnalyzersToUpdate = new List<AnalyzerViewModel>();
            if (this.rbConnectHema.Checked)
            {
                AnalyzerViewModel tmpModel = null;
                foreach (DataGridViewRow row in this.setupHemaScanner.Rows)
                {
                    tmpModel = row.Tag as AnalyzerViewModel;
                    if (tmpModel != null) //理论上这里不可能为空
                    {
                        // Empty cells become empty strings and values are trimmed, so a blank name
                        // reaches the validator as "".
                        tmpModel.Name = row.Cells[this.colHemaScannerName.Index].Value == null ? string.Empty : row.Cells[this.colHemaScannerName.Index].Value.ToString().Trim();
                        // Assumes IVDs[0] exists; the IVD mirrors the name as both its Name and
                        // SerialNo.
                        tmpModel.IVDs[0].Name = tmpModel.Name;
                        tmpModel.IVDs[0].ReceiveDir = row.Cells[this.colHemaScannerReceiveDir.Index].Value == null ? string.Empty : row.Cells[this.colHemaScannerReceiveDir.Index].Value.ToString().Trim();
                        tmpModel.IVDs[0].SendDir = row.Cells[this.colHeamScannerSendDir.Index].Value == null ? string.Empty : row.Cells[this.colHeamScannerSendDir.Index].Value.ToString().Trim();
                        tmpModel.IVDs[0].IP = string.Empty;
                        // Every hematology scanner IVD gets the same fixed port and an empty IP;
                        // neither comes from the grid.
                        tmpModel.IVDs[0].Port = 19633;
                        tmpModel.IVDs[0].SerialNo = tmpModel.Name;
                        tmpModel.IVDs[0].InstrumentType = InstrumentType.HemaSlideScanner;
                        hemaScannerAnalyzersToUpdate.Add(tmpModel);
                    }
                }
            }
            return hemaScannerAnalyzersToUpdate;
        }

        /// <summary>
        /// Builds a single fresh model on the CellaVision channel when that option is selected,
        /// otherwise returns an empty list. Its IVD name matches the name the hematology validator
        /// rejects.
        /// </summary>
        private List<AnalyzerViewModel> GetCellaVisionAnalyzerModelFromUI()
        {
            List<AnalyzerViewModel> cellaVisionAnalyzersToUpdate = new List<AnalyzerViewModel>();
            if (this.rbConnectCellaVision.Checked)
            {
                AnalyzerViewModel tmpModel = new AnalyzerViewModel();
                tmpModel.Channel = Quavito.Hematology.CommonTypes.AnalyzerChannelType.CellaVisionChannel;
                tmpModel.Name = string.Empty;
                int scannerPort = this.GetCellaVisionScannerPortFromUI();
                tmpModel.IVDs.Add(new IVDInfo()
                {
                    IP = string.Empty,
                    Port = scannerPort,
                    SerialNo = string.Empty,
                    Name = "CellaVision",
                    InstrumentType = InstrumentType.CVSlideScanner,
                });
                cellaVisionAnalyzersToUpdate.Add(tmpModel);
            }
            return cellaVisionAnalyzersToUpdate;
        }

        /// <summary>
        /// int.TryParse sets port to 0 on failure, so the field value is returned explicitly in
        /// that case. Example: "abc" returns cellaVisionScannerPort; "8080" returns 8080.
        /// </summary>
        private int GetCellaVisionScannerPortFromUI()
        {
            int port = this.cellaVisionScannerPort;
            string portString = this.tbCellaVisionPort.Text;
            bool tSuccess = int.TryParse(portString, out port);
            if (!tSuccess)
            {
                return this.cellaVisionScannerPort;
            }
            return port;
        }

        /// <summary>
        /// The encoding name falls back in order: the combo box selection, then the first
        /// dictionary entry flagged IsDefault, then an empty string when neither exists.
        /// </summary>
        private CellaVisionCommunicationSpecification GetCellaVisionCommunicationFromUI()
        {
            CellaVisionConfigEncodingEntry[] encodings = ClientServiceOP.Instance.DictionaryService.CellaVisionEncodings;
            CellaVisionConfigEncodingEntry defaultEncoding = encodings == null ? null : encodings.FirstOrDefault(e => e.IsDefault);
            CellaVisionConfigEncodingEntry currentEncoding = this.cmbCVEncoding.SelectedItem as CellaVisionConfigEncodingEntry;
            currentEncoding = currentEncoding == null ? defaultEncoding : currentEncoding;
            CellaVisionCommunicationSpecification cvCommunicationSpec = new CellaVisionCommunicationSpecification()
            {
                EncodingAppConfigName = currentEncoding == null ? string.Empty : currentEncoding.Name,
            };
            return cvCommunicationSpec;
        }

        /// <summary>
        /// Collects the three mode check boxes and the WBC count into one order-setup object.
        /// </summary>
        private CellaVisionOrderSetupConfigDto GetCVOrderSetupFromUI()
        {
            return new CellaVisionOrderSetupConfigDto()
            {
                IsWBCModeUse = this.cbxCellaVisionWBCMode.Checked,
                IsRBCModeUse = this.cbxCellaVisionRBCMode.Checked,
                IsPLTModeUse = this.cbxCellaVisionPLTMode.Checked,
                CellaVisionWBCCount = this.GetCellaVisionWBCCountFromUI(),
            };
        }

        /// <summary>
        /// Uses the same fallback as the port: unparsable text yields the cellaVisionWBCCount field
        /// rather than 0.
        /// </summary>
        private int GetCellaVisionWBCCountFromUI()
        {
            int val = this.cellaVisionWBCCount;
            string valString = this.tbCellaVisionWBCCount.Text;
            bool tSuccess = int.TryParse(valString, out val);
            if (!tSuccess)
            {
                return this.cellaVisionWBCCount;
            }
            return val;
        }

        /// <summary>
        /// Keeps at least one mode selected. With two or three checked, all boxes are enabled. With
        /// exactly one checked, only that box is disabled and the others keep their current Enabled
        /// state. Example: WBC and RBC checked, then RBC unchecked, leaves WBC disabled.
        /// </summary>
        private void OnCellaVisionModeChanged(object sender, EventArgs e)
        {
            /*
             * 当至少有二个CellaVision模式选中时，所有模式都可选
             * 如果只有一个模式被选中时，则这个模式不可以取消选中
             */
            bool isWBCModeChecked = this.cbxCellaVisionWBCMode.Checked;
            bool isRBCModeChecked = this.cbxCellaVisionRBCMode.Checked;
            bool isPLTModeChecked = this.cbxCellaVisionPLTMode.Checked;
            int checkedCount = 0;
            if (isWBCModeChecked)
            {
                checkedCount++;
            }
            if (isRBCModeChecked)
            {
                checkedCount++;
            }
            if (isPLTModeChecked)
            {
                checkedCount++;
            }
            if (checkedCount >= 2)
            {
                this.cbxCellaVisionWBCMode.Enabled = true;
                this.cbxCellaVisionRBCMode.Enabled = true;
                this.cbxCellaVisionPLTMode.Enabled = true;
            }
            else
            {
                if (isWBCModeChecked)
                {
                    this.cbxCellaVisionWBCMode.Enabled = false;
                    return;
                }
                if (isRBCModeChecked)
                {
                    this.cbxCellaVisionRBCMode.Enabled = false;
                    return;
                }
                if (isPLTModeChecked)
                {
                    this.cbxCellaVisionPLTMode.Enabled = false;
                    return;
                }
                // Reached only when no mode is checked; it logs the states and leaves every box's
                // Enabled state as it was.
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerSetPanel.OnCellaVisionModeChanged: Unexpected occur, checkedCount={0}, isWBCModeChecked={1}, isRBCModeChecked={2}, isPLTModeChecked={3}", new object[]
                {
                    checkedCount.ToString(),
                    isWBCModeChecked,
                    isRBCModeChecked,
                    isPLTModeChecked
                });
            }
        }

        /// <summary>
        /// Looks for the first model on the CellaVision channel. If that model has an IVD, it
        /// returns the first IVD's port and sets hasCellaVisionScanner to true. In every other
        /// case, including a null list, it returns cellaVisionScannerPort with the flag false.
        /// </summary>
        private int GetCellaVisionPort(List<AnalyzerViewModel> analyzerModels, out bool hasCellaVisionScanner)
        {
            hasCellaVisionScanner = false;
            if (analyzerModels == null)
            {
                return this.cellaVisionScannerPort;
            }
            var currentCellaVision = analyzerModels.FirstOrDefault(p => p.Channel == Quavito.Hematology.CommonTypes.AnalyzerChannelType.CellaVisionChannel);
            if (currentCellaVision != null)
            {
                if (currentCellaVision.IVDs != null && currentCellaVision.IVDs.Count > 0)
                {
                    int port = currentCellaVision.IVDs[0].Port;
                    hasCellaVisionScanner = true;
                    return port;
                }
                else
                {
                    return this.cellaVisionScannerPort;
                }
            }
            return this.cellaVisionScannerPort;
        }
        #endregion
        #region USER INTERFACE EVENT HANDLERS
        /// <summary>
        /// Moves the first selected row by offset, for example -1 or +1. It does nothing when no
        /// row is selected or when the target falls outside 0..Rows.Count-1. Example: with 3 rows,
        /// moving row 2 by +1 gives index 3, which is rejected.
        /// </summary>
        private void MoveSelectRowToOffset(DataGridView dgv, int offset)
        {
            try
            {
                var selectedRows = dgv.SelectedRows;
                var selectedRow = selectedRows.Count > 0 ? selectedRows[0] : null;
                if (selectedRow == null)
                {
                    return;
                }
                int newIndex = selectedRow.Index + offset;
                bool isAvailable = newIndex >= 0 && newIndex < dgv.Rows.Count;
                if ((!isAvailable) || (selectedRow.Index == newIndex))
                {
                    return;
                }
                // Moving is done by removing and re-inserting the same row object at the target
                // index.
                dgv.Rows.Remove(selectedRow);
                dgv.Rows.Insert(newIndex, selectedRow);
                //setSelectedRow !!
                selectedRow.Selected = true;
                // Selection is set again and the current cell is placed on the moved row, so the
                // selection follows the row to its new place.
                dgv.CurrentCell = selectedRow.Cells[0];
            }
            catch (Exception ex)
            {
                // Every exception is logged; only those ExceptionHelper classes as critical are
                // rethrown, and others are swallowed.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the first selected row to an absolute index without a range check. An out-of-range
        /// index makes Insert throw, which the catch below logs.
        /// </summary>
        private void MoveSelectRowToPosition(DataGridView dgv, int index)
        {
            try
            {
                var selectedRows = dgv.SelectedRows;
                var selectedRow = selectedRows.Count > 0 ? selectedRows[0] : null;
                if (selectedRow == null)
                {
                    return;
                }
                if (selectedRow.Index == index)
                {
                    return;
                }
                dgv.Rows.Remove(selectedRow);
                dgv.Rows.Insert(index, selectedRow);
                //setSelectedRow !!
                selectedRow.Selected = true;
                dgv.CurrentCell = selectedRow.Cells[0];
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the selected row of dgv to the top.
        /// </summary>
        private void btnMoveToTop_Click(object sender, EventArgs e)
        {
            MoveSelectRowToPosition(this.dgv, 0);
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveSelectRowToOffset(this.dgv, -1);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveSelectRowToOffset(this.dgv, 1);
        }

        /// <summary>
        /// RowCount-1 is taken before the removal. After the selected row is removed the count
        /// drops by one, so inserting at that index appends the row. Example: 5 rows and index 4;
        /// after removal there are 4 rows, and Insert(4) places the row last.
        /// </summary>
        private void btnMoveToBottom_Click(object sender, EventArgs e)
        {
            MoveSelectRowToPosition(this.dgv, this.dgv.RowCount - 1);
        }
        #endregion

        /// <summary>
        /// When disposing is true, releases the components container if present, then defers to the
        /// base panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
