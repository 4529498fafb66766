/*
 * Builds three fixed, ordered name lists tied to CellaVision: blood parameter names, cell category
 * names and red cell morphology type names. Each class creates its one shared object in a static
 * field initializer that calls a private factory. The list therefore exists before Instance is
 * first read, and every caller gets that same object. The parameter list takes its names from
 * ParaNameWordsProvider.Instance, so reading it first initializes that provider; the other two
 * lists use string literals written here. The lists are plain List<string> with public setters, so
 * a change made through one caller is seen by all others.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// CellaVision 配比时，CellaVision扩展参数
    /// </summary>
     [DataContract(Namespace = "http://labdata.example/")]
    public class CellaVisionExpandParamCollection
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static CellaVisionExpandParamCollection instance = CreateCellaVisionExpandParamCollection();

        /// <summary>
        /// 单例对象
        /// </summary>
        public static CellaVisionExpandParamCollection Instance { get { return instance; } }

        /// <summary>
        /// 参数集合
        /// </summary>
        [DataMember]
        public List<string> CvExpandParams { get; set; }

        /// <summary>
        /// Runs during static initialization of the class, because the static instance field calls
        /// it. It fills CvExpandParams with 16 names in the order written, so a consumer walking
        /// the list sees Wbc at index 0 and NrbcPercent at index 15.
        /// </summary>
        private static CellaVisionExpandParamCollection CreateCellaVisionExpandParamCollection()
        {
            // The class has only the implicit public parameterless constructor, so CvExpandParams
            // is null until the next statement assigns it.
            var cellaVisionExpandParamCollection = new CellaVisionExpandParamCollection();
            // Of the white cell differential, only the Percent names (NeuPercent through
            // NrbcPercent) are listed, not the Count names. A name left out here is absent from
            // the list even though ParaNameWordsProvider defines it. The entries are that
            // provider's field values, for example "Wbc" and "NeuPercent".
            cellaVisionExpandParamCollection.CvExpandParams = new List<string>(){
                                                              ParaNameWordsProvider.Instance.Wbc,
                                                              ParaNameWordsProvider.Instance.Rbc,
                                                              ParaNameWordsProvider.Instance.Hgb,
                                                              ParaNameWordsProvider.Instance.Hct,
                                                              ParaNameWordsProvider.Instance.Mcv,
                                                              ParaNameWordsProvider.Instance.Mch,
                                                              ParaNameWordsProvider.Instance.Mchc,
                                                              ParaNameWordsProvider.Instance.Plt,
                                                              ParaNameWordsProvider.Instance.RdwCV,
                                                              ParaNameWordsProvider.Instance.Mpv,
                                                              ParaNameWordsProvider.Instance.NeuPercent,
                                                              ParaNameWordsProvider.Instance.LymPercent,
                                                              ParaNameWordsProvider.Instance.MonPercent,
                                                              ParaNameWordsProvider.Instance.EosPercent,
                                                              ParaNameWordsProvider.Instance.BasPercent,
                                                              ParaNameWordsProvider.Instance.NrbcPercent,
                                };
            // Handed back to the static initializer, which stores it as the shared instance
            // returned by Instance.
            return cellaVisionExpandParamCollection;
        }
    }

     /// <summary>
     /// CellaVision 配比时， CellaVision CellCategory 顺序
     /// </summary>
     [DataContract(Namespace = "http://labdata.example/")]
     public class CellaVisionCellCategoryOrderCollection
     {
         /// <summary>
         /// 实例
         /// </summary>
         private static CellaVisionCellCategoryOrderCollection instance = CreateCellaVisionCellCategoryOrderCollection();

         /// <summary>
         /// 单例对象
         /// </summary>
         public static CellaVisionCellCategoryOrderCollection Instance { get { return instance; } }

         /// <summary>
         /// 参数集合
         /// </summary>
         [DataMember]
         public List<string> CvCellCategories { get; set; }

         /// <summary>
         /// Called from the static instance initializer. It builds the category order as 29 literal
         /// names in fixed positions, separated by blank lines into groups of 6, 16, 1, 2, 1 and 3.
         /// </summary>
         private static CellaVisionCellCategoryOrderCollection CreateCellaVisionCellCategoryOrderCollection()
         {
             // CvCellCategories stays null until the assignment below.
             var cvCellCategoryOrderCollection = new CellaVisionCellCategoryOrderCollection();
             // These names are literals, not provider fields, so their spelling exists only here.
             // Position is the order: BandNeutrophils is at index 0, Erythroblasts at 22 and
             // NotClassed at 28.
             cvCellCategoryOrderCollection.CvCellCategories = new List<string>{
                                                               "BandNeutrophils",
                                                               "SegmentedNeutrophils",
                                                               "Eosinophils",
                                                               "Basophils",
                                                               "Lymphocytes",
                                                               "Monocytes",

                                                               "Promyelocytes",
                                                               "Myelocytes",
                                                               "Metamyelocytes",
                                                               "ImmatureEosinophil",
                                                               "ImmatureBasophil",
                                                               "Promonocyte",
                                                               "Prolymphocytes",
                                                               "Blasts",
                                                               "VariantLymphocyte",
                                                               "ReactiveLymphocytes",
                                                               "AbnormalLymphocyte",
                                                               "PlasmaCells",
                                                               "LargeGranularLymphocytes",
                                                               "HairyCells",
                                                               "SezaryCells",
                                                               "Other",

                                                               "Erythroblasts",

                                                               "GiantPlatelets",
                                                               "PlateletsAggregations",

                                                               "Megakaryocytes",

                                                               "SmudgeCells",
                                                               "Artefacts",
                                                               "NotClassed",
                                };
             // Returned to the static initializer, which keeps it as the single shared object.
             return cvCellCategoryOrderCollection;
         }
     }

     /// <summary>
     /// CellaVision 配比时， CellaVision MorphCalType(形态学类型) 顺序
     /// </summary>
     [DataContract(Namespace = "http://labdata.example/")]
     public class CellaVisionMophologyTypesOrderCollection
     {
         /// <summary>
         /// 实例
         /// </summary>
         private static CellaVisionMophologyTypesOrderCollection instance = CreateCellaVisionMophologyTypesOrderCollection();

         /// <summary>
         /// 单例对象
         /// </summary>
         public static CellaVisionMophologyTypesOrderCollection Instance { get { return instance; } }

         /// <summary>
         /// 参数集合
         /// </summary>
         [DataMember]
         public List<string> CvMophologyTypes { get; set; }

         /// <summary>
         /// Called once from the static instance initializer. It builds the morphology type order
         /// as 21 literal names, from Polychromasia at index 0 to Parasites at index 20. As with
         /// the category list, no provider supplies these strings.
         /// </summary>
         private static CellaVisionMophologyTypesOrderCollection CreateCellaVisionMophologyTypesOrderCollection()
         {
             // CvMophologyTypes is null until the assignment below fills it.
             var morphCalTypeOrderCollection = new CellaVisionMophologyTypesOrderCollection();
             // List position is the order consumers see; for example, TargetCells sits at index 6
             // and HowellJolly at index 17.
             morphCalTypeOrderCollection.CvMophologyTypes = new List<string> { 
                                                               "Polychromasia",
                                                               "Hypochromasia",
                                                               "Anisocytosis",
                                                               "Microcytosis",
                                                               "Macrocytosis",
                                                               "Poikilocytes",
                                                               "TargetCells",
                                                               "Schistocytes",
                                                               "HelmetCells",
                                                               "SickleCells",
                                                               "Spherocytes",
                                                               "Elliptocytes",
                                                               "Ovalocytes",
                                                               "TeardropCells",
                                                               "Stomatocytes",
                                                               "Acanthocytes",
                                                               "Echinocytes",
                                                               "HowellJolly",
                                                               "Pappenheimer",
                                                               "BasophilicStippling",
                                                               "Parasites", 
               };
             // Stored by the static initializer as the instance that every Instance read returns.
             return morphCalTypeOrderCollection;
         }
     }
}
