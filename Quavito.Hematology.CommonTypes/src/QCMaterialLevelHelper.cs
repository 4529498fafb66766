/*
 * Attaches an Ids string to individual QCMaterialLevel fields through an attribute, and looks that
 * string up for a given level. ReflectionHelper.ReadStaticAttributes reads the lookup table once,
 * when QCMaterialLevelHelper is first used. GetIds extends QCMaterialLevel with this lookup.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控物级别特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class QCMaterialLevelAttribute : Attribute
    {
        private string ids = string.Empty;

        /// <summary>
        /// 获取或设置质控物级别IDS
        /// </summary>
        public string Ids
        {
            get { return this.ids; }
            set { this.ids = value; }
        }
    }
    /// <summary>
    /// 提供质控物级别辅助方法
    /// </summary>
    public static class QCMaterialLevelHelper
    {
        /// <summary>
        /// This table is built once in the static initializer and only read after that.
        /// </summary>
        private static Dictionary<QCMaterialLevel, QCMaterialLevelAttribute> attributes = ReflectionHelper.ReadStaticAttributes<QCMaterialLevel, QCMaterialLevelAttribute>(typeof(QCMaterialLevel));

        /// <summary>
        /// 获取质控物级别拓展IDS
        /// </summary>
        /// <param name="level">质控物级别</param>
        /// <returns>质控物级别拓展IDS</returns>
        public static string GetIds(this QCMaterialLevel level)
        {
            // A level with no entry in the table yields an empty string rather than null. A level
            // that has an entry returns its Ids exactly as stored.
            QCMaterialLevelAttribute attr = attributes.ContainsKey(level) ? attributes[level] : null;
            if (attr != null)
                return attr.Ids;
            return string.Empty;
        }
    }
}
