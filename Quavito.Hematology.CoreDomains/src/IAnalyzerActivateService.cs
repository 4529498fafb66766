/*
 * Contract for the service that owns the analyzer list. Initialize takes the analyzers and a data
 * directory, Activate and UnActivate switch them on and off, and Uninitialize ends use.
 * RenewAnalyzers replaces the set, bracketed by the AnalyzersRenewing and AnalyzersRenewed events.
 * Lookups find an analyzer or IVD by serial number, identifier, QC batch or sample.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    public interface IAnalyzerActivateService
    {
        /// <summary>
        /// 仪器开机状态更新。需要解除仪器之前在Reset中的仪器样本绑定关系。
        /// </summary>
        event EventHandler<RenewingAnalyzersEventArgs> AnalyzersRenewing;

        /// <summary>
        /// 仪器开机状态更新。绑定新的仪器与样本的绑定关系。
        /// </summary>
        event EventHandler AnalyzersRenewed;

        event EventHandler AnalyzersStatusReset;

        bool Initialize(IList<IAnalyzer> analyzers, string dataDirPath);
        bool Activate();
        bool UnActivate();
       
        /// <summary>
        /// 调用在<see cref="ISwapProcessor"/>上。
        /// 通过接口<see cref="IAnalyzerFactory"/>，创建一组新的仪器信息。
        /// </summary>
        void RenewAnalyzers(IList<IAnalyzer> newAnalyzers);

        bool Uninitialize();

        IAnalyzer GetAnalyzerByInstrumentSerialNo(string instrumentSerialNo);

        IIVD GetIVD(String instrumentSerialNo);

        IAnalyzer GetLastestCountAnalyzer(ISample sample);

        IList<IAnalyzer> GetAllCountAnalyzers(ISample sample);

        IAnalyzer GetAnalyzerByAnalyzerIdentifier(String analyzerIdentifier);

        IIVD GetIVD(IQCBatchBase batch);

        /// <summary>
        /// list is passed by ref, so the implementation may replace the caller's list object rather
        /// than only edit it.
        /// </summary>
        void ArrangeIvdInfo(IPDetectNativeMethods.NodeIvdInfo[] reexams, IPDetectNativeMethods.NodeIvdInfo[] nodes, ref List<AnalyzerInfo> list);
        void ReviseAnalyzerInfo(List<AnalyzerInfo> analyzerInfos);
        String GetHemaAnalyzerDataDirPath();

        void NotifyResetAnalyzersStatus();

        List<IAnalyzer> Analyzers { get; }

        List<IAnalyzer> AutoExamAnalyzers { get; }

        List<InstrumentType> InstrumentTypes { get; }
    }
}
