using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// StartTest_Ok is pinned to 0 and the others follow in order. Inserting a value renumbers the
    /// ones after it.
    /// </summary>
    public enum CheckResult : int
    {
        StartTest_Ok = 0,
        StartTest_Empty,
        StartTest_NoSuitableTube        
    }

    public static class MatchResultHelper
    {
        /// <summary>
        /// Matched, ExpMatched and Repeat count as success; every other MatchResult does not.
        /// </summary>
        public static bool IsOK(this MatchResult result)
        {
            return result == MatchResult.Matched || result == MatchResult.ExpMatched || result == MatchResult.Repeat;
        }
    }

    /// <summary>
    /// The analyze modes still to run on a sample or tube, with how they are to be run.
    /// </summary>
    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class TestItems : ICloneable
    {
        private List<string> remainTestItems = new List<string>();

        private TestItemsExtra extra = new TestItemsExtra();

        public TestItems()
        {
        }

        public TestItems(List<string> remainTestItems, RerunDevicePolicy devicePolicy, bool dilute, bool multiQuantity)
        {
            this.remainTestItems = remainTestItems;
            this.DevicePolicy = devicePolicy;
            this.Dilute = dilute;
            this.MultiQuantity = multiQuantity;
        }

        /// <summary>
        /// A copy of other, with its own list of modes and its own extra.
        /// </summary>
        public TestItems(TestItems other)
            : this(other.remainTestItems == null ? null : new List<string>(other.remainTestItems), other.DevicePolicy, other.Dilute, other.MultiQuantity)
        {
            this.extra = other.extra == null ? null : new TestItemsExtra(other.extra.SmearSource);
        }

        [DataMember]
        public List<string> RemainTestItems
        {
            get { return this.remainTestItems; }
            set { this.remainTestItems = value; }
        }

        /// <summary>
        /// The remaining modes joined into one mode string ("C+CRP"); empty when there are none.
        /// </summary>
        public string RemainTestItemsString
        {
            get { return this.remainTestItems == null ? string.Empty : AnalyzeModeWords.JoinMode(this.remainTestItems.ToArray()); }
        }

        /// <summary>
        /// True when no analyze mode remains to be run.
        /// </summary>
        public bool IsRemainTestItemsEmpty
        {
            get { return this.remainTestItems == null || this.remainTestItems.Count == 0; }
        }

        [DataMember]
        public RerunDevicePolicy DevicePolicy { get; set; }

        [DataMember]
        public bool Dilute { get; set; }

        [DataMember]
        public bool MultiQuantity { get; set; }

        [DataMember]
        public TestItemsExtra Extra
        {
            get { return this.extra; }
            set { this.extra = value; }
        }

        public object Clone()
        {
            var ret = (TestItems)this.MemberwiseClone();
            ret.remainTestItems = this.remainTestItems == null ? null : new List<string>(this.remainTestItems);
            ret.extra = this.extra == null ? null : new TestItemsExtra(this.extra.SmearSource);
            return ret;
        }

        public override string ToString()
        {
            return string.Format("TestItems(RemainTestItems={0}, DevicePolicy={1}, Dilute={2}, MultiQuantity={3}, Extra={4})",
                this.RemainTestItemsString, this.DevicePolicy, this.Dilute, this.MultiQuantity, this.extra);
        }
    }

    /// <summary>
    /// Extra information of the test items: where the smear item came from.
    /// </summary>
    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class TestItemsExtra
    {
        public TestItemsExtra()
        {
        }

        public TestItemsExtra(ItemSource smearSource)
        {
            this.SmearSource = smearSource;
        }

        [DataMember]
        public ItemSource SmearSource { get; set; }

        public override string ToString()
        {
            return string.Format("TestItemsExtra(SmearSource={0})", this.SmearSource);
        }
    }
}
