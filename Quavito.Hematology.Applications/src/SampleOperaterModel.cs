/*
 * Carries the operator-side state of a sample as a data contract: readers, editor, remaining test
 * items, rerun options and the error run state flag. IsDirty has no DataMember, so it is not
 * serialized and marks local changes only. The copy constructor backs Clone; it gives the copy new
 * lists for readers and remaining items while sharing the UserInfo objects inside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本操作信息类,它包含样本操作员信息
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class SampleOperaterModel : ICloneable
    {
        #region Fields

        private List<ReportType> remainItemsRelatedReportTypes = new List<ReportType>();

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults are no editor, empty lists, an unlimited rerun device policy and every flag
        /// false.
        /// </summary>
        public SampleOperaterModel()
        {
            this.IsDirty = false;
            this.Readers = new List<UserInfo>();
            this.Editer = null;
            this.RemainTestItems = new List<string>();
            this.DevicePolicyRB = RerunDevicePolicy.Unlimit;
            this.DiluteRB = false;
            this.MultiQuantity = false;
            this.HasErrorRunState = false; // 检测进度
            SupportDilute = false;
        }

        public SampleOperaterModel(SampleOperaterModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.IsDirty = src.IsDirty;
            // Requires src.Readers to be non-null, since Select throws on null. The list is new,
            // but its UserInfo items are the same objects as in src.
            this.Readers = src.Readers.Select(m => m).ToList();
            this.Editer = src.Editer;
            // A null list stays null in the copy instead of becoming empty.
            this.RemainTestItems = src.RemainTestItems == null
                                       ? null
                                       : new List<string>(src.RemainTestItems);
            this.DevicePolicyRB = src.DevicePolicyRB;
            this.DiluteRB = src.DiluteRB;
            this.MultiQuantity = src.MultiQuantity;
            this.HasErrorRunState = src.HasErrorRunState;
            this.SupportDilute = src.SupportDilute;
        }

        public bool IsDirty { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [DataMember]
        public List<UserInfo> Readers { get; set; }

        /// <summary>
        /// 审核者
        /// </summary>
        [DataMember]
        public UserInfo Editer { get; set; }

        /// <summary>
        /// 剩余测试项目
        /// </summary>
        [DataMember]
        public List<string> RemainTestItems { get; set; }

        /// <summary>
        /// 剩余测试报告类型
        /// </summary>
        [DataMember]
        public List<ReportType> RemainItemsRelatedReportTypes
        {
            // Recomputed on every read from RemainTestItems. Each item is mapped to its group and
            // then to a report type, and Distinct drops repeats, so two items in the same group
            // yield one report type. The empty setter ignores any assigned value, including one
            // set during deserialization.
            get
            {
                var ret = new List<ReportType>();
                if (this.RemainTestItems == null)
                {
                    return ret;
                }

                ret = this.RemainTestItems.Select(
                    r => ReportTypeHelper.GetReport(AnalyzeModeWords.GetGroup(r))).Distinct().ToList();
                return ret;
            }

            set { }
        }

        /// <summary>
        /// 复检策略选择
        /// </summary>
        [DataMember]
        public RerunDevicePolicy DevicePolicyRB { get; set; }

        /// <summary>
        /// 对检测数值是否进行稀释
        /// </summary>
        [DataMember]
        public bool DiluteRB { get; set; }

        /// <summary>
        /// 额外检测一管
        /// </summary>
        [DataMember]
        public bool MultiQuantity { get; set; }

        /// <summary>
        /// 检测进度中是否存在状态为Aborted或者Error的模式项
        /// </summary>
        [DataMember]
        public bool HasErrorRunState { get; set; }

        [DataMember] public bool SupportDilute { get; set; }

        #endregion

        #region ICloneable methods

        /// <summary>
        /// Returns a new instance whose lists can be changed without touching this instance's
        /// lists.
        /// </summary>
        public object Clone()
        {
            return new SampleOperaterModel(this);
        }

        #endregion
    }
}
