using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Two CalculateControlStatus overloads judge points against the same rules and variable range.
    /// One takes a flat list of points and the other takes groups of points.
    /// CalculateInactiveLostControlStatus returns one status per point.
    /// CalculateControlStatusUseRefLimit checks a single point against its reference limits and
    /// returns statuses keyed by parameter name.
    /// </summary>
    public interface IOutOfControlService
    {
        /// <summary>
        /// 计算质控点的失控状态
        /// </summary>
        /// <param name="rules">当前的失控规则</param>
        /// <param name="variableRange">超出限制</param>
        /// <param name="points">质控点集合</param>
        /// <returns></returns>
        QCCalculateControlStatusResult CalculateControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IQCPoint> points);

        /// <summary>
        /// 计算处于不活跃区的质控点的失控状态
        /// </summary>
        /// <param name="rules">当前的失控规则</param>
        /// <param name="variableRange">超出限制</param>
        /// <param name="points">质控点集合</param>
        Dictionary<IQCPoint, QCPointControlStatus> CalculateInactiveLostControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IQCPoint> points);

        /// <summary>
        /// 计算质控点的失控状态
        /// </summary>
        /// <param name="rules">当前的失控规则</param>
        /// <param name="variableRange">超出限制</param>
        /// <param name="pointGroups">质控点集合</param>
        /// <returns></returns>
        QCCalculateControlStatusResult CalculateControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IList<IQCPoint>> pointGroups);

        /// <summary>
        /// 更新是否过期
        /// </summary>
        /// <remarks>
        /// 1、对所有失控规则，判断当前批次所有过期点。
        /// 2、对所有非活跃区的失控规则，如果存在该批号的失控点，则该批号的所有非活跃区的点都设置为过期。
        /// </remarks>
        bool IsExpiry(DateTime date);

        /// <summary>
        /// 计算拿到的质控点组的最终失控状态
        /// </summary>
        QCInstumentOutOfControlStatus CalculateIVDQCControlStatus(List<QCFileControlStatusCalculateParams> filesCalculateParam, string instrumentName, string instrumentSerialNo, QCOufOfControlCfg cfg);

        /// <summary>
        /// 获取失控数据
        /// </summary>
        /// <param name="point">该文件对应的质控点信息</param>
        /// <param name="qcParams">该文件所支持的质控参数</param>
        /// <param name="unitDict">该文件的参数对应的单位字典(参数名,参数单位)</param>
        /// <returns></returns>
        Dictionary<string, QCPointControlStatus> CalculateControlStatusUseRefLimit(IQCPoint point, List<string> qcParams, Dictionary<string, string> unitDict);

        /// <summary>
        /// 获取失控信息
        /// </summary>
        /// <returns></returns>
        List<QCInstumentOutOfControlStatus> GetInstrumentControlStatus();

        /// <summary>
        /// Stores the status of one instrument. GetInstrumentControlStatus returns the whole list.
        /// </summary>
        void UpdateQCInstumentOutOfControlStatus(QCInstumentOutOfControlStatus targetInstrumentQCStatus);

        /// <summary>
        /// Clears every instrument's status at once. No member removes the status of a single
        /// instrument.
        /// </summary>
        void ClearAllQCInstumentOutOfControlStatus();
    }
}
