/*
 * Carries the four blood-smear order settings as a data contract, so DataContractSerializer
 * exchanges exactly the four [DataMember] properties; CellaVisionOrderSetupConfig.ToDto and
 * FromDto copy them across one to one.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labxpert.example/")]
    public class CellaVisionOrderSetupConfigDto
    {
        public CellaVisionOrderSetupConfigDto()
        {
        }

        /// <summary>
        /// These match the config class defaults, with 100 written as a literal; they apply when
        /// the object is created with new, and DataContractSerializer does not run them when
        /// deserializing.
        /// </summary>
        bool isWbcModeUse = true;
        bool isRbcModeUse = true;
        bool isPltModeUse = true;
        int cellaVisionWbcCount = 100;

        [DataMember]
        public bool IsWBCModeUse
        {
            get { return isWbcModeUse; }
            set { isWbcModeUse = value; }
        }


        [DataMember]
        public bool IsRBCModeUse
        {
            get { return isRbcModeUse; }
            set { isRbcModeUse = value; }
        }

        [DataMember]
        public bool IsPLTModeUse
        {
            get { return isPltModeUse; }
            set { isPltModeUse = value; }
        }

        [DataMember]
        public int CellaVisionWBCCount
        {
            get { return cellaVisionWbcCount; }
            set { cellaVisionWbcCount = value; }
        }

    }
}
