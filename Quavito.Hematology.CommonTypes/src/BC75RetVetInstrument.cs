/*
 * Holds the fixed configuration of a second blood-routine instrument model behind
 * IBloodRoutineInstrument: report and research parameter names, WBC, RBC and PLT alert sets,
 * reagent types in an unprefixed set and an M6-prefixed set, analysis modes, graph types and the
 * mode tables for the LJ quality-control pages. A single static instance is built through a
 * private constructor, which filters the shared graph and mode tables once and caches the results
 * for UserGraphs and BloodModeAnalyseModeEntries. Most properties return the private collections
 * themselves. ReportParam, Alert and the two reagent unions build new arrays on each read, and
 * GetLJQcCountModes selects a QC mode table by channel.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// BC7500RetVetInstrument
    /// </summary>
    public class BC75RetVetInstrument : IBloodRoutineInstrument
    {
        /// <summary>
        /// 停机时可显示的图
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// 包含血液模式与对应分析模式关系的数组的存储数组
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// 报告白细胞参数
        /// </summary>
        private readonly string[] reportWBC = new[]
                                                  {
                                                      "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount",
                                                      "BasCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent",
                                                  };


        /// <summary>
        /// 报告红细胞参数
        /// </summary>
        private readonly string[] reportRBC = new[]
                                                  {
                                                      "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD"
                                                  };

        /// <summary>
        /// 报告血小板参数
        /// </summary>
        private readonly string[] reportPLT = new[]
                                                  {
                                                      "Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr", "Ipf"
                                                  };

        /// <summary>
        /// 报告网织红细胞参数
        /// </summary>
        private readonly string[] reportRET = new[]
                                                  {
                                                      "RetCount", "RetPercent", //网织红细胞
                                                      "Irf", "Lfr", "Mfr", "Hfr", "Rhe"
                                                  };

        /// <summary>
        /// 报告有核红细胞参数
        /// </summary>
        private readonly string[] reportNRBC = new[]
                                                   {
                                                       "NrbcCount", //有核红细胞数
                                                       "NrbcPercent", //有核红细胞百分比
                                                   };

        /// <summary>
        /// 研究用参数
        /// </summary>
        private readonly string[] researchParam = new[]
                                                      {
                                                          "RbcO", "PltO", "PltI",
                                                          "WbcO", "WbcD", "WbcN", "Rpi", "IpfCount","Mrv","PdwSD"
                                                      };


        /// <summary>
        /// 报告体液参数
        /// </summary>
        private readonly string[] reportBodyParam = new[]
                                                        {
                                                            "WbcBf", "TncbfCount","MnCount", "PmnCount", "MnPercent", "PmnPercent","RbcBf"
                                                        };

        /// <summary>
        /// 研究用体液参数
        /// </summary>
        private readonly string[] researchBodyParam = new string[] { };


        /// <summary>
        /// 白细胞报警
        /// 不同的机型的白细胞报警提示信息略有不同，比如没有RBC-LS的机型可能不需要提示4001，提示4002就可以了。
        /// 多数机型血小板导管同时负责白细胞的计数，所以4001和4002类似
        /// 白细胞的分类线混浊(7012)应该用分类混浊(5002)来表示，其实是分类报警
        /// 分类报警错误(2013)存在后3大项仪器无法给出相应的结果可以理解为分类结果异常(2007)+WBC直方图异常(2018)，分类报警提示不能出结果这个地方是自然语言模块做出的判断
        /// 虽然4007-4008和4013-4019都有可能触发2007-2008提示分类结果异常，但是不一定需要提示，比如机型支持4007-4008的NRBC分类出结果，另外NRBC%没有对应用白细胞分类混浊(7012)表示，而是使用提高有核红细胞（NRBC%）的检测灵敏度(5014)表示。
        /// 血小板导管和白细胞导管在机型上的整合程度要求加以考虑
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new[]
                                                        {
                                                            // 后3大项(分类,nlmh)计数结果不能获得
                                                            AbnormalAlert.SystError, 
                                                            // 预稀释后移液异常/环境温度异常
                                                            AbnormalAlert.StatusAbn, 
                                                            // 白细胞稀释异常
                                                            AbnormalAlert.AspirationLack, 
                                                            // 吸样异常
                                                            AbnormalAlert.AspirationError, 
                                                            // 白细胞各项计数异常减低
                                                            AbnormalAlert.Pancytopenia,
                                                            // 采血量异常
                                                            AbnormalAlert.AspirationAbnormal, 
                                                            // 白细胞数正常但白细胞分类计数异常
                                                            AbnormalAlert.DiffChannelError, 
                                                            // 白细胞直方图异常
                                                            AbnormalAlert.WbcScatterAbnormal,
                                                            // 采血量异常
                                                            AbnormalAlert.WnbAnalysisAbn, 
                                                            // 白细胞散点图异常
                                                            AbnormalAlert.WnbScatterAbnormal, 
                                                            // 白细胞检测采用红细胞溶血剂时白细胞数略有减低
                                                            AbnormalAlert.RbcLyseResist, 
                                                            // 白细胞Blasts%区域内有细胞
                                                            AbnormalAlert.Blasts,
                                                            //淋巴母细胞区域内有细胞
                                                            AbnormalAlert.LymphoBlasts, 
                                                            //幼稚粒细胞区域内有细胞
                                                            AbnormalAlert.ImmatureGran, 
                                                            //不典型淋巴细胞区域内有细胞
                                                            AbnormalAlert.AtypicalLym, 
                                                            // 见到异常淋巴细胞或原始/幼稚细胞
                                                            AbnormalAlert.AbnNrbc, 
                                                            // 白细胞左移报警
                                                            AbnormalAlert.LeftShift, 
                                                            // 白细胞检出片段,建议用显微镜复检
                                                            AbnormalAlert.WbcFragments,
                                                            //检出异常淋巴细胞或白血病细胞
                                                            AbnormalAlert.LipidParticles,
                                                            // 有核红细胞出现
                                                            AbnormalAlert.NrbcPresent, 
                                                            // 嗜碱性粒细胞增多
                                                            AbnormalAlert.Basophilia, 
                                                            //嗜酸性粒细胞增多
                                                            AbnormalAlert.Eosinophilia, 
                                                            //单核细胞增多
                                                            AbnormalAlert.Monocytosis,
                                                            //淋巴细胞增多
                                                            AbnormalAlert.Lymphocytosis,
                                                            //淋巴细胞减少
                                                            AbnormalAlert.Lymphopenia,
                                                            //中性粒细胞增多
                                                            AbnormalAlert.Neutrophilia,
                                                            //中性粒细胞减少
                                                            AbnormalAlert.Neutropenia,
                                                            // 白细胞增多
                                                            AbnormalAlert.WbcfLeukocytosis,
                                                            //白细胞减少
                                                            AbnormalAlert.WbcLeukocypenia
                                                        };

        /// <summary>
        /// 红细胞报警
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new[]
                                                        {
                                                            // RBC-CH值异常
                                                            AbnormalAlert.RbcCHError, 
                                                            // 红细胞通道/堵塞
                                                            AbnormalAlert.Clog, 
                                                            //HGB-CL值异常
                                                            AbnormalAlert.HgbCHError, 
                                                            // 可能存在RVB检测结果误差
                                                            AbnormalAlert.RetChannelError,
                                                            // RET-CL值过低
                                                            AbnormalAlert.RetScatterAbnormal, 
                                                            // 可能存在RVB检测结果误差
                                                            AbnormalAlert.RbcChannelError, 
                                                            // HGB检测结果可能受干扰因素影响
                                                            AbnormalAlert.HgbInterfere, 
                                                            // 红细胞凝集
                                                            AbnormalAlert.RbcAgglutination,
                                                            // RBC直方图有红细胞破坏现象
                                                            AbnormalAlert.Fragments, 
                                                            // 双相性红细胞波峰
                                                            AbnormalAlert.Dimorphologic, 
                                                            // RBC直方图异常
                                                            AbnormalAlert.RbcHist,
                                                            //可见异型红细胞（可能为大小不等红细胞）
                                                            AbnormalAlert.Anisocytosis, 
                                                            //小细胞低色素性贫血
                                                            AbnormalAlert.Hypochromia, 
                                                            // 疑似缺铁性贫血
                                                            AbnormalAlert.IronDeficiency,
                                                            // 大细胞性贫血
                                                            AbnormalAlert.Macrocytosis, 
                                                            // 小细胞性贫血
                                                            AbnormalAlert.Microcytosis, 
                                                            // 贫血
                                                            AbnormalAlert.Anemia,
                                                            // 红细胞增多
                                                            AbnormalAlert.Erythrocytosis, 
                                                            // 网织红细胞增多
                                                            AbnormalAlert.Reticulocytosis,
                                                            // 有红细胞内体
                                                            AbnormalAlert.InfectedRbc, 
                                                            //MCHC高于正常上限
                                                            AbnormalAlert.RbcHighMCHC,
                                                            //MCHC低于正常下限
                                                            AbnormalAlert.RbcLowMCHC
                                                        };
        
        /// <summary>
        /// 血小板报警
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new[]
                                                        {
                                                            // 血小板检测结果可能受干扰因素影响(EDTA-K2采血管)
                                                            AbnormalAlert.PltChannelError,
                                                            // 血小板检测结果可能受干扰因素影响(血小板光学通道采用柠檬酸盐保护剂的采血管)
                                                            AbnormalAlert.PltoCHError, 
                                                            // PLT通道成团影响
                                                            AbnormalAlert.PltClump, 
                                                            // PLT散点图异常
                                                            AbnormalAlert.PltScatter,
                                                            //PLT直方图异常
                                                            AbnormalAlert.PltHist,
                                                            //血小板增多
                                                            AbnormalAlert.Thrombocytosis, 
                                                            //血小板减少
                                                            AbnormalAlert.Thrombocytopenia
                                                        };

        /// <summary>
        /// BC-6000全血试剂类型
        /// </summary>
        private readonly ReagentType[] m60CbcRegTypes = new[]
                                                            {
                                                                ReagentType.REAGENTTYPE_6000_DS,
                                                                ReagentType.REAGENTTYPE_6000_LN, 
                                                                ReagentType.REAGENTTYPE_6000_LH,
                                                                ReagentType.REAGENTTYPE_6000_FN 
                                                            };

        /// <summary>
        /// BC-6200全血试剂类型
        /// </summary>
        private readonly ReagentType[] m6CbcRegTypes = new[]
                                                            {
                                                                ReagentType.REAGENTTYPE_6000_DS,
                                                                ReagentType.REAGENTTYPE_6200_LYSE_LN, 
                                                                ReagentType.REAGENTTYPE_6200_LYSE_LH,
                                                                ReagentType.REAGENTTYPE_6200_DYE_FN //6200无FN暂用FN代越
                                                            };
        /// <summary>
        /// BC-6000血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] m60DiffRegTypes = new[]
                                                             {
                                                                 ReagentType.REAGENTTYPE_6000_LD,
                                                                 ReagentType.REAGENTTYPE_6000_FD
                                                             };

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] m6DiffRegTypes = new[]
                                                            {
                                                                 ReagentType.REAGENTTYPE_6200_LYSE_LD,
                                                                 ReagentType.REAGENTTYPE_6200_DYE_FD
                                                             };

        /// <summary>
        /// 有核红细胞分类试剂类型
        /// </summary>
        private readonly ReagentType[] nrbcRegTypes = new ReagentType[]{};

        /// <summary>
        /// BC-6000网织红细胞分类试剂类型
        /// </summary>
        private readonly ReagentType[] m60RetRegTypes = new[]
                                                            {
                                                                ReagentType.REAGENTTYPE_6000_DR,
                                                                 ReagentType.REAGENTTYPE_6000_FR
                                                            };

        /// <summary>
        /// BC-6200网织红细胞分类试剂类型
        /// </summary>
        private readonly ReagentType[] m6RetRegTypes = new[]
                                                            {
                                                                ReagentType.REAGENTTYPE_6200_DILUENT_DR,
                                                                ReagentType.REAGENTTYPE_6200_DYE_FR
                                                            };


        /// <summary>
        /// BC-6000血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] m60BodyRegTypes = new[]
                                                             {
                                                                 ReagentType.REAGENTTYPE_6000_DS,
                                                                 ReagentType.REAGENTTYPE_6000_LD,
                                                                 ReagentType.REAGENTTYPE_6000_FD
                                                             };

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] m6BodyRegTypes = new[]
                                                             {
                                                                 ReagentType.REAGENTTYPE_6000_DS,
                                                                 ReagentType.REAGENTTYPE_6200_LYSE_LD,
                                                                 ReagentType.REAGENTTYPE_6200_DYE_FD
                                                             };

       

        /// <summary>
        /// 分析模式
        /// </summary>
        private readonly string[] analyseModes = new[]{"CD", "CDR"};

        /// <summary>
        /// 质控用分析模式
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType,string []> lJQcAnalyseModes=new Dictionary<InstrumentQCChannelType, string[]>
        {
            {InstrumentQCChannelType.BloodRoutine,new []{"CD" ,"CDR" ,"R"}},
            {InstrumentQCChannelType.BodyFluid,new []{"CD"}},
        };
        /// <summary>
        /// 图形数据类型
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = new[]
                                                              {
                                                                  GraphDataType.Rbc,
                                                                  GraphDataType.Plt, 
                                                                  GraphDataType.Diff, 
                                                                  GraphDataType.Ret, 
                                                                  GraphDataType.Wnb, 
                                                                  GraphDataType.RetExt, 
                                                                  GraphDataType.PltO
                                                              };

        /// <summary>
        /// 质控图项中LJ页面使用的需要设置的模式配置列表
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>>
            lJBloodRouteQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
                                           {
                                               {
                                                   SampleMode.Close,
                                                   new List<BloodMode>
                                                       {
                                                           BloodMode.WholeBlood,
                                                           BloodMode.TinyWholeBlood,
                                                           BloodMode.Prediluent
                                                       }
                                                   },
                                                   {
                                                    SampleMode.Auto,
                                                    new List<BloodMode>
                                                        {
                                                            BloodMode.WholeBlood
                                                        }
                                                    },
                                               
                                           };


        /// <summary>
        /// 质控图项中LJ页面使用的需要设置的模式配置列表
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>>
            lJBodyFluidQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
                                          { };

        /// <summary>
        /// 构造函数
        /// </summary>
        private BC75RetVetInstrument()
        {
            // Runs once, while the static instance is created. It widens this model's analysis
            // modes ("CD" and "CDR") with ExtendToIncludeLisCompatibleModes and filters the
            // Bc75RVetGraphs table by the result. This depends on analyseModes being set already,
            // which holds because C# runs instance field initializers before the constructor body.
            // Moving analyseModes into the constructor after this line would pass null instead.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc75RVetGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes));

            // Filters the serial mode table down to the entries for InstrumentType.BC75R_VET,
            // once, and stores them. If either call here throws, creating the static instance
            // fails and reading Instance raises TypeInitializationException.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc75RVetSerialEntries, new InstrumentType[] { InstrumentType.BC75R_VET });
        }

        /// <summary>
        /// 包含血液模式与对应分析模式关系的数组
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the array cached by the constructor, not the static table, so each read gets
            // the same filtered result and pays no filtering cost.
            get
            {
                // Shared array: writing into it would change what every caller sees, so treat it
                // as read-only.
                return bloodModeAnalyseModeCombine;
            }
        }


        /// <summary>
        /// BC_7500RetVet机型单例
        /// </summary>
        public static BC75RetVetInstrument Instance
        {
            // Every caller receives the single instance built by the static initializer. The
            // private constructor rules out other instances from outside the class.
            get
            {
                // By the time this runs, type initialization has set instance, and with it the
                // cached graph and mode tables.
                return instance;
            }
        }

        /// <summary>
        /// BC_7500RetVet机型实例
        /// </summary>
        private static BC75RetVetInstrument instance = new BC75RetVetInstrument();

        /// <summary>
        /// 图项章显示可用的
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            // Returns the graph entries filtered in the constructor, unlike a model that hands
            // back an unfiltered static table. To change which graphs appear, change analyseModes
            // or the source table, not this getter.
            get
            {
                // The same cached array on every read.
                return userGraphs;
            }
        }



        /// <summary>
        /// CRP检测报告参数
        /// </summary>
        public string[] CRPReportParam
        {
            // No CRP parameters for this model.
            get
            {
                // Builds a new zero-length array on each call instead of returning null, so
                // callers can iterate it without a check.
                return new string[] { };
            }
        }

        /// <summary>
        /// SAA检测报告参数
        /// </summary>
        public string[] SAAReportParam
        {
            // No SAA parameters either.
            get
            {
                // A new empty array per call, again never null.
                return new string[] { };
            }
        }

        /// <summary>
        /// 报告白细胞参数
        /// </summary>
        public string[] ReportWBC
        {
            // Eleven white-cell names: Wbc, five absolute counts, then the five matching
            // percentages. There are no immature-granulocyte entries. This is the shared array
            // that ReportParam copies first.
            get { return reportWBC; }
        }

        /// <summary>
        /// 报告红细胞参数
        /// </summary>
        public string[] ReportRBC
        {
            // Eight red-cell names, shared with ReportParam.
            get { return reportRBC; }
        }

        /// <summary>
        /// 报告血小板参数
        /// </summary>
        public string[] ReportPLT
        {
            // Seven platelet names, from Plt to Ipf.
            get { return reportPLT; }
        }

        /// <summary>
        /// 报告网织红细胞参数
        /// </summary>
        public string[] ReportRET
        {
            // Seven reticulocyte names: the two Ret values followed by five more.
            get { return reportRET; }
        }

        /// <summary>
        /// 报告有核红细胞参数
        /// </summary>
        public string[] ReportNRBC
        {
            // Two nucleated red cell names, the last group in ReportParam.
            get { return reportNRBC; }
        }

        /// <summary>
        ///  报告参数集合
        /// </summary>
        public string[] ReportParam
        {
            // Allocates a new combined array on each read, so the caller owns the result.
            get
            {
                // Fresh list per call, never cached.
                var ret = new List<string>();
                // WBC names occupy indexes 0 to 10 here, because this model reports 11 of them.
                ret.AddRange(reportWBC);
                // RBC names follow at 11 to 18, so "Rbc" is index 11. Any code that assumes a
                // fixed offset from another model would read the wrong name here.
                ret.AddRange(reportRBC);
                // PLT names take 19 to 25.
                ret.AddRange(reportPLT);
                // RET names take 26 to 32.
                ret.AddRange(reportRET);
                // NRBC names end the list at 33 and 34.
                ret.AddRange(reportNRBC);
                // Yields 35 names (11 + 8 + 7 + 7 + 2). Research and body-fluid names are
                // excluded, and repeats would be kept if any group shared a name.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// 研究用参数
        /// </summary>
        public string[] ResearchParam
        {
            // Ten research-only names, none of which appears in ReportParam.
            get { return researchParam; }
        }

        /// <summary>
        /// 报告体液参数
        /// </summary>
        public string[] ReportBodyParam { get { return reportBodyParam; } }

        /// <summary>
        /// 研究用体液参数
        /// </summary>
        public string[] ResearchBodyParam { get { return researchBodyParam; } }


        /// <summary>
        /// 白细胞报警
        /// </summary>
        public AbnormalAlert[] WBCAlert
        {
            // The 29 white-cell alerts, from SystError to WbcLeukocypenia. Alert copies them
            // first, in this order.
            get { return wBCAlert; }
        }

        /// <summary>
        /// 红细胞报警
        /// </summary>
        public AbnormalAlert[] RBCAlert
        {
            // The 22 red-cell alerts, starting with RbcCHError and ending with the two MCHC
            // alerts.
            get { return rBCAlert; }
        }

        /// <summary>
        /// 血小板报警
        /// </summary>
        public AbnormalAlert[] PLTAlert
        {
            // The seven platelet alerts, in the same order as the WBC and RBC groups leave them in
            // Alert, that is last.
            get { return pLTAlert; }
        }

        /// <summary>
        /// 报警集合
        /// </summary>
        public AbnormalAlert[] Alert
        {
            // Builds a new array on each read that joins the three groups.
            get
            {
                // New list per call.
                var ret = new List<AbnormalAlert>();
                // WBC alerts take indexes 0 to 28, with SystError at index 0.
                ret.AddRange(wBCAlert);
                // RBC alerts take 29 to 50, so RbcCHError lands at index 29.
                ret.AddRange(rBCAlert);
                // PLT alerts take 51 to 57, with PltChannelError at 51.
                ret.AddRange(pLTAlert);
                // Returns 58 alerts (29 + 22 + 7), keeping group order. AddRange would keep an
                // alert listed in two groups twice.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        public string[] AnalyseModes
        {
            // Only "CD" and "CDR". The constructor also reads this property to choose the user
            // graphs, so changing this array changes UserGraphs.
            get { return analyseModes; }
        }

        /// <summary>
        /// 系统内部分析模式
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            // A new zero-length array on each call, never null.
            get { return new string[] { }; }
        }



        /// <summary>
        /// BC_7500RetVet图形数据类型
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            // Seven graph types, from Rbc to PltO.
            get
            {
                // Shared array, not a copy.
                return graphDataTypes;
            }
        }

        /// <summary>
        /// 质控用分析模式
        /// </summary>
        public Dictionary<InstrumentQCChannelType,string []> LJQcAnalyseModes
        {
            // Two channel keys: BloodRoutine maps to "CD", "CDR" and "R", and BodyFluid maps to
            // "CD".
            get
            {
                // Indexing with any other channel throws KeyNotFoundException, so use TryGetValue.
                // The dictionary is shared across all callers.
                return lJQcAnalyseModes;
            }
        }

        /// <summary>
        /// BC-6000试剂类型
        /// </summary>
        public ReagentType[] ReagentTypes
        {
            // Joins the unprefixed (m60-prefixed) reagent groups into a new array on each read.
            // Body-fluid reagents are left out.
            get
            {
                // New list per call, so the returned array belongs to the caller.
                var ret = new List<ReagentType>();

                // Four whole-blood reagents at indexes 0 to 3.
                ret.AddRange(m60CbcRegTypes);
                // Two differential reagents at 4 and 5.
                ret.AddRange(m60DiffRegTypes);
                // nrbcRegTypes is empty, so no index shifts.
                ret.AddRange(nrbcRegTypes);
                // Two reticulocyte reagents at 6 and 7.
                ret.AddRange(m60RetRegTypes);
                // Eight entries in total (4 + 2 + 0 + 2).
                return ret.ToArray();
            }
        }

        /// <summary>
        /// BC-6200试剂类型
        /// </summary>
        public ReagentType[] M6ReagentTypes
        {
            // Same layout as ReagentTypes, built from the M6-prefixed groups.
            get
            {
                // Separate list, so this result shares no storage with ReagentTypes.
                var ret = new List<ReagentType>();

                // Four whole-blood entries. The first, REAGENTTYPE_6000_DS, is also first in
                // ReagentTypes, so that type appears in both unions.
                ret.AddRange(m6CbcRegTypes);
                // Two M6 differential reagents.
                ret.AddRange(m6DiffRegTypes);
                // This union reuses the unprefixed nrbcRegTypes, because the class has no M6
                // nucleated red cell list. It is empty, so nothing is added.
                ret.AddRange(nrbcRegTypes);
                // Two M6 reticulocyte reagents.
                ret.AddRange(m6RetRegTypes);
                // Eight entries, mirroring the unprefixed union index for index.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// BC-6000全血试剂类型
        /// </summary>
        public ReagentType[] CbcReagentTypes
        {
            // Returns the four m60 whole-blood reagents under the interface's unprefixed name.
            get { return m60CbcRegTypes; }
        }

        /// <summary>
        /// BC-6200全血试剂类型
        /// </summary>
        public ReagentType[] M6CbcReagentTypes
        {
            // The four M6 whole-blood reagents, sharing the diluent entry with the unprefixed
            // list.
            get { return m6CbcRegTypes; }
        }

        /// <summary>
        /// BC-6000血球分类试剂类型
        /// </summary>
        public ReagentType[] DiffReagentTypes
        {
            // Two differential reagents. Both are also in m60BodyRegTypes.
            get { return m60DiffRegTypes; }
        }

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        public ReagentType[] M6DiffReagentTypes
        {
            // Two M6 differential reagents, also present in m6BodyRegTypes.
            get { return m6DiffRegTypes; }
        }

        /// <summary>
        /// 有核红细胞分类试剂类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // A zero-length array, never null. The same array also feeds M6ReagentTypes.
            get { return nrbcRegTypes; }
        }

        /// <summary>
        /// BC-6000网织红细胞分类试剂类型
        /// </summary>
        public ReagentType[] RetReagentTypes
        {
            // Two reticulocyte reagents, from the m60 list.
            get { return m60RetRegTypes; }
        }

        /// <summary>
        /// BC-6200网织红细胞分类试剂类型
        /// </summary>
        public ReagentType[] M6RetReagentTypes
        {
            // Two M6 reticulocyte reagents.
            get { return m6RetRegTypes; }
        }

        /// <summary>
        /// BC-6000血球分类试剂类型
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            // Three body-fluid reagents: the shared diluent plus the two m60 differential
            // reagents, so this set overlaps CbcReagentTypes and DiffReagentTypes.
            get { return m60BodyRegTypes; }
        }

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        public ReagentType[] M6BodyReagentTypes
        {
            // The M6 body-fluid set: the shared diluent plus the two M6 differential reagents.
            get { return m6BodyRegTypes; }
        }

        /// <summary>
        /// 获得质控图项中LJ页面使用的需要设置的模式配置列表
        /// </summary>
        /// <param name="instrumentQCChannelType">质控通道类型</param>
        /// <returns>质控图项中LJ页面使用的需要设置的模式配置列表</returns>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Channels are checked in order against BloodRoutine and then BodyFluid. Any other
            // value falls through to the empty result.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                // Shared blood-routine table. Close maps to WholeBlood, TinyWholeBlood and
                // Prediluent, and Auto maps to WholeBlood only. There is no Manual key, so probe
                // it with TryGetValue.
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                // The body-fluid table has no entries, so the caller gets an empty dictionary,
                // just as for an unknown channel. It is a shared instance, though, while the
                // fallback below is new on each call.
                return lJBodyFluidQcCountModes;
            }

            // Fallback for any other channel: a new empty dictionary per call, never null, which a
            // caller may change without affecting anyone else.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
    }
}
