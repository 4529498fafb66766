/*
 * Evaluates a ComputedExpression, an infix list of operand and operator elements, using an
 * operator stack and a data stack. TryCalc first turns each variable into a constant. With a
 * NeededValue handler it raises the event for each variable and uses the value the handler sets;
 * without one it inserts "Unknown" and returns the expression text. CalcExpression then walks the
 * tokens: TryPushElement decides whether a token is pushed or the top operator must be reduced
 * first, and ExcuteCalc with DoOptCalc applies one operator. Malformed input does not throw; the
 * success flag turns false and the offending pieces are joined as text, so the result becomes a
 * string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LoggerNamespace = Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 表达式计算器
    /// </summary>
    public static class ExpressionComputer
    {
        #region 事件

        /// <summary>
        /// 事件NeededValue
        /// </summary>
        public static event EventHandler<NeedValueEventArgs> NeededValue;

        #endregion

        #region 常量

        /// <summary>
        /// 左括号
        /// </summary>
        public const string LBkt = "(";

        /// <summary>
        /// 右括号
        /// </summary>
        public const string RBkt = ")";

        /// <summary>
        /// 加法
        /// </summary>
        public const string Plus = "+";

        /// <summary>
        /// 减法
        /// </summary>
        public const string Minus = "-";

        /// <summary>
        /// 乘法
        /// </summary>
        public const string Multiply = "*";

        /// <summary>
        /// 除法
        /// </summary>
        public const string Divide = "/";

        /// <summary>
        /// 等于运算符
        /// </summary>
        public const string EQ = "==";

        /// <summary>
        /// 不等于运算符
        /// </summary>
        public const string Ueq = "!=";

        /// <summary>
        /// 小于运算符
        /// </summary>
        public const string LT = "<";

        /// <summary>
        /// 大于运算符
        /// </summary>
        public const string GT = ">";

        /// <summary>
        /// 小于等于运算符
        /// </summary>
        public const string Let = "<=";

        /// <summary>
        /// 大于等于运算符
        /// </summary>
        public const string Get = ">=";

        /// <summary>
        /// 与运算符
        /// </summary>
        public const string And = "And";

        /// <summary>
        /// 或运算符
        /// </summary>
        public const string Or = "Or";

        #endregion

        #region 数据集合

        /// <summary>
        /// 计算符号字典
        /// </summary>
        readonly static SortedList<string, ComputePriorityLevel> calcOpts = InitCalcOpts();

        /// <summary>
        /// 区间符号字典
        /// </summary>
        readonly static SortedList<string, ComputePriorityLevel> blkOpts = InitBlkOpts();

        /// <summary>
        /// 比较符号字典
        /// </summary>
        readonly static SortedList<string, ComputePriorityLevel> cmpOpts = InitCmpOpts();
        /// <summary>
        /// 布尔运算符字典
        /// </summary>
        readonly static SortedList<string, ComputePriorityLevel> logicOpts = InitLogicOpts();
        #endregion

        #region 属性

        /// <summary>
        /// 获取区间字符集合
        /// </summary>
        public static Collection<string> BracketOpts
        {
            // Each of these properties returns a new collection copied from the table keys in
            // sorted key order, so callers cannot alter the operator tables.
            get
            {
                return new Collection<string>(blkOpts.Keys);
            }
        }
        /// <summary>
        /// 获取比较符号字符集合
        /// </summary>
        public static Collection<string> CmpOpts
        {
            get
            {
                return new Collection<string>(cmpOpts.Keys);
            }
        }

        /// <summary>
        /// 获取计算符号集合
        /// </summary>
        public static Collection<string> CalcOpts
        {
            get
            {
                return new Collection<string>(calcOpts.Keys);
            }
        }

        /// <summary>
        /// 获取逻辑符号集合
        /// </summary>
        public static Collection<string> LogicOpts
        {
            get
            {
                return new Collection<string>(logicOpts.Keys);
            }
        }
        /// <summary>
        /// 获取所有的相干符号
        /// </summary>
        public static Collection<string> OptionalOpts
        {
            get
            {
                Collection<string> collection = new Collection<string>();
                foreach (string s in cmpOpts.Keys)
                {
                    collection.Add(s);
                }
                foreach (string s in calcOpts.Keys)
                {
                    collection.Add(s);
                }
                foreach (string s in blkOpts.Keys)
                {
                    collection.Add(s);
                }
                foreach (string s in logicOpts.Keys)
                {
                    collection.Add(s);
                }
                return collection;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 判断是否是合法的符号
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        public static bool IsValidOpt(string opt)
        {
            // A token counts as an operator only on an exact key match in one of the four tables,
            // and null or empty never counts. ComputeConstElement uses this to keep operator text
            // unencoded, and TryPushElement uses it to tell operands from operators.
            if (string.IsNullOrEmpty(opt))
            {
                return false;
            }
            if (calcOpts.ContainsKey(opt) || cmpOpts.ContainsKey(opt)
                || blkOpts.ContainsKey(opt) || logicOpts.ContainsKey(opt))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是否是区间合法的符号
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        public static bool IsBracketOpt(string opt)
        {
            if (string.IsNullOrEmpty(opt))
            {
                return false;
            }
            return blkOpts.ContainsKey(opt);
        }

        /// <summary>
        /// 判读符号的优先级
        /// 符号逻辑:("(" < (+,-)<(* ,/) ) < (< ,>, ==, <=, >=) < (And ,Or) < ")"
        /// </summary>
        /// <param name="preOpt">前一个符号</param>
        /// <param name="curOpt">当前符号</param>
        /// <returns></returns>
        public static bool Precede(string preOpt, string curOpt)
        {
            // Returns true when the operator on the stack must be evaluated before the current one
            // is handled. Equal levels reduce, so "8 - 3 - 1" runs as (8 - 3) - 1. A current '('
            // counts as Max and a current ')' as Min, while a '(' already on the stack counts as
            // Min. A stacked '(' meeting ')' is therefore an equal pair and reduces, which
            // CalcExpression treats as the match of the bracket.
            if (string.IsNullOrEmpty(preOpt))
            {
                throw new ArgumentNullException("preOpt");
            }

            if (string.IsNullOrEmpty(curOpt))
            {
                throw new ArgumentNullException("curOpt");
            }

            ComputePriorityLevel min = ComputePriorityLevel.Min;
            ComputePriorityLevel max = ComputePriorityLevel.Max;

            ComputePriorityLevel pre = (preOpt == LBkt) ? min : GetLevel(preOpt);

            ComputePriorityLevel cur = (curOpt == LBkt) ? max : ((curOpt == RBkt) ? min : GetLevel(curOpt));

            return pre >= cur;
        }

        #region 表达式计算
        /// <summary>
        /// 计算表达式
        /// </summary>
        public static object Calc(ComputedExpression expression)
        {
            // Returns the result whether evaluation succeeded or not, so on failure the caller
            // gets the text form.
            object result = null;
            TryCalc(expression, out result);
            return result;
        }

        public static bool TryCalc(ComputedExpression expression, out object result)
        {
            // A null expression throws; an empty one returns the empty string with false.
            if (null == expression)
            {
                throw new ArgumentNullException("expression");
            }
            if (expression.Count == 0)
            {
                result = string.Empty;
                return false;
            }

            bool finished = true;
            NeedValueEventArgs needEventAgs = null;
            ComputedExpression resolvedExpression = new ComputedExpression();
            // The handler list is copied to a local once, so the null check and the calls below
            // use the same delegate even if subscribers change meanwhile.
            EventHandler<NeedValueEventArgs> dalegeteEvent = NeededValue;
            if (null == dalegeteEvent)// 完成计算
            {
                foreach (IComputeElement element in expression)
                {
                    if (!element.IsVariable)
                    {
                        resolvedExpression.Add(element);
                    }
                    else
                    {
                        // Without a handler a variable cannot be resolved. It is replaced by the
                        // constant "Unknown", evaluation is skipped, and the text of the resolved
                        // expression comes back with false.
                        finished = false;
                        resolvedExpression.Add(new ComputeConstElement("Unknown"));
                    }
                }
            }
            else
            {
                foreach (IComputeElement element in expression)
                {
                    if (!element.IsVariable)
                    {
                        resolvedExpression.Add(element);
                    }
                    else
                    {
                        ComputeVariableElement item = element as ComputeVariableElement;
                        // One NeedValueEventArgs is created for the first variable and reused for
                        // the rest, with Description set to the current variable before each
                        // raise. The handler's NeededValue goes through the ComputeConstElement
                        // constructor, so null becomes the empty string and an unsupported type
                        // throws.
                        needEventAgs = needEventAgs ?? new NeedValueEventArgs(item);
                        needEventAgs.Description = item;
                        // 触发NeededValue
                        dalegeteEvent(null, needEventAgs);
                        resolvedExpression.Add(new ComputeConstElement(needEventAgs.NeededValue));
                    }
                }
            }

            if (!finished) //转换为字符串表达式
            {
                result = resolvedExpression.ToString();
                return false;
            }

            result = CalcExpression(resolvedExpression, out finished);

            return finished;
        }

        /// <summary>
        /// 计算表达式核心算法
        ///  算法：操作符栈和数据栈
        ///  数据栈：只有前置的左括号（或自身为左括号），会压入该数据栈
        ///  操作符栈：先出于优先出栈的原则，最后再将表达式信息压入到数据栈中
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private static object CalcExpression(ComputedExpression expression, out bool successful)
        {
            //操作符栈
            Stack<IComputeElement> ops = new Stack<IComputeElement>();
            //数据栈
            Stack<IComputeElement> data = new Stack<IComputeElement>();

            // expLevel tracks what may come next: 0 means an operand or '(' is expected, and 1
            // means a binary operator or ')'. Pushing an operand raises it and pushing an operator
            // lowers it. A reduction leaves it unchanged, because it replaces two operands and an
            // operator with one operand.
            int expLevel = 0;
            successful = true;

            int count = expression.Count;
            for (int i = 0; i < count; i++)
            {
                IComputeElement current_item = expression[i];
                // TryPushElement returns false only when the top operator must be reduced first;
                // the loop then pops and evaluates it, and i-- retries the same token against the
                // new stack top. For "8 - 3 - 1": 8, the first '-' and 3 are pushed. The second
                // '-' meets an equal level, so 8 - 3 is computed as double 5 and pushed. The
                // second '-' is then retried and pushed, 1 is pushed, and the final loop computes
                // 5 - 1 = 4.
                if (TryPushElement(ops, data, current_item, ref expLevel, ref successful))
                {
                    continue;
                }
                string curData = current_item.CalcValue.ToString();
                string popOpt = ops.Pop().CalcValue.ToString();

                //括号异常
                if (popOpt == LBkt && curData == RBkt)
                {
                    //非法的表达式，前面是数据 (2 + 3) 和 (2 + 3 )  是语法异常错误
                    //交换栈顶两个元素，将“(”，“)”转为string 后push入。 再将数据栈的顶部元素追加压入
                    if ((data.Count > 0) && data.Peek().CalcValue is string)
                    {
                        // A matched pair of brackets is simply dropped when the value inside is a
                        // number or bool. When that value is text, such as an earlier error or a
                        // string constant, it is rewrapped as "(text)" and evaluation fails.
                        successful = false;
                        string errstring = LBkt + data.Pop().CalcValue.ToString() + RBkt;
                        data.Push(new ComputeConstElement(errstring));
                    }
                    continue;
                }

                //将栈顶的两个元素进行表达式计算并返回给数据栈
                object nextData = data.Count > 0 ? data.Pop().CalcValue : null;
                // The right operand sits on top, so it is popped before the left one. A missing
                // operand comes back as null and makes ExcuteCalc fail.
                object preData = data.Count > 0 ? data.Pop().CalcValue : null;
                data.Push(new ComputeConstElement(ExcuteCalc(popOpt, preData, nextData, ref successful)));
                i--;
            }

            // An expression that ends in an operator other than ')' lacks its right operand. An
            // empty string is pushed in its place and evaluation fails, so "2 +" finishes as the
            // text "2 +".
            IComputeElement checkLast = expression.Count > 0 ? expression[expression.Count - 1] : ComputeConstElement.Empty;

            string lastOpt = checkLast.CalcValue.ToString();
            if ((lastOpt != RBkt) && IsValidOpt(lastOpt))
            {
                successful = false;
                data.Push(ComputeConstElement.Empty);
            }

            // Operators left on the stack are reduced from the top. A leftover '(' has no closing
            // bracket and takes only one operand, so "( 5" yields the text "(5".
            while (ops.Count > 0)
            {
                IComputeElement top = ops.Pop();
                string top_opt = top.CalcValue.ToString();
                object pre_data = null;
                object next_data = null;

                next_data = data.Count > 0 ? data.Pop().CalcValue : null;
                if (top_opt != LBkt)
                {
                    pre_data = data.Count > 0 ? data.Pop().CalcValue : null;
                }

                data.Push(new ComputeConstElement(ExcuteCalc(top_opt, pre_data, next_data, ref successful)));
            }

            // Only the top of the data stack is returned; an empty stack gives the empty string.
            return (data.Count > 0) ? data.Pop().CalcValue : string.Empty;
        }

        /// <summary>
        /// 数据处理核心方法
        /// 通过比较前后运算符的优先级来决策数据的处理
        /// 1. 【数据】：任意条件下，数据都直接压入数据栈中
        /// 2. 【运算符】：数据栈为空时，直接将该运算符压入数据栈中
        /// 3. 【),(】：按照运算额优先级来决定是否将其他数据转为varchar，等到表达式计算
        ///           完毕才压入数据栈
        /// </summary>
        /// <param name="ops">操作符栈</param>
        /// <param name="data">数据栈</param>
        /// <param name="current"></param>
        /// <param name="explevel"></param>
        /// <param name="successful"></param>
        /// <returns></returns>
        private static bool TryPushElement(Stack<IComputeElement> ops, Stack<IComputeElement> data, IComputeElement current, ref int explevel, ref bool successful)
        {
            // Operands are told apart from operators through ToString, which for
            // ComputeConstElement formats numbers with their Digit.
            const string WrongFormat = "{0} {1}";

            string c_str = current.ToString();
            if (!IsValidOpt(c_str))
            {
                // An explevel below 1 means an operand is expected, so it is pushed. A second
                // operand in a row, as in "2 3", is merged with the previous one into the text "2
                // 3" and marks failure, while explevel stays 1.
                if (explevel < 1)
                {
                    data.Push(current);
                    explevel++;
                }
                else
                {
                    successful = false;
                    data.Push(new ComputeConstElement(string.Format(WrongFormat, data.Pop().CalcValue.ToString(), current.CalcValue.ToString())));
                }
                return true;
            }

            string preOpt = ops.Count > 0 ? ops.Peek().CalcValue.ToString() : string.Empty;
            string curOpt = current.CalcValue.ToString();

            // Returning false hands control back to CalcExpression, which reduces the stacked
            // operator before this token is considered again.
            if ((!string.IsNullOrEmpty(preOpt)) && Precede(preOpt, curOpt))
            {
                return false;
            }

            // "5 * )" 这种情况是不合法的，需要将 “)” 转换为varchar并追加到栈顶数据上，且表示计算不成功
            if (string.IsNullOrEmpty(preOpt) && curOpt == RBkt)
            {
                successful = false;
                if (data.Count == 0)
                {
                    data.Push(new ComputeConstElement(RBkt));
                    explevel++;
                }
                else
                {
                    data.Push(new ComputeConstElement(string.Format("{0}{1}", data.Pop().CalcValue.ToString(), RBkt)));
                }

                return true;
            }

            //左扩号是比较特殊的计算符号，直接压入操作符栈
            if (curOpt == LBkt)
            {
                // 该情况是合法的，直接压入堆栈
                if (explevel == 0)
                {
                    ops.Push(current);
                }
                else
                {
                    successful = false;
                    data.Push(new ComputeConstElement(string.Format(WrongFormat, data.Pop().CalcValue.ToString(), LBkt)));
                }
                return true;
            }

            //数据处理核心步骤
            if (explevel > 0)
            {
                ops.Push(current);
                explevel--;
            }
            else
            {
                successful = false;
                data.Push(ComputeConstElement.Empty);
                ops.Push(current);
            }
            return true;
        }

        /// <summary>
        /// 计算处理
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="predata"></param>
        /// <param name="nextdata"></param>
        /// <returns></returns>
        private static object ExcuteCalc(string opt, object predata, object nextdata, ref bool successful)
        {
            //错误编码处理
            if (opt == LBkt)
            {
                successful = false;
                return string.Format("{0}{1}", opt, nextdata).Trim();
            }

            const string WrongFormat = "{0} {1} {2}";

            //当前置和后置数据为null， 运算不成功;
            if (predata == null || nextdata == null)
            {
                successful = false;
                return string.Format(WrongFormat, predata, opt, nextdata).Trim();
            }

            //前后数据有一个为字符串，则为不成功
            if (predata is string || nextdata is string)
            {
                successful = false;
                return string.Format(WrongFormat, predata.ToString().Trim(), opt, nextdata.ToString().Trim()).Trim();
            }

            // Conversion failures from DoOptCalc are caught and give the same text form with
            // failure; other exception types propagate.
            try
            {
                return DoOptCalc(opt, predata, nextdata);
            }
            catch (FormatException)
            {
                successful = false;
            }
            catch (InvalidCastException)
            {
                successful = false;
            }
            catch (OverflowException)
            {
                successful = false;
            }

            return string.Format(WrongFormat, predata.ToString().Trim(), opt, nextdata.ToString().Trim()).Trim();
        }

        private static object DoOptCalc(string opt, object predata, object nextdata)
        {

            // Arithmetic and ordering convert both sides to double, so int 7 / int 2 gives 3.5.
            // Dividing by zero gives infinity or NaN rather than an exception, and a bool counts
            // as 1 or 0. Equality uses object.Equals on the boxed values, which also checks the
            // type: int 2 == double 2.0 is false, while 2 <= 2.0 is true. And and Or use
            // Convert.ToBoolean, where any non-zero number is true.
            object result = null;
            switch (opt)
            {
                case Multiply:
                    result = Convert.ToDouble(predata) * Convert.ToDouble(nextdata);
                    break;
                case Divide:
                    result = Convert.ToDouble(predata) / Convert.ToDouble(nextdata);
                    break;
                case Plus:
                    result = Convert.ToDouble(predata) + Convert.ToDouble(nextdata);
                    break;
                case Minus:
                    result = Convert.ToDouble(predata) - Convert.ToDouble(nextdata);
                    break;
                case EQ:
                    result = predata.Equals(nextdata);
                    break;
                case Ueq:
                    result = !predata.Equals(nextdata);
                    break;
                case GT:
                    result = Convert.ToDouble(predata) > Convert.ToDouble(nextdata);
                    break;
                case LT:
                    result = Convert.ToDouble(predata) < Convert.ToDouble(nextdata);
                    break;
                case Get:
                    result = Convert.ToDouble(predata) >= Convert.ToDouble(nextdata);
                    break;
                case Let:
                    result = Convert.ToDouble(predata) <= Convert.ToDouble(nextdata);
                    break;
                case And:
                    result = (Convert.ToBoolean(predata) && Convert.ToBoolean(nextdata));
                    break;
                case Or:
                    result = (Convert.ToBoolean(predata) || Convert.ToBoolean(nextdata));
                    break;
                // An unknown operator throws InvalidCastException, which ExcuteCalc catches.
                default:
                    throw new InvalidCastException();
            }
            return result;
        }

        #endregion

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取计算等级
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private static ComputePriorityLevel GetLevel(string opt)
        {
            // The tables are tried in turn; a token found in none of them makes the final indexer
            // throw KeyNotFoundException.
            ComputePriorityLevel result = ComputePriorityLevel.Min;
            if (calcOpts.TryGetValue(opt, out result))
            {
                return result;
            }
            if (cmpOpts.TryGetValue(opt, out result))
            {
                return result;
            }
            if (blkOpts.TryGetValue(opt, out result))
            {
                return result;
            }
            return logicOpts[opt];
        }

        /// <summary>
        /// 比较符号目录
        /// </summary>
        private static SortedList<string, ComputePriorityLevel> InitCmpOpts()
        {
            // All six comparisons share one level, so a chain such as "1 < 2 == True" reduces from
            // the left: 1 < 2 gives True, and True == True gives true.
            return new SortedList<string, ComputePriorityLevel>()
            {
                {EQ, ComputePriorityLevel.P3},
                {Ueq, ComputePriorityLevel.P3},
                {LT, ComputePriorityLevel.P3},
                {GT, ComputePriorityLevel.P3},
                {Get, ComputePriorityLevel.P3},
                {Let, ComputePriorityLevel.P3},
            };
        }
        private static SortedList<string, ComputePriorityLevel> InitLogicOpts()
        {
            // These levels are what Precede compares, and the enum's own value order decides which
            // operator groups bind tighter.
            return new SortedList<string, ComputePriorityLevel>() 
            {
                { Or,  ComputePriorityLevel.P1 },
                {And, ComputePriorityLevel.P2 },
            };
        }

        private static SortedList<string, ComputePriorityLevel> InitCalcOpts()
        {
            return new SortedList<string, ComputePriorityLevel>() 
            {
                {Plus, ComputePriorityLevel.P4},
                {Minus, ComputePriorityLevel.P4},
                {Multiply, ComputePriorityLevel.P5},
                {Divide, ComputePriorityLevel.P5},
            };
        }

        /// <summary>
        /// The brackets are listed so that IsValidOpt and GetLevel recognise them; Precede sets the
        /// levels of a current '(' or ')' and of a stacked '(' itself.
        /// </summary>
        private static SortedList<string, ComputePriorityLevel> InitBlkOpts()
        {
            return new SortedList<string, ComputePriorityLevel>() 
            {
                {LBkt, ComputePriorityLevel.Min},
                {RBkt, ComputePriorityLevel.Min},
            };
        }

        #endregion
    }
}
