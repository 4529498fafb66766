using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控品批号解析结果实体。
    /// </summary>
    [DataContract(Namespace = Constants.DataContractNamespace)]
    public class QCLotNoParserResultInfo
    {
        /// <summary>
        /// 构造函数。初始化质控品批号解析结果实体。
        /// </summary>
        public QCLotNoParserResultInfo()
        {
            // Validators only ever set flags to true. A false flag therefore means that check
            // failed or was never reached, and an early return on length leaves every later flag
            // false.
            IsParserOK = false;
            IsCodeValid = false;
            IsLevelValid = false;
            IsLevelValid = false;
            IsMonthValid = false;
            IsYearValid = false;
            IsOtherInfoValid = false;
            IsSupportInstrumentTypes = false;

            // The parser writes into Summary.QCUserIdentifier, QCMaterialInfo and QCCountInfo
            // without null checks, so these child objects must exist. DataContractSerializer does
            // not run this constructor, so a deserialized instance holds only what the data
            // contains.
            Summary = new QCSetSummary()
            {
                QCInstrumentInfo = new QCInstrumentInfo(),
                QCMaterialInfo = new QCMaterialInfo(),
                QCCountInfo = new QCCountInfo(),
                QCUserIdentifier = new QCUserIdentifier()
            };
        }

        /// <summary>
        /// 质控品批号解析结果。
        /// </summary>
        [DataMember]
        public QCSetSummary Summary { get; set; }

        /// <summary>
        /// 批号解析是否成功。
        /// </summary>
        [DataMember]
        public bool IsParserOK { get; set; }

        /// <summary>
        /// 批号长度是否有效。
        /// </summary>
        [DataMember]
        public bool IsLengthValid { get; set; }

        /// <summary>
        /// 批号前缀是否有效。
        /// </summary>
        [DataMember]
        public bool IsCodeValid { get; set; }

        /// <summary>
        /// 批号质控品水平是否有效。
        /// </summary>
        [DataMember]
        public bool IsLevelValid { get; set; }

        /// <summary>
        /// 批号月份是否有效。
        /// </summary>
        [DataMember]
        public bool IsMonthValid { get; set; }

        /// <summary>
        /// 批号年份是否有效。
        /// </summary>
        [DataMember]
        public bool IsYearValid { get; set; }

        /// <summary>
        /// 批号是否存在其他信息。
        /// </summary>
        [DataMember]
        public bool IsOtherInfoValid { get; set; }

        /// <summary>
        /// 仪器类型是否有效。
        /// </summary>
        [DataMember]
        public bool IsSupportInstrumentTypes { get; set; }
    }

    /// <summary>
    /// BC-6D质控品批号结构信息类。
    /// </summary>
    public struct BC_6DQCMaterialStruct
    {
        /// <summary>
        /// Length 7 is prefix (2), month (2), year (2) and level (1). Length 8 adds one character
        /// at index 6 that is never read. The level is taken from the end, so it is found at either
        /// length.
        /// </summary>
        static int[] validLength = new int[] { 7, 8 };

        /// <summary>
        /// 批号有效长度列表。
        /// </summary>
        public static int[] ValidLength
        { get { return BC_6DQCMaterialStruct.validLength; } }

        /// <summary>
        /// 索引位置0，批号前缀起始位置。
        /// </summary>
        public static int CodeBeginIndex { get { return 0; } }

        /// <summary>
        /// 批号前缀长度。2。
        /// </summary>
        public static int CodeLength { get { return 2; } }

        /// <summary>
        /// 索引位置2，月份起始位置。
        /// </summary>
        public static int MonthBeginIndex { get { return 2; } }

        /// <summary>
        /// 月份长度。2。
        /// </summary>
        public static int MonthLength { get { return 2; } }

        /// <summary>
        /// 索引位置4，年份起始位置。
        /// </summary>
        public static int YearBeginIndex { get { return 4; } }

        /// <summary>
        /// 年份长度。2。
        /// </summary>
        public static int YearLength { get { return 2; } }

        /// <summary>
        /// 质控品等级长度。1。
        /// </summary>
        public static int QCLevelLength { get { return 1; } }
    }

    /// <summary>
    /// BC-Ret质控品批号结构信息类。
    /// </summary>
    public struct BC_RETQCMaterialStruct
    {
        /// <summary>
        /// Length 8 is prefix, month, year and a two-character level such as "-1". Length 9 adds
        /// one unread character at index 6. The level is always the last two characters.
        /// </summary>
        static int[] validLength = new int[] { 8, 9 };

        /// <summary>
        /// 批号有效长度列表。
        /// </summary>
        public static int[] ValidLength
        { get { return BC_RETQCMaterialStruct.validLength; } }

        /// <summary>
        /// 索引位置0，批号前缀起始位置。
        /// </summary>
        public static int CodeBeginIndex { get { return 0; } }

        /// <summary>
        /// 批号前缀长度。2。
        /// </summary>
        public static int CodeLength { get { return 2; } }

        /// <summary>
        /// 索引位置2，月份起始位置。
        /// </summary>
        public static int MonthBeginIndex { get { return 2; } }

        /// <summary>
        /// 月份长度。2。
        /// </summary>
        public static int MonthLength { get { return 2; } }

        /// <summary>
        /// 索引位置4，年份起始位置。
        /// </summary>
        public static int YearBeginIndex { get { return 4; } }

        /// <summary>
        /// 年份长度。2。
        /// </summary>
        public static int YearLength { get { return 2; } }

        /// <summary>
        /// 质控品等级长度。2。
        /// </summary>
        public static int QCLevelLength { get { return 2; } }
    }

    /// <summary>
    /// BR60质控品批号结构信息类。
    /// </summary>
    public struct BR60QCMaterialStruct
    {
        /// <summary>
        /// 批号有效长度。10。
        /// </summary>
        public static int ValidLength { get { return 10; } }

        /// <summary>
        /// 索引位置0，批号前缀起始位置。
        /// </summary>
        public static int CodeBeginIndex { get { return 0; } }

        /// <summary>
        /// 批号前缀长度。2。
        /// </summary>
        public static int CodeLength { get { return 2; } }

        /// <summary>
        /// 索引位置3，月份起始位置。
        /// </summary>
        public static int MonthBeginIndex { get { return 3; } }

        /// <summary>
        /// 月份长度。2。
        /// </summary>
        public static int MonthLength { get { return 2; } }

        /// <summary>
        /// 索引位置5，年份起始位置。
        /// </summary>
        public static int YearBeginIndex { get { return 5; } }

        /// <summary>
        /// 年份长度。2。
        /// </summary>
        public static int YearLength { get { return 2; } }

        /// <summary>
        /// 索引位置7，质控等级起始位置。
        /// </summary>
        public static int QCLevelBeginIndex { get { return 7; } }

        /// <summary>
        /// 质控品等级长度。1。
        /// </summary>
        public static int QCLevelLength { get { return 1; } }

        /// <summary>
        /// 索引位置8，分割符。
        /// </summary>
        public static int SymbolBeginIndex { get { return 8; } }

        /// <summary>
        /// 分割符长度。1。
        /// </summary>
        public static int SymbolLength { get { return 1; } }

        /// <summary>
        /// 索引位置9，顺序起始位置。
        /// </summary>
        public static int SerialNoBeginIndex { get { return 9; } }

        /// <summary>
        /// 顺序长度。1。
        /// </summary>
        public static int SerialNoLength { get { return 1; } }
    }

    /// <summary>
    /// CRP质控品批号结构信息类。
    /// </summary>
    public struct CRPQCMaterialStruct
    {
        /// <summary>
        /// 批号有效长度。10。
        /// </summary>
        public static int ValidLength { get { return 10; } }

        /// <summary>
        /// 索引位置0，批号前缀起始位置。
        /// </summary>
        public static int CodeBeginIndex { get { return 0; } }

        /// <summary>
        /// 批号前缀长度。1。
        /// </summary>
        public static int CodeLength { get { return 1; } }

        /// <summary>
        /// 索引位置9，质控等级起始位置。
        /// </summary>
        public static int QCLevelBeginIndex { get { return 9; } }

        /// <summary>
        /// 质控品等级长度。1。
        /// </summary>
        public static int QCLevelLength { get { return 1; } }

        /// <summary>
        /// 索引位置4，年份起始位置。
        /// </summary>
        public static int ProductionYearBeginIndex { get { return 4; } }

        /// <summary>
        /// 年份长度。2。
        /// </summary>
        public static int ProductionYearLength { get { return 2; } }

        /// <summary>
        /// 索引位置6，批次起始位置。
        /// </summary>
        public static int ProductionBatchBeginIndex { get { return 6; } }

        /// <summary>
        /// 批次长度。3。
        /// </summary>
        public static int ProductionBatchLength { get { return 3; } }
    }
}
