/*
 * Holds one user's display settings: the report parameter order, the diagnosis parameter order,
 * the microscopy order and the research order, plus an alarm color position and an analyzer filter
 * list. "SplitLine" entries in the report and microscopy orders mark the breaks between groups.
 * The constructor computes defaults from the installed blood-routine instrument types through
 * InstrumentService. ToStoreObject and ToConfigObject map the six values to the keys in fieldmap.
 * Every list property copies on both get and set, so no caller ever shares an internal list, and
 * setting null or an empty list stores a new empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    public class UserDisplayConfig : BaseConfigData, ICloneable
    {
        #region 分割行字段
        private const string SplitLine = "SplitLine";
        #endregion

        #region 字段
        /// <summary>
        /// Index order is tied to ToStoreObject and ToConfigObject: 0 report, 1 diagnosis, 2 color
        /// position, 3 microscopy, 4 analyzer filter, 5 research.
        /// </summary>
        static string[] fieldmap = { "BlReportParamsOrder", "BdReportParamsOrder", "AlarmColorPosition", "MicroParamsOrder", "AnalyzerFilter", "ResearchParamsOrder" };

        List<string> blReportParams = new List<string>();
        List<string> bdReportParams = new List<string>();
        List<string> microParams = new List<string>();
        List<string> researchParams = new List<string>();
        ColorPosition colorPosition;
        List<string> filterAnalyzers = new List<string>();
        #endregion


        #region 初始值
        public UserDisplayConfig()
            : base("UserDisplayConfig")
        {
            // Every new instance reads the instrument types and the read-only microscopy order.
            // This includes instances built by Clone and FromDto, whose defaults are then
            // overwritten.
            InstrumentTypesConfig config = new InstrumentTypesConfig();
            // Only instrument types in the blood-routine series are used for the defaults.
            List<InstrumentType> types = config.InstrumentTypes.Where<InstrumentType>(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList();

            blReportParams = CreateDefaultBlParamOrder(types);
            bdReportParams = CreateDefaultBdParamOrder(types);

            microParams = CreateDefaultMicroParamOrder(types);
            researchParams = CreateDefaultResearchParamOrder(types);
            filterAnalyzers = CreateDefaultFilterAnalyzers();
        }
        #endregion

        #region DefaultValues
        List<string> CreateDefaultBlParamOrder(List<InstrumentType> types)
        {
            //part1 CELLTYPE1
            List<string> ret = new List<string>();
            // Report parameters are grouped by cell series in this fixed order.
            List<CellSeriesType> cellSeriesTypes = new List<CellSeriesType>() { CellSeriesType.WBC, CellSeriesType.RBC, CellSeriesType.PLT, CellSeriesType.RET, CellSeriesType.NRBC };

            for (int i = 0; i < cellSeriesTypes.Count; i++)
            {

                ret.AddRange(InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, types, new List<CellSeriesType>() { cellSeriesTypes[i] }, ItemType.Blood));
                // A SplitLine follows each series except the last, but only once something has
                // been added. Leading series that yield nothing add no line, while a series that
                // yields nothing after earlier parameters still adds one.
                if (i < cellSeriesTypes.Count - 1 && ret.Count > 0)
                {
                    ret.Add(SplitLine);
                }
            }

            return ret;
        }

        List<string> CreateDefaultBdParamOrder(List<InstrumentType> types)
        {
            // Diagnosis parameters are the report parameters with no cell series, and this list
            // has no split lines.
            return InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, types, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood);
        }

        List<string> CreateDefaultMicroParamOrder(List<InstrumentType> types)
        {
            List<string> ret = new List<string>();

            // With no blood-routine instruments the microscopy order is empty.
            if (types.Count > 0)
            {
                //读取只读配置文件
                List<string> rets = InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, types, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood);
                // Adding SplitLine to the allowed set lets the filter below keep the group breaks.
                rets.Add(SplitLine);
                MicroParamOrderReadOnlyConfig config = new MicroParamOrderReadOnlyConfig();
                var tmpRet = config.MicroParamOrder;
                if (tmpRet != null)
                {
                    // Keeps the configured order but drops parameters the installed instruments do
                    // not report. For example, [Wbc, NeuPercent, SplitLine, Rbc, SplitLine, Plt]
                    // with only Wbc and Plt reported becomes [Wbc, SplitLine, SplitLine, Plt],
                    // which the loop below reduces to [Wbc, SplitLine, Plt].
                    ret = tmpRet.Where(microParam => rets.Exists(param => param == microParam)).ToList();
                    //过滤掉多余的分割线
                    for (int i = 0; i < ret.Count - 1; i++)
                    {
                        if (ret[i] == ret[i + 1] && ret[i] == SplitLine)
                        {
                            // Stepping i back re-checks the same position, so a run of three or
                            // more split lines collapses to one.
                            ret.RemoveAt(i--);
                        }
                    }
                    // After the collapse at most one split line can lead or trail, and these two
                    // checks remove it.
                    if (ret.Count > 0 && ret[0] == SplitLine)
                    {
                        ret.RemoveAt(0);
                    }
                    if (ret.Count > 0 && ret[ret.Count - 1] == SplitLine)
                    {
                        ret.RemoveAt(ret.Count - 1);
                    }
                }

            }
            return ret;
        }

        List<string> CreateDefaultResearchParamOrder(List<InstrumentType> types)
        {
            List<string> ret = new List<string>();

            // With no blood-routine instruments the research order is empty.
            if (types.Count > 0)
            {
                ret.AddRange(InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.Research }, types, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood));
                ret.AddRange(InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.Research }, types, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood));
            }

            return ret;
        }

        List<string> CreateDefaultFilterAnalyzers()
        {
            return new List<string>();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 报告项目排序
        /// </summary>
        public List<string> BlReportParams
        {
            set
            {
                // Null and an empty list are both stored as a new empty list. Any other value is
                // copied, so the caller's list stays separate.
                if (value == null || value.Count == 0)
                {
                    this.blReportParams = new List<string>();
                    return;
                }

                this.blReportParams = new List<string>(value);
            }
            get
            {
                // Returns a copy, so a change to the returned list takes effect only when it is
                // assigned back.
                return new List<string>(this.blReportParams);
            }
        }

        /// <summary>
        /// 文字诊断顺序
        /// </summary>
        public List<string> BdReportParams
        {
            set
            {
                if (value == null || value.Count == 0)
                {
                    this.bdReportParams = new List<string>();
                    return;
                }

                this.bdReportParams = new List<string>(value);
            }
            get
            {
                return new List<string>(this.bdReportParams);
            }
        }

        /// <summary>
        /// 镜检排序
        /// </summary>
        public List<string> MicroParams
        {
            set
            {
                if (value == null || value.Count == 0)
                {
                    this.microParams = new List<string>();
                    return;
                }

                this.microParams = new List<string>(value);
            }
            get
            {
                return new List<string>(this.microParams);
            }
        }

        /// <summary>
        /// 科研排序
        /// </summary>
        public List<string> ResearchParams
        {
            set
            {
                if (value == null || value.Count == 0)
                {
                    this.researchParams = new List<string>();
                    return;
                }

                this.researchParams = new List<string>(value);
            }
            get
            {
                return new List<string>(this.researchParams);
            }
        }

        public ColorPosition ColorPosition
        {
            set
            {
                this.colorPosition = value;
            }
            get
            {
                return this.colorPosition;
            }
        }

        /// <summary>
        /// 过滤器
        /// </summary>
        public List<string> FilterAnalyzers
        {
            set
            {
                if (value == null || value.Count == 0)
                {
                    this.filterAnalyzers = new List<string>();
                    return;
                }

                this.filterAnalyzers = new List<string>(value);
            }
            get
            {
                return new List<string>(this.filterAnalyzers);
            }
        }
        #endregion

        #region BaseConfigData ToStoreObject ToConfigObject
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // These lists belong to this object alone, because the setters copy, so clearing them
            // in place does not touch any caller's list.
            this.blReportParams.Clear();
            this.bdReportParams.Clear();
            this.microParams.Clear();
            this.filterAnalyzers.Clear();
            this.researchParams.Clear();

            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                blReportParams.Add(node.ValueNode);
            }

            foreach (ConfigNode node in storeObject[fieldmap[1]].ArrayNode)
            {
                bdReportParams.Add(node.ValueNode);
            }
            // If this returns false, the Bl and Bd lists hold the stored values while the
            // microscopy, filter and research lists stay cleared.
            if (!Enum.TryParse<ColorPosition>(storeObject[fieldmap[2]].ValueNode, out this.colorPosition))
            {
                // Enum.TryParse has already set colorPosition to the enum's default value when it
                // fails.
                return false;
            }

            foreach (ConfigNode node in storeObject[fieldmap[3]].ArrayNode)
            {
                microParams.Add(node.ValueNode);
            }

            foreach (ConfigNode node in storeObject[fieldmap[4]].ArrayNode)
            {
                filterAnalyzers.Add(node.ValueNode);
            }

            foreach (ConfigNode node in storeObject[fieldmap[5]].ArrayNode)
            {
                researchParams.Add(node.ValueNode);
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            // The five list values are written as array nodes with empty description nodes, and
            // the child order preserves the display order. The color position is written as its
            // enum name.
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            ret.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in blReportParams)
            {
                ret[fieldmap[0]].ArrayNode.Add(new ConfigNode(param));
            }

            ret.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in bdReportParams)
            {
                ret[fieldmap[1]].ArrayNode.Add(new ConfigNode(param));
            }

            // Stored as the enum name, which Enum.TryParse reads back in ToConfigObject.
            ret.Add(fieldmap[2], new ConfigNode(this.ColorPosition.ToString()));

            ret.Add(fieldmap[3], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[3]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in microParams)
            {
                ret[fieldmap[3]].ArrayNode.Add(new ConfigNode(param));
            }

            ret.Add(fieldmap[4], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[4]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in filterAnalyzers)
            {
                ret[fieldmap[4]].ArrayNode.Add(new ConfigNode(param));
            }

            ret.Add(fieldmap[5], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            ret[fieldmap[5]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in researchParams)
            {
                ret[fieldmap[5]].ArrayNode.Add(new ConfigNode(param));
            }

            return ret;
        }
        #endregion

        #region ICloneable 成员
        /// <summary>
        /// clone
        /// </summary>
        /// <returns>克隆后的UserDisplayConfig实例</returns>
        public object Clone()
        {
            // The constructor first computes defaults, and every field is then overwritten through
            // the copying setters, so the clone shares no list with the source. An empty list in
            // the source stays empty rather than reverting to a default.
            return new UserDisplayConfig()
            {
                ColorPosition = this.colorPosition,
                BlReportParams = this.blReportParams,
                BdReportParams = this.bdReportParams,
                MicroParams = this.microParams,
                FilterAnalyzers = this.filterAnalyzers,
                ResearchParams = this.researchParams
            };
        }
        #endregion

        #region 静态方法
        public static UserDisplayConfigDTO ToDto(UserDisplayConfig config)
        {
            // A null config gives null, and a non-null config passes its lists through the copying
            // getters.
            if (config == null)
            {
                return null;
            }

            return new UserDisplayConfigDTO(config.BlReportParams, config.BdReportParams, config.MicroParams, config.ColorPosition, config.FilterAnalyzers, config.ResearchParams);
        }

        public static UserDisplayConfig FromDto(UserDisplayConfigDTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A null DTO gives null. Otherwise the instance is built the same way as Clone, so
            // null lists from the DTO become empty lists.
            return new UserDisplayConfig()
            {
                ColorPosition = dto.ColorPosition,
                BlReportParams = dto.BlReportParams,
                BdReportParams = dto.BdReportParams,
                MicroParams = dto.MicroParams,
                ResearchParams = dto.ResearchParams,
                FilterAnalyzers = dto.FilterAnalyzers
            };
        }
        #endregion
    }
}
