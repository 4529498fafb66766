/*
 * Holds the automatic backup settings and converts them to and from the config store dictionary
 * under five fixed keys. The constructor supplies defaults: disabled, every day at 01:05, with
 * today as the install date. The copy constructor backs Clone, and equality compares the five
 * setting values, with == and != handling nulls first.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public sealed class AutoBackupCfg : BaseConfigData, ICloneable, IEquatable<AutoBackupCfg>
    {
        public const string EmptyDbFileName = "XpertEmpty.db";
        public const string EmptyBasicDbFileName = "XpertBasicEmpty.db";
        public const string EmptyQcDbFileName = "XpertQCEmpty.db";
        public const string EmptyConsistencyDbFileName = "XpertConsistencyEmpty.db";

        public AutoBackupCfg()
            : base("AutoBackupCfg")
        {
            ConfigFileType = ConfigType.UserSetConfig;
            InstallDate = DateTimeHelper.Now.Date; // 安装日期，到当天为止，如果没有安装日期，按第一次服闷机的安装日期计算
            Enable = false;           // 是否启用自动备份，默认为不启用
            // Only the hour and minute, 01:05, are read by the scheduling check in AutoBackUpApp;
            // the fixed year, month and day are not used there.
            RunTime = new DateTime(2014, 1, 1, 1, 5, 0);         // 启动备份时间(时分)
            SpanDay = 1;              // 备份间隔，单位为天
            IsAutoVacuumOpen = true;  // 是否启用自动整理数据库空间功能
        }
        /// <summary>
        /// Copies every property including ConfigFileType; the name passed to base is fixed rather
        /// than taken from src.
        /// </summary>
        public AutoBackupCfg(AutoBackupCfg src)
            : base("AutoBackupCfg")
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            ConfigFileType = src.ConfigFileType;
            InstallDate = src.InstallDate;
            Enable = src.Enable;
            RunTime = src.RunTime;
            SpanDay = src.SpanDay;
            IsAutoVacuumOpen = src.IsAutoVacuumOpen;
        }
        public DateTime InstallDate { get; set; }
        public bool Enable { get; set; }
        public int SpanDay { get; set; }
        public DateTime RunTime { get; set; }
        public bool IsAutoVacuumOpen { get; set; }

        #region ICloneable 成员

        /// <summary>
        /// Returns a separate object built by the copy constructor, so changing the clone's
        /// properties does not change this instance.
        /// </summary>
        public object Clone()
        {
            return new AutoBackupCfg(this);
        }
        #endregion

        /// <summary>
        /// Routes through the private static Equals, so two nulls compare equal and one null
        /// compares unequal without a NullReferenceException.
        /// </summary>
        public static bool operator ==(AutoBackupCfg obj1, AutoBackupCfg obj2)
        {
            return Equals(obj1, obj2);
        }
        public static bool operator !=(AutoBackupCfg obj1, AutoBackupCfg obj2)
        {
            return !Equals(obj1, obj2);
        }
        #region CFGFILE_API
        /// <summary>
        /// Keys are taken from fieldmap by index. InstallDate is stored as its date only, while
        /// RunTime keeps its full value.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary json = new ConfigStoreDictionary();
            json.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(InstallDate.Date)));
            json.Add(fieldmap[1], new ConfigNode(CfgConverter.ToString(Enable)));
            json.Add(fieldmap[2], new ConfigNode(CfgConverter.ToString(SpanDay)));
            json.Add(fieldmap[3], new ConfigNode(CfgConverter.ToString(RunTime)));
            json.Add(fieldmap[4], new ConfigNode(CfgConverter.ToString(IsAutoVacuumOpen)));
            return json;
        }
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // If any of the five keys is missing, the method returns false and leaves every
            // property unchanged.
            if (!ContainKeys(fieldmap, storeObject))
            {
                return false;
            }
            // The second arguments given here differ from the constructor defaults: InstallDate
            // and RunTime get the current moment rather than today's date and 01:05.
            InstallDate = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, DateTimeHelper.Now);
            Enable = CfgConverter.To(storeObject[fieldmap[1]].ValueNode, false);
            SpanDay = CfgConverter.To(storeObject[fieldmap[2]].ValueNode, 1);
            RunTime = CfgConverter.To(storeObject[fieldmap[3]].ValueNode, DateTimeHelper.Now);
            IsAutoVacuumOpen = CfgConverter.To(storeObject[fieldmap[4]].ValueNode, true);

            return true;
        }
        #endregion
        /// <summary>
        /// The order must stay in step with ToStoreObject and ToConfigObject, which address the
        /// keys by position.
        /// </summary>
        static readonly string[] fieldmap = new string[]{                             
              "InstallDate","Enable","SpanDay","RunTime","IsAutoVacuumOpen"};

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Any object that is not an AutoBackupCfg becomes null through the as cast and compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AutoBackupCfg);
        }
        public bool Equals(AutoBackupCfg other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // ConfigFileType is not compared, only the five stored settings.
            bool result = Enable == other.Enable;
            result = result && InstallDate == other.InstallDate;
            result = result && RunTime == other.RunTime;
            result = result && SpanDay == other.SpanDay;
            result = result && IsAutoVacuumOpen == other.IsAutoVacuumOpen;
            return result;
        }
        private static bool Equals(AutoBackupCfg obj1, AutoBackupCfg obj2)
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
    }
}
