/*
 * Maps each instrument type to a set of animal species names and their LIS ids, and persists that
 * map through the configuration store. AnimalSpeciesMapLisId converts one name and id pair to and
 * from a store dictionary. AnimalSpeciesDictionary wraps many pairs as an array node, and
 * InstrumentMapAnimalConfig nests one such dictionary per instrument type inside its own array.
 * The config starts from a built-in default table, which a successful load replaces entirely.
 * Reads through the indexer return a copy in which any id equal to 0 takes the id that the All
 * entry holds for the same species.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Applications.ServerConfig
{
    /// <summary>
    /// Serves both as a single stored record and, in AnimalSpeciesDictionary.ToStoreObject, as one
    /// reusable scratch object whose values Set overwrites for each pair.
    /// </summary>
    internal class AnimalSpeciesMapLisId : ICloneable, IConfigData
    {
        private readonly string templateName = "AnimalSpeciesMapLisId";

        public AnimalSpeciesMapLisId()
        {
        }

        public AnimalSpeciesMapLisId(string animalSpecies, int speciesId)
        {
            this.AnimalSpecies = animalSpecies;
            this.SpeciesId = speciesId;
        }

        public string AnimalSpecies { get; set; }
        public int SpeciesId { get; set; }

        /// <summary>
        /// Returns this same instance so the call can chain straight into ToStoreObject.
        /// </summary>
        public AnimalSpeciesMapLisId Set(string animalSpecies, int speciesId)
        {
            this.AnimalSpecies = animalSpecies;
            this.SpeciesId = speciesId;

            return this;
        }

        public object Clone()
        {
            return new AnimalSpeciesMapLisId(AnimalSpecies, SpeciesId);
        }

        #region IConfigData Members
        /// <summary>
        /// Index 0 is the species key and index 1 the id key; on load the species key is required
        /// while the id key is optional.
        /// </summary>
        private static string[] fieldmaps = new string[]
		{
		    "AnimalSpecies",
		    "SpeciesId"
		};

        public string TemplateName
        {
            get { return this.templateName; }
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("AnimalSpeciesMapLisId.ToConfigObject.storeObject is null");
            }

            // Resetting first means a store without the species key leaves an empty name and id 0
            // rather than values from an earlier load.
            this.AnimalSpecies = string.Empty;
            this.SpeciesId = 0;

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            this.AnimalSpecies = storeObject[fieldmaps[0]].ValueNode;
            if (storeObject.Keys.Contains(fieldmaps[1]))
            {
                // When the id key is absent the id stays 0; otherwise 0 is passed to
                // CfgConverter.To as the fallback, the same value InstrumentMapAnimalConfig later
                // replaces.
                this.SpeciesId = CfgConverter.To(storeObject[fieldmaps[1]].ValueNode, 0);
            }

            return true;
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            storeObject.Add(fieldmaps[0], new ConfigNode(this.AnimalSpecies));
            storeObject.Add(fieldmaps[1], new ConfigNode(CfgConverter.ToString(this.SpeciesId)));

            return storeObject;
        }

        #endregion
    }

    /// <summary>
    /// Species name to LIS id map that is itself config data, stored as one array node whose
    /// elements are embedded AnimalSpeciesMapLisId records.
    /// </summary>
    internal class AnimalSpeciesDictionary : Dictionary<string, int>, IConfigData
    {
        private readonly string templateName = "AnimalSpeciesDictionary";

        public AnimalSpeciesDictionary()
        { }

        private static string[] fieldmaps = new string[]
		{
		    "AnimalSpeciesArray"
		};

        public virtual string TemplateName
        {
            get { return this.templateName; }
        }

        public virtual bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("AnimalSpeciesDictionary.ToConfigObject.storeObject is null");
            }

            // Cleared before the key check, so a store without the array key leaves this
            // dictionary empty and the method returns false.
            this.Clear();

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            AnimalSpeciesMapLisId configraryObj;
            foreach (ConfigNode node in storeObject[fieldmaps[0]].ArrayNode)
            {
                // Only embedded nodes are read; array elements of any other node style are
                // ignored.
                if (node.NodeStye == ConfigNodeStyle.Embed)
                {
                    configraryObj = new AnimalSpeciesMapLisId();
                    // A record without a species key is skipped because its ToConfigObject returns
                    // false. Dictionary.Add throws on a species name already present, so repeated
                    // names in the stored array make the whole load throw.
                    if(configraryObj.ToConfigObject(node.EmbedNode))
                    this.Add(configraryObj.AnimalSpecies, configraryObj.SpeciesId);
                }
            }

            return true;
        }

        public virtual ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            AnimalSpeciesMapLisId animalSpeciesMap = new AnimalSpeciesMapLisId();

            // The describe node is built from a blank record before any Set call, so it carries
            // the record's field keys rather than a real pair.
            storeObject.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.Array));
            storeObject[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(animalSpeciesMap.ToStoreObject());
            foreach (var pair in this)
            {
                // Reusing one record is possible because each ToStoreObject call builds a new
                // store dictionary from the values current at that moment.
                storeObject[fieldmaps[0]].ArrayNode.Add(new ConfigNode(animalSpeciesMap.Set(pair.Key, pair.Value).ToStoreObject()));
            }

            return storeObject;
        }
    }

    /// <summary>
    /// 老产品的血球、尿沉渣、CRP用户不能配置物种，目前都的lisid都是0的情况，
    /// 如果仅血球开启花生，用户的血球和尿沉渣都配置花生，所以物种的配置按产品物种配置优先于老产品物种配置走。
    /// </summary>
    public class InstrumentMapAnimalConfig : BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "InstrumentMapAnimalConfig";
        private static string[] fieldmaps = new string[]
		{
		    "InstrumentMapAnimalArray"
		};
        /// <summary>
        /// Keys of one instrument entry: index 0 holds the instrument type name and index 1 the
        /// embedded species dictionary.
        /// </summary>
        private static string[] sonFieldMaps = new string[]
        {
            "InstrumentName",
            "Animals"
        };

        /// <summary>
        /// LIS id that AdjustLisIds treats as unset and replaces with the All entry's id for the
        /// same species.
        /// </summary>
        private const int needReplaceSpeciesId = 0;

        /// <summary>
        /// 仪器对应动物LISid列表
        /// </summary>
        private Dictionary<InstrumentType, AnimalSpeciesDictionary> instrumentMapAnimals =
            new Dictionary<InstrumentType, AnimalSpeciesDictionary>();
        /// <summary>
        /// The All entry holds ids 720 to 743. The other three types list their species with id 0,
        /// so reading them through the indexer yields the All ids for just the species they list.
        /// For example, CRP gives IDS_DOG as 720, but IDS_GOAT is absent from its result.
        /// </summary>
        private readonly Dictionary<InstrumentType, AnimalSpeciesDictionary> defaultInstrumentMapAnimals =
            new Dictionary<InstrumentType, AnimalSpeciesDictionary>
            {
                {
                    InstrumentType.All, new AnimalSpeciesDictionary
                    {
                       {"IDS_DOG", 720 },      
                       {"IDS_CAT", 721 },      
                       {"IDS_HORSE", 722 },    
                       {"IDS_RAT", 723 },      
                       {"IDS_MOUSE", 724 },    
                       {"IDS_RABBIT", 725 },   
                       {"IDS_MONKEY", 726 },   
                       {"IDS_PIG", 727 },      
                       {"IDS_CAMEL", 728 },    
                       {"IDS_GOAT", 729 },     
                       {"IDS_FERRET", 730 },   
                       {"IDS_COW", 731 },      
                       {"IDS_SHEEP", 732 },    
                       {"IDS_LLAMA", 733 },    
                       {"IDS_PANDA", 734 },    
                       {"IDS_RED_PANDA", 735 },
                       {"IDS_GUINEA_PIG", 736 },
                       {"IDS_ALPACA", 737 },
                       {"IDS_DOLPHIN", 738 },
                       {"IDS_WHALE", 739 },
                       {"IDS_AVIAN", 740 },
                       {"IDS_FISH", 741 },
                       {"IDS_REPTILE", 742 },
                       {"IDS_AMPHIBIAN", 743 },
                    }
                },
                {
                    InstrumentType.MC_30_70, new AnimalSpeciesDictionary
                    {
                       {"IDS_DOG", 0 },      
                       {"IDS_CAT", 0 },      
                       {"IDS_HORSE", 0 },    
                       {"IDS_RAT", 0 },      
                       {"IDS_MOUSE", 0 },    
                       {"IDS_RABBIT", 0 },   
                       {"IDS_MONKEY", 0 },   
                       {"IDS_PIG", 0 },      
                       {"IDS_CAMEL", 0 },
                       {"IDS_LLAMA", 0 },
                       {"IDS_ALPACA", 0 },
                       {"IDS_AVIAN", 0 },
                       {"IDS_FISH", 0 },
                       {"IDS_REPTILE", 0 },
                       {"IDS_AMPHIBIAN", 0 },
                    }
                },
                {
                    InstrumentType.UC_30, new AnimalSpeciesDictionary
                    {
                       {"IDS_DOG", 0 },      
                       {"IDS_CAT", 0 },      
                       {"IDS_HORSE", 0 },    
                       {"IDS_RAT", 0 },      
                       {"IDS_MOUSE", 0 },    
                       {"IDS_RABBIT", 0 },   
                       {"IDS_MONKEY", 0 },   
                       {"IDS_PIG", 0 },      
                       {"IDS_SHEEP", 0 }, 
                    }
                },
                {
                    InstrumentType.CRP, new AnimalSpeciesDictionary
                    {
                       {"IDS_DOG", 0 },
                       {"IDS_CAT", 0 },
                       {"IDS_HORSE", 0 },
                       {"IDS_RAT", 0 },
                       {"IDS_MOUSE", 0 },
                       {"IDS_RABBIT", 0 },
                       {"IDS_MONKEY", 0 },
                       {"IDS_PIG", 0 },
                    }
                },
            };

        /// <summary>
        /// Only the outer dictionary is copied; the inner species dictionaries are shared with
        /// defaultInstrumentMapAnimals. ToConfigObject clears only this outer copy, so a load does
        /// not empty the default table.
        /// </summary>
        public InstrumentMapAnimalConfig()
            : base(ConfigTemplateName, "InstrumentMapAnimalConfig.xml", true)
        {
            //先赋默认值
            this.instrumentMapAnimals = new Dictionary<InstrumentType, AnimalSpeciesDictionary>(defaultInstrumentMapAnimals);
        }


        /// <summary>
        /// 按区分可能对应的仪器类型获取
        /// </summary>
        /// <param name="index">默认值：0（表示全部）</param>
        public Dictionary<string, int> this[InstrumentType index]
        {
            // Falls back to the All entry when the requested type has none, and to an empty map
            // when All is missing too. Each result is a new Dictionary, so AdjustLisIds rewrites
            // zeros only in that copy and callers may modify it freely. With the defaults,
            // this[InstrumentType.UC_30] yields IDS_SHEEP with the All entry's id 732.
            get 
            {
                if (this.instrumentMapAnimals.ContainsKey(index))
                {
                    return this.AdjustLisIds(new Dictionary<string, int>(this.instrumentMapAnimals[index])); 
                }
                if (this.instrumentMapAnimals.ContainsKey(InstrumentType.All))
                {
                    return this.AdjustLisIds(new Dictionary<string, int>(this.instrumentMapAnimals[InstrumentType.All]));
                }
                return new Dictionary<string, int>();
            }
        }

        public Dictionary<string, int> DefaultAnimals
        {
            // AdjustLisIds looks zeros up in the All entry itself, so an id of 0 stored under All
            // stays 0 here.
            get { return this[InstrumentType.All]; }
        }

        /// <summary>
        /// Writes a describe node built from an All entry with an empty species dictionary, then
        /// one embedded record per instrument entry currently in the map.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            storeObject.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.Array));
            storeObject[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(OneToStoreObject(new KeyValuePair<InstrumentType, AnimalSpeciesDictionary>(InstrumentType.All, new AnimalSpeciesDictionary())));
            foreach (var instrumentMapDic in this.instrumentMapAnimals)
            {
                storeObject[fieldmaps[0]].ArrayNode.Add(new ConfigNode(OneToStoreObject(instrumentMapDic)));
            }

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("InstrumentMapAnimalConfig.ToConfigObject.storeObject is null");
            }
            // Clearing comes before the key check, so a store without the array key leaves no
            // entries at all, not the defaults. The indexer then returns empty maps for every
            // type.
            this.instrumentMapAnimals.Clear();

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            KeyValuePair<InstrumentType, AnimalSpeciesDictionary>? configraryObj;
            foreach (ConfigNode node in storeObject[fieldmaps[0]].ArrayNode)
            {
                if (node.NodeStye == ConfigNodeStyle.Embed)
                {
                    // Records missing either sub-key come back null and are skipped. A repeated
                    // instrument type makes Add throw, including two names that both fail to parse
                    // and therefore both become All.
                    configraryObj = OneToConfigObject(node.EmbedNode);
                    if(configraryObj.HasValue)
                    this.instrumentMapAnimals.Add(configraryObj.Value.Key, configraryObj.Value.Value);
                }
            }

            return true;
        }
        #region 老产品兼容 将物种lisId替换为默认物种lisId
        /// <summary>
        /// Works in place on the copy passed in. Each species whose id is 0 and that the All entry
        /// also lists takes All's id; nonzero ids, and species that All lacks, stay as they are.
        /// Keys are copied to an array first so the loop does not enumerate the dictionary it is
        /// writing to.
        /// </summary>
        private Dictionary<string, int> AdjustLisIds(Dictionary<string, int> animalLisIds)
        {
            if (animalLisIds == null)
            {
                return animalLisIds;
            }
            if (!this.instrumentMapAnimals.ContainsKey(InstrumentType.All))
            {
                return animalLisIds;
            }
            AnimalSpeciesDictionary defaultDictionary = this.instrumentMapAnimals[InstrumentType.All];
            if (defaultDictionary == null)
            {
                return animalLisIds;
            }
            string[] keys = animalLisIds.Keys.ToArray();
            foreach (string item in keys)
            {
                if (animalLisIds[item] == needReplaceSpeciesId && defaultDictionary.ContainsKey(item))
                {
                    animalLisIds[item] = defaultDictionary[item];
                }
            }
            return animalLisIds;
        }
        #endregion

        /// <summary>
        /// Stores the instrument type by its enum name and the species dictionary as an embedded
        /// node, which is the layout OneToConfigObject reads back.
        /// </summary>
        private ConfigStoreDictionary OneToStoreObject(KeyValuePair<InstrumentType, AnimalSpeciesDictionary> oneNode)
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(sonFieldMaps[0], new ConfigNode(oneNode.Key.ToString()));
            storeObject.Add(sonFieldMaps[1], new ConfigNode(ConfigNodeStyle.Embed));
            storeObject[sonFieldMaps[1]].EmbedNode = oneNode.Value.ToStoreObject();

            return storeObject;
        }

        private KeyValuePair<InstrumentType, AnimalSpeciesDictionary>? OneToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("InstrumentMapAnimalConfig.OneToConfigObject.storeObject is null");
            }

            // Returns null when either sub-key is missing; ToConfigObject treats that as a record
            // to skip.
            if (!BaseConfigData.ContainKeys(sonFieldMaps, storeObject))
            {
                return null;
            }

            InstrumentType keyType;
            // A name that does not parse as an InstrumentType is read as All, so that record
            // becomes the All entry or collides with another All record.
            if (!Enum.TryParse<InstrumentType>(storeObject[sonFieldMaps[0]].ValueNode, out keyType))
            {
                keyType = InstrumentType.All;
            }
            AnimalSpeciesDictionary valueType = new AnimalSpeciesDictionary();
            // The inner load's result is ignored. A record without a species array yields an empty
            // dictionary for that type, and the indexer then returns it as empty instead of
            // falling back to All.
            valueType.ToConfigObject(storeObject[sonFieldMaps[1]].EmbedNode);

            return new KeyValuePair<InstrumentType, AnimalSpeciesDictionary>(keyType, valueType);
        }

        /// <summary>
        /// Compares only the instrument map, through UniqueCollectionEquals. This is an overload
        /// taking the concrete type, not an override of object.Equals.
        /// </summary>
        public bool Equals(InstrumentMapAnimalConfig other)
        {
            if (other == null)
            {
                return false;
            }
            return this.instrumentMapAnimals.UniqueCollectionEquals(other.instrumentMapAnimals);
        }

        /// <summary>
        /// Uses the base implementation rather than hashing the instrument map that Equals
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
