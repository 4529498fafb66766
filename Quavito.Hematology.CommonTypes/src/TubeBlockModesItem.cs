/*
 * Pairs one blocked analyze mode string with the reason it is blocked. Equality, hashing and
 * cloning are all based on these two fields, with == and != going through ObjectHelper.Equals.
 */
using System;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 禁止模式的封装:类型表征了禁止模式的要求
    /// 只用于禁止测试流程，考虑到和警示的区别，并明确要求对单一模式的区分
    /// </summary>
    public class TubeBlockModesItem : IEquatable<TubeBlockModesItem>, ICloneable
    {
        #region  AST the Only One Properties  Construction
        private TubeBlockModeReason blockReason;
        /// <summary>
        /// Starts as empty, so a default-constructed item has a non-null mode for GetHashCode.
        /// </summary>
        private string blockedMode = string.Empty;
        public TubeBlockModesItem() { }
        /// <summary>
        /// Rejects a null mode with ArgumentNullException; the BlockedMode setter makes no such
        /// check.
        /// </summary>
        public TubeBlockModesItem(string srcBlockedMode,TubeBlockModeReason srcBlockReason)
        {
            if (srcBlockedMode == null)
            {
                throw new ArgumentNullException("srcBlockedMode");
            }
            blockedMode = srcBlockedMode;
            blockReason = srcBlockReason;
        }

        public TubeBlockModesItem(TubeBlockModesItem src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            blockedMode = src.blockedMode;
            blockReason = src.blockReason;
        }

        public string BlockedMode
        {
            get { return blockedMode; }
            set { blockedMode = value; }
        }

        public TubeBlockModeReason BlockedReason
        {
            get { return blockReason; }
            set { blockReason = value; }
        }

        #endregion
        #region Operator
        public static bool operator ==(TubeBlockModesItem obj1, TubeBlockModesItem obj2)
        {
            return ObjectHelper.Equals<TubeBlockModesItem>(obj1, obj2);
        }

        public static bool operator !=(TubeBlockModesItem obj1, TubeBlockModesItem obj2)
        {
            return !ObjectHelper.Equals<TubeBlockModesItem>(obj1, obj2);
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // Goes through the copy constructor. Both fields are immutable values, a string and an
            // enum, so the clone does not depend on the source.
            return new TubeBlockModesItem(this);
        }
        #endregion

        #region IEquatable
        public bool Equals(TubeBlockModesItem other)
        {
            // Mode strings are compared with ordinal ==, and the reason must match exactly. The
            // same mode with RuleLimit and with a combined flag value therefore counts as two
            // different items.
            return !object.ReferenceEquals(other, null)
                && blockedMode == other.blockedMode
                && blockReason == other.blockReason;            
        }
        #endregion

        #region override Object
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubeBlockModesItem);
        }

        public override int GetHashCode()
        {
            // Hashes the mode only; equal items share their mode and therefore their hash.
            return blockedMode.GetHashCode();
        }        

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "TubeBlockModesItem(blockedMode={0}, blockReason={1})", blockedMode, blockReason);
        }
        #endregion
    }
}
