/*
 * Carries a patient's or animal's basic identifying data as a data-contract type, with a copy
 * constructor that Clone reuses and a formatted ToString.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// DataContractSerializer does not run constructors when deserializing, so a member missing
    /// from the incoming data stays null instead of the empty string the parameterless constructor
    /// sets.
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class PatientBasicInfo : ICloneable
    {
        #region Constructors
        /// <summary>
        /// Starts every text field as an empty string, Age as null and AgeType as None, so code
        /// reading a newly built instance gets no null strings.
        /// </summary>
        public PatientBasicInfo()
        {
            this.PatientID = string.Empty;
            this.PatientName = string.Empty;
            this.PatientLastName = string.Empty;
            this.Gender = string.Empty;
            this.Age = null;
            this.AgeType = AgeType.None;
            this.Department = string.Empty;
            this.PatientArea = string.Empty;
            this.OwnerName = string.Empty;
            this.AnimalType = string.Empty;
            this.AnimalSpecies = string.Empty;
        }

        /// <summary>
        /// Copies all eleven properties; strings are immutable and Age is a nullable double, so
        /// those copies are independent of src.
        /// </summary>
        public PatientBasicInfo(PatientBasicInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.PatientID = src.PatientID;
            this.PatientName = src.PatientName;
            this.PatientLastName = src.PatientLastName;
            this.Gender = src.Gender;
            this.Age = src.Age;
            this.AgeType = src.AgeType;
            this.Department = src.Department;
            this.PatientArea = src.PatientArea;
            this.OwnerName = src.OwnerName;
            this.AnimalType = src.AnimalType;
            this.AnimalSpecies = src.AnimalSpecies;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Adding a property means giving it DataMember and adding it to the copy constructor and
        /// ToString as well, or it is left out of serialization or cloning.
        /// </summary>
        [DataMember]
        public string PatientID { get; set;
        }

        /// <summary>
        /// The name of patient
        /// </summary>
        [DataMember]
        public string PatientName { get; set; }

        /// <summary>
        /// The last name of patient
        /// </summary>
        [DataMember]
        public string PatientLastName { get; set; }

        /// <summary>
        /// The gender of the patient
        /// </summary>
        [DataMember]
        public string Gender { get; set; }

        /// <summary>
        /// The age of patient
        /// </summary>
        [DataMember]
        public double? Age { get; set; }

        /// <summary>
        /// The age unit of patient
        /// </summary>
        [DataMember]
        public AgeType AgeType { get; set; }

        /// <summary>
        /// The department of patient
        /// </summary>
        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// The patient area of patient
        /// </summary>
        [DataMember]
        public string PatientArea { get; set; }

        [DataMember]
        public string OwnerName { get; set; }

        [DataMember]
        public string AnimalType { get; set; }
        
        [DataMember]
        public string AnimalSpecies { get; set; }
        #endregion

        /// <summary>
        /// Creates a copy of this PatientBasicInfo.
        /// </summary>
        /// <returns>A copy of this PatientBasicInfo.</returns>
        public object Clone() 
        {
            // Returns a new instance through the copy constructor, typed as object as ICloneable
            // requires.
            return new PatientBasicInfo(this);
        }

        public override string ToString()
        {
            // A null Age prints as empty text, numbers follow the current culture, and
            // AnimalSpecies is shown after lookup through ResManager.GetString rather than as
            // stored, under the label AnimalSpeciesIds.
            return string.Format(CultureInfo.CurrentCulture, "PatientBasicInfo(PatientName={0}, PatientLastName = {1}, PatientID={2}, Gender={3}, Age={4}, AgeType={5}, Department={6}, PatientArea={7}, OwnerName={8}, AnimalType={9}, AnimalSpeciesIds={10})",
                                                            this.PatientName, this.PatientLastName, this.PatientID, this.Gender, this.Age, this.AgeType, this.Department, this.PatientArea, this.OwnerName, this.AnimalType, ResManager.GetString(this.AnimalSpecies));
        }
    }
}
