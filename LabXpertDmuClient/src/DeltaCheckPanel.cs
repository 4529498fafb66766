/*
 * Hosts two pages, parameter delta check and alert delta check. Choosing a menu item on the top
 * bar shows the matching page in modulePanel through SwitchHelperExt. SetData splits a
 * DeltaCheckModels object between the two pages, and GetData joins their results back into one.
 * Read-only, validation and change checks are passed to both pages.
 */
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class DeltaCheckPanel : SetupBase
    {
        private SwitchHelperExt switchHelper;
        private ParamDeltaCheckSetup paramDeltaCheckSetup;
        private AlertDeltaCheckSetup alertDeltaCheckSetup;

        public DeltaCheckPanel()
        {
            InitializeComponent();
            this.switchHelper = new SwitchHelperExt(this.lxmbDeltaCheck, this.modulePanel);
            AutoScaleMode = AutoScaleMode.None;
            this.paramDeltaCheckSetup = new ParamDeltaCheckSetup();
            this.alertDeltaCheckSetup = new AlertDeltaCheckSetup();
            // Each menu item, made from a localized title, is paired with the page it shows.
            var menuComboPanels = new Dictionary<LabXpertMenuItem, ModulePanel>();
            menuComboPanels.Add(LabXpertMenuItemHelper.CreateMenuItem(ResManager.GetStrOrId("IDS_SET_PARAM_DELTACHECK")), this.paramDeltaCheckSetup);
            menuComboPanels.Add(LabXpertMenuItemHelper.CreateMenuItem(ResManager.GetStrOrId("IDS_SET_ALERT_DELTACHECK")), this.alertDeltaCheckSetup);
            this.switchHelper.SetData(menuComboPanels);
        }

        /// <summary>
        /// Must be called before the alert page's select button is used, because that page builds
        /// its dialog from the alerts passed here.
        /// </summary>
        public void SetSupportParametersAndAlerts(Dictionary<RuleParamGroup, string[]> parameters, Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts)
        {
            this.paramDeltaCheckSetup.SetSupportParamters(parameters);
            this.alertDeltaCheckSetup.SetSupportAlerts(alerts);
        }

        public override void SetData(object data)
        {
            // Null becomes two empty lists, so both pages start empty. Any other type fails the
            // explicit cast below with InvalidCastException.
            if (data == null)
            {
                data = new DeltaCheckModels() { ParamDeltaCheckModels = new System.Collections.Generic.List<Quavito.Hematology.CommonTypes.ParamDeltaCheckModel>(new ParamDeltaCheckModel[0]), AlertDeltaCheckModels = new System.Collections.Generic.List<Quavito.Hematology.CommonTypes.AlertDeltaCheckModel>(new AlertDeltaCheckModel[0]) };
            }
            var temp = (DeltaCheckModels)data;
            this.paramDeltaCheckSetup.SetData(temp.ParamDeltaCheckModels);
            this.alertDeltaCheckSetup.SetData(temp.AlertDeltaCheckModels);
        }

        public override object GetData()
        {
            // The alert page's GetData returns only its list, so grid edits are flushed into it
            // first.
            this.alertDeltaCheckSetup.SaveDataGridViewData();
            var returnValue = new DeltaCheckModels()
            {
                ParamDeltaCheckModels = new System.Collections.Generic.List<ParamDeltaCheckModel>((ParamDeltaCheckModel[])this.paramDeltaCheckSetup.GetData()),
                AlertDeltaCheckModels = new System.Collections.Generic.List<AlertDeltaCheckModel>((AlertDeltaCheckModel[])this.alertDeltaCheckSetup.GetData())
            };
            return returnValue;
        }

        public override void SetReadonly(bool isReadonly)
        {
            this.paramDeltaCheckSetup.SetReadonly(isReadonly);
            this.alertDeltaCheckSetup.SetReadonly(isReadonly);
        }

        public override bool CanLeave()
        {
            // && stops early. If the parameter page fails, the alert page is not checked, so only
            // the first error tip is shown.
            if (this.paramDeltaCheckSetup.CanLeave() && this.alertDeltaCheckSetup.CanLeave())
            {
                return true;
            }

            return false;
        }

        public override bool IsDataChanged()
        {
            // || stops early. If the parameter page has changed, the alert page's IsDataChanged,
            // which also saves its grid, does not run.
            if (this.paramDeltaCheckSetup.IsDataChanged() || this.alertDeltaCheckSetup.IsDataChanged())
            {
                return true;
            }

            return false;
        }        
    }
}
