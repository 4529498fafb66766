/*
 * Holds a lab system's identifier, fixed when the object is built, and its IP address, which
 * starts empty and can be set freely.
 */
using Quavito.Hematology.CommonDomain;
using Quavito.Hematology.CommonType;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repository;

namespace Quavito.Hematology.CoreDomain
{
    /// <summary>
    /// LabXpert
    /// </summary>
    class LabXpert : ILabXpert
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">唯一标志</param>
        public LabXpert(string id)
        {
            // The id is stored as given, null included.
            identify = id;
        }

        #region ILabXpert 成员

        /// <summary>
        /// 唯一标志(动态，如果没有IP则使用串码)
        /// </summary>
        private string identify = string.Empty;

        /// <summary>
        /// 唯一标志(动态，如果没有IP则使用串码)
        /// </summary>
        public string Identify
        {
            // The setter ignores its value, so Identify always returns the id given to the
            // constructor.
            get { return identify; }
            //对象稳定性设计变更，将写权限给CoreDomain仓储层管理
            set { }
        }

        /// <summary>
        /// IP地址(动态)
        /// </summary>
        private string ipAdress = string.Empty;

        /// <summary>
        /// IP地址(动态)
        /// </summary>
        public string IPAdress
        {
            get { return ipAdress; }
            // The address string is stored with no format check.
            set { ipAdress = value; }
        }
        #endregion
    }
}
