/*
 * Builds an equality-comparable summary of one test rack, holding its identifier, numeric ID and a
 * creation time. It is built either from a group of sample summaries or by later overwriting it
 * from a single sample. The group constructor takes the identifier and ID from the first sample,
 * then scans every sample for the smallest time tied to that identifier. UpdateRackSummary
 * replaces all three values from one sample. Equality compares all three values, while the hash
 * code depends on the identifier alone.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 试管架摘要信息类.
    /// </summary>
    public class RackSummary : IEquatable<RackSummary>
    {
        #region Constructors

        /// <summary>
        /// 无参数构造函数.
        /// </summary>
        public RackSummary()
        {
        }

        /// <summary>
        /// 此构造函数通过试管架样本集合来创建此类的实例.
        /// </summary>
        /// <param name="srcSampleGroup">试管架样本集合</param>
        public RackSummary(List<SampleSummary> srcSampleGroup)
        {
            // A null group is rejected, but an empty one is accepted and leaves the identifier
            // empty and both the ID and creation time null.
            if (srcSampleGroup == null)
            {
                throw new ArgumentNullException("srcSampleGroup");
            }

            if (srcSampleGroup.Count > 0)
            {
                // Only the first sample supplies the identifier and ID; the other samples are not
                // consulted for these two values and only contribute times.
                rackIdentifier = srcSampleGroup[0].LastestTestRackIdentifier;
                rackId = srcSampleGroup[0].LastestTestRackID;

                DateTime? earliestRackCreateTime = null;
                DateTime? sampleLastestFirstTestTime = null;
                foreach (var sampleSummary in srcSampleGroup)
                {
                    // Each sample is asked for its time under the rack identifier chosen above, so
                    // that identifier must be set before this loop starts.
                    sampleLastestFirstTestTime = sampleSummary.GetEarliestTestTime(rackIdentifier);

                    // A positive result means the running value sorts after this sample's time by
                    // DateTime.Compare, so the smaller time is kept; e.g. a running 10:05 against
                    // 09:40 gives a positive result and 09:40 replaces it. How a null on either
                    // side ranks is left to the helper.
                    if (ObjectHelper.CompareNullableNullNoprior<DateTime>(
                                earliestRackCreateTime,
                                sampleLastestFirstTestTime, DateTime.Compare) > 0)
                    {
                        earliestRackCreateTime = sampleLastestFirstTestTime;
                    }
                }
                this.rackCreateTime = earliestRackCreateTime;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// 获取试管架ID.
        /// </summary>
        public int? RackId
        {
            get
            {
                return this.rackId;
            }
        }

        /// <summary>
        /// 获取试管架创建时间.
        /// </summary>
        public DateTime? RackCreateTime
        {
            get
            {
                return this.rackCreateTime;
            }
        }

        /// <summary>
        /// 获取试管架标识符.
        /// </summary>
        public string RackIdentifier
        {
            get
            {
                return this.rackIdentifier;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// 重载"=="操作符.
        /// </summary>
        /// <param name="obj1">RackSummary对象</param>
        /// <param name="obj2">RackSummary对象</param>
        /// <returns>相等返回true,不等返回false</returns>
        public static bool operator ==(RackSummary obj1, RackSummary obj2)
        {
            // Both operators go through the same helper call, so != is always the exact negation
            // of ==.
            return ObjectHelper.Equals<RackSummary>(obj1, obj2);
        }

        /// <summary>
        /// 重载"!="操作符.
        /// </summary>
        /// <param name="obj1">RackSummary对象</param>
        /// <param name="obj2">RackSummary对象</param>
        /// <returns>相等返回false,不等返回true</returns>
        public static bool operator !=(RackSummary obj1, RackSummary obj2)
        {
            return !ObjectHelper.Equals<RackSummary>(obj1, obj2);
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// 判断是否与另一个<seealso cref="RackSummary"/>实例相同.
        /// </summary>
        /// <param name="other">另一个<seealso cref="RackSummary"/>实例</param>
        /// <returns>如果相同返回true, 否则返回false</returns>
        public bool Equals(RackSummary other)
        {
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }
            // All three values must match: identifiers compare by string value, and two null IDs
            // or two null times count as equal under lifted nullable equality.
            if ((this.rackIdentifier == other.rackIdentifier) &&
               (this.rackCreateTime == other.rackCreateTime) &&
               (this.rackId == other.rackId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Aka. <seealso cref="Object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">同基类描述</param>
        /// <returns>同基类描述</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RackSummary);
        }

        /// <summary>
        /// Aka. <seealso cref="Object.GetHashCode()"/>
        /// </summary>
        /// <returns>同基类描述</returns>
        // NOTE, 重写了 Equals, 则同时也需要重写 GetHashCode 好保证哈希表可以正确运行
        public override int GetHashCode()
        {
            // Only the identifier feeds the hash, which stays consistent with Equals because equal
            // instances share an identifier; a null identifier hashes to 0.
            string identifier = Object.ReferenceEquals(this, null) ? string.Empty : this.rackIdentifier;
            return identifier != null ? identifier.GetHashCode() : 0;
        }

        /// <summary>
        /// 提供类的可读性字符串.
        /// </summary>
        /// <returns>可读性字符串</returns>
        public override string ToString()
        {
            // Formats with the current culture, so the creation time's text varies with the
            // machine's locale.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                   "RackSummary(rackIdentifier={0}, rackId={1}, rackCreateTime={2}.)",
                   this.rackIdentifier, this.rackId, this.rackCreateTime);
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// 更新试管架摘要信息.
        /// </summary>
        /// <param name="sampleSummary">样本摘要信息</param>
        public void UpdateRackSummary(SampleSummary sampleSummary)
        {
            // A null sample is ignored silently rather than clearing the summary.
            if (sampleSummary != null)
            {
                this.rackIdentifier = sampleSummary.LastestTestRackIdentifier;
                this.rackId = sampleSummary.LastestTestRackID;
                // Runs after the identifier is overwritten, so the lookup uses the new sample's
                // rack; unlike the group constructor, the time comes from this one sample with no
                // minimum taken. The hash depends on the identifier, so an instance should not be
                // updated while it is a key in a hash-based collection.
                this.rackCreateTime = sampleSummary.GetEarliestTestTime(rackIdentifier);
            }
        }

        #endregion

        #region Fields

        private string rackIdentifier = string.Empty;
        private int? rackId;
        private DateTime? rackCreateTime;

        #endregion
    }
}
