/*
 * Holds one user's WBC counter settings: the counter key type, an error alarm flag, and two maps
 * from key names to cell class names, one for number pad keys and one for function keys. The
 * config service reads and writes these settings through ToConfigObject and ToStoreObject as a
 * flat ConfigStoreDictionary. Clients receive them through UserWbcCounterConfigDTO, using ToDto
 * and FromDto. Maps are copied wherever they cross the class boundary, so callers never share the
 * dictionaries held inside.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public class UserWbcCounterConfig : BaseConfigData, ICloneable
    {
        /// <summary>
        /// Store keys for the two scalar fields. Index 0 holds the key type and index 1 the alarm
        /// flag, in both ToConfigObject and ToStoreObject.
        /// </summary>
        private static string[] fieldmap = new string[] { "CounterKeysType", "ErrorAlarmEnabled" };
        /// <summary>
        /// These are the only number pad keys that ToConfigObject reads back. Keep them in step
        /// with the default numPadMap keys.
        /// </summary>
        private static List<string> numPadFieldMap = new List<string>()
        {
            "NumPadBias",
            "NumPadStar",
            "NumPadMinus",
            "NumPadAdd",
            "NumPadEnter",
            "NumPadDot",
            "NumPadZero",
            "NumPadOne",
            "NumPadTwo",
            "NumPadThree",
            "NumPadFour",
            "NumPadFive",
            "NumPadSix",
            "NumPadSeven",
            "NumPadEight",
            "NumPadNine",
        };
        /// <summary>
        /// These are the only function keys that ToConfigObject reads back. Keep them in step with
        /// the default funcMap keys.
        /// </summary>
        private static List<string> funcFieldMap = new List<string>() { "Func1", "Func2", "Func3", "Func4", "Func5", "Func6", "Func7", "Func8", "Func9", "Func10", "Func11", "Func12" }; 

        public UserWbcCounterConfig() : base("UserWbcCounterConfig")
        {
        }

        #region 序列化字段
        /// <summary>
        /// 设备上的WBC_COUNTER计数按键
        /// </summary>
        private CounterKeysType counterKeysType;

        /// <summary>
        /// 是否需要报废警报
        /// </summary>
        private bool errorAlarmEnabled;

        /// <summary>
        /// 数字键盘映射
        /// </summary>
        private Dictionary<string, string> numPadMap = new Dictionary<string, string>()
        {
            {"NumPadBias", string.Empty},
            {"NumPadStar", string.Empty},
            {"NumPadMinus", string.Empty},
            {"NumPadAdd", "Other"},
            {"NumPadEnter", "NRbc"},
            {"NumPadDot", "ALym"},
            {"NumPadZero", "Blasts"},
            {"NumPadOne", "NeuMetGran"},
            {"NumPadTwo", "NeuMyeGran"},
            {"NumPadThree", "ProGran"},
            {"NumPadFour", "Mon"},
            {"NumPadFive", "Eos"},
            {"NumPadSix", "Bas"},
            {"NumPadSeven", "NeuSN"},
            {"NumPadEight", "Lym"},
            {"NumPadNine", "NeuBN"},
        };

        /// <summary>
        /// 功能按键映射
        /// </summary>
        private Dictionary<string, string> funcMap = new Dictionary<string, string>()
        {
            {"Func1", "Other"},
            {"Func2", "Blasts"},
            {"Func3", "NeuMyeGran"},
            {"Func4", "NeuMetGran"},
            {"Func5", "NeuSN"},
            {"Func6", "Lym"},
            {"Func7", "NeuBN"},
            {"Func8", "Mon"},
            {"Func9", "Eos"},
            {"Func10", "Bas"},
            {"Func11", "ALym"},
            {"Func12", "NRbc"},
        };
        #endregion

        #region 属性

        /// <summary>
        /// 获取/设置设备上的WBC_COUNTER计数按键
        /// </summary>
        public CounterKeysType CounterKeysType
        {
            get { return counterKeysType; }
            set { counterKeysType = value; }
        }

        /// <summary>
        /// 获取/设置是否需要报废警报
        /// </summary>
        public bool ErrorAlarmEnabled
        {
            get { return errorAlarmEnabled; }
            set { errorAlarmEnabled = value; }
        }

        /// <summary>
        /// 获取/设置数字键盘映射
        /// 2012-06-19
        /// </summary>
        public Dictionary<string, string> NumPadMap
        {
            // The getter hands out a copy, so changing the returned dictionary leaves the config
            // as it was. The setter also copies, and a null value throws ArgumentNullException
            // from the Dictionary constructor.
            get { return new Dictionary<string, string>(numPadMap); }
            set { numPadMap = new Dictionary<string, string>(value); }
        }

        /// <summary>
        /// 获取/设置功能键映射
        /// 2012-06-19
        /// </summary>
        public Dictionary<string, string> FuncMap
        {
            // Both directions copy, the same way as NumPadMap.
            get { return new Dictionary<string, string>(funcMap); }
            set { funcMap = new Dictionary<string, string>(value); }
        }
        #endregion

        #region 公共方法
        public static UserWbcCounterConfigDTO ToDto(UserWbcCounterConfig config)
        {
            if (config == null)
            {
                return null;
            }

            // The internal maps are passed directly, because the DTO constructor makes its own
            // copies.
            return new UserWbcCounterConfigDTO(config.counterKeysType, config.errorAlarmEnabled, config.numPadMap, config.funcMap);
        }

        public static UserWbcCounterConfig FromDto(UserWbcCounterConfigDTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The maps pass through the property setters, which copy them. A DTO with a null map
            // throws ArgumentNullException.
            return new UserWbcCounterConfig()
            {
                CounterKeysType = dto.CounterKeysType,
                ErrorAlarmEnabled = dto.ErrorAlarmEnabled,
                NumPadMap = dto.NumPadMap,
                FuncMap = dto.FuncMap,
            };
        }

        public object Clone()
        {
            // The scalar fields are assigned directly, and the maps go through the copying
            // setters. The clone therefore shares no dictionary with this instance.
            return new UserWbcCounterConfig()
            {
                counterKeysType = this.counterKeysType,
                errorAlarmEnabled = this.errorAlarmEnabled,
                NumPadMap = this.numPadMap,
                FuncMap = this.funcMap,
            };
        }
        #endregion

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // TryParse writes its out argument even when it fails. A bad value returns false and
            // leaves the field at its default, and every later field keeps its previous value.
            if (!Enum.TryParse<CounterKeysType>(storeObject[fieldmap[0]].ValueNode, out counterKeysType))
            {
                return false;
            }

            if (!Boolean.TryParse(storeObject[fieldmap[1]].ValueNode, out errorAlarmEnabled))
            {
                return false;
            }

            // Each map is cleared and then refilled using exactly the keys in its key list. Keys
            // outside that list are not restored.
            numPadMap.Clear();
            foreach (string fieldname in numPadFieldMap)
            {
                numPadMap[fieldname] = storeObject[fieldname].ValueNode;
            }

            funcMap.Clear();
            foreach (string fieldname in funcFieldMap)
            {
                funcMap[fieldname] = storeObject[fieldname].ValueNode;
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeData = new ConfigStoreDictionary();
            // The enum is stored by name and the bool as "True" or "False". Enum.TryParse and
            // Boolean.TryParse read both forms back.
            storeData.Add(fieldmap[0], new ConfigNode(counterKeysType.ToString()));
            storeData.Add(fieldmap[1], new ConfigNode(errorAlarmEnabled.ToString()));
            // Every key currently in the map is written, including any that are not in
            // numPadFieldMap and so will not be read back.
            foreach (KeyValuePair<string, string> pair in numPadMap)
            {
                storeData.Add(pair.Key, new ConfigNode(pair.Value));
            }
            foreach (KeyValuePair<string, string> pair in funcMap)
            {
                storeData.Add(pair.Key, new ConfigNode(pair.Value));
            }

            return storeData;
        }
    }

    /// <summary>
    /// Plain data-contract carrier for a user's counter settings. Its properties are serialized,
    /// and they return the stored dictionaries without copying.
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public class UserWbcCounterConfigDTO
    {
        public UserWbcCounterConfigDTO()
        { }

        /// <summary>
        /// Rejects null maps and copies both. The parameterless constructor leaves the maps null
        /// until they are set.
        /// </summary>
        public UserWbcCounterConfigDTO(CounterKeysType keysType, bool alarmEnabled, Dictionary<string, string> numPad, Dictionary<string, string> func)
        {
            if (numPad == null)
            {
                throw new ArgumentNullException("numPad");
            }

            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            counterKeysType = keysType;
            errorAlarmEnabled = alarmEnabled;
            numPadMap = new Dictionary<string, string>(numPad);
            funcMap = new Dictionary<string, string>(func);
        }

        #region 序列化字段
        /// <summary>
        /// 设备上的WBC_COUNTER计数按键
        /// </summary>
        private CounterKeysType counterKeysType;

        /// <summary>
        /// 是否需要报废警报
        /// </summary>
        private bool errorAlarmEnabled;

        /// <summary>
        /// 数字键盘映射
        /// </summary>
        private Dictionary<string, string> numPadMap;

        /// <summary>
        /// 功能按键映射
        /// </summary>
        private Dictionary<string, string> funcMap;
        #endregion

        #region 属性
        /// <summary>
        /// 获取/设置设备上的WBC_COUNTER计数按键
        /// </summary>
        [DataMember]
        public CounterKeysType CounterKeysType
        {
            get { return counterKeysType; }
            set { counterKeysType = value; }
        }

        /// <summary>
        /// 获取/设置是否需要报废警报
        /// </summary>
        [DataMember]
        public bool ErrorAlarmEnabled
        {
            get { return errorAlarmEnabled; }
            set { errorAlarmEnabled = value; }
        }

        /// <summary>
        /// 获取/设置数字键盘映射
        /// 2012-06-19
        /// </summary>
        [DataMember]
        public Dictionary<string, string> NumPadMap
        {
            // Returns the held dictionary itself, unlike UserWbcCounterConfig.NumPadMap.
            get { return numPadMap; }
            set { numPadMap = value; }
        }

        /// <summary>
        /// 获取/设置功能键映射
        /// 2012-06-19
        /// </summary>
        [DataMember]
        public Dictionary<string, string> FuncMap
        {
            get { return funcMap; }
            set { funcMap = value; }
        }
        #endregion
    }
}
