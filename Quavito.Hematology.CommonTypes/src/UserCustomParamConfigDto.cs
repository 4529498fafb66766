/*
 * Data contract that carries the LIS communication flag and a list of custom-parameter DTOs;
 * UserCustomParamConfig.ToDto fills it and FromDto reads it back, converting each item through
 * UserCustomParameterDefinition.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// 自定义参数配置Dto
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class UserCustomParamConfigDto
    {
        #region 成员变量

        /// <summary>
        /// 用户自定义参数Dto
        /// </summary>
        private List<UserCustomParameterDto> userCustomParams = new List<UserCustomParameterDto>();

        /// <summary>
        /// 是否和LIS通讯
        /// </summary>
        private bool isComm2Lis = true;

        #endregion 成员变量

        #region 构造方法

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCustomParamConfigDto" /> class.
        /// </summary>
        public UserCustomParamConfigDto()
        {
        }

        #endregion 构造方法

        #region 公开属性

        /// <summary>
        /// 用户自定义参数Dto
        /// </summary>
        /// <returns>用户自定义参数Dto</returns>
        [DataMember]
        public List<UserCustomParameterDto> UserCustomParams
        {
            get
            {
                // Returns the stored list itself, so callers that add to it change this DTO.
                return this.userCustomParams;
            }

            // Stores the given list as is, null included; FromDto treats a null list as empty.
            set
            {
                this.userCustomParams = value;
            }
        }

        /// <summary>
        /// 获取或设置是否和LIS通讯
        /// </summary>
        /// <returns>是否和LIS通讯</returns>
        [DataMember]
        public bool IsComm2Lis
        {
            // The field starts as true when built by the constructor, like UserCustomParamConfig.
            get
            {
                return this.isComm2Lis;
            }

            // FromDto copies this value straight into IsCommunicate2Lis.
            set
            {
                this.isComm2Lis = value;
            }
        }

        #endregion 公开属性
    }
}
