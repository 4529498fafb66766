/*
 * Base class for configuration objects that turn themselves into a ConfigStoreDictionary of
 * ConfigNode values and back. Subclasses override ToStoreObject and ToConfigObject, and
 * UpdateConfig hands the object, with its ConfigFileType, to ConfigKeeper. Static helpers check
 * that keys are present and parse enums and numbers in the invariant culture. The AddDictinoray
 * methods store an IDictionary as an array node: each element is an embedded dictionary holding
 * DictKey and DictValue entries, and a describe node built from empty values acts as a template.
 * The ParseDictinoray methods read that same layout back into a dictionary.
 */
namespace Quavito.Hematology.ConfigService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class BaseConfigData : IConfigData
	{
		#region Const Fields

		/// <summary>
		/// Key names used in every element dictionary that AddDictinoray writes and ParseDictinoray
		/// reads. Changing either one changes the stored layout, and data saved under the old names
		/// can no longer be read.
		/// </summary>
		public const string DictKey = "DictKey";
		public const string DictValue = "DictValue";

		#endregion Const Fields

		#region Constructor

		public BaseConfigData(string name)
		{
            // The setter ignores null or empty names, so in that case TemplateName keeps the field
            // default "ConfigDataName".
            this.TemplateName = name;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// IntTryParse and DoubleTryParse parse with this culture, so stored numbers read the same
		/// on any machine locale.
		/// </summary>
		public static CultureInfo NeutralCulture
		{
			get
			{
				return CultureInfo.InvariantCulture;
			}
		}

		/// <summary>
		/// Defaults to UserSetConfig through the field initializer. UpdateConfig passes this value
		/// to every ConfigKeeper call.
		/// </summary>
		public ConfigType ConfigFileType
		{
			get
			{
				return this.configFileType;
			}

			set
			{
				this.configFileType = value;
			}
		}

		public string TemplateName
		{
			get
			{
				return this.name;
			}

			protected set
			{
				// A null or empty value is dropped without an error, and the previous name stays.
				if (!string.IsNullOrEmpty(value))
				{
					this.name = value;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns true only when every key is present. The early count check can reject duplicate
		/// keys: keys {"a","a"} against a store holding only "a" gives 2 &gt; 1, so the result is
		/// false even though each key exists. An empty keys array returns true.
		/// </summary>
		public static bool ContainKeys(string[] keys, ConfigStoreDictionary dataconfig)
		{
			if (keys == null)
			{
				throw new ArgumentNullException("keys");
			}

			if (dataconfig == null)
			{
				throw new ArgumentNullException("dataconfig");
			}

			if (keys.Length > dataconfig.Count)
			{
				return false;
			}

			foreach (string key in keys)
			{
				if (!dataconfig.ContainsKey(key))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Same rules as the array overload, including the count shortcut for duplicate keys, but
		/// for any IList.
		/// </summary>
		public static bool ContainKeys(IList<string> keys, ConfigStoreDictionary dataconfig)
		{
			if (keys == null)
			{
				throw new ArgumentNullException("keys");
			}

			if (dataconfig == null)
			{
				throw new ArgumentNullException("dataconfig");
			}

			if (keys.Count > dataconfig.Count)
			{
				return false;
			}

			foreach (string key in keys)
			{
				if (!dataconfig.ContainsKey(key))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Throws ArgumentException when type is null, is not an enum, or is an enum with no
		/// members. A null or empty value, or one matching no member name, returns the first
		/// element of Enum.GetValues rather than failing. Matching compares member names exactly
		/// and case-sensitively, so a numeric string such as "1" never matches.
		/// </summary>
		public static object EnumParse(Type type, string value)
		{
			if (null == type)
			{
				throw new ArgumentException(string.Empty, "type");
			}

			if (!type.IsEnum)
			{
				throw new ArgumentException(string.Empty, "type");
			}

			Array enumvalues = Enum.GetValues(type);

			if (enumvalues.Length == 0)
			{
				throw new ArgumentException(string.Empty, "type");
			}

			if (string.IsNullOrEmpty(value))
			{
				return enumvalues.GetValue(0);
			}

			foreach (object obj in enumvalues)
			{
				if (obj.ToString() == value)
				{
					return obj;
				}
			}

			return enumvalues.GetValue(0);
		}

		/// <summary>
		/// Unlike the Type overload, this one never throws: a non-enum T, a null or empty value, or
		/// an unmatched name all return defaultvalue.
		/// </summary>
		public static T EnumParse<T>(string value, T defaultvalue)
		{
			Type type = typeof(T);

			if (!type.IsEnum)
			{
				return defaultvalue;
			}

			Array enumvalues = Enum.GetValues(type);

			if (string.IsNullOrEmpty(value))
			{
				return defaultvalue;
			}

			foreach (object obj in enumvalues)
			{
				if (obj.ToString() == value)
				{
					return (T)obj;
				}
			}

			return defaultvalue;
		}

		/// <summary>
		/// enumvalue is written only on success, so the caller's current value stays unchanged
		/// whenever the method returns false.
		/// </summary>
		public static bool TryEnumParse<T>(string value, ref T enumvalue)
		{
			Type type = typeof(T);

			if (!type.IsEnum)
			{
				return false;
			}

			Array enumvalues = Enum.GetValues(type);

			if (enumvalues.Length == 0 || string.IsNullOrEmpty(value))
			{
				return false;
			}

			// Each boxed element of the array is cast to T, which holds because T has already been
			// checked to be the enum type itself.
			foreach (T obj in enumvalues)
			{
				if (obj.ToString() == value)
				{
					enumvalue = obj;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// NumberStyles.Integer allows surrounding white space and a leading sign but no group
		/// separators, so "1,000" fails.
		/// </summary>
		public static bool IntTryParse(string strvalue, out int result)
		{
			return int.TryParse(strvalue, NumberStyles.Integer, NeutralCulture, out result);
		}

		/// <summary>
		/// NumberStyles.Float allows a decimal point and an exponent but no group separators; with
		/// the invariant culture "1.5" parses and "1,5" fails.
		/// </summary>
		public static bool DoubleTryParse(string strvalue, out double result)
		{
			return double.TryParse(strvalue, NumberStyles.Float, NeutralCulture, out result);
		}

		/// <summary>
		/// The base returns null. The IConfigData overload of AddDictinoray wraps whatever this
		/// returns in a ConfigNode, so subclasses used there must override it.
		/// </summary>
		public virtual ConfigStoreDictionary ToStoreObject()
		{
			return null;
		}

		/// <summary>
		/// The base reports failure, which makes ParseDictinoray stop at the first entry unless the
		/// subclass overrides this.
		/// </summary>
		public virtual bool ToConfigObject(ConfigStoreDictionary storeObject)
		{
			return false;
		}

        /// <summary>
        /// When update is true, returns whatever ConfigKeeper.GetConfigData returns. When it is
        /// false, calls UpdateConfigData; if that fails, GetConfigData is called on this object and
        /// false is returned.
        /// </summary>
        public virtual bool UpdateConfig(bool update) 
        {
            if (update) 
            {
                return ConfigKeeper.GetConfigData(this.configFileType, this);
            }
            else 
            {
                if (!ConfigKeeper.UpdateConfigData(this.configFileType, this))
                {
                    ConfigKeeper.GetConfigData(this.configFileType, this);
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Adds fieldName to config as an array node. For {"a":"1"} the array gets one embedded
        /// element {DictKey:"a", DictValue:"1"}, and the describe node holds the same shape with
        /// empty strings. The node is added to config before the loop fills it. If fieldName is
        /// already present, config.Add throws, as Dictionary.Add does for any duplicate key.
        /// </summary>
        public virtual void AddDictinoray(string fieldName, System.Collections.Generic.IDictionary<string, string> dictionary, ConfigStoreDictionary config)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new System.ArgumentNullException("fieldName");
            }

            if (dictionary == null)
            {
                throw new System.ArgumentNullException("dictionary");
            }

            if (config == null)
            {
                throw new System.ArgumentNullException("config");
            }

            // This first dictionary is the template that becomes the describe node. The variable
            // is then reused for each element.
            ConfigStoreDictionary emptydictionary = new ConfigStoreDictionary();
            emptydictionary.Add(DictKey, new ConfigNode(string.Empty));
            emptydictionary.Add(DictValue, new ConfigNode(string.Empty));

            ConfigNode dictionaryNodes = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            dictionaryNodes.ArrayDescribeNode = new ConfigNode(emptydictionary);
            config.Add(fieldName, dictionaryNodes);

            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in dictionary)
            {
                emptydictionary = new ConfigStoreDictionary();
                emptydictionary.Add(DictKey, new ConfigNode(pair.Key));
                emptydictionary.Add(DictValue, new ConfigNode(pair.Value));
                dictionaryNodes.ArrayNode.Add(new ConfigNode(emptydictionary));
            }
        }

        /// <summary>
        /// Works like the string overload, but each value is stored as the embedded dictionary from
        /// its ToStoreObject. The template's value comes from describe. A null value in the
        /// dictionary throws when ToStoreObject is called on it.
        /// </summary>
        public virtual void AddDictinoray(string fieldName, IConfigData descirbe, System.Collections.Generic.IDictionary<string, IConfigData> dictionary, ConfigStoreDictionary config)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new System.ArgumentNullException("fieldName");
            }

            if (descirbe == null)
            {
                throw new System.ArgumentNullException("descirbe");
            }

            if (dictionary == null)
            {
                throw new System.ArgumentNullException("dictionary");
            }

            if (config == null)
            {
                throw new System.ArgumentNullException("config");
            }

            ConfigStoreDictionary emptydictionary = new ConfigStoreDictionary();
            emptydictionary.Add(DictKey, new ConfigNode(string.Empty));
            emptydictionary.Add(DictValue, new ConfigNode(descirbe.ToStoreObject()));

            ConfigNode dictionaryNodes = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            dictionaryNodes.ArrayDescribeNode = new ConfigNode(emptydictionary);
            config.Add(fieldName, dictionaryNodes);

            foreach (System.Collections.Generic.KeyValuePair<string, IConfigData> pair in dictionary)
            {
                emptydictionary = new ConfigStoreDictionary();
                emptydictionary.Add(DictKey, new ConfigNode(pair.Key));
                emptydictionary.Add(DictValue, new ConfigNode(pair.Value.ToStoreObject()));
                dictionaryNodes.ArrayNode.Add(new ConfigNode(emptydictionary));
            }
        }

        /// <summary>
        /// Returns false when fieldName is absent. Otherwise each element is merged into
        /// dictionary: existing keys are overwritten and other entries kept. The describe node is
        /// ignored. An element without DictKey or DictValue makes the indexer throw.
        /// </summary>
        public virtual bool ParseDictinoray(string fieldName, System.Collections.Generic.IDictionary<string, string> dictionary, ConfigStoreDictionary keypair)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new System.ArgumentNullException("fieldName");
            }

            if (dictionary == null)
            {
                throw new System.ArgumentNullException("dictionary");
            }

            if (keypair == null)
            {
                throw new System.ArgumentNullException("keypair");
            }

            if (!keypair.ContainsKey(fieldName))
            {
                return false;
            }

            // ArrayNode is null unless the stored node has an array style, and the foreach below
            // then throws.
            System.Collections.Generic.IList<ConfigNode> nodelist = keypair[fieldName].ArrayNode;

            foreach (ConfigNode pair in nodelist)
            {
                ConfigStoreDictionary nodestore = pair.EmbedNode;
                string key = nodestore[DictKey].ValueNode;

                if (dictionary.ContainsKey(key))
                {
                    dictionary[key] = nodestore[DictValue].ValueNode;
                }
                else
                {
                    dictionary.Add(key, nodestore[DictValue].ValueNode);
                }
            }

            return true;
        }

        /// <summary>
        /// typedescirbe must be a concrete type that implements IConfigData; passing null or the
        /// interface type itself throws. Existing entries are refreshed in place through
        /// ToConfigObject, and missing keys get a new instance. The first failure returns false,
        /// and entries merged before it stay in dictionary.
        /// </summary>
        public virtual bool ParseDictinoray(string fieldName, Type typedescirbe, System.Collections.Generic.IDictionary<string, IConfigData> dictionary, ConfigStoreDictionary keypair)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new System.ArgumentNullException("fieldName");
            }

            if (null == typedescirbe || typedescirbe == typeof(IConfigData))
            {
                throw new System.ArgumentNullException("typedescirbe");
            }

            if (dictionary == null)
            {
                throw new System.ArgumentNullException("dictionary");
            }

            if (keypair == null)
            {
                throw new System.ArgumentNullException("keypair");
            }

            if (!keypair.ContainsKey(fieldName))
            {
                return false;
            }
            string typename = typedescirbe.FullName;
            System.Collections.Generic.IList<ConfigNode> nodelist = keypair[fieldName].ArrayNode;

            foreach (ConfigNode pair in nodelist)
            {
                bool sucess = true;
                ConfigStoreDictionary nodestore = pair.EmbedNode;
                string key = nodestore[DictKey].ValueNode;
                IConfigData value;

                if (dictionary.TryGetValue(key, out value))
                {
                    sucess = value.ToConfigObject(nodestore[DictValue].EmbedNode);
                }
                else
                {
                    // Creates an object by the type's full name from its own assembly. If the
                    // result is null or not an IConfigData, the entry is treated as failed.
                    value = typedescirbe.Assembly.CreateInstance(typename) as IConfigData;
                    
                    if (value == null)
                    {
                        sucess = false;
                    }
                    else
                    {
                        // The new instance is added before it is filled, so an entry whose
                        // ToConfigObject fails stays in dictionary.
                        dictionary.Add(key, value);
                        sucess = value.ToConfigObject(nodestore[DictValue].EmbedNode);
                    }
                }

                // Returns at the first failing entry, and later elements are not read.
                if (!sucess)
                {
                    return sucess;
                }
            }

            return true;
        }
		#endregion Methods

		#region Fields

		/// <summary>
		/// Constructors of derived classes may replace this default; BaseConfigDataWithFile sets
		/// UserSetWithFileConfig.
		/// </summary>
		private ConfigType configFileType = ConfigType.UserSetConfig;

		private string name = "ConfigDataName";

		#endregion Fields
    }
}
