/*
 * Supplies protocol metadata read from attributes on enum fields. LisProtoocolAttribute records a
 * flow control type for a LisProtocol member. LisProtocolHelper reads these attributes into a
 * static dictionary once, at type initialization, so JudgeFlowControlType is a dictionary lookup.
 * LisProtocolDescriptionAttribute carries a protocol type, product, revision and two sub-paths,
 * one with Crp and one without, for the field it marks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quavito.Hematology.LisServicePlatform
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class LisProtoocolAttribute : Attribute
    {
        private LisFlowControlType flowControlType;

        internal LisProtoocolAttribute(LisFlowControlType srcFlowControlRequested)
        {
            this.flowControlType = srcFlowControlRequested;
        }

        public LisFlowControlType FlowControlType
        {
            get
            {
                return this.flowControlType;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "LisProtoocolAttribute(flowControlType={0})",
                flowControlType);
        }
    }

    /// <summary>
    /// LIS通讯协议枚举扩展方法
    /// </summary>
    public static class LisProtocolHelper
    {
        private static Dictionary<LisProtocol, LisProtoocolAttribute> attributes
            = Quavito.Hematology.Utility.ReflectionHelper.ReadStaticAttributes<LisProtocol, LisProtoocolAttribute>(typeof(LisProtocol));

        public static LisFlowControlType JudgeFlowControlType(this LisProtocol protocol)
        {
            // A protocol without the attribute maps to UnCertainFlowControl instead of throwing
            // KeyNotFoundException.
            if (!attributes.ContainsKey(protocol))
            {
                // 该值为枚举LisProtocol未特性LisProtoocolAttribute标记的成员值，实际上不会返回。
                return LisFlowControlType.UnCertainFlowControl;
            }

            return attributes[protocol].FlowControlType;
        }
    }

    /// <summary>
    /// AllowMultiple lets a single field carry several description attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    internal class LisProtocolDescriptionAttribute : Attribute
    {
        private LisProtocol type;
        private int revision;
        private string product = string.Empty;

        public LisProtocol Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        public string Product
        {
            get
            {
                return this.product;
            }

            set
            {
                this.product = value;
            }
        }

        public int Revision
        {
            get
            {
                return this.revision;
            }

            set
            {
                this.revision = value;
            }
        }

        /// <summary>
        /// Both sub-paths default to empty rather than null, so a description that omits one
        /// reports an empty string.
        /// </summary>
        private string subpath = string.Empty;
        public string SubPath
        {
            get
            {
                return this.subpath;
            }

            set
            {
                this.subpath = value;
            }
        }

        private string subpathWithCrp = string.Empty;
        public string SubPathWithCrp
        {
            get
            {
                return this.subpathWithCrp;
            }

            set
            {
                this.subpathWithCrp = value;
            }
        }
    }
}
