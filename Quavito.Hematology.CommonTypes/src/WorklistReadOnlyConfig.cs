using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 工作列表只读配置类
    /// </summary>
    internal class WorklistReadOnlyConfig : BaseConfigDataWithFile, IEquatable<WorklistReadOnlyConfig>
    {
        /// <summary>
        /// WorklistReadOnlyConfig 配置节点 <see langword="const"/>.
        /// </summary>
        private const string ConfigTemplateName = "WorklistReadOnlyConfig";

        /// <summary>
        /// Initializes a new instance of the <see cref="WorklistReadOnlyConfig"/> class.
        /// </summary>
        public WorklistReadOnlyConfig() : base(ConfigTemplateName, "ServerGeneralConfig.xml", true)
        {
        }

        /// <summary>
        /// 工作列表最大设置天数.
        /// </summary>
        public int MaxDay
        {
            get { return maxDay; }
        }

        /// <summary>
        /// 工作列表最小设置天数.
        /// </summary>
        public int MinDay
        {
            get { return minDay; }
        }

        /// <summary>
        /// 工作列表默认天数.
        /// </summary>
        public int DefaultDay
        {
            get { return defaultDay; }
        }

        /// <summary>
        /// 结果数据库最大保留天数.
        /// </summary>
        public int MaxReserveDay
        {
            get { return maxReserveDay; }
        }

        /// <summary>
        /// 支持的仪器类型的list.
        /// </summary>
        public List<InstrumentType> SupportInstrumentTypes
        {
            // Hands out a copy, so callers that add or remove items never change the list this
            // object holds.
            get { return new List<InstrumentType>(supportInstrumentTypes); }
        }

        /// <summary>
        /// Equalses the specified obj1.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The specified obj1 is equal to obj2</returns>
        public static bool operator ==(WorklistReadOnlyConfig obj1, WorklistReadOnlyConfig obj2)
        {
            return ObjectHelper.Equals<WorklistReadOnlyConfig>(obj1, obj2);
        }

        /// <summary>
        /// Not the equals.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The specified obj1 is not equal to the obj2 </returns>
        public static bool operator !=(WorklistReadOnlyConfig obj1, WorklistReadOnlyConfig obj2)
        {
            return !ObjectHelper.Equals<WorklistReadOnlyConfig>(obj1, obj2);
        }

        /// <summary>
        /// Converts to.
        /// </summary>
        /// <param name="storeObject">The store object.</param>
        /// <returns><c>true</c> if the storeObject can be converted to a config object, otherwise <c>false</c></returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            int offset = 0;
            int valueTemp = 0;

            if (storeObject.ContainsKey(fieldmap[offset]))
            {
                // A missing key or an unparsable value leaves the field at its current value,
                // which starts as the initialiser default (for example maxDay 3). With the
                // invariant culture, NumberStyles.Any also accepts text such as " 2 " or "1,000".
                bool ret = int.TryParse(storeObject[fieldmap[offset]].ValueNode, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueTemp);

                if (ret)
                {
                    this.maxDay = valueTemp;
                }
            }

            // The pre-increment runs whether or not the key is present, so each block keeps
            // reading the fieldmap entry at its own position. The blocks must stay in fieldmap
            // order.
            if (storeObject.ContainsKey(fieldmap[++offset]))
            {
                bool ret = int.TryParse(storeObject[fieldmap[offset]].ValueNode, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueTemp);

                if (ret)
                {
                    this.minDay = valueTemp;
                }
            }

            if (storeObject.ContainsKey(fieldmap[++offset]))
            {
                bool ret = int.TryParse(storeObject[fieldmap[offset]].ValueNode, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueTemp);

                if (ret)
                {
                    this.defaultDay = valueTemp;
                }
            }

            if (storeObject.ContainsKey(fieldmap[++offset]))
            {
                bool ret = int.TryParse(storeObject[fieldmap[offset]].ValueNode, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out valueTemp);
                if (ret)
                {
                    this.maxReserveDay = valueTemp;
                }
            }

            // The list is cleared only when the key exists. If the key is absent, the current list
            // (initially BC60R_VET) is kept. If the key is present but no item parses, the list
            // ends up empty.
            if (storeObject.ContainsKey(fieldmap[++offset]))
            {
                this.supportInstrumentTypes.Clear();

                foreach (var item in storeObject[fieldmap[offset]].ArrayNode)
                {
                    InstrumentType instType;
                    // Matching ignores case, and names that are not InstrumentType members are
                    // skipped without error.
                    if (Enum.TryParse(item.ValueNode,true, out instType))
                    {
                        this.supportInstrumentTypes.Add(instType);
                    }
                }
            }

            // Always returns true; bad or missing values fall back to the existing field values
            // instead.
            return true;
        }

        /// <summary>
        /// 对象转换为存储字典对象 ConfigStoreDictionary.
        /// </summary>
        /// <returns>
        /// Instance of <see cref="ConfigStoreDictionary"/>.
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            int offset = 0;
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // Post-increment writes keys in the same order that ToConfigObject reads them.
            // Reordering either method alone would swap values.
            storeObject.Add(fieldmap[offset++], new ConfigNode(maxDay.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            storeObject.Add(fieldmap[offset++], new ConfigNode(minDay.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            storeObject.Add(fieldmap[offset++], new ConfigNode(defaultDay.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            storeObject.Add(fieldmap[offset++], new ConfigNode(maxReserveDay.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // No increment here, so this call and the following lines all address the last
            // fieldmap entry.
            storeObject.Add(fieldmap[offset], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            storeObject[fieldmap[offset]].ArrayDescribeNode = new ConfigNode(InstrumentType.None.ToString());
            foreach (var item in this.supportInstrumentTypes)
            {
                // Items are stored by enum name, which the Enum.TryParse in ToConfigObject reads
                // back.
                storeObject[fieldmap[offset]].ArrayNode.Add(new ConfigNode(item.ToString()));
            }

            return storeObject;
        }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="other">The obj.</param>
        /// <returns>whether equals with other or not</returns>
        public bool Equals(WorklistReadOnlyConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Only MaxDay, MinDay and DefaultDay take part. Two configs that differ only in
            // MaxReserveDay or instrument types compare equal.
            return this.MaxDay == other.MaxDay
                && this.MinDay == other.MinDay
                && this.DefaultDay == other.DefaultDay;
        }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>whether equals with other or not</returns>
        public override bool Equals(object obj)
        {
            // Null or any other type becomes null through "as" and compares unequal.
            return this.Equals(obj as WorklistReadOnlyConfig);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>the hash code</returns>
        public override int GetHashCode()
        {
            // ToString contains the same three values that Equals compares, so equal instances
            // produce equal hash codes.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "WorklistReadOnlyConfig(maxDay={0}, minDay={1}, defaultDay={2})"
                , this.maxDay
                , this.minDay
                , this.defaultDay);
        }

        /// <summary>
        /// The content map.
        /// </summary>
        private static string[] fieldmap = {"maxDay",
                                            "minDay",
                                            "defaultDay",
                                            "maxReserveDay",
                                            "supportIntrumentTypes"};
        /// <summary>
        /// 工作列表最大设置天数.
        /// </summary>
        private int maxDay = 3;

        /// <summary>
        /// 工作列表最小设置天数.
        /// </summary>
        private int minDay = 1;

        /// <summary>
        /// 工作列表默认天数.
        /// </summary>
        private int defaultDay = 2;

        /// <summary>
        /// 结果数据库最大保留天数.
        /// </summary>
        private int maxReserveDay = 7;

        /// <summary>
        /// 支持的仪器类型的list.
        /// </summary>
        private List<InstrumentType> supportInstrumentTypes = new List<InstrumentType>
                                                                  {
                                                                      InstrumentType.BC60R_VET
                                                                  };
    }
}
