/*
 * Holds the automatic backup settings (enable flag, install date, run time, day span, auto vacuum
 * flag and serial) and converts them to and from a ConfigStoreDictionary whose keys come from
 * fieldmap. ToConfigObject fills the object only when all six keys are present. Equality compares
 * the six settings, and Clone goes through the copy constructor. Static helpers measure free disk
 * space and the size of the four database files in megabytes (1024 × 1024 bytes), so callers can
 * tell whether a backup of the user data folder would fit in the backup folder.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using System.IO;

namespace Quavito.Hematology.Applications
{
    public sealed class AutoBackupCfgEx : BaseConfigData, ICloneable, IEquatable<AutoBackupCfgEx>
    {
        #region Constants
        /// <summary>
        /// File names looked up in the backup root folder by SumEmptyDBSize.
        /// </summary>
        public const string EmptyDbFileName = "XpertEmpty.db";
        public const string EmptyBasicDbFileName = "XpertBasicEmpty.db";
        public const string EmptyQcDbFileName = "XpertQCEmpty.db";
        public const string EmptyConsistencyDbFileName = "XpertConsistencyEmpty.db";

        /// <summary>
        /// File names looked up in the given data folder by SumDBSize.
        /// </summary>
        public const string DbFileName = "Xpert.db";
        public const string BasicDbFileName = "XpertBasic.db";
        public const string QcDbFileName = "XpertQC.db";
        public const string ConsistencyDbFileName = "XpertConsistency.db";        
        #endregion Constants

        /// <summary>
        /// Defaults: backup off, run every 1 day, auto vacuum on, serial 1, and RunTime at a fixed
        /// constant value. InstallDate keeps only today's date, with the time of day cut to
        /// midnight.
        /// </summary>
        public AutoBackupCfgEx()
            : base("AutoBackupCfgEx")
        {
            this.ConfigFileType = ConfigType.UserSetConfig;
            this.InstallDate = DateTimeHelper.Now.Date;
            this.Enable = false;
            this.RunTime = new DateTime(2014, 1, 1, 1, 5, 0);
            this.SpanDay = 1;
            this.IsAutoVacuumOpen = true;
            Serial = 1;
        }

        /// <summary>
        /// Copies the six settings and ConfigFileType, so a copy compares equal to its source
        /// through Equals.
        /// </summary>
        public AutoBackupCfgEx(AutoBackupCfgEx src)
            : base("AutoBackupCfgEx")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            this.ConfigFileType = src.ConfigFileType;
            this.InstallDate = src.InstallDate;
            this.Enable = src.Enable;
            this.RunTime = src.RunTime;
            this.SpanDay = src.SpanDay;
            this.IsAutoVacuumOpen = src.IsAutoVacuumOpen;
            Serial = src.Serial;
        }

        #region property
        public DateTime InstallDate { get; set; }
        public bool Enable { get; set; }
        public int SpanDay { get; set; }
        public DateTime RunTime { get; set; }
        public bool IsAutoVacuumOpen { get; set; }
        public int Serial { get; set; }
        #endregion property 

        #region overload_operator
        /// <summary>
        /// Both operators go through the private static Equals, so two null references are equal
        /// and a null against a non-null is not equal, with no NullReferenceException.
        /// </summary>
        public static bool operator ==(AutoBackupCfgEx obj1, AutoBackupCfgEx obj2)
        {
            return Equals(obj1, obj2);
        }

        public static bool operator !=(AutoBackupCfgEx obj1, AutoBackupCfgEx obj2)
        {
            return !Equals(obj1, obj2);
        }
        #endregion overload_operator
        /// <summary>
        /// The index passed to fieldmap fixes which key each value is stored under. ToConfigObject
        /// reads with the same indexes, so both methods and the array must be kept in step.
        /// InstallDate is written as a date only.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary clone = new ConfigStoreDictionary();
            clone.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(this.InstallDate.Date)));
            clone.Add(fieldmap[1], new ConfigNode(CfgConverter.ToString(this.Enable)));
            clone.Add(fieldmap[2], new ConfigNode(CfgConverter.ToString(this.SpanDay)));
            clone.Add(fieldmap[3], new ConfigNode(CfgConverter.ToString(this.RunTime)));
            clone.Add(fieldmap[4], new ConfigNode(CfgConverter.ToString(this.IsAutoVacuumOpen)));
            clone.Add(fieldmap[5], new ConfigNode(CfgConverter.ToString(Serial)));
            return clone;
        }

        /// <summary>
        /// Returns false and leaves every property as it was when any fieldmap key is missing.
        /// Otherwise each field is read with CfgConverter.To together with a second value of the
        /// field's type (current time, false, 1 or true).
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            if (!ContainKeys(fieldmap, storeObject))
            {
                return false;
            }

            this.InstallDate = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, DateTimeHelper.Now);
            this.Enable = CfgConverter.To(storeObject[fieldmap[1]].ValueNode, false);
            this.SpanDay = CfgConverter.To(storeObject[fieldmap[2]].ValueNode, 1);
            this.RunTime = CfgConverter.To(storeObject[fieldmap[3]].ValueNode, DateTimeHelper.Now);
            this.IsAutoVacuumOpen = CfgConverter.To(storeObject[fieldmap[4]].ValueNode, true);
            this.Serial = CfgConverter.To(storeObject[fieldmap[5]].ValueNode,1);
            return true;
        }

        public object Clone()
        {
           return new AutoBackupCfgEx(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AutoBackupCfgEx);
        }

        /// <summary>
        /// ConfigFileType is not part of the comparison. A null argument gives false.
        /// </summary>
        public bool Equals(AutoBackupCfgEx other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            bool result = (this.Enable == other.Enable);
            result = result && (this.InstallDate == other.InstallDate);
            result = result && (this.RunTime == other.RunTime);
            result = result && (this.SpanDay == other.SpanDay);
            result = result && (this.IsAutoVacuumOpen == other.IsAutoVacuumOpen);
            result = result && (this.Serial == other.Serial);
            return result;
        }

        /// <summary>
        /// Reference equality is checked first, so the same instance or two nulls give true before
        /// any field is compared.
        /// </summary>
        private static bool Equals(AutoBackupCfgEx obj1, AutoBackupCfgEx obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (object.ReferenceEquals(obj1, null) || object.ReferenceEquals(obj2, null))
            {
                return false;
            }
            return obj1.Equals(obj2);
        }


        /// <summary>
        /// True when the free space on the drive holding the backup root is smaller than the
        /// combined size of the four database files in the user data root. Both values are in
        /// megabytes, so 500 free against 620 of files gives true.
        /// </summary>
        public bool CheckDBBackupFreeSpaceNotEnough()
        {
            string destpath = ServerAppEnvironment.UserBackupRootDir;
            float freespace = GetHardDiskFreeSpace(destpath);
            float tobackupspace = SumDBSize(ServerAppEnvironment.UserDataRootDir);
            return freespace < tobackupspace;
        }


        /// <summary>
        /// Takes a path and reads the free space of the drive that holds it ("D:\" for a path on
        /// D, the mount that holds it where drives have no letter).
        /// </summary>
        public static float GetHardDiskFreeSpace(string path)
        {
            // Bytes are divided twice by 1024 in long arithmetic, which drops any remainder, so
            // 1,610,612,736 free bytes give 1536.
            return (int)(new DriveInfo(path).TotalFreeSpace / 1024 / 1024);
        }


        /// <summary>
        /// Any of the four files that does not exist adds nothing to the total.
        /// </summary>
        public static float SumDBSize(string path)
        {
            string xpertPath = Path.Combine(path, DbFileName);
            string xpertBasicPath = Path.Combine(path, BasicDbFileName);
            string xpertQcPath = Path.Combine(path, QcDbFileName);
            string xpertConsistancyPath = Path.Combine(path, ConsistencyDbFileName);
            string[] fileObjPath = { xpertPath, xpertBasicPath, xpertQcPath, xpertConsistancyPath };
            return SumFileListSize(fileObjPath);
        }

        public static float SumEmptyDBSize()
        {            
            string xpertEmptyPath = Path.Combine(ServerAppEnvironment.UserBackupRootDir, EmptyDbFileName);
            string xpertBasicEmptyPath = Path.Combine(ServerAppEnvironment.UserBackupRootDir, EmptyBasicDbFileName);
            string xpertQcEmptyPath = Path.Combine(ServerAppEnvironment.UserBackupRootDir, EmptyQcDbFileName);
            string xpertConsistancyEmptyPath = Path.Combine(ServerAppEnvironment.UserBackupRootDir, EmptyConsistencyDbFileName);
            string[] fileObjPath = { xpertEmptyPath, xpertBasicEmptyPath, xpertQcEmptyPath, xpertConsistancyEmptyPath };
            return SumFileListSize(fileObjPath);
        }

        /// <summary>
        /// Reads each existing file's length through an opened stream, sums the lengths in bytes
        /// and returns megabytes, so 3,145,728 bytes give 3.0. Missing paths are skipped. If any
        /// open or read throws, the exception is logged and the whole result is 0, not the partial
        /// sum.
        /// </summary>
        public static float SumFileListSize(string[] files)
        {
            long length = 0;
            FileStream fileObj;

            try
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        fileObj = File.OpenRead(file);
                        if (fileObj != null)
                        {
                            length += fileObj.Length;
                        }
                        fileObj.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                return 0;//just log,not exception
            }
            return length / 1024f / 1024f;
        }

        /// <summary>
        /// The order of these names is the index order used by ToStoreObject and ToConfigObject.
        /// </summary>
        private static string[] fieldmap = {
            "InstallDate", "Enable", "SpanDay", "RunTime",
            "IsAutoVacuumOpen", "Serial"};
    }
}
