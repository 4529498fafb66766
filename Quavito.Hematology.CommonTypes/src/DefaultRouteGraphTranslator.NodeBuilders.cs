/*
 * Builds a specialist model's rule-route nodes and reads them back. Each Create method turns one
 * configuration section into simple statements and rules, gathers their IDs under a compound
 * statement, and writes that compound's ID back onto the section (RuleModelID) and onto each of
 * its models (RelateCfgGroup). The reading side finds a node by its fixed ID and turns its simple
 * statements back into models, with per-group statistics; it also records the node's pass and fail
 * rates as a NodeModel. The grammar builders prepend rule-specific productions to a base grammar,
 * and CreateConstTokens maps source keywords to expression tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
	public static partial class DefaultRouteGraphTranslator
	{
		/// <summary>
		/// Keys are matched by the dictionary's default case-sensitive comparer. Several keys are
		/// rewritten to C-style marks: "&lt;&gt;" becomes "!=", "=" becomes "==", "MUL" becomes
		/// "*", and AND, OR and NOT become "&amp;&amp;", "||" and "!". A literal "*" is kept as a
		/// Text element, not a Mark, so multiplication has to be written as MUL. A duplicate key in
		/// this initializer throws ArgumentException when the method runs.
		/// </summary>
		private static Dictionary<string, ExpressionElement> CreateConstTokens()
		{
			return new Dictionary<string, ExpressionElement>
			{
				{
					">=",
					new ExpressionElement(ExpressionElementType.Mark, ">=")
				},
				{
					"<=",
					new ExpressionElement(ExpressionElementType.Mark, "<=")
				},
				{
					"<>",
					new ExpressionElement(ExpressionElementType.Mark, "!=")
				},
				{
					"<",
					new ExpressionElement(ExpressionElementType.Mark, "<")
				},
				{
					">",
					new ExpressionElement(ExpressionElementType.Mark, ">")
				},
				{
					"=",
					new ExpressionElement(ExpressionElementType.Mark, "==")
				},
				{
					"+",
					new ExpressionElement(ExpressionElementType.Mark, "+")
				},
				{
					"-",
					new ExpressionElement(ExpressionElementType.Mark, "-")
				},
				{
					"(",
					new ExpressionElement(ExpressionElementType.Mark, "(")
				},
				{
					")",
					new ExpressionElement(ExpressionElementType.Mark, ")")
				},
				{
					"MUL",
					new ExpressionElement(ExpressionElementType.Mark, "*")
				},
				{
					"/",
					new ExpressionElement(ExpressionElementType.Mark, "/")
				},
				{
					"OR",
					new ExpressionElement(ExpressionElementType.Mark, "||")
				},
				{
					"AND",
					new ExpressionElement(ExpressionElementType.Mark, "&&")
				},
				{
					"NOT",
					new ExpressionElement(ExpressionElementType.Mark, "!")
				},
				{
					"POW",
					new ExpressionElement(ExpressionElementType.Mark, "POW")
				},
				{
					"SQRT",
					new ExpressionElement(ExpressionElementType.Mark, "SQRT")
				},
				{
					"LOG",
					new ExpressionElement(ExpressionElementType.Mark, "LOG")
				},
				{
					"ABS",
					new ExpressionElement(ExpressionElementType.Mark, "ABS")
				},
				{
					"*",
					new ExpressionElement(ExpressionElementType.Text, "*")
				}
			};
		}

		/// <summary>
		/// Prepends three productions to deltaCheckGrammar, so a delta-check rule reads as one or
		/// more NOT-wrapped groups joined by And, e.g. (NOT(x)) AND (NOT(y)). deltaCheckGrammar
		/// must already be assigned and non-empty when this runs, or the indexing below throws.
		/// </summary>
		private static ExpressionGrammarProduction[] CreateRuleDeltaCheckGrammar()
		{
			// The inner symbol is whatever the base grammar's first production defines, so
			// reordering deltaCheckGrammar changes what may appear inside NOT(...).
			string type = DefaultRouteGraphTranslator.deltaCheckGrammar[0].Type;
			// DeltaCheckRuleExtension is right-recursive: each And alternative ends by naming
			// itself again. The third production, whose right side is a one-element array holding
			// null, is the only alternative that does not recurse.
			return new ExpressionGrammarProduction[3]
			{
				new ExpressionGrammarProduction("DeltaCheckRule", new string[7]
				{
					"LeftBraket",
					"Not",
					"LeftBraket",
					type,
					"RightBracket",
					"RightBracket",
					"DeltaCheckRuleExtension"
				}),
				new ExpressionGrammarProduction("DeltaCheckRuleExtension", new string[8]
				{
					"And",
					"LeftBraket",
					"Not",
					"LeftBraket",
					type,
					"RightBracket",
					"RightBracket",
					"DeltaCheckRuleExtension"
				}),
				new ExpressionGrammarProduction("DeltaCheckRuleExtension", new string[1])
			}.Concat(DefaultRouteGraphTranslator.deltaCheckGrammar).ToArray();
		}

		/// <summary>
		/// CommonRule is either a bare SimpleRule or a bracketed Oprand, optionally followed by And
		/// and a bracketed list of sub-rules. Each sub-rule is one expression of the type of
		/// ExpressionInterpreter.DefaultGrammar's first production, in brackets, and sub-rules
		/// chain with And or Or. So (a) AND ((x) OR (y)) parses as Oprand a followed by a two-item
		/// content list. These productions come before the default grammar in the returned array.
		/// </summary>
		private static ExpressionGrammarProduction[] CreateRuleGrammar()
		{
			// CommonRuleExtension and CommonRuleContentExtension each have an alternative whose
			// right side is one null entry; that is what lets the optional And-tail and the
			// operator chain stop.
			return new ExpressionGrammarProduction[11]
			{
				new ExpressionGrammarProduction("CommonRule", new string[4]
				{
					"LeftBraket",
					"Oprand",
					"RightBracket",
					"CommonRuleExtension"
				}),
				new ExpressionGrammarProduction("CommonRule", new string[1]
				{
					"SimpleRule"
				}),
				new ExpressionGrammarProduction("CommonRuleExtension", new string[4]
				{
					"And",
					"LeftBraket",
					"CommonRuleContent",
					"RightBracket"
				}),
				new ExpressionGrammarProduction("CommonRuleExtension", new string[1]),
				new ExpressionGrammarProduction("CommonRuleContent", new string[2]
				{
					"CommonSubRule",
					"CommonRuleContentExtension"
				}),
				new ExpressionGrammarProduction("CommonRuleContentExtension", new string[3]
				{
					"CommonRuleLogicOp",
					"CommonSubRule",
					"CommonRuleContentExtension"
				}),
				new ExpressionGrammarProduction("CommonRuleContentExtension", new string[1]),
				new ExpressionGrammarProduction("CommonSubRule", new string[3]
				{
					"LeftBraket",
					ExpressionInterpreter.DefaultGrammar[0].Type,
					"RightBracket"
				}),
				new ExpressionGrammarProduction("CommonRuleLogicOp", new string[1]
				{
					"And"
				}),
				new ExpressionGrammarProduction("CommonRuleLogicOp", new string[1]
				{
					"Or"
				}),
				new ExpressionGrammarProduction("SimpleRule", new string[1]
				{
					"Oprand"
				})
			}.Concat(ExpressionInterpreter.DefaultGrammar).ToArray();
		}

		/// <summary>
		/// Wraps a whole CommonRule in Not(...), or accepts a SimpleRule directly, and appends
		/// ruleGrammar so CommonRule and SimpleRule resolve through it. ruleGrammar must be
		/// assigned before this runs, since Concat is handed the field's current value.
		/// </summary>
		private static ExpressionGrammarProduction[] CreateRuleFailGrammar()
		{
			return new ExpressionGrammarProduction[2]
			{
				new ExpressionGrammarProduction("CommonRuleFail", new string[4]
				{
					"Not",
					"LeftBraket",
					"CommonRule",
					"RightBracket"
				}),
				new ExpressionGrammarProduction("CommonRuleFail", new string[1]
				{
					"SimpleRule"
				})
			}.Concat(DefaultRouteGraphTranslator.ruleGrammar).ToArray();
		}

		/// <summary>
		/// Produces a single-root node: one simple statement per exception model, all under one
		/// CompoundAnd statement named SampleAbnormalCheck. Here the always-true statement is added
		/// only when no model is enabled. For example, three models with none enabled give four
		/// child IDs, while three models with one enabled give three.
		/// </summary>
		private static RuleRouteNode CreateSampleAbnormalCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			IList<ExceptionModel> exceptionModels = model.ExceptionCfgGrpModels.ExceptionModels;
			// ToList forces the Select here, so each exception model's statement and rule are
			// added to the collections at this point, in list order.
			List<string> statementIds = exceptionModels.Select((ExceptionModel m) => DefaultRouteGraphTranslator.AddSimpleSampleAbnormalCheckStatement(m, statementCollection, ruleCollection)).ToList();
			int enabledCount = exceptionModels.Count((ExceptionModel m) => m.IsEnabled);
			if (enabledCount <= 0)
			{
				statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "SampleAbnormalCheck", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "SampleAbnormalCheck", Rule.True), new RuleRouteAction[0], new RuleRouteAction[0]));
			}
			// The compound ID becomes the section's RuleModelID and every model's RelateCfgGroup,
			// tying the models to the statement the reader later finds through the node's first
			// entry.
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, "SampleAbnormalCheck", statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			model.ExceptionCfgGrpModels.RuleModelID = rootId;
			model.ExceptionCfgGrpModels.ExceptionModels.ForEach((ExceptionModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("SampleAbnormalCheck", rootId);
		}

		/// <summary>
		/// Gives the node one entry per danger configuration group, in the group list's order; an
		/// empty group list yields a node with no entries.
		/// </summary>
		private static RuleRouteNode CreateCriticalCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("CriticalCheck", model.DangerCfgGroupModels.Select((DangerCfgGroupModel m) => DefaultRouteGraphTranslator.CreateCriticalCheckNodeStatementEntry(m, statementCollection, ruleCollection)).ToList());
		}

		/// <summary>
		/// Each group gets its own CompoundAnd root named after the group. Its precondition is
		/// built from the group's Enabled flag and include/exclude conditions, with firstTimeHit
		/// fixed to false.
		/// </summary>
		private static RuleRouteNodeStatementEntry CreateCriticalCheckNodeStatementEntry(DangerCfgGroupModel group, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			IList<ExpressionElement> precondition = null;
			DefaultRouteGraphTranslator.GeneratePrecondition(group.Enabled, firstTimeHit: false, group.Include, group.Exclude, out precondition);
			List<string> statementIds = group.DangerModels.Select((DangerModel m) => DefaultRouteGraphTranslator.AddSimpleCriticalCheckStatement(m, statementCollection, ruleCollection)).ToList();
			// The always-true statement is appended for every group, so a group without danger
			// models still has one child statement under its root.
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "CriticalCheck", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "CriticalCheck", Rule.True), new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, group.Name, statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			// Writing rootId back onto the group and its models is what links them to this entry's
			// RootStatementID when the graph is read.
			group.RuleModelID = rootId;
			group.DangerModels.ForEach((DangerModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return new RuleRouteNodeStatementEntry(precondition, rootId);
		}

		private static RuleRouteNode CreateParamAlertCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			// The query is lazy; ToList in the return runs it, so each group's statements and
			// rules are created while the node is being built, one group at a time.
			IEnumerable<RuleRouteNodeStatementEntry> entries = from m in model.ParamAndAlertCfgGroupModels
			select DefaultRouteGraphTranslator.CreateParamAlertCheckNodeStatementEntry(m, statementCollection, ruleCollection);
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("ParamAlertCheck", entries.ToList());
		}

		/// <summary>
		/// Builds one entry per parameter/alert group: range-check statements first, then
		/// alert-check statements, then an always-true statement, all under a CompoundAnd named
		/// after the group.
		/// </summary>
		private static RuleRouteNodeStatementEntry CreateParamAlertCheckNodeStatementEntry(ParamAndAlertCfgGroupModel group, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			IList<ExpressionElement> precondition = null;
			DefaultRouteGraphTranslator.GeneratePrecondition(group.Enabled, firstTimeHit: false, group.Include, group.Exclude, out precondition);
			ParamAndAlertModels paramAndAlertModels = group.ParamAndAlertModels;
			IEnumerable<string> paramStatementIds = from m in paramAndAlertModels.ParamRangeModels
			select DefaultRouteGraphTranslator.AddSimpleParamRangeCheckStatement(m, statementCollection, ruleCollection);
			IEnumerable<string> alertStatementIds = from m in paramAndAlertModels.AlertModels
			select DefaultRouteGraphTranslator.AddSimpleAlertCheckStatement(m, statementCollection, ruleCollection);
			// Union is a set union, so an ID returned twice is kept only once, at its first
			// position. ToList here is the point where both lazy queries run and add their
			// statements.
			IList<string> statementIds = paramStatementIds.Union(alertStatementIds).ToList();
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "ParamAlertCheck", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "ParamAlertCheck", Rule.True), new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, group.Name, statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			group.RuleModelID = rootId;
			// Both model lists receive the same rootId, so the range and alert models of one group
			// share a RelateCfgGroup value.
			paramAndAlertModels.ParamRangeModels.ForEach((ParamRangeModel m) => {
				m.RelateCfgGroup = rootId;
			});
			paramAndAlertModels.AlertModels.ForEach((AlertModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return new RuleRouteNodeStatementEntry(precondition, rootId);
		}

		/// <summary>
		/// Normal delta checks form one root with no precondition: parameter statements come first,
		/// then alert statements, and a Rule.True statement closes the list.
		/// </summary>
		private static RuleRouteNode CreateNormalDeltaCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			DeltaCheckModels normalDeltaCheckModels = model.NormalDeltaCheckModels;
			IEnumerable<string> paramStatementIds = from m in normalDeltaCheckModels.ParamDeltaCheckModels
			select DefaultRouteGraphTranslator.AddNormalParamDeltaCheckStatement(m, statementCollection, ruleCollection);
			IEnumerable<string> alertStatementIds = from m in normalDeltaCheckModels.AlertDeltaCheckModels
			select DefaultRouteGraphTranslator.AddNormalAlertDeltaCheckStatement(m, statementCollection, ruleCollection);
			// As in the grouped builders, Union drops repeated IDs and ToList is where the lazy
			// queries add their statements to the collections.
			IList<string> statementIds = paramStatementIds.Union(alertStatementIds).ToList();
			string ruleId = DefaultRouteGraphTranslator.AddRule(ruleCollection, "NormalDeltaCheck", Rule.True);
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "NormalDeltaCheck", Rule.True, ruleId, new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, "NormalDeltaCheck", statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			model.NormalDeltaCheckModels.RuleModelID = rootId;
			normalDeltaCheckModels.ParamDeltaCheckModels.ForEach((ParamDeltaCheckModel m) => {
				m.RelateCfgGroup = rootId;
			});
			normalDeltaCheckModels.AlertDeltaCheckModels.ForEach((AlertDeltaCheckModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("NormalDeltaCheck", rootId);
		}

		private static RuleRouteNode CreateAbnormalDeltaCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			// One entry per exception delta-check group, created lazily and materialised by ToList
			// in the return.
			IEnumerable<RuleRouteNodeStatementEntry> entries = from e in model.ExceptionDeltaCheckCfgGroupModels
			select DefaultRouteGraphTranslator.CreateAbnormalDeltaCheckNodeStatementEntry(e, statementCollection, ruleCollection);
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("AbnormalDeltaCheck", entries.ToList());
		}

		/// <summary>
		/// The closing statement here is not unconditional. Its rule tests the variable
		/// IDS_ALL_PARAMALERTCHECK_PASS, so the group's last child depends on that variable instead
		/// of Rule.True.
		/// </summary>
		private static RuleRouteNodeStatementEntry CreateAbnormalDeltaCheckNodeStatementEntry(DeltaCheckCfgGroupModel group, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			DeltaCheckModels exceptionDeltaCheckModels = group.ExceptionDeltaCheckModels;
			IEnumerable<string> paramStatementIds = from m in exceptionDeltaCheckModels.ParamDeltaCheckModels
			select DefaultRouteGraphTranslator.AddSimpleAbnormalParamDeltaCheckStatement(m, statementCollection, ruleCollection);
			IEnumerable<string> alertStatementIds = from m in exceptionDeltaCheckModels.AlertDeltaCheckModels
			select DefaultRouteGraphTranslator.AddSimpleAbnormalAlertDeltaCheckStatement(m, statementCollection, ruleCollection);
			IList<string> statementIds = paramStatementIds.Union(alertStatementIds).ToList();
			IList<ExpressionElement> passCondition = new ExpressionElement[1]
			{
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_ALL_PARAMALERTCHECK_PASS"))
			};
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "AbnormalDeltaCheck", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "AbnormalDeltaCheck", passCondition), new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, group.Name, statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			group.RuleModelID = rootId;
			exceptionDeltaCheckModels.ParamDeltaCheckModels.ForEach((ParamDeltaCheckModel m) => {
				m.RelateCfgGroup = rootId;
			});
			exceptionDeltaCheckModels.AlertDeltaCheckModels.ForEach((AlertDeltaCheckModel m) => {
				m.RelateCfgGroup = rootId;
			});
			// The precondition is computed after the statements; GeneratePrecondition receives
			// only the group's Enabled, Include and Exclude values, not the collections.
			IList<ExpressionElement> precondition = null;
			DefaultRouteGraphTranslator.GeneratePrecondition(group.Enabled, firstTimeHit: false, group.Include, group.Exclude, out precondition);
			return new RuleRouteNodeStatementEntry(precondition, rootId);
		}

		/// <summary>
		/// Builds one always-true statement up front and hands its ID to every force-negative
		/// statement, so they all refer to that one statement rather than each creating its own.
		/// </summary>
		private static RuleRouteNode CreateForceNegativeDeltaCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			string ruleId = DefaultRouteGraphTranslator.AddRule(ruleCollection, "ForceNegative", Rule.True);
			string trueStatementID = DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "ForceNegative", Rule.True, ruleId, new RuleRouteAction[0], new RuleRouteAction[0]);
			List<RuleCtrModel> forceNegativeModels = model.ForceNegative.ForceNegativeModels;
			// ToList forces the Select, so each model's statement is added after the shared true
			// statement and before the closing pass-condition statement.
			IList<string> statementIds = forceNegativeModels.Select((RuleCtrModel m) => DefaultRouteGraphTranslator.AddForceNegativeCheckStatement(m, statementCollection, ruleCollection, trueStatementID)).ToList();
			IList<ExpressionElement> passCondition = new ExpressionElement[1]
			{
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_ALL_PARAMALERTCHECK_PASS"))
			};
			// The closing statement is named ForceNegative but its rule tests
			// IDS_ALL_PARAMALERTCHECK_PASS, the same variable the abnormal delta-check groups end
			// on.
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "ForceNegative", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "AbnormalDeltaCheck", passCondition), new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, "ForceNegative", statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			model.ForceNegative.RuleModelID = rootId;
			forceNegativeModels.ForEach((RuleCtrModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("ForceNegative", rootId);
		}

		/// <summary>
		/// Same shape as the other single-root builders, except the CompoundAnd root carries
		/// AutoAudit as its action and an empty else-action.
		/// </summary>
		private static RuleRouteNode CreateForcePositiveDeltaCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			List<RuleCtrModel> forcePositiveModels = model.ForcePositive.ForcePositiveModels;
			IList<string> statementIds = forcePositiveModels.Select((RuleCtrModel m) => DefaultRouteGraphTranslator.AddSimpleForcePositiveCheckStatement(m, statementCollection, ruleCollection)).ToList();
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, "ForcePositive", Rule.True, DefaultRouteGraphTranslator.AddRule(ruleCollection, "ForcePositive", Rule.True), new RuleRouteAction[0], new RuleRouteAction[0]));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundAnd, "ForcePositive", statementIds, new RuleRouteAction[1]
			{
				RuleRouteAction.AutoAudit
			}, new RuleRouteAction[0]);
			model.ForcePositive.RuleModelID = rootId;
			forcePositiveModels.ForEach((RuleCtrModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("ForcePositive", rootId);
		}

		/// <summary>
		/// Joins the statements with CompoundOr rather than CompoundAnd.
		/// </summary>
		private static RuleRouteNode CreateForceMicroCheckNode(SpecialistModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			List<RuleCtrModel> forceMicroCheckModels = model.ForceMicroCheck.ForceMicroCheckModels;
			IList<string> statementIds = forceMicroCheckModels.Select((RuleCtrModel m) => DefaultRouteGraphTranslator.AddSimpleForceMicroCheckStatement(m, statementCollection, ruleCollection)).ToList();
			// The closing statement has an always-true precondition and a rule on the variable
			// IDS_NEED_MICRO_RECHECK, with WaitMicroCheck as its action and WaitManualAudit as its
			// else-action.
			IList<ExpressionElement> recheckCondition = new ExpressionElement[1]
			{
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_NEED_MICRO_RECHECK"))
			};
			string ruleId;
			string beginId = "ForceMicroCheck";
			IList<ExpressionElement> precondition = Rule.True;
			ruleId = DefaultRouteGraphTranslator.AddRule(ruleCollection, "ForceMicroCheck", recheckCondition);
			RuleRouteAction[] action = new RuleRouteAction[1]
			{
				RuleRouteAction.WaitMicroCheck
			};
			RuleRouteAction[] elseAction = new RuleRouteAction[1]
			{
				RuleRouteAction.WaitManualAudit
			};
			statementIds.Add(DefaultRouteGraphTranslator.AddSimpleStatement(statementCollection, beginId, precondition, ruleId, action, elseAction));
			string rootId = DefaultRouteGraphTranslator.AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundOr, "ForceMicroCheck", statementIds, new RuleRouteAction[0], new RuleRouteAction[0]);
			model.ForceMicroCheck.RuleModelID = rootId;
			forceMicroCheckModels.ForEach((RuleCtrModel m) => {
				m.RelateCfgGroup = rootId;
			});
			return DefaultRouteGraphTranslator.CreateRuleRouteNode("ForceMicroCheck", rootId);
		}

		/// <summary>
		/// Returns false and leaves the model untouched when the graph has no node with this ID.
		/// </summary>
		private static bool ReadSampleAbnormalCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
		{
			RuleRouteNode ruleRouteNode = graph.Nodes.FirstOrDefault((RuleRouteNode n) => n.ID == "SampleAbnormalCheck");
			if (ruleRouteNode == null)
			{
				return false;
			}
			// Only the first entry is read, matching the single root the builder creates; a node
			// with no entries throws at this index.
			RuleRouteNodeStatementEntry ruleRouteNodeStatementEntry = ruleRouteNode.Entries[0];
			string rootStatementID = ruleRouteNodeStatementEntry.RootStatementID;
			NodeStatist nodeStatist = DefaultRouteGraphTranslator.ReadNodeStat(stat, ruleRouteNode.ID);
			CfgGroupStatist cfgGroupStatist = DefaultRouteGraphTranslator.ReadNodeCfgGroupStat(nodeStatist, rootStatementID);
			List<RuleRouteStatement> statements = RuleRouteGraph.FillRelatedStatements(graph, "SampleAbnormalCheck");
			// Only Simple statements become models; compound statements are skipped, and any
			// statement the converter maps to null is dropped.
			IEnumerable<RuleRouteStatement> simpleStatements = statements.Where((RuleRouteStatement s) => s.Type == RuleRouteStatementType.Simple);
			IEnumerable<ExceptionModel> exceptionModels = from m in simpleStatements.Select((RuleRouteStatement s) => DefaultRouteGraphTranslator.SampleAbnormalCheckStatementToModel(graph, s, cfgGroupStatist, rootStatementID))
			where m != null
			select m;
			// The whole section is replaced, not merged, using the rebuilt models and the root
			// statement ID.
			model.ExceptionCfgGrpModels = new ExceptionCfgGroupModels(exceptionModels.ToList(), rootStatementID);
			// Missing statistics give rates of 0.0 rather than failing.
			double passRate = (nodeStatist == null) ? 0.0 : nodeStatist.PassRate;
			double failRate = (nodeStatist == null) ? 0.0 : nodeStatist.FailRate;
			NodeModel nd = new NodeModel(RuleGraphElementType.SampleAbnormal, passRate, failRate);
			// NodeRunStatist is appended to, so reading the same node twice into one model adds
			// two entries.
			model.NodeRunStatist.Add(nd);
			return true;
		}

		/// <summary>
		/// Rebuilds one DangerCfgGroupModel per node entry, in entry order, and replaces
		/// model.DangerCfgGroupModels with them. All groups share the same node-level statistics.
		/// </summary>
		private static bool ReadCriticalCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
		{
			RuleRouteNode ruleRouteNode = graph.Nodes.FirstOrDefault((RuleRouteNode n) => n.ID == "CriticalCheck");
			if (ruleRouteNode == null)
			{
				return false;
			}
			NodeStatist nodeStat = DefaultRouteGraphTranslator.ReadNodeStat(stat, ruleRouteNode.ID);
			IEnumerable<DangerCfgGroupModel> models = from e in ruleRouteNode.Entries
			select DefaultRouteGraphTranslator.ReadCritialCheckNodeGroup(graph, e, nodeStat);
			model.DangerCfgGroupModels = models.ToList();
			double passRate = (nodeStat == null) ? 0.0 : nodeStat.PassRate;
			double failRate = (nodeStat == null) ? 0.0 : nodeStat.FailRate;
			NodeModel nd = new NodeModel(RuleGraphElementType.CrisisValue, passRate, failRate);
			model.NodeRunStatist.Add(nd);
			return true;
		}

		/// <summary>
		/// Collects the statements reachable from the entry's root and converts the Simple ones to
		/// danger models. It then restores the enabled flag and the include/exclude conditions from
		/// the entry's precondition.
		/// </summary>
		private static DangerCfgGroupModel ReadCritialCheckNodeGroup(RuleRouteGraph graph, RuleRouteNodeStatementEntry entry, NodeStatist nodeStat)
		{
			List<RuleRouteStatement> statements = new List<RuleRouteStatement>();
			RuleRouteGraph.FillRelatedStatements(graph, entry.RootStatementID, statements);
			string rootStatementID = entry.RootStatementID;
			CfgGroupStatist cfgGroupStatist = DefaultRouteGraphTranslator.ReadNodeCfgGroupStat(nodeStat, rootStatementID);
			IEnumerable<RuleRouteStatement> simpleStatements = statements.Where((RuleRouteStatement s) => s.Type == RuleRouteStatementType.Simple);
			IEnumerable<DangerModel> models = from m in simpleStatements.Select((RuleRouteStatement s) => DefaultRouteGraphTranslator.CriticalCheckStatementToModel(graph, s, cfgGroupStatist, rootStatementID))
			where m != null
			select m;
			bool enable = false;
			bool firstTimeHit = false;
			// UsedRate comes from the statistics matched to this root ID; with no match it is 0.0.
			double usedRate = (cfgGroupStatist == null) ? 0.0 : cfgGroupStatist.UsedRate;
			IncludeCondition include = null;
			ExcludeCondition exclude = null;
			DefaultRouteGraphTranslator.ReadPrecondition(entry.Precondition, out enable, out firstTimeHit, out include, out exclude);
			// The root statement ID fills both the first and last constructor arguments.
			return new DangerCfgGroupModel(rootStatementID, usedRate, enable, include, exclude, rootStatementID)
			{
				DangerModels = models.ToList()
			};
		}

		/// <summary>
		/// Maps each entry to a group in entry order; the node statistics may be null and are
		/// passed to every group as they are.
		/// </summary>
		private static List<ParamAndAlertCfgGroupModel> ReadParamAlertCheckNode(RuleRouteGraph graph, RuleRouteNode node, NodeStatist nodeStat)
		{
			IEnumerable<ParamAndAlertCfgGroupModel> groups = from e in node.Entries
			select DefaultRouteGraphTranslator.ReadParamAlertCheckNodeGroup(graph, e, nodeStat);
			return groups.ToList();
		}

		/// <summary>
		/// Follows the same pattern as ReadCriticalCheckNode. It returns false when the
		/// ParamAlertCheck node is missing; otherwise the groups replace
		/// model.ParamAndAlertCfgGroupModels and one FlagParamRange NodeModel is appended.
		/// </summary>
		private static bool ReadPararmAlertCheckNode(SpecialistModel model, RuleRouteGraph graph, StatistData stat)
		{
			RuleRouteNode ruleRouteNode = graph.Nodes.FirstOrDefault((RuleRouteNode n) => n.ID == "ParamAlertCheck");
			if (ruleRouteNode == null)
			{
				return false;
			}
			NodeStatist nodeStat = DefaultRouteGraphTranslator.ReadNodeStat(stat, ruleRouteNode.ID);
			List<ParamAndAlertCfgGroupModel> paramAndAlertCfgGroupModels = DefaultRouteGraphTranslator.ReadParamAlertCheckNode(graph, ruleRouteNode, nodeStat);
			model.ParamAndAlertCfgGroupModels = paramAndAlertCfgGroupModels;
			double passRate = (nodeStat == null) ? 0.0 : nodeStat.PassRate;
			double failRate = (nodeStat == null) ? 0.0 : nodeStat.FailRate;
			NodeModel nd = new NodeModel(RuleGraphElementType.FlagParamRange, passRate, failRate);
			model.NodeRunStatist.Add(nd);
			return true;
		}
	}
}
