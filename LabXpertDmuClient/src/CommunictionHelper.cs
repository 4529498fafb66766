/*
 * Checks user-entered network settings and reports which server TCP ports are taken. The IP check
 * rejects empty text, text that does not parse as an address, and the all-zero address. The port
 * check returns the port number if it is valid, or int.MinValue if not. The occupied-port list
 * comes from the analyzer manager service, and a null result becomes an empty list. The helpers
 * are static and share no state.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.LabXpertServices;
using System.Net;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 实用的通讯帮助函数类
    /// </summary>
    public class CommunictionHelper
    {
        /// <summary>
        /// 验证IP格式和内容是否合法
        /// </summary>
        /// <param name="ip">ip地址</param>
        /// <returns>验证合法</returns>
        public static bool ValidateIpAddress(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }

            IPAddress address = null;
            bool isTrue = IPAddress.TryParse(ip, out address);
            if (isTrue && address != null && "0.0.0.0" != address.ToString())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 验证端口格式和内容是否合法
        /// </summary>
        /// <param name="port">端口号</param>
        /// <returns>小于等于0或大于最大端口号则为不合法，返回int.MinValue</returns>
        public static int ValidateNetPort(string port)
        {
            int intPortNum = int.MinValue;
            // On a parse failure int.MinValue would also fail the range check below, because it is
            // <= 0; for example "abc" and "70000" both return int.MinValue, and "8080" returns
            // 8080.
            if (false == int.TryParse(port, out intPortNum))
            {
                intPortNum = int.MinValue;
            }

            if (intPortNum > 65535 || intPortNum <= 0)//最大端口号（1-65535）
            {
                intPortNum = int.MinValue;
            }

            return intPortNum;
        }

        /// <summary>
        /// 获取服务器被占用的端口，相关联的软件所有都被列入占用。应用于UI界面服务端通信参数配置界面端口号的占用检测的
        /// </summary>
        /// <returns>被占用的端口列表</returns>
        public static List<int> GetServerOccupiedTCPPort()
        {
            int[] portList = ClientServiceOP.Instance.AnalyzerManagerService.GetServerOccupiedTCPPort();
            // Callers always get a list they can iterate or search, even when the service returns
            // null.
            return (portList == null) ? new List<int>() : portList.ToList();
        }
    }
}
