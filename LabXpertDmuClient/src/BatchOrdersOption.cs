/*
 * Carries a group of batch option values as one mutable object. Each property reads and writes its
 * own private field with no checks, so callers must validate values themselves, such as a negative
 * SampleCount or an empty StartSampleId.
 */
namespace LabXpertDmuClient
{
    public class BatchOrdersOption
    {
        public string Mode {
            get { return mode; }
            set { mode = value; }
        }
        public bool IsContainCrp { get { return isContainCrp; } set { isContainCrp = value; } }
        public bool IsContainSaa { get { return isContainSaa; } set { isContainSaa = value; } }
        public bool IsContainSMST { get { return isContainSMST; } set { isContainSMST = value; } }

        public bool IsContainA1C { get { return isContainA1C; } set { isContainA1C = value; } }

        public string StartSampleId {
            get { return startSampleId; }
            set { startSampleId = value; }
        }
        public int SampleCount { get { return sampleCount; } set { sampleCount = value; } }
        /// <summary>
        /// RackNo and TubeNo are nullable and start as null, so readers must handle the unset case
        /// before treating them as numbers.
        /// </summary>
        public int? RackNo { get { return rackNo; } set { rackNo = value; } }
        public int? TubeNo { get { return tubeNo; } set { tubeNo = value; } }
        /// <summary>
        /// Unlike Mode and StartSampleId, which start as empty strings, AnimalType stays null until
        /// it is assigned.
        /// </summary>
        public string AnimalType { get { return animalType; } set { animalType = value; } }


        private string mode = string.Empty;
        private bool isContainCrp;
        private bool isContainSaa;
        private bool isContainSMST;
        private string startSampleId = string.Empty;
        private int sampleCount;
        private int? rackNo = null;
        private int? tubeNo = null;
        private bool isContainA1C;
        private string animalType;
    }
}
