/*
 * Runs a one-time configuration upgrade. Main takes a data root, an upgrade-or-new-install flag
 * and a deployment language, points ConfigKeeper at the user configuration under that root, and
 * then drives the steps in a fixed order. Before the upgrade it may store the deployment language,
 * then reads the current language back and sets up resource strings, because several conversions
 * compare curLanguage or call ResManager.GetStrOrId. UpdateConfig gives
 * ConfigKeeper.UpgradeConfigFrame a list of version-tagged handlers; each gets a FileTypeItem and
 * its loaded XmlDocument, edits the document in place and reports a bool plus an error text. The
 * handlers share the static fields set by Main, a few XML helpers and UpgradeLisProtocolVersion,
 * which rewrites a separate LIS file on disk; at the end the install date is stamped.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Linq;

namespace Upgrade
{
    /// <summary>
    /// Everything here is static, and the fields below act as process-wide state. Main sets that
    /// state once, and the upgrade handlers read it later.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 默认的中文环境ParamUnitConfig.xml文件路径
        /// </summary>
        internal static string DefaultChineseParamUnitConfig
        {
            // Resolved against the application base directory on each read, not against the data
            // root, so this default unit file is expected beside the executable.
            // UpgradeConfigTo9149 opens it when curLanguage is exactly "Chinese".
            get
            {
                string pathUnit = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Default_ParamUnitConfig_Chinese_V9149.xml");
                return pathUnit;
            }
        }
        /// <summary>
        /// 默认的非中文环境ParamUnitConfig.xml文件路径
        /// </summary>
        internal static string DefaultSIParamUnitConfig
        {
            // Same location rule as the Chinese default. UpgradeConfigTo9149 opens this file for
            // any other curLanguage value, including an empty one.
            get
            {
                string pathUnit = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default_ParamUnitConfig_SI_V9149.xml");
                return pathUnit;
            }
        }        
        /// <summary>
        /// Names the four paper-and-image combinations that the old print setting could hold.
        /// UpgradeConfigTo6886 only tests the old text for the substrings "A4" and "WithImage", so
        /// LETTERNoImage ends up as Letter without images.
        /// </summary>
        public enum PrintPaperOld
        {
            A4WithImage = 0,
            A4NoImage,
            LETTERWithImage,
            LETTERNoImage
        }
        
        /// <summary>
        /// Mutable holder for one report type's print settings while UpgradeConfigTo6886 rebuilds
        /// them. A new instance starts with images on, two pages, an empty title and the default
        /// PrintPaper value, until the conversion overwrites Paper.
        /// </summary>
        public class PrintTemplateParamOld
        {
            private const PrintPaper defaultPaper = PrintPaper.A4;
            private const bool defaultHasImage = true;
            private const int defaultTotalPages = 2;


            private PrintPaper paper;
            private bool hasImage = true;
            private string printTitle = string.Empty;
            private int totalPages = 2;
            
            public PrintTemplateParamOld()
            {

            }
            /// <summary>
            /// Copies all four settings from another instance. A null argument throws
            /// NullReferenceException on the first field access.
            /// </summary>
            public PrintTemplateParamOld(PrintTemplateParamOld param)
            {
                this.paper = param.paper;
                this.hasImage = param.hasImage;
                this.totalPages = param.totalPages;                
                this.PrintTitle = param.PrintTitle;
            }
            public PrintPaper Paper
            {
                get
                {
                    return paper;
                }
                set
                {
                    paper = value;
                }
            }            
            public bool HasImage
            {
                get
                {
                    return hasImage;
                }
                set
                {
                    hasImage = value;
                }
            }            
            public int TotalPages
            {
                get
                {
                    return totalPages;
                }
                set
                {
                    totalPages = value;
                }
            }            
            public string PrintTitle
            {
                get
                {
                    return printTitle;
                }
                set
                {
                    printTitle = value;
                }
            }


        }

        /// <summary>
        /// Signature of the builder used by UpgradeConfigTo6886. It appends one template element
        /// named by type, with Paper, HasImage, TotalPages and PrintTitle children that carry the
        /// given texts.
        /// </summary>
        private delegate void NodeChange(XmlNode node, string type, string paper, string hasImage, string totalPages, string title);

        /// <summary>
        /// Signature of the step UpgradeConfigTo9108 applies to each cloned template part. The step
        /// drops Paper, adjusts the title, and adds HasReportExplain, HasHistory and an empty
        /// AnalyzerDisplay.
        /// </summary>
        private delegate void NodeTemplateChange(XmlNode node, string hasExplain, string hasHistory);

        /// <summary>
        /// Parameter names whose newly added unit entries take their unit from the existing Wbc
        /// entry in AddParamUnit. Example: if Wbc is stored with 10^3/uL, an ImgCount imported from
        /// the default file is written with 10^3/uL instead of its default unit.
        /// </summary>
        private static List<string> wbcGroup = new List<string> { "Wbc", "NeuCount", "LymCount", "BasCount", "MonCount", "EosCount", "ImgCount" };
        /// <summary>
        /// Same rule, with the existing NeuPercent entry as the unit source.
        /// </summary>
        private static List<string> neupercentGroup = new List<string> { "NeuPercent", "LymPercent", "BasPercent", "MonPercent", "EosPercent", "ImgPercent" };
        /// <summary>
        /// Same rule, with the existing Crp entry as the unit source.
        /// </summary>
        private static List<string> crpGroup = new List<string> { "Crp", "HSCrp", "ConCrp" };
        /// <summary>
        /// Filled by InitCurLanguage after the pre-upgrade step. It stays empty when
        /// EnvironmentConfig.xml or its root element is absent; InitMulLanguageResource then falls
        /// back to English, and the handlers treat the install as non-Chinese.
        /// </summary>
        private static string curLanguage = String.Empty;
        /// <summary>
        /// Set by Main from the second argument. When false, the run is a new install, and that is
        /// the only case in which UpdateCurLanguage writes the deployment language.
        /// </summary>
        private static bool isUpdate = true;
        /// <summary>
        /// Third argument. It is parsed as an MRLanguageType name only on a new install.
        /// </summary>
        private static string deploylang = String.Empty;
        /// <summary>
        /// First argument. Both the user configuration root and the LIS file path are built from
        /// it.
        /// </summary>
        private static string dataRootPath = String.Empty;
        /// <summary>
        /// Path of the LIS communication file relative to dataRootPath. UpgradeLisProtocolVersion
        /// combines the two and does nothing when the result does not exist.
        /// </summary>
        private static string LISFile = @"dat\LIS\f223de15-07cb-4a8e-a694-03055f8ff0dd.xml";

        /// <summary>
        /// Needs at least three arguments: data root, "1" for an upgrade, and the deployment
        /// language. With fewer, or a null array, it only logs and returns. Any non-critical
        /// exception from a step is logged and ends the run without a rethrow, so the process still
        /// exits normally.
        /// </summary>
        public static void Main(string[] args)
        {
            try
            {
                // Logging is set up first, so the argument check below can already write to the
                // trace file.
                UpgradeInitializes();
                if (null == args || args.Length <= 2)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Upgrade args error!");
                    return;
                }
                GenericLogger<TraceLogger>.RecordInfo("Upgrade args = {0}, {1}, {2}", args[0], args[1], args[2]);
                //获取data路径
                dataRootPath = args[0];
                // Only the exact text "1" counts as an upgrade; values such as "true" or "01"
                // select the new-install path.
                isUpdate = "1" == args[1];
                deploylang = args[2];
                //ConfigKeeper初始化
                if (!ConfigKeeperInitializes(dataRootPath))
                {
                    // Reached only for an empty or null data root. Nothing has been written to
                    // disk at this point.
                    GenericLogger<TraceLogger>.RecordInfo("ConfigKeeperInitializes Fail");
                    return;
                }

                //升级前对配置处理
                PreUpgradeConfig();

                //更改字典资源语言
                InitCurLanguage();
                // PreUpgradeConfig runs first, so any language it stores is in place before
                // InitCurLanguage reads EnvironmentConfig.xml. Language and resources must be
                // ready before UpdateConfig because several handlers compare curLanguage or
                // resolve resource IDs through ResManager.
                InitMulLanguageResource();

                //进行配置升级动作
                UpdateConfig();

                //升级后对配置处理
                PostUpgradeConfig();

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Exceptions that ExceptionHelper classes as critical still propagate out of Main.
                // All others are swallowed after logging.
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
        }

        /// <summary>
        /// 初始化语言环境
        /// </summary>
        private static void InitCurLanguage()
        {
            // Reads the file straight from the user configuration root set by
            // ConfigKeeperInitializes, so that call must come first.
            string envConfigPath = Path.Combine(ConfigKeeper.UserConfigRootPath, "EnvironmentConfig.xml");
            if (File.Exists(envConfigPath))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the file are not fetched
                // while it loads.
                doc.XmlResolver = null;
                using (FileStream fs = new FileStream(envConfigPath, FileMode.Open, FileAccess.Read))
                {
                    doc.Load(fs);
                }

                XmlNode blankNode = ConfigKeeper.GetElement(doc, "EnvironmentConfig") as XmlNode;
                if (blankNode != null)
                {
                    // A missing CurrentLanguage child makes SelectSingleNode return null, and this
                    // line throws. Main's catch then logs the exception, and the upgrade itself is
                    // skipped.
                    curLanguage = blankNode.SelectSingleNode("CurrentLanguage").InnerText;
                }
            }
        }

        /// <summary>
        /// 设置字典的语言
        /// </summary>
        private static void InitMulLanguageResource()
        {
            MRLanguageType language = MRLanguageType.Chinese;
            // TryParse overwrites the initial Chinese value either way. An empty curLanguage or an
            // unknown name fails to parse, and English is used.
            bool isParseSuccess = Enum.TryParse<MRLanguageType>(curLanguage, out language);
            if (!isParseSuccess)
            {
                language = MRLanguageType.English;
            }
            // ResManager's culture and CultureEnvironment get the same language, so resource
            // lookups made later by the handlers return text in that language.
            ResManager.CurCultureInfo = MultiLanguageMap.CreateCulture(language);
            CultureEnvironment.CurrentLanguage = language;
            string resDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultiLanguage");
            // Resources are loaded from the MultiLanguage folder beside the executable, not from
            // the data root.
            ResManager.BasedResourceManager("LabXpert", resDirectory, null);
        }

        #region private methods       
        /// <summary>
        /// Upgrade模块，初始化
        /// </summary>
        private static void UpgradeInitializes()
        {
            //日志文件初始化，异常消息文件
            GenericLogger<ExceptionLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "UpgradeException.log", 10, 52428800);
            //正常日志消息文件
            GenericLogger<TraceLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "UpgradeTrace.csv", 10, 52428800);
        }

        /// <summary>
        /// ConfigKeeper初始化，以应用的设定路径为默认
        /// </summary>
        private static bool ConfigKeeperInitializes(string configFilePath)
        {
            // Only null or empty is rejected; whether the folder exists is not checked here.
            if (string.IsNullOrEmpty(configFilePath))
            {
                GenericLogger<TraceLogger>.RecordInfo("ConfigKeeperInitializes : configFilePath error!");
                return false;
            }

            GenericLogger<TraceLogger>.RecordInfo(configFilePath);


            // The version string passed here is the same as that of the last handler registered in
            // InitDoAction.
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, "1.33.00.12452");

            // Read-only configuration comes from the Config folder beside the executable. User
            // configuration is taken from UserConfig\Config under the data root given on the
            // command line.
            ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
            ConfigKeeper.UserConfigRootPath = Path.Combine(configFilePath, @"UserConfig\Config");

            //线程实体初始化
            ConfigProvider.InitializeUIThread(System.Threading.Thread.CurrentThread);

            return true;
        }




        /// <summary>
        /// 执行配置的更新
        /// </summary>
        private static void UpdateConfig()
        {
            string errorMsg = String.Empty;
            bool updateConfigFrameRet = false;
            try
            {
                // The handler list is built fresh for this single call.
                UpgradeHandleCollection handles = InitDoAction();
                GenericLogger<TraceLogger>.RecordInfo("Begin UpgradeConfigFrame");
                // The framework call receives every handler; how it picks and orders them for each
                // file is up to ConfigKeeper. Each handler reports back through its bool result
                // and out message.
                updateConfigFrameRet = ConfigKeeper.UpgradeConfigFrame(handles, out errorMsg);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
            finally
            {
                // Logged only when errorMsg is non-empty, so a false result with an empty message
                // leaves no trace entry. If the call throws, errorMsg keeps its empty starting
                // value.
                GenericLogger<TraceLogger>.RecordInfoIf(!string.IsNullOrEmpty(errorMsg), "Program.UpdateConfig:finished, error is {0}, updateConfigFrameRet is {1}.", errorMsg, updateConfigFrameRet);
            }

        }

        /// <summary>
        /// 升级前更改环境配置语言
        /// </summary>
        private static void PreUpgradeConfig()
        {
            bool updateCurLang = false;
            try
            {
                // A non-critical exception is logged and updateCurLang stays false, but Main still
                // goes on to read the language and run the upgrade.
                updateCurLang = UpdateCurLanguage();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Program.PreUpgradeConfig:finished, updateCurLang is {0}.", updateCurLang);
            }
        }

                
        /// <summary>
        /// 语言设置
        /// </summary>
        private static bool UpdateCurLanguage()
        {
            bool updateOk = true;
            // On an upgrade the stored language is left alone, and the method returns true without
            // reading any configuration.
            if (!isUpdate)//新安装
            {
                EnvironmentConfig envcfg =
                ConfigProvider.ReadConfig<EnvironmentConfig>();
                MRLanguageType language;
                try
                {
                    // This Enum.Parse overload is case-sensitive. It throws on a null, empty or
                    // unknown name, and the catch below handles that case.
                    language = (MRLanguageType)Enum.Parse(typeof(MRLanguageType), deploylang);
                    envcfg.CurrLanguage = language;
                    GenericLogger<TraceLogger>.RecordInfo("envcfg.CurrLanguage = {0}", language);
                    updateOk = true;
                }
                catch (Exception exp)
                {
                    GenericLogger<TraceLogger>.RecordInfo("server deploylang is invalid{0}", exp.Message);
                    GenericLogger<TraceLogger>.RecordInfo("Set server default language to Chinese");
                    // A bad deployment language still gets a language written (Chinese), but the
                    // method will report false.
                    envcfg.CurrLanguage = MRLanguageType.Chinese;
                    updateOk = false;
                }

                GenericLogger<TraceLogger>.RecordInfo("End server language config set, lang = {0}.", envcfg.CurrLanguage);

                // The write result is kept apart from the parse result, so a parse failure and a
                // write failure both end up as false.
                bool updateRes = envcfg.UpdateConfig(false);
                GenericLogger<TraceLogger>.RecordInfo("Update EnvironmentConfig updateRes = {0}.", updateRes);
                
                // Example: a successful parse with a failed write gives false, and a failed parse
                // with a successful write also gives false; only both succeeding gives true.
                updateOk = updateOk ? updateRes : false;
            }
            return updateOk;
        }


        /// <summary>
        /// 升级后对配置做出修正
        /// </summary>
        private static void PostUpgradeConfig()
        {
            bool updateInstallDateRet = false;
            try
            {
                // Runs even when the upgrade frame reported failure, because UpdateConfig does not
                // pass its result back to Main.
                updateInstallDateRet = UpdateIntallDate();
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Program.PostUpgradeConfig:finished, updateInstallDateRet is {0}.", updateInstallDateRet);
            }
        }

        /// <summary>
        /// 更新安装日期
        /// </summary>
        private static bool UpdateIntallDate()
        {
            AutoBackupCfg autoBackCfg = new AutoBackupCfg();
            try
            {
                // UpdateConfig(true) is called before any property is set. If it throws, the catch
                // still assigns the install date.
                autoBackCfg.UpdateConfig(true);
                autoBackCfg.InstallDate = DateTimeHelper.Now;
                GenericLogger<TraceLogger>.RecordInfo("AutoBackCfg.InstallDate = {0}", autoBackCfg.InstallDate);
            }
            catch (Exception exp)
            {
                GenericLogger<TraceLogger>.RecordInfo("Server autoBackCfg is invalid{0}", exp.Message);
                GenericLogger<TraceLogger>.RecordInfo("Set server default Date to {0}", DateTimeHelper.Now);
                // Both paths leave InstallDate set to the current time, so the date saved by the
                // final call is the time of this run.
                autoBackCfg.InstallDate = DateTimeHelper.Now;
            }

            GenericLogger<TraceLogger>.RecordInfo("End server autoBackCfg config set, autoBackCfg.InstallDate = {0}.", autoBackCfg.InstallDate);
            // The method's result is the return value of this last UpdateConfig(false); the
            // outcome of the first call does not feed into it.
            return autoBackCfg.UpdateConfig(false);

        }        

        /// <summary>
        /// 添加对应版本的文件转换逻辑
        /// </summary>
        private static UpgradeHandleCollection InitDoAction()
        {
            // Each UpgradeBase pairs a version string with a handler of the form (FileTypeItem,
            // XmlDocument, out string) returning bool. Handlers are added in ascending version
            // order, ending with the version ConfigKeeper is initialised with. Every handler
            // filters by file name or file type and returns true for files it does not handle.
            UpgradeHandleCollection handles = new UpgradeHandleCollection();            
            //1.11.0.7057
            handles.Add(new UpgradeBase("1.11.0.7057", UpgradeConfigTo7057));
            //1.13.0.9149
            handles.Add(new UpgradeBase("1.13.0.9149", UpgradeConfigTo9149));
            //1.17.0.12140
            handles.Add(new UpgradeBase("1.17.0.12140", UpgradeConfigTo12140));
            //1.17.0.13669
            handles.Add(new UpgradeBase("1.17.0.13669", UpgradeConfigTo13669));
            //1.24.00.8489
            handles.Add(new UpgradeBase("1.24.00.8489", UpgradeConfigTo8489));
            //1.25.00.8490
            handles.Add(new UpgradeBase("1.25.00.8490", UpgradeConfigTo8490));
            //1.27.00.14964
            handles.Add(new UpgradeBase("1.27.00.14964", UpgradeConfigTo14964));
            //1.28.00.15102
            handles.Add(new UpgradeBase("1.28.00.15102", UpgradeConfigTo15102));
            //1.33.00.6886
            handles.Add(new UpgradeBase("1.33.00.6886", UpgradeConfigTo6886));
            //1.33.00.9108
            handles.Add(new UpgradeBase("1.33.00.9108", UpgradeConfigTo9108));
            //1.33.00.10944
            handles.Add(new UpgradeBase("1.33.00.10944", UpgradeConfigTo10944));
            //1.33.00.11220
            handles.Add(new UpgradeBase("1.33.00.11220", UpgradeConfigTo11220));
            //1.33.00.12452
            handles.Add(new UpgradeBase("1.33.00.12452", UpgradeConfigTo12452));

            return handles;
        }
        /// <summary>
        /// add shortcut item, 1.27.00.14964
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private static bool UpgradeConfigTo14964(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            GenericLogger<TraceLogger>.RecordInfo("in 14964");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            // Only files of type UserSetConfig are processed; every other file passes through as a
            // success.
            if (ConfigType.UserSetConfig != fileItem.FileType)
            {
                errorMsg = string.Empty;
                return true;
            }

            errorMsg = string.Empty;

            XmlNode xmlNodeSC = ConfigKeeper.GetElement(xmlDocSrc, "ShortcutConfig") as XmlNode;
            if (null == xmlNodeSC)
            {
                errorMsg = string.Empty;
                return true;
            }
            XmlNode xmlNodeSCICs = ConfigKeeper.GetElement(xmlDocSrc, "ShortcutConfig/ShortcutItemCollections") as XmlNode;
            if (null == xmlNodeSCICs)
            {
                errorMsg = string.Empty;
                return true;
            }

            int itemCnt = 0;
            // Counts the items in all collections first. Items is looked up as a direct child by
            // exact name, so a collection without one adds nothing to the count.
            foreach (XmlNode icType in xmlNodeSCICs)
            {
                XmlNode icNodeItems = GetNodeSpecificChildNode(icType, "Items");
                if (null != icNodeItems)
                {
                    foreach (XmlNode node in icNodeItems)
                    {
                        ++itemCnt;
                    }
                }
            }
            // With no items anywhere, the whole ShortcutConfig element is emptied, attributes
            // included. The method then stops before adding defaults or the new collections.
            if (itemCnt <= 0)
            {
                xmlNodeSC.RemoveAll();
                return true;
            }

            // Exact, case-sensitive comparison with the text InitCurLanguage read. It decides
            // whether emptied collections get defaults and whether the new Gender and AgeUnit
            // items get spell codes.
            bool isCN = ("Chinese" == curLanguage);

            //将门诊号>病人类型>病人>住院号>检验号>样本编号>标本类型>医嘱类型>临床诊断>标本质量>标本情况>收费类型>列检类型>费别>字典项变成可修改配置
            List<string> dicPatientTypeContent  = new List<string> { ResManager.GetStrOrId("IDS_DATA_DICT_OUTPATIENT"), ResManager.GetStrOrId("IDS_DATA_DICT_INPATIENT"), ResManager.GetStrOrId("IDS_DATA_DICT_MEDICAL_EXAMINATION"), ResManager.GetStrOrId("IDS_DATA_DICT_STAT_SAMPLE") };
            // Each content list and its code list are read pairwise by position, so they must be
            // the same length: 4 patient types, 4 specimen types, 8 remarks and 3 charge types.
            // The contents are resolved through ResManager now, in the culture Main set, and are
            // stored as text.
            List<string> dicPatientTypeCode = new List<string> { "Mz", "Zy", "Tj", "Jz" };
            List<string> dicSpecimenContent = new List<string> { ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD"), ResManager.GetStrOrId("IDS_DATA_DICT_VENOUS_BLOOD"), ResManager.GetStrOrId("IDS_DATA_DICT_CAPILLARY_BLOOD"), ResManager.GetStrOrId("IDS_DATA_DICT_CORD_BLOOD") };
            List<string> dicSpecimenCode = new List<string> { "Xy", "Jmx", "Msx", "Qdx" };
            List<string> dicRemarkContent = new List<string> {  ResManager.GetStrOrId("IDS_DATA_DICT_LIPEMIA"), ResManager.GetStrOrId("IDS_DATA_DICT_HEMOLYTIC_SAMPLE"),ResManager.GetStrOrId("IDS_DATA_DICT_JAUNDICE"),ResManager.GetStrOrId("IDS_DATA_DICT_PLT_CLUMP"),
                ResManager.GetStrOrId("IDS_DATA_DICT_BLOOD_CLOT"),ResManager.GetStrOrId("IDS_DATA_DICT_RESULT_REEXAMED"),ResManager.GetStrOrId("IDS_DATA_DICT_REDRAWN_REEXAM"),ResManager.GetStrOrId("IDS_DATA_DICT_SMEAR_REVIEWED") };
            List<string> dicRemarkCode = new List<string> { "Zx", "Rx", "Hd", "Xxbjj", "Xnk", "Yfc", "Cxfc", "Ytp" };          
            List<string> dicCgtypelict = new List<string> { ResManager.GetStrOrId("IDS_DATA_DICT_SELF_PAY"), ResManager.GetStrOrId("IDS_DATA_DICT_MEDICARE"), ResManager.GetStrOrId("IDS_DATA_DICT_PUBLIC") };
            List<string> dicCgtypeCode = new List<string> { "Zf", "Yb", "Gf" };

            //清空中文条目下为英文标记的条目
            foreach (XmlNode icType in xmlNodeSCICs)
            {
                // In Remark collections, each item's Comment text becomes its Content and the
                // Comment is cleared. A missing Type, Content or Comment child throws here, and
                // this method does not catch it.
                XmlNode icTypeChild = icType.SelectSingleNode("Type");
                string icTypeText = icTypeChild.InnerText;
                if ("Remark" == icTypeText)
                {
                    XmlNode icNodeItems = GetNodeSpecificChildNode(icType, "Items");
                    if (null != icNodeItems)
                    {
                        foreach (XmlNode xmlNodeItem in icNodeItems)
                        {
                            string commentText = xmlNodeItem.SelectSingleNode("Comment").InnerText;
                            xmlNodeItem.SelectSingleNode("Content").InnerText = commentText;
                            xmlNodeItem.SelectSingleNode("Comment").InnerText = string.Empty;

                        }
                    }
                }
            }


            //移除空"content": "", "spell_code": ""条目(png中文的),备注中的2项
            foreach (XmlNode itemsCollections in xmlNodeSCICs)
            {
                // Empty items are collected first and removed afterwards, because removing
                // children while enumerating the same Items node would disturb the enumeration.
                // This runs after the Remark step, so a Remark item whose Comment was empty now
                // has both fields empty and is dropped.
                List<XmlNode> emptyXmlNodeList = new List<XmlNode>();
                XmlNode icNodeItems = GetNodeSpecificChildNode(itemsCollections, "Items");
                if (null != icNodeItems)
                {
                    foreach (XmlNode xmlNodeItem in icNodeItems)
                    {
                        string content = xmlNodeItem.SelectSingleNode("Content").InnerText;
                        string comment = xmlNodeItem.SelectSingleNode("Comment").InnerText;
                        if (string.IsNullOrEmpty(content) && string.IsNullOrEmpty(comment))
                        {
                            emptyXmlNodeList.Add(xmlNodeItem);
                        }
                    }
                }

                if (emptyXmlNodeList.Count > 0)
                {
                    emptyXmlNodeList.ForEach(
                        (p) =>
                        {
                            // Items is looked up again for each removed node; it is the same
                            // element the candidates were collected from.
                            XmlNode itemsNode = GetNodeSpecificChildNode(itemsCollections, "Items");
                            if (null != itemsNode)
                            {
                                itemsNode.RemoveChild(p);
                            }
                        });
                }
            }

            foreach (XmlNode itemsCollections in xmlNodeSCICs)
            {
                string strXmlNodeType = itemsCollections.SelectSingleNode("Type").InnerText;
                bool hasItems = false;
                // Codes restart at 1 in every collection and follow document order. Example: three
                // remaining items get Code values "1", "2" and "3".
                int iCode = 1;
                XmlNode itemsNode = GetNodeSpecificChildNode(itemsCollections, "Items");
                if (null != itemsNode)
                {
                    foreach (XmlNode xmlNode in itemsNode)
                    {
                        hasItems = true;
                        // Code, SpellCode and IsAllowUserDelete are appended after the existing
                        // Content and Comment, which matches the child order
                        // CreateShortcutItemNode uses for new items. Every existing item is marked
                        // deletable with "True".
                        XmlElement codeNode = xmlDocSrc.CreateElement("Code");
                        codeNode.InnerText = iCode.ToString();
                        xmlNode.AppendChild(codeNode);
                        iCode++;

                        XmlElement spellCodeNode = xmlDocSrc.CreateElement("SpellCode");
                        spellCodeNode.InnerText = String.Empty;
                        xmlNode.AppendChild(spellCodeNode);

                        XmlElement userDeleteNode = xmlDocSrc.CreateElement("IsAllowUserDelete");
                        userDeleteNode.InnerText = true.ToString();
                        xmlNode.AppendChild(userDeleteNode);
                    }
                }

                // Defaults are added only to collections left with no items after the clean-up,
                // and only on a Chinese install. Collections whose Type is not one of the four
                // names below stay empty.
                if (!hasItems && isCN)
                {
                    if ("PatientType" == strXmlNodeType)
                    {
                        int iIndex = 1;
                        while (iIndex <= dicPatientTypeContent.Count)
                        {
                            // Example: an emptied PatientType collection receives four items with
                            // Code "1" to "4", spell codes Mz, Zy, Tj and Jz, empty comments, and
                            // IsAllowUserDelete True.
                            XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc, dicPatientTypeContent[(iIndex - 1)], string.Empty, iIndex.ToString(), dicPatientTypeCode[(iIndex - 1)], true);
                            XmlNode node = GetNodeSpecificChildNode(itemsCollections, "Items");
                            if (null != node)
                            {
                                node.AppendChild(itemNode);
                            }
                            iIndex++;
                        }

                    }
                    if ("SpecimenType" == strXmlNodeType)
                    {
                        int iIndex = 1;
                        while (iIndex <= dicSpecimenContent.Count)
                        {
                            XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc, dicSpecimenContent[(iIndex - 1)], string.Empty, iIndex.ToString(), dicSpecimenCode[(iIndex - 1)], true);
                            XmlNode node = GetNodeSpecificChildNode(itemsCollections, "Items");
                            if (null != node)
                            {
                                node.AppendChild(itemNode);
                            }
                            iIndex++;
                        }
                    }
                    if ("Remark" == strXmlNodeType)
                    {

                        int iIndex = 1;
                        while (iIndex <= dicRemarkContent.Count)
                        {
                            XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc, dicRemarkContent[(iIndex - 1)], string.Empty, iIndex.ToString(), dicRemarkCode[(iIndex - 1)], true);
                            XmlNode node = GetNodeSpecificChildNode(itemsCollections, "Items");
                            if (null != node)
                            {
                                node.AppendChild(itemNode);
                            }
                            iIndex++;
                        }
                    }
                    if ("ChargeType" == strXmlNodeType)
                    {
                        int iIndex = 1;
                        while (iIndex <= dicCgtypelict.Count)
                        {
                            XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc,
                                dicCgtypelict[(iIndex - 1)],
                                String.Empty,
                                iIndex.ToString(),
                                dicCgtypeCode[(iIndex - 1)],
                                true);
                            XmlNode node = GetNodeSpecificChildNode(itemsCollections, "Items");
                            if (null != node)
                            {
                                node.AppendChild(itemNode);
                            }
                            iIndex++;
                        }
                    }
                }
            }

            // The new collections are built detached and appended at the end, after the loops
            // above, so the clean-up and numbering never touch them.
            XmlNode genderNode = CreateEmptyShortcutItemCollectionsNode(xmlDocSrc, "Gender");
            // Unlike the defaults above, these items store the resource ID strings themselves as
            // Content, not resolved text, and they are marked not deletable.
            string[] genders =new string[]{ "IDS_SAMPLE_INFO_MALE", "IDS_SAMPLE_INFO_FEMALE", "IDS_SAMPLE_INFO_GENDER_UNKNOWN"};
            string[] codeGenders =new string[]{ "M", "F", "Wz"};
            for (int iIndex = 1; iIndex <=genders.Length ; iIndex++)
            {
                // Spell codes are filled only on a Chinese install; otherwise they are empty.
                // Example: the second gender item gets Content IDS_SAMPLE_INFO_FEMALE and Code
                // "2", plus SpellCode F on Chinese.
                string spellcode = isCN ? codeGenders[iIndex - 1] : String.Empty;
                XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc, genders[iIndex - 1], String.Empty, iIndex.ToString(), spellcode, false);
                XmlNode node = GetNodeSpecificChildNode(genderNode, "Items");
                if (null != node)
                {
                    node.AppendChild(itemNode);
                }

            }

            xmlNodeSCICs.AppendChild(genderNode);

            XmlNode ageUnitNode = CreateEmptyShortcutItemCollectionsNode(xmlDocSrc, "AgeUnit");
            // Five age units with codes "1" to "5"; their spell codes are paired by position with
            // the array below.
            string[] ageUnits = new string[]{"IDS_SAMPLE_INFO_AGE_UNIT_YEAR", "IDS_SAMPLE_INFO_AGE_UNIT_MONTH", "IDS_SAMPLE_INFO_AGE_UNIT_WEEK", "IDS_SAMPLE_INFO_AGE_UNIT_DAY", "IDS_SAMPLE_INFO_AGE_UNIT_HOUR"};
            string[] codeUnits = new string[] { "S", "Y", "Z", "T", "Xs" };
            for (int iIndex = 1; iIndex <= ageUnits.Length ; iIndex++)
            {
                string spellcode = isCN ? codeUnits[iIndex - 1] : String.Empty;
                XmlNode itemNode = CreateShortcutItemNode(xmlDocSrc, ageUnits[iIndex - 1], String.Empty, iIndex.ToString(), spellcode, false);
                XmlNode node = GetNodeSpecificChildNode(ageUnitNode, "Items");
                if (null != node)
                {
                    node.AppendChild(itemNode);
                }
            }
            //末尾，补上年龄单位节点、床号类型节点、诊断类型节点
            xmlNodeSCICs.AppendChild(ageUnitNode);


            // BedNo and Diagnosis are added with only an empty Items list.
            XmlNode bedNoNode = CreateEmptyShortcutItemCollectionsNode(xmlDocSrc, "BedNo");
            xmlNodeSCICs.AppendChild(bedNoNode);


            XmlNode diagnosisNode = CreateEmptyShortcutItemCollectionsNode(xmlDocSrc, "Diagnosis");
            xmlNodeSCICs.AppendChild(diagnosisNode);

            // Reaching this point reports success with the empty error text set earlier.
            return true;
        }

        /// <summary>
        /// 获取ivdType元素下的array结点
        /// </summary>
        /// <param name="xmlDocDes"></param>
        /// <param name="ivdType"></param>
        /// <returns>参数无效抛异常，没有匹配的返回null，正确返回对应的节点</returns>
        private static XmlNode GetArrayNodeOfIvdType(XmlDocument xmlDocDes, string ivdType)
        {
            // Returns the first child of CurrentParamUnit/UnitCollections whose IVDType text
            // matches exactly (ordinal, case-sensitive). It returns null when none matches or the
            // collection node is absent. Callers reach the entry's parameter list through
            // ChildNodes[1] or its Items child.
            if (null == xmlDocDes)
                throw new ArgumentNullException("xmlDocDes");
            if (null == ivdType)
                throw new ArgumentNullException("ivdType");

            XmlNode unitCollections = ConfigKeeper.GetElement(xmlDocDes, "CurrentParamUnit/UnitCollections") as XmlNode;
            if (null != unitCollections)
            {
                foreach (XmlNode unitCollectionItemNode in unitCollections)
                {
                    // An entry without an IVDType child throws NullReferenceException here instead
                    // of being skipped.
                    string tmpIvdType = unitCollectionItemNode.SelectSingleNode("IVDType").InnerText;
                    if (tmpIvdType.Equals(ivdType))
                    {
                        return unitCollectionItemNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 添加对应版本的文件转换逻辑
        /// </summary>
        /// <param name="fileItem">处理的单个文件信息</param>
        /// <param name="xmlDocSrc">原始配置数据</param>
        /// <param name="errorMsg">错误消息</param>
        /// <returns>表示当前配置数据是否转换成功</returns>
        private static bool UpgradeConfigTo6886(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // Replaces the single PrintTemplateConfig setting in ParamDisplayConfig.xml with a
            // BloodCellPrintTemplateConfig element that holds one template per PrintReportType
            // value.
            GenericLogger<TraceLogger>.RecordInfo("in 6886");
            // The LIS file is set to protocol version 1 on every call, before the parameter checks
            // and the file-name filter, whichever file is being processed.
            UpgradeLisProtocolVersion();

            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamDisplayConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            //获取旧PrintTemplateConfig条目
            XmlNode xmlNodeDest = ConfigKeeper.GetElement(xmlDocSrc, "PrintTemplateConfig") as XmlNode;
            // A missing old node counts as success, even though a message is set.
            if (null == xmlNodeDest)
            {
                errorMsg = "old node is null!";
                return true;
            }
            XmlNode parentNode = xmlNodeDest.ParentNode;
            if(null == parentNode)
            {
                errorMsg = "root node is null!";
                return false;
            }
            try
            {
                NodeChange nc = null;
                if(null == nc)
                {
                    nc = (XmlNode node, string type, string paper, string hasImage, string totalPages, string title) =>
                    {
                        XmlNode templateNode = xmlDocSrc.CreateElement(type);
                        node.AppendChild(templateNode);

                        XmlNode paramNode = xmlDocSrc.CreateElement("Paper");
                        paramNode.InnerText = paper;
                        templateNode.AppendChild(paramNode);

                        XmlNode hasImageNode = xmlDocSrc.CreateElement("HasImage");
                        hasImageNode.InnerText = hasImage;
                        templateNode.AppendChild(hasImageNode);

                        XmlElement totalPagesNode = xmlDocSrc.CreateElement("TotalPages");
                        totalPagesNode.InnerText = totalPages;
                        templateNode.AppendChild(totalPagesNode);

                        XmlElement printTitleNode = xmlDocSrc.CreateElement("PrintTitle");
                        printTitleNode.InnerText = title;
                        templateNode.AppendChild(printTitleNode);
                    };
                }                
                NodeChange doNodeChange = nc;

                // Paper is read before the old node is detached. After the removal, a missing
                // Paper child means the old setting is dropped with no replacement template.
                XmlNode xmlNodeDestPaper = xmlNodeDest["Paper"];
                parentNode.RemoveChild(xmlNodeDest); ;
                if (null == xmlNodeDestPaper)
                {                    
                    return true;
                }

                Dictionary<PrintReportType, PrintTemplateParamOld> printParam = new Dictionary<PrintReportType, PrintTemplateParamOld>();
                // A settings object is built for every value of PrintReportType. Blood and Body
                // get their own resource titles, and Body starts at one page; any other type keeps
                // an empty title and two pages.
                foreach(PrintReportType reportType in Enum.GetValues(typeof(PrintReportType)))
                {
                    PrintTemplateParamOld param = new PrintTemplateParamOld();
                    switch (reportType)
                    {
                        case PrintReportType.Blood:
                            {
                                param.PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD");
                                break;
                            }
                        case PrintReportType.Body:
                            {
                                //这里显示原体液打印标题
                                param.PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BODYFLUID");
                                param.TotalPages = 1;
                                break;
                            }
                    }
                    printParam.Add(reportType, param);
                }

                string val = xmlNodeDestPaper.InnerText;
                // Only substrings are tested. Any value containing "A4" becomes A4 and everything
                // else becomes Letter; a value without "WithImage" turns images off and drops
                // every report to one page.
                if(val.Contains("A4"))
                {
                    foreach(PrintTemplateParamOld param in printParam.Values)
                    {
                        param.Paper = PrintPaper.A4;
                    }
                }
                else
                {
                    foreach (PrintTemplateParamOld param in printParam.Values)
                    {
                        param.Paper = PrintPaper.Letter;
                    }
                }
                // Example: an old value of A4WithImage gives A4, HasImage True, two pages for
                // Blood and one for Body. LETTERNoImage gives Letter, HasImage False, and one page
                // for every type.
                if (val.Contains("WithImage"))
                {
                    foreach (PrintTemplateParamOld param in printParam.Values)
                    {
                        param.HasImage = true;
                    }
                }
                else
                {
                    foreach (PrintTemplateParamOld param in printParam.Values)
                    {
                        param.HasImage = false;                        
                        param.TotalPages = 1;
                    }
                }

                // Each child element is named after its report type and gets Paper, HasImage,
                // TotalPages and PrintTitle, in that order. The new section becomes the last child
                // of the old node's parent, not a node at the old position.
                var xmlNode = xmlDocSrc.CreateElement("BloodCellPrintTemplateConfig");
                foreach (PrintReportType reportType in printParam.Keys)
                {
                    PrintTemplateParamOld param = printParam[reportType];
                    doNodeChange(xmlNode, reportType.ToString(), param.Paper.ToString(), param.HasImage ? "True" : "False", param.TotalPages.ToString(), param.PrintTitle);
                }

                parentNode.AppendChild(xmlNode);               
            }
            catch(Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                // Non-critical failures report false, and by then the old node may already have
                // been removed from the document.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves PrintParamConfig and BloodCellPrintTemplateConfig in ParamDisplayConfig.xml into
        /// per-instrument arrays with BC60R_VET and BC75R_VET entries. It sets the LIS file to
        /// protocol version 2 before any check. Each parameter entry keeps the old children in
        /// order after a leading InstrumentType, so ChildNodes[1] and ChildNodes[2] of an entry are
        /// the old first and second children, as later indexed by
        /// UpgradeConfigParamDisplayConfigFor12452.
        /// </summary>
        private static bool UpgradeConfigTo9108(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            GenericLogger<TraceLogger>.RecordInfo("in 9108");
            UpgradeLisProtocolVersion(2);

            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamDisplayConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            //升级原始节点到新节点
            //获取原始元素
            XmlNode xmlNodePrintParamConfig = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig") as XmlNode;
            if (null == xmlNodePrintParamConfig)
            {
                errorMsg = "old node is null!";
                return true;
            }

            try
            {
                //克隆一份以备份
                XmlNode xmlNodePrintParamConfigClone = xmlNodePrintParamConfig.CloneNode(true);

                //移除节点数据
                xmlNodePrintParamConfig.RemoveAll();

                //创建完整的数组容器节点
                XmlElement newPrintParamConfig = xmlDocSrc.CreateElement("PrintParamNode");
                // Carries the same empty array attribute that every list node built in this file
                // gets.
                newPrintParamConfig.SetAttribute("array", string.Empty);
                xmlNodePrintParamConfig.AppendChild(newPrintParamConfig);

                //创建BC-60R元素节点
                XmlElement bc60Node = xmlDocSrc.CreateElement("PrintParamNode");
                newPrintParamConfig.AppendChild(bc60Node);

                //创建BC-60R的类型子节点
                XmlElement bc60TypeNode = xmlDocSrc.CreateElement("InstrumentType");
                bc60TypeNode.InnerText = "BC60R_VET";
                bc60Node.AppendChild(bc60TypeNode);

                //创建BC-75R元素节点
                XmlElement bc75Node = xmlDocSrc.CreateElement("PrintParamNode");
                newPrintParamConfig.AppendChild(bc75Node);

                //创建BC-75R的类型子节点
                XmlElement bc75TypeNode = xmlDocSrc.CreateElement("InstrumentType");
                bc75TypeNode.InnerText = "BC75R_VET";
                bc75Node.AppendChild(bc75TypeNode);
                

                // Each old child is copied into the BC75R entry first and the BC60R entry second.
                // At i == 0, the NrbcPercent and NrbcCount entries are removed from the backup's
                // BlReportParamsOrder between those two copies, so every later copy of that child,
                // including the BC60R one, lacks them.
                for (int i = 0; i < xmlNodePrintParamConfigClone.ChildNodes.Count; i++)
                {
                    //克隆到新增的结点
                    bc75Node.AppendChild(xmlNodePrintParamConfigClone.ChildNodes[i].CloneNode(true));

                    //当前版本BC-60R/L添加后处理，去掉nrbcCount/nrbcPercent项
                    if (0 == i)
                    {
                        //去掉目录下的nrbcCount/nrbcPercent
                        XmlNode bl = xmlNodePrintParamConfigClone["BlReportParamsOrder"];
                        // The index only advances when nothing was removed, because RemoveChild
                        // shifts the following children down by one.
                        for (int index = 0; index < bl.ChildNodes.Count;)
                        {
                            if ("NrbcPercent" == bl.ChildNodes[index].InnerText
                                || "NrbcCount" == bl.ChildNodes[index].InnerText)
                            {
                                bl.RemoveChild(bl.ChildNodes[index]);
                            }
                            else
                            {
                                ++index;
                            }
                        }
                    }

                    bc60Node.AppendChild(xmlNodePrintParamConfigClone.ChildNodes[i].CloneNode(true));

                }

                //获取原始元素
                XmlNode bloodPrintTemplateConfig = ConfigKeeper.GetElement(xmlDocSrc, "BloodCellPrintTemplateConfig") as XmlNode;
                // A missing template section still returns true, with PrintParamConfig already
                // rewritten above.
                if (null == bloodPrintTemplateConfig)
                {
                    errorMsg = "old node is null!";
                    return true;
                }

                // The untouched clone supplies the template parts. The live node is then reduced
                // to the Blood Paper value plus the new array.
                XmlNode clone = bloodPrintTemplateConfig.CloneNode(true);

                XmlNode blood = bloodPrintTemplateConfig["Blood"];
                if (null == blood)
                {
                    errorMsg = "blood node is null!";
                    return true;
                }
                XmlNode paperNode = blood["Paper"].CloneNode(true);


                if (null == paperNode)
                {
                    errorMsg = "paper node is null!";
                    return true;
                }

                //移除节点数据
                bloodPrintTemplateConfig.RemoveAll();
                // RemoveAll also strips the element's attributes. Afterwards its only direct
                // children are this shared Paper node and the array appended below.
                bloodPrintTemplateConfig.AppendChild(paperNode);

                NodeTemplateChange nt = null;
                if (null == nt)
                {
                    nt = (XmlNode node, string hasExplain, string hasHistory) =>
                    {
                        // Runs on the clone's parts. Paper moves up to the section level, a title
                        // equal to the old blood resource text is replaced with the new one, and
                        // three new children are appended.
                        node.RemoveChild(node["Paper"]);
                        //修改血液分析的标题
                        if (node["PrintTitle"].InnerText == ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD_OLD"))
                        {
                            node["PrintTitle"].InnerText = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD");
                        }

                        XmlElement reportExplainNode = xmlDocSrc.CreateElement("HasReportExplain");
                        reportExplainNode.InnerText = hasExplain;
                        node.AppendChild(reportExplainNode);

                        XmlElement historyNode = xmlDocSrc.CreateElement("HasHistory");
                        historyNode.InnerText = hasHistory;
                        node.AppendChild(historyNode);

                        //分析仪默认数据
                        var analyzerNode = xmlDocSrc.CreateElement("AnalyzerDisplay");
                        node.AppendChild(analyzerNode);
                    };
                }


                NodeTemplateChange doNodeChange = nt;

                // Only the Blood part turns on report explanation and history. A missing Body or
                // A1c part throws, and the method returns false.
                doNodeChange(clone["Blood"], "True", "True");
                doNodeChange(clone["Body"], "False", "False");
                doNodeChange(clone["A1c"], "False", "False");

                string[] instrumentTypes = new string[]{ "BC60R_VET", "BC75R_VET"};
                string[] names = new string[]{ "Quavito BC-60R Vet", "Quavito BC-75R Vet"};
                XmlElement templateNode = xmlDocSrc.CreateElement("BloodCellPrintTemplateNode");
                templateNode.SetAttribute("array", string.Empty);
                bloodPrintTemplateConfig.AppendChild(templateNode);

                // Two entries, paired by index with instrumentTypes and names.
                for (int i = 0; i < 2; i++)
                {
                    //创建模板元素节点
                    XmlElement templateItemNode = xmlDocSrc.CreateElement("BloodCellPrintTemplateNode");
                    templateNode.AppendChild(templateItemNode);

                    //创建类型子节点
                    XmlElement typeNode = xmlDocSrc.CreateElement("InstrumentType");
                    typeNode.InnerText = instrumentTypes[i];
                    templateItemNode.AppendChild(typeNode);

                    for (int j = 0; j < 3; j++)
                    {
                        // The clone's first three children are copied by position, not by name.
                        // Each copy's AnalyzerDisplay gets the display name of that entry's
                        // instrument.
                        XmlNode partNode = clone.ChildNodes[j].CloneNode(true);
                        partNode["AnalyzerDisplay"].InnerText = names[i];
                        templateItemNode.AppendChild(partNode);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }

            return true;
        }
        /// <summary>
        /// 默认项翻译
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private static bool UpgradeConfigTo10944(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // Forces the LIS protocol text to version 2 whatever its current value. Then, for
            // ParamDisplayConfig.xml, it replaces known literal AnalyzerDisplay labels in every
            // template entry with resource IDs.
            GenericLogger<TraceLogger>.RecordInfo("in 10944");
            //强制更新协议内容
            UpgradeLisProtocolVersion(2,true);

            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamDisplayConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode xmlNodeBloodCellPrintTemplateConfig = ConfigKeeper.GetElement(xmlDocSrc, "BloodCellPrintTemplateConfig") as XmlNode;
            if (null == xmlNodeBloodCellPrintTemplateConfig)
            {
                errorMsg = "old node is null!";
                return true;
            }

            try
            {
                // Only the first BloodCellPrintTemplateNode child is used. Its children are the
                // per-instrument entries built by UpgradeConfigTo9108.
                XmlNode arrayNodeBloodCellPrintTemplateConfig = xmlNodeBloodCellPrintTemplateConfig["BloodCellPrintTemplateNode"];
                if (null == arrayNodeBloodCellPrintTemplateConfig)
                {
                    errorMsg = "array node is null!";
                    return true;
                }

                for (int i = 0; i < arrayNodeBloodCellPrintTemplateConfig.ChildNodes.Count; i++)
                {
                    XmlNode tmpPrintParamNode = arrayNodeBloodCellPrintTemplateConfig.ChildNodes[i];

                    for (int j = 0; j < tmpPrintParamNode.ChildNodes.Count; j++)
                    {
                        XmlNode tmpParam = tmpPrintParamNode.ChildNodes[j];

                        // Each entry holds InstrumentType followed by template parts, and only the
                        // parts carry AnalyzerDisplay.
                        if (tmpParam.Name == "InstrumentType")
                        {
                            continue;
                        }

                        string analysisDisplay = tmpParam["AnalyzerDisplay"].InnerText;

                        // Matching is exact on the listed texts. The first group becomes
                        // IDS_COMMON_NAME and the second becomes
                        // IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY; any other text, such as an
                        // instrument display name, is left unchanged.
                        if (analysisDisplay == "名称" || analysisDisplay == "Name" || analysisDisplay == "Наимен")
                        {
                            tmpParam["AnalyzerDisplay"].InnerText = "IDS_COMMON_NAME";
                        }
                        else if (analysisDisplay == "不打印" || analysisDisplay == "Not print" || analysisDisplay == "Не печат.")
                        {
                            tmpParam["AnalyzerDisplay"].InnerText = "IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY";
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }

            return true;
        }


        /// <summary>
        /// UpgradeConfigTo11220
        ///         添加BC5000到用户配置
        /// </summary>
        private static bool UpgradeConfigTo11220(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For AnalyzerProtocolCfg.xml, adds an analyzer entry named by strAnalyzerName by
            // copying the last existing entry. If that name is already present, the file is left
            // unchanged.
            GenericLogger<TraceLogger>.RecordInfo("in 11220");
            UpgradeLisProtocolVersion();

            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;

            if (!fileItem.FileName.Equals("AnalyzerProtocolCfg.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode rootNode = ConfigKeeper.GetElement(xmlDocSrc, "AnalyzerProtocolCfg") as XmlNode;
            // A missing root is a silent success, but a missing Analyzer list under an existing
            // root is a failure.
            if (null == rootNode)
            {
                errorMsg = "root node is null!";
                return true;
            }

            XmlNode analyzerNode = ConfigKeeper.GetElement(xmlDocSrc, "AnalyzerProtocolCfg/Analyzer") as XmlNode;
            if (null == analyzerNode)
            {
                errorMsg = "analyzer node is null!";
                return false;
            }

            //填充数据
            string strAnalyzerName = "BC-5000 Vet";

            try
            {
                XmlNode cloneNode = null;
                XmlNode lastAnalyzerItemNode = null;
                bool alreadyExists = false;

                // The loop stops at the first match. Otherwise lastAnalyzerItemNode ends on the
                // final entry, which becomes both the template and the insertion point. Name is
                // compared exactly, and an entry without a Name child throws.
                foreach (XmlNode analyzerItemNode in analyzerNode)
                {
                    string nameNodeText = analyzerItemNode.SelectSingleNode("Name").InnerText;
                    if (nameNodeText.Equals(strAnalyzerName))
                    {
                        //节点已经存在
                        alreadyExists = true;
                        break;
                    }
                    lastAnalyzerItemNode = analyzerItemNode;
                }

                if (alreadyExists)
                {
                    //do nothing
                }
                else
                {
                    //move : 在指定位置处插入节点
                    cloneNode = lastAnalyzerItemNode.CloneNode(true);
                    // The copy keeps every other setting of the last analyzer and changes only
                    // Name, Support and DefaultProtocol. With no analyzer entries,
                    // lastAnalyzerItemNode stays null, the clone call throws, and the method
                    // returns false.
                    cloneNode.SelectSingleNode("Name").InnerText = strAnalyzerName;
                    cloneNode.SelectSingleNode("Support").InnerText = "LIS";
                    cloneNode.SelectSingleNode("DefaultProtocol").InnerText = "LIS";
                    analyzerNode.InsertAfter(cloneNode, lastAnalyzerItemNode);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 1.28.00.15102
        /// 增加节点到配置文件中
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private static bool UpgradeConfigTo15102(Quavito.Hematology.ConfigService.FileTypeItem fileItem, System.Xml.XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamUnitConfig.xml, adds a Saa unit collection with one SAA parameter in mg/L,
            // unless an IVDType equal to Saa in any letter case already exists.
            GenericLogger<TraceLogger>.RecordInfo("in 15102");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamUnitConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            // A missing unit collection list fails this step rather than being skipped.
            XmlNode arraynode = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/UnitCollections") as XmlNode;
            if (null == arraynode)
            {
                errorMsg = "arraynode is null!";
                return false;
            }

            bool isExists = false;
            try
            {
                // The scan covers every collection and does not stop at the first match; only an
                // exception thrown here fails the method.
                foreach (XmlNode unitCollectionNode in arraynode)
                {
                    string ivdType = unitCollectionNode.SelectSingleNode("IVDType").InnerText;
                    if (ivdType.Equals("Saa", StringComparison.OrdinalIgnoreCase))
                    {
                        isExists = true;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }

            if (isExists)
            {
                return true;
            }

            //创建节点
            XmlNode newNode = xmlDocSrc.CreateElement("UnitCollections");

            // The new collection follows the layout the other handlers read by position: IVDType
            // first, then the Items list at ChildNodes[1].
            XmlElement element = xmlDocSrc.CreateElement("IVDType");
            element.InnerText = "Saa";
            newNode.AppendChild(element);

            XmlElement arrayNode = xmlDocSrc.CreateElement("Items");
            arrayNode.SetAttribute("array", string.Empty);
            XmlNode childNode = CreateParamUnitItemNode(xmlDocSrc, "SAA", "mg/L");
            arrayNode.AppendChild(childNode);

            newNode.AppendChild(arrayNode);
           
            arraynode.AppendChild(newNode);

            return true;
        }
        
        //12140
        private static bool UpgradeConfigTo12140(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamUnitConfig.xml, adds a TncB parameter with unit 10^9/L to the BloodRoutine
            // collection when it is missing.
            GenericLogger<TraceLogger>.RecordInfo("in 12140");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamUnitConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode arraynode = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/UnitCollections") as XmlNode;
            if (null == arraynode)
            {
                errorMsg = "arraynode is null!";
                return false;
            }

            foreach (XmlNode unitCollectionNode in arraynode)
            {
                string ivdType = unitCollectionNode.SelectSingleNode("IVDType").InnerText;
                // Exact, case-sensitive match, unlike the Saa and Crp checks in the neighbouring
                // handlers.
                if (ivdType.Equals("BloodRoutine"))
                {
                    // The lookup returns the first collection with this IVDType. That is the node
                    // already in hand unless BloodRoutine appears more than once.
                    XmlNode xmlNodeOld = GetArrayNodeOfIvdType(xmlDocSrc, ivdType);
                    if (null == xmlNodeOld)
                    {
                        errorMsg = "UnitCollections is null!";
                        return false;
                    }

                    // ChildNodes[1] is taken as the Items list by position. An existing TncB ends
                    // the whole method with success.
                    foreach (XmlNode xmlNode in xmlNodeOld.ChildNodes[1])//Items node
                    {
                        string paramName = xmlNode.SelectSingleNode("ParamName").InnerText;
                        if (paramName.Equals("TncB"))
                        {
                            //配置文件已经有“TNC-B”了
                            return true;
                        }
                    }

                    // The new parameter is a copy of the last one, so any extra children it has
                    // are kept. An empty Items list makes LastChild null and this call throws;
                    // nothing in this method catches it.
                    XmlNode newXmlNode = xmlNodeOld.ChildNodes[1].LastChild.CloneNode(true);
                    newXmlNode.SelectSingleNode("ParamName").InnerText = "TncB";
                    newXmlNode.SelectSingleNode("Unit").InnerText = "10^9/L";
                    xmlNodeOld.ChildNodes[1].AppendChild(newXmlNode);

                    GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo12140: Add TNC-B Param XmlNode Success! The Node InnerText is {0}", ivdType);
                }
            }

            return true;
        }
        //13669
        private static bool UpgradeConfigTo13669(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamUnitConfig.xml, adds a DefaultCrp parameter to the Crp collection, using
            // the unit of the existing Crp parameter.
            GenericLogger<TraceLogger>.RecordInfo("in 13669");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamUnitConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            System.Xml.XmlNode arraynode = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/UnitCollections") as System.Xml.XmlNode;
            if (null == arraynode)
            {
                errorMsg = "arraynode is null!";
                return false;
            }

            foreach (System.Xml.XmlNode unitCollectionNode in arraynode)
            {
                string ivdType = unitCollectionNode.SelectSingleNode("IVDType").InnerText;
                // IVDType is matched ignoring case. The exact text found is then passed to the
                // case-sensitive lookup, so that lookup finds the entry.
                if (ivdType.Equals("Crp",StringComparison.OrdinalIgnoreCase))
                {
                    System.Xml.XmlNode xmlNodeOld = GetArrayNodeOfIvdType(xmlDocSrc, ivdType);
                    if (null == xmlNodeOld)
                    {
                        errorMsg = "UnitCollections is null!";
                        return false;
                    }

                    string unit = String.Empty;

                    XmlNode itemsArrayNode = xmlNodeOld.SelectSingleNode("Items");
                    if (null == itemsArrayNode)
                    {
                        errorMsg = "Items Array is null!";
                        return false;
                    }

                    // One pass both checks for an existing DefaultCrp, which ends the method, and
                    // remembers the Crp unit. If several Crp items exist, the last one's unit is
                    // used.
                    foreach (XmlNode xmlNode in itemsArrayNode)
                    {                          
                        string paramName = xmlNode.SelectSingleNode("ParamName").InnerText;
                        if (paramName.Equals("DefaultCrp"))
                        {
                            //用户配置文件已经有“DefaultCrp”了
                            return true;
                        }
                        else if (paramName.Equals("Crp"))
                        {
                            unit = xmlNode.SelectSingleNode("Unit").InnerText;
                        }
                    }

                    XmlNode newXmlNode = itemsArrayNode.LastChild.CloneNode(true);
                    newXmlNode.SelectSingleNode("ParamName").InnerText = "DefaultCrp";
                    // Example: a Crp item with unit mg/dL gives DefaultCrp in mg/dL. With no Crp
                    // item, or an empty unit, it falls back to mg/L.
                    newXmlNode.SelectSingleNode("Unit").InnerText = !string.IsNullOrEmpty(unit) ? unit : "mg/L";
                    itemsArrayNode.AppendChild(newXmlNode);

                    GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo13669: Add DefaultCrp Param XmlNode Success! The Node InnerText is {0}", ivdType);
                }
            }

            return true;
        }
        //9149
        private static bool UpgradeConfigTo9149(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamUnitConfig.xml, merges in the default unit file shipped beside the
            // executable. A missing CurUsedUnit is copied over, unknown IVD types are appended
            // whole, and known types receive any parameters they lack through AddParamUnit.
            GenericLogger<TraceLogger>.RecordInfo("in 9149");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamUnitConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }


            //InstallDictionarys/ParamUnitConfig.xml文件对象，用来保存新采血管参数config文件的内容
            XmlDocument InstallParamUnitDoc = new XmlDocument();
            InstallParamUnitDoc.XmlResolver = null;
            // The default file is chosen by the exact text "Chinese"; any other value, including
            // empty, picks the SI file. If the chosen file is missing, the FileStream constructor
            // throws, and this method does not catch it.
            string paramUnitConfigPath = curLanguage.Equals("Chinese") ? DefaultChineseParamUnitConfig : DefaultSIParamUnitConfig;
            using (FileStream fs = new FileStream(paramUnitConfigPath, FileMode.Open, FileAccess.Read))
            {
                InstallParamUnitDoc.Load(fs);
            }
            XmlNode arraynodeInstallParaUnit = ConfigKeeper.GetElement(InstallParamUnitDoc, "CurrentParamUnit/UnitCollections") as XmlNode;
            if (null == arraynodeInstallParaUnit)
            {
                errorMsg = "arraynode is null!";
                return false;
            }

            XmlNode curUsedUnitNode = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/CurUsedUnit") as XmlNode;
            if (null == curUsedUnitNode)
            {
                // Copies the first child of the default root's second child into the user root's
                // second child. This works only when both documents keep that same child order.
                XmlNode newNode = xmlDocSrc.ImportNode(InstallParamUnitDoc.DocumentElement.ChildNodes[1].ChildNodes[0], true);
                xmlDocSrc.DocumentElement.ChildNodes[1].AppendChild(newNode);

                GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo9149: Update XmlNode CurUsedUnit Success! The Node InnerText is {0}", newNode.InnerText);
            }

            // Walks the default collections, so entries that exist only in the user file are never
            // removed and are changed only by additions.
            foreach (XmlNode unitCollectionNkeNode in arraynodeInstallParaUnit)
            {
                string ivdType = unitCollectionNkeNode.SelectSingleNode("IVDType").InnerText;

                XmlNode arrayNodeOfIvdType = GetArrayNodeOfIvdType(xmlDocSrc, ivdType);
                //现有的配置文件中没有新的IVDType节点，追加到尾部
                if (null == arrayNodeOfIvdType)
                {
                    // The default collection is looked up again by IVDType, which gives its first
                    // entry of that type. ImportNode makes a deep copy owned by the user document
                    // before it is appended.
                    XmlNode arrayNodeNeedCopy = GetArrayNodeOfIvdType(InstallParamUnitDoc, ivdType);
                    XmlNode newNode = xmlDocSrc.ImportNode(arrayNodeNeedCopy, true);
                    XmlNode unitCollections = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/UnitCollections") as XmlNode;
                    if (null != unitCollections)
                    {
                        unitCollections.AppendChild(newNode);
                    }

                    GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo9149: Add XmlNode UnitCollections Success! The Node InnerText is {0}", ivdType);
                }
                //现有的配置文件中没有新的参数项，插入到对应的位置处
                else
                {                    
                    // Each parameter in the default collection's Items list is offered to
                    // AddParamUnit, which skips names already present and may adjust the unit.
                    foreach (XmlNode paramNode in unitCollectionNkeNode.ChildNodes[1])
                    {
                        AddParamUnit(xmlDocSrc, arrayNodeOfIvdType, paramNode);
                    }

                    GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo9149: Update XmlNode UnitCollections Success! The Node InnerText is {0}", ivdType);
                }
            }

            return true;
        }
        /// <summary>
        /// 获取设定参数的节点
        /// </summary>
        /// <param name="xmlDocSrc"></param>
        /// <param name="paramName"></param>
        /// <returns></returns>
        private static XmlNode GetParamNode(XmlDocument xmlDocSrc, string paramName)
        {
            // Returns the first parameter named paramName in any collection, searching collections
            // in document order and each one's ChildNodes[1]. The match is exact and
            // case-sensitive, and null means not found.
            if (null == xmlDocSrc)
            {
                throw new ArgumentNullException("xmlDocSrc");
            }

            if (null == paramName)
            {
                throw new ArgumentNullException("paramName");
            }

            XmlNode unitCollections = ConfigKeeper.GetElement(xmlDocSrc, "CurrentParamUnit/UnitCollections") as XmlNode;
            if (null != unitCollections)
            {
                foreach (XmlNode unitCollectionNkeNode in unitCollections)
                {
                    foreach (XmlNode paramlNode in unitCollectionNkeNode.ChildNodes[1])
                    {
                        string name = paramlNode.SelectSingleNode("ParamName").InnerText;
                        if (name.Equals(paramName))
                        {
                            return paramlNode;
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// 向指定的arrayNodeOfIvdTypeSrc参数列表添加paramSrc节点
        /// </summary>
        /// <param name="xmlDocSrc"></param>
        /// <param name="arrayNodeOfIvdTypeSrc"></param>
        /// <param name="paramDef"></param>
        private static void AddParamUnit(XmlDocument xmlDocSrc, XmlNode arrayNodeOfIvdTypeSrc, XmlNode paramDef)
        {
            // Adds one parameter from the default file to a user collection unless a parameter
            // with that name is already in that collection. The check covers only this collection,
            // not the rest of the document.
            if (null == arrayNodeOfIvdTypeSrc)
            {
                throw new ArgumentNullException("arrayNodeOfIvdType");
            }

            if (null == paramDef)
            {
                throw new ArgumentNullException("paramSrc");
            }

            string paramName = paramDef.SelectSingleNode("ParamName").InnerText;

            foreach (XmlNode paramNode in arrayNodeOfIvdTypeSrc.ChildNodes[1])
            {
                string nodeParamName = paramNode.SelectSingleNode("ParamName").InnerText;

                if (nodeParamName.Equals(paramName))
                {
                    //参数已经存在，不需要添加
                    return;
                }
            }

            // The import happens before the unit adjustment, so only the copy changes and the
            // default document stays as loaded.
            XmlNode newNode = xmlDocSrc.ImportNode(paramDef, true);

            // Unit sources are looked up across all collections before the new node is appended,
            // so the new parameter never serves as its own source. If no source exists, the unit
            // from the default file is kept.
            if (wbcGroup.Contains(paramName))
            {
                XmlNode paramNodeWbcX = GetParamNode(xmlDocSrc, "Wbc");
                if (null != paramNodeWbcX)
                {
                    //wbc组使用wbcx单位
                    newNode.SelectSingleNode("Unit").InnerText = paramNodeWbcX.SelectSingleNode("Unit").InnerText;
                }
            }

            if (neupercentGroup.Contains(paramName))
            {
                XmlNode neuPrentParamNode = GetParamNode(xmlDocSrc, "NeuPercent");
                if (null != neuPrentParamNode)
                {
                    newNode.SelectSingleNode("Unit").InnerText = neuPrentParamNode.SelectSingleNode("Unit").InnerText;
                }
            }
            
            if (crpGroup.Contains(paramName))
            {
                XmlNode crpParamNode = GetParamNode(xmlDocSrc, "Crp");
                if (null != crpParamNode)
                {
                    newNode.SelectSingleNode("Unit").InnerText = crpParamNode.SelectSingleNode("Unit").InnerText;
                }
            }

            // Appended at the end of the Items list, not at a position matching the default file.
            arrayNodeOfIvdTypeSrc.ChildNodes[1].AppendChild(newNode);
            GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo9149: Update XmlNode UnitCollections Success! The ParamNode is {0}, the Unit is {1}",
                newNode.SelectSingleNode("ParamName").InnerText, newNode.SelectSingleNode("Unit").InnerText);
        }
        //7057
        private static bool UpgradeConfigTo7057(FileTypeItem fileItem, XmlDocument doc, out string errorMsg)
        {
            // For user-set configuration, splits keys out of older combined files into their own
            // configuration files through ConfigKeeper.SplitToConfigWithFileName. There is one
            // call per file-and-key pair.
            GenericLogger<TraceLogger>.RecordInfo("in 7057");
            if (null == fileItem || null == doc)
            {
                errorMsg = "Invalid params!";
                return false;
            }

            if (ConfigType.UserSetConfig != fileItem.FileType)
            {
                errorMsg = string.Empty;
                return true;
            }
            errorMsg = string.Empty;

            bool splitAutoAuditConfig = false;
            bool splitVisitConfig = false;
            bool splitQCLimitMagnifyConfig = false;
            bool splitQCLostRuleConfig = false;
            bool splitMorphologyConfig = false;
            bool splitWbcCounterConfig = false;
            bool splitDisplayConfig = false;
            bool splitInstrumentTypesConfig = false;
            bool splitPrintParamConfig = false;
            bool splitPrintTemplateConfig = false;
            bool splitCurrentParamUnitConfig = false;
            bool splitServerTransmitConfig = false;
            bool splitSampleManagementConfig = false;
            bool splitQCComConfig = false;
            bool splitTATInfo = false;

            #region 将RuleConfig.xml按key分割
            // The same three flag values are passed to all fifteen split calls.
            bool isAppendToFile = false;
            bool toProcessPath = true;
            bool directoryMismatchClear = false;

            // Every split is attempted even after a failure. Each failure appends its own fragment
            // to errorMsg, so the message lists all failed keys.
            splitAutoAuditConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "RuleConfig.xml", "AutoAudit", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitAutoAuditConfig)
            { errorMsg += " AutoAuditConfig Split Wrong "; }
            splitVisitConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "RuleConfig.xml", "VisitConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitVisitConfig)
            {
                errorMsg += " VisitConfig Split Wrong ";
            }

            #endregion

            #region 将QcConfig.xml按key分割
            splitQCLimitMagnifyConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "QcConfig.xml", "QCLimitMagnifyConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitQCLimitMagnifyConfig)
            {
                errorMsg += " QCLimitMagnifyConfig Split Wrong ";
            }
            splitQCLostRuleConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "QcConfig.xml", "QCLostRuleConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitQCLostRuleConfig)
            {
                errorMsg += " QCLostRuleConfig Split Wrong ";
            }
            #endregion

            #region 将MicroConfig.xml按key分割
            splitMorphologyConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "MicroConfig.xml", "MorphologyConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitMorphologyConfig)
            {
                errorMsg += " MorphologyConfig Split Wrong ";
            }
            splitWbcCounterConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "MicroConfig.xml", "WbcCounterConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitWbcCounterConfig)
            {
                errorMsg += " WbcCounterConfig Split Wrong ";
            }
            #endregion

            #region 将ParamDisplayConfig.xml按key分割
            splitDisplayConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "ParamDisplayConfig.xml", "DisplayConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitDisplayConfig)
            {
                errorMsg += " DisplayConfig Split Wrong ";
            }
            splitInstrumentTypesConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "ParamDisplayConfig.xml", "InstrumentTypesConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitInstrumentTypesConfig)
            {
                errorMsg += " InstrumentTypesConfig Split Wrong ";
            }
            splitPrintParamConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "ParamDisplayConfig.xml", "PrintParamConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitPrintParamConfig)
            {
                errorMsg += " PrintParamConfig Split Wrong ";
            }
            // The BloodCellPrintTemplateConfig split is reported as PrintTemplateConfig in both
            // the error fragment and the log line.
            splitPrintTemplateConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "ParamDisplayConfig.xml", "BloodCellPrintTemplateConfig", isAppendToFile, toProcessPath, directoryMismatchClear);
            if (!splitPrintTemplateConfig)
            {
                errorMsg += " PrintTemplateConfig Split Wrong ";
            }
            #endregion

            #region 将ParamUnitConfig.xml按key分割
            splitCurrentParamUnitConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "ParamUnitConfig.xml", "CurrentParamUnit", isAppendToFile, toProcessPath, directoryMismatchClear);

            if (!splitCurrentParamUnitConfig)
            {
                errorMsg += " CurrentParamUnitConfig Split Wrong ";
            }
            #endregion

            #region 将LisConfig.xml 按key分割
            splitServerTransmitConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "LisConfig.xml", "ServerTransmitConfig", isAppendToFile, toProcessPath, directoryMismatchClear);

            if (!splitServerTransmitConfig)
            {
                errorMsg += " ServerTransmitConfig Split Wrong ";
            }

            splitSampleManagementConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "LisConfig.xml", "SampleManagementConfig", isAppendToFile, toProcessPath, directoryMismatchClear);

            if (!splitSampleManagementConfig)
            {
                errorMsg += " SampleManagementConfig Split Wrong ";
            }

            splitQCComConfig = ConfigKeeper.SplitToConfigWithFileName(fileItem, "LisConfig.xml", "QCComConfig", isAppendToFile, toProcessPath, directoryMismatchClear);

            if (!splitQCComConfig)
            {
                errorMsg += " QCComConfig Split Wrong ";
            }
            #endregion

            #region 将LabConfig.xml按key分割

            splitTATInfo = ConfigKeeper.SplitToConfigWithFileName(fileItem, "LabConfig.xml", "TATInfo", isAppendToFile, toProcessPath, directoryMismatchClear);

            if (!splitTATInfo)
            {
                errorMsg += " TATInfo Split Wrong ";
            }

            #endregion

            GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo7057:finished,splitAutoAuditConfig is {0},splitVisitConfig is {1}, "
            + "splitQCLimitMagnifyConfig is {2},splitQCLostRuleConfig is {3},splitMorphologyConfig is {4},splitWbcCounterConfig is {5}, "
            + "splitDisplayConfig is {6}, splitInstrumentTypesConfig is {7} splitPrintParamConfig is {8} splitPrintTemplateConfig is {9} " +
                "splitCurrentParamUnitConfig is {10} splitServerTransmitConfig is {11} splitSampleManagementConfig is {12} splitQCComConfig is {13} splitTATInfo is {14}",
                splitAutoAuditConfig, splitVisitConfig,
                splitQCLimitMagnifyConfig, splitQCLostRuleConfig, splitMorphologyConfig, splitWbcCounterConfig,
                splitDisplayConfig, splitInstrumentTypesConfig, splitPrintParamConfig, splitPrintTemplateConfig,
                splitCurrentParamUnitConfig, splitServerTransmitConfig, splitSampleManagementConfig, splitQCComConfig, splitTATInfo);

            // Success requires all fifteen splits. A single failure makes the handler return false
            // along with the collected message.
            if (splitAutoAuditConfig && splitVisitConfig
                && splitQCLimitMagnifyConfig
                && splitQCLostRuleConfig
                && splitMorphologyConfig
                && splitWbcCounterConfig
                && splitDisplayConfig
                && splitInstrumentTypesConfig
                && splitPrintParamConfig
                && splitPrintTemplateConfig
                && splitCurrentParamUnitConfig
                && splitServerTransmitConfig
                && splitSampleManagementConfig
                && splitQCComConfig
                && splitTATInfo)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        //12452
        private static bool UpgradeConfigTo12452(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // Runs the ReportExplainConfig step, then the ParamDisplayConfig step, on the same
            // file. The && operator skips the second step when the first returns false, and when
            // both run, errorMsg holds only the second step's text. Each step filters by its own
            // file name, so at most one of them changes a given file, but both update the LIS
            // file.
            return UpgradeConfigReportExplainConfigFor12452(fileItem, xmlDocSrc, out errorMsg) && UpgradeConfigParamDisplayConfigFor12452(fileItem, xmlDocSrc, out errorMsg);
        }

        private static bool UpgradeConfigReportExplainConfigFor12452(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ReportExplainConfig.xml, corrects two alarm entries in the System user entry. It
            // then adds whichever of the three default per-instrument user entries are missing,
            // each copied from System.
            GenericLogger<TraceLogger>.RecordInfo("in 12452 of UpgradeConfigForReportExplainConfig");
            UpgradeLisProtocolVersion();
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ReportExplainConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }
            XmlNode rootNode = ConfigKeeper.GetElement(xmlDocSrc, "ReportExplainContent") as XmlNode;
            if (null == rootNode)
            {
                errorMsg = "root node is null!";
                return true;
            }
            XmlNode userNode = ConfigKeeper.GetElement(xmlDocSrc, "ReportExplainContent/Users") as XmlNode;
            if (null == userNode)
            {
                errorMsg = "analyzer node is null!";
                return false;
            }
            // Number of alarm entries the BC5000_VET_DEFAULT copy keeps; later entries are removed
            // from that copy.
            int posCountsDefalut = 17;
            string[] types =
            {
                "BC60R_VET_DEFAULT",
                "BC75R_VET_DEFAULT",
                "BC5000_VET_DEFAULT"
            };
            // Every default type starts as missing, and the scan below marks the ones it finds.
            Dictionary<string, bool> typesCollection = new Dictionary<string, bool>();
            foreach (var item in types)
            {
                typesCollection.Add(item, false);
            }
            try
            {
                XmlNode systemNode = null;
                foreach (XmlNode childNode in userNode)
                {
                    string type = childNode.SelectSingleNode("type").InnerText;
                    if (types.Contains(type))
                    {
                        typesCollection[type] = true;
                    }
                    if ("System" == type)
                    {
                        systemNode = childNode;
                        // Positions are fixed: the System entry's second child holds the alarm
                        // list, and that list's second item is forced to the anemia alarm, with
                        // the same text for printing.
                        if("IDS_ALERT_ANEMIA" != systemNode.ChildNodes[1].ChildNodes[1].SelectSingleNode("Alarm").InnerText)
                        {
                            systemNode.ChildNodes[1].ChildNodes[1].SelectSingleNode("Alarm").InnerText = "IDS_ALERT_ANEMIA";
                            systemNode.ChildNodes[1].ChildNodes[1].SelectSingleNode("AlarmPrint").InnerText = "IDS_ALERT_ANEMIA";
                        }   
                        // If the last alarm is not the agglutination alarm, the last item is
                        // deep-copied, appended and rewritten, so it keeps any children not set
                        // here. A second run finds the agglutination alarm last and adds nothing.
                        if("IDS_ALERT_RBC_IAGGULUT" != systemNode.ChildNodes[1].LastChild.SelectSingleNode("Alarm").InnerText)
                        {
                            XmlNode cloneNode = systemNode.ChildNodes[1].LastChild.Clone();
                            systemNode.ChildNodes[1].InsertAfter(cloneNode, systemNode.ChildNodes[1].LastChild);
                            systemNode.ChildNodes[1].LastChild.SelectSingleNode("Alarm").InnerText = "IDS_ALERT_RBC_IAGGULUT";
                            systemNode.ChildNodes[1].LastChild.SelectSingleNode("AlarmPrint").InnerText = "IDS_ALERT_RBC_IAGGULUT";
                            systemNode.ChildNodes[1].LastChild.SelectSingleNode("ExplainCat").InnerText = "IDS_REPORT_EXPLAIN_RBC_IAGGULUT_CAT";
                            systemNode.ChildNodes[1].LastChild.SelectSingleNode("ExplainDog").InnerText = "IDS_REPORT_EXPLAIN_RBC_IAGGULUT_DOG";
                            systemNode.ChildNodes[1].LastChild.SelectSingleNode("ExplainOther").InnerText = "IDS_REPORT_EXPLAIN_RBC_IAGGULUT_OTHER";
                        }               
                    }                    
                    
                }
                // Defaults are built only after the scan, so each copy already includes the System
                // corrections above. With no System entry, systemNode stays null, the first
                // missing type throws, and the method returns false.
                int posCount = 0;
                List<XmlNode> childNodes = new List<XmlNode>();
                foreach (var item in typesCollection)
                {
                    if (false == item.Value)
                    {                       

                        var cloneNode = systemNode.CloneNode(true);
                        cloneNode.SelectSingleNode("type").InnerText = item.Key;
                        if("BC5000_VET_DEFAULT" == item.Key)
                        {
                            // Example: a System list of 20 alarms gives a BC5000 copy with alarms
                            // 1 to 17. Items 18 to 20 are collected first and removed afterwards.
                            foreach (XmlNode childNode in cloneNode.ChildNodes[1])
                            {
                                posCount += 1;
                                if (posCount > posCountsDefalut)
                                {
                                    childNodes.Add(childNode);
                                }
                            }
                            childNodes.ForEach((p) => { cloneNode.ChildNodes[1].RemoveChild(p); });
                        }
                        else if ("BC60R_VET_DEFAULT" == item.Key)
                        {                            
                            // The BC60R copy drops the last alarm, which after the step above is
                            // the agglutination entry. The BC75R copy keeps the full list.
                            XmlNode childNode = cloneNode.ChildNodes[1].LastChild;
                            cloneNode.ChildNodes[1].RemoveChild(childNode);
                        }   
                        // Each copy goes directly after System, so a copy inserted later ends up
                        // before the ones inserted earlier.
                        userNode.InsertAfter(cloneNode, systemNode);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }
            return true;
        }


        private static bool UpgradeConfigParamDisplayConfigFor12452(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamDisplayConfig.xml, adds a BC5000_VET print template and print parameter
            // entry and fills empty report parameter lists for BC60R_VET and BC75R_VET. It also
            // removes Modify children from the parameter entries.
            GenericLogger<TraceLogger>.RecordInfo("in 12452 of UpgradeConfigForParamDisplayConfig");
            UpgradeLisProtocolVersion();
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamDisplayConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }            
            XmlNode printParamConfigNode = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig") as XmlNode;
            XmlNode instrumentTypesConfigNode = ConfigKeeper.GetElement(xmlDocSrc, "InstrumentTypesConfig") as XmlNode;
            XmlNode printParamNode = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig/PrintParamNode") as XmlNode;
            XmlNode instrumentTypesNode = ConfigKeeper.GetElement(xmlDocSrc, "InstrumentTypesConfig/InstrumentTypes") as XmlNode;

            XmlNode printTemplateConfigNode = ConfigKeeper.GetElement(xmlDocSrc, "BloodCellPrintTemplateConfig") as XmlNode;
            XmlNode bloodCellPrintTemplateNode = ConfigKeeper.GetElement(xmlDocSrc, "BloodCellPrintTemplateConfig/BloodCellPrintTemplateNode") as XmlNode;


            List<XmlNode> nodes = new List<XmlNode>();
            nodes.Add(printParamConfigNode);
            nodes.Add(instrumentTypesConfigNode);
            nodes.Add(printParamNode);
            nodes.Add(instrumentTypesNode);
            nodes.Add(printTemplateConfigNode);
            nodes.Add(bloodCellPrintTemplateNode);
            // All six nodes must exist, including the list nodes built by UpgradeConfigTo9108.
            // Otherwise the file is left unchanged and the step fails.
            foreach (var item in nodes)
            {
                if(null == item)
                {
                    errorMsg = "Invalid node!";
                    return false;
                }
            }

            try
            {            
                bool hasBC5000 = false;

                //BloodCellPrintTemplateConfig存在BC5000模板则不再进行，否则进行新的模板添加
                foreach (XmlNode node in bloodCellPrintTemplateNode)
                {
                    if ("BC5000_VET" == node.SelectSingleNode("InstrumentType").InnerText)
                    {
                        hasBC5000 = true;
                        break;
                    }
                }
                if (!hasBC5000)
                {
                    // The new template is a copy of the first entry. Its ChildNodes[1] is the
                    // first template part after InstrumentType, which gets one page, the old blood
                    // title, and a display name resolved through ResManager.
                    XmlNode tempTemplate = bloodCellPrintTemplateNode.FirstChild.CloneNode(true);
                    tempTemplate.SelectSingleNode("InstrumentType").InnerText = "BC5000_VET";
                    tempTemplate.ChildNodes[1].SelectSingleNode("TotalPages").InnerText = "1";
                    tempTemplate.ChildNodes[1].SelectSingleNode("PrintTitle").InnerText = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD_OLD");
                    tempTemplate.ChildNodes[1].SelectSingleNode("AnalyzerDisplay").InnerText = ResManager.GetStrOrId("Quavito BC-5000 Vet");
                    bloodCellPrintTemplateNode.AppendChild(tempTemplate);
                }


                //PrintParamConfig、InstrumentTypesConfig没有BC60R类型报错
                XmlNode BC60Node = null;
                // The flag is reused for the print parameter list, which is checked independently
                // of the templates.
                hasBC5000 = false;
                // Default report orders, used only to fill lists that are empty; a list that
                // already has entries is never changed. This list has 33 names.
                List<string> blRepList = new List<string>()
                {
                    "Wbc",
                    "NeuCount",
                    "LymCount",
                    "MonCount",
                    "EosCount",
                    "BasCount",
                    "NeuPercent",
                    "LymPercent",
                    "MonPercent",
                    "EosPercent",
                    "BasPercent",
                    "Rbc",
                    "Hgb",
                    "Hct",
                    "Mcv",
                    "Mch",
                    "Mchc",
                    "RdwCV",
                    "RdwSD",
                    "Plt",
                    "Mpv",
                    "Pdw",
                    "Pct",
                    "Plcc",
                    "Plcr",
                    "Ipf",
                    "RetCount",
                    "RetPercent",
                    "Irf",
                    "Lfr",
                    "Mfr",
                    "Hfr",
                    "Rhe"
                };
                List<string> bdRepList = new List<string>()
                {
                    "WbcBf",
                    "RbcBf",
                    "MnCount",
                    "MnPercent",
                    "PmnCount",
                    "PmnPercent",
                    "TncbfCount"
                };
                List<string> nrbcList = new List<string>()
                {
                    "NrbcCount",
                    "NrbcPercent"
                };

                // BC75R_VET gets the 33 names followed by NrbcCount and NrbcPercent, 35 in all.
                List<string> bc75BlList = new List<string>();
                bc75BlList.AddRange(blRepList);
                bc75BlList.AddRange(nrbcList);
                List<string> bc75BdList = new List<string>()
                {
                    "WbcBf",
                    "TncbfCount",
                    "MnCount",
                    "PmnCount",
                    "MnPercent",
                    "PmnPercent",
                    "RbcBf"
                };
                // Walks every instrument entry of the PrintParamNode list.
                foreach (XmlNode item in printParamNode)
                {
                    //2017.08.09 根据评审结论，新增需求，新增该节点，其他打印机型均无该节点，目前2017.12.28 删除该判断，该节点无效
                    if(null != item.SelectSingleNode("Modify"))
                    {
                        // UpgradeConfigTo9108 copied every old PrintParamConfig child into each
                        // instrument entry, so a Modify value from the older layout can appear in
                        // each entry. It is removed wherever found.
                        item.RemoveChild(item.SelectSingleNode("Modify"));
                    }
                    //2017.08.17 根据需求该配置变更，添加BC5000节点
                    string instrumentType = item.SelectSingleNode("InstrumentType").InnerText;
                    if("BC5000_VET" == instrumentType)
                    {
                        hasBC5000 = true;
                    }
                    if ("BC60R_VET" == instrumentType)
                    {
                        // If several BC60R_VET entries exist, the last one found is kept.
                        // ChildNodes[1] and ChildNodes[2] are, by position, the lists that receive
                        // BlReportParamsOrder and BdReportParamsOrder elements here.
                        BC60Node = item;
                        //项目列表
                        if(0 == BC60Node.ChildNodes[1].ChildNodes.Count)
                        {
                            foreach (string str in blRepList)
                            {
                                XmlElement blParamNode = xmlDocSrc.CreateElement("BlReportParamsOrder");
                                blParamNode.InnerText = str;
                                BC60Node.ChildNodes[1].AppendChild(blParamNode);
                            }
                        }
                        if(0 == BC60Node.ChildNodes[2].ChildNodes.Count)
                        {
                            foreach (string str in bdRepList)
                            {
                                XmlElement blParamNode = xmlDocSrc.CreateElement("BdReportParamsOrder");
                                blParamNode.InnerText = str;
                                BC60Node.ChildNodes[2].AppendChild(blParamNode);
                            }
                        }                            
                    }
                    
                    if("BC75R_VET" == instrumentType)
                    {
                       
                        if(0 == item.ChildNodes[1].ChildNodes.Count)
                        {
                            foreach (string str in bc75BlList)
                            {
                                XmlElement blParamNode = xmlDocSrc.CreateElement("BlReportParamsOrder");
                                blParamNode.InnerText = str;
                                item.ChildNodes[1].AppendChild(blParamNode);
                            }
                        }
                        if(0 == item.ChildNodes[2].ChildNodes.Count)
                        {
                            foreach (string str in bc75BdList)
                            {
                                XmlElement bdParamNode = xmlDocSrc.CreateElement("BdReportParamsOrder");
                                bdParamNode.InnerText = str;
                                item.ChildNodes[2].AppendChild(bdParamNode);
                            }
                        }                        
                    }
                }                
                // Without a BC60R_VET entry there is no model for the BC5000 entry, so the step
                // fails, even though the lists above may already have been filled.
                if(null == BC60Node)
                {
                    return false;
                }
                // An existing BC5000_VET entry ends the step after the list filling above.
                if(hasBC5000)
                {
                    return true;
                }
                int count = 0;
                // Number of leading entries of the copied first list that the BC5000 entry keeps.
                int posCountsDefalut = 23;
                List<XmlNode> childNodes = new List<XmlNode>();
                XmlNode toAddPrintItem = BC60Node.CloneNode(true);
                toAddPrintItem.SelectSingleNode("InstrumentType").InnerText = "BC5000_VET";
                foreach (XmlNode childNode in toAddPrintItem.ChildNodes[1])
                {
                    // count is incremented before the comparison, so items 24 onward are
                    // collected. Example: a BC60R list filled from the 33 defaults keeps Wbc
                    // through Pct and drops the last ten, Plcc through Rhe.
                    if (posCountsDefalut < (count=count+1))
                    {
                        childNodes.Add(childNode);
                    }
                }
                childNodes.ForEach((p) => { toAddPrintItem.ChildNodes[1].RemoveChild(p); });
                // The copy's second list is emptied entirely. RemoveAll also drops that element's
                // attributes.
                toAddPrintItem.ChildNodes[2].RemoveAll();
                // Placed directly after the BC60R_VET entry.
                printParamNode.InsertAfter(toAddPrintItem, BC60Node);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                    throw;
                return false;
            }
            return true;
        }




        /// <summary>
        /// Edits the LIS communication file under the data root in place. It rewrites
        /// ProtocolVersion to the formatted name built below when forced, or when the old text
        /// contains lab or Lab, and it sets three display keys. A missing file, root or
        /// ProtocolVersion makes it return true without changes.
        /// </summary>
        private static bool UpgradeLisProtocolVersion(int version = 1, bool bForceReplace = false)
        {
            //获取Lis通用协议特定配置的路径
            string lisFilePath = Path.Combine(dataRootPath, LISFile);

            // 当文件存在的时候读取
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            if (File.Exists(lisFilePath))
            {
                using (FileStream fs = new FileStream(lisFilePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    xmlDoc.Load(fs);
                }

                XmlNode rootElement = ConfigKeeper.GetElement(xmlDoc, "CommunicationInfo") as XmlNode;
                if (null == rootElement)
                {
                    return true;
                }

                try
                {
                    XmlNode tempNode = rootElement["ProtocolVersion"];
                    if (null == tempNode)
                    {
                        return true;
                    }
                    string strVal = tempNode.InnerText;

                    var compareOld = "lab";
                    var compareOldNormal = "Lab";//大小写安装包都可能
                    var compareNew = string.Format("vetXpertHL7V{0}",version);

                    // Example: version 2 turns a value containing "Lab" into the formatted name
                    // ending in V2; with bForceReplace any value is replaced. IndexOf with a
                    // string argument compares using the current culture.
                    if (bForceReplace || strVal.IndexOf(compareOld) != -1 || strVal.IndexOf(compareOldNormal) != -1)
                    {
                        tempNode.InnerText = compareNew;
                    }

                    string displayBmp = "DisplayBmp";
                    Dictionary<string, string> displaies = new Dictionary<string, string>();
                    displaies.Add("HistGraph", displayBmp);
                    displaies.Add("ScatterGraph", displayBmp);
                    displaies.Add("IsPrintbitimgTrans", "True");                    
                    // If any of the three keys is missing, the method returns before Save, so
                    // nothing from this call reaches the file, not even the protocol change.
                    foreach(var display in displaies)
                    {
                        tempNode = rootElement[display.Key];
                        if(null == tempNode)
                        {
                            return true;
                        }
                        if(tempNode.InnerText != display.Value)
                        {
                            tempNode.InnerText = display.Value;
                        }
                    }

                    // The whole document is written back on every pass that reaches here, even
                    // when no value changed.
                    xmlDoc.Save(lisFilePath);
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                        throw;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first direct child whose Name equals childNodeName exactly, or null for a
        /// null node or no match. Unlike SelectSingleNode, it takes no XPath and never looks deeper
        /// than direct children.
        /// </summary>
        private static XmlNode GetNodeSpecificChildNode(XmlNode node, string childNodeName)
        {
            if (null == node)
            {
                return null;
            }

            XmlNode specificChildNode = null;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == childNodeName)
                {
                    specificChildNode = childNode;
                    break;
                }
            }

            return specificChildNode;
        }

        /// <summary>
        /// Builds a detached item element named Items with Content, Comment, Code, SpellCode and
        /// IsAllowUserDelete children, in that order; the flag is written as True or False. The
        /// caller appends it.
        /// </summary>
        private static XmlNode CreateShortcutItemNode(XmlDocument xmlDocSrc, string content, string comment, string code, string spellCode, bool isAllowUserDetete)
        {
            XmlNode itemNode = xmlDocSrc.CreateElement("Items");

            XmlElement contentEle = xmlDocSrc.CreateElement("Content");
            contentEle.InnerText = content;
            itemNode.AppendChild(contentEle);

            XmlElement commentEle = xmlDocSrc.CreateElement("Comment");
            commentEle.InnerText = comment;
            itemNode.AppendChild(commentEle);

            XmlElement codeEle = xmlDocSrc.CreateElement("Code");
            codeEle.InnerText = code; 
            itemNode.AppendChild(codeEle);

            XmlElement spellCodeEle = xmlDocSrc.CreateElement("SpellCode");
            spellCodeEle.InnerText = spellCode;
            itemNode.AppendChild(spellCodeEle);

            XmlElement isAllowUserDeleteEle = xmlDocSrc.CreateElement("IsAllowUserDelete");
            isAllowUserDeleteEle.InnerText = isAllowUserDetete.ToString();
            itemNode.AppendChild(isAllowUserDeleteEle);

            return itemNode;
        }

        /// <summary>
        /// Builds a detached collection with a Type child and an empty Items list carrying the
        /// array attribute. This is the shape GetNodeSpecificChildNode looks up when items are
        /// added.
        /// </summary>
        private static XmlNode CreateEmptyShortcutItemCollectionsNode(XmlDocument xmlDocSrc, string shortcutField )
        {
            XmlNode newShortcutItemCollectionsNode = xmlDocSrc.CreateElement("ShortcutItemCollections");

            XmlElement typeEle = xmlDocSrc.CreateElement("Type");
            typeEle.InnerText = shortcutField;
            newShortcutItemCollectionsNode.AppendChild(typeEle);

            XmlElement itemsEle = xmlDocSrc.CreateElement("Items");
            itemsEle.SetAttribute("array", string.Empty);
            newShortcutItemCollectionsNode.AppendChild(itemsEle);

            return newShortcutItemCollectionsNode;
        }

        /// <summary>
        /// Builds a detached parameter item with ParamName and Unit children, the layout that
        /// AddParamUnit and GetParamNode read.
        /// </summary>
        private static XmlNode CreateParamUnitItemNode(XmlDocument xmlDocSrc, string paramName, string paramUnit)
        {
            XmlNode itemNode = xmlDocSrc.CreateElement("Items");

            XmlElement paramNameEle = xmlDocSrc.CreateElement("ParamName");
            paramNameEle.InnerText = paramName;
            itemNode.AppendChild(paramNameEle);

            XmlElement paramUnitEle = xmlDocSrc.CreateElement("Unit");
            paramUnitEle.InnerText = paramUnit;
            itemNode.AppendChild(paramUnitEle);

            return itemNode;
        }        
        /// <summary>
        /// 1.24.00.8489
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private static bool UpgradeConfigTo8489(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For ParamDisplayConfig.xml, rebuilds the A1c report parameter order under
            // PrintParamConfig when its Modify flag is true.
            GenericLogger<TraceLogger>.RecordInfo("in 8489");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("ParamDisplayConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode printParamConfigNode = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig") as XmlNode;
            if (null == printParamConfigNode)
            {
                errorMsg = "print param config node is null.";
                return true;
            }


            XmlNode modifyNode = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig/Modify") as XmlNode;
            if (null == modifyNode)
            {
                errorMsg = "print param config modify node is null.";
                return true;
            }
            string modify = modifyNode.InnerText;
            bool isModify = false;
            // bool.TryParse accepts True or False in any letter case, with surrounding white
            // space. Other text fails the step, while a missing section or Modify node is treated
            // as nothing to do.
            if (!bool.TryParse(modify, out isModify))
            {
                errorMsg = "print param config modify node content error!";
                return false;
            }
            if (isModify == false)
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode a1cNode = ConfigKeeper.GetElement(xmlDocSrc, "PrintParamConfig/A1cReportParamsOrder") as XmlNode;
            // An existing A1c list is removed and replaced, not merged, so its previous order is
            // lost.
            if (a1cNode != null)
            {
                printParamConfigNode.RemoveChild(a1cNode);
            }

            XmlElement A1cNodeEle = xmlDocSrc.CreateElement("A1cReportParamsOrder");
            A1cNodeEle.SetAttribute("array", string.Empty);

            // The new list holds four entries in this order. Each is an A1cReportParamsOrder
            // element inside the list container of the same name.
            string[] a1cParamsName = new string[] { "Hba1cNgsp", "Hba1cIfcc", "Hbf", "Hba1" };

            foreach (string paramName in a1cParamsName)
            {
                XmlElement paramConfigNode = xmlDocSrc.CreateElement("A1cReportParamsOrder");
                paramConfigNode.InnerText = paramName;
                A1cNodeEle.AppendChild(paramConfigNode);
            }
            //末尾，补上A1c节点
            printParamConfigNode.AppendChild(A1cNodeEle);

            GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo8458: PrintParamConfig Add A1c ReportParams XmlNode Success! ");
            return true;
        }

        /// <summary>
        /// 在ServerTransmitConfig节点下补充AutoCommOccasion功能
        /// </summary>
        /// <param name="fileItem"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private static bool UpgradeConfigTo8490(FileTypeItem fileItem, XmlDocument xmlDocSrc, out string errorMsg)
        {
            // For LisConfig.xml, adds an AutoCommOccasion value under ServerTransmitConfig when
            // none is found.
            GenericLogger<TraceLogger>.RecordInfo("in 8490");
            if (null == fileItem || null == xmlDocSrc)
            {
                errorMsg = "Invalid params!";
                return false;
            }
            errorMsg = string.Empty;
            if (!fileItem.FileName.Equals("LisConfig.xml"))
            {
                errorMsg = string.Empty;
                return true;
            }

            XmlNode ServerTransmitConfigNode = ConfigKeeper.GetElement(xmlDocSrc, "ServerTransmitConfig") as XmlNode;
            if (null == ServerTransmitConfigNode)
            {
                errorMsg = "ServerTransmitConfig node is null.";
                return true;
            }
            XmlNode CommAfterCompleteNode = ConfigKeeper.GetElement(xmlDocSrc, "ServerTransmitConfig/CommAfterComplete") as XmlNode;
            if (null == CommAfterCompleteNode)
            {
                errorMsg = "ServerTransmitConfig CommAfterComplete node is null.";
                return true;
            }
            string modify = CommAfterCompleteNode.InnerText;
            bool hasAutoCommunication = false;
            // CommAfterComplete must parse as a bool, even though the value written below does not
            // depend on it.
            if (!bool.TryParse(modify, out hasAutoCommunication))
            {
                errorMsg = "ServerTransmitConfig CommAfterComplete nodec ontent error!";
                return false;
            }

            XmlNode autoCommOccasionNode = ConfigKeeper.GetElement(xmlDocSrc, "@ServerTransmitConfig/AutoCommOccasion") as XmlNode;
            if (autoCommOccasionNode == null)
            {
                // Both branches assign CommAfterSampleComplete, so every added node gets that
                // value.
                AutoCommOccasion autoCommOccasionValue = AutoCommOccasion.CommAfterSampleComplete;
                if (hasAutoCommunication == true)
                {
                    autoCommOccasionValue = AutoCommOccasion.CommAfterSampleComplete;
                }
                else
                {
                    autoCommOccasionValue = AutoCommOccasion.CommAfterSampleComplete;
                }
                XmlElement AuotCommOccasionNodeEle = xmlDocSrc.CreateElement("AutoCommOccasion");
                AuotCommOccasionNodeEle.InnerText = autoCommOccasionValue.ToString();
                ServerTransmitConfigNode.AppendChild(AuotCommOccasionNodeEle);


                GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo8490: Add AutoCommOccasion XmlNode Success! ");
            }
            else
            {
                // An existing node is kept as it is; the message is set, but the result is still
                // true.
                errorMsg = "ServerTransmitConfig AutoCommOccasion Node already exist!!";
                GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeConfigTo8490: AutoCommOccasion Node already exist! ");
                return true;
            }
            return true;
        }
        #endregion private methods                
    }
}
