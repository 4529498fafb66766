/*
 * Declares one report of a sample for a single report type. It carries its state and a separate
 * audit state, audit readiness and audit info, and TAT, transmit and print states. It also holds a
 * remark, observation info and two test lists, current and full.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IReport : IEntityObject<string> {
   
    #region 领域逻辑

    ISample Owner { get; }

    ReportType Type { get; }

    SampleState State { get; }

    SampleState AuditState { get; }

    bool ReadyForAudit { get; }

    ReportAuditInfo AuditInfo { get; }

    TATState TATState { get; }

    ReportObservationInfo ObservationInfo { get; }

    string Remark { get; }

    List<ITest> CurrentTests { get; }

    List<ITest> Tests { get; }

    bool AllowShiftAuditMethod { get; }
    
    TransmitState TransmitState { get; }

    SamplePrintState PrintState { get; }

    #endregion

    #region 相关实体

    /// <summary>
    /// Takes a list of identifiers, so several tests are fetched in one call.
    /// </summary>
    List<ITest> GetTests(IList<string> testIdentifiers); 
    #endregion
 
  }
}
