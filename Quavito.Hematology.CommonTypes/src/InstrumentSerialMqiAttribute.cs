using System;
using Util = Quavito.Hematology.Utility.ReflectionHelper;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器串口mqi通讯协议属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentSerialMqiAttribute : Attribute
    {
    }
}
