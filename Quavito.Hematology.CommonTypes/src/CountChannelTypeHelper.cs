/*
 * Reads the CountChannelTypeAttribute on each CountChannelType enum field once, by reflection,
 * into a static dictionary. GetIds looks up a channel value in it and returns the attribute's Ids
 * string, or an empty string when the value carries no attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class CountChannelTypeAttribute : Attribute
    {
        //
        // 计数通道型号字符串格式
        // 格式为，通道类型,仪器类型,分析模式,样本模式;
                //仪器类型与分析模式,样本模式可为空。
        //
        public string Ids
        {
            get { return ids; }
            set { ids = value; }
        }

        /// <summary>
        /// Starts empty, so an attribute applied without setting Ids also makes GetIds return an
        /// empty string.
        /// </summary>
        private string ids = string.Empty;
    }

    /// <summary>
    /// 计数通道类型助手类
    /// </summary>
    public static class CountChannelTypeHelper
    {
        //
        // 获取计数通道的Ids
        //
        public static string GetIds(this CountChannelType channel)
        {
            CountChannelTypeAttribute att = attributes.ContainsKey(channel) ? attributes[channel] : null;

            if (att != null)
            {
                return att.Ids;
            }

            return string.Empty;
        }

        private static Dictionary<CountChannelType, CountChannelTypeAttribute>
            attributes = ReflectionHelper.ReadStaticAttributes<CountChannelType, CountChannelTypeAttribute>(typeof(CountChannelType));
    }
}
