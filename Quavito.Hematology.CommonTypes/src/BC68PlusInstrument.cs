/*
 * Holds the fixed configuration of one blood-routine instrument model behind
 * IBloodRoutineInstrument: the parameter names it reports or keeps for research, its alerts
 * grouped into WBC, RBC and PLT sets, its reagent types in an unprefixed and an M6-prefixed set,
 * its analysis modes, its graph types and the mode tables used by the LJ quality-control pages. A
 * private constructor and one static instance mean every caller shares the same object, and so the
 * same arrays and dictionaries. Most properties return those private collections as they are.
 * ReportParam, Alert, ReagentTypes and M6ReagentTypes build a new concatenated array on each read,
 * and GetLJQcCountModes picks a QC mode table by channel type.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 6800plus机型数据
    /// </summary>
    public class BC68PlusInstrument : IBloodRoutineInstrument
    {
        /// <summary>
        /// 报告白细胞参数
        /// </summary>
        private readonly string[] reportWBC = new string[]
                                                  {
                                                      "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount",
                                                      "BasCount", "ImgCount",
                                                      "NeuPercent", "LymPercent", "MonPercent", "EosPercent",
                                                      "BasPercent", "ImgPercent"
                                                  };


        /// <summary>
        /// 报告红细胞参数
        /// </summary>
        private readonly string[] reportRBC = new string[]
                                                  {
                                                      "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD"
                                                  };

        /// <summary>
        /// 报告血小板参数
        /// </summary>
        private readonly string[] reportPLT = new string[]
                                                  {
                                                      "Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr", "Ipf"
                                                  };

        /// <summary>
        /// 报告网织红细胞参数
        /// </summary>
        private readonly string[] reportRET = new string[]
                                                  {
                                                      "RetCount", "RetPercent", //网织红细胞
                                                      "Irf", "Lfr", "Mfr", "Hfr", "Rhe"
                                                  };

        /// <summary>
        /// 报告有核红细胞参数
        /// </summary>
        private readonly string[] reportNRBC = new string[]
                                                   {
                                                       "NrbcCount",//有核红细胞数
                                                       "NrbcPercent",//有核红细胞百分比
                                                   };

        /// <summary>
        /// 研究用参数
        /// </summary>
        private readonly string[] researchParam = new[]
                                                     {
                                                         "HfcCount", "HfcPercent", "RbcO", "PltO", "PltI",
                                                         "WbcD", "WbcN", "InRCount", "InRPercent",
                                                         "PdwSD", "MicCount", "MicPercent", "MacCount", "MacPercent",
                                                         "Mrv", "WbcO",
                                                         "TncD", "ImeCount", "ImePercent",
                                                         "H_NRPercent", "L_NRPercent", "Nlr", "Plr", "TncN", "Rpi",
                                                         "H_Ipf", "IpfCount", "FrcCount", "FrcPercent",
                                                         "NeuX", "NeuY", "NeuZ", "LymX", "LymY", "LymZ", "MonX", "MonY",
                                                         "MonZ",
                                                         "Srbc", "Lrbc", "Smcv", "Lmcv", "Mchr", "Hdw", "Mpc", "Mpm",
                                                         "HyperPercent", "HypoPercent"          //研究参数
                                                     };


        /// <summary>
        /// 报告体液参数
        /// </summary>
        private readonly string[] reportBodyParam = new string[]
                                                          {
                                                              "WbcBf", "RbcBf",
                                                              "MnCount", "MnPercent", "PmnCount", "PmnPercent",
                                                              "TncbfCount"
                                                          };

        /// <summary>
        /// 研究用体液参数
        /// </summary>
        private readonly string[] researchBodyParam = new[]
                                                          {
                                                              "EosbfCount", "EosbfPercent", "NeuCountbf", "NeuPerbf",
                                                              "HfbfCount",
                                                              "HfbfPercent", "RbcbfR", "LybfCount", "LybfPercent",
                                                              "MobfCount", "MobfPercent"
                                                          };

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
                                                                 // 白细胞稀释异常
                                                                 AbnormalAlert.AspirationLack,
                                                                 // 吸样异常
                                                                 AbnormalAlert.AspirationError,
                                                                 // 后3大项(分类,nlmh)计数结果不能获得
                                                                 AbnormalAlert.SystError,
                                                                 // 预稀释后移液异常/环境温度异常
                                                                 AbnormalAlert.StatusAbn,
                                                                 // 采血量异常
                                                                 AbnormalAlert.WnbAnalysisAbn,
                                                                 // 白细胞数正常但白细胞分类计数异常
                                                                 AbnormalAlert.DiffChannelError,
                                                                 // 白细胞各项计数异常减低
                                                                 AbnormalAlert.Pancytopenia,
                                                                 // 白细胞检测采用红细胞溶血剂时白细胞数略有减低
                                                                 AbnormalAlert.RbcLyseResist,
                                                                 // 白细胞直方图异常
                                                                 AbnormalAlert.WbcScatterAbnormal,
                                                                 // 白细胞散点图异常
                                                                 AbnormalAlert.WnbScatterAbnormal,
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
                                                                 // 有核红细胞出现报警
                                                                 AbnormalAlert.NrbcPresent,
                                                                 // 白细胞检出片段,建议用显微镜复检
                                                                 AbnormalAlert.WbcFragments,
                                                                 //检出异常淋巴细胞或白血病细胞
                                                                 AbnormalAlert.LipidParticles,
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
                                                            // 红细胞通道或RBC管路堵塞
                                                            AbnormalAlert.Clog,
                                                            //HGB-CL值异常
                                                            AbnormalAlert.HgbCHError,
                                                            // 可能存在RBC检测结果误差
                                                            AbnormalAlert.RbcChannelError,
                                                            // RBC-CH值异常
                                                            AbnormalAlert.RbcCHError,
                                                            // RET检测结果可能受干扰因素影响
                                                            AbnormalAlert.RetChannelError,
                                                            // HGB检测结果可能受干扰因素影响
                                                            AbnormalAlert.HgbInterfere,
                                                            // 红细胞凝集
                                                            AbnormalAlert.RbcAgglutination,
                                                            // RBC直方图有红细胞破坏现象
                                                            AbnormalAlert.Fragments,
                                                            // 有红细胞内体
                                                            AbnormalAlert.InfectedRbc,
                                                            // 双相性红细胞波峰
                                                            AbnormalAlert.Dimorphologic,
                                                            // RBC直方图异常
                                                            AbnormalAlert.RbcHist,
                                                            // RET散点图异常
                                                            AbnormalAlert.RetScatterAbnormal,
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
                                                            AbnormalAlert.Reticulocytosis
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
        /// 全血试剂类型
        /// </summary>
        private readonly ReagentType[] cbcRegTypes = new[]
                                                         {
                                                             ReagentType.REAGENTTYPE_6800PLUS_DS,
                                                             ReagentType.REAGENTTYPE_6800PLUS_LN,
                                                             ReagentType.REAGENTTYPE_6800PLUS_LH,
                                                             ReagentType.REAGENTTYPE_6800PLUS_FN
                                                         };

        /// <summary>
        /// BC-6200全血试剂类型
        /// </summary>
        private readonly ReagentType[] m6CbcRegTypes = new[]
                                                           {
                                                               ReagentType.REAGENTTYPE_6800PLUS_DS,
                                                               ReagentType.REAGENTTYPE_6200_LYSE_LN,
                                                               ReagentType.REAGENTTYPE_6200_LYSE_LH,
                                                               ReagentType.REAGENTTYPE_6200_DYE_FN //6200无FN，暂用FN代越
                                                           };

        /// <summary>
        /// 血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] diffRegTypes = new[]
                                                          {
                                                              ReagentType.REAGENTTYPE_6800PLUS_LD,
                                                              ReagentType.REAGENTTYPE_6800PLUS_FD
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
        private readonly ReagentType[] nrbcRegTypes = new ReagentType[] { };

        /// <summary>
        /// BC-6200有核红细胞分类试剂类型
        /// </summary>
        private readonly ReagentType[] m6NrbcRegTypes = new ReagentType[] { };

        /// <summary>
        /// 网织红细胞分类试剂类型
        /// </summary>
        private readonly ReagentType[] retRegTypes = new[]
                                                         {
                                                             ReagentType.REAGENTTYPE_6800PLUS_DR,
                                                             ReagentType.REAGENTTYPE_6800PLUS_FR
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
        /// 血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] bodyRegTypes = new[]
                                                          {
                                                              ReagentType.REAGENTTYPE_6800PLUS_DS,
                                                              ReagentType.REAGENTTYPE_6800PLUS_LD,
                                                              ReagentType.REAGENTTYPE_6800PLUS_FD
                                                          };

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        private readonly ReagentType[] m6BodyRegTypes = new[]
                                                            {
                                                                ReagentType.REAGENTTYPE_6800PLUS_DS,
                                                                ReagentType.REAGENTTYPE_6200_LYSE_LD,
                                                                ReagentType.REAGENTTYPE_6200_DYE_FD
                                                            };

        /// <summary>
        /// 分析模式
        /// </summary>
        private readonly string[] analyseModes = new[]
                                                     {
                                                         "C", "CD", "CR", "CDR", "R", "CR8X", "CDR8X"
                                                     };


        /// <summary>
        /// 质控用分析模式
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]>
        {
            {InstrumentQCChannelType.BloodRoutine, new[]{"CD" ,"CDR" ,"R"}},
            {InstrumentQCChannelType.BodyFluid,new []{"CD"}},
        };

        /// <summary>
        /// 图形数据类型
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = new[]
                                                              {
                                                                  GraphDataType.Rbc,
                                                                  GraphDataType.Plt, GraphDataType.Diff,
                                                                  GraphDataType.Ret, GraphDataType.Wnb,
                                                                  GraphDataType.RetExt, GraphDataType.PltO, GraphDataType.RbcVhf, GraphDataType.RbcSct
                                                              };

        /// <summary>
        /// 质控图项中LJ页面使用的需要设置的模式配置列表
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>
            lJBloodRouteQcCountModes = new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>
                                           {
                                               {
                                                   SampleMode.Auto,
                                                   new System.Collections.Generic.List<BloodMode>
                                                       {
                                                           BloodMode.WholeBlood
                                                       }
                                                   },
                                                {
                                                    SampleMode.Manual,
                                                    new System.Collections.Generic.List<BloodMode>
                                                        {
                                                            BloodMode.WholeBlood,
                                                            BloodMode.Prediluent
                                                        }
                                                    },
                                           };


        /// <summary>
        /// Body-fluid counterpart of lJBloodRouteQcCountModes, returned by GetLJQcCountModes for
        /// the BodyFluid channel. It has a single key, SampleMode.Manual, which maps to the one
        /// mode BloodMode.BodyFluid, so body-fluid QC is configured only for manual sampling.
        /// Reading SampleMode.Auto through the indexer would throw KeyNotFoundException, so code
        /// that probes a sample mode should use TryGetValue or enumerate the entries. The
        /// blood-routine table has both Auto and Manual.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>
           lJBodyFluidQcCountModes = new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>
                                           {
                                               {
                                                   SampleMode.Manual,
                                                   new System.Collections.Generic.List<BloodMode>
                                                       {
                                                           BloodMode.BodyFluid
                                                       }
                                               },
                                           };


        /// <summary>
        /// 构造函数
        /// </summary>
        private BC68PlusInstrument()
        {
        }

        /// <summary>
        /// 包含血液模式与对应分析模式关系的数组
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the static table InstrumentModeCombine.Bc6800PlusEntries on every read, with
            // no filtering and no copy taken at construction. This property and any other code
            // reading that static field therefore refer to the same array object.
            get
            {
                return InstrumentModeCombine.Bc6800PlusEntries;
            }
        }



        /// <summary>
        /// 6800plus机型单例
        /// </summary>
        public static BC68PlusInstrument Instance
        {
            // Always yields the single object created by the static field initializer below. The
            // constructor is private, so code outside this class cannot create a second instance
            // with different arrays.
            get
            {
                // The field is declared after this property, but static field initializers run
                // during type initialization, so instance is already set before any code can read
                // this getter.
                return instance;
            }
        }
        /// <summary>
        /// 6800plus机型实例
        /// </summary>
        private static BC68PlusInstrument instance = new BC68PlusInstrument();



        /// <summary>
        /// 获取参考值 分析模式的关系
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            // Hands out the static AnalyzeUserGraphsEntry.Bc68pUserGraphs array directly on each
            // read. The entries are not filtered against this model's analyseModes, so every entry
            // in that table is offered as it stands.
            get
            {
                return AnalyzeUserGraphsEntry.Bc68pUserGraphs;
            }
        }

        /// <summary>
        /// CRP检测报告参数
        /// </summary>
        public string[] CRPReportParam { get { return new string[] { }; } }

        /// <summary>
        /// SAA检测报告参数
        /// </summary>
        public string[] SAAReportParam { get { return new string[] { }; } }

        /// <summary>
        /// 报告白细胞参数
        /// </summary>
        public string[] ReportWBC
        {
            // Returns the reportWBC array itself: 13 names, first Wbc and the six absolute counts
            // ending in Count, then the six matching Percent values. readonly fixes only the field
            // reference and not the elements, so callers must treat the array as read-only. A
            // write into it would change what every later caller sees, including ReportParam.
            get { return reportWBC; }
        }

        /// <summary>
        /// 报告红细胞参数
        /// </summary>
        public string[] ReportRBC
        {
            // Eight red-cell names starting with Rbc and Hgb. This is the shared array, not a
            // copy, so the read-only rule of ReportWBC applies here too.
            get { return reportRBC; }
        }

        /// <summary>
        /// 报告血小板参数
        /// </summary>
        public string[] ReportPLT
        {
            // Seven platelet names from Plt to Ipf. The array is shared with ReportParam, which
            // copies it in third position.
            get { return reportPLT; }
        }

        /// <summary>
        /// 报告网织红细胞参数
        /// </summary>
        public string[] ReportRET
        {
            // Seven reticulocyte names: the two Ret values first, then the five fraction and
            // related names. ReportParam places them directly after the platelet group.
            get { return reportRET; }
        }

        /// <summary>
        /// 报告有核红细胞参数
        /// </summary>
        public string[] ReportNRBC
        {
            // Two names, the nucleated red cell count and percentage. They form the last group of
            // ReportParam, at indexes 35 and 36.
            get { return reportNRBC; }
        }

        /// <summary>
        ///  报告参数集合
        /// </summary>
        public string[] ReportParam
        {
            // Unlike the single-group getters, this one allocates a new list and array on every
            // read. The result is the caller's own copy and may be changed freely, but each access
            // costs an allocation.
            get
            {
                // Starts empty and grows as each group is appended. It is never shared between
                // calls, so concurrent reads do not interfere with one another.
                var ret = new System.Collections.Generic.List<string>();
                // The append order fixes each name's index in the result. WBC takes 0 to 12, so
                // "Wbc" is index 0 and "ImgPercent" index 12.
                ret.AddRange(reportWBC);
                // RBC follows at 13 to 20, so "Rbc" is index 13. Reordering these calls would
                // shift every index a caller may rely on.
                ret.AddRange(reportRBC);
                // PLT names take 21 to 27, with "Plt" at index 21.
                ret.AddRange(reportPLT);
                // RET names take 28 to 34, with "RetCount" at index 28.
                ret.AddRange(reportRET);
                // NRBC closes the list at 35 and 36. Research and body-fluid names are never added
                // here.
                ret.AddRange(reportNRBC);
                // Yields 37 names (13 + 8 + 7 + 7 + 2). AddRange does not remove repeats, so a
                // name placed in two groups would appear twice.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// 研究用参数
        /// </summary>
        public string[] ResearchParam
        {
            // Returns the 48 research-only names. None of them is part of ReportParam, so code
            // that wants both must join the two arrays itself.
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
            // The 28 white-cell alerts in declaration order, starting with AspirationLack and
            // ending with WbcLeukocypenia. This is the shared array that Alert copies first.
            get { return wBCAlert; }
        }

        /// <summary>
        /// 红细胞报警
        /// </summary>
        public AbnormalAlert[] RBCAlert
        {
            // The 20 red-cell alerts, from Clog through Reticulocytosis. Alert places them right
            // after the WBC group.
            get { return rBCAlert; }
        }

        /// <summary>
        /// 血小板报警
        /// </summary>
        public AbnormalAlert[] PLTAlert
        {
            // The seven platelet alerts, from PltChannelError to Thrombocytopenia. They form the
            // last group of Alert.
            get { return pLTAlert; }
        }

        /// <summary>
        /// 报警集合
        /// </summary>
        public AbnormalAlert[] Alert
        {
            // Builds a fresh combined array on each read, so callers may modify the result without
            // affecting the three source arrays.
            get
            {
                // A new list per call. Nothing is cached between reads, so the result always
                // reflects the current contents of the three arrays.
                var ret = new List<AbnormalAlert>();
                // WBC alerts fill indexes 0 to 27, with AspirationLack at index 0.
                ret.AddRange(wBCAlert);
                // RBC alerts fill 28 to 47, so Clog lands at index 28.
                ret.AddRange(rBCAlert);
                // PLT alerts fill 48 to 54, with PltChannelError at index 48.
                ret.AddRange(pLTAlert);
                // Returns 55 alerts (28 + 20 + 7). AddRange keeps any alert listed in two groups
                // twice; no such repeat exists in these three lists.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        public string[] AnalyseModes
        {
            // The seven analysis mode codes of this model, including "R" and the two codes ending
            // in 8X. The QC analysis modes are held in a separate dictionary, LJQcAnalyseModes.
            get { return analyseModes; }
        }

        /// <summary>
        /// 系统内部分析模式
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            // Returns a new zero-length array on each call rather than null, so callers can
            // iterate it without a null check. The model declares no internal modes.
            get { return new string[] { }; }
        }

        /// <summary>
        /// 图形数据类型
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            // Nine graph types, from Rbc through RbcSct.
            get
            {
                // Shared array, not a copy, so callers must not write into it.
                return graphDataTypes;
            }
        }

        /// <summary>
        /// 质控用分析模式
        /// </summary>
        public Dictionary<InstrumentQCChannelType,string []> LJQcAnalyseModes
        {
            // Maps each QC channel to its analysis mode codes: BloodRoutine to "CD", "CDR" and
            // "R", and BodyFluid to "CD" only.
            get
            {
                // Only those two channel keys exist. Indexing with any other
                // InstrumentQCChannelType throws KeyNotFoundException, so use TryGetValue for
                // other channels. The dictionary is shared, so adding to it would affect every
                // caller.
                return lJQcAnalyseModes;
            }
        }

        /// <summary>
        /// 试剂类型
        /// </summary>
        public ReagentType[] ReagentTypes
        {
            // Joins the unprefixed reagent groups into a new array on each read. The body-fluid
            // reagent types are not part of it.
            get
            {
                // Fresh list per call, so the returned array belongs to the caller.
                var ret = new List<ReagentType>();

                // The four whole-blood reagents come first, at indexes 0 to 3.
                ret.AddRange(cbcRegTypes);
                // The two differential reagents follow at 4 and 5.
                ret.AddRange(diffRegTypes);
                // nrbcRegTypes is empty, so this call adds nothing and shifts no index. It stays
                // here so that a future entry would land between the differential and reticulocyte
                // reagents.
                ret.AddRange(nrbcRegTypes);
                // The two reticulocyte reagents end the list at 6 and 7.
                ret.AddRange(retRegTypes);
                // Returns eight reagent types (4 + 2 + 0 + 2). REAGENTTYPE_6800PLUS_DS also
                // appears in bodyRegTypes, but no repeat arises here because that list is not
                // included.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// BC-6200试剂类型
        /// </summary>
        public ReagentType[] M6ReagentTypes
        {
            // Same assembly as ReagentTypes, but from the M6-prefixed groups, and again a new
            // array on each read.
            get
            {
                // Independent list per call, so the unprefixed and M6 results never share storage.
                var ret = new List<ReagentType>();

                // Four whole-blood entries. The first is REAGENTTYPE_6800PLUS_DS, which is also
                // the first entry of the unprefixed set, so that reagent type appears in both
                // results.
                ret.AddRange(m6CbcRegTypes);
                // Two M6 differential reagents at indexes 4 and 5.
                ret.AddRange(m6DiffRegTypes);
                // m6NrbcRegTypes is empty, so nothing is added at this point.
                ret.AddRange(m6NrbcRegTypes);
                // Two M6 reticulocyte reagents at indexes 6 and 7.
                ret.AddRange(m6RetRegTypes);
                // Eight entries in total, and like ReagentTypes it excludes the body-fluid set.
                return ret.ToArray();
            }
        }

        /// <summary>
        /// 全血试剂类型
        /// </summary>
        public ReagentType[] CbcReagentTypes
        {
            // Four whole-blood reagents, the same array that ReagentTypes copies first.
            get { return cbcRegTypes; }
        }

        /// <summary>
        /// BC-6200全血试剂类型
        /// </summary>
        public ReagentType[] M6CbcReagentTypes
        {
            // Four M6 whole-blood reagents. The diluent entry is shared with the unprefixed list,
            // and the other three are M6-specific.
            get { return m6CbcRegTypes; }
        }

        /// <summary>
        /// 血球分类试剂类型
        /// </summary>
        public ReagentType[] DiffReagentTypes
        {
            // Two differential reagents. Both also appear in bodyRegTypes, so merging this with
            // BodyReagentTypes would duplicate them.
            get { return diffRegTypes; }
        }

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        public ReagentType[] M6DiffReagentTypes
        {
            // Two M6 differential reagents, both of which are also in m6BodyRegTypes.
            get { return m6DiffRegTypes; }
        }

        /// <summary>
        /// 有核红细胞分类试剂类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // A zero-length array rather than null, so callers can iterate or concatenate it
            // without a check.
            get { return nrbcRegTypes; }
        }

        /// <summary>
        /// BC-6200有核红细胞分类试剂类型
        /// </summary>
        public ReagentType[] M6NrbcReagentTypes
        {
            // Also zero-length and never null.
            get { return m6NrbcRegTypes; }
        }

        /// <summary>
        /// 网织红细胞分类试剂类型
        /// </summary>
        public ReagentType[] RetReagentTypes
        {
            // Two reticulocyte reagents.
            get { return retRegTypes; }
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
        /// 血球分类试剂类型
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            // Three body-fluid reagents: the whole-blood diluent followed by the two differential
            // reagents, so this set overlaps both cbcRegTypes and diffRegTypes.
            get { return bodyRegTypes; }
        }

        /// <summary>
        /// BC-6200血球分类试剂类型
        /// </summary>
        public ReagentType[] M6BodyReagentTypes
        {
            // The M6 body-fluid set: the shared diluent plus the two M6 differential reagents,
            // overlapping m6CbcRegTypes and m6DiffRegTypes.
            get { return m6BodyRegTypes; }
        }

        /// <summary>
        /// 获得质控图项中LJ页面使用的需要设置的模式配置列表
        /// </summary>
        /// <param name="instrumentQCChannelType">质控通道类型</param>
        /// <returns>质控图项中LJ页面使用的需要设置的模式配置列表</returns>
        public System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Only two channel types have a table. The checks compare by enum value and are tried
            // in order, BloodRoutine first.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                // Returns the shared blood-routine table: Auto maps to WholeBlood, and Manual maps
                // to WholeBlood then Prediluent. A change made by a caller would persist for all
                // later callers.
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                // Returns the shared body-fluid table, whose only key is Manual, mapped to
                // BodyFluid.
                return lJBodyFluidQcCountModes;
            }

            // Any other channel gets a new empty dictionary on each call, never null, so callers
            // can enumerate it safely and changing it affects nobody else.
            return new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>();
        }
    }
}
