/*
 * Shows the rack-cache samples of one analyzer at a time and keeps the tube selected in the rack
 * control in step with the current sample of a shared collection model. SetModel subscribes to the
 * model's events, and those events, the analyzer combo box and SetModel itself all lead into
 * UpdateRackCacheControl. That method loads the display model of the selected analyzer, restores
 * the previously selected tube and passes it on to the model. Tube clicks run the other way: the
 * control's selection is set first, then the model's. UpdateAnalyzersFilter must fill the combo
 * box before SelectedDisplayModel can return anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.ClientCommonTypes;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class RackCachePlate : SampleCollectionPlateBase
    {
        public RackCachePlate()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the shared colour table replaces the colours
            // set in the designer.
            rackCacheControl.CacheBackColor = LabXpertColorTable.Instance.RackCacheBackColor;
            annotationPanel.BackColor = LabXpertColorTable.Instance.RackCacheBackColor;
        }

        #region CtrlTable Tag区域

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            lblAnalyzer.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_ANALYZER");
            pathway.Text = Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_RACK_BUFFER_EXIT");

            // The leading spaces push the text clear of the label image, which is drawn at
            // MiddleLeft over the same area.
            string indent = "      ";
            lblRetest.Text = indent + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_TUBE_GRAY_SAMPLE");
            lblOther.Text = indent + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_TUBE_NOT_GRAY_SAMPLE");
            lblCurRetest.Text = indent + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_TUBE_CURRENT_GRAY_SAMPLE");
        }

        #endregion

        #region 属性

        /// <summary>
        /// Returns null when the model, its data or its rack-cache list is missing, or when no
        /// analyzer with a non-empty identifier is selected. Otherwise it returns the first display
        /// model whose AnalyzerIdentifier matches, or null if none does.
        /// </summary>
        private RackCacheDisplayModel SelectedDisplayModel
        {
            get
            {
                AnalyzerComboBoxItem item = cmbAnalyzer.SelectedItem as AnalyzerComboBoxItem;
                if (collectionModel == null || collectionModel.Data == null || collectionModel.Data.KeyIdsByRackCache == null || item == null || string.IsNullOrEmpty(item.Identifier))
                {
                    return null;
                }
                return collectionModel.Data.KeyIdsByRackCache.FirstOrDefault(m => m.AnalyzerIdentifier == item.Identifier);
            }
        }

        #endregion

        #region 公共方法

        public override void SetModel(ISampleCollectionViewModel model)
        {
            // Handlers are removed from the old model first, so calling SetModel again with the
            // same model does not subscribe them twice.
            if (collectionModel != null)
            {
                collectionModel.SampleCollectionChanged -= OnSampleCollectionChanged;
                collectionModel.SampleStateChanged -= OnSampleStateChanged;
                collectionModel.SampleCollectionDirty -= OnSampleCollectionDirty;
            }
            if (model != null)
            {
                collectionModel = model;
                collectionModel.SampleCollectionChanged += OnSampleCollectionChanged;
                collectionModel.SampleStateChanged += OnSampleStateChanged;
                collectionModel.SampleCollectionDirty += OnSampleCollectionDirty;
            }
            else
            {
                collectionModel = null;
                rackCacheControl.Clear();
            }
            // Forces the update, so the control and the model's current sample are set up again
            // for the new model, or cleared when it is null.
            UpdateRackCacheControl(true);
            GenericLogger<TraceLogger>.RecordInfo("RackCachePlate.SetModel。");
        }
        public void UpdateAnalyzersFilter()
        {
            try
            {
                // The handler stays detached while items are cleared and refilled, so the rebuild
                // does not trigger repeated refreshes; the finally block attaches it again even if
                // the service call throws.
                cmbAnalyzer.SelectedIndexChanged -= OnCmbAnalyzerSelectedIndexChanged;
                AnalyzerInfo[] analyzers = ClientServiceOP.Instance.SampleManagerService.GetFilterAutoAnalyzers();
                AnalyzerComboBoxItem selectItem = cmbAnalyzer.SelectedItem as AnalyzerComboBoxItem;
                string selectId = selectItem == null ? string.Empty : selectItem.Identifier;
                cmbAnalyzer.Items.Clear();
                if (analyzers != null && analyzers.Length > 0)
                {
                    // Keeps the previous selection by identifier. With B selected and a new list
                    // A, B, C, index 1 is chosen; if B is gone, index 0 is used.
                    int selectIndex = 0;
                    for (int i = 0; i < analyzers.Length; i++)
                    {
                        AnalyzerInfo analyzer = analyzers[i];
                        cmbAnalyzer.Items.Add(new AnalyzerComboBoxItem(analyzer.Identifier, analyzer.Name));
                        if (selectId == analyzer.Identifier)
                        {
                            selectIndex = i;
                        }
                    }
                    cmbAnalyzer.SelectedIndex = selectIndex;

                    UpdateRackCacheControl(false);
                }
                // The filter bar is only shown when there is a real choice, that is, two or more
                // analyzers.
                analyzerFilterPanel.Visible = cmbAnalyzer.Items.Count > 1;
            }
            finally
            {
                cmbAnalyzer.SelectedIndexChanged += OnCmbAnalyzerSelectedIndexChanged;
            }
        }

        #endregion

        #region 受保护方法

        /// <summary>
        /// Returns the current tube id with an empty string as its value, or an empty dictionary.
        /// SetCurSampleVersion can later fill in the version.
        /// </summary>
        internal override Dictionary<string, string> GetsSelectedSampleIDs()
        {
            Dictionary<string, string> ids = new Dictionary<string, string>();
            string curTubeId = rackCacheControl.CurTubeId;
            if (!string.IsNullOrEmpty(curTubeId))
            {
                ids.Add(curTubeId, string.Empty);
            }
            return ids;
        }
        internal override void SelectNextSample()
        {
            // The model gets the control's resulting CurTubeId rather than FirstTubeId, so both
            // end up on the same tube.
            rackCacheControl.SetCurrentTube(rackCacheControl.FirstTubeId);
            if (collectionModel != null)
            {
                collectionModel.SetCurrentSample(rackCacheControl.CurTubeId, false);
            }
        }
        internal override bool SetCurSample(string id)
        {
            if (collectionModel == null)
            {
                return false;
            }
            // The control is only moved once the model has accepted the id, so a rejected id
            // leaves both selections as they were.
            if (!collectionModel.SetCurrentSample(id, false))
            {
                return false;
            }
            return rackCacheControl.SetCurrentTube(id);
        }
        internal override void SetCurSampleVersion(Dictionary<string, string> ids)
        {
            string curTubeId = rackCacheControl.CurTubeId;
            // Only the entry for the current tube gets a version; all other entries keep their
            // values.
            if (!string.IsNullOrEmpty(curTubeId) && ids.Keys.Contains(curTubeId))
            {
                SampleViewModel curSample = collectionModel.GetCurrentSample();
                SampleModelDto sample = curSample == null ? null : curSample.ViewModel;
                if (sample != null)
                {
                    ids[curTubeId] = sample.Version;
                }
            }
        }
        #endregion

        #region 基类方法

        /// <summary>
        /// Shows a tip at the cursor and returns false when no tube is selected.
        /// </summary>
        protected override bool GetCurSampleIdFromUI(out string sampleId)
        {
            sampleId = rackCacheControl.CurTubeId;
            if (string.IsNullOrEmpty(sampleId))
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
            }
            return !string.IsNullOrEmpty(sampleId);
        }

        #endregion

        #region 辅助方法

        private void OnSampleCollectionChanged(object sender, EventArgs e)
        {
            UpdateRackCacheControl(true);
            GenericLogger<TraceLogger>.RecordInfo("RackCachePlate.OnSampleCollectionChanged。");
        }

        private void OnSampleStateChanged(object sender, SampleOperateEventArgs e)
        {
            if (collectionModel != null)
            {
                // Asks the model to reload its samples using the order from GetCurSampleOrder,
                // both here and for dirty notifications.
                collectionModel.RefreshOrderSamples(GetCurSampleOrder());
            }
            GenericLogger<TraceLogger>.RecordInfo("RackCachePlate.OnSampleStateChanged。");
        }	

        private void OnSampleCollectionDirty(object sender, SampleCollectionDirtyEventArgs e)
        {
            if (collectionModel != null)
            {
                collectionModel.RefreshOrderSamples(GetCurSampleOrder());
            }
            GenericLogger<TraceLogger>.RecordInfo("RackCachePlate.OnSampleCollectionDirty。");
        }

        private void UpdateRackCacheControl(bool isForce)
        {
            if (collectionModel != null && collectionModel.Data != null && collectionModel.Data.KeyIdsByRackCache != null && collectionModel.Data.KeyIdsByRackCache.Count > 0)
            {
                // The current tube is saved before SetData and then set again, so a refresh keeps
                // the user's selection when that tube is still shown.
                string curTubeId = rackCacheControl.CurTubeId;
                rackCacheControl.SetData(SelectedDisplayModel);
                rackCacheControl.SetCurrentTube(curTubeId);

                // isForce is passed on: it is true from SetModel and from collection changes, and
                // false from the analyzer combo.
                collectionModel.SetCurrentSample(rackCacheControl.CurTubeId, isForce);
            }
            else
            {
                rackCacheControl.Clear();
                if (collectionModel != null)
                {
                    // With no rack-cache data, the model's current sample is cleared using an
                    // empty id.
                    collectionModel.SetCurrentSample(string.Empty, false);
                }
            }
        }
        private void OnRackCacheControlTubeClicked(object sender, TubeClickEventArgs e)
        {
            // Clicking the tube that is already current does nothing.
            if (e.Identifier != rackCacheControl.CurTubeId)//如果一样则不执行
            {
                rackCacheControl.SetCurrentTube(e.Identifier);
                if (collectionModel != null)
                {
                    string curTubeId = rackCacheControl.CurTubeId;
                    SampleViewModel curSampleInModel = collectionModel.GetCurrentSample();
                    // An edit open on a different sample is ended before the current sample
                    // changes.
                    if (curSampleInModel!=null && curSampleInModel.IsEditing && curSampleInModel.ViewModel.Identifier != curTubeId)
                    {
                        curSampleInModel.EndEdit(false);
                    }
                    collectionModel.SetCurrentSample(curTubeId, false);
                    curSampleInModel = collectionModel.GetCurrentSample();
                    // If the model has no sample for the clicked tube, the sample is treated as
                    // deleted: a message is shown and a collection refresh is raised.
                    if (curSampleInModel==null || curSampleInModel.ViewModel == null)
                    {
                        MRMessageBox.Show(Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        RaiseRefreshSampleCollection();
                    }
                }
            }
        }
        private void OnCmbAnalyzerSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRackCacheControl(false);
        }
        #endregion

        #region AnalyzerComboBoxItem 类
        /// <summary>
        /// Combo box entry: ToString supplies the displayed Name, while Identifier is matched
        /// against AnalyzerIdentifier in SelectedDisplayModel and is used to restore the selection.
        /// </summary>
        private class AnalyzerComboBoxItem
        {
            public AnalyzerComboBoxItem(string identifier, string name)
            {
                Identifier = identifier;
                Name = name;
            }
            public string Identifier { get; set; }
            public string Name { get; set; }
            public override string ToString()
            {
                return this.Name;
            }
        }
        #endregion
    }
}
