/*
 * Mirrors IRuleProcessAdapter's write operations, but every call takes a report type, including
 * the prompt and recheck methods. SetAutoAudit takes the auditer first.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IRuleProcessExecuter {
    Boolean SetAutoAudit(String auditer, ReportType type);

    Boolean SetWaitManualAudit(ReportType type);

    Boolean SetWaitMicroCheck(ReportType type);

    Int32 ClearSpecialistPrompt(ReportType type);

    Boolean AddSpecialistPrompt(String prompt, ReportType type);

    void SetSuggestedRecheckInstructions(IList<String> instructions, ReportType type);
  }
}
