/*
 * Declares QC operations across instruments. It fills per-channel target limits and ranges into
 * dictionaries the caller supplies, lists the instruments that support QC, and updates A1c channel
 * support for a serial number. It also builds QualityInfo for a batch, instrument and QC type, and
 * picks which parameters to display.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains {
  public interface IQCOperateService {
    //Fill temporary list for QC 
    void FitChannelsResult(List<CountChannelType> countChannels, Dictionary<CountChannelType, IList<QCParamRefLimit>> targetLimits, Dictionary<CountChannelType, IList<QCParamVariableRange>> targetRanges);

    //Get QC Support Ivd Infomation
    List<QCDetailInstrumentInfo> GetQCSupportIvdInfo();

    bool UpdateA1cSupportQCChannel(string serialNo, IList<string> analyseModes);

    QualityInfo GetQualityInfo(IQCBatchBase batch, IIVD ivd, QCType qctype);

    List<string> GetSequenceQCDisplayParams(Dictionary<CountChannelType, List<string>> qcParams);
  }
}
