/*
 * Records reagent details as a serializable, cloneable value object: the type, a batch number,
 * three optional dates, an operator name, a volume and a day count. Clone goes through the copy
 * constructor, which copies every field. Equals compares all eight fields, so a clone equals its
 * source until either one is changed. GetHashCode uses only the reagent type, which keeps it
 * consistent with Equals but gives every object of one type the same hash. Each property passes
 * straight through to its backing field with no validation.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = Namespaces.DEFAULT)]
  
    public class ReagentObject :
        ICloneable,
        IEquatable<ReagentObject>
    {
        ReagentType reagentType;
        /// <summary>
        /// Batch number and operator start as empty strings, the integers start at 0 and the dates
        /// start as null.
        /// </summary>
        string batchno = string.Empty;
        DateTime? validdate;
        DateTime? opendate;
        DateTime? invaliddate;
        string operater = string.Empty;
        /// <summary>
        /// There is no unit or range check on the volume or the day count; any int, including a
        /// negative one, is stored as given.
        /// </summary>
        int volumn;
        int validdays;

        public ReagentObject()
        {

        }
        public ReagentObject(ReagentObject src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.reagentType = src.reagentType;
            this.batchno = src.batchno;
            // DateTime is a value type, so this gives the same result as plain assignment: null
            // stays null and a date is copied unchanged.
            this.validdate = src.validdate == null ? null : new DateTime?(src.validdate.Value);
            this.opendate = src.opendate == null ? null : new DateTime?(src.opendate.Value);
            this.invaliddate = src.invaliddate == null ? null : new DateTime?(src.invaliddate.Value);
            this.operater = src.operater;
            this.volumn = src.volumn;
            this.validdays = src.validdays;
        }
        [DataMember]
        public ReagentType ReagentType 
        {
            get
            {
                return this.reagentType;
            }
            set
            {
                this.reagentType = value;
            }
        }
        [DataMember]
        public string Batchno
        {
            get
            {
                return this.batchno;
            }
            set
            {
                this.batchno = value;
            }
        }
        [DataMember]
        public DateTime? Validdate
        {
            get
            {
                return this.validdate;
            }
            set
            {
                this.validdate = value;
            }
        }
        [DataMember]
        public DateTime? Opendate 
        {
            get
            {
                return this.opendate;
            }
            set
            {
                this.opendate = value;
            }
        }
        [DataMember]
        public DateTime? Invaliddate 
        {
            get
            {
                return this.invaliddate;
            }
            set
            {
                this.invaliddate = value;
            }
        }
        /// <summary>
        /// Serialized under the property name Operator, while the backing field and the ToString
        /// label spell it operater.
        /// </summary>
        [DataMember]
        public string Operator 
        {
            get
            {
                return this.operater;
            }
            set
            {
                this.operater = value;
            }
        }

        [DataMember]
        public int Volumn
        {
            get
            {
                return this.volumn;
            }
            set
            {
                this.volumn = value;
            }
        }

        [DataMember]
        public int Validdays 
        {
            get
            {
                return this.validdays;
            }
            set
            {
                this.validdays = value;
            }
        }
        
        public static bool operator ==(ReagentObject obj1, ReagentObject obj2)
        {
            return ObjectHelper.Equals<ReagentObject>(obj1, obj2);
        }

        public static bool operator !=(ReagentObject obj1, ReagentObject obj2)
        {
            return !ObjectHelper.Equals<ReagentObject>(obj1, obj2);
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new ReagentObject(this);
        }

        #endregion

        #region IEquatable<ReagentObject> 成员

        /// <summary>
        /// Dates compare through lifted nullable equality: two nulls match, a null does not match a
        /// date, and two dates match when their ticks are equal, whatever their DateTimeKind.
        /// Strings compare ordinally and case-sensitively.
        /// </summary>
        public bool Equals(ReagentObject other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.reagentType == other.reagentType &&
                this.batchno == other.batchno &&
                this.validdate == other.validdate &&
                this.opendate == other.opendate &&
                this.invaliddate == other.invaliddate &&
                this.operater == other.operater && 
                this.volumn == other.volumn &&
                this.validdays == other.validdays;
        }

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReagentObject);
        }

        /// <summary>
        /// Reads the ReagentType property instead of the field; both give the same value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ReagentType.GetHashCode();
        }

        public override string ToString()
        {
            // Null dates print as empty text, while set dates and numbers use the current
            // culture's formatting.
            return string.Format(
                CultureInfo.CurrentCulture,
          "ReagentObject(reagentType={0}, batchno={1}, validdate={2}, opendate={3}, invaliddate={4}, operater={5}, volumn={6}, validdays={7})",
                this.reagentType,
                this.batchno,
                this.validdate,
                this.opendate,
                this.invaliddate,
                this.operater,
                this.volumn,
                this.validdays);
        }

        #endregion Object


    }
}
