/*
 * Converts a rule route graph into the editor's SpecialistModel and supplies the helpers for
 * building and displaying such graphs. Each node reader finds its node by a fixed ID and returns
 * false if the node is absent. Otherwise it looks up statistics by node ID, then by config group
 * ID (the entry's root statement ID), and converts the Simple statements into models. It then
 * appends the node's pass and fail rates to NodeRunStatist. The builders add nodes, statements and
 * rules under unique IDs. A regex tokenizer, a pair of token/element converters and a bounds-check
 * generator handle expression text for the rule editor.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 默认规则转换器。
    /// </summary>
    public static partial class DefaultRouteGraphTranslator
    {
        /// <summary>
        /// Builds one config group from a node entry. It collects the statements reachable from the
        /// entry's root statement and converts each Simple one, dropping nulls. It then splits the
        /// results by runtime type into ParamRangeModel and AlertModel lists.
        /// </summary>
        private static ParamAndAlertCfgGroupModel ReadParamAlertCheckNodeGroup(RuleRouteGraph graph, RuleRouteNodeStatementEntry entry, NodeStatist nodeStat)
        {
            List<RuleRouteStatement> ss = new List<RuleRouteStatement>();
            RuleRouteGraph.FillRelatedStatements(graph, entry.RootStatementID, ss);

            // The root statement ID does double duty: it is the group's ID in the model and the
            // key for its statistics in CfgGroupData.
            string cfggroupid = entry.RootStatementID;
            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, cfggroupid);

            // This query is lazy, so each ToList in the initializer below enumerates it again and
            // calls ParamAlertCheckStatementToModel once more for every Simple statement.
            IEnumerable<object> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select ParamAlertCheckStatementToModel(graph, s, cfggroupStat, cfggroupid) into m
                where m != null
                select m;

            var modelsOfParamRange = from m in models where m is ParamRangeModel select m as ParamRangeModel;
            var modelsOfAlert = from m in models where m is AlertModel select m as AlertModel;

            bool hasPrecondition = false;
            bool isIncludeOtherSample = false;
            IncludeCondition includeCondition = null;
            ExcludeCondition excludeCondition = null;
            ReadPrecondition(entry.Precondition, out hasPrecondition, out isIncludeOtherSample, out includeCondition, out excludeCondition);

            // A group with no recorded statistics, including the case where stat or nodeStat was
            // null, gets a used rate of 0.
            double usedRate = (cfggroupStat == null) ? 0 : cfggroupStat.UsedRate;
            // The nested initializer has no new, so it sets properties on the ParamAndAlertModels
            // instance the constructor already made; that property must be non-null after
            // construction.
            var model = new ParamAndAlertCfgGroupModel(entry.RootStatementID, usedRate, hasPrecondition, includeCondition, excludeCondition, cfggroupid)
            {
                ParamAndAlertModels =
                {
                    ParamRangeModels = modelsOfParamRange.ToList(),
                    AlertModels = modelsOfAlert.ToList()
                }
            };
            return model;
        }

        /// <summary>
        /// Gathers statements with the overload keyed by the fixed node ID "NormalDeltaCheck", not
        /// by rootStatementID. rootStatementID and the passed group statistics are handed only to
        /// the per-statement converter and the result's ID.
        /// </summary>
        private static DeltaCheckModels ReadNormalDeltaCheckNode(RuleRouteGraph graph, RuleRouteNode node, CfgGroupStatist cfggroupStat, string rootStatementID)
        {
            List<RuleRouteStatement> ss = RuleRouteGraph.FillRelatedStatements(graph, "NormalDeltaCheck");

            IEnumerable<object> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select NormalDeltaCheckStatementToModel(graph, s, cfggroupStat, rootStatementID) into m
                where m != null
                select m;

            // Both filters enumerate the lazy query separately, so each ToList below runs
            // NormalDeltaCheckStatementToModel over the Simple statements again.
            var modelsOfParamDeltaCheck = from m in models where m is ParamDeltaCheckModel select m as ParamDeltaCheckModel;
            var modelsOfAlertDeltaCheck = from m in models where m is AlertDeltaCheckModel select m as AlertDeltaCheckModel;

            var cfggroupModel = new DeltaCheckModels(rootStatementID)
            {
                ParamDeltaCheckModels = modelsOfParamDeltaCheck.ToList(),
                AlertDeltaCheckModels = modelsOfAlertDeltaCheck.ToList(),
            };
            return cfggroupModel;
        }

        /// <summary>
        /// Fills model.NormalDeltaCheckModels from the node's first entry only; the node is assumed
        /// to have at least one entry. When the graph has no "NormalDeltaCheck" node it returns
        /// false and leaves the model untouched.
        /// </summary>
        private static bool ReadNormalDeltaCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
        {
            RuleRouteNode node = graph.Nodes.FirstOrDefault(n => n.ID == "NormalDeltaCheck");
            if (node == null)
            {
                return false;
            }

            RuleRouteNodeStatementEntry entry = node.Entries[0];

            string cfggroupid = entry.RootStatementID;
            // A null stat makes nodeStat null, and that null passes through ReadNodeCfgGroupStat,
            // so the converters still run but receive no statistics.
            NodeStatist nodeStat = ReadNodeStat(stat, node.ID);
            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, cfggroupid);

            DeltaCheckModels cfggroupModel = ReadNormalDeltaCheckNode(graph, node, cfggroupStat, cfggroupid);
            // 将CfgGroupModel添加到程序数据类
            model.NormalDeltaCheckModels = cfggroupModel;

            // Rates fall back to 0 when the node has no statistics; one NodeModel is appended per
            // node that was found.
            double passRate = (nodeStat == null) ? 0 : nodeStat.PassRate;
            double failRate = (nodeStat == null) ? 0 : nodeStat.FailRate;
            NodeModel NNL = new NodeModel(RuleGraphElementType.NormalDltCheck, passRate, failRate);
            model.NodeRunStatist.Add(NNL);

            return true;
        }

        /// <summary>
        /// Produces one DeltaCheckCfgGroupModel per entry, in entry order, all sharing the
        /// node-level statistics for their group lookups.
        /// </summary>
        private static List<DeltaCheckCfgGroupModel> ReadAbnormalDeltaCheckNode(RuleRouteGraph graph, RuleRouteNode node, NodeStatist nodeStat)
        {
            var collect = node.Entries.Select(e => ReadAbnormalDeltaCheckNodeGroup(graph, e, nodeStat)).ToList();
            return collect;
        }

        /// <summary>
        /// Unlike the normal delta check, this node can hold several config groups, one per entry.
        /// All of them go to ExceptionDeltaCheckCfgGroupModels.
        /// </summary>
        private static bool ReadAbnormalDeltaCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
        {
            RuleRouteNode node = graph.Nodes.FirstOrDefault(n => n.ID == "AbnormalDeltaCheck");
            if (node == null)
            {
                return false;
            }

            NodeStatist nodeStat = ReadNodeStat(stat, node.ID);
            List<DeltaCheckCfgGroupModel> cfggroupModels = ReadAbnormalDeltaCheckNode(graph, node, nodeStat);
            model.ExceptionDeltaCheckCfgGroupModels = cfggroupModels;

            double passRate = (nodeStat == null) ? 0 : nodeStat.PassRate;
            double failRate = (nodeStat == null) ? 0 : nodeStat.FailRate;
            NodeModel NNL = new NodeModel(RuleGraphElementType.AbnormalDltCheck, passRate, failRate);
            model.NodeRunStatist.Add(NNL);

            return true;
        }

        /// <summary>
        /// Mirrors ReadParamAlertCheckNodeGroup for abnormal delta checks. Statements are reached
        /// from the entry's root statement, converted, filtered for null and split into param and
        /// alert delta check lists.
        /// </summary>
        private static DeltaCheckCfgGroupModel ReadAbnormalDeltaCheckNodeGroup(RuleRouteGraph graph, RuleRouteNodeStatementEntry entry, NodeStatist nodeStat)
        {
            List<RuleRouteStatement> ss = new List<RuleRouteStatement>();
            RuleRouteGraph.FillRelatedStatements(graph, entry.RootStatementID, ss);

            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, entry.RootStatementID);

            IEnumerable<object> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select AbnormalDeltaCheckStatementToModel(graph, s, cfggroupStat, entry.RootStatementID) into m
                where m != null
                select m;

            var modelsOfParamDeltaCheck = from m in models where m is ParamDeltaCheckModel select m as ParamDeltaCheckModel;
            var modelsOfAlertDeltaCheck = from m in models where m is AlertDeltaCheckModel select m as AlertDeltaCheckModel;
            string grpid = entry.RootStatementID;

            bool hasPrecondition = false;
            bool isIncludeOtherSample = false;
            // Despite its name, this holds the group's UsedRate, or 0 when the group has no
            // statistics.
            double statpassrate = (cfggroupStat == null) ? 0 : cfggroupStat.UsedRate;
            IncludeCondition includeCondition = null;
            ExcludeCondition excludeCondition = null;
            ReadPrecondition(entry.Precondition, out hasPrecondition, out isIncludeOtherSample, out includeCondition, out excludeCondition);

            // As with the param/alert groups, the root statement ID is passed as both the first
            // and last constructor argument. The nested initializer fills the existing
            // ExceptionDeltaCheckModels instance.
            var model = new DeltaCheckCfgGroupModel(grpid, statpassrate, hasPrecondition, includeCondition, excludeCondition, grpid)
            {
                ExceptionDeltaCheckModels =
                {
                    ParamDeltaCheckModels = modelsOfParamDeltaCheck.ToList(),
                    AlertDeltaCheckModels = modelsOfAlertDeltaCheck.ToList()
                }
            };
            return model;
        }
       
        /// <summary>
        /// Reads the "ForceNegative" node into one ForceNegativeGroupModels. Statistics come from
        /// the first entry's group, while statements are gathered by the node ID. The query is
        /// materialized once, so each Simple statement is converted exactly once.
        /// </summary>
        private static bool ReadForceNegativeCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
        {
            RuleRouteNode node = graph.Nodes.FirstOrDefault(n => n.ID == "ForceNegative");
            if (node == null)
            {
                return false;
            }

            RuleRouteNodeStatementEntry entry = node.Entries[0];

            string cfggroupid = entry.RootStatementID;
            NodeStatist nodeStat = ReadNodeStat(stat, node.ID);
            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, cfggroupid);

            List<RuleRouteStatement> ss = RuleRouteGraph.FillRelatedStatements(graph, "ForceNegative");
            IEnumerable<RuleCtrModel> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select ForceNegativeCheckStatementToModel(graph, s, cfggroupStat, cfggroupid) into m
                where m != null
                select m;

            model.ForceNegative = new ForceNegativeGroupModels(models.ToList(), cfggroupid);

            double passRate = (nodeStat == null) ? 0 : nodeStat.PassRate;
            double failRate = (nodeStat == null) ? 0 : nodeStat.FailRate;
            NodeModel NNL = new NodeModel(RuleGraphElementType.ForceNegitive, passRate, failRate);
            model.NodeRunStatist.Add(NNL);
            return true;
        }

        /// <summary>
        /// Same flow as the force negative reader, keyed on "ForcePositive" and writing
        /// model.ForcePositive.
        /// </summary>
        private static bool ReadForcePositiveCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
        {
            RuleRouteNode node = graph.Nodes.FirstOrDefault(n => n.ID == "ForcePositive");
            if (node == null)
            {
                return false;
            }

            RuleRouteNodeStatementEntry entry = node.Entries[0];

            NodeStatist nodeStat = ReadNodeStat(stat, node.ID);
            string cfggroupid = entry.RootStatementID;
            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, cfggroupid);

            List<RuleRouteStatement> ss = RuleRouteGraph.FillRelatedStatements(graph, "ForcePositive");
            IEnumerable<RuleCtrModel> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select ForcePositiveCheckStatementToModel(graph, s, cfggroupStat, cfggroupid) into m
                where m != null
                select m;


            model.ForcePositive = new ForcePositiveGroupModels(models.ToList(), cfggroupid);

            double passRate = (nodeStat == null) ? 0 : nodeStat.PassRate;
            double failRate = (nodeStat == null) ? 0 : nodeStat.FailRate;
            NodeModel NNL = new NodeModel(RuleGraphElementType.ForcePositive, passRate, failRate);
            model.NodeRunStatist.Add(NNL);
            return true;
        }

        /// <summary>
        /// Same flow as the other force readers, keyed on "ForceMicroCheck" and writing
        /// model.ForceMicroCheck.
        /// </summary>
        private static bool ReadForceMicroCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
        {
            RuleRouteNode node = graph.Nodes.FirstOrDefault(n => n.ID == "ForceMicroCheck");
            if (node == null)
            {
                return false;
            }

            RuleRouteNodeStatementEntry entry = node.Entries[0];

            string cfggroupid = entry.RootStatementID;
            NodeStatist nodeStat = ReadNodeStat(stat, node.ID);
            CfgGroupStatist cfggroupStat = ReadNodeCfgGroupStat(nodeStat, cfggroupid);

            List<RuleRouteStatement> ss = RuleRouteGraph.FillRelatedStatements(graph, "ForceMicroCheck");
            IEnumerable<RuleCtrModel> models =
                from s in ss
                where s.Type == RuleRouteStatementType.Simple
                select ForceMicroCheckStatementToModel(graph, s, cfggroupStat, cfggroupid) into m
                where m != null
                select m;

            model.ForceMicroCheck = new ForceMicroCheckGroupModels(models.ToList(), cfggroupid);

            double passRate = (nodeStat == null) ? 0 : nodeStat.PassRate;
            double failRate = (nodeStat == null) ? 0 : nodeStat.FailRate;
            NodeModel NNL = new NodeModel(RuleGraphElementType.ForceMicroCheck, passRate, failRate);
            model.NodeRunStatist.Add(NNL);
            return true;
        }

        /// <summary>
        /// First link of a null-tolerant chain: node, then config group, then rule statistics. Each
        /// step returns null for null input or no match, so callers need only one null check at the
        /// end.
        /// </summary>
        private static NodeStatist ReadNodeStat(StatistData stat, string nodeID)
        {
            if (stat != null)
            {
                return stat.NodeStat.FirstOrDefault(s => s.NodeId == nodeID);
            }

            return null;
        }

        /// <summary>
        /// Finds the group whose CfgGroupName equals the ID; the first match wins if names repeat.
        /// </summary>
        private static CfgGroupStatist ReadNodeCfgGroupStat(NodeStatist nodeStat, string cfggroupid)
        {
            if (nodeStat != null)
            {
                return nodeStat.CfgGroupData.FirstOrDefault(s => s.CfgGroupName == cfggroupid);
            }

            return null;
        }

        /// <summary>
        /// Finds the statistics of one rule inside a group by RuleId, or null.
        /// </summary>
        private static RuleStatist ReadRuleStat(CfgGroupStatist cfgroupSat, string ruleid)
        {
            if (cfgroupSat != null)
            {
                return cfgroupSat.RuleStat.FirstOrDefault(s => s.RuleId == ruleid);
            }

            return null;
        }

        /// <summary>
        /// Creates a node with a single entry whose precondition is Rule.True and whose root is the
        /// given statement. The pass and fail successors come from the fixed relation table.
        /// </summary>
        private static RuleRouteNode CreateRuleRouteNode(string nodeID, string rootStatementID)
        {
            string nodeWhenPass = string.Empty;
            string nodeWhenFail = string.Empty;
            GetsNodeLink(nodeID, out nodeWhenPass, out nodeWhenFail);
            var node = new RuleRouteNode(
                nodeID,
                new[] { new RuleRouteNodeStatementEntry(Rule.True, rootStatementID) },
                nodeWhenPass,
                nodeWhenFail);
            return node;
        }

        /// <summary>
        /// Same as the single-root overload but keeps the caller's entries, preconditions included.
        /// </summary>
        private static RuleRouteNode CreateRuleRouteNode(string nodeID, IList<RuleRouteNodeStatementEntry> roots)
        {
            string nodeWhenPass = string.Empty;
            string nodeWhenFail = string.Empty;
            GetsNodeLink(nodeID, out nodeWhenPass, out nodeWhenFail);
            var node = new RuleRouteNode(
                nodeID,
                roots,
                nodeWhenPass,
                nodeWhenFail);
            return node;
        }

        /// <summary>
        /// Resolves a statement's rule through the relation whose StatementID matches.
        /// AddSimpleStatement writes exactly such a relation, with the rule ID and an empty child.
        /// First throws InvalidOperationException if no relation or rule matches.
        /// </summary>
        private static Rule GetsRelatedRule(RuleRouteGraph graph, RuleRouteStatement statement)
        {
            string ruleID = graph.Statements.Relations.First(r => r.StatementID == statement.ID).RuleID;
            Rule rule = graph.Rules.Rules.First(r => r.ID == ruleID);

            return rule;
        }

        /// <summary>
        /// Each row of NodeRelations holds the node ID, the pass successor and the fail successor.
        /// For an ID with no row, relation is null and the indexing below throws
        /// NullReferenceException.
        /// </summary>
        private static void GetsNodeLink(string nodeID, out string nodeWhenPass, out string nodeWhenFail)
        {
            nodeWhenPass = string.Empty;
            nodeWhenFail = string.Empty;

            string[] relation = BloodRoutineGraphConsts.NodeRelations.FirstOrDefault(l => l[0] == nodeID);
            nodeWhenPass = relation[1];
            nodeWhenFail = relation[2];
        }

        /// <summary>
        /// Returns the parent statement itself, found through the relation whose ChildStatementID
        /// is the given ID. With no such relation, relation is null and the lookup throws
        /// NullReferenceException.
        /// </summary>
        private static RuleRouteStatement GetsParentStatementID(RuleRouteGraph graph, string statementID)
        {
            RuleRouteStatementRelation relation = graph.Statements.Relations.FirstOrDefault(r => r.ChildStatementID == statementID);

            return graph.Statements.Statements.First(s => s.ID == relation.StatementID);
        }

        /// <summary>
        /// Keeps the suggestion if it is free. Otherwise it appends a counter to the original
        /// suggestion: with "S" and "S0" taken, it tries "S0" and then returns "S1". The result is
        /// unique only among statements present at call time.
        /// </summary>
        private static string GenerateStatementID(RuleRouteStatementCollection statementCollection, string statementIDSuggested)
        {
            string statementID = statementIDSuggested;
            int i = 0;
            while (statementCollection.Statements.Any(s => s.ID == statementID))
            {
                statementID = string.Format(CultureInfo.CurrentCulture, "{0}{1}", statementIDSuggested, i++);
            }

            return statementID;
        }

        /// <summary>
        /// Adds a container statement with precondition Rule.True and one relation per child, with
        /// an empty rule ID. Callers must use the returned ID, since it may carry a counter suffix.
        /// </summary>
        private static string AddCompoundStatement(RuleRouteStatementCollection statementCollection, RuleRouteStatementType type,
                                            string statementIDSuggested,
                                            IList<string> children,
                                            IList<RuleRouteAction> actionsWhenPass, IList<RuleRouteAction> actionsWhenFail)
        {
            string statementID = GenerateStatementID(statementCollection, statementIDSuggested);
            statementCollection.Statements.Add(new RuleRouteStatement(statementID, type, Rule.True, actionsWhenPass, actionsWhenFail));
            statementCollection.Relations.AddRange(children.Select(c => new RuleRouteStatementRelation(statementID, c, string.Empty)));
            return statementID;
        }

        /// <summary>
        /// Adds a Simple statement and links it to its rule through one relation with an empty
        /// child ID. GetsRelatedRule later follows that relation.
        /// </summary>
        private static string AddSimpleStatement(RuleRouteStatementCollection statementCollection,
                                                 string statementIDSuggested,
                                                 IList<ExpressionElement> precondition,
                                                 string ruleID,
                                                 IList<RuleRouteAction> actionsWhenPass, IList<RuleRouteAction> actionsWhenFail)
        {
            string statementID = GenerateStatementID(statementCollection, statementIDSuggested);
            statementCollection.Statements.Add(new RuleRouteStatement(statementID, RuleRouteStatementType.Simple, precondition, actionsWhenPass, actionsWhenFail));
            statementCollection.Relations.Add(new RuleRouteStatementRelation(statementID, string.Empty, ruleID));
            return statementID;
        }

        /// <summary>
        /// Uses the same suffix scheme as statement IDs: "R" taken gives "R0", then "R1", and so
        /// on. The rule is stored under the returned ID.
        /// </summary>
        private static string AddRule(RuleCollection ruleCollection,
                                      string ruleIDSuggested,
                                      IList<ExpressionElement> expression)
        {
            string ruleID = ruleIDSuggested;
            int i = 0;
            while (ruleCollection.Rules.Any(r => r.ID == ruleID))
            {
                ruleID = string.Format(CultureInfo.CurrentCulture, "{0}{1}", ruleIDSuggested, i++);
            }

            ruleCollection.Rules.Add(new Rule(ruleID, expression));
            return ruleID;
        }

        /// <summary>
        /// Splits rule editor text into tokens by matching the alternation at the current position.
        /// Any text that does not fit a token makes the whole result null. For example,
        /// "([A]&lt;&gt;[B])" yields "(", "[A]", "&lt;&gt;", "[B]" and ")".
        /// </summary>
        private static List<string> ScanLexicalToken(string text)
        {
            var tokens = new List<string>();

            // Alternatives are tried left to right, so ">=", "<=" and "<>" come before "<" and ">"
            // to win the longer match. Because "-" precedes NumberTokenPattern, a leading minus is
            // always its own token: "-3" gives "-" and then whatever NumberTokenPattern matches.
            string regex = @"((\s+)|" +
                                         @"(\[[\w\#\%\&\-]*\])|" +
                                         @"(\*)|" +
                                         @"(>=)|" +
                                         @"(<=)|" +
                                         @"(<>)|" +
                                         @"(<)|" +
                                         @"(>)|" +
                                         @"(=)|" +
                                         @"(\+)|" +
                                         @"(-)|" +
                                         NumberTokenPattern + "|" +
                                         @"(\()|" +
                                         @"(\))|" +
                                         @"(MUL)|" +
                                         @"(/)|" +
                                         @"(OR)|" +
                                         @"(AND)|" +
                                         @"(NOT)|" +
                                         @"(POW)|" +
                                         @"(SQRT)|" +
                                         @"(LOG)|" +
                                         @"(ABS))";
            var r = new Regex(regex);
            int lastIndex = 0;
            while (lastIndex < text.Length)
            {
                // Match searches forward from lastIndex, so the Index check rejects text that
                // skipped over unrecognized characters. The Length check stops an empty match from
                // looping forever.
                Match m = r.Match(text, lastIndex);
                if (!m.Success || m.Index != lastIndex || m.Length <= 0)
                {
                    //error
                    return null;
                }

                string matchedText = m.ToString();
                // Tokens that match WhiteSpaceTokenPattern are consumed but not returned.
                if (!Regex.IsMatch(matchedText, WhiteSpaceTokenPattern))
                {
                    tokens.Add(matchedText);
                }

                lastIndex = m.Index + m.Length;
            }
            return tokens;
        }

        /// <summary>
        /// 表达式转成显示在规则编辑器中的格式。
        /// </summary>
        /// <param name="expression">表达式。</param>
        /// <returns>规则编辑器中的格式。</returns>
        public static string ToExpressionText(IList<ExpressionElement> expression)
        {
            var content = new StringBuilder();
            foreach (ExpressionElement element in expression)
            {
                string tokenString = ExpressionElementToToken(element);
                if (content.Length > 0 && content[content.Length - 1] != '(' && tokenString != ")")
                {
                    content.Append(" ");
                }

                content.Append(tokenString);
            }

            return content.ToString();
        }

        /// <summary>
        /// Converts one scanner token back into an element. Numbers are tried first, then bracketed
        /// variables; anything else is looked up in constTokens and cloned, so the caller never
        /// holds the shared table entry.
        /// </summary>
        private static ExpressionElement TokenToExprssionElement(string token)
        {
            double dv = 0;
            // NumberStyles.Any with the current culture accepts signs, group separators and
            // exponents, so any token that parses as a double becomes a Number before the other
            // checks.
            if (double.TryParse(token, NumberStyles.Any, CultureInfo.CurrentCulture, out dv))
            {
                return new ExpressionElement(ExpressionElementType.Number, dv);
            }

            if (Regex.IsMatch(token, VariableIDTokenPattern))
            {
                // Strips the first and last characters, the brackets: "[WBC]" gives "WBC". A name
                // known to the rule tool maps to its variable ID; any other name becomes a custom
                // parameter variable that keeps the name.
                string name = token.Substring(1, token.Length - 2);

                string id = string.Empty;
                bool isRuleWord = ExpressionVariableWords.GetsRuleToolVariableID(name, out id);
                ExpressionElement element = isRuleWord ? new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(id)) :
                                                         new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_SCAN_PARAM_CUSTOM", name));
                return element;
            }
            else
            {
                return (ExpressionElement)constTokens[token].Clone();
            }
        }

        /// <summary>
        /// Inverse of TokenToExprssionElement. A number uses the current culture. A variable is
        /// bracketed, using its rule-tool name if one exists, else the Extra of its value. Any
        /// other element is found in constTokens by the == operator, giving null if nothing
        /// matches.
        /// </summary>
        private static string ExpressionElementToToken(ExpressionElement element)
        {
            if (element.Type == ExpressionElementType.Number)
            {
                return ((double)element.Val).ToString(CultureInfo.CurrentCulture);
            }
            else if (element.Type == ExpressionElementType.Variable)
            {
                string varIndexRuletool = ExpressionVariableWords.GetsRuleToolVar(element.VariableID);
                return string.Format(CultureInfo.CurrentCulture, "[{0}]", !string.IsNullOrEmpty(varIndexRuletool) ? varIndexRuletool : ((VariableExpressionElementValue)element.Val).Extra);
            }
            else
            {
                string tokenString = constTokens.Keys.FirstOrDefault(k => constTokens[k] == element);
                return tokenString;
            }
        }

        /// <summary>
        /// Builds a precondition and an expression for an inclusive range check on a named
        /// parameter. The precondition is the variable from GetsParamExistenceVariableID. The
        /// expression tests the variable from GetsParamVairableID, which must differ from the text
        /// "*" and lie within whichever limits are given.
        /// </summary>
        private static void GenerateParamCheckExpressionStrictly(string name, double? lowerLimit, double? upperLimit, out IList<ExpressionElement> precondition, out IList<ExpressionElement> expression)
        {
            string varParamExistenceID = ExpressionVariableWords.GetsParamVairableID(name);
            string varParamKey = ExpressionVariableWords.GetsParamExistenceVariableID(name);

            #region （1）设置前提条件

            precondition = new ExpressionElement[]
                               {
                                   new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(varParamKey)),
                               };

            #endregion

            #region （2）表达式

            // Both limits give three AND-ed terms. With lower 4 and upper 10, the values 4 and 10
            // both pass, since the bounds are inclusive.
            if (lowerLimit.HasValue && upperLimit.HasValue)
            {
                expression = new []
                                 {
                                     new ExpressionElement(ExpressionElementType.Mark, "("),
                                     
                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, "!="),
                                     new ExpressionElement(ExpressionElementType.Text, "*"),
                                     
                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                     new ExpressionElement(ExpressionElementType.Mark, "&&"),
                                     new ExpressionElement(ExpressionElementType.Mark, "("),
                                     
                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, ">="),
                                     new ExpressionElement(ExpressionElementType.Number, lowerLimit.Value),
                                     
                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                     new ExpressionElement(ExpressionElementType.Mark, "&&"),
                                     new ExpressionElement(ExpressionElementType.Mark, "("),
                                     
                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, "<="),
                                     new ExpressionElement(ExpressionElementType.Number, upperLimit.Value),

                                     new ExpressionElement(ExpressionElementType.Mark, ")"),

                                 };
            }
            else if (lowerLimit.HasValue)
            {
                // Only a lower limit: the "*" test AND-ed with the variable being at least the
                // limit.
                expression = new []
                                 {
                                     new ExpressionElement(ExpressionElementType.Mark, "("),

                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, "!="),
                                     new ExpressionElement(ExpressionElementType.Text, "*"),

                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                     new ExpressionElement(ExpressionElementType.Mark, "&&"),
                                     new ExpressionElement(ExpressionElementType.Mark, "("),

                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, ">="),
                                     new ExpressionElement(ExpressionElementType.Number, lowerLimit.Value),

                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                 };
            }
            else if (upperLimit.HasValue)
            {
                // Only an upper limit: the "*" test AND-ed with the variable being at most the
                // limit.
                expression = new []
                                 {
                                     new ExpressionElement(ExpressionElementType.Mark, "("),

                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, "!="),
                                     new ExpressionElement(ExpressionElementType.Text, "*"),

                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                     new ExpressionElement(ExpressionElementType.Mark, "&&"),
                                     new ExpressionElement(ExpressionElementType.Mark, "("),

                                     new ExpressionElement(ExpressionElementType.Variable,new VariableExpressionElementValue(varParamExistenceID)),
                                     new ExpressionElement(ExpressionElementType.Mark, "<="),
                                     new ExpressionElement(ExpressionElementType.Number, upperLimit.Value),

                                     new ExpressionElement(ExpressionElementType.Mark, ")"),
                                 };
            }
            else
            {
                // With no limits at all, the precondition is AND-ed with false and the expression
                // is Rule.False, so the check can never be satisfied.
                precondition = new ExpressionElement[]
                                   {
                                       new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(varParamKey)),
                                       new ExpressionElement(ExpressionElementType.Mark, "&&"),
                                       new ExpressionElement(ExpressionElementType.Bool, false),
                                   };
                expression = Rule.False;
            }

            #endregion
        }
    }
}
