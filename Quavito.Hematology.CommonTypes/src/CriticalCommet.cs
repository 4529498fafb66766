/*
 * Records a comment on a result that fell in the critical range: the flag, the tester, the
 * clinician, the note and its time. It has a copying Clone and a ToString that lists all five
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果在危急区域的评论
    /// </summary>
    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class CriticalCommet:ICloneable
    {
        /// <summary>
        /// Starts every text field at empty rather than null, so a fresh instance has no null
        /// strings. CommentTime stays DateTime.MinValue until it is assigned.
        /// </summary>
        public CriticalCommet()
        {
            CriticalTag = false;
            Tester = string.Empty;
            Clinician = string.Empty;
            Comment = string.Empty;
            CommentTime = DateTime.MinValue;
        }

        /// <summary>
        /// 结果是否处于危险区
        /// </summary>
        [DataMember]
        public bool CriticalTag { get; set; }

        /// <summary>
        /// 检测人姓名
        /// </summary>
        [DataMember]
        public string Tester { get; set; }

        /// <summary>
        /// 临床人员
        /// </summary>
        [DataMember]
        public string Clinician { get; set; }

        /// <summary>
        /// 备注内容
        /// </summary>
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// 备注时间
        /// </summary>
        [DataMember]
        public DateTime CommentTime { get; set; }

        #region ICloneable Members

        /// <summary>
        /// Copies all five properties into a new instance. String references are shared, but
        /// strings are immutable, and the DateTime is a value copied outright.
        /// </summary>
        public object Clone()
        {
            CriticalCommet srcCloneComment = new CriticalCommet()
            {
                CriticalTag = this.CriticalTag,
                Tester = this.Tester,
                Clinician = this.Clinician,
                Comment = this.Comment,
                CommentTime = this.CommentTime
            };
            return srcCloneComment;
        }
        #endregion

        public override string ToString()
        {
            return string.Format("CriticalTag = {0}, Tester = {1},Clinician = {2},Comment = {3},CommentTime = {4}", CriticalTag, Tester, Clinician, Comment, CommentTime);
        }
    }
}
