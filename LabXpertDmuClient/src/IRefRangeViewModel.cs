/*
 * Reference range view model contract. It reads and writes the list of reference groups, records a
 * user modification text, tells custom groups apart, and exposes the unit suit.
 */
using System.Collections.Generic;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IRefRangeViewModel
    {
        UnitSuitInfo UnitSuit { get; }
        List<RefGroupInfo> GetRefRangeInfo();
        bool SetRefRangeInfo(List<RefGroupInfo> refGroups);
        bool RecordUserModifyInfo(string modifyRecord);
        bool IsCustomRefGroup(RefGroupInfo refGrpInfo);
    }
}
