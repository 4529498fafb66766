/*
 * Edits a list of danger configuration groups, with one page for each enabled group. SetData keeps
 * a JSON snapshot of the incoming groups in SrcList and a deserialized copy in curList, which
 * receives every edit. FreshData builds a menu item and a DangerSetup page for each enabled group
 * and hands them to switchHelper. Before comparing or managing groups, GetCurPageData copies the
 * visible page's rules back into its group, so IsDataChanged and MangeCfgGroup see unsaved page
 * edits. SetSupportParamters must be called before SetData, because every page is built with that
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;


using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class DangerSetupPanel : CfgGroupPanelBase
    {
        private IContainer components;

        public DangerSetupPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// Working copy of every group, enabled or not; GetData returns all of them, but only the
        /// enabled ones get a page.
        /// </summary>
        private List<DangerCfgGroupModel> curList = new List<DangerCfgGroupModel>();
        Dictionary<RuleParamGroup, string[]> supportParamters;

        public void SetSupportParamters(Dictionary<RuleParamGroup, string[]> paramters)
        {
            this.supportParamters = paramters;
        }

        public override void SetData(object data)
        {
            DangerCfgGroupModel[] submitData = data as DangerCfgGroupModel[];
            // SrcList is the unchanged snapshot that IsDataChanged compares against. Building
            // curList from it by a JSON round trip gives objects separate from both the snapshot
            // and the caller's array.
            SrcList = CompareHelper.GetJsonListFromArray(submitData);
            curList = CompareHelper.GetListFromJsonList<DangerCfgGroupModel>(SrcList);
            FreshData();
        }

        public override object GetData()
        {
            return curList.ToArray();
        }

        public override bool IsDataChanged()
        {
            GetCurPageData();
            // A different group count counts as a change by itself, so only equal counts go on to
            // the JSON comparison.
            if (SrcList != null && curList != null && SrcList.Count == curList.Count)
            {
                List<string> curjosnList = CompareHelper.GetJsonListFromArray(curList.ToArray());
                return CompareHelper.HasChange(SrcList, curjosnList, true);
            }
            return true;
        }

        protected override void GetCurPageData()
        {
            //保存当前界面的配置项
            if (this.CurPanel != null)
            {
                // Each page's Tag is the group it was built from in FreshData, so writing the
                // page's rules back updates the matching entry of curList.
                DangerCfgGroupModel curModel = this.CurPanel.Tag as DangerCfgGroupModel;
                curModel.DangerModels = ((DangerModel[])((DangerSetup)this.CurPanel).GetData()).ToList();
            }
        }

        protected override void MangeCfgGroup()
        {
            GetCurPageData();
            CfgGroupManage mngDlg = new CfgGroupManage();
            List<string> jsonList = CompareHelper.GetJsonListFromArray(curList.ToArray());
            // The dialog gets a JSON deep copy, so edits made there and then cancelled leave
            // curList untouched.
            List<DangerCfgGroupModel> tempList = CompareHelper.GetListFromJsonList<DangerCfgGroupModel>(jsonList);
            mngDlg.SetData(tempList.ToArray());

            if (DialogResult.OK == mngDlg.ShowDialog())
            {
                this.curList = mngDlg.GetData().Cast<DangerCfgGroupModel>().ToList();
                foreach (var item in curList)
                {
                    // Groups added in the dialog may have no rules; an empty list gives later page
                    // building and GetCurPageData a real list to work with.
                    if (item.DangerModels == null)
                    {
                        item.DangerModels = (new DangerModel[0]).ToList();
                    }
                }
                FreshData();
            }
        }

        private void FreshData()
        {
            Dictionary<LabXpertMenuItem, ModulePanel> modelDict = new Dictionary<LabXpertMenuItem, ModulePanel>();
            LabXpertMenuItem defaultMenu = null;
            double useRate = 0;
            foreach (DangerCfgGroupModel item in curList)
            {
                if (item.Enabled)
                {
                    //显示
                    string itemStr = string.Format("{0}({1})", item.Name, RuleInputHelper.FormatRate(item.UsedRate));
                    LabXpertMenuItem menuItem = LabXpertMenuItemHelper.CreateMenuItem(itemStr);
                    DangerSetup content = new DangerSetup(this.supportParamters);
                    content.SetData(item.DangerModels);
                    content.Tag = item;
                    modelDict.Add(menuItem, content);
                    // This is overwritten for each enabled group, so the last enabled group in
                    // list order becomes the default entry. For example, with A enabled, B
                    // disabled and C enabled, C's item is relabeled with the default-group text
                    // and C's rate.
                    defaultMenu = menuItem;
                    useRate = item.UsedRate;
                }
            }

            if (defaultMenu != null)
            {
                string itemStr = string.Format("{0}({1})", ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP"), RuleInputHelper.FormatRate(useRate));
                defaultMenu.Text = itemStr;
                LabXpertMenuItemHelper.UpdateMenuItemSize(defaultMenu);
            }
            switchHelper.SetData(modelDict);
            // CurPanel must follow the page switchHelper now shows, so that GetCurPageData reads
            // back the right page.
            this.CurPanel = switchHelper.CurrentPanel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.None;
        }
    }
}
