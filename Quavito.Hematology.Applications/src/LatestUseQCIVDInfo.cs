/*
 * Key half of the latest-used QC record: an instrument serial number and its QC channel type. It
 * stores both as text fields, writing the channel by its enum name, and parses them back.
 * Non-critical parse failures are logged and reported as false. Equals compares the serial number
 * and the channel while the hash uses the serial number alone, which lets LatestUseQCFileConfig
 * use this type as a dictionary key.
 */
using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class LatestUseQCIVDInfo : IConfigData, IEquatable<LatestUseQCIVDInfo>
    {
        private static string[] fieldmap = { "SerialNo", "QCChannelType" };

        private readonly string templateName = "LatestUseQCIVDInfo";
        /// <summary>
        /// Starts empty. LatestUseQCFileConfig refuses to store a key whose serial number is null
        /// or empty.
        /// </summary>
        private string serialNo = string.Empty;
        /// <summary>
        /// Holds the enum's zero value until it is set or read from a store.
        /// </summary>
        private InstrumentQCChannelType qcChannelType;

        public LatestUseQCIVDInfo()
        {
        }

        public LatestUseQCIVDInfo(string srcSerialNo, InstrumentQCChannelType srcQCChannelType)
        {
            this.serialNo = srcSerialNo;
            this.qcChannelType = srcQCChannelType;
        }

        public string TemplateName
        {
            get { return templateName; }
        }

        public string SerialNo
        {
            get { return serialNo; }

            set { serialNo = value; }
        }

        public InstrumentQCChannelType QCChannelType
        {
            get { return qcChannelType; }

            set { qcChannelType = value; }
        }

        public static bool operator ==(LatestUseQCIVDInfo obj1, LatestUseQCIVDInfo obj2)
        {
            return ObjectHelper.Equals<LatestUseQCIVDInfo>(obj1, obj2);
        }

        public static bool operator !=(LatestUseQCIVDInfo obj1, LatestUseQCIVDInfo obj2)
        {
            return !ObjectHelper.Equals<LatestUseQCIVDInfo>(obj1, obj2);
        }

        // 将对象转换成保存的文件类型
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDic = new ConfigStoreDictionary();
            storeDic[fieldmap[(int)ConstDefine.LatestUseQCIVDInfo.SerialNo]] = new ConfigNode(serialNo);
            // Enum ToString writes the member name, which ToEnum reads back in ToConfigObject.
            storeDic[fieldmap[(int)ConstDefine.LatestUseQCIVDInfo.QCChannelType]] = new ConfigNode(qcChannelType.ToString());
            return storeDic;
        }

        // 将保存的文件类型转换成对象
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            try
            {
                // The serial number is taken as the stored text, with no conversion.
                serialNo = storeObject[fieldmap[(int)ConstDefine.LatestUseQCIVDInfo.SerialNo]].ValueNode;
                // BloodRoutine is the fallback value passed to ToEnum.
                qcChannelType = CfgConverter.ToEnum(storeObject[fieldmap[(int)ConstDefine.LatestUseQCIVDInfo.QCChannelType]].ValueNode, InstrumentQCChannelType.BloodRoutine);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                // Critical exceptions are rethrown. Others are logged and reported as false,
                // possibly after serialNo has already been changed.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        public bool Equals(LatestUseQCIVDInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.serialNo == other.serialNo
                && this.qcChannelType == other.qcChannelType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LatestUseQCIVDInfo);
        }

        public override int GetHashCode()
        {
            // Two keys for the same instrument on different channels share a hash and are told
            // apart by Equals.
            return this.serialNo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "LatestUseQCIVDInfo(serialNo={0}, qcChannelType={1})",
                this.serialNo,
                this.qcChannelType);
        }
    }
}
