/*
 * Declares the common quality-control batch aggregate, which is revisable and keyed by a string
 * identifier. It exposes the batch setup (number, instrument, material, count info and channels)
 * and the operations that change it: edits opened by BeginEdit and closed by EndEdit, use and
 * unuse, adding tests, removing points, and setting limits per channel.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IQCBatchBase : IRevisableEntityObjectRoot<string>
    {
        /// <summary>
        /// 修改该批信息时的同步对象
        /// </summary>
        object SyncObj { get; }
        int BatchNo { get; }
        QCInstrumentInfo InstrumentInfo { get; }
        string InputPerson { get; }
        QCBatchState State { get; }
        QCUserIdentifier UserIdentifier { get; }
        QCMaterialInfo MaterialInfo { get; }
        QCCountInfo CountInfo { get; } //测试次数
        List<IQCChannel> Channels { get; }
        int CurrentPoints { get; } //当前点数
        List<IQCChannel> AnalyzingChannels { get; } //未停用的通道

        /// <summary>
        /// EndEdit takes the new input person, so that value is supplied when an edit closes.
        /// </summary>
        bool BeginEdit();
        bool Use();
        bool Unuse();
        bool EditUserIdentifier(QCUserIdentifier newUserIdentifier);
        bool EditMaterialInfo(QCMaterialInfo newMaterialInfo);
        bool EditRefLimits(IQCChannel channel, IList<QCParamRefLimit> newRefLimits);
        bool EditMonthlyLimits(IQCChannel channel, IList<QCParamVariableRange> newLimits);
        bool EditControlChannels(IList<CountChannelType> controlChannels, InstrumentQCChannelType qcChannelType, string analyseMode);
        bool EditCountInfo(QCCountInfo newCountInfo);
        bool EditQCInstrumentInfo(QCInstrumentInfo newQCInstrumentInfo);
        bool EndEdit(string newInputPerson);
        /// <summary>
        /// Takes one test result per count channel and returns the created tests keyed by the same
        /// channels.
        /// </summary>
        Dictionary<CountChannelType, IQCTest> AddTest(Dictionary<CountChannelType, QCTestResult> tests);
        /// <summary>
        /// Points to remove are grouped by channel, and the result maps each channel to an int.
        /// </summary>
        Dictionary<IQCChannel, int> RemovePoints(Dictionary<IQCChannel, IList<IQCPoint>> points);
        void RemoveAllPoints();
        /// <summary>
        /// The flag chooses whether the given points are marked as new-bottle points.
        /// </summary>
        bool SetNewBottlePoints(IList<IQCPoint> points, bool isNewBottle);
        bool SetPredefineValue(IQCChannel channel, IList<QCParamVariableRange> newPredefineValues);
        bool SetParamLimit(IQCChannel channel, QCParamVariableRange limit);
        bool SetRecentParamOutOfControlConclusion(IQCChannel channel, QCParamOutOfControlConclusion conclusion);
        bool SetMonthlyParamLimit(IQCChannel channel, QCParamVariableRange limit);
        bool SetPointForQCByDate(IQCChannel channel, IQCPoint point);
    }
}
