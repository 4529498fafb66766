namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Mapping table from mophology type key to ParamIds which corresponding to the hardware
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/", Name = "ThirdPartyScanningMophologyParamMap")]
    public class ThirdPartyScanningMophologyParamMap
    {
        /// <summary>
        /// Mapping table from RBC mophology type key to ParamIds which corresponding to the hardware.
        /// </summary>
        private Dictionary<string, string> rbcMophoParamIdsMap = new Dictionary<string, string>();

        /// <summary>
        /// Mapping table from PLT mophology type key to ParamIds which corresponding to the hardware.
        /// </summary>
        private Dictionary<string, string> pltMophoParamIdsMap = new Dictionary<string, string>();

        /// <summary>
        /// Create a new instance of ThirdPartyScanningMophologyParamMap.
        /// </summary>
        /// <param name="srcRbcMophoParamIdsMap">
        /// Mapping table from RBC mophology type key to ParamIds which corresponding to the hardware.
        /// </param>
        /// <param name="srcPltMophoParamIdsMap">
        /// Mapping table from PLT mophology type key to ParamIds which corresponding to the hardware.
        /// </param>
        public ThirdPartyScanningMophologyParamMap(Dictionary<string, string> srcRbcMophoParamIdsMap, Dictionary<string, string> srcPltMophoParamIdsMap)
        {
            // Both maps are required, but an empty one is accepted; the CV scanner's PLT map is
            // built empty.
            if (srcRbcMophoParamIdsMap == null)
            {
                throw new ArgumentNullException("srcRbcMophoParamIdsMap");
            }

            // The dictionary is kept by reference, not copied, so changes the caller makes
            // afterwards show through RbcMophoParamIdsMap.
            this.rbcMophoParamIdsMap = srcRbcMophoParamIdsMap;

            if (srcPltMophoParamIdsMap == null)
            {
                throw new ArgumentNullException("srcPltMophoParamIdsMap");
            }

            // The PLT map follows the same sharing rule.
            this.pltMophoParamIdsMap = srcPltMophoParamIdsMap;
        }

        /// <summary>
        /// Gets mapping table from RBC mophology type key to ParamIds which corresponding to the hardware.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> RbcMophoParamIdsMap
        {
            get
            {
                // Returns the stored dictionary itself, so callers can change it.
                // DataContractSerializer creates instances without calling the constructor, so a
                // deserialized map, stored by the private setter, is not checked for null.
                return this.rbcMophoParamIdsMap;
            }
            private set
            {
                this.rbcMophoParamIdsMap = value;
            }
        }

        /// <summary>
        /// Gets mapping table from PLT mophology type key to ParamIds which corresponding to the hardware.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> PltMophoParamIdsMap
        {
            get
            {
                return this.pltMophoParamIdsMap;
            }
            private set
            {
                this.pltMophoParamIdsMap = value;
            }
        }
    }
}
