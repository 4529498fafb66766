/*
 * Records database files reported as damaged and later reports which of them may be repaired
 * automatically. OnDatabaseDamaged has an event handler signature and adds each new damaged path
 * to a shared list. GetAutoFixDamagedDataBases matches the file names in that list against the
 * WellKnownDataBases values that allow auto-fix. Both methods lock on the single shared instance,
 * and nothing here removes entries, so a recorded file is reported on every later query.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.XpertOperation;
using MyDbService = Quavito.Hematology.DataBaseService;
using System.IO;
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 损坏数据库文件的管理器
    /// </summary>
    public class DamageDataBaseManage
    {
        public static DamageDataBaseManage Instance
        {
            get { return DamageDataBaseManage.instance; }
        }

        /// <summary>
        /// 损坏数据库的文件的列表
        /// </summary>
        private List<string> damageDataBases = new List<string>();

        /// <summary>
        /// Private so the static instance is the only one, which the lock(this) in both methods
        /// relies on.
        /// </summary>
        private DamageDataBaseManage()
        {

        }

        /// <summary>
        /// 当数据库文件损坏时，在这个方法中对损坏的文件进行记录，但不进行自动修复。等到前端检测这个状态时再用GetAutoFixDamagedDataBases方法统一进行修复
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">损坏事件的相关信息</param>
        public void OnDatabaseDamaged(object sender, MyDbService.DatabaseDamageEventArgs e)
        {
            // Keyed by the full path as reported, so the same file under a different path or
            // casing is stored twice.
            string databaseFile = e.DataBasePath;
            lock (this)
            {
                if (!damageDataBases.Contains(databaseFile))
                {
                    damageDataBases.Add(databaseFile);
                }
            }

            // Logged outside the lock and even for an already recorded path; the whole args object
            // is formatted, not only its path.
            GenericLogger<ExceptionLogger>.RecordInfo(string.Format("{0} is Damaged!", e));
        }

        /// <summary>
        /// 记录到的已知的、已损坏且可自动修复的数据库文件列表
        /// </summary>
        public string[] GetAutoFixDamagedDataBases()
        {
            List<string> canFixDamagedDataBases = new List<string>();

            lock (this)
            {
                if (damageDataBases.Count > 0)
                {
                    try
                    {
                        foreach (string dataBasePath in damageDataBases)
                        {
                            string dataBaseFile = Path.GetFileName(dataBasePath);
                            // Path.GetFileName gives an empty string for a path ending in a
                            // separator and null for null, and such entries are skipped.
                            if (string.IsNullOrEmpty(dataBaseFile))
                            {
                                continue;
                            }

                            foreach (WellKnownDataBases wellKnowDb in Enum.GetValues(typeof(WellKnownDataBases)))
                            {
                                // Both sides are lowered, so a recorded "/data/Sample.DB" matches
                                // a known name "sample.db". Its file name "Sample.DB" is added
                                // only if CanAutoFix also returns true.
                                if (dataBaseFile.ToLower() == WellKnownDataBasesHelper.GetDataBaseFileName(wellKnowDb).ToLower()
                                    && WellKnownDataBasesHelper.CanAutoFix(wellKnowDb)
                                )
                                {
                                    canFixDamagedDataBases.Add(dataBaseFile);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Non-critical errors are logged and swallowed, returning the matches
                        // gathered before the failure; critical ones are rethrown.
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        if (ExceptionHelper.IsCritialException(ex))
                        {
                            throw;
                        }
                    }
                }
            }

            // Distinct drops repeats from different directories that hold the same file name, but
            // it is case-sensitive, so names that differ only in case both remain.
            return canFixDamagedDataBases.Distinct().ToArray();
        }

        private static DamageDataBaseManage instance = new DamageDataBaseManage();
    }
}
