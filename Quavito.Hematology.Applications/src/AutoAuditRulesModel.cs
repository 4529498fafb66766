using System.Runtime.Serialization;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 自动审核规则model.
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class AutoAuditRulesModel
    {
        private SpecialistUsage usage;
        private bool useReexamOnly;
        
        [DataMember]
        public SpecialistUsage Usage
        {
            get { return usage; }
            set { usage = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [use reexam only].
        /// </summary>
        /// <value><c>true</c> if [use reexam only]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool UseReexamOnly
        {
            get { return useReexamOnly; }
            set { useReexamOnly = value; }
        }

        /// <summary>
        /// Gets or sets the rules.
        /// </summary>
        /// <value>The rules.</value>
        [DataMember]
        public SpecialistModel Rules
        {
            get { return rules; }
            set { rules = value; }
        }

        /// <summary>
        /// Gets or sets the rule supported parameters.
        /// </summary>
        /// <value>The rule supported parameters.</value>
        [DataMember]
        public Dictionary<RuleParamGroup, string[]> SupportParameters
        {
            get { return supportParameters; }
            set { supportParameters = value; }
        }

        /// <summary>
        /// Gets or sets the alert supported parameters.
        /// </summary>
        /// <value>The alert supported parameters.</value>
        [DataMember]
        public Dictionary<RuleAlertGroup, AbnormalAlert[]> SupportAlerts
        {
            get { return supportAlerts; }
            set { supportAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the support abn alerts.
        /// </summary>
        /// <value>The support abn alerts.</value>
        [DataMember]
        public AbnormalAlert[] SupportAbnAlerts
        {
            get { return supportAbnAlerts; }
            set { supportAbnAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the Recheck Instructions.
        /// </summary>
        /// <value>The support recheck instructions.</value>
        [DataMember]
        public string[] SupportRecheckInstructions
        {
            get { return supportRecheckInstructions; }
            set { supportRecheckInstructions = value; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The support collections are not printed; rules is printed through its own ToString,
            // using the current culture.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "AutoAuditRulesModel(usage={0}, useReexamOnly={1}, rules={2})", usage, useReexamOnly, rules);
        }


        /// <summary>
        /// These initializers run only for objects created with new; DataContractSerializer skips
        /// constructors and field initializers, so a member missing from incoming data arrives
        /// null.
        /// </summary>
        private SpecialistModel rules = new SpecialistModel();

        //filter conditions
        private Dictionary<RuleParamGroup, string[]> supportParameters = new Dictionary<RuleParamGroup, string[]>();
        /// <summary>
        /// Same shapes as the Parameters, Alerts and RecheckInstructions of
        /// AutoAuditFilterCondition.
        /// </summary>
        private Dictionary<RuleAlertGroup, AbnormalAlert[]> supportAlerts = new Dictionary<RuleAlertGroup, AbnormalAlert[]>();

        private string[] supportRecheckInstructions = new string[] { };
        /// <summary>
        /// A flat alert list kept separately from the grouped SupportAlerts; nothing here keeps the
        /// two in step.
        /// </summary>
        private AbnormalAlert[] supportAbnAlerts = new AbnormalAlert[] { };
    }
}
