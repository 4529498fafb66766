/*
 * Converts infix lists of expression elements into postfix order, then evaluates them either to a
 * value or to a result type, and both use one shared stack machine. ConvertToPostfixExpression
 * first inserts a zero before any sign that follows an opening bracket. It then reorders the
 * elements by the operator priority that MarkWords reports. The generic Calculate walks the
 * postfix list and pushes each non-Mark element after passing it through an interpreter. For each
 * Mark it looks up the operator table, pops up to that operator's operand limit and pushes the
 * result back. The public Calculate resolves variables through a caller-supplied delegate, while
 * CalculateExpressionType maps variables to their registered types and runs the parallel
 * type-check functions from the same table.
 */
namespace Quavito.Hematology.CoreDomains {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Quavito.Hematology.CommonTypes;

	/// <summary>
	/// 表达式执行器, 计算表达式值
	/// </summary>
	public static class ExpressionCalculateHelper {

		/// <summary>
		/// 解释器, 用于将变量转换为对应类型的值
		/// </summary>
		/// <param name="variable">变量</param>
		/// <returns>值</returns>
		public delegate ExpressionElement VariableElementInterpreter(VariableExpressionElementValue variable);

		/// <summary>
		/// 计算基本表达式
		/// </summary>
		/// <typeparam name="TResult">结果类型</typeparam>
		/// <param name="op">操作符</param>
		/// <param name="oprands">表达式元素栈</param>
		/// <param name="oprandBuffer">用于从栈中弹出表达式元素的缓冲区, 以保证每次计算基本表达式只用释放一次内存</param>
		private delegate void ExpressionCalculator<TResult>(String op, Stack<CalculateOprand<TResult>> oprands, CalculateOprand<TResult>[] oprandBuffer);

		/// <summary>
		/// 表示一个基本的计算器
		/// </summary>
		/// <typeparam name="TResult">返回值</typeparam>
		/// <param name="oprands">操作数</param>
		/// <param name="oprandCount">操作数的个数</param>
		/// <returns>计算结果</returns>
		private delegate CalculateOprand<TResult> BasicExpressionCalculator<TResult>(CalculateOprand<TResult>[] oprands, int oprandCount);

		/// <summary>
		/// 表示一个用于计算的操作数
		/// </summary>
		private class CalculateOprand<TResult> {
			/// <summary>
			/// For a leaf operand, the element as it appeared in the postfix list. Every operator
			/// result is built with null here, so the equality operators can recognise a parameter
			/// variable only when it is a direct operand.
			/// </summary>
			private ExpressionElement orgval;
			/// <summary>
			/// The interpreted form of the operand: an ExpressionElement when evaluating values, an
			/// ExpressionElementType when checking types.
			/// </summary>
			private TResult val;
 
			public CalculateOprand(ExpressionElement srcOrgval,TResult srcVal) {
				this.orgval = srcOrgval;
				this.val=srcVal;
			}

			public ExpressionElement Orgval {
				get { return this.orgval; }
			}

			public TResult Val {
				get { return this.val; }
			}
		}

		/// <summary>
		/// 表达式操作符信息
		/// </summary>
		private class CalculateOperatorInfo {
			/// <summary>
			/// Compared with ordinary string equality against the Val of Mark elements, so the
			/// spelling and case must match exactly.
			/// </summary>
			private String op = String.Empty;
			/// <summary>
			/// Upper bound on the operands popped from the stack. Fewer are passed when the stack
			/// runs short, and each function decides which counts it accepts. It must not exceed 2,
			/// the length of the operand buffer that Calculate reuses.
			/// </summary>
			private Int32 maxOprandCount;
			/// <summary>
			/// Computes the operator on interpreted element values during evaluation.
			/// </summary>
			private BasicExpressionCalculator<ExpressionElement> func;
			/// <summary>
			/// Derives the result type from the operand types; used by CalculateExpressionType with
			/// the same operand handling as the value function.
			/// </summary>
			private BasicExpressionCalculator<ExpressionElementType> funcCheckType;

			public CalculateOperatorInfo(String srcOp, Int32 srcMaxOprandCount, BasicExpressionCalculator<ExpressionElement> srcFunc, BasicExpressionCalculator<ExpressionElementType> srcFuncCheckType) {
				// With these checks every table entry has a name, a positive operand limit and
				// both functions. A bad entry fails while the static table is being built, which
				// surfaces as a type initialization failure of the whole helper.
				if (String.IsNullOrEmpty(srcOp)) {
					throw new ArgumentNullException("srcOp");
				}
                if (srcMaxOprandCount <= 0)
                {
					throw new ArgumentOutOfRangeException("srcMaxOprandCount");
				}
				if (srcFunc == null ) {
					throw new ArgumentNullException("srcFunc");
				}
				if (srcFuncCheckType == null) {
					throw new ArgumentNullException("srcFuncCheckType");
				}

				op=srcOp;
				maxOprandCount = srcMaxOprandCount;
				func = srcFunc;
				funcCheckType=srcFuncCheckType;
			}

			public String Op {
				get { return this.op; }
			}

			public Int32 MaxOprandCount {
				get { return this.maxOprandCount; }
			}

			public BasicExpressionCalculator<ExpressionElement> Func {
				get { return this.func; }
			}

			public BasicExpressionCalculator<ExpressionElementType> FuncCheckType
			{
				get { return this.funcCheckType; }
			}

			public override String ToString() {
				return String.Format(CultureInfo.CurrentCulture,"CalculateOperatorInfo(op={0}, maxOprandCount={1}, func={2})",this.op,this.maxOprandCount, this.funcCheckType);
			}
		}

		/// <summary>
		/// 所有计算操作的运算符及操作数
		/// </summary>
		private static CalculateOperatorInfo[] allCalculateOperatorInfo = new CalculateOperatorInfo[] {
			// 乘方
			new CalculateOperatorInfo("SQRT",                1,new BasicExpressionCalculator<ExpressionElement>(CalculateSquareRoot),  new BasicExpressionCalculator<ExpressionElementType>(CheckSqareRoot)),
            new CalculateOperatorInfo("POW",2,new BasicExpressionCalculator<ExpressionElement>(CalculatePower),  new BasicExpressionCalculator<ExpressionElementType>(CheckPower)),
			// Calculate
			new CalculateOperatorInfo("*",2,new BasicExpressionCalculator<ExpressionElement>(CalculateMultiply),  new BasicExpressionCalculator<ExpressionElementType>(CheckMultiply)),
			new CalculateOperatorInfo("/",2,new BasicExpressionCalculator<ExpressionElement>(CalculateDivide),    new BasicExpressionCalculator<ExpressionElementType>(CheckDivide)),
			new CalculateOperatorInfo("+",2,new BasicExpressionCalculator<ExpressionElement>(CalculateAdd),       new BasicExpressionCalculator<ExpressionElementType>(CheckAdd)),
			new CalculateOperatorInfo("-",2,new BasicExpressionCalculator<ExpressionElement>(CalculateSubstract), new BasicExpressionCalculator<ExpressionElementType>(CheckSubstract)),
			new CalculateOperatorInfo("<", 2,new BasicExpressionCalculator<ExpressionElement>(CalculateLower),       new BasicExpressionCalculator<ExpressionElementType>(CheckLower)),
			new CalculateOperatorInfo("<=",2,new BasicExpressionCalculator<ExpressionElement>(CalculateLowerOrEqual),new BasicExpressionCalculator<ExpressionElementType>(CheckLowerOrEqual)),
			new CalculateOperatorInfo(">", 2,new BasicExpressionCalculator<ExpressionElement>(CalculateUpper),       new BasicExpressionCalculator<ExpressionElementType>(CheckUpper)),
			new CalculateOperatorInfo(">=",2,new BasicExpressionCalculator<ExpressionElement>(CalculateUpperOrEqual),new BasicExpressionCalculator<ExpressionElementType>(CheckUpperOrEqual)),
			new CalculateOperatorInfo("==",2,new BasicExpressionCalculator<ExpressionElement>(CalculateEqual),       new BasicExpressionCalculator<ExpressionElementType>(CheckEqual)),
			new CalculateOperatorInfo("!=",2,new BasicExpressionCalculator<ExpressionElement>(CalculateNotEqual),    new BasicExpressionCalculator<ExpressionElementType>(CheckNotEqual)),
			new CalculateOperatorInfo("&&",2,new BasicExpressionCalculator<ExpressionElement>(CalculateAnd),         new BasicExpressionCalculator<ExpressionElementType>(CheckAnd)),
			new CalculateOperatorInfo("||",2,new BasicExpressionCalculator<ExpressionElement>(CalculateOr),          new BasicExpressionCalculator<ExpressionElementType>(CheckOr)),
			new CalculateOperatorInfo("!", 1,new BasicExpressionCalculator<ExpressionElement>(CalculateNot),         new BasicExpressionCalculator<ExpressionElementType>(CheckNot)),
			new CalculateOperatorInfo("Contains",2,new BasicExpressionCalculator<ExpressionElement>(CalculateContains),     new BasicExpressionCalculator<ExpressionElementType>(CheckContains)),
			new CalculateOperatorInfo("Excludes",2,new BasicExpressionCalculator<ExpressionElement>(CalculateExcludes),     new BasicExpressionCalculator<ExpressionElementType>(CheckExcludes)),
			new CalculateOperatorInfo("LOG",1,new BasicExpressionCalculator<ExpressionElement>(CalculateLog),     new BasicExpressionCalculator<ExpressionElementType>(CheckLog)),
			new CalculateOperatorInfo("ABS",1,new BasicExpressionCalculator<ExpressionElement>(CalculateAbs),     new BasicExpressionCalculator<ExpressionElementType>(CheckAbs)),
		};

		/// <summary>
		/// 计算元素值
		/// </summary>
		/// <param name="interpreter">解释器, 用于将表达式中的变量转换成对应的值</param>
		/// <param name="postfixExpression">表达式的后缀表达式</param>
		/// <returns>表达式的值, 使用后应该将其转换为对应的类</returns>
		/// <exception cref="ArgumentNullException">参数<paramref name="interpreter"/>为空</exception>
		/// <exception cref="ArgumentNullException">参数<paramref name="postfixExpression"/>为空</exception> 
		/// <exception cref="InvalidOperationException">表达式中出现了无法识别的操作符</exception>
		/// <exception cref="InvalidOperationException">表达式书写错误,无法根据表达式计算值</exception>
		/// <exception cref="InvalidOperationException">表达式执行完毕,没有获取到结果值</exception>
		/// <exception cref="InvalidOperationException">表达式运算时数据类型错误</exception>
		public static Object Calculate(VariableElementInterpreter interpreter, IList<ExpressionElement> postfixExpression) {
			// An empty postfix list is not rejected here; it fails later because no operand
			// remains on the stack.
			if (interpreter == null) {
				throw new ArgumentNullException("interpreter");
			}
			if (postfixExpression == null) {
				throw new ArgumentNullException("postfixExpression");
			}

			// Only Variable elements go through the caller's interpreter, with their Val cast to
			// VariableExpressionElementValue. All other operand elements are pushed unchanged.
			Func<ExpressionElement, ExpressionElement> interpreterImpl = (ExpressionElement arg) => {
				return arg.Type == ExpressionElementType.Variable ? interpreter((VariableExpressionElementValue)arg.Val) : arg;
			};

			// The method group CalculateExpressionValue fixes TResult to ExpressionElement, so
			// each operator runs the value function from its table entry.
			ExpressionElement returnValue = Calculate(interpreterImpl, CalculateExpressionValue, postfixExpression);
			// The result element can be null, for example when an equality test compares a
			// parameter variable whose interpreted value is null with a None-typed operand. That
			// case returns null instead of dereferencing.
			if (returnValue != null) {
				return returnValue.Val;
			} else {
				return null;
			}
		}

		/// <summary>
		/// 计算表达式的类型
		/// </summary>
		/// <param name="postfixExpression">表达式的后缀表达式</param>
		/// <returns>表达式的类型</returns>
		/// <exception cref="ArgumentNullException">参数<paramref name="postfixExpression"/>为空</exception> 
		/// <exception cref="InvalidOperationException">表达式中出现了无法识别的操作符</exception>
		/// <exception cref="InvalidOperationException">表达式书写错误,无法根据表达式计算类型</exception>
		/// <exception cref="InvalidOperationException">表达式执行完毕,没有获取到结果类型</exception>
		/// <exception cref="InvalidOperationException">表达式运算时数据类型错误</exception>
		public static ExpressionElementType CalculateExpressionType(IList<ExpressionElement> postfixExpression) {
			if (postfixExpression == null) {
				throw new ArgumentNullException("postfixExpression");
			}

			// Variables take the type registered for their VariableID in ExpressionVariableWords,
			// other elements keep their own Type, and a null element counts as None. No runtime
			// values are needed to check an expression.
			Func<ExpressionElement, ExpressionElementType> interpreter = (ExpressionElement arg) => {
				return (arg != null)?(arg.Type == ExpressionElementType.Variable ? ExpressionVariableWords.GetsExpressionElementType(arg.VariableID): arg.Type):ExpressionElementType.None;
			};

			// This method group resolves to the private three-parameter CalculateExpressionType
			// overload, which matches ExpressionCalculator<ExpressionElementType> and runs each
			// operator's type-check function.
			return Calculate(interpreter, CalculateExpressionType, postfixExpression);
		}

		/// <summary>
		/// 转换成后缀表达式
		/// </summary>
		/// <param name="expression">表达式</param>
		/// <returns>后缀表达式</returns>
		/// <exception cref="ArgumentNullException">参数<paramref name="expression"/>为空</exception>
		public static IList<ExpressionElement> ConvertToPostfixExpression(IList<ExpressionElement> expression) {
			if(expression == null) {
				throw new ArgumentNullException("expression");
			}

			// 正规化表达式, 便于执行计算
			expression = NormalizeExpression(expression);

			// Output list and operator stack of a shunting-yard conversion; only Mark elements
			// ever enter the stack.
			List<ExpressionElement> postfixExpression = new List<ExpressionElement>();
			Stack<ExpressionElement> stack = new Stack<ExpressionElement>();

			foreach (ExpressionElement element in expression) {
				// Every non-Mark element is an operand and goes straight to output, so operands
				// keep their written order.
				if (element.Type != ExpressionElementType.Mark) {
					postfixExpression.Add(element);
					continue;
				}
			
				String op = (String)element.Val;
				// An opening bracket waits on the stack as a barrier that later operators never
				// pop past.
				if ("(" == op) {	
					stack.Push(element);
					continue;
				}

				// A closing bracket moves held operators to output until the matching opening
				// bracket, which is then dropped, so balanced brackets never reach the postfix
				// list. With no opening bracket on the stack, every held operator is emptied into
				// output.
				if (")" == op) {
					while (stack.Count > 0) {
						ExpressionElement previous = stack.Pop();
						if ("(" == (String)previous.Val) {
							break;
						} else {
							postfixExpression.Add(previous);
						}
					}
					continue;
				}

				// Before an operator is pushed, held operators of at least equal priority are
				// emitted first, which makes equal-priority operators left-associative. Example,
				// assuming MarkWords ranks '*' above '+' and '-' and those two alike: in 1 + 2 * 3
				// - 4, '*' stays above '+'; at '-' both '*' and '+' are popped, giving 1 2 3 * + 4
				// -.
				while (stack.Count > 0) {
					ExpressionElement previous = stack.Peek();
					String previousOp = (String)previous.Val;

					if ("(" == previousOp) {
						break;
					}

					// A non-negative result pops the held operator; a negative one leaves it and
					// everything below it on the stack.
					Int32 priorResult = MarkWords.ComparePrior(previousOp, op);
					if (priorResult >= 0) {
						postfixExpression.Add(stack.Pop());
					} else {
						break;
					}
				}

				stack.Push(element);
			}

			// put the left operator expression element in postfixExpression
			while (stack.Count > 0) {
				// Operators still held at the end are emitted top first, so the most recently
				// pushed comes out earliest.
				postfixExpression.Add(stack.Pop());
			}

			return postfixExpression;
		}

		/// <summary>
		/// Runs the postfix list on one operand stack. Each operand is interpreted once, when it is
		/// pushed, and each Mark is handed to calculator along with the stack and a shared buffer.
		/// Success needs exactly one operand left and any other count throws. Every failure,
		/// whether thrown by an operator, by the interpreter or by the count check, is logged in
		/// the finally block before the exception propagates.
		/// </summary>
		private static TResult Calculate<TResult>(Func<ExpressionElement, TResult> interpreter, ExpressionCalculator<TResult> calculator, IList<ExpressionElement> postfixExpression) {
			Int32 oprandLeftCount = 0;
			// Set just before returning, so the finally block logs every path that does not reach
			// the return.
			Boolean isSucuess = false;

			try {
				// One buffer serves every operator step, and its length 2 matches the largest
				// MaxOprandCount in the table. Slots beyond the popped count may still hold
				// operands from an earlier step.
				CalculateOprand<TResult>[] oprandBuffer = new CalculateOprand<TResult>[2];
				Stack<CalculateOprand<TResult>> oprands = new Stack<CalculateOprand<TResult>>();
				foreach (ExpressionElement element in postfixExpression) {
					if (element.Type != ExpressionElementType.Mark) {
						// The source element is kept beside its interpreted value so the equality
						// operators can tell parameter variables apart.
						oprands.Push(new CalculateOprand<TResult>(element,interpreter(element)));
					} else {
						calculator((String)element.Val, oprands, oprandBuffer);
					}
				}

				// For 3 4 + 5 the stack ends with two operands, and for an empty list with none;
				// both throw. If an exception came from inside the loop, this count is never
				// recorded and the log shows 0.
				oprandLeftCount = oprands.Count;
				if (oprandLeftCount != 1) {
					throw new InvalidOperationException("Invalid expression");
				}

				isSucuess = true;
				TResult returnValue = oprands.Peek().Val;										
				return returnValue;
			}finally {
				if(!isSucuess) { 
                    // The log entry carries the interpreter, the list and the leftover count. Any
                    // exception still propagates after logging.
                    Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfo("RuleRouteService.Calculate:fail, interpreter is {0}, postfixExpression is {1}, oprandLeftCount is {2}.", interpreter, postfixExpression, oprandLeftCount);
				}
			}
		}

		/// <summary>
		/// Value-side operator step: takes the table entry whose Op equals op, pops up to its
		/// MaxOprandCount operands into the buffer in written order and pushes the function's
		/// result back on the stack. An operator not in the table throws.
		/// </summary>
		private static void CalculateExpressionValue(String op, Stack<CalculateOprand<ExpressionElement>> oprandStack, CalculateOprand<ExpressionElement>[] oprands) {
			// A linear scan that returns the first match, so a duplicate Op in the table would
			// hide every later entry with that name.
			CalculateOperatorInfo operatorInfo = allCalculateOperatorInfo.FirstOrDefault(i => i.Op == op);
			if (operatorInfo == null) {
				throw new InvalidOperationException("Unsupported operator.");
			}

			Int32 oprandCount = PopOprands(operatorInfo.MaxOprandCount, oprandStack, oprands);
			oprandStack.Push(operatorInfo.Func(oprands, oprandCount));
		}

		/// <summary>
		/// Type-side twin of CalculateExpressionValue. The two follow the same lookup and popping,
		/// so type checking predicts how evaluation will treat operand counts.
		/// </summary>
		private static void CalculateExpressionType(String op, Stack<CalculateOprand<ExpressionElementType>> oprandStack, CalculateOprand<ExpressionElementType>[] oprands) {
			CalculateOperatorInfo operatorInfo = allCalculateOperatorInfo.FirstOrDefault(i => i.Op == op);
			if (operatorInfo == null) {
				throw new InvalidOperationException("Unsupported operator.");
			}

			Int32 oprandCount = PopOprands(operatorInfo.MaxOprandCount, oprandStack, oprands);
			oprandStack.Push(operatorInfo.FuncCheckType(oprands, oprandCount));
		}

		/// <summary>
		/// Pops at most maxOprandCount operands, stopping early on an empty stack, then reverses
		/// the filled part so that index 0 is the left operand. Example: with 10 then 4 pushed and
		/// '-' next, the buffer fills as [4, 10] and reversal gives [10, 4], so the result is 10 -
		/// 4. Returning the real count lets '+' and '-' act as unary signs when only one operand is
		/// available.
		/// </summary>
		private static Int32 PopOprands<TResult>(Int32 maxOprandCount, Stack<CalculateOprand<TResult>> oprandStack, CalculateOprand<TResult>[] oprands) {
			Int32 poppedOprandCount = 0;
			for (Int32 i = 0; i < maxOprandCount; i++) {
				if (oprandStack.Count <= 0) {
					break;
				}
				oprands[i] = oprandStack.Pop();
				poppedOprandCount++;
			}

			// 反转操作数顺序
			Array.Reverse(oprands, 0, poppedOprandCount);

			return poppedOprandCount;
		}

		/// <summary>
		/// 正规化表达式
		/// </summary>
		/// <param name="expression">表达式</param>
		/// <returns>正规化后的表达式</returns>
		private static List<ExpressionElement> NormalizeExpression(IList<ExpressionElement> expression) {
			// Copies elements into a new list and adds a Number 0.0 before each '+' or '-' Mark
			// that directly follows a '(' Mark. For ( - 5 ) the result is ( 0 - 5 ), so the sign
			// becomes an ordinary binary subtraction. A sign anywhere else, such as at the very
			// start, is copied unchanged.
			List<ExpressionElement> normalizedExpression = new List<ExpressionElement>();

			for (Int32 i = 0; i < expression.Count; i++) {
				ExpressionElement curElement = expression[i];
				Int32 previousIndex = i - 1;
				// The previous element is read from the input, not the output, so an inserted zero
				// never affects the next test.
				ExpressionElement previousElement = (previousIndex >= 0 && previousIndex < expression.Count) ? expression[previousIndex] : null;
				
				// Non-Mark elements get an empty operator string, so they never match '+', '-' or
				// '('.
				String curOp = (curElement.Type == ExpressionElementType.Mark) ? (String)curElement.Val : String.Empty;
				String previousOp = (previousElement != null && previousElement.Type == ExpressionElementType.Mark) ? (String)previousElement.Val : String.Empty;

				Boolean curIsPositiveOrNegative = (curOp == "+" || curOp == "-");
				Boolean previousIsLeftBracket = (previousOp == "(");
				if (curIsPositiveOrNegative) {
					if (previousIsLeftBracket) {
						normalizedExpression.Add(new ExpressionElement(ExpressionElementType.Number, 0.0));
					}
				}

				normalizedExpression.Add(curElement);
			}

			return normalizedExpression;
		}

		/// <summary>
		/// Accepts exactly two operands. A lone operand, as when the stack holds only one value at
		/// '*', throws here.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateMultiply(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			
			return new CalculateOprand<ExpressionElement>(null, Rule.Multiply(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Applies the same operand rule as the value function and asks the type-taking Rule
		/// overload what '*' yields.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckMultiply(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Multiply(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Only the operand count is checked here; every other case, zero divisors included, is
		/// left to Rule.Divide.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateDivide(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Divide(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Same two-operand rule as CalculateDivide, applied to operand types.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckDivide(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Divide(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// With one operand '+' is a unary sign passed to Rule.Positive, and with two it is
		/// addition. This is how a sign left unchanged by NormalizeExpression can still evaluate.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateAdd(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount == 1) {
				return new CalculateOprand<ExpressionElement>(null, Rule.Positive(oprands[0].Val));
			} else if(oprandCount == 2){
				return new CalculateOprand<ExpressionElement>(null, Rule.Add(oprands[0].Val, oprands[1].Val));
			} else {
				throw new InvalidOperationException("Invalid oprand count.");
			}
		}

		/// <summary>
		/// Accepts the same one or two operands as CalculateAdd, so type checking and evaluation
		/// agree on unary use.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckAdd(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount == 1)
            {
				return new CalculateOprand<ExpressionElementType>(null, Rule.Positive(oprands[0].Val));
			} else if (oprandCount == 2) {
				return new CalculateOprand<ExpressionElementType>(null, Rule.Add(oprands[0].Val, oprands[1].Val));
			} else {
				throw new InvalidOperationException("Invalid oprand count.");
			}
		}

		/// <summary>
		/// A lone operand makes '-' a negation through Rule.Negative; two operands give left minus
		/// right, in the order PopOprands restores.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateSubstract(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount == 1) {
				return new CalculateOprand<ExpressionElement>(null, Rule.Negative(oprands[0].Val));
			} else if (oprandCount == 2) {
				return new CalculateOprand<ExpressionElement>(null, Rule.Substract(oprands[0].Val, oprands[1].Val));
			} else {
				throw new InvalidOperationException("Invalid oprand count");
			}
		}

		/// <summary>
		/// Mirrors CalculateSubstract's operand counts for types, so a unary minus passes type
		/// checking exactly when it would evaluate.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckSubstract(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount == 1){
				return new CalculateOprand<ExpressionElementType>(null, Rule.Negative(oprands[0].Val));
			}else if (oprandCount == 2) {
				return new CalculateOprand<ExpressionElementType>(null, Rule.Substract(oprands[0].Val, oprands[1].Val));
			} else {
				throw new InvalidOperationException("Invalid oprand count");
			}
		}

		/// <summary>
		/// Comparisons take exactly two operands in written order, so a &lt; b calls Rule.Lower
		/// with a first.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateLower(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Lower(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckLower(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Lower(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Same two-operand rule and operand order as '&lt;', delegating to Rule.LowerOrEqual.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateLowerOrEqual(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount) {
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.LowerOrEqual(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckLowerOrEqual(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.LowerOrEqual(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Registered for '&gt;' in the table; the left operand is passed first.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateUpper(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Upper(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckUpper(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Upper(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Registered for '&gt;='; the operand order matches the other comparisons.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateUpperOrEqual(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount){
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.UpperOrEqual(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckUpperOrEqual(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.UpperOrEqual(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// True only for a Variable element whose VariableID makes
		/// ExpressionVariableWords.GetsParamName succeed; the name it returns is discarded. Null
		/// elements and computed operands never qualify.
		/// </summary>
		private static Boolean IsParamVariable(ExpressionElement element) {
			if (element == null) {
				return false;
			}

			if (element.Type != ExpressionElementType.Variable) {
				return false;
			}
			
			String tempString = String.Empty;
			if (ExpressionVariableWords.GetsParamName(element.VariableID, out tempString)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// When one operand came straight from a parameter variable and the other's value is
		/// non-null with type None, Rule.Equal is bypassed. The result is then true if the
		/// parameter's value is not a Number and false if it is, and a null parameter value gives a
		/// null result. Example: a parameter interpreted as a Number compared with a None element
		/// gives false.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateEqual(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			// Scanning the whole buffer is exact here because oprandCount is 2, so both slots hold
			// this step's operands. If both operands are parameters, the first one is taken.
			CalculateOprand<ExpressionElement> paramOprand = oprands.FirstOrDefault(o => IsParamVariable(o.Orgval));
			// The other operand is found by reference, so it is always the remaining slot, even if
			// both slots hold equal values.
			if (paramOprand != null && oprands.Any(o => (o != paramOprand && o.Val != null && o.Val.Type == ExpressionElementType.None))) {
				ExpressionElement paramValue = paramOprand.Val;
				if (paramValue == null) {
					return new CalculateOprand<ExpressionElement>(null,null);
				}

				Boolean isParamValueNumberExpressionElement = (paramValue.Type == ExpressionElementType.Number);
				return new CalculateOprand<ExpressionElement>(null, new ExpressionElement(ExpressionElementType.Bool, !isParamValueNumberExpressionElement));
			} else {
				return new CalculateOprand<ExpressionElement>(null, Rule.Equal(oprands[0].Val, oprands[1].Val));
			}
		}

		/// <summary>
		/// Type side of the same special case: a parameter compared with a None-typed operand
		/// always yields Bool, whatever the parameter's type.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckEqual(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2)
			{
				throw new InvalidOperationException("Invalid oprand count.");
			}

			CalculateOprand<ExpressionElementType> paramOprand = oprands.FirstOrDefault(o => IsParamVariable(o.Orgval));
			if (paramOprand != null && oprands.Any(o => (o != paramOprand && o.Val == ExpressionElementType.None)))
			{
				return new CalculateOprand<ExpressionElementType>(null, ExpressionElementType.Bool);
			}
			else
			{
				return new CalculateOprand<ExpressionElementType>(null, Rule.Equal(oprands[0].Val, oprands[1].Val));
			}
		}

		/// <summary>
		/// Mirror of CalculateEqual with the special result inverted: true when the parameter's
		/// value is a Number. A null parameter value still gives a null result.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateNotEqual(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			CalculateOprand<ExpressionElement> paramOprand = oprands.FirstOrDefault(o => IsParamVariable(o.Orgval));
			if (paramOprand != null && oprands.Any(o => (o != paramOprand && o.Val != null && o.Val.Type == ExpressionElementType.None))) {
				ExpressionElement paramValue = paramOprand.Val;
				if (paramValue == null) {
					return new CalculateOprand<ExpressionElement>(null,null);
				}

				Boolean isParamValueNumberExpressionElement = (paramValue.Type == ExpressionElementType.Number);
				return new CalculateOprand<ExpressionElement>(null, new ExpressionElement(ExpressionElementType.Bool, isParamValueNumberExpressionElement));
			} else {
				return new CalculateOprand<ExpressionElement>(null, Rule.NotEqual(oprands[0].Val, oprands[1].Val));
			}
		}

		/// <summary>
		/// Type side matches CheckEqual: the parameter-versus-None case always yields Bool, and
		/// everything else goes through the type-taking Rule.NotEqual.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckNotEqual(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			CalculateOprand<ExpressionElementType> paramOprand = oprands.FirstOrDefault(o => IsParamVariable(o.Orgval));
			if (paramOprand != null && oprands.Any(o => (o != paramOprand && o.Val == ExpressionElementType.None))) {
				return new CalculateOprand<ExpressionElementType>(null, ExpressionElementType.Bool);
            }
            else {
				return new CalculateOprand<ExpressionElementType>(null, Rule.NotEqual(oprands[0].Val, oprands[1].Val));
			}
		}

		/// <summary>
		/// Both operands are already interpreted and computed before Rule.And runs, because postfix
		/// evaluation has no short-circuit. An operand whose interpretation throws fails the whole
		/// expression even when the other operand would decide the result.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateAnd(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.And(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckAnd(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.And(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// As with '&amp;&amp;', both sides are computed before Rule.Or sees them.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateOr(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid operand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Or(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckOr(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
            {
				throw new InvalidOperationException("Invalid operand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Or(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// '!' takes exactly one operand; with an empty stack the popped count is 0 and this
		/// throws.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateNot(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1) {
				throw new InvalidOperationException("Invalid operand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Not(oprands[0].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckNot(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 1)
			{
				throw new InvalidOperationException("Invalid operand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Not(oprands[0].Val));
		}

		/// <summary>
		/// The operand written before Contains is passed first and the one after it second, per
		/// PopOprands order.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateContains(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid operand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Contains(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckContains(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount){
			if (oprandCount != 2)
			{
				throw new InvalidOperationException("Invalid operand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Contains(oprands[0].Val, oprands[1].Val));
		}

		/// <summary>
		/// Same operand order as Contains, delegating to Rule.Excludes.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateExcludes(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2) {
				throw new InvalidOperationException("Invalid operand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Excludes(oprands[0].Val, oprands[1].Val));
		}

		private static CalculateOprand<ExpressionElementType> CheckExcludes(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 2)
			{
				throw new InvalidOperationException("Invalid operand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Excludes(oprands[0].Val, oprands[1].Val));
		}
		/// <summary>
		/// LOG, ABS and SQRT are one-operand entries. In the postfix list their single argument
		/// precedes the function's Mark.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateLog(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Log(oprands[0].Val));
		}
		private static CalculateOprand<ExpressionElementType> CheckLog(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1)
			{
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Log(oprands[0].Val));
		}
		/// <summary>
		/// Exactly one operand; Rule.Abs decides which operand types it accepts.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateAbs(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1) {
				throw new InvalidOperationException("Invalid oprand count.");
			}

			return new CalculateOprand<ExpressionElement>(null, Rule.Abs(oprands[0].Val));
		}
		private static CalculateOprand<ExpressionElementType> CheckAbs(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1)
			{
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.Abs(oprands[0].Val));
		}
		/// <summary>
		/// Registered under "SQRT"; the value is computed by Rule.SqareRoot on the single operand.
		/// </summary>
		private static CalculateOprand<ExpressionElement> CalculateSquareRoot(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
		{
            if (oprandCount != 1)
            {
                throw new InvalidOperationException("Invalid oprand count.");
            }
            return new CalculateOprand<ExpressionElement>(null, Rule.SqareRoot(oprands[0].Val));            
		}
		/// <summary>
		/// Type check for "SQRT", with the same one-operand rule as CalculateSquareRoot.
		/// </summary>
		private static CalculateOprand<ExpressionElementType> CheckSqareRoot(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
		{
			if (oprandCount != 1)
			{
				throw new InvalidOperationException("Invalid oprand count.");
			}
			return new CalculateOprand<ExpressionElementType>(null, Rule.SqareRoot(oprands[0].Val));
		}
        /// <summary>
        /// POW takes two operands, and Rule.Power receives the earlier-written one first.
        /// </summary>
        private static CalculateOprand<ExpressionElement> CalculatePower(CalculateOprand<ExpressionElement>[] oprands, Int32 oprandCount)
        {
            if (oprandCount != 2)
            {
                throw new InvalidOperationException("Invalid oprand count.");
            }
            return new CalculateOprand<ExpressionElement>(null, Rule.Power(oprands[0].Val,oprands[1].Val));
        }

        /// <summary>
        /// Type check for POW; passes the operand types in the same order as CalculatePower.
        /// </summary>
        private static CalculateOprand<ExpressionElementType> CheckPower(CalculateOprand<ExpressionElementType>[] oprands, Int32 oprandCount)
        {
            if (oprandCount != 2)
            {
                throw new InvalidOperationException("Invalid oprand count.");
            }
            return new CalculateOprand<ExpressionElementType>(null, Rule.Power(oprands[0].Val, oprands[1].Val));
        }
    }
}
