/*
 * Serializable data contract that carries the hint rules together with flat arrays of the
 * parameter names and alerts they may use.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 客户端感知模型
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class SpecialistHintsModel
    {
        [DataMember]
        public List<SpecialistHintModel> HintRules
        {
            get { return hintRules; }
            set { hintRules = value; }
        }

        [DataMember]
        public string[] SupportParameters
        {
            get { return supportParameters; }
            set { supportParameters = value; }
        }

        [DataMember]
        public AbnormalAlert[] SupportAlerts
        {
            get { return supportAlerts; }
            set { supportAlerts = value; }
        }

        /// <summary>
        /// Initialized to empty collections, so a newly constructed instance exposes no null lists.
        /// </summary>
        private List<SpecialistHintModel> hintRules = new List<SpecialistHintModel>();
        private string[] supportParameters = new string[] { };
        private AbnormalAlert[] supportAlerts = new AbnormalAlert[] { };
    }
}
