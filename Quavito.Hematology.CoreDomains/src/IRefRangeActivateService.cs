using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Works on the ranges handed to Initialize. GetActiveRefRange picks one of them per report type.
  /// </summary>
  public interface IRefRangeActivateService {
    //Initialize all referece ranges
    bool Initialize(IRefRange[] refRanges);

    //Uninitialize all referece ranges
    bool Uninitialize();

    //Get activate reference rang from reference ranges by reporttype
    IRefRange GetActiveRefRange(ReportType reportType);
  }
}
