/*
 * Declares a two-way converter between LisMessage and plain objects for use with LisProxy. It can
 * be compared for equality and cloned, and Confirm together with CanConfirmQuery covers checking
 * returned objects.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 这是一个用于LisMessage与Object进行转换的接口。它配合LisProxy使用。
    /// </summary>
    public interface ILisObjectConvertor : IEquatable<ILisObjectConvertor>, ICloneable
    {
        ILisLogger Logger { get; set; }

        bool CanConfirmQuery { get; }

        /// <summary>
        /// 确认代理层返回的数据对象是否已经被上层服务接收。
        /// </summary>
        /// <param name="src">原始数据对象</param>
        /// <param name="response">返回的数据对象，它内部保存了返回的数据</param>
        /// <returns>要求PLF发送给Lis进行确认的Command.</returns>
        bool Confirm(object src, object response);

        bool ToMessage(object value, LisMessage msg);

        object ToObject(LisMessage msg, object reserve = null);

        string GetFileSummary(object value);
    }
}
