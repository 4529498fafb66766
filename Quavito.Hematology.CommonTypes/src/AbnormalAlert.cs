using Quavito.Hematology.Utility;
using System.Runtime.Serialization;
namespace Quavito.Hematology.CommonTypes
{
    /*
     * Result Alert
     */
    /// <summary>
    /// It's the Alert type for result. for the measure errors, please see "MisMatchType.cs.
    /// </summary>
    [DataContract(Namespace = "http://analyzer.example/")]
    public enum AbnormalAlert
    {
        /// <summary>
        /// invalid
        /// </summary>
        [EnumMemberAttribute()]
        Invalid = -1,
        //--- Morphology
        /// <summary>
        /// Displays if scattergram histograms for background and foreground WBC sample file exceeds the threshold value defined in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_SCATTER_ABNORMAL)]
        [AbnormalAlert("IDS_ALERT_SCATTER_ABN", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        WbcScatterAbnormal = 0,
        /// <summary>
        /// Displays when the WBC count is above the high limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_LEUCOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        WbcfLeukocytosis = 1,
        /// <summary>
        /// Displays when the WBC count is below the low limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOPENIA)]
        [AbnormalAlert("IDS_ALERT_LEUCOPENIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        WbcLeukocypenia = 2,
        /// <summary>
        /// Displays if the NEUT(%) count is above the upper neutrophil limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_NEUTROPHILIA)]
        [AbnormalAlert("IDS_ALERT_NEUTROPHILIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Neutrophilia = 3,
        /// <summary>
        /// Displays if the NEUT(%) count is below the lower neutrophil limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_NEUTROPENIA)]
        [AbnormalAlert("IDS_ALERT_NEUTROPENIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Neutropenia = 4,
        /// <summary>
        /// Displays if the LYMPH(%) count is above the upper lymphocyte limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LYMPHOCYOSIS)]
        [AbnormalAlert("IDS_ALERT_LYMPHOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Lymphocytosis = 5,
        /// <summary>
        /// Displays if the LYMPH(%) count is below the lower lymphocyte limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LYMPHOPENIA)]
        [AbnormalAlert("IDS_ALERT_LYMPHOPENIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Lymphopenia = 6,
        /// <summary>
        /// Displays if the MONO(%) count is above the upper monocyte limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_MONOCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_MONOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Monocytosis = 7,
        /// <summary>
        /// Displays if the EO(%) count is above the upper eosinophil limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_EOSINOPHILIA)]
        [AbnormalAlert("IDS_ALERT_EOSINOPHILIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Eosinophilia = 8,
        /// <summary>
        /// Displays if the BASO(%) count is above the upper basophil limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_BASOPHILIA)]
        [AbnormalAlert("IDS_ALERT_BASOPHILIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Diff)]
        Basophilia = 9,
        /// <summary>
        /// Displays when the patient's WBC differential in bone marrow indicates an abnormally low count for bands and juvenile cells.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LEFT_SHIFT)]
        [AbnormalAlert("IDS_ALERT_LEFT_SHIFT", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        LeftShift = 10,
        /// <summary>
        /// Displays when the IG(_number_) count is above the IG limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_IMMATURE_GRAN)]
        [AbnormalAlert("IDS_ALERT_IMM_GRAN", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        ImmatureGran = 11,
        /// <summary>
        /// Displays when the atypical lymph(%) count is above the atypical lymphocyte limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_ATYPICAL_LYMPH)]
        [AbnormalAlert("IDS_ALERT_LYMPHO", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        AtypicalLym = 12,
        /// <summary>
        /// Displays when RBC population which cannot be lysed is detected in the forward scattergram and the RBC Resist field is set at _number_, which is greater than 0.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_RESIST)]
        [AbnormalAlert("IDS_ALERT_RBC_RESIST", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        RbcLyseResist = 13,


        //--- RBC & PLT  ------------
        /// <summary>
        /// Displays when the RBC count is above the upper RBC limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_ERYTHROCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_ERYTHROCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Erythrocytosis = 14,
        /// <summary>
        /// Displays when the RDW(SD) count is above the RDW-SD limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_ANISOCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_ANISOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Anisocytosis = 15,
        /// <summary>
        /// Displays when the MCV count is above the MCV limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_MACROCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_MACROCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Macrocytosis = 16,
        /// <summary>
        /// Displays when the MCV count is below the MCV limit set in the project file.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_MICROCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_MICROCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Microcytosis = 17,
        /// <summary>
        /// Displays when a dimorphic RBC population is identified as follows by differential of NRBC.
        ///1.The NRBC-# count is below the grayzone limit for NRBC-#. 
        ///2.Two identifiable differential RBC populations are detected in the sample. 
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_DIMORPHIC_POPULATION)]
        [AbnormalAlert("IDS_ALERT_DIMOPHIC_POPULATION", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Dimorphologic = 18,
        /// <summary>
        /// Displays when the RBC count is below the lower RBC limit for the patient.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_ANEMIA)]
        [AbnormalAlert("IDS_ALERT_ANEMIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Anemia = 19,
        /// <summary>
        /// Displays when any of the following criteria is satisfied. 
        ///The MCHC count is below the MCHC limit set in the project file. 
        ///MSCV(%) leaps more than _number_ percentage points per _number_ days
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_HYPOCHROMIA)]
        [AbnormalAlert("IDS_ALERT_HYPOCHROMIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Hypochromia = 20,
        /// <summary>
        /// Displays when both of the following conditions are met. 
        ///The RBC Sac flag is enabled and set ON. 
        ///The Irregular RBC Lysis flag is enabled and RBC Lyse Resist flag is set ON.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_HGB_INTERFERE)]
        [AbnormalAlert("IDS_ALERT_HGB_INTER", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        HgbInterfere = 21,

        /// <summary>
        /// Displays when the PLT count is above the upper PLT limit for the patient. 
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_THROMBOCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_THROMBOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Thrombocytosis = 22,
        /// <summary>
        /// Displays when the PLT count is below the lower PLT limit for the patient. 
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_THROMBOCYTOPENIA)]
        [AbnormalAlert("IDS_ALERT_THROMBOCYTOPENIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Thrombocytopenia = 23,
        /// <summary>
        /// Displays when clumps are detected in a sample. 
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_CLUMP)]
        [AbnormalAlert("IDS_ALERT_PLT_CLUMP", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        PltClump = 24,

        //--- Counting -----------

        /// <summary>
        /// Displays when an error occurs in the differential channel.
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_DIFF_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_DIFF_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        DiffChannelError = 25,
        /// <summary>
        /// Displays when blasts are detected in a sample
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_BLASTS)]
        [AbnormalAlert("IDS_TABLEREVIEW_TRMICROCHECK_8", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Blasts = 26,
        /// <summary>
        /// Displays when an error occurs in the RBC channel.
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_RBC_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        RbcChannelError = 27,
        /// <summary>
        /// Displays when agglutination is detected in the RBC channel.
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_AGGULUTINATION)]
        [AbnormalAlert("IDS_ALERT_RBC_IAGGULUT", new[] { Group.BloodRoutine }, IsMeasureError = true)]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        RbcAgglutination = 28,
        /// <summary>
        /// Displays when iron deficiency is detected in a sample
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_IRON_DEFICIENCY)]
        [AbnormalAlert("IDS_ALERT_IRON_DEFICIENCY", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        IronDeficiency = 29,
        /// <summary>
        /// Displays when an error occurs in the PLT channel.
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_PLT_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        PltChannelError = 30,
        /// <summary>
        /// Displays when an error occurs in the basophil channel
/// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_BASO_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_BASO_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        BasoChannelError = 31,
        /// <summary>
        /// From here on, members have no summary, so their attributes describe them. Under
        /// DataContract with EnumMember, each member is serialized by its name, so renaming a
        /// member changes the serialized form even if its value stays the same.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RET_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_RET_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        RetChannelError = 32,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RET_SCATTER_ABN)]
        [AbnormalAlert("IDS_ALERT_SCATTER_ABN_RET", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        RetScatterAbnormal = 33,
        /// <summary>
        /// A Couting alert for the reticulocyte channel. Channel faults for the same channel use
        /// RetChannelError, and scatter problems use RetScatterAbnormal.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RETICULOCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_RETICULOCYTOSIS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Reticulocytosis = 34,
        /// <summary>
        /// The display key uses the IDS_FLAG prefix, as does RbcLowMCHC below, while most alerts
        /// here use IDS_ALERT.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_HIGHMCHC)]
        [AbnormalAlert("IDS_FLAG_HIGH_MCHC", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        RbcHighMCHC = 35,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_LOWMCHC)]
        [AbnormalAlert("IDS_FLAG_LOW_MCHC", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        RbcLowMCHC = 36,
        /// <summary>
        /// The NRBC channel has three alerts with three different categories: this one is Error,
        /// NrbcScatterAbnormal is Morphology, and NrbcPresent combines Morphology and Couting.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_NRBC_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_NRBC_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        NrbcChannelError = 37,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_NRBC_SCATTER_ABNORMAL)]
        [AbnormalAlert("IDS_ALERT_SCATTER_ABN_NRBC", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        NrbcScatterAbnormal = 38,
        /// <summary>
        /// The only member here whose category combines two values, Morphology and Couting, by
        /// bitwise OR. If those two values are distinct and nonzero, a test that compares the
        /// category for equality with a single value will not match this member. Test the bits
        /// instead.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_NRBC_PRESENT)]
        [AbnormalAlert("IDS_ALERT_PRESENT_NRBC", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology | AbnormalAlertType.Couting)]
        NrbcPresent = 39,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LYMPHOBLASTS)]
        [AbnormalAlert("IDS_ALERT_LYM_BLASTS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        LymphoBlasts = 40,
        /// <summary>
        /// The display key comes from the IDS_TABLEREVIEW set, as it does for Blasts. Changing that
        /// resource text changes this alert's label and every other place the key is used.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_NRBC)]
        [AbnormalAlert("IDS_TABLEREVIEW_NRBCS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        AbnNrbc = 41,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_LIPID_PARTICLES)]
        [AbnormalAlert("IDS_ALERT_WBC_LIP_PART", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        LipidParticles = 42,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_INFECTED)]
        [AbnormalAlert("IDS_ALERT_WBC_INFECTED", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        InfectedRbc = 43,
        //no provide by native set now
        [EnumMemberAttribute()]
        [AbnormalAlert("", new[] { Group.BloodRoutine })]
        RbcError = 44, //ui result item need use "rbc:false" to judge is error
        /// <summary>
        /// Mapped from the native ClogFlag code, but it displays the blood sensor key
        /// IDS_ALERT_BLOODSENSOR_ABN.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_CLOG)]
        [AbnormalAlert("IDS_ALERT_BLOODSENSOR_ABN", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        Clog = 45,
        //no provide by native
        [EnumMemberAttribute()]
        [AbnormalAlert("", new[] { Group.BloodRoutine })]
        HgbError = 46,
        /// <summary>
        /// Unlike RbcChannelError, this member has no NativeDataTransCommonAlert attribute, so it
        /// is tied to no native alert code. It shares the display key IDS_ALERT_RBC_CH_ERROR with
        /// RbcChannelError, so both show the same text and cannot be told apart by their label.
        /// </summary>
        [EnumMemberAttribute()]
        [AbnormalAlert("IDS_ALERT_RBC_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        RbcCHError = 47,
        /// <summary>
        /// Like RbcError, HgbError, PltError and PltoError, this member has an empty display key
        /// and no native code. The AbnormalAlert attribute gives it a group but no text.
        /// </summary>
        [EnumMemberAttribute()]
        [AbnormalAlert("", new[] { Group.BloodRoutine })]
        RetError = 48,  //ui result item need use "ret:false" to judge is error
        /// <summary>
        /// This member is tied to the native HgbChError code. The separate HgbError member above
        /// has no native mapping.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_HGB_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_HGB_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        HgbCHError = 49,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_FRAGMENTS)]
        [AbnormalAlert("IDS_ALERT_FRAGMENTS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        Fragments = 50,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_RBC_HISTOGRAM_ABN)]
        [AbnormalAlert("IDS_ALERT_DIS_ABN_RBC", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        RbcHist = 51,
        //no provide by native set now
        [EnumMemberAttribute()]
        [AbnormalAlert("", new[] { Group.BloodRoutine })]
        PltError = 52,//ui result item need use "plt:false||plto:false||pdw:false||mpv:false to judge is error
        //no provide by native
        [EnumMemberAttribute()]
        [AbnormalAlert("", new[] { Group.BloodRoutine })]
        PltoError = 53,
        /// <summary>
        /// This member is tied to the native PltoChError code. PltoError above has no native
        /// mapping and an empty key.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLTO_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_PLT_O_CH_ERROR", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        PltoCHError = 54,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_HISTOGRAM_ABN)]
        [AbnormalAlert("IDS_ALERT_DIS_ABN_PLT", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        PltHist = 55,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_SCATTER_ABN)]
        [AbnormalAlert("IDS_ALERT_SCATTER_ABN_PLT", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        PltScatter = 56,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_MICROCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_SMALL_PLATELETS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        PltMicro = 57,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_MACROCYTOSIS)]
        [AbnormalAlert("IDS_ALERT_BIG_PLATELETS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        PltLarge = 58,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_PLT_GIANT )]
        [AbnormalAlert("IDS_ALERT_PLATELETS", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        PltGiant = 59,
        /// <summary>
        /// Listed under BloodRoutine, Crp and SAA, the same groups as AspirationError and
        /// AspirationAbnormal. A1c is not among them.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_SYSTEM_ERROR)]
        [AbnormalAlert("IDS_ALERT_SYSTEM_EVENT", new[] { Group.BloodRoutine, Group.Crp, Group.SAA })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        SystError = 60,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_STATUS_LIMIT)]
        [AbnormalAlert("IDS_ALERT_STATUS_LIMIT", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        StatusAbn = 61,
        /// <summary>
        /// Counted as a Couting alert, the same category as the separate Anemia, Thrombocytopenia
        /// and WBC low count alerts.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_PANCYTOPENIA)]
        [AbnormalAlert("IDS_ALERT_PANCYTOPENIA", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Couting)]
        Pancytopenia = 62,

        /// <summary>
        /// Marked as a measure error and also given the Error category. IsMeasureError is set
        /// independently of the category, since RbcAgglutination is a measure error with the
        /// Couting category.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_BAND_NEU_SUSPECTED)]
        [AbnormalAlert("IDS_ALERT_BAND_NEU_SUSPECTED", new[] { Group.BloodRoutine }, IsMeasureError = true)]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        BandNeuSuspected = 63,

        /// <summary>
        /// Applies to BloodRoutine only. AspirationError and AspirationAbnormal also list Crp and
        /// SAA, so a CRP or SAA result can carry those two but not this one.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_ASPIRATION_LACK)]
        [AbnormalAlert("IDS_ALERT_ASPIRATION_LESS", new[] { Group.BloodRoutine }, IsMeasureError = true)]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        AspirationLack = 64,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_ASPIRATION_ERROR)]
        [AbnormalAlert("IDS_ALERT_ASPIRATION_LESS_ABNORMAL", new[] { Group.BloodRoutine, Group.Crp, Group.SAA }, IsMeasureError = true)]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        AspirationError = 65,

        //! CRP
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_CRP_ALERT_ABSORBFAIL)]
        [NativeDataTransConvertAlert(Libcommport.DataTransNativeMethods.CrpAlertType.FLAG_CRP_ALERT_ABSORBFAIL)]
        [AbnormalAlert("IDS_ALERT_CRPASPIRATION_ERROR", new[] { Group.Crp }, IsMeasureError = true)]
        CrpAspirationLack = 66,
        /// <summary>
        /// The CRP members carry two native mappings. One comes from the common AbnormalType list
        /// and the other from the CRP alert list through NativeDataTransConvertAlert. A new CRP
        /// alert needs both attributes to match its neighbours.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_CRP_ALERT_ANALYZEFAIL)]
        [NativeDataTransConvertAlert(Libcommport.DataTransNativeMethods.CrpAlertType.FLAG_CRP_ALERT_ANALYZEFAIL)]
        [AbnormalAlert("IDS_ALERT_CRP_CH_ERROR", new[] { Group.Crp })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        CrpCHError = 67,
        /// <summary>
        /// Like CrpAspirationLack and CrpNeedCali, this CRP member carries no AbnormalAlertType. It
        /// therefore falls into none of the counting, morphology, differential or error categories.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_CRP_ALERT_HCTINPUT)]
        [NativeDataTransConvertAlert(Libcommport.DataTransNativeMethods.CrpAlertType.FLAG_CRP_ALERT_HCTINPUT)]
        [AbnormalAlert("IDS_FLAG_HCT_ABNORMAL", new[] { Group.Crp })]
        CrpHctInput = 68,
        /// <summary>
        /// The display key uses the IDS_NEED_CALI prefix rather than IDS_ALERT. The member has no
        /// category.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_CRP_ALERT_NEEDCALI)]
        [NativeDataTransConvertAlert(Libcommport.DataTransNativeMethods.CrpAlertType.FLAG_CRP_ALERT_NEEDCALI)]
        [AbnormalAlert("IDS_NEED_CALI_ALARM", new[] { Group.Crp })]
        CrpNeedCali = 69,

        /// <summary>
        /// An analysis failure in the WNB channel is classed as Error. The scatter alert for the
        /// same channel, WnbScatterAbnormal, is classed as Morphology.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WNB_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_WNB_SYS_ABN", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        WnbAnalysisAbn = 70,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WNB_SCATTER_ABNORMAL)]
        [AbnormalAlert("IDS_ALERT_WNB_SCT_ABN", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        WnbScatterAbnormal = 71,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_WBC_FRAGMENTS)]
        [AbnormalAlert("IDS_ALERT_WBC_FRAG", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Morphology)]
        WbcFragments = 72,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_ASPIRATIONABNORMAL)]
        [AbnormalAlert("IDS_ALERT_ASPIRATION_ABNORMAL", new[] { Group.BloodRoutine, Group.Crp, Group.SAA }, IsMeasureError = true)]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        AspirationAbnormal = 73,
        //! A1c-----------
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_CHRO_HIGH_AREA)]
        [AbnormalAlert("IDS_ALERT_CHRO_HIGH_AREA", new[] { Group.A1c })]
        A1cChroHighArea = 74,
        /// <summary>
        /// None of the A1c members carry an AbnormalAlertType. They have only a native code, a
        /// display key and the A1c group.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_CHRO_LOW_AREA)]
        [AbnormalAlert("IDS_ALERT_CHRO_LOW_AREA", new[] { Group.A1c })]
        A1cChroLowArea = 75,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_SA1C_PEAK)]
        [AbnormalAlert("IDS_ALERT_SA1C_PEAK", new[] { Group.A1c })]
        A1cSa1cPeak = 76,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBA0_PEAK)]
        [AbnormalAlert("IDS_ALERT_HBA0_PEAK", new[] { Group.A1c })]
        A1cHba0Peak = 77,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_PEAK_NUM)]
        [AbnormalAlert("IDS_ALERT_PEAK_NUM", new[] { Group.A1c })]
        A1cPeakNum = 78,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_CHRO_ABN)]
        [AbnormalAlert("IDS_ALERT_CHRO_ABN", new[] { Group.A1c })]
        A1cChroAbn = 79,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_SA1C_EARLY)]
        [AbnormalAlert("IDS_ALERT_SA1C_EARLY", new[] { Group.A1c })]
        A1cSa1cEarly = 80,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_SA1C_LATE)]
        [AbnormalAlert("IDS_ALERT_SA1C_LATE", new[] { Group.A1c })]
        A1cSa1cLate = 81,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBA0_EARLY)]
        [AbnormalAlert("IDS_ALERT_HBA0_EARLY", new[] { Group.A1c })]
        A1cHba0Early = 82,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBA0_LATE)]
        [AbnormalAlert("IDS_ALERT_HBA0_LATE", new[] { Group.A1c })]
        A1cHba0Late = 83,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_ANALYSIS_ABN", new[] { Group.A1c })]
        A1cAnalysisAbn = 84,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_SIGNAL_ABN)]
        [AbnormalAlert("IDS_ALERT_SIGNAL_ABN", new[] { Group.A1c })]
        A1cSignalAbn = 85,

        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBE_SUSPECTED)]
        [AbnormalAlert("IDS_ALERT_HBE_SUSPECTED", new[] { Group.A1c })]
        A1cHbeSuspected = 86,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBD_SUSPECTED)]
        [AbnormalAlert("IDS_ALERT_HBD_SUSPECTED", new[] { Group.A1c })]
        A1cHbdSuspected = 87,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBS_DETECTED)]
        [AbnormalAlert("IDS_ALERT_HBS_DETECTED", new[] { Group.A1c })]
        A1cHbsDetected = 88,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HBC_DETECTED)]
        [AbnormalAlert("IDS_ALERT_HBC_DETECTED", new[] { Group.A1c })]
        A1cHbcDetected = 89,
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_A1C_HB_VARIANT_SUSPECTED)]
        [AbnormalAlert("IDS_ALERT_HB_VARIANT_SUSPECTED", new[] { Group.A1c })]
        A1cHbVarSuspected = 90,
        //! SAA
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_CS_ALERT_PROZONE_ABN)]
        [AbnormalAlert("IDS_ALERT_SAA_PROZONE_ABN", new[] { Group.SAA })]
        SAAProzoneAbn = 91,
        /// <summary>
        /// Unlike the CRP members, this SAA member has no NativeDataTransConvertAlert attribute.
        /// Like SAAProzoneAbn, it has no category.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_SAA_ANALYSIS_ABN)]
        [AbnormalAlert("IDS_ALERT_SAA_ANALYZE_ERROR", new[] { Group.SAA })]
        SaaCHError = 92,
        // errors copy from KS
        [EnumMemberAttribute()]
        ScanWbcLow = 93,
        /// <summary>
        /// This member and the others from ScanWbcLow to SaaNeedCali carry only EnumMember. They
        /// have no native code, no display key, no group and no category. They keep their values
        /// and serialized names, but nothing in these attributes ties them to an instrument code or
        /// a text.
        /// </summary>
        [EnumMemberAttribute()]
        ScanArtifactHigh = 94,
        [EnumMemberAttribute()]
        EsrAnilysisAbn = 95,
        [EnumMemberAttribute()]
        PlthHistAbn = 96,
        [EnumMemberAttribute()]
        SaaNeedCali = 97,
        /// <summary>
        /// Placed after the attribute-less members, so its value is 98 rather than following
        /// SaaCHError directly. Unlike those members, it carries the full set: native code, display
        /// key, group and category.
        /// </summary>
        [EnumMemberAttribute()]
        [NativeDataTransCommonAlert(Libcommport.DataTransNativeMethods.AbnormalType.ABNORMAL_ALERT_NEEDLE_BLOCK)]
        [AbnormalAlert("IDS_ALERT_SAMPLING_PROBE_CLOGGED", new[] { Group.BloodRoutine })]
        [AbnormalAlertType(AbnormalAlertType.Error)]
        NeedleBlock= 98,
        /// <summary>
        /// One more than the highest alert value, NeedleBlock at 98, so the values 0 through 98
        /// give 99 entries. Invalid at -1 lies outside that range. A member added after NeedleBlock
        /// has to go before this one and raise it to keep that relation.
        /// </summary>
        [EnumMemberAttribute()]
        AlertCount = 99
    }
}
