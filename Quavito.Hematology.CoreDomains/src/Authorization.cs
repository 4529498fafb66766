using System;

using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Adds this attribute to an enum field to specify others can protocol generics.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ProtocolCommonFieldAttribute : Attribute
    {
        // To provides for common field to multi-protocol generics.
    }

    /// <summary>
    /// Adds this attribute to an enum field to specify the third party measurement result type of parameter.
    /// </summary>
    public class ProtocolScanningParamsAttribute : Attribute
    {
        private string scanningParamName;

        /// <summary>
        /// Only the default constructor exists, so this is set as a named argument where the
        /// attribute is applied. It stays null if omitted.
        /// </summary>
        public string ScanningParamName
        {
            get { return scanningParamName; }
            set { this.scanningParamName = value; }
        }

        private ThirdPartyScanningResultMeasureType scanningResultMeasureType;

        /// <summary>
        /// If left unset, this is the enum's zero value, so readers cannot tell "not given" apart
        /// from that member.
        /// </summary>
        public ThirdPartyScanningResultMeasureType ScanningResultMeasureType
        {
            get { return scanningResultMeasureType; }
            set { this.scanningResultMeasureType = value; }
        }

    }

    /// <summary>
    /// Adds this attribute to an enum field to specify others can protocol generics.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ProtocolParamAttribute : Attribute
    {
        // 注释：查询参数的属性名可能改变，并且不再兼容，需考虑查询处理机制

        /// <summary>
        /// Indicates the display name of parameter by the protocol of LIS.
        /// </summary>
        private string paramName;

        /// <summary>
        /// This is set as a named argument, as in ParamName = "...", because no constructor takes
        /// it. It stays null if omitted.
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set { this.paramName = value; }
        }

        private string[] protocolVersions;

        /// <summary>
        /// This holds the caller's array itself, not a copy. It is null when the attribute omits
        /// it, so code that matches versions must allow for null.
        /// </summary>
        public string[] ProtocolVersions
        {
            get { return protocolVersions; }
            set { this.protocolVersions = value; }
        }

    }

    /// <summary>
    /// Adds this attribute to an enum field to specify others can protocol generics.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ProtocolParamFlagAttribute : Attribute
    {
        // 注释：参数标记的属性名称可能会因为不同协议而不同，且以后也可能发生改变，需要考虑查询处理机制；参数标记的存储也需要考虑相应措施

        private ParamFlag flag;

        public ParamFlag Flag
        {
            get { return flag; }
            set { this.flag = value; }
        }

        private bool isCustomFlag;

        /// <summary>
        /// Defaults to false when the attribute does not name it.
        /// </summary>
        public bool IsCustomFlag
        {
            get { return isCustomFlag; }
            set { this.isCustomFlag = value; }
        }

        private string[] protocolVersions;

        /// <summary>
        /// Stored by reference and null when omitted, the same as
        /// ProtocolParamAttribute.ProtocolVersions.
        /// </summary>
        public string[] ProtocolVersions
        {
            get { return protocolVersions; }
            set { this.protocolVersions = value; }
        }
    }

    /// <summary>
    /// Adds this attribute to an enum field to specify others can protocol generics.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ProtocolAbnormalAlertAttribute : Attribute
    {
        // 注释：异常结果提示的属性名称可能会因为不同协议而不同，且以后也可能发生改变，需要考虑查询处理机制

        private AbnormalAlert alert;

        public AbnormalAlert Alert
        {
            get { return alert; }
            set { this.alert = value; }
        }

        private string[] protocolVersions;

        /// <summary>
        /// Stored by reference and null when omitted, the same as
        /// ProtocolParamAttribute.ProtocolVersions.
        /// </summary>
        public string[] ProtocolVersions
        {
            get { return protocolVersions; }
            set { this.protocolVersions = value; }
        }

    }

    /// <summary>
    /// Adds this attribute to an enum field to specify others can protocol generics.
    /// </summary>
    public class ProtocolChromaPeakAttribute : Attribute
    {
        // 注释：色谱峰的属性名称可能会因为不同协议而不同，且以后也可能发生改变，需要考虑查询处理机制

        private ChromatoPeakType peakType;

        public ChromatoPeakType PeakType
        {
            get { return peakType; }
            set { this.peakType = value; }
        }

        private ChromaPeakInfoField peakField;

        /// <summary>
        /// If not named, this is the zero value of ChromaPeakInfoField.
        /// </summary>
        public ChromaPeakInfoField PeakField
        {
            get { return peakField; }
            set { this.peakField = value; }
        }

    }
}
