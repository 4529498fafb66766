/*
 * Loads and saves specialist records, each identified by its Identifier row in the Specialist
 * table. QueryAll reads the identifiers and builds each specialist through an LRU buffer pool,
 * using GetSpecialist as the loader. GetSpecialist fills the mapped properties from the row, then
 * decompresses the rule graph and prompt graph files and loads a stat file named by the
 * identifier. Updates write the database row and recompress both graphs to the usage's default
 * rule paths. Once the database update succeeds, the stat file is written as well. The static
 * helpers do their compression and extraction in temporary GUID-named directories under the
 * Internet cache folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    public class SpecialistRepository : ARBaseRepository<ISpecialist, DiffBase>, ISpecialistRepository
    {
        #region Constant

        /// <summary>
        /// The table holds one row per specialist, keyed by the Identifier column.
        /// </summary>
        private const string TableName = "Specialist";

        /// <summary>
        /// A compressed rule archive uses .rule and the XML entry inside it uses .xml; both are
        /// appended to the usage's default rule name.
        /// </summary>
        public const string RuleCompressExtension = ".rule";
        public const string RuleXmlExtension = ".xml";

        #endregion
        #region Definition

        /// <summary>
        /// Type name passed to OrmMapService to look up the property-to-column mapping, for both
        /// reading and updating.
        /// </summary>
        private readonly string classFullName = "Quavito.Hematology.CoreDomains.Specialist";
        private readonly string identifierColumn = "Identifier";
        private readonly string graphFileColumn = "GraphFile";
        private readonly string promptGraphFileColumn = "PromptGraphFile";

        #endregion

        public SpecialistRepository(int cacheSize, string conStr, string dataPath)
            : base(conStr, dataPath)
        {
            // The LRU cache receives cacheSize for both of its size arguments.
            BufferPool = new LruCache(cacheSize, cacheSize);
        }

        public static bool CompressFile(IConfigData data, string fileName, string zipFile)
        {
            bool result = false;
            // Data is serialized to a temporary file inside a fresh GUID directory, then
            // compressed into zipFile. The && skips compression if writing fails, and the
            // temporary directory is removed in both cases, so the result is true only when both
            // steps succeed.
            string cacheFile = Path.Combine(cachePath, GuidCreator.NewGuid().ToString(), fileName);
            var zip = new ZipCompression();
            result = ConfigKeeper.UpdateConfigData(cacheFile, data) && zip.CompressFile(cacheFile, zipFile);
            FileSystemOperator.DeleteDir(Path.GetDirectoryName(cacheFile), true);
            return result;
        }

        public static string DecompressFile(string srcFile, string fileName)
        {
            // The whole archive is extracted into a new GUID directory, and the expected path of
            // fileName inside it is returned. The caller owns that directory and must delete it,
            // as GetSpecialist does.
            string decompressDir = Path.Combine(cachePath, GuidCreator.NewGuid().ToString());
            var zip = new ZipCompression();
            zip.DecompressFolder(srcFile, decompressDir);
            return Path.Combine(decompressDir, fileName);
        }

        #region ISpecialistRepository Members
        public bool Add(ISpecialist specialist)
        {
            return true;
        }

        public IEnumerable<ISpecialist> QueryAll()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            var list = new List<Specialist>();
            try
            {
                // Only identifiers are read here; each full specialist comes from the buffer pool,
                // with GetSpecialist passed as the loader.
                QuerySentence sentence = new QuerySentence(identifierColumn, TableName);
                var dataTable = DBOptService.SingleFind(ConStr, sentence, null);
                if (dataTable != null)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        Specialist info = (Specialist)BufferPool.GetObject(row[identifierColumn], GetSpecialist);
                        // Specialists that GetSpecialist could not build arrive as null and are
                        // left out.
                        if (info != null)
                        {
                            list.Add(info);
                        }
                    }
                }

                return list;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // A non-critical failure is logged and yields null rather than an empty list, so
                // callers must check for null; critical exceptions are rethrown.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                sw.Stop();
                // Timing is logged only at or above the threshold. list.Count then shows how many
                // specialists were collected, even after a failure.
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SpecialistRepository.QueryAll : sw = {0}, list.Count = {1}",
                        sw.ElapsedMilliseconds, list.Count);
                }
            }
        }

        public bool Update(ISpecialist specialist)
        {
            return UpdateSerial(specialist);
        }

        public bool Delete(ISpecialist specialist)
        {
            return DeleteSerial(specialist);
        }

        public bool UpdateStat(ISpecialist specialist)
        {
            if (specialist == null)
            {
                throw new ArgumentNullException("specialist");
            }

            var sw = new Stopwatch();
            sw.Start();

            // The stat file sits directly under DataPath, named by the identifier, which is the
            // same path GetSpecialist reads.
            string statFile = Path.Combine(DataPath, specialist.Identifier);
            ConfigKeeper.CreateFileDir(statFile);
            bool isOK = ConfigKeeper.UpdateConfigData(statFile, specialist.GraphAbsoluteStat);
            sw.Stop();
            // A log entry is written when writing fails or takes longer than the threshold; the
            // result is returned either way.
            GenericLogger<TraceLogger>.RecordInfoIf(!isOK || LongOptTimeThreshold < sw.ElapsedMilliseconds,
                "SpecialistReponsitory UpdateStat failed, filePath is {0}, specialist.Identifie is {1}. sw.ElapsedMilliseconds is{2}",
                statFile, specialist.Identifier, sw.ElapsedMilliseconds);

            return isOK;
        }

        #endregion

        protected override bool DoUpdateSerial(ISpecialist specialist, DBOptHandle handle)
        {
            if (specialist == null)
            {
                throw new ArgumentNullException("specialist");
            }

            // The Identifier field describes the WHERE condition that targets this specialist's
            // row.
            DBFieldInfo field = new DBFieldInfo();
            field.Table = TableName;
            field.DataType = DbType.String;
            field.Column = identifierColumn;

            var paramMapInfo = OrmMapService.GetPropertyMapInfo(classFullName, field.Table);
            // Update parameters come from the ORM mapping of the Specialist type and the object's
            // current property values.
            var pars = OrmMapService.GetUpdateParams(typeof(Specialist), paramMapInfo, specialist);

            SpecialistUsage usage = specialist.Usage;
            string ruleFile = string.Empty;
            string xmlName = string.Empty;
            // The rule graph is written to the usage's default rule path. An empty path means the
            // usage has no default rule name, which counts as success without writing anything.
            GetDefaultRulePath(usage, DataPath, out ruleFile, out xmlName);
            bool updateRuleFileRes = string.IsNullOrEmpty(ruleFile) || CompressFile(specialist.RouteGraph, xmlName, ruleFile);

            string promptRuleFile = string.Empty;
            string promptXmlName = string.Empty;
            GetDefaultPromptRulePath(usage, DataPath, out promptRuleFile, out promptXmlName);
            bool updatePromptRuleFileRes = string.IsNullOrEmpty(promptRuleFile) || CompressFile(specialist.PromptGraph, promptXmlName, promptRuleFile);
            // Both file results are only logged and do not affect the return value.
            GenericLogger<TraceLogger>.RecordInfo("SpecialistRepository.Update, updateRuleFileRes is {0}, updatePromptRuleFileRes is {1}", updateRuleFileRes, updatePromptRuleFileRes);
            QuerySentence sentence = new QuerySentence("*", field.Table);
            DbParameter[] paras = new DbParameter[1];
            paras[0] = sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, specialist.Identifier);

            // The stat file is written only after the database update succeeds, because &&
            // short-circuits; true is returned only when both succeed.
            return DBOptService.Update(handle, pars, sentence, field.Table, paras) && UpdateStat(specialist);
        }

        protected override bool DoDeleteSerial(ISpecialist specialist, DBOptHandle handle)
        {
            return true;
        }

        /// <summary>
        /// Temporary work directories for CompressFile and DecompressFile are created under the
        /// current user's Internet cache folder.
        /// </summary>
        private static string cachePath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);

        internal static void GetDefaultRulePath(SpecialistUsage usage, string directory, out string compressPath, out string xmlName)
        {
            var defaultRuleName = SpecialistUsageHelper.GetDefaultRuleFileName(usage);
            var defaultRuleFileName = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : (defaultRuleName + RuleCompressExtension);
            // For example, with a default rule name R, compressPath becomes directory/R.rule and
            // xmlName becomes R.xml. An empty or null name gives empty strings for both, which
            // callers treat as no rule file.
            compressPath = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : Path.Combine(directory, defaultRuleFileName);
            xmlName = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : (defaultRuleName + RuleXmlExtension);
        }

        internal static void GetDefaultPromptRulePath(SpecialistUsage usage, string directory, out string compressPath, out string xmlName)
        {
            // Same naming scheme as GetDefaultRulePath, but built from the usage's default prompt
            // rule name.
            var defaultRuleName = SpecialistUsageHelper.GetDefaultPromptRuleFileName(usage);
            var defaultRuleFileName = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : (defaultRuleName + RuleCompressExtension);
            compressPath = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : Path.Combine(directory, defaultRuleFileName);
            xmlName = string.IsNullOrEmpty(defaultRuleName) ? string.Empty : (defaultRuleName + RuleXmlExtension);
        }

        private ISpecialist GetSpecialist(object id)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Specialist xpert = null;
            try
            {
                bool statLoadRes = false;
                DBFieldInfo field = new DBFieldInfo();
                field.Table = TableName;
                field.DataType = DbType.String;
                field.Column = identifierColumn;
                QuerySentence sentence = new QuerySentence("*", field.Table);
                DbParameter[] paras = new DbParameter[1];
                paras[0] = sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, field, id);
                var dataTable = DBOptService.SingleFind(ConStr, sentence, paras);
                // Exactly one matching row is required; zero or several rows leave xpert null, so
                // null is returned and logged in the finally block.
                if (null != dataTable && 1 == dataTable.Rows.Count)
                {
                    // id must be a string, because it is cast for the constructor.
                    xpert = new Specialist((string)id);
                    // The ORM step fills the mapped properties, including Usage, before the graph
                    // entry names are resolved from it.
                    OrmMapService.SetObjectValues(typeof(Specialist), classFullName, xpert, dataTable.Rows[0]);
                    var usage = xpert.Usage;
                    // The graph object is created before loading, so GetConfigData can fill it in
                    // place.
                    xpert.GraphInternal = new RuleRouteGraph(g => DefaultRouteGraphTranslator.ToRuleGraphModelMap(xpert.Identifier, g, (StatistData)null));

                    bool loadRes = true;
                    string compressedGraph = (string)dataTable.Rows[0][graphFileColumn];
                    // GraphFile holds a path relative to DataPath. An empty value skips loading
                    // and leaves loadRes true.
                    compressedGraph = string.IsNullOrEmpty(compressedGraph) ? string.Empty : Path.Combine(DataPath, compressedGraph);
                    if (!string.IsNullOrEmpty(compressedGraph))
                    {
                        string ruleFileName = string.Empty;
                        string xmlName = string.Empty;
                        GetDefaultRulePath(usage, DataPath, out ruleFileName, out xmlName);
                        // The archive named in the row is opened, but the entry read from it is
                        // the usage's default rule XML name. The temporary directory is removed
                        // right after reading.
                        var decompressFile = DecompressFile(compressedGraph, xmlName);
                        loadRes = ConfigKeeper.GetConfigData(decompressFile, xpert.GraphInternal, true);
                        FileSystemOperator.DeleteDir(Path.GetDirectoryName(decompressFile), true);
                    }
                    
                    // The prompt graph follows the same load steps, using its own column and the
                    // default prompt rule name.
                    xpert.PromptGraphInternal = new RuleRouteGraph(g => new RuleGraphModelMap());
                    bool loadPromptRes = true;
                    string compressedPromptGraph = (string)dataTable.Rows[0][promptGraphFileColumn];
                    compressedPromptGraph = string.IsNullOrEmpty(compressedPromptGraph) ? string.Empty : Path.Combine(DataPath, compressedPromptGraph);
                    if (!string.IsNullOrEmpty(compressedPromptGraph))
                    {
                        string ruleFileName = string.Empty;
                        string xmlName = string.Empty;
                        GetDefaultPromptRulePath(usage, DataPath, out ruleFileName, out xmlName);
                        var decompressFile = DecompressFile(compressedPromptGraph, xmlName);
                        loadPromptRes = ConfigKeeper.GetConfigData(decompressFile, xpert.PromptGraphInternal, true);
                        FileSystemOperator.DeleteDir(Path.GetDirectoryName(decompressFile), true);
                    }

                    string specialistStatFile = Path.Combine(DataPath, id.ToString());
                    // A missing stat file is created with a fresh, empty stat. statLoadRes stays
                    // false in that case, so the failure message below is logged too.
                    if (!File.Exists(specialistStatFile))
                    {
                        xpert.GraphAbsoluteStat = new RuleGraphAbsoluteStat();
                        ConfigKeeper.UpdateConfigData(specialistStatFile, xpert.GraphAbsoluteStat);
                        GenericLogger<TraceLogger>.RecordInfo("SpecialistRepository.GetSpecialist: statFileName is wrong, statFileName is {0}", specialistStatFile);
                    }
                    else
                    {
                        var absoluteStat = new RuleGraphAbsoluteStat();
                        statLoadRes = ConfigKeeper.GetConfigData(specialistStatFile, absoluteStat);
                        // If the existing stat file fails to load, GraphAbsoluteStat is not
                        // assigned here.
                        if (statLoadRes)
                        {
                            xpert.GraphAbsoluteStat = absoluteStat;
                        }
                    }
                    
                    // Load failures are only logged; a partly loaded specialist is still returned.
                    if (!loadRes || !loadPromptRes || !statLoadRes)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SpecialistRepository.GetSpecialist:failed to load graph, loadRes is {0}, loadPromptRes is {1}.loadStat is{2}", loadRes, loadPromptRes, statLoadRes);
                    }
                }
                return xpert;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Non-critical errors are logged and give null, which QueryAll skips; critical
                // ones are rethrown.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                sw.Stop();
                // A log entry is written for every failed lookup and every slow one.
                if (null == xpert || sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SpecialistRepository.GetSpecialist : sw = {0}, id = {1},  (xpert == null) = {2}",
                       sw.ElapsedMilliseconds, id.ToString(), (xpert == null));
                }
            }
        }
    }
}
