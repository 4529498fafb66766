/*
 * Holds the day's prompt list together with a serial-number flag and a version string, as a
 * serializable model with value semantics. Cloning goes through the copy constructor, which clones
 * each PromptModel, so the copy's list can be changed without touching the source. Equality
 * compares the flag, the version and the prompt list via
 * CollectionAdditory.UniqueCollectionEquals, and the hash uses only Version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab.example/")]
    public class PromptCollectionModel : ICloneable, IEquatable<PromptCollectionModel>
    {
        private bool isUsingSerialNo;

        public PromptCollectionModel()
        {
            this.IsUsingSerialNo = false;
            this.Version = string.Empty;
            this.TodayPromptInfos = new List<PromptModel>();
        }

        public PromptCollectionModel(PromptCollectionModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.isUsingSerialNo = src.isUsingSerialNo;
            this.Version = src.Version;
            // A null source list becomes an empty list, so a clone always has a non-null
            // TodayPromptInfos. Items are cloned one by one, so a null item in the source list
            // would throw a NullReferenceException here.
            this.TodayPromptInfos = src.TodayPromptInfos == null ? new List<PromptModel>() :
                src.TodayPromptInfos.Select(p => (PromptModel)p.Clone()).ToList();
        }

        [DataMember]
        public bool IsUsingSerialNo
        {
            get
            {
                return this.isUsingSerialNo;
            }

            set
            {
                this.isUsingSerialNo = value;
            }
        }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public List<PromptModel> TodayPromptInfos { get; set; }

        public static bool operator ==(PromptCollectionModel obj1, PromptCollectionModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(PromptCollectionModel obj1, PromptCollectionModel obj2)
        {
            // != is defined as the negation of ==, so the two operators cannot disagree.
            return !(obj1 == obj2);
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            return new PromptCollectionModel(this);
        }

        #endregion

        #region Implementation of IEquatable<PromptCollectionModel>

        public bool Equals(PromptCollectionModel other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Version is compared with string ==, which is ordinal and treats two nulls as equal.
            return this.IsUsingSerialNo == other.IsUsingSerialNo &&
                this.Version == other.Version &&
                CollectionAdditory.UniqueCollectionEquals(this.TodayPromptInfos, other.TodayPromptInfos);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PromptCollectionModel);
        }

        #endregion

        public override int GetHashCode()
        {
            // Hashing only Version stays consistent with Equals, because equal models must have
            // equal Version. A null Version hashes to 0.
            if (this.Version != null)
            {
                return this.Version.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            // TodayPromptInfos is formatted with List's own ToString, which shows the type name
            // rather than the prompts.
            return string.Format(CultureInfo.CurrentCulture, 
                "PromptCollectionModel(IsUsingSerialNo={0}, Version={1}, TodayPromptInfos={2})",
                this.IsUsingSerialNo, this.Version, this.TodayPromptInfos);
        }
    }
}
