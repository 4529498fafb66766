/*
 * One test of a QC point: its owner, time, operator, and results as stored and in current units.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IQCTest : IEntityObject<string> {
    IQCPoint Owner { get; }

    DateTime TestTime { get; }

    string Operater { get; }

    Parameters Results { get; }

    Parameters ResultsInCurrentUnit { get; }
  }
}
