/*
 * Holds one complete specialist-mode configuration as a data contract. It contains the rule-group
 * settings for negative, positive, micro-check, exception, critical-value, score and delta-check
 * rules, along with per-node run records and final statistics keyed by RouteFinalStat. It also
 * holds two route diagrams. The constructor assigns a new identifier, builds both diagrams from
 * fixed coordinates through the two private factory methods and starts an empty node-run list.
 * Each diagram is a flat list of RuleGraphElementDescription entries with node boxes first, then
 * the connecting lines, where each line's PreLinkElement is the node its first point sits on.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes {
	
	 /// <summary>
	/// 专家模式数据类
	/// </summary>
	[DataContract(Namespace = "http://service.lab.example/")]
	public class SpecialistModel {
		
		/// <summary>
		/// Created by the field initializer. The FinalStat setter replaces this dictionary
		/// wholesale, so the property returns whatever was last assigned.
		/// </summary>
		private Dictionary<RouteFinalStat, double> finalStat = new Dictionary<RouteFinalStat, double>();
		
		/// <summary>
		/// 初始化SpecialistModel类的新实例
		/// </summary>
		public SpecialistModel() {
            // Each new instance builds its own element objects, so two fresh instances share no
            // diagram data. DataContractSerializer skips constructors, so a deserialized instance
            // carries the serialized Identifier and graphs instead of these.
            this.Identifier = GuidCreator.NewGuid().ToString();
            //初始化初筛路径图
            this.RuleRouteGraph = this.CreateRuleRouteGraph();
            //初始化复检路径图
            ForceMicroRuleRouteGrahp = this.CreateForceMicroRuleRouteGraph() ;
            //清空NodeRunStatist
            this.NodeRunStatist = new List<NodeModel>();
		}
		
		/// <summary>
		/// 表示专家模式的标识，默认用Guid标识
		/// </summary>
		[DataMember]
		public string Identifier {
			get;
			set;
		}
		/// <summary>
		/// 表示初筛路径图的数据
		/// </summary>
		[DataMember]
		public List<RuleGraphElementDescription> RuleRouteGraph {
			get;
			set;
		}
		/// <summary>
		/// 表示复检路径图的数据
		/// </summary>
		[DataMember]
		public List<RuleGraphElementDescription> ForceMicroRuleRouteGrahp {
			get;
			set;
		}
		/// <summary>
		/// 表示规则引擎运行情况的数据
		/// </summary>
		[DataMember]
		public List<NodeModel> NodeRunStatist {
			get;
			set;
		}
		/// <summary>
		/// 表示阴性组规则的数据
		/// </summary>
		[DataMember]
		public ForceNegativeGroupModels ForceNegative {
			// Like the other rule-group properties below, this is never set by the constructor and
			// stays null until a caller assigns it.
			get;
			set;
		}
		/// <summary>
		/// 表示阳性组规则的数据
		/// </summary>
		[DataMember]
		public ForcePositiveGroupModels ForcePositive {
			get;
			set;
		}
		/// <summary>
		/// 表示动态复检组规则的数据
		/// </summary>
		[DataMember]
		public ForceMicroCheckGroupModels ForceMicroCheck {
			get;
			set;
		}
		/// <summary>
		/// 表示异常危急值配置组规则的数据
		/// </summary>
		[DataMember]
		public ExceptionCfgGroupModels ExceptionCfgGrpModels {
			get;
			set;
		}
		/// <summary>
		/// 表示危急值配置组规则的数据
		/// </summary>
		[DataMember]
		public List<DangerCfgGroupModel> DangerCfgGroupModels {
			get;
			set;
		}
		/// <summary>
		/// 表示各指标，各提示的得分组数据
		/// </summary>
		[DataMember]
		public List<ParamAndAlertCfgGroupModel> ParamAndAlertCfgGroupModels {
			get;
			set;
		}
		/// <summary>
		/// 表示关于非异常结果的DeltaCheck的设置
		/// </summary>
		[DataMember]
		public DeltaCheckModels NormalDeltaCheckModels {
			get;
			set;
		}
		/// <summary>
		/// 表示关于异常结果的DeltaCheck的设置
		/// </summary>
		[DataMember]
		public List<DeltaCheckCfgGroupModel> ExceptionDeltaCheckCfgGroupModels {
			get;
			set;
		}
		
		/// <summary>
		/// 表示专家模式运行情况的数据
		/// </summary>
		[DataMember]
		public Dictionary<RouteFinalStat, double> FinalStat {
			// The setter accepts any dictionary, including null, and the getter returns that same
			// reference.
			get { return this.finalStat; }
			set { this.finalStat = value; }
		}
		
		#region ToString
		public override string ToString() {
			// Only Identifier is included, so two instances with different rules but the same
			// identifier print alike.
			return string.Format(CultureInfo.CurrentCulture, "SpeclistModel(Identifier={0})", this.Identifier);
		}
		#endregion
		
		/// <summary>
		/// 获取专家系统复检路径图已存在节点
		/// </summary>
		/// <returns></returns>
		private List<RuleGraphElementDescription> CreateForceMicroRuleRouteGraph() {
			// Builds the re-check diagram from seven elements: four node boxes and three lines,
			// all unhighlighted. The diagram has ForceMicroCheck on top and WaitManualAudit, Rerun
			// and WaitMicroCheck in a row below. Each node's two points span its box; for example,
			// ForceMicroCheck runs x 214 to 324 and y 124 to 184. Each line starts on an edge of
			// ForceMicroCheck and ends at the top-centre of one of the lower boxes.
			var list = new List<RuleGraphElementDescription>();
			RuleGraphElementDescription element = null;
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.ForceMicroCheck;
			element.Highlight = false;
			// A node points PreLinkElement at its own type. Only the line elements name another
			// element there.
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(214, 124), new CustomPoint(324, 184) };
			list.Add(element);
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.WaitManualAudit;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(130, 238), new CustomPoint(210, 318) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.Rerun;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() {new CustomPoint(229, 238), new CustomPoint(309, 318)};
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.WaitMicroCheck;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(328, 238), new CustomPoint(408, 318) };
			list.Add(element);
            
            
			// Leaves ForceMicroCheck's left edge at its vertical middle, (124+184)/2 = 154. It
			// runs left to x 170 and then down to y 238, which is the top-centre of
			// WaitManualAudit, (130+210)/2 = 170.
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.ManualLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			element.Points = new List<CustomPoint>() { new CustomPoint(214, 154), new CustomPoint(170, 154), new CustomPoint(170, 238) };
			list.Add(element);
            
            
			// Drops straight from ForceMicroCheck's bottom-centre, (214+324)/2 = 269, to Rerun's
			// top-centre, (229+309)/2 = 269.
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.RerunLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			element.Points = new List<CustomPoint>() {new CustomPoint(269, 184), new CustomPoint(269, 238)};
			list.Add(element);
            
            
			// Leaves ForceMicroCheck's right edge at y 154, then runs right to x 368 and down to
			// WaitMicroCheck's top, whose centre is (328+408)/2 = 368.
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.MicroCheckLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			element.Points = new List<CustomPoint>() { new CustomPoint(324, 154), new CustomPoint(368, 154), new CustomPoint(368, 238) };
			list.Add(element);
            
			return list;	
		}

		/// <summary>
		/// 创建专家系统初筛路径图的已有的图元及图元关系
		/// </summary>
		/// <returns></returns>
		private List<RuleGraphElementDescription> CreateRuleRouteGraph() {
			// Builds the screening diagram from twelve node boxes followed by seventeen lines.
			// Seven are highlighted NormalLine links along the main path. Seven are unhighlighted
			// FailLine links, and three are ForceMicroCheck exits to the bottom row. Nodes keep
			// their own type as PreLinkElement. Each line names the node whose edge its first
			// point lies on.
			var list = new List<RuleGraphElementDescription>();
			RuleGraphElementDescription element = null;
			//首先是放置样本异常
            element = new RuleGraphElementDescription();
			// The main column of boxes spans x 36 to 132, so its centre line is x 84. Most
			// NormalLine links run along that line.
			element.ElementType = RuleGraphElementType.SampleAbnormal;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(36, 10), new CustomPoint(132, 70) };
			list.Add(element);

            element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.CrisisValue;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(36, 136), new CustomPoint(132, 196) };
			list.Add(element);
            
            
			// FlagParamRange, AbnormalDltCheck and ForceNegitive share the row from y 256 to 344,
			// at x 36, 195 and 354 respectively.
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.FlagParamRange;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(36, 256), new CustomPoint(132, 344) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.AbnormalDltCheck;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(195, 256), new CustomPoint(291, 344) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.ForceNegitive;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(354, 256), new CustomPoint(450, 344) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.NormalDltCheck;
            element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(36, 428), new CustomPoint(132, 516) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.ForcePositive;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(36, 564), new CustomPoint(132, 624) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			// ForceMicroCheck spans x 394 to 504 and y 624 to 684. The FailLines below end on its
			// top edge, and the three exit lines leave from its edges.
			element.ElementType = RuleGraphElementType.ForceMicroCheck;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(394, 624), new CustomPoint(504, 684) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			// The bottom row of AutoAudited, WaitManualAudit, Rerun and WaitMicroCheck all begin
			// at y 738. This is the y where the lines into them end.
			element.ElementType = RuleGraphElementType.AutoAudited;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() {new CustomPoint(44, 738), new CustomPoint(124, 818)};
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.WaitManualAudit;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(200, 738), new CustomPoint(280, 818) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.Rerun;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() {new CustomPoint(310, 738), new CustomPoint(390, 818)};
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.WaitMicroCheck;
			element.Highlight = false;
			element.PreLinkElement = element.ElementType;
			element.Points = new List<CustomPoint>() { new CustomPoint(409, 738), new CustomPoint(489, 818) };
			list.Add(element);

            //以下为规则图元之间的连线
			element = new RuleGraphElementDescription();
			// Drops from SampleAbnormal's bottom (y 70) to CrisisValue's top (y 136) along x 84.
			// Only the NormalLine links are created with Highlight set to true.
			element.ElementType = RuleGraphElementType.NormalLine;
            element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.SampleAbnormal;
			element.Points = new List<CustomPoint>() { new CustomPoint(84, 70), new CustomPoint(84, 136) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.NormalLine;
            element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.CrisisValue;
			element.Points = new List<CustomPoint>() { new CustomPoint(84, 196), new CustomPoint(84, 256) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.NormalLine;
			element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.FlagParamRange;
			element.Points = new List<CustomPoint>() { new CustomPoint(84, 344), new CustomPoint(84, 428) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.NormalLine;
			element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.NormalDltCheck;
			element.Points = new List<CustomPoint>() { new CustomPoint(84, 516), new CustomPoint(84, 564) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.NormalLine;
            element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.ForcePositive;
			// Connects ForcePositive's bottom (y 624) to AutoAudited's top-centre, (44+124)/2 =
			// 84.
			element.Points = new List<CustomPoint>() { new CustomPoint(84, 624), new CustomPoint(84, 738) };
			list.Add(element);
            
             
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.NormalLine;
			element.Highlight = true;
			element.PreLinkElement = RuleGraphElementType.AbnormalDltCheck;
			// Drops from AbnormalDltCheck's bottom to y 398, then turns left to x 84. It joins the
			// main column between FlagParamRange's bottom (344) and NormalDltCheck's top (428).
			// The ForceNegitive line below meets the same point.
			element.Points = new List<CustomPoint>() { new CustomPoint(237, 344), new CustomPoint(237, 398), new CustomPoint(84, 398) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.NormalLine;
			element.Highlight = true;
            element.PreLinkElement = RuleGraphElementType.ForceNegitive;
			element.Points = new List<CustomPoint>() { new CustomPoint(396, 344), new CustomPoint(396, 398), new CustomPoint(84, 398) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.SampleAbnormal;
			// Several FailLines follow this shape. Each leaves a node's right edge at x 132, runs
			// right to x 477 and then down to y 624, the top of ForceMicroCheck. SampleAbnormal
			// exits at y 40, the middle of its y 10 to 70 span.
			element.Points = new List<CustomPoint>() { new CustomPoint(132, 40), new CustomPoint(477, 40), new CustomPoint(477, 624) };
			list.Add(element);
            
             
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.CrisisValue;
			element.Points = new List<CustomPoint>() { new CustomPoint(132, 166), new CustomPoint(477, 166), new CustomPoint(477, 624) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.FlagParamRange;
			// Unlike the long FailLines, FlagParamRange's FailLine goes straight across at y 300,
			// the middle of the 256 to 344 row, to AbnormalDltCheck's left edge at x 195.
			element.Points = new List<CustomPoint>() { new CustomPoint(132, 300), new CustomPoint(195, 300) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.NormalDltCheck;
			element.Points = new List<CustomPoint>() { new CustomPoint(132, 471), new CustomPoint(477, 471), new CustomPoint(477, 624) };
			list.Add(element);
            
           
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForcePositive;
			element.Points = new List<CustomPoint>() { new CustomPoint(132, 592), new CustomPoint(477, 592), new CustomPoint(477, 624) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.ManualLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			// Leaves ForceMicroCheck's left edge at y 654, the middle of 624 to 684. It runs left
			// to x 240 and then down to WaitManualAudit's top-centre, (200+280)/2 = 240.
			element.Points = new List<CustomPoint>() { new CustomPoint(394, 654), new CustomPoint(240, 654), new CustomPoint(240, 738) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.RerunLine;
            element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			// Runs diagonally from ForceMicroCheck's left edge to Rerun's top-centre, (310+390)/2
			// = 350.
			element.Points = new List<CustomPoint>() { new CustomPoint(394, 674), new CustomPoint(350, 738) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
			element.ElementType = RuleGraphElementType.MicroCheckLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceMicroCheck;
			// Drops from ForceMicroCheck's bottom at x 449, its centre (394+504)/2, to
			// WaitMicroCheck's top, whose centre is also (409+489)/2 = 449.
			element.Points = new List<CustomPoint>() { new CustomPoint(449, 684), new CustomPoint(449, 738) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.AbnormalDltCheck;
			// Leaves AbnormalDltCheck's right edge (x 291) at y 300 and runs right toward
			// ForceNegitive, which starts at x 354.
			element.Points = new List<CustomPoint>() { new CustomPoint(291, 300), new CustomPoint(350, 300) };
			list.Add(element);
            
            
			element = new RuleGraphElementDescription();
            element.ElementType = RuleGraphElementType.FailLine;
			element.Highlight = false;
			element.PreLinkElement = RuleGraphElementType.ForceNegitive;
			// Leaves ForceNegitive's right edge (x 450) and then follows the same x 477 drop to
			// ForceMicroCheck as the other long FailLines.
			element.Points = new List<CustomPoint>() { new CustomPoint(450, 300), new CustomPoint(477, 300), new CustomPoint(477, 624) };
			list.Add(element);
			return list;
		}
		
	 }
}
