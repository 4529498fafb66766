/*
 * A view-side copy of a RuleCtrModel whose properties raise ModelDataChanged, with this object as
 * the sender, on every assignment, even when the value is unchanged. The constructor copies the
 * name, message and recheck instruction as they are. It turns the ignored parameter range and the
 * ignored flag into display strings through RuleCtrDataTanslater.
 */
using System;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RuleCtrlSynModel
    {
        private string name = string.Empty;
        private bool enable;
        private string ignoreParamRange = string.Empty;
        private string ignoreFlag = string.Empty;
        private string msg = string.Empty;
        private string recheckInstruction = string.Empty;

        /// <summary>
        /// A null model throws a NullReferenceException on the first member access.
        /// </summary>
        public RuleCtrlSynModel(RuleCtrModel model)
        {
            name = model.Name;
            // Enable is set through its setter while the other fields are written directly; no
            // handler can be attached during construction, so nobody is notified.
            Enable = model.Enable;
            // These two fields hold the translated display strings, not the model's raw values.
            ignoreParamRange = RuleCtrDataTanslater.IgnoreParamToViewString(model.IgnoreParamRange);
            ignoreFlag = RuleCtrDataTanslater.AlartToViewString(model.IgnoreFlag);
            msg = model.Msg;
            recheckInstruction = model.RecheckInstruction;
        }

        public event EventHandler ModelDataChanged;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // The event is raised after the field is stored, so handlers read the new value.
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }
        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }
        public string IgnoreParamRange
        {
            get { return ignoreParamRange; }
            set
            {
                ignoreParamRange = value;
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }
        public string IgnoreFlag
        {
            get { return ignoreFlag; }
            set
            {
                ignoreFlag = value;
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }
        public string Msg
        {
            get { return msg; }
            set
            {
                msg = value;
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }
        public string RecheckInstruction
        {
            get { return recheckInstruction; }
            set
            {
                recheckInstruction = value;
                DelegateHelper.RaiseEvent(ModelDataChanged, this);
            }
        }

    }
}
