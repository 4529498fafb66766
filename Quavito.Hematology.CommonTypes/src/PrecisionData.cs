/*
 * Nested shapes for precision statistics: a serial holds batches, each batch holds lots with
 * number and expiry, and each lot holds per-parameter Precision rows whose statistics are kept as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public class HcpGroupStatPi
    {
        public string Serial { get; set; }
        public List<QcBatchPrecesion> Batches { get; set; }
    }

    public class QcBatchPrecesion
    { 
        public string Batch { get; set; }
        public List<QcLotPrecesion> LotPrecision { get; set; }
    }

    public class QcLotPrecesion
    {
        public string LotNo;
        public DateTime Expiry;

        public List<Precision> Precise { get; set; }
    }

    public class Precision
    {
        /// <summary>
        /// Starts every text property as empty rather than null, so HasPI and other readers never
        /// meet a null string unless one is assigned later.
        /// </summary>
        public Precision()
        {
            Name = string.Empty;
            PI = string.Empty;
            InnerSD = string.Empty;
            GroupSD = string.Empty;
            Count = string.Empty;
            Prompt = string.Empty;
        }
        public string Name { get; set; }
        public string PI { get; set; }
        public string InnerSD { get; set; }
        public string GroupSD { get; set; }
        public string Count { get; set; }
        public string Prompt { get; set; }

        /// <summary>
        /// True only when PI is non-empty and parses as a double under invariant culture with any
        /// number style, e.g. "1.5" passes, "n/a" fails; the parsed number is discarded.
        /// </summary>
        public bool HasPI
        {
            get
            {
                double value = 0d;
                return !string.IsNullOrEmpty(this.PI)
                    && double.TryParse(this.PI, System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.InvariantCulture, out value);
            }
        }
    }
}
