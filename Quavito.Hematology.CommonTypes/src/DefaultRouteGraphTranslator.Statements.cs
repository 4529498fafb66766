/*
 * Translates between the editable check models (critical values, parameter ranges, alert flags,
 * delta checks, forced negative/positive/microscopic review, specialist prompts) and the
 * rule-route graph of statements and rules. Each Add* writer builds a precondition token list and
 * a rule expression, registers the rule with AddRule, and attaches it to a statement whose Pass
 * and Fail action lists carry messages and context-variable writes. Each *StatementToModel reader
 * goes the other way: it finds the statement's rule with GetsRelatedRule, parses the rule with a
 * grammar, pulls out operands, and adds usage statistics from the config group. Writers and
 * readers must agree on token layout, node names and which action list holds the message, or
 * models will not round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public static partial class DefaultRouteGraphTranslator
    {
        #region 危急值读取

        /// <summary>
        /// Rebuilds a critical-value model from a statement: the parameter name comes from the
        /// precondition's ParamExistence variable, while the limits come from the rule expression
        /// parsed with the critical-check grammar.
        /// </summary>
        private static DangerModel CriticalCheckStatementToModel(RuleRouteGraph graph, RuleRouteStatement statement,
            CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var precondition = ExpressionInterpreter.Interpret(paramCheckPreconditionGrammar[0].Type,
                paramCheckPreconditionGrammar,
                statement.Precondition);
            var expression = ExpressionInterpreter.Interpret(criticalCheckGrammar[0].Type, criticalCheckGrammar,
                rule.Expression);
            ReadElement(expression, "ParamValue", "Oprand");
            var lowerLimitEle = ReadElement(expression, "LowerLimit", "Oprand");
            var upperLimitEle = ReadElement(expression, "UpperLimit", "Oprand");
            // Without a ParamExistence variable there is no parameter name to report, so the
            // statement is not treated as a critical check and null is returned.
            var paramExistEle = ReadElement(precondition, "ParamExistence", "Variable");
            if (paramExistEle == null) return null;
            var paramName = string.Empty;
            ExpressionVariableWords.GetsParamExistenceName(paramExistEle.VariableID, out paramName);
            // A missing limit element becomes null, which leaves that side of the range open; for
            // example, a rule with only UpperLimit 5.0 gives (null, 5.0).
            double? lowerLimit = lowerLimitEle == null ? null : (double?)lowerLimitEle.Val;
            double? upperLimit = upperLimitEle == null ? null : (double?)upperLimitEle.Val;
            var comments = ReadComment(statement, false);
            // No statistics record for this rule ID means both rates fall back to 0 rather than
            // failing.
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            var failRate = ruleStat == null ? 0 : ruleStat.FailRate;
            return new DangerModel(paramName, lowerLimit, upperLimit, comments, usedRate, failRate, statement.ID, "CriticalCheck", cfggroupid);
        }
        #endregion

        #region 参数范围复核

        /// <summary>
        /// Writes a parameter range check: passing sets the parameter's check-result context
        /// variable to true; failing adds the model's comment and sets it to false, which the
        /// abnormal delta preconditions later test.
        /// </summary>
        private static string AddSimpleParamRangeCheckStatement(ParamRangeModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            var resultID = ExpressionVariableWords.GetsParamCheckResultVariableID(model.Name);
            IList<ExpressionElement> ruleExpression = null;
            IList<ExpressionElement> precondition = null;
            // The outputs come back as (precondition, rule): the precondition goes to the statement
            // and the rule expression to the rule. ParamAlertCheckStatementToModel looks
            // for ParamExistence in the precondition and for the limits in the rule, so swapping
            // them breaks that read.
            GenerateParamCheckExpressionStrictly(model.Name, model.LowerLimit, model.UpperLimit, out precondition,
                out ruleExpression);
            // The rule and the statement are both filed under the ParamAlertCheck node, the same
            // node the alert check writer uses, so the reader must tell the two apart by the shape
            // of the rule expression.
            var ruleModelID = AddRule(ruleCollection, "ParamAlertCheck", ruleExpression);
            IList<RuleRouteAction> actionsPass =
                new[] { new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, true)), };
            IList<RuleRouteAction> actionsFail = new[]
            {
                new RuleRouteAction("AddMessage", model.Comments),
                new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, false))
            };
            var statModelID = AddSimpleStatement(statementCollection, "ParamAlertCheck", precondition, ruleModelID, actionsPass,
                actionsFail);
            // The model is updated in place with the new statement ID and node name so the caller
            // can link it to what was written.
            model.RuleModelID = statModelID;
            model.RelatedNodeID = "ParamAlertCheck";
            return statModelID;
        }

        #endregion

        #region 参数指示复核

        /// <summary>
        /// Writes an alert-flag check with the same Pass/Fail layout as the range check, but keyed
        /// on the alert's check-result variable.
        /// </summary>
        private static string AddSimpleAlertCheckStatement(AlertModel model, RuleRouteStatementCollection statementCollection
            , RuleCollection ruleCollection)
        {
            var resultID = ExpressionVariableWords.GetsAlertCheckResultVariableID(model.Alert);
            IList<ExpressionElement> expression = null;
            GenerateAlertCheckExpression(model.Alert, out expression);
            var ruleModelID =AddRule(ruleCollection, "ParamAlertCheck", expression);
            IList<RuleRouteAction> actionsPass =
                new[] { new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, true)), };
            IList<RuleRouteAction> actionsFail = new[]
            {
                new RuleRouteAction("AddMessage", model.Comments),
                new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, false))
            };
            // Rule.True is passed as the precondition here instead of a generated one, so unlike
            // the range check this statement has no parameter-existence guard.
            var statModelID = AddSimpleStatement(statementCollection, "ParamAlertCheck", Rule.True, ruleModelID, actionsPass,
                actionsFail);
            model.RuleModelID = statModelID;
            model.RelatedNodeID = "ParamAlertCheck";
            return statModelID;
        }

        #endregion

        #region 参数指示读取

        /// <summary>
        /// Reads a statement under the shared ParamAlertCheck node, returning either an AlertModel
        /// or a ParamRangeModel depending on which subtree the paramAlertCheck grammar produced.
        /// </summary>
        private static object ParamAlertCheckStatementToModel(RuleRouteGraph graph, RuleRouteStatement statement,
            CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(paramAlertCheckGrammar[0].Type,
                paramAlertCheckGrammar,
                rule.Expression);
            var alertTree = ele.GetsTree("AlertCheck");
            var paramTree = ele.GetsTree("ParamCheck");
            // Statistics are read before branching because both model kinds carry the same used
            // and fail rates.
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            var failRate = ruleStat == null ? 0 : ruleStat.FailRate;
            // The AlertCheck subtree is tried first; any rule without it is treated as a range
            // check.
            if (alertTree != null)
            {
                var alertEle = ReadElement(alertTree, "Oprand");
                var alert = ReadAlert(alertEle);
                return new AlertModel(alert, ReadComment(statement, false),
                    usedRate, failRate,statement.ID,"ParamAlertCheck",cfggroupid);
            }
            else
            {
                // Only the range branch needs the precondition, because the parameter name lives
                // in its ParamExistence variable, not in the rule.
                var precondition = ExpressionInterpreter.Interpret(paramCheckPreconditionGrammar[0].Type,
                    paramCheckPreconditionGrammar,
                    statement.Precondition);
                ReadElement(ele, "ParamValue", "Oprand");
                var lowerLimitEle = ReadElement(ele, "LowerLimit", "Oprand");
                var upperLimitEle = ReadElement(ele, "UpperLimit", "Oprand");
                var paramExistEle = ReadElement(precondition, "ParamExistence", "Variable");
                // As in the critical-value reader, a missing ParamExistence variable means no
                // parameter name, so null is returned.
                if (paramExistEle == null)
                {
                    return null;
                }
                var paramName = string.Empty;
                ExpressionVariableWords.GetsParamExistenceName(paramExistEle.VariableID, out paramName);
                // A missing limit element becomes null, leaving that bound open.
                double? lowerLimit = lowerLimitEle != null ? (double?)lowerLimitEle.Val : null;
                double? upperLimit = upperLimitEle != null ? (double?)upperLimitEle.Val : null;
                var comments = ReadComment(statement, false);

                return new ParamRangeModel(paramName, lowerLimit, upperLimit, comments, usedRate, failRate,statement.ID,"ParamAlertCheck",cfggroupid);
            }
        }

        #endregion

        #region 增量复核

        /// <summary>
        /// Writes a normal parameter delta check, which raises the model's comment only when the
        /// delta rule fails and does nothing on pass.
        /// </summary>
        private static string AddNormalParamDeltaCheckStatement(ParamDeltaCheckModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            ExpressionVariableWords.GetsParamCheckResultVariableID(model.Name);
            var vExistID = ExpressionVariableWords.GetsParamExistenceVariableID(model.Name);
            var vDeltaExistID = ExpressionVariableWords.GetsParamDeltaCheckExistenceVariableID(model.Name);
            // Tokens spell ( ! IDS_IS_FIRST_VISIT ) && exist && deltaExist, so the check runs only
            // on a repeat visit when the parameter exists and a previous value exists within the
            // window.
            IList<ExpressionElement> precondition = new[]
            {
                new ExpressionElement(ExpressionElementType.Mark, "("),
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
                new ExpressionElement(ExpressionElementType.Mark, ")"),
                new ExpressionElement(ExpressionElementType.Mark, "&&"),
                new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(vExistID)),
                new ExpressionElement(ExpressionElementType.Mark, "&&"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue(vDeltaExistID, model.TimeRange))
            };
            IList<RuleRouteAction> actionsPass = new RuleRouteAction[0];
            IList<RuleRouteAction> actionsFail =
                new[]
                {
                    new RuleRouteAction("AddMessage", model.Comments),
                };
            List<ExpressionElement> expressionOut = null;
            // The rule expression comes from GenerateParamDeltaCheckExpression, which the abnormal
            // writer also uses, so normal and abnormal checks differ only in precondition, node
            // name and which action list holds the message.
            GenerateParamDeltaCheckExpression(model, out expressionOut);
            var ruleModelID = AddRule(ruleCollection, "NormalDeltaCheck", expressionOut);
            var modelID = AddSimpleStatement(statementCollection, "NormalDeltaCheck", precondition, ruleModelID, actionsPass,
                actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "NormalDeltaCheck";
            return modelID;
        }

        /// <summary>
        /// Writes a normal alert delta check; its precondition is only ! IDS_IS_FIRST_VISIT, with
        /// no existence guard like the parameter version.
        /// </summary>
        private static string AddNormalAlertDeltaCheckStatement(AlertDeltaCheckModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            ExpressionVariableWords.GetsAlertCheckResultVariableID(model.Alert);
            IList<ExpressionElement> expressionOut = null;
            GenerateAlertDeltaCheckExpresion(model, out expressionOut);
            IList<ExpressionElement> precondition = new[]
            {
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
            };
            var ruleModelID = AddRule(ruleCollection, "NormalDeltaCheck", expressionOut);
            IList<RuleRouteAction> actionsPass = new RuleRouteAction[0];
            // As with the parameter version, the comment is added only on Fail and Pass does
            // nothing.
            IList<RuleRouteAction> actionsFail = new[] { new RuleRouteAction("AddMessage", model.Comments), };
            var modelID = AddSimpleStatement(statementCollection, "NormalDeltaCheck", precondition, ruleModelID, actionsPass,
                actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "NormalDeltaCheck";
            return modelID;
        }

        #endregion

        #region 增量指示读取

        /// <summary>
        /// Reads a NormalDeltaCheck statement into a ParamDeltaCheckModel or AlertDeltaCheckModel,
        /// testing the ParamCheck subtree before AlertCheck and returning null when neither is
        /// present.
        /// </summary>
        private static object NormalDeltaCheckStatementToModel(RuleRouteGraph graph, RuleRouteStatement statement,
            CfgGroupStatist cfggroupStat, string rootStatementID)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(deltaCheckGrammar[0].Type, deltaCheckGrammar,
                rule.Expression);
            var paramTree = ele.GetsTree("ParamCheck");
            var alertTree = ele.GetsTree("AlertCheck");
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            var failRate = ruleStat == null ? 0 : ruleStat.FailRate;
            if (paramTree != null)
            {
                var param = string.Empty;
                var timeRange = 0;
                double? increase = null;
                double? decrease = null;
                // These defaults are overwritten by ReadParamDeltaCheckValue through its out
                // parameters; they exist only so the variables are definitely assigned.
                var changeType = ChangeType.Increase;
                ReadParamDeltaCheckValue(paramTree, out param, out timeRange, out increase, out decrease, out changeType);
                // The false flag matches the writers, which put AddMessage on the Fail list for
                // normal delta checks.
                var comments = ReadComment(statement, false);
                return new ParamDeltaCheckModel(param, timeRange, increase, decrease, changeType, comments, usedRate,
                    failRate,statement.ID,"NormalDeltaCheck",rootStatementID);
            }
            if (alertTree != null)
            {
                var opEle = ReadElement(alertTree, "Oprand");
                var alert = ReadAlertDelta(opEle);
                // The window is stored as the operand variable's extra value; the cast unboxes it
                // as int and throws if Extra holds anything else, such as null or a boxed long.
                var timeRange = (int)((VariableExpressionElementValue)opEle.Val).Extra;
                var comments = ReadComment(statement, false);
                return new AlertDeltaCheckModel(alert, timeRange, comments, usedRate, failRate,statement.ID,"NormalDeltaCheck",rootStatementID);
            }
            return null;
        }

        #endregion

        #region 简单异常增量读取

        /// <summary>
        /// Writes an abnormal parameter delta check that reports the comment and marks the
        /// parameter as handled when the delta rule passes.
        /// </summary>
        private static string AddSimpleAbnormalParamDeltaCheckStatement(ParamDeltaCheckModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            var resultID = ExpressionVariableWords.GetsParamCheckResultVariableID(model.Name);
            // Tokens spell ( ! IDS_IS_FIRST_VISIT ) && ( ! result ), so the check runs only on a
            // repeat visit when the range check's result variable is not true, that is, when the
            // range check did not pass.
            IList<ExpressionElement> preconditionOut = new[]
            {
                new ExpressionElement(ExpressionElementType.Mark, "("),
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
                new ExpressionElement(ExpressionElementType.Mark, ")"),
                new ExpressionElement(ExpressionElementType.Mark, "&&"),
                new ExpressionElement(ExpressionElementType.Mark, "("),
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue(resultID)),
                new ExpressionElement(ExpressionElementType.Mark, ")")
            };

            List<ExpressionElement> exprOut =null;
            GenerateParamDeltaCheckExpression(model, out exprOut);
            var ruleModelID = AddRule(ruleCollection, "AbnormalDeltaCheck", exprOut);
            // Passing sets the same result variable to true, so any later statement guarded by ( !
            // result ) for this parameter no longer fires.
            IList<RuleRouteAction> actionsPass = new RuleRouteAction[]
            {
                new RuleRouteAction("AddMessage",model.Comments),
                new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, true)), 
            };
            IList<RuleRouteAction> actionsFail = new RuleRouteAction[0];
            var modelID = AddSimpleStatement(statementCollection, "AbnormalDeltaCheck", preconditionOut, ruleModelID, actionsPass,
                actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "AbnormalDeltaCheck";
            return modelID;
        }

        /// <summary>
        /// Alert counterpart of the abnormal parameter delta writer, using the alert's check-result
        /// variable in both the precondition and the Pass action.
        /// </summary>
        private static string AddSimpleAbnormalAlertDeltaCheckStatement(AlertDeltaCheckModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            var resultID = ExpressionVariableWords.GetsAlertCheckResultVariableID(model.Alert);
            IList<ExpressionElement> preconditionOut = new[]
            {
                new ExpressionElement(ExpressionElementType.Mark, "("),
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
                new ExpressionElement(ExpressionElementType.Mark, ")"),
                new ExpressionElement(ExpressionElementType.Mark, "&&"),
                new ExpressionElement(ExpressionElementType.Mark, "("),
                new ExpressionElement(ExpressionElementType.Mark, "!"),
                new ExpressionElement(ExpressionElementType.Variable,
                    new VariableExpressionElementValue(resultID)),
                new ExpressionElement(ExpressionElementType.Mark, ")")
            };
            IList<ExpressionElement> exprOut = null;
            GenerateAlertDeltaCheckExpresion(model, out exprOut);
            var ruleModelID = AddRule(ruleCollection, "AbnormalDeltaCheck", exprOut);
            IList<RuleRouteAction> actionsPass = new RuleRouteAction[]
            {
                new RuleRouteAction("AddMessage",model.Comments),
                new RuleRouteAction("SetContextValue", new SetContextActionArgument(resultID, true)),
            };
            IList<RuleRouteAction> actionsFail = new RuleRouteAction[0];
            var modelID = AddSimpleStatement(statementCollection, "AbnormalDeltaCheck", preconditionOut, ruleModelID, actionsPass,
                actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "AbnormalDeltaCheck";
            return modelID;
        }

        #endregion

        #region 异常增量读取

        /// <summary>
        /// Reads an AbnormalDeltaCheck statement the same way as the normal reader, differing in
        /// where the comment and the reported rate come from.
        /// </summary>
        private static object AbnormalDeltaCheckStatementToModel(RuleRouteGraph graph, RuleRouteStatement statement,
            CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(deltaCheckGrammar[0].Type, deltaCheckGrammar,
                rule.Expression);
            var paramTree = ele.GetsTree("ParamCheck");
            var alertTree = ele.GetsTree("AlertCheck");
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            // For abnormal checks the message sits on the Pass list, so the rate stored in the
            // model's fail-rate slot is the rule's PassRate, the share of runs that raised the
            // message.
            var failRate = ruleStat == null ? 0 : ruleStat.PassRate;
            if (paramTree != null)
            {
                var param = string.Empty;
                var timeRange = 0;
                double? increase = null;
                double? decrease = null;
                var changeType = ChangeType.Increase;
                ReadParamDeltaCheckValue(paramTree, out param, out timeRange, out increase, out decrease, out changeType);
                // The true flag matches the writers here, which put AddMessage on the Pass list.
                var comments = ReadComment(statement, true);
                return new ParamDeltaCheckModel(param, timeRange, increase, decrease, changeType, comments, usedRate,
                    failRate,statement.ID,"AbnormalDeltaCheck",cfggroupid);
            }
            if (alertTree != null)
            {
                var opEle = ReadElement(alertTree, "Oprand");
                var alert = ReadAlertDelta(opEle);
                var timeRange = (int)((VariableExpressionElementValue)opEle.Val).Extra;
                var comments = ReadComment(statement, true);
                return new AlertDeltaCheckModel(alert, timeRange, comments, usedRate, failRate,statement.ID,"AbnormalDeltaCheck",cfggroupid);
            }
            return null;
        }

        #endregion
        
        #region 强阴性复核

        /// <summary>
        /// Writes a forced-negative review: a simple statement whose Pass actions add the message
        /// and set context values that make the listed range and flag results be ignored, wrapped
        /// in a CompoundOr with trueStatementID.
        /// </summary>
        private static string AddForceNegativeCheckStatement(RuleCtrModel model
            , RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection,string trueStatementID)
        {
            IList<ExpressionElement> precondition;
            List<ExpressionElement> expressionOut = null;
            // Include and exclude conditions, the enable flag and first-visit hit become the
            // precondition, while the parameter, flag and delta sub-expressions joined by the two
            // logical relations become the rule.
            GeneratePrecondition(model.Enable, model.FirstTimeHit, model.Include, model.Exclude, out precondition);
            GenerateRuleExpression(model.InnerParameterExpression, model.InnerFlagExpression,
                model.DeltaCheckExpression, model.LogicalRelation1, model.LogicalRelation2, out expressionOut);
            // The model's Name is used for the rule; readers recover it from rule.ID.
            var ruleModelID = AddRule(ruleCollection, model.Name, expressionOut);

            IList<RuleRouteAction> actionsPass;
            GenerateIgnoreActions(model, out actionsPass);
            // Insert needs a growable list, so GenerateIgnoreActions must return one; a fixed-size
            // array would make this call throw NotSupportedException. Putting the message at index
            // 0 makes it the first Pass action.
            actionsPass.Insert(0,
                    new RuleRouteAction("AddMessage", model.Msg));
            IList<RuleRouteAction> actionsFail =
                new RuleRouteAction[0];
            var modelID = AddSimpleStatement(statementCollection,model.Name, precondition, ruleModelID, actionsPass,
               actionsFail);
            // The model records the inner simple statement ID, while the method returns the ID of
            // the surrounding compound statement.
            model.RuleModelID = modelID;
            model.RelatedNodeID = "ForceNegative";
            return AddCompoundStatement(statementCollection, RuleRouteStatementType.CompoundOr, "ForceNegative",
                new[] { modelID, trueStatementID }, new RuleRouteAction[0], new RuleRouteAction[0]);
        }

        /// <summary>
        /// Splits a parsed rule into its sub-rule token lists and the logic operators between them,
        /// each in the order GetsTrees returns the subtrees.
        /// </summary>
        private static void ReadRuleSubExpressions(ExpressionParsingTreeNode tree,
            out List<IList<ExpressionElement>> subexpressions, out List<string> logicops)
        {
            var subRuleTrees = new List<ExpressionParsingTreeNode>();
            tree.GetsTrees("CommonSubRule", subRuleTrees);
            // Select is lazy, so each sub-rule's default-grammar subtree is looked up when the
            // loop below enumerates it.
            var subExpressionTrees = subRuleTrees.Select(t => t.GetsTree(ExpressionInterpreter.DefaultGrammar[0].Type));
            var ruleOpTrees = new List<ExpressionParsingTreeNode>();
            tree.GetsTrees("CommonRuleLogicOp", ruleOpTrees);
            subexpressions = new List<IList<ExpressionElement>>();
            foreach (var subTree in subExpressionTrees)
            {
                var terminals = new List<ExpressionElement>();
                // Flattening a subtree to its terminal tokens gives back the token list that was
                // originally written for that sub-expression.
                subTree.GetsTerminals(terminals);
                subexpressions.Add(terminals);
            }
            logicops = new List<string>();
            foreach (var opTree in ruleOpTrees)
            {
                var terminals = new List<ExpressionElement>();
                opTree.GetsTerminals(terminals);
                // Only the first terminal of each operator subtree is kept as the operator token;
                // an operator subtree with no terminals would make this index throw.
                logicops.Add(ExpressionElementToToken(terminals[0]));
            }
        }

        /// <summary>
        /// Rebuilds the ignore lists from Pass actions: each SetContextValue whose variable is a
        /// parameter check result adds that parameter to IgnoreParamRange, and each other
        /// SetContextValue is decoded as an alert check result into IgnoreFlag.
        /// </summary>
        private static void ReadIgnoreActions(IList<RuleRouteAction> actions, RuleCtrModel model)
        {
            // Both lists are replaced, not appended to, so calling this twice on one model does
            // not double the entries.
            model.IgnoreParamRange = new List<string>();
            model.IgnoreFlag = new List<AbnormalAlert>();
            foreach (var action in actions)
            {
                // Non-SetContextValue actions, such as the AddMessage placed first by the writer,
                // are skipped.
                if (action.Type == "SetContextValue")
                {
                    var arg = (SetContextActionArgument)action.Arg;
                    var varGroupID = ExpressionVariableWords.GetsVariableGroup(arg.ID);
                    if (varGroupID == ExpressionVariableGroup.ParamCheckResult)
                    {
                        var paramName = ExpressionVariableWords.GetsParamCheckResultName(arg.ID);
                        model.IgnoreParamRange.Add(paramName);
                    }
                    else
                    {
                        var alert = ReadAlertCheckResult(arg.ID);
                        model.IgnoreFlag.Add(alert);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a forced-negative statement into a RuleCtrModel; the statement passed here is the
        /// simple statement, not the compound Or wrapper.
        /// </summary>
        private static RuleCtrModel ForceNegativeCheckStatementToModel(RuleRouteGraph graph,
            RuleRouteStatement statement, CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(ruleGrammar[0].Type, ruleGrammar,
                rule.Expression);
            List<IList<ExpressionElement>> subExpressionOperands;
            List<string> ruleOps;
            ReadRuleSubExpressions(ele, out subExpressionOperands, out ruleOps);
            // 强阴性一定有这个扩展语句,否则无意义
            if (ele.GetsTree("CommonRuleExtension") == null)
            {
                return null;
            }
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            // The forced-negative message is on the Pass list, so the model's fail-rate slot holds
            // the rule's PassRate.
            var failRate = ruleStat == null ? 0 : ruleStat.PassRate;
            var returnModel = new RuleCtrModel(usedRate, failRate,statement.ID,"ForceNegative",cfggroupid);
            returnModel.Name = rule.ID;
            ReadPrecondition(statement.Precondition, returnModel);
            ReadRuleExpression(subExpressionOperands, ruleOps, returnModel);
            // The Pass list is indexed directly, so the statement's Actions must contain a Pass
            // entry or this lookup fails.
            ReadIgnoreActions(statement.Actions[RuleRouteStatementResult.Pass], returnModel);
            returnModel.Msg = ReadComment(statement, true);
            return returnModel;
        }
        
        #endregion

        #region 强阳性复核

        /// <summary>
        /// Writes a forced-positive review by negating the generated rule and putting the message
        /// on Fail, so the message appears exactly when the original expression holds.
        /// </summary>
        private static string AddSimpleForcePositiveCheckStatement(RuleCtrModel model
           , RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            IList<ExpressionElement> precondition;
            List<ExpressionElement> expressionOut = null;
            GeneratePrecondition(model.Enable, model.FirstTimeHit, model.Include, model.Exclude, out precondition);
            GenerateRuleExpression(model.InnerParameterExpression, model.InnerFlagExpression,
                model.DeltaCheckExpression, model.LogicalRelation1, model.LogicalRelation2, out expressionOut);
            // Inserting "!" at index 0 and "(" at index 1, then appending ")", turns tokens A && B
            // into ! ( A && B ); the order matters because the second insert relies on the first
            // having shifted the list.
            expressionOut.Insert(0, new ExpressionElement(ExpressionElementType.Mark, "!"));
            expressionOut.Insert(1, new ExpressionElement(ExpressionElementType.Mark, "("));
            expressionOut.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
            var ruleModelID = AddRule(ruleCollection, model.Name, expressionOut);
            IList<RuleRouteAction> actionsPass = new RuleRouteAction[0];
            IList<RuleRouteAction> actionsFail = new RuleRouteAction[] { new RuleRouteAction("AddMessage", model.Msg) };
            var modelID = AddSimpleStatement(statementCollection,model.Name, precondition, ruleModelID, actionsPass,
               actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "ForcePositive";
            return modelID;
        }

        /// <summary>
        /// Because the stored rule is wrapped in ! ( ... ), this reader parses it with
        /// ruleFailGrammar rather than the ruleGrammar the other rule-control readers use.
        /// </summary>
        private static RuleCtrModel ForcePositiveCheckStatementToModel(RuleRouteGraph graph,
            RuleRouteStatement statement, CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(ruleFailGrammar[0].Type, ruleFailGrammar,
                rule.Expression);
            
            // 强阳性一定有这个扩展语句,否则无意义
            if (ele.GetsTree("CommonRuleExtension") == null)
            {
                return null;
            }
            List<IList<ExpressionElement>> subExpressionOperands;
            List<string> ruleOps;
            ReadRuleSubExpressions(ele, out subExpressionOperands, out ruleOps);
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            // The message is on Fail here, so unlike the negative and microscopic readers this one
            // reports the rule's FailRate.
            var failRate = ruleStat == null ? 0 : ruleStat.FailRate;
            var returnModel = new RuleCtrModel(usedRate, failRate,statement.ID,"ForcePositive",cfggroupid);
            returnModel.Name = rule.ID;
            ReadPrecondition(statement.Precondition, returnModel);
            ReadRuleExpression(subExpressionOperands, ruleOps, returnModel);
            returnModel.Msg = ReadComment(statement, false);
            return returnModel;
        }

        #endregion

        #region 微观复核

        /// <summary>
        /// Writes a forced microscopic review that, when the rule passes, adds the message and a
        /// suggested recheck instruction converted to its action argument form.
        /// </summary>
        private static string AddSimpleForceMicroCheckStatement(RuleCtrModel model
           , RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            IList<ExpressionElement> precondition;
            List<ExpressionElement> expressionOut = null;
            GeneratePrecondition(model.Enable, model.FirstTimeHit, model.Include, model.Exclude, out precondition);
            GenerateRuleExpression(model.InnerParameterExpression, model.InnerFlagExpression,
                model.DeltaCheckExpression, model.LogicalRelation1, model.LogicalRelation2, out expressionOut);
            var ruleModelID = AddRule(ruleCollection, model.Name, expressionOut);
            var RecheckInstructionArg = RuleRouteActionWords.ToRecheckInstructionArgument(model.RecheckInstruction);
            IList<RuleRouteAction> actionsPass =
                new RuleRouteAction[]
                {
                    new RuleRouteAction("AddMessage", model.Msg),
                    new RuleRouteAction("AddSuggestedRecheckInstruction", RecheckInstructionArg),
                };
            IList<RuleRouteAction> actionsFail = new RuleRouteAction[0];
            var modelID = AddSimpleStatement(statementCollection,model.Name, precondition, ruleModelID, actionsPass,
               actionsFail);
            model.RuleModelID = modelID;
            model.RelatedNodeID = "ForceMicroCheck";
            return modelID;
        }

        /// <summary>
        /// Reads a microscopic-review statement, recovering the recheck instruction from the Pass
        /// list's AddSuggestedRecheckInstruction action.
        /// </summary>
        private static RuleCtrModel ForceMicroCheckStatementToModel(RuleRouteGraph graph,
            RuleRouteStatement statement, CfgGroupStatist cfggroupStat, string cfggroupid)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(ruleGrammar[0].Type, ruleGrammar,
                rule.Expression);
            // 微观反应一定有这个扩展语句,否则无意义
            if (ele.GetsTree("CommonRuleExtension") == null)
            {
                return null;
            }
            List<IList<ExpressionElement>> subExpressionOperands;
            List<string> ruleOps;
            ReadRuleSubExpressions(ele, out subExpressionOperands, out ruleOps);
            var ruleStat = ReadRuleStat(cfggroupStat, rule.ID);
            var usedRate = ruleStat == null ? 0 : ruleStat.UsedRate;
            var failRate = ruleStat == null ? 0 : ruleStat.PassRate;
            // First throws InvalidOperationException if no such action exists, and the cast
            // requires the argument to be a string, the form ToRecheckInstructionArgument is
            // expected to produce when written.
            var argValue = (string)statement.Actions[RuleRouteStatementResult.Pass].
                First(a => a.Type == "AddSuggestedRecheckInstruction").Arg;
            var recheckInstruction = RuleRouteActionWords.ToRecheckInstruction(argValue);
            var returnModel = new RuleCtrModel(recheckInstruction, usedRate, failRate,statement.ID,"ForceMicroCheck",cfggroupid);
            returnModel.Name = rule.ID;
            ReadPrecondition(statement.Precondition, returnModel);
            ReadRuleExpression(subExpressionOperands, ruleOps, returnModel);
            returnModel.Msg = ReadComment(statement, true);
            return returnModel;
        }

        #endregion

        #region 专家提示

        /// <summary>
        /// Writes a specialist prompt: precondition with first-visit hit forced to false, a rule
        /// built from the parameter and flag expressions only, and the prompt text as the sole Pass
        /// action.
        /// </summary>
        private static string AddSimpleSpecialistPromptStatement(SpecialistHintModel model,
            RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
        {
            IList<ExpressionElement> precondition;
            List<ExpressionElement> expressionOut = null;
            GeneratePrecondition(model.Enable, false, model.Include, model.Exclude, out precondition);
            // An empty delta-check array and an empty second logical relation are passed, so the
            // generated rule joins at most two parts with LogicalRelation1.
            GenerateRuleExpression(model.InnerParameterExpression, model.InnerFlagExpression,new ParamDeltaCheckModel[0]
                , model.LogicalRelation1, string.Empty, out expressionOut);
            var ruleModelID = AddRule(ruleCollection, model.Name, expressionOut);
            IList<RuleRouteAction> actionsPass =
                new[]
                {
                    new RuleRouteAction("AddSpecialistPrompt", model.Msg),
                };
          
            IList<RuleRouteAction> actionsFail = new RuleRouteAction[0];
            var modelID = AddSimpleStatement(statementCollection,model.Name, precondition, ruleModelID, actionsPass,
               actionsFail);
            // Unlike the other writers, this one does not write RuleModelID or RelatedNodeID back
            // into the model.
            return modelID;
        }

        /// <summary>
        /// Reads a specialist prompt; it takes no statistics or config group, and the resulting
        /// model carries no rates.
        /// </summary>
        private static SpecialistHintModel SpecialistPromptStatementToModel(RuleRouteGraph graph,
            RuleRouteStatement statement)
        {
            var rule = GetsRelatedRule(graph, statement);
            var ele = ExpressionInterpreter.Interpret(ruleGrammar[0].Type, ruleGrammar,
                rule.Expression);
            // 专家提示一定有这个扩展语句,否则无意义
            if (ele.GetsTree("CommonRuleExtension") == null)
            {
                return null;
            }
            List<IList<ExpressionElement>> subExpressionOperands;
            List<string> ruleOps;
            ReadRuleSubExpressions(ele, out subExpressionOperands, out ruleOps);
            var isEnable = false;
            var isFirstVisitHit = false;
            IncludeCondition include = null;
            ExcludeCondition exclude = null;
            var innerParamExpr = string.Empty;
            var innerFlagExpr = string.Empty;
            List<ParamDeltaCheckModel> deltaExpr = null;
            string logicalRelation1 = string.Empty;
            string logicalRelation2 = string.Empty;
            // The first-visit hit, delta list and second relation are read so the out parameters
            // are satisfied, but the model built below has no place for them.
            ReadPrecondition(statement.Precondition, out isEnable,out  isFirstVisitHit, out  include, out  exclude);
            ReadRuleExpression(subExpressionOperands, ruleOps, out innerParamExpr, out innerFlagExpr, out deltaExpr, out logicalRelation1, out logicalRelation2);
            var returnModel = new SpecialistHintModel { Name = rule.ID, Include = include, Exclude = exclude, Enable = isEnable,
                Msg = (string) statement.Actions[RuleRouteStatementResult.Pass].First(a => a.Type== "AddSpecialistPrompt").Arg,
                InnerParameterExpression = innerParamExpr, InnerFlagExpression = innerFlagExpr,
                LogicalRelation1 = logicalRelation1 };
            return returnModel;
        }

        #endregion
    }
}
