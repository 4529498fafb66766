/*
 * Pairs a parameter name and a point-selection condition with a lost-rule code, as a data-contract
 * type that can be copied and compared by content. The main constructor rejects a null or empty
 * name, and Clone builds a copy through the copy constructor. Equality needs all three fields to
 * match, the hash reads only the name, and the == and != operators delegate to
 * ObjectHelper.Equals.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class QCParamLostRuleCode
    {
        /// <summary>
        /// The empty name and the All condition are set only by constructors that run the field
        /// initializers. DataContractSerializer creates instances without running them, so a
        /// deserialized object keeps whatever the payload supplies.
        /// </summary>
        private string name = string.Empty;
        private QCPointSelectCondition condition = QCPointSelectCondition.All;
        private QCLostRuleCode lostRoleCode;

        public QCParamLostRuleCode()
        { }

        public QCParamLostRuleCode(string name, QCPointSelectCondition condition, QCLostRuleCode lostRoleCode)
        {
            // Null and empty names are both rejected with ArgumentNullException. The Name setter
            // performs no such check.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            this.name = name;
            this.condition = condition;
            this.lostRoleCode = lostRoleCode;
        }

        public QCParamLostRuleCode(QCParamLostRuleCode src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.name = src.name;
            this.condition = src.condition;
            this.lostRoleCode = src.lostRoleCode;
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [DataMember]
        public QCPointSelectCondition Condition
        {
            get
            {
                return this.condition;
            }
            set
            {
                this.condition = value;
            }
        }

        [DataMember]
        public QCLostRuleCode LostRoleCode
        {
            get
            {
                return this.lostRoleCode;
            }
            set
            {
                this.lostRoleCode = value;
            }
        }

        public static bool operator ==(QCParamLostRuleCode obj1, QCParamLostRuleCode obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCParamLostRuleCode obj1, QCParamLostRuleCode obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Builds the copy through the copy constructor, which copies the name, the condition and
        /// the code one by one.
        /// </summary>
        public object Clone()
        {
            return new QCParamLostRuleCode(this);
        }

        public bool Equals(QCParamLostRuleCode other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The name is compared ordinally. For example, two codes whose names differ only in
            // letter case are unequal even when the condition and code match.
            return this.name == other.name && this.condition == other.condition && this.lostRoleCode == other.lostRoleCode;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCParamLostRuleCode);
        }

        public override int GetHashCode()
        {
            // The hash comes from the name alone, which Equals also compares, so equal codes hash
            // alike.
            return this.name.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "QCParamLostRuleCode(name={0}, condition={1}, lostRoleCode={2})",
                this.name, this.condition, this.lostRoleCode);
        }
    }
}
