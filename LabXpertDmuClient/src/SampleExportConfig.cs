/*
 * Holds two export switches, both true for a new object, and converts them to and from the config
 * store under the names in fieldmap. Equality compares both flags. The == and != operators go
 * through ObjectHelper.Equals, and GetHashCode uses only the first flag. When loading, the
 * fallback passed to CfgConverter.To is false, not the true a new object starts with.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 样本导出时的配置信息
    /// </summary>
    public class SampleExportConfig : BaseConfigData, IEquatable<SampleExportConfig>
    {
        private const string ConfigTemplateName = "SampleExportConfig";
        private bool isExportPatientInfo = true;
        private bool isExportRepeatTest = true;

        private static readonly string[] fieldmap =
            {
                "IsExportPatientInfo", "IsExportRepeatTest"
            };
        public SampleExportConfig() : base(ConfigTemplateName)
        {
        }

        /// <summary>
        /// 是否导出病人基本信息
        /// </summary>
        public bool IsExportPatientInfo { get { return isExportPatientInfo; } set { isExportPatientInfo = value; } }
        /// <summary>
        /// 是否导出复检备注信息
        /// </summary>
        public bool IsExportRepeatTest { get { return isExportRepeatTest; } set { isExportRepeatTest = value; } }

        public static bool operator ==(SampleExportConfig obj1, SampleExportConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleExportConfig obj1, SampleExportConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            // Each boolean is stored as text through CfgConverter.ToString, under the fieldmap
            // name that ToConfigObject reads back.
            var configStoreDictionary = new ConfigStoreDictionary
                {
                    {fieldmap[0], new ConfigNode(CfgConverter.ToString(isExportPatientInfo))},
                    {fieldmap[1], new ConfigNode(CfgConverter.ToString(isExportRepeatTest))}
                };

            return configStoreDictionary;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            isExportPatientInfo = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, (false));
            isExportRepeatTest = CfgConverter.To(storeObject[fieldmap[1]].ValueNode, (false));

            return true;
        }

        #region IEquatable<ExportConfig> 成员

        public bool Equals(SampleExportConfig other)
        {
            // A null other gives false. ReferenceEquals is used so that the null check does not
            // call back into the overloaded == operator.
            return (!object.ReferenceEquals(other, null)
                    && (isExportPatientInfo == other.isExportPatientInfo)
                    && (isExportRepeatTest == other.isExportRepeatTest));

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleExportConfig);
        }

        public override int GetHashCode()
        {
            // Hashing only isExportPatientInfo stays consistent with Equals, because equal objects
            // must share that flag. Configs that differ only in isExportRepeatTest get the same
            // hash.
            return isExportPatientInfo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SampleExportConfig(isExportPatientInfo={0}, isExportRepeatTest={1})", isExportPatientInfo, isExportRepeatTest);
        }

        #endregion
    }
}
