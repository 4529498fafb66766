namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.Utility;
    
    /// <summary>
    /// 提示信息实体
    /// </summary>
    public class PromptInfo : ICloneable, IEquatable<PromptInfo>
    {
        /// <summary>
        /// 序列号、样本编号、管架位置、试管位置为空否，显示该占位符
        /// </summary>
        public const string Placement = "/";

        /// <summary>
        /// 序列化为字符串时，分割符
        /// </summary>
        private readonly string Spliter = "<P>";
        
        /// <summary>
        /// 样本序列号
        /// </summary>
        private string serialNo = string.Empty;

        #region 构造函数

        /// <summary>
        /// 初始化类实例
        /// </summary>
        public PromptInfo()
        {
            // Every list and string starts non-null so Equals, ToString and QosItemString can read
            // them directly. CreateTime is stamped from DateTimeHelper.Now here, and Equals
            // compares it.
            this.FlowLineIdentifiers = new List<string>();
            this.SampleIdentify = string.Empty;
            this.SampleID = string.Empty;
            this.SerialNo = string.Empty;
            this.TubePos = string.Empty;
            this.RackID = string.Empty;
            this.CreateTime = DateTimeHelper.Now;
            this.QosItems = new List<RunType>();
            this.DevicePolicy = RerunDevicePolicy.Invalid;
            this.Dilute = false;
            this.MultiQuantity = false;
            this.Mode = string.Empty;
            this.Reason = string.Empty;
            this.Suggest = string.Empty;
        }

        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="src">
        /// 待复制的实例
        /// </param>
        /// <remarks>
        /// src不能为null
        /// </remarks>
        public PromptInfo(PromptInfo src)
        {
            // Clone depends on this constructor, so a null source is rejected up front rather than
            // failing halfway through the copy.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Fresh lists, so adding to or removing from the copy's identifiers or QosItems leaves
            // the source untouched. A null list on src makes the List constructor throw
            // ArgumentNullException.
            this.FlowLineIdentifiers = new List<string>(src.FlowLineIdentifiers);
            this.SampleIdentify = src.SampleIdentify;
            this.SampleID = src.SampleID;
            this.SerialNo = src.SerialNo;
            this.TubePos = src.TubePos;
            this.RackID = src.RackID;
            this.CreateTime = src.CreateTime;

            this.QosItems = new List<RunType>(src.QosItems);
            this.DevicePolicy = src.DevicePolicy;
            this.Dilute = src.Dilute;
            this.MultiQuantity = src.MultiQuantity;
            this.Mode = src.Mode;

            this.Reason = src.Reason;
            this.Suggest = src.Suggest;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 流水线标识列表
        /// </summary>
        public List<string> FlowLineIdentifiers { get; set; }

        /// <summary>
        /// 样本识别
        /// </summary>
        public string SampleIdentify { get; set; }

        /// <summary>
        /// 样本编号/核对码
        /// </summary>
        public string SampleID { get; set; }

        /// <summary>
        /// 样本序列号
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                serialNo = value;
            }
        }

        /// <summary>
        /// 架上样本位置
        /// </summary>
        public string TubePos { get; set; }

        /// <summary>
        /// 试管架ID
        /// </summary>
        public string RackID { get; set; }

        /// <summary>
        /// 提示信息产生的时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// The run types behind this prompt. QosItemString is their text form, and assigning
        /// QosItemString replaces this list.
        /// </summary>
        public List<RunType> QosItems { get; set; }

        /// <summary>
        /// LIS设备策略
        /// </summary>
        public RerunDevicePolicy DevicePolicy { get; set; }

        public string Mode { get; set; }

        /// <summary>
        /// 稀释模式
        /// </summary>
        public bool Dilute { get; set; }

        public bool MultiQuantity { get; set; }

        /// <summary>
        /// QosItems属性的字符串形式
        /// </summary>
        public string QosItemString
        {
            get
            {
                // A null or empty list becomes an empty string, which the setter reads back as an
                // empty list. Enum values are joined by name, e.g. a list holding only
                // BloodRoutine gives "BloodRoutine" with no separator.
                if (QosItems == null || QosItems.Count <= 0)
                {
                    return string.Empty;
                }

                return string.Join(this.Spliter, this.QosItems);
            }

            set
            {
                // The list is always replaced, so assigning null or an empty string clears
                // QosItems instead of keeping the old items.
                QosItems = new List<RunType>();
                if (!string.IsNullOrEmpty(value))
                {
                    // RemoveEmptyEntries drops empty segments left by doubled or trailing
                    // separators, so "BloodRoutine<P><P>" yields one item. Segments that do not
                    // parse as a RunType are skipped silently, and name matching is
                    // case-sensitive.
                    string[] runtypes = value.Split(new string[] { Spliter }, StringSplitOptions.RemoveEmptyEntries);
                    RunType runType = RunType.BloodRoutine;
                    foreach (string type in runtypes)
                    {
                        if (Enum.TryParse(type, out runType))
                        {
                            QosItems.Add(runType);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 提示信息原因
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// 建议（消除方法）
        /// </summary>
        public string Suggest { get; set; }

        #endregion

        #region 公共静态方法

        /// <summary>
        /// 获取序列号，如果为空，为"/"
        /// </summary>
        /// <param name="info">
        /// 样本信息
        /// </param>
        /// <returns>
        /// 样本的序列号字符串
        /// </returns>
        public static string GetSerialNo(SampleInfo info)
        {
            // A null info and an empty serial number both give the "/" placeholder, so a display
            // never shows a blank.
            string value = info == null ? string.Empty : info.SerialNumber;
            return string.IsNullOrEmpty(value) ? Placement : value;
        }

        /// <summary>
        /// 获取位置序号
        /// </summary>
        public static string GetTubePosition(TubePosition position)
        {
            // As with the serial number, a null position and an empty position string both give
            // the "/" placeholder.
            string value = position == null ? string.Empty : position.GetTubePosString();
            return string.IsNullOrEmpty(value) ? Placement : value;
        }

        #endregion

        #region 实现ICloneable接口
        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if equal</returns>
        public static bool operator ==(PromptInfo obj1, PromptInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="obj1">invocation target</param>
        /// <param name="obj2">argument</param>
        /// <returns>true if unequal</returns>
        public static bool operator !=(PromptInfo obj1, PromptInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements ICloneable.Clone() interface
        /// </summary>
        /// <returns>clone object</returns>
        public object Clone()
        {
            // Clone copies through the copy constructor, so the clone gets its own lists but
            // shares the immutable strings.
            return new PromptInfo(this);
        }

        #endregion

        #region IEquatable<PromptInfo>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public bool Equals(PromptInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Every property takes part, CreateTime included. A clone equals its source, but two
            // prompts built separately for the same sample differ when their creation times
            // differ.
            return CollectionAdditory.UniqueCollectionEquals(this.FlowLineIdentifiers, other.FlowLineIdentifiers)
                && this.SampleIdentify == other.SampleIdentify
                && this.SampleID == other.SampleID
                && this.SerialNo == other.SerialNo
                && this.TubePos == other.TubePos
                && this.RackID == other.RackID
                && this.CreateTime == other.CreateTime
                && CollectionAdditory.UniqueCollectionEquals(this.QosItems, other.QosItems)
                && this.DevicePolicy == other.DevicePolicy
                && this.Mode == other.Mode
                && this.Dilute == other.Dilute
                && this.MultiQuantity == other.MultiQuantity
                && this.Reason == other.Reason
                && this.Suggest == other.Suggest;
        }
        #endregion

        #region object overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PromptInfo);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="PromptInfo"/>.</returns>
        public override int GetHashCode()
        {
            // Only the identifier count feeds the hash, and a null list hashes to 0. Changing that
            // list while the object is a key in a dictionary or set changes its hash under it.
            if (this.FlowLineIdentifiers != null)
            {
                return this.FlowLineIdentifiers.Count;
            }

            return 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Lists are joined with "+" rather than the "<P>" separator, so this text cannot be
            // fed back into QosItemString. MultiQuantity is placeholder 13, after Suggest, so new
            // arguments must keep the order of the placeholders.
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture, 
                "PromptInfo(FlowLineIdentify={0}, SampleIdentify={1}, SampleID={2}, SerialNo={3}, TubePos={4}, RackID={5}, CreateTime={6}, QosItems={7}, DevicePolicy={8}, Mode={9}, Dilute={10}, Reason={11}, Suggest={12}, MultiQuantity={13})",
                string.Join("+", this.FlowLineIdentifiers),
                this.SampleIdentify,
                this.SampleID,
                this.SerialNo,
                this.TubePos,
                this.RackID,
                this.CreateTime,
                string.Join("+", this.QosItems.ToArray()),
                this.DevicePolicy,
                this.Mode,
                this.Dilute,
                this.Reason, 
                this.Suggest,
                this.MultiQuantity);
        }
        #endregion
    }
}
