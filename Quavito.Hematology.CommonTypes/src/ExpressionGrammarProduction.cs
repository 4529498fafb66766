/*
 * Holds one grammar production: a left-hand symbol name and the ordered symbol names of its
 * right-hand side. ExpressionInterpreter builds its default grammar from these. For each
 * nonterminal it tries the productions whose Type matches, in order. A right-hand side holding a
 * single null stands for the empty production.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>表达式文法类。</summary>
    public class ExpressionGrammarProduction
    {
        /// <summary>表达式类型。</summary>
        private string type = string.Empty;

        /// <summary>文法符号。</summary>
        private IList<string> statement;

        /// <summary>Initializes a new instance of the <see cref="ExpressionGrammarProduction" /> class.</summary>
        /// <param name="srcType">产生式左边的类型。</param>
        /// <param name="srcStatement">产生式右边的语法句子。</param>
        /// <exception cref="System.ArgumentNullException">
        /// Exception_ParameterIsNull
        /// or
        /// Exception_ParameterIsNull
        /// </exception>
        public ExpressionGrammarProduction(string srcType, IList<string> srcStatement)
        {
            #region Check Arguments
            // An empty left-hand symbol is rejected as well as null, because the interpreter reads
            // a null or empty symbol name as the empty production, not as a rule to expand.
            if (string.IsNullOrEmpty(srcType))
            {
                throw new ArgumentNullException("srcType");
            }

            if (srcStatement == null)
            {
                throw new ArgumentNullException("srcStatement");
            }
            #endregion

            this.type = srcType;
            // The list is kept by reference, not copied, so later changes the caller makes to it
            // change this production.
            this.statement = srcStatement;
        }

        /// <summary>
        /// Gets Type
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets Statement
        /// </summary>
        public IList<string> Statement
        {
            get
            {
                return this.statement;
            }
        }

        /// <summary>将此对象序列化。</summary>
        /// <returns>字符串。</returns>
        public override string ToString()
        {
            var statementText = new StringBuilder();
            // Each symbol is followed by one space. Type PowerOprand with {UnaryOprand,
            // PowerOprandExtension} prints "ExpressionGrammarProduction(PowerOprand => UnaryOprand
            // PowerOprandExtension )" with a trailing space, and a null symbol prints as nothing.
            foreach (var word in this.statement)
            {
                statementText.AppendFormat("{0} ", word);
            }

            return string.Format(
                CultureInfo.CurrentCulture,
                "ExpressionGrammarProduction({0} => {1})",
                this.type,
                statementText);
        }
    }
}
