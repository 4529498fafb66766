/*
 * Holds the shortcut item lists for sample-entry fields as one configuration object and converts
 * it to and from a ConfigStoreDictionary under a single array key. A new instance starts from
 * built-in defaults, with one collection per ShortcutField value other than None. Some default
 * item lists depend on whether the current EnvironmentConfig language is English. ToConfigObject
 * merges stored collections into that list by Type, so fields missing from storage keep their
 * defaults. Copying and cloning go through the copy constructor, which clones every collection so
 * the copy holds its own collection objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Content equality compares the collection lists through
    /// CollectionAdditory.UniqueCollectionEquals, while the == and != operators route through
    /// ObjectHelper.Equals.
    /// </summary>
    public class ShortcutConfig : BaseConfigData, IEquatable<ShortcutConfig>, ICloneable
    {
        public ShortcutConfig()
            : base(TemplateNameValue)
        {
            // Several default helpers call ConfigProvider.ReadConfig<EnvironmentConfig>(), so the
            // environment configuration must be readable before this constructor runs.
            this.shortcutItemCollections = CreateDefaultShortcutItems();
        }

        public ShortcutConfig(IList<ShortcutFieldItemCollection> srcShortcutCollections)
            : base(TemplateNameValue)
        {
            // Only the list itself is checked; a null element would throw when Clone is called on
            // it.
            if (srcShortcutCollections == null)
            {
                throw new ArgumentNullException("srcShortcutCollections");
            }
            // Each collection is cloned and cast back, so later changes to the caller's list or
            // its collections do not reach this config.
            this.shortcutItemCollections = srcShortcutCollections.Select(c => (ShortcutFieldItemCollection)c.Clone()).ToList();
        }

        public ShortcutConfig(ShortcutConfig src)
            : base(TemplateNameValue)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // The same per-collection clone as the list constructor, so the new object and src
            // hold separate collection objects; Clone depends on this.
            this.shortcutItemCollections = src.shortcutItemCollections.Select(c => (ShortcutFieldItemCollection)c.Clone()).ToList();
        }

        #region Propertys
        /// <summary>
        /// Unlike the constructors, the setter keeps the given list itself without cloning, so the
        /// caller and this config share it afterwards.
        /// </summary>
        public List<ShortcutFieldItemCollection> ShortcutItemCollections
        {
            get { return this.shortcutItemCollections; }
            set { this.shortcutItemCollections = value; }
        }

        #endregion

        public static bool operator ==(ShortcutConfig obj1, ShortcutConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ShortcutConfig obj1, ShortcutConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new ShortcutConfig(this);
        }

        #region Implementation of BaseConfigData
        /// <summary>
        /// Writes one entry keyed by fieldmap[0]: an array node whose elements are each
        /// collection's own store object, in list order.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDic = new ConfigStoreDictionary();

            storeDic.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty ShortcutFieldItemCollection, so it gives
            // the element shape regardless of this list's contents and is present even when the
            // list is empty.
            storeDic[fieldmap[0]].ArrayDescribeNode = new ConfigNode(new ShortcutFieldItemCollection().ToStoreObject());

            foreach (ShortcutFieldItemCollection collection in this.shortcutItemCollections)
            {
                storeDic[fieldmap[0]].ArrayNode.Add(new ConfigNode(collection.ToStoreObject()));
            }

            return storeDic;
        }

        /// <summary>
        /// Merges rather than replaces. For example, defaults hold Gender with three items and
        /// storage holds Gender with two: Gender's Items become those two. A stored Type absent
        /// from the list is appended, and a default field absent from storage keeps its items.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                ShortcutFieldItemCollection collection = new ShortcutFieldItemCollection();

                // A parse failure returns false at once, yet elements merged before it stay
                // applied, so the object can be left partly updated.
                if (!collection.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }

                // FirstOrDefault takes the first collection with that Type; if storage holds the
                // same Type twice, the later element's Items overwrite the earlier ones.
                ShortcutFieldItemCollection target = this.shortcutItemCollections.FirstOrDefault(c => c.Type == collection.Type);
                if (target == null)
                {
                    this.shortcutItemCollections.Add(collection);
                }
                else
                {
                    // Only Items is swapped in, by reference from the freshly parsed collection;
                    // the existing collection object stays in the list, so holders of it see the
                    // new items.
                    target.Items = collection.Items;
                }
            }

            return true;
        }
        #endregion

        #region Implementation of IEquatable
        public bool Equals(ShortcutConfig other)
        {
            // A null argument compares unequal, and the list comparison then runs only on non-null
            // input.
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return CollectionAdditory.UniqueCollectionEquals(this.shortcutItemCollections, other.shortcutItemCollections);
        }
        #endregion

        #region Override methods
        public override bool Equals(object obj)
        {
            // Any argument that is not a ShortcutConfig becomes null through the as cast and so
            // compares false.
            return this.Equals(obj as ShortcutConfig);
        }

        public override int GetHashCode()
        {
            // The hash is taken from the list instance rather than its contents and changes when
            // the setter assigns a new list.
            return this.shortcutItemCollections.GetHashCode();
        }
        #endregion

        #region Private Members

        private static List<ShortcutFieldItemCollection> CreateDefaultShortcutItems()
        {
            // Enum.GetValues yields values ordered by underlying value, so the default list
            // follows that order with None left out.
            var shortcutFields = Enum.GetValues(typeof(ShortcutField)).Cast<ShortcutField>().Except(new[] { ShortcutField.None });
            List<ShortcutFieldItemCollection> result = new List<ShortcutFieldItemCollection>();
            foreach (var shortcutField in shortcutFields)
            {
                switch (shortcutField)
                {
                    case ShortcutField.AgeUnit:
                        // Age unit and gender defaults exist in every language, while the remark,
                        // patient type, specimen type and charge type helpers return an empty list
                        // outside English.
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultAgeUnitItems()));
                        break;
                    case ShortcutField.Diagnosis:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, new List<ShortcutItem>()));
                        break;
                    case ShortcutField.Gender:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultGenderItems()));
                        break;
                    case ShortcutField.Remark:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultRemarkItems()));
                        break;
                    case ShortcutField.Sender:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, new List<ShortcutItem>()));
                        break;
                    // These fields start with an empty collection, which storage may fill later.
                    case ShortcutField.Department:
                    case ShortcutField.PatientArea:
                    case ShortcutField.BedNo:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, new List<ShortcutItem>()));
                        break;
                    case ShortcutField.PatientType:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultPatientTypeItems()));
                        break;
                    case ShortcutField.SpecimenType:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultSpecimenTypeItems()));
                        break;
                    case ShortcutField.ChargeType:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, CreateDefaultChargeTypeItems()));
                        break;
                    // Any ShortcutField value not named in the switch still gets a collection,
                    // with an empty item list.
                    default:
                        result.Add(new ShortcutFieldItemCollection(shortcutField, new List<ShortcutItem>()));
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads EnvironmentConfig on each call; in any language other than English the field
        /// starts with no items.
        /// </summary>
        private static List<ShortcutItem> CreateDefaultPatientTypeItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            if (!isEnglish)
            {
                return items;
            }
            // Text is resolved through ResManager.GetStrOrId when the defaults are built, so the
            // stored string is the one active at that moment. Codes run "1" to "4" in order, and
            // the final flag is true for each resolved-text item.
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_OUTPATIENT"), string.Empty, "1", "Mz", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_INPATIENT"), string.Empty, "2", "Zy", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_MEDICAL_EXAMINATION"), string.Empty, "3", "Tj", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_STAT_SAMPLE"), string.Empty, "4", "Jz", true));
            return items;
        }

        private static List<ShortcutItem> CreateDefaultChargeTypeItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            if (!isEnglish)
            {
                return items;
            }
            // Same shape as the patient type list, with three items coded "1" to "3".
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_SELF_PAY"), string.Empty, "1", "Zf", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_MEDICARE"), string.Empty, "2", "Yb", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_PUBLIC"), string.Empty, "3", "Gf", true));
            return items;
        }

        /// <summary>
        /// Gender items are created in every language and store the resource id string itself,
        /// unresolved, with false as the last argument; only the fourth argument changes, becoming
        /// empty outside English.
        /// </summary>
        private static List<ShortcutItem> CreateDefaultGenderItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_MALE", string.Empty, "1", isEnglish ? "M" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_FEMALE", string.Empty, "2", isEnglish ? "F" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_GENDER_UNKNOWN", string.Empty, "3", isEnglish ? "Wz" : string.Empty, false));
            return items;
        }

        private static List<ShortcutItem> CreateDefaultAgeUnitItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            // Same pattern as the gender list: five units coded "1" to "5", ids stored unresolved,
            // and fourth argument empty outside English.
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_AGE_UNIT_YEAR", string.Empty, "1", isEnglish ? "S" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_AGE_UNIT_MONTH", string.Empty, "2", isEnglish ? "Y" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_AGE_UNIT_WEEK", string.Empty, "3", isEnglish ? "Z" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_AGE_UNIT_DAY", string.Empty, "4", isEnglish ? "T" : string.Empty, false));
            items.Add(new ShortcutItem("IDS_SAMPLE_INFO_AGE_UNIT_HOUR", string.Empty, "5", isEnglish ? "Xs" : string.Empty, false));
            return items;
        }

        private static List<ShortcutItem> CreateDefaultSpecimenTypeItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            if (!isEnglish)
            {
                return items;
            }
            // Four resolved-text items coded "1" to "4", built only in English.
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"), string.Empty, "1", "Xy", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_VENOUS_BLOOD"), string.Empty, "2", "Jmx", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_CAPILLARY_BLOOD"), string.Empty, "3", "Msx", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_CORD_BLOOD"), string.Empty, "4", "Qdx", true));
            return items;
        }

        private static List<ShortcutItem> CreateDefaultRemarkItems()
        {
            List<ShortcutItem> items = new List<ShortcutItem>();
            EnvironmentConfig config = ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>();
            bool isEnglish = (config.CurrLanguage == MRLanguageType.English);
            if (!isEnglish)
            {
                return items;
            }
            // Eight resolved-text items coded "1" to "8", again only in English; codes follow
            // insertion order.
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_LIPEMIA"), string.Empty, "1", "Zx", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_HEMOLYTIC_SAMPLE"), string.Empty, "2", "Rx", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_JAUNDICE"), string.Empty, "3", "Hd", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_PLT_CLUMP"), string.Empty, "4", "Xxbjj", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_BLOOD_CLOT"), string.Empty, "5", "Xnk", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_RESULT_REEXAMED"), string.Empty, "6", "Yfc", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_REDRAWN_REEXAM"), string.Empty, "7", "Cxfc", true));
            items.Add(new ShortcutItem(ResManager.GetStrOrId("IDS_DATA_DICT_SMEAR_REVIEWED"), string.Empty, "8", "Ytp", true));
            return items;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Passed to the base class by every constructor.
        /// </summary>
        private const string TemplateNameValue = "ShortcutConfig";
        private List<ShortcutFieldItemCollection> shortcutItemCollections;
        /// <summary>
        /// The same key is used when writing and when reading, so data stored under any other key
        /// would not be found by ToConfigObject.
        /// </summary>
        private static readonly string[] fieldmap = { "ShortcutItemCollections" };

        #endregion
    }
}
