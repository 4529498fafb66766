/*
 * Builds default consistency group names by joining a first part with a per-IVD-type postfix. The
 * first part is a configured prefix for single-IVD groups and the analyzer name for flow-line
 * groups. Numeric suffixes are then added until the name differs from every existing group's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.CoreDomains
{
    public class ConsistencyGroupServiceOption
    {
        string singleIVDsGroupNamePrefix = string.Empty;
        Dictionary<ConsistencyIVDType, String> groupNamePostfixDict = new Dictionary<ConsistencyIVDType, string>();
        public enum ConsistencyGroupType
        {
            None = 0,
            SingleIvdSet = 1,

            FlowLineIvdSet = 2

        }

        /// <summary>
        /// The dictionary is kept by reference, so later changes the caller makes to it affect the
        /// names produced.
        /// </summary>
        public ConsistencyGroupServiceOption(String singleIVDsGroupNamePrefix,
            Dictionary<ConsistencyIVDType, String> groupNamePostfix)
        {

            this.singleIVDsGroupNamePrefix = singleIVDsGroupNamePrefix;
            this.groupNamePostfixDict = groupNamePostfix;

        }

        public String SingleIvDsGroupNamePrefix
        {
            get { return this.singleIVDsGroupNamePrefix; }
            set { this.singleIVDsGroupNamePrefix = value; }
        }

        public Dictionary<ConsistencyIVDType, String> GroupNamePostfixDict
        {
            get { return this.groupNamePostfixDict; }
            set { this.groupNamePostfixDict = value; }
        }

        public String CreateDefaultConsistencyGroupName(ConsistencyGroupType groupType, ConsistencyIVDType ivdType, string analyzerName, List<ConsistencyGroupModel> groups)
        {
            if ((groupType == ConsistencyGroupType.None)                
                || (ivdType == ConsistencyIVDType.None))
            {
                return string.Empty;
            }
            string groupName = string.Empty;
            // With the shown enum members, any group type other than SingleIvdSet reaching here is
            // FlowLineIvdSet, which uses the analyzer name.
            string str1 = (ConsistencyGroupType.SingleIvdSet == groupType) ? singleIVDsGroupNamePrefix : analyzerName;
            string str2 = groupNamePostfixDict.ContainsKey(ivdType) ? groupNamePostfixDict[ivdType] ?? string.Empty: string.Empty;
            // str2 is never null after the ?? fallbacks, so a null first part (prefix or analyzer
            // name) is the only case that leaves the name empty.
            if (str1 != null && str2 != null)
            {
                groupName = String.Format("{0}_{1}", str1, str2);
            }
            if (groups == null || groups.Count == 0)
            {
                return groupName;
            }
            int i=0;
            // Each retry appends to the previous name. With prefix P and postfix Q, if P_Q and
            // P_Q_1 are both taken, the loop yields P_Q_1_2.
            while (null!= groups.FirstOrDefault(n=> n.GroupName.Equals(groupName)))
            {
                i++;
                groupName = String.Format("{0}_{1}", groupName, i);
            }
            return groupName;
        }
    }
}
