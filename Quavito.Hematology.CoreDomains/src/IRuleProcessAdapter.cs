/*
 * Extends the rule data accessor with write operations. It can set auto audit, manual-audit wait
 * or micro-check wait per report type. It can also clear and add specialist prompts and set
 * suggested recheck instructions.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using System.Collections;

namespace Quavito.Hematology.CoreDomains {
  public interface IRuleProcessAdapter : IRuleProcessDataAccessor {
    bool SetAutoAudit(ReportType reportType, String auditer);

    bool SetWaitManualAudit(ReportType reportType);

    bool SetWaitMicroCheck(ReportType reportType);

    Int32 ClearSpecialistPrompt();

    Boolean AddSpecialistPrompt(String prompt);

    void SetSuggestedRecheckInstructions(IList<String> instructions);
  }
}
