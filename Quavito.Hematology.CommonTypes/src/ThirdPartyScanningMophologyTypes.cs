namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Stores all the 3rd party slide scanning morphology types.
    /// </summary>
    public class ThirdPartyScanningMophologyTypes
    {
        /// <summary>
        /// Prevents a default instance of the ThirdPartyScanningMophologyTypes class from being created.
        /// </summary>
        private ThirdPartyScanningMophologyTypes()
        {
        }

        /// <summary>
        /// Stores the name of the abnormal morphology for anisocytosis.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Size, true, "IDS_HEMA_RBC_SIZE_ANISOCYTOSIS")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Size", true, "IDS_CV_PARAM_RBC_ANISOCYTOSIS")]
        public const string Anisocytosis = "Anisocytosis";

        /// <summary>
        /// Stores the name of the abnormal morphology for Microcytosis.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Size, true, "IDS_HEMA_RBC_SIZE_MICROCYTOSIS")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Size", true, "IDS_CV_PARAM_RBC_MICROCYTES")]
        public const string Microcytosis = "Microcytosis";

        /// <summary>
        /// Stores the name of the abnormal morphology for Macrocytosis.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Size", true, "IDS_CV_PARAM_RBC_MACROCYTES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Size, true, "IDS_HEMA_RBC_SIZE_MACROCYTOSIS")]
        public const string Macrocytosis = "Macrocytosis";

        /// <summary>
        /// Stores the name of the abnormal morphology for normal-sized red blood cells.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Size, false, "IDS_HEMA_RBC_SIZE_NORMAL_SIZE")]
        public const string RBCNormalSize = "RBCNormalSize";

        /// <summary>
        /// Stores the name of the abnormal morphology for Polychromasia.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Color", true, "IDS_CV_PARAM_RBC_POLYCHROMATIC")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Color, true, "IDS_HEMA_RBC_COLOR_POLYCHROMASIA")]
        public const string Polychromasia = "Polychromasia";

        /// <summary>
        /// Stores the name of the abnormal morphology for Hypochromasia.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Color", true, "IDS_CV_PARAM_RBC_HYPOCHROMATIC")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Color, true, "IDS_HEMA_RBC_COLOR_HYPOCHROMASIA")]
        public const string Hypochromasia = "Hypochromasia";

        /// <summary>
        /// Stores the name of the abnormal morphology for Hyperchromasia.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Color, true, "IDS_HEMA_RBC_COLOR_HYPERCHROMASIA")]
        public const string Hyperchromasia = "Hyperchromasia";

        /// <summary>
        /// Stores the name of the abnormal morphology for normochromic red blood cells.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Color, false, "IDS_HEMA_RBC_COLOR_NORMOCHROMIC_CELLS")]
        public const string RBCNormochromic = "RBCNormochromic";

        /// <summary>
        /// Stores the name of the abnormal morphology for Poikilocytes.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_POIKILOCYTES")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_POIKILOCYTOSIS")]
        public const string Poikilocytes = "Poikilocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for Target cells.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_TARGET_CELLS")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_TARGET_CELLS")]
        public const string TargetCells = "TargetCells";
     
        /// <summary>
        /// Stores the name of the abnormal morphology for Schistocytes.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_SCHISTOCYTES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_SCHISTOCYTES")]
        public const string Schistocytes = "Schistocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for Helmet cells.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_HELMET_CELLS")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_HELMET_CELLS")]
        public const string HelmetCells = "HelmetCells";

        /// <summary>
        /// Stores the name of the abnormal morphology for Sicklecells.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_SICKLE_CELLS")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_SICKLE_CELLS")]
        public const string SickleCells = "SickleCells";
        
        /// <summary>
        /// Stores the name of the abnormal morphology for Spherocytes.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_SPHEROCYTES")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_SPHEROCYTES")]
        public const string Spherocytes = "Spherocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for Elliptocytes.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_ELLIPTOCYTES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_ELLIPTOCYTES")]
        public const string Elliptocytes = "Elliptocytes";
      
        /// <summary>
        /// Stores the name of the abnormal morphology for Ovalocytes.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_OVALOCYTES")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_OVALOCYTES")]
        public const string Ovalocytes = "Ovalocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for Teardrop cells.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_TEARDROP_CELLS")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_TEAR_DROP_CELLS")]
        public const string TeardropCells = "TeardropCells";
    
        /// <summary>
        /// Stores the name of the abnormal morphology for Stomatocytes.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_STOMATOCYTES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_STOMATOCYTES")]
        public const string Stomatocytes = "Stomatocytes";
  
        /// <summary>
        /// Stores the name of the abnormal morphology for Acanthocytes.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_ACANTHOCYTES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_ACANTHOCYTES")]
        public const string Acanthocytes = "Acanthocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for Echinocytes.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, true, "IDS_HEMA_RBC_SHAPE_ECHINOCYTES")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Shape", true, "IDS_CV_PARAM_RBC_ECHINOCYTES")]
        public const string Echinocytes = "Echinocytes";

        /// <summary>
        /// Stores the name of the abnormal morphology for normal-shaped red blood cells.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Shape, false, "IDS_HEMA_RBC_SHAPE_NORMAL_SHAPE")]
        public const string RBCNormalShape = "RBCNormalShape";

        /// <summary>
        /// Stores the name of the abnormal morphology for Cabot Rings.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, true, "IDS_HEMA_RBC_INCLUSIONS_CABOT_RINGS")]
        public const string CabotRings = "CabotRings";

        /// <summary>
        /// Stores the name of the abnormal morphology for HJBodies.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, true, "IDS_HEMA_RBC_INCLUSIONS_HOWELL_JOLLY")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Inclusions", true, "IDS_CV_PARAM_RBC_HOWELL_JOLLY")]
        public const string HowellJolly = "HowellJolly";

        /// <summary>
        /// Stores the name of the abnormal morphology for Pappenheimer.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, true, "IDS_HEMA_RBC_INCLUSIONS_PAPPENHEIMER")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Inclusions", true, "IDS_CV_PARAM_RBC_PAPPENHEIMER")]
        public const string Pappenheimer = "Pappenheimer";

        /// <summary>
        /// Stores the name of the abnormal morphology for Basophilic stippling.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, true, "IDS_HEMA_RBC_INCLUSIONS_BASOPHILIC_STIPPLING")]
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Inclusions", true, "IDS_CV_PARAM_RBC_BASOPHILIC_STIPPLING")]
        public const string BasophilicStippling = "BasophilicStippling";

        /// <summary>
        /// Stores the name of the abnormal morphology for Parasites.
        /// </summary>
        [CVScanningMophologyType(ScanningMophologyGroup.RBC, "Inclusions", true, "IDS_CV_PARAM_RBC_PARASITES")]
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, true, "IDS_HEMA_RBC_INCLUSIONS_PARASITES")]
        public const string Parasites = "Parasites";

        /// <summary>
        /// Stores the name of the abnormal morphology for RBCWithoutInclusions.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.RBC, HemaScanningMophologyCategories.Inclusions, false, "IDS_HEMA_RBC_INCLUSIONS_WITHOUT_INCLUSIONS")]
        public const string RBCWithoutInclusions = "RBCWithoutInclusions";

        /// <summary>
        /// Stores the name of the abnormal morphology for Micro platelets.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.PLT, HemaScanningMophologyCategories.Size, true, "IDS_HEMA_PLT_MICRO_PLATELETS")]
        public const string MicroPlatelets = "MicroPlatelets";

        /// <summary>
        /// Stores the name of the abnormal morphology for Macro platelets.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.PLT, HemaScanningMophologyCategories.Size, true, "IDS_HEMA_PLT_MACRO_PLATELETS")]
        public const string MacroPlatelets = "MacroPlatelets";

        /// <summary>
        /// Stores the name of the abnormal morphology for normal-sized platelets.
        /// </summary>
        [HemaScanningMophologyType(ScanningMophologyGroup.PLT, HemaScanningMophologyCategories.Size, false, "IDS_HEMA_PLT_NORMAL_PLATELETS")]
        public const string PLTNormalSize = "PLTNormalSize";

        /// <summary>
        /// Stores the static attributes of all the Hema morphologies.
        /// </summary>
        private static Dictionary<string, HemaScanningMophologyTypeAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<string, HemaScanningMophologyTypeAttribute>(typeof(ThirdPartyScanningMophologyTypes));

        /// <summary>
        /// Stores the static attributes of all the CV morphologies.
        /// </summary>
        private static Dictionary<string, CVScanningMophologyTypeAttribute> cvAttributes =
            ReflectionHelper.ReadStaticAttributes<string, CVScanningMophologyTypeAttribute>(typeof(ThirdPartyScanningMophologyTypes));

        /// <summary>
        /// Gets the names of all the Hema morphology types.
        /// </summary>
        public static string[] AllHemaMophologyTypes
        {
            get
            {
                // With the attributes above, this gives 30 names: 27 RBC types and 3 PLT types.
                // That includes the normal types whose isAbnormal flag is false, and Hema-only
                // types such as Hyperchromasia and CabotRings. A constant lands in this dictionary
                // or the CV one by attribute type, not by the order its two attributes are written
                // in. A new array is built on each call.
                return attributes.Select(a => a.Key).ToArray();
            }
        }

        /// <summary>
        /// Gets the names of all the CV morphology types.
        /// </summary>
        public static string[] AllCVMophologyTypes
        {
            get
            {
                // This gives 21 names, all RBC, with no PLT or normal types. Every CV type is also
                // a Hema type, but not the other way round. CV attributes spell the category as
                // text, which matches the Hema category constants, for example "Size".
                return cvAttributes.Select(a => a.Key).ToArray();
            }
        }

        /// <summary>
        /// Creates the mapping from the RBC morphology type to their ids.
        /// </summary>
        /// <param name="instrumentType">
        /// Indicate the instrumentType is Hema or CV.
        /// </param>
        /// <returns>
        /// The mapping.
        /// </returns>
        private static Dictionary<string, string> CreateRbcMophoParamIdsMap(InstrumentType instrumentType)
        {
            // Filters to the RBC group only: 27 entries for the Hema scanner and 21 for CV.
            var rbcMophoParamIdsMap = CreateMophologyParamIdsMap(instrumentType, ScanningMophologyGroup.RBC);
            return rbcMophoParamIdsMap;
        }

        /// <summary>
        /// Creates the mapping from the PLT morphology type to their ids.
        /// </summary>
        /// <param name="instrumentType">
        /// Indicate the instrumentType is Hema or CV.
        /// </param>
        /// <returns>
        /// The mapping.
        /// </returns>
        private static Dictionary<string, string> CreatePltMophoParamIdsMap(InstrumentType instrumentType)
        {
            // Filters to the PLT group only: 3 entries for the Hema scanner and none for CV. The
            // CV result is therefore an empty dictionary, never null.
            var pltMophoParamIdsMap = CreateMophologyParamIdsMap(instrumentType, ScanningMophologyGroup.PLT);
            return pltMophoParamIdsMap;
        }

        /// <summary>
        /// Creates the mapping table from morphology type to their ids.
        /// </summary>
        /// <param name="instrumentType">
        /// Indicate the instrumentType is CV or Hema.
        /// </param>
        /// <param name="scanningMophologyGroup">
        /// The scanning morphology group.
        /// </param>
        /// <returns>
        /// The mapping.
        /// </returns>
        private static Dictionary<string, string> CreateMophologyParamIdsMap(InstrumentType instrumentType, ScanningMophologyGroup scanningMophologyGroup)
        {
            // Only the two slide scanner kinds are handled. Any other InstrumentType value,
            // including one added to the enum later, throws ArgumentException.
            switch (instrumentType)
            {
                case InstrumentType.HemaSlideScanner:
                    // Each call filters the attributes held in the static field and builds a new
                    // dictionary, so a caller that changes the result does not affect other
                    // callers. Keys come from a dictionary and are therefore unique, so
                    // ToDictionary cannot fail on duplicates. For example, Anisocytosis maps to
                    // "IDS_HEMA_RBC_SIZE_ANISOCYTOSIS".
                    return (from kvp in attributes
                            where kvp.Value.Group == scanningMophologyGroup
                            select kvp)
                            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Ids);

                case InstrumentType.CVSlideScanner:
                    // Same filtering over the CV attributes. For example, TeardropCells maps to
                    // "IDS_CV_PARAM_RBC_TEAR_DROP_CELLS", and a group with no CV entries gives an
                    // empty dictionary.
                    return (from kvp in cvAttributes
                            where kvp.Value.Group == scanningMophologyGroup
                            select kvp)
                            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Ids);

                default:
                    throw new ArgumentException("Not support InstrumentType");
            }
        }

        /// <summary>
        /// Gets the mapping table from Mophology type keys to param ids.
        /// </summary>
        /// <returns>
        /// The mapping table from Mophology type keys to param ids.
        /// </returns>
        public static Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap> GetCellMophologyParamMap()
        {
            // Builds both scanner entries on every call. The attribute dictionaries are read once
            // into static fields, so only the filtering is repeated.
            var cellMophologyParamMap = new Dictionary<InstrumentType, ThirdPartyScanningMophologyParamMap>();
               
            // For the Hema scanner this gives 27 RBC ids and 3 PLT ids.
            var rbcHemaMophologyParamIdsMap = CreateRbcMophoParamIdsMap(InstrumentType.HemaSlideScanner);
            var pltHemaMophologyParamIdsMap = CreatePltMophoParamIdsMap(InstrumentType.HemaSlideScanner);
            // The indexer is used rather than Add, so assigning the same key twice would replace
            // the entry instead of throwing.
            cellMophologyParamMap[InstrumentType.HemaSlideScanner] = new ThirdPartyScanningMophologyParamMap(rbcHemaMophologyParamIdsMap, pltHemaMophologyParamIdsMap);

            // For the CV scanner this gives 21 RBC ids and an empty PLT map. The
            // ThirdPartyScanningMophologyParamMap constructor accepts the empty map because it
            // rejects only null.
            var rbcCVMophologyParamIdsMap = CreateRbcMophoParamIdsMap(InstrumentType.CVSlideScanner);
            var pltCVMophologyParamIdsMap = CreatePltMophoParamIdsMap(InstrumentType.CVSlideScanner);
            cellMophologyParamMap[InstrumentType.CVSlideScanner] = new ThirdPartyScanningMophologyParamMap(rbcCVMophologyParamIdsMap, pltCVMophologyParamIdsMap);

            // The result always has exactly these two keys. Asking its indexer for any other
            // InstrumentType throws KeyNotFoundException.
            return cellMophologyParamMap;
        }
    }
}
