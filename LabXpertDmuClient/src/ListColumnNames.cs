/*
 * Defines the string keys for sample-list columns and builds cached lists of them. The lists cover
 * the fixed non-parameter columns, the parameter ids and distinct reagent ids read from
 * DictionaryServiceOP, their combination, and subsets for sorting and image display. allParameters
 * and reagentIds are filled once, when the type's static fields initialize. The other lists are
 * built on the first read of their property and kept afterwards, and Items builds NoParameterItems
 * first if needed. Each property hands out a read-only wrapper, so callers cannot add or remove
 * entries.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public sealed class ListColumnNames
    {
        public const string SampleState = "SampleState";
        public const string Flag = "Flag";
        public const string Time = "Time";
        public const string InstrumentName = "InstrumentName";
        public const string RepeatResultNum = "RepeatResultNum";

        public const string SampleId = "SampleId";
        public const string SerialNo = "SerialNo";
        public const string SampleType = "SampleType";
        public const string RefGroup = "RefGroup";
        public const string SampleTime = "SampleTime";
        public const string DeliveryTime = "DeliveryTime";
        public const string Sender = "Sender";
        public const string TestDate = "TestDate";
        public const string Tester = "Tester";
        public const string Auditer = "Auditer";
        public const string AuditTime = "AuditTime";
        public const string Comment = "Comment";

        public const string AnimalType = "AnimalType";
        public const string OwnerName = "OwnerName";
        public const string PatientName = "PatientName";
        public const string Gender = "Gender";
        public const string Age = "Age";
        public const string Birthday = "Birthday";
        public const string PatientID = "PatientID";
        public const string PatientType = "PatientType";
        public const string BloodMode = "BloodMode";
        public const string SampleMode = "SampleMode";
        public const string AnalysisMode = "AnalysisMode";
        public const string Dept = "Dept";
        public const string PatArea = "PatArea";
        public const string BedNo = "BedNo";
        public const string ChargeType = "ChargeType";
        public const string TubePos = "TubePos";
        public const string Diagnose = "Diagnose";

        /// <summary>
        /// Built on first read and cached in noParameterItems. The order of the Add calls is the
        /// order in which these names lead the Items list.
        /// </summary>
        public static ReadOnlyCollection<string> NoParameterItems
        {
            get
            {
                if (noParameterItems == null)
                {
                    noParameterItems = new List<string>();
                    noParameterItems.Add(SampleState);
                    noParameterItems.Add(Flag);
                    noParameterItems.Add(Time);
                    noParameterItems.Add(InstrumentName);
                    noParameterItems.Add(RepeatResultNum);

                    noParameterItems.Add(SampleId);
                    noParameterItems.Add(SerialNo);
                    noParameterItems.Add(SampleType);
                    noParameterItems.Add(RefGroup);
                    noParameterItems.Add(SampleTime);
                    noParameterItems.Add(DeliveryTime);
                    noParameterItems.Add(Sender);
                    noParameterItems.Add(TestDate);
                    noParameterItems.Add(Tester);
                    noParameterItems.Add(Auditer);
                    noParameterItems.Add(AuditTime);
                    noParameterItems.Add(Comment);

                    noParameterItems.Add(PatientName);
                    noParameterItems.Add(Gender);
                    noParameterItems.Add(Age);
                    noParameterItems.Add(Birthday);
                    noParameterItems.Add(PatientID);
                    noParameterItems.Add(PatientType);
                    noParameterItems.Add(BloodMode);
                    noParameterItems.Add(SampleMode);
                    noParameterItems.Add(AnalysisMode);
                    noParameterItems.Add(Dept);
                    noParameterItems.Add(PatArea);
                    noParameterItems.Add(BedNo);
                    noParameterItems.Add(ChargeType);
                    noParameterItems.Add(TubePos);
                    noParameterItems.Add(Diagnose);
                }

                // AsReadOnly wraps the cached list without copying it, so each read returns a new
                // wrapper over the same list.
                return noParameterItems.AsReadOnly();
            }
        }

        public static ReadOnlyCollection<string> ReagentIds
        {
            get
            {
                return reagentIds.AsReadOnly();
            }
        }

        /// <summary>
        /// Maps each reagent id through ResManager.GetStrOrId and builds a fresh list on every
        /// read. Entry i here is the display text for entry i of ReagentIds.
        /// </summary>
        public static ReadOnlyCollection<string> ReagentDisplayStr
        {
            get
            {
                return reagentIds.Select(r => (ResManager.GetStrOrId(r))).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// The combined order is fixed columns, then parameter ids, then reagent ids. AddRange does
        /// not remove duplicates, so a name present in two sources appears twice.
        /// </summary>
        public static ReadOnlyCollection<string> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<string>();
                    items.AddRange(NoParameterItems);
                    items.AddRange(allParameters);
                    items.AddRange(reagentIds);
                }

                return items.AsReadOnly();
            }
        }

        /// <summary>
        /// Seven columns: Time, SampleId, SerialNo, TubePos, PatientID, InstrumentName and
        /// PatientName, in that order.
        /// </summary>
        public static ReadOnlyCollection<string> SupportSortingColumns
        {
            get
            {
                if (supportSortingColumns == null)
                {
                    supportSortingColumns = new List<string>();
                    supportSortingColumns.Add(Time);
                    supportSortingColumns.Add(SampleId);
                    supportSortingColumns.Add(SerialNo);
                    supportSortingColumns.Add(TubePos);
                    supportSortingColumns.Add(PatientID);
                    supportSortingColumns.Add(InstrumentName);
                    supportSortingColumns.Add(PatientName);
                }

                return supportSortingColumns.AsReadOnly();
            }
        }

        /// <summary>
        /// The only entry is SampleState.
        /// </summary>
        public static ReadOnlyCollection<string> ImageColumns
        {
            get
            {
                if (imageColumns == null)
                {
                    imageColumns = new List<string>();
                    imageColumns.Add(SampleState);
                }

                return imageColumns.AsReadOnly();
            }
        }

        /// <summary>
        /// Static initializers run when the type first initializes, so these two lists are a
        /// snapshot of DictionaryServiceOP at that moment. Later changes to its maps do not show up
        /// here or in Items.
        /// </summary>
        private static List<string> allParameters = GetAllParameters();
        private static List<string> reagentIds = GetAllReagentIds();

        /// <summary>
        /// The private constructor stops instances from being created; every member is static.
        /// </summary>
        private ListColumnNames()
        {
        }

        /// <summary>
        /// Uses the keys of ParamIdsMap, in the dictionary's own enumeration order.
        /// </summary>
        private static List<string> GetAllParameters()
        {
            return DictionaryServiceOP.ParamIdsMap.Keys.ToList();
        }

        /// <summary>
        /// Takes the values of ReagentIdsMap rather than its keys. Distinct keeps the first
        /// occurrence, so two keys mapping to one reagent id give a single entry.
        /// </summary>
        private static List<string> GetAllReagentIds()
        {
            return DictionaryServiceOP.ReagentIdsMap.Values.Distinct().ToList();
        }

        private static List<string> items;
        private static List<string> noParameterItems;
        private static List<string> supportSortingColumns;
        private static List<string> imageColumns;
        private static System.Func<string, string> sp;
    }
}
