/*
 * Parses a list of ExpressionElement tokens into an ExpressionParsingTreeNode tree by top-down
 * recursive descent over ExpressionGrammarProduction rules. The static constructor builds the
 * default grammar as a precedence ladder: logical And/Or, then equality, comparison, additive,
 * multiplicative, power and unary operators, down to bracketed groups and single operands. Each
 * binary level is written as an operand plus a right-recursive Extension symbol that may be empty.
 * The constructor also fills a table that maps each terminal symbol name to a check on one token.
 * The public Interpret starts the recursion at a root symbol, accepts the tree only if it consumed
 * every token, and logs each failure.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Logger;

    /// <summary>类ExpressionInterpreter表达式解释器。</summary>
    public static class ExpressionInterpreter
    {
        #region Mark
        /// <summary>字符串Oprand。</summary>
        public const string Oprand = "Oprand";

        /// <summary>字符串Variable。</summary>
        public const string Variable = "Variable";

        /// <summary>字符串LeftBraket。</summary>
        public const string LeftBracket = "LeftBraket";

        /// <summary>字符串RightBracket。</summary>
        public const string RightBracket = "RightBracket";

        /// <summary>字符串And。</summary>
        public const string And = "And";

        /// <summary>字符串Or。</summary>
        public const string Or = "Or";

        /// <summary>字符串Equal。</summary>
        public const string Equal = "Equal";

        /// <summary>字符串NotEqual。</summary>
        public const string NotEqual = "NotEqual";

        /// <summary>字符串Lower。</summary>
        public const string Lower = "Lower";

        /// <summary>字符串LowerOrEqual。</summary>
        public const string LowerOrEqual = "LowerOrEqual";

        /// <summary>字符串Upper。</summary>
        public const string Upper = "Upper";

        /// <summary>字符串UpperOrEqual。</summary>
        public const string UpperOrEqual = "UpperOrEqual";

        /// <summary>字符串Add。</summary>
        public const string Add = "Add";

        /// <summary>字符串Substract。</summary>
        public const string Substract = "Substract";

        /// <summary>字符串Multiply。</summary>
        public const string Multiply = "Multiply";

        /// <summary>字符串Divide。</summary>
        public const string Divide = "Divide";

        /// <summary>字符串Contains。</summary>
        public const string Contains = "Contains";

        /// <summary>字符串Excludes。</summary>
        public const string Excludes = "Excludes";

        /// <summary>字符串Power。</summary>
        public const string Power = "Power";

        /// <summary>字符串Not。</summary>
        public const string Not = "Not";

        /// <summary>字符串SquareRoot。</summary>
        public const string SquareRoot = "SquareRoot";

        /// <summary>字符串Log。</summary>
        public const string Log = "Log";

        /// <summary>字符串Abs。</summary>
        public const string Abs = "Abs";

        /// <summary>字符串LogicCompoundOprand。</summary>
        public const string LogicCompoundOprand = "LogicCompoundOprand";

        /// <summary>字符串LogicCompoundOprandExtension。</summary>
        public const string LogicCompoundOprandExtension = "LogicCompoundOprandExtension";

        /// <summary>字符串EqualityOprand。</summary>
        public const string EqualityOprand = "EqualityOprand";

        /// <summary>字符串EqualityOprandExtension。</summary>
        public const string EqualityOprandExtension = "EqualityOprandExtension";

        /// <summary>字符串CompareOprand。</summary>
        public const string CompareOprand = "CompareOprand";

        /// <summary>字符串CompareOprandExtension。</summary>
        public const string CompareOprandExtension = "CompareOprandExtension";

        /// <summary>字符串AddSubOprand。</summary>
        public const string AddSubOprand = "AddSubOprand";

        /// <summary>字符串AddSubOprandExtension。</summary>
        public const string AddSubOprandExtension = "AddSubOprandExtension";

        /// <summary>字符串MultiplyDivideOprand。</summary>
        public const string MultiplyDivideOprand = "MultiplyDivideOprand";

        /// <summary>字符串MultiplyDivideOprandExtension。</summary>
        public const string MultiplyDivideOprandExtension = "MultiplyDivideOprandExtension";

        /// <summary>字符串PowerOprand。</summary>
        public const string PowerOprand = "PowerOprand";

        /// <summary>字符串PowerOprandExtension。</summary>
        public const string PowerOprandExtension = "PowerOprandExtension";

        /// <summary>字符串UnaryOprand。</summary>
        public const string UnaryOprand = "UnaryOprand";

        /// <summary>字符串FinalOprand。</summary>
        public const string FinalOprand = "FinalOprand";

        /// <summary>默认的文法库。</summary>
        private static ExpressionGrammarProduction[] defaultGrammar;

        /// <summary>终结符解释器集合。</summary>
        private static Dictionary<string, Func<string, ExpressionElement, ExpressionParsingTreeNode>>
            terminalInterpreters;
        #endregion

        /// <summary>Initializes static members of the <see cref="ExpressionInterpreter" /> class.</summary>
        static ExpressionInterpreter()
        {
            #region Create Grammar
            // Logic Compound Oprand
            ExpressionGrammarProduction loGrammar1 = new ExpressionGrammarProduction(
                LogicCompoundOprand,
                new[] { EqualityOprand, LogicCompoundOprandExtension });

            // Logic Compound Oprand Extension
            ExpressionGrammarProduction loGrammar2 = new ExpressionGrammarProduction(
                LogicCompoundOprandExtension,
                new[] { And, EqualityOprand, LogicCompoundOprandExtension });
            // And and Or are alternatives of the same Extension symbol, so they share one
            // precedence level, lower than every other operator in the grammar.
            ExpressionGrammarProduction loGrammar3 = new ExpressionGrammarProduction(
                LogicCompoundOprandExtension,
                new[] { Or, EqualityOprand, LogicCompoundOprandExtension });
            // A Statement holding one null is the empty production. The recursive Interpret
            // returns an empty node for a null symbol without consuming a token, so this
            // alternative always succeeds. It must stay after the operator alternatives, because
            // the first production that parses is taken; placed first, it would stop "2 && 3"
            // after "2", and the terminal count check would reject the parse.
            ExpressionGrammarProduction loGrammarExt = new ExpressionGrammarProduction(
                LogicCompoundOprandExtension,
                new string[] { null });

            // Equality Oprand
            ExpressionGrammarProduction eoGrammar1 = new ExpressionGrammarProduction(
                EqualityOprand,
                new[] { CompareOprand, EqualityOprandExtension });

            // Equality Oprand Extension
            ExpressionGrammarProduction eoGrammar2 = new ExpressionGrammarProduction(
                EqualityOprandExtension,
                new[] { Equal, CompareOprand, EqualityOprandExtension });
            // Equal and NotEqual form one level, above And/Or and below the comparisons, so "a < b
            // == c < d" groups each comparison before the equality.
            ExpressionGrammarProduction eoGrammar3 = new ExpressionGrammarProduction(
                EqualityOprandExtension,
                new[] { NotEqual, CompareOprand, EqualityOprandExtension });
            ExpressionGrammarProduction eoGrammarExt = new ExpressionGrammarProduction(
                EqualityOprandExtension,
                new string[] { null });

            // Compare Oprand
            ExpressionGrammarProduction coGrammar1 = new ExpressionGrammarProduction(
                CompareOprand,
                new[] { AddSubOprand, CompareOprandExtension });

            // Compare Oprand Extension
            ExpressionGrammarProduction coGrammar2 = new ExpressionGrammarProduction(
                CompareOprandExtension,
                new[] { Lower, AddSubOprand, CompareOprandExtension });
            // The four ordering comparisons share one level, whose operands are additive
            // expressions.
            ExpressionGrammarProduction coGrammar3 = new ExpressionGrammarProduction(
                CompareOprandExtension,
                new[] { LowerOrEqual, AddSubOprand, CompareOprandExtension });
            ExpressionGrammarProduction coGrammar4 = new ExpressionGrammarProduction(
                CompareOprandExtension,
                new[] { Upper, AddSubOprand, CompareOprandExtension });
            ExpressionGrammarProduction coGrammar5 = new ExpressionGrammarProduction(
                CompareOprandExtension,
                new[] { UpperOrEqual, AddSubOprand, CompareOprandExtension });
            ExpressionGrammarProduction coGrammarExt = new ExpressionGrammarProduction(
                CompareOprandExtension,
                new string[] { null });

            // Add Sub Oprand
            ExpressionGrammarProduction asoGrammar1 = new ExpressionGrammarProduction(
                AddSubOprand,
                new[] { MultiplyDivideOprand, AddSubOprandExtension });

            // Add Sub Oprand Extension
            ExpressionGrammarProduction asoGrammar2 = new ExpressionGrammarProduction(
                AddSubOprandExtension,
                new[] { Add, MultiplyDivideOprand, AddSubOprandExtension });
            ExpressionGrammarProduction asoGrammar3 = new ExpressionGrammarProduction(
                AddSubOprandExtension,
                new[] { Substract, MultiplyDivideOprand, AddSubOprandExtension });
            ExpressionGrammarProduction asoGrammarExt = new ExpressionGrammarProduction(
                AddSubOprandExtension,
                new string[] { null });

            // Multiply Divide Oprand
            ExpressionGrammarProduction mdoGrammar1 =
                new ExpressionGrammarProduction(
                    MultiplyDivideOprand,
                    new[] { PowerOprand, MultiplyDivideOprandExtension });

            // Multiply Divide Oprand Extension
            ExpressionGrammarProduction mdoGrammar2 =
                new ExpressionGrammarProduction(
                    MultiplyDivideOprandExtension,
                    new[] { Multiply, PowerOprand, MultiplyDivideOprandExtension });
            ExpressionGrammarProduction mdoGrammar3 =
                new ExpressionGrammarProduction(
                    MultiplyDivideOprandExtension,
                    new[] { Divide, PowerOprand, MultiplyDivideOprandExtension });
            // Contains and Excludes sit at the multiplicative level beside Multiply and Divide, so
            // they bind tighter than + and - and than any comparison.
            ExpressionGrammarProduction mdoGrammar4 =
                new ExpressionGrammarProduction(MultiplyDivideOprandExtension, new[] {Contains, PowerOprand, MultiplyDivideOprandExtension});
            ExpressionGrammarProduction mdoGrammar5 =
                new ExpressionGrammarProduction(MultiplyDivideOprandExtension, new[] {Excludes, PowerOprand, MultiplyDivideOprandExtension});
            ExpressionGrammarProduction mdoGrammarExt =
                new ExpressionGrammarProduction(
                    MultiplyDivideOprandExtension,
                    new string[] { null });

            // Power Oprand
            ExpressionGrammarProduction poGrammar1 = new ExpressionGrammarProduction(
                PowerOprand,
                new[] { UnaryOprand, PowerOprandExtension });

            // Power Oprand Extension
            ExpressionGrammarProduction poGrammar2 = new ExpressionGrammarProduction(
                PowerOprandExtension,
                new[] { Power, UnaryOprand, PowerOprandExtension });
            // Power is the tightest binary level, and its operands are unary expressions, so "- 2
            // POW 2" parses as the prefix sign applied to 2, with POW joining that result to the
            // second 2.
            ExpressionGrammarProduction poGrammarExt = new ExpressionGrammarProduction(
                PowerOprandExtension,
                new string[] { null });

            // Unary Oprand
            ExpressionGrammarProduction uoGrammar1 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { Not, UnaryOprand });
            // Unary forms recurse on UnaryOprand itself, so prefixes can stack, as in "! ! x" or
            // "SQRT ABS x".
            ExpressionGrammarProduction uoGrammar2 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { SquareRoot, UnaryOprand });
            ExpressionGrammarProduction uoGrammar3 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { Log, UnaryOprand });
            ExpressionGrammarProduction uoGrammar4 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { Abs, UnaryOprand });
            // Add and Substract also appear here as prefix signs. The token text is the same "+"
            // or "-", and only the position in the grammar decides whether a binary or a prefix
            // production consumes it.
            ExpressionGrammarProduction uoGrammar5 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { Add, UnaryOprand });
            ExpressionGrammarProduction uoGrammar6 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { Substract, UnaryOprand });
            // FinalOprand is the last unary alternative, reached only after every prefix operator
            // has failed to match the current token.
            ExpressionGrammarProduction uoGrammar7 = new ExpressionGrammarProduction(
                UnaryOprand,
                new[] { FinalOprand });

            // Final Oprand
            ExpressionGrammarProduction foGrammar1 = new ExpressionGrammarProduction(
                FinalOprand,
                new[] { LeftBracket, LogicCompoundOprand, RightBracket });
            // The bracket form is tried before a plain operand. It restarts at
            // LogicCompoundOprand, so any full expression can be nested inside brackets.
            ExpressionGrammarProduction foGrammar2 = new ExpressionGrammarProduction(FinalOprand, new[] { Oprand });

            // The order of this array matters. Interpret filters it by Type but keeps this order,
            // and takes the first production for a symbol that parses.
            defaultGrammar = new[]
                {
                    loGrammar1, loGrammar2, loGrammar3, loGrammarExt, eoGrammar1, eoGrammar2, eoGrammar3,
                    eoGrammarExt, coGrammar1, coGrammar2, coGrammar3, coGrammar4, coGrammar5, coGrammarExt,
                    asoGrammar1, asoGrammar2, asoGrammar3, asoGrammarExt, mdoGrammar1, mdoGrammar2, mdoGrammar3,
                    mdoGrammar4, mdoGrammar5, mdoGrammarExt, poGrammar1, poGrammar2, poGrammarExt, uoGrammar1, uoGrammar2,
                    uoGrammar3, uoGrammar4, uoGrammar5, uoGrammar6, uoGrammar7, foGrammar1, foGrammar2
                };
            #endregion

            #region Create terminalInterpreters
            // Symbols present in this table are treated as terminals by the recursive Interpret,
            // ahead of any production with the same name.
            terminalInterpreters = CreateTerminalInterpreters();
            #endregion
        }

        /// <summary>
        /// Gets DefaultGrammar
        /// </summary>
        public static ExpressionGrammarProduction[] DefaultGrammar
        {
            get
            {
                return defaultGrammar;
            }
        }

        /// <summary>解释表达式。</summary>
        /// <param name="root">解析树的根节点类型。</param>
        /// <param name="grammar">文法库。</param>
        /// <param name="expression">表达式。</param>
        /// <returns>表达式的解析树。</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Ex.ParameterCannotBeNull
        /// or
        /// Ex.ParameterCannotBeNull
        /// or
        /// Ex.ParameterCannotBeNull
        /// </exception>
        public static ExpressionParsingTreeNode Interpret(string root, IList<ExpressionGrammarProduction> grammar, IList<ExpressionElement> expression)
        {
            #region Check Arguments
            // An empty root is rejected because the recursion would read it as the empty
            // production and return an empty tree without parsing anything.
            if (string.IsNullOrEmpty(root))
            {
                throw new ArgumentNullException("root");
            }

            if (grammar == null)
            {
                throw new ArgumentNullException("grammar");
            }

            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }
            #endregion

            #region recordLog
#pragma warning disable 219
            // These locals exist only to feed the failure log in the finally block. Warning 219
            // (variable assigned but never used) is silenced around them.
            ExpressionParsingTreeNode res = null;
            int treeTerminalCount = 0;
            bool isSuccess = false;
#pragma warning restore 219
            #endregion

            try
            {
                #region Interpret
                // Parsing starts at token 0. The result is null when no production for root fits
                // from there.
                ExpressionParsingTreeNode parsedTree = Interpret(root, grammar, expression, 0);
                if (parsedTree == null)
                {
                    return null;
                }

                res = parsedTree;
                int terminalCount = parsedTree.TerminalCount;
                treeTerminalCount = terminalCount;
                int expressionCount = expression.Count;
                // A parse can succeed on only a prefix of the tokens. For 2 + 3 ) the tree covers
                // the first three tokens, so 3 != 4 and the result is rejected instead of silently
                // dropping the trailing bracket.
                if (terminalCount != expressionCount)
                {
                    return null;
                }

                isSuccess = true;

                return parsedTree;
                #endregion
            }
            finally
            {
                // This block runs after every exit: both null returns, the success path and any
                // exception that escapes. Failures are logged once, with the partial tree and its
                // terminal count. Success sets isSuccess just before returning, so nothing is
                // logged.
                if (!isSuccess)
                {
                    // The log entry also carries the tokens rendered as text by
                    // Rule.ToExpressionText.
                    var expressioText = Rule.ToExpressionText(expression);
                    GenericLogger<TraceLogger>.RecordInfo("ExpressionInterpreter.Interpret:fail, root is {0}, grammar is {1}, expression is {2}, res is {3}, treeTerminalCount is {4}, isSuccess is {5}, expressionText is {6}.", root, grammar, expression, res, treeTerminalCount, isSuccess, expressioText);
                }
            }
        }

        /// <summary>创建终结符解释器集合。</summary>
        /// <returns>终结符解析器集合。</returns>
        private static Dictionary<string, Func<string, ExpressionElement, ExpressionParsingTreeNode>>
            CreateTerminalInterpreters()
        {
            // Each entry takes the symbol name and one token and returns a leaf node, or null when
            // the token does not fit. Most operators share InterpretMarkTerminal and differ only
            // in the mark text they expect.
            Func<string, ExpressionElement, ExpressionParsingTreeNode> oprandInterpreter = InterpretOprandTerminal;
            Func<string, ExpressionElement, ExpressionParsingTreeNode> variableInterpreter =
                InterpretVariableTerminal;
            Func<string, ExpressionElement, ExpressionParsingTreeNode> leftBracketInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "(");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> rightBracketInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, ")");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> andInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "&&");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> orInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "||");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> equalInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "==");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> notEqualInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "!=");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> lowerInterpreter = (s, e) => InterpretMarkTerminal(s, e, "<");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> lowerOrEqualInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "<=");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> upperInterpreter = (s, e) => InterpretMarkTerminal(s, e, ">");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> upperOrEqualInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, ">=");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> addInterpreter = (s, e) => InterpretMarkTerminal(s, e, "+");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> substractInterpreter = (s, e) => InterpretMarkTerminal(s, e, "-");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> multiplyInterpreter = (s, e) => InterpretMarkTerminal(s, e, "*");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> divideInterpreter = (s, e) => InterpretMarkTerminal(s, e, "/");

           // Contains and Excludes expect the mark text to equal the constant strings "Contains"
           // and "Excludes" themselves. The other operators expect symbol text such as "&&" or
           // "<=".
           Func<string, ExpressionElement, ExpressionParsingTreeNode> containsInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, Contains);
                Func<string, ExpressionElement, ExpressionParsingTreeNode> excludesInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, Excludes);
            // POW, SQRT, LOG and ABS are upper-case words, and InterpretMarkTerminal compares with
            // ==, so "pow" in a token would not match.
            Func<string, ExpressionElement, ExpressionParsingTreeNode> powerInterpreter = (s, e) => InterpretMarkTerminal(s, e, "POW");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> notInterpreter = (s, e) => InterpretMarkTerminal(s, e, "!");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> squareRootInterpreter =
                (s, e) => InterpretMarkTerminal(s, e, "SQRT");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> logInterpreter = (s, e) => InterpretMarkTerminal(s, e, "LOG");
            Func<string, ExpressionElement, ExpressionParsingTreeNode> absInterpreter = (s, e) => InterpretMarkTerminal(s, e, "ABS");

            // Adding a terminal needs both an entry here and a production that names it. The key
            // must be the same string the production uses.
            var interpreters = new Dictionary<string, Func<string, ExpressionElement, ExpressionParsingTreeNode>>
                {
                    { Oprand, oprandInterpreter },
                    { Variable, variableInterpreter },
                    { LeftBracket, leftBracketInterpreter },
                    { RightBracket, rightBracketInterpreter },
                    { And, andInterpreter },
                    { Or, orInterpreter },
                    { Equal, equalInterpreter },
                    { NotEqual, notEqualInterpreter },
                    { Lower, lowerInterpreter },
                    { LowerOrEqual, lowerOrEqualInterpreter },
                    { Upper, upperInterpreter },
                    { UpperOrEqual, upperOrEqualInterpreter },
                    { Add, addInterpreter },
                    { Substract, substractInterpreter },
                    { Multiply, multiplyInterpreter },
                    { Divide, divideInterpreter },
                    { Contains, containsInterpreter },
                    { Excludes, excludesInterpreter },
                    { Power, powerInterpreter },
                    { Not, notInterpreter },
                    { SquareRoot, squareRootInterpreter },
                    { Log, logInterpreter },
                    { Abs, absInterpreter }
                };
            return interpreters;
        }

        /// <summary>解释表达式。</summary>
        /// <param name="type">当前节点表达式类型。</param>
        /// <param name="grammar">文法库。</param>
        /// <param name="expression">完整的表达式。</param>
        /// <param name="index">除记录索引号。</param>
        /// <returns>表达式解析树。</returns>
        private static ExpressionParsingTreeNode Interpret(string type, IList<ExpressionGrammarProduction> grammar, IList<ExpressionElement> expression, int index)
        {
            #region Terminal
            // A null or empty symbol is the empty production. It yields a node with no value and
            // no children, whose TerminalCount is 0, so the caller's index does not move.
            if (string.IsNullOrEmpty(type))
            {
                return new ExpressionParsingTreeNode(string.Empty);
            }

            if (terminalInterpreters.ContainsKey(type))
            {
                // Once the tokens run out, every terminal fails. That is how the Extension symbols
                // fall through to their empty alternative at the end of the input.
                if (index < expression.Count)
                {
                    return terminalInterpreters[type](type, expression[index]);
                }

                return null;
            }
            #endregion

            #region NonTerminal
            // Productions are tried in grammar order, and the first whose whole right-hand side
            // parses is returned. A symbol with neither productions nor a terminal entry falls
            // straight to null. There is no backtracking into an alternative that already
            // succeeded, so a choice that consumes too few tokens is caught only by the terminal
            // count check in the public Interpret.
            var productions = grammar.Where(p => p.Type == type);
            foreach (var production in productions)
            {
                List<ExpressionParsingTreeNode> subTrees = null;
                bool isErr = false;

                // subIndex moves on by each subtree's TerminalCount, keeping the next symbol
                // aligned with the next unread token. For 2 * 3, PowerOprand covers 1 token, so
                // Multiply is checked at index 1 and the following PowerOprand at index 2.
                int subIndex = index;
                foreach (var symbol in production.Statement)
                {
                    var subTree = Interpret(symbol, grammar, expression, subIndex);

                    // One failing symbol abandons this production. The next production starts
                    // again from index, because subIndex is declared inside the loop.
                    if (subTree == null)
                    {
                        isErr = true;
                        break;
                    }

                    subTrees = subTrees ?? new List<ExpressionParsingTreeNode>();
                    subTrees.Add(subTree);
                    subIndex += subTree.TerminalCount;
                }

                if (!isErr)
                {
                    // The node gets no value of its own, so its TerminalCount is the sum of its
                    // children's counts.
                    return new ExpressionParsingTreeNode(type, subTrees);
                }
            }

            // Null means no production for type matched at index. The caller treats it as failure
            // and moves on to its own next alternative.
            return null;
            #endregion
        }

        /// <summary>解释操作数。</summary>
        /// <param name="type">当前节点表达式类型。</param>
        /// <param name="element">表达式片段。</param>
        /// <returns>表达式解析树。</returns>
        private static ExpressionParsingTreeNode InterpretOprandTerminal(string type, ExpressionElement element)
        {
            // An operand accepts one token of any of the six listed kinds, Variable included. Mark
            // tokens and every other kind fail here, so an operator token is never read as an
            // operand.
            return (element.Type == ExpressionElementType.Bool)
                       || (element.Type == ExpressionElementType.Number)
                       || (element.Type == ExpressionElementType.PatientAge)
                       || (element.Type == ExpressionElementType.Text)
                       || (element.Type == ExpressionElementType.Variable)
                       || (element.Type == ExpressionElementType.SampleId)
                       ? new ExpressionParsingTreeNode(type, element)
                       : null;
        }

        /// <summary>解释变量。</summary>
        /// <param name="type">当前节点表达式类型。</param>
        /// <param name="element">表达式片段。</param>
        /// <returns>表达式解析树。</returns>
        private static ExpressionParsingTreeNode InterpretVariableTerminal(string type, ExpressionElement element)
        {
            // Only Variable tokens are accepted; any other kind returns null.
            return element.Type == ExpressionElementType.Variable ? new ExpressionParsingTreeNode(type, element) : null;
        }

        /// <summary>解释符号。</summary>
        /// <param name="type">当前节点表达式类型。</param>
        /// <param name="element">表达式片段。</param>
        /// <param name="markExpected">预期的符号。</param>
        /// <returns>表达式解析树。</returns>
        private static ExpressionParsingTreeNode InterpretMarkTerminal(
            string type, 
            ExpressionElement element,
            string markExpected)
        {
            // Non-mark tokens fail before Val is read as text.
            bool typeIsmark = element.Type == ExpressionElementType.Mark;
            if (!typeIsmark)
            {
                return null;
            }

            // For Mark tokens, Val is expected to hold the mark text. A non-string Val makes this
            // cast throw InvalidCastException, and a null Val matches nothing.
            string mark = (string)element.Val;

            // String == is ordinal and case-sensitive, so the token must carry exactly the
            // expected text, for example "<=" and not "=<".
            return mark == markExpected ? new ExpressionParsingTreeNode(type, element) : null;
        }
    }
}
