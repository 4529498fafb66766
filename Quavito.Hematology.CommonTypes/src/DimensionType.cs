using System;
using Quavito.Hematology.Libcommport;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// scatter plot attribute
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public enum DimensionType
    {
        /// <summary>
        /// invalid
        /// </summary>
        [EnumMember]
        Invalid = -1,

        /// <summary>
        /// FSC
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FS)]
        Fsc = 0,

        /// <summary>
        /// FLU
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FL)]
        Fl = 1,

        /// <summary>
        /// SSC
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_SS)]
        Ssc = 2,
        /// <summary>
        /// FSC Log
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FSC_LOG)]
        FscLog = 3,
        /// <summary>
        /// FLU Ext
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FL_EXT)]
        FlExt = 4,

        /// <summary>
        /// FLU Type
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_CELL_TYPE)]
        CellType = 5,
        /// <summary>
        /// FSC Plto
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FS_PLTO)]
        FsPlto = 6,
        /// <summary>
        /// FLU Plto
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FL_EXT_PLTO)]
        FlExtPlto = 7,
        /// <summary>
        /// Vol
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_VOL)]
        Vol = 8,
        /// <summary>
        /// Hc
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_HC)]
        Hc = 9,

        /// <summary>
        /// FSC Grid
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_FS_GRID)]
        FsGrid = 10,
        /// <summary>
        /// SSC Grid
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertDimession(DataTransNativeMethods.SCATTER_DIMENSION_TYPE.DIMENSION_SS_GRID)]
        SsGrid = 11,
    }
}
