/*
 * Exposes four fixed emergency-priority words through one shared instance as data contract
 * members. The values come only from the field initializers, because every setter ignores what it
 * is given.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://datacontracts.example/")]
    public class SampleEmergencyWordsProvider
    {
        private static SampleEmergencyWordsProvider instance = new SampleEmergencyWordsProvider();

        public static SampleEmergencyWordsProvider Instance
        {
            get
            {
                return SampleEmergencyWordsProvider.instance;
            }
        }

        [DataMember]
        public string EmergencyNone
        {
            get
            {
                return this.emergencyNone;
            }
            // The setter discards its value but has to exist, since DataContractSerializer
            // requires a data member property to have both get and set accessors.
            set
            {
            }
        }

        [DataMember]
        public string EmergencySTAT
        {
            get
            {
                return this.emergencySTAT;
            }
            set
            {
            }
        }

        [DataMember]
        public string EmergencyASAP
        {
            get
            {
                return this.emergencyASAP;
            }
            set
            {
            }
        }

        [DataMember]
        public string EmergencyRoutine
        {
            get
            {
                return this.emergecyRoutine;
            }
            set
            {
            }
        }

        /// <summary>
        /// These fields carry no DataMember attribute and are never assigned after construction.
        /// </summary>
        private string emergencyNone = "";

        private string emergencySTAT = "STAT";

        private string emergencyASAP = "ASAP";

        private string emergecyRoutine = "Routine";
    }
}
