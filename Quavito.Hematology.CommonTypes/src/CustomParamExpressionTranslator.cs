/*
 * Converts custom-parameter formulas between their text form and a list of ExpressionElement. Both
 * directions are passed to DefaultRouteGraphTranslator once empty input has been screened out.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// CustomParam公式与ExpressionElement的互转
    /// </summary>
    public static class CustomParamExpressionTranslator
    {
        /// <summary>
        /// 根据表达式生成ExpressionElements
        /// </summary>
        /// <param name="formula">公式表达式</param>
        /// <returns>用列表表示的表达式类</returns>
        public static IList<ExpressionElement> GenerateFormulaExpression(string formula)
        {
            // A null or empty formula gives a new empty list without calling the translator, so
            // callers can enumerate the result without a null check.
            if (string.IsNullOrEmpty(formula))
            {
                return new List<ExpressionElement>();
            }

            // 1，将公式表达式转换为ExpressionElement
            return DefaultRouteGraphTranslator.ToExpression(formula);
        }

        /// <summary>
        /// 从ExpressionElements中读出字符串表达式
        /// </summary>
        /// <param name="formulaExpression">用列表表示的表达式类</param>
        /// <returns>公式表达式</returns>
        public static string ReadFormulaExpression(IList<ExpressionElement> formulaExpression)
        {
            // Only null is short-circuited to an empty string; an empty but non-null list is still
            // handed to the translator.
            if (formulaExpression == null)
            {
                return string.Empty;
            }

            // 1，将ExpressionElement转换为公式表达式
            return DefaultRouteGraphTranslator.ToExpressionText(formulaExpression);
        }
    }
}
