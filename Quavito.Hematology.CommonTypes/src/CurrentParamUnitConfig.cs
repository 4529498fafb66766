namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System.Diagnostics.CodeAnalysis;

    #region Class CurrentParamUnitConfig

    /// <summary>
    /// CurrentParamUnitConfig
    /// </summary>
    public class CurrentParamUnitConfig : BaseConfigDataWithFile, IEquatable<CurrentParamUnitConfig>
    {
        /// <summary>
        /// ConfigTemplateName
        /// </summary>
        public const string ConfigTemplateName = "CurrentParamUnit";

        /// <summary>
        /// These strings are the keys under which the three values are written to and read from the
        /// configuration file. ToStoreObject and ToConfigObject index them by position, so their
        /// order and spelling must match existing files.
        /// </summary>
        private static string[] fieldmaps = new[]
        {
            "CurUsedUnit", "CurUsedTemplateUnit", "UnitCollections"
        };

        UnitSuitType curUsedUnitCfg;
        /// <summary>
        /// Holds one entry per analysis-mode group. The CustomParamUnits getter turns this list
        /// into a dictionary, so two entries with the same Type make it throw ArgumentException.
        /// </summary>
        List<CustomParamUnitCollection> itemCollections = new List<CustomParamUnitCollection>();
        private UnitSuitType curUsedTemplateUnitCfg = UnitSuitType.SI;

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentParamUnitConfig"/> class.
        /// </summary>
        public CurrentParamUnitConfig()
            : base(ConfigTemplateName, "ParamUnitConfig.xml")
        {
            // The defaults are set before the stored configuration is requested. Reversing the
            // order would overwrite whatever that request filled in.
            this.InitalDefaultUnitSet(MRLanguageType.English);
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentParamUnitConfig"/> class.
        /// </summary>
        /// <param name="languageType">The language type.</param>
        public CurrentParamUnitConfig(MRLanguageType languageType)
            : base(ConfigTemplateName, "ParamUnitConfig.xml")
        {
            this.InitalDefaultUnitSet(languageType);
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Gets or sets the cur unit suit CFG.
        /// </summary>
        /// <value>The cur unit suit CFG.</value>
        public UnitSuitType CurUnitSuitCfg
        {
            get { return curUsedUnitCfg; }
            set { curUsedUnitCfg = value; }
        }

        public UnitSuitType CurUnitSuitTemplateCfg
        {
            get { return curUsedTemplateUnitCfg; }
            set { curUsedTemplateUnitCfg = value; }
        }

        /// <summary>
        /// Gets or sets the custom param units.
        /// </summary>
        /// <value>The custom param units.</value>
        public Dictionary<AnalyzeModeGroup, Dictionary<string, string>> CustomParamUnits
        {
            get
            {
                // Each call builds new dictionaries from the item lists, so editing the result
                // does not change this configuration.
                return itemCollections.ToDictionary(p => p.Type, p => p.CustomParamUnits);
            }
            set
            {
                // The inner dictionaries are copied into item lists, so later changes to the
                // passed dictionaries are not seen here. A null value throws ArgumentNullException
                // from Select.
                itemCollections = value.Select(p => new CustomParamUnitCollection() { Type = p.Key, CustomParamUnits = p.Value }).ToList();
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(CurrentParamUnitConfig obj1, CurrentParamUnitConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(CurrentParamUnitConfig obj1, CurrentParamUnitConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Finds current parameter units.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <returns>he parameter unit</returns>
        public string FindCurrentParameterUnit(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            UnitSuitType curType = UnitSuitType.Custom;
            string foundUnit = null;
            curType = this.curUsedUnitCfg;

            // A suit with its own entry in the default table is answered from that table alone.
            // Any other suit searches the group collections in list order, and the first group
            // that knows the name wins. Null means no unit was found.
            var dicDefault = ParaNameWords.ParamDefaultUnitSuit;
            Dictionary<string, string> dicParamTypeNames = dicDefault.ContainsKey(curType) ? dicDefault[curType] : null;
            if (dicParamTypeNames != null)
            {
                foundUnit = dicParamTypeNames.ContainsKey(parameterName) ? dicParamTypeNames[parameterName] : null;
            }
            else
            {
                string currentUnit = null;
                foreach (var item in this.itemCollections)
                {
                    currentUnit = item.FindParameterUnit(parameterName);
                    if (currentUnit != null)
                    {
                        break;
                    }
                }

                foundUnit = currentUnit;
            }

            return foundUnit;
        }

        /// <summary>
        /// Create deep Copy by Non-low consumption.
        /// For example,Hashtable,Custom class list,cannot use through
        /// CloneObjectByBinarySerialize(Serialize)in memory.
        /// </summary>
        /// <returns>
        /// Deep Copy object with same value as source
        /// </returns>
        public object Clone()
        {
            // The parameterless constructor runs first, so the copy also sets defaults and
            // requests the stored configuration before these values replace them. The unit maps
            // are rebuilt level by level, so the copy shares no dictionary with the source.
            return new CurrentParamUnitConfig
            {
                ConfigFileType = this.ConfigFileType,
                CurUnitSuitCfg = this.CurUnitSuitCfg,
                CurUnitSuitTemplateCfg = this.CurUnitSuitTemplateCfg,
                CustomParamUnits = this.CustomParamUnits.ToDictionary(c => c.Key, c => c.Value.ToDictionary(v => v.Key, v => v.Value)),
                FileName = this.FileName,
                TemplateName = this.TemplateName
            };
        }

        /// <summary>
        /// To the store object.
        /// </summary>
        /// <returns>Store Object</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmaps[0], new ConfigNode(CurUnitSuitCfg.ToString()));
            storeObject.Add(fieldmaps[1], new ConfigNode(curUsedTemplateUnitCfg.ToString()));
            storeObject.Add(fieldmaps[2], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty collection and serves as the element
            // template of the stored array.
            storeObject[fieldmaps[2]].ArrayDescribeNode = new ConfigNode(new CustomParamUnitCollection().ToStoreObject());

            foreach (var coll in this.itemCollections)
            {
                storeObject[fieldmaps[2]].ArrayNode.Add(new ConfigNode(coll.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// Config the store object ,and the result is assigned to config parameters.
        /// </summary>
        /// <param name="storeObject">store object</param>
        /// <returns>true , if the operation is success</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // This parse is case-sensitive and also accepts numeric strings. On failure the out
            // field is reset to the enum default, so a false result can leave this object partly
            // changed.
            if (!Enum.TryParse(storeObject[fieldmaps[0]].ValueNode, out curUsedUnitCfg))
            {
                return false;
            }

            if (!Enum.TryParse(storeObject[fieldmaps[1]].ValueNode, out curUsedTemplateUnitCfg))
            {
                return false;
            }

            // The list is cleared before reading. A failing element therefore returns false with
            // only the elements read before it in place.
            this.itemCollections.Clear();

            foreach (var node in storeObject[fieldmaps[2]].ArrayNode)
            {
                var nodeObject = new CustomParamUnitCollection();
                if (!nodeObject.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }

                this.itemCollections.Add(nodeObject);
            }

            return true;
        }

        /// <summary>
        /// Compare current instance with another instance
        /// </summary>
        /// <param name="other">other instance</param>
        /// <returns>
        ///   <c>true</c> if [is same] [the specified other]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(CurrentParamUnitConfig other)
        {
            // Besides the group collections, only the current unit suit is compared.
            return !ReferenceEquals(other, null)
                && CollectionAdditory.UniqueCollectionEquals(this.itemCollections, other.itemCollections)
                && this.curUsedUnitCfg == other.curUsedUnitCfg;
        }

        /// <summary>
        /// Compare current instance with some instance
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Same, if all parameters in instance is same ,else not same</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CurrentParamUnitConfig);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Equal instances share curUsedUnitCfg, so hashing on it alone stays consistent with
            // Equals.
            return curUsedUnitCfg.GetHashCode();
        }

        /// <summary>
        /// Format to string with basic values
        /// </summary>
        /// <returns>
        /// string of current instance
        /// </returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "CurrentParamUnitConfig(curUsedUnitCfg={0})", this.curUsedUnitCfg);
        }

        private void InitalDefaultUnitSet(MRLanguageType languageType)
        {
            // The Chinese language selects the Chinese suit for both current and template units.
            // Every other language selects SI.
            if (languageType == MRLanguageType.Chinese)
            {
                this.curUsedUnitCfg = UnitSuitType.Chinese;
                this.curUsedTemplateUnitCfg = UnitSuitType.Chinese;
            }
            else
            {
                this.curUsedUnitCfg = UnitSuitType.SI;
                this.curUsedTemplateUnitCfg = UnitSuitType.SI;
            }

            Dictionary<string, string> dicDefault = ParaNameWords.ParamDefaultUnitSuit[this.curUsedUnitCfg];
            // On either failure the method logs and returns, leaving the group collections
            // unchanged. When called from a constructor, that leaves them as an empty list.
            if (dicDefault == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("CurrentParamUnitConfig.InitalDefaultUnitSet: fail, dicDefault is null, curUsedUnitCfg is {0}.", this.curUsedUnitCfg);
                return;
            }

            Dictionary<AnalyzeModeGroup, Dictionary<string, string>> dicDefaultGroupByIVDType = UnitSuitInfo.GetParamUnitsGroupByIVDType(dicDefault);
            if (dicDefaultGroupByIVDType == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("CurrentParamUnitConfig.InitalDefaultUnitSet: fail, dicDefaultGroupByIVDType is null, curUsedUnitCfg is {0}.", this.curUsedUnitCfg);
                return;
            }

            this.CustomParamUnits = dicDefaultGroupByIVDType;
        }
    }

    #endregion
}
