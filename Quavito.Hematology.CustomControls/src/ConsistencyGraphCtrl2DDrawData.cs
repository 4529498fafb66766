/*
 * Holds plain data for a consistency graph. Row entries carry a parameter name pair, L1 and L2
 * target levels and instrument serial pairs. Column entries carry a sample identifier and an
 * analysis time. Point entries carry values, limits, display formats and classification, request
 * items tie a point to row and column indices, and legend entries are fixed at construction.
 * ParamPair and NormalizedResultPair give named read-only access to the two slots of the shared
 * Pair type, and ConsistencyResultNeededEventArgs bundles three lists, rejecting null for each.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;




namespace Quavito.Hematology.CustomControls
{
    #region 绘图二参数
    /// <summary>
    /// Column header data: one sample identifier and the time its result was analysed.
    /// </summary>
    public class ConsistencyColumnDrawData
    {
        //样本杯的id
        private string sampleIdentifier = string.Empty;
        public string SampleIdentifier
        {
            get { return sampleIdentifier; }
            set { sampleIdentifier = value; }
        }

        //结果的分析时间
        private DateTime analysisTime = DateTime.Now;
        public DateTime AnalysisTime
        {
            get { return analysisTime; }
            set { analysisTime = value; }
        }
    }
    #endregion

    #region 左列信息
    // 左侧列表显示信息
    public class ConsistencyRowDrawData
    {
        // 参数名
        private ParamPair paramNamePair;
        public ParamPair ParamNamePair
        {
            get { return paramNamePair; }
            set { paramNamePair = value; }
        }
        // 比对目标的L1水平
        private double l1Value;
        public double L1Value
        {
            get { return l1Value; }
            set { l1Value = value; }
        }

        // 比对目标的L2水平
        private double l2Value;
        public double L2Value
        {
            get { return l2Value; }
            set { l2Value = value; }
        }

        // 比对目标仪器的集合
        private List<Pair<string, string>> instrumentSerialNoPairs = new List<Pair<string, string>>();
        public List<Pair<string, string>> InstrumentSerialNoPairs
        {
            get { return instrumentSerialNoPairs; }
            set { instrumentSerialNoPairs = value; }
            
        }
    }

    #endregion

    #region 显示的点信息
  //有关结果的结构体，包括绝对值，和样本的偏差值
    public class ConsistencyPointDrawData
    {
        // 是否为连线点
        private bool isLinkPoint = false;
        public bool IsLinkPoint
        {
            get { return isLinkPoint; }
            set { isLinkPoint = value; }
        }

        /// <summary>
        /// Typed as object, so its concrete type is not fixed here and readers must cast it.
        /// </summary>
        private object result;
        public object Result    //绝对值
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        // 绝对值和百分比的显示格式
        private string absoluteFmt = string.Empty;

        public string AbsoluteFmt
        {
            get { return absoluteFmt; }
            set { absoluteFmt = value; }
        }
        private string percentFmt = string.Empty;
        public string PercentFmt
        {
            get { return percentFmt; }
            set { percentFmt = value; }
        }
        //分析时间
        private DateTime analysisTime = DateTime.Now;
        public DateTime AnalysisTime
        {
            get { return analysisTime; }
            set { analysisTime = value; }
        }

        //每个点的偏差
        private double? deviation = null;
        public Nullable<double> Deviation
        {
            get { return deviation; }
            set { deviation = value; }
        }

        //偏移值
        private double? offsetValue = null;
        public Nullable<double> OffsetValue
        {
            get { return offsetValue; }
            set { offsetValue = value; }
        }

        // 比对参数的目标值
        private object targetValue = null;
        public object TargetValue
        {
            get { return targetValue; }
            set { targetValue = value; }
        }

        // 质控限的上下限
        private double? outOfCtrlUpLimit = null;
        private double? outOfCtrlDowmLimit = null;
        public Nullable<double> OutOfCtrlUpLimit
        {
            get { return outOfCtrlUpLimit; }
            set { outOfCtrlUpLimit = value; }
        }
        public Nullable<double> OutOfCtrlDowmLimit
        {
            get { return outOfCtrlDowmLimit; }
            set { outOfCtrlDowmLimit = value; }
        }

        // 分类
        private ConsistencyGraphCtrlComputeResultSectionRangeType paramSectionRangeType = ConsistencyGraphCtrlComputeResultSectionRangeType.None;
        public ConsistencyGraphCtrlComputeResultSectionRangeType ParamSectionRangeType
        {
            get { return paramSectionRangeType; }
            set { paramSectionRangeType = value; }
        }

        // 偏移值类型
        private ConsistencyOffsetType deviationType = ConsistencyOffsetType.PercentVal;
        public ConsistencyOffsetType DeviationType
        {
            get { return deviationType; }
            set { deviationType = value; }
        }
        // 操作员
        private string tester = string.Empty;
        public string Tester
        {
            get { return tester; }
            set { tester = value; }
        }
    }

    // 绘图需要数据
    public class ConsistencyDrawNeededData
    {
        // 样本杯的标识
        private string sampleIdentifier = string.Empty;
        public string SampleIdentifier
        {
            get { return sampleIdentifier; }
            set { sampleIdentifier = value; }
        }

        // 当前列的下标
        private int currentColumnIndex = -1;
        public int CurrentColumnIndex
        {
            get { return currentColumnIndex; }
            set { currentColumnIndex = value; }
        }

        // 参数名
        private string paramName = string.Empty;
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }


        // 当前行的下标
        private int currentRowIndex = -1;
        /// <summary>
        /// Stays -1 until set, like CurrentColumnIndex.
        /// </summary>
        public int CurrentRowIndex
        {
            get { return currentRowIndex; }
            set { currentRowIndex = value; }
        }

        // 仪器的序列号
        private string instrumentSerialNo = string.Empty;
        public string InstrumentSerialNo
        {
            get { return instrumentSerialNo; }
            set { instrumentSerialNo = value; }
        }

        // 每一点的数据
        private ConsistencyPointDrawData consistencyPointDrawData = new ConsistencyPointDrawData();
        public ConsistencyPointDrawData PointDrawData
        {
            get
            {
                return consistencyPointDrawData;
            }
            set
            {
                consistencyPointDrawData = value;
            }
        }
    }
    // 图例的数据结构
    public class ConsistencyLegendData
    {
        /// <summary>
        /// All four values are supplied here; the private setters leave a legend entry read-only
        /// afterwards.
        /// </summary>
        public ConsistencyLegendData(string serialNo, string name, ConsistencyLineColor lineColor, ConsistencyPointStyle pointStyle)
        {
            SerialNo = serialNo;
            Name = name;
            LineColor = lineColor;
            PointStyle = pointStyle;
        }

        public string SerialNo
        {
            private set;
            get;
        }

        public string Name
        {
            private set;
            get;
        }

        public ConsistencyLineColor LineColor
        {
            private set;
            get;
        }

        public ConsistencyPointStyle PointStyle
        {
            private set;
            get;
        }
    }
    #endregion

    #region 事件发布所用事件
    //参数对 内部名和显示名称
    public class ParamPair : Pair<string, string>
    {
        public string ParamInternalName
        {
            get
            {
                return First;
            }
        }

        public string ParamShowName
        {
            get
            {
                return Second;
            }
        }

        /// <summary>
        /// Argument order matters: internalName goes to First (ParamInternalName) and showName to
        /// Second (ParamShowName).
        /// </summary>
        public ParamPair(string internalName, string showName)
            :
            base(internalName, showName)
        {
            
        }
    }

    /// <summary>
    /// First holds the nullable actual normalized value and Second the non-nullable drawn value, so
    /// the drawn position always has a value while the actual one may be null.
    /// </summary>
    public class NormalizedResultPair : Pair<float?, float>
    {
        public float? ActualCalculateNormalizedVal
        {
            get
            {
                return First;
            }
        }

        public float DrawPointNormalizedVal
        {
            get
            {
                return Second;
            }

        }

        public NormalizedResultPair(float? actualCalculateNormalizedVal, float drawPointNormalizedVal)
            : 
            base(actualCalculateNormalizedVal, drawPointNormalizedVal)
        {
            
        }
    }

    // 绘图事件的数据结构
    public class ConsistencyResultNeededEventArgs : EventArgs
    {
        #region 构造函数
        /// <summary>
        /// The lists are checked for null in parameter order, and the first null one throws
        /// ArgumentNullException naming it. They are stored by reference, so later changes the
        /// caller makes to them show through the properties.
        /// </summary>
        public ConsistencyResultNeededEventArgs(List<Pair<int, string>> srcColumnIndexAndSampleIdentifierPairs,
                                                List<Pair<int, string>> srcRowIndexAndParamNamePairs,
                                                List<ConsistencyDrawNeededData> srcConsistencyDrawNeededData)
        {
            if (srcColumnIndexAndSampleIdentifierPairs == null)
            {
                throw new ArgumentNullException("srcColumnIndexAndSampleIdentifierPairs");
            }
            if (srcRowIndexAndParamNamePairs == null)
            {
                throw new ArgumentNullException("srcRowIndexAndParamNamePairs");
            }
            if (srcConsistencyDrawNeededData == null)
            {
                throw new ArgumentNullException("srcConsistencyDrawNeededData");
            }
            sampleIdentifierPairs = srcColumnIndexAndSampleIdentifierPairs;
            paramNamePairs = srcRowIndexAndParamNamePairs;
            consistencyDrawNeededData = srcConsistencyDrawNeededData;
        }
        #endregion

        #region 数据属性
        // 样本杯的编号id
        List<Pair<int, string>> sampleIdentifierPairs = new List<Pair<int, string>>();
        /// <summary>
        /// The empty lists these fields start with are always replaced by the constructor's
        /// arguments.
        /// </summary>
        private List<ConsistencyDrawNeededData> consistencyDrawNeededData = new List<ConsistencyDrawNeededData>();

        /// <summary>
        /// Unlike the other two lists, this one has a setter and can be replaced after
        /// construction.
        /// </summary>
        public List<ConsistencyDrawNeededData> ConsistencyDrawNeededDatas
        {
            get { return consistencyDrawNeededData; }
            set { consistencyDrawNeededData = value; }
        }

        /// <summary>
        /// Pairs of an int and a string, received as the column-index / sample-identifier list.
        /// </summary>
        public List<Pair<int, string>> SampleIdentifierPairs
        {
            get
            {
                return sampleIdentifierPairs;
            }
        }



        // 参数名字 参数的内部数据和显示名称
        private List<Pair<int, string>> paramNamePairs = new List<Pair<int, string>>();
        /// <summary>
        /// Pairs of an int and a string, received as the row-index / parameter-name list.
        /// </summary>
        public List<Pair<int, string>> ParamNamePairs
        {
            get
            {
                return paramNamePairs;
            }
        }
        #endregion
    }

   #endregion
}
