using Quavito.Hematology.Logger;
using Quavito.Hematology.LisServicePlatform;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示 CellaVision LIS 通信服务使用的泛型日志实现类
    /// </summary>
    public class CellaVisionLabSystemLogger : SimplifiedGenericLogger<CellaVisionLabSystemLogger>
    {
    }
}
