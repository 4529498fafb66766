/*
 * Translates between rule route graphs and the models used to store and send them. The read
 * methods find a node by a fixed ID and return null when it is absent. The hint methods turn the
 * specialist prompt node into hint models and back, through one OR-compound root statement.
 * ToModel and ToGraph each run a fixed list of node readers or node creators in order, stop with
 * null at the first step that fails, and log that step from a finally block. ToExpression turns
 * comparison text into expression elements, and GeneratePrecondition builds an include/exclude
 * predicate as one flat element list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 默认路径图翻译器。
    /// <para>在专家模式里，GUI层上的业务对象是路径图对象RouteGraph；而在数据存储和传输上，
    /// 使用的模型类有SpecialistModel, SpecialistHintModel。这个静态类完成路径图与上述模
    /// 型数据间的翻译工作。
    /// </para>
    /// </summary>
    public static partial class DefaultRouteGraphTranslator
    {
        #region fields

        /// <summary>
        /// Expression语句里识别变量ID的正则表达式Pattern.
        /// </summary>
        internal const string VariableIDTokenPattern = @"(\[[\w\#\%\&\-]*\])";

        /// <summary>
        /// Expression语句里识别空格的正则表达式Pattern
        /// </summary>
        private const string WhiteSpaceTokenPattern = @"(\s+)";

        /// <summary>
        /// 浮点数识别正则表达式Pattern
        /// </summary>
        private static readonly string NumberTokenPattern;

        #region const strings

        /// <summary>
        /// 报警生成方式——空值时的统计值
        /// </summary>
        private const double EmptyStatValue = 0.0;

        #endregion const strings
        /// <summary>
        /// 特殊字符
        /// </summary>
        private static Dictionary<string, ExpressionElement> constTokens;

        /// <summary>
        /// Grammar productions for each kind of check expression, one array per kind; they are
        /// static, so every caller of this class shares them.
        /// </summary>
        private static ExpressionGrammarProduction[] sampleAbnormalCheckGrammar;
        private static ExpressionGrammarProduction[] paramCheckPreconditionGrammar;
        private static ExpressionGrammarProduction[] criticalCheckGrammar;
        private static ExpressionGrammarProduction[] paramAlertCheckGrammar;
        private static ExpressionGrammarProduction[] deltaCheckGrammar;
        private static ExpressionGrammarProduction[] preconditionGrammar;
        private static ExpressionGrammarProduction[] ruleDeltaCheckGrammar;
        private static ExpressionGrammarProduction[] ruleGrammar;
        private static ExpressionGrammarProduction[] ruleFailGrammar;

        #endregion fields

        #region read

        /// <summary>
        /// 读取指定的路径图中保存的参数报警配置模型。
        /// </summary>
        /// <param name="graph">路径图。</param>
        /// <returns>参数报警配置模型。</returns>
        public static List<ParamAndAlertCfgGroupModel> ReadParamAlertCheckModel(RuleRouteGraph graph)
        {
            // The null check runs before the node lookup, so a null graph throws instead of
            // returning null.
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }


            // FirstOrDefault matches the exact ID, so if several nodes share it, only the first is
            // read.
            var node = graph.Nodes.FirstOrDefault(n => n.ID == @"ParamAlertCheck");
            if (node != null)
            {
                return ReadParamAlertCheckNode(graph, node, null);
            }

            // Null means the graph has no param alert node; callers must tell this apart from a
            // list that is merely empty.
            return null;
        }
        /// <summary>
        /// 读取指定的路径图中保存的异常消息报警配置模型。
        /// </summary>
        /// <param name="graph">路径图。</param>
        /// <returns>参数报警配置模型。</returns>
        public static List<DeltaCheckCfgGroupModel> ReadAbnormalDeltaCheckModel(RuleRouteGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            // The lookup is by the fixed ID; the first match wins and no match gives null.
            var node = graph.Nodes.FirstOrDefault(n => n.ID == @"AbnormalDeltaCheck");
            if (node != null)
            {
                return ReadAbnormalDeltaCheckNode(graph, node, null);
            }

            return null;
        }
        /// <summary>
        /// 读取指定的路径图中保存的正常消息报警参数。
        /// </summary>
        /// <param name="graph">路径图。</param>
        /// <returns>参数报警配置模型。</returns>
        public static DeltaCheckModels ReadNormalDeltaCheckModel(RuleRouteGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            var node = graph.Nodes.FirstOrDefault(n => n.ID == @"NormalDeltaCheck");
            if (node != null)
            {
                // Unlike the other two read helpers, the normal delta reader takes an extra fourth
                // argument, passed here as an empty string.
                return ReadNormalDeltaCheckNode(graph, node, null, string.Empty);
            }

            return null;
        }

        #endregion

        #region convert

        /// <summary>
        /// 路径图对象到专家提示历史记录模型对象的转换。
        /// </summary>
        /// <param name="graph">路径图对象。</param>
        /// <returns>专家提示历史记录模型对象。</returns>
        public static List<SpecialistHintModel> ToHintModel(RuleRouteGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            // isSuccess is set only just before the successful return, so the finally block logs
            // on every other exit: the early null return and any exception.
            bool isSuccess = false;
            RuleRouteNode node = null;

            try
            {
                node = graph.Nodes.FirstOrDefault(n => n.ID == @"SpecialistPromptNodeID");

                if (node == null)
                {
                    // A graph without the prompt node gives null rather than an empty list, and
                    // this exit is logged as a failure.
                    return null;
                }

                var hintModel = new List<SpecialistHintModel>();

                // Gathers the statements linked to the prompt node ID; the list may include the
                // compound root built by ToHintGraph.
                var statements = RuleRouteGraph.FillRelatedStatements(graph, @"SpecialistPromptNodeID");
                // Only simple statements become models, so compound statements such as the OR root
                // that ToHintGraph creates are skipped.
                var simpleStatements = statements.Where(s => s.Type == RuleRouteStatementType.Simple);
                // Statements whose conversion yields null are dropped, so the result can be
                // shorter than the number of simple statements.
                var functionData = simpleStatements.Select(s => SpecialistPromptStatementToModel(graph, s)).Where(m => m != null);
                hintModel.AddRange(functionData);

                isSuccess = true;
                return hintModel;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"DefaultRouteGraphTranslator.ToHintModel:fail, graph is {0}, node is {1}, isSuccess is {2}.",
                        graph, node, isSuccess);
                }
            }
        }

        /// <summary>
        /// 专家提示历史记录模型对象到路径图对象的转换。
        /// </summary>
        /// <param name="model">专家提示历史记录模型对象。</param>
        /// <returns>路径图对象。</returns>
        public static RuleRouteGraph ToHintGraph(IList<SpecialistHintModel> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // rootStatementId is declared outside the try so the failure log can show how far the
            // build got; it stays empty if an exception comes before the root is added.
            string rootStatementId = string.Empty;
            bool isSuccess = false;
            try
            {
                var statementCollection = new RuleRouteStatementCollection();
                var ruleCollection = new RuleCollection();

                // ToList forces the lazy Select to run now. Every model's statement is then added
                // to the shared collections before the extra statement and the root, and
                // childrenIds becomes a mutable list.
                var childrenIds = model.Select(m => AddSimpleSpecialistPromptStatement(m, statementCollection, ruleCollection)).ToList();
                // Adds a rule under the prompt node ID with Rule.False and keeps its returned ID
                // for the extra statement below.
                string cmpPropertyAlled = AddRule(ruleCollection, @"SpecialistPromptNodeID", Rule.False);
                // Appends one more simple statement with no actions, so the root gets one child
                // per model plus this one. For example, 2 models give 3 children.
                childrenIds.Add(AddSimpleStatement(statementCollection, @"SpecialistPromptNodeID", Rule.True,
                    cmpPropertyAlled, new RuleRouteAction[] { }, new RuleRouteAction[] { }));

                // The root is an OR compound over all child statements, in model order with the
                // extra statement last.
                rootStatementId = AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundOr,
                        @"SpecialistPromptNodeID",
                        childrenIds, new RuleRouteAction[] { }, new RuleRouteAction[] { });

                // The graph has this one node, with a single Rule.True entry pointing at the OR
                // root statement.
                var rootRuleNode = new RuleRouteNode(@"SpecialistPromptNodeID",
                    new RuleRouteNodeStatementEntry[] { new RuleRouteNodeStatementEntry(Rule.True, rootStatementId) },
                    string.Empty, string.Empty);
                // The prompt node is also the start node; the parameter units and the model map
                // start empty.
                var graph = new RuleRouteGraph(@"SpecialistPromptNodeID", new RuleRouteNode[] { rootRuleNode },
                    statementCollection, ruleCollection, new List<ParameterUnit>(), new RuleGraphModelMap());

                isSuccess = true;
                return graph;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"DefaultRouteGraphTranslator.ToHintGraph:fail, model is {0}, rootId is {1}, isSuccess is {2}.",
                        model, rootStatementId, isSuccess);
                }
            }
        }

        /// <summary>
        /// 生成一个指定样本循环ID的诊断模型对象。由于向数据层传送的专家模型里保存的数据是分析
        /// 逻辑运行后保存的最终结果，故而就算逻辑是给定的，也必须在该方法里跑一遍逻辑，并保存
        /// 一份统计结果StatistData。
        /// </summary>
        /// <param name="sid">样本循环ID。</param>
        /// <param name="graph">路径图对象。</param>
        /// <param name="stat">统计结果处理器实例。如果先前没有做过统计，那么传<c>null</c>。</param>
        /// <returns>诊断模型对象。</returns>
        public static RuleGraphModelMap ToRuleGraphModelMap(string sid, RuleRouteGraph graph, StatistData stat)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            // A graph with no nodes returns an empty map at once, so ToModel is not called and a
            // null or empty sid is not checked on this path.
            if (graph.Nodes.Count == 0)
            {
                return new RuleGraphModelMap();
            }

            // ToModel returns null when any node reader fails, and that null goes straight into
            // the map constructor.
            return new RuleGraphModelMap(ToModel(sid, graph, stat));
        }

        /// <summary>
        /// 生成一个指定样本循环ID的诊断模型对象。由于向数据层传送的专家模型里保存的数据是分析
        /// 逻辑运行后保存的最终结果，故而就算逻辑是给定的，也必须在该方法里跑一遍逻辑，并保存
        /// 一份统计结果StatistData。
        /// </summary>
        /// <param name="sid">样本循环ID。</param>
        /// <param name="graph">路径图对象。</param>
        /// <param name="stat">统计结果处理器实例。如果先前没有做过统计，那么传<c>null</c>。</param>
        /// <returns>诊断模型对象。</returns>
        public static SpecialistModel ToModel(string sid, RuleRouteGraph graph, StatistData stat)
        {
            // IsNullOrEmpty makes an empty sid throw ArgumentNullException as well, not only a
            // null one.
            if (string.IsNullOrEmpty(sid))
            {
                throw new ArgumentNullException("sid");
            }

            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            #region 构成根节点
            #region 承载读取保存和业务规则的对象列表
            // The readers run in this order and each fills the same model. Returning false aborts
            // the whole conversion, so a later reader never sees a model that an earlier step
            // rejected.
            var readFuncs = new Func<SpecialistModel, RuleRouteGraph, StatistData, bool>[]
            {
                ReadSampleAbnormalCheckNode,
                ReadCriticalCheckNode,
                ReadPararmAlertCheckNode,
                ReadNormalDeltaCheckNode,
                ReadAbnormalDeltaCheckNode,
                ReadForceNegativeCheckNode,
                ReadForcePositiveCheckNode,
                ReadForceMicroCheckNode
            };
            #endregion

            #endregion

            // func and readRes live outside the try so the finally block can log which reader
            // failed and what it returned.
            Func<SpecialistModel, RuleRouteGraph, StatistData, bool> func = null;
            bool readRes = false;
            bool isSuccess = false;
            SpecialistModel diag = null;
            try
            {
                diag = new SpecialistModel();
                diag.Identifier = sid;

                foreach (var f in readFuncs)
                {
                    func = f;

                    // The first reader that returns false ends the loop with a null result, and
                    // the readers after it are not run.
                    readRes = func(diag, graph, stat);
                    if (!readRes)
                    {
                        return null;
                    }
                }

                // A non-null stat has its FinalStat entries copied into a new dictionary, so later
                // changes to that dictionary in stat do not reach the model; a null stat uses
                // StatistData.EmptyFinalStat.
                diag.FinalStat = (stat == null) ? StatistData.EmptyFinalStat : new Dictionary<RouteFinalStat, double>(stat.FinalStat);

                isSuccess = true;
                return diag;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"DefaultRouteGraphTranslator.ToModel:fail, sid is {0}, graph is {1}, func is {2}, readRes is {3}, isSuccess is {4}.",
                        sid, graph, func, readRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 将SpecialistModel转换成路径图。
        /// </summary>
        /// <param name="model">SpecialistModel</param>
        /// <returns>路径图。</returns>
        public static RuleRouteGraph ToGraph(SpecialistModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            #region 构成根节点
            #region 承载保存装载和业务规则的对象列表
            // The eight creators share one statement collection and one rule collection, passed in
            // below, so every node's statements and rules end up in the same pools. The order here
            // differs from the reader order in ToModel.
            var tasks = new Func<RuleRouteStatementCollection, RuleCollection, RuleRouteNode>[]
            {
                (statementCollection, ruleCollection) => CreateSampleAbnormalCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateCriticalCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateParamAlertCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateAbnormalDeltaCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateForceNegativeDeltaCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateNormalDeltaCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateForcePositiveDeltaCheckNode(model, statementCollection, ruleCollection),
                (statementCollection, ruleCollection) => CreateForceMicroCheckNode(model, statementCollection, ruleCollection)
            };
            #endregion

            // task and newNode are kept outside the try so the failure log shows the last creator
            // run and what it returned.
            Func<RuleRouteStatementCollection, RuleCollection, RuleRouteNode> task = null;
            bool isSuccess = false;
            RuleRouteNode newNode = null;
            #endregion
            try
            {
                var allNode = new List<RuleRouteNode>();
                var rssCollection = new RuleRouteStatementCollection();
                var rugCollection = new RuleCollection();
                foreach (var t in tasks)
                {
                    task = t;

                    // A null node from any creator makes ToGraph return null; nodes already built
                    // are discarded with the local lists.
                    newNode = task(rssCollection, rugCollection);
                    if (newNode == null)
                    {
                        return null;
                    }

                    allNode.Add(newNode);
                }

                isSuccess = true;
                // The start node ID comes from BloodRoutineGraphConsts, called with true.
                string startNodeID = BloodRoutineGraphConsts.GetStartNodeID(true);
                // The graph keeps the source model in its map, next to the collections filled by
                // all creators.
                return new RuleRouteGraph(startNodeID, allNode, rssCollection, rugCollection,
                    new List<ParameterUnit>(), new RuleGraphModelMap(model));
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"DefaultRouteGraphTranslator.ToGraph:fail, func is {0}, node is {1}, isSuccess is {2}.",
                        task, newNode, isSuccess);
                }
            }
        }
        /// <summary>
        /// 将表示简单的数值比较表达式的字符串转换成一系列表达式元素。
        /// </summary>
        /// <param name="expression">数值比较表达式的字符串。</param>
        /// <returns>表达式元素系列。</returns>
        public static IList<ExpressionElement> ToExpression(string expression)
        {
            // Null from the scanner is passed on as a null result, so the whitespace filter below
            // never sees a null list.
            var tokens = ScanLexicalToken(expression);
            if (tokens == null)
            {
                return null;
            }

            // 过滤去空格和无效的字符
            tokens.RemoveAll(t => Regex.IsMatch(t, WhiteSpaceTokenPattern));

            // The whitespace test is not anchored, so any token that contains whitespace is
            // removed, not just pure-whitespace tokens. Each token left maps to exactly one
            // element, in scan order.
            return tokens.Select(t => TokenToExprssionElement(t)).ToList();
        }

        /// <summary>
        /// 生成前置条件表达式.
        /// </summary>
        /// <param name="enabled">开启/关闭.</param>
        /// <param name="firstTimeHit">是否仅在无历史记录时命中.</param>
        /// <param name="include">Predicates collection.</param>
        /// <param name="exclude">Predicates collection.</param>
        /// <param name="expression">out, Expression tree.</param>
        public static void GeneratePrecondition(bool enabled, bool firstTimeHit,
            IncludeCondition include, ExcludeCondition exclude, out IList<ExpressionElement> expression)
        {
            #region generate include program
            // Each entry of program is one include clause; the clauses are later joined with "&&",
            // so each added clause narrows the match.
            var program = new List<IList<ExpressionElement>>();

            var depts = new List<ExpressionElement>();

            // Empty department names are skipped. The remaining names each become a "Contains"
            // test on IDS_DEPARTMENT, joined with "||", so matching any one listed department
            // satisfies the clause.
            depts.AddRange(ConcatAndGenerateSubExpressions(include.Depts.Where(d => !string.IsNullOrEmpty(d))
                .Select(d => GenerateTextSubExpression(@"IDS_DEPARTMENT", @"Contains", d))
                .ToList(), @"||", true));

            // The department clause is added only when at least one name survives the filter, so
            // an empty department list adds no clause.
            if (depts.Count > 0)
            {
                program.Add(depts);
            }

            AddTextSubExpression(program, @"IDS_PATIENTAREA", @"Contains", include.PatientArea);
            AddTextSubExpression(program, @"IDS_DIAGNOSIS", @"Contains", include.DiagnosisInfo);
            AddTextSubExpression(program, @"IDS_REMARK", @"Contains", include.Remarks);
            AddTextSubExpression(program, @"IDS_PATIENTTYPE", @"Contains", include.PatientType);
            AddTextSubExpression(program, @"IDS_SPECIMENTYPE", @"Contains", include.SpecimenType);
            AddFirstVisitSubExpression(program, include.Visit);
            // Gender uses an exact "==" test, while the other text fields use "Contains".
            AddTextSubExpression(program, @"IDS_GENDER", @"==", include.Gender);

            // Age takes a lower and upper limit, each with its own unit.
            AddAgeSubExpression(program, include.AgeLowerLimit, include.AgeLowerLimitUnit,
                include.AgeUpperLimit, include.AgeUpperLimitUnit);

            AddSampleIdSubExpression(program, include.SampleIdLower, include.SampleIdUpper);
            AddRackIdSubExpression(program, include.RackIdLower, include.RackIdUpper);
            #endregion

            #region generate exclude program
            // The exclude side covers fewer fields than the include side; first visit, gender and
            // age have no exclude clause.
            var antiProgram = new List<IList<ExpressionElement>>();

            var notDepts = new List<ExpressionElement>();

            notDepts.AddRange(ConcatAndGenerateSubExpressions(exclude.Depts.Where(d => !string.IsNullOrEmpty(d))
                .Select(d => GenerateTextSubExpression(@"IDS_DEPARTMENT", @"Contains", d))
                .ToList(), @"||", true));

            if (notDepts.Count > 0)
            {
                antiProgram.Add(notDepts);
            }

            AddTextSubExpression(antiProgram, @"IDS_PATIENTAREA", @"Contains", exclude.PatientArea);
            AddTextSubExpression(antiProgram, @"IDS_DIAGNOSIS", @"Contains", exclude.DiagnosisInfo);
            AddTextSubExpression(antiProgram, @"IDS_REMARK", @"Contains", exclude.Remarks);
            AddTextSubExpression(antiProgram, @"IDS_PATIENTTYPE", @"Contains", exclude.PatientType);
            AddTextSubExpression(antiProgram, @"IDS_SPECIMENTYPE", @"Contains", exclude.SpecimenType);
            AddSampleIdSubExpression(antiProgram, exclude.SampleIdLower, exclude.SampleIdUpper);
            AddRackIdSubExpression(antiProgram, exclude.RackIdLower, exclude.RackIdUpper);
            #endregion

            // totalProgram always holds the enabled flag as a Bool literal, so this segment is
            // never empty and is always the first operand.
            var totalProgram = new List<ExpressionElement>();

            // 开关参数
            var enabledProgram = new ExpressionElement[]
            {
                new ExpressionElement(ExpressionElementType.Bool, enabled),
            };
            totalProgram.AddRange(enabledProgram);

            // 初次条件
            if (firstTimeHit)
            {
                // The first-time test is joined to the enabled flag with "&&" only when
                // firstTimeHit is true; otherwise the segment is the flag alone.
                var firstTime = new ExpressionElement[]
                {
                    new ExpressionElement(ExpressionElementType.Mark, "&&"),
                    new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_FIRSTTIME_NO_HISTORY_PASS")),
                };
                totalProgram.AddRange(firstTime);
            }

            // 包含程序
            IList<ExpressionElement> includePred = ConcatAndGenerateSubExpressions(program, @"&&", true);

            // 排除程序。
            IList<ExpressionElement> excludePred = ConcatAndGenerateSubExpressions(antiProgram, @"||", true);
            // Exclude clauses are joined with "||" and the result gets a leading "!", so matching
            // any exclusion is meant to reject the sample. With no exclusions nothing is added.
            if (excludePred.Count > 0)
            {
                excludePred.Insert(0, new ExpressionElement(ExpressionElementType.Mark, "!"));
            }

            // Segments go in a fixed order: the enabled and first-time part, then the include
            // part, then the negated exclude part.
            var segments = new IList<ExpressionElement>[]
            {
                totalProgram,
                includePred,
                excludePred
            };

            // Empty segments are dropped before the final "&&" join, so a missing include or
            // exclude part adds no operator. For example, with enabled true, firstTimeHit false,
            // only Gender set and no exclusions, the join gets two segments: [true] and the gender
            // test.
            expression = ConcatAndGenerateSubExpressions(segments.Where(ex => ex.Count > 0).ToList(), @"&&", false);
        }

        #endregion convert
    }
}
