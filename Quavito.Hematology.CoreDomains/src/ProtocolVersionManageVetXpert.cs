/*
 * Maps protocol version strings to the NewDataTransInterface communication libraries in the
 * startup folder, taking versions from DataTransVersion.ini. The table is filled once, from the
 * base constructor, when the shared instance is built. CreateDataCenterHandle then picks a library
 * by version, and GetMaxSurpportVersion reports the highest version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    public class ProtocolVersionManageVetXpert:ProtocolVersionManageBase
    {
        static ProtocolVersionManageVetXpert instance = new ProtocolVersionManageVetXpert();
        public static ProtocolVersionManageVetXpert Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Derived field initializers run before the base constructor, so this path is already set
        /// when LoadProtocolVersion runs.
        /// </summary>
        private string iniPath = Application.StartupPath+"\\DataTransVersion.ini";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProtocolVersionManageVetXpert()
        {
        }

        /// <summary>
        /// 从配置文件中获取信息
        /// </summary>
        /// <param name="section">配置文件内容标题</param>
        /// <param name="filePath">文件物理路径</param>
        private string IniRead(string section, string key, string filePath,string def ="")
        {
            // Values longer than the 255-character buffer come back cut short. A missing section
            // or key yields def.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, temp, 255, filePath);
            return temp.ToString();
        }

        [DllImport( "Kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);  

        /// <summary>
        /// 创建数据交互库
        /// </summary>
        /// <param name="version">数据交互库版本</param>
        /// <returns>数据交互库</returns>
        public DataCenterHandle CreateDataCenterHandle(int version)
        {
            DataCenterHandle dataCenter = null;
            // Every version gets a NewDataCenterHandle; only its DllName depends on the version.
            switch (version)
            {
                case 1:
                    dataCenter = new NewDataCenterHandle();
                    break;
                default:
                    dataCenter = new NewDataCenterHandle();
                    break;
            }
            string name = string.Empty;
            foreach (KeyValuePair<string, string> pair in DicProtocolVersion)
            {
                string[] spit = pair.Key.Split('.');
                // Only the text before the first dot is compared, and the first match wins. Key
                // "2.1" matches version 2, and an empty key matches version 0. Because unparsable
                // text converts to 1, an empty or non-numeric key also matches version 1. With no
                // match, DllName stays empty.
                if ((pair.Key.Length == 0 && version == 0) || GetVersionIntSafe(spit[0]) == version)
                {
                    name = pair.Value;
                    break;
                }
            }

            dataCenter.DllName = name;
            TraceLogger.RecordInfo("CommLib name: {0}", dataCenter.DllName);
            return dataCenter;
        }

        /// <summary>
        /// 加载通讯库对应的协议
        /// </summary>
        public override void LoadProtocolVersion()
        {
            string pathStr = Application.StartupPath;

            string[] nameList = Directory.GetFiles(pathStr, "NewDataTransInterfaceV*.dll");
            foreach (string name in nameList)
            {
                // The version runs from just after the last V up to the next dot. For
                // NewDataTransInterfaceV3.dll it is "3", so section VersionInfo3 is read.
                int beginIndex = name.LastIndexOf('V') + 1;
                string versionNum = name.Substring(beginIndex, name.IndexOf('.', beginIndex + 1) - beginIndex);

                string section = "VersionInfo" + versionNum;
                string strValue = IniRead(section, "version", iniPath);
                // With no version entry in that section, the file's own number becomes the key.
                if(strValue == string.Empty)
                {
                    strValue = versionNum;
                }
                TraceLogger.RecordInfo("Load commLib version:{0}, name:{1}, iniPath:{2}",strValue, name, iniPath);
                // Add throws if two libraries end up with the same version string.
                DicProtocolVersion.Add(strValue, name);
            }

            {
                // The unversioned library uses section VersionInfo. Without an entry its key is
                // the empty string, which CreateDataCenterHandle matches to version 0.
                string strValue = IniRead("VersionInfo", "version", iniPath);
                TraceLogger.RecordInfo("Load commLib version:{0}, name:NewDataTransInterface.dll", strValue);
                DicProtocolVersion.Add(strValue, "NewDataTransInterface.dll");
            }
        }

        /// <summary>
        /// 获取最大可支持的协议版本
        /// </summary>
        public int GetMaxSurpportVersion()
        {
            int maxVerion = 1;
            if (DicProtocolVersion.Count > 0)
            {
                // Keys compare as text, not numbers: of "2" and "10" the maximum is "2".
                string strVersion = DicProtocolVersion.Keys.Max();
                string[] spit = strVersion.Split('.');

                // An empty largest key leaves the result at 1.
                if (spit[0].Length > 0)
                {
                    maxVerion = GetVersionIntSafe(spit[0]);
                }
            }
            return maxVerion;
        }

        /// <summary>
        /// 字符串转数字 - 异常保护
        /// </summary>
        /// <param name="strVersion">版本号字符串</param>
        /// <returns>转化后数值，失败返回默认值1</returns>
        public static int GetVersionIntSafe(string strVersion)
        {
            // A failed conversion of empty, non-numeric or out-of-range text is logged and gives
            // 1.
            int verion = 1;
            try
            {
                verion = Convert.ToInt32(strVersion);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
            return verion;
        }
    }
}
