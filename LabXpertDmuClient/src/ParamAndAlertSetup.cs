/*
 * Combines a parameter range page and an alert page, one in each group box, and forwards each
 * SetupBase operation to both. SetData splits ParamAndAlertModels into its two lists, and GetData
 * rebuilds it from the arrays the pages return. The supported parameters and alerts passed to the
 * constructor are applied once while the pages are built, before any data arrives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    // 参数与报警的设置界面
    public partial class ParamAndAlertSetup : SetupBase
    {
        public ParamAndAlertSetup(Dictionary<RuleParamGroup, string[]> srcSupportParamters, Dictionary<RuleAlertGroup, AbnormalAlert[]> srcSupportAlerts)
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;

            this.AutoScaleMode = AutoScaleMode.None;

            paramRangeSetup = new ParamRangeSetup();
            // Setting Parent adds the page to the group box's controls, and Dock Fill makes it
            // take the whole box.
            paramRangeSetup.Parent = this.gboxParam;
            paramRangeSetup.Dock = DockStyle.Fill;

            alertSetup = new AlertSetup();
            alertSetup.Dock = DockStyle.Fill;
            alertSetup.Parent = this.gboxAlert;

            // Replaces the SystemColors.Control background set in the designer with this control's
            // own color.
            mrTableLayoutPanel1.BackColor = this.BackColor;
            
            paramRangeSetup.SetSupportParamters(srcSupportParamters);
            alertSetup.SetSupportAlerts(srcSupportAlerts);
        }
        ParamRangeSetup paramRangeSetup;
        AlertSetup alertSetup;

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            gboxParam.Text = ResManager.GetStrOrId("IDS_SET_PARAM_RANGE");
            gboxAlert.Text = ResManager.GetStrOrId("IDS_TITLE_FLAG");
        }

        public override bool CanLeave()
        {
            // Because && short-circuits, the alert page is not checked when the parameter page
            // refuses to leave.
            if (paramRangeSetup.CanLeave() && alertSetup.CanLeave())
            {
                return true;
            }
            return false;
        }

        public override void SetData(object data)
        {
            // The direct cast means data must be a ParamAndAlertModels, and a null would fail when
            // its lists are read.
            ParamAndAlertModels models = (ParamAndAlertModels)data;
            paramRangeSetup.SetData(models.ParamRangeModels.ToArray());
            alertSetup.SetData(models.AlertModels.ToArray());
        }

        public override object GetData()
        {
            // The casts rely on each child page returning an array of its own model type.
            ParamAndAlertModels models = new ParamAndAlertModels()
            {
                ParamRangeModels = new List<ParamRangeModel>((ParamRangeModel[])paramRangeSetup.GetData()),
                AlertModels = new List<AlertModel>((AlertModel[])alertSetup.GetData())
            };
            return models;
        }

        public override void SetReadonly(bool isReadonly)
        {
            paramRangeSetup.SetReadonly(isReadonly);
            alertSetup.SetReadonly(isReadonly);
        }

        public EventHandler OnBtnCfg { get; set; }
    }
}
