/*
 * Hosts one delta-check settings page per enabled configuration group and tracks whether any edits
 * were made. SetData keeps the incoming groups as a JSON string list (SrcList) for comparison and
 * works on a separate copy (curList). FreshData builds a menu item and an AbnormalDeltaCheckSetup
 * page for each enabled group and hands them to switchHelper. Before any comparison or
 * group-management step, GetCurPageData copies the visible page's edits back into its group model,
 * so those calls must come first.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AbnormalDeltaCheckPanel : CfgGroupPanelBase
    {
        /// <summary>
        /// Working copy of the groups; GetData returns it and IsDataChanged compares it against
        /// SrcList.
        /// </summary>
        private List<DeltaCheckCfgGroupModel> curList = new List<DeltaCheckCfgGroupModel>();
        public AbnormalDeltaCheckPanel()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// Leaving is refused when the active settings page refuses, before the base class rules
        /// are checked.
        /// </summary>
        public override bool CanLeave()
        {
            if (switchHelper.CurrentPanel != null)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return false;
                }
            }

            return base.CanLeave();
        }

        private System.Collections.Generic.Dictionary<RuleParamGroup, string[]> supportParamters;
        private System.Collections.Generic.Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts;
        /// <summary>
        /// Must be called before SetData, because FreshData passes these dictionaries to every new
        /// setup page.
        /// </summary>
        public void SetSupportParamtersAndAlerts(System.Collections.Generic.Dictionary<RuleParamGroup, string[]> paramters, System.Collections.Generic.Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts)
        {
            this.supportParamters = paramters;
            this.supportAlerts = alerts;
        }
        public override void SetData(object data)
        {
            DeltaCheckCfgGroupModel[] models = data as DeltaCheckCfgGroupModel[];
            // The JSON strings are the baseline; curList is rebuilt from them, so edits to curList
            // leave SrcList unchanged.
            this.SrcList = CompareHelper.GetJsonListFromArray(models);
            this.curList = CompareHelper.GetListFromJsonList<DeltaCheckCfgGroupModel>(this.SrcList);
            FreshData();
        }

        public override object GetData()
        {
            return this.curList.ToArray();
        }

        /// <summary>
        /// Edits on the visible page are saved first. A null list or a different group count counts
        /// as changed without comparing the JSON.
        /// </summary>
        public override bool IsDataChanged()
        {
            GetCurPageData();
            if (SrcList != null && curList != null && SrcList.Count == curList.Count)
            {
                List<string> curJsonList = CompareHelper.GetJsonListFromArray(curList.ToArray());
                return CompareHelper.HasChange(SrcList, curJsonList, true);
            }
            return true;
        }

        protected override void GetCurPageData()
        {
            if (CurPanel != null)
            {
                DeltaCheckCfgGroupModel model = CurPanel.Tag as DeltaCheckCfgGroupModel;
                // Tag holds the group model that FreshData attached to this page.
                model.ExceptionDeltaCheckModels = (DeltaCheckModels)((AbnormalDeltaCheckSetup)CurPanel).GetData();
            }
        }

        protected override void MangeCfgGroup()
        {
            GetCurPageData();
            CfgGroupManage manage = new CfgGroupManage();
            // A JSON round-trip gives the dialog its own copy, so Cancel leaves curList untouched.
            var jsonList = CompareHelper.GetJsonListFromArray(curList.ToArray());
            var cloneList = CompareHelper.GetListFromJsonList<DeltaCheckCfgGroupModel>(jsonList);
            manage.SetData(cloneList.ToArray());
            if (DialogResult.OK == manage.ShowDialog())
            {
                curList = manage.GetData().Cast<DeltaCheckCfgGroupModel>().ToList();
                foreach (var model in curList)
                {
                    // Groups added in the dialog get empty parameter and alert lists, so their
                    // setup pages have data to bind.
                    if (model.ExceptionDeltaCheckModels == null)
                    {
                        model.ExceptionDeltaCheckModels = new DeltaCheckModels() { ParamDeltaCheckModels = new List<ParamDeltaCheckModel>(), AlertDeltaCheckModels = new List<AlertDeltaCheckModel>() };
                    }
                }
                FreshData();
            }
        }

        private void FreshData()
        {
            var dic = new Dictionary<LabXpertMenuItem, Quavito.Hematology.PublicControls.ModulePanel>();
            LabXpertMenuItem firstItem = null;
            double defaultRate = 0;
            // Disabled groups get no menu item or page.
            foreach (var model in curList)
            {
                if (model.Enabled)
                {
                    // The menu text is the group name followed by its formatted used rate, for
                    // example "Name(rate)".
                    string menuName = string.Format("{0}({1})", model.Name, RuleInputHelper.FormatRate(model.UsedRate));
                    LabXpertMenuItem item = LabXpertMenuItemHelper.CreateMenuItem(menuName);
                    AbnormalDeltaCheckSetup page = new AbnormalDeltaCheckSetup(supportParamters, supportAlerts);
                    page.SetData(model.ExceptionDeltaCheckModels);
                    page.Tag = model;
                    dic.Add(item, page);
                    // These are overwritten on each pass, so after the loop they hold the last
                    // enabled group's item and rate.
                    firstItem = item;
                    defaultRate = model.UsedRate;
                }
            }
            if (firstItem != null)
            {
                // That item is relabelled as the default configuration group, keeping its rate.
                firstItem.Text = string.Format("{0}({1})", ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP"), RuleInputHelper.FormatRate(defaultRate));
                LabXpertMenuItemHelper.UpdateMenuItemSize(firstItem);
            }

            switchHelper.SetData(dic);
            // CurPanel follows whichever page switchHelper shows first, and GetCurPageData reads
            // it.
            CurPanel = switchHelper.CurrentPanel;
        }
    }
}
