/*
 * Holds, for each instrument type, a table of animal-species resource names and their LIS species
 * ids, and saves or loads it through the config service. The instance map starts as a copy of the
 * static defaults, and ToConfigObject replaces its contents wholesale. The indexer hands out
 * adjusted copies in which ids left at 0 are filled from the None table. Persistence stores each
 * instrument as an array element with its name and an embedded AnimalSpeciesDictionary. The two
 * static lookups read only the built-in defaults, never the loaded configuration.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    ///获取每一台仪器对应的动物分类以及临床对应的Lis
    /// </summary>
    public class InstrumentMapAnimalConfig : BaseConfigDataWithFile
    {
        /// <summary>
        /// Top-level key: the array whose elements each describe one instrument.
        /// </summary>
        private static string[] fieldmaps = new[] 
        {
             "InstrumentMapAnimalArray",
        };
        /// <summary>
        /// Keys inside each array element: index 0 is the instrument type name and index 1 the
        /// embedded species table.
        /// </summary>
        private static string[] sonFieldMaps = new[] 
        {
             "InstrumentName",
             "Animals",
        };

        public const string ConfigTemplateName = "InstrumentMapAnimalConfig";

        /// <summary>
        /// Returns a new dictionary on every call, so callers can change it without touching the
        /// stored or static tables. When the type has no table, lookup falls back to the None
        /// table. When neither exists, it returns an empty dictionary, for example after a load
        /// that found no array.
        /// </summary>
        public Dictionary<string, int> this[InstrumentType index]
        {
            get
            {
                if (instrumentMapAnimals.ContainsKey(index))
                {
                    // The copy is needed because AdjustLisIds writes into the dictionary it is
                    // given. Example: for BC75R_VET, IDS_SHEEP holds 0 and comes back as the None
                    // table's 732.
                    return AdjustLisIds(new Dictionary<string,int>(instrumentMapAnimals[index]));
                }
                if (instrumentMapAnimals.ContainsKey(InstrumentType.None))
                {
                    return AdjustLisIds(new Dictionary<string,int>(instrumentMapAnimals[InstrumentType.None]));
                }
                return new Dictionary<string, int>();
            }
        }
        /// <summary>
        /// Same as indexing with None; AdjustLisIds then leaves the None table's values as they
        /// are, since each 0 would be replaced by itself.
        /// </summary>
        public Dictionary<string,int> DefaultAnimals
        {
            get { return this[InstrumentType.None]; }
        }
        /// <summary>
        /// 默认的动物分类
        /// </summary>
        private Dictionary<InstrumentType, AnimalSpeciesDictionary> instrumentMapAnimals = new Dictionary<InstrumentType, AnimalSpeciesDictionary>();

        /// <summary>
        /// Only the outer dictionary is copied. Its AnimalSpeciesDictionary values are the same
        /// objects as in the static defaults until ToConfigObject fills the map with freshly loaded
        /// ones.
        /// </summary>
        public InstrumentMapAnimalConfig():base(ConfigTemplateName,"InstrumentMapAnimalConfig.xml",true)
        {
            instrumentMapAnimals = new Dictionary<InstrumentType, AnimalSpeciesDictionary>(defaultInstrumentMapAnimals);
        }

        #region IConfigData
        public override ConfigStoreDictionary ToStoreObject()
        {
            var rst = new ConfigStoreDictionary();
            //在 InstrumentMapAnimalConfig 样本类的数据格式定义中 定义了三个字段 以及对应关系
            //InstrumentMapAnimalArray 数组
            //InstrumentName           数组的子类字段
            //Animals                  数组子类字段的嵌套
            rst.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The description node is one element built from None with an empty species table,
            // giving the shape of an element.
            rst[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(OneToStoreObject(new KeyValuePair<InstrumentType, AnimalSpeciesDictionary>(InstrumentType.None, new AnimalSpeciesDictionary())));

            // Every instrument in the current map is written, including those still holding the
            // built-in defaults.
            foreach (var oneNode in instrumentMapAnimals)
            {
                rst[fieldmaps[0]].ArrayNode.Add(new ConfigNode(OneToStoreObject(oneNode)));
            }

            return rst;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("InstrumentMapAnimalConfig.ToConfigObject.storeObject is null");
            }
            // Clearing first means any instrument missing from the store loses its default table.
            // If the array is absent, the map stays empty and the indexer returns empty
            // dictionaries.
            instrumentMapAnimals.Clear();

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            foreach (var arrayItem in storeObject[fieldmaps[0]].ArrayNode)
            {
                if (arrayItem.NodeStye == ConfigNodeStyle.EmbedStyle)
                {
                    var nullableKeyValuePairNode = OneToConfigObject(arrayItem.EmbedNode);
                    if (nullableKeyValuePairNode != null)
                    {
                        // Add throws ArgumentException on a repeated instrument type. Because
                        // unreadable names become None, such an element meets the same key as an
                        // explicit None element or another unreadable one.
                        instrumentMapAnimals.Add(nullableKeyValuePairNode.Value.Key, nullableKeyValuePairNode.Value.Value);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills in ids: each key whose value is 0 takes the None table's id for the same key, and
        /// keys absent from None keep 0. The dictionary it was given is changed in place and
        /// returned. It comes back untouched when it is null or no None table is loaded.
        /// </summary>
        private Dictionary<string, int> AdjustLisIds(Dictionary<string, int> animalLisIds)
        {
            if (animalLisIds == null)
            {
                return animalLisIds;
            }
            if (!instrumentMapAnimals.ContainsKey(InstrumentType.None))
            {
                return animalLisIds;
            }

            var defaultAnimalLisIds = instrumentMapAnimals[InstrumentType.None];
            if (defaultAnimalLisIds==null)
            {
                return animalLisIds;
            }

            // Keys are taken into an array so the loop assigns values while walking a fixed list.
            var keys= animalLisIds.Keys.ToArray();
            foreach (var key in keys )
            {
                // 如果仪器对应的动物立即读取数据是 没有设置值，则对应于临床ID默认为0
                if (0==animalLisIds[key] && defaultAnimalLisIds.ContainsKey(key))
                {
                    animalLisIds[key] = defaultAnimalLisIds[key];
                }
            }

            return animalLisIds;
        }

        /// <summary>
        /// Writes one element: the instrument name as the enum's ToString text, which
        /// OneToConfigObject parses back with Enum.TryParse, and the species table as an embedded
        /// node.
        /// </summary>
        private ConfigStoreDictionary OneToStoreObject(KeyValuePair<InstrumentType, AnimalSpeciesDictionary> oneNode)
        {
            var rst = new ConfigStoreDictionary();
            rst.Add(sonFieldMaps[0], new ConfigNode(oneNode.Key.ToString()));
            rst.Add(sonFieldMaps[1], new ConfigNode(ConfigNodeStyle.EmbedStyle));
            rst[sonFieldMaps[1]].EmbedNode = oneNode.Value.ToStoreObject();
            return rst;
        }
        /// <summary>
        /// Rebuilds one instrument entry. It returns null when BaseConfigData.ContainKeys rejects
        /// the element's fields, and the caller then skips it. A name Enum.TryParse cannot read is
        /// taken as None.
        /// </summary>
        private KeyValuePair<InstrumentType, AnimalSpeciesDictionary>? OneToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("InstrumentMapAnimalConfig.OneToConfigObject.storeObject is null");
            }

            if (!BaseConfigData.ContainKeys(sonFieldMaps, storeObject))
            {
                return null;
            }

            var key= InstrumentType.None;
            if (!Enum.TryParse(storeObject[sonFieldMaps[0]].ValueNode, out key))
            {
                key = InstrumentType.None;
            }
            var value = new AnimalSpeciesDictionary();
            // The nested load's result is not checked, so an Animals node without its array still
            // yields an entry with an empty table.
            value.ToConfigObject(storeObject[sonFieldMaps[1]].EmbedNode);

            return new KeyValuePair<InstrumentType, AnimalSpeciesDictionary>(key, value);

        }
        #endregion
        #region 测试变化程度
        /// <summary>
        /// 测试变化程度
        /// </summary>
        /// <returns></returns>
        public bool Equals(InstrumentMapAnimalConfig other)
        {
            if (other == null)
            {
                return false;
            }
            else
            {
                // Only the per-instrument tables are compared, through
                // CollectionAdditory.UniqueCollectionEquals.
                return CollectionAdditory.UniqueCollectionEquals(instrumentMapAnimals, other.instrumentMapAnimals);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Marks entries whose id the indexer replaces, through AdjustLisIds, with the None table's
        /// id for the same species.
        /// </summary>
        private const int needReplaceSpeciesId = 0;

        /// <summary>
        /// 使用动物分类名称获取在读取数据时的动物分类索引号
        /// </summary>
        /// <param name="animalname">动物分类名称</param>
        /// <param name="instrumenttypename">仪器型号,没有判断,默认为None</param>
        /// <returns>动物分类索引号</returns>
        public static int GetIndexByUseAnimalName(string animalname, InstrumentType instrumenttypename = InstrumentType.None)
        {
            if (String.IsNullOrEmpty(animalname))
            {
                return 0;
            }
            // Matches the localized text of each default resource name against animalname, reading
            // only the static defaults. A type with no default table makes the indexer throw
            // KeyNotFoundException. In the instrument tables every id is needReplaceSpeciesId, so
            // a match there returns 0. With None, the text for IDS_CAT returns 721.
            foreach (var defaultAnimaltype in defaultInstrumentMapAnimals[instrumenttypename].Keys)
            {
                
                if (ResManager.GetStrOrId(defaultAnimaltype) == animalname)
                {
                    return defaultInstrumentMapAnimals[instrumenttypename].Where(key => key.Key == defaultAnimaltype).Single().Value;
                }
            }
            return 0;
        }
        /// <summary>
        /// 使用动物分类资源ID获取在读取数据时的动物分类索引号
        /// </summary>
        /// <param name="animalnameids">动物分类资源ID</param>
        /// <param name="instrumenttypename">仪器型号,没有判断,默认为None</param>
        /// <returns>动物分类索引号</returns>
        public static int GetIndexByUseAnimalTypeIDS(string animalnameids, InstrumentType instrumenttypename = InstrumentType.None)
        {
            if (String.IsNullOrEmpty(animalnameids))
            {
                return 0;
            }

            // Compares the resource id directly. An unknown instrument type yields an empty
            // sequence and an unknown id yields a default pair, so both return 0 without throwing.
            var specieslist = from animallist in defaultInstrumentMapAnimals
                              where (animallist.Key == instrumenttypename)
                              select animallist.Value.FirstOrDefault(animalspeciesdictionaryItem => animalspeciesdictionaryItem.Key == animalnameids).Value;
            return specieslist.FirstOrDefault();
        }
        /// <summary>
        /// 默认的动物分类 MQI的动物LisId
        /// </summary>
        private static readonly Dictionary<InstrumentType, AnimalSpeciesDictionary> defaultInstrumentMapAnimals = new Dictionary<InstrumentType, AnimalSpeciesDictionary>()
        {
            {
                InstrumentType.None,
                new AnimalSpeciesDictionary()
                {
                    {"IDS_DOG", 720},
                    {"IDS_CAT", 721},
                    {"IDS_HORSE", 722},
                    {"IDS_RAT", 723},
                    {"IDS_MOUSE", 724},
                    {"IDS_RABBIT", 725},
                    {"IDS_MONKEY", 726},
                    {"IDS_PIG", 727},
                    {"IDS_CAMEL", 728},
                    {"IDS_GOAT", 729},
                    {"IDS_FERRET", 730},
                    {"IDS_COW", 731},
                    {"IDS_SHEEP", 732},

                    {"IDS_LLAMA", 733},
                    {"IDS_PANDA", 734},
                    {"IDS_RED_PANDA", 735},
                    {"IDS_GUINEA_PIG", 736},
                    {"IDS_ALPACA", 737},
                    {"IDS_DOLPHIN", 738},
                    {"IDS_WHALE", 739},

                    {"IDS_AVIAN", 740},
                    {"IDS_FISH", 741},
                    {"IDS_REPTILE", 742},
                    {"IDS_AMPHIBIAN", 743},
                }
            },
            {
                InstrumentType.BC60R_VET,
                new AnimalSpeciesDictionary()
                {
                    {"IDS_DOG", needReplaceSpeciesId},
                    {"IDS_CAT", needReplaceSpeciesId},
                    {"IDS_HORSE", needReplaceSpeciesId},
                    {"IDS_RAT", needReplaceSpeciesId},
                    {"IDS_MOUSE", needReplaceSpeciesId},
                    {"IDS_RABBIT", needReplaceSpeciesId},
                    {"IDS_MONKEY", needReplaceSpeciesId},
                    {"IDS_PIG", needReplaceSpeciesId},
                    {"IDS_CAMEL", needReplaceSpeciesId},
                    {"IDS_LLAMA", needReplaceSpeciesId},
                    {"IDS_ALPACA", needReplaceSpeciesId},
                    {"IDS_AVIAN", needReplaceSpeciesId},
                    {"IDS_FISH", needReplaceSpeciesId},
                    {"IDS_REPTILE", needReplaceSpeciesId},
                    {"IDS_AMPHIBIAN", needReplaceSpeciesId},
                }
            },
            {
                InstrumentType.BC75R_VET,
                new AnimalSpeciesDictionary()
                {
                    {"IDS_DOG", needReplaceSpeciesId},
                    {"IDS_CAT", needReplaceSpeciesId},
                    {"IDS_HORSE", needReplaceSpeciesId},
                    {"IDS_RAT", needReplaceSpeciesId},
                    {"IDS_MOUSE", needReplaceSpeciesId},
                    {"IDS_RABBIT", needReplaceSpeciesId},
                    {"IDS_MONKEY", needReplaceSpeciesId},
                    {"IDS_PIG", needReplaceSpeciesId},
                    {"IDS_SHEEP", needReplaceSpeciesId},
                }
            },
            {
                InstrumentType.BC5000_VET,
                new AnimalSpeciesDictionary()
                {
                    {"IDS_DOG", needReplaceSpeciesId},
                    {"IDS_CAT", needReplaceSpeciesId},
                    {"IDS_HORSE", needReplaceSpeciesId},
                    {"IDS_RAT", needReplaceSpeciesId},
                    {"IDS_MOUSE", needReplaceSpeciesId},
                    {"IDS_FERRET", needReplaceSpeciesId},
                    {"IDS_RABBIT", needReplaceSpeciesId},
                    {"IDS_MONKEY", needReplaceSpeciesId},
                    {"IDS_PIG", needReplaceSpeciesId},
                    {"IDS_COW", needReplaceSpeciesId},
                    {"IDS_SHEEP", needReplaceSpeciesId},
                    {"IDS_GOAT", needReplaceSpeciesId},

                    {"IDS_LLAMA", needReplaceSpeciesId},
                    {"IDS_CAMEL", needReplaceSpeciesId},
                    {"IDS_PANDA", needReplaceSpeciesId},
                    {"IDS_RED_PANDA", needReplaceSpeciesId},
                }
            },
        };
    }

}
