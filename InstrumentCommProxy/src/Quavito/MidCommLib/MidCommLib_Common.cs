/*
 * Wraps the native CommProtocol.dll entry points for instrument communication and turns the
 * records they return into managed values. A client handle is created for a network or serial link
 * and narrowed to UInt16. That id is then passed to the start, read, extract and end wrappers,
 * which forward the native return codes. Extraction reads a native pointer with
 * Marshal.PtrToStructure into a layout struct whose fixed byte buffers mirror the native record.
 * Text is then decoded through GetString or a chosen Encoding, and histogram, scatter and bitmap
 * bytes are gathered into a PicResult. Property setters on the layout structs rebuild each buffer
 * at its declared width through GetBytes, so the marshaled size of a struct stays the same after
 * an edit.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace Quavito.MidCommLib
{
	/// <summary>
	/// 通用访问层
	/// </summary>
	public class MidCommLib_Common
	{
		/// <summary>
		/// Instances hold no state; every method shown here is static and everything else is a
		/// nested type, so constructing this class gives callers nothing extra.
		/// </summary>
		public MidCommLib_Common()
		{
		}

		/// <summary>
		/// Byte widths of the fixed text buffers in the native records. Struct fields often declare
		/// one of these plus one, which leaves room for a trailing zero byte that GetString stops
		/// at. For example, SAMPLEID_SIZE 49 + 1 gives the 50-byte sample-id buffer, the same width
		/// _WorkSheetQry declares directly.
		/// </summary>
		public class define
		{
			/// <summary>
			/// Used without the extra byte: InstrumentInfo and its setter both take exactly 64
			/// bytes.
			/// </summary>
			public const int SERLNO_SIZE = 64;
			public const int SAMPLEID_SIZE = 49;
			public const int PATIENTNAME_SIZE = 128;
			public const int PATIENTGENDER_SIZE = 32;
			public const int PATIENTAGETYPE_SIZE = 20;
			public const int PATIENTCHARGETYPE_SIZE = 40;
			public const int PATIENTCHARTNO_SIZE = 36;
			public const int PATIENTBEDNO_SIZE = 36;
			public const int PATIENTDEPARMENT_SIZE = 128;
			public const int PATIENTSENDER_SIZE = 48;
			public const int PATIENTTESTER_SIZE = 48;
			public const int PATIENTAUDITOR_SIZE = 48;
			public const int PATIENTREMARK_SIZE = 200;

			public const int PATIENTTYPE_SIZE = 128;
			/// <summary>
			/// Evaluates to 200, the same value as PATIENTREMARK_SIZE, which is the constant the
			/// _Diagnose field and its setter actually use.
			/// </summary>
			public const int PATIENTDIAGNOSE_SIZE = 128 + 72;
			public const int MODE_SIZE = 40;
			public const int REFGROUP_SIZE = 64;

			/// <summary>
			/// Fixed capacity of the pBuf array in HistoBmp (179254) and ScatterBmp (92470). The
			/// count of meaningful bytes arrives separately in nBufLen, so readers of the shared
			/// arrays must go by that length and not by pBuf.Length.
			/// </summary>
			public const int HISTOBMP_SIZE = 179254;
			public const int SCATTERBMP_SIZE = 92470;

		}

		/// <summary>
		/// Analyse mode carried as decimal text in SampleInfo.AnalyseMode.
		/// </summary>
		public enum AnalyseMode
		{
			/// <summary>
			/// Each member's numeric value is what the text holds; for example, the text "2"
			/// corresponds to AM_SAMPLERACK and "0" to AM_WHOLEBLOOD.
			/// </summary>
			AM_WHOLEBLOOD = 0,
			AM_CAP = 1,
			AM_SAMPLERACK = 2,
			AM_OTHER = 3
		}

        /// <summary>
        /// Layout of the raw-data descriptor that MrExtractDataBuf points at: three 4-byte
        /// integers, 12 bytes in all. ExtractNakedData marshals it and then follows DataBufPtr.
        /// </summary>
        public struct _RecvNakedData
		{				
			[MarshalAs(UnmanagedType.I4)]
			public int ProtocolType ;
			/// <summary>
			/// Address of the raw bytes, held in a 4-byte int field; ExtractNakedData casts it to
			/// IntPtr before copying nBufLen bytes from it.
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			public int DataBufPtr;
			/// <summary>
			/// Byte count at DataBufPtr; zero or negative makes ExtractNakedData return null
			/// without touching the address.
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			public int nBufLen;
        }

        #region ==================== P/Invoke =============================
        /// <summary>
        /// 创建并返回net client对象
        /// </summary>
        /// <param name="strProtocol"></param>
        /// <returns>net client对象</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrAddNetClient")]
        private static extern int MrAddNetClient(string strProtocol, String encoding);
        /// <summary>
        /// 创建并返回com client对象
        /// </summary>
        /// <param name="strProtocol"></param>
        /// <returns>com client对象</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrAddComClient")]
        public static extern int MrAddComClient(string strProtocol, String encoding);

        /// <summary>
        /// 设置心跳
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrSetHeartBeat")]
        public static extern int MrSetHeartBeat(int nID);


        /// <summary>
        /// 开始net服务端的通讯
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <param name="strIPAddress">IP地址</param>
        /// <param name="nPort">端口号</param>
        /// <returns>0:成功  1:失败</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrBeginNetServerComm")]
        private static extern int MrBeginNetServerComm(int nID, string strIPAddress, int nPort);
        /// <summary>
        /// 关闭net服务端的通讯，释放内存空间
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <returns>0:成功  1:失败</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrEndNetServerComm")]
        private static extern int MrEndNetServerComm(int nID);
        /// <summary>
        /// 开始net客户端的通讯
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <param name="strIPAddress">IP地址</param>
        /// <param name="nPort">端口号</param>
        [DllImport("CommProtocol.dll", EntryPoint = "MrBeginNetClientComm")]
        private static extern int MrBeginNetClientComm(int nID, string strIPAddress, int nPort);


        /// <summary>
        /// 开始net客户端的异步通讯
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <param name="strIPAddress">IP地址</param>
        /// <param name="nPort">端口号</param>
        /// <returns>0:成功  1:失败</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrBeginNetClientCommAnsy")]
        private static extern int MrBeginNetClientCommAnsy(int nID, string strIPAddress, int nPort);
        /// <summary>
        /// 关闭net客户端的通讯，释放内存空间
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <returns>0:成功  1:失败</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrEndNetClientComm")]
        private static extern int MrEndNetClientComm(int nID);


        /// <summary>
        /// 开始com的通讯
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <param name="strComNum">串口号</param>
        /// <param name="nBps">波特率</param>
        /// <param name="nParity">校验位</param>
        /// <param name="nHand">握手方式</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrBeginComComm")]
        public static extern int MrBeginComComm(int nID, string strComNum, int nBps, int nParity, int nHand);

        /// <summary>
        /// 关闭com通讯后，释放分配的内存 
        /// </summary>
        /// <param name="nID">分配返回的id</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrEndComComm")]
        public static extern int MrEndComComm(int nID);

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="nID">client对象</param>
        /// <returns>
        /// 0：存在完整的数据
        /// 1：数据超时未收到EOB
        /// 2：数据超时未收到任何数据
        /// 3：接收端删除也连接
        /// </returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrReadComData")]
        public static extern int MrReadComData(int nID);



        /// <summary>
        /// 获取数据类型。
        /// </summary>
        /// <param name="nID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns>数据类型</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractDataType", CharSet = CharSet.Ansi)]
        public static extern IntPtr MrExtractDataType(int nID);

        /// <summary>
        /// 获取病人信息的结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>病人信息struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractPatientInfo")]
        public static extern IntPtr MrExtractPatientInfo(int ID);

        /// <summary>
        /// 获取样本信息的结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>样本信息struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractSampleInfo")]
        public static extern IntPtr MrExtractSampleInfo(int ID);

        /// <summary>
        /// 获取WBC直方图数据结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>WBC直方图数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractWbcInBin")]
        public static extern IntPtr MrExtractWbcInBin(int ID);

        /// <summary>
        /// 获取RBC直方图数据结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>RBC直方图数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractRbcInBin")]
        public static extern IntPtr MrExtractRbcInBin(int ID);

        /// <summary>
        /// 获取PLT直方图数据结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>PLT直方图数据struct</returns> 
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractPltInBin")]
        public static extern IntPtr MrExtractPltInBin(int ID);

        /// <summary>
        /// 1-6通道中得WBC位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractWbcInBmp")]
        public static extern IntPtr MrExtractWbcInBmp(int ID);

        /// <summary>
        /// 1-6通道中得RBC位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractRbcInBmp")]
        public static extern IntPtr MrExtractRbcInBmp(int ID);

        /// <summary>
        /// 1-6通道中得PLT位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractPltInBmp")]
        public static extern IntPtr MrExtractPltInBmp(int ID);
        
        /// <summary>
        /// 获取BC-6200-EOS通道的位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractEosInBmp")]
        public static extern IntPtr MrExtractEosInBmp(int ID);
        /// <summary>
        /// 获取散点图数据结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>DIFF散点图数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractDiffInBin")]
        public static extern IntPtr MrExtractDiffInBin(int ID);
        /// <summary>
        /// 获取散点图数据结构体指针
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>BASO散点图数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractBasoInBin")]
        public static extern IntPtr MrExtractBasoInBin(int ID);


        /// <summary>        
        /// 1-6通道中得Scatter位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractDiffInBmp")]
        public static extern IntPtr MrExtractDiffInBmp(int ID);
        /// <summary>
        /// 1-6通道中得Scatter位图数据
        /// </summary>
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractBasoInBmp")]
        public static extern IntPtr MrExtractBasoInBmp(int ID);
        
        

        /// <summary>
        /// 获取参数数据结构体指针。
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>参数数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractParameters")]
        public static extern IntPtr MrExtractParameters(int ID);


        /// <summary >
        /// 获取主界面的标志
        /// </summary >
        /// <param name="ID">系统内产生的ID ，用于处理多仪器接入时的使用</param >
        /// <returns>标志</returns >
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractAbnormalAlerts")]
        public static extern IntPtr MrExtractAbnormalAlerts(int ID);

        /// <summary>
        /// 获取直方图异常标志数据结构体指针
        /// </summary>
        /// <param name="id">系统内产生的ID ，用于处理多仪器接入时的使用</param>
        /// <returns>异常标志datal</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractHistAbnormalAlerts")]
        public static extern IntPtr MrExtractHistAbnormalAlerts(int id);

        /// <summary>
        /// 获取原始数据
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>返回原始数据</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractDataBuf")]
        public static extern IntPtr MrExtractDataBuf(int ID);


        /// <summary>
        /// 获取99-1B 的质控文件结果。
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>质控文件数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractQcc")]
        public static extern IntPtr MrExtractQcc(int ID);

        /// <summary>
        /// 获取99-1B-QCR质控结果。
        /// </summary>
        /// <param name="ID">client对象</param>
        /// <returns>质控结果数据struct</returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractQcr")]
        public static extern IntPtr MrExtractQcr(int ID);


        #endregion ==========精简后改为此集合===============end

        /// <summary>
        /// 获取工作单请求信息 
        /// </summary>
        /// <param name="ID">Client对象</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrExtractWorkSheetQry")]
        public static extern IntPtr MrExtractWorkSheetQry(int ID);

        /// <summary>
        /// 工作单处理主函数，该函数根据当前仪器类型组织要发送的工作单信息，并自动发送这个工作单信息，仪器端用户在处理过程中可以查询这个工作单信息，修改相关的信息，比如修改样本类型，然后确认。
        /// </summary>
        /// <param name="ID">Client对象</param>
        /// <param name="QryData">工作单请求信息</param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrProcessWorkSheetQry")]
        public static extern int MrProcessWorkSheetQry(int ID, IntPtr QryData);

        /// <summary>
        /// 分析本地文件数据(快流数据，质控数据等)
        /// </summary>
        /// <param name="strProtocol"></param>
        /// <param name="databuf"></param>
        /// <param name="nDataLen"></param>
        /// <returns></returns>
        [DllImport("CommProtocol.dll", EntryPoint = "MrParseLocalData")]
        public static extern int MrParseLocalData(string strProtocol, byte[] databuf, int nDataLen);
        #region //helper

        /// <summary>
        /// 辅助函数
        /// 将Native数据转换为C#的string类型
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        internal static string GetString(byte[] bytes)
        {
            // A null array, for instance a buffer field of a struct that was never marshaled or
            // assigned, reads as an empty string instead of throwing.
            if (bytes == null)
            {
                return string.Empty;
            }

            // Decodes the whole fixed buffer, padding included, as UTF-8 and then cuts at the
            // first U+0000. For example, bytes 41 42 00 43 decode to "AB\0C" and return "AB".
            string result = Encoding.UTF8.GetString(bytes);
            int index = result.IndexOf((char)0);
            if (index >= 0)
            {
                return result.Substring(0, index);
            }
            else
            {
                // No zero byte means the text filled every byte of the buffer, so the full decode
                // is returned as is.
                return result;
            }
        }

        /// <summary>
        /// 辅助函数
        /// 将C#类型的Native数据转换为C++需要的byte数组
        /// </summary>
        /// <param name="s"></param>
        /// <param name="bytesCount"></param>
        /// <returns></returns>
        internal static byte[] GetBytes(string s, int bytesCount)
        {

            // Allocates exactly bytesCount bytes so the array length matches the SizeConst of the
            // ByValArray field it replaces; the marshaler rejects an embedded array whose length
            // differs from the declared one.
            byte[] result = new byte[bytesCount];
            // Writes the UTF-8 bytes from index 0 and leaves the rest zero, so "AB" into 50 bytes
            // gives 41 42 followed by 48 zeros. Encoding.GetBytes throws ArgumentException when
            // the encoded text needs more than bytesCount bytes, and a null string throws as well.
            // A string that exactly fills the array leaves no zero byte, which GetString still
            // handles.
            Encoding.UTF8.GetBytes(s, 0, s.Length, result, 0);
            return result;
        }
        #endregion

        /// <summary>
        /// 直接暴露接口
        /// </summary>
        /// <param name="strProtocol"></param>
        /// <param name="strInstrumentName"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static UInt16 CreateNetClient(string strProtocol, String strInstrumentName, int encoding)
        {
            // Translates the numeric encoding code into the name string that the native
            // MrAddNetClient receives, using LdmsEncode.
            string value = MidCommLibConst.LdmsEncode.TryConvertEncodeValueToStr(encoding);
            // The native int is narrowed to UInt16 with no range check, so in the default
            // unchecked context only its low 16 bits survive: 70000 becomes 4464 and -1 becomes
            // 65535.
            return (UInt16)MrAddNetClient(strProtocol, value);
        }

        /// <summary>
        /// 直接暴露接口
        /// </summary>
        /// <param name="strProtocol"></param>
        /// <param name="strInstrumentName"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static UInt16 CreateComClient(string strProtocol, String strInstrumentName, int encoding)
        {
            // Same encoding translation as CreateNetClient, here for a serial-port client.
            string value = MidCommLibConst.LdmsEncode.TryConvertEncodeValueToStr(encoding);
            // Narrowed to UInt16 exactly as in CreateNetClient; the resulting id is what
            // BeginComComm, ReadData and the extract methods take.
            return (UInt16)MrAddComClient(strProtocol, value);
        }
        /// <summary>
        /// 设置心跳
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        public static int SetHeartBeat(UInt16 nID)
        {
            // The UInt16 id widens to the int nID of the native call without loss, and the native
            // result comes back unchanged.
            return (MrSetHeartBeat(nID));
        }

        /// <summary>
        /// 
        /// </summary>        
        /// <param name="nID"></param>
        /// <param name="strIPAddress"></param>
        /// <param name="nPort"></param>
        /// <returns></returns>
        public static int BeginNetServerComm(UInt16 nID, string strIPAddress, int nPort)
        {
            strIPAddress = "";
            return (MrBeginNetServerComm(nID, strIPAddress, nPort));
        }
        /// <summary>
        /// 
        /// </summary>        
        /// <param name="nID"></param>
        /// <returns></returns>
        public static int EndNetServerComm(UInt16 nID)
        {
            // Forwards the id to release the server-side link; the native result code is returned
            // unchanged.
            return (MrEndNetServerComm(nID));
        }

        /// <summary>
        /// 
        /// </summary>        
        /// <param name="nID"></param>
        /// <param name="strIPAddress"></param>
        /// <param name="nPort"></param>
        /// <returns></returns>
        public static int BeginNetClientComm(UInt16 nID, string strIPAddress, int nPort)
        {
            // Routes to the MrBeginNetClientCommAnsy entry, which its declaration documents as the
            // asynchronous client start; its 0 or 1 result comes back unchanged.
            return (MrBeginNetClientCommAnsy(nID, strIPAddress, nPort));

        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        public static int EndNetClientComm(UInt16 nID)
        {
            // Forwards the id to close the client link and release its native memory; the native
            // code is returned as is.
            return (MrEndNetClientComm(nID));
        }
        /// <summary>
        /// 
        /// </summary>        
        /// <param name="id"></param>
        /// <param name="strComNum"></param>
        /// <param name="nBps"></param>
        /// <param name="nParity"></param>
        /// <param name="bHand"></param>
        /// <returns></returns>
        public static int BeginComComm(UInt16 id, string strComNum, int nBps, int nParity, bool bHand)
        {
            // The native side takes the handshake choice as an int, so true becomes 1 and false
            // stays 0.
            int nHand = 0;
            if (true == bHand)
            {
                nHand = 1;
            }
            // Widens the UInt16 handle to the int the native signature takes; every value from 0
            // to 65535 keeps its value.
            int nID = id;
            return (MrBeginComComm(nID, strComNum, nBps, nParity, nHand));
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        public static int EndComComm(UInt16 id)
        {
            // Passes the id straight to the native release call; the result code is not
            // interpreted here.
            return (MrEndComComm(id));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        public static int ReadData(UInt16 nID)
        {
            // Returns the native status code unchanged. The extract methods below read whatever
            // the native side currently holds for this id, whatever that status was.
            return (MrReadComData(nID));
        }

        /// <summary>
        /// 获取数据类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string ExtractDataType(UInt16 id)
        {
            // Reads the returned pointer as a null-terminated ANSI string; a zero pointer yields
            // null rather than an empty string.
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(MrExtractDataType(id));
        }

        /// <summary>
        /// 根据编码值创建编码
        /// </summary>
        /// <param name="encode"></param>
        /// <returns></returns>
        private static Encoding CreateEncoding(int encode)
        {
            // Code 0 selects gb2312 and every other value, negative ones included, selects UTF-8.
            // ExtractQcc, ExtractQcr and ExtractWorkSheetQry decode all their text fields with the
            // result.
            Encoding en = null;
            if (0 == encode)
            {
                en = Encoding.GetEncoding("gb2312");
            }
            else
            {
                en = Encoding.GetEncoding("utf-8");
            }
            return en;
        }
        /// <summary>
        /// Flattens histogram, scatter and bitmap structs that are already marshaled into one
        /// PicResult. Bitmap arrays are taken by reference, so each *BmpData array keeps its full
        /// fixed capacity while the length fields say how many bytes are meaningful. Within each
        /// channel the binary struct is read first and the bitmap second. A bitmap with content
        /// therefore overrides the data length and sets the in-bitmap flag; reordering the two
        /// steps would change which length wins.
        /// </summary>
        public static PicResult ExtractPicResult(WbcHistogram ptrWbcInBin,
                                                Histogram ptrRbcInBin,
                                                Histogram ptrPltInBin,
                                                Histogram ptrEosInBin,
                                                Scatter ptrDiffInBin,
                                                Scatter ptrBasoInBin,
                                                Scatter ptrRetInBin,
                                                HistoBmp ptrWbcInBmp,
                                                HistoBmp ptrRbcInBmp,
                                                HistoBmp ptrPltInBmp,
                                                HistoBmp ptrEosInBmp,
                                                ScatterBmp ptrDiffInBmp,
                                                ScatterBmp ptrBasoInBmp,
                                                ScatterBmp ptrRetInBmp)
        {
            PicResult m_picResult;
            WbcHistogram wbcstruct;
            HistoBmp wbcbmp;
            Histogram rbcstruct;
            HistoBmp rbcbmp;
            Histogram pltstruct;
            HistoBmp pltbmp;
            Histogram eosstruct;
            HistoBmp eosbmp;
            Scatter diffstruct;
            ScatterBmp diffbmp;
            Scatter basostruct;
            ScatterBmp basobmp;
            Scatter retstruct;
            ScatterBmp retbmp;
            // A struct local declared without new must have every field assigned before it can be
            // returned. The block below therefore gives each flag, count, length and array a
            // starting value of false, 0 or null.
            m_picResult.bContainWbcHistoData = false;
            m_picResult.bContainRbcHistoData = false;
            m_picResult.bContainPltHistoData = false;
            m_picResult.bContainDiffScatterData = false;
            m_picResult.bContainBasoScatterData = false;
            m_picResult.bContainEosHistoData = false;
            m_picResult.bContainRetScatterData = false;
            m_picResult.nWbcLyLeft = m_picResult.nWbcLyMid = m_picResult.nWbcGranMid =
                m_picResult.nWbcGranRight = m_picResult.nWbcLeft = m_picResult.nWbcMid =
                m_picResult.nWbcRight = m_picResult.nRbcLeft = m_picResult.nRbcRight =
                m_picResult.nPltLeft = m_picResult.nPltRight = m_picResult.nEosLeft =
                m_picResult.nEosRight = 0;
            m_picResult.nDiffNumber = m_picResult.nBasoNumber = m_picResult.nRetNumber = 0;
            m_picResult.bIsWbcHistoInBmp = false;
            m_picResult.bIsRbcHistoInBmp = false;
            m_picResult.bIsPltHistoInBmp = false;
            m_picResult.bIsScatterInBmp = false;
            m_picResult.bIsEosHistoInBmp = false;

            m_picResult.RetScatterBmpData = null;
            m_picResult.WbcHistoData = m_picResult.WbcHistoBmpData = m_picResult.RbcHistoData = m_picResult.RbcHistoBmpData = m_picResult.EosHistoBmpData = m_picResult.EosHistoData =
                m_picResult.PltHistoData = m_picResult.RbcHistoBmpData = m_picResult.PltHistoData =
                m_picResult.PltHistoBmpData = m_picResult.DiffScatterData = m_picResult.DiffScatterBmpData =
                m_picResult.BasoScatterData = m_picResult.BasoScatterBmpData = m_picResult.RetScatterData = null;
            m_picResult.nDiffTotal = m_picResult.nBasoTotal = m_picResult.nWbcTotal = m_picResult.nRbcTotal = m_picResult.nPltTotal = m_picResult.nEosTotal = 0;
            m_picResult.nWbcHistoDataLen = m_picResult.nWbcHistoMetaDataLen = 0;
            m_picResult.nRbcHistoDataLen = m_picResult.nRbcHistoMetaDataLen = 0;
            m_picResult.nPltHistoDataLen = m_picResult.nPltHistoMetaDataLen = 0;
            m_picResult.nEosHistoDataLen = m_picResult.nEosHistoMetaDataLen = 0;
            // A default WbcHistogram has Total 0 and a null Value, so passing one leaves the WBC
            // flag false while still copying its zero boundaries and null data.
            wbcstruct = ptrWbcInBin;
            // Presence of binary WBC data is judged only by Total; the boundaries, Value and
            // lengths below are copied whatever Total is.
            if (0 != wbcstruct.Total)
            {
                m_picResult.bContainWbcHistoData = true;
            }
            m_picResult.nWbcLeft = wbcstruct.Left;
            m_picResult.nWbcMid = wbcstruct.Mid;
            m_picResult.nWbcRight = wbcstruct.Right;
            m_picResult.nWbcLyLeft = wbcstruct.LyLeft;
            m_picResult.nWbcLyMid = wbcstruct.LyMid;
            m_picResult.nWbcGranMid = wbcstruct.GranMid;
            m_picResult.nWbcGranRight = wbcstruct.GranRight;
            // Shares the marshaled 1024-byte Value array rather than copying it, so later writes
            // through either reference are visible through both.
            m_picResult.WbcHistoData = wbcstruct.Value;
            m_picResult.nWbcTotal = wbcstruct.Total;
            m_picResult.nWbcHistoDataLen = wbcstruct.DataLen;
            m_picResult.nWbcHistoMetaDataLen = wbcstruct.MetaLen;
            // A positive bitmap length marks WBC present even when Total was 0, and replaces the
            // data length with the bitmap byte count. For example, Total 0 and nBufLen 5000 give
            // bContainWbcHistoData true and nWbcHistoDataLen 5000, while the meta length keeps the
            // binary struct's value.
            wbcbmp = ptrWbcInBmp;
            if (wbcbmp.nBufLen > 0)
            {
                m_picResult.bContainWbcHistoData = true;
                m_picResult.bIsWbcHistoInBmp = true;
                m_picResult.WbcHistoBmpData = wbcbmp.pBuf;
                m_picResult.nWbcHistoDataLen = wbcbmp.nBufLen;
            }
            // RBC follows the WBC steps with only left and right boundaries; its flag is likewise
            // set by a non-zero Total or by bitmap content.
            rbcstruct = ptrRbcInBin;
            if (0 != rbcstruct.Total)
            {
                m_picResult.bContainRbcHistoData = true;
            }
            m_picResult.nRbcLeft = rbcstruct.Left;
            m_picResult.nRbcRight = rbcstruct.Right;
            m_picResult.RbcHistoData = rbcstruct.Value;
            m_picResult.nRbcTotal = rbcstruct.Total;
            m_picResult.nRbcHistoDataLen = rbcstruct.DataLen;
            m_picResult.nRbcHistoMetaDataLen = rbcstruct.MetaLen;
            rbcbmp = ptrRbcInBmp;
            if (0 != rbcbmp.nBufLen)
            {
                m_picResult.bContainRbcHistoData = true;
                m_picResult.bIsRbcHistoInBmp = true;
                m_picResult.RbcHistoBmpData = rbcbmp.pBuf;
                m_picResult.nRbcHistoDataLen = rbcbmp.nBufLen;
            }
            // PLT follows the same two steps; both the 1024-byte Value and the bitmap buffer are
            // taken by reference.
            pltstruct = ptrPltInBin;
            if (0 != pltstruct.Total)
            {
                m_picResult.bContainPltHistoData = true;
            }
            m_picResult.nPltLeft = pltstruct.Left;
            m_picResult.nPltRight = pltstruct.Right;
            m_picResult.PltHistoData = pltstruct.Value;
            m_picResult.nPltTotal = pltstruct.Total;
            m_picResult.nPltHistoDataLen = pltstruct.DataLen;
            m_picResult.nPltHistoMetaDataLen = pltstruct.MetaLen;
            pltbmp = ptrPltInBmp;
            if (pltbmp.nBufLen > 0)
            {
                m_picResult.bContainPltHistoData = true;
                m_picResult.bIsPltHistoInBmp = true;
                m_picResult.PltHistoBmpData = pltbmp.pBuf;
                m_picResult.nPltHistoDataLen = pltbmp.nBufLen;
            }
            // The binary EOS struct never sets bContainEosHistoData, so only bitmap content marks
            // EOS present, even though its Value, boundaries and Total are still copied.
            eosstruct = ptrEosInBin;
            m_picResult.EosHistoData = eosstruct.Value;
            m_picResult.nEosLeft = eosstruct.Left;
            m_picResult.nEosRight = eosstruct.Right;
            m_picResult.nEosTotal = eosstruct.Total;
            m_picResult.nEosHistoDataLen = eosstruct.DataLen;
            m_picResult.nEosHistoMetaDataLen = eosstruct.MetaLen;

            eosbmp = ptrEosInBmp;
            if (eosbmp.nBufLen > 0)
            {
                m_picResult.bContainEosHistoData = true;
                m_picResult.bIsEosHistoInBmp = true;
                m_picResult.EosHistoBmpData = eosbmp.pBuf;
                m_picResult.nEosHistoDataLen = eosbmp.nBufLen;
            }


            {
                // Scatters carry no Total; the UInt32 Number is cast to int, so in the default
                // unchecked context values above int.MaxValue turn negative, and Number 0 leaves
                // the flag false.
                diffstruct = ptrDiffInBin;
                m_picResult.DiffScatterData = diffstruct.Value;
                m_picResult.nDiffNumber = (int)diffstruct.Number;
                if (0 != diffstruct.Number) m_picResult.bContainDiffScatterData = true;
            }
            {
                // A DIFF bitmap overwrites nDiffNumber with its byte count, so when this branch
                // runs the field holds bytes and no longer a point count.
                diffbmp = ptrDiffInBmp;
                if (diffbmp.nBufLen > 0)
                {
                    m_picResult.bContainDiffScatterData = true;
                    // bIsScatterInBmp is a single flag shared by the DIFF, BASO and RET scatters,
                    // so a bitmap in any one of them sets it for all three.
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.DiffScatterBmpData = diffbmp.pBuf;
                    m_picResult.nDiffNumber = diffbmp.nBufLen;
                }
            }
            {
                // BASO repeats the DIFF steps; a BASO bitmap overwrites nBasoNumber with its byte
                // count.
                basostruct = ptrBasoInBin;
                m_picResult.nBasoNumber = (int)basostruct.Number;
                m_picResult.BasoScatterData = basostruct.Value;
                if (0 != basostruct.Number)
                {
                    m_picResult.bContainBasoScatterData = true;
                }
            }
            {
                basobmp = ptrBasoInBmp;
                if (basobmp.nBufLen > 0)
                {
                    m_picResult.bContainBasoScatterData = true;
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.BasoScatterBmpData = basobmp.pBuf;
                    m_picResult.nBasoNumber = basobmp.nBufLen;
                }
            }
            {
                // RET repeats the DIFF steps; it is the only channel whose data the third overload
                // never fetches.
                retstruct = ptrRetInBin;
                m_picResult.nRetNumber = (int)retstruct.Number;
                m_picResult.RetScatterData = retstruct.Value;
                if (0 != retstruct.Number)
                {
                    m_picResult.bContainRetScatterData = true;
                }
            }
            {
                // RetScatterBmpData was nulled separately at the top, so it stays null unless this
                // bitmap has content.
                retbmp = ptrRetInBmp;
                if (retbmp.nBufLen > 0)
                {
                    m_picResult.bContainRetScatterData = true;
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.RetScatterBmpData = retbmp.pBuf;
                    m_picResult.nRetNumber = retbmp.nBufLen;
                }
            }
            return m_picResult;
        }
        /// <summary>
        /// Same flattening as the struct overload, but each argument is a native pointer, and a
        /// zero pointer leaves that channel at its initial false, 0 or null. Bitmaps are copied
        /// into new arrays of exactly nBufLen bytes instead of sharing the marshaled buffer, so
        /// here each *BmpData.Length equals the reported length.
        /// </summary>
        public static PicResult ExtractPicResult(IntPtr ptrWbcInBin,
                                                    IntPtr ptrRbcInBin,
                                                    IntPtr ptrPltInBin,
                                                    IntPtr ptrEosInBin,
                                                    IntPtr ptrDiffInBin,
                                                    IntPtr ptrBasoInBin,
                                                    IntPtr ptrRetInBin,
                                                    IntPtr ptrWbcInBmp,
                                                    IntPtr ptrRbcInBmp,
                                                    IntPtr ptrPltInBmp,
                                                    IntPtr ptrEosInBmp,
                                                    IntPtr ptrDiffInBmp,
                                                    IntPtr ptrBasoInBmp,
                                                    IntPtr ptrRetInBmp
                                                    )
        {
            PicResult m_picResult;
            WbcHistogram wbcstruct;
            HistoBmp wbcbmp;
            Histogram rbcstruct;
            HistoBmp rbcbmp;
            Histogram pltstruct;
            HistoBmp pltbmp;
            Histogram eosstruct;
            HistoBmp eosbmp;
            Scatter diffstruct;
            ScatterBmp diffbmp;
            Scatter basostruct;
            ScatterBmp basobmp;
            Scatter retstruct;
            ScatterBmp retbmp;
            // Same full initialization as the struct overload, needed before the struct local can
            // be returned.
            m_picResult.bContainWbcHistoData = false;
            m_picResult.bContainRbcHistoData = false;
            m_picResult.bContainPltHistoData = false;
            m_picResult.bContainDiffScatterData = false;
            m_picResult.bContainBasoScatterData = false;
            m_picResult.bContainEosHistoData = false;
            m_picResult.bContainRetScatterData = false;
            m_picResult.nWbcLyLeft = m_picResult.nWbcLyMid = m_picResult.nWbcGranMid =
                m_picResult.nWbcGranRight = m_picResult.nWbcLeft = m_picResult.nWbcMid =
                m_picResult.nWbcRight = m_picResult.nRbcLeft = m_picResult.nRbcRight =
                m_picResult.nPltLeft = m_picResult.nPltRight = m_picResult.nEosLeft =
                m_picResult.nEosRight = 0;
            m_picResult.nDiffNumber = m_picResult.nBasoNumber = m_picResult.nRetNumber = 0;
            m_picResult.bIsWbcHistoInBmp = false;
            m_picResult.bIsRbcHistoInBmp = false;
            m_picResult.bIsPltHistoInBmp = false;
            m_picResult.bIsScatterInBmp = false;
            m_picResult.bIsEosHistoInBmp = false;

            m_picResult.RetScatterBmpData = null;
            m_picResult.WbcHistoData = m_picResult.WbcHistoBmpData = m_picResult.RbcHistoData = m_picResult.RbcHistoBmpData = m_picResult.EosHistoBmpData = m_picResult.EosHistoData =
                m_picResult.PltHistoData = m_picResult.RbcHistoBmpData = m_picResult.PltHistoData =
                m_picResult.PltHistoBmpData = m_picResult.DiffScatterData = m_picResult.DiffScatterBmpData =
                m_picResult.BasoScatterData = m_picResult.BasoScatterBmpData = m_picResult.RetScatterData = null;
            m_picResult.nDiffTotal = m_picResult.nBasoTotal = m_picResult.nWbcTotal = m_picResult.nRbcTotal = m_picResult.nPltTotal = m_picResult.nEosTotal = 0;
            m_picResult.nWbcHistoDataLen = m_picResult.nWbcHistoMetaDataLen = 0;
            m_picResult.nRbcHistoDataLen = m_picResult.nRbcHistoMetaDataLen = 0;
            m_picResult.nPltHistoDataLen = m_picResult.nPltHistoMetaDataLen = 0;
            m_picResult.nEosHistoDataLen = m_picResult.nEosHistoMetaDataLen = 0;
            // Every pointer is compared with IntPtr.Zero before PtrToStructure, so absent channels
            // are skipped rather than marshaled.
            if (IntPtr.Zero != ptrWbcInBin)
            {
                // Copies the packed 1064-byte WbcHistogram (1024 value bytes plus ten 4-byte ints)
                // into managed memory; Value becomes a new 1024-byte array.
                wbcstruct = (WbcHistogram)Marshal.PtrToStructure(ptrWbcInBin, typeof(WbcHistogram));
                if (0 != wbcstruct.Total)
                {
                    m_picResult.bContainWbcHistoData = true;
                }
                m_picResult.nWbcLeft = wbcstruct.Left;
                m_picResult.nWbcMid = wbcstruct.Mid;
                m_picResult.nWbcRight = wbcstruct.Right;
                m_picResult.nWbcLyLeft = wbcstruct.LyLeft;
                m_picResult.nWbcLyMid = wbcstruct.LyMid;
                m_picResult.nWbcGranMid = wbcstruct.GranMid;
                m_picResult.nWbcGranRight = wbcstruct.GranRight;
                m_picResult.WbcHistoData = wbcstruct.Value;
                m_picResult.nWbcTotal = wbcstruct.Total;
                m_picResult.nWbcHistoDataLen = wbcstruct.DataLen;
                m_picResult.nWbcHistoMetaDataLen = wbcstruct.MetaLen;
            }
            if (IntPtr.Zero != ptrWbcInBmp)
            {
                // The whole HistoBmp, including its 179254-byte buffer, is marshaled here only to
                // learn nBufLen from the end of the record.
                wbcbmp = (HistoBmp)Marshal.PtrToStructure(ptrWbcInBmp, typeof(HistoBmp));
                if (wbcbmp.nBufLen > 0)
                {
                    m_picResult.bContainWbcHistoData = true;
                    m_picResult.bIsWbcHistoInBmp = true;
                    m_picResult.WbcHistoBmpData = new byte[wbcbmp.nBufLen];
                    m_picResult.nWbcHistoDataLen = wbcbmp.nBufLen;
                    // Copies from the struct's own address because pBuf is the first field and
                    // Pack = 1 puts it at offset 0, so these are the first nBufLen bitmap bytes.
                    Marshal.Copy(ptrWbcInBmp, m_picResult.WbcHistoBmpData, 0, wbcbmp.nBufLen);
                }
            }
            // RBC repeats the WBC pointer steps, using the 1044-byte Histogram layout.
            if (IntPtr.Zero != ptrRbcInBin)
            {
                rbcstruct = (Histogram)Marshal.PtrToStructure(ptrRbcInBin, typeof(Histogram));
                if (0 != rbcstruct.Total)
                {
                    m_picResult.bContainRbcHistoData = true;
                }
                m_picResult.nRbcLeft = rbcstruct.Left;
                m_picResult.nRbcRight = rbcstruct.Right;
                m_picResult.RbcHistoData = rbcstruct.Value;
                m_picResult.nRbcTotal = rbcstruct.Total;
                m_picResult.nRbcHistoDataLen = rbcstruct.DataLen;
                m_picResult.nRbcHistoMetaDataLen = rbcstruct.MetaLen;
            }
            if (IntPtr.Zero != ptrRbcInBmp)
            {
                rbcbmp = (HistoBmp)Marshal.PtrToStructure(ptrRbcInBmp, typeof(HistoBmp));
                if (0 != rbcbmp.nBufLen)
                {
                    m_picResult.bContainRbcHistoData = true;
                    m_picResult.bIsRbcHistoInBmp = true;
                    m_picResult.RbcHistoBmpData = new byte[rbcbmp.nBufLen];
                    m_picResult.nRbcHistoDataLen = rbcbmp.nBufLen;
                    // Same offset-0 copy as the WBC bitmap; here the presence test is a non-zero
                    // length.
                    Marshal.Copy(ptrRbcInBmp, m_picResult.RbcHistoBmpData, 0, rbcbmp.nBufLen);
                }
            }
            // PLT repeats the same pointer steps and keeps all 1024 marshaled value bytes.
            if (IntPtr.Zero != ptrPltInBin)
            {
                pltstruct = (Histogram)Marshal.PtrToStructure(ptrPltInBin, typeof(Histogram));
                if (0 != pltstruct.Total)
                {
                    m_picResult.bContainPltHistoData = true;
                }
                m_picResult.nPltLeft = pltstruct.Left;
                m_picResult.nPltRight = pltstruct.Right;
                m_picResult.PltHistoData = pltstruct.Value;
                m_picResult.nPltTotal = pltstruct.Total;
                m_picResult.nPltHistoDataLen = pltstruct.DataLen;
                m_picResult.nPltHistoMetaDataLen = pltstruct.MetaLen;
            }
            if (IntPtr.Zero != ptrPltInBmp)
            {
                pltbmp = (HistoBmp)Marshal.PtrToStructure(ptrPltInBmp, typeof(HistoBmp));
                if (pltbmp.nBufLen > 0)
                {
                    m_picResult.bContainPltHistoData = true;
                    m_picResult.bIsPltHistoInBmp = true;
                    m_picResult.PltHistoBmpData = new byte[pltbmp.nBufLen];
                    m_picResult.nPltHistoDataLen = pltbmp.nBufLen;
                    Marshal.Copy(ptrPltInBmp, m_picResult.PltHistoBmpData, 0, pltbmp.nBufLen);
                }
            }
            // As in the struct overload, the binary EOS struct fills values without setting the
            // EOS presence flag; only the bitmap branch below sets it.
            if (IntPtr.Zero != ptrEosInBin)
            {
                eosstruct = (Histogram)Marshal.PtrToStructure(ptrEosInBin, typeof(Histogram));
                m_picResult.EosHistoData = eosstruct.Value;
                m_picResult.nEosLeft = eosstruct.Left;
                m_picResult.nEosRight = eosstruct.Right;
                m_picResult.nEosTotal = eosstruct.Total;
                m_picResult.nEosHistoDataLen = eosstruct.DataLen;
                m_picResult.nEosHistoMetaDataLen = eosstruct.MetaLen;

            }
            if (IntPtr.Zero != ptrEosInBmp)
            {
                eosbmp = (HistoBmp)Marshal.PtrToStructure(ptrEosInBmp, typeof(HistoBmp));
                if (eosbmp.nBufLen > 0)
                {
                    m_picResult.bContainEosHistoData = true;
                    m_picResult.bIsEosHistoInBmp = true;
                    m_picResult.EosHistoBmpData = new byte[eosbmp.nBufLen];
                    m_picResult.nEosHistoDataLen = eosbmp.nBufLen;
                    Marshal.Copy(ptrEosInBmp, m_picResult.EosHistoBmpData, 0, eosbmp.nBufLen);
                }
            }


            // Marshaling a Scatter copies 743428 bytes (743424 value bytes plus the 4-byte count)
            // before Number decides the flag.
            if (IntPtr.Zero != ptrDiffInBin)
            {
                diffstruct = (Scatter)Marshal.PtrToStructure(ptrDiffInBin, typeof(Scatter));
                m_picResult.DiffScatterData = diffstruct.Value;
                m_picResult.nDiffNumber = (int)diffstruct.Number;
                if (0 != diffstruct.Number) m_picResult.bContainDiffScatterData = true;
            }
            if (IntPtr.Zero != ptrDiffInBmp)
            {
                // ScatterBmp is marshaled in full (92474 bytes) to read nBufLen; the copy below
                // again starts at offset 0, where pBuf lies.
                diffbmp = (ScatterBmp)Marshal.PtrToStructure(ptrDiffInBmp, typeof(ScatterBmp));
                if (diffbmp.nBufLen > 0)
                {
                    m_picResult.bContainDiffScatterData = true;
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.DiffScatterBmpData = new byte[diffbmp.nBufLen];
                    m_picResult.nDiffNumber = diffbmp.nBufLen;
                    Marshal.Copy(ptrDiffInBmp, m_picResult.DiffScatterBmpData, 0, diffbmp.nBufLen);
                }
            }
            // BASO repeats the DIFF pointer steps; a BASO bitmap overwrites nBasoNumber with its
            // byte count.
            if (IntPtr.Zero != ptrBasoInBin)
            {
                basostruct = (Scatter)Marshal.PtrToStructure(ptrBasoInBin, typeof(Scatter));
                m_picResult.nBasoNumber = (int)basostruct.Number;
                m_picResult.BasoScatterData = basostruct.Value;
                if (0 != basostruct.Number)
                {
                    m_picResult.bContainBasoScatterData = true;
                }
            }
            if (IntPtr.Zero != ptrBasoInBmp)
            {
                basobmp = (ScatterBmp)Marshal.PtrToStructure(ptrBasoInBmp, typeof(ScatterBmp));
                if (basobmp.nBufLen > 0)
                {
                    m_picResult.bContainBasoScatterData = true;
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.BasoScatterBmpData = new byte[basobmp.nBufLen];
                    m_picResult.nBasoNumber = basobmp.nBufLen;
                    Marshal.Copy(ptrBasoInBmp, m_picResult.BasoScatterBmpData, 0, basobmp.nBufLen);
                }
            }
            // RET repeats the same steps; in this overload its pointers come from the caller.
            if (IntPtr.Zero != ptrRetInBin)
            {
                retstruct = (Scatter)Marshal.PtrToStructure(ptrRetInBin, typeof(Scatter));
                m_picResult.nRetNumber = (int)retstruct.Number;
                m_picResult.RetScatterData = retstruct.Value;
                if (0 != retstruct.Number)
                {
                    m_picResult.bContainRetScatterData = true;
                }
            }
            if (IntPtr.Zero != ptrRetInBmp)
            {
                retbmp = (ScatterBmp)Marshal.PtrToStructure(ptrRetInBmp, typeof(ScatterBmp));
                if (retbmp.nBufLen > 0)
                {
                    m_picResult.bContainRetScatterData = true;
                    m_picResult.bIsScatterInBmp = true;
                    m_picResult.RetScatterBmpData = new byte[retbmp.nBufLen];
                    m_picResult.nRetNumber = retbmp.nBufLen;
                    Marshal.Copy(ptrRetInBmp, m_picResult.RetScatterBmpData, 0, retbmp.nBufLen);
                }
            }
            return m_picResult;
        }
        /// <summary>
        /// Fetches every picture pointer for one client id from the native library and marshals
        /// them itself. A non-zero pointer alone marks a channel present, whatever its Total or
        /// Number. For each channel it reads the binary form when that pointer exists and the
        /// bitmap only otherwise. The RET scatter is not fetched, and the EOS binary pointer is
        /// fixed at zero, so EOS can only arrive as a bitmap.
        /// </summary>
        public static PicResult ExtractPicResult(UInt16 id)
        {
            PicResult m_picResult;
            // Same initialization of every field as in the other overloads, required before the
            // struct local is returned.
            m_picResult.bContainWbcHistoData = false;
            m_picResult.bContainRbcHistoData = false;
            m_picResult.bContainPltHistoData = false;
            m_picResult.bContainDiffScatterData = false;
            m_picResult.bContainBasoScatterData = false;
            m_picResult.bContainRetScatterData = false;
            m_picResult.bContainEosHistoData = false;

            m_picResult.nWbcLyLeft = m_picResult.nWbcLyMid = m_picResult.nWbcGranMid =
                m_picResult.nWbcGranRight = m_picResult.nWbcLeft = m_picResult.nWbcMid =
                m_picResult.nWbcRight = m_picResult.nRbcLeft = m_picResult.nRbcRight =
                m_picResult.nPltLeft = m_picResult.nPltRight = m_picResult.nEosLeft =
                m_picResult.nEosRight = 0;
            m_picResult.nDiffNumber = m_picResult.nBasoNumber = m_picResult.nRetNumber = 0;
            m_picResult.bIsWbcHistoInBmp = false;
            m_picResult.bIsRbcHistoInBmp = false;
            m_picResult.bIsPltHistoInBmp = false;
            m_picResult.bIsScatterInBmp = false;
            m_picResult.bIsEosHistoInBmp = false;


            // All pointers are fetched up front; each channel below then picks one of its pair.
            IntPtr ptrWbcInBin = MrExtractWbcInBin(id);
            IntPtr ptrRbcInBin = MrExtractRbcInBin(id);
            IntPtr ptrPltInBin = MrExtractPltInBin(id);
            IntPtr ptrWbcInBmp = MrExtractWbcInBmp(id);
            IntPtr ptrRbcInBmp = MrExtractRbcInBmp(id);
            IntPtr ptrPltInBmp = MrExtractPltInBmp(id);
            IntPtr ptrDiffInBin = MrExtractDiffInBin(id);
            IntPtr ptrDiffInBmp = MrExtractDiffInBmp(id);
            IntPtr ptrBasoInBin = MrExtractBasoInBin(id);
            IntPtr ptrBasoInBmp = MrExtractBasoInBmp(id);
            // Held at zero, so the EOS branch below takes the bitmap path whenever ptrEosInBmp is
            // set.
            IntPtr ptrEosInBin = IntPtr.Zero;
            IntPtr ptrEosInBmp = MrExtractEosInBmp(id);
           
            // The array fields are nulled only after the native calls; nothing between reads them,
            // so the order has no effect on the result.
            m_picResult.RetScatterBmpData = null;
            m_picResult.WbcHistoData = m_picResult.WbcHistoBmpData = m_picResult.RbcHistoData = m_picResult.RbcHistoBmpData = m_picResult.EosHistoBmpData = m_picResult.EosHistoData =
                m_picResult.PltHistoData = m_picResult.RbcHistoBmpData = m_picResult.PltHistoData =
                m_picResult.PltHistoBmpData = m_picResult.DiffScatterData = m_picResult.DiffScatterBmpData =
                m_picResult.BasoScatterData = m_picResult.BasoScatterBmpData = m_picResult.RetScatterData = null;
            m_picResult.nDiffTotal = m_picResult.nBasoTotal = m_picResult.nWbcTotal = m_picResult.nRbcTotal = m_picResult.nPltTotal = m_picResult.nEosTotal = 0;
            m_picResult.nWbcHistoDataLen = m_picResult.nWbcHistoMetaDataLen = 0;
            m_picResult.nRbcHistoDataLen = m_picResult.nRbcHistoMetaDataLen = 0;
            m_picResult.nPltHistoDataLen = m_picResult.nPltHistoMetaDataLen = 0;
            m_picResult.nEosHistoDataLen = m_picResult.nEosHistoMetaDataLen = 0;

            // Either pointer being non-zero sets the flag; a WBC binary pointer whose Total is 0
            // still reports WBC present here.
            if ((IntPtr.Zero != ptrWbcInBin) || (IntPtr.Zero != ptrWbcInBmp))
            {
                m_picResult.bContainWbcHistoData = true;
                // The binary form wins when both pointers exist, and the bitmap pointer is then
                // not read at all.
                if (IntPtr.Zero != ptrWbcInBin)
                {
                    WbcHistogram wbcstruct = ((WbcHistogram)Marshal.PtrToStructure(ptrWbcInBin, typeof(WbcHistogram)));
                    m_picResult.nWbcLeft = wbcstruct.Left;
                    m_picResult.nWbcMid = wbcstruct.Mid;
                    m_picResult.nWbcRight = wbcstruct.Right;
                    m_picResult.nWbcLyLeft = wbcstruct.LyLeft;
                    m_picResult.nWbcLyMid = wbcstruct.LyMid;
                    m_picResult.nWbcGranMid = wbcstruct.GranMid;
                    m_picResult.nWbcGranRight = wbcstruct.GranRight;
                    m_picResult.WbcHistoData = wbcstruct.Value;
                    m_picResult.bIsWbcHistoInBmp = (false);
                    m_picResult.nWbcTotal = wbcstruct.Total;
                    m_picResult.nWbcHistoDataLen = wbcstruct.DataLen;
                    m_picResult.nWbcHistoMetaDataLen = wbcstruct.MetaLen;
                }
                else
                {
                    // Bitmap-only case: copies nBufLen bytes from offset 0 of the HistoBmp, where
                    // pBuf starts. nWbcHistoDataLen stays 0 on this path, so the byte count is the
                    // array's Length.
                    HistoBmp wbcbmp = ((HistoBmp)Marshal.PtrToStructure(ptrWbcInBmp, typeof(HistoBmp)));
                    m_picResult.bIsWbcHistoInBmp = true;
                    m_picResult.WbcHistoBmpData = new byte[wbcbmp.nBufLen];
                    Marshal.Copy(ptrWbcInBmp, m_picResult.WbcHistoBmpData, 0, wbcbmp.nBufLen);
                }

            }
            // RBC follows the WBC choice: binary when available, otherwise the bitmap copied into
            // a new array.
            if ((IntPtr.Zero != ptrRbcInBin) || (IntPtr.Zero != ptrRbcInBmp))
            {
                m_picResult.bContainRbcHistoData = true;
                if (IntPtr.Zero != ptrRbcInBin)
                {
                    Histogram rbcstruct = ((Histogram)Marshal.PtrToStructure(ptrRbcInBin, typeof(Histogram)));
                    m_picResult.nRbcLeft = rbcstruct.Left;
                    m_picResult.nRbcRight = rbcstruct.Right;
                    m_picResult.RbcHistoData = rbcstruct.Value;
                    m_picResult.bIsRbcHistoInBmp = (false);
                    m_picResult.nRbcTotal = rbcstruct.Total;
                    m_picResult.nRbcHistoDataLen = rbcstruct.DataLen;
                    m_picResult.nRbcHistoMetaDataLen = rbcstruct.MetaLen;
                }
                else
                {
                    HistoBmp rbcbmp = ((HistoBmp)Marshal.PtrToStructure(ptrRbcInBmp, typeof(HistoBmp)));
                    m_picResult.bIsRbcHistoInBmp = (true);
                    m_picResult.RbcHistoBmpData = new byte[rbcbmp.nBufLen];
                    Marshal.Copy(ptrRbcInBmp, m_picResult.RbcHistoBmpData, 0, rbcbmp.nBufLen);
                }

            }

            // PLT follows the same choice, with a different handling of the binary values below.
            if ((IntPtr.Zero != ptrPltInBin) || (IntPtr.Zero != ptrPltInBmp))
            {
                m_picResult.bContainPltHistoData = true;
                if (IntPtr.Zero != ptrPltInBin)
                {
                    Histogram pltstruct = ((Histogram)Marshal.PtrToStructure(ptrPltInBin, typeof(Histogram)));
                    m_picResult.nPltLeft = pltstruct.Left;
                    m_picResult.nPltRight = pltstruct.Right;


                    // Keeps only the first 128 of the 1024 marshaled PLT value bytes, in a new
                    // array, whereas WBC and RBC keep all 1024 by reference.
                    m_picResult.PltHistoData = new byte[128];
                    for (long i = 0; i < 128; i++)
                    {
                        m_picResult.PltHistoData[i] = pltstruct.Value[i];
                    }
                    m_picResult.bIsPltHistoInBmp = (false);
                    m_picResult.nPltTotal = pltstruct.Total;
                    m_picResult.nPltHistoDataLen = pltstruct.DataLen;
                    m_picResult.nPltHistoMetaDataLen = pltstruct.MetaLen;

                }
                else
                {
                    // Bitmap-only PLT: nBufLen bytes copied from offset 0, with nPltHistoDataLen
                    // left at 0.
                    HistoBmp pltbmp = ((HistoBmp)Marshal.PtrToStructure(ptrPltInBmp, typeof(HistoBmp)));
                    m_picResult.bIsPltHistoInBmp = (true);
                    m_picResult.PltHistoBmpData = new byte[pltbmp.nBufLen];
                    Marshal.Copy(ptrPltInBmp, m_picResult.PltHistoBmpData, 0, pltbmp.nBufLen);
                }


            }

            if ((IntPtr.Zero != ptrEosInBin) || (IntPtr.Zero != ptrEosInBmp))
            {
                m_picResult.bContainEosHistoData = true;

                // Only the bitmap case is handled; with ptrEosInBin fixed at zero it is the only
                // case that can occur.
                if (IntPtr.Zero == ptrEosInBin)
                {
                    HistoBmp eosbmp = ((HistoBmp)Marshal.PtrToStructure(ptrEosInBmp, typeof(HistoBmp)));
                    m_picResult.bIsEosHistoInBmp = true;
                    m_picResult.EosHistoBmpData = new byte[eosbmp.nBufLen];
                    Marshal.Copy(ptrEosInBmp, m_picResult.EosHistoBmpData, 0, eosbmp.nBufLen);

                }


            }

            // DIFF sets the shared bIsScatterInBmp by the form it takes. BASO runs afterwards and
            // overwrites it, so a DIFF binary with a BASO bitmap ends with the flag true.
            if ((IntPtr.Zero != ptrDiffInBin) || (IntPtr.Zero != ptrDiffInBmp))
            {
                m_picResult.bContainDiffScatterData = true;
                if (IntPtr.Zero != ptrDiffInBin)
                {
                    Scatter diffstruct = ((Scatter)Marshal.PtrToStructure(ptrDiffInBin, typeof(Scatter)));
                    m_picResult.DiffScatterData = diffstruct.Value;
                    m_picResult.nDiffNumber = (int)diffstruct.Number;
                    m_picResult.bIsScatterInBmp = (false);
                }
                else
                {
                    // The bitmap path copies the bytes but leaves nDiffNumber at 0; the array's
                    // Length gives the byte count.
                    ScatterBmp diffbmp = ((ScatterBmp)Marshal.PtrToStructure(ptrDiffInBmp, typeof(ScatterBmp)));
                    m_picResult.bIsScatterInBmp = (true);
                    m_picResult.DiffScatterBmpData = new byte[diffbmp.nBufLen];
                    Marshal.Copy(ptrDiffInBmp, m_picResult.DiffScatterBmpData, 0, diffbmp.nBufLen);
                }

            }

            // BASO makes the same choice; being last, it decides the final value of
            // bIsScatterInBmp whenever either of its pointers exists.
            if ((IntPtr.Zero != ptrBasoInBin) || (IntPtr.Zero != ptrBasoInBmp))
            {
                m_picResult.bContainBasoScatterData = true;
                if (IntPtr.Zero != ptrBasoInBin)
                {
                    Scatter basostruct = ((Scatter)Marshal.PtrToStructure(ptrBasoInBin, typeof(Scatter)));
                    m_picResult.bIsScatterInBmp = (false);
                    m_picResult.nBasoNumber = (int)basostruct.Number;
                    m_picResult.BasoScatterData = basostruct.Value;

                }
                else
                {
                    ScatterBmp basobmp = ((ScatterBmp)Marshal.PtrToStructure(ptrBasoInBmp, typeof(ScatterBmp)));
                    m_picResult.bIsScatterInBmp = (true);
                    m_picResult.BasoScatterBmpData = new byte[basobmp.nBufLen];
                    Marshal.Copy(ptrBasoInBmp, m_picResult.BasoScatterBmpData, 0, basobmp.nBufLen);
                }
            }
            return m_picResult;
        }
        /// <summary>
        /// 提取仪器反馈的报警信息（byte）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static AbnormalAlertByte ExtractAlerts(UInt16 id)
        {
            // Marshals the six alert bytes at the returned pointer without a zero check, so the
            // native side must return a valid address for this id.
            return (AbnormalAlertByte)Marshal.PtrToStructure(MrExtractAbnormalAlerts(id), typeof(AbnormalAlertByte));
        }
        /// <summary>
        /// 提取直方图异常标志
        /// </summary>
        /// <param name="id">系统内的唯一ID号</param>
        /// <returns>返回提取直方图异常标志</returns>
        public static HistAbnormalFlag ExtractHistAbnormalAlerts(UInt16 id)
        {
            // Unlike ExtractAlerts, a zero pointer is tolerated here and yields
            // HistAbnormalFlag.Empty, with all eight flags false.
            IntPtr ptrHisInfo = MrExtractHistAbnormalAlerts(id);
            HistAbnormalFlag histAbnormalFlag = HistAbnormalFlag.Empty;
            if (ptrHisInfo != IntPtr.Zero)
            {
                histAbnormalFlag = (HistAbnormalFlag)Marshal.PtrToStructure(ptrHisInfo,
                typeof(HistAbnormalFlag));
            }

            return histAbnormalFlag;
        }
        /// <summary>
        /// 提取原始数据
        /// </summary>
        /// <param name="id">系统ID</param>
        /// <returns></returns>
        public static byte[] ExtractNakedData(UInt16 id)
        {
            // Reads the 12-byte descriptor, then copies nBufLen bytes from the address in
            // DataBufPtr into a new array. The result is null when the length is 0 or negative or
            // the address is zero; nBufLen 256 with a non-zero address gives a 256-byte array.
            _RecvNakedData stu = (_RecvNakedData)Marshal.PtrToStructure(MrExtractDataBuf(id), typeof(_RecvNakedData));
            byte[] data = null;
            if (stu.nBufLen > 0)
            {
                IntPtr ptrdata = (IntPtr)stu.DataBufPtr;
                if (stu.nBufLen > 0 && ptrdata != IntPtr.Zero)
                {
                    data = new byte[stu.nBufLen];
                    Marshal.Copy(ptrdata, data, 0, stu.nBufLen);
                }
            }
            return data;
        }

        /// <summary>
        /// 提取质控文件数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Qcc ExtractQcc(UInt16 id, int encode)
        {
            // gb2312 for code 0 and UTF-8 otherwise; every text field below is decoded with this
            // one encoding.
            Encoding en = CreateEncoding(encode);

            // _Qcc marshals as a 66-byte header (4 + 32 + 20 + 10) followed by 32 fixed _QccField
            // entries of 54 bytes each; the native pointer must be valid.
            _Qcc stu = (_Qcc)Marshal.PtrToStructure(MrExtractQcc(id), typeof(_Qcc));
            Qcc qcc;
            qcc.FileNo = MidCommLib_15ID.ByteArrayToEncode(stu._FileNo, en);
            qcc.LotNo = MidCommLib_15ID.ByteArrayToEncode(stu._LotNo, en);
            qcc.ExpDate = MidCommLib_15ID.ByteArrayToEncode(stu._ExpDate, en);
            qcc.Level = MidCommLib_15ID.ByteArrayToEncode(stu._Level, en);
            qcc.QccValue = null;
            // A ByValArray with SizeConst 32 always marshals to 32 elements, so this test passes
            // and all 32 slots are converted, including those the instrument left blank.
            if (stu._QccValue.Length > 0)
            {
                // QccField is a struct, so the new array's elements start zeroed and are filled in
                // place by index.
                qcc.QccValue = new QccField[stu._QccValue.Length];
                for (int i = 0; i < stu._QccValue.Length; i++)
                {
                    qcc.QccValue[i].Name = MidCommLib_15ID.ByteArrayToEncode(stu._QccValue[i]._Name, en);
                    qcc.QccValue[i].Mean = MidCommLib_15ID.ByteArrayToEncode(stu._QccValue[i]._Mean, en);
                    qcc.QccValue[i].Unit = MidCommLib_15ID.ByteArrayToEncode(stu._QccValue[i]._Unit, en);
                    qcc.QccValue[i].Range = MidCommLib_15ID.ByteArrayToEncode(stu._QccValue[i]._Range, en);
                }
            }
            return qcc;
        }

        /// <summary>
        /// 提取质控结果数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Qcr ExtractQcr(UInt16 id, int encode)
        {
            Encoding en = CreateEncoding(encode);
            // _Qcr marshals as an 86-byte header (4 + 32 + 20 + 10 + 20) followed by 32 _QcrField
            // entries of 64 bytes each.
            _Qcr stu = (_Qcr)Marshal.PtrToStructure(MrExtractQcr(id), typeof(_Qcr));
            Qcr qcr;
            qcr.FileNo = MidCommLib_15ID.ByteArrayToEncode(stu._FileNo, en);
            qcr.LotNo = MidCommLib_15ID.ByteArrayToEncode(stu._LotNo, en);
            qcr.ExpDate = MidCommLib_15ID.ByteArrayToEncode(stu._ExpDate, en);
            qcr.Level = MidCommLib_15ID.ByteArrayToEncode(stu._Level, en);
            qcr.TestTime = MidCommLib_15ID.ByteArrayToEncode(stu._TestTime, en);
            qcr.QcrValue = null;
            if (stu.QcrValue.Length > 0)
            {
                qcr.QcrValue = new QcrField[stu.QcrValue.Length];
            }
            // The loop sits outside the length check; since the marshaled array always has 32
            // elements, the array allocated above exists whenever it runs.
            for (int i = 0; i < stu.QcrValue.Length; i++)
            {
                string name = MidCommLib_15ID.ByteArrayToEncode(stu.QcrValue[i]._Name, en);
                // Each decoded name is passed through MultiCommDataConvert.ConvertParam before
                // storing; value, unit and limits are stored as decoded.
                qcr.QcrValue[i].Name = Quavito.Hematology.Libcommport.DataTrans.MultiCommDataConvert.ConvertParam(name);
                qcr.QcrValue[i].Value = MidCommLib_15ID.ByteArrayToEncode(stu.QcrValue[i]._Value, en);
                qcr.QcrValue[i].Unit = MidCommLib_15ID.ByteArrayToEncode(stu.QcrValue[i]._Unit, en);
                qcr.QcrValue[i].High = MidCommLib_15ID.ByteArrayToEncode(stu.QcrValue[i]._High, en);
                qcr.QcrValue[i].Low = MidCommLib_15ID.ByteArrayToEncode(stu.QcrValue[i]._Low, en);

            }
            return qcr;
        }
        /// <summary>
        /// 提取工作单消息的结构体
        /// </summary>
        /// <param name="id">系统ID</param>
        /// <param name="encode">消息编码</param>
        /// <returns>工作单消息/</returns>
        public static WorkSheetQry ExtractWorkSheetQry(UInt16 id, int encode)
        {
            Encoding en = CreateEncoding(encode);
            // Reads the 82-byte request: 50 bytes of sample id, then 32 bytes of message control
            // id.
            _WorkSheetQry stu = (_WorkSheetQry)Marshal.PtrToStructure(MrExtractWorkSheetQry(id), typeof(_WorkSheetQry));
            WorkSheetQry qry;
            qry.SampleID = MidCommLib_15ID.ByteArrayToEncode(stu._SampleID, en);
            qry.QryMsgCtrlID = MidCommLib_15ID.ByteArrayToEncode(stu._QryMsgCtrlID, en);
            return qry;
        }

        /// <summary>
        ///  处理地层传递的工作单消息
        /// </summary>
        /// <param name="id">系统id</param>
        /// <returns>处理正常时，返回大于0的整数，当没有初始化或者没有匹配到工作单请求时，返回0，SampleID参数构造对象失败且无法通过参数分析获取样本号时，返回-1，网络出现故障，返回-2</returns>
        public static int ProcessWorkSheetQry(UInt16 id)
        {
            // Fetches the native request pointer and hands it straight back, so the managed side
            // never inspects the request on this path.
            IntPtr ptrQry = MrExtractWorkSheetQry(id);
            return (MrProcessWorkSheetQry(id, ptrQry));
        }
        /// <summary>
        /// 分析本地保存的文件
        /// </summary>
        /// <param name="strProtocol">指定协议</param>
        /// <param name="databuf">数据</param>
        /// <param name="nBufLen">数据长度</param>
        /// <returns></returns>
        public static UInt16 ParseLocalData(String strProtocol, byte[] databuf, int nBufLen)
        {
            // Narrowed to UInt16 as in CreateNetClient, so a negative native result wraps around;
            // -1 becomes 65535.
            return (UInt16)(MrParseLocalData(strProtocol, databuf, nBufLen));
        }
		
		#region 数据结构信息
		/// <summary>
		/// Managed mirror of the native patient record. Each text field is a fixed byte buffer; its
		/// property decodes the buffer with GetString or replaces it with a zero-padded UTF-8
		/// buffer of the same width from GetBytes. Setter widths repeat the SizeConst of their
		/// field, so changing one without the other breaks marshaling.
		/// </summary>
		public struct PatientInfo
		{
			/// <summary>
			/// 50 bytes, the same width _WorkSheetQry uses for its sample id.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.SAMPLEID_SIZE + 1)]
			public Byte[] _SampleID;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTNAME_SIZE + 1)]
			public Byte[] _FirstName;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTNAME_SIZE + 1)]
			public Byte[] _LastName;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTNAME_SIZE + 1)]
			public Byte[] _PatientType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTGENDER_SIZE + 1)]
			public Byte[] _Gender;
			/// <summary>
			/// Four bytes that Age reads as one Int32 in machine byte order; on little-endian hosts
			/// 2A 00 00 00 reads as 42.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public Byte[] _Age;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTAGETYPE_SIZE + 1)]
			public Byte[] _AgeType;
			/// <summary>
			/// Width 20 is written inline here and in the Birthday setter rather than taken from
			/// define.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public Byte[] _Birthday;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTCHARGETYPE_SIZE + 1)]
			public Byte[] _ChargeType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _SampleSource;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTCHARTNO_SIZE + 1)]
			public Byte[] _ChartNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTBEDNO_SIZE + 1)]
			public Byte[] _BedNo;
			/// <summary>
			/// 100 bytes inline, with no +1, matching the MedicalCareNo setter.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
			public Byte[] _MedicalCareNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTDEPARMENT_SIZE + 1)]
			public Byte[] _Department;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTSENDER_SIZE + 1)]
			public Byte[] _Sender;
			/// <summary>
			/// Declared with PATIENTSENDER_SIZE while the Auditor setter uses PATIENTAUDITOR_SIZE;
			/// both are 48, so the 49-byte widths agree.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTSENDER_SIZE + 1)]
			public Byte[] _Tester;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTSENDER_SIZE + 1)]
			public Byte[] _Auditor;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTREMARK_SIZE + 1)]
			public Byte[] _Remark;
			/// <summary>
			/// Uses the 201-byte remark width, which is also what the Diagnose setter allocates.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.PATIENTREMARK_SIZE + 1)]
			public Byte[] _Diagnose;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.REFGROUP_SIZE + 1)]
			public Byte[] _RefGroup;
			/// <summary>
			/// The four custom buffers are 16 bytes each with no +1, matching their setters.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _Custom1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _Custom2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _Custom3;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _Custom4;

			public String SampleId
			{
				get
				{
					return GetString(_SampleID);
				}
				set
				{
					// Replaces the whole array with a new 50-byte buffer; text whose UTF-8 form
					// exceeds 50 bytes makes GetBytes throw.
					_SampleID = GetBytes(value,
						MidCommLib_Common.define.SAMPLEID_SIZE + 1);

				}
			}

			public String FirstName
			{
				get
				{
					return GetString(_FirstName);
				}
				set
				{
					// Names take 129 bytes, so up to 129 ASCII characters fit, or 43 Chinese
					// characters at three UTF-8 bytes each.
					_FirstName = GetBytes(value,
						MidCommLib_Common.define.PATIENTNAME_SIZE + 1);

				}
			}
			public String LastName
			{
				get
				{
					return GetString(_LastName);
				}
				set
				{
					_LastName = GetBytes(value,
						MidCommLib_Common.define.PATIENTNAME_SIZE + 1);

				}
			}
			public String PatientType
			{
				get
				{
					return GetString(_PatientType);
				}
				set
				{
					_PatientType = GetBytes(value,
						MidCommLib_Common.define.PATIENTNAME_SIZE + 1);

				}
			}
			public String Gender
			{
				get
				{
					return GetString(_Gender);
				}
				set
				{
					_Gender = GetBytes(value,
						MidCommLib_Common.define.PATIENTGENDER_SIZE + 1);

				}
			}
			/// <summary>
			/// No setter is defined; the value comes from the first four bytes of _Age, and ToInt32
			/// throws if _Age is null or shorter than four bytes.
			/// </summary>
			public Int32 Age
			{
				get
				{
					return BitConverter.ToInt32(_Age, 0);
				}

			}

			public String AgeType
			{
				get
				{
					return GetString(_AgeType);
				}
				set
				{
					_AgeType = GetBytes(value,
						MidCommLib_Common.define.PATIENTAGETYPE_SIZE + 1);
				}
			}

			public String Birthday
			{
				get
				{
					return GetString(_Birthday);
				}
				set
				{
					// 20 bytes with no reserved extra byte, so a 20-byte text fills the buffer
					// completely and GetString returns it whole.
					_Birthday = GetBytes(value, 20);
				}
			}


			public String ChargeType
			{
				get
				{
					return GetString(_ChargeType);
				}
				set
				{
					_ChargeType = GetBytes(value,
						MidCommLib_Common.define.PATIENTCHARGETYPE_SIZE + 1);
				}
			}

			public String SampleSource
			{
				get
				{
					return GetString(_SampleSource);
				}
				set
				{
					_SampleSource = GetBytes(value, 16);
				}
			}

			public String ChartNo
			{
				get
				{
					return GetString(_ChartNo);
				}
				set
				{
					_ChartNo = GetBytes(value,
						MidCommLib_Common.define.PATIENTCHARTNO_SIZE + 1);
				}
			}



			public String BedNo
			{
				get
				{
					return GetString(_BedNo);
				}
				set
				{
					_BedNo = GetBytes(value,
						MidCommLib_Common.define.PATIENTBEDNO_SIZE + 1);
				}
			}
			public String MedicalCareNo
			{
				get
				{
					return GetString(_MedicalCareNo);
				}
				set
				{
					// 100 bytes, matching the inline SizeConst on _MedicalCareNo.
					_MedicalCareNo = GetBytes(value, 100);
				}
			}
			public String Department
			{
				get
				{
					return GetString(_Department);
				}
				set
				{
					_Department = GetBytes(value,
						MidCommLib_Common.define.PATIENTDEPARMENT_SIZE + 1);

				}
			}

			public String Sender
			{
				get
				{
					return GetString(_Sender);
				}
				set
				{
					_Sender = GetBytes(value,
						MidCommLib_Common.define.PATIENTSENDER_SIZE + 1);

				}
			}

			public String Tester
			{
				get
				{
					return GetString(_Tester);
				}
				set
				{
					_Tester = GetBytes(value,
						MidCommLib_Common.define.PATIENTSENDER_SIZE + 1);
				}
			}

			public String Auditor
			{
				get
				{
					return GetString(_Auditor);
				}
				set
				{
					// PATIENTAUDITOR_SIZE + 1 is 49, equal to the SizeConst declared on _Auditor.
					_Auditor = GetBytes(value,
						MidCommLib_Common.define.PATIENTAUDITOR_SIZE + 1);

				}
			}

			public String Remark
			{
				get
				{
					return GetString(_Remark);
				}
				set
				{
					_Remark = GetBytes(value,
						MidCommLib_Common.define.PATIENTREMARK_SIZE + 1);
				}
			}

			public String Diagnose
			{
				get
				{
					return GetString(_Diagnose);
				}
				set
				{
					// Allocates 201 bytes, matching _Diagnose.
					_Diagnose = GetBytes(value,
						MidCommLib_Common.define.PATIENTREMARK_SIZE + 1);

				}
			}
			public String RefGroup
			{
				get
				{
					return GetString(_RefGroup);
				}
				set
				{
					_RefGroup = GetBytes(value,
						MidCommLib_Common.define.REFGROUP_SIZE + 1);
				}
			}
			public String Custom1
			{
				get
				{
					return GetString(_Custom1);
				}
				set
				{
					_Custom1 = GetBytes(value, 16);
				}
			}
			public String Custom2
			{
				get
				{
					return GetString(_Custom2);
				}
				set
				{
					_Custom2 = GetBytes(value, 16);
				}
			}
			public String Custom3
			{
				get
				{
					return GetString(_Custom3);
				}
				set
				{
					_Custom3 = GetBytes(value, 16);
				}
			}
			public String Custom4
			{
				get
				{
					return GetString(_Custom4);
				}
				set
				{
					_Custom4 = GetBytes(value, 16);
				}
			}
		}

		/// <summary>
		/// Holds only the 64-byte serial number; unlike most buffers here, its width has no +1.
		/// </summary>
		public struct InstrumentInfo
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.SERLNO_SIZE)]
			public Byte[] _SerialNo;
			public String SerialNo
			{
				get
				{
					return GetString(_SerialNo);
				}
				set
				{
					// Exactly 64 bytes, so a 64-byte serial leaves no zero byte; GetString then
					// returns the full decode.
					_SerialNo = GetBytes(value,
						MidCommLib_Common.define.SERLNO_SIZE);

				}
			}
		}

		/// <summary>
		/// Native sample record: a 50-byte id, four 20-byte timestamps, two 41-byte mode strings, a
		/// 2-byte recheck flag, and 40 raw alert bytes exposed as AbnormalAlert.
		/// </summary>
		public struct SampleInfo
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.SAMPLEID_SIZE + 1)]
			public Byte[] _SampleID;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public Byte[] _TestTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public Byte[] _SendTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public Byte[] _SampleTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public Byte[] _AuditTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.MODE_SIZE + 1)]
			public Byte[] _Mode;
			/// <summary>
			/// Holds the analyse mode as decimal text matching the AnalyseMode enum values.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = MidCommLib_Common.define.MODE_SIZE + 1)]
			public Byte[] _AnalyseMode;
			/// <summary>
			/// Two bytes: one character and room for a zero, so "1" is stored as 31 00.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _RecheckFlag;
			/// <summary>
			/// 40 bytes, one per AbnormalAlert field; AbnormalAlert declares exactly 40 byte
			/// fields, so the struct and the buffer are the same size.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
			public Byte[] _AlertFlag;


			public String SampleID
			{
				get
				{
					return GetString(_SampleID);
				}
				set
				{
					_SampleID = GetBytes(value,
						MidCommLib_Common.define.SAMPLEID_SIZE + 1);
				}
			}
			public String TestTime
			{
				get
				{
					return GetString(_TestTime);
				}
				set
				{
					// All four timestamps are 20 bytes written inline, matching their SizeConst.
					_TestTime = GetBytes(value, 20);
				}
			}
			public String SendTime
			{
				get
				{
					return GetString(_SendTime);
				}
				set
				{
					_SendTime = GetBytes(value, 20);
				}
			}
			public String SampleTime
			{
				get
				{
					return GetString(_SampleTime);
				}
				set
				{
					_SampleTime = GetBytes(value, 20);
				}
			}
			public String AuditTime
			{
				get
				{
					return GetString(_AuditTime);
				}
				set
				{
					_AuditTime = GetBytes(value, 20);
				}
			}
			public String Mode
			{
				get
				{
					return GetString(_Mode);
				}
				set
				{
					// Mode and AnalyseMode share MODE_SIZE + 1, 41 bytes.
					_Mode = GetBytes(value, MidCommLib_Common.define.MODE_SIZE + 1);
				}
			}
			public String AnalyseMode
			{
				get
				{
					return GetString(_AnalyseMode);
				}
				set
				{
					_AnalyseMode = GetBytes(value,
						MidCommLib_Common.define.MODE_SIZE + 1);
				}
			}
			public String RecheckFlag
			{
				get
				{
					return GetString(_RecheckFlag);
				}
				set
				{
					_RecheckFlag = GetBytes(value, 2);
				}
			}

			public AbnormalAlert AlertFlag
			{
				get
				{
					// Bridges the byte array to the struct through a temporary unmanaged block:
					// the 40 bytes are copied out, marshaled as AbnormalAlert, and the block is
					// freed in finally even if marshaling throws. _AlertFlag must hold at least 40
					// bytes.
					IntPtr ptrInfo = Marshal.AllocHGlobal(40);
					try
					{
						Marshal.Copy(_AlertFlag, 0, ptrInfo, 40);
						return (AbnormalAlert)Marshal.PtrToStructure(ptrInfo, typeof(AbnormalAlert));
					}
					finally
					{
						Marshal.FreeHGlobal(ptrInfo);
					}
				}
				set
				{
					// The reverse path marshals value into a fresh block, creates the buffer if
					// the struct was never filled, copies the 40 bytes back, and frees the block
					// in finally.
					IntPtr ptrInfo = Marshal.AllocHGlobal(40);
					try
					{
						// false because the fresh block holds no earlier structure whose contents
						// would need releasing; AbnormalAlert has only byte fields.
						Marshal.StructureToPtr(value, ptrInfo, false);
						if (_AlertFlag == null)
						{
							_AlertFlag = new byte[40];
						}
						Marshal.Copy(ptrInfo, _AlertFlag, 0, 40);
					}
					finally
					{
						Marshal.FreeHGlobal(ptrInfo);
					}
				}
			}

		}
		/// <summary>
		/// Packed 98-byte record for one result: an 18-byte name and value, a 16-byte unit, 18-byte
		/// high and low limits, and five 2-byte flags. Pack = 1 keeps the layout byte-exact, and
		/// with only byte arrays no padding would arise in any case.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Parameter
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public Byte[] _Name;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public Byte[] _Value;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Byte[] _Unit;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public Byte[] _High;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public Byte[] _Low;
			/// <summary>
			/// Each flag holds one character and a zero; GetString on 31 00 returns "1".
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _HighlowFlag;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _AbnormalFlag;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _ActiveEditFlag;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _PassiveEditFlag;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public Byte[] _ReagentInvalidFlag;

			public String Name
			{
				get
				{
					return GetString(_Name);
				}
				set
				{
					// Setter widths here repeat each field's SizeConst: 18, 18, 16, 18, 18 and 2
					// for every flag.
					_Name = GetBytes(value, 18);
				}
			}
			public String Value
			{
				get
				{
					return GetString(_Value);
				}
				set
				{
					_Value = GetBytes(value, 18);
				}
			}
			public String Unit
			{
				get
				{
					return GetString(_Unit);
				}
				set
				{
					_Unit = GetBytes(value, 16);
				}
			}
			public String High
			{
				get
				{
					return GetString(_High);
				}
				set
				{
					_High = GetBytes(value, 18);
				}
			}
			public String Low
			{
				get
				{
					return GetString(_Low);
				}
				set
				{
					_Low = GetBytes(value, 18);
				}
			}
			public String HighlowFlag
			{
				get
				{
					return GetString(_HighlowFlag);
				}
				set
				{
					_HighlowFlag = GetBytes(value, 2);
				}
			}
			public String AbnormalFlag
			{
				get
				{
					return GetString(_AbnormalFlag);
				}
				set
				{
					_AbnormalFlag = GetBytes(value, 2);
				}
			}
			public String ActiveEditFlag
			{
				get
				{
					return GetString(_ActiveEditFlag);
				}
				set
				{
					_ActiveEditFlag = GetBytes(value, 2);
				}
			}
			public String PassiveEditFlag
			{
				get
				{
					return GetString(_PassiveEditFlag);
				}
				set
				{
					_PassiveEditFlag = GetBytes(value, 2);
				}
			}
			public String ReagentInvalidFlag
			{
				get
				{
					return GetString(_ReagentInvalidFlag);
				}
				set
				{
					_ReagentInvalidFlag = GetBytes(value, 2);
				}
			}
		}
		/// <summary>
		/// Eight one-byte flags in declaration order, marshaled by ExtractHistAbnormalAlerts. The
		/// bool properties map byte 1 to true and every other value, 2 or 255 included, to false,
		/// and setting a property stores exactly 0 or 1.
		/// </summary>
		public struct HistAbnormalFlag
		{
			private byte rm;
			private byte r1;
			private byte r2;
			private byte r3;
			private byte r4;
			private byte pm;
			private byte pl;
			private byte ps;

			/// <summary>
			/// Returns a fresh value with all eight flags false; it is also the fallback
			/// ExtractHistAbnormalAlerts uses for a zero pointer.
			/// </summary>
			public static HistAbnormalFlag Empty
			{
				get
				{
					return new HistAbnormalFlag
					{
						Rm = false,
						R1 = false,
						R2 = false,
						R3 = false,
						R4 = false,
						Pm = false,
						Pl = false,
						Ps = false
					};
				}
			}
			public bool Rm
			{
				get
				{
					return ByteToBool(rm);
				}
				set
				{
					rm = BoolToByte(value);
				}
			}

			public bool R1
			{
				get
				{
					return ByteToBool(r1);
				}
				set
				{
					r1 = BoolToByte(value);
				}
			}
			public bool R2
			{
				get
				{
					return ByteToBool(r2);
				}
				set
				{
					r2 = BoolToByte(value);
				}
			}
			public bool R3
			{
				get
				{
					return ByteToBool(r3);
				}
				set
				{
					r3 = BoolToByte(value);
				}
			}
			public bool R4
			{
				get
				{
					return ByteToBool(r4);
				}
				set
				{
					r4 = BoolToByte(value);
				}
			}
			public bool Pm
			{
				get
				{
					return ByteToBool(pm);
				}
				set
				{
					pm = BoolToByte(value);
				}
			}
			public bool Pl
			{
				get
				{
					return ByteToBool(pl);
				}
				set
				{
					pl = BoolToByte(value);
				}
			}
			public bool Ps
			{
				get
				{
					return ByteToBool(ps);
				}
				set
				{
					ps = BoolToByte(value);
				}
			}
			private static bool ByteToBool(byte value)
			{
				// Only exactly 1 counts as set, so a native byte of 2 reads as false.
				return value == 1;
			}

			private static byte BoolToByte(bool value)
			{
				return value ? (byte)1 : (byte)0;
			}
		}
		/// <summary>
		/// QC result header with private fields behind properties. The layout is four ints (16
		/// bytes), then 64 + 32 + 32 + 20 text bytes, one int at offset 164, and four 32-byte
		/// reserves, 296 bytes in total under default sequential layout.
		/// </summary>
		public struct QcrInfo
		{
			[MarshalAs(UnmanagedType.I4)]
			private int type;
			[MarshalAs(UnmanagedType.I4)]
			private int fileNo; //3位文件号
			[MarshalAs(UnmanagedType.I4)]
			private int level;//质控品序号
			[MarshalAs(UnmanagedType.I4)]
			private int innerId;
			/// <summary>
			/// The 64 bytes match the Serialno setter below, with no extra byte.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			private Byte[] serialno;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] lotNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] tester;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			private Byte[] testDateTime;
			/// <summary>
			/// Starts at offset 164, already a multiple of 4, so the int adds no padding before it.
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			private int ivdQCChannelType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve3;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve4;

			/// <summary>
			/// 序列号
			/// </summary>
			public String Serialno
			{
				get
				{
					return GetString(serialno);
				}
				set
				{
					// Allocates exactly 64 bytes to keep the marshaled width; longer UTF-8 text
					// makes GetBytes throw.
					serialno = GetBytes(value, 64);

				}

			}
			/// <summary>
			/// InnerId, Level, Type, FileNo and IVDQcChannelType are plain pass-through properties
			/// over the private ints.
			/// </summary>
			public Int32 InnerId
			{
				get
				{
					return innerId;
				}
				set
				{
					innerId = value;
				}
			}
			/// <summary>
			/// 质控序号
			/// </summary>
			public Int32 Level
			{
				get
				{
					return level;
				}
				set
				{
					level = value;
				}
			}
			///质控类型
			public Int32 Type
			{
				get
				{
					return type;
				}
				set
				{
					type = value;
				}
			}
			/// <summary>
			/// 质控文件号
			/// </summary>
			public Int32 FileNo
			{
				get
				{
					return fileNo;
				}
				set
				{
					fileNo = value;
				}
			}
			/// <summary>
			/// 批号
			/// </summary>
			public String LotNo
			{
				get
				{
					return GetString(lotNo);
				}
				set
				{
					lotNo = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 检测者
			/// </summary>
			public String Tester
			{
				get
				{
					return GetString(tester);
				}
				set
				{
					tester = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 检测日期1
			/// </summary>
			public String TestDateTime
			{
				get
				{
					return GetString(testDateTime);
				}
				set
				{
					// 20 bytes, matching testDateTime's SizeConst.
					testDateTime = GetBytes(value, 20);
				}
			}
			/// <summary>
			/// 检测通道类型
			/// </summary>
			public Int32 IVDQcChannelType
			{
				get
				{
					return ivdQCChannelType;
				}
				set
				{
					ivdQCChannelType = value;
				}
			}

			public String Reserve1
			{
				get
				{
					return GetString(reserve1);
				}
				set
				{
					// Every reserve setter allocates 32 bytes, matching its SizeConst.
					reserve1 = GetBytes(value, 32);
				}
			}

			public String Reserve2
			{
				get
				{
					return GetString(reserve2);
				}
				set
				{
					reserve2 = GetBytes(value, 32);
				}
			}

			public String Reserve3
			{
				get
				{
					return GetString(reserve3);
				}
				set
				{
					reserve3 = GetBytes(value, 32);
				}
			}

			public String Reserve4
			{
				get
				{
					return GetString(reserve4);
				}
				set
				{
					reserve4 = GetBytes(value, 32);
				}
			}

		}
		/// <summary>
		/// Eleven 32-byte text buffers, 352 bytes in all; the four reserve buffers are private and
		/// reachable only through their properties.
		/// </summary>
		public struct QcrParam
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _Name;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _Unit;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _Flag;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _Value;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _ReferenceValue;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _Low;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public Byte[] _High;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve3;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private Byte[] reserve4;

			/// <summary>
			/// 项目名称
			/// </summary>
			public String Name
			{
				get
				{
					return GetString(_Name);
				}
				set
				{
					// Every setter in this struct allocates 32 bytes, the width shared by all
					// eleven buffers.
					_Name = GetBytes(value, 32);
				}
			}
			/// <summary>
			///当前水平检测值
			/// </summary>
			public String Value
			{
				get
				{
					return GetString(_Value);
				}
				set
				{
					_Value = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 单位
			/// </summary>
			public String Unit
			{
				get
				{
					return GetString(_Unit);
				}
				set
				{
					_Unit = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 正常单位查参考值上限
			/// </summary>
			public String High
			{
				get
				{
					return GetString(_High);
				}
				set
				{
					_High = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// c#处理的定制的信息
			/// </summary>
			public String Flag
			{
				get
				{
					return GetString(_Flag);
				}
				set
				{
					_Flag = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 正常参考值下限
			/// </summary>
			public String Low
			{
				get
				{
					return GetString(_Low);
				}
				set
				{
					_Low = GetBytes(value, 32);
				}
			}
			/// <summary>
			/// 单间检测参考范围值
			/// </summary>
			public String ReferenceValue
			{
				get
				{
					return GetString(_ReferenceValue);
				}
				set
				{
					_ReferenceValue = GetBytes(value, 32);
				}
			}

			public String Reserve1
			{
				get
				{
					return GetString(reserve1);
				}
				set
				{
					reserve1 = GetBytes(value, 32);
				}
			}

			public String Reserve2
			{
				get
				{
					return GetString(reserve2);
				}
				set
				{
					reserve2 = GetBytes(value, 32);
				}
			}

			public String Reserve3
			{
				get
				{
					return GetString(reserve3);
				}
				set
				{
					reserve3 = GetBytes(value, 32);
				}
			}

			public String Reserve4
			{
				get
				{
					return GetString(reserve4);
				}
				set
				{
					reserve4 = GetBytes(value, 32);
				}
			}
		}
		/// <summary>
		/// A count followed by a fixed block of 32 QcrParam records: 4 + 32 × 352 = 11268 bytes.
		/// The marshaled array always has 32 entries, whatever validCount says.
		/// </summary>
		public struct ChannelsParam
		{
			[MarshalAs(UnmanagedType.I4)]
			private Int32 validCount;
			/// <summary>
			/// The array of structs is embedded inline, so each QcrParam's own buffers are
			/// marshaled in place.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			private QcrParam[] qcParams;

			public Int32 ValidCount
			{
				get
				{
					return validCount;
				}
				set
				{
					validCount = value;
				}
			}
			/// <summary>
			/// Returns the array itself, not a copy, so element changes made through the property
			/// land in this struct's array.
			/// </summary>
			public QcrParam[] QcParams
			{
				get
				{
					return qcParams;
				}
				set
				{
					qcParams = value;
				}
			}
		}


		/// <summary>
		/// Forty one-byte alert slots in a fixed order. SampleInfo.AlertFlag relies on this
		/// totalling exactly 40 bytes, so adding or removing a field breaks that round trip.
		/// </summary>
		public struct AbnormalAlert
		{
		public byte WBC_LEFT_SHIFT_A;
		public byte WBC_RIGHT_SHIFT_A;
		public byte WBC_GRAN_A;
		public byte WBC_RBC_RESIST_A;
		public byte WBC_ABN_SCATTER_A;
		public byte WBC_ATL_A;
		public byte WBC_NEU_LOW;
		public byte WBC_NEU_HIGH;
		public byte WBC_LYM_LOW;
		public byte WBC_LYM_HIGH;
		public byte WBC_MON_HIGH;
		public byte WBC_EOS_HIGH;
		public byte WBC_BAS_HIGH;
		public byte WBC_COUNT_LOW;
		public byte WBC_COUNT_HIGH;
		public byte RBC_DISTRI;
		public byte RBC_ANISOCYTOSIS;
		public byte RBC_MICROCYTOSIS;
		public byte RBC_MACROCYTOSIS;
		public byte RBC_ERYTHROCYTOSIS;
		public byte RBC_AGGLUTINATION_A;
		public byte HGB_INTERFERENCE_A;
		public byte HGB_ANEMIA;
		public byte MCHC_LOW_ANEMIA;
		public byte MCHC_HIGH_ANEMIA;
		public byte HGB_HYPOCHROMIA;
		public byte HGB_TURBIDITY_A;
		public byte RBC_DIMORPHIC;
		public byte RBC_IRON_DEFICIENCY_A;
		public byte PLT_PENIA;
		public byte PLT_THROMBOCYTOSIS;
		public byte PLT_DISTRIBUTION;
		public byte PLT_AGGLUTINATION_A;
		public byte PLT_MICROTHROMBOCY;
		public byte WBC_ASPABN;
		public byte WBC_WBCABN;
		public byte RBC_RBCHGBABN;
		public byte RBC_RBCHGBDOUBT;
		public byte WBC_GRAN_INCREASE;
		public byte WBC_GRAN_DECREASE;
		}
		/// <summary>
		/// Six one-byte alert groups, marshaled directly from the pointer in ExtractAlerts.
		/// </summary>
		public struct AbnormalAlertByte
		{
			//白细胞报警
			  public byte WBC_ALERT1;
			  public byte WBC_ALERT2;
			  public byte WBC_ALERT3;
			  public byte RBC_ALERT1;
			  public byte RBC_ALERT2;
			  public byte PLT_ALERT;
		}

		/// <summary>
		/// 相应消息的数据结构。
		/// </summary>
		#region 质控管理类

		public struct QcrResult
		{

			/// <summary>
			/// Groups the QC header, the channel parameter block and the reagent file number into
			/// one value.
			/// </summary>
			public QcrInfo info;
			public ChannelsParam result;
			public CtrReagentInfo reagent;
		}

		/// <summary>
		/// Bundles one sample's records; as a native layout, its Scatter, HistoBmp and ScatterBmp
		/// members alone span over three million bytes.
		/// </summary>
		public struct CtrInfo
		{
			public InstrumentInfo InstrumentData;
			public PatientInfo PatientData;
			public SampleInfo SampleData;
			public Parameters Params;

			/// <summary>
			/// Field types match the parameters of the struct overload of ExtractPicResult, one
			/// member per argument.
			/// </summary>
			public WbcHistogram WbcInBin;
			public Histogram RbcInBin;
			public Histogram PltInBin;
			public Histogram EosInBin;

			/**
			* wbc 的bmp数据。
			*/
			public HistoBmp WbcBmp;
			public HistoBmp RbcBmp;
			public HistoBmp PltBmp;
			public HistoBmp EosBmp;

			public Scatter DiffInBin;
			public Scatter BasoInBin;
			public Scatter RetInBin;//散点图，分类，血小板聚集，网织红
			public ScatterBmp DiffInBMP;
			public ScatterBmp BasoInBMP;
			public ScatterBmp RetInBMP;
			/**
			* alert
			*/
			public AbnormalAlertByte AbnAlert;
			public HistAbnormalFlag HistAlerts ;
		}

		public struct CtrReagentInfo
		{
			public Int32 fileNo;
		}
		#endregion
		#region 底层解析后的图形结构体定义
		/// <summary>
		/// Packed layout of 1064 bytes: 1024 value bytes, then ten Int32 fields. The
		/// ExtractPicResult overloads copy its seven boundaries, Total, DataLen and MetaLen into
		/// PicResult.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct WbcHistogram
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
			public Byte[] Value;//直方图
			[MarshalAs(UnmanagedType.I4)]
			public Int32 LyLeft;//淋巴左边界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 LyMid;//淋巴中间界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 GranMid;//粒细胞左边界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 GranRight;//粒细胞右边界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Left;//直方图左边界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Mid;//中间界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Right;//右边界
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Total;//总数
			[MarshalAs(UnmanagedType.I4)]
			public Int32 DataLen;//数据长度
			[MarshalAs(UnmanagedType.I4)]
			public Int32 MetaLen;//meta长度
		};

		/// <summary>
		/// Packed layout of 1044 bytes: 1024 value bytes, then left and right boundaries, Total,
		/// DataLen and MetaLen.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Histogram
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
			public Byte[] Value;
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Left;
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Right;
			[MarshalAs(UnmanagedType.I4)]
			public Int32 Total;
			[MarshalAs(UnmanagedType.I4 )]
			public Int32 DataLen;
			[MarshalAs(UnmanagedType.I4)]
			public Int32 MetaLen;
		};

		/// <summary>
		/// Packed layout of 743428 bytes; Number is cast to int when copied into PicResult.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Scatter
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 743424)]
			public Byte[] Value;
			[MarshalAs(UnmanagedType.U4)]
			public UInt32 Number;
		};

		/// <summary>
		/// Packed layout of 179258 bytes with pBuf at offset 0, so a pointer to the record also
		/// points at the bitmap bytes; the pointer-based ExtractPicResult overloads copy from it on
		/// that basis.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct HistoBmp
		{
			[MarshalAs(UnmanagedType.ByValArray, 
				SizeConst = MidCommLib_Common.define.HISTOBMP_SIZE
					)]
			public Byte[] pBuf;
			/// <summary>
			/// Count of meaningful bytes in pBuf; the ExtractPicResult overloads treat only a
			/// positive value as bitmap content, except RBC, which takes any non-zero value.
			/// </summary>
			[MarshalAs(UnmanagedType.I4)]
			public Int32 nBufLen;
		};

		/// <summary>
		/// Packed layout of 92474 bytes, with the bitmap buffer first, as in HistoBmp.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ScatterBmp
		{
			[MarshalAs(UnmanagedType.ByValArray, 
                SizeConst = MidCommLib_Common.define.SCATTERBMP_SIZE)]
			public Byte[] pBuf;
			[MarshalAs(UnmanagedType.I4)]
			public Int32 nBufLen;
		};
		#endregion
		#region 传出的参数类型
		/// <summary>
		/// Managed result of ExtractPicResult. The bContain* fields say whether a channel has data
		/// in either form, the bIs*InBmp fields say which form was taken, and a single
		/// bIsScatterInBmp covers all three scatters. Every overload starts all fields at false, 0
		/// or null.
		/// </summary>
		public struct PicResult
		{
			public bool bContainWbcHistoData;
			public bool bContainRbcHistoData;
			public bool bContainPltHistoData;
			public bool bContainEosHistoData;
			public bool bContainDiffScatterData;
			public bool bContainBasoScatterData;
			public bool bContainRetScatterData;
			public bool bIsWbcHistoInBmp;
			public bool bIsRbcHistoInBmp;
			public bool bIsPltHistoInBmp;
			public bool bIsEosHistoInBmp;
			public bool bIsScatterInBmp;
			public int nWbcLyLeft;
			public int nWbcLyMid;
			public int nWbcGranMid;
			public int nWbcGranRight;
			public int nWbcLeft;
			public int nWbcMid;
			public int nWbcRight;
			public int nRbcLeft;
			public int nRbcRight;
			public int nEosLeft;
			public int nEosRight;
			public int nPltLeft;
			public int nPltRight;
			/// <summary>
			/// A point count from Scatter.Number, or, in the first two overloads, a byte count
			/// where a bitmap replaced it.
			/// </summary>
			public int nDiffNumber;
			public int nBasoNumber;
			public int nRetNumber;
			public int nDiffTotal;
			public int nBasoTotal;
			public int nWbcTotal;
			public int nRbcTotal;
			public int nPltTotal;
			public int nEosTotal;

			/// <summary>
			/// A histogram's data length from the binary struct, replaced by the bitmap byte count
			/// when the first two overloads take a bitmap.
			/// </summary>
			public int nWbcHistoDataLen;
			public int nWbcHistoMetaDataLen;
			public int nRbcHistoDataLen;
			public int nRbcHistoMetaDataLen;
			public int nPltHistoDataLen;
			public int nPltHistoMetaDataLen;
			public int nEosHistoDataLen;
			public int nEosHistoMetaDataLen;
			//0~128
			public byte[] WbcHistoData;
			//0~128
			public byte[] RbcHistoData;
			//0~128
			public byte[] PltHistoData;
			//0~128
			public byte[] EosHistoData;
			//散点图分布 128*128*4
			public byte[] DiffScatterData;
			//散点图分布 128*128
			public byte[] BasoScatterData;
			//散点图分布 128*128
			public byte[] RetScatterData;
			//wbc直方图位图数据
			public byte[] WbcHistoBmpData;
			//rbc直方图位图数据
			public byte[] RbcHistoBmpData;
			//plt直方图位图数据
			public byte[] PltHistoBmpData;
			//eos直方图位图数据
			public byte[] EosHistoBmpData;
			//散点图图数据
			public byte[] DiffScatterBmpData;
			//散点图图数据
			public byte[] BasoScatterBmpData;
			//散点图图数据
			public byte[] RetScatterBmpData;
		}
		#endregion

		#region Scatter, WbcHistogram, Histogram, HistoBmp,ScatterBmp
		/// <summary>
		/// 33 packed Parameter records, 33 × 98 = 3234 bytes.
		/// </summary>
		public struct Parameters
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
			public Parameter[] ParaArray;
		};




		#endregion
		#region 质控结果查询结果
		/// <summary>
		/// 质控文件
		/// </summary>
		#region __QCC
		private struct _Qcc
		{

			/// <summary>
			/// The 4-byte file number is read as text, not as an int.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] _FileNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] _LotNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public byte[] _ExpDate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Level;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public _QccField[] _QccValue;

		}
		/// <summary>
		/// 54 bytes per entry: 18 name, 16 unit, 10 mean, 10 range.
		/// </summary>
		private struct _QccField
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public byte[] _Name;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] _Unit;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Mean;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Range;
		}
		#endregion
		/// <summary>
		/// Decoded form of one _QccField entry, filled by ExtractQcc.
		/// </summary>
		public struct QccField
		{
			public string Name;
			public string Unit;
			public string Mean;
			public string Range;
		}
		/// <summary>
		/// QccValue is null only if the marshaled array were empty; otherwise it has 32 entries.
		/// </summary>
		public struct Qcc
		{
			public string FileNo;
			public string LotNo;
			public string ExpDate;
			public string Level;
			public QccField[] QccValue;
		}

		/// <summary>
		/// 质控结果
		/// </summary>
		#region QCR
		private struct _Qcr
		{
			/// <summary>
			/// Same 4-byte text file number as _Qcc, followed by lot, expiry, level and a 20-byte
			/// test time.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] _FileNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] _LotNo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public byte[] _ExpDate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Level;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public byte[] _TestTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public _QcrField[] QcrValue;

		}
		/// <summary>
		/// 64 bytes per entry: 18 name, 10 value, 16 unit, 10 high, 10 low.
		/// </summary>
		private struct _QcrField
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
			public byte[] _Name;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Value;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] _Unit;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _High;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public byte[] _Low;
		}
		#endregion
		/// <summary>
		/// Name holds the output of ConvertParam; the other fields hold the decoded text as is.
		/// </summary>
		public struct QcrField
		{
			public string Name;
			public string Value;
			public string Unit;
			public string High;
			public string Low;
		}
		/// <summary>
		/// The decoded QC result; ExtractQcr allocates 32 QcrValue entries.
		/// </summary>
		public struct Qcr
		{
			public string FileNo;
			public string LotNo;
			public string ExpDate;
			public string Level;
			public string TestTime;
			public QcrField[] QcrValue;
		}
		#endregion

		#region 工作单请求响应
		/// <summary>
		/// 工作单请求消息结构体
		/// </summary>
		private struct _WorkSheetQry
		{
			/// <summary>
			/// 50 bytes, equal to SAMPLEID_SIZE + 1 in PatientInfo and SampleInfo, followed by 32
			/// bytes of message control id.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
			public byte[] _SampleID;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] _QryMsgCtrlID;
		}

		/// <summary>
		/// 工作单请求消息托管结构体
		/// </summary>
		public struct WorkSheetQry
		{
			/// <summary>
			/// 样本号
			/// </summary>
			public string SampleID;
			/// <summary>
			/// 消息ID
			/// </summary>
			public string QryMsgCtrlID;
		}

		/// <summary>
		/// 工作单请求应答信息结构体
		/// </summary>
		private struct _WorkSheetResponse
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
			public SampleInfo stSampleInfo;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
			public PatientInfo stPatientInfo;
			/// <summary>
			/// ByValTStr embeds a fixed 32-character buffer in the layout in place of a string
			/// pointer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string QryMsgCtrlID;
		}
		#endregion
		#endregion

    }


	
}
