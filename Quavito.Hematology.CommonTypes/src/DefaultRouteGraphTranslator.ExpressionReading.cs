/*
 * Translates between rule models and flat lists of expression elements, in both directions. In one
 * direction it builds element lists for parameter range checks and alert checks. In the other it
 * reads parsed trees back into rule fields: `ReadPrecondition` interprets raw precondition
 * elements with `preconditionGrammar` and fills enable, first-time-hit, include and exclude
 * conditions. It does that through `ReadContainsPreCondition`, `FillContainsPreCondition` and the
 * age, sample ID and rack ID readers. `ReadRuleExpression` splits a rule's subexpressions into
 * delta-check, flag and parameter parts, taking logical operators off the end of the operator list
 * as each part is claimed. The model-taking overloads only copy the out values of their worker
 * overloads onto a `RuleCtrModel`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public static partial class DefaultRouteGraphTranslator
    {
        /// <summary>
        /// 根据参数的区间生成检查表式
        /// 表式的形式为：(Param>=LowerLimit&&Param<=UpperLimit)
        /// 如果参数没有区间，则表式形式为：Param
        /// 如果参数不存在，表式为：false
        /// </summary>
        /// <param name="name">参数的名称</param>
        /// <param name="lowerLimit">参数的下限</param>
        /// <param name="upperLimit">参数的上限</param>
        /// <param name="precondition">输出参数存在检查的前提条件的表式元</param>
        /// <param name="expression">输出生成的表式</param>
        private static void GenerateParamCheckExpression(string name, double? lowerLimit, double? upperLimit
                                                            , out IList<ExpressionElement> precondition, out IList<ExpressionElement> expression)
        {
            // Two variable IDs are derived from the same name: one stands for the parameter's
            // value and one for whether the parameter exists.
            string param = ExpressionVariableWords.GetsParamVairableID(name);
            string paramExistence = ExpressionVariableWords.GetsParamExistenceVariableID(name);

            // By default the precondition is just the existence variable. Only the branch with no
            // limits replaces it.
            precondition = new ExpressionElement[] 
            {
                new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(paramExistence))
            };

            // With both limits the result is eleven elements, `( P >= lo ) && ( P <= hi )`. For
            // example, lo 3.5 and hi 9.5 give `(P>=3.5)&&(P<=9.5)`, with the limits stored as
            // Number elements.
            if (lowerLimit != null && upperLimit != null)
            {
                expression = new ExpressionElement[] 
                {
                    new ExpressionElement(ExpressionElementType.Mark, "(")
                    , new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(param))
                    , new ExpressionElement(ExpressionElementType.Mark, ">=")
                    , new ExpressionElement(ExpressionElementType.Number, lowerLimit.Value)
                    , new ExpressionElement(ExpressionElementType.Mark, ")")
                    , new ExpressionElement(ExpressionElementType.Mark, "&&")
                    , new ExpressionElement(ExpressionElementType.Mark, "(")
                    , new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(param))
                    , new ExpressionElement(ExpressionElementType.Mark, "<=")
                    , new ExpressionElement(ExpressionElementType.Number, upperLimit.Value)
                    , new ExpressionElement(ExpressionElementType.Mark, ")")
                };
            }
            else if (lowerLimit != null)
            {
                // With only a lower limit the comparison is emitted without parentheses: `P >=
                // lo`.
                expression = new ExpressionElement[] 
                {
                    new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(param))
                    , new ExpressionElement(ExpressionElementType.Mark,">=")
                    , new ExpressionElement(ExpressionElementType.Number, lowerLimit.Value)
                };
            }
            else if (upperLimit != null)
            {
                // With only an upper limit the result is likewise `P <= hi`, without parentheses.
                expression = new ExpressionElement[] 
                {
                    new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(param))
                    , new ExpressionElement(ExpressionElementType.Mark,"<=")
                    , new ExpressionElement(ExpressionElementType.Number, upperLimit.Value)
                };
            }
            else
            {
                // With neither limit the precondition becomes `existence && false`, so it can
                // never hold, whatever the existence value is.
                precondition = new ExpressionElement[] 
                {
                    new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(paramExistence))
                    , new ExpressionElement(ExpressionElementType.Mark, "&&")
                    , new ExpressionElement(ExpressionElementType.Bool, false)
                };
                // The expression itself becomes the shared `Rule.False` element list instead of a
                // freshly built array.
                expression = Rule.False;
            }
        }

        /// <summary>
        /// 用于读取警报规则
        /// 由于检查表式循环的过程较繁琐，所以增加本方法
        /// </summary>
        /// <param name="element">检查到的警报表式的表达式元</param>
        /// <returns>读取到的警报</returns>
        private static AbnormalAlert ReadAlert(ExpressionElement element)
        {
            // The element must be a variable element, because its `Val` is cast to
            // `VariableExpressionElementValue` to get the ID for the alert lookup.
            IList<AbnormalAlert> alerts = null;
            ExpressionVariableWords.GetsAlert(((VariableExpressionElementValue)element.Val).ID, out alerts);
            // Only the first alert found is returned. Index 0 is read without a check, so the
            // lookup must yield at least one alert.
            return alerts[0];
        }

        /// <summary>
        /// 读取Delta警报
        /// 由于检查表式循环的过程较繁琐，所以增加本方法
        /// </summary>
        /// <param name="element">检查到的Delta警报表式的表达式元</param>
        /// <returns>读取到的警报</returns>
        private static AbnormalAlert ReadAlertDelta(ExpressionElement element)
        {
            // Same pattern as `ReadAlert`, but the ID is resolved through the delta-alert lookup
            // instead of the plain alert lookup.
            IList<AbnormalAlert> alerts = null;
            ExpressionVariableWords.GetsAlertDelta(((VariableExpressionElementValue)element.Val).ID, out alerts);
            return alerts[0];
        }

        /// <summary>
        /// Unlike the two readers above, this one takes the raw variable ID string instead of an
        /// element. It also returns only the first match and needs at least one.
        /// </summary>
        private static AbnormalAlert ReadAlertCheckResult(string id)
        {
            IList<AbnormalAlert> alerts = null;
            ExpressionVariableWords.GetsAlertForChekResult(id, out alerts);
            return alerts[0];
        }

        /// <summary>
        /// 读取参数Delta检查表式树，提取出参数名称、时限、百分比限制、绝对值限制
        /// </summary>
        /// <param name="paramCheckTree">检索到的参数Delta检查表达式</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="timeRange">时限</param>
        /// <param name="absLimitValue">绝对值限制</param>
        /// <param name="perLimitValue">百分比限制</param>
        /// <param name="changeType">升、降类型</param>
        private static void ReadParamDeltaCheckValue(ExpressionParsingTreeNode paramCheckTree
                                    , out string paramName, out int timeRange, out double? absLimitValue, out double? perLimitValue
                                    , out ChangeType changeType)
        {
            //简单的绝对值和百分比表达式
            ExpressionParsingTreeNode incSimpleDelta = paramCheckTree.GetsTree("SimpleParamCheckIncrease");
            //复杂的绝对值和百分比表达式
            ExpressionParsingTreeNode incComplexDelta = paramCheckTree.GetsTree("ComplexParamCheckIncrease");

            // Six named subtrees are probed. Whichever one is non-null decides between the simple
            // form and the complex form, and decides the change direction.
            ExpressionParsingTreeNode decSimpleDelta = paramCheckTree.GetsTree("SimpleParamCheckDecrease");
            ExpressionParsingTreeNode decComplexDelta = paramCheckTree.GetsTree("ComplexParamCheckDecrease");

            ExpressionParsingTreeNode incdecSimpleDelta =
                paramCheckTree.GetsTree("SimpleParamCheckIncreaseOrDecrease");
            ExpressionParsingTreeNode incdecComplexDelta =
                paramCheckTree.GetsTree("ComplexParamCheckIncreaseOrDecrease");

            // Both limits start as null. A limit stays null unless the chosen branch assigns it,
            // so the simple form leaves exactly one of them null.
            absLimitValue = null;
            perLimitValue = null;
            bool delta_type = false;

            // IncreaseOrDecrease is kept when a branch finds neither its Increase subtree nor its
            // Decrease subtree.
            changeType = ChangeType.IncreaseOrDecrease;

            // The simple form has a single limit. If none of the three simple subtrees is found,
            // control falls to the complex branch, even when no complex subtree exists either.
            if (incSimpleDelta != null
                || decSimpleDelta != null
                || incdecSimpleDelta != null)
            {
                // The `Oprand` under `ParamDelta` is a variable whose `Extra` holds the time range
                // as an int. Its ID resolves to the parameter name and to a flag that says whether
                // the limit is a percentage.
                ExpressionParsingTreeNode deltaNode = paramCheckTree.GetsTree("ParamDelta");
                ExpressionElement deltaElement = ReadElement(deltaNode, new string[] { "Oprand" });
                timeRange = (int)((VariableExpressionElementValue)deltaElement.Val).Extra;
                ExpressionVariableWords.GetsDeltaCheck(deltaElement.VariableID, out paramName, out delta_type);

                ExpressionParsingTreeNode deltaLimitNode = paramCheckTree.GetsTree("ParamDeltaLimit");
                // The single limit value is read from the `Oprand` of `ParamDeltaLimit` and
                // unboxed as a double.
                ExpressionElement deltaLimitElement = ReadElement(deltaLimitNode, new string[] { "Oprand" });

                //delta_type为真时，设置百分比
                if (delta_type == true)
                {
                    // When the flag is true the one limit becomes the percentage limit. Otherwise
                    // it becomes the absolute limit, so the other out value stays null.
                    perLimitValue = (double)deltaLimitElement.Val;
                }
                //否则设置绝对值
                else
                {
                    absLimitValue = (double)deltaLimitElement.Val;
                }

                // A simple Increase subtree wins over a Decrease subtree. If only the
                // IncreaseOrDecrease subtree is present, the default set above is kept.
                if (incSimpleDelta != null)
                {
                    changeType = ChangeType.Increase;
                }
                else if (decSimpleDelta != null)
                {
                    changeType = ChangeType.Decrease;
                }
            }

            else
            {
                // The complex form takes the parameter and time range from `ParamDeltaAbs` instead
                // of `ParamDelta`.
                ExpressionParsingTreeNode deltaNode = paramCheckTree.GetsTree("ParamDeltaAbs");
                ExpressionElement deltaElement = ReadElement(deltaNode, new string[] { "Oprand" });
                timeRange = (int)((VariableExpressionElementValue)deltaElement.Val).Extra;
                ExpressionVariableWords.GetsDeltaCheck(deltaElement.VariableID, out paramName, out delta_type);

                ExpressionParsingTreeNode deltaAbsLimitNode = paramCheckTree.GetsTree("ParamDeltaAbsLimit");
                ExpressionParsingTreeNode deltaPerLimitNode = paramCheckTree.GetsTree("ParamDeltaPerLimit");
                // Both an absolute limit operand and a percentage limit operand are read, and each
                // `Val` is unboxed as a double.
                ExpressionElement deltaAbsLimitElement = ReadElement(deltaAbsLimitNode, new string[] { "Oprand" });
                ExpressionElement deltaPerLimitElement = ReadElement(deltaPerLimitNode, new string[] { "Oprand" });

                // Both limits are set here. For example, a complex decrease with absolute 10 and
                // percentage 20 yields abs 10, per 20 and Decrease.
                absLimitValue = (double)deltaAbsLimitElement.Val;
                perLimitValue = (double)deltaPerLimitElement.Val;

                // The same Increase-before-Decrease precedence as in the simple form applies,
                // using the complex subtrees.
                if (incComplexDelta != null)
                {
                    changeType = ChangeType.Increase;
                }
                else if (decComplexDelta != null)
                {
                    changeType = ChangeType.Decrease;
                }
            }
        }
        /// <summary>
        /// 从规则模型中读取规则说明
        /// </summary>
        /// <param name="statement">规则模型:未进入描述引擎之前</param>
        /// <param name="commentWhenOk">布尔类型，表示是命中描述还是未命中描述，1为命中，0为未命中</param>
        /// <returns>规则说明</returns>
        private static string ReadComment(RuleRouteStatement statement, bool commentWhenOk)
        {
            // `true` selects the messages for the Pass result and `false` those for the Fail
            // result. `First` throws if that result has no `AddMessage` action, and the action's
            // `Arg` is cast to string.
            if (commentWhenOk)
            {
                return (string)statement.Actions[RuleRouteStatementResult.Pass].First(a => a.Type == "AddMessage").Arg;
            }
            else
            {
                return (string)statement.Actions[RuleRouteStatementResult.Fail].First(a => a.Type == "AddMessage").Arg;
            }
        }

        /// <summary>
        /// 从表示式中读取包含检查条件，返回Pair列表
        /// </summary>
        /// <param name="tree">包含检查条件的表达式树，首先必须获取TextCondition节点树</param>
        private static List<KeyValuePair<string, string>> ReadContainsPreCondition(ExpressionParsingTreeNode tree)
        {
            // Every `TextCondition` node found beneath the tree is collected into the list, in the
            // order `GetsTrees` returns them.
            List<ExpressionParsingTreeNode> nodes = new List<ExpressionParsingTreeNode>();
            tree.GetsTrees("TextCondition", nodes);

            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (ExpressionParsingTreeNode n in nodes)
            {
                // Each condition node supplies a text variable, whose ID becomes the key, and a
                // text argument, whose string `Val` becomes the value.
                ExpressionElement variable = ReadElement(n, new string[] { "TextVariable", "Oprand" });
                ExpressionElement arg = ReadElement(n, new string[] { "TextArgument", "Oprand" });

                // Duplicate keys are kept, so the same variable can appear more than once in the
                // result.
                pairs.Add(new KeyValuePair<string, string>(variable.VariableID, (string)arg.Val));
            }

            return pairs;
        }

        /// <summary>
        /// 从Pair列表中提取出检查条件，并放入相应的容器中
        /// </summary>
        /// <param name="condition">存放检查条件的容器</param>
        /// <param name="data">表示式中的检查条件</param>
        private static void FillContainsPreCondition(RuleCondition condition, List<KeyValuePair<string, string>> data)
        {
            // Every `IDS_DEPARTMENT` pair is appended to `Depts`. Existing entries are left in
            // place rather than replaced.
            condition.Depts.AddRange(data.Where(p => p.Key == "IDS_DEPARTMENT").Select(p => p.Value));
            // Each single-valued field takes the first matching pair. With no match,
            // `FirstOrDefault` returns a default pair whose `Value` is null.
            condition.PatientArea = data.FirstOrDefault(p => p.Key == "IDS_PATIENTAREA").Value;
            // A null from a missing key is turned into an empty string. For example, data with no
            // `IDS_REMARK` leaves `Remarks` as an empty string, not null.
            condition.PatientArea = condition.PatientArea == null ? string.Empty : condition.PatientArea;
            condition.DiagnosisInfo = data.FirstOrDefault(p => p.Key == "IDS_DIAGNOSIS").Value;
            condition.DiagnosisInfo = condition.DiagnosisInfo == null ? string.Empty : condition.DiagnosisInfo;
            condition.Remarks = data.FirstOrDefault(p => p.Key == "IDS_REMARK").Value;
            condition.Remarks = condition.Remarks == null ? string.Empty : condition.Remarks;
            condition.PatientType = data.FirstOrDefault(p => p.Key == "IDS_PATIENTTYPE").Value;
            condition.PatientType = condition.PatientType == null ? string.Empty : condition.PatientType;
            condition.SpecimenType = data.FirstOrDefault(p => p.Key == "IDS_SPECIMENTYPE").Value;
            condition.SpecimenType = condition.SpecimenType == null ? string.Empty : condition.SpecimenType;
        }
        /// <summary>
        /// A null tree is accepted. Both bounds then count as absent, the limits are left null and
        /// both units become `AgeType.None`.
        /// </summary>
        private static void ReadAgePreCondition(IncludeCondition condition, ExpressionParsingTreeNode tree)
        {
            ExpressionElement lowerLimit = null;
            ExpressionElement upperLimit = null;
            if (tree != null)
            {
                lowerLimit = ReadElement(tree, new string[] { "PatientAgeLowerLimit", "Oprand" });
                upperLimit = ReadElement(tree, new string[] { "PatientAgeUpperLimit", "Oprand" });
            }
            // Each age operand's `Val` is a `PatientAgeExpressionElementValue` that carries both
            // the number and its unit.
            PatientAgeExpressionElementValue lowAge = lowerLimit == null ? null : (PatientAgeExpressionElementValue)lowerLimit.Val;
            PatientAgeExpressionElementValue highAge = upperLimit == null ? null : (PatientAgeExpressionElementValue)upperLimit.Val;

            // Each bound and its unit are set independently, so a rule can have only a lower age
            // limit or only an upper one.
            condition.AgeLowerLimit = lowAge == null ? null : lowAge.Age;
            condition.AgeLowerLimitUnit = lowAge == null ? AgeType.None : lowAge.Type;
            condition.AgeUpperLimit = highAge == null ? null : highAge.Age;
            condition.AgeUpperLimitUnit = highAge == null ? AgeType.None : highAge.Type;
        }
        /// <summary>
        /// Sample ID bounds are kept as strings. A null tree or a missing operand yields an empty
        /// string, not null.
        /// </summary>
        private static void ReadSampleIdPreCondition(RuleCondition condition, ExpressionParsingTreeNode tree)
        {
            ExpressionElement lowerLimit = null;
            ExpressionElement upperLimit = null;
            if (tree != null)
            {
                lowerLimit = ReadElement(tree, new string[] { "SampleIdLower", "Oprand" });
                upperLimit = ReadElement(tree, new string[] { "SampleIdUpper", "Oprand" }); 
            }

            condition.SampleIdLower = lowerLimit == null ? string.Empty : (string)lowerLimit.Val;
            condition.SampleIdUpper = upperLimit == null ? string.Empty : (string)upperLimit.Val;
        }
        /// <summary>
        /// Rack ID bounds arrive as double values. A missing bound becomes null.
        /// </summary>
        private static void ReadRackIdPreCondition(RuleCondition condition, ExpressionParsingTreeNode tree)
        {
            ExpressionElement lowerLimit = null;
            ExpressionElement upperLimit = null;
            if (tree != null)
            {
                lowerLimit = ReadElement(tree, new string[] { "RackIdLower", "Oprand" });
                upperLimit = ReadElement(tree, new string[] { "RackIdUpper", "Oprand" });
            }

            // The double is converted to `int?`, which truncates toward zero. For example, 12.0
            // becomes 12 and 12.7 would become 12.
            condition.RackIdLower = lowerLimit == null ? null : (int?)(double)lowerLimit.Val;
            condition.RackIdUpper = upperLimit == null ? null : (int?)(double)upperLimit.Val;
        }
        private static void ReadPrecondition(IList<ExpressionElement> rawPrecondition
                                                , out bool enabled, out bool firstTimeHit
                                                , out IncludeCondition include, out ExcludeCondition exclude)
        {
            // The raw elements are parsed with `preconditionGrammar`, using the type of its first
            // entry as the root node type.
            ExpressionParsingTreeNode preconditionTree = ExpressionInterpreter.Interpret(preconditionGrammar[0].Type, preconditionGrammar, rawPrecondition);

            // The `Enabled` operand is read without a null check, so it must be present, and its
            // `Val` is unboxed as bool.
            ExpressionElement enableElement = ReadElement(preconditionTree, new string[] { "Enabled", "Oprand" });
            ExpressionParsingTreeNode firstTimeHitTree = preconditionTree.GetsTree("FirstTimeHitExtension");
            ExpressionParsingTreeNode includeTree = preconditionTree.GetsTree("Include");
            ExpressionParsingTreeNode excludeTree = preconditionTree.GetsTree("Exclude");

            enabled = (bool)enableElement.Val;
            // `firstTimeHit` is true whenever the `FirstTimeHitExtension` subtree yields an
            // operand. The operand's value itself is not examined.
            ExpressionElement firstTimeHitElement = firstTimeHitTree == null ? null : ReadElement(firstTimeHitTree, new string[] { "Oprand" });
            firstTimeHit = firstTimeHitElement != null;

            // Both condition objects are always created, even when their subtrees are absent, so
            // the out values are never null.
            include = new IncludeCondition();
            exclude = new ExcludeCondition();
            if (includeTree != null)
            {
                List<KeyValuePair<string, string>> datas = ReadContainsPreCondition(includeTree);
                FillContainsPreCondition(include, datas);

                //解析区分首访的单个组件
                include.Visit = VisitType.All;
                // `Visit` starts at `All`. Each `SimpleBoolVariableCondition` whose operand is
                // `IDS_IS_FIRST_VISIT` sets `Return` when it has a `Not` child and `First`
                // otherwise.
                List<ExpressionParsingTreeNode> includeVisitNodes = new List<ExpressionParsingTreeNode>();
                includeTree.GetsTrees("SimpleBoolVariableCondition", includeVisitNodes);
                foreach (ExpressionParsingTreeNode includeVisitNode in includeVisitNodes)
                {
                    ExpressionParsingTreeNode includeNotNode = includeVisitNode.GetsTree("Not");
                    bool isNot = includeNotNode != null;
                    ExpressionElement visitCondition = ReadElement(includeVisitNode, new string[] { "Oprand" });
                    if (visitCondition.Type == ExpressionElementType.Variable)
                    {
                        string varString = visitCondition.VariableID;
                        // Other variable IDs are ignored. When several first-visit variables
                        // appear, the last one processed decides the value.
                        switch (varString)
                        {
                            case "IDS_IS_FIRST_VISIT":
                                include.Visit = isNot ? VisitType.Return : VisitType.First;
                                break;
                        }
                    }
                }

                //解析区分首访的判断表达式
                ExpressionParsingTreeNode firstVisitCondition = includeTree.GetsTree("FirstVisitCondition");
                // A `FirstVisitCondition` subtree is checked after the simple variables and
                // overrides their result. No `Not` child gives `First`, and a `Not` child gives
                // `Return`.
                if (firstVisitCondition != null)
                {
                    ExpressionParsingTreeNode firstVisitConditionNotNode = firstVisitCondition.GetsTree("Not");
                    include.Visit = (firstVisitConditionNotNode == null) ? VisitType.First : VisitType.Return;
                }

                // `Gender` is taken from the same key/value pairs as the other text conditions. It
                // is set only on the include condition, with null turned into an empty string.
                include.Gender = datas.FirstOrDefault(p => p.Key == "IDS_GENDER").Value;
                include.Gender = include.Gender == null ? string.Empty : include.Gender;
                // Each of these readers is passed whatever `GetsTree` returns for its subtree and
                // handles a missing one itself.
                ReadAgePreCondition(include, includeTree.GetsTree("PatientAgeCondition"));
                ReadSampleIdPreCondition(include, includeTree.GetsTree("SampleIdCondition"));
                ReadRackIdPreCondition(include, includeTree.GetsTree("RackIdCondition"));
            }
            // The exclude condition gets the text conditions and the sample and rack ID bounds
            // only. Visit, gender and age are not read for it.
            if (excludeTree != null)
            {
                List<KeyValuePair<string, string>> datas = ReadContainsPreCondition(excludeTree);
                FillContainsPreCondition(exclude, datas);

                ReadSampleIdPreCondition(exclude, excludeTree.GetsTree("SampleIdCondition"));
                ReadRackIdPreCondition(exclude, excludeTree.GetsTree("RackIdCondition"));
            }
        }
        /// <summary>
        /// 从前提条件组件表达式元集中读取前提条件
        /// </summary>
        /// <param name="precondition">前提条件组件表达式元集</param>
        /// <param name="model">规则模型:未进入描述引擎之前</param>
        private static void ReadPrecondition(IList<ExpressionElement> precondition, RuleCtrModel model)
        {
            // Wrapper that runs the tree-reading overload and copies its four results onto the
            // model, replacing any existing include and exclude objects.
            bool enable = false;
            bool firstTimeHit = false;
            IncludeCondition includeCondition = null;
            ExcludeCondition excludeCondition = null;
            ReadPrecondition(precondition, out enable, out firstTimeHit, out includeCondition, out excludeCondition);

            model.Enable = enable;
            model.FirstTimeHit = firstTimeHit;
            model.Include = includeCondition;
            model.Exclude = excludeCondition;
        }


        ///<summary>
        /// 判断是否是Param节点：Param数据表达式组件
        ///</summary>
        /// <param name="element">检查到的表达元素</param>
        private static bool IsParamDeltaCheckVariable(ExpressionElement element)
        {

            // Elements that are not variables return false before the group lookup, so only
            // variable IDs are looked up.
            if (element.Type != ExpressionElementType.Variable)
            {
                return false;

            }

            // Only the `ParamDeltaCheckSD` and `ParamDeltaCheckCV` groups count as delta-check
            // variables.
            ExpressionVariableGroup group = ExpressionVariableWords.GetsVariableGroup(element.VariableID);
            return group == ExpressionVariableGroup.ParamDeltaCheckSD || group == ExpressionVariableGroup.ParamDeltaCheckCV;

        }
        /// <summary>
        /// 从规则内表达式中读取规则描述 
        /// </summary>
        /// <param name="subexpressions">表式中的子表式</param>
        /// <param name="logicops">表式中的逻辑关系</param>
        /// <param name="innerParameterExpression">输出的参数检查内形式表式元组成的字符串</param>
        /// <param name="innerFlagExpression">输出的标记物检查内形式表式元组成的字符串</param>
        /// <param name="deltaCheckExpression">输出的Delta检查</param>
        /// <param name="logicalRelation1">标记物检查和参数检查之间的逻辑关系，没有标记物检查的时候，返回string.Empty</param>
        /// <param name="logicalRelation2">Delta检查和标记物检查或者参数检查之间的逻辑关系</param>
        private static void ReadRuleExpression(List<IList<ExpressionElement>> subexpressions, List<string> logicops
                                                , out string innerParameterExpression, out string innerFlagExpression, out List<ParamDeltaCheckModel> deltaCheckExpression
                                                , out string logicalRelation1, out string logicalRelation2)
        {
            // The lists are copied because subexpressions and operators are removed as each part
            // is claimed. The caller's lists stay unchanged.
            List<IList<ExpressionElement>> mSubexpressions = new List<IList<ExpressionElement>>(subexpressions);
            List<string> mLogicops = new List<string>(logicops);

            // Only the first subexpression that contains any delta-check variable is treated as
            // the delta part. Any later ones are left to the flag and parameter steps.
            IList<ExpressionElement> currentDeltaChecks = mSubexpressions.FirstOrDefault(
                                             ex => ex.Any(item
                                                 => IsParamDeltaCheckVariable(item)
                                                 ));
            if (currentDeltaChecks != null)
            {
                // The delta part is parsed with `ruleDeltaCheckGrammar`. Every node whose type
                // matches the root type of `deltaCheckGrammar` then becomes one
                // `ParamDeltaCheckModel`.
                ExpressionParsingTreeNode deltaCheckTree = ExpressionInterpreter.Interpret(ruleDeltaCheckGrammar[0].Type, ruleDeltaCheckGrammar, currentDeltaChecks);

                List<ExpressionParsingTreeNode> deltaCheckNodes = new List<ExpressionParsingTreeNode>();
                string deltaCheckNodeType = deltaCheckGrammar[0].Type;
                deltaCheckTree.GetsTrees(deltaCheckNodeType, deltaCheckNodes);
                deltaCheckExpression = new List<ParamDeltaCheckModel>();
                foreach (ExpressionParsingTreeNode deltaCheckNode in deltaCheckNodes)
                {
                    string paramName = string.Empty;
                    int timeRange = 0;
                    double? absLimitValue = null;
                    double? perLimitValue = null;
                    ChangeType changeType = ChangeType.IncreaseOrDecrease;

                    ReadParamDeltaCheckValue(deltaCheckNode, out paramName, out timeRange, out absLimitValue, out perLimitValue, out changeType);
                    // Only the name, time range, limits and direction come from the tree. The
                    // remaining constructor arguments are filled with empty strings and zeros.
                    deltaCheckExpression.Add(new ParamDeltaCheckModel(
                                  paramName,
                                  timeRange,
                                  absLimitValue,
                                  perLimitValue,
                                  changeType,
                                  string.Empty, 0, 0, string.Empty, string.Empty, string.Empty));
                }

                // Operators are consumed from the end: the delta part takes the last operator.
                // With no operators left, the relation stays empty.
                logicalRelation2 = string.Empty;
                if (mLogicops.Count > 0)
                {
                    logicalRelation2 = mLogicops[mLogicops.Count - 1];
                    mLogicops.RemoveAt(mLogicops.Count - 1);
                }
                // The delta subexpression is removed so that the flag and parameter steps below no
                // longer see it.
                mSubexpressions.Remove(currentDeltaChecks);
            }
            else
            {
                // Without a delta part the list is empty rather than null, and the relation is
                // empty.
                deltaCheckExpression = new List<ParamDeltaCheckModel>();
                logicalRelation2 = string.Empty;
            }

            IList<ExpressionElement> currentFlags = null;
            // With two or more subexpressions left, the last one is taken as the flag part without
            // checking its contents. Otherwise the flag part is the first one that contains an
            // Alert-group variable, if any.
            if (mSubexpressions.Count >= 2)
            {
                currentFlags = mSubexpressions[mSubexpressions.Count - 1];
            }
            else
            {
                currentFlags = mSubexpressions.FirstOrDefault(ex => ex.Any(item => item.Type == ExpressionElementType.Variable
                                                                    && ExpressionVariableGroup.Alert == ExpressionVariableWords.GetsVariableGroup(item.VariableID)));
            }
            innerFlagExpression = string.Empty;
            logicalRelation1 = string.Empty;
            if (currentFlags != null)
            {
                // The flag part is rendered to text and takes the next operator from the end. For
                // example, parts [params, flags, delta] with operators [&&, ||] give relation2
                // `||` and relation1 `&&`.
                innerFlagExpression = ToExpressionText(currentFlags);
                logicalRelation1 = string.Empty;
                if (mLogicops.Count > 0)
                {
                    logicalRelation1 = mLogicops[mLogicops.Count - 1];
                    mLogicops.RemoveAt(mLogicops.Count - 1);
                }
                // The flag subexpression is removed so that it cannot also be read as the
                // parameter part.
                mSubexpressions.Remove(currentFlags);
            }
            else
            {
                innerFlagExpression = string.Empty;
                logicalRelation1 = string.Empty;
            }
            // Whatever remains at index 0 becomes the parameter part. A single subexpression with
            // no alert variable therefore lands here, and no remaining subexpression gives an
            // empty string.
            IList<ExpressionElement> currentParameter = mSubexpressions.Count > 0 ? mSubexpressions[0] : null;
            innerParameterExpression = currentParameter == null ? string.Empty : ToExpressionText(currentParameter);
        }
        /// <summary>
        /// 从规则内表达式中读取规则描述 
        /// </summary>
        /// <param name="subexpressions">表式中的子表式</param>
        /// <param name="logicops">表式中的逻辑关系</param>
        /// <param name="model">规则模型:未进入描述引擎之前</param>
        private static void ReadRuleExpression(List<IList<ExpressionElement>> subexpressions, List<string> logicops, RuleCtrModel model)
        {
            // Wrapper that runs the splitting overload and copies all five results onto the model.
            string innerParameterExpression = string.Empty;
            string innerFlagExpression = string.Empty;
            List<ParamDeltaCheckModel> deltaCheckExpression = null;
            string logicalRelation1 = string.Empty;
            string logicalRelation2 = string.Empty;

            ReadRuleExpression(subexpressions, logicops, out innerParameterExpression, out innerFlagExpression
                                , out deltaCheckExpression, out logicalRelation1, out logicalRelation2);
            model.InnerParameterExpression = innerParameterExpression;
            model.InnerFlagExpression = innerFlagExpression;
            model.DeltaCheckExpression = deltaCheckExpression;
            model.LogicalRelation1 = logicalRelation1;
            model.LogicalRelation2 = logicalRelation2;
        }

        /// <summary>
        /// 生成警报检查的表式
        /// 表式的形式为：非（检查项是否存在）
        /// </summary>
        /// <param name="alert">检查项对象</param>
        /// <param name="expression">输出生成的表式</param>
        private static void GenerateAlertCheckExpression(AbnormalAlert alert, out IList<ExpressionElement> expression)
        {
            // The alert's variable ID is wrapped as a two-element negation, `!flag`, and the
            // variable value is created with an empty string as its second argument.
            string flag = ExpressionVariableWords.GetsAlertVariableID(alert);
            expression = new ExpressionElement[] 
            {
                new ExpressionElement(ExpressionElementType.Mark, "!")
                , new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(flag, string.Empty))
            };
        }
    }
}
