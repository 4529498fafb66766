/*
 * Tracks analyzers with a mismatched protocol version in one shared instance, keyed by serial
 * number with a name as value. FlagPopup rises by one each time an analyzer enters or leaves that
 * set. Both members are data-contract members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CoreDomains
{
    [DataContract(Namespace = "http://quavito.example/")]
    public class ProtocolVersionDismatchRecord
    {
        static ProtocolVersionDismatchRecord instance = new ProtocolVersionDismatchRecord();
        public static ProtocolVersionDismatchRecord Instance
        {
            get
            {
                return instance;
            }
        }
        private Dictionary<string, string> listDismatchAnalyzer = new Dictionary<string, string>();

        private int flagPopup = 0;
        [DataMember]
        public int FlagPopup
        {
            get
            {
                return flagPopup;
            }
            set
            {
                flagPopup = value;
            }
        }
        [DataMember]
        public Dictionary<string, string> ListDismatchAnalyzer
        {
            get
            {
                lock (this)
                {
                    return listDismatchAnalyzer;
                }
            }
        }

        public ProtocolVersionDismatchRecord()
        {
        }

        /// <summary>
        /// bMatch false adds an unknown serial and bMatch true removes a known one. A repeated
        /// report in the same state changes nothing, so two mismatch calls for one serial add it
        /// once and raise FlagPopup once.
        /// </summary>
        public void UpdateAnalyzerState(string serlNO, string name="",bool bMatch = true)
        {
            // Holding the lock keeps the lookup and the change together as one step.
            lock (this)
            {
                if (listDismatchAnalyzer.Keys.Contains(serlNO))
                {
                    if (bMatch)
                    {
                        listDismatchAnalyzer.Remove(serlNO);
                        ++flagPopup;
                    }
                }
                else
                {
                    if (!bMatch)
                    {
                        listDismatchAnalyzer.Add(serlNO,name);
                        ++flagPopup;
                    }
                }
            }
        }
    }
}
