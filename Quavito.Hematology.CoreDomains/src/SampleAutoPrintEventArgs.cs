/*
 * Event arguments that carry a sample, passed to SampleOperateEventArgs, together with its
 * auto-print information. The constructor rejects null information, so AutoPrintSampleInfo is set
 * on every instance built through it, although the public setter can still replace it later.
 * Equality needs the other object to be non-null, to pass the base class's Equals and to hold
 * equal print information. The == and != operators hand off to ObjectHelper.Equals.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 自动打印样本事件参数。
    /// </summary>
    public class SampleAutoPrintEventArgs : SampleOperateEventArgs, System.IEquatable<SampleAutoPrintEventArgs>
    {
        #region 字段

        // 自动打印信息。
        private AutoPrintSampleInfo autoPrintSampleInfo;

        #endregion

        #region 属性

        /// <summary>
        /// 自动打印信息。
        /// </summary>
        public AutoPrintSampleInfo AutoPrintSampleInfo { get { return autoPrintSampleInfo; } set { autoPrintSampleInfo = value; } }

        #endregion

        #region 方法

        /// <summary>
        /// 初始化自动打印样本事件参数。
        /// </summary>
        public SampleAutoPrintEventArgs( AutoPrintSampleInfo info, ISample sample)
            : base(sample)
        {
            // The sample is handed to the base constructor first, so a null info is only detected
            // after that.
            if ( null == info)
                throw new System.ArgumentNullException( "info");

            this.AutoPrintSampleInfo = info;
        }

        #endregion

        #region System.IEquatable<SampleAutoPrintEventArgs> 成员

        /// <summary>
        /// 判断两个对象的引用是否相等，其中类型定义了 == 运算符。
        /// </summary>
        /// <param name="obj1">要比对的第一个对象。</param>
        /// <param name="obj2">要比对的第二个对象。</param>
        /// <returns>如果相等返回 true，否则返回 false。</returns>
        public static bool operator ==( SampleAutoPrintEventArgs obj1, SampleAutoPrintEventArgs obj2)
        {
            return ObjectHelper.Equals<SampleAutoPrintEventArgs>( obj1, obj2);
        }

        /// <summary>
        /// 判断两个对象的引用是否不等，其中类型定义了 == 运算符。
        /// </summary>
        /// <param name="obj1">要比对的第一个对象。</param>
        /// <param name="obj2">要比对的第二个对象。</param>
        /// <returns>如果不等返回 true，否则返回 false。</returns>
        public static bool operator !=(SampleAutoPrintEventArgs obj1, SampleAutoPrintEventArgs obj2)
        {
            return !ObjectHelper.Equals<SampleAutoPrintEventArgs>( obj1, obj2);
        }

        /// <summary>
        /// 判断当前对象与其他同类型对象是否相等。
        /// </summary>
        /// <param name="other">与当前对象比较的对象。</param>
        /// <returns>如果相等返回 true，否则返回 false。</returns>
        public bool Equals( SampleAutoPrintEventArgs other)
        {
            // The print information is compared with AutoPrintSampleInfo's own == operator, which
            // is reference equality unless that type defines one. The short-circuit stops before
            // base.Equals when other is null.
            return !ReferenceEquals( other, null)
                && base.Equals( other)
                && this.autoPrintSampleInfo == other.autoPrintSampleInfo;
        }

        #endregion

        #region System.Object 成员

        /// <summary>
        /// 判断当前对象是否等于指定对象。
        /// </summary>
        /// <param name="obj">要比对的对象。</param>
        /// <returns>如果相等返回 true，否则返回 false。</returns>
        public override bool Equals( object obj)
        {
            // Objects of any other type become null through the as cast and so compare unequal.
            return this.Equals( obj as SampleAutoPrintEventArgs);
        }

        #endregion
    }
}
