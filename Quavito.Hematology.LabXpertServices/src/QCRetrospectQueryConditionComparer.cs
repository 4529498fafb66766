/*
 * Treats two QC retrospect query conditions as equal when their LotNo strings are equal, with no
 * other field compared. Hashing also uses LotNo, so both methods agree, and a null LotNo hashes to
 * 0.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public class QCRetrospectQueryConditionComparer : IEqualityComparer<QCRetrospectQueryCondition>
    {
        private static QCRetrospectQueryConditionComparer instance = new QCRetrospectQueryConditionComparer();

        public static QCRetrospectQueryConditionComparer Instance
        {
            get
            {
                return QCRetrospectQueryConditionComparer.instance;
            }
        }

        public bool Equals(QCRetrospectQueryCondition obj1, QCRetrospectQueryCondition obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            // Only one side can be null here, since two nulls already returned true above.
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.LotNo == obj2.LotNo;
        }

        public int GetHashCode(QCRetrospectQueryCondition obj)
        {
            return obj.LotNo == null ? 0 : obj.LotNo.GetHashCode();
        }
    }
}
