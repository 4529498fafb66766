using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Sample repository
    /// </summary>
    public interface ISampleRepository: ISampleStatisticRepository
    {
        /// <summary>
        /// Notity a sample is added
        /// </summary>
        event EventHandler<SampleEventArgs> SampleAdded;

        /// <summary>
        /// Notify a sample is deleted
        /// </summary>
        event EventHandler<SampleEventArgs> SampleDeleted;

        /// <summary>
        /// Notify a sample is updated
        /// </summary>
        event EventHandler<SampleEventArgs> SampleUpdated;
        /// <summary>
        /// Raised for queries, separately from the add, update and delete events.
        /// </summary>
        event EventHandler<SampleEventArgs> SampleQueryed;

        /// <summary>
        /// Add a sample into database
        /// </summary>
        bool Add(ISample sample);

        /// <summary>
        /// Query a sample by id
        /// </summary>
        ISample Query(Object id);
        /// <summary>
        /// A string[] binds to this overload. A single string binds to Query(Object) instead.
        /// </summary>
        List<ISample> Query(String[] ids);
        /// <summary>
        /// Takes object like Query(Object), so the same id values apply.
        /// </summary>
        bool IsSampleExist(object id);

        /// <summary>
        /// Query all samples in the recent range days that is not deleted, results are in reversed db id sequence (for display).
        /// </summary>
        ARContainer<ISample> Query(WorkDay workDay);

        /// <summary>
        /// Query sample by work day, sample id and item type
        /// </summary>
        ISample Query(WorkDay workDay, String sampleID, ItemType projectType);
        /// <summary>
        /// A DBQueryCondition or WorkDay argument binds to its own overload, not to Query(Object).
        /// Only a cast to object routes it there.
        /// </summary>
        ARContainer<ISample> Query(DBQueryCondition condition);
        /// <summary>
        /// 高级查询（查询结果已按高级排序集合排序）
        /// </summary>
        List<GroupARContainer> GroupQuery(DBQueryCondition condition, List<List<SampleOrderField>> orders);
        /// <summary>
        /// 功能：快速查询留观样本</summary>
        ARContainer<ISample> QueryHistorySamples(ISample sample);

        /// <summary>
        /// OperateType defaults to Default. The default is built into the calling assembly, so
        /// changing it needs callers recompiled.
        /// </summary>
        bool Update(ISample sample, OperateType operateType=OperateType.Default);

        /// <summary>
        /// Delete a specified sample by id
        /// </summary>
        bool Delete(ISample sample);

        /// <summary>
        /// 查询满足后台参数条件的样本，并分组
        /// </summary>
        List<ARContainer<ISample>> QueryAdvanceSamples(DBQueryCondition condition, List<List<SampleOrderField>> orders);

        /// <summary>
        /// 相似度查询样本列表
        /// </summary>
        List<ARContainer<ISample>> QuerySimilarSamples(DBQueryCondition condition, List<List<SampleOrderField>> orders);
       
        /// <summary>
        /// Count-only form of QuerySamplesByQCRetrospect, using the same condition.
        /// </summary>
        int QuerySampleCountByQCRetrospect(DBQueryCondition condition);
        /// <summary>
        /// Count-only form of QuerySamplesByReagentRetrospect.
        /// </summary>
        int QuerySampleCountByReagentRetrospect(DBQueryCondition condition);
        List<ARContainer<ISample>> QuerySamplesByQCRetrospect(DBQueryCondition condition, List<List<SampleOrderField>> orders);
        List<ARContainer<ISample>> QuerySamplesByReagentRetrospect(DBQueryCondition condition, List<List<SampleOrderField>> orders);

        /// <summary>
        /// 获取数据库中样本个数
        /// </summary>
        long QuerySamplesCount();

        /// <summary>
        /// 获取前n个samples
        /// </summary>
        ARContainer<ISample> QueryTopSamples(int top);

        /// <summary>
        /// 清空相似度查询产生的临时文件
        /// </summary>
        void CleanSampleGraphicCache();

        /// <summary>
        /// 相似度查询数量
        /// </summary>
        int FuzzyQuerySimilarSamplesNum(DBQueryCondition condition, bool isAdvance);
        /// <summary>
        /// Returns identifier strings, not samples, so callers must query the samples separately.
        /// </summary>
        List<string> FuzzyQuerySimilarSamplesByResults(DBQueryCondition condition);
    }
}
