/*
 * Declares one QC measurement point with its state, time, new-bottle flag and tests, plus
 * per-parameter control status and final results. Through IRevisableEntityObject it also carries a
 * revision string.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains {
  public interface IQCPoint : IRevisableEntityObject<string> {
    QCPointState State { get; }

    DateTime Time { get; }

    bool IsNewBottle { get; }

    List<IQCTest> Tests { get; }

    PointForQCState PointForQCState { get; }

    bool CanCalculate(string paramName);

    QCPointControlStatus CalculateControlStatusUseRefLimit(string paramName, Dictionary<string, string> unitDict);

    QCPointParamFinalResult GetFinalResult(string paramName);

    List<QCPointParamFinalResult> GetFinalResults();
  }
}
