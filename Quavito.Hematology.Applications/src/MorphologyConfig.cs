/*
 * Holds the configurable morphology entries for a doctor's microscopy result as four lists
 * (Result, WbcField, RbcField, PltField) of MorphologyItemConfig, each pairing a resource key in
 * DefaultIds with an editable ModifyValue. A new instance is filled with built-in defaults.
 * ToConfigObject replaces the lists from a ConfigStoreDictionary, and ToStoreObject writes them
 * back as four array nodes whose keys come from fieldmap. ToDto and FromDto copy the same four
 * lists item by item to and from the DataContract classes MorphologyConfigDto and
 * MorphologyItemConfigDto declared below. Equality compares the four lists pairwise through
 * CollectionAdditory.UniqueCollectionEquals.
 */
namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 医生镜检结果（形态学）
    /// </summary>
    public class MorphologyConfig : BaseConfigDataWithFile, IEquatable<MorphologyConfig>
    {
        /// <summary>
        /// 配置模板名称
        /// </summary>
        public const string ConfigTemplateName = "MorphologyConfig";

        /// <summary>
        /// 构造函数
        /// </summary>
        public MorphologyConfig()
            : base(ConfigTemplateName, "MicroConfig.xml")
        {
            // The lists must exist before the Init methods run, because each Init method clears
            // and then appends to its list. The result is 8 Result, 28 WbcField, 27 RbcField and 7
            // PltField entries, each with an empty ModifyValue.
            this.Result = new List<MorphologyItemConfig>();
            this.WbcField = new List<MorphologyItemConfig>();
            this.RbcField = new List<MorphologyItemConfig>();
            this.PltField = new List<MorphologyItemConfig>();
            this.InitResultDefault();
            this.InitWbcFieldDefault();
            this.InitRbcFieldDefault();
            this.InitPltFieldDefault();
        }

        #region 属性
        /// <summary>
        /// 结果
        /// </summary>
        public List<MorphologyItemConfig> Result { get; set; }

        /// <summary>
        /// 白细胞形态
        /// </summary>
        public List<MorphologyItemConfig> WbcField { get; set; }

        /// <summary>
        /// 红细胞形态
        /// </summary>
        public List<MorphologyItemConfig> RbcField { get; set; }
        
        /// <summary>
        /// 血小板形态
        /// </summary>
        public List<MorphologyItemConfig> PltField { get; set; }
        
        #endregion

        #region 操作约定

        /// <summary>
        /// 方法==
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>是否相等</returns>
        public static bool operator == (MorphologyConfig obj1, MorphologyConfig obj2)
        {
            // Both operators delegate to ObjectHelper.Equals rather than comparing fields here, so
            // != is always exactly the negation of ==.
            return ObjectHelper.Equals<MorphologyConfig>(obj1, obj2);
        }

        /// <summary>
        ///操作重载!=
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator != (MorphologyConfig obj1, MorphologyConfig obj2)
        {
            return !ObjectHelper.Equals<MorphologyConfig>(obj1, obj2);
        }

        #endregion

        #region 静态方法

        /// <summary>
        /// dto转换
        /// </summary>
        /// <param name="cfgs">原始数据</param>
        /// <returns>转换后的对象</returns>
        public static MorphologyConfigDto ToDto(MorphologyConfig cfgs)
        {
            // A null config maps to a null DTO instead of throwing, and FromDto mirrors this for a
            // null DTO.
            if (null == cfgs)
            {
                return null;
            }

            // Each list is projected into new MorphologyItemConfigDto objects and materialised
            // with ToList, so the DTO holds its own lists and items and later edits to cfgs do not
            // reach it. Only DefaultIds and ModifyValue are carried over, and the arguments follow
            // the DTO constructor order result, wbc, rbc, plt.
            var morpho = new MorphologyConfigDto(cfgs.Result.Select(item => new MorphologyItemConfigDto(
                                         item.DefaultIds, item.ModifyValue)).ToList(),
                                    cfgs.WbcField.Select(item => new MorphologyItemConfigDto(
                                         item.DefaultIds, item.ModifyValue)).ToList(),
                                    cfgs.RbcField.Select(item => new MorphologyItemConfigDto(
                                         item.DefaultIds, item.ModifyValue)).ToList(),
                                    cfgs.PltField.Select(item => new MorphologyItemConfigDto(
                                         item.DefaultIds, item.ModifyValue)).ToList());
            return morpho;
        }

        /// <summary>
        /// dto转换
        /// </summary>
        /// <param name="dto">原始数据</param>
        /// <returns>转换后的对象</returns>
        public static MorphologyConfig FromDto(MorphologyConfigDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The object initializer runs the parameterless constructor first, so the default
            // lists are built and then replaced by the setters. The result holds exactly the DTO's
            // items: for example, a DTO with 3 WbcField items yields 3 WbcField entries, not the
            // 28 defaults.
            var morpho = new MorphologyConfig
            {
                Result = dto.Result.Select(item => new MorphologyItemConfig(
                                               item.DefaultIds, item.ModifyValue)).ToList(),
                WbcField = dto.WbcField.Select(item => new MorphologyItemConfig(
                                               item.DefaultIds, item.ModifyValue)).ToList(),
                RbcField = dto.RbcField.Select(item => new MorphologyItemConfig(
                                               item.DefaultIds, item.ModifyValue)).ToList(),
                PltField = dto.PltField.Select(item => new MorphologyItemConfig(
                                               item.DefaultIds, item.ModifyValue)).ToList()
            };

            return morpho;
        }

        #endregion

        #region 基类成员

        /// <summary>
        /// 映射配置对象
        /// </summary>
        /// <param name="storeObject">待映射的节点</param>
        /// <returns>true:成功; false:失败</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Result
            bool success = MorphologyConfig.ToConfigArrayNode(storeObject, this.Result, fieldmap[0]);
            // The && chain stops at the first list that fails. Later lists keep whatever they held
            // before the call, while the failing list holds only the items read before the bad
            // node. The fieldmap index order must match Result, WbcField, RbcField, PltField, or
            // the lists are read from the wrong keys.
            success = success && MorphologyConfig.ToConfigArrayNode(storeObject, this.WbcField, fieldmap[1]);
            success = success && MorphologyConfig.ToConfigArrayNode(storeObject, this.RbcField, fieldmap[2]);
            success = success && MorphologyConfig.ToConfigArrayNode(storeObject, this.PltField, fieldmap[3]);

            return success;
        }

        /// <summary>
        /// 转换成存储对象
        /// </summary>
        /// <returns>对象字典</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            // A fresh dictionary is built on each call, so the returned store object never shares
            // nodes with an earlier call. The four keys are added in fieldmap order, the same
            // order ToConfigObject reads them.
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            // Result
            MorphologyConfig.ToStoreArrayNode(storeObject, this.Result, fieldmap[0]);
            MorphologyConfig.ToStoreArrayNode(storeObject, this.WbcField, fieldmap[1]);
            MorphologyConfig.ToStoreArrayNode(storeObject, this.RbcField, fieldmap[2]);
            MorphologyConfig.ToStoreArrayNode(storeObject, this.PltField, fieldmap[3]);

            return storeObject;
        }
        
        #endregion

        #region IEquatable<MorphologyConfig> 成员

        /// <summary>
        /// 判断相同
        /// </summary>
        /// <param name="other">另外一个对象</param>
        /// <returns>True/False</returns>
        public bool Equals(MorphologyConfig other)
        {
            // A null other is unequal. Reference identity is not checked first, so comparing an
            // instance with itself still walks all four lists.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Lists are compared only against the list of the same name, and && stops at the first
            // mismatch. For example, equal Result lists but different WbcField lists give false
            // without touching RbcField or PltField.
            bool equal = CollectionAdditory.UniqueCollectionEquals(this.Result, 
                         other.Result);

            equal = equal && CollectionAdditory.UniqueCollectionEquals(this.WbcField, 
                         other.WbcField);

            equal = equal && CollectionAdditory.UniqueCollectionEquals(this.RbcField, 
                         other.RbcField);

            equal = equal && CollectionAdditory.UniqueCollectionEquals(this.PltField, 
                         other.PltField);

            return equal;
        }

        #endregion

        #region object成员

        /// <summary>
        /// 判断相同
        /// </summary>
        /// <param name="obj">另外一个对象</param>
        /// <returns>True/False</returns>
        public override bool Equals(object obj)
        {
            // The as cast turns an argument of any other type into null, which the typed Equals
            // reports as unequal.
            return Equals(obj as MorphologyConfig);
        }

        /// <summary>
        /// 哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
       
        /// <summary>
        /// 字符串输出
        /// </summary>
        /// <returns>字符串输出</returns>
        public override string ToString()
        {
            // Formatting goes through NeutralCulture, so the text does not depend on the current
            // thread culture.
            return string.Format(NeutralCulture, 
                                "MorphologyConfig(Result={0}, WbcField = {1}," +
                                " RbcField = {2}, PltField = {3})",
                                 this.Result, this.WbcField, this.RbcField, 
                                 this.PltField);
        }
        #endregion

        #region 私有
        /// <summary>
        /// 转换下层结点
        /// </summary>
        /// <param name="storeObject">存储对象</param>
        /// <param name="datas">下层数据</param>
        /// <param name="field">字段</param>
        /// <returns>true:成功; false:失败</returns>
        private static bool ToConfigArrayNode(ConfigStoreDictionary storeObject,
                                List<MorphologyItemConfig> datas, 
                                string field)
        {
            // The target list is cleared before reading, so its prior contents, such as the
            // defaults, are gone even if a later node fails. Each array node's EmbedNode goes to a
            // fresh MorphologyItemConfig and is appended in store order. The first node that
            // MorphologyItemConfig.ToConfigObject rejects ends the loop with false.
            datas.Clear();
            foreach (ConfigNode node in storeObject[field].ArrayNode)
            {
                MorphologyItemConfig data = new MorphologyItemConfig();
                if (!data.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }

                datas.Add(data);
            }

            return true;
        }

        /// <summary>
        /// 转换下层结点
        /// </summary>
        /// <param name="storeObject">存储对象</param>
        /// <param name="datas">下层数据</param>
        /// <param name="field">字段</param>
        private static void ToStoreArrayNode(ConfigStoreDictionary storeObject, 
                             List<MorphologyItemConfig> datas, 
                             string field)
        {
            // The array node first gets a describe node built from a blank MorphologyItemConfig,
            // so the item layout is recorded even when datas is empty. It then gets one child node
            // per item, in list order.
            storeObject.Add(field, new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObject[field].ArrayDescribeNode = new ConfigNode(
                new MorphologyItemConfig().ToStoreObject());
            foreach (MorphologyItemConfig data in datas)
            {
                storeObject[field].ArrayNode.Add(new ConfigNode(data.ToStoreObject()));
            }
        }

        /// <summary>
        /// 形态学默认值
        /// </summary>
        private void InitResultDefault()
        {
            // Clear makes each Init method repeatable: calling one again resets its list to
            // exactly these defaults instead of appending duplicates.
            this.Result.Clear();
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_1_PLUS"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_2_PLUS"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_3_PLUS"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_4_PLUS"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_OCCASIONAL"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_FEW"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_MODERATE"));
            this.Result.Add(CreateDefault("IDS_SET_MORPHOLOGY_MANY"));
        }

        /// <summary>
        /// WBC形态学默认值
        /// </summary>
        private void InitWbcFieldDefault()
        {
            this.WbcField.Clear();
            // The order of these keys is the order in which the items are stored, compared and
            // copied into DTOs.
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_VARIANCE_SIZE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_POISON"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_VACUOLES"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_DOHLE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_BACKWORD_CHANGE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_SHIFT_LEFT"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_SHIFT_RIGHT"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_MANY_LEAF_NEUPHILIA"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_FEW_LEAF_NEUPHILIA"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_GRAN_RHABDITIFORM_NEUPHILIA"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_GRAN_MANY_LEAF_NEUPHILIA"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_DOUBLE_CORE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_CIRCLE_RHABDITIFORM_NEUPHILIA"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_CHEDIAK_HIGASHI"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_ALDER_REILLY"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_MAY_HEGGLIN"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_PELGER_HUET"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_ABNORMAL_CORE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_ABNORMAL_CYTOPLASM"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_ABNORMAL_CYTO"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_VACUOLES_LYM"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_IRREGULAR_LYM"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_IMMATURE_LYM"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_SATELLITE_LYM"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_MOTT"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_RUSSELL"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_FIRE_PLASMOCYTE"));
            this.WbcField.Add(CreateDefault("IDS_SET_WBC_MORPHOLOGY_ABNORMAL_PLASMOCYTE"));
        }

        /// <summary>
        /// RBC形态学默认值
        /// </summary>
        private void InitRbcFieldDefault()
        {
            this.RbcField.Clear();
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_SMALL"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_BIG"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_GRAN"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_VARIANCE_SIZE"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_BALL"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_ECLIPSE"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_TARGET"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_MOUTH"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_HOOK"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_ACANTHOCYTURIA"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_SAW"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_TEAR"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_MOON"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_CORNER"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_SPLIT"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_MESS"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_LOW_PIGMENT"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_HIGH_PIGMENT"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_MULTI_COLOR"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_DYE_DIFF"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_HAO_ZHOU"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_KABO_CIRCLE"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_COLOR_DOT_EOS"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_NRBC"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_MONEY"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_PARASITE_INFECT"));
            this.RbcField.Add(CreateDefault("IDS_SET_RBC_MORPHOLOGY_CLUSTER"));
        }

        /// <summary>
        /// PLT形态学默认值
        /// </summary>
        private void InitPltFieldDefault()
        {
            this.PltField.Clear();
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_BIG"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_SMALL"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_IRREGULAR"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_GRANULAR_FEW"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_SATELLITE"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_STICKTO_RBC"));
            this.PltField.Add(CreateDefault("IDS_SET_PLT_MORPHOLOGY_CLUSTER"));
        }

        /// <summary>
        /// 创建配置对象
        /// </summary>
        /// <param name="ids">id </param>
        /// <returns>医生镜检结果（形态学）配置项</returns>
        private MorphologyItemConfig CreateDefault(string ids)
        {
            // Each default carries only its resource key, and ModifyValue starts as string.Empty
            // rather than null.
            return new MorphologyItemConfig()
            {
                ModifyValue = string.Empty,
                DefaultIds = ids
            };
        }

        /// <summary>
        /// 配置项列参数说明
        /// </summary>
        private static string[] fieldmap = new string[]
        {
            "Result", "WbcField", "RbcField", "PltField"    
        };
        #endregion
    }

    /// <summary>
    /// 单个形态学配置
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/")]
    public class MorphologyItemConfigDto
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MorphologyItemConfigDto()
        {
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="defaultIds">定义的id</param>
        /// <param name="modify">修改的结果</param>
        public MorphologyItemConfigDto(string defaultIds, string modify)
        {
            // Values are stored as given, with no checks; null is accepted for either.
            this.DefaultIds = defaultIds;
            this.ModifyValue = modify;
        }

        #region 属性 
        /// <summary>
        /// 形态学的id
        /// </summary>
        [DataMember]
        public string DefaultIds { get; set; }

        /// <summary>
        /// 修改后的结果
        /// </summary>
        [DataMember]
        public string ModifyValue { get; set; }
        #endregion
    }


    /// <summary>
    /// 医生镜检结果（形态学）
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/")]
    public class MorphologyConfigDto
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MorphologyConfigDto()
        {
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="result">结果列表</param>
        /// <param name="wbc">wbc</param>
        /// <param name="rbc">rbc</param>
        /// <param name="plt">plt</param>
        public MorphologyConfigDto(List<MorphologyItemConfigDto> result, 
                                List<MorphologyItemConfigDto> wbc,
                                List<MorphologyItemConfigDto> rbc, 
                                List<MorphologyItemConfigDto> plt)
        {
            // The lists are stored by reference, not copied. Each goes to its own property by
            // name, so callers must pass them in the parameter order result, wbc, rbc, plt.
            this.RbcField = rbc;
            this.WbcField = wbc;
            this.Result = result;
            this.PltField = plt;
        }

        #region 属性
        /// <summary>
        /// 结果
        /// </summary>
        [DataMember]
        public List<MorphologyItemConfigDto> Result { get; set; }

        /// <summary>
        /// 白细胞形态
        /// </summary>
        [DataMember]
        public List<MorphologyItemConfigDto> WbcField { get; set; }

        /// <summary>
        /// 红细胞形态
        /// </summary>
        [DataMember]
        public List<MorphologyItemConfigDto> RbcField { get; set; }

        /// <summary>
        /// 血小板形态
        /// </summary>
        [DataMember]
        public List<MorphologyItemConfigDto> PltField { get; set; }
        #endregion
    }
}
