/*
 * Stores analyzers, with add, delete, update and lookup by an untyped id. Add, Delete and Update
 * return a bool, and the matching events are documented to fire only after the change succeeds.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IAnalyzerRepository
    {
        /// <summary>
        /// 添加数据成功后触发该事件
        /// </summary>
        event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerAdded;
        /// <summary>
        /// 删除数据成功后触发该事件
        /// </summary>
        event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerDeleted;
        /// <summary>
        /// 更新数据成果后出发该事件
        /// </summary>
        event EventHandler<AnalyzerRepositoryEventArgs> AnalyzerUpdated;

        IAnalyzer Query(Object id);

        List<IAnalyzer> GetAnalyzers();

        bool Add(IAnalyzer analyzer);
        bool Delete(IAnalyzer analyzer);
        bool Update(IAnalyzer analyzer);
    }
}
