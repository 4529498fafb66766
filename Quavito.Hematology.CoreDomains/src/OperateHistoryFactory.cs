/*
 * A singleton factory that builds a new OperateHistory of type ModifyInvalidSampleID for a given
 * time and detail record, under a fresh identifier from GuidCreator.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    //用于创建历史信息
    public class OperateHistoryFactory : IOperateHistoryFactory
    {
        private static OperateHistoryFactory instance = new OperateHistoryFactory();

        public static IOperateHistoryFactory Instance
        {
            get
            {
                return instance;
            }
        }

        //根据时间和历史类型创建历史记录
        public IOperateHistory Create(DateTime time, ModifyInvalidSampleIDHistoryInfo info)
        {
            // A null info throws before any history is made.
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }
            // The initializer goes through the property setters, so the history keeps a clone of
            // info rather than the caller's object.
            return new OperateHistory(GuidCreator.NewGuid().ToString())
            {
                Type = OperateHistoryType.ModifyInvalidSampleID,
                Time = time,
                ModifyInvalidSampleIDInfo = info
            };
        }
    }
}
