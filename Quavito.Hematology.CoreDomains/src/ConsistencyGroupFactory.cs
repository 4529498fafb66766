/*
 * Creates consistency groups through a single factory instance that is built on first use. The
 * public Create forwards to a private static overload and adds an empty related-sample list and
 * the current time from DateTimeHelper.Now. That overload gives each new group a fresh GUID string
 * as its identifier and sets the target value type, name and creation time. It then passes the
 * IVD, sample, rack-order and in-control-parameter lists to the group's matching Update methods.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;


    /// <summary>
    /// Normal结果手工录入组别工厂
    /// </summary>
    public class ConsistencyGroupFactory : IConsistencyGroupFactory
    {
        #region 字段

        /// <summary>
        /// Null until Instance is first read; after that the same object is returned on every read.
        /// </summary>
        private static IConsistencyGroupFactory instance = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// Private, so Instance is the only way to obtain a factory.
        /// </summary>
        private ConsistencyGroupFactory()
        {

        }
        #endregion

        #region 属性

        /// <summary>
        /// 实例
        /// </summary>
        public static IConsistencyGroupFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConsistencyGroupFactory();
                }

                return instance;
            }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 创建下一个ConsistencyGroup
        /// </summary>
        /// <param name="groupName">表示要创建的一组录入结果名称</param>
        /// <param name="targetValueType">表示改组要创建的一组录入结果所对应的靶值类型</param>
        /// <param name="ivdInfos">表示IVD设备信息</param>
        /// <param name="sampleInfos">表示每个IVD中对应的SampleInfo</param>
        /// <param name="rackOrders">表示Rack架号</param>
        /// <param name="inControlParams">表示用于判断质量控制的参数列表</param>
        /// <returns>范例：组别</returns>
        public IConsistencyGroup Create(
                          string groupName,
                          CommonTypes.TargetValueType targetValueType,
                          List<CommonTypes.ConsistencyGroupIVDInfo> ivdInfos,
                          List<CommonTypes.ConsistencyGroupSampleInfo> sampleInfos,
                          List<ConsistencyGroupRackOrder> rackOrders,
                          List<ConsistencyGroupInControlParamRange> inControlParams
                          )
        {
            // On this path the caller cannot choose the creation time or the related samples; the
            // time is taken at the moment of the call.
            return ConsistencyGroupFactory.Create(
                                            groupName,
                                            targetValueType,
                                            ivdInfos,
                                            sampleInfos,
                                            rackOrders,
                                            inControlParams,
                                            new List<ConsistencyGroupRelatedSample>(),
                                            DateTimeHelper.Now
                                            );

        }

        /// <summary>
        /// 创建下一个ConsistencyGroup
        /// </summary>
        /// <param name="groupName">表示要创建的一组录入结果名称</param>
        /// <param name="targetValueType">表示改组要创建的一组录入结果所对应的靶值类型</param>
        /// <param name="ivdInfos">表示IVD设备信息</param>
        /// <param name="sampleInfos">表示每个IVD中对应的SampleInfo</param>
        /// <param name="rackOrders">表示Rack架号</param>
        /// <param name="inControlParams">表示用于判断质量控制的参数列表</param>
        /// <param name="relatedSample">包含被手动输入Normal值的关联的样本。</param>
        /// <param name="createTime">创建时间</param>
        /// <returns>范例：组别</returns>
        private static IConsistencyGroup Create(
                string groupName,
                CommonTypes.TargetValueType targetValueType,
                List<CommonTypes.ConsistencyGroupIVDInfo> ivdInfos,
                List<CommonTypes.ConsistencyGroupSampleInfo> sampleInfos,
                List<ConsistencyGroupRackOrder> rackOrders,
                List<ConsistencyGroupInControlParamRange> inControlParams,
                List<ConsistencyGroupRelatedSample> relatedSample,
                DateTime createTime)
        {
            // A new GUID is made on each call, so two groups created with the same name and lists
            // still get distinct identifiers.
            string strObjectId = CommonTypes.GuidCreator.NewGuid().ToString();

            ConsistencyGroup retObj = new ConsistencyGroup(strObjectId);

            retObj.TargetValueType = targetValueType;
            retObj.GroupName = groupName;
            // Set from the argument, which on the public path is DateTimeHelper.Now read just
            // before this overload runs.
            retObj.CreateTime = createTime;//创建时间

            // The lists are handed over as received, with no null or empty check here; any such
            // handling is left to the group's Update methods.
            retObj.UpdateIvdInfos(ivdInfos);
            retObj.UpdateGroupSampleInfos(sampleInfos);
            retObj.UpdateRackOrders(rackOrders);
            retObj.UpdateInControlParams(inControlParams);


            // Returned through the interface, so callers see only IConsistencyGroup.
            return retObj;
        }

        #endregion
    }
}
