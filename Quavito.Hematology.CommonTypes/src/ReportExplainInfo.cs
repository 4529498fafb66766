/*
 * Holds report explanation texts. Each ReportExplainInfoNode has an alarm, the text to print for
 * it, a print flag and three explanation strings, and ReportExplainInfo groups a list of nodes
 * under an instrument type. Both classes are plain data contracts with copy constructors; the node
 * copy takes all six values, while the ReportExplainInfo copy shares its node list with the
 * source.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class ReportExplainInfoNode
    {
        private string alarm = string.Empty;
        private string alarmPrint = string.Empty;
        /// <summary>
        /// New nodes are printed unless told otherwise, and their string fields start empty, not
        /// null.
        /// </summary>
        private bool isPrint = true;
        private string reportExplainCat = string.Empty;
        private string reportExplainDog = string.Empty;
        private string reportExplainOther = string.Empty;

        public ReportExplainInfoNode()
        {

        }

        public ReportExplainInfoNode(ReportExplainInfoNode node)
        {
            // A null node throws NullReferenceException here, because there is no argument check.
            this.alarm = node.alarm;
            this.alarmPrint = node.alarmPrint;
            this.isPrint = node.isPrint;
            this.reportExplainCat = node.reportExplainCat;
            this.reportExplainDog = node.reportExplainDog;
            this.reportExplainOther = node.reportExplainOther;
        }

        /// <summary>
        /// Arguments come in the order alarm, ReportExplainDog, ReportExplainCat,
        /// ReportExplainOther, which differs from the field order, so positional calls must follow
        /// this list.
        /// </summary>
        public ReportExplainInfoNode(string alarm,string reportExplainDog,string reportExplainCat,string reportExplainOther
            ,string alarmPrint = null,bool isPrint = true)
        {
            this.alarm = alarm;
            // Leaving out alarmPrint makes the printed text the alarm itself: new
            // ReportExplainInfoNode("A", "d", "c", "o") has AlarmPrint "A" and IsPrint true, while
            // passing an empty string keeps it empty.
            this.alarmPrint = alarmPrint == null ? alarm : alarmPrint;
            this.isPrint = isPrint;
            this.reportExplainCat = reportExplainCat;
            this.reportExplainDog = reportExplainDog;
            this.reportExplainOther = reportExplainOther;
        }

        [DataMember]
        public string Alarm
        {
            get
            {
                return alarm;
            }
            set
            {
                alarm = value;
            }
        }

        [DataMember]
        public string AlarmPrint
        {
            get
            {
                return alarmPrint;
            }
            set
            {
                alarmPrint = value;
            }
        }

        [DataMember]
        public bool IsPrint
        {
            get
            {
                return isPrint;
            }
            set
            {
                isPrint = value;
            }
        }

        [DataMember]
        public string ReportExplainCat
        {
            get
            {
                return reportExplainCat;
            }
            set
            {
                reportExplainCat = value;
            }
        }

        [DataMember]
        public string ReportExplainDog
        {
            get
            {
                return reportExplainDog;
            }
            set
            {
                reportExplainDog = value;
            }
        }

        [DataMember]
        public string ReportExplainOther
        {
            get
            {
                return reportExplainOther;
            }
            set
            {
                reportExplainOther = value;
            }
        }
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly, unlike the public
    /// node type.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    class ReportExplainInfo
    {
        /// <summary>
        /// Starts null; nothing in this class creates the list.
        /// </summary>
        private List<ReportExplainInfoNode> lstReportExplain;
        private string instrumentType = string.Empty;
        public ReportExplainInfo()
        {

        }

        public ReportExplainInfo(ReportExplainInfo info)
        {
            this.instrumentType = info.instrumentType;
            // Copies the list reference, not the list, so adding or removing nodes through either
            // object changes both, and the node objects themselves are shared as well.
            this.lstReportExplain = info.lstReportExplain;
        }

        [DataMember]
        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
            }
        }

        [DataMember]
        public List<ReportExplainInfoNode> LstReportExplain
        {
            get
            {
                return this.lstReportExplain;
            }
            set
            {
                this.lstReportExplain = value;
            }
        }
        
    }
}
