/*
 * Reflection types are needed because the display ID map is built by reading attributes from this
 * class's own constant fields.
 */
using System.Reflection;

namespace Quavito.Hematology.CommonTypes
{
   using System.Collections.Generic;
   using Quavito.Hematology.Utility;

   /// <summary>
   /// Parameter names of the microscopic check
   /// </summary>
   public static class MicroCheckParaNameWords
   {
      /// <summary>Segmented neutrophil no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PART_NEUPHILIA" )]
      public const string NeuSN = "NeuSN";

      /// <summary>Rod-shaped neutrophils no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_RHABDITIFORM_NEUPHILIA" )]
      public const string NeuBN = "NeuBN";

      /// <summary>Neutrophils   no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_NEUPHILIA" )]
      public const string Neu = "Neu";

      /// <summary>Lymphocytes no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_LYM" )]
      public const string Lym = "Lym";

      /// <summary>Monocyte no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_MONO" )]
      public const string Mon = "Mon";

      /// <summary>Eosinophils no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_EOS" )]
      public const string Eos = "Eos";

      /// <summary>Basophilic granulocyte:no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_BASO" )]
      public const string Bas = "Bas";

      /// <summary>Abnormal lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_ABNORMAL_LYM" )]
      public const string ALym = "ALym";

      /// <summary>Plasma cell like abnormal lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PLASMO_ABNORMAL_LYM" )]
      public const string PlaALym = "PlaALym";

      /// <summary>Monocytoid abnormal lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_MONO_ABNORMAL_LYM" )]
      public const string MonALym = "MonALym";

      /// <summary>Immature abnormal lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_IMMATURE_ABNORMAL_LMY" )]
      public const string InfALym = "InfALym";

      /// <summary>Other abnormal lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_OTHER_ABNORMAL_LMY" )]
      public const string OtherALym = "OtherALym";

      /// <summary>Granular metamyelocyte no count:IDS_PARAM_FULLNAME_METAMYLOCYTE</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_METAMYLOCYTE" )]
      public const string NeuMetGran = "NeuMetGran";

      /// <summary>Granulocyte myelo cell no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_MYELOCYTE" )]
      public const string NeuMyeGran = "NeuMyeGran";

      /// <summary>Promyelocyte:no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PROMYELOCYTE" )]
      public const string ProGran = "ProGran";

      /// <summary>Immature eosinophil :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_IMMATURE_EOS" )]
      public const string EosProGran = "EosProGran";

      /// <summary>Immature basophil :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_IMMATURE_BASO" )]
      public const string BasProGran = "BasProGran";

      /// <summary>Pro-lymphocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_IMMATURE_LYM" )]
      public const string ProLym = "ProLym";

      /// <summary>Pro-monocytes :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_IMMATURE_MONO" )]
      public const string ProMon = "ProMon";

      /// <summary>Blast cells no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PREMITIVE" )]
      public const string Blasts = "Blasts";

      /// <summary>Primitive granulocyte no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PREMITIVE_NEU" )]
      public const string BlaNeu = "BlaNeu";

      /// <summary>Primitive monocytic :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PREMITIVE_MONO" )]
      public const string BlaMon = "BlaMon";

      /// <summary>Primitive lymphocytic :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PREMITIVE_LYM" )]
      public const string BlaLym = "BlaLym";

      /// <summary>Primitive immature cell :no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PREMITIVE_IMMATURE" )]
      public const string BlaImm = "BlaImm";

      /// <summary>Plasma cell no count</summary>
      [DisplayIds( "IDS_PARAM_FULLNAME_PLASMOCYTE" )]
      public const string Pla = "Pla";

      /// <summary>Nucleation red blood cells:no count</summary>
      [DisplayIds( "IDS_SET_RBC_MORPHOLOGY_NRBC" )]
      public const string NRbc = "NRbc";

      /// <summary>
      /// Other has a display ID, so it appears in ParamIdsMap, but it has no abbreviation and is
      /// not a major parameter.
      /// </summary>
      [DisplayIds( "IDS_MICROCHECK_PARAM_OTHER" )]
      public const string Other = "Other";

      /// <summary>
      /// Maps 26 of the 27 parameter names to short report labels, for example NeuSN to Seg and
      /// BlaImm to IMG-Blast; keys are the constant values, so a new constant needs its own entry
      /// here.
      /// </summary>
      private static Dictionary<string, string> microAbbreviation = new Dictionary<string, string>
      {
         { NeuSN, "Seg" },
         { NeuBN, "Band" },
         { Neu, "Neu" },
         { Lym, "Lym" },
         { Mon, "Mon" },
         { Eos, "Eos" },
         { Bas, "Bas" },
         { ALym, "ALY" },
         { PlaALym, "Pla-Aly" },
         { MonALym, "Mon-Aly" },
         { InfALym, "Imm-Aly" },
         { OtherALym, "Other-Aly" },
         { NeuMetGran, "Meta." },
         { NeuMyeGran, "Myelo." },
         { ProGran, "Pro-Mye" },
         { EosProGran, "Imm-Eos" },
         { BasProGran, "Imm-Bas" },
         { ProLym, "Pro-Lym" },
         { ProMon, "Pro-Mon" },
         { Blasts, "Blast" },
         { BlaNeu, "Mye-Blast" },
         { BlaMon, "Mon-Blast" },
         { BlaLym, "Lym-Blast" },
         { BlaImm, "IMG-Blast" },
         { Pla, "Plsm-cell" },
         { NRbc, "NRBC" }
      };

      /// <summary>
      /// get the Dictionary(key,value) 
      /// key:param,value:Parameter name abbreviation
      /// </summary>
      public static Dictionary<string, string> MicroAbbreviation
      {
         get
         {
            // Each read returns a new copy, so callers can change what they get without touching
            // the shared table.
            return new Dictionary<string, string>(microAbbreviation);
         }
      }

      /// <summary>
      /// Builds the map from each constant's value to its DisplayIds text by reflection, so a new
      /// constant carrying the attribute joins the map with no further code.
      /// </summary>
      private static Dictionary<string, string> CreateParamIdsMap()
      {
         List<KeyValuePair<FieldInfo, DisplayIdsAttribute>> fieldData = ReflectionHelper.ReadStaticFieldAttributes<DisplayIdsAttribute>( typeof( MicroCheckParaNameWords ) );
         Dictionary<string, string> result = new Dictionary<string, string>();
         foreach ( KeyValuePair<FieldInfo, DisplayIdsAttribute> pair in fieldData )
         {
            // GetValue(null) reads the static constant, so the key is its string, such as NeuSN,
            // and the value its ID, such as IDS_PARAM_FULLNAME_PART_NEUPHILIA. Dictionary.Add
            // throws on a repeated key, so two constants with the same string value would fail
            // type initialization.
            result.Add( (string)pair.Key.GetValue( null), pair.Value.DisplayIds);
         }
         return result;
      }

      private static List<string> CreateMajorParamList()
      {
         // Eight main entries: the six white-cell groups (segmented and band neutrophils counted
         // separately) plus nucleated red cells.
         List<string> majorParamList = new List<string>()
         {
            NeuSN,
            NeuBN,
            Neu,
            Lym,
            Mon,
            Eos,
            Bas,
            NRbc
         };
         return majorParamList;
      }

      /// <summary>
      /// Static initializers run in text order and this one reads only constants, so it does not
      /// depend on the fields declared above it.
      /// </summary>
      private static Dictionary<string, string> paramIdsMap = CreateParamIdsMap();

      public static Dictionary<string, string> ParamIdsMap
      {
         get
         {
            // Returns the shared instance, not a copy, so a caller's change is seen by every later
            // caller.
            return paramIdsMap;
         }
      }

      private static List<string> majorParamList = CreateMajorParamList();

      public static List<string> MajorParamList
      {
         // Also returns the shared list itself, unlike MicroAbbreviation.
         get { return majorParamList; }
      }
   }
}
