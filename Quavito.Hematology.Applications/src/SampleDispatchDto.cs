/*
 * Carries the result of a reexam comparison across a WCF data contract. It holds a flag for
 * whether to show tips, the tip text, whether results may be modified, whether reexam is
 * supported, and the sample identifier. Each of these is exposed as a read/write DataMember
 * property.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Reexam比较后的数据传输类
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class SampleDispatchDto
    {
        /// <summary>
        /// These fields are serialized only through the DataMember properties below.
        /// </summary>
        bool showTips;
        bool modifyRes;
        bool supportReexam;

        string showStr = string.Empty;
        string sampleIdentifier = string.Empty;


        /// <summary>
        /// Values are stored as given, so a null string is kept as null.
        /// </summary>
        public SampleDispatchDto(bool srcShowTips, string srcShowStr, bool srcModifyRes, bool srcSupportReexam, string srcSampleIdentifier)
        {
            showTips = srcShowTips;
            showStr = srcShowStr;
            modifyRes = srcModifyRes;
            supportReexam = srcSupportReexam;
            sampleIdentifier = srcSampleIdentifier;
        }

        /// <summary>
        /// DataContractSerializer does not run constructors when it deserializes. These defaults
        /// apply only to instances built in code, and members missing from a message are left at
        /// null or false.
        /// </summary>
        public SampleDispatchDto()
        {
            showTips = false;
            showStr = string.Empty;
            modifyRes = false;
            supportReexam = false;
            sampleIdentifier = string.Empty;
        }

        [DataMember]
        public bool ModifyRes
        {
            get { return modifyRes; }
            set { modifyRes = value; }
        }

        [DataMember]
        public bool ShowTips
        {
            get { return showTips; }
            set { showTips = value; }
        }

        [DataMember]
        public string ShowStr
        {
            get { return showStr; }
            set { showStr = value; }
        }

        [DataMember]
        public bool SupportReexam
        {
            get { return supportReexam; }
            set { supportReexam = value; }
        }

        [DataMember]
        public string SampleIdentifier
        {
            get { return sampleIdentifier; }
            set { sampleIdentifier = value; }
        }
    }
}
