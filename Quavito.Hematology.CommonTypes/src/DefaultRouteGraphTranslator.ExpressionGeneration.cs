/*
 * Builds token lists of ExpressionElement values (marks, variables, numbers, text, ages, sample
 * IDs) that encode rule conditions for a route graph, and converts certain models into rules and
 * statements and back. Small generators each emit one clause, usually wrapped in brackets. The
 * Add* helpers append a clause to a caller's list only when their inputs are set, so callers can
 * then join the list with ConcatAndGenerateSubExpressions. GenerateRuleExpression combines
 * parameter, flag and delta-check parts behind a constant (true) clause. The statement builders
 * register a rule with AddRule and a statement with AddSimpleStatement, then write the statement
 * ID and node name back into the model; SampleAbnormalCheckStatementToModel reverses this by
 * interpreting the rule expression with a grammar.
 */
namespace Quavito.Hematology.CommonTypes
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Class DefaultRouteGraphTranslator.
	/// </summary>
	public static partial class DefaultRouteGraphTranslator
	{
		#region Private methods

		/// <summary>
		/// Builds one parameter delta-check condition from a model's ChangeType and its AbsValue
		/// and/or PerValue bounds. Each bound is compared against its own variable ID from
		/// GetsParamDeltaCheckVariableID, carrying the model's TimeRange. When both bounds are set,
		/// the result is two bracketed clauses joined with "||"; otherwise one clause is built on
		/// the bound that is set. The list is returned through the out parameter as a mutable List,
		/// because GenerateRuleDeltaCheckSubExpression inserts tokens into it in place.
		/// </summary>
		private static void GenerateParamDeltaCheckExpression(ParamDeltaCheckModel model, out List<ExpressionElement> expression)
		{
			// hasAbs selects both the variable ID and the bound used by the single-bound branch.
			// When AbsValue is null, the per variable and PerValue are used, even if PerValue is
			// also null.
			bool hasAbs = model.AbsValue.HasValue;
			string byAbsValueVariable = ExpressionVariableWords.GetsParamDeltaCheckVariableID(model.Name, hasAbs);

			// Both bounds present: each gets its own variable ID and its own clause, and the two
			// clauses are ORed.
			if (model.AbsValue.HasValue && model.PerValue.HasValue)
			{
				// The true/false flag picks the absolute or the relative variable for the same
				// parameter name; byAbsValueVariable above is built the same way from hasAbs.
				string absVariable = ExpressionVariableWords.GetsParamDeltaCheckVariableID(model.Name, true);
				string perVariable = ExpressionVariableWords.GetsParamDeltaCheckVariableID(model.Name, false);
				switch (model.ChangeType)
				{
					// Example: AbsValue 5 and PerValue 10 give (abs <= 5) || (per <= 10).
					case ChangeType.Increase:
						expression = new ExpressionElement[]
						{
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(absVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, "<="),
								new ExpressionElement(ExpressionElementType.Number, model.AbsValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "||"),
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(perVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, "<="),
								new ExpressionElement(ExpressionElementType.Number, model.PerValue),
							new ExpressionElement(ExpressionElementType.Mark, ")")
						}.ToList();
						break;

					// A negative bound is written as "(" "-" number ")" so the Number token keeps
					// the stored positive value. AbsValue 5 and PerValue 10 give (abs >= (-5)) ||
					// (per >= (-10)).
					case ChangeType.Decrease:
						expression = new ExpressionElement[]
						{
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(absVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, ">="),
								new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Mark, "-"),
								new ExpressionElement(ExpressionElementType.Number, model.AbsValue),
								new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "||"),
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(perVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, ">="),
								new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Mark, "-"),
								new ExpressionElement(ExpressionElementType.Number, model.PerValue),
								new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, ")")
						}.ToList();
						break;

					// Any ChangeType other than Increase or Decrease limits each variable to the
					// band from -value to +value. AbsValue 5 and PerValue 10 give ((abs >= (-5))
					// && (abs <= 5)) || ((per >= (-10)) && (per <= 10)).
					default:
						expression = new ExpressionElement[]
						{
							//ABS
							new ExpressionElement(ExpressionElementType.Mark, "("),
							//则对<ABS>大于等于（0-｜<ABS>的值｜）同时<ABS>小于等于｜<ABS>的值｜。
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(absVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, ">="),
								new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Mark, "-"),
								new ExpressionElement(ExpressionElementType.Number, model.AbsValue),
								new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "&&"),
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(absVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, "<="),
								new ExpressionElement(ExpressionElementType.Number, model.AbsValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							//)或
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "||"),
							//(则<PER>大于等于（0-｜<PER>的值｜）同时<PER>小于等于｜<PER>的值｜。
							new ExpressionElement(ExpressionElementType.Mark, "("),
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(perVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, ">="),
								new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Mark, "-"),
								new ExpressionElement(ExpressionElementType.Number, model.PerValue),
								new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "&&"),
							new ExpressionElement(ExpressionElementType.Mark, "("),
								new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(perVariable, model.TimeRange)),
								new ExpressionElement(ExpressionElementType.Mark, "<="),
								new ExpressionElement(ExpressionElementType.Number, model.PerValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							//)
							new ExpressionElement(ExpressionElementType.Mark, ")")
						}.ToList();
						break;
				}

				return;
			}
			else
			{
				// Single-bound forms. The Increase and Decrease clauses carry no outer bracket;
				// callers that combine them add their own.
				switch (model.ChangeType)
				{
					case ChangeType.Increase:
						expression = new ExpressionElement[]
						{
							//则本次结果绝对（相对）上次结果增高大于等于<ABS>
							new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(byAbsValueVariable, model.TimeRange)),
							new ExpressionElement(ExpressionElementType.Mark, "<="),
							new ExpressionElement(ExpressionElementType.Number, hasAbs ? model.AbsValue : model.PerValue),
						}.ToList();
						break;

					// Example: only PerValue 8 is set, so the tokens read per >= (-8), using the
					// relative variable.
					case ChangeType.Decrease:
						expression = new ExpressionElement[]
						{
							//则本次结果绝对（相对）上次结果降低大于等于<ABS>
							new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(byAbsValueVariable, model.TimeRange)),
							new ExpressionElement(ExpressionElementType.Mark, ">="),
							new ExpressionElement(ExpressionElementType.Mark, "("),
							new ExpressionElement(ExpressionElementType.Mark, "-"),
							new ExpressionElement(ExpressionElementType.Number, hasAbs ? model.AbsValue : model.PerValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
						}.ToList();
						break;

					// Band form with one bound. A value of 3 gives (v >= (-3)) && (v <= 3). The
					// two halves are bracketed separately, with no bracket around the pair.
					default:
						expression = new ExpressionElement[]
						{
							//则对本次结果绝对（相对）上次结果增高大于等于-<ABS>且小于等于<ABS>
							new ExpressionElement(ExpressionElementType.Mark, "("),
							new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(byAbsValueVariable, model.TimeRange)),
							new ExpressionElement(ExpressionElementType.Mark, ">="),
							new ExpressionElement(ExpressionElementType.Mark, "("),
							new ExpressionElement(ExpressionElementType.Mark, "-"),
							new ExpressionElement(ExpressionElementType.Number, hasAbs ? model.AbsValue : model.PerValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
							new ExpressionElement(ExpressionElementType.Mark, "&&"),
							new ExpressionElement(ExpressionElementType.Mark, "("),
							new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(byAbsValueVariable, model.TimeRange)),
							new ExpressionElement(ExpressionElementType.Mark, "<="),
							new ExpressionElement(ExpressionElementType.Number, hasAbs ? model.AbsValue : model.PerValue),
							new ExpressionElement(ExpressionElementType.Mark, ")"),
						}.ToList();
						break;
				}
			}
		}

		/// <summary>
		/// Produces "!" followed by the alert's delta variable with the model's TimeRange, with no
		/// brackets. The result is a fixed-size array, so Add or Insert on the returned IList
		/// throws NotSupportedException.
		/// </summary>
		private static void GenerateAlertDeltaCheckExpresion(AlertDeltaCheckModel model, out IList<ExpressionElement> expression)
		{
			var alertVariable = ExpressionVariableWords.GetsAlertDeltaVariableID(model.Alert);

			expression = new ExpressionElement[]
			{
				new ExpressionElement(ExpressionElementType.Mark, "!"),
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(alertVariable, model.TimeRange)),
			};
		}

		/// <summary>
		/// Joins sub-expressions with the connector, which appears only between items, and
		/// optionally wraps the whole result in one bracket pair. An empty input returns an empty
		/// list with no brackets, even when addBracket is true. For example, [a], [b], [c] with
		/// "&amp;&amp;" and addBracket true give ( a &amp;&amp; b &amp;&amp; c ). Items are copied
		/// into a new list, so the inputs are left unchanged.
		/// </summary>
		private static List<ExpressionElement> ConcatAndGenerateSubExpressions(IList<IList<ExpressionElement>> subexpressions, string connector, bool addBracket)
		{
			if (subexpressions.Count <= 0)
			{
				return new List<ExpressionElement>();
			}

			var expression = new List<ExpressionElement>();

			if (addBracket)
			{
				expression.Add(new ExpressionElement(ExpressionElementType.Mark, "("));
			}

			for (int i = 0; i < subexpressions.Count; ++i)
			{
				expression.AddRange(subexpressions[i]);
				var isLast = i == subexpressions.Count - 1;
				if (!isLast)
				{
					expression.Add(new ExpressionElement(ExpressionElementType.Mark, connector));
				}
			}

			if (addBracket)
			{
				expression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
			}

			return expression;
		}

		/// <summary>
		/// Emits (variable op "text") with the text kept as a Text token. The variable carries no
		/// TimeRange, unlike the delta-check variables.
		/// </summary>
		private static IList<ExpressionElement> GenerateTextSubExpression(string variableID, string op, string text)
		{
			return new ExpressionElement[]
			{
				new ExpressionElement(ExpressionElementType.Mark, "("),
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(variableID)),
				new ExpressionElement(ExpressionElementType.Mark, op),
				new ExpressionElement(ExpressionElementType.Text, text),
				new ExpressionElement(ExpressionElementType.Mark, ")"),
			};
		}

		/// <summary>
		/// A bound counts only if it has a value and its unit is not AgeType.None. Both bounds give
		/// ((IDS_AGE &gt;= lower) &amp;&amp; (IDS_AGE &lt;= upper)); one bound gives a single
		/// bracketed comparison. Precondition: at least one bound is valid. Otherwise the last
		/// branch reads ageUpper.Value, which throws InvalidOperationException when ageUpper is
		/// null. AddAgeSubExpression checks this before calling.
		/// </summary>
		private static IList<ExpressionElement> GenerateAgeSubExpression(double? ageLower, AgeType lowerUnit, double? ageUpper, AgeType upperUnit)
		{
			var lowerValied = ageLower.HasValue && lowerUnit != AgeType.None;
			var upperValied = ageUpper.HasValue && upperUnit != AgeType.None;

			const string ageVariable = "IDS_AGE";

			if (lowerValied && upperValied)
			{
				return new ExpressionElement[]
				{
					new ExpressionElement(ExpressionElementType.Mark, "("),

					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(ageVariable)),
					new ExpressionElement(ExpressionElementType.Mark, ">="),
					new ExpressionElement(ExpressionElementType.PatientAge, new PatientAgeExpressionElementValue(ageLower.Value, lowerUnit)),
					new ExpressionElement(ExpressionElementType.Mark, ")"),

					new ExpressionElement(ExpressionElementType.Mark, "&&"),

					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(ageVariable)),
					new ExpressionElement(ExpressionElementType.Mark, "<="),
					new ExpressionElement(ExpressionElementType.PatientAge, new PatientAgeExpressionElementValue(ageUpper.Value, upperUnit)),
					new ExpressionElement(ExpressionElementType.Mark, ")"),

					new ExpressionElement(ExpressionElementType.Mark, ")"),
				};
			}
			else
			{
				// An upper bound whose unit is None falls into the lower-only branch, because the
				// unit check happens in upperValied.
				if (lowerValied)
				{
					return new ExpressionElement[]
					{
						new ExpressionElement(ExpressionElementType.Mark, "("),
						new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(ageVariable)),
						new ExpressionElement(ExpressionElementType.Mark, ">="),
						new ExpressionElement(ExpressionElementType.PatientAge, new PatientAgeExpressionElementValue(ageLower.Value, lowerUnit)),
						new ExpressionElement(ExpressionElementType.Mark, ")"),
					};
				}
				else
				{
					return new ExpressionElement[]
					{
						new ExpressionElement(ExpressionElementType.Mark, "("),
						new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue(ageVariable)),
						new ExpressionElement(ExpressionElementType.Mark, "<="),
						new ExpressionElement(ExpressionElementType.PatientAge, new PatientAgeExpressionElementValue(ageUpper.Value, upperUnit)),
						new ExpressionElement(ExpressionElementType.Mark, ")"),
					};
				}
			}
		}

		/// <summary>
		/// Null or empty text adds no clause, so an unset text filter does not constrain the rule.
		/// </summary>
		private static void AddTextSubExpression(IList<IList<ExpressionElement>> expressions, string variableID, string op, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				expressions.Add(GenerateTextSubExpression(variableID, op, text));
			}
		}

		/// <summary>
		/// Always opens with (IDS_RACKID_COMPUTABLE, then appends "&amp;&amp; (IDS_RACKID op n)"
		/// for each bound that is present. Bounds are cast to double for the Number token. For
		/// example, lower 3 and upper 7 give (IDS_RACKID_COMPUTABLE &amp;&amp; (IDS_RACKID &gt;= 3)
		/// &amp;&amp; (IDS_RACKID &lt;= 7)).
		/// </summary>
		private static IList<ExpressionElement> GenerateRackIdExpression(int? lower, int? upper)
		{
			var lowerValied = lower.HasValue;
			var upperValied = upper.HasValue;

			var list = new List<ExpressionElement[]>();

			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Mark, "(") });
			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_RACKID_COMPUTABLE")) });

			if (lowerValied)
			{
				list.Add(new ExpressionElement[]
				{
					new ExpressionElement(ExpressionElementType.Mark, "&&"),
					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_RACKID")),
					new ExpressionElement(ExpressionElementType.Mark, ">="),
					new ExpressionElement(ExpressionElementType.Number, (double)lower.Value),
					new ExpressionElement(ExpressionElementType.Mark, ")")
				});
			}

			if (upperValied)
			{
				list.Add(new ExpressionElement[]
				{
					new ExpressionElement(ExpressionElementType.Mark, "&&"),
					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_RACKID")),
					new ExpressionElement(ExpressionElementType.Mark, "<="),
					new ExpressionElement(ExpressionElementType.Number, (double)upper.Value),
					new ExpressionElement(ExpressionElementType.Mark, ")")
				});
			}

			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Mark, ")") });

			// Flattens the chunks in insertion order into one array. The result is fixed size,
			// like the other array-returning generators.
			return list.SelectMany(e => e).ToArray();
		}

		/// <summary>
		/// Requires the computable flag and a matching head, then compares IDS_SAMPLEID against
		/// each non-empty bound as SampleId tokens. Precondition: at least one bound is non-empty,
		/// which AddSampleIdSubExpression checks; otherwise the head would be read from an empty
		/// upper value.
		/// </summary>
		private static IList<ExpressionElement> GenerateSampleIdExpression(string lower, string upper)
		{
			var lowerValied = !string.IsNullOrEmpty(lower);
			var upperValied = !string.IsNullOrEmpty(upper);

			// The head comes from the lower bound when it is set, and from the upper bound only
			// when the lower is empty. With both bounds set, the upper bound's head is not
			// compared.
			var sampleHead = lowerValied ? new SampleId(lower).Head : new SampleId(upper).Head;

			var list = new List<ExpressionElement[]>();

			//(
			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Mark, "(") });
			//IDS_SAMPLEID_COMPUTABLE
			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_SAMPLEID_COMPUTABLE")) });
			//&& (IDS_SAMPLEID_HEAD == "<head>")
			list.Add(new ExpressionElement[]
			{
				new ExpressionElement(ExpressionElementType.Mark, "&&"),
				new ExpressionElement(ExpressionElementType.Mark, "("),
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_SAMPLEID_HEAD")),
				new ExpressionElement(ExpressionElementType.Mark, "=="),
				new ExpressionElement(ExpressionElementType.Text, sampleHead),
				new ExpressionElement(ExpressionElementType.Mark, ")")
			});

			if (lowerValied)
			{
				//&& (IDS_SAMPLEID >= lower)
				list.Add(new ExpressionElement[]
				{
					new ExpressionElement(ExpressionElementType.Mark, "&&"),
					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_SAMPLEID")),
					new ExpressionElement(ExpressionElementType.Mark, ">="),
					new ExpressionElement(ExpressionElementType.SampleId, lower),
					new ExpressionElement(ExpressionElementType.Mark, ")")
				});
			}

			if (upperValied)
			{
				//&& (IDS_SAMPLEID <= upper)
				list.Add(new ExpressionElement[]
				{
					new ExpressionElement(ExpressionElementType.Mark, "&&"),
					new ExpressionElement(ExpressionElementType.Mark, "("),
					new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_SAMPLEID")),
					new ExpressionElement(ExpressionElementType.Mark, "<="),
					new ExpressionElement(ExpressionElementType.SampleId, upper),
					new ExpressionElement(ExpressionElementType.Mark, ")")
				});
			}

			//)
			list.Add(new ExpressionElement[] { new ExpressionElement(ExpressionElementType.Mark, ")") });

			return list.SelectMany(e => e).ToArray();
		}

		/// <summary>
		/// Uses the same validity rule as GenerateAgeSubExpression (value present and unit not
		/// None), so the generator is called only when it has at least one bound to emit.
		/// </summary>
		private static void AddAgeSubExpression(IList<IList<ExpressionElement>> expressions, double? ageLower, AgeType lowerUnit, double? ageUpper, AgeType upperUnit)
		{
			var lowerValied = ageLower.HasValue && ageLower.HasValue && lowerUnit != AgeType.None;
			var upperValied = ageUpper.HasValue && ageUpper.HasValue && upperUnit != AgeType.None;

			if (lowerValied || upperValied)
			{
				expressions.Add(GenerateAgeSubExpression(ageLower, lowerUnit, ageUpper, upperUnit));
			}
		}

		/// <summary>
		/// Adds a clause only if at least one bound is non-empty, which is the precondition
		/// GenerateSampleIdExpression relies on for its head.
		/// </summary>
		private static void AddSampleIdSubExpression(IList<IList<ExpressionElement>> expressions, string sampleIdLower, string sampleIdUpper)
		{
			var lowerValied = !string.IsNullOrEmpty(sampleIdLower);
			var upperValied = !string.IsNullOrEmpty(sampleIdUpper);
			if (lowerValied || upperValied)
			{
				expressions.Add(GenerateSampleIdExpression(sampleIdLower, sampleIdUpper));
			}
		}

		/// <summary>
		/// Without any bound no clause is added, so a bare (IDS_RACKID_COMPUTABLE) clause never
		/// reaches the list through this path.
		/// </summary>
		private static void AddRackIdSubExpression(IList<IList<ExpressionElement>> expressions, int? rackIdLower, int? rackIdUpper)
		{
			var lowerValied = rackIdLower.HasValue;
			var upperValied = rackIdUpper.HasValue;
			if (lowerValied || upperValied)
			{
				expressions.Add(GenerateRackIdExpression(rackIdLower, rackIdUpper));
			}
		}

		/// <summary>
		/// VisitType.First adds (IDS_IS_FIRST_VISIT) and VisitType.Return adds
		/// (!IDS_IS_FIRST_VISIT). Any other value adds nothing, so the visit type is not
		/// constrained.
		/// </summary>
		private static void AddFirstVisitSubExpression(IList<IList<ExpressionElement>> expressions, VisitType type)
		{
			switch (type)
			{
				case VisitType.First:
					expressions.Add(new ExpressionElement[]
					{
						new ExpressionElement(ExpressionElementType.Mark, "("),
						new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
						new ExpressionElement(ExpressionElementType.Mark, ")"),
					});
					break;

				case VisitType.Return:
					expressions.Add(new ExpressionElement[]
					{
						new ExpressionElement(ExpressionElementType.Mark, "("),
						new ExpressionElement(ExpressionElementType.Mark, "!"),
						new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_IS_FIRST_VISIT")),
						new ExpressionElement(ExpressionElementType.Mark, ")"),
					});
					break;
			}
		}

		/// <summary>
		/// When firstTimeHit is false, no clause is added, so the first-time condition is not
		/// applied at all rather than being negated.
		/// </summary>
		private static void AddFirstTimeHitSubExpression(IList<IList<ExpressionElement>> expressions, bool firstTimeHit)
		{
			if (!firstTimeHit)
			{
				return;
			}

			expressions.Add(new ExpressionElement[]
			{
				new ExpressionElement(ExpressionElementType.Mark, "("),
				new ExpressionElement(ExpressionElementType.Variable, new VariableExpressionElementValue("IDS_FIRSTTIME_NO_HISTORY_PASS")),
				new ExpressionElement(ExpressionElementType.Mark, ")"),
			});
		}

		/// <summary>
		/// Parses text with ToExpression and wraps any non-empty result in brackets. An empty parse
		/// is returned as is, so callers can test Count to see whether the part exists.
		/// </summary>
		private static void GenerateSubExpression(string text, out IList<ExpressionElement> expression)
		{
			var innerExpression = ToExpression(text);
			if (innerExpression.Count <= 0)
			{
				expression = innerExpression;
				return;
			}

			expression = new List<ExpressionElement>();
			expression.Add(new ExpressionElement(ExpressionElementType.Mark, "("));
			((List<ExpressionElement>)expression).AddRange(innerExpression);
			expression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
		}

		/// <summary>
		/// Each delta-check model becomes (!( condition )), and the items are ANDed, so the whole
		/// part holds only when none of the conditions hold. Two models A and B give ((!(A))
		/// &amp;&amp; (!(B))). An empty input yields an empty list with no brackets.
		/// </summary>
		private static void GenerateRuleDeltaCheckSubExpression(IList<ParamDeltaCheckModel> deltaCheck, out IList<ExpressionElement> expression)
		{
			var result = new List<ExpressionElement>();
			foreach (var item in deltaCheck)
			{
				List<ExpressionElement> itemExpression = null;
				GenerateParamDeltaCheckExpression(item, out itemExpression);
				
				// Inserting at 0, 1 and 2 in this order builds the prefix "(" "!" "("; the two
				// closing marks below balance it.
				itemExpression.Insert(0, new ExpressionElement(ExpressionElementType.Mark, "("));
				itemExpression.Insert(1, new ExpressionElement(ExpressionElementType.Mark, "!"));
				itemExpression.Insert(2, new ExpressionElement(ExpressionElementType.Mark, "("));

				itemExpression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
				itemExpression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));

				// The connector goes in only before the second and later items, so no leading "&&"
				// appears.
				if (result.Count > 0)
				{
					result.Add(new ExpressionElement(ExpressionElementType.Mark, "&&"));
				}
				result.AddRange(itemExpression);
			}

			expression = new List<ExpressionElement>(result);
			if (expression.Count <= 0)
			{
				return;
			}

			expression.Insert(0, new ExpressionElement(ExpressionElementType.Mark, "("));
			expression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
		}

		/// <summary>
		/// Each of the three parts is optional. logicalRelation1 goes in only when a parameter part
		/// precedes a flag part. logicalRelation2 joins the delta part to whatever comes before it,
		/// parameter or flag. For example, param "a" with no flag, delta D and logicalRelation2
		/// "||" give (true) &amp;&amp; ((a) || ((!(D)))). With all parts empty the result is just
		/// (true).
		/// </summary>
		private static void GenerateRuleExpression(string innerParameterExpression, string innerFlagExpression, IList<ParamDeltaCheckModel> deltaCheckExpression, string logicalRelation1, string logicalRelation2, out List<ExpressionElement> expression)
		{
			IList<ExpressionElement> innerParamExpression = null;
			IList<ExpressionElement> innerAlertExpression = null;
			IList<ExpressionElement> innerDeltaCheckExpression = null;

			GenerateSubExpression(innerParameterExpression, out innerParamExpression);
			GenerateSubExpression(innerFlagExpression, out innerAlertExpression);
			GenerateRuleDeltaCheckSubExpression(deltaCheckExpression, out innerDeltaCheckExpression);

			var validParam = innerParamExpression.Count > 0;
			var validFlag = innerAlertExpression.Count > 0;
			var validDeltaCheck = innerDeltaCheckExpression.Count > 0;

			var innerExpression = new List<ExpressionElement>();

			if (validParam)
			{
				innerExpression.AddRange(innerParamExpression);
			}

			if (validFlag)
			{
				if (innerExpression.Count > 0)
				{
					// TokenToExprssionElement turns the relation string into one element, placed
					// between the parts.
					innerExpression.Add(TokenToExprssionElement(logicalRelation1));
				}
				innerExpression.AddRange(innerAlertExpression);
			}

			if (validDeltaCheck)
			{
				if (innerExpression.Count > 0)
				{
					innerExpression.Add(TokenToExprssionElement(logicalRelation2));
				}
				innerExpression.AddRange(innerDeltaCheckExpression);
			}

			expression = new List<ExpressionElement>();
			//至少选择一个成为actIf。
			expression.Add(new ExpressionElement(ExpressionElementType.Mark, "("));
			// The leading (true) keeps the expression non-empty and valid when no part is defined,
			// so such a rule always passes instead of failing to evaluate.
			expression.Add(new ExpressionElement(ExpressionElementType.Bool, true));
			expression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));

			//如果定义了该项而内容都为空，则规则一直为说明错误，因此这里过滤这些情况。
			if (innerExpression.Count > 0)
			{
				//&&
				expression.Add(new ExpressionElement(ExpressionElementType.Mark, "&&"));

				//(
				expression.Add(new ExpressionElement(ExpressionElementType.Mark, "("));
				//inner
				expression.AddRange(innerExpression);
				//)
				expression.Add(new ExpressionElement(ExpressionElementType.Mark, ")"));
			}
		}

		/// <summary>
		/// Sets the parameter's check-result context variable to true. It uses the same variable ID
		/// helper as AddSimpleCriticalCheckStatement, whose post-action sets that variable to
		/// false.
		/// </summary>
		private static RuleRouteAction GenerateIgnoreParamAction(string paramName)
		{
			var variable = ExpressionVariableWords.GetsParamCheckResultVariableID(paramName);
			return new RuleRouteAction("SetContextValue", new SetContextActionArgument(variable, true));
		}

		/// <summary>
		/// Like GenerateIgnoreParamAction, but the variable comes from the alert's check-result ID.
		/// </summary>
		private static RuleRouteAction GenerateIgnoreAlertAction(AbnormalAlert alert)
		{
			var variable = ExpressionVariableWords.GetsAlertCheckResultVariableID(alert);
			return new RuleRouteAction("SetContextValue", new SetContextActionArgument(variable, true));
		}

		/// <summary>
		/// Parameter actions come first, then alert actions. ToList runs the lazy Select
		/// projections once, so the actions are built a single time.
		/// </summary>
		private static void GenerateIgnoreActions(RuleCtrModel model, out IList<RuleRouteAction> actions)
		{
			var ignoreParamActions = model.IgnoreParamRange.Select(n => GenerateIgnoreParamAction(n));
			var ignoreFlagActions = model.IgnoreFlag.Select(a => GenerateIgnoreAlertAction(a));
			actions = ignoreParamActions.Concat(ignoreFlagActions).ToList();
		}

		/// <summary>
		/// Builds the alert check expression, registers it as a rule under "SampleAbnormalCheck",
		/// and adds a statement with no pre-actions and one AddMessage post-action carrying the
		/// comments. The model is updated with the new statement ID and node name, and the ID is
		/// returned. SampleAbnormalCheckStatementToModel reads these statements back.
		/// </summary>
		private static string AddSimpleSampleAbnormalCheckStatement(ExceptionModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			IList<ExpressionElement> ruleExpression = null;
			GenerateAlertCheckExpression(model.Alert, out ruleExpression);
			string ruleID = AddRule(ruleCollection, "SampleAbnormalCheck", ruleExpression);

			// The enabled flag is stored only as the precondition Rule.True or Rule.False; the
			// reader recovers it by comparing with Rule.True.
			var preCondition = model.IsEnabled ? Rule.True : Rule.False;
			var stringID = AddSimpleStatement(
				statementCollection,
				"SampleAbnormalCheck",
				preCondition,
				ruleID,
				new RuleRouteAction[] { },
				new RuleRouteAction[]
				{
					new RuleRouteAction("AddMessage", model.Comments),
				});

			model.RuleModelID = stringID;
			model.RelatedNodeID = "SampleAbnormalCheck";
			return stringID;
		}

		/// <summary>
		/// Follows the child names in path from tree and returns the NodeValue at the end. A
		/// missing step stops the walk and yields null. An empty path returns the starting node's
		/// own value.
		/// </summary>
		private static ExpressionElement ReadElement(ExpressionParsingTreeNode tree, params string[] path)
		{
			foreach (var item in path)
			{
				tree = tree.GetsTree(item);
				if (tree == null)
				{
					break;
				}
			}

			if (tree != null)
			{
				return tree.NodeValue;
			}

			return null;
		}

		/// <summary>
		/// Interprets the related rule's expression with sampleAbnormalCheckGrammar, starting from
		/// the first grammar entry's Type, and rebuilds an ExceptionModel. Returns null when the
		/// parse has no AlertCheck node. Used and fail rates default to 0 when no statistics exist
		/// for the rule ID.
		/// </summary>
		private static ExceptionModel SampleAbnormalCheckStatementToModel(RuleRouteGraph graph, RuleRouteStatement statement, CfgGroupStatist cfgroupstat, string cfggroupid)
		{
			var relatedRule = GetsRelatedRule(graph, statement);
			var statementGrammarTree = ExpressionInterpreter.Interpret(sampleAbnormalCheckGrammar[0].Type, sampleAbnormalCheckGrammar, relatedRule.Expression);
			var checkStatementGrammarTree = statementGrammarTree.GetsTree("AlertCheck");

			if (checkStatementGrammarTree == null)
			{
				return null;
			}

			// Only a precondition equal, element by element, to Rule.True counts as enabled; any
			// other precondition reads as disabled.
			var precondition = statement.Precondition.SequenceEqual(Rule.True);
			// The alert is read from the "Oprand" child of the AlertCheck node; the name must
			// match the grammar's node name exactly.
			var alert = ReadAlert(ReadElement(checkStatementGrammarTree, "Oprand"));

			var comments = ReadComment(statement, false);

			var stat = ReadRuleStat(cfgroupstat, relatedRule.ID);
			var used_rate = stat == null ? (double)0 : stat.UsedRate;
			var fail_rate = stat == null ? (double)0 : stat.FailRate;

			return new ExceptionModel(precondition, alert, comments, used_rate, fail_rate, statement.ID, "SampleAbnormalCheck", cfggroupid);
		}

		/// <summary>
		/// GenerateParamCheckExpression returns two expressions: the first becomes the statement's
		/// precondition and the second the critical-check rule. The post-actions add the comment
		/// message and set the parameter's check-result variable to false. The model then gets the
		/// statement ID and the "CriticalCheck" node name.
		/// </summary>
		private static string AddSimpleCriticalCheckStatement(DangerModel model, RuleRouteStatementCollection statementCollection, RuleCollection ruleCollection)
		{
			var variableName = ExpressionVariableWords.GetsParamCheckResultVariableID(model.Name);

			IList<ExpressionElement> setContextValueRuleExpression = null;
			IList<ExpressionElement> ruleExpression = null;
			GenerateParamCheckExpression(model.Name, model.LowerLimit, model.UpperLimit, out setContextValueRuleExpression, out ruleExpression);

			string ruleID = AddRule(ruleCollection, "CriticalCheck", ruleExpression);

			var preaction = new RuleRouteAction[] { };
			var postaction = new RuleRouteAction[]
			{
				new RuleRouteAction("AddMessage", model.Comments),
				new RuleRouteAction("SetContextValue", new SetContextActionArgument(variableName, false)),
			};

			var stringID = AddSimpleStatement(
				statementCollection,
				"CriticalCheck",
				setContextValueRuleExpression,
				ruleID,
				preaction,
				postaction);

			model.RuleModelID = stringID;
			model.RelatedNodeID = "CriticalCheck";
			return stringID;
		}

		#endregion
	}
}
