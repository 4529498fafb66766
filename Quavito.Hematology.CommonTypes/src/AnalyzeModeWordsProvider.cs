/*
 * Publishes one shared set of analysis-mode words as data contract properties, so they can be
 * serialized and read under fixed member names. Each string property reads and writes its own
 * private field, and each field starts as the mode code assigned to it below. ModeIdsMap pairs
 * every mode listed by AnalyzeModeWords.AllModes with the ids that AnalyzeModeWords.GetIds returns
 * for it, computed once when an object is built. State is held per object, but Instance hands
 * every caller the same object, so a setter called through it changes what every other reader of
 * Instance sees.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://datacontracts.example/")]
    public class AnalyzeModeWordsProvider
    {
        /// <summary>
        /// Built by the static initializer when the type is first used. The class declares no
        /// constructor, so the implicit public one still lets code create separate copies that
        /// start from the same defaults.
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
        /// Keys are mode words and values are their ids. The getter hands out the live dictionary,
        /// so a caller that edits it edits the shared map. The setter swaps in another dictionary
        /// reference and keeps no copy.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> ModeIdsMap
        {
            get
            {
                return this.modeIdsMap;
            }
            // DataContractSerializer creates a client's copy without running the field
            // initializers, so the setters store the server's values.
            set
            {
                this.modeIdsMap = value;
            }
        }

        /// <summary>
        /// Each string property below is a data member under its property name, so the serialized
        /// name stays fixed even though the value it carries can differ from that name.
        /// </summary>
        [DataMember]
        public string C
        {
            get
            {
                return this.c;
            }
            set
            {
                this.c = value;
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
                this.cd = value;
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
                this.cr = value;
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
                this.cn = value;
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
                this.cdr = value;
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
                this.cdn = value;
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
                this.cdnr = value;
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
                this.r = value;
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
                this.crp = value;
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
                this.sm = value;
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
                this.smst = value;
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
                this.cr8x = value;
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
                this.cdr8x = value;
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
                this.a1c = value;
            }
        }

        /// <summary>
        /// The property names A1CS, A1CE and A1CV have no underscore, but their values A1C_S, A1C_E
        /// and A1C_V do.
        /// </summary>
        [DataMember]
        public string A1CS
        {
            get
            {
                return this.a1cs;
            }
            set
            {
                this.a1cs = value;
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
                this.a1ce = value;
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
                this.a1cv = value;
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
                this.saa = value;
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
                this.saad = value;
            }
        }

        /// <summary>
        /// These initializers give the default words to an object made with new. The fields are not
        /// data members themselves, so serialization reads and writes them only through the
        /// properties above.
        /// </summary>
        private string c = "C";

        private string cd = "CD";

        private string cr = "CR";

        private string cn = "CN";

        private string cdr = "CDR";

        private string cdn = "CDN";

        private string cdnr = "CDNR";

        private string r = "R";

        private string crp = "CRP";

        private string sm = "SM";

        private string smst = "SMST";

        private string cr8x = "CR8X";

        private string cdr8x = "CDR8X";

        private string a1c = "A1C";

        private string a1cs = "A1C_S";

        private string a1ce = "A1C_E";

        private string a1cv = "A1C_V";

        private string saa = "SAA";

        private string saad = "SAAD";

        /// <summary>
        /// Runs once for each constructed object and calls GetIds once per mode, so the map is a
        /// snapshot taken at that moment. ToDictionary throws ArgumentException if AllModes yields
        /// the same mode twice. For the static Instance, that failure would surface as a
        /// TypeInitializationException.
        /// </summary>
        private Dictionary<string, string> modeIdsMap =

            AnalyzeModeWords.AllModes.ToDictionary(m => m, m => AnalyzeModeWords.GetIds(m));
    }
}
