using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class RuleGraphNodeAbsoluteStat : ICloneable, Quavito.Hematology.ConfigService.IConfigData
    {
        public RuleGraphNodeAbsoluteStat(string srcID)
        {
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            this.id = srcID;
        }

        public RuleGraphNodeAbsoluteStat(RuleGraphNodeAbsoluteStat src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.id = src.id;
            this.passCount = src.passCount;
            this.failCount = src.failCount;
            this.cfggroupStat = src.cfggroupStat.Select(n => (RuleGraphCfggroupAbsoluteStat)n.Clone()).ToList();
        }

        public string ID { get { return this.id; } }

        private string id = string.Empty;
        private int passCount = 0;
        private int failCount = 0;
        private List<RuleGraphCfggroupAbsoluteStat> cfggroupStat = new List<RuleGraphCfggroupAbsoluteStat>();

        private readonly string templateName = "RuleGraphNodeAbsoluteStat";

        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new RuleGraphNodeAbsoluteStat(this);
        }

        #endregion

        public NodeStatist ToStat(int total)
        {
            double pReate = HistoryManagementHelper.CalcRate(this.passCount, total);
            double fRate = HistoryManagementHelper.CalcRate(this.failCount, total);

            return new NodeStatist(
            this.id,
            pReate,
            fRate,
            cfggroupStat.Select(s => s.ToStat(total)).ToList());
        }

        public void Add(HistoryNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            if (node.Result == RunResult.Pass)
            {
                this.passCount++;
            }
            else
            {
                this.failCount++;
            }

            RuleGraphCfggroupAbsoluteStat rgcaStat = this.GetCfggroupStat(node.CfgGroupName);
            rgcaStat.Add(node.Rules);
        }

        private RuleGraphCfggroupAbsoluteStat GetCfggroupStat(string name)
        {
            RuleGraphCfggroupAbsoluteStat stat = cfggroupStat.FirstOrDefault(s => s.Name == name);

            if (stat == null)
            {
                stat = new RuleGraphCfggroupAbsoluteStat(name);
                this.cfggroupStat.Add(stat);
            }

            return stat;
        }

        #region IConfigData 成员

        private static string[] fieldmap = {
"id", 
"passCount",
"failCount",
"cfggroupStat",
};

        public Quavito.Hematology.ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            var result = new Quavito.Hematology.ConfigService.ConfigStoreDictionary();
            result[fieldmap[0]] = new Quavito.Hematology.ConfigService.ConfigNode(this.id);
            result[fieldmap[1]] = new Quavito.Hematology.ConfigService.ConfigNode(Quavito.Hematology.ConfigService.CfgConverter.ToString(this.passCount));
            result[fieldmap[2]] = new Quavito.Hematology.ConfigService.ConfigNode(Quavito.Hematology.ConfigService.CfgConverter.ToString(this.failCount));
            RuleGraphCfggroupAbsoluteStat container = new RuleGraphCfggroupAbsoluteStat("RuleGraphCfggroupAbsoluteStat");
            result[fieldmap[3]] = new Quavito.Hematology.ConfigService.ConfigNode(Quavito.Hematology.ConfigService.ConfigNodeStyle.ArrayStyle);
            result[fieldmap[3]].ArrayDescribeNode = new Quavito.Hematology.ConfigService.ConfigNode(container.ToStoreObject());
            foreach (RuleGraphCfggroupAbsoluteStat item in this.cfggroupStat)
            {
                result[fieldmap[3]].ArrayNode.Add(new Quavito.Hematology.ConfigService.ConfigNode(item.ToStoreObject()));
            }

            return result;
        }

        public bool ToConfigObject(Quavito.Hematology.ConfigService.ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            string strId = string.IsNullOrEmpty(storeObject[fieldmap[0]].ValueNode) ? string.Empty : storeObject[fieldmap[0]].ValueNode;
            this.id = strId;

            int tmpPassCount = Int32.MaxValue;
            if (!Quavito.Hematology.ConfigService.CfgConverter.TryTo(storeObject[fieldmap[1]].ValueNode, out tmpPassCount))
            {
                return false;
            }

            this.passCount = tmpPassCount;

            int tmpFailCont = Int32.MaxValue;
            if (!Quavito.Hematology.ConfigService.CfgConverter.TryTo(storeObject[fieldmap[2]].ValueNode, out tmpFailCont))
            {
                return false;
            }

            this.failCount = tmpFailCont;

            List<RuleGraphCfggroupAbsoluteStat> tmpStats = new List<RuleGraphCfggroupAbsoluteStat>();
            foreach (var item in storeObject[fieldmap[3]].ArrayNode)
            {
                RuleGraphCfggroupAbsoluteStat container = new RuleGraphCfggroupAbsoluteStat(this.templateName);
                if (!container.ToConfigObject(item.EmbedNode))
                {
                    return false;
                }

                tmpStats.Add(container);
            }

            this.cfggroupStat.Clear();
            this.cfggroupStat = new List<RuleGraphCfggroupAbsoluteStat>(tmpStats);
            return true;
        }

        #endregion
    }

    public class RuleGraphRuleAbsoluteStat : ICloneable, Quavito.Hematology.ConfigService.IConfigData
    {
        public RuleGraphRuleAbsoluteStat(string srcID)
        {
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            this.id = srcID;
        }

        public RuleGraphRuleAbsoluteStat(RuleGraphRuleAbsoluteStat src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.id = src.id;
            this.passCount = src.passCount;
            this.failCount = src.failCount;
        }

        public string TemplateName { get { return this.templateName; } }
        public string ID { get { return this.id; } }

        public RuleStatist ToStat(int total)
        {
            int ruleTotal = this.passCount + this.failCount;

            double AFRate = HistoryManagementHelper.CalcRate(ruleTotal, total);
            double PRate = HistoryManagementHelper.CalcRate(this.passCount, ruleTotal);

            return new RuleStatist(this.id, AFRate, PRate);
        }

        public void Add(HistoryRule rule)
        {
            if (rule == null)
            {
                throw new System.ArgumentNullException("rule");
            }

            if (rule.Result == RunResult.Pass)
            {
                this.passCount++;
            }
            else
            {
                this.failCount++;
            }
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new RuleGraphRuleAbsoluteStat(this);
        }

        #endregion

        #region IConfigData 成员

        private string id = string.Empty;
        private int passCount = 0;
        private int failCount = 0;

        private readonly string templateName = "RuleGraphRuleAbsoluteStat";


        private static string[] fieldmap = { "id", "passCount", "failCount" };

        public Quavito.Hematology.ConfigService.ConfigStoreDictionary ToStoreObject()
        {
            var result = new Quavito.Hematology.ConfigService.ConfigStoreDictionary();
            result[fieldmap[0]] = new Quavito.Hematology.ConfigService.ConfigNode(this.id);
            result[fieldmap[1]] = new Quavito.Hematology.ConfigService.ConfigNode(Quavito.Hematology.ConfigService.CfgConverter.ToString(this.passCount));
            result[fieldmap[2]] = new Quavito.Hematology.ConfigService.ConfigNode(Quavito.Hematology.ConfigService.CfgConverter.ToString(this.failCount));

            return result;
        }

        public bool ToConfigObject(Quavito.Hematology.ConfigService.ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            string strId = string.IsNullOrEmpty(storeObject[fieldmap[0]].ValueNode) ? string.Empty : storeObject[fieldmap[0]].ValueNode;
            this.id = strId;

            int tmpPassCount = Int32.MaxValue;
            if (!Quavito.Hematology.ConfigService.CfgConverter.TryTo(storeObject[fieldmap[1]].ValueNode, out tmpPassCount))
            {
                return false;
            }

            this.passCount = tmpPassCount;


            int tmpFailCount = Int32.MaxValue;
            if (!Quavito.Hematology.ConfigService.CfgConverter.TryTo(storeObject[fieldmap[2]].ValueNode, out tmpFailCount))
            {
                return false;
            }

            this.failCount = tmpFailCount;

            return true;
        }

        #endregion

    }

    /// <summary>
    /// LIS统计值显示使用类型
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://lab-service.example/")]
    public class WorkDayHistoryStatistic : IEquatable<WorkDayHistoryStatistic>
    {
        public WorkDayHistoryStatistic() { }

        /// <summary>
        /// 统计类型
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public StatisticType StaticType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public System.Collections.Generic.List<WorkDayHistoryInfo> StaticInfos { get; set; }

        public static bool operator ==(WorkDayHistoryStatistic obj1, WorkDayHistoryStatistic obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(WorkDayHistoryStatistic obj1, WorkDayHistoryStatistic obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<WorkDayHistoryStatistic> 成员

        public bool Equals(WorkDayHistoryStatistic other)
        {
            return !object.ReferenceEquals(other, null)
                && this.StaticType == other.StaticType
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.StaticInfos, other.StaticInfos);
        }

        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as WorkDayHistoryStatistic);
        }

        public override int GetHashCode()
        {
            return (int)this.StaticType;
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://lab-service.example/")]
    public class WorkDayHistoryInfo : IEquatable<WorkDayHistoryInfo>
    {
        public WorkDayHistoryInfo() { }

        /// <summary>
        /// 时间
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public System.DateTime Time { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool EditAutoAuditRule { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public double AutoAuditPercent { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public double ManualAuditPercent { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public double SmearPercent { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public double ReexamPercent { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public double RevisePercent { get; set; }


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool HasWorkDayHistory { get; set; }

        public static bool operator ==(WorkDayHistoryInfo obj1, WorkDayHistoryInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(WorkDayHistoryInfo obj1, WorkDayHistoryInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<WorkDayHistoryInfo> 成员

        public bool Equals(WorkDayHistoryInfo other)
        {
            return !object.ReferenceEquals(other, null)
                && this.Time == other.Time
                && this.EditAutoAuditRule == other.EditAutoAuditRule
                && this.AutoAuditPercent == other.AutoAuditPercent
                && this.ManualAuditPercent == other.ManualAuditPercent
                && this.SmearPercent == other.SmearPercent
                && this.ReexamPercent == other.ReexamPercent
                && this.RevisePercent == other.RevisePercent
                && this.HasWorkDayHistory == other.HasWorkDayHistory;
        }

        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as WorkDayHistoryInfo);
        }

        public override int GetHashCode()
        {
            return Time.GetHashCode();
        }
    }

    /// <summary>
    /// 68系列机型的基类,用于多机型共用部分常量,如通道判断依据、其他信息
    /// </summary>
    public abstract class BC68SeriesInstrumentBase
    {
        #region  警报信息

        /// <summary>
        /// 白细胞检测项目提示
        /// </summary>
        protected readonly AbnormalAlert[] wBCAlert =
        {
            AbnormalAlert.SystError,
            AbnormalAlert.AspirationLack,
            AbnormalAlert.AspirationError,
            AbnormalAlert.StatusAbn,
            AbnormalAlert.DiffChannelError,
            AbnormalAlert.BasoChannelError,
            AbnormalAlert.NrbcChannelError,
            AbnormalAlert.RbcLyseResist,
            AbnormalAlert.WbcScatterAbnormal,
            AbnormalAlert.NrbcScatterAbnormal,
            AbnormalAlert.Blasts,
            AbnormalAlert.LymphoBlasts,
            AbnormalAlert.ImmatureGran,
            AbnormalAlert.AtypicalLym,
            AbnormalAlert.AbnNrbc,
            AbnormalAlert.LeftShift,
            AbnormalAlert.LipidParticles,
            AbnormalAlert.NrbcPresent,
            AbnormalAlert.Basophilia,
            AbnormalAlert.Eosinophilia,
            AbnormalAlert.Monocytosis,
            AbnormalAlert.Lymphocytosis,
            AbnormalAlert.Lymphopenia,
            AbnormalAlert.Neutrophilia,
            AbnormalAlert.Neutropenia,
            AbnormalAlert.WbcfLeukocytosis,
            AbnormalAlert.WbcLeukocypenia,
            AbnormalAlert.Pancytopenia
        };

        /// <summary>
        /// 红细胞检测项目提示
        /// </summary>
        protected readonly AbnormalAlert[] rBCAlert =
        {
            AbnormalAlert.RbcCHError,
            AbnormalAlert.RbcChannelError,
            AbnormalAlert.HgbCHError,
            AbnormalAlert.RetChannelError,
            AbnormalAlert.Clog,
            AbnormalAlert.HgbInterfere,
            AbnormalAlert.RbcAgglutination,
            AbnormalAlert.Fragments,
            AbnormalAlert.InfectedRbc,
            AbnormalAlert.Dimorphologic,
            AbnormalAlert.RbcHist,
            AbnormalAlert.RetScatterAbnormal,
            AbnormalAlert.Anisocytosis,
            AbnormalAlert.Hypochromia,
            AbnormalAlert.IronDeficiency,
            AbnormalAlert.Macrocytosis,
            AbnormalAlert.Microcytosis,
            AbnormalAlert.Anemia,
            AbnormalAlert.Erythrocytosis,
            AbnormalAlert.Reticulocytosis
        };

        /// <summary>
        /// 血小板检测项目提示
        /// </summary>
        protected readonly AbnormalAlert[] pLTAlert =
        {
            AbnormalAlert.PltChannelError,
            AbnormalAlert.PltoCHError,
            AbnormalAlert.PltClump,
            AbnormalAlert.PltScatter,
            AbnormalAlert.PltHist,
            AbnormalAlert.Thrombocytosis,
            AbnormalAlert.Thrombocytopenia,
            AbnormalAlert.PltLarge,
            AbnormalAlert.PltMicro,
            AbnormalAlert.PltGiant
        };

        #endregion

        #region 试剂

        /// <summary>
        /// CBC通道消耗试剂类型
        /// </summary>
        protected readonly ReagentType[] cbcRegTypes = { ReagentType.REAGENTTYPE_DILUENT_DS, ReagentType.REAGENTTYPE_LYSE_LB, ReagentType.REAGENTTYPE_LYSE_LH };

        /// <summary>
        /// DIFF通道消耗试剂类型
        /// </summary>
        protected readonly ReagentType[] diffRegTypes = { ReagentType.REAGENTTYPE_LYSE_LD, ReagentType.REAGENTTYPE_DYE_FD };

        /// <summary>
        /// NRBC通道消耗试剂类型
        /// </summary>
        protected readonly ReagentType[] nrbcRegTypes = { ReagentType.REAGENTTYPE_LYSE_LN, ReagentType.REAGENTTYPE_DYE_FN };

        /// <summary>
        /// RET通道消耗试剂类型
        /// </summary>
        protected readonly ReagentType[] retRegTypes = { ReagentType.REAGENTTYPE_DILUENT_DR, ReagentType.REAGENTTYPE_DYE_FR };

        /// <summary>
        /// BODY通道消耗试剂类型
        /// </summary>
        protected readonly ReagentType[] bodyRegTypes = { ReagentType.REAGENTTYPE_DILUENT_DS, ReagentType.REAGENTTYPE_LYSE_LB, ReagentType.REAGENTTYPE_LYSE_LD, ReagentType.REAGENTTYPE_DYE_FD };

        #endregion

        #region 血常规执行模式

        /// <summary>
        /// 常规执行模式
        /// </summary>
        protected readonly string[] analyseModes = { "C", "CD", "CR", "CN", "CDR", "CDN", "CDNR", "R" };

        /// <summary>
        /// 质控执行模式
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes =
            new System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]>()
            {
                {InstrumentQCChannelType.BloodRoutine,  new string[] { "C", "CD", "CR", "CN", "CDR", "CDN", "CDNR"}},
            };

        #endregion

        #region 质控需要统计的图形数据

        /// <summary>
        /// 图形数据
        /// </summary>
        protected readonly GraphDataType[] graphDataTypes = { GraphDataType.Rbc, GraphDataType.Plt, GraphDataType.Diff, GraphDataType.Baso, GraphDataType.Ret, GraphDataType.Nrbc, GraphDataType.RetExt, GraphDataType.PltO };

        #endregion

        /// <summary>
        /// 血质控统计的分组
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>> lJBloodRouteQcCountModes =
            new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>()
            {
                { SampleMode.Auto,   new System.Collections.Generic.List<BloodMode>(){BloodMode.WholeBlood} },
                { SampleMode.Manual, new System.Collections.Generic.List<BloodMode>(){BloodMode.WholeBlood} },
            };

        /// <summary>
        /// 体液质控统计的分组
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>> lJBodyFluidQcCountModes =
            new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>()
            {
                 { SampleMode.Manual, new System.Collections.Generic.List<BloodMode>(){BloodMode.BodyFluid} },
            };
    }
}
