/*
 * Declares turning QC batch tests into HCP communication data, written to a file or returned as
 * bytes, plus parsing MQI bytes and group Sdi and Pi strings.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IHcpDataProcessService
    {
        bool ResolveQcCommData(IQCBatchBase batch, List<IQCTest> tests, string fileDir, string fileName);

        byte[] ResolveQcCommData(IQCBatchBase batch, List<IQCTest> tests);

        /// <summary>
        /// mqiFilePath is passed by ref, so the method can replace the caller's path.
        /// </summary>
        bool ResolveMqiCommData(byte[] data, string mqiFileDir, ref string mqiFilePath);

        bool ResolveHcpGroupStatSdi(string datastr, out HcpGroupStatSdi sdi);

        bool ResolveHcpGroupStatPi(string datastr, out HcpGroupStatPi pi);
    }
}
