/*
 * Carries the parameter config as two dictionaries keyed by parameter name, one for units and one
 * for display flags, marked as a data contract for serialization. Both start empty, and
 * A1cParamConfig.FromDto treats the unit dictionary as the list of parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labxpert.example/")]
    public class A1cParamConfigDTO
    {
        private Dictionary<string, string> paramUnitCollection = new Dictionary<string, string>();
        [DataMember]
        public Dictionary<string, string> ParamUnitCollection
        {
            get { return paramUnitCollection; }
            set { paramUnitCollection = value; }
        }
        private Dictionary<string, bool> paramDisplayCollection = new Dictionary<string, bool>();
        [DataMember]
        public Dictionary<string, bool> ParamDisplayCollection
        {
            get { return paramDisplayCollection; }
            set { paramDisplayCollection = value; }
        }

    }
}
