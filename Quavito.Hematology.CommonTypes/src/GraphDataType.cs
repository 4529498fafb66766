using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Enum of histogram, diff scattergam type.
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum GraphDataType
    {
        /// <summary>
        /// Invalid
        /// </summary>
        [EnumMember]
        Invalid = -1,

        /// <summary>
        /// WBC graph
        /// </summary> 
        [EnumMember]
        [UserGraphClass(UserGraphClass.Hist)]
        Wbc = 0,

        /// <summary>
        /// RBC graph
        /// </summary> 
        [EnumMember]
        [UserGraphClass(UserGraphClass.Hist)]
        Rbc = 1,

        /// <summary>
        /// PLT graph
        /// </summary> 
        [EnumMember]
        [UserGraphClass(UserGraphClass.Hist)]
        Plt = 2,

        /// <summary>
        /// 2D_BASO
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        Baso = 3,

        /// <summary>
        /// 2D_DIFF
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        Diff = 4,

        /// <summary>
        /// 2D_RET
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        Ret = 5,

        /// <summary>
        /// 2D_NRBC
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        Nrbc = 6,

        /// <summary>
        /// 2D_PLT_O
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        PltO = 7,

        /// <summary>
        /// RETEXT
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        RetExt = 8,

        /// <summary>
        /// 2D_WNB
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ReportScatter)]
        Wnb = 9,

        /// <summary>
        /// DTCTE_VHF
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ResearchScatter)]
        RbcVhf = 10,

        /// <summary>
        /// DTCTE_SCT
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.ResearchScatter)]
        RbcSct = 11,

        /// <summary>
        /// Hemoglobin Chromatographic Graph
        /// </summary>
        [EnumMember]
        [UserGraphClass(UserGraphClass.Chromato)]
        Chromato = 12,
    }
}
