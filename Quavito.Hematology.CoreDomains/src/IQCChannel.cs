/*
 * Declares one quality-control channel within a batch. It exposes the owning batch, the
 * count-channel type and the state. Reference limits, predefined values and monthly limits each
 * come both as stored and converted to the current unit. Its recorded points can be queried by
 * identifier, by time window or grouped by date.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IQCChannel : IEntityObject<string> {
    IQCBatchBase Owner { get; }

    CountChannelType Type { get; }

    QCChannelState State { get; }

    List<QCParamRefLimit> RefLimits { get; }

    List<QCParamRefLimit> RefLimitsInCurrentUnit { get; }

    List<QCParamRefLimit> NonEmptyRefLimits { get; }

    List<QCParamRefLimit> NonEmptyRefLimitsInCurrentUnit { get; }

    List<QCParamVariableRange> PredefineValues { get; }

    List<QCParamVariableRange> PredefineValuesInCurrentUnit { get; }

    List<QCParamVariableRange> MonthlyLimits { get; }

    List<QCParamVariableRange> MonthlyLimitsInCurrentUnit { get; }

    /// <summary>
    /// Takes a replacement set of reference limits and reports the outcome as a bool.
    /// </summary>
    bool CorrectRefLimits(IList<QCParamRefLimit> newRefLimits);

    List<QCParamVariableRange> GetPredefineRefLimits(QCLimitMagnify limitMagnify);

    IQCPoint FindPoint(string pointIdentifier);

    List<IQCPoint> SelectPoints();

    IQCPoint SelectLastPoint(bool isManualSelectPrior);

    /// <summary>
    /// The method name is spelled Ayalyze, and implementers and callers must use it exactly as
    /// declared.
    /// </summary>
    IQCPoint SelectFirstAyalyzePoint(string paraName);

    IQCPoint SelectLastAnalyzePoint(string paraName);

    /// <summary>
    /// This overload of SelectPoints filters by a start and end time, while the parameterless
    /// overload takes no filter.
    /// </summary>
    List<IQCPoint> SelectPoints(DateTime startTime, DateTime endTime);

    List<IQCPoint> SelectPointsGroupByDate(DateTime startTime, DateTime endTime, string paramName);

    List<IQCPoint> SelectPointsForQCByDate(DateTime startTime, DateTime endTime);

    List<IList<IQCPoint>> SelectPointsGroupByDate();

    QCParamVariableRange GetParamLimit(string paramName);

    QCParamOutOfControlConclusion GetRecentParamOutOfControlConclusion(string paramName, QCPointSelectCondition condition);

    QCParamVariableRange GetMonthlyParamLimit(string paramName);
  }
}
