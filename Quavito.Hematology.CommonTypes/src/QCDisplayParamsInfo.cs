/*
 * Keeps, for each QCDisplayParamType, the list of parameter names shown for QC. A new instance
 * starts with an empty list for every type in QCParamDisplaySetTypeHelper.ValidQcParamOrderTypes.
 * Only the dictionary is a data member; the Modify flag is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qc.example/")]
    public class QCDisplayParamsInfo
    {
        Boolean modify = false;

        public QCDisplayParamsInfo()
        {
        }

        public QCDisplayParamsInfo(Dictionary<QCDisplayParamType, List<String>> srcDisplayParams)
        {
            // The field initializer has already run, and this replaces its result. ToDictionary
            // builds a new dictionary, but each List value is the same instance as in the source.
            // A null argument makes ToDictionary throw ArgumentNullException.
            qcDisplayParams = srcDisplayParams.ToDictionary(p => p.Key, p => p.Value);
        }

        public Boolean Modify
        {
            get { return modify; }
            set { modify = value; }
        }

        [DataMember]
        public Dictionary<QCDisplayParamType, List<String>> QCDisplayParams
        {
            get { return qcDisplayParams; }
            set { qcDisplayParams = value; }
        }

        public List<String> GetQcDisplayParams(QCDisplayParamType channelType)
        {
            List<String> displayParams = null;
            // A missing key and a stored null list both fall through to a new empty list. That
            // list is not stored, so adding to it leaves this object unchanged.
            if (qcDisplayParams.TryGetValue(channelType,out displayParams) && displayParams != null)
            {
                return displayParams;
            }
            return new List<String>();
        }

        private Dictionary<QCDisplayParamType, List<String>> qcDisplayParams = InitQCDisplayParams();

        private static Dictionary<QCDisplayParamType, List<String>> InitQCDisplayParams()
        {
            Dictionary<QCDisplayParamType, List<String>> qcDisplayParams = new Dictionary<QCDisplayParamType, List<String>>();
            foreach (QCDisplayParamType type in QCParamDisplaySetTypeHelper.ValidQcParamOrderTypes)
            {
                qcDisplayParams[type] = new List<String>();
            }

            return qcDisplayParams;
        }
    }
}
