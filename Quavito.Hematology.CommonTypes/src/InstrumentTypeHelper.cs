/*
 * Answers capability and grouping questions about an InstrumentType by looking up attributes
 * placed on its fields. Nine dictionaries, each mapping InstrumentType to one attribute kind, are
 * filled by ReflectionHelper.ReadStaticAttributes when the class initializes and only read
 * afterwards. For an instrument without the attribute, lookups fall back to an empty array, an
 * empty list or false; GetParaVersion throws instead. UsingNewAutoExamTransLibrary and
 * NeedCorrectedCrp also consult InstrumentSerials membership rather than attributes alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    public static class InstrumentTypeHelper
    {
        /// <summary>
        /// Each dictionary holds only the instruments that carry that attribute, and its attribute
        /// objects are shared by every later call.
        /// </summary>
        private static Dictionary<InstrumentType, NativeDataTransLibraryAttribute> nativeDataTransLibraryAttributes = ReflectionHelper.ReadStaticAttributes<InstrumentType, NativeDataTransLibraryAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentAnalyzeModeAttribute> analyzeModeAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentAnalyzeModeAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentQCChannelGroupAttribute> qcChannelTypeAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentQCChannelGroupAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentParaVersionAttribute> paraVersionAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentParaVersionAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentClassifyAttribute> groupAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentClassifyAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, CrpCorrectedAttritute> crpCorrectAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, CrpCorrectedAttritute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, ConsistencyGroupIVDTypeAttribute> consistencyGroupIVDAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, ConsistencyGroupIVDTypeAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentSupportQCAttribute> supportQCAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentSupportQCAttribute>(typeof(InstrumentType));
        private static Dictionary<InstrumentType, InstrumentAttribute> instrumentAttribute = ReflectionHelper.ReadStaticAttributes<InstrumentType, InstrumentAttribute>(typeof(InstrumentType));

        public static bool UsingNewAutoExamTransLibrary(this InstrumentType type)
        {
            // Decided solely by membership in InstrumentSerials.BC75Serial; no attribute is read.
            return InstrumentSerials.BC75Serial.HasInstrument(type);
        }

        #region DataTrans
        public static bool UsingNewDataTransLibrary(this InstrumentType type)
        {
            // An instrument without NativeDataTransLibraryAttribute counts as not using the new
            // library.
            var attri = nativeDataTransLibraryAttributes.ContainsKey(type) ? nativeDataTransLibraryAttributes[type] : null;
            return attri != null && attri.UsingNewLibrary;
        }
        #endregion

        #region QCChannel
        /// <summary>
        /// Get QCChannel Type For Add Or Update
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static InstrumentQCChannelType[] GetInstrumentQCChannelTypes(InstrumentType type)
        {
            InstrumentQCChannelGroupAttribute attri = null;
            // The fallback is a new empty array on each call. A hit returns the array held by the
            // cached attribute itself, not a copy, so writing into it changes what every later
            // call sees.
            if (!qcChannelTypeAttribute.TryGetValue(type, out attri))
            {
                return new InstrumentQCChannelType[] { };
            }
            return attri.QCChannelTypesAddOrUpdate;
        }

        /// <summary>
        /// get the qc channel type, only for query
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static InstrumentQCChannelType[] GetInstrumentQCChannelTypesOnlyQuery(InstrumentType type)
        {
            InstrumentQCChannelGroupAttribute attri = null;
            if (!qcChannelTypeAttribute.TryGetValue(type, out attri))
            {
                return new InstrumentQCChannelType[] { };
            }
            return attri.QCChannelTypesQuery;
        }

        /// <summary>
        /// Get Combine QCChannel for display
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static InstrumentQCChannelType[] GetInstrumentCombineQCChannel(InstrumentType type)
        {
            InstrumentQCChannelGroupAttribute attri = null;
            if (!qcChannelTypeAttribute.TryGetValue(type, out attri))
            {
                return new InstrumentQCChannelType[] { };
            }
            return attri.QCChannelCombineTypes;
        }

        /// <summary>
        /// whether  support qc classify
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSupportQCClassify(this InstrumentType type)
        {
            InstrumentQCChannelGroupAttribute attri = null;
            if (!qcChannelTypeAttribute.TryGetValue(type, out attri))
            {
                return false;
            }
            // Two or more combined channels count as classified QC; a single channel, or an
            // instrument without the attribute, gives false.
            return attri.QCChannelCombineTypes.Length > 1;
        }
        #endregion

        #region Para Version
        public static ParaVersion GetParaVersion(InstrumentType type)
        {
            InstrumentParaVersionAttribute attribute = null;
            if (!paraVersionAttribute.TryGetValue(type, out attribute))
            {
                // Unlike the other lookups here, a missing attribute raises
                // InvalidOperationException instead of returning a fallback, so callers must pass
                // only instruments marked with InstrumentParaVersionAttribute.
                throw new InvalidOperationException("Failed to match type.");
            }
            return attribute.ParaVer;
        }
        #endregion

        #region analyzemode
        public static AnalyzeModeGroup[] GetAnalyeModeGroup(InstrumentType type)
        {
            InstrumentAnalyzeModeAttribute attri = null;
            if (!analyzeModeAttribute.TryGetValue(type, out attri))
            {
                return new AnalyzeModeGroup[] { };
            }
            return attri.AnalyzeModeGroup;
        }

        public static bool SupportCustomTabAnalyeModeDisplay(InstrumentType type)
        {
            InstrumentAnalyzeModeAttribute attri = null;
            if (!analyzeModeAttribute.TryGetValue(type, out attri))
            {
                return false;
            }
            return attri.SupportCustomTabDisplay;
        }

        public static InstrumentType[] GetInstrumentTypes(AnalyzeModeGroup group)
        {
            // Scans every instrument that has InstrumentAnalyzeModeAttribute and keeps those whose
            // group list contains the argument; instruments without the attribute never appear,
            // and the result is empty when none match.
            InstrumentType[] instrumentTypes = (from p in analyzeModeAttribute
                                                where p.Value.AnalyzeModeGroup.Contains(@group)
                                                select p.Key).ToArray();
            return instrumentTypes;
        }

        public static List<ReportType> GetReportTypes(this InstrumentType type)
        {
            // Each analyze mode group maps to a report type through ReportTypeHelper.GetReport and
            // duplicates are dropped, so two groups that map to the same report yield one entry;
            // an instrument without the attribute gives an empty list.
            List<ReportType> reportTypes = (from g in GetAnalyeModeGroup(type)
                                            select ReportTypeHelper.GetReport(g)).Distinct().ToList();

            return reportTypes;
        }

        public static bool IsInstrumentMatchReportType(this InstrumentType instrument, List<ReportType> reportTypes)
        {
            // True when at least one of the instrument's report types is in the list; an empty
            // list always gives false, and a null list makes Intersect throw
            // ArgumentNullException.
            return instrument.GetReportTypes().Intersect(reportTypes).Count() != 0;
        }
        #endregion

        public static AnalyzeModeGroup[] GetAnalyeModeGroup(List<InstrumentType> instruments)
        {
            List<AnalyzeModeGroup> group = new List<AnalyzeModeGroup>();
            foreach (InstrumentType type in instruments)
            {
                AnalyzeModeGroup[] groups = GetAnalyeModeGroup(type);
                // Instruments without analyze mode groups add nothing; the combined list is
                // deduplicated, so a group shared by two instruments appears once.
                if (groups.Length > 0)
                {
                    group.AddRange(groups);
                }
            }

            return group.Distinct().ToArray();
        }

        public static List<InstrumentClassInfo> GetInstrumentGroup()
        {
            List<InstrumentClassInfo> instrumentGroup = new List<InstrumentClassInfo>();
            InstrumentClassInfo groupInfo = null;
            // Creates one InstrumentClassInfo per instrument carrying InstrumentClassifyAttribute,
            // using the five-argument constructor so the attribute's category is kept; a new list
            // is returned on each call.
            foreach (KeyValuePair<InstrumentType, InstrumentClassifyAttribute> attri in groupAttribute)
            {
                groupInfo = new InstrumentClassInfo(attri.Key, attri.Value.SerialIds, attri.Value.NameIds, attri.Value.RelateInstrument, attri.Value.InstrumentCategory);
                instrumentGroup.Add(groupInfo);
            }

            return instrumentGroup;
        }

        /// <summary>
        /// Whether the crp for machine has been corrected
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns></returns>
        public static bool CrpCorrected(this InstrumentType instrument)
        {
            // An instrument without CrpCorrectedAttritute counts as not corrected.
            var attri = crpCorrectAttribute.ContainsKey(instrument) ? crpCorrectAttribute[instrument] : null;
            return attri != null && attri.CrpCorrected;
        }

        /// <summary>
        /// Whether the crp for machine need to be corrected or has been corrected
        /// </summary>
        /// <param name="instrument"></param>
        /// <returns></returns>
        public static bool NeedCorrectedCrp(this InstrumentType instrument)
        {
            bool hasCrp = InstrumentSerials.CRPSerial.HasInstrument(instrument);
            // True only for an instrument in InstrumentSerials.CRPSerial that is not marked
            // corrected: a CRP instrument with no CrpCorrectedAttritute gives true, one marked
            // true gives false, and a non-CRP instrument gives false whatever its marking.
            return hasCrp && !CrpCorrected(instrument);
        }

        public static ConsistencyIVDType[] GetConsistencyIVDType(this InstrumentType type)
        {
            ConsistencyGroupIVDTypeAttribute attri = null;
            if (!consistencyGroupIVDAttribute.TryGetValue(type, out attri))
            {
                return new ConsistencyIVDType[] { };
            }
            return attri.ConsistencyGroupIVDType;
        }

        public static bool IsSupportQC(this InstrumentType type)
        {
            // False when the attribute is absent, so QC support has to be declared on the field.
            return supportQCAttribute.ContainsKey(type) && supportQCAttribute[type].IsSupportQC;
        }

        /// <summary>
        /// Whether the instrument support dispatch
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSupportDispatch(this InstrumentType type)
        {
            // This and IsSupportSyncQCControlStatus read the same InstrumentAttribute; an absent
            // attribute gives false for both.
            return instrumentAttribute.ContainsKey(type) && instrumentAttribute[type].IsSupportDispatch;
        }

        /// <summary>
        /// Whether the instrument support sync qc control status
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSupportSyncQCControlStatus(this InstrumentType type)
        {
            return instrumentAttribute.ContainsKey(type) && instrumentAttribute[type].IsSupportSyncQCControlStatus;
        }
    }

    /// <summary>
    /// Serializable record of one InstrumentClassifyAttribute plus the instrument it marks; the
    /// setters are private, so values come from a constructor or from DataContractSerializer when
    /// it reads a payload.
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class InstrumentClassInfo
    {
        [DataMember]
        public InstrumentType CurInstrument { get; private set; }

        [DataMember]
        public string SerialIDS { get; private set; }

        [DataMember]
        public string NameIDS { get; private set; }

        [DataMember]
        public InstrumentType RelateInstrument { get; private set; }

        [DataMember]
        public InstrumentCategory InstrumentCategory { get; private set; }

        public InstrumentClassInfo(InstrumentType instrument, string serialIds, string nameIds, InstrumentType relate)
        {
            this.CurInstrument = instrument;
            this.SerialIDS = serialIds;
            this.NameIDS = nameIds;
            this.RelateInstrument = relate;
            // The four-argument form records InstrumentCategory.UnKnown explicitly instead of
            // taking a category.
            this.InstrumentCategory = CommonTypes.InstrumentCategory.UnKnown;
        }

        public InstrumentClassInfo(InstrumentType instrument, string serialIds, string nameIds, InstrumentType relate, InstrumentCategory instrumentCategory)
        {
            this.CurInstrument = instrument;
            this.SerialIDS = serialIds;
            this.NameIDS = nameIds;
            this.RelateInstrument = relate;
            this.InstrumentCategory = instrumentCategory;
        }
    }
}
