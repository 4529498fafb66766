/*
 * Keeps a quality-control batch whose points are built from groups of sample results and reduced
 * to a running target value per parameter. ToQCTestResult decides whether a sample qualifies
 * (batch in use, inside the fixed linear range, inside every user condition) and stamps it with a
 * time. When a point completes, PointCompleteNotify folds that point's test values into the next
 * target for each reference limit and then drops the raw tests. Samples per point and the
 * conditions can only be edited under a lock while the batch is in editing mode, and each accepted
 * edit updates the revision.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    internal class XBQCBatch : QCBatchBase, IXBQCBatch
    {
        public XBQCBatch(string srcIdentifier, string srcRevision)
            : base(srcIdentifier, srcRevision)
        {
        }

        #region constant members
        /// <summary>
        /// Fixed lower and upper bounds per parameter, built once for the type; a sample with a
        /// value outside any of them is not accepted as a QC test.
        /// </summary>
        private static ParamRange[] LineRange = CreateLineRange();
        #endregion

        #region override members

        /// <summary>
        /// A point is expected to hold as many tests as SamplesPerPoint, since both read the same
        /// field.
        /// </summary>
        internal override int TestCountInPoint
        {
            get
            {
                return samplesPerPoint;
            }
        }

        /// <summary>
        /// A fixed cap of 500 points for this batch type.
        /// </summary>
        internal override int MaxPointCount
        {
            get
            {
                return 500;
            }
        }
        #endregion
        #region implement interface IXBQCBatch members

        public int SamplesPerPoint
        {
            get
            {
                // Locking on the instance serialises this access with the edit methods, which take
                // the same lock.
                lock (this)
                {
                    return samplesPerPoint;
                }
            }
            set
            {
                lock (this)
                {
                    samplesPerPoint = value;
                }
            }
        }

        public IList<ParamRange> Conditions
        {
            get
            {
                lock (this)
                {
                    // Returns clones so callers can change the returned ranges without touching
                    // the stored list; the setter clones on the way in for the same reason, and a
                    // null value makes LINQ Select throw ArgumentNullException.
                    return conditions.Select(c => (ParamRange)c.Clone()).ToList<ParamRange>();
                }
            }
            set
            {
                lock (this)
                {
                    conditions = value.Select(c => (ParamRange)c.Clone()).ToList<ParamRange>();
                }
            }
        }

        /// <summary>
        /// Gets the conditions in current unit.
        /// </summary>
        /// <value>The conditions in current unit.</value>
        public IList<ParamRange> ConditionsInCurrentUnit
        {
            get
            {
                // Conditions already hands back clones, so the in-place unit conversion below
                // changes only the returned copies, never the stored ranges.
                IList<ParamRange> conditions = Conditions;
                Dictionary<string, string> currentUnits = UnitContext.Instance.CurrentParamUnit;

                foreach (ParamRange condition in conditions)
                {
                    UnitConvertor.ConvertUnit(condition, UnitContext.GetParamUnit(currentUnits, condition.ParamName));
                }
                return conditions;
            }
        }

        public bool EditSamplesPerPoint(int num)
        {
            bool isCurrentlyEditing = false;
            bool result = false;
            bool boolIsSucceed = false;

            try
            {
                lock (this)
                {
                    // Changes are only accepted while the batch is flagged as being edited;
                    // otherwise nothing changes and false is returned. num is stored as given,
                    // with no range check.
                    isCurrentlyEditing = this.isEditing;
                    if (!isCurrentlyEditing)
                    {
                        return false;
                    }
                    this.samplesPerPoint = num;
                    base.UpdateRevision();
                    boolIsSucceed = true;
                    result = true;
                }
            }
            finally
            {
                // The finally block also runs on the early return, so a refusal because editing is
                // off is logged as a failure.
                if (boolIsSucceed == false)
                {
                    GenericLogger<TraceLogger>.RecordInfo("XBQCBatch.EditSampleNum:fail, this is {0}, num is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, num, isCurrentlyEditing, boolIsSucceed);
                }
            }

            return result;
        }

        public bool EditCondition(IList<ParamRange> conditions)
        {
            if (conditions == null)
            {
                throw new ArgumentNullException("conditions");
            }
            bool isCurrentlyEditing = false;
            bool result = false;
            bool boolIsSucceed = false;

            try
            {
                lock (this)
                {
                    isCurrentlyEditing = this.isEditing;
                    if (!isCurrentlyEditing)
                    {
                        return false;
                    }

                    // Conditions returns clones, so this snapshot keeps the previous ranges after
                    // the replacement on the next line.
                    IList<ParamRange> oldConditions = this.Conditions;     // backup old conditions for unit convert later.
                    this.conditions = conditions.Select(c => (ParamRange)c.Clone()).ToList<ParamRange>();
                    base.UpdateRevision();

                    // A second clone of the input is converted for comparison only; the stored
                    // list keeps the units the caller supplied.
                    IList<ParamRange> newConditions = conditions.Select(c => (ParamRange)c.Clone()).ToList<ParamRange>();
                    Dictionary<string, string> currentUnits = UnitContext.Instance.CurrentParamUnit;

                    foreach (ParamRange oldCondition in oldConditions)
                    {
                        UnitConvertor.ConvertUnit(oldCondition, UnitContext.GetParamUnit(currentUnits, oldCondition.ParamName));
                    }
                    foreach (ParamRange newCondition in newConditions)
                    {
                        UnitConvertor.ConvertUnit(newCondition, UnitContext.GetParamUnit(currentUnits, newCondition.ParamName));
                    }
                    // Conditions count as modified when the counts differ or some new range has no
                    // old range with the same name, low and high value after conversion;
                    // reordering alone is not a change. Example: old {Wbc 4–10} and new {Wbc 4–11}
                    // give isModify true.
                    bool isModify = oldConditions.Count != newConditions.Count ||
                                    !newConditions.All(c =>
                                        oldConditions.FirstOrDefault(s =>
                                            s.ParamName == c.ParamName &&
                                            s.LowValue == c.LowValue &&
                                            s.HighValue == c.HighValue) != null);
                    // Incomplete points may hold tests accepted under the old ranges, so they are
                    // removed when the ranges really change; resubmitting equal ranges keeps them.
                    if (isModify)
                    {
                        this.DeleteInCompletePoint();
                    }

                    boolIsSucceed = true;
                    result = true;
                }
            }
            finally
            {
                if (boolIsSucceed == false)
                {
                    GenericLogger<TraceLogger>.RecordInfo("XBQCBatch.EditCondition:fail, this is {0}, conditions is {1}, isCurrentlyEditing is {2}, isSuccess is {3}.", this, conditions, isCurrentlyEditing, boolIsSucceed);
                }
            }

            return result;
        }

        public QCTestResult ToQCTestResult(Parameters parameters, string operater)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // A null operator is replaced by an empty string so the result carries a non-null
            // operator name.
            if (operater == null)
            {
                operater = string.Empty;
            }

            QCBatchState state = QCBatchState.NotUse;
            bool meetLineRange = false;
            bool meetCondition = false;
            QCTestResult qcResult = null;
            bool boolIsSucceed = false;

            try
            {
                state = this.State;
                // A batch not in use accepts no sample, and null is returned instead of a result.
                if (state == QCBatchState.NotUse)
                {
                    return null;
                }

                // The linear range is checked leniently: a parameter that is missing, flagged
                // OverLimit or not numeric is skipped rather than rejecting the sample.
                meetLineRange = IsInRange(parameters, LineRange, false);
                if (!meetLineRange)
                {
                    return null;
                }

                // User conditions are checked strictly: every conditioned parameter must be
                // present, not over limit and numeric. An empty condition list accepts any sample
                // that passed the linear range.
                meetCondition = IsInRange(parameters, conditions, true);
                if (!meetCondition)
                {
                    return null;
                }

                DateTime testTime = DateTimeHelper.Now;

                if (this.channels.Count > 0)
                {
                    QCChannel qcChannel = this.channels[0];
                    List<QCPoint> points = qcChannel.PointsInternal;

                    // Keeps test times increasing: if the channel's last point is not older than
                    // now, the test is stamped 30 seconds after it. Example: last point at
                    // 10:00:00 and clock at 09:59:50 give 10:00:30.
                    if ((points.Count > 0) && (points[points.Count - 1].Time >= testTime))
                    {
                        testTime = points[points.Count - 1].Time.AddSeconds(30);
                    }
                }

                qcResult = new QCTestResult(testTime, operater, parameters);
                boolIsSucceed = true;
                return qcResult;
            }
            finally
            {
                // Every null return above leaves boolIsSucceed false, so each rejection is logged
                // with the flags showing which check stopped it.
                if (boolIsSucceed == false)
                {
                    GenericLogger<TraceLogger>.RecordInfo("XBQCBatch.ToQCTestResult:fail, this is {0}, parameters is {1}, operater is {2}, state is {3}, meetLineRange is {4}, meetCondition is {5}, qcResult is {6}", this, parameters, operater, state, meetLineRange, meetCondition, qcResult);
                }
            }
        }

        #endregion implement interface
        public override void PointCompleteNotify()
        {
            QCPoint newestPoint = null;
            try
            {
                //XB only have one channel.
                if (this.channels.Count > 0)
                {
                    // Only the first channel is used; the newest point is the last one in its
                    // list.
                    QCChannel qcChannel = this.channels[0];
                    List<QCPoint> points = qcChannel.PointsInternal;
                    newestPoint = points.Count > 0 ? points[points.Count - 1] : null;
                    if (newestPoint == null)
                    {
                        return;
                    }

                    List<QCPointParamFinalResult> finalResults = new List<QCPointParamFinalResult>();
                    // Each parameter's previous target comes from the point before the newest one;
                    // for the first point there is none and the list is empty.
                    List<QCPointParamFinalResult> preFinalResults = points.Count > 1 ? points[points.Count - 2].FinalResultsInCurrentUnit : new List<QCPointParamFinalResult>();

                    foreach (QCParamRefLimit refLimit in qcChannel.RefLimitsInCurrentUnit)
                    {
                        // -1 marks that there is no previous target; it is replaced by the
                        // reference value when the previous result is missing, invalid or itself
                        // negative.
                        double preValue = -1;
                        QCPointParamFinalResult preFinalResult = preFinalResults.FirstOrDefault(p => p.Name == refLimit.ParamName);
                        if ((preFinalResult != null) && preFinalResult.IsResultValid)
                        {
                            preValue = (double)preFinalResult.Result;
                        }

                        if (preValue < 0)
                        {
                            preValue = refLimit.RefValue.Value;
                        }
                        // Collects this parameter from every test in the newest point and derives
                        // the new target from those values and the previous target.
                        List<double> values = GetParamValues(refLimit.ParamName, newestPoint.TestsInternal);
                        double nextAimValue = CalculateXBNextValue(values, preValue);
                        finalResults.Add(new QCPointParamFinalResult
                        {
                            Name = refLimit.ParamName,
                            Result = nextAimValue,
                            Unit = refLimit.Unit
                        });
                    }
                    // After the computed targets are stored the raw tests are cleared, so the
                    // point keeps only its final results.
                    newestPoint.FinalResultsInternal = finalResults;
                    newestPoint.TestsInternal.Clear();
                    base.UpdateRevision();
                }
            }
            finally
            {
                // Logs on every exit, including the early return when the channel has no point.
                GenericLogger<TraceLogger>.RecordInfo("XBQCBatch.PointCompleteNotify:finished, this is {0}, newestPoint is {1}", this, newestPoint);
            }
        }

        #region

        /// <summary>
        /// 创建线性范围
        /// </summary>
        /// <returns></returns>
        private static ParamRange[] CreateLineRange()
        {
            // Each range carries its unit; IsInRange converts a clone of the sample value to that
            // unit before comparing, so the bounds apply whatever unit the sample was reported in.
            ParamRange[] line = new ParamRange[]
            {
                new ParamRange { ParamName = "Wbc", LowValue = 0D, HighValue = 500D, Unit = "10^9/L" },
                new ParamRange { ParamName = "Rbc", LowValue = 0D, HighValue = 8D, Unit = "10^12/L" },
                new ParamRange { ParamName = "Hgb", LowValue = 0D, HighValue = 250D, Unit = "g/L" },
                new ParamRange { ParamName = "Hct", LowValue = 0D, HighValue = 75D, Unit = "%" },
                new ParamRange { ParamName = "Plt", LowValue = 0D, HighValue = 5000D, Unit = "10^9/L" },
                new ParamRange { ParamName = "RetPercent", LowValue = 0D, HighValue = 30D, Unit = "%" },
                new ParamRange { ParamName = "RetCount", LowValue = 0D, HighValue = 0.8D, Unit = "10^12/L" },
                new ParamRange { ParamName = "NrbcPercent", LowValue = 0D, HighValue = 480D, Unit = "/100WBC" },
                new ParamRange { ParamName = "NrbcCount", LowValue = 0D, HighValue = 20D, Unit = "10^9/L" }
            };
            return line;
        }

        /// <summary>
        /// 计算XB的下一个靶值
        /// </summary>
        /// <param name="values"></param>
        /// <param name="preValue">当前靶值</param>
        /// <returns></returns>
        public static double CalculateXBNextValue(List<double> values, double preValue)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            // At least one value is required; an empty list throws ArgumentOutOfRangeException
            // rather than dividing by zero below.
            if (values.Count == 0)
            {
                throw new ArgumentOutOfRangeException("values");
            }

            // The step is the square of the mean signed square-root deviation. Example: previous
            // target 100 and values 104, 96, 109 give roots 2, -2, 3, a sum of 3, mean 1, step 1
            // and a new target of 101.
            double fValue = CalculateXBFValue(values, preValue);
            double averageValue = fValue / values.Count;
            averageValue = Math.Pow(averageValue, 2);
            // Squaring discards the sign of the mean, so Math.Sign(fValue) restores the direction;
            // when the signed roots sum to zero the target stays unchanged.
            double resultValue = preValue + Math.Sign(fValue) * averageValue;
            return resultValue;
        }

        private static double CalculateXBFValue(List<double> values, double preValue)
        {
            double fValue = 0;
            double aimValue;
            double distance;
            foreach (double v in values)
            {
                aimValue = (double)v;
                // Each value contributes the square root of its distance from the previous target,
                // signed by direction, which shrinks the pull of a single far-off value compared
                // with its raw distance.
                distance = Math.Abs(aimValue - preValue);
                distance = Math.Sqrt(distance);
                distance *= Math.Sign(aimValue - preValue);
                fValue += distance;
            }
            return fValue;
        }
        #endregion

        private bool IsInRange(Parameters parameters, IList<ParamRange> ranges, bool forceMatch)
        {
            foreach (ParamRange item in ranges)
            {
                // Looks the parameter up by name; only the first match is checked.
                ParamObject param = parameters.FirstOrDefault(p => p.Name == item.ParamName);
                if (param != null && (param.Flag & ParamFlag.OverLimit) != ParamFlag.OverLimit &&
                    param.Result is double)
                {
                    // The parameter is cloned before conversion so the caller's Parameters keep
                    // their original units.
                    ParamObject paramNew = (ParamObject)param.Clone();
                    UnitConvertor.ConvertParamToSpecificUnit(paramNew, item.Unit);
                    double value = (double)paramNew.Result;

                    // Bounds are inclusive: a value equal to LowValue or HighValue passes.
                    if (value < item.LowValue.Value || value > item.HighValue.Value)
                    {
                        return false;
                    }
                }
                else
                {
                    if (forceMatch)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void DeleteInCompletePoint()
        {
            if (this.channels.Count > 0)
            {
                QCChannel qcChannel = this.channels[0];
                List<QCPoint> points = qcChannel.PointsInternal;
                // RemoveAll returns how many points were removed, so the revision changes only
                // when something was actually removed.
                int removeCount = points.RemoveAll(p => p.State == QCPointState.InComplete);
                if (removeCount > 0)
                {
                    base.UpdateRevision();
                }
            }
        }

        private List<double> GetParamValues(string paramName, List<QCTest> tests)
        {
            List<double> values = new List<double>();
            foreach (QCTest test in tests)
            {
                Parameters parameters = test.ResultsInCurrentUnit;
                ParamObject param = parameters.FirstOrDefault(p => p.Name == paramName);
                // Tests lacking the parameter or holding a non-numeric result are skipped, so the
                // list can be shorter than the number of tests.
                if (param != null && param.Result is double)
                {
                    values.Add((double)param.Result);
                }
            }
            return values;
        }

        /// <summary>
        /// Twenty samples per point until edited.
        /// </summary>
        private int samplesPerPoint = 20;
        /// <summary>
        /// Starts empty, which lets ToQCTestResult accept any sample within the linear range.
        /// </summary>
        private List<ParamRange> conditions = new List<ParamRange>();
    }
}
