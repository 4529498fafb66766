/*
 * Models one quality-control point inside a QC channel: a point collects tests until the
 * configured tests-per-point count is reached, then becomes Complete and notifies the channel's
 * owner. Every accessor locks the sync object reached through the owning channel, and QCTest locks
 * that same object, so a point and its tests share one lock. Final results are looked up by
 * parameter name, cloned and converted to the user's current display unit before they leave the
 * object. CalculateControlStatusUseRefLimit compares such a result with the channel's reference
 * value and limit to decide whether the point is in or out of control. Changes meant to be seen by
 * revision checks call UpdateRevision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    internal class QCPoint : RevisableEntityObject<string>
      , IQCPoint
    {
        #region fields
        /// <summary>
        /// Channel that owns the point; it is never null after construction, and its Owner supplies
        /// the lock object.
        /// </summary>
        private QCChannel owner;
        /// <summary>
        /// Starts InComplete; AddTest switches it to Complete once enough tests are added, and
        /// after that no more tests are accepted.
        /// </summary>
        private QCPointState state = QCPointState.InComplete;
        /// <summary>
        /// Latest test time seen so far; starting at DateTime.MinValue lets the first added test
        /// always advance it.
        /// </summary>
        private DateTime time = DateTime.MinValue;
        private List<QCTest> tests = new List<QCTest>();
        private bool isNewBottle;
        /// <summary>
        /// Per-parameter results kept in the unit they were stored in; readers get converted
        /// clones, never these objects.
        /// </summary>
        private List<QCPointParamFinalResult> finalResults = new List<QCPointParamFinalResult>();
        private PointForQCState pointForQCState;
        #endregion

        #region ctor
        internal QCPoint(string srcIdentifier, string srcRevision, QCChannel srcOwner)
            : base(srcIdentifier, srcRevision)
        {
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }
            owner = srcOwner;
        }
        #endregion

        #region internal members
        /// <summary>
        /// Returns the live list with no lock and no copy, so changes made through it reach the
        /// point directly, unlike the copy returned by Tests.
        /// </summary>
        internal List<QCTest> TestsInternal
        {
            get
            {
                return tests;
            }
        }
        internal QCChannel Owner
        {
            get
            {
                return owner;
            }
        }
        internal List<QCPointParamFinalResult> FinalResultsInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return finalResults;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    finalResults = value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Lock shared with the channel's owner and with every QCTest of this point; Monitor locks
        /// are reentrant, so nested calls such as AddTest into CreateTest do not block themselves.
        /// </summary>
        private object SyncObj {get {return owner.Owner.SyncObj;}}
        #region IQCPoint
        public QCPointState State
        {
            get
            {
                lock (SyncObj)
                {
                    return state;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    state = value;
                }
            }
        }
        public DateTime Time
        {
            get
            {
                lock (SyncObj)
                {
                    return time;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    time = value;
                }
            }
        }
        public bool IsNewBottle
        {
            get
            {
                lock (SyncObj)
                {
                    return isNewBottle;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    isNewBottle = value;
                }
            }
        }

        public List<IQCTest> Tests
        {
            get
            {
                lock (SyncObj)
                {
                    // Builds a new list on each read, so adding to or removing from it leaves the
                    // point unchanged; the QCTest objects inside are still shared.
                    return tests.Cast<IQCTest>().ToList();
                }
            }
            set
            {
                lock (SyncObj)
                {
                    // Every element must be a QCTest, or Cast throws InvalidCastException while
                    // ToList enumerates; the point keeps its own list from then on.
                    tests = value.Cast<QCTest>().ToList();
                }
            }
        }

        public PointForQCState PointForQCState
        {
            get
            {
                lock (SyncObj)
                {
                    return pointForQCState;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    pointForQCState = value;
                }
            }
        }
        /// <summary>
        /// Unlike the IsNewBottle setter, this also issues a new revision so the change can be
        /// detected.
        /// </summary>
        internal void SetNewBottle(bool isNewBottleNew)
        {
            lock (SyncObj)
            {
                isNewBottle = isNewBottleNew;
                UpdateRevision();
            }
        }
        internal List<QCPointParamFinalResult> FinalResultsInCurrentUnit
        {
            get
            {
                // Each stored result is cloned before conversion so the stored values keep their
                // original unit; this read takes no lock.
                List<QCPointParamFinalResult> finalResults = this.finalResults.Select(r => (QCPointParamFinalResult)r.Clone()).ToList();
                var curUnitDict = UnitContext.Instance.CurrentParamUnit;
                // Each result is converted to the unit the current user setting chooses for that
                // result's own parameter name.
                finalResults.ForEach(f => UnitConvertor.ConvertUnit(f, UnitContext.GetParamUnit(curUnitDict, f.Name)));
                return finalResults;
            }
        }

        /// <summary>
        /// True only when GetFinalResult yields a valid result, which in turn requires the point to
        /// be Complete.
        /// </summary>
        public bool CanCalculate(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            lock (SyncObj)
            {
                QCPointParamFinalResult fr = GetFinalResult(paramName);

                if (fr == null || !fr.IsResultValid)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns default(QCPointControlStatus) when the result is missing or invalid, or when the
        /// channel has no usable reference limit for the parameter; otherwise compares the rounded
        /// result with the range refValue minus limit to refValue plus limit.
        /// </summary>
        public QCPointControlStatus CalculateControlStatusUseRefLimit(string paramName, Dictionary<string, string> unitDict)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            if (unitDict == null)
            {
                throw new ArgumentNullException("unitDict");
            }

            lock (SyncObj)
            {
                //fr
                QCPointParamFinalResult fr = GetFinalResult(paramName);

                if (fr == null || !fr.IsResultValid)
                {
                    return default(QCPointControlStatus);
                }

                //refLimit
                List<QCParamRefLimit> refLimits = owner.RefLimitsInternal;
                QCParamRefLimit refLimit = refLimits.FirstOrDefault(rl => rl.ParamName == paramName);

                if (refLimit == null || !refLimit.HasRefLimit)
                {
                    return default(QCPointControlStatus);
                }

                // The limit is cloned before conversion so the channel's stored limit keeps its
                // own unit.
                refLimit = (QCParamRefLimit)refLimit.Clone();

                string CurUnit = UnitContext.GetParamUnit(unitDict, paramName);

                UnitConvertor.ConvertUnit(refLimit, CurUnit);

                // Values are scaled by Multiple*10, floored, raised by 5 and integer-divided by
                // 10, which rounds half up to steps of Multiple. For example, with a Multiple of
                // 10, 4.567 gives floor(456.7) = 456, plus 5 = 461, divided by 10 = 46.
                int multiple = ParamConstValues.Instance.Multiple * 10;

                long calResult = (long)(Math.Floor((double)fr.Result * multiple) + 5) / 10;
                long refValue = (long)(Math.Floor((double)refLimit.RefValue * multiple) + 5) / 10;
                long limit = (long)(Math.Floor((double)refLimit.Limit * multiple) + 5) / 10;

                // The lower bound is clamped at 0, so a limit larger than the reference value
                // still gives a non-negative range; refValue 30 and limit 50 give lower 0 and
                // upper 80.
                long lower = refValue - limit < 0 ? 0 : refValue - limit;

                //当RefValue和Limit设定的较大时(Upper与Lower相差不超过15属于异常情况)，发生UI中显示的Low大于High的情况
                //bug0000826后发现limit过大会导致计算结果为负值，临时修改规则，下限最小为0，上限不能小于limit+lower，此规则为临时性规则。
                long upper = refValue + limit;

                // Both bounds are inclusive, so a rounded result equal to lower or upper is
                // InControl.
                QCPointControlStatus status = calResult >= lower && calResult <= upper ?
                    QCPointControlStatus.InControl : QCPointControlStatus.LostControl;

                return status;
            }
        }

        /// <summary>
        /// Only Complete points yield a result. A stored final result comes back as a converted
        /// clone. With none stored and at most one test, a result is built from the first test's
        /// raw parameter. A multi-test point with no stored result throws NotSupportedException.
        /// </summary>
        public QCPointParamFinalResult GetFinalResult(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            // Declared outside the try block so the finally block can write them to the log.
            QCPointState state = QCPointState.InComplete;
            ParamObject p = null;
            bool isSuccess = false;
            try
            {
                lock (SyncObj)
                {
                    state = this.state;

                    //未充满的点不能计算结果
                    if (state != QCPointState.Complete)
                    {
                        return null;
                    }

                    //根据用户参数单位设置将计算结果转换为当前显示单位
                    string curUnit = UnitContext.GetParamUnit(UnitContext.Instance.CurrentParamUnit, paramName);

                    QCPointParamFinalResult qpPRF = finalResults.FirstOrDefault(fr => fr.Name == paramName);
                    if (qpPRF != null)
                    {
                        isSuccess = true;
                        qpPRF = (QCPointParamFinalResult)qpPRF.Clone();
                        UnitConvertor.ConvertUnit(qpPRF, curUnit);
                        return qpPRF;
                    }
                    //对于单次的点，显示当前的计算结果
                    if (tests.Count <= 1)
                    {
                        p = tests[0].ResultsInternal.
                            FirstOrDefault(param => param.Name == paramName);
                        isSuccess = true;
                        QCPointParamFinalResult r = p == null ? null : new QCPointParamFinalResult(paramName, p.Result, p.Unit);
                        UnitConvertor.ConvertUnit(r, curUnit);
                        return r;
                    }

                    throw new System.NotSupportedException();
                }
            }
            finally
            {
                // Logs the incomplete-point null return and any thrown exception; a single-test
                // point with no matching parameter counts as success and returns null without a
                // log entry.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "QCPoint.GetFinalResult:fail, paramName is {0}, currentState is {1}, para is {2}, isSuccess is {3}.", new object[] { paramName, state, p, isSuccess });
                }
            }
        }

        /// <summary>
        /// Returns null, and logs, once the point is no longer InComplete. Otherwise it appends a
        /// new test, and when the count reaches the owner's TestCountInPoint it marks the point
        /// Complete. With TestCountInPoint 3, the third call completes the point and a fourth
        /// returns null.
        /// </summary>
        public QCTest AddTest(QCTestResult result)
        {
            QCPointState state = QCPointState.InComplete;
            int testCount = 0;
            int testCountInPoint = 0;
            bool isSuccess = false;
            try
            {
                lock (SyncObj)
                {
                    state = this.state;

                    //已经充满的点不能加入新的测试
                    if (state != QCPointState.InComplete)
                    {
                        return null;
                    }

                    QCTest test = CreateTest(this, result);
                    this.tests.Add(test);

                    testCount = tests.Count;

                    testCountInPoint = owner.OwnerInternal.TestCountInPoint;

                    if (testCount >= testCountInPoint)
                    {
                        // State is set before PointCompleteNotify, so code run from the
                        // notification already sees this point as Complete.
                        this.state = QCPointState.Complete;
                        //点完成后，计算批次统计值
                        owner.OwnerInternal.PointCompleteNotify();
                    }

                    if (result.TestTime > time)
                    {
                        time = result.TestTime;
                    }

                    // A new revision is issued for every accepted test, whether or not it
                    // completed the point.
                    UpdateRevision();

                    isSuccess = true;

                    return test;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "QCPoint.AddTest:fail, result is {0}, currentState is {1}, testCount is {2}, testCountInPoint is {3}, isSuccess is {4}.",
                        new object[] { result, state, testCount, testCountInPoint, isSuccess });
                }
            }
        }

        /// <summary>
        /// Returns converted clones from FinalResultsInCurrentUnit, not the stored list.
        /// </summary>
        public List<QCPointParamFinalResult> GetFinalResults()
        {
            return FinalResultsInCurrentUnit;
        }

        /// <summary>
        /// Unlike the PointForQCState setter, this also issues a new revision.
        /// </summary>
        public void UpdatePointForQCState(PointForQCState state)
        {
            lock (SyncObj)
            {
                pointForQCState = state;
                UpdateRevision();
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Each test gets a fresh GUID identifier; Results is assigned through its property, which
        /// stores a clone of the parameters.
        /// </summary>
        private static QCTest CreateTest(QCPoint point, QCTestResult result)
        {
            var testObj = new QCTest(GuidCreator.NewGuid().ToString(), point);
            testObj.TestTime = result.TestTime;
            testObj.Operater = result.Operater;
            testObj.Results = result.Parameters;
            return testObj;
        }
        #endregion
    }
}
