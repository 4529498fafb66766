/*
 * Builds, once per AppDomain, the shared tables the route-graph translator parses with. These are
 * a number-token regex pattern, a set of constant tokens, and one array of grammar productions per
 * kind of condition. The kinds are sample abnormal check, parameter precondition, critical value,
 * parameter alert, delta check and rule precondition. Each production pairs a left-hand symbol
 * with the ordered symbols it expands to. A symbol with several productions is a choice between
 * those right sides. The rule delta, rule and rule-fail grammars come from factory methods rather
 * than inline arrays.
 */
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    public static partial class DefaultRouteGraphTranslator
    {
        /// <summary>
        /// Sets the static fields before the class is first used. NumberTokenPattern bakes in the
        /// decimal separator of the culture current at that moment, so later culture changes do not
        /// reach it. Under a culture whose separator is ".", the pattern becomes (\d*\.*\d+), which
        /// matches "12.5", ".5" or "7". In the precondition grammar, the Include list recurses
        /// through SingleIncludeConditionExtension joined by And, and Exclude recurses through Or.
        /// The extension symbols also have a production whose right side is a single null entry, as
        /// an alternative to the And- or Or-led form.
        /// </summary>
        static DefaultRouteGraphTranslator()
        {
            // 数字Token正则匹配表达式
            NumberTokenPattern =
                string.Format(@"(\d*\{0}*\d+)", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // 固有标记
            constTokens = CreateConstTokens();

            #region 文法规则

            // 样本超限检查条件文法
            sampleAbnormalCheckGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("SampleAbnormalCheck",
                new string[]{ 
                    "AlertCheck"
                }),    
                          
                new ExpressionGrammarProduction("SampleAbnormalCheck",
                new string[]{ 
                    "Pass"
                }),

                new ExpressionGrammarProduction("AlertCheck",
                new string[]{
                    "Not",
                    "Oprand",
                }),
                
                new ExpressionGrammarProduction("Pass",
                new string[]{ 
                    "Oprand"
                }),
            };

            // 参数限前提检查条件文法
            paramCheckPreconditionGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("ParamPrecondition",
                new string[]{ 
                    "ParamExistence",        // 检验对象是否存在
                    "And",
                    "Oprand"

                }),
                
                new ExpressionGrammarProduction("ParamPrecondition",
                new string[]{ 
                    "ParamExistence"
                }),

                new ExpressionGrammarProduction("ParamPrecondition",
                new string[]{ 
                    "Oprand"
                }),

                new ExpressionGrammarProduction("ParamExistence",
                new string[]{ 
                    "Variable"
                })
            };

            // 危急值条件文法
            criticalCheckGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("CriticalCheck",
                new string[]{
                    "LeftBraket", 
                    "ParamValue",
                    "UpperOrEqual", 
                    "LowerLimit", 
                    "RightBracket", 
                    "And", 
                    "LeftBraket", 
                    "ParamValue", 
                    "LowerOrEqual", 
                    "UpperLimit", 
                    "RightBracket"
                }),  

                new ExpressionGrammarProduction("CriticalCheck", 
                new string[]{ 
                    "ParamValue", 
                    "UpperOrEqual", 
                    "LowerLimit"                 
                }), 

                new ExpressionGrammarProduction("CriticalCheck", 
                new string[]{ 
                    "ParamValue", 
                    "LowerOrEqual", 
                    "UpperLimit"                 
                }),  

                new ExpressionGrammarProduction("CriticalCheck", 
                new string[]{ 
                    "SimpleCheck"
                }),

                new ExpressionGrammarProduction("ParamValue", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("LowerLimit", 
                new string[]{ 
                    "Oprand"
                }), 
                
                new ExpressionGrammarProduction("UpperLimit", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("SimpleCheck", 
                new string[]{ 
                    "Oprand"
                })
            };

            // 参数预警条件文法
            paramAlertCheckGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("ParamAlertCheck",
                new string[]{ 
                    "ParamCheck"
                }),
                
                new ExpressionGrammarProduction("ParamAlertCheck",
                new string[]{ 
                    "AlertCheck"
                }),
                
                new ExpressionGrammarProduction("ParamAlertCheck",
                new string[]{ 
                    "SimpleCheck"
                }),

                new ExpressionGrammarProduction("ParamCheck",
                new string[]{ 
                    "LeftBraket", 
                    "ParamValue", 
                    "NotEqual",
                    "Oprand", 
                    "RightBracket", 
                    "And", 
                    "LeftBraket", 
                    "ParamValue",
                    "UpperOrEqual", 
                    "LowerLimit", 
                    "RightBracket",
                    "And", 
                    "LeftBraket", 
                    "ParamValue", 
                    "LowerOrEqual", 
                    "UpperLimit", 
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("ParamCheck",
                new string[]{ 
                    "LeftBraket", 
                    "ParamValue", 
                    "NotEqual",
                    "Oprand", 
                    "RightBracket", 
                    "And", 

                    "LeftBraket", 
                    "ParamValue", 
                    "UpperOrEqual", 
                    "LowerLimit", 
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("ParamCheck",
                new string[]{ 
                    "LeftBraket", 
                    "ParamValue", 
                    "NotEqual",
                    "Oprand", 
                    "RightBracket", 
                    "And", 
                    "LeftBraket", 
                    "ParamValue", 
                    "LowerOrEqual",
                    "UpperLimit", 
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("ParamCheck",
                new string[]{ 
                    "SimpleCheck"
                }),
                
                new ExpressionGrammarProduction("AlertCheck", 
                new string[]{ 
                    "Not", 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("ParamValue", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("LowerLimit", 
                new string[]{ 
                    "Oprand"
                }), 
                
                new ExpressionGrammarProduction("UpperLimit", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("SimpleCheck",
                new string[]{
                    "Oprand"
                })
            };

            // 单检Delta值条件文法
            deltaCheckGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("NormalDeltaCheck", 
                new string[]{ 
                    "ParamCheck"
                }),
                
                new ExpressionGrammarProduction("NormalDeltaCheck",
                new string[]{ 
                    "AlertCheck" 
                }), 
                
                new ExpressionGrammarProduction("NormalDeltaCheck",
                new string[]{ 
                    "FirstVisit" 
                }),
                
                new ExpressionGrammarProduction("NormalDeltaCheck",
                new string[]{ 
                    "SimpleCheck" 
                }),

                new ExpressionGrammarProduction("ParamCheck",
                new string[]{
                    "SimpleParamCheckIncrease"
                }),
                
                new ExpressionGrammarProduction("ParamCheck", 
                new string[]{
                    "ComplexParamCheckIncrease"
                }),

                new ExpressionGrammarProduction("ParamCheck", 
                new string[]{
                    "SimpleParamCheckDecrease"
                }), 
                
                new ExpressionGrammarProduction("ParamCheck", 
                new string[]{
                    "ComplexParamCheckDecrease"
                }),
                
                new ExpressionGrammarProduction("ParamCheck", 
                new string[]{
                "SimpleParamCheckIncreaseOrDecrease"
                }),
                
                new ExpressionGrammarProduction("ParamCheck", 
                new string[]{
                "ComplexParamCheckIncreaseOrDecrease"
                }), 
                
                new ExpressionGrammarProduction("SimpleParamCheckIncrease",
                new string[]{
                "ParamDelta", 
                "LowerOrEqual", 
                "ParamDeltaLimit"
                }),
                
                new ExpressionGrammarProduction("ComplexParamCheckIncrease", 
                new string[]{
                    "LeftBraket", 
                    "ParamDeltaAbs", 
                    "LowerOrEqual", 
                    "ParamDeltaAbsLimit", 
                    "RightBracket", 
                    "Or", 
                    "LeftBraket", 
                    "ParamDeltaPer",
                    "LowerOrEqual", 
                    "ParamDeltaPerLimit",
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("SimpleParamCheckDecrease", 
                new string[]{ 
                    "ParamDelta", 
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",   
                    "ParamDeltaLimit",
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("ComplexParamCheckDecrease", 
                new string[]{
                    "LeftBraket", 
                    "ParamDeltaAbs", 
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",  
                    "ParamDeltaAbsLimit", 
                    "RightBracket",
                    "RightBracket", 
                    "Or", 
                    "LeftBraket", 
                    "ParamDeltaPer",
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",
                    "ParamDeltaPerLimit",
                    "RightBracket",
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("SimpleParamCheckIncreaseOrDecrease",
                new string[]{
                    "LeftBraket",
                    "ParamDelta", 
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",  
                    "ParamDeltaLimit",
                    "RightBracket",
                    "RightBracket", 
                    "And", 
                    "LeftBraket",
                    "ParamDelta", 
                    "LowerOrEqual", 
                    "ParamDeltaLimit",
                    "RightBracket"
                }),
                
                new ExpressionGrammarProduction("ComplexParamCheckIncreaseOrDecrease", 
                new string[]{
                    "LeftBraket", 
                    "LeftBraket", 
                    "ParamDeltaAbs", 
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",  
                    "ParamDeltaAbsLimit", 
                    "RightBracket",
                    "RightBracket", 
                    "And", 
                    "LeftBraket", 
                    "ParamDeltaAbs", 
                    "LowerOrEqual", 
                    "ParamDeltaAbsLimit", 
                    "RightBracket",
                    "RightBracket", 
                    "Or", 
                    "LeftBraket", 
                    "LeftBraket", 
                    "ParamDeltaPer",
                    "UpperOrEqual", 
                    "LeftBraket", 
                    "Substract",
                    "ParamDeltaPerLimit",
                    "RightBracket",
                    "RightBracket",
                    "And", 
                    "LeftBraket", 
                    "ParamDeltaPer",
                    "LowerOrEqual", 
                    "ParamDeltaPerLimit",
                    "RightBracket",
                    "RightBracket"
                }), 
                
                new ExpressionGrammarProduction("ParamDelta", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("ParamDeltaAbs", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("ParamDeltaPer", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("ParamDeltaLimit", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("ParamDeltaAbsLimit", 
                new string[]{
                    "Oprand" 
                }),
                
                new ExpressionGrammarProduction("ParamDeltaPerLimit", 
                new string[]{
                    "Oprand" 
                }),
                    
                new ExpressionGrammarProduction("AlertCheck", 
                new string[]{ 
                    "Not", 
                    "Oprand"
                }),

                new ExpressionGrammarProduction("FirstVisit", 
                new string[]{ 
                    "Oprand"
                }),
                
                new ExpressionGrammarProduction("SimpleCheck", 
                new string[]{ 
                    "Oprand"
                })
            };
            
            // 结果规则前提条件文法
            preconditionGrammar = new ExpressionGrammarProduction[]
            {
                new ExpressionGrammarProduction("Precondition",
                                                new string[]
                                                    {
                                                        "Enabled",
                                                        "FirstTimeHitExtension",
                                                        "IncludeExtension",
                                                        "ExcludeExtension"
                                                    }),
                new ExpressionGrammarProduction("Enabled",
                    new[]
                        {
                            "Oprand",
                        }),

                #region FirstTimeHit文法

                new ExpressionGrammarProduction("FirstTimeHitExtension",
                                                    new[]
                                                        {
                                                            "And",
                                                            "FirstTimeHit",
                                                        }),
                new ExpressionGrammarProduction("FirstTimeHitExtension", new string[] { null }),
                    
                new ExpressionGrammarProduction("FirstTimeHit",
                                                    new[]
                                                        {
                                                            "Oprand",
                                                        }),
                #endregion FirstTimeHit文法

                #region 前置包含条件文法
                new ExpressionGrammarProduction("IncludeExtension", 
                                                    new[]
                                                        {
                                                            "And",
                                                            "LeftBraket", 
                                                            "Include", 
                                                            "RightBracket",
                                                        }),

                new ExpressionGrammarProduction("IncludeExtension", new string[] { null }),

                new ExpressionGrammarProduction("ExcludeExtension", 
                                                    new[]
                                                        {
                                                            "And", 
                                                            "Not",  
                                                            "LeftBraket", 
                                                            "Exclude", 
                                                            "RightBracket",
                                                        }),

                new ExpressionGrammarProduction("ExcludeExtension", new string[] { null }),

               //结果规则的包含和排除条件（多条件条件）
                new ExpressionGrammarProduction("Include", 
                                                    new[]
                                                        { 
                                                            "SingleCondition",
                                                            "SingleIncludeConditionExtension",
                                                        }),

                new ExpressionGrammarProduction("SingleIncludeConditionExtension", 
                                                    new[]
                                                        {
                                                            "And",
                                                            "SingleCondition",
                                                            "SingleIncludeConditionExtension",
                                                        }),
                new ExpressionGrammarProduction("SingleIncludeConditionExtension", new string[] { null }),

                new ExpressionGrammarProduction("Exclude", 
                                                    new[]
                                                        {
                                                            "SingleCondition",
                                                            "SingleExcludeConditionExtension"
                                                        }),
                new ExpressionGrammarProduction("SingleExcludeConditionExtension", 
                                                    new[]
                                                        {
                                                            "Or",
                                                            "SingleCondition",
                                                            "SingleExcludeConditionExtension",
                                                        }),
                new ExpressionGrammarProduction("SingleExcludeConditionExtension", new string[] { null }),

                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "TextCondition"
                                                        }),
                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "SimpleBoolVariableCondition"
                                                        }),
                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "PatientAgeCondition"
                                                        }),

                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "DepartmentCondition"
                                                        }),

                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "SampleIdCondition"
                                                        }),

                new ExpressionGrammarProduction("SingleCondition", 
                                                    new[]
                                                        { 
                                                            "RackIdCondition"
                                                        }),

                new ExpressionGrammarProduction("TextCondition", 
                                                    new[]
                                                        {
                                                            "LeftBraket", 
                                                            "TextVariable", 
                                                            "Contains", 
                                                            "TextArgument", 
                                                            "RightBracket" 
                                                        }),
                new ExpressionGrammarProduction("TextCondition", 
                                                    new[]
                                                        {
                                                            "LeftBraket", 
                                                            "TextVariable", 
                                                            "Equal", 
                                                            "TextArgument", 
                                                            "RightBracket" 
                                                        }),
                
                new ExpressionGrammarProduction("TextVariable",
                    new[]
                        {
                            "Oprand"
                        }),

                new ExpressionGrammarProduction("TextArgument",
                    new[]
                        {
                            "Oprand"
                        }),
                
                new ExpressionGrammarProduction("SimpleBoolVariableCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket",
                                                            "Oprand", 
                                                            "RightBracket" 
                                                        }),

                new ExpressionGrammarProduction("SimpleBoolVariableCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "Not", 
                                                            "Oprand", 
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("PatientAgeCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "PatientAgeVariable",
                                                            "UpperOrEqual", 
                                                            "PatientAgeLowerLimit", 
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("PatientAgeCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "PatientAgeVariable", 
                                                            "LowerOrEqual", 
                                                            "PatientAgeUpperLimit", 
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("PatientAgeCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "LeftBraket", 
                                                            "PatientAgeVariable",
                                                            "UpperOrEqual", 
                                                            "PatientAgeLowerLimit", 
                                                            "RightBracket",
                                                            "And",
                                                            "LeftBraket", 
                                                            "PatientAgeVariable", 
                                                            "LowerOrEqual",
                                                            "PatientAgeUpperLimit", 
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("DepartmentCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket",
                                                            "DepartmentSingleCondition",
                                                            "DepartmentConditionExtension",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("DepartmentSingleCondition", 
                                                    new[]
                                                        { 
                                                            "TextCondition"
                                                        }),

                new ExpressionGrammarProduction("DepartmentConditionExtension", 
                                                    new[]
                                                        { 
                                                            "Or",
                                                            "DepartmentSingleCondition",
                                                            "DepartmentConditionExtension"
                                                        }),

                new ExpressionGrammarProduction("DepartmentConditionExtension", new string[] { null }),

                new ExpressionGrammarProduction("PatientAgeVariable",
                                                    new[]
                                                        { 
                                                            "Oprand"
                                                        }),

                new ExpressionGrammarProduction("PatientAgeUpperLimit",
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("PatientAgeLowerLimit",
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("SampleIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket",
                                                            "SampleIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "SampleIdPrefix", 
                                                            "Equal",
                                                            "Prefix", 
                                                            "RightBracket",
                                                            "And", 
                                                            "LeftBraket", 
                                                            "SampleId", 
                                                            "UpperOrEqual",
                                                            "SampleIdLower",
                                                            "RightBracket",
                                                            "And", 
                                                            "LeftBraket", 
                                                            "SampleId", 
                                                            "LowerOrEqual",
                                                            "SampleIdUpper", 
                                                            "RightBracket", 
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("SampleIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket",
                                                            "SampleIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "SampleIdPrefix", 
                                                            "Equal",
                                                            "Prefix", 
                                                            "RightBracket",
                                                            "And", 
                                                            "LeftBraket", 
                                                            "SampleId", 
                                                            "UpperOrEqual",
                                                            "SampleIdLower",
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("SampleIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket",
                                                            "SampleIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "SampleIdPrefix", 
                                                            "Equal",
                                                            "Prefix", 
                                                            "RightBracket",
                                                            "And", 
                                                            "LeftBraket", 
                                                            "SampleId", 
                                                            "LowerOrEqual",
                                                            "SampleIdUpper",
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("SampleIdComputable", 
                                                    new[]
                                                        { 
                                                            "Oprand"
                                                        }),

                new ExpressionGrammarProduction("SampleIdPrefix", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("Prefix", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("SampleId", 
                                                    new[]
                                                        { 
                                                            "Oprand"
                                                        }),

                new ExpressionGrammarProduction("SampleIdLower", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("SampleIdUpper", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("RackIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "RackIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "RackId", 
                                                            "UpperOrEqual",
                                                            "RackIdLower", 
                                                            "RightBracket",
                                                            "And", 
                                                            "LeftBraket", 
                                                            "RackId", 
                                                            "LowerOrEqual",
                                                            "RackIdUpper", 
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("RackIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "RackIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "RackId", 
                                                            "UpperOrEqual",
                                                            "RackIdLower", 
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("RackIdCondition", 
                                                    new[]
                                                        { 
                                                            "LeftBraket", 
                                                            "RackIdComputable", 
                                                            "And",
                                                            "LeftBraket", 
                                                            "RackId", 
                                                            "LowerOrEqual",
                                                            "RackIdUpper", 
                                                            "RightBracket",
                                                            "RightBracket"
                                                        }),

                new ExpressionGrammarProduction("RackIdComputable", 
                                                    new[]
                                                        { 
                                                            "Oprand"
                                                        }),

                new ExpressionGrammarProduction("RackId", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("RackIdLower", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),

                new ExpressionGrammarProduction("RackIdUpper", 
                                                    new[]
                                                        { 
                                                            "Oprand" 
                                                        }),
                #endregion
            };

            // 结果规则Delta检查文法
            ruleDeltaCheckGrammar = CreateRuleDeltaCheckGrammar();

            // 结果规则文法
            ruleGrammar = CreateRuleGrammar();

            // 结果规则失败文法
            ruleFailGrammar = CreateRuleFailGrammar();

            #endregion
        }
    }
}
