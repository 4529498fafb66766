/*
 * Converts consistency-group data between the service's models and DTOs and the client's editable
 * group and IVD rows. Each IVD serial number is resolved against an analyzer IVD set:
 * GetAnalyzersIvdsSet fetches that set from the consistency management service, and the other
 * helpers take it as a parameter and match on SerialNo. GroupModel2GroupData builds groups whose
 * IVD rows point back to their parent, and GroupIvdData2IvdinfoDto turns rows back into DTOs. The
 * remaining helpers derive instrument types, analyse modes and display parameters from a group's
 * IVDs, map offset types to and from resource strings, and compare nullable results.
 */
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Editable client-side view of one consistency group and its IVD rows.
    /// </summary>
    public class ConsistencyGroupData
    {
        /// <summary>
        /// Starts as an empty list, but the Ivds setter can replace it, including with null.
        /// </summary>
        private List<ConsistencyIVDData> ivds = new List<ConsistencyIVDData>();

        /// <summary>
        /// Groups start expanded; GroupModel2GroupData also sets this explicitly.
        /// </summary>
        public ConsistencyGroupData()
        {
            Expanded = true;
        }

        public String GroupName { get; set; }

        public String Identifier { get; set; }

        public bool Expanded { get; set; }

        public List<ConsistencyIVDData> Ivds
        {
            get { return ivds; }
            set { ivds = value; }
        }

        /// <summary>
        /// Set by GroupModel2GroupData only when the model's target value type is IvdsMeanValue.
        /// </summary>
        public bool AvgAsTarget { get; set; }
        
    }

    /// <summary>
    /// One IVD row inside a group; ParentGroup links the row back to the group that owns it.
    /// </summary>
    public class ConsistencyIVDData
    {
        public String SerialNo { get; set; }

        public String Name { get; set; }

        public bool Target { get; set; }

        /// <summary>
        /// False when the serial number was not found in the analyzer IVD set while converting; the
        /// row then shows the serial number as its name.
        /// </summary>
        public bool IsValidIVD { get; set; }

        public ConsistencyGroupData ParentGroup { get; set; }

        public ConsistencyIVDData()
        {
        }
    }

    public class ConsistencyIvdItemSelection
    {
        /// <summary>
        /// These strings equal the names of the Name and SerialNo properties below, so code that
        /// looks up members by name can refer to them.
        /// </summary>
        public static string DisplayItem = "Name";
        public static string ValueItem = "SerialNo";
        public String SerialNo { get; set; }
        public String Name { get; set; }

        public ConsistencyIvdItemSelection(string SerialNo, string Name)
        {
            this.SerialNo = SerialNo;
            this.Name = Name;
        }

        public ConsistencyIvdItemSelection()
        {
        }

        /// <summary>
        /// Two selections are equal when both SerialNo and Name match under ordinal string
        /// comparison; null never equals an instance.
        /// </summary>
        public bool Equals(ConsistencyIvdItemSelection other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            return
                SerialNo == other.SerialNo &&
                Name == other.Name;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as ConsistencyIvdItemSelection);
        }

        /// <summary>
        /// Items with the same non-empty SerialNo hash alike; with a null or empty SerialNo the
        /// object's default hash is used instead.
        /// </summary>
        public override int GetHashCode()
        {
            if (!String.IsNullOrEmpty(SerialNo))
            {
                return SerialNo.GetHashCode();
            }
            else
            {
                return base.GetHashCode();
            }
        }

        public static bool operator ==(ConsistencyIvdItemSelection obj1, ConsistencyIvdItemSelection obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ConsistencyIvdItemSelection obj1, ConsistencyIvdItemSelection obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }
    }

    /// <summary>
    /// Holds only a reference to the group it belongs to.
    /// </summary>
    public class ConsistencyIVDExtendRow
    {
        public ConsistencyIVDExtendRow(ConsistencyGroupData parentGroup)
        {
            ParentGroup = parentGroup;
        }

        public ConsistencyGroupData ParentGroup { get; set; }
    }

    public class ConsistencyHelper
    {
        /// <summary>
        /// Returns the display name of the first IVD whose SerialNo matches, setting
        /// isValidGroupIvd to true. If there is no match, it returns the serial number itself with
        /// the flag false. A null or empty serialNo or a null set gives an empty string.
        /// </summary>
        public static string GetConsistencyIvdNameFromAmalyzersIvdSet(string serialNo, List<IVDInfo> analyzersIvdsSet, out bool isValidGroupIvd)
        {
            isValidGroupIvd = false;
            if (string.IsNullOrEmpty(serialNo) || analyzersIvdsSet == null)
            {
                return String.Empty;
            }
            string existIvdName = serialNo;
            foreach (IVDInfo ivd in analyzersIvdsSet)
            {
                if (ivd.SerialNo == serialNo)
                {
                    existIvdName = ServiceClientsExtension.GetIvdNameByIVDInfo(ivd);
                    isValidGroupIvd = true;
                    break;
                }
            }
            return existIvdName;
        }

        /// <summary>
        /// Produces one name/serial pair per analyzer IVD, keeping the set's order; a null set
        /// yields an empty list, never null.
        /// </summary>
        public static List<ConsistencyIvdItemSelection> GetAnalyzersIvdsSelections(List<IVDInfo> analyzersIvdsSet)
        {
            if (analyzersIvdsSet == null)
            {
                return new List<ConsistencyIvdItemSelection>();
            }
            List<ConsistencyIvdItemSelection> ivds = new List<ConsistencyIvdItemSelection>();
            ConsistencyIvdItemSelection selection;
            foreach (IVDInfo ivd in analyzersIvdsSet)
            {
                selection = new ConsistencyIvdItemSelection();
                selection.Name = ServiceClientsExtension.GetIvdNameByIVDInfo(ivd);
                selection.SerialNo = ivd.SerialNo;
                ivds.Add(selection);
            }
            return ivds;
        }

        /// <summary>
        /// Keeps only the group IVDs that exist in the analyzer set and asks the service for the
        /// analyse modes of their instrument types. Types are not de-duplicated here, unlike in
        /// GetGroupIvdInstrumentTypes. Returns null if any input is null.
        /// </summary>
        public static string[] GetGroupSupportAnalyseModes(ConsistencyGroupModel groupModel, List<IVDInfo> analyzersIvdsSet)
        {
            if (groupModel == null || groupModel.Ivds == null || analyzersIvdsSet == null)
            {
                return null;
            }

            List<ConsistencyGroupIVDInfoDto> groupIvds = new List<ConsistencyGroupIVDInfoDto>();
            foreach (var ivd in groupModel.Ivds)
            {
                if (analyzersIvdsSet.Any(n => n.SerialNo == ivd.SerialNo))
                {
                    groupIvds.Add(ivd);
                }
            }

            InstrumentType[] types = groupIvds.Select(n => n.InstrumentType).ToArray();
            return ClientServiceOP.Instance.ConsistencyManagementService.GetAllAnalyseModes(types);
        }

        public static string[] GetGroupSupportAnalyseModesByIvdDatas(List<ConsistencyIVDData> ivdDatas, List<IVDInfo> analyzersIvdsSet)
        {
            InstrumentType[] types = GetGroupIvdInstrumentTypes(ivdDatas, analyzersIvdsSet);
            return ClientServiceOP.Instance.ConsistencyManagementService.GetAllAnalyseModes(types);
        }

        /// <summary>
        /// Collects each distinct instrument type in first-seen order and skips serials not found
        /// in the set. For example, three IVDs where two share a type give two entries. Empty or
        /// null input gives an empty array.
        /// </summary>
        public static InstrumentType[] GetGroupIvdInstrumentTypes(List<ConsistencyIVDData> ivdDatas, List<IVDInfo> analyzersIvdsSet)
        {
            List<InstrumentType> instrumentTypes = new List<InstrumentType>();

            if (ivdDatas == null || ivdDatas.Count <= 0 || analyzersIvdsSet == null)
            {
                return instrumentTypes.ToArray();
            }
            IVDInfo curIvd;
            foreach (ConsistencyIVDData data in ivdDatas)
            {
                curIvd = analyzersIvdsSet.FirstOrDefault(n => n.SerialNo == data.SerialNo);
                if (curIvd != null && !instrumentTypes.Contains(curIvd.InstrumentType))
                {
                    instrumentTypes.Add(curIvd.InstrumentType);
                }
            }

            return instrumentTypes.ToArray();
        }

        /// <summary>
        /// Picks the mode to show first, preferring CD, then CRP, then the first supported mode,
        /// and converts it with UIHelper. For example, ["X", "CRP"] yields CRP. Null or empty input
        /// returns an empty string without conversion.
        /// </summary>
        public static string GetDefaultShowAnalyseMode(string[] supportAnalyseModes)
        {
            string curShowAnalyseMode = String.Empty;
            if (supportAnalyseModes == null || supportAnalyseModes.Length == 0)
            {
                return curShowAnalyseMode;
            }
            if (supportAnalyseModes.Contains(DictionaryServiceOP.AnalyzeModeWords.CD))
            {
                curShowAnalyseMode = DictionaryServiceOP.AnalyzeModeWords.CD;
            }
            else if (supportAnalyseModes.Contains(DictionaryServiceOP.AnalyzeModeWords.CRP))
            {
                curShowAnalyseMode = DictionaryServiceOP.AnalyzeModeWords.CRP;
            }
            else
            {
                curShowAnalyseMode = supportAnalyseModes[0];
            }
            return UIHelper.GetAnalyzeModeString(curShowAnalyseMode);
        }

        /// <summary>
        /// Returns null for null or empty input and when the service returns null; otherwise it
        /// returns the service's parameter list.
        /// </summary>
        public static string[] GetConsistencyGroupDisplayParams(InstrumentType[] instruments)
        {
            if (instruments == null || instruments.Length <= 0)
            {
                return null;
            }
            string[] displayParams = ClientServiceOP.Instance.ConsistencyManagementService.GetAllReportParamsByInstruments(instruments);
            if (displayParams == null)
            {
                return null;
            }
            return displayParams;
        }

        /// <summary>
        /// Never returns null: if the service gives no array, the result is an empty list.
        /// </summary>
        public static List<IVDInfo> GetAnalyzersIvdsSet()
        {
            List<IVDInfo> analyzersIvdsSet = new List<IVDInfo>();
            IVDInfo[] ivdInfoArr = ClientServiceOP.Instance.ConsistencyManagementService.GetConsistencyAnalyzersIvdsSet();
            if (ivdInfoArr != null)
            {
                analyzersIvdsSet = ivdInfoArr.ToList();
            }
            return analyzersIvdsSet;
        }

        /// <summary>
        /// Builds one DTO per row, in order. InstrumentType defaults to None, and IvdType stays at
        /// its default when the serial is not in the analyzer set or the set is null. An empty or
        /// null input gives an empty array.
        /// </summary>
        public static ConsistencyGroupIVDInfoDto[] GroupIvdData2IvdinfoDto(List<ConsistencyIVDData> groupIvdData, List<IVDInfo> analyzersIvdsSet)
        {
            List<ConsistencyGroupIVDInfoDto> groupIvdss = new List<ConsistencyGroupIVDInfoDto>();
            if (groupIvdData == null || groupIvdData.Count <= 0)
            {
                return groupIvdss.ToArray();
            }

            ConsistencyGroupIVDInfoDto groupIvd;
            foreach (ConsistencyIVDData data in groupIvdData)
            {
                groupIvd = new ConsistencyGroupIVDInfoDto();
                groupIvd.SerialNo = data.SerialNo;
                groupIvd.IsTargetIvd = data.Target;
                // None marks a serial that could not be matched below.
                groupIvd.InstrumentType = InstrumentType.None;

                if (analyzersIvdsSet != null)
                {
                    IVDInfo curIvd = analyzersIvdsSet.FirstOrDefault(n => n.SerialNo == data.SerialNo);
                    if (curIvd != null)
                    {
                        groupIvd.IvdType = curIvd.IVDType;
                        groupIvd.InstrumentType = curIvd.InstrumentType;
                    }
                }
                groupIvdss.Add(groupIvd);
            }

            return groupIvdss.ToArray();
        }

        /// <summary>
        /// Builds one ConsistencyGroupData per model, with an IVD row for each model IVD that is
        /// named through the analyzer set. Null or empty input gives an empty list.
        /// </summary>
        public static List<ConsistencyGroupData> GroupModel2GroupData(List<ConsistencyGroupModel> groupModels, List<IVDInfo> analyzersIvdsSet)
        {
            List<ConsistencyGroupData> groupDatas = new List<ConsistencyGroupData>();
            if (groupModels == null || groupModels.Count == 0)
            {
                return groupDatas;
            }
            ConsistencyGroupData groupData;
            List<ConsistencyIVDData> ivdDatas;
            ConsistencyIVDData ivdData;
            bool isValidIvdGroupIvd;
            foreach (ConsistencyGroupModel model in groupModels)
            {
                groupData = new ConsistencyGroupData();
                groupData.GroupName = model.GroupName;
                groupData.Identifier = model.GroupIdentifier;
                groupData.Expanded = true;
                groupData.AvgAsTarget = model.TargetValType == Quavito.Hematology.CommonTypes.TargetValueType.IvdsMeanValue;
                ivdDatas = new List<ConsistencyIVDData>();
                foreach (ConsistencyGroupIVDInfoDto ivd in model.Ivds)
                {
                    ivdData = new ConsistencyIVDData();
                    isValidIvdGroupIvd = false;
                    ivdData.Name = ConsistencyHelper.GetConsistencyIvdNameFromAmalyzersIvdSet(ivd.SerialNo, analyzersIvdsSet, out isValidIvdGroupIvd);
                    ivdData.Target = ivd.IsTargetIvd;
                    ivdData.SerialNo = ivd.SerialNo;
                    ivdData.IsValidIVD = isValidIvdGroupIvd;
                    // The back-reference lets a row reach its group without searching the list.
                    ivdData.ParentGroup = groupData;
                    ivdDatas.Add(ivdData);
                }
                groupData.Ivds = ivdDatas;
                groupDatas.Add(groupData);
            }

            return groupDatas;
        }

        /// <summary>
        /// Only PercentVal and AbsoluteVal have resource strings; any other value maps to an empty
        /// string.
        /// </summary>
        public static string OffsetTypeEnum2String(OffsetType type)
        {
            if (OffsetType.PercentVal == type)
            {
                return ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_PERCENT");
            }
            else if (OffsetType.AbsoluteVal == type)
            {
                return ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_ABSOLUTE");
            }
            return String.Empty;
        }

        /// <summary>
        /// Inverse of OffsetTypeEnum2String. It compares against the same localized strings, so it
        /// round-trips only under the same resource set; unrecognized text maps to None.
        /// </summary>
        public static OffsetType OffsetTypeString2Enum(string offsetTypeStr)
        {
            if (offsetTypeStr == ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_PERCENT"))
            {
                return OffsetType.PercentVal;
            }
            else if (offsetTypeStr == ResManager.GetStrOrId("IDS_CONSISTENCY_OFFSETTYPE_ABSOLUTE"))
            {
                return OffsetType.AbsoluteVal;
            }
            else
            {
                return OffsetType.None;
            }
        }

        /// <summary>
        /// Two nulls count as equal and exactly one null as unequal; for example, (null, 1.2)
        /// returns false. Two values are compared by FloatCompare.FmtEquals at the given digit
        /// count.
        /// </summary>
        public static bool IsConsistencyResultEqual(double? value1, double? value2, int digit)
        {
            if (!value1.HasValue && value2.HasValue)
            {
                return false;
            }
            else if (value1.HasValue && !value2.HasValue)
            {
                return false;
            }
            else if (!value1.HasValue && !value2.HasValue)
            {
                return true;
            }

            try
            {
                double rawValue = (double)value1;
                double rawOffsetValue = (double)value2; 
                return Quavito.Hematology.Utility.FloatCompare.FmtEquals(rawValue, rawOffsetValue, digit);
            }
            catch (Exception exp)
            {
                // Every exception is logged. Those the helper classes as critical are rethrown,
                // and all others make the comparison report unequal.
                Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.ExceptionLogger>.RecordInfo(exp);
                if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
                return false;
            }
        }
    }
}
