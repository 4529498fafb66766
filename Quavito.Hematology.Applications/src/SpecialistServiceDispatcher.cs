/*
 * Exposes specialist-rule operations as a WCF service that forwards each request to the
 * ISpecialistApp belonging to a client id. Every method is one call to
 * ClientServiceProvider.Instance.Call with the client id, a lambda that invokes the matching
 * ISpecialistApp member with the captured arguments, and a fallback value that is returned when
 * the call fails. The class keeps no fields. With InstanceContextMode.PerCall, WCF creates a new
 * instance for each request, and ConcurrencyMode.Multiple lets requests run in parallel. Any
 * ordering or validation of the operations is left to the application side.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 专家判读服务接口实现类
    /// </summary>
    [ServiceBehavior(Name = "SpecialistServiceDispatcher", Namespace = "http://specialist.example/", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class SpecialistServiceDispatcher : ISpecialistServiceDispatcher
    {
        /// <summary>
        /// 进入试运行模式
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public bool EnterDryRunMode(string clientid)
        {
            // The same pattern holds for every method below: the provider resolves the application
            // for clientid and runs the lambda on it, and the last argument, here false, is what
            // the caller receives when the call fails.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.EnterDryRunMode(), false);
        }

        /// <summary>
        /// 开始试运行
        /// </summary>
        /// <param name="clientid">客户端标识</param>
        /// <returns>调用失败时返回-1</returns>
        public int BeginDryRun(string clientid, DateTime begin, DateTime end)
        {
            // As the summary notes, -1 marks a failed call; begin and end are captured by the
            // lambda and passed on unchanged, with no range check here.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, int>(clientid, s => s.BeginDryRun(begin, end), -1);
        }

        /// <summary>
        /// 获取试运行规则作用后的样本
        /// </summary>
        /// <param name="clientid">客户端标识</param>        
        /// <returns>判读后的样本结果</returns>
        public SpecialistDryRunResult DryRunReturnFormattedSample(string clientid, int index)
        {
            // index is forwarded without bounds checking, and on failure the caller receives null,
            // so it must check for null before use.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, SpecialistDryRunResult>(clientid, s => s.DryRunReturnFormattedSample(index), null);
        }

        /// <summary>
        /// 获取规则作用后的样本列
        /// </summary>
        public string GetDryRunFormattedSampleHeader(string clientid)
        {
            // Falls back to null on failure.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, string>(clientid, s => s.GetDryRunFormattedSampleHeader(), null);
        }

        /// <summary>
        /// 获取试运行规则作用后的第一列数据（样本结果之前的列）
        /// <param name="clientid">客户端标识</param>   
        /// </summary>
        public string GetDryRunFirstLineHeader(string clientid)
        {
            // Falls back to string.Empty instead of null, unlike GetDryRunFormattedSampleHeader,
            // so callers handling both headers must expect both values.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, string>(clientid, s => s.GetDryRunFirstLineHeader(), string.Empty);
        }

        /// <summary>
        /// 提交试运行结果
        /// </summary>
        /// <param name="clientid">客户端标识</param>   
        /// <returns>执行是否成功</returns>
        public bool CommitDryRun(string clientid)
        {
            // false covers both a commit that reported failure and a call that failed; the caller
            // cannot tell which.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.CommitDryRun(), false);
        }

        /// <summary>
        /// 判断是否有没有提交的作用后的结果
        /// </summary>
        /// <param name="clientid">客户端标识</param>
        /// <returns>执行是否成功</returns>
        public bool IsDryRunUncommited(string clientid)
        {
            // A failed call reads as nothing left uncommitted, since the fallback is false.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.IsDryRunUncommited(), false);
        }

        /// <summary>
        /// 结束试运行
        /// </summary>
        /// <param name="clientid">客户端标识</param>   
        /// <returns>执行是否成功</returns>
        public bool EndDryRun(string clientid)
        {
            // A failed call and an unsuccessful end both yield false.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.EndDryRun(), false);
        }

        /// <summary>
        /// 离开试运行模式
        /// </summary>
        /// <param name="clientid">客户端标识</param>   
        /// <returns>执行是否成功</returns>
        public bool LeaveDryRunMode(string clientid)
        {
            // Same false fallback, so leaving the mode and failing the call look alike on error.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.LeaveDryRunMode(), false);
        }

        /// <summary>
        /// 获取专家判读操作者模式
        /// </summary>
        /// <param name="clientid">客户端标识</param>   
        /// <returns>专家判读操作者模式</returns>
        public SpecialistOperateMode GetOperateMode(string clientid)
        {
            // SpecialistOperateMode.None is the fallback, so a failed call cannot be told apart
            // from an application that reports None.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, SpecialistOperateMode>(clientid, s => s.GetOperateMode(), SpecialistOperateMode.None);
        }

        /// <summary>
        /// 获取试运行区域的规则
        /// </summary>
        /// <param name="clientid"></param>        
        public AutoAuditRulesModel GetDryRunSpecialist(string clientid)
        {
            // Falls back to null.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, AutoAuditRulesModel>(clientid, s => s.GetDryRunSpecialist(), null);
        }

        /// <summary>
        /// 获取报警提示模型
        /// </summary>
        /// <param name="clientid"></param>        
        public SpecialistHintsModel QuerySpecialistHint(string clientid)
        {
            // Falls back to null rather than an empty model.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, SpecialistHintsModel>(clientid, s => s.QuerySpecialistHint(), null);
        }

        /// <summary>
        /// 更新报警提示模型
        /// </summary>
        /// <param name="clientid"></param>        
        public bool UpdateSpecialistHint(string clientid, SpecialistHintsModel list)
        {
            // The model is captured and handed to the application as given; nothing is checked
            // here.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.UpdateSpecialistHint(list), false);
        }

        /// <summary>
        /// 判断是否能编辑规则
        /// </summary>
        public bool CanEditRule(string clientid)
        {
            // Because the fallback is false, a failed call denies rule editing.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.CanEditRule(), false);
        }

        /// <summary>
        /// 判断异常标识表达式是否有效
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public bool IsExpressionValid(string clientid, string expression)
        {
            // An expression is reported invalid whenever the call fails, because false is the
            // fallback.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.IsExpressionValid(expression), false);
        }

        /// <summary>
        /// 获取异常标识所在的报告类型
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="flagExpression"></param>
        /// <returns></returns>
        public List<ReportType> GetFlagExpressionReportTypes(string clientid, string flagExpression)
        {
            // Falls back to null, not an empty list.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, List<ReportType>>(clientid, s => s.GetFlagExpressionReportTypes(flagExpression), null);
        }

        /// <summary>
        /// 判断样本号范围是否有效
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="sampleIdLower"></param>
        /// <param name="sampleIdUpper"></param>
        /// <returns></returns>
        public bool IsSampleIdRangeValid(string clientid, string sampleIdLower, string sampleIdUpper)
        {
            // Both bounds are forwarded as strings; any comparison between them happens on the
            // application side.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.IsSampleIdRangeValid(sampleIdLower, sampleIdUpper), false);
        }

        /// <summary>
        /// 导出规则
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExportRule(string clientid, string fileName)
        {
            // The file name is passed through unchanged for the application to use.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.ExportRule(fileName), false);
        }

        /// <summary>
        /// 导入规则
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ImportRule(string clientid, string fileName, bool allowAutoAudit)
        {
            // allowAutoAudit is forwarded together with the file name; the result is false on
            // failure.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.ImportRule(fileName, allowAutoAudit), false);
        }

        /// <summary>
        /// 导出提示信息
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExportPrompt(string clientid, string fileName)
        {
            // File name passed through; false on failure.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.ExportPrompt(fileName), false);
        }

        /// <summary>
        /// 导入提示信息
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ImportPrompt(string clientid, string fileName)
        {
            // File name passed through; false on failure.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.ImportPrompt(fileName), false);
        }

        /// <summary>
        /// 获取有效的专家判断（自动审核）目标数组
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public SpecialistUsage[] GetEffectiveAutoAuditSpecialists(string clientid)
        {
            // This is the only method whose fallback is a non-null collection: a new empty array
            // on each call, so callers can iterate the result without a null check.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, SpecialistUsage[]>(clientid, s => s.GetEffectiveAutoAuditSpecialists(), new SpecialistUsage[0]);
        }

        /// <summary>
        /// 设置有效的专家判断（自动审核）目标
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="usage"></param>
        /// <returns></returns>
        public bool SetActiveAutoAuditSpecialist(string clientid, SpecialistUsage usage)
        {
            // The usage value is forwarded as given.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.SetActiveAutoAuditSpecialist(usage), false);
        }

        /// <summary>
        /// 读取自动审核中的计算规则
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public AutoAuditRulesModel GetActiveAutoAuditSpecialist(string clientid)
        {
            // Falls back to null.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, AutoAuditRulesModel>(clientid, s => s.GetActiveAutoAuditSpecialist(), null);
        }

        /// <summary>
        /// 更新自动审核规则
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public bool UpdateAutoAuditSpecialist(string clientid, AutoAuditRulesModel rules)
        {
            // The rules model is captured and forwarded as given.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.UpdateAutoAuditSpecialist(rules), false);
        }

        /// <summary>
        /// 将一个专家判断规则拷贝当另一个专家判断的区域
        /// </summary>
        /// <param name="clientid"></param>
        /// <param name="srcRules"></param>
        /// <param name="destUsage"></param>
        public bool CopyAutoAuditSpecialist(string clientid, AutoAuditRulesModel srcRules, SpecialistUsage destUsage)
        {
            // Both the source rules and the destination usage are forwarded unchanged.
            return ClientServiceProvider.Instance.Call<ISpecialistApp, bool>(clientid, s => s.CopyAutoAuditSpecialist(srcRules, destUsage), false);
        }
    }
}
