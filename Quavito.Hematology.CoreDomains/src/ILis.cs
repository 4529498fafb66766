/*
 * Declares the LIS connection entity, keyed by a string identifier. It exposes state and
 * connection flags, is driven by Start, Stop, ApplyInfo and Reconnect, answers analyzer queries,
 * sends results and QC results, and prunes out-of-date orders. It reports result posting,
 * requests, orders and state changes through events.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILis: IEntityObjectRoot<string>
    {
        LisState State { get; }

        bool EnableLisOrder { get; }

        bool QueryInvalid { get; }

        CommunicationInfo CommunicationInfo { get; }

        bool IsConnected { get; }

        bool IsResultChannelConnected { get; }

        int NonPostedResultCount { get; }

        /// <summary>
        /// 获取该Lis对流水线分配的流水号的使用情况
        /// </summary>
        LisSerialNoUsage SerialNoUsage { get; }

        bool IsUsing { get; }

        bool IsDualLis { get; }

        /// <summary>
        /// Start, ApplyInfo and Reconnect all take the LIS directory and the cache directory, so
        /// callers supply both each time.
        /// </summary>
        bool Start(string lisDir, string cacheDir);

        bool Stop();

        bool IsDirectTransmitQcSample(string sampleID);

        /// <summary>
        /// 应用新的设置信息到Lis
        /// </summary>
        /// <param name="info">新的设置信息</param>
        /// <returns>如果设置成功则返回true，否则返回false(如新的设置无效)</returns>
        bool ApplyInfo(CommunicationInfo info, string lisDir, string cacheDir);

        bool Reconnect(string lisdir, string cacheDir);

        /// <summary>
        /// Pairs the analyzer query with a work day and a creation time and returns the LIS
        /// response as the method result.
        /// </summary>
        AnalyzerResponse Query(AnalyzerQuery queryContent, WorkDay workDay, DateTime createTime);

        bool SendResult(LisQCResult result);

        bool PostResult(LisPostResultRequest request);

        bool PostResult(LisPostQCResultRequest request);

        /// <summary>
        /// Produces a new identifier string for each outgoing request.
        /// </summary>
        string GenerateNewRequestIdentifier();

        /// <summary>
        /// 移除当前时间范围外的Lis项目条目，返回「定期清理」的数量
        /// </summary>
        /// <param name="today">当前日期</param>
        /// <returns></returns>
        int RemoveOutOfDateOrders(LisOrderKeepDay today);

        void NotifyStateChanged(bool isLabXpertIdle);

        event EventHandler<LisResponseFittingEventArgs> ResponseFitting;

        event EventHandler<LisResultPostingEventArgs> ResultPosting;

        event EventHandler<LisResultPostedEventArgs> ResultPosted;

        event EventHandler<LisResultPostedEventArgs> ResultFinished;

        event EventHandler<LisQCResultPostingEventArgs> QCResultPosting;

        event EventHandler<LisQCResultPostedEventArgs> QCResultPosted;

        event EventHandler<LisRequestEventArgs> Requested;

        event EventHandler<LisSerialNoUsageCheckEventArgs> SerialNoUsageCheck;

        event EventHandler<LisOrderEventArgs> OrderAdded;

        event EventHandler<LisOrderEventArgs> OrderUpdated;

        event EventHandler UsingStateChanged;

        event EventHandler<AnalyzerResultEventArgs> ResultArrived;

        event EventHandler LisActivated;
    }
}
