/*
 * Holds the list of A1c parameter items (name, unit, display flag). The constructor seeds six
 * defaults and then passes this instance to ConfigKeeper.GetConfigData with ConfigFileType.
 * ToStoreObject and ToConfigObject turn the list into a ConfigStoreDictionary with one array node
 * and back, and they hand each element to A1cParamItem. ToDto and FromDto turn the list into two
 * dictionaries keyed by parameter name and back. Equality compares the item lists through
 * CollectionAdditory.UniqueCollectionEquals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class A1cParamConfig : BaseConfigDataWithFile, IEquatable<A1cParamConfig>
    {
        /// <summary>
        /// Index 0 is the key of the array node that both ToStoreObject and ToConfigObject use, so
        /// a stored config reads back only while the two agree on it.
        /// </summary>
        private static string[] fieldmaps = new string[] { "CurrentParamConfigCollections" };     //filed order for serialization
        public const string ConfigTemplateName = "A1cParamConfig";
        private List<A1cParamItem> curParamConfig = new List<A1cParamItem>();
        public A1cParamConfig()
            : base(ConfigTemplateName, "A1cParamConfig.xml")
        {
            // The defaults are set before GetConfigData runs, so the list is already filled even
            // if that call leaves it alone.
            curParamConfig = CreateDefaultA1cParamConfig();
            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }

        public List<A1cParamItem> CurParamConfig 
        {
            get { return curParamConfig; }
            set { curParamConfig = value; }
        }
        /// <summary>
        /// Each read builds a fresh default list, so callers can change the result without touching
        /// CurParamConfig.
        /// </summary>
        public List<A1cParamItem> DefaultParamConfig
        {
            get { return CreateDefaultA1cParamConfig(); }
        }

        #region operator override

        public static bool operator ==(A1cParamConfig obj1, A1cParamConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(A1cParamConfig obj1, A1cParamConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Parameter names become the keys of both dictionaries, so ToDictionary throws if two
        /// items share a ParamName.
        /// </summary>
        public static A1cParamConfigDTO ToDto(A1cParamConfig config)
        {
            if (config == null)
            {
                return null;
            }

            return new A1cParamConfigDTO()
            {
                ParamUnitCollection = config.CurParamConfig.ToDictionary(p => p.ParamName, p => p.Unit),
                ParamDisplayCollection = config.CurParamConfig.ToDictionary(p => p.ParamName, p => p.IsDisplay)
            };
        }

        public static A1cParamConfig FromDto(A1cParamConfigDTO configDto)
        {
            if (configDto == null)
            {
                return null;
            }

            // Constructing the config runs the default seeding and the GetConfigData call, but the
            // list is then replaced as a whole, so only the DTO's entries remain.
            A1cParamConfig config = new A1cParamConfig();
            List<A1cParamItem> paramConfigs = new List<A1cParamItem>();
            // Items follow ParamUnitCollection, so a name that appears only in
            // ParamDisplayCollection is dropped.
            foreach (var paramUnit in configDto.ParamUnitCollection)
            {
                A1cParamItem pramConfigItem = new A1cParamItem();
                pramConfigItem.ParamName = paramUnit.Key;
                pramConfigItem.Unit = paramUnit.Value;
                // A missing display entry defaults to true. For example, a unit entry "Eag" with
                // no display entry gives IsDisplay = true.
                pramConfigItem.IsDisplay = configDto.ParamDisplayCollection.ContainsKey(paramUnit.Key) ? configDto.ParamDisplayCollection[paramUnit.Key] : true;
                paramConfigs.Add(pramConfigItem);
            }
            config.curParamConfig = paramConfigs;
            return config;
        }
        #endregion

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // The array node first gets a describe node built from a blank item, which gives the
            // element layout, and then one embedded node per item in list order.
            storeObject.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObject[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(new A1cParamItem().ToStoreObject());
            foreach (A1cParamItem paramItem in curParamConfig)
            {
                storeObject[fieldmaps[0]].ArrayNode.Add(new ConfigNode(paramItem.ToStoreObject()));
            }

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // The list is cleared first, so after a false return it keeps only the items read
            // before the failing node.
            curParamConfig.Clear();
            foreach (ConfigNode node in storeObject[fieldmaps[0]].ArrayNode)
            {
                A1cParamItem item = new A1cParamItem();
                if (item.ToConfigObject(node.EmbedNode))
                {
                    curParamConfig.Add(item);
                }
                else
                    return false;
            }
            return true;
        }

        #region Equatable

        public bool Equals(A1cParamConfig other)
        {
            return !object.ReferenceEquals(other, null)
                && CollectionAdditory.UniqueCollectionEquals(curParamConfig, other.curParamConfig);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as A1cParamConfig);
        }

        public override int GetHashCode()
        {
            return curParamConfig.GetHashCode();
        }

        #endregion

        #region public methods

        public override string ToString()
        {
            // The list is formatted by List<T>.ToString, so the output shows the list's type name
            // rather than the items.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "A1cParamConfig(curParamConfig={0})", curParamConfig);
        }
        #endregion

        #region helper method

        /// <summary>
        /// Builds six items in a fixed order, and only Hba1cMonos starts hidden. The units are:
        /// Hba1cIfcc mmol/mol, Eag mmol/L, Hba1cNgsp %(NGSP), Hba1cMonos %(Mono-S), and Hbf and
        /// Hba1 fall through to the default "%".
        /// </summary>
        private List<A1cParamItem> CreateDefaultA1cParamConfig()
        {
            List<A1cParamItem> paramConfigs = new List<A1cParamItem>();
            List<string> paramNames = new List<string>()
            {
                "Hba1cNgsp",
                "Hba1cMonos",
                "Hba1cIfcc",
                "Hbf",
                "Hba1",
                "Eag"
            };
            foreach (var paramName in paramNames)
            {
                A1cParamItem pramConfigItem = new A1cParamItem();
                pramConfigItem.ParamName = paramName;
                if (paramName == "Hba1cMonos")
                {
                    pramConfigItem.IsDisplay = false;
                }
                else
                {
                    pramConfigItem.IsDisplay = true;
                }
                switch (paramName)
                {
                    case "Hba1cIfcc":
                        pramConfigItem.Unit = "mmol/mol";
                        break;
                    case "Eag":
                        pramConfigItem.Unit = "mmol/L";
                        break;
                    case "Hba1cNgsp":
                        pramConfigItem.Unit = "%(NGSP)";
                        break;
                    case "Hba1cMonos":
                        pramConfigItem.Unit = "%(Mono-S)";
                        break;
                    default:
                        pramConfigItem.Unit = "%";
                        break;
                }
                paramConfigs.Add(pramConfigItem);
            }
            return paramConfigs;
        }
        #endregion

    }
}
