/*
 * Gives rule processing access to one sample's data. This covers the identifier, sample and
 * patient info, tube position and a forced manual-check flag. It also covers remarks, recheck
 * support, forced micro check, analyze time and state per report type. Parameters, alerts,
 * remaining modes, rule test identifiers and custom parameters can be looked up as well.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.CoreDomains {
  public  interface IRuleProcessDataAccessor {
    String SampleIdentifier { get; }

    SampleInfo SampleInfo { get; }

    PatientInfo PatientInfo { get; }

    Boolean ForceManualCheck { get; }

    TubePosition TubePosition { get; }

    string GetRemark(ReportType reportType);

    bool SupportsRecheck(ReportType reportType);

    bool ForceMicroCheck(ReportType reportType);

    DateTime? GetAnalyzeTime(ReportType reportType);

    SampleState GetReportState(ReportType reportType); 

    ParameterResult GetsParameter(String parameterName, String unit);

    Boolean GetsAlert(IEnumerable<AbnormalAlert> alerts);

    Boolean CanGetRemainModes(IEnumerable<String> modes);

    List<string> GetRunRuleTestsIdentifier(ReportType reportType);

    CustomParamObject GetCustomParam(string parameterName);
  }
}
