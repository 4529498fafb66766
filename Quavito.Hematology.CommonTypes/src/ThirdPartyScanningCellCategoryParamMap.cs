namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Mapping table from CellCategory to CellCategoryParams which corresponding to the hardware
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/", Name = "ThirdPartyScanningCellCategoryParamMap")]
    public class ThirdPartyScanningCellCategoryParamMap
    {
        /// <summary>
        /// Mapping table from CellCategory to CellCategoryParams which corresponding to the hardware
        /// </summary>
        private Dictionary<string, string> cellCategoryParamIdsMap = new Dictionary<string, string>();

        /// <summary>
        /// Mapping table from CellCategory to microCellCategoryParams which corresponding to the micro check
        /// </summary>
        private Dictionary<string, string> cellCategoryToMicroCheckParamMap = new Dictionary<string, string>();

        /// <summary>
        /// Create a new instance of ThirdPartyScanningCellCategoryParamMap.
        /// </summary>
        /// <param name="srcCellCategoryParamIdsMap">
        /// Mapping table from CellCategory to CellCategoryParams which corresponding to the hardware
        /// </param>
        /// <param name="srcCellCategoryToMicroCheckParamMap">
        /// Mapping table from CellCategory to microCellCategoryParams which corresponding to the micro check
        /// </param>
        public ThirdPartyScanningCellCategoryParamMap(Dictionary<string, string> srcCellCategoryParamIdsMap, Dictionary<string, string> srcCellCategoryToMicroCheckParamMap)
        {
            // Both maps are required. An empty dictionary is accepted and simply maps nothing.
            if (srcCellCategoryParamIdsMap == null)
            {
                throw new ArgumentNullException("srcCellCategoryParamIdsMap");
            }

            // The caller's dictionary is kept by reference, not copied. Later changes made by the
            // caller show through CellCategoryParamIdsMap, and the empty field default is
            // discarded.
            cellCategoryParamIdsMap = srcCellCategoryParamIdsMap;

            if (srcCellCategoryToMicroCheckParamMap == null)
            {
                throw new ArgumentNullException("srcCellCategoryToMicroCheckParamMap");
            }

            // The micro check map follows the same sharing rule.
            cellCategoryToMicroCheckParamMap = srcCellCategoryToMicroCheckParamMap;
        }

        /// <summary>
        /// Gets mapping table from CellCategory To CellCategoryParams which corresponding to the hardware
        /// </summary>
        [DataMember]
        public Dictionary<string, string> CellCategoryParamIdsMap
        {
            // The getter hands out the stored dictionary itself, so callers can add or remove
            // entries. DataContractSerializer creates instances without running the constructor,
            // so the null checks above do not apply to deserialized maps, which the private
            // setter stores.
            get
            {
                return cellCategoryParamIdsMap;
            }
            private set
            {
                cellCategoryParamIdsMap = value;
            }
        }

        /// <summary>
        /// Gets mapping table from CellCategory To microCellCategoryParams which corresponding to the micro check
        /// </summary>
        [DataMember]
        public Dictionary<string, string> CellCategoryToMicroCheckParamMap
        {
            get
            {
                return cellCategoryToMicroCheckParamMap;
            }
            private set
            {
                cellCategoryToMicroCheckParamMap = value;
            }
        }
    }
}
