/*
 * Stores which sample tabs are shown and in what order, plus a list of open-tab option strings,
 * and converts both to and from ConfigStoreDictionary nodes for a file-backed config.
 * SampleTabDisplayConfig owns an ordered list of SampleTabDisplayCollection objects, and each of
 * these wraps one SampleTabDisplayInfo holding a show flag and a tab type. ToStoreObject writes
 * two arrays: the option strings, then one embedded dictionary per tab. ToConfigObject rebuilds
 * both lists from those arrays, handing each tab node to a new collection's ToConfigObject.
 * Equality runs the same way: the config compares its tab lists, each collection compares its
 * info, and each info compares its flag and tab type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本表配置类
    /// </summary>
    public class SampleTabDisplayConfig : BaseConfigDataWithFile, IEquatable<SampleTabDisplayConfig>, ICloneable
    {
        #region 私有字段
        /// <summary>
        /// Template name that all three constructors pass to the base class, always together with
        /// the file name SampleTabConfig.xml.
        /// </summary>
        private const string TemplateNameValue = "SampleTabDisplayConfig";
        /// <summary>
        /// Default tab list, kept until a constructor or ToConfigObject replaces it. It has twelve
        /// entries, one per listed tab type, with HbA1c, Custom1 to Custom4 and QC hidden. List
        /// position is display order, so Custom1 to Custom4 come after Query here, unlike the order
        /// InitalDefaultSampleTabDisplay builds.
        /// </summary>
        private List<SampleTabDisplayCollection> displaySampleTabs = new List<SampleTabDisplayCollection>
        {
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.Today)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.RackCache)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.Worklist)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.Custom5)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.Consistency)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.HbA1c)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(true,SampleTabType.Query)),

            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.Custom1)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.Custom2)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.Custom3)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.Custom4)),
            new SampleTabDisplayCollection( new SampleTabDisplayInfo(false,SampleTabType.QC))
        };
        /// <summary>
        /// Open-tab option strings. They are written to and read from the TabOptions array, but
        /// take no part in equality.
        /// </summary>
        private List<string> tabOptions = new List<string>();
        #endregion 私有字段

        #region 构造函数

        /// <summary>
        /// 配置类的构造函数
        /// </summary>
        public SampleTabDisplayConfig()
            : base(SampleTabDisplayConfig.TemplateNameValue, "SampleTabConfig.xml")
        {
        }

        /// <summary>
        /// 配置类的构造函数
        /// </summary>
        /// <param name="srcSampleTabDisplayCollection">样本类型集合信息</param>
        /// <param name="srcTabOptions">界面元素的信息</param>
        public SampleTabDisplayConfig(IList<SampleTabDisplayCollection> srcSampleTabDisplayCollection, List<string> srcTabOptions)
            : base(SampleTabDisplayConfig.TemplateNameValue, "SampleTabConfig.xml")
        {
            // Only the tab list is checked. srcTabOptions is stored as given, and ToStoreObject
            // and ToConfigObject later iterate and clear it.
            if (srcSampleTabDisplayCollection == null)
            {
                throw new ArgumentNullException("srcSampleTabDisplayCollection");
            }

            // ToList builds a new list, so adding or removing entries through the source IList
            // does not reach this config. The element objects themselves are the same ones the
            // caller holds.
            this.displaySampleTabs = srcSampleTabDisplayCollection.ToList();
            this.tabOptions = srcTabOptions;
        }

        /// <summary>
        /// 配置类的构造函数
        /// </summary>
        /// <param name="src">配置类</param>
        public SampleTabDisplayConfig(SampleTabDisplayConfig src)
            : base(SampleTabDisplayConfig.TemplateNameValue, "SampleTabConfig.xml")
        {
            if (src == null)
            {
                // A null src fails here with a named argument instead of at the first read of its
                // fields.
                throw new ArgumentNullException("src");
            }
            // Both lists are new, and each tab element gets its own copy of its display info, so a
            // change through Clone's result is not seen through src.
            this.displaySampleTabs = src.displaySampleTabs.Select(s => new SampleTabDisplayCollection(new SampleTabDisplayInfo(s.DisplaySampleTabInfo))).ToList();
            this.tabOptions = src.tabOptions.ToList();
        }
        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 获取样本显示类信息集合
        /// </summary>
        public List<SampleTabDisplayCollection> DisplaySampleTabs
        {
            // Returns the live list, not a copy. Callers that add, remove or reorder entries
            // change this config directly, and so change what ToStoreObject writes and what Equals
            // compares.
            get { return this.displaySampleTabs; }
        }

        /// <summary>
        /// 获取或设置界面元素的信息
        /// </summary>
        public List<string> OpenTabOptions
        {
            get { return this.tabOptions; }
            // Keeps the given list reference, so later changes the caller makes to that list show
            // up here.
            set { this.tabOptions = value; }
        }
        #endregion 属性

        #region 公共方法

        /// <summary>
        /// 初始化样本表的默认配置
        /// </summary>
        public void InitalDefaultSampleTabDisplay()
        {
            // Clears the existing list in place rather than replacing it, so anyone holding the
            // list from DisplaySampleTabs sees the new defaults.
            this.displaySampleTabs.Clear();
            // Same twelve tab types as the field default, but in another order, with Custom1 to
            // Custom4 right after RackCache. Here Custom1 to Custom4 are shown, and only HbA1c and
            // QC stay hidden.
            List<SampleTabDisplayInfo> DispalyOutOrder = new List<SampleTabDisplayInfo> 
            {
                new SampleTabDisplayInfo(true, SampleTabType.Today),
                new SampleTabDisplayInfo(true, SampleTabType.RackCache),                       
                new SampleTabDisplayInfo(true, SampleTabType.Custom1),               
                new SampleTabDisplayInfo(true, SampleTabType.Custom2),                                               
                new SampleTabDisplayInfo(true, SampleTabType.Custom3),
                new SampleTabDisplayInfo(true, SampleTabType.Custom4),
                new SampleTabDisplayInfo(true, SampleTabType.Worklist),
                new SampleTabDisplayInfo(true, SampleTabType.Custom5),
                new SampleTabDisplayInfo(true, SampleTabType.Consistency),
                new SampleTabDisplayInfo(false, SampleTabType.HbA1c),
                new SampleTabDisplayInfo(true, SampleTabType.Query),
                new SampleTabDisplayInfo(false, SampleTabType.QC)             
            };

            // Each info is wrapped in its own collection, in list order. OpenTabOptions is left
            // untouched.
            DispalyOutOrder.ForEach((s) => { displaySampleTabs.Add(new SampleTabDisplayCollection(s)); });
        }
        #endregion 公共方法

        #region 操作符

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本显示类集合信息</param>
        /// <param name="obj2">样本显示类集合信息</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator ==(SampleTabDisplayConfig obj1, SampleTabDisplayConfig obj2)
        {
            // Both operators defer to ObjectHelper.Equals. Inside the Equals methods, null is
            // tested with object.ReferenceEquals instead of these operators.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本显示类集合信息</param>
        /// <param name="obj2">样本显示类集合信息</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator !=(SampleTabDisplayConfig obj1, SampleTabDisplayConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion 操作符
            
        /// <summary>
        /// 克隆函数
        /// </summary>
        /// <returns>克隆之后的对象</returns>
        public object Clone()
        {
            // Goes through the copy constructor, so the tab elements are copied as well.
            return new SampleTabDisplayConfig(this);
        }

        #region IConfigData 成员

        /// <summary>
        /// 将类的实例序列化为ConfigStoreDictionary类的一个对象，用于保存
        /// </summary>
        /// <returns>类序列化为ConfigStoreDictionary类的一个对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            // Each array node is stored under its fieldmap key. TabOptions holds one plain value
            // node per option string, and its describe node is an empty-string value.
            ConfigStoreDictionary configDic = new ConfigStoreDictionary();
            configDic[fieldmap[0]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            configDic[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (string displaySampleTabInfo in this.OpenTabOptions)
            {
                configDic[fieldmap[0]].ArrayNode.Add(new ConfigNode(displaySampleTabInfo));
            }

            // SampleTabDisplay holds one embedded dictionary per tab, in list order, so reading it
            // back restores the same display order.
            configDic.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is the store form of a newly built collection, whose info is the
            // default: hidden, with tab type None.
            configDic[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new SampleTabDisplayCollection().ToStoreObject());
            foreach (SampleTabDisplayCollection displaySampleTab in this.displaySampleTabs)
            {
                configDic[fieldmap[1]].ArrayNode.Add(new ConfigNode(displaySampleTab.ToStoreObject()));
            }

            return configDic;
        }

        /// <summary>
        /// 从ConfigStoreDictionary实例转化为类
        /// </summary>
        /// <param name="storeObject">样本表显示配置内部类</param>
        /// <returns>转换结果</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Both lists are cleared in place before reading, and OpenTabOptions must be non-null
            // at this point. Entries come back in stored order.
            this.OpenTabOptions.Clear();
            foreach (ConfigNode cfgNode in storeObject[fieldmap[0]].ArrayNode)
            {
                // Each element's ValueNode is taken as one option string, with no check on its
                // content.
                this.OpenTabOptions.Add(cfgNode.ValueNode);
            }
            this.displaySampleTabs.Clear();
            foreach (ConfigNode cfgNode in storeObject[fieldmap[1]].ArrayNode)
            {
                SampleTabDisplayCollection displaySampleCollection = new SampleTabDisplayCollection();
                // Each tab node is parsed by SampleTabDisplayCollection.ToConfigObject. At the
                // first node whose IsShow text does not parse, false is returned at once. The tabs
                // read before it stay in the list and the rest are not read, while OpenTabOptions
                // has already been replaced.
                if (!displaySampleCollection.ToConfigObject(cfgNode.EmbedNode))
                {
                    return false;
                }
                this.displaySampleTabs.Add(displaySampleCollection);
            }
            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<SampleTabDisplayConfig> 成员

        /// <summary>
        /// 判断是否相等的函数
        /// </summary>
        /// <param name="other">样本显示类集合信息</param>
        /// <returns>判断是否相等的bool值</returns>
        public bool Equals(SampleTabDisplayConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // Only the tab lists are compared, through CollectionAdditory.UniqueCollectionEquals
            // using each collection's own equality. OpenTabOptions takes no part, so two configs
            // that differ only in their options compare equal.
            return CollectionAdditory.UniqueCollectionEquals(this.displaySampleTabs, other.displaySampleTabs);
        }
        #endregion IEquatable<SampleTabDisplayConfig> 成员

        #region object 成员

        /// <summary>
        /// 判断是否相等的函数
        /// </summary>
        /// <param name="obj">对象类型的对象</param>
        /// <returns>判断是否相等的bool值</returns>
        public override bool Equals(object obj)
        {
            // An argument of any other type becomes null through the as cast, and so yields false.
            return this.Equals(obj as SampleTabDisplayConfig);
        }
            
        /// <summary>
        /// 获取哈希值
        /// </summary>
        /// <returns> 哈希值</returns>
        public override int GetHashCode()
        {
            // Returns the hash code of the list instance.
            return this.displaySampleTabs.GetHashCode();
        }
        #endregion object 成员

        #region 私有成员

        /// <summary>
        /// 样本类型显示配置项的名称
        /// </summary>
        private static string[] fieldmap = 
        { 
            "TabOptions", 
            "SampleTabDisplay"
        };
        #endregion 私有成员
    }

    /// <summary>
    /// 样本类型显示信息集合
    /// </summary>
    public class SampleTabDisplayCollection : IConfigData, IEquatable<SampleTabDisplayCollection>
    {
        #region 私有字段

        /// <summary>
        /// 示例类的名称
        /// </summary>
        private readonly string templateName = "SampleTabDisplayCollection";

        /// <summary>
        /// 样本显示类的信息
        /// </summary>
        private SampleTabDisplayInfo displaySampleTab = new SampleTabDisplayInfo();
        #endregion 私有字段

        #region 构造函数

        /// <summary>
        /// 样本类型显示信息集合构造函数
        /// </summary>
        public SampleTabDisplayCollection()
        {
        }

        /// <summary>
        /// 样本类型显示信息的集合构造函数
        /// </summary>
        /// <param name="srcDisplaySampleTab">样本类型显示集合有效信息的引用</param>
        public SampleTabDisplayCollection(SampleTabDisplayInfo srcDisplaySampleTab)
        {
            // Stores the reference, not a copy. ToConfigObject later writes into this same info
            // object, so whoever passed it in sees those changes.
            this.displaySampleTab = srcDisplaySampleTab;
        }
        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 获取示例类的名称
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 获取或设置样本显示类的信息
        /// </summary>
        public SampleTabDisplayInfo DisplaySampleTabInfo
        {
            get { return this.displaySampleTab; }
            set { this.displaySampleTab = value; }
        }
        #endregion 属性

        #region 操作符

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本类型显示信息集合</param>
        /// <param name="obj2">样本类型显示信息集合</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator ==(SampleTabDisplayCollection obj1, SampleTabDisplayCollection obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本类型显示信息集合</param>
        /// <param name="obj2">样本类型显示信息集合</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator !=(SampleTabDisplayCollection obj1, SampleTabDisplayCollection obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion 操作符

        #region IConfigData 成员

        /// <summary>
        /// 将类的实例序列化为ConfigStoreDictionary类的一个对象，用于保存
        /// </summary>
        /// <returns>类序列化为ConfigStoreDictionary类的一个对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            // Writes two value nodes: IsShow as converted by CfgConverter.ToString, and the tab
            // type as its enum name, for example Today stored as "Today".
            ConfigStoreDictionary cfgDictionary = new ConfigStoreDictionary();
            cfgDictionary[fieldmap[0]] = new ConfigNode(CfgConverter.ToString(this.displaySampleTab.IsShow));
            cfgDictionary[fieldmap[1]] = new ConfigNode(this.displaySampleTab.SampleTabType.ToString());
            return cfgDictionary;
        }

        /// <summary>
        /// 从ConfigStoreDictionary实例转化为类
        /// </summary>
        /// <param name="storeObject">与样本表显示对应的字典类型</param>
        /// <returns> 转换结果</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // IsShow is parsed first with Boolean.TryParse, which accepts True or False in any
            // letter case. Any other text returns false before the info is touched.
            bool isShow = false;
            if (!Boolean.TryParse(storeObject[fieldmap[0]].ValueNode, out isShow))
            {
                return false;
            }
            // Both values are written into the existing info object rather than a new one, so a
            // collection built around a shared info updates that shared object.
            this.displaySampleTab.IsShow = isShow;
            // The tab name goes through CfgConverter.ToEnum with Today passed as the fallback.
            // This step cannot make the method return false.
            this.displaySampleTab.SampleTabType = CfgConverter.ToEnum<SampleTabType>(storeObject[fieldmap[1]].ValueNode, SampleTabType.Today);

            return true;
        }
        #endregion IConfigData 成员

        #region IEquatable<SampleTabDisplayCollection> 成员

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="other">样本显示类的集合</param>
        /// <returns>判断是否相等的bool值</returns>
        public bool Equals(SampleTabDisplayCollection other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // Compares the wrapped infos with SampleTabDisplayInfo's == operator, which defers to
            // ObjectHelper.Equals.
            return this.displaySampleTab == other.displaySampleTab;
        }
        #endregion IEquatable<SampleTabDisplayCollection> 成员

        #region object 成员

        /// <summary>
        /// 判断是否相等的函数
        /// </summary>
        /// <param name="obj">对象类型的对象</param>
        /// <returns>判断是否相等的bool值</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleTabDisplayCollection);
        }

        /// <summary>
        /// 取得Hash值
        /// </summary>
        /// <returns>Hash值</returns>
        public override int GetHashCode()
        {
            // Uses the info's hash, which depends only on its tab type.
            return this.displaySampleTab.GetHashCode();
        }
        #endregion object 成员

        #region 私有字段
        /// <summary>
        /// 项名称
        /// </summary>
        private static string[] fieldmap = 
        { 
            "IsShow", 
            "SampleTabType"
        };
        #endregion 私有字段
    }

    /// <summary>
    /// 样本显示类信息
    /// </summary>
    public class SampleTabDisplayInfo : IEquatable<SampleTabDisplayInfo>, ICloneable
    {
        /// <summary>
        /// 是否显示样本类型标志
        /// </summary>
        private bool isShow = false;

        /// <summary>
        /// 界面元素信息
        /// </summary>
        private SampleTabType sampleTabType = SampleTabType.None;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SampleTabDisplayInfo()
        {
        }
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">样本类型</param>
        public SampleTabDisplayInfo(SampleTabDisplayInfo src)
        {
            // src must not be null, since reading its field would throw NullReferenceException.
            // Both fields are value types, so the copy shares no state with src.
            this.isShow = src.isShow;
            this.sampleTabType = src.sampleTabType;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcIsShow">样本是否显示的bool值</param>    
        /// <param name="srcSampleTabType">样本类型信息</param>
        public SampleTabDisplayInfo(bool srcIsShow, SampleTabType srcSampleTabType)
        {
            this.isShow = srcIsShow;
            this.sampleTabType = srcSampleTabType;
        }
        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 获取或设置是否显示bool值
        /// </summary>
        public bool IsShow
        {
            get { return this.isShow; }
            set { this.isShow = value; }
        }

        /// <summary>
        /// 获取或设置样本类型
        /// </summary>
        public SampleTabType SampleTabType
        {
            get { return this.sampleTabType; }
            set { this.sampleTabType = value; }
        }
        #endregion 属性
         
        #region 操作符

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本类型显示集合的信息</param>
        /// <param name="obj2">样本类型显示集合的信息</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator ==(SampleTabDisplayInfo obj1, SampleTabDisplayInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断相等的操作符
        /// </summary>
        /// <param name="obj1">样本类型显示集合的信息</param>
        /// <param name="obj2">样本类型显示集合的信息</param>
        /// <returns>判断是否相等的bool值</returns>
        public static bool operator !=(SampleTabDisplayInfo obj1, SampleTabDisplayInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion 操作符

        #region ICloneable 成员

        /// <summary>
        /// 克隆函数
        /// </summary>
        /// <returns>克隆之后的对象</returns>
        public object Clone()
        {
            // Produces the same result as the copy constructor: a new object with the same flag
            // and tab type.
            return new SampleTabDisplayInfo(this);
        }
        #endregion ICloneable 成员

        #region IEquatable<SampleTabDisplayInfo> 成员

        /// <summary>
        /// 判断是否相等的函数
        /// </summary>
        /// <param name="other">样本显示类的信</param>
        /// <returns>判断是否相等的bool值</returns>
        public bool Equals(SampleTabDisplayInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // Equal only when both the show flag and the tab type match.
            return
            isShow == other.isShow&&
            sampleTabType == other.sampleTabType;
        }
        #endregion IEquatable<SampleTabDisplayInfo> 成员

        #region object 成员

        /// <summary>
        /// 判断是否相等的函数
        /// </summary>
        /// <param name="obj">对象类型的对象</param>
        /// <returns>判断是否相等的bool值</returns>    
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleTabDisplayInfo);
        }
         
        /// <summary>
        /// 获取哈希值
        /// </summary>
        /// <returns>哈希值</returns>
        public override int GetHashCode()
        {
            // Hashes only the tab type. This agrees with Equals, because equal infos always share
            // a tab type. Changing SampleTabType while the info sits in a hashed collection
            // changes its hash.
            return this.sampleTabType.GetHashCode();
        }
        #endregion object 成员
    }
}
