using System.Net.NetworkInformation;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// NetworkHelper
    /// </summary>
    public class NetworkHelper
    {
        /// <summary>
        /// 判断ip是否为本地环路测试地址(回送地址)
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsLocalAddress(string ip)
        {
            // An empty string returns false. Null also ends up false, because string.Compare ranks
            // null below any string.
            if (string.Empty == ip)
            {
                return false;
            }
            else
            {
                if (string.Compare(ip, "127.0.0.1") == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
