/*
 * Contract for a service that holds a set of ISpecialist objects and hands out the one that fits a
 * report type, a set of instruments, a sample, tests or a usage. Callers supply the specialists
 * through Initialize before any lookup and release them with Uninitialize, and AllSpecialists
 * exposes the held list. Separate lookups cover auto-audit, critical checks and prompts, along
 * with queries on which auto-audit specialists apply to given instruments or to a sample.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.CoreDomains
{
    public interface IActiveSpecialistService
    {
        /// <summary>
        /// With params, callers can pass specialists one by one or as a single array.
        /// </summary>
        void Initialize(params ISpecialist[] allspecialists);

        void Uninitialize();

        List<ISpecialist> AllSpecialists { get; }

        String GetAutoAuditStartNodeId();

        ISpecialist GetSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, ISample sample);

        /// <summary>
        /// 这个函数应替代上面那个GetSpecialist
        /// 因为影响专家系统的入口条件，不只有已有的结果，还有考虑到各个仪器是否设置专家系统检查它。
        ///     例如：PLT电阻抗没有给出结果，但电阻抗开启了专家制片。
        ///           IsTargetAttentionSet可能没开
        /// </summary>
        ISpecialist GetSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, IList<ITest> tests);

        ISpecialist GetCriticalCheckSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, IList<ITest> tests);

        ISpecialist GetPromptSpecialist(ISample sample, ReportType report);

        /// <summary>
        /// 如果当前配置的缺省签名都不可用，强制当前用户设置签名为缺省选项
        /// </summary>
        void CheckAndCorrectSignature(IUser auditor);

        ISpecialist GetSpecialist(SpecialistUsage usage);

        ISpecialist PromptSpecialist { get; }

        SpecialistUsage DefaultAutoAuditSpecialistUsage { get; }

        List<ISpecialist> GetImportAutoAuditSpecialists();

        List<ISpecialist> GetEffectiveAutoAuditSpecialists(params InstrumentType[] instruments);

        InstrumentSerial GetInstrumentSerialRelateToAutoAuditSpecialist(ISpecialist specialist);

        bool IsAutoAuditSpecialistEffectiveToSample(ISpecialist specialist, ISample sample);
    }
}
