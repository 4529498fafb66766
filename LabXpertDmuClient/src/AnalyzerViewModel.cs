using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Editable copy of an analyzer shown on the analyzer setup screen. Two models are equal when
    /// their data serialize to the same text, which is how the screen tells whether the setup
    /// changed.
    /// </summary>
    [DataContract]
    public class AnalyzerViewModel
    {
        public AnalyzerViewModel()
        {
            IVDs = new List<IVDInfo>();
        }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public List<IVDInfo> IVDs { get; set; }

        [DataMember]
        public AnalyzerChannelType Channel { get; set; }

        [DataMember]
        public ControlDeviceInfo ControlDevice { get; set; }

        /// <summary>
        /// Mini flow line: the control device is a Cal3000 or Cal3000Plus.
        /// </summary>
        public bool IsSmallLine
        {
            get
            {
                return ControlDevice != null && (ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000
                    || ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000Plus);
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as AnalyzerViewModel;
            return other != null && CompareHelper.GetJsonStr(this) == CompareHelper.GetJsonStr(other);
        }

        public override int GetHashCode()
        {
            return CompareHelper.GetJsonStr(this).GetHashCode();
        }
    }
}
