/*
 * Builds one repository object per domain type by loading an assembly named in the application
 * config and instantiating its repository classes by reflection, then hands them out by the type's
 * full name. Callers must set the connection strings, DatPath and CachePath first, because
 * InitFactory passes their current values to each repository constructor; changing them afterwards
 * does not alter the arguments those repositories were given. GetRepository only looks entries up,
 * so it returns null until InitFactory has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// DB存储库工厂
    /// </summary>
    public static class RepositoryFactory
    {
        #region Constant Fields
        /// <summary>
        /// These strings are dictionary keys and must equal the Type.FullName that a caller passes
        /// to GetRepository; a mismatch makes the lookup return null. LogInfoTypeName points into
        /// the CommonTypes namespace, so the log repository is fetched with that type.
        /// </summary>
        private const string SampleHistoryTypeName = "Quavito.Hematology.CoreDomains.ISampleHistory";
        private const string SpecialistTypeName = "Quavito.Hematology.CoreDomains.ISpecialist";
        private const string SampleTypeName = "Quavito.Hematology.CoreDomains.ISample";
        private const string AnalyzerTypeName = "Quavito.Hematology.CoreDomains.IAnalyzer";
        private const string LisTypeName = "Quavito.Hematology.CoreDomains.ILis";
        private const string UserTypeName = "Quavito.Hematology.CoreDomains.IUser";
        private const string LogInfoTypeName = "Quavito.Hematology.CommonTypes.UserLogInfo";
        private const string LJQCBatchTypeName = "Quavito.Hematology.CoreDomains.ILJQCBatch";
        private const string XBQCBatchTypeName = "Quavito.Hematology.CoreDomains.IXBQCBatch";
        private const string OperateHistoryTypeName = "Quavito.Hematology.CoreDomains.IOperateHistory";
        private const string HCPTypeName = "Quavito.Hematology.CoreDomains.IHCP";
        private const string WorkDayHistoryTypeName = "Quavito.Hematology.CoreDomains.IWorkDayHistory";
        private const string RefRangeTypeName = "Quavito.Hematology.CoreDomains.IRefRange";
        private const string ConsistencyGroupTypeName = "Quavito.Hematology.CoreDomains.IConsistencyGroup";
        private const string ConsistencySampleTypeName = "Quavito.Hematology.CoreDomains.IConsistencySample";
        #endregion

        #region Fields
        /// <summary>
        /// Maps a type's full name to its repository instance; null means InitFactory has not run,
        /// and GetRepository treats that the same as an unregistered type.
        /// </summary>
        private static Dictionary<string, object> reps = null;

        private static string mainConnStr = string.Empty;
        private static string basicConnStr = string.Empty;
        private static string qcConnStr = string.Empty;
        private static string consistencyConnStr = string.Empty;
        private static string datPath = string.Empty;
        private static string cachePath = string.Empty; 
        #endregion

        #region Properties
        /// <summary>
        /// 包括ISampleHistory、ISample、LogRepository、IPrompt、IOperateHistory、IHCP、IWorkDayHistory。
        /// </summary>
        public static string MainConnStr
        {
            get { return mainConnStr; } set { mainConnStr = value; }
        }

        /// <summary>
        /// 包括ISpecialist、IAnalyzer、ILis、IUser、IRefRange。
        /// </summary>
        public static string BasicConnStr
        {
            get { return basicConnStr; } set { basicConnStr = value; }
        }

        /// <summary>
        /// 包括ILJQCBatch、IXBQCBatch。
        /// </summary>
        public static string QcConnStr
        {
            get { return qcConnStr; } set { qcConnStr = value; }
        }

        /// <summary>
        /// 质控一致性专用
        /// </summary>
        public static string ConsistencyConnStr
        {
            get { return consistencyConnStr; } set { consistencyConnStr = value; }
        }

        /// <summary>
        /// dat存储的根目录
        /// </summary>
        public static string DatPath { get { return datPath; } set { datPath = value; } }
        /// <summary>
        /// thumbnail存储的根目录
        /// </summary>
        public static string CachePath { get { return cachePath; } set { cachePath = value; } } 
        #endregion

        #region Methods
        /// <summary>
        /// 初始化工厂实例
        /// </summary>
        /// <param name="repositoryPath">工厂程序所在路径</param>
        public static void InitFactory(string repositoryPath)
        {
            // The null check makes initialization run once. reps is assigned before any loading,
            // so if a later step throws, later calls return at once and the dictionary keeps only
            // the entries added before the failure.
            if (reps == null)
            {
                reps = new Dictionary<string, object>();

                // RespositoryAssembly is the namespace prefix for every repository class name, and
                // RespositoryPath is the assembly file, resolved relative to repositoryPath;
                // Assembly.LoadFile requires the combined path to be absolute.
                string assemblyString = System.Configuration.ConfigurationManager.AppSettings["RespositoryAssembly"];
                string assemblyFileName = System.Configuration.ConfigurationManager.AppSettings["RespositoryPath"];
                string assemblyFile = Path.Combine(repositoryPath, assemblyFileName);
                Assembly assembly = Assembly.LoadFile(assemblyFile);

                string sampleCacheSizeStr = System.Configuration.ConfigurationManager.AppSettings["SampleCacheSize"];
                // Parsed with the invariant culture; a missing or non-numeric SampleCacheSize
                // throws here, before any repository is created.
                int sampleCachSize = int.Parse(sampleCacheSizeStr, CultureInfo.InvariantCulture);

                // If a class name is not found, GetType returns null and Activator.CreateInstance
                // throws, which ends initialization partway.
                Type type = assembly.GetType(assemblyString + ".SampleHistoryRepository");
                // Activator picks the constructor that matches the argument list, here (int,
                // string, string). The first argument is the configured SampleCacheSize for the
                // sample history, sample and operate history repositories; the others receive
                // fixed values such as 3, 10 or 20 in that position.
                var instance = Activator.CreateInstance(type, sampleCachSize, MainConnStr, DatPath);
                reps.Add(SampleHistoryTypeName, instance);

                type = assembly.GetType(assemblyString + ".SpecialistRepository");
                instance = Activator.CreateInstance(type, 10, BasicConnStr, DatPath);
                reps.Add(SpecialistTypeName, instance);

                type = assembly.GetType(assemblyString + ".SampleRepository");
                // The sample repository takes a fourth argument, CachePath, so its class needs a
                // four-parameter constructor; ConsistencySampleRepository below does the same.
                instance = Activator.CreateInstance(type, sampleCachSize, MainConnStr, DatPath, CachePath);
                reps.Add(SampleTypeName, instance);

                type = assembly.GetType(assemblyString + ".AnalyzerRepository");
                instance = Activator.CreateInstance(type, 3, BasicConnStr, DatPath);
                reps.Add(AnalyzerTypeName, instance);

                type = assembly.GetType(assemblyString + ".LisRepository");
                instance = Activator.CreateInstance(type, 3, BasicConnStr, DatPath);
                reps.Add(LisTypeName, instance);

                type = assembly.GetType(assemblyString + ".UserRepository");
                instance = Activator.CreateInstance(type, 20, BasicConnStr, DatPath);
                reps.Add(UserTypeName, instance);

                type = assembly.GetType(assemblyString + ".LogRepository");
                instance = Activator.CreateInstance(type, 20, MainConnStr, DatPath);
                reps.Add(LogInfoTypeName, instance);

                type = assembly.GetType(assemblyString + ".LJQCBatchRepository");
                instance = Activator.CreateInstance(type, 20, QcConnStr, DatPath);
                reps.Add(LJQCBatchTypeName, instance);

                type = assembly.GetType(assemblyString + ".XBQCBatchRepository");
                instance = Activator.CreateInstance(type, 20, QcConnStr, DatPath);
                reps.Add(XBQCBatchTypeName, instance);

                type = assembly.GetType(assemblyString + ".PromptRepository");
                instance = Activator.CreateInstance(type, 20, MainConnStr, DatPath);
                // Keyed by typeof(IPrompt).FullName instead of a constant, which produces the same
                // kind of full-name key.
                reps.Add(typeof(IPrompt).FullName, instance);

                type = assembly.GetType(assemblyString + ".OperateHistoryRepository");
                instance = Activator.CreateInstance(type, sampleCachSize, MainConnStr, DatPath);
                reps.Add(OperateHistoryTypeName, instance);


                type = assembly.GetType(assemblyString + ".HCPRepository");
                instance = Activator.CreateInstance(type, 3, MainConnStr, DatPath);
                reps.Add(HCPTypeName, instance);

                type = assembly.GetType(assemblyString + ".WorkDayHistoryRepository");
                instance = Activator.CreateInstance(type, 20, MainConnStr, DatPath);
                reps.Add(WorkDayHistoryTypeName, instance);

                type = assembly.GetType(assemblyString + ".RefRangeRepository");
                instance = Activator.CreateInstance(type, 3, BasicConnStr, DatPath);
                reps.Add(RefRangeTypeName, instance);

                type = assembly.GetType(assemblyString + ".ConsistencyGroupRepository");
                // Both consistency repositories share ConsistencyConnStr, which keeps them apart
                // from the main, basic and QC connection strings.
                instance = Activator.CreateInstance(type, 20, ConsistencyConnStr, DatPath);
                reps.Add(ConsistencyGroupTypeName, instance);


                type = assembly.GetType(assemblyString + ".ConsistencySampleRepository");
                instance = Activator.CreateInstance(type, 20, ConsistencyConnStr, DatPath, CachePath);
                reps.Add(ConsistencySampleTypeName, instance);
            }
        }

        /// <summary>
        /// 获取指定类型的存储库类型实例
        /// 如果返回NULL，则类型所对应的存储库类型还未进行注册
        /// 如果返回非NULL，则请根据下面的类型清单确认类型所对应的存储库类型
        /// ISample          -- SampleRepository
        /// IUser           -- UserRepository
        /// ISampleHistory      -- SampleHistoryRepository
        /// ISpecialist         -- SpecialistRepository
        /// IAnalyzer       -- AnalyzerRepository
        /// </summary>
        /// <param name="type">Type of repository which you want to get.</param>
        /// <returns></returns>
        public static object GetRepository(Type type)
        {
            // Null is rejected up front because type.FullName is read below.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            object repository;
            // Lookup uses the full name only; for example, typeof(ISample) finds the
            // SampleRepository instance added under SampleTypeName.
            if (reps == null || !reps.TryGetValue(type.FullName, out repository))
            {
                return null;
            }

            return repository;
        }
        #endregion
    }
}
