/*
 * Declares the versioning contract for print objects that keep an inner version, along with a
 * class-level UniqueAttribute. DrawObjectUniqueHelper reads that attribute back from a Type to
 * decide whether the type is flagged as unique.
 */
using System;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 带有版本管理的打印对象，需要实现该接口
    /// </summary>
    public interface IInnerVersion
    {
        /// <summary>
        /// 版本管理对象 
        /// </summary>
        ObjectInnerVersion InnerVersionObj { get; }

        /// <summary>
        /// 内部的当前版本
        /// </summary>
        string InnerCurrentVersion { get; set; }

        /// <summary>
        /// 内部的最新版本，内部版本和打印对象的版本不一样，打印对象还管理上一级别的对象版本
        /// </summary>
        string InnerNewestVersion { get; }

        /// <summary>
        /// 初始化历史版本信息
        /// </summary>
        void InitHistoryVersions();

    }
    /// <summary>
    /// Marks a class as unique or not through the constructor flag; DrawObjectUniqueHelper.IsUnique
    /// reads the flag back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UniqueAttribute : Attribute
    {
        private bool isUnique;

        public bool IsUnique
        {
            get { return isUnique; }
        }

        public UniqueAttribute(bool isUnique)
        {
            this.isUnique = isUnique;
        }
    }

    public static class DrawObjectUniqueHelper
    {
        public static bool IsUnique(Type type)
        {
            // Inherit is false, so only an attribute declared directly on the type counts and one
            // on a base class is ignored.
            object[] results = type.GetCustomAttributes(typeof(UniqueAttribute), false);

            // A type without the attribute yields false, as does any result that is not exactly
            // one attribute.
            if (results == null || results.Length != 1)
            {
                return false;
            }

            UniqueAttribute attr = results[0] as UniqueAttribute;
            if (attr != null)
            {
                return attr.IsUnique;
            }
            return false;

        }
    }

}
