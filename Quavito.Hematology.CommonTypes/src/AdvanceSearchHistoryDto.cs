/*
 * Serializable holder for one saved advanced-search flag string, with value equality on that
 * string. Equality, hashing and ToString all depend only on searchFlagHistory, so two instances
 * holding the same text are interchangeable.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = Constants.DataContractNamespace)]
    public class AdvanceSearchHistoryDto : IEquatable<AdvanceSearchHistoryDto>
    {
        [DataMember]
        public string SearchFlagHistory
        {
            get { return this.searchFlagHistory; }
            set { this.searchFlagHistory = value; }
        }
        /// <summary>
        /// Starts as an empty string, but the string constructor and the setter accept null.
        /// </summary>
        private string searchFlagHistory = string.Empty;
        
        public AdvanceSearchHistoryDto()
        {
        }
        public AdvanceSearchHistoryDto(string searchFlagHistory)
        {
            this.searchFlagHistory = searchFlagHistory;
        }

        public AdvanceSearchHistoryDto(AdvanceSearchHistoryDto src)
        {
            // Reads src's field directly with no null check.
            this.searchFlagHistory = src.searchFlagHistory;
        }
        
        #region IEquatable<AdvanceSearchHistoryDto> 成员

        public bool Equals(AdvanceSearchHistoryDto other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            // Ordinal string comparison; two null strings compare equal.
            return this.searchFlagHistory == other.searchFlagHistory;
        }
        #endregion

        public static bool operator ==(AdvanceSearchHistoryDto obj1, AdvanceSearchHistoryDto obj2)
        {
            return ObjectHelper.Equals<AdvanceSearchHistoryDto>(obj1, obj2);
        }
        public static bool operator !=(AdvanceSearchHistoryDto obj1, AdvanceSearchHistoryDto obj2)
        {
            return !ObjectHelper.Equals<AdvanceSearchHistoryDto>(obj1, obj2);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AdvanceSearchHistoryDto);
        }
        public override int GetHashCode()
        {
            // A null string hashes to 0, matching Equals, which treats two null strings as equal.
            if (this.searchFlagHistory != null)
            {
                return this.searchFlagHistory.GetHashCode();
            }
            return 0;
        }
        public object Clone()
        {
            // The new instance shares the same string, which is immutable, so the copy cannot be
            // changed through the original.
            AdvanceSearchHistoryDto copy = new AdvanceSearchHistoryDto();
            copy.searchFlagHistory = this.searchFlagHistory;
            return copy;
        }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "AdvanceSearchHistoryDto(searchFlagHistory={0})", this.searchFlagHistory);
        }
    }
}
