/*
 * Two field-level attributes tag action constants: one records the argument type an action takes,
 * left null for actions without an argument, and the other carries the instruction string for a
 * recheck argument.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// RuleRoute的结论条目特性.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class RuleRouteActionAttribute : Attribute
    {
        #region properties
        /// <summary>
        /// 获取或设置动作参数类型.参数类型必须是类.
        /// </summary>
        public Type ArgType
        {
            get
            {
                return this.argType;
            }

            set
            {
                this.argType = value;
            }
        }
        #endregion

        #region field
        private Type argType;
        #endregion
    }

    /// <summary>
    /// RuleRoute结论条目中的指示信息.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class RuleRouteRecheckActionArgumentAttribute : Attribute
    {
        #region methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="srcInstruction">指示信息.</param>
        public RuleRouteRecheckActionArgumentAttribute(string srcInstruction)
        {
            // Null and empty both throw. Attribute constructors run when the attribute is read
            // through reflection, so an empty literal on a field fails at that read, not at
            // compile time.
            if (string.IsNullOrEmpty(srcInstruction))
            {
                throw new ArgumentNullException("srcInstruction");
            }

            this.instruction = srcInstruction;
        }
        #endregion

        #region properties
        /// <summary>
        /// 获取指示信息.
        /// </summary>
        public string Instruction
        {
            get
            {
                return this.instruction;
            }
        }
        #endregion

        #region field
        /// <summary>
        /// The constructor always replaces this default, because it rejects empty input.
        /// </summary>
        private string instruction = string.Empty;
        #endregion
    }
}
