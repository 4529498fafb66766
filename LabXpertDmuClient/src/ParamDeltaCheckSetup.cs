/*
 * Wraps ParamDeltaCheckControl as a setup page. The control does the editing, while this class
 * converts between ParamDeltaCheckModel arrays and a list and tracks changes. SetData snapshots
 * the incoming models as JSON keyed by Name in SrcDic and passes the list to the control, and
 * GetData and IsDataChanged read the list back from it. SetSupportParamters supplies the
 * parameters the control can offer, and the button asks the control to let the user pick
 * parameters.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ParamDeltaCheckSetup : SetupBase
    {
        public ParamDeltaCheckSetup()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            btnSelectParam.Text = ResManager.GetStrOrId("IDS_SET_SELECT");
        }

        public void SetSupportParamters(Dictionary<RuleParamGroup, string[]> parameters)
        {
            paramDeltaCheckControl.SetSupportParameters(parameters);
        }

        List<ParamDeltaCheckModel> curList = new List<ParamDeltaCheckModel>();
        public override void SetData(object data)
        {
            if (data == null)
            {
                // A null input becomes an empty baseline, so adding any item later makes the
                // counts differ and reports a change.
                data = new ParamDeltaCheckModel[0];
            }
            ParamDeltaCheckModel[] srcArray = data as ParamDeltaCheckModel[];
            SrcDic = GetJsonDicFromArray(srcArray, "Name");
            curList = GetListFromJsonDic<ParamDeltaCheckModel>(SrcDic);
            
            paramDeltaCheckControl.SetData(curList);
        }

        public override object GetData()
        {
            curList = paramDeltaCheckControl.GetData();
            return curList.ToArray();
        }

        public override void SetReadonly(bool isReadonly)
        {
            // Only true acts: it hides the select button and locks the control.
            if (isReadonly)
            {
                btnSelectParam.Visible = false;
                paramDeltaCheckControl.SetReadonly(isReadonly);
            }
        }

        public override bool CanLeave()
        {
            return paramDeltaCheckControl.CanLeave();
        }

        public override bool IsDataChanged()
        {
            // Reads straight from the control. A count mismatch, such as a baseline of 2 against 3
            // current items, returns true without comparing content.
            curList = paramDeltaCheckControl.GetData();
            if (SrcDic != null && curList != null && SrcDic.Count == curList.Count)
            {
                Dictionary<string, string> curDic = GetJsonDicFromArray(curList.ToArray(), "Name");
                return HasChange(SrcDic, curDic);
            }
            return true;
        }

        private void BtnSelectParam_Click(object sender, EventArgs e)
        {
            // Parameter selection is handled entirely by the control.
            paramDeltaCheckControl.SelectParam();
        }
    }
}
