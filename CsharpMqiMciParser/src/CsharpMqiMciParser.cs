/*
 * Reads a measurement file through a native parser library and copies its result into managed
 * structs. The managed ParseMqiMciFile calls the native parser, and FetchContent then walks the
 * returned mqi_context in order: first the four header strings, then each machine_context in the
 * pMachines block, then each param_item in that machine's block. Every fixed 256-byte field is
 * decoded as null-terminated UTF-8. DestroyMemory runs in a finally block, so all strings are
 * copied out before the native memory is freed. ToDisplayName can then rewrite the copied
 * parameter names through a lookup table that is built once and cached.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CsharpMqiMciParser
{
    //成形内容（公開用）
    public struct ParamItem
    {
        /// <summary>
        /// Decoded copies of the four 256-byte fields of one native param_item.
        /// </summary>
        public string paramname;
        public string unit;
        public string refvalue;
        public string reflimit;
    }

    //装置ごとの内容（公開用）
    public struct MachineContent
    {
        public string machine;
        /// <summary>
        /// Holds nParamCount entries, and ToDisplayName may replace each paramname with its display
        /// form.
        /// </summary>
        public ParamItem[] paramitems;
    }

    //全体の内容（公開用）
    public struct MqiMciContent
    {
        public string datetype;
        public string lot;
        public string uselife;
        public string level;
        /// <summary>
        /// Holds one entry per native machine_context, in the order they appear in the native
        /// array.
        /// </summary>
        public MachineContent[] machines;
    }

    public  sealed class CsharpMqiMciParser
    {
        /// <summary>
        /// Mirrors the native per-parameter record as four inline 256-byte buffers, so
        /// Marshal.SizeOf gives 1024 bytes, and nItemSize reported by the library must equal that.
        /// </summary>
        public struct param_item
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] paramname;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] refvalue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] reflimit;
        }

        /// <summary>
        /// Mirrors the native per-machine record: an inline name buffer, then the count and element
        /// size of its parameter array, then a pointer to that array's first element.
        /// </summary>
        public struct machine_context
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] machine;

            [MarshalAs(UnmanagedType.I4)]
            public int nParamCount;
            [MarshalAs(UnmanagedType.I4)]
            public int nItemSize;

            public IntPtr paramitems;
        }

        /// <summary>
        /// Top-level native result, where pMachines points to nMachineCount contiguous
        /// machine_context records of nMachineSize bytes each.
        /// </summary>
        public struct mqi_context
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] datetype;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] lot;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] uselife;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] level;
            [MarshalAs(UnmanagedType.I4)]
            public int nMachineCount;
            [MarshalAs(UnmanagedType.I4)]
            public int nMachineSize;

            public IntPtr pMachines;
        }

        private const string DllName   = "MqiMciParser.dll";
        private const int ErrCodeFormat = 8;    // Format Error

        //固有名詞と短縮表示名称のテーブル
        private static ParamNameDictionary nametable = null;

        /// <summary>
        /// Native entry point that fills context and returns 0 on success; the managed overload
        /// passes any other value back unchanged.
        /// </summary>
        [DllImport(
            DllName,
            CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi,
            EntryPoint = "ParseMqiMciFile",
            ExactSpelling = false)]
        public static extern int ParseMqiMciFile(
            [In, MarshalAs(UnmanagedType.LPStr)] string filename,
            ref mqi_context context);

        /// <summary>
        /// Frees the unmanaged blocks that the native parser attached to context.
        /// </summary>
        [DllImport(
            DllName,
            CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi,
            EntryPoint = "DestroyMemory",
            ExactSpelling = false)]
        public static extern void DestroyMemory(ref mqi_context context);

        /// <summary>
        /// Builds the table on first access and returns the same instance afterwards.
        /// </summary>
        public static ParamNameDictionary NameTable
        {
            get
            {
                if (nametable == null)
                {
                    nametable = InitNameTable();
                }
                return nametable;
            }
        }


        /// <summary>
        /// Returns 0 on success, the native error code if parsing fails, or ErrCodeFormat if record
        /// sizes do not match; on ErrCodeFormat, content may already be partly filled.
        /// </summary>
        public static int ParseMqiMciFile(string filepath, ref MqiMciContent content)
        {
            mqi_context context = new mqi_context();
            context.datetype = new byte[256];

            try
            {
                int result = ParseMqiMciFile(filepath, ref context);

                if (result == 0)
                {
                    // Copying has to finish inside the try, because the finally block frees the
                    // memory that the native pointers refer to.
                    result = FetchContent(ref context, ref content);
                }

                return result;
            }
            finally
            {
                //メモリ開放
                DestroyMemory(ref context);
            }
        }

        // 生パラメータ名を表示名に変換
        public static bool ToDisplayName(ref MqiMciContent content)
        {
            // Becomes false if any name has no table entry, but the loop still continues, and
            // names that are not found stay unchanged.
            bool result = true;
            ParamNameDictionary dict = NameTable;

            // Requires content.machines to be non-null, that is, filled by a successful parse.
            foreach (MachineContent machine in content.machines)
            {
                // machine is a copy of the struct, but items points to the same array that content
                // holds, so writing items[i] updates content in place.
                ParamItem[] items = machine.paramitems;
                for (int i = 0; i < items.Length; i++)
                {
                    string shortform;
                    // Uses the key comparison of SortedList, so "wbc" becomes "WBC", but a second
                    // call finds no "WBC" key and returns false.
                    if (dict.TryGetValue(items[i].paramname, out shortform))
                    {
                        items[i].paramname = shortform;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        //  パラメータ名称の略語テーブルの初期化
        private static ParamNameDictionary InitNameTable()
        {
            // Add throws on a duplicate key, so each raw name may appear only once.
            ParamNameDictionary table = new ParamNameDictionary();

            table.Add("wbc", "WBC");
            table.Add("neu_num", "Neu#");
            table.Add("lym_num", "Lym#");
            table.Add("mon_num", "Mon#");
            table.Add("eos_num", "Eos#");
            table.Add("bas_num", "Bas#");
            table.Add("aly_num", "ALY#");
            table.Add("lic_num", "LIC#");
            table.Add("neu_per", "Neu%");
            table.Add("lym_per", "Lym%");
            table.Add("mon_per", "Mon%");
            table.Add("eos_per", "Eos%");
            table.Add("bas_per", "Bas%");
            table.Add("aly_per", "ALY%");
            table.Add("lic_per", "LIC%");
            table.Add("rbc", "RBC");
            table.Add("hgb", "HGB");
            table.Add("hct", "HCT");
            table.Add("mcv", "MCV");
            table.Add("mch", "MCH");
            table.Add("mchc", "MCHC");
            table.Add("rdw_cv", "RDW-CV");
            table.Add("rdw_sd", "RDW-SD");
            table.Add("plt", "PLT");
            table.Add("mpv", "MPV");
            table.Add("pdw", "PDW");
            table.Add("pct", "PCT");
            table.Add("gran_x", "GRAN-X");
            table.Add("gran_y", "GRAN-Y");
            table.Add("gran_y_w", "GRAN-Y(W)");
            table.Add("wbc_ba_x", "WBC/BA-X");
            table.Add("wbc_ba_y", "WBC/BA-Y");
            table.Add("wbc_mcv", "WBC-MCV");
            table.Add("p_lcr", "P-LCR");
            table.Add("p_lcc", "P-LCC");
            table.Add("ret_per", "RET%");
            table.Add("ret_num", "RET#");
            table.Add("irf", "IRF");
            table.Add("lfr", "LFR");
            table.Add("mfr", "MFR");
            table.Add("hfr", "HFR");
            table.Add("nrbc_per", "NRBC%");
            table.Add("nrbc_num", "NRBC#");
            table.Add("img_num", "IMG#");
            table.Add("hfc_num", "HFC#");
            table.Add("wbc_r", "WBC-R");
            table.Add("wbc_d", "WBC-D");
            table.Add("wbc_b", "WBC-B");
            table.Add("wbc_n", "WBC-N");
            table.Add("img_per", "IMG%");
            table.Add("hfc_per", "HFC%");
            table.Add("rbc_o", "RBC-O");
            table.Add("plt_o", "PLT-O");
            table.Add("plt_i", "PLT-I");
            table.Add("ipf", "IPF");
            table.Add("rhe", "RHE");
            table.Add("fr_crp", "FR-CRP");

            return table;
        }

        //dll出力値（unmanaged）をC#形式に変換して出力
        private static int FetchContent(ref mqi_context context, ref MqiMciContent content)
        {
            // The header is set before the machines are walked, so it stays filled even when the
            // size check below fails.
            content.datetype = GetString(context.datetype);
            content.lot      = GetString(context.lot);
            content.uselife  = GetString(context.uselife);
            content.level    = GetString(context.level);

            return CovertMachine(ref context, ref content);
        }

        //装置一覧ノードを処理
        private static int CovertMachine(ref mqi_context context, ref MqiMciContent outcontent)
        {
            machine_context mc = new machine_context();
            // On x64, machine_context marshals as 256 + 4 + 4 + 8 = 272 bytes, and on x86 as 268,
            // so a library built with another layout or bitness fails this check.
            int size = Marshal.SizeOf(mc);
            if (size != context.nMachineSize) return ErrCodeFormat;

            // A count of zero gives an empty array, the loop is skipped, and the method returns 0.
            outcontent.machines = new MachineContent[context.nMachineCount];

            // Records are contiguous, so record i starts at i * size, and the third machine on x64
            // begins at offset 544.
            int offset = 0;
            for (int i = 0; i < context.nMachineCount; ++i)
            {
                mc = (machine_context)Marshal.PtrToStructure(
                        GetNewIntPtrByOffset(context.pMachines, offset),
                        typeof(machine_context));
                offset += size;

                outcontent.machines[i].machine = GetString(mc.machine);
                int result = CovertParamItem(ref mc, ref outcontent.machines[i]);
                // Any failure while copying parameters is reported as ErrCodeFormat, and machines
                // copied before it stay in outcontent.
                if (result != 0) return ErrCodeFormat;
            }
            return 0;
        }

        //各装置のパラメータ項目情報ノードを処理
        private static int CovertParamItem(ref machine_context context, ref MachineContent outcontent)
        {
            param_item pi = new param_item();
            int size = Marshal.SizeOf(pi);
            // A param_item is 1024 bytes, so a native element size other than 1024 is rejected.
            if (size != context.nItemSize) return ErrCodeFormat;

            outcontent.paramitems = new ParamItem[context.nParamCount];

            int offset = 0;
            // Items are contiguous, so the third item begins at byte 2048 of the paramitems block.
            for (int i = 0; i < context.nParamCount; ++i)
            {
                pi = (param_item)Marshal.PtrToStructure(
                        GetNewIntPtrByOffset(context.paramitems, offset),
                        typeof(param_item));
                offset += size;

                outcontent.paramitems[i].paramname = GetString(pi.paramname);
                outcontent.paramitems[i].unit = GetString(pi.unit);
                outcontent.paramitems[i].refvalue = GetString(pi.refvalue);
                outcontent.paramitems[i].reflimit = GetString(pi.reflimit);
            }
            return 0;
        }

        //dllからのbyte配列をutf8でstringに変換
        private static string GetString(byte[] src)
        {
            // A null buffer throws instead of being treated as an empty string.
            if (src == null) throw new System.ArgumentNullException("src.");

            Encoding enc = System.Text.Encoding.UTF8;
            //マルチバイト文字列ではnull文字を文字列終端とする
            //（バイナリデータにnull文字が含まれることは想定していない）
            int len = Array.IndexOf(src, (byte)0);
            // With no zero byte, all 256 bytes are taken as text.
            if (len < 0) len = src.Length;
            if (len <= 0) return string.Empty;              //文字列0の配列受け取りの対策

            // For example, the bytes 'A', 'B', 0 give len 2 and decode to "AB".
            return enc.GetString(src, 0, len);
        }
        //x64システム判定
        private static bool IsRunningAsX64()
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one, so this reflects the
            // process, not the operating system.
            int pointerSize = Marshal.SizeOf(typeof(System.IntPtr));

            bool ret = pointerSize == 8 ? true : false;     // 8バイト = 64bit

            return ret;
        }

        //ポインタにオフセットを加算した新規ポインタを作成
        private static IntPtr GetNewIntPtrByOffset(System.IntPtr basePtr, int offset)
        {
            IntPtr newptr;

            // In a 64-bit process, ToInt32 would throw OverflowException for addresses above 2^31,
            // so the 64-bit path adds the offset to ToInt64.
            if (IsRunningAsX64())
            {
                newptr = new IntPtr(basePtr.ToInt64() + offset);
            }
            else
            {
                newptr = new IntPtr(basePtr.ToInt32() + offset);
            }

            return newptr;
        }
    }
}
