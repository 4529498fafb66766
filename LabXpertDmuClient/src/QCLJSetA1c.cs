/*
 * Quality-control L-J settings view for A1c, built on the blood routine settings view. It narrows
 * the parameter grid to one group of columns and hides the sub type, analyse mode, sample mode and
 * sample ID columns of the file grid. New models default to whole blood at Normal level, and only
 * Normal and Abnormal levels are offered. A button switches the displayed A1c reference parameter
 * between the two keys of a1cRefParams. Each click saves the choice through the QC management
 * service, then switches the current model's standard, relabels the button and refreshes the
 * multi-QC view model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Linq;

using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class QCLJSetA1c : QCLJSetBloodRoutine
    {
        // reference parameter name and names
        static Dictionary<string, string> a1cRefParams = new Dictionary<string, string>()
        {
            { DictionaryServiceOP.ParamNameWords.Hba1cNgsp, "IDS_QC_USE_IFCC" },
            { DictionaryServiceOP.ParamNameWords.Hba1cIfcc, "IDS_QC_USE_NGSP" }
        };

        public QCLJSetA1c()
        {
            InitializeComponent();
            // Overrides the Font scaling mode set inside InitializeComponent, so it must come
            // after that call.
            this.AutoScaleMode = AutoScaleMode.None;
            GroupColumns = new List<Dictionary<ParamDgvColumnType, DataGridViewColumn>>()
            {
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(
                    ParamDgvColumnType.ParamName, colParam1,
                    ParamDgvColumnType.ReferenceValue, colValue1,
                    ParamDgvColumnType.LimitOff, colSD1,
                    ParamDgvColumnType.Mean, colSetValue1,
                    ParamDgvColumnType.SD, colSetSD1)
            };
            // Hides every grid column outside the single group, which means GroupColumns must be
            // assigned first.
            HideParamDgvColumn(GroupColumns.SelectMany(p => p.Values));
        }

        protected override void InitFileDgv()
        {
            base.InitFileDgv();
            colSubType.Visible = false;
            colAnalyseMode.Visible = false;
            colSampleMode.Visible = false;
            colSampleID.Visible = false;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            UpdateBtnChangeRefTypeText();
        }

        protected override void InitDefaultModel()
        {
            base.InitDefaultModel();

            DefaultModel.QCCountInfo.BloodMode = Quavito.Hematology.CommonTypes.BloodMode.WholeBlood;
            DefaultModel.QCMaterialInfo.Level = Quavito.Hematology.CommonTypes.QCMaterialLevel.Normal;
            // The analyze mode comes from the channel type rather than being fixed like blood mode
            // and level.
            DefaultModel.QCCountInfo.AnalyzeMode = QCHelper.GetDefaultAnalyzeMode(instrumentQCChannelType);
        }

        protected override void InitLevel()
        {
            colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Normal));
            colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Abnormal));
        }

        protected override void InitCountMode()
        {
            // Without IVD info the existing sample mode items are left untouched, whereas a null
            // result from the service clears them.
            if (CurrentQCSupportIVDInfo == null)
            {
                return;
            }

            var dic = ClientServiceOP.Instance.QCManagementService.GetLJQcCountModes(CurrentQCSupportIVDInfo.InstrumentType, instrumentQCChannelType);
            if (dic == null)
            {
                colSampleMode.Items.Clear();
                return;
            }

            // setModeCollection turns the service result into display names, which are appended in
            // the order returned.
            List<string> sampleModes = setModeCollection.Init(dic, CurrentQCSupportIVDInfo.InstrumentType, instrumentQCChannelType);
            foreach (var sampleMode in sampleModes)
            {
                colSampleMode.Items.Add(sampleMode);
            }
        }

        protected override void RefreshChannel(QCLJSetModel model, bool readOnly, InstrumentQCChannelType qcChannelType, string analyseMode)
        {
            base.RefreshChannel(model, readOnly, qcChannelType, analyseMode);
            UpdateBtnChangeRefTypeText();
        }

        /// <summary>
        /// Returns true only when some row's parameter name appears among the ranges of the first
        /// dictionary entry; other entries are not examined.
        /// </summary>
        protected override bool HasA1cPrevalue(Dictionary<CountChannelType, QCParamVariableRange[]> preValues)
        {
            if (preValues == null
                || preValues.Count <= 0)
            {
                return false;
            }

            var values = preValues.First().Value;
            if (values == null
                || values.Length <= 0)
            {
                return false;
            }

            foreach (DataGridViewRow row in paramDgv.Rows)
            {
                // Rows without a tag or parameter name are skipped rather than treated as a
                // mismatch.
                var paramTag = (ParamDgvCellTag)row.Cells[colParam1.Name].Tag;
                if (paramTag == null
                    || string.IsNullOrEmpty(paramTag.ParamName))
                {
                    continue;
                }
                var param = paramTag.ParamName;

                if (values.FirstOrDefault(p => p.Name == param) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires exactly one current A1c display parameter. With the current value Hba1cNgsp it
        /// returns Hba1cIfcc, and the reverse also holds. An unknown current value yields the first
        /// key, while zero or several values yield an empty string.
        /// </summary>
        private static string GetNextDisplayParam(QCDisplayParamsInfo info)
        {
            if (null != info
                && info.QCDisplayParams != null
                && info.QCDisplayParams.ContainsKey(QCDisplayParamType.A1c)
                && info.QCDisplayParams[QCDisplayParamType.A1c].Count() == 1)
            {
                var curDisplayParam = info.QCDisplayParams[QCDisplayParamType.A1c].First();
                return a1cRefParams.Keys.FirstOrDefault(p => p != curDisplayParam);
            }
            return string.Empty;
        }

        private void OnbtnChangeRefType_Click(object sender, EventArgs e)
        {
            // Pending edits must be resolved before the display setting changes.
            if (!CanLeave())
            {
                return;
            }

            QCDisplayParamsInfo displayParamsInfo = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParamsInfo();
            var nextParam = GetNextDisplayParam(displayParamsInfo);
            if (string.IsNullOrEmpty(nextParam))
            {
                return;
            }

            // Replaces the A1c entry with a one-element array, so GetNextDisplayParam can toggle
            // it again on the next click.
            displayParamsInfo.QCDisplayParams[QCDisplayParamType.A1c] = new string[] { nextParam };

            // If the save fails, nothing on screen is changed.
            if (!ClientServiceOP.Instance.QCManagementService.SetQCDisplayParamsInfo(displayParamsInfo))
            {
                return;
            }

            // switch level/ref std for current model
            SwitchA1cRefStandard();
            UpdateBtnChangeRefTypeText();
            LJMultiQCViewModel.Instance.UpdateDisplayParam();
        }

        private void UpdateBtnChangeRefTypeText()
        {
            // An empty string is not a key of a1cRefParams, so the label becomes empty when no A1c
            // display parameter is set or it is unrecognised.
            var curA1cRefParam = string.Empty;
            QCDisplayParamsInfo displayParamsInfo = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParamsInfo();
            if (null != displayParamsInfo
                && displayParamsInfo.QCDisplayParams != null
                && displayParamsInfo.QCDisplayParams.ContainsKey(QCDisplayParamType.A1c)
                && displayParamsInfo.QCDisplayParams[QCDisplayParamType.A1c].Length > 0)
            {
                curA1cRefParam = displayParamsInfo.QCDisplayParams[QCDisplayParamType.A1c].First();
            }
            // Only the first A1c display parameter decides the label.
            btnChangeRefType.Text = a1cRefParams.ContainsKey(curA1cRefParam) ? ResManager.GetStrOrId(a1cRefParams[curA1cRefParam]) : string.Empty;
        }

        /// <summary>
        /// hide columns that are not used in A1c qc setting browser.
        /// </summary>
        private void HideParamDgvColumn(IEnumerable<DataGridViewColumn> usedColumns)
        {
            // Columns that are already hidden stay hidden; this only ever sets Visible to false.
            foreach (DataGridViewColumn col in paramDgv.Columns)
            {
                if (!usedColumns.Contains(col))
                {
                    col.Visible = false;
                }
            }
        }

        #region ui build code

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called from Dispose() and the container
            // exists, then lets the base release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the button to the top-right of pnlLimit and brings it and lblParam to the front. It
        /// also wires the click handler. The literal Text is replaced once LoadCtrlsText runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QCLJSetA1c));
            this.btnChangeRefType = new Quavito.Hematology.PublicControls.MRButton();
            this.pnlLimit.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLimit
            // 
            this.pnlLimit.Controls.Add(this.btnChangeRefType);
            this.pnlLimit.Controls.SetChildIndex(this.btnChangeRefType, 0);
            this.pnlLimit.Controls.SetChildIndex(this.lblParam, 0);
            // 
            // btnChangeRefType
            // 
            this.btnChangeRefType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeRefType.BackColor = System.Drawing.Color.Transparent;
            this.btnChangeRefType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChangeRefType.BackgroundImage")));
            this.btnChangeRefType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChangeRefType.ConstHeight = 34;
            this.btnChangeRefType.FlatAppearance.BorderSize = 0;
            this.btnChangeRefType.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChangeRefType.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChangeRefType.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChangeRefType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeRefType.Image = null;
            this.btnChangeRefType.Location = new System.Drawing.Point(1321, 6);
            this.btnChangeRefType.Name = "btnChangeRefType";
            this.btnChangeRefType.Size = new System.Drawing.Size(165, 34);
            this.btnChangeRefType.TabIndex = 1;
            this.btnChangeRefType.Text = "#使用IFCC类型";
            this.btnChangeRefType.UseVisualStyleBackColor = false;
            this.btnChangeRefType.Click += new System.EventHandler(this.OnbtnChangeRefType_Click);
            // 
            // QCLJSetA1c
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QCLJSetA1c";
            this.pnlLimit.ResumeLayout(false);
            this.pnlLimit.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private Quavito.Hematology.PublicControls.MRButton btnChangeRefType;

        #endregion ui build code
    }
}
