/*
 * Holds the display settings kept in a config file: per-user UserDisplayConfig entries keyed by
 * user id, the sample list columns, a QC month flag, a sample name format and whether critical
 * samples are listed first. The parameterless constructor fills the instance through
 * ConfigKeeper.GetConfigData and throws if that reports failure. ToStoreObject writes the five
 * values under the keys in fieldmap, and ToConfigObject reads them back from the same keys.
 * Per-user entries are cloned when stored by UpdateUserDisplayConfig and when read through the
 * indexer. As a result, a caller never holds a reference to a stored entry.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class DisplayConfig : BaseConfigDataWithFile, ICloneable
    {
        #region 字段

        public const string ConfigTemplateName = "DisplayConfig";

        /// <summary>
        /// Each index is tied to one value in both ToStoreObject and ToConfigObject: 0 users, 1
        /// columns, 2 QC month flag, 3 name format, 4 critical-first. The strings are the keys in
        /// the stored file, so changing one makes existing files unreadable for that value.
        /// </summary>
        static string[] fieldmap = { "Users", "DisplayCols", "DisplayQcMonthType", "DisplayNameSequence", "DisplayDangerSampleFirst" };

        /// <summary>
        /// Per-user settings keyed by user id. The values are private copies, never handed out
        /// directly.
        /// </summary>
        private Dictionary<string, UserDisplayConfig> allConfigs = new Dictionary<string, UserDisplayConfig>();

        /// <summary>
        /// These default columns apply until a successful load replaces the list.
        /// </summary>
        private List<SampleListCol> displayCols = new List<SampleListCol>() { SampleListCol.SampleState, SampleListCol.SampleId, SampleListCol.AnimalType, SampleListCol.SampleTime };

        private bool displayQcMonthType = true;

        /// <summary>
        /// Starts at the enum's default value and keeps it when a loaded file has no name format
        /// key.
        /// </summary>
        private NameFormat displayNameFormat;

        /// <summary>
        /// 指示是否需要显示危急样本在顶端
        /// </summary>
        private bool isUrgencySampleFirst;

        #endregion

        #region 构造函数

        public DisplayConfig()
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
            // A false result raises an exception, so the caller never receives an instance whose
            // load failed.
            if (!ConfigKeeper.GetConfigData(this.ConfigFileType, this))
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src">DisplayConfig实例</param>
        public DisplayConfig(DisplayConfig src)
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
            // Unlike the parameterless constructor, this one does not call ConfigKeeper; all state
            // comes from src.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // The new dictionary and list let users and columns be added or removed on the copy
            // without touching src. The UserDisplayConfig values are shared between the two, but
            // they are only exposed through clones.
            this.allConfigs = new Dictionary<string, UserDisplayConfig>(src.allConfigs);
            this.displayCols = new List<SampleListCol>(src.displayCols);
            this.displayQcMonthType = src.displayQcMonthType;
            this.displayNameFormat = src.displayNameFormat;
            this.isUrgencySampleFirst = src.isUrgencySampleFirst;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 根据使用者id获取配置
        /// </summary>
        /// <param name="user">client的user</param>
        /// <returns></returns>
        public UserDisplayConfig this[string user]
        {
            // Never returns null, and an unknown user is not added to the stored map. A null user
            // makes ContainsKey throw ArgumentNullException.
            get
            {
                UserDisplayConfig ret;
                if (this.allConfigs.ContainsKey(user))
                {
                    //clone
                    ret = (UserDisplayConfig)this.allConfigs[user].Clone();
                }
                else
                {
                    // The UserDisplayConfig constructor fills this object with defaults derived
                    // from the installed instrument types.
                    ret = new UserDisplayConfig();
                }

                return ret;
            }
        }

        public List<SampleListCol> DisplayCols
        {
            get
            {
                // Returns the live list, not a copy, so a caller's edits change this configuration
                // directly.
                return this.displayCols;
            }
            set
            {
                this.displayCols = value;
            }
        }

        public bool DisplayQcMonthType
        {
            set
            {
                this.displayQcMonthType = value;
            }
            get
            {
                return this.displayQcMonthType;
            }
        }

        public NameFormat DisplayNameFormat
        {
            get
            {
                return this.displayNameFormat;
            }
            set
            {
                this.displayNameFormat = value;
            }
        }

        /// <summary>
        /// 是否危急样本优先显示
        /// </summary>
        public bool DisplayUrgencySampleFirst
        {
            get
            {
                return this.isUrgencySampleFirst;
            }
            set
            {
                this.isUrgencySampleFirst = value;
            }
        }

        /// <summary>
        /// 获取保存的用户列表
        /// </summary>
        public List<string> DisplayUsers
        {
            get
            {
                // Builds a new list on each call, a snapshot of the current user ids in the
                // dictionary's enumeration order.
                List<string> ret = new List<string>();
                if (this.allConfigs != null && this.allConfigs.Keys != null)
                {
                    ret.AddRange(this.allConfigs.Keys);
                }

                return ret;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 获取有效的样本名字格式
        /// </summary>
        /// <returns>获取有效的样本名字格式</returns>
        public NameFormat GetValidDisplayNameFormat()
        {
            //如果是中文
            if (IsChinese)
            {
                // Under a zh-CN interface the stored format is ignored and Default is always used.
                // Other cultures get the stored value.
                return NameFormat.Default;
            }
            else
            {
                return this.displayNameFormat;
            }
        }

        /// <summary>
        /// 更新指定用户的配置
        /// </summary>
        /// <param name="user">指定用户</param>
        /// <param name="config">用户配置</param>
        /// <returns>true为成功，否则为false</returns>
        public bool UpdateUserDisplayConfig(string user, UserDisplayConfig config)
        {
            // An empty string is rejected here too, with ArgumentNullException.
            if (string.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            // Stores a clone so the caller's later edits to config do not reach the stored entry.
            // An existing entry for the same user is replaced, and the method returns true in
            // every case that does not throw.
            this.allConfigs[user] = (UserDisplayConfig)config.Clone();

            return true;
        }

        /// <summary>
        /// 删除某些用户的配置
        /// </summary>
        /// <param name="user">用户</param>
        /// <returns>true为成功，否则为false</returns>
        public bool DeleteUserDisplayConfig(string user)
        {
            // Removing an unknown user still counts as success. A null user makes ContainsKey
            // throw.
            if (!this.allConfigs.ContainsKey(user))
            {
                return true;
            }

            this.allConfigs.Remove(user);

            return true;
        }

        /// <summary>
        /// 清空顺序
        /// </summary>
        public void ClearParamOrderSet()
        {
            // Each user entry is replaced by a freshly built default whose ColorPosition is copied
            // over. The four parameter orders and the analyzer filter go back to
            // instrument-derived defaults, while the set of users stays the same. Nothing happens
            // when no users are stored.
            if (this.allConfigs.Count > 0)
            {

                Dictionary<string, UserDisplayConfig> newAllConfigs = new Dictionary<string, UserDisplayConfig>();

                foreach (KeyValuePair<string, UserDisplayConfig> each in this.allConfigs)
                {
                    UserDisplayConfig temp = new UserDisplayConfig();
                    temp.ColorPosition = each.Value.ColorPosition;
                    newAllConfigs.Add(each.Key, temp);
                }

                // Entries handed out earlier are clones and keep their old values.
                this.allConfigs = newAllConfigs;
            }
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// clone
        /// </summary>
        /// <returns>克隆后的DisplayConfig实例</returns>
        public object Clone()
        {
            // Goes through the copy constructor, so cloning never reads the file.
            return new DisplayConfig(this);
        }

        #endregion

        #region BaseConfigData ToStoreObject ToConfigObject

        public override Quavito.Hematology.ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // The users map goes under the "Users" key through the base helper AddDictinoray, with
            // a new UserDisplayConfig passed alongside the entries.
            this.AddDictinoray(fieldmap[0], new UserDisplayConfig(), ToIDictionary(this.allConfigs), ret);

            // Columns are stored as an array node with an empty description node. Each child holds
            // an enum name from ToString, which ToConfigObject turns back with Enum.Parse.
            ret.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (SampleListCol eachCol in this.displayCols)
            {
                ret[fieldmap[1]].ArrayNode.Add(new ConfigNode(eachCol.ToString()));
            }

            // bool.ToString yields "True" or "False", which bool.TryParse accepts on load.
            ret.Add(fieldmap[2], new ConfigNode(this.DisplayQcMonthType.ToString()));

            ret.Add(fieldmap[3], new ConfigNode(this.DisplayNameFormat.ToString()));

            ret.Add(fieldmap[4], new ConfigNode(this.DisplayUrgencySampleFirst.ToString()));
            return ret;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // Fields are replaced in the order users, columns, QC flag, name format,
            // critical-first. An early return false leaves the fields already replaced holding the
            // new values.
            this.allConfigs.Clear();
            IDictionary<string, IConfigData> ds = new Dictionary<string, IConfigData>();
            var ret = this.ParseDictinoray(fieldmap[0], typeof(UserDisplayConfig), ds, storeObject);
            // The result of ParseDictinoray is held in ret and returned only at the end. A failure
            // there still lets the remaining fields load.
            this.allConfigs = FormIDictionary(ds);

            this.displayCols = new List<SampleListCol>();
            foreach (ConfigNode eachCol in storeObject[fieldmap[1]].ArrayNode)
            {
                // An unknown column name makes Enum.Parse throw instead of returning false.
                this.displayCols.Add((SampleListCol)Enum.Parse(typeof(SampleListCol), eachCol.ValueNode));
            }

            bool qcMonthType = true;
            if (!bool.TryParse(storeObject[fieldmap[2]].ValueNode, out qcMonthType))
            {
                // An unreadable QC flag fails the load, with users and columns already replaced.
                return false;
            }
            else
            {
                this.displayQcMonthType = qcMonthType;
            }

            NameFormat nameFormat;
            //定制文件可能没有NameFormat 
            if (storeObject.ContainsKey(fieldmap[3]))
            {
                // When the key is absent this branch is skipped, and displayNameFormat keeps its
                // current value.
                if (!Enum.TryParse<NameFormat>(storeObject[fieldmap[3]].ValueNode, out nameFormat))
                {
                    return false;
                }
                else
                {
                    this.displayNameFormat = nameFormat;
                }
            }

            bool urgencySampleFirst = true;
            // A missing or unreadable value here does not fail the load. Critical samples then
            // default to coming first.
            if (!storeObject.ContainsKey(fieldmap[4]) || !bool.TryParse(storeObject[fieldmap[4]].ValueNode, out urgencySampleFirst))
            {
                //不影响正常运行，不返回false
                this.isUrgencySampleFirst = true;

            }
            else
            {
                this.isUrgencySampleFirst = urgencySampleFirst;

            }
            // When every field parsed, the overall result is whatever parsing the users map
            // returned.
            return ret;
        }
        /// <summary>
        /// 是否中文界面
        /// </summary>
        private static bool IsChinese
        {
            get
            {
                // Only an exact "zh-CN" culture name counts. Other Chinese culture names return
                // false.
                return ResManager.UICultureInfo.Name.Equals("zh-CN");

            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Widens the value type so the base dictionary helper can take it. A null src gives an
        /// empty map.
        /// </summary>
        private static IDictionary<string, IConfigData> ToIDictionary(Dictionary<string, UserDisplayConfig> src)
        {
            IDictionary<string, IConfigData> ret = new Dictionary<string, IConfigData>();

            if (src != null)
            {
                foreach (KeyValuePair<string, UserDisplayConfig> entry in src)
                {
                    ret.Add(entry.Key, entry.Value);
                }
            }

            return ret;
        }

        /// <summary>
        /// Casts each value back. An entry that is not a UserDisplayConfig throws
        /// InvalidCastException.
        /// </summary>
        private static Dictionary<string, UserDisplayConfig> FormIDictionary(IDictionary<string, IConfigData> src)
        {
            Dictionary<string, UserDisplayConfig> ret = new Dictionary<string, UserDisplayConfig>();

            if (src != null)
            {
                foreach (KeyValuePair<string, IConfigData> entry in src)
                {
                    ret.Add(entry.Key, (UserDisplayConfig)entry.Value);
                }
            }

            return ret;
        }

        #endregion
    }
}
