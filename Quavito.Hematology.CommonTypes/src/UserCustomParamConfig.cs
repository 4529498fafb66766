namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 自定义参数配置
    /// </summary>
    public class UserCustomParamConfig : BaseConfigDataWithFile, IEquatable<UserCustomParamConfig>
    {
        /// <summary>
        /// 字段名列表
        /// </summary>
        private static string[] fieldmap = new string[] { "IsCommunicate2Lis", "CustomParams" };

        /// <summary>
        /// 配置文件的模板名
        /// </summary>
        private const string ConfigTemplateName = "UserCustomParamConfig";

        #region 成员变量

        /// <summary>
        /// 是否与LIS通讯
        /// </summary>
        private bool isCommunicate2Lis = true;

        /// <summary>
        /// 自定义参数列表
        /// </summary>
        private List<UserCustomParameterDefinition> customParams = new List<UserCustomParameterDefinition>();

        #endregion 成员变量

        #region 构造方法

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCustomParamConfig" /> class.
        /// </summary>
        public UserCustomParamConfig()
            : base(ConfigTemplateName, "CustomParamConfig.xml")
        {
        }

        #endregion 构造方法

        #region 公开属性

        /// <summary>
        /// 是否与LIS通讯
        /// </summary>
        /// <returns>是否与LIS通讯</returns>
        public bool IsCommunicate2Lis
        {
            get
            {
                return this.isCommunicate2Lis;
            }

            set
            {
                this.isCommunicate2Lis = value;
            }
        }

        /// <summary>
        /// 自定义参数列表
        /// </summary>
        /// <returns>自定义参数列表</returns>
        public List<UserCustomParameterDefinition> CustomParams
        {
            get
            {
                // Returns the live list, so adding or removing through it changes this
                // configuration directly.
                return this.customParams;
            }

            set
            {
                // ToDto treats a null list as empty, but ToStoreObject and ToConfigObject expect a
                // list to be present.
                this.customParams = value;
            }
        }

        #endregion 公开属性

        #region 公开方法

        /// <summary>
        /// 重载等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否相等</returns>
        public static bool operator ==(UserCustomParamConfig obj1, UserCustomParamConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否不等</returns>
        public static bool operator !=(UserCustomParamConfig obj1, UserCustomParamConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 转为Dto对象
        /// </summary>
        /// <param name="config">自定义参数配置</param>
        /// <returns>Dto对象</returns>
        public static UserCustomParamConfigDto ToDto(UserCustomParamConfig config)
        {
            if (null == config)
            {
                return null;
            }

            UserCustomParamConfigDto configDto = new UserCustomParamConfigDto();
            // The DTO names this flag IsComm2Lis.
            configDto.IsComm2Lis = config.IsCommunicate2Lis;

            List<UserCustomParameterDto> userCustomParamsDto = new List<UserCustomParameterDto>();
            // A null parameter list produces an empty DTO list, never a null one.
            if (config.CustomParams != null)
            {
                foreach (UserCustomParameterDefinition item in config.CustomParams)
                {
                    // Order is kept, and a null entry yields a null DTO entry.
                    UserCustomParameterDto itemDto = UserCustomParameterDefinition.ToDto(item);
                    userCustomParamsDto.Add(itemDto);
                }
            }

            configDto.UserCustomParams = userCustomParamsDto;

            return configDto;
        }

        /// <summary>
        /// 从Dto解析为对象
        /// </summary>
        /// <param name="configDto">自定义参数配置Dto</param>
        /// <returns>自定义参数配置</returns>
        public static UserCustomParamConfig FromDto(UserCustomParamConfigDto configDto)
        {
            if (configDto == null)
            {
                return null;
            }

            // The new instance goes through the normal constructor, so it carries the usual
            // template and file name. Only the flag and the list are taken from the DTO.
            UserCustomParamConfig config = new UserCustomParamConfig();
            config.IsCommunicate2Lis = configDto.IsComm2Lis;

            List<UserCustomParameterDefinition> customParams = new List<UserCustomParameterDefinition>();
            if (configDto.UserCustomParams != null)
            {
                foreach (UserCustomParameterDto param in configDto.UserCustomParams)
                {
                    // A null DTO entry becomes a null definition in the list.
                    UserCustomParameterDefinition paramItem = UserCustomParameterDefinition.FromDto(param);
                    customParams.Add(paramItem);
                }
            }

            config.CustomParams = customParams;
            return config;
        }

        /// <summary>
        /// 转换为库存储对象的方法
        /// </summary>
        /// <returns>存储对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(this.isCommunicate2Lis)));
            storeObject.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // A blank definition's store object is set as the array's describe node. Each
            // parameter then follows as an embedded node in list order.
            storeObject[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new UserCustomParameterDefinition().ToStoreObject());

            foreach (UserCustomParameterDefinition customParam in this.customParams)
            {
                storeObject[fieldmap[1]].ArrayNode.Add(new ConfigNode(customParam.ToStoreObject()));
            }

            return storeObject;
        }

        /// <summary>
        /// 转换为配置对象的方法
        /// </summary>
        /// <param name="storeObject">存储对象</param>
        /// <returns>是否成功</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Passes false to CfgConverter.To, while the field initializer is true.
            this.isCommunicate2Lis = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, false);

            // The existing list is cleared in place, so a list obtained earlier through
            // CustomParams is emptied as well.
            this.customParams.Clear();
            foreach (ConfigNode node in storeObject[fieldmap[1]].ArrayNode)
            {
                UserCustomParameterDefinition customParam = new UserCustomParameterDefinition();
                if (!customParam.ToConfigObject(node.EmbedNode))
                {
                    // Stops at the first parameter that fails to load. Those read before it stay
                    // in the list, and the flag is already set.
                    return false;
                }

                this.customParams.Add(customParam);
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public bool Equals(UserCustomParamConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (this.isCommunicate2Lis == other.isCommunicate2Lis
                && CollectionAdditory.UniqueCollectionEquals(this.customParams, other.customParams))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as UserCustomParamConfig);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Only the flag feeds the hash, so there are just two hash values. Equal configs share
            // the flag, which keeps this consistent with Equals.
            return this.isCommunicate2Lis.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A String that represents the current object.</returns>
        public override string ToString()
        {
            // string.Join calls each definition's ToString and writes an empty string for a null
            // entry.
            String strRet = string.Format(
                CultureInfo.CurrentCulture,
                "UserCustomParamConfig(IsCommunicate2Lis={0}, CustomParams={1})",
                this.isCommunicate2Lis,
                string.Join("+", this.customParams));

            return strRet;
        }

        #endregion 公开方法
    }
}
