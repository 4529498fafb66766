/*
 * Result codes for operations. Ok is zero, so a default-initialized ErrorCode reads as success;
 * every other member names a specific failure or special-case outcome.
 */
namespace Quavito.Hematology.CoreDomains
{
    public enum ErrorCode
    {
        Ok,
        InvalidInput,         //输入参数不满足需求
        InvalidOperation,     //操作不满足需求
        SampleStateLimit,     //样本状态不满足条件
        TransmitFail,         //发送失败
        OutOfDate,            //数据过期（样本过期）
        InvalidUserPassword,
        UserReloginDeny,      //不允许重复登入
        DirectTransmit,       //BLD-1403 20150717 直出样本
        NotTakenOnMachine,
        NoNeedTransmit
    }
}
