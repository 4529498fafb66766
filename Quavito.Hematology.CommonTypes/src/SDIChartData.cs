/*
 * Nested shapes for SDI chart statistics: a serial, lot and group hold QC samples, and each sample
 * holds its analysis time and per-parameter SdiAnalyzeRecord rows, whose result and group figures
 * are kept as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public class HcpGroupStatSdi
    { 
        public string Serial { get; set; }
        public string LotNo { get; set; }
        public string LotRevision { get; set; }
        public string GroupId { get; set; }
        public List<HcpQcSample> QcSamples { get; set; }
    }

    public class HcpQcSample
    {
        public DateTime AnalyzeTime { get; set; }
        public List<SdiAnalyzeRecord> AnalyzeRecords { get; set; }
    }

    public class SdiAnalyzeRecord
    {
        /// <summary>
        /// Sets every text property to empty so none starts as null; an empty SDI makes HasSdi
        /// false.
        /// </summary>
        public SdiAnalyzeRecord()
        {
            ParamName = string.Empty;
            Unit = string.Empty;
            Result = string.Empty;
            GroupMean = string.Empty;
            GroupSD = string.Empty;
            SDI = string.Empty;
            Count = string.Empty;
            Prompt = string.Empty;
        }

        public string ParamName { get; set; }
        public string Unit { get; set; }
        public string Result { get; set; }
        public string GroupMean { get; set; }
        public string GroupSD { get; set; }
        public string SDI { get; set; }
        public string Count { get; set; }
        public string Prompt { get; set; }

        /// <summary>
        /// True only when SDI is non-empty and parses as a double under invariant culture with any
        /// number style, e.g. "-0.8" passes while "" and "---" fail; the parsed number is not kept.
        /// </summary>
        public bool HasSdi
        {
            get
            {
                double value = 0d;
                return !string.IsNullOrEmpty(this.SDI) 
                    && double.TryParse(this.SDI, System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.InvariantCulture, out value);
            }
        }
    }
}
