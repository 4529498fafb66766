/*
 * Describes how a test on a blocked tube is to be handled: a block reason plus an untyped extra.
 * When the reason is RuleLimit, the extra is read as a mode string. PolicyMerge combines an old
 * and a new policy, joining their two mode strings only when both are RuleLimit. Equality, cloning
 * and hashing all go through the reason and the extra.
 */
using System;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 对禁止测试样本执行测试和其他功能操作时的策略
    /// </summary>

    public class TubeBlockActionPolicy : IEquatable<TubeBlockActionPolicy>, ICloneable
    {
        #region  响应属性

        private TubeBlockModeReason blockReason;
        public TubeBlockActionPolicy() { }
        /// <summary>
        /// The extra passes through ExtraClone, which returns it unchanged.
        /// </summary>
        public TubeBlockActionPolicy(TubeBlockModeReason srcBlockReason, object srcExtra)
        {
            blockReason = srcBlockReason;
            extra = ExtraClone(srcBlockReason, srcExtra);
        }

        /// <summary>
        /// Copies the reason and the extra. The extra is the same object as the source's, so a
        /// mutable extra is shared between the two policies.
        /// </summary>
        public TubeBlockActionPolicy(TubeBlockActionPolicy src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            blockReason = src.blockReason;
            extra = ExtraClone(src.blockReason, src.extra);
        }

        public TubeBlockModeReason BlockReason
        {
            get { return blockReason; }
            set { blockReason = value; }
        }

        private object extra;

        public object Extra
        {
            get { return extra; }
            set { extra = value; }
        }

        #endregion

        #region Operator
        public static bool operator ==(TubeBlockActionPolicy obj1, TubeBlockActionPolicy obj2)
        {
            return ObjectHelper.Equals<TubeBlockActionPolicy>(obj1, obj2);
        }

        public static bool operator !=(TubeBlockActionPolicy obj1, TubeBlockActionPolicy obj2)
        {
            return !ObjectHelper.Equals<TubeBlockActionPolicy>(obj1, obj2);
        }
        #endregion
        #region Policy自己的逻辑
        /// <summary>
        /// Whenever either policy is null, or the two reasons differ, the new policy itself is
        /// returned; a null new policy therefore gives null. Only two RuleLimit policies are merged
        /// into a new instance.
        /// </summary>
        public static TubeBlockActionPolicy PolicyMerge(
            TubeBlockActionPolicy oldPolicy,
            TubeBlockActionPolicy newPolicy)
        {
            if (null == oldPolicy || null == newPolicy)
            {
                return newPolicy;
            }
            if (oldPolicy.blockReason != newPolicy.blockReason)
            {
                return newPolicy;
            }
            switch (oldPolicy.blockReason)
            {
                case TubeBlockModeReason.RuleLimit:
                    // A non-string or null extra is treated as an empty mode string. The two
                    // strings are then combined by AnalyzeModeWords.PromptModes, old first and new
                    // second.
                    string oldStr = oldPolicy.extra as string;
                    string nowStr = newPolicy.extra as string;
                    oldStr = string.IsNullOrEmpty(oldStr) ? string.Empty : oldStr;
                    nowStr = string.IsNullOrEmpty(nowStr) ? string.Empty : nowStr;
                    return new TubeBlockActionPolicy(newPolicy.blockReason, AnalyzeModeWords.PromptModes(oldStr, nowStr));
                // The combined InstrumentLimit and RuleLimit reason takes the new policy
                // unchanged, as do AutoTinyWholeBloodLimit and every other reason.
                case TubeBlockModeReason.InstrumentLimit | TubeBlockModeReason.RuleLimit:
                case TubeBlockModeReason.AutoTinyWholeBloodLimit:
                default:
                    return newPolicy;
            }
        }
        #endregion
        #region ICloneable
        /// <summary>
        /// No case of the switch changes anything. For every reason, the assignment after the
        /// switch returns srcExtra itself.
        /// </summary>
        private object ExtraClone(TubeBlockModeReason reason, object srcExtra)
        {
            object extra = null;
            switch (reason)
            {
                case TubeBlockModeReason.RuleLimit:
                    break;
                case TubeBlockModeReason.InstrumentLimit | TubeBlockModeReason.RuleLimit:
                    break;
                case TubeBlockModeReason.AutoTinyWholeBloodLimit:
                    break;
                default:
                    break;
            }
            extra = srcExtra;
            return extra;
        }

        public object Clone()
        {
            return new TubeBlockActionPolicy(this);
        }
        #endregion

        #region IEquatable
        public bool Equals(TubeBlockActionPolicy other)
        {
            return !object.ReferenceEquals(other, null)
                && blockReason == other.blockReason
                && ExtraEqual(blockReason, extra, other.extra);
        }

        /// <summary>
        /// The reason plays no part in the outcome. object.Equals treats two null extras as equal
        /// and otherwise calls the first extra's Equals.
        /// </summary>
        private bool ExtraEqual(TubeBlockModeReason reason, object srcExtra, object desExtra)
        {
            switch (reason)
            {
                case TubeBlockModeReason.RuleLimit:
                    break;
                case TubeBlockModeReason.InstrumentLimit | TubeBlockModeReason.RuleLimit:
                    break;
                case TubeBlockModeReason.AutoTinyWholeBloodLimit:
                    break;
                default:
                    break;
            }
            return object.Equals(srcExtra, desExtra);
        }
        #endregion

        #region IGNORE
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubeBlockActionPolicy);
        }

        public override int GetHashCode()
        {
            // Hashes on the reason, which Equals compares, so equal policies hash alike.
            return (int)blockReason;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "TubeBlockActionPolicy(blockReason={0}, extra={1})", blockReason, extra);
        }
        #endregion
    }
}
