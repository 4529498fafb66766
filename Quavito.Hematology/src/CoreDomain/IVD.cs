/*
 * Holds the state of one analyzer as plain properties: an identifier fixed when the object is
 * built, an IP address, a serial number, two assigned port numbers and an IP type value. Strings
 * start empty and numbers start at 0 until they are set. No setter checks its input.
 */
using Quavito.Hematology.CommonDomain;
using Quavito.Hematology.CommonType;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repository;

namespace Quavito.Hematology.CoreDomain
{
    /// <summary>
    /// IVD
    /// </summary>
    class IVD : IIVD
    {
        /// <summary>
        /// 分配的数据端口
        /// </summary>
        private int assignedDataPort = 0;

        /// <summary>
        /// 分配的控制端口
        /// </summary>
        private int assignedControlPort = 0;

        /// <summary>
        /// 使用的IP类型
        /// </summary>
        private int detectIpType = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">唯一标志</param>
        public IVD(string id)
        {
            // The constructor is the only place identify is assigned, and the value is stored as
            // given, null included.
            identify = id;
        }

        #region IIVD 成员

        /// <summary>
        /// 唯一标志(动态，如果没有IP则使用串码)
        /// </summary>
        private string identify = string.Empty;

        /// <summary>
        /// 唯一标志(动态，如果没有IP则使用串码)
        /// </summary>
        public string Identify
        {
            // Assigning Identify does nothing, so it keeps returning the constructor's id even
            // when IPAdress or SerialNo change later.
            get { return identify; }
            //对象稳定性设计变更，将IVD的写权限给CoreDomain仓储层管理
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
            // The address string is stored as given, with no format check.
            set { ipAdress = value; }
        }
        /// <summary>
        /// 设备串码(动态，主键，识别血球设备的唯一标识)
        /// </summary>
        private string serialNo = string.Empty;

        /// <summary>
        /// 设备串码(动态，主键，识别血球设备的唯一标识)
        /// </summary>
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                // Overwrites the serial number with no check for empty or duplicate values.
                serialNo = value;
            }
        }

        /// <summary>
        /// 分配的数据端口
        /// </summary>
        public int AssignedDataPort
        {
            // Returns 0 until a port has been assigned.
            get
            {
                return assignedDataPort;
            }
            set
            {
                assignedDataPort = value;
            }
        }
        /// <summary>
        /// 分配的控制端口
        /// </summary>
        public int AssignedControlPort
        {
            get
            {
                return assignedControlPort;
            }
            set
            {
                assignedControlPort = value;
            }
        }

        /// <summary>
        /// 使用的IP类型
        /// </summary>
        public int DetectIpType
        {
            get
            {
                return detectIpType;
            }
            set
            {
                // Kept as a raw integer with no range check.
                detectIpType = value;
            }
        }

        #endregion
    }
}
