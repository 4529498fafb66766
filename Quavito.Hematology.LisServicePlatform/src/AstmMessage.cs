using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    #region LisAstmChar
    /// <summary>
    ///  ASTM Lis2A消息的关键字定义类
    /// </summary>
    public sealed class AstmSegTypes
	{
        /// <summary>
        /// HEADER RECORD SEGTYPE,仅符合LIS2-A2协议。
        /// </summary>
		public const string Msh = "H";
        
        /// <summary>
        /// 未定义的类型,符合LIS2-A2协议。
        /// </summary>
		public const string Msc = "C";
        
        /// <summary>
        /// PATIENT RECORD SEGTIPE,符合LIS2-A2协议。
        /// </summary>
		public const string Msp = "P";
        
        /// <summary>
        /// TEST ORDER RECORD SEGTYPE 符合LIS2-A2协议。
        /// </summary>
		public const string Mso = "O";
        
        /// <summary>
        /// RESULT RECORD SEGTYPE 符合LIS2-A2协议。
        /// </summary>
        public const string Msr = "R";
        
        /// <summary>
        /// REQUEST INFO RECORD SEGTYPE 符合LIS2-A2协议。
        /// </summary>
		public const string Msq = "Q";
        
        /// <summary>
        /// ASTM terminator 符合LIS2-A2协议。
        /// </summary>
		public const string Mst = "L";
		
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
		private static System.Collections.Generic.Dictionary<string, ILisMsgSegment> Init()
        {
            // The prototypes are bound to a throwaway message with a null logger. TryGetSeg never
            // returns them, only what Clone gives for the caller's message.
            LisAstmMessage test = new LisAstmMessage(null);
            var results = new System.Collections.Generic.Dictionary<string, ILisMsgSegment>(6);
            results[Msh] = new AstmMsh(test);
            results[Mso] = new AstmMso(test);
            results[Msp] = new AstmMsp(test);
            results[Msq] = new AstmMsq(test);
            results[Msr] = new AstmMsr(test);
            results[Mst] = new AstmMst(test);
            // Seven types are registered; the capacity of 6 only sizes the initial table.
            results[Msc] = new AstmMSC(test);    
            return results;
        }
		/// <summary>
		/// Built once when the type is first used. An exception from any segment constructor
		/// surfaces as TypeInitializationException on every later access.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, ILisMsgSegment> maps = Init();

        /// <summary>
        /// Static members only; no instances.
        /// </summary>
        private AstmSegTypes()
        {
        }

        /// <summary>
        /// 是否存在对应的段类型
        /// </summary>
        /// <param name="segType">段类型</param>
        /// <returns></returns>
		public static bool Contains(string segType)
        {
            // Lookup uses the exact, case-sensitive key, so "h" is not a header.
            if (string.IsNullOrEmpty( segType))
                return false;
            return maps.ContainsKey(segType);
        }

        /// <summary>
        /// 输出指定的段对象
        /// </summary>
        /// <param name="segType">段类型</param>
        /// <param name="owner">所属消息</param>
        /// <param name="segment">段对象</param>
        /// <returns></returns>
		public static bool TryGetSeg(string segType, LisMessage owner, out ILisMsgSegment segment)
        {
            // segment stays null on every false return: an empty type, a null owner or an unknown
            // type.
            segment = null;
            if (string.IsNullOrEmpty(segType))
                return false;
            if (owner == null)
                return false;

            ILisMsgSegment test = null;
			if (!maps.TryGetValue(segType, out test))
                return false;
            // Each call returns test.Clone(owner), so callers never receive the shared prototype.
            segment = test.Clone(owner);
            return true;
        }
	}

    //***************************************************************************
    // 1、Lis2A消息中字节的用途
    // 2、Lis2A消息字段\组件\转义\转换定义
    //***************************************************************************
    /// <summary>
    /// ASTM LIS2A的一部分解析用到的关键字
    /// </summary>
	public sealed class AstmKeyWord
    {
		//***************************************************************************
		// 1、 协议数据分帧 | 数据帧产生的条件？
		//***************************************************************************
        /// <summary>
        /// 用于表示一帧（中间帧或尾帧）的内容开始的字符 STX='0x02'
        /// </summary>
		public const Byte FrmCtrlStx = 0X02;

        /// <summary>
        /// 用于表示最后一帧的内容结束的字符 ETX='0x03'
        /// </summary>
		public const Byte FrmCtrlEtx = 0X03;

        /// <summary>
        /// 用于表示一帧（不包括最后一帧）内容结束的字符 ETB='0x17'
        /// </summary>
		public const Byte FrmCtrlEtb = 0X17;

        /// <summary>
        /// ASCII中的换行符，LF='0x0A'
        /// </summary>
		public const Byte FrmCtrlLF = 0X0A;

        /// <summary>
        /// ASCII中的回车符，CR='0x0D'
        /// </summary>
		public const Byte FrmCtrlCR = 0X0D;

        /// <summary>
        /// 接收帧内容的最大长度（64000个字符）
        /// </summary>
        public const int FrameMaxLenth = 64000;

        /// <summary>
        /// 文本数据帧的最大帧长度(不包括帧序、校验和及帧尾) 64000-7=63993
        /// </summary>
        public const int FrameTextMaxLenth = 63993;

        /// <summary>
        /// 图形数据帧的最大帧长度
        /// </summary>
        public const int FrameGraphMaxLenth = 60000;


        /// <summary>
        /// 帧尾长度  2位校验和+CR+LF
        /// </summary>
        public const int FrameTailLength = 5;


		//***************************************************************************
		// 2、消息协议的控制字符 | 对应描述的规则？
		//***************************************************************************
		//EndCtrl = EOT 
        /// <summary>
        /// 关闭链路控制字符，EOT = '0x04'
        /// </summary>
        public const Byte CtrllEot = 0x04;

		//BeginCtrl = ENQ
        /// <summary>
        /// 建立链路控制字符，ENQ = '0x05'
        /// </summary>
        public const Byte CtrllEnq = 0x05;

		//Accept = ACK
        /// <summary>
        /// 链路确认字符，ACK = '0x06'
        /// </summary>
        public const Byte CtrllAck = 0x06;

		//Cancel = NAK
        /// <summary>
        /// 链路取消字符，NAK = '0x15'
        /// </summary>
        public const Byte CtrllNak = 0x15;
		
        /// <summary>
        /// 协议栈中一个段的分割字符，FS = '|'
        /// </summary>
		public const char FieldSeparator = '|';

        /// <summary>
        /// 协议栈中一个段中FS下面的组件的分割符 '^'		
        /// </summary>
        public const char ComponentSeparator = '^';

        /// <summary>
        ///  转义字符
        /// </summary>
		public const char EscapeSeparator = '&';

        /// <summary>
        /// 转换字符 
        /// </summary>
		public const char RepeatSeparator = '\\';

        /// <summary>
        /// 每段的结束符，ASCII值， CR = "0x0D"
        /// </summary>
		public const Byte RecordEnd = 0x0D;

		//***************************************************************************
		// 3、协议实现与版本识别 | 报文的版本控制？
		//***************************************************************************
        /// <summary>
        /// 支持LIS2-A 版本
        /// </summary>
		public const string VersionLis2A2 = "LIS2-A2";

        /// <summary>
        /// Constants only; the private constructor prevents instances.
        /// </summary>
        private AstmKeyWord()
        {           
        }
	}
	
    #endregion
}
