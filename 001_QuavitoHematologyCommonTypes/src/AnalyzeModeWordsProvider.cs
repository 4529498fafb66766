namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Process-wide table of analysis-mode codes. Each property returns a fixed code string, and
    /// ModeIdsMap pairs every code in AnalyzeModeWords.AllModes with its IDs from
    /// AnalyzeModeWords.GetIds.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class AnalyzeModeWordsProvider
    {
        /// <summary>
        /// Built during type initialization, which runs the modeIdsMap initializer and so calls
        /// into AnalyzeModeWords. An exception there surfaces as TypeInitializationException on
        /// first use of this class.
        /// </summary>
        private static AnalyzeModeWordsProvider instance = new AnalyzeModeWordsProvider();

        public static AnalyzeModeWordsProvider Instance
        {
            get
            {
                return AnalyzeModeWordsProvider.instance;
            }
        }

        /// <summary>
        /// The same dictionary object is returned on every read, so a change made through it is
        /// visible to every user of Instance.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> ModeIdsMap
        {
            get
            {
                return this.modeIdsMap;
            }
            // The empty setter lets DataContract serialization treat the property as read-write.
            // Any value assigned, including during deserialization, is discarded.
            set
            {
            }
        }

        [DataMember]
        public string C
        {
            get
            {
                return this.c;
            }
            set
            {
            }
        }

        [DataMember]
        public string CD
        {
            get
            {
                return this.cd;
            }
            set
            {
            }
        }

        [DataMember]
        public string CR
        {
            get
            {
                return this.cr;
            }
            set
            {
            }
        }

        [DataMember]
        public string CN
        {
            get
            {
                return this.cn;
            }
            set
            {
            }
        }

        [DataMember]
        public string CDR
        {
            get
            {
                return this.cdr;
            }
            set
            {
            }
        }

        [DataMember]
        public string CDN
        {
            get
            {
                return this.cdn;
            }
            set
            {
            }
        }

        [DataMember]
        public string CDNR
        {
            get
            {
                return this.cdnr;
            }
            set
            {
            }
        }

        [DataMember]
        public string R
        {
            get
            {
                return this.r;
            }
            set
            {
            }
        }

        [DataMember]
        public string CRP
        {
            get
            {
                return this.crp;
            }
            set
            {
            }
        }

        [DataMember]
        public string SM
        {
            get
            {
                return this.sm;
            }
            set
            {
            }
        }

        [DataMember]
        public string SMST
        {
            get
            {
                return this.smst;
            }
            set
            {
            }
        }

        [DataMember]
        public string CR8X
        {
            get
            {
                return this.cr8x;
            }
            set
            {
            }
        }

        [DataMember]
        public string CDR8X
        {
            get
            {
                return this.cdr8x;
            }
            set
            {
            }
        }

        [DataMember]
        public string A1C
        {
            get
            {
                return this.a1c;
            }
            set
            {
            }
        }

        [DataMember]
        public string A1CS
        {
            get
            {
                return this.a1cs;
            }
            set
            {
            }
        }

        [DataMember]
        public string A1CE
        {
            get
            {
                return this.a1ce;
            }
            set
            {
            }
        }

        [DataMember]
        public string A1CV
        {
            get
            {
                return this.a1cv;
            }
            set
            {
            }
        }

        [DataMember]
        public string SAA
        {
            get
            {
                return this.saa;
            }
            set
            {
            }
        }

        [DataMember]
        public string SAAD
        {
            get
            {
                return this.saad;
            }
            set
            {
            }
        }

        private readonly string c = "C";

        private readonly string cd = "CD";

        private readonly string cr = "CR";

        private readonly string cn = "CN";

        private readonly string cdr = "CDR";

        private readonly string cdn = "CDN";

        private readonly string cdnr = "CDNR";

        private readonly string r = "R";

        private readonly string crp = "CRP";

        private readonly string sm = "SM";

        private readonly string smst = "SMST";

        private readonly string cr8x = "CR8X";

        private readonly string cdr8x = "CDR8X";

        private readonly string a1c = "A1C";

        /// <summary>
        /// The property names drop the underscore (A1CS, A1CE, A1CV) but the codes keep it. Compare
        /// against these values, not the names.
        /// </summary>
        private readonly string a1cs = "A1C_S";

        private readonly string a1ce = "A1C_E";

        private readonly string a1cv = "A1C_V";

        private readonly string saa = "SAA";

        private readonly string saad = "SAAD";

        /// <summary>
        /// ToDictionary throws if AllModes holds a duplicate or null code, which would fail
        /// construction of Instance.
        /// </summary>
        private Dictionary<string, string> modeIdsMap =

            AnalyzeModeWords.AllModes.ToDictionary(m => m, m => AnalyzeModeWords.GetIds(m));
    }
}
