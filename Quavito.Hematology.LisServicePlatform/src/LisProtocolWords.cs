/*
 * Catalogues the LIS protocol identifiers as constant strings and answers questions about them.
 * Each identifier field carries a LisProtocolDescription attribute giving its protocol type,
 * product, revision number and encoder configuration sub-paths, while the three product constants
 * carry none. When the class is first used, CreateProtocolMap reads these attributes through
 * ReflectionHelper and fills protocolMap, keyed by each field's string value. Every query method
 * afterwards only looks up that dictionary. Revisions are numbered per product and protocol type,
 * so they are only compared within one such pair. For an unknown identifier, GetsProtocolType
 * throws, the Boolean checks return false and the sub-path getters return string.Empty.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using System.Reflection;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 表示LIS协议类型的常量定义。修改前请同时修改BC6800LisProtocolFactory类。
    /// </summary>
    public static class LisProtocolWords
    {
        #region 产品版本

        /// <summary>
        /// 表示产品是BC-6800。
        /// </summary>
        public const string ProductBC6800 = "BC-6800";

        /// <summary>
        /// 表示产品是BC-6000。
        /// </summary>
        public const string ProductBC6000 = "BC-6000";

        /// <summary>
        /// 表示产品是vetXpert。
        /// </summary>
        public const string Product_vetXpert = "vetXpert";

        #endregion

        #region HL7

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V1.05.xxx.xxxx~V1.06.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV1.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 1, SubPath = "LisEncoder\\BC6800EncodeSysV1.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV1_Crp.xml")]
        public const string BC6800HL7V1 = "BC6800HL7V1";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V1.07.xxx.xxxx-V1.08.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV2.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 2, SubPath = "LisEncoder\\BC6800EncodeSysV2.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV2_Crp.xml")]
        public const string BC6800HL7V2 = "BC6800HL7V2";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V2.01.xxx.xxxx-V2.02.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV2.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 3, SubPath = "LisEncoder\\BC6800EncodeSysV2.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV2_Crp.xml")]
        public const string BC6800HL7V3 = "BC6800HL7V3";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V3.x.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV4.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 4, SubPath = "LisEncoder\\BC6800EncodeSysV4.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV4_Crp.xml")]
        public const string BC6800HL7V4 = "BC6800HL7V4";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V5.x.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV5.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 5, SubPath = "LisEncoder\\BC6800EncodeSysV5.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV5_Crp.xml")]
        public const string BC6800HL7V5 = "BC6800HL7V5";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V6.0.xxx.xxxx - V6.5.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV6.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 6, SubPath = "LisEncoder\\BC6800EncodeSysV6.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV6_Crp.xml")]
        public const string BC6800HL7V6 = "BC6800HL7V6";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V8.0.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV8.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6800, Revision = 8, SubPath = "LisEncoder\\BC6800EncodeSysV8.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV8_Crp.xml")]
        public const string BC6800HL7V8 = "BC6800HL7V8";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用BC-6000(V1.05.xxx.xxxx~)固件通过HL7协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\BC6000EncodeSysV1.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.ProductBC6000, Revision = 1, SubPath = "LisEncoder\\BC6000EncodeSysV1.xml")]
        public const string BC6000HL7V1 = "BC6000HL7V1";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vet-Xpert(V4.10.xxx.xxxx~V4.11.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\vetXpertEncodeSysV1.xml 
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = Product_vetXpert, Revision = 1, SubPath = "LisEncoder\\vetXpertEncodeSysV1.xml")]
        public const string LabXpertHL7V1 = "vetXpertHL7V1";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.12.xxx.xxxx及以上)固件通过HL7协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\vetXpertEncodeSysV2.xml 
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = Product_vetXpert, Revision = 2, SubPath = "LisEncoder\\vetXpertEncodeSysV2.xml")]
        public const string LabXpertHL7V2 = "vetXpertHL7V2";

        #endregion
        #region ASTM

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V1.05.xxx.xxxx~V1.06.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV1.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 1, SubPath = "LisEncoder\\BC6800EncodeSysV1.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV1_Crp.xml")]
        public const string BC6800AstmV1 = "BC6800AstmV1";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V1.07.xxx.xxxx-V1.08.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV2.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 2, SubPath = "LisEncoder\\BC6800EncodeSysV2.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV2_Crp.xml")]
        public const string BC6800AstmV2 = "BC6800AstmV2";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V2.01.xxx.xxxx-V2.02.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV2.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 3, SubPath = "LisEncoder\\BC6800EncodeSysV2.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV2_Crp.xml")]
        public const string BC6800AstmV3 = "BC6800AstmV3";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V3.xx.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV4.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 4, SubPath = "LisEncoder\\BC6800EncodeSysV4.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV4_Crp.xml")]
        public const string BC6800AstmV4 = "BC6800AstmV4";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V5.x.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV5.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 5, SubPath = "LisEncoder\\BC6800EncodeSysV5.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV5_Crp.xml")]
        public const string BC6800AstmV5 = "BC6800AstmV5";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V6.0.xxx.xxxx-V6.5.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV6.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 6, SubPath = "LisEncoder\\BC6800EncodeSysV6.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV6_Crp.xml")]
        public const string BC6800AstmV6 = "BC6800AstmV6";

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用BC-6800(V8.0.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt; LisEncoder\\BC6800EncodeSysV8.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6800, Revision = 8, SubPath = "LisEncoder\\BC6800EncodeSysV8.xml", SubPathWithCrp = "LisEncoder\\BC6800EncodeSysV8_Crp.xml")]
        public const string BC6800AstmV8 = "BC6800AstmV8";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用BC-6000(V1.05.x.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\BC6000EncodeSysV1.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.ProductBC6000, Revision = 1, SubPath = "LisEncoder\\BC6000EncodeSysV1.xml")]
        public const string BC6000AstmV1 = "BC6000AstmV1";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V3.10.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV1.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 1, SubPath = "LisEncoder\\LabXpertEncodeSysV1.xml")]
        public const string LabXpertAstmV1 = "LabXpertAstmV1";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V3.11.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV2.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 2, SubPath = "LisEncoder\\LabXpertEncodeSysV2.xml")]
        public const string LabXpertAstmV2 = "LabXpertAstmV2";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V3.12.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV3.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 3, SubPath = "LisEncoder\\LabXpertEncodeSysV3.xml")]
        public const string LabXpertAstmV3 = "LabXpertAstmV3";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.10.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV4.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 4, SubPath = "LisEncoder\\LabXpertEncodeSysV4.xml")]
        public const string LabXpertAstmV4 = "LabXpertAstmV4";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.11.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV5.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 5, SubPath = "LisEncoder\\LabXpertEncodeSysV5.xml")]
        public const string LabXpertAstmV5 = "LabXpertAstmV5";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.12.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV6.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 6, SubPath = "LisEncoder\\LabXpertEncodeSysV6.xml")]
        public const string LabXpertAstmV6 = "LabXpertAstmV6";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.13.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV7.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 7, SubPath = "LisEncoder\\LabXpertEncodeSysV7.xml")]
        public const string LabXpertAstmV7 = "LabXpertAstmV7";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V2.00.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV8.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 8, SubPath = "LisEncoder\\LabXpertEncodeSysV8.xml")]
        public const string LabXpertAstmV8 = "LabXpertAstmV8";
        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V2.00.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV9.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 9, SubPath = "LisEncoder\\LabXpertEncodeSysV9.xml")]
        public const string LabXpertAstmV9 = "LabXpertAstmV9";

        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.16.xxx.xxxx)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV10.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 10, SubPath = "LisEncoder\\LabXpertEncodeSysV10.xml")]
        public const string LabXpertAstmV10 = "LabXpertAstmV10";
        /// <summary>
        ///表示在LIS系统中的血球分析仪，使用vetXpert(V4.16.30~)固件通过ASTM协议传输血样结果数据。
        ///配置目录为：ENCODE --&gt; LisEncoder\\LabXpertEncodeSysV11.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Astm, Product = LisProtocolWords.Product_vetXpert, Revision = 11, SubPath = "LisEncoder\\LabXpertEncodeSysV11.xml")]
        public const string LabXpertAstmV11 = "LabXpertAstmV11";
        #endregion

        #region Brief

        /// <summary>
        /// 表示使用sBase32编码的Brief。
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Brief, Product = LisProtocolWords.Product_vetXpert, Revision = 1, SubPath = "")]
        public const string LabXpertBriefV1 = "LabXpertBriefV1";

        /// <summary>
        /// 表示使用sBase32编码+NPU的Brief。
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Brief, Product = LisProtocolWords.Product_vetXpert, Revision = 2, SubPath = "")]
        public const string LabXpertBriefV2 = "LabXpertBriefV2";

        /// <summary>
        /// 表示使用sBase32编码的Brief，但完整的数据包括：Garbage, LH Data, RH Data。流水线专用
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Brief, Product = LisProtocolWords.Product_vetXpert, Revision = 3, SubPath = "")]
        public const string LabXpertBriefV3 = "LabXpertBriefV3";

        /// <summary>
        /// 表示使用sBase32编码+NPU的Brief，但完整的数据包括：Garbage, LH Data, RH Data。流水线专用
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Brief, Product = LisProtocolWords.Product_vetXpert, Revision = 4, SubPath = "")]
        public const string LabXpertBriefV4 = "LabXpertBriefV4";

        /// <summary>
        /// 表示使用sBase32编码的Brief，但完整的数据包括：Garbage, +SCAT，LH Data, RH Data。
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.Brief, Product = LisProtocolWords.Product_vetXpert, Revision = 5, SubPath = "")]
        public const string LabXpertBriefV5 = "LabXpertBriefV5";

        #endregion

        #region Other

        /// <summary>
        /// 表示在LIS系统中的血球分析仪，使用vetXpert(V3.12.xxx.xxxx)固件通过HL7协议传输血样结果数据。
        /// 配置目录为：ENCODE --&gt;LisEncoder\\LabXpertHemaEncodeSys.xml
        /// </summary>
        [LisProtocolDescription(Type = LisProtocol.HL7, Product = LisProtocolWords.Product_vetXpert, Revision = 1, SubPath = "LisEncoder\\LabXpertHemaEncodeSysV1.xml")]
        public const string LabXpertHemaV1 = "LabXpertHemaV1";

        #endregion

        /// <summary>
        /// 获取指定LIS协议版本对应的协议类型。
        /// </summary>
        /// <param name="protocolVersion">LIS协议。协议为<see cref="LisProtocolWords"/>的字段。</param>
        public static LisProtocol GetsProtocolType(string protocolVersion)
        {
            // Lookup is by the constant's value, not its field name, so LabXpertHL7V1 must be
            // passed as "vetXpertHL7V1". A null argument makes ContainsKey throw
            // ArgumentNullException before this custom check is reached.
            if (!protocolMap.ContainsKey(protocolVersion)) throw new ArgumentException("Invalid protocol version.");
            // Returns the Type from the attribute; for example "BC6800AstmV4" gives
            // LisProtocol.Astm and "LabXpertBriefV3" gives LisProtocol.Brief.
            return protocolMap[protocolVersion].Type;
        }

        /// <summary>
        /// 比较两个LIS协议版本的大小。<paramref name="version"/>的修订号大于或等于<paramref name="comparingVersion"/>时返回true。
        /// 任一版本无法识别，或产品、协议类型不同时返回false。
        /// </summary>
        /// <param name="version">当前协议类型值。</param>
        /// <param name="comparingVersion">待比较的协议类型值。</param>
        public static bool IsVersionAbove(string version, string comparingVersion)
        {
            // Each side is resolved on its own to its attribute, or to null when the identifier is
            // not in the map; a null identifier still throws from ContainsKey.
            var versionInfo = protocolMap.ContainsKey(version) ? protocolMap[version] : null;
            // The comparing side resolves the same way, so swapping the arguments changes only the
            // final revision comparison.
            var comparingVersionInfo = protocolMap.ContainsKey(comparingVersion) ? protocolMap[comparingVersion] : null;
            // An unrecognised identifier on either side yields false rather than an exception,
            // unlike GetsProtocolType.
            if (versionInfo == null || comparingVersionInfo == null) return (false);
            // 不同产品直接返回false;
            if (versionInfo.Product != comparingVersionInfo.Product) return false;
            // 不同协议直接返回false;
            if (versionInfo.Type != comparingVersionInfo.Type) return false;
            // Once product and type match, only the Revision numbers decide, so gaps in the
            // numbering do not matter. Example: "BC6800HL7V8" against "BC6800HL7V6" compares 8 >=
            // 6 and returns true; reversed, it compares 6 >= 8 and returns false. Equal revisions
            // return true, so a version is always above itself, and LabXpertHemaV1 and
            // LabXpertHL7V1, both vetXpert HL7 revision 1, are each above the other. "BC6800HL7V4"
            // against "BC6800AstmV2" returns false at the type check despite 4 >= 2.
            return versionInfo.Revision >= comparingVersionInfo.Revision;
        }

        /// <summary>
        /// 返回指定协议版本，是否是vetXpert版本（vetXpert,LabXpert）。
        /// </summary>
        public static bool IsLabXpertVersion(string version)
        {
            // Resolves the identifier to its attribute; an unknown identifier gives null and so
            // false, while a null identifier throws from ContainsKey.
            var versionInfo = protocolMap.ContainsKey(version) ? protocolMap[version] : null;
            if (versionInfo == null) return (false);
            // Decided by the Product value alone, so every vetXpert entry counts, whether HL7,
            // ASTM, Brief or Hema, including those whose field names start with LabXpert.
            return versionInfo.Product == Product_vetXpert;
        }

        /// <summary>
        /// Same lookup as IsLabXpertVersion, but true only for entries whose Product is
        /// ProductBC6000, which are BC6000HL7V1 and BC6000AstmV1.
        /// </summary>
        public static bool IsBC6000Version(string version)
        {
            var versionInfo = protocolMap.ContainsKey(version) ? protocolMap[version] : null;
            if (versionInfo == null) return (false);
            return versionInfo.Product == ProductBC6000;
        }
       
        /// <summary>
        /// Lists every identifier that CreateProtocolMap registered, as the string values used as
        /// keys, not the field names.
        /// </summary>
        public static IEnumerable<string> GetsAllProtocolVersions()
        {
            // Hands out the dictionary's own key collection rather than a copy; its order follows
            // Dictionary enumeration and is not guaranteed to match declaration order.
            return protocolMap.Keys;
        }

        /// <summary>
        /// Gives the SubPath from the identifier's attribute. Several identifiers share one file:
        /// BC6800HL7V2 and BC6800HL7V3, and both of their ASTM counterparts, point to
        /// BC6800EncodeSysV2.xml. HL7 and ASTM entries of the same BC6800 revision also share a
        /// file.
        /// </summary>
        internal static string GetsProtocolSubPath(string protocolVersion)
        {
            // An unknown identifier returns string.Empty instead of throwing, while a null
            // identifier still throws from ContainsKey.
            if (!protocolMap.ContainsKey(protocolVersion)) return string.Empty;
            return protocolMap[protocolVersion].SubPath;
        }

        /// <summary>
        /// Gives the SubPathWithCrp alternative. Only the BC6800 entries set it; for the others the
        /// result is whatever the attribute holds when that property is not assigned.
        /// </summary>
        internal static string GetsProtocolSubPathWithCrp(string protocolVersion)
        {
            // Same handling of unknown and null identifiers as GetsProtocolSubPath.
            if (!protocolMap.ContainsKey(protocolVersion)) return string.Empty;
            return protocolMap[protocolVersion].SubPathWithCrp;
        }
        #region 私有部分

        /// <summary>
        /// Built once by the static field initializer when the class is first used and never
        /// written afterwards, so concurrent lookups need no locking.
        /// </summary>
        private static Dictionary<string, LisProtocolDescriptionAttribute> protocolMap = CreateProtocolMap();

        /// <summary>
        /// Any exception thrown here, such as one from a duplicate key, surfaces as a
        /// TypeInitializationException on first use and leaves the class unusable for the rest of
        /// the process.
        /// </summary>
        private static Dictionary<string, LisProtocolDescriptionAttribute> CreateProtocolMap()
        {
            // Uses the default string comparer, so identifiers match case-sensitively and
            // "bc6800hl7v1" is unknown.
            Dictionary<string, LisProtocolDescriptionAttribute> map = new Dictionary<string, LisProtocolDescriptionAttribute>();
            // Reads the static fields of this class together with their LisProtocolDescription
            // attributes through ReflectionHelper; the map holds exactly the pairs returned here,
            // in no further filtered form.
            List<KeyValuePair<FieldInfo, LisProtocolDescriptionAttribute>> items = ReflectionHelper.ReadStaticFieldAttributes<LisProtocolDescriptionAttribute>(typeof(LisProtocolWords));
            // One entry per returned pair, so any attributed field of this class must be a string
            // constant, or the cast below throws InvalidCastException.
            foreach (KeyValuePair<FieldInfo, LisProtocolDescriptionAttribute> item in items)
            {
                // Reads the constant's value with a null target, which works because constants are
                // static. The value, not the field name, becomes the key, so LabXpertHL7V1 is
                // stored under "vetXpertHL7V1".
                string key = (string)item.Key.GetValue(null);
                // Add throws on a repeated key, so each new identifier needs a string value
                // distinct from all others, even where two fields share a revision or a file path.
                map.Add(key, item.Value);
            }
            return map;
        }
        #endregion
    }
}
