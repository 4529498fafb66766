/*
 * Lets a type supply its own list of SerialFieldInfo entries that describe what to serialize.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 自定义序列化
    /// </summary>
    public interface ICustomSerialize
    {
        List<SerialFieldInfo> CreateSerializeFields();
    }
}
