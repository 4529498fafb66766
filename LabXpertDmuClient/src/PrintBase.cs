/*
 * Builds and runs print jobs on a PrintFun: Print and Preview first call InitPrintData, which
 * points PrintFun at the temp directory and sets its margin handling. It then reads the first
 * template and calls LoadData, and repeats the read and LoadData for each further template name.
 * PrintFun prints or previews only if every step succeeds, and then the picture files registered
 * through AddTmpPicFile are deleted. Template paths are built from the print template directory,
 * InstrumentCategory and the configured language. When PrintTemplateNames is empty, a
 * PrintTemplatePath set directly is used. The static helpers build ordered, padded parameter lists
 * for reports and choose alarm colours for values.
 */
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PrintPlatform.PrintFun;
using PrintPlatform.DrawObjs;
using System.Drawing;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 打印功能类
    /// </summary>
    public class PrintBase: IPrintTask
    {
        /// <summary>
        /// Starts as an empty array rather than null, so InitPrintData can count and index it
        /// without a null check.
        /// </summary>
        private string[] printTemplateNames = new string[0];

        /// <summary>
        /// Holds the paths registered through AddTmpPicFile until ClearTempFiles deletes them after
        /// a successful Print or Preview.
        /// </summary>
        private List<string> tmpPicFiles = new List<string>();//临时的文件列表

        /// <summary>
        /// 打印类构造函数
        /// </summary>
        public PrintBase()
        {
        }

        #region 对象属性

        /// <summary>
        /// 获取或设置打印模板完整路径
        /// </summary>
        protected string PrintTemplatePath
        {
            // InitPrintData overwrites this whenever PrintTemplateNames is non-empty, and after a
            // run it holds the path of the last template it tried.
            get;
            set;
        }

        /// <summary>
        /// 打印模板名组
        /// </summary>
        protected string[] PrintTemplateNames
        {
            get
            {
                return printTemplateNames;
            }
            set
            {
                // A null assignment is stored as an empty array, so the getter never returns null.
                if (value == null)
                {
                    printTemplateNames = new string[0];
                    return;
                }

                printTemplateNames = value;
            }
        }

        /// <summary>
        /// 仪器类型
        /// </summary>
        private InstrumentCategory instrumentCategory;

        /// <summary>
        /// GenerateTemplatePath uses its ToString text as one directory level of the template path.
        /// </summary>
        protected InstrumentCategory InstrumentCategory
        {
            get
            {
                return instrumentCategory;
            }
            set
            {
                instrumentCategory = value;
            }
        }

        #endregion

        #region IPrintTask 接口函数

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="printFun">PrintFun实体</param>
        public virtual void Print(PrintFun printFun)
        {
            // If any template or LoadData step fails, nothing is printed, and the registered temp
            // files stay in the list until a later successful run.
            if (InitPrintData(printFun))
            {
                printFun.Print();
                ClearTempFiles();
            }
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="printFun">PrintFun实体</param>
        public virtual void Preview(PrintFun printFun)
        {
            if (InitPrintData(printFun))
            {
                printFun.Preview();
                ClearTempFiles();
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 构造打印模板绝对路径
        /// </summary>
        /// <param name="templateName"></param>
        /// <returns></returns>
        protected string GenerateTemplatePath(string templateName)
        {
            // The configuration is read on each call, so the language in the path is the one
            // current when the job starts.
            Quavito.Hematology.ClientCommonTypes.EnvironmentConfig generalConfig = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();


            // For category C, language L and name "a" the path is PrintTemplateDir\C\L\a, with the
            // separator set by Path.Combine.
            string templatePath = Path.Combine(ApplicationEnvironment.PrintTemplateDir, InstrumentCategory.ToString(), generalConfig.CurrLanguage.ToString(), templateName);
            GenericLogger<TraceLogger>.RecordInfo(" {0}.GenerateTemplatePath:{1}", GetType().Name, templatePath);
            return templatePath;
        }

        /// <summary>
        /// 构造打印医院Logo图片绝对路径
        /// </summary>
        /// <param name="logoFileName"></param>
        /// <returns></returns>
        protected string GenerateLogoPath(string logoFileName)
        {
            string logoPath = PrintHelper.GetHospitalLogoPath(logoFileName);
            GenericLogger<TraceLogger>.RecordInfo(" {0}.GenerateLogoPath:{1}", GetType().Name, logoPath);
            return logoPath;
        }

        /// <summary>
        /// 构造医院公共目录
        /// </summary>
        /// <returns></returns>
        protected string GenerateHospitalPublicPath()
        {
            // Shared folder under the template directory that the manufacturer picture and
            // background pictures are resolved against.
            return Path.Combine(ApplicationEnvironment.PrintTemplateDir, "Hospital", "Public");
        }

        /// <summary>
        /// 构造厂商图片路径
        /// </summary>
        /// <returns></returns>
        protected string GenerateManufacturerGraphPath()
        {
            Quavito.Hematology.ClientCommonTypes.EnvironmentConfig generalConfig = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();
            // Every language other than Chinese falls back to the English folder, so only two
            // language folders are needed here.
            string languagr = (generalConfig.CurrLanguage.ToString() == "Chinese") ? "Chinese" : "English";
            string manufacturerGraphPath = Path.Combine(GenerateHospitalPublicPath(), languagr, "manufacturer.jpg");
            GenericLogger<TraceLogger>.RecordInfo(" {0}.GenerateManufacturerGraphPath:{1}", GetType().Name, manufacturerGraphPath);
            return manufacturerGraphPath;
        }

        /// <summary>
        /// 构造背景图路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected string GenerateBackgroundGraphPath(string fileName)
        {
            string backgroundPath = Path.Combine(GenerateHospitalPublicPath(), fileName);
            GenericLogger<TraceLogger>.RecordInfo(" {0}.GenerateBackgroundGraphPath:{1}", GetType().Name, backgroundPath);
            return backgroundPath;
        }

        /// <summary>
        /// 取得打印模板组
        /// </summary>
        /// <returns></returns>
        protected virtual string[] GenerateTemplateNames()
        {
            // The base version yields an empty array; subclasses override it to supply their own
            // names.
            List<string> templates = new List<string>();
            return templates.ToArray<string>();            
        }        

        /// <summary>
        /// 获取报告数据
        /// </summary>
        /// <param name="printFun">打印实体</param>
        /// <returns>是否获取成功</returns>
        protected virtual bool LoadData(PrintFun printFun)
        {
            // The base version reports failure, so InitPrintData stops and nothing is printed
            // until a subclass overrides this to fill the template.
            return false;
        }

        /// <summary>
        /// 处理打印机硬件边框的问题
        /// </summary>
        /// <param name="printFun"></param>
        protected virtual void InitRemovePrintHardMargin(PrintFun printFun)
        {
            // The base version turns hard-margin removal off; InitPrintData calls this before
            // reading any template, so an override takes effect for all templates.
            if (printFun != null)
            {
                printFun.SetRemovePrintHardMargin(false);
            }
        }

        /// <summary>
        /// 添加临时文件路径数组
        /// </summary>
        /// <param name="files"></param>
        protected void AddTmpPicFile(string[] files)
        {
            // A null or empty array adds nothing; each entry goes through the single-path overload
            // and its checks.
            if (files != null && files.Length > 0)
            {
                foreach (string item in files)
                {
                    AddTmpPicFile(item);
                }
            }
        }

        /// <summary>
        /// 添加临时文件路径
        /// </summary>
        /// <param name="file"></param>
        protected void AddTmpPicFile(string file)
        {
            // Null or empty paths are skipped, and duplicates are added once, so ClearTempFiles
            // tries each file only once.
            if (!string.IsNullOrEmpty(file)&&!tmpPicFiles.Contains(file))
            {
                tmpPicFiles.Add(file);
            }
        }

        #endregion

        #region  辅助方法

        /// <summary>
        /// 获取参数组包含的CellType类型
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="itemType"></param>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        protected static enParamCategoryContain GetParamCategoryContain(ParamModel[] parameters,ItemType itemType , InstrumentType instrumentType)
        {
            // The result stays Common unless exactly one cell series, RBC, is found among the
            // parameters.
            enParamCategoryContain paramCategoryContain = enParamCategoryContain.ParamContain_Common;
            CellSeriesType[] cellTypeArray = { CellSeriesType.WBC, CellSeriesType.RBC, CellSeriesType.PLT, CellSeriesType.RET };  //遍历参数组包含WBC,RBC,PLT,RET
            if (parameters != null)
            {
                List<CellSeriesType> cellTypeList = new List<CellSeriesType>();
                foreach (CellSeriesType cellType in cellTypeArray)
                {
                    // Runs one service query per cell series for the parameter names shown on
                    // reports, so four queries are made on each call.
                    string[] processDisplayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new ParamUseType[] { ParamUseType.RePort }, new CellSeriesType[] { cellType }, itemType, TestType.BloodRoutine, instrumentType);

                    foreach (ParamModel param in parameters)
                    {
                        // The break records a series once, on its first matching parameter, so
                        // cellTypeList never holds duplicates.
                        if (processDisplayParams.Contains(param.Name))
                        {
                            cellTypeList.Add(cellType);
                            break;
                        }
                    }
 
                }
                // If the parameters match only RBC names, the list is [RBC] and the result is RBC.
                // If they match WBC and RBC, or nothing at all, the result stays Common.
                if (cellTypeList.Count == 1 && cellTypeList[0] == CellSeriesType.RBC)
                {
                    paramCategoryContain = enParamCategoryContain.ParamContain_RBC;
                }
            }

            return paramCategoryContain;
        }

        /// <summary>
        /// 填充待显示参数列表
        /// </summary>
        protected static void FillParamModel(ParamModel[] parameters, List<ParamModel> paramModels, List<string> orderParams, ParamUseType useType, InstrumentType instrumentType, ItemType itemType, string analyzeMode = "CDR")
        {
            // If any argument is null, paramModels is left unchanged.
            if (parameters == null || paramModels == null || orderParams == null)
            {
                return;
            }

            string[] orderprameters = null;
            // Only blood items are regrouped by cell series; for other item types orderParams is
            // used in the order given.
            if (itemType== ItemType.Blood)
            {
                List<string> paraOrder = new List<string>();

                enParamCategoryContain EParamCategoryContain = GetParamCategoryContain(parameters, itemType, instrumentType);
                CellSeriesType[] cellTypeArray;
                // When only RBC parameters are present, only the RBC block is laid out. Otherwise
                // the analysis mode decides whether RET gets its own block after WBC, RBC and PLT.
                if (EParamCategoryContain == enParamCategoryContain.ParamContain_RBC)
                {
                    cellTypeArray = new CellSeriesType[] { CellSeriesType.RBC };
                }
                else if (analyzeMode == "CDR")
                {
                    cellTypeArray = new CellSeriesType[] { CellSeriesType.WBC, CellSeriesType.RBC, CellSeriesType.PLT, CellSeriesType.RET };
                }
                else
                {
                    cellTypeArray = new CellSeriesType[] { CellSeriesType.WBC, CellSeriesType.RBC, CellSeriesType.PLT };
                }

                for (int j = 0; j < cellTypeArray.Length; j++)
                {
                    // Counts the names in this block that are both listed for the series and
                    // present in parameters with the requested use type.
                    int nRealParam = 0;
                    List<CellSeriesType> TempCellTyps = new List<CellSeriesType>();
                    // On this instrument type, the RBC slot also lists RET parameters.
                    if (cellTypeArray[j] == CellSeriesType.RBC && instrumentType == InstrumentType.BC60R_VET)
                    {
                        // Passing both series here means a single query returns RBC and RET names
                        // together for this block.
                        TempCellTyps.Add(CellSeriesType.RBC);
                        TempCellTyps.Add(CellSeriesType.RET);
                    }
                    else
                    {
                        TempCellTyps.Add(cellTypeArray[j]);
                    }
                
                    orderprameters = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new ParamUseType[] { useType }, TempCellTyps.ToArray(), itemType, TestType.BloodRoutine, instrumentType);
                    // Names are taken in the order of orderParams, not in the server list order,
                    // and a name is kept only when a matching ParamModel exists.
                    foreach (var param in orderParams)
                    {
                       string targetname=orderprameters.FirstOrDefault(n => n == param);
                       if (targetname != null)
                       {
                           ParamModel param2= parameters.FirstOrDefault(n => n.ParamUseType == useType && n.Name == param);
                           if (param2 !=null )
                           {
                               paraOrder.Add(targetname);
                               nRealParam++;
                           }
                           
                       }
                           
                    }
                    
                    // For report output, each block is padded with blank entries up to the length
                    // of the server list. For example, a list of 5 names with 3 present adds 2
                    // blanks, so the block keeps its 5 slots.
                    if (useType == ParamUseType.RePort)
                    {
                        for (int i = 0; i < orderprameters.Length - nRealParam; i++)
                        {
                            paraOrder.Add(string.Empty);
                        }

                    }
                    
                }
                // Only the local reference is replaced; the caller's orderParams list is not
                // changed.
                orderParams = paraOrder;
            }
            foreach (var item in orderParams)
            {
                // An empty string marks a padding slot and becomes a blank ParamModel, keeping the
                // layout positions aligned.
                if (item == string.Empty)
                {
                    paramModels.Add(new ParamModel(new ParamObject()));
                }
                else
                {
                    // Names with no ParamModel of the requested use type are skipped.
                    ParamModel targetparam = parameters.FirstOrDefault(n => n.ParamUseType == useType && n.Name == item);
                    if (targetparam != null)
                    {
                        paramModels.Add(targetparam);
                    }
                }
            }
        }

        /// <summary>
        /// 返回打印文本格式
        /// </summary>
        /// <param name="alarm">高低值警报</param>
        /// <returns>字体格式</returns>
        protected static TextProperty GetPrintTextProperty(HighLowAlaram alarm)
        {
            // A high value gets red text and a low value gets blue text, both with PropertyFlag 4;
            // every other alarm value gets TextProperty.Empty.
            switch (alarm)
            {
                case HighLowAlaram.High:
                    return new TextProperty() { TexTColor = Color.Red.ToArgb(), PropertyFlag = 4u };
                case HighLowAlaram.Low:
                    return new TextProperty() { TexTColor = Color.Blue.ToArgb(), PropertyFlag = 4u };
                default:
                    return TextProperty.Empty;
            }
        }

        /// <summary>
        /// Derives the alarm for a history result from the model's limits, since the history value
        /// has no alarm of its own.
        /// </summary>
        protected static TextProperty GetHistoryPrintTextProperty(ParamModel model)
        {
            HighLowAlaram alarm = HighLowAlaram.None;
            // Only double results are checked; any other type keeps alarm None and plain
            // formatting.
            if (model.PrintHistoryResult is double)
            {
                double value = (double)model.PrintHistoryResult;
                // A limit of 0 or below disables that side of the check. For example, with High 10
                // and a value of 12 the alarm is High, so the text is red.
                if (model.High > 0 && value > model.High)
                {
                    alarm = HighLowAlaram.High;
                }
                else if (model.Low > 0 && value < model.Low)
                {
                    alarm = HighLowAlaram.Low;
                }
            }

            return GetPrintTextProperty(alarm);
        }

        #endregion

        /// <summary>
        /// Returns true only when every template path exists, every template is read and every
        /// LoadData call succeeds; each failure is logged with the path.
        /// </summary>
        private bool InitPrintData(PrintFun printFun)
        {
            // The temp directory is set before any template is read.
            printFun.SetPrintTempDir(PrintHelper.PrintTempPath);
            if (PrintTemplateNames != null && PrintTemplateNames.Count() > 0)
            {
                // The path is regenerated on each run, so a path set directly by a subclass is
                // used only when the name list is empty.
                PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);//模板一的路径
            }
            InitRemovePrintHardMargin(printFun);
            if (string.IsNullOrEmpty(PrintTemplatePath) || !File.Exists(PrintTemplatePath))
            {
                GenericLogger<TraceLogger>.RecordInfo("PrintBase.InitPrintData invalid path, PrintTemplatePath={0}.", PrintTemplatePath);
                return false;
            }

            // The first template is read with ReadTemplate; later ones are read with
            // ReadNextTemplate.
            if (!printFun.ReadTemplate(PrintTemplatePath))//读第一个模板
            {
                GenericLogger<TraceLogger>.RecordInfo("PrintBase.ReadTemplate fail, PrintTemplatePath={0}.", PrintTemplatePath);
                return false;
            }

            // LoadData runs once after each template is read, so an override can use
            // PrintTemplatePath to tell which template it is filling.
            if (!LoadData(printFun))
            {
                GenericLogger<TraceLogger>.RecordInfo("PrintBase.LoadData fail, PrintTemplatePath={0}.", PrintTemplatePath);
                return false;
            }

            if (PrintTemplateNames != null && PrintTemplateNames.Count() > 1)
            {
                // Stops at the first missing file or failed step; templates already read remain
                // loaded in printFun.
                for (int i = 1; i < PrintTemplateNames.Count(); i++)//读第N个模板
                {
                    PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[i]);//当前模板路径

                    if (string.IsNullOrEmpty(PrintTemplatePath) || !File.Exists(PrintTemplatePath))
                    {
                        GenericLogger<TraceLogger>.RecordInfo("PrintBase.InitPrintData invalid path, PrintTemplatePath={0}.", PrintTemplatePath);
                        return false;
                    }

                    if (!printFun.ReadNextTemplate(PrintTemplatePath, true))
                    {
                        GenericLogger<TraceLogger>.RecordInfo("PrintBase.ReadTemplate fail, PrintTemplatePath={0}.", PrintTemplatePath);
                        return false;
                    }

                    if (!LoadData(printFun))
                    {
                        GenericLogger<TraceLogger>.RecordInfo("PrintBase.LoadData fail, PrintTemplatePath={0}.", PrintTemplatePath);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 清除临时文件
        /// </summary>
        private void ClearTempFiles()
        {
            // A delete that fails with an IO or access error is logged and skipped, so the
            // remaining files are still tried.
            foreach (string file in tmpPicFiles)
            {
                if (File.Exists(file))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    #region CatchException
                    catch (IOException ex)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(ex);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(ex);
                    }
                    #endregion
                }
            }
            // The list is emptied even if some deletions failed, so those files are not tried
            // again.
            tmpPicFiles.Clear();
        }
    }
}
