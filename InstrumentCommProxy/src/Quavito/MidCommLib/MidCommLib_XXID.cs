/*
 * Static facade over the StdCall exports of MidCommLib_XXID.dll, which are declared in a private
 * nested importer class. CreateComClient and ParseLocalData return a UInt16 ID, the type that
 * every other entry point except GetCommLibVersion takes. The extract methods get a native pointer
 * for an ID and copy it into a managed value, either with Marshal.PtrToStructure into one of the
 * sequential ANSI structs declared here or with Marshal.PtrToStringAnsi into a string. The
 * structs' fixed sizes and field order therefore have to match the native layouts byte for byte.
 * The other methods forward their arguments and return native results unchanged. ExtractDataType
 * and ExtractAndPreprocessSampleInfo add a code-to-text map and a sample ID rewrite on top of the
 * native calls.
 */
using System;
using System.Runtime.InteropServices;
using InstrumentCommProxy;

namespace Quavito.MidCommLib
{
    public class MidCommLib_XXID
    {
        /// <summary>
        /// Raw P/Invoke declarations. The outer class's public methods call these so that callers
        /// receive copied structs and strings rather than native pointers.
        /// </summary>
        private class MidCommLibImporter_XXID
        {
            /// <summary>
            /// Each import in this class uses StdCall and CharSet.Ansi. Strings go out as
            /// null-terminated ANSI. The calling convention must match the native exports, or the
            /// stack is left unbalanced after each call.
            /// </summary>
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "CreateComClient",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern UInt16 CreateComClient(
                [InAttribute()] [MarshalAsAttribute(UnmanagedType.LPStr)]
				    string protocol,
                [InAttribute()] [MarshalAsAttribute(UnmanagedType.LPStr)]
				    string instrumentName
            );

            /// <summary>
            /// bHand is marshaled by default as a 4-byte Win32 BOOL. The int result reaches callers
            /// unchanged through BeginComComm below.
            /// </summary>
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "BeginComComm",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern int BeginComComm(
                UInt16 ID,
                [InAttribute()] [MarshalAsAttribute(UnmanagedType.LPStr)]
				    string comNum,
                int boundRate,
                int nParity,
                bool bHand
            );

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "EndComComm",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern int EndComComm(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractPatientInfo",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractPatientInfo(UInt16 ID);
            
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractDataType",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern string ExtractDataType(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractParameter",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractParameter(UInt16 ID);
            
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractPltInBin",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractPltInBin(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractQcc",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractQcc(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractQcr",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractQcr(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractRbcInBin",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractRbcInBin(UInt16 ID);
            
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractWbcInBin",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractWbcInBin(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractSampleId",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractSampleId(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractSampleInfo",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractSampleInfo(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ReadComData",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern int ReadComData(UInt16 ID);

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "GetLeftDataCount",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern int GetLeftDataCount(UInt16 ID);
            
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "GetCommLibVersion",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr GetCommLibVersion();

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractDataBuf",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractDataBuf(UInt16 ID);

            /// <summary>
            /// dataBuf is passed as a pointer to the array's first element. bufLen travels as a
            /// separate argument and is not compared with the array's length anywhere in this
            /// class.
            /// </summary>
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ParseLocalData",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern UInt16 ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen);

            /// <summary>
            /// ExtractDataType below reads the type through this numeric code and maps it to text
            /// itself.
            /// </summary>
            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractIntDataType",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern int ExtractIntDataType(
              UInt16 ID
            );


            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractLRegion",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractLRegion(
                UInt16 ID
            );

            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractHistWaring",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractHistWaring(UInt16 ID);




            [DllImportAttribute("MidCommLib_XXID.dll",
                EntryPoint = "ExtractAnimalId",
                CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractAnimalId(UInt16 ID);
        }



        /// <summary>
        /// Mirrors one native parameter record: two inline 18-byte ANSI fields followed by a float.
        /// The text takes bytes 0 to 35 and the float sits at offset 36, already 4-byte aligned,
        /// for 40 bytes in all. ByValTStr reads each text field up to its first null byte, and a
        /// value written back can hold at most 17 characters plus the terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Parameter
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _strVal;
            private float _fVal;

            public string Name
            {
                get { return _Name; }
            }

            public string StrVal
            {
                get { return _strVal; }
                // Changes only this managed copy. Nothing in this class writes a Parameter back to
                // native memory.
                set { _strVal = value; }
            }

            public float FVal
            {
                get { return _fVal; }
            }
        }

        /// <summary>
        /// Fixed block of 23 Parameter records, 23 × 40 = 920 bytes, which ExtractParameters copies
        /// in one piece.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Parameters
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
            private Parameter[] para;

            /// <summary>
            /// Lookup by position. An index outside 0 to 22 throws IndexOutOfRangeException. A
            /// default Parameters that was never filled from native memory has a null array and
            /// throws NullReferenceException.
            /// </summary>
            public Parameter this[int index]
            {
                get { return para[index]; }
            }

            public Parameter this[string index]
            {
                get
                {
                    for (int i = 0; i < para.Length; i++)
                    {
                        // Linear scan that compares the upper-cased key with each stored Name
                        // exactly as stored. The key's case is ignored but the stored name's is
                        // not: "abc" finds a record named "ABC" but never one named "Abc". ToUpper
                        // uses the current culture.
                        if (index.ToUpper().Equals(para[i].Name)) return para[i];
                    }
                    // When none of the 23 names matches, a plain Exception is thrown instead of a
                    // default record being returned.
                    throw new System.Exception("Item not found.");
                }
            }
        }

        /// <summary>
        /// Three inline ANSI fields of 50, 20 and 21 bytes, 91 bytes in all. There is no numeric
        /// member, so no padding is inserted.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SampleInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            private string _SampleId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _TestTime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            private string _Mode;

            public string SampleId
            {
                get { return _SampleId; }
                // The setter lets ExtractAndPreprocessSampleInfo replace the ID on its managed
                // copy.
                set { _SampleId = value; }
            }

            public string TestTime
            {
                get { return _TestTime; }
            }

            public string Mode
            {
                get { return _Mode; }
            }
        }

        /// <summary>
        /// 18 + 10 + 10 = 38 bytes of text, then 2 padding bytes so that the two floats start on a
        /// 4-byte boundary at offset 40. The record is 48 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct QccField
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
			private string _Name;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			private string _Mean;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			private string _Range;
			private float  _fMean;
			private float  _fRange;

			public string Name
			{
				get { return _Name; }
			}
            
			public string Mean
			{
				get { return _Mean; }
			}

            public string Range
            {
                get { return _Range; }
            }

			public float fMean
			{
				get { return _fMean; }
			}

			public float fRange
			{
				get { return _fRange; }
			}
		}

        /// <summary>
        /// 4 + 32 + 20 = 56 bytes of header text, which is already 4-byte aligned, followed by 16
        /// QccField records of 48 bytes each (768 bytes), for 824 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Qcc
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
			private string _FileNo;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			private string _LotNo;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
			private string _ExpDate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public QccField[] QccValue;

            public string FileNo
            {
                get { return _FileNo; }
                // Like the other setters here, it changes only the managed copy returned by
                // ExtractQcc.
                set { _FileNo = value; }
            }

			public string LotNo
			{
				get { return _LotNo; }
			}

			public string ExpDate
			{
				get { return _ExpDate; }
			}
        }

        /// <summary>
        /// 18 + 10 = 28 bytes of text, already 4-byte aligned, then the float, for 32 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct QcrField
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
			private string _Name;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			private string _Value;
			private float   _fValue;

			public string Name
			{
				get { return _Name; }
			}

			public string Value
			{
				get { return _Value; }
			}

			public float fValue
			{
				get { return _fValue; }
			}
		}

        /// <summary>
        /// A 20-byte time text followed by 28 QcrField records, 28 × 32 = 896 bytes, for 916 bytes
        /// in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Qcr
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
			private string _TestTime;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
			public QcrField[] QcrValue;

			public string TestTime
			{
				get { return _TestTime; }
			}
        }

        /// <summary>
        /// Eight consecutive Int32 fields, 32 bytes. Sequential layout maps them by position, so
        /// the declaration order must match the native record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct HistWaring
        {
            public Int32 Rm;
            public Int32 R1;
            public Int32 R2;
            public Int32 R3;
            public Int32 R4;
            public Int32 Pm;
            public Int32 Ps;
            public Int32 Pl;
        }


        /// <summary>
        /// 256 inline ints, 1024 bytes. The Plt, Wbc and Rbc extract methods all read into this
        /// same shape.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Histogram
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public int[] Value;
        };

		/// <summary>
		/// Eight inline ints, 32 bytes, which ExtractLRegion reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct LRegion
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public int[] Value;
		}
        
		/// <summary>
		/// An inline buffer of 512 × 1024 = 524288 bytes, followed by an int at offset 524288, for
		/// 524292 bytes in all. Each ExtractDataBuf call allocates and fills a managed array of the
		/// full 524288 bytes, whatever nDataBufLen holds.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct RecvNakedData
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512 *  1024)]  /* 512K */
			public Byte[] DataBuf;
			public int nDataBufLen;
		};

       


        
        /// <summary>
        /// Forwards the port settings unchanged and returns the native result as it is.
        /// </summary>
        public static int BeginComComm(UInt16 ID,
                                        string comNum,
                                        int boundRate,
                                        int nParity,
                                        bool bHand)
        {
            return MidCommLibImporter_XXID.BeginComComm(ID, comNum, boundRate, nParity, bHand);
        }

        public static int EndComComm(UInt16 ID)
        {
            return MidCommLibImporter_XXID.EndComComm(ID);
        }

        public static string ExtractDataType(UInt16 ID)
        {
            string dataType = "";
            int typeCode = MidCommLibImporter_XXID.ExtractIntDataType(ID);

            // Maps the native code to text: 1, 2 and 3 become "CTR", "QCC" and "QCR". Any other
            // code, for example 0 or 4, leaves the empty string set above.
            switch (typeCode)
            {
                case 1:   //CTR
                    dataType = "CTR";
                    break;
                case 2:   //QCC
                    dataType = "QCC";
                    break;
                case 3:   //QCR
                    dataType = "QCR";
                    break;
            }

            return dataType;
        }

        public static Parameters ExtractParameters(UInt16 ID)
        {
            // PtrToStructure copies the native block into a new managed value. Later native
            // changes do not show in the returned struct, and nothing in this class frees the
            // native block.
            return (Parameters)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractParameter(ID), typeof(Parameters));
        }

        public static Histogram ExtractPltInBin(UInt16 ID)
        {
            // Same copy pattern as ExtractParameters. The Plt, Wbc and Rbc methods differ only in
            // which native export supplies the pointer.
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractPltInBin(ID), typeof(Histogram));
        }

        public static Qcc ExtractQcc(UInt16 ID)
        {
            return (Qcc)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractQcc(ID), typeof(Qcc));
        }

        public static Qcr ExtractQcr(UInt16 ID)
        {
            return (Qcr)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractQcr(ID), typeof(Qcr));
        }

        public static Histogram ExtractWbcInBin(UInt16 ID)
        {
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractWbcInBin(ID), typeof(Histogram));
        }

        public static Histogram ExtractRbcInBin(UInt16 ID)
        {
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractRbcInBin(ID), typeof(Histogram));
        }

        public static HistWaring ExtractHistWaring(UInt16 ID)
        {
            // Copies the 32-byte warning record for the ID.
            return (HistWaring)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractHistWaring(ID), typeof(HistWaring));
        }


        /// <summary>
        /// 获取动物ID
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static string ExtractAnimalId(UInt16 ID)
        {
            IntPtr ptrAnimalId = MidCommLibImporter_XXID.ExtractAnimalId(ID);
            // PtrToStringAnsi copies up to the first null byte and returns null, rather than
            // throwing, when the native pointer is IntPtr.Zero.
            string animalId = Marshal.PtrToStringAnsi(ptrAnimalId);
            return animalId;
        }



        /// <summary>
        /// 获取L区域划分值
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static LRegion ExtractLRegion(UInt16 ID)
        {
            // Copies the 32-byte block of eight ints for the ID.
            return (LRegion)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractLRegion(ID), typeof(LRegion));
        }

        public static string ExtractSampleId(UInt16 ID)
        {
            // Same string copy as ExtractAnimalId, so a zero pointer also gives null here.
            return Marshal.PtrToStringAnsi(MidCommLibImporter_XXID.ExtractSampleId(ID));
        }

        public static SampleInfo ExtractAndPreprocessSampleInfo(UInt16 ID, string instrumentModel, string protocol)
        {
            // The struct is a managed copy, so rewriting SampleId below changes only what this
            // method returns. ExtractSampleInfo returns the same record without the rewrite.
            SampleInfo sampleInfo = (SampleInfo)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractSampleInfo(ID), typeof(SampleInfo));

            ///=====样本ID前缀处理=====
			///根据仪器型号及协议类型进行不同的处理
            sampleInfo.SampleId = MidCommLibConst.PreprocessSampleId(sampleInfo.SampleId, instrumentModel, protocol);

            return sampleInfo;
        }

        public static SampleInfo ExtractSampleInfo(UInt16 ID)
        {
            // The raw record, with the sample ID exactly as the native library gives it.
            return (SampleInfo)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractSampleInfo(ID), typeof(SampleInfo));
        }

        public static int ReadComData(UInt16 ID)
        {
            // Returns the native int result unchanged.
            return MidCommLibImporter_XXID.ReadComData(ID);
        }

        public static int GetLeftDataCount(UInt16 ID)
        {
            // Returns the native count unchanged.
            return MidCommLibImporter_XXID.GetLeftDataCount(ID);
        }

        public static string GetCommLibVersion()
        {
            // Needs no client ID and copies the version text through the same null-returning
            // string conversion.
            return Marshal.PtrToStringAnsi(MidCommLibImporter_XXID.GetCommLibVersion());
        }

        public static UInt16 CreateComClient(string protocol, string instrumentName)
        {
            // Both strings are passed as null-terminated ANSI text marked In only. The returned
            // UInt16 is the ID that the per-client methods of this class take.
            return MidCommLibImporter_XXID.CreateComClient(protocol, instrumentName);
        }

        public static RecvNakedData ExtractDataBuf(UInt16 ID)
        {
            // Copies the whole 524292-byte RecvNakedData block on each call, so frequent calls
            // allocate a large managed array each time.
            return (RecvNakedData)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractDataBuf(ID), typeof(RecvNakedData));
        }

        public static UInt16 ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen)
        {
            // Returns a UInt16 ID, like CreateComClient, for data given in a managed buffer. All
            // four arguments are forwarded unchanged.
            return MidCommLibImporter_XXID.ParseLocalData(procotol, instrumentType, dataBuf, bufLen);
        }
    }
}
