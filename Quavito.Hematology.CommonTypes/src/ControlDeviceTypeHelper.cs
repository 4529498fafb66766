/*
 * Lets code ask whether a ControlDeviceType has a re-examination channel. The answer comes from a
 * ControlDeviceTypeAttribute carrying one flag. The attributes of ControlDeviceType are read once
 * by ReflectionHelper into a static dictionary when the helper is first used, and the extension
 * method looks values up there.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控设备类型属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class ControlDeviceTypeAttribute : Attribute
    {
        /// <summary>
        /// 是否有复检通道。
        /// </summary>
        bool hasReexamChannel;

        /// <summary>
        /// 创建<see cref="ControlDeviceTypeAttribute"/>实例
        /// </summary>
        public ControlDeviceTypeAttribute(bool srcHasReexamChannel)
        {
            // The flag is fixed at construction and exposed read-only, so the enum declaration is
            // its only source.
            hasReexamChannel = srcHasReexamChannel;
        }

        /// <summary>
        /// 是否有复检通道。
        /// </summary>
        public bool HasReexamChannel
        {
            get { return hasReexamChannel; }
        }
    }

    /// <summary>
    /// 质控设备类型辅助类。
    /// </summary>
    public static class ControlDeviceTypeHelper
    {
        /// <summary>
        /// 属性集。
        /// </summary>
        /// 使用直接初始化可约束为单件模式
        static Dictionary<ControlDeviceType, ControlDeviceTypeAttribute> attributes
            = ReflectionHelper
                .ReadStaticAttributes<ControlDeviceType, ControlDeviceTypeAttribute>(typeof(ControlDeviceType));

        /// <summary>
        /// 是否有复检通道。
        /// </summary>
        public static bool HasReexamChannel(this ControlDeviceType type)
        {
            // A value with no entry in the dictionary answers false instead of throwing
            // KeyNotFoundException.
            return attributes.ContainsKey(type) && attributes[type].HasReexamChannel;
        }
    }
}
