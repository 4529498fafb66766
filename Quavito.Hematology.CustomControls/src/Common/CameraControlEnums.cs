/*
 * Enumerations shared by the graph controls: keyboard and mouse inputs for a camera, how
 * consistency results are offset and drawn, how QC points are grouped per day or batch, and the
 * colors and marker shapes for consistency lines. Only values are defined here, and no member
 * carries behavior.
 */
using System;

namespace Quavito.Hematology.CustomControls.Common
{
    #region 按键枚举

    /// <summary>
    /// Members take values 0 through 7 in order, so MaxKeys is 8, the count of real keys, while
    /// Unknown at 0xff sits outside that range.
    /// </summary>
    public enum CameraKeys
    {
        StrafeLeft,
        StrafeRight,
        MoveForward,
        MoveBackward,
        MoveUp,
        MoveDown,
        Reset,
        ControlDown,
        MaxKeys,
        Unknown = 0xff
    }

    #endregion

    #region 摄像机鼠标命令标识

    /// <summary>
    /// Each member is its own bit, so buttons combine: Left | Right is 0x5, and None is the empty
    /// set.
    /// </summary>
    [Flags]
    public enum MouseButtonMask
    {
        None = 0x0,
        Left = 0x1,
        Middle = 0x2,
        Right = 0x4,
        Wheel = 0x8
    }
    #endregion
}

namespace Quavito.Hematology.CustomControls
{
    #region 坐标系维度
    public enum ConsistencyOffsetType
    {
        None,           //没有偏移（默认偏移位置就是质控品标准值所在浓度值的位置）
		AbsoluteVal,    //绝对值±  z轴上以标准值为中心，绝对值从下往上均分浓度线范围
        PercentVal,     //百分比±  z轴上以标准值为中心，绝对值从下往上均分浓度线范围
    }

    public enum ConsistencyResultDrawType
    {
        OK,
        OutOfMaxLimit,  //超出最大限
        OutOfLimitButMax,//超出最大偏移（偏移达到上限值）
        NotNumber,      //输入的文本为非数字
        VitualPoint     //虚拟点
    }

    public enum MonthlyQCPoint
    {
        OnePointPerDay,     //相同批号质控结果-每天有多条点，取均值后在曲线上展示
        OnePointPerDaySingle,      //相同批号质控结果-每天只有一条点位
        All,                //所有批号质控结果-按序号、时间展示
    }

    public enum SingleQCPoint
    {
        OnePointPerDay,     //质控文件名-每天有多条点，取均值后在曲线上展示
        ByqcDate,           //质控文件名-按序号、时间展示
        All,                //所有质控文件名结果-按序号、时间展示
        LastPointPerDate,   //每天取最后一个点
        FirstPointPerDate,  //每天取第一个点
    }
    #endregion

    #region 一致性折线颜色
    public enum ConsistencyLineColor
    {
        [LineColor]Green,
        [LineColor]Orange,
        [LineColor]Purple,
        [LineColor]LightBlue,
        [LineColor]DeepBlue,
    }
    #endregion

    #region 一致性结果曲线点样式
    public enum ConsistencyPointStyle
    {
        [PointStyleAttribute]Circle,
        [PointStyleAttribute]Diamond,
        [PointStyleAttribute]Square,
        [PointStyleAttribute]Triangle,
        /// <summary>
        /// Cross and Vitual carry no PointStyleAttribute, unlike the four shapes above them.
        /// </summary>
        Cross,
        Vitual
    }
    #endregion
}
