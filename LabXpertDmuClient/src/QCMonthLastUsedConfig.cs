/*
 * Stores a list of last-used QC month selections and converts it to and from the nested
 * ConfigStoreDictionary form that the base class saves under the "QCMonthDisplayConfig" template
 * and the "QCMonthLastUsedConfig.xml" file. Each selection holds an instrument type, a parameter
 * name, an ordered set of QC material levels and a channel type. ToStoreObject writes one array
 * node that holds an embedded dictionary per item, each built by the private static
 * ToStoreObject(item). ToConfigObject walks that array and passes each embedded dictionary to the
 * private static ToConfigObject, which parses the enums from their names. Two configs are equal
 * when their item lists match, and items are compared by value in QCMonthLastUsedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

using System.Xml.Serialization;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class QCMonthLastUsedConfig : BaseConfigDataWithFile, IEquatable<QCMonthLastUsedConfig>
    {
        public QCMonthLastUsedConfig()
            : base("QCMonthDisplayConfig", "QCMonthLastUsedConfig.xml")
        {
        }

        /// <summary>
        /// The setter replaces the list reference itself, so a list assigned from outside is shared
        /// with this object, and ToConfigObject clears and refills whichever list is current.
        /// </summary>
        private List<QCMonthLastUsedItem> lastUsedItems = new List<QCMonthLastUsedItem>();

        public List<QCMonthLastUsedItem> LastUsedItems
        {
            get
            {
                return lastUsedItems;
            }
            set
            {
                lastUsedItems = value;
            }
        }

        /// <summary>
        /// fields[0] is the only top-level key and holds the item array. detailfields are the four
        /// keys of each item's embedded dictionary, and both private converters read them by index
        /// 0 to 3, so their order must match those indexes.
        /// </summary>
        private static readonly string[] fields = new string[]
        {
           "QCMonthLastUsedItem",
        };

        private static readonly string[] detailfields = new string[]
        {
            "InstrumentType",
            "LastParam",
            "LastLevel",
            "QcChannelType"
        };

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The list is cleared before parsing. On a false return it therefore holds only the
            // items read before the failing entry, and the earlier contents are gone.
            lastUsedItems.Clear();

            // Expects the store to hold the item key with an array node. Each element's EmbedNode
            // is one item's dictionary.
            foreach (ConfigNode node in storeObject[fields[0]].ArrayNode)
            {
                QCMonthLastUsedItem lastItem = null;
                if (!ToConfigObject(node.EmbedNode, out lastItem))
                {
                    return false;
                }

                lastUsedItems.Add(lastItem);
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();

            // A default item (no instrument, empty parameter, no levels, BloodRoutine) is
            // serialized as the array's describe node. It records the shape of an element and is
            // kept apart from the real entries added below.
            QCMonthLastUsedItem diffItem = new QCMonthLastUsedItem(InstrumentType.None, string.Empty, new QCMaterialLevel[] { }, InstrumentQCChannelType.BloodRoutine);
            store[fields[0]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            store[fields[0]].ArrayDescribeNode = new ConfigNode(ToStoreObject(diffItem));

            foreach (QCMonthLastUsedItem item in lastUsedItems)
            {
                store[fields[0]].ArrayNode.Add(new ConfigNode(ToStoreObject(item)));
            }

            return store;
        }



        #region IEquatable<QCMonthLastUsedConfig> 成员

        public bool Equals(QCMonthLastUsedConfig other)
        {
            if (other == null)
            {
                return false;
            }

            // Items are compared through QCMonthLastUsedItem.Equals, which matches instrument,
            // parameter, channel and the level sequence.
            return CollectionAdditory.UniqueCollectionEquals(this.lastUsedItems, other.lastUsedItems);
        }

        #endregion

        //从storeObject转换为config对象
        private static bool ToConfigObject(ConfigStoreDictionary storeObject, out QCMonthLastUsedItem lastItem)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // The out parameter must be assigned before any early return, so a failed parse
            // returns this blank default item and never a half-filled one.
            lastItem = new QCMonthLastUsedItem(InstrumentType.None, string.Empty, new QCMaterialLevel[] { }, InstrumentQCChannelType.BloodRoutine);

            InstrumentType instrument = InstrumentType.None;
            // An unknown instrument or level name fails the whole load. An unreadable channel type
            // instead falls back to BloodRoutine.
            if (!Enum.TryParse(storeObject[detailfields[0]].ValueNode, out instrument))
            {
                return false;
            }

            string lastParam = storeObject[detailfields[1]].ValueNode;

            List<QCMaterialLevel> qcLevel = new List<QCMaterialLevel>();
            // Levels keep their stored order, which matters because item equality compares them as
            // a sequence.
            foreach (ConfigNode node in storeObject[detailfields[2]].ArrayNode)
            {
                QCMaterialLevel lastlevel = QCMaterialLevel.None;
                if (!Enum.TryParse(node.ValueNode, out lastlevel))
                {
                    return false;
                }

                qcLevel.Add(lastlevel);
            }

            InstrumentQCChannelType qcChannelType = CfgConverter.ToEnum<InstrumentQCChannelType>(storeObject[detailfields[3]].ValueNode, InstrumentQCChannelType.BloodRoutine);

            lastItem = new QCMonthLastUsedItem(instrument, lastParam, qcLevel.ToArray(), qcChannelType);
            return true;
        }

        //将配置类对象转换为ConfigStoreDictionary对象
        private static ConfigStoreDictionary ToStoreObject(QCMonthLastUsedItem item)
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();

            // Enums are written by name through ToString, which matches the Enum.TryParse and
            // CfgConverter.ToEnum reads. Renaming an instrument or level member would make stored
            // entries that use the old name fail to parse.
            store[detailfields[0]] = new ConfigNode(item.Instrument.ToString());
            store[detailfields[1]] = new ConfigNode(item.LastParam);

            store[detailfields[2]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The level array gets an empty-string describe node, while the outer array's describe
            // node is a whole item dictionary.
            store[detailfields[2]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (QCMaterialLevel lastlevel in item.LastLevel)
            {
                store[detailfields[2]].ArrayNode.Add(new ConfigNode(lastlevel.ToString()));
            }

            store[detailfields[3]] = new ConfigNode(item.QcChannelType.ToString());

            return store;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// 保存cc品控页面最后一次选取Level的item
    /// </summary>
    public class QCMonthLastUsedItem
    {
        /// <summary>
        /// The fields are set only in the constructor and exposed through getters alone. The level
        /// getter returns the array itself, not a copy.
        /// </summary>
        private InstrumentType instrument;
        private string lastParam = string.Empty;
        private QCMaterialLevel[] lastLevel = new QCMaterialLevel[0];
        private InstrumentQCChannelType qcChannelType;

        public QCMonthLastUsedItem(
           InstrumentType instrument,
            string lastParam,
            QCMaterialLevel[] lastLevel,
            InstrumentQCChannelType qcChannelType)
        {
            this.instrument = instrument;
            this.lastParam = lastParam;
            this.lastLevel = lastLevel;
            this.qcChannelType = qcChannelType;
        }

        public InstrumentType Instrument
        {
            get
            {
                return instrument;
            }
        }

        public string LastParam
        {
            get
            {
                return lastParam;
            }
        }

        public QCMaterialLevel[] LastLevel
        {
            get
            {
                return lastLevel;
            }
        }


        public InstrumentQCChannelType QcChannelType
        {
            get
            {
                return qcChannelType;
            }
        }

        public override bool Equals(object obj)
        {
            QCMonthLastUsedItem other = obj as QCMonthLastUsedItem;
            if (other == null)
            {
                return false;
            }

            // Levels are compared with SequenceEqual, so the same levels in a different order make
            // two items unequal.
            return instrument == other.instrument
                && string.Equals(lastParam, other.lastParam)
                && qcChannelType == other.qcChannelType
                && lastLevel.SequenceEqual(other.lastLevel);
        }

        public override int GetHashCode()
        {
            // The level array is left out of the hash. Items that differ only in their levels get
            // the same hash, and Equals tells them apart.
            return instrument.GetHashCode()
                ^ qcChannelType.GetHashCode()
                ^ (lastParam == null ? 0 : lastParam.GetHashCode());
        }
    }
}
