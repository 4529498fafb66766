namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Provides useful methods about <see cref="PromptType"/>.
    /// </summary>
    public static class PromptTypeHelper
    {
        /// <summary>
        /// the dictionaries in using
        /// </summary>
        private static Dictionary<PromptType, PromptTypeAttribute> attributes = ReflectionHelper.ReadStaticAttributes<PromptType, PromptTypeAttribute>(typeof(PromptType));

        /// <summary>
        /// 判断此提示消息是否在给定的时间范围内具备自动销除的条件(预稀释防超界判断)
        /// </summary>
        /// <param name="type">提示信息类型</param>
        /// <param name="time">要判断的时间范围</param>
        /// <returns>是否满足</returns>
        public static bool CanAutoEliminating(this PromptType type, PromptAutoElimatingTime time)
        {
            // A PromptType field without a PromptTypeAttribute is absent from the map, and such a
            // type never auto-eliminates.
            PromptTypeAttribute attribute = attributes.ContainsKey(type) ? attributes[type] : null;
            if (attribute == null)
            {
                return false;
            }

            // Both sides are flag sets. Any shared bit is enough, so an attribute listing two
            // times matches a query for either of them.
            return (attribute.AutoEliminatingTime & time) != 0;
        }

        /// <summary>
        /// 条件是否满足
        /// </summary>
        /// <param name="type">提示信息类型</param>
        /// <param name="input">输入条件</param>
        /// <returns>满足返回true，否则返回false</returns>
        public static bool IsMeetRequirement(this PromptType type, PromptInfoRequireMask input)
        { 
            PromptTypeAttribute attribute = attributes.ContainsKey(type) ? attributes[type] : null;
            // Each requirement is an alternative, and the input qualifies if it contains every bit
            // of at least one mask. An empty Requirements array always yields false, and a zero
            // mask matches any input.
            return attribute != null && attribute.Requirements.Any(r => (input & r) == r);
        }
    }

    /// <summary>
    /// Define the custom attribute base of <see cref="PromptType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class PromptTypeAttribute : Attribute
    {
        /// <summary>
        /// 自动销除的时间
        /// </summary>
        private PromptAutoElimatingTime autoElimatingTime;

        /// <summary>
        /// 前置条件
        /// </summary>
        private PromptInfoRequireMask[] requirements = new PromptInfoRequireMask[0];

        /// <summary>
        /// Initializes a new instance of the <see cref="PromptTypeAttribute" /> class.
        /// </summary>
        /// <param name="srcAutoEliminatingTime">The source auto eliminating time.</param>
        /// <param name="srcRequirements">The source requirements.</param>
        public PromptTypeAttribute(PromptAutoElimatingTime srcAutoEliminatingTime, params PromptInfoRequireMask[] srcRequirements)
        {
            // Declaring the attribute with no requirement arguments gives an empty array, so
            // IsMeetRequirement is false for that type.
            this.autoElimatingTime = srcAutoEliminatingTime;
            this.requirements = srcRequirements;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public PromptAutoElimatingTime AutoEliminatingTime
        {
            get { return this.autoElimatingTime; }
        }

        public PromptInfoRequireMask[] Requirements
        {
            get { return this.requirements; }
        }
    }
}
