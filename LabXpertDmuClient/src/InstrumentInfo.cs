#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace LabXpertDmuClient
{
    /// <summary>
    /// Identifies one analyzer together with one of its QC channels. Equality compares name, serial
    /// number, QC channel and instrument type, so one device seen on two channels counts as two
    /// distinct entries.
    /// </summary>
    internal class InstrumentInfo : IEquatable<InstrumentInfo>
    {
        private string name;
        private string serialNo;
        private Quavito.Hematology.LabXpertServices.InstrumentQCChannelType instrumentQCChannelType;

        /// <summary>
        /// Add InstrumentType for Instrument
        /// </summary>
        private Quavito.Hematology.CommonTypes.InstrumentType instrumentType;
        /// <summary>
        /// Stores the four values as given, with no checks. A null or empty name is accepted, and
        /// ToString then falls back to the serial number.
        /// </summary>
        public InstrumentInfo(string srcName, string srcSerialNo, Quavito.Hematology.LabXpertServices.InstrumentQCChannelType srcInstrumentQCChannelType, Quavito.Hematology.CommonTypes.InstrumentType srcInstrumentType)
        {
            this.name = srcName;
            this.serialNo = srcSerialNo;
            this.instrumentQCChannelType = srcInstrumentQCChannelType;
            this.instrumentType = srcInstrumentType;

        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
        }

        public Quavito.Hematology.LabXpertServices.InstrumentQCChannelType InstrumentQCChannelType
        {
            get
            {
                return this.instrumentQCChannelType;
            }
        }

        public Quavito.Hematology.CommonTypes.InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
        }

        /// <summary>
        /// if same instrument with different instrumentqcchannel,the
        /// mean not equal
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(InstrumentInfo other)
        {
            // The argument must not be null, since its Name is read directly. Channel and type are
            // compared by the backing fields rather than the properties, which gives the same
            // result.
            return this.Name == other.Name
                && this.SerialNo == other.SerialNo
                && this.instrumentQCChannelType == other.instrumentQCChannelType
                && this.instrumentType == other.instrumentType;
        }

        public override string ToString()
        {
            // The suffix is added only for analyzer types that AnalyzerHelper reports as having
            // several QC channels. Other types show the bare name or serial number. For example,
            // name "A1" on the BloodRoutine channel gives "A1-" followed by the localized blood type title.
            string qcChnlStr = LabXpertDmuClient.AnalyzerHelper.IsMulInstrumentQCChannelType(this.instrumentType)
                ? GetInstrumentQCChannelTypeStr(this.instrumentQCChannelType, this.instrumentType)
                : string.Empty;
            // A non-empty name wins over the serial number. For example, name "" with serial "S9"
            // on a channel with no suffix gives just "S9".
            if (!string.IsNullOrEmpty(this.name))
            {
                return this.name + qcChnlStr;
            }
            else
            {
                return this.serialNo + qcChnlStr;
            }
        }

        /// <summary>
        /// Only the serial number feeds the hash. Objects that are equal share a serial number, so
        /// they also share a hash. Entries that differ only by channel or name land in the same
        /// bucket and are separated by Equals. A null serial number throws here, so it must be set
        /// before the object is used as a dictionary key or set member.
        /// </summary>
        public override int GetHashCode()
        {
            return this.serialNo.GetHashCode();
        }

        /// <summary>
        /// if mutiple qcchannel type,add "-XXX" for instrumentName
        /// </summary>
        /// <param name="instrumentName"></param>
        /// <param name="qcChannel"></param>
        /// <returns></returns>
        public static string GetInstrumentNameWithSuffix(
            string instrumentName, 
            Quavito.Hematology.LabXpertServices.InstrumentQCChannelType qcChannel, 
            Quavito.Hematology.CommonTypes.InstrumentType instrumentType)
        {
            // With no name, the result is empty and gets no suffix. This differs from ToString,
            // which falls back to the serial number. This method also adds the suffix without
            // checking whether the instrument type has several QC channels.
            if (string.IsNullOrEmpty(instrumentName))
            {
                return string.Empty;
            }
            var instrumentNameWithSuffix = instrumentName + GetInstrumentQCChannelTypeStr(qcChannel, instrumentType);
            return instrumentNameWithSuffix;
        }

        /// <summary>
        /// Holds the same five suffix texts that the switch below builds. The resource lookups run
        /// once, when the class is first initialized. Its CRP entry always uses the CRP text,
        /// whatever the instrument type.
        /// </summary>
        private static Dictionary<Quavito.Hematology.LabXpertServices.InstrumentQCChannelType, string> QCChannelTypeStrDict =
            new Dictionary<Quavito.Hematology.LabXpertServices.InstrumentQCChannelType, string>()
            {
                {Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.BloodRoutine, "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE")},
                {Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.CRP, "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP")},
                {Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cS, "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_STANDARD")},
                {Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cE, "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_EXTEND")},
                {Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cV, "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_VARIANT")},
            }; 

        /// <summary>
        /// Builds the "-" plus localized title suffix for a channel, using the instrument type only
        /// in the CRP case. For example, A1cS gives "-" followed by the standard-mode text.
        /// </summary>
        private static string GetInstrumentQCChannelTypeStr(Quavito.Hematology.LabXpertServices.InstrumentQCChannelType qcChannelType, Quavito.Hematology.CommonTypes.InstrumentType instrumentType)
        {
           string ret = string.Empty;
            switch (qcChannelType)
            {
                case Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.BloodRoutine:
                    ret = "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE");
                    break;
                case Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.CRP:
                    // For a CRP channel, an instrument type listed in CSSerialInstrumentTypes gets
                    // the IDS_PROTIEN text. Every other type gets the CRP test item text.
                    bool isContain = Quavito.Hematology.LabXpertServices.DictionaryServiceOP.CSSerialInstrumentTypes.Contains(instrumentType);
                    ret = isContain ? "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_PROTIEN") : "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
                    break;
                case Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cE:
                    ret = "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_EXTEND");
                    break;
                case Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cS:
                    ret = "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_STANDARD");
                    break;
                case Quavito.Hematology.LabXpertServices.InstrumentQCChannelType.A1cV:
                    ret = "-" + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_A1C_MODE_VARIANT");
                    break;                
                // Any channel not listed above gets no suffix, so the display name stays bare.
                default:
                    ret = string.Empty;
                    break;
            }
            return ret;
        }
    }
}
