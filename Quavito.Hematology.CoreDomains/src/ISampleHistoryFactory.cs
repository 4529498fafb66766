/*
 * Builds a history object for one sample identifier.
 */
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 构造样本历史工厂
    /// </summary>
    public interface ISampleHistoryFactory
    {
        ISampleHistory Create(string sampleid);
    }
}
