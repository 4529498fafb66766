namespace Quavito.Hematology.CommonType
{
    using Quavito.Hematology.Libcommport;

    /// <summary>
    /// 下位机通讯分机配置信息
    /// </summary>
    public class IVDInfo
    {
        /// <summary>
        /// 主机ip地址
        /// </summary>
        private string ipAddress;

        /// <summary>
        ///  分机序列号
        /// </summary>
        private string serialNo;

        /// <summary>
        /// 数据端口号
        /// </summary>
        private int assignedDataPort;

        /// <summary>
        ///  控制命令端口号
        /// </summary>
        private int assignedControlPort;

        /// <summary>
        /// 数据端口号选择模式
        /// </summary>
        private IPDetectNativeMethods.DetectIPType detectIpType;

        /// <summary>
        /// 通讯模式
        /// </summary>
        private IPDetectNativeMethods.DetectIPType singalIvdDetectIpType;

        /// <summary>
        /// gets or sets 主机ip地址
        /// </summary>
        public string IPAdress
        {
            // Until set, the address and serial number are null and both ports are 0.
            get
            {
                return this.ipAddress;
            }

            set
            {
                this.ipAddress = value;
            }
        }

        /// <summary>
        /// gets or sets 分机序列号
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }

            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// gets or sets 数据端口号
        /// </summary>
        public int AssignedDataPort
        {
            get
            {
                return this.assignedDataPort;
            }

            // Neither port is range-checked; any int is stored, including values outside TCP's 0
            // to 65535.
            set
            {
                this.assignedDataPort = value;
            }
        }

        /// <summary>
        /// gets or sets 控制命令端口号
        /// </summary>
        public int AssignedControlPort
        {
            get
            {
                return this.assignedControlPort;
            }

            set
            {
                this.assignedControlPort = value;
            }
        }

        /// <summary>
        /// gets or sets 数据端口号选择模式
        /// </summary>
        public IPDetectNativeMethods.DetectIPType DetectIpType
        {
            // DetectIpType and SingalIvdDetectIpType share the enum type but are set separately;
            // changing one never changes the other.
            get
            {
                return this.detectIpType;
            }

            set
            {
                this.detectIpType = value;
            }
        }

        /// <summary>
        /// gets or sets 通讯模式
        /// </summary>
        public IPDetectNativeMethods.DetectIPType SingalIvdDetectIpType
        {
            get
            {
                return this.singalIvdDetectIpType;
            }

            set
            {
                this.singalIvdDetectIpType = value;
            }
        }
    }
}
