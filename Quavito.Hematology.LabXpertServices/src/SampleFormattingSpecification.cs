using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LabXpertServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="SampleFormattingSpecification", Namespace="http://quavito.labxpert.com/")]
    [DebuggerStepThrough]
    public class SampleFormattingSpecification : IEquatable<SampleFormattingSpecification>, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        private string ParamHighFlagTextField;

        private string ParamLowFlagTextField;

        /// <summary>
        /// 创建一个默认的高低标识（H、L）对象
        /// </summary>
        /// <returns></returns>
        public static SampleFormattingSpecification CreateDefault()
        {
            return new SampleFormattingSpecification
            {
                ParamHighFlagText = "H",
                ParamLowFlagText = "L"
            };
        }

        public static bool operator ==(SampleFormattingSpecification obj1, SampleFormattingSpecification obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleFormattingSpecification obj1, SampleFormattingSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 根据结果的超高超低警报获取对应的标识
        /// </summary>
        /// <param name="alarm">超高超低警报</param>
        /// <returns>高低标识</returns>
        public string GetHighLowAlarmText(HighLowAlaram alarm)
        {
            switch (alarm)
            {
                case HighLowAlaram.High:
                    return this.ParamHighFlagText;
                case HighLowAlaram.Low:
                    return this.ParamLowFlagText;
                case HighLowAlaram.None:
                default:
                    return string.Empty;
            }
        }

        #region IEquatable<SampleFormattingSpecification> 成员

        public bool Equals(SampleFormattingSpecification other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.ParamHighFlagText == other.ParamHighFlagText &&
                this.ParamLowFlagText == other.ParamLowFlagText;
        }

        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as SampleFormattingSpecification);
        }

        public override int GetHashCode()
        {
            return this.ParamHighFlagText == null
                       ? 0
                       : this.ParamHighFlagText.GetHashCode();
        }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string ParamHighFlagText
        {
            get
            {
                return this.ParamHighFlagTextField;
            }
            set
            {
                this.ParamHighFlagTextField = value;
            }
        }

        [DataMember]
        public string ParamLowFlagText
        {
            get
            {
                return this.ParamLowFlagTextField;
            }
            set
            {
                this.ParamLowFlagTextField = value;
            }
        }
    }
}
