/*
 * Peak info fields, numbered implicitly from RTime as zero to ETime as four.
 */
namespace Quavito.Hematology.CoreDomains
{
    public enum ChromaPeakInfoField
    {
        RTime,  // 峰时间                                                   
        Area ,  // 峰面积
        AreaPer,
        STime,
        ETime,
    }
}
