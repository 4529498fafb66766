/*
 * Value half of the latest-used QC record: a file number and the time it was last used, stored as
 * two text fields. ToStoreObject writes both with ToString. ToConfigObject reads them back through
 * CfgConverter with fallback values, and turns non-critical failures into false after logging
 * them. Equality compares both fields, while the hash uses only the file number.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class LatestUseQCFileInfo : IConfigData, IEquatable<LatestUseQCFileInfo>
    {
        private static string[] fieldmap = { "FileNo", "LastestUseTime" };

        private readonly string templateName = "LatestUseQCFileInfo";
        /// <summary>
        /// Starts at 1, the same value ToConfigObject passes as its fallback.
        /// </summary>
        private int fileNo = 1;
        /// <summary>
        /// Starts at DateTime.MinValue until it is set or read from a store.
        /// </summary>
        private DateTime lastestUseTime = DateTime.MinValue;

        public LatestUseQCFileInfo()
        {
        }

        public LatestUseQCFileInfo(int srcFileNo, DateTime srcLastestUseTime)
        {
            this.fileNo = srcFileNo;
            this.lastestUseTime = srcLastestUseTime;
        }

        public string TemplateName
        {
            get { return templateName; }
        }

        public int FileNo
        {
            get { return fileNo; }

            set { fileNo = value; }
        }

        public DateTime LastestUseTime
        {
            get { return lastestUseTime; }

            set { lastestUseTime = value; }
        }

        public static bool operator ==(LatestUseQCFileInfo obj1, LatestUseQCFileInfo obj2)
        {
            return ObjectHelper.Equals<LatestUseQCFileInfo>(obj1, obj2);
        }

        public static bool operator !=(LatestUseQCFileInfo obj1, LatestUseQCFileInfo obj2)
        {
            return !ObjectHelper.Equals<LatestUseQCFileInfo>(obj1, obj2);
        }

        // 将对象转换成保存的文件类型
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDic = new ConfigStoreDictionary();
            storeDic[fieldmap[(int)ConstDefine.LatestUseQCFileInfo.FileNo]] = new ConfigNode(fileNo.ToString());
            // DateTime.ToString() uses the current culture's format, so the text written here
            // depends on the culture settings of the running process.
            storeDic[fieldmap[(int)ConstDefine.LatestUseQCFileInfo.LastestUseTime]] = new ConfigNode(lastestUseTime.ToString());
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
                // The second argument is the fallback passed to CfgConverter.To: 1 for the number,
                // and the current time for the date.
                fileNo = CfgConverter.To(storeObject[fieldmap[(int)ConstDefine.LatestUseQCFileInfo.FileNo]].ValueNode, 1);
                // If this line throws, fileNo has already been updated, so a false result can
                // leave the object partly changed.
                lastestUseTime = CfgConverter.To(storeObject[fieldmap[(int)ConstDefine.LatestUseQCFileInfo.LastestUseTime]].ValueNode, DateTimeHelper.Now);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                // Critical exceptions are rethrown. All others are logged and turned into false.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            return true;
        }

        public bool Equals(LatestUseQCFileInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.fileNo == other.fileNo
                && this.lastestUseTime == other.lastestUseTime;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LatestUseQCFileInfo);
        }

        public override int GetHashCode()
        {
            // Only fileNo feeds the hash. Equal objects always share fileNo, so the hash stays
            // consistent with Equals.
            return this.fileNo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "LatestUseQCFileInfo(fileNo={0}, lastestUseTime={1})",
                this.fileNo,
                this.lastestUseTime);
        }
    }
}
