/*
 * Turns MidCommLib_Common structures into the native interop structures this library raises as
 * events: sample results, quality-control results and QC-rule update notifications. The CtrInfo
 * overload of ConvertDataStruct does most of the work. It picks a timestamp, maps patient fields
 * and normalizes parameter names with ConvertParam. It packs alert fields into a flag array with
 * ConvertAlert and copies histogram and scatter data into unmanaged buffers from
 * Marshal.AllocHGlobal. Graph slot arrays are sized first by CalcHistoCount and CalcScatterCount
 * and then filled in a fixed order, so the counters and the fill blocks must test the same flags.
 * Animal names in any of seven languages are mapped back to language-neutral resource keys through
 * the static lookup tables.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using System.Linq;
using System.Collections.Generic;

using MidCommLib_Common = Quavito.MidCommLib.MidCommLib_Common;

using static Quavito.Hematology.Libcommport.DataTransNativeMethods;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport.DataTrans
{
    /// <summary>
    /// All members are static, so the class carries no instance state; the only shared data are the
    /// constants and the static lookup tables below.
    /// </summary>
    class MultiCommDataConvert
    {
        /// <summary>
        /// Number of boundary lines given to each non-BMP histogram; ConvertDataStruct puts the
        /// left boundary in Lines[0] and the right boundary in Lines[1].
        /// </summary>
        const int histoLineCount = 2;
        /// <summary>
        /// Len reported for every non-BMP histogram graph; only the PLT branch also allocates and
        /// copies exactly this many bytes.
        /// </summary>
        const int histoDataLen = 256;
        /// <summary>
        /// UnitaryHeight assigned to every non-BMP histogram, whatever its kind.
        /// </summary>
        const int unitaryHeight = 256;
        /// <summary>
        /// MaxWidth for the non-BMP WBC histogram; the EOS branch reuses this same constant.
        /// </summary>
        const int maxWidth_WBC = 0;
        /// <summary>
        /// MaxWidth for the non-BMP PLT histogram.
        /// </summary>
        const int maxWidth_PLT = 40;
        /// <summary>
        /// MaxWidth for the non-BMP RBC histogram.
        /// </summary>
        const int maxWidth_RBC = 256;
        const int maxDimentionCount = 5; // SMDS中规定维度最大个数为5个
        /// <summary>
        /// Also the number of bytes per point that GetDiffScatter writes and the length of the DIFF
        /// DimensionSeq array.
        /// </summary>
        const int diffDimentionCount = 5; // 分类图维度个数：5
        /// <summary>
        /// Number of bytes per point that GetRetScatter writes; the RET graph length in
        /// ConvertDataStruct is written as nRetNumber / 3 * 4 with a literal 4, which has to stay
        /// equal to this value.
        /// </summary>
        const int retDimentionCount = 4; // 网织图维度个数：4
        /// <summary>
        /// Drives the BASO dimension arrays and graph length, but BASO points are laid out by
        /// GetRetScatter, whose stride is retDimentionCount, so these two constants must stay
        /// equal.
        /// </summary>
        const int basoDimentionCount = 4; // 碱性嗜色图维度个数：4
        /// <summary>
        /// Value written into every Dimension entry of a non-BMP scatter graph.
        /// </summary>
        const int dimention = 256;
        /// <summary>
        /// Shared sequence table. DIFF takes all five entries from index 0 (3, 5, 1, 2, 6), while
        /// BASO and RET take four entries from index 1 (5, 1, 2, 6); i + startPos must stay below
        /// the length of five.
        /// </summary>
        static int[] arrDimentionSeq = new int[] { 3, 5, 1, 2, 6 };
        #region 常量

        /// <summary>
        /// 从 DataTransDll.h 搬过来的字符串资源文件字典
        /// </summary>
        static readonly List<string> listAnimalIDS = new List<string>() {
            "IDS_DOG"
            ,"IDS_CAT"
            ,"IDS_HORSE"
            ,"IDS_RAT"
            ,"IDS_MOUSE"
            ,"IDS_RABBIT"
            ,"IDS_MONKEY"
            ,"IDS_PIG"
            ,"IDS_CAMEL"
            ,"IDS_GOAT"
            ,"IDS_FERRET"
            ,"IDS_COW"
            ,"IDS_SHEEP"
            ,"IDS_LLAMA"
            ,"IDS_PANDA"
            ,"IDS_RED_PANDA"
            ,"IDS_GUINEA_PIG"
            ,"IDS_ALPACA"
            ,"IDS_DOLPHIN"
            ,"IDS_WHALE"
            ,"IDS_AVIAN"
            ,"IDS_FISH"
            ,"IDS_REPTILE"
            ,"IDS_AMPHIBIAN"
        };

        /// <summary>
        /// 动物类型简体中文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_cn = new Dictionary<string, string> {{"IDS_DOG", "狗"},  {"IDS_CAT", "猫"},  {"IDS_HORSE", "马"},   {"IDS_RAT", "大鼠"},   {"IDS_MOUSE", "小鼠"}, {"IDS_RABBIT", "兔"}, {"IDS_MONKEY", "猴"},  {"IDS_PIG", "猪"},  {"IDS_CAMEL", "骆驼"}, {"IDS_GOAT", "山羊"}, {"IDS_FERRET", "雪貂"},
        {"IDS_COW", "奶牛"}, {"IDS_SHEEP", "绵羊"}, {"IDS_LLAMA", "美洲驼"}, {"IDS_PANDA", "大熊猫"}, {"IDS_RED_PANDA", "小熊猫"}, {"IDS_GUINEA_PIG", "豚鼠"}, {"IDS_ALPACA", "羊驼"}, {"IDS_DOLPHIN", "海豚"}, {"IDS_WHALE", "鲸鱼"}, {"IDS_AVIAN", "禽类"}, {"IDS_FISH", "鱼类"},
        {"IDS_REPTILE", "爬行类"}, {"IDS_AMPHIBIAN", "两栖类"}};

        /// <summary>
        /// 动物类型英文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_en = new Dictionary<string, string> {{"IDS_DOG", "Dog"},  {"IDS_CAT", "Cat"},  {"IDS_HORSE", "Horse"},   {"IDS_RAT", "Rat"},   {"IDS_MOUSE", "Mouse"}, {"IDS_RABBIT", "Rabbit"}, {"IDS_MONKEY", "Monkey"},  {"IDS_PIG", "Pig"},  {"IDS_CAMEL", "Camel"}, {"IDS_GOAT", "Goat"}, {"IDS_FERRET", "Ferret"},
        {"IDS_COW", "Cow"}, {"IDS_SHEEP", "Sheep"}, {"IDS_LLAMA", "Llama"}, {"IDS_PANDA", "Panda"}, {"IDS_RED_PANDA", "Red Panda"}, {"IDS_GUINEA_PIG", "Guinea pig"}, {"IDS_ALPACA", "Alpaca"}, {"IDS_DOLPHIN", "Dolphin"}, {"IDS_WHALE", "Whale"}, {"IDS_AVIAN", "Avian"}, {"IDS_FISH", "Fish"},
        {"IDS_REPTILE", "Reptile"}, {"IDS_AMPHIBIAN", "Amphibian"}};

        /// <summary>
        /// 动物类型俄文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_ru = new Dictionary<string, string> {{"IDS_DOG", "Пес"},  {"IDS_CAT", "Кот"},  {"IDS_HORSE", "Лошадь"},   {"IDS_RAT", "Крыса"},   {"IDS_MOUSE", "Мышь"}, {"IDS_RABBIT", "Кролик"}, {"IDS_MONKEY", "Обезьяна"},  {"IDS_PIG", "Свинья"},  {"IDS_CAMEL", "Верблюд"}, {"IDS_GOAT", "Коза"}, {"IDS_FERRET", "Хорек"},
        {"IDS_COW", "Корова"}, {"IDS_SHEEP", "Овца"}, {"IDS_LLAMA", "Лама"}, {"IDS_PANDA", "Панда"}, {"IDS_RED_PANDA", "Мал. панда"}, {"IDS_GUINEA_PIG", "Мор.свинка"}, {"IDS_ALPACA", "Альпака"}, {"IDS_DOLPHIN", "Дельфин"}, {"IDS_WHALE", "Кит"}, {"IDS_AVIAN", "Птица"}, {"IDS_FISH", "Рыба"},
        {"IDS_REPTILE", "Рептил."}, {"IDS_AMPHIBIAN", "Земновод."}};

        /// <summary>
        /// 动物类型西班牙文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_sp = new Dictionary<string, string> {{"IDS_DOG", "Perro"},  {"IDS_CAT", "Gato"},  {"IDS_HORSE", "Caballo"},   {"IDS_RAT", "Rata"},   {"IDS_MOUSE", "Ratón"}, {"IDS_RABBIT", "Conejo"}, {"IDS_MONKEY", "Mono"},  {"IDS_PIG", "Cerdo"},  {"IDS_CAMEL", "Camel"}, {"IDS_GOAT", "Cabra"}, {"IDS_FERRET", "Hurón"},
        {"IDS_COW", "Vaca"}, {"IDS_SHEEP", "Overja"}, {"IDS_LLAMA", "Llama"}, {"IDS_PANDA", "Oso panda"}, {"IDS_RED_PANDA", "Oso panda rojo"}, {"IDS_GUINEA_PIG", "Cobaya"}, {"IDS_ALPACA", "Alpaca"}, {"IDS_DOLPHIN", "Delfín"}, {"IDS_WHALE", "Ballena"}, {"IDS_AVIAN", "Aviar"}, {"IDS_FISH", "Pez"},
        {"IDS_REPTILE", "Reptil"}, {"IDS_AMPHIBIAN", "Anfibio"}};

        /// <summary>
        /// 动物类型葡萄牙文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_br = new Dictionary<string, string> {{"IDS_DOG", "Cachorro"},  {"IDS_CAT", "Gato"},  {"IDS_HORSE", "Cavalo"},   {"IDS_RAT", "Rato"},   {"IDS_MOUSE", "Camundongo"}, {"IDS_RABBIT", "Coelho"}, {"IDS_MONKEY", "Macaco"},  {"IDS_PIG", "Porco"},  {"IDS_CAMEL", "Camel"}, {"IDS_GOAT", "Bode"}, {"IDS_FERRET", "Furão"},
        {"IDS_COW", "Vaca"}, {"IDS_SHEEP", "Ovelha"}, {"IDS_LLAMA", "Lhama"}, {"IDS_PANDA", "Urso panda"}, {"IDS_RED_PANDA", "Panda-vermelho"}, {"IDS_GUINEA_PIG", "Cobaia"}, {"IDS_ALPACA", "Alpaca"}, {"IDS_DOLPHIN", "Golfi"}, {"IDS_WHALE", "Balei"}, {"IDS_AVIAN", "Aviár"}, {"IDS_FISH", "Peix"},
        {"IDS_REPTILE", "Réptil"}, {"IDS_AMPHIBIAN", "Anfíbio"}};

        /// <summary>
        /// 动物类型土耳其文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_tu = new Dictionary<string, string> {{"IDS_DOG", "Köpek"},  {"IDS_CAT", "Kedi"},  {"IDS_HORSE", "At"},   {"IDS_RAT", "Sıçan"},   {"IDS_MOUSE", "Fare"}, {"IDS_RABBIT", "Tavşan"}, {"IDS_MONKEY", "Maymun"},  {"IDS_PIG", "Domuz"},  {"IDS_CAMEL", "Deve"}, {"IDS_GOAT", "Keçi"}, {"IDS_FERRET", "Dağ Glncği"},
        {"IDS_COW", "İnek"}, {"IDS_SHEEP", "Koyun"}, {"IDS_LLAMA", "Lama"}, {"IDS_PANDA", "Panda"}, {"IDS_RED_PANDA", "Kızıl Panda"}, {"IDS_GUINEA_PIG", "Gine dmuzu"}, {"IDS_ALPACA", "Alpaka"}, {"IDS_DOLPHIN", "Yunus"}, {"IDS_WHALE", "Blina"}, {"IDS_AVIAN", "Kuş"}, {"IDS_FISH", "Balk"},
        {"IDS_REPTILE", "Sürüngn"}, {"IDS_AMPHIBIAN", "Amfibiler"}};

        /// <summary>
        /// 动物类型波兰文字符串
        /// </summary>
        static readonly Dictionary<string, string> dicAnimalIDS_po = new Dictionary<string, string> {{"IDS_DOG", "Pies"},  {"IDS_CAT", "Kot"},  {"IDS_HORSE", "Koń"},   {"IDS_RAT", "Szczur"},   {"IDS_MOUSE", "Mysz"}, {"IDS_RABBIT", "Królik"}, {"IDS_MONKEY", "Małpa"},  {"IDS_PIG", "Świnia"},  {"IDS_CAMEL", "Wielbłąd"}, {"IDS_GOAT", "Koza"}, {"IDS_FERRET", "Fretka"},
        {"IDS_COW", "Krowa"}, {"IDS_SHEEP", "Owca"}, {"IDS_LLAMA", "Lama"}, {"IDS_PANDA", "Panda"}, {"IDS_RED_PANDA", "Panda mała"}, {"IDS_GUINEA_PIG", "Kawia dom."}, {"IDS_ALPACA", "Alpaka"}, {"IDS_DOLPHIN", "Delfin"}, {"IDS_WHALE", "Wiel."}, {"IDS_AVIAN", "Ptak"}, {"IDS_FISH", "Ryba"},
        {"IDS_REPTILE", "Gad"}, {"IDS_AMPHIBIAN", "Płaz"}};
        #endregion

        /// <summary>
        /// 常见类数据转换所需的字符串转换
        /// </summary>
        internal static string TransAnimalTypeToIDS(string animalType)
        {
            // The empty string is the result when no key's resource text equals the input.
            string animalTypeIDS = string.Empty;

            // Walks the keys in list order and stops at the first one whose text from
            // ResManager.GetStrOrId equals animalType under the ordinal, case-sensitive string ==.
            foreach (string animalIDS in listAnimalIDS)
            {
                if (animalType == ResManager.GetStrOrId(animalIDS))
                {
                    animalTypeIDS = animalIDS;
                    break;
                }
            }
            return animalTypeIDS;
        }

        /// <summary>
        /// 转动物类型字符串为无关语言的IDS字符串
        /// </summary>
        internal static string TransAnimalTypeToIDSAnyLanguage(string animalType)
        {
            // Stays empty when no table holds the name, for example when the casing differs or the
            // language is not among the seven tables.
            string animalTypeIDS = string.Empty;

            // Rebuilt on every call. The order matters because the outer loop does not stop after
            // a hit.
            List<Dictionary<string, string>> listDicLanguage =
                new List<Dictionary<string, string>>() { dicAnimalIDS_cn, dicAnimalIDS_en, dicAnimalIDS_ru, dicAnimalIDS_sp, dicAnimalIDS_br, dicAnimalIDS_tu, dicAnimalIDS_po };

            // Every table is scanned even after a match, so a name held by several tables under
            // different keys would take the key from the last such table. In the tables as
            // written, shared names such as "Gato" (Spanish and Portuguese) or "Camel" (English,
            // Spanish and Portuguese) map to the same key, so the result does not change.
            foreach (Dictionary<string, string> dicLanguage in listDicLanguage)
            {
                // A membership test first, so the inner loop runs only on a table that is known to
                // hold the value.
                if (dicLanguage.Values.Contains(animalType))
                {
                    foreach (KeyValuePair<string, string> pair in dicLanguage)
                    {
                        // Exact ordinal match: "Cat" returns "IDS_CAT", while "cat" falls through
                        // and leaves the empty string.
                        if (animalType == pair.Value)
                        {
                            animalTypeIDS = pair.Key;
                            break;
                        }
                    }
                }
            }
            return animalTypeIDS;
        }

        /// <summary>
        /// 常见类数据转换所需的模式转换
        /// </summary>
        internal static BloodMode ConvertBloodMode(string src)
        {
            // Returned for null or empty input and for any numeric code that no case below lists.
            BloodMode ret = BloodMode.BLOODMODE_INVALID;

            // 如果是空则直接返回，不需要转换
            if (src == null || src == string.Empty)
            {
                return ret;
            }

            // 转换采血模式
            switch (Convert.ToInt32(src))
            {
                // The code string is parsed with Convert.ToInt32, which throws FormatException on
                // non-numeric text. AM_CAP is the only mode that maps to PD.
                case (int)MidCommLib_Common.AnalyseMode.AM_CAP:
                    ret = BloodMode.BLOODMODE_PD;
                    break;

                // The whole blood, sample rack and other analysis modes all collapse to WB.
                case (int)MidCommLib_Common.AnalyseMode.AM_WHOLEBLOOD:
                case (int)MidCommLib_Common.AnalyseMode.AM_SAMPLERACK:
                case (int)MidCommLib_Common.AnalyseMode.AM_OTHER:
                    ret = BloodMode.BLOODMODE_WB;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 时间信息解析
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        internal static CommportGenericNativeDefine.NativeDateTime StringToNativeDateTime(string time, string defaultTime)
        {
            // Only the exact empty string takes the fallback path. A null time goes on to
            // Convert.ToDateTime, which returns DateTime.MinValue for null.
            if (time == string.Empty)
            {
                // 默认时间也为空时，则直接返回，不需要转换
                if (defaultTime == string.Empty)
                {
                    // Both strings are empty, so a default-initialized NativeDateTime is returned.
                    return new CommportGenericNativeDefine.NativeDateTime();
                }
                // The fallback value is converted as given, without the truncation to whole
                // minutes that the primary time gets below.
                return Convert.ToDateTime(defaultTime).ToCommportNativeDateTime();
            }

            // Parsed with the current culture's rules; text it cannot parse throws
            // FormatException.
            DateTime dt = Convert.ToDateTime(time);
            // Rebuilds the value at whole-minute precision, dropping seconds and milliseconds, so
            // 10:15:42.500 becomes 10:15:00. The rebuilt value also has an unspecified
            // DateTimeKind.
            dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
            return dt.ToCommportNativeDateTime();
        }

        /// <summary>
        /// 项目名结构类型转换
        /// </summary>
        internal static string ConvertParam(string src)
        {
            // "#" becomes "count" before lowercasing, then "%" becomes "percent" and hyphens are
            // removed. So "NEU#" gives "neucount", "NEU%" gives "neupercent" and "RDW-CV" gives
            // "rdwcv". A null src throws NullReferenceException.
            string dest = src.Replace("#", "count").ToLower();
            dest = dest.Replace("%", "percent");
            dest = dest.Replace("-", "");
            return dest;
        }

        /// <summary>
        /// 异常类型结构转换
        /// </summary>
        internal static CommonCtrAlert ConvertAlert(MidCommLib_Common.AbnormalAlert src)
        {
            CommonCtrAlert ret = new CommonCtrAlert();

            // Marshals the alert struct into a temporary unmanaged buffer and copies its raw bytes
            // back out so they can be counted. The buffer is released right after the copy.
            int size = Marshal.SizeOf(src);
            byte[] arrbyte = new byte[size];
            IntPtr intPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(src, intPtr, false);
            Marshal.Copy(intPtr, arrbyte, 0, size);
            Marshal.FreeHGlobal(intPtr);
            // ValidCount is the number of nonzero bytes in the marshaled byte image of the struct.
            int validCount = 0;
            for (int i = 0; i < size; i++)
            {
                if (arrbyte[i] != 0) validCount++;
            }
            ret.ValidCount = validCount;
            // Flags gets one slot per counted byte. The checks below fill it from index 0 in a
            // fixed order: the WBC items, then RBC, hemoglobin and MCHC, PLT, then WBC_ASPABN and
            // RBC_RBCHGBDOUBT. Reordering the checks reorders the output.
            ret.Flags = new AbnormalType[ret.ValidCount];

            // 依次判断每一项，符合条件的则赋值进行数组
            int nIdx = 0;

            // 异常类型  警示 数据位  初筛报警结果
            // 白细胞异常分布
            if (src.WBC_LEFT_SHIFT_A != 0)
            {
                // nIdx++ post-increments, so the first set field lands in slot 0 and nIdx ends
                // equal to the number of fields found set.
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_LEFT_SHIFT;
            }
            // 疑似未成熟白细胞
            if (src.WBC_GRAN_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_IMMATURE_GRAN;
            }
            // RBC 抵抗
            if (src.WBC_RBC_RESIST_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_RESIST;
            }
            // 白细胞分类异常
            if (src.WBC_ABN_SCATTER_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_SCATTER_ABNORMAL;
            }
            // 异型淋巴细胞
            if (src.WBC_ATL_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_ATYPICAL_LYMPH;
            }
            // 中性粒细胞减少
            if (src.WBC_NEU_LOW != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_NEUTROPENIA;
            }
            // 中性粒细胞增加
            if (src.WBC_NEU_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_NEUTROPHILIA;
            }
            // 淋巴细胞减少
            if (src.WBC_LYM_LOW != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_LYMPHOPENIA;
            }
            // 淋巴细胞增加
            if (src.WBC_LYM_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_LYMPHOCYOSIS;
            }
            // 单核细胞增加
            if (src.WBC_MON_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_MONOCYTOSIS;
            }
            // 嗜酸性粒细胞增加
            if (src.WBC_EOS_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_EOSINOPHILIA;
            }
            // 嗜碱性粒细胞增加
            if (src.WBC_BAS_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_BASOPHILIA;
            }
            // 白细胞减少
            if (src.WBC_COUNT_LOW != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOPENIA;
            }
            // 白细胞增高
            if (src.WBC_COUNT_HIGH != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_WBC_LEUKOCYTOSIS;
            }
            // 红细胞异常分布
            if (src.RBC_DISTRI != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_HISTOGRAM_ABN;
            }
            // 红细胞大小不均
            if (src.RBC_ANISOCYTOSIS != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_ANISOCYTOSIS;
            }
            // 小红细胞
            if (src.RBC_MICROCYTOSIS != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_MICROCYTOSIS;
            }
            // 大红细胞
            if (src.RBC_MACROCYTOSIS != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_MACROCYTOSIS;
            }
            // 红细胞增多
            if (src.RBC_ERYTHROCYTOSIS != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_ERYTHROCYTOSIS;
            }
            // 红细胞凝集
            if (src.RBC_AGGLUTINATION_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_AGGULUTINATION;
            }
            // 贫血
            if (src.HGB_ANEMIA != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_ANEMIA;
            }
            // 平均红细胞血色素浓度偏低
            if (src.MCHC_LOW_ANEMIA != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_LOWMCHC;
            }
            // 平均红细胞血色素浓度增高
            if (src.MCHC_HIGH_ANEMIA != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_HIGHMCHC;
            }
            // 血红蛋白减少
            if (src.HGB_HYPOCHROMIA != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_HYPOCHROMIA;
            }
            // 红细胞双相形态群
            if (src.RBC_DIMORPHIC != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_RBC_DIMORPHIC_POPULATION;
            }
            // 小细胞性低色素
            if (src.RBC_IRON_DEFICIENCY_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_IRON_DEFICIENCY;
            }
            // 血小板减少
            if (src.PLT_PENIA != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_PLT_THROMBOCYTOPENIA;
            }
            // 血小板增多
            if (src.PLT_THROMBOCYTOSIS != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_PLT_THROMBOCYTOSIS;
            }
            // 血小板直方图异常
            if (src.PLT_DISTRIBUTION != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_PLT_HISTOGRAM_ABN;
            }
            // 血小板聚集
            if (src.PLT_AGGLUTINATION_A != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_PLT_CLUMP;
            }
            // 小血小板
            if (src.PLT_MICROTHROMBOCY != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_ALERT_PLT_MICROCYTOSIS;
            }
            // 样本吸取不足或加样不正确
            if (src.WBC_ASPABN != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_CRP_ALERT_ABSORBFAIL;
            }
            // 可能为RBC校正疑似异常
            if (src.RBC_RBCHGBDOUBT != 0)
            {
                ret.Flags[nIdx++] = AbnormalType.ABNORMAL_A1C_HB_VARIANT_SUSPECTED;
            };

            return ret;
        }


        /// <summary>
        /// 统计图形数量
        /// </summary>
        /// <param name="picRes"></param>
        /// <returns></returns>
        internal static int CalcHistoCount(MidCommLib_Common.PicResult picRes)
        {
            // Counts the four histogram kinds. ConvertDataStruct sizes histo.Histo with this value
            // and fills the slots in the same WBC, RBC, PLT, EOS order, so a new kind must be
            // added both here and there.
            int nCount = 0;
            if (picRes.bContainWbcHistoData) nCount++;
            if (picRes.bContainRbcHistoData) nCount++;
            if (picRes.bContainPltHistoData) nCount++;
            if (picRes.bContainEosHistoData) nCount++;
            return nCount;
        }

        /// <summary>
        /// 统计分类图形数量
        /// </summary>
        /// <param name="picRes"></param>
        /// <returns></returns>
        internal static int CalcScatterCount(MidCommLib_Common.PicResult picRes)
        {
            // The same contract for scatter graphs: DIFF, BASO and RET, giving a result from 0 to
            // 3 that must match the fill blocks in ConvertDataStruct.
            int nCount = 0;
            if (picRes.bContainDiffScatterData) nCount++;
            if (picRes.bContainBasoScatterData) nCount++;
            if (picRes.bContainRetScatterData) nCount++;
            return nCount;
        }

        /// <summary>
        /// 获取分类图数据，分类项总数为5
        /// </summary>
        /// <param name="scatter">输入数据，只含有3项</param>
        /// <param name="len">输入数据长度</param>
        /// <returns></returns>
        internal static byte[] GetDiffScatter(byte[] scatter, int len)
        {
            // Each input point is three bytes and each output point is diffDimentionCount bytes.
            // Trailing bytes are dropped when len is not a multiple of 3, so len 7 gives 2 points
            // and a 10-byte result.
            int size = (len / 3) * diffDimentionCount;
            byte[] data = new byte[size];
            // Reads scatter up to index (len / 3) * 3 - 1, so the input array must hold at least
            // that many bytes.
            for (int i = 0; i < len / 3; i++)
            {
                // The middle input byte goes into the three middle dimensions, so the point {10,
                // 20, 30} becomes {10, 20, 20, 20, 30}.
                data[i * diffDimentionCount + 0] = scatter[i * 3 + 0];
                data[i * diffDimentionCount + 1] = data[i * diffDimentionCount + 2] = data[i * diffDimentionCount + 3] = scatter[i * 3 + 1];
                data[i * diffDimentionCount + 4] = scatter[i * 3 + 2];
            }
            return data;
        }

        /// <summary>
        /// 获取网织图数据，分类项总数为4
        /// </summary>
        /// <param name="scatter">输入数据，只含3项</param>
        /// <param name="len">输入数据长度</param>
        /// <returns></returns>
        internal static byte[] GetRetScatter(byte[] scatter, int len)
        {
            // Four output bytes per three-byte input point, so len 300 gives 100 points and a
            // 400-byte array.
            int size = (len / 3) * retDimentionCount;
            byte[] data = new byte[size];
            for (int i = 0; i < len / 3; i++)
            {
                // Byte 0 is always the constant 10, and the first two input bytes swap places:
                // input {7, 8, 9} yields {10, 8, 7, 9}.
                data[i * retDimentionCount + 0] = 10;
                data[i * retDimentionCount + 2] = scatter[i * 3 + 0];
                data[i * retDimentionCount + 1] = scatter[i * 3 + 1];
                data[i * retDimentionCount + 3] = scatter[i * 3 + 2];
            }
            return data;
        }

        /// <summary>
        /// PicResult初始化
        /// </summary>
        /// <param name="pr"></param>
        static void InitPicResult(ref MidCommLib_Common.PicResult pr)
        {
            // Resets the presence and BMP flags, boundary positions, totals, lengths and data
            // arrays named in this method to false, zero or null. The struct is passed by ref, so
            // the caller's variable is changed in place.
            pr.bContainWbcHistoData = false;
            pr.bContainRbcHistoData = false;
            pr.bContainPltHistoData = false;
            pr.bContainDiffScatterData = false;
            pr.bContainBasoScatterData = false;
            pr.bContainEosHistoData = false;

            pr.nDiffNumber = pr.nBasoNumber = 0;
            pr.nWbcLyLeft = pr.nWbcLyMid = pr.nWbcGranMid = pr.nWbcGranRight = pr.nWbcLeft = pr.nWbcMid = pr.nWbcRight
                = pr.nRbcLeft = pr.nRbcRight = pr.nPltLeft = pr.nPltRight = pr.nEosLeft = pr.nEosRight = 0;


            pr.bIsWbcHistoInBmp = false;
            pr.bIsRbcHistoInBmp = false;
            pr.bIsPltHistoInBmp = false;
            pr.bIsScatterInBmp = false;
            pr.bIsEosHistoInBmp = false;

            pr.WbcHistoData = pr.WbcHistoBmpData = pr.RbcHistoData = pr.RbcHistoBmpData = pr.EosHistoBmpData = pr.EosHistoData
                = pr.PltHistoData = pr.RbcHistoBmpData = pr.PltHistoData = pr.PltHistoBmpData = pr.DiffScatterData = pr.DiffScatterBmpData = pr.BasoScatterData = pr.BasoScatterBmpData = null;

            pr.nDiffTotal = pr.nBasoTotal = pr.nWbcTotal = pr.nRbcTotal = pr.nPltTotal = pr.nEosTotal = 0;
            pr.nWbcHistoDataLen = pr.nWbcHistoMetaDataLen = 0;
            pr.nRbcHistoDataLen = pr.nRbcHistoMetaDataLen = 0;
            pr.nPltHistoDataLen = pr.nPltHistoMetaDataLen = 0;
            pr.nEosHistoDataLen = pr.nEosHistoMetaDataLen = 0;
        }

        /// <summary>
        /// 常见测试结果转换
        /// </summary>
        /// <param name="midData"></param>
        /// <returns></returns>
        public static EvtCommonCtr ConvertDataStruct(MidCommLib_Common.CtrInfo midData)
        {
            // Each unmanaged buffer allocated below is stored only in the returned structure and
            // is not freed in this method.
            EvtCommonCtr detCouData = new EvtCommonCtr();

            // 时间信息的提取
            string time = String.Empty;
            // (1) 优先选选测定时间
            if (midData.SampleData.TestTime != String.Empty)
            {
                // Timestamp fallback: TestTime, else SampleTime, else SendTime, else AuditTime;
                // time stays empty if all four are empty. AuditTime is later passed as the primary
                // value and this time as the fallback. AnalyzeDateTime therefore uses AuditTime
                // truncated to minutes when AuditTime is present, and otherwise this time
                // untruncated.
                time = midData.SampleData.TestTime;
            }
            // (2) 测定时间为空 选择采样时间 
            else if (midData.SampleData.SampleTime != String.Empty)
            {
                time = midData.SampleData.SampleTime;
            }
            // (3) 采样时间为空 选择发送时间 
            else if (midData.SampleData.SendTime != String.Empty)
            {
                time = midData.SampleData.SendTime;
            }
            // (4) 以上都为空 选择审核时间
            else if (midData.SampleData.AuditTime != String.Empty)
            {
                time = midData.SampleData.AuditTime;
            }

            // 仪器返回的患者信息
            PatientInfo patientInfo = new PatientInfo();
            // Negative ages become the fixed value -100000; zero and positive ages pass through
            // unchanged.
            patientInfo.Age = midData.PatientData.Age >= 0 ? midData.PatientData.Age : -100000f;
            // An empty AgeType counts as 0. Any other text must be an integer, or Convert.ToInt32
            // throws.
            int nAgeUnit = midData.PatientData.AgeType == string.Empty ? 0 : Convert.ToInt32(midData.PatientData.AgeType);
            // Source codes 0, 1 and 2 keep their value, and codes above 2 shift up by one, so "3"
            // becomes AgeUnit value 4.
            patientInfo.AgeType = (AgeUnit)(nAgeUnit > 2 ? nAgeUnit + 1 : nAgeUnit);
            patientInfo.AnimalType = midData.PatientData.PatientType;
            // An empty Birthday gives a default NativeDateTime, because the fallback passed here
            // is also empty. The same holds for DrawTime and SendTime below.
            patientInfo.Birthday = StringToNativeDateTime(midData.PatientData.Birthday, String.Empty);

            patientInfo.BedNo = midData.PatientData.BedNo;
            patientInfo.ChargeType = midData.PatientData.ChargeType;
            patientInfo.Department = midData.PatientData.Department;
            patientInfo.DrawTime = StringToNativeDateTime(midData.SampleData.SampleTime, String.Empty);

            // FirstName is stored as OwnerName and LastName as PatientName. AnimalType and
            // PatientType both come from PatientData.PatientType.
            patientInfo.OwnerName = midData.PatientData.FirstName;
            patientInfo.PatientName = midData.PatientData.LastName;
            patientInfo.PatientSeriousNo = midData.PatientData.ChartNo;
            patientInfo.PatientType = midData.PatientData.PatientType;
            // Maps the animal name, in any of the seven table languages, to its IDS key. An
            // unknown name yields an empty string rather than an exception.
            patientInfo.AnimalSpecies = TransAnimalTypeToIDSAnyLanguage(patientInfo.AnimalType);

            patientInfo.ReferenceGropup = midData.PatientData.RefGroup;
            patientInfo.Sender = midData.PatientData.Sender;
            patientInfo.SendTime = StringToNativeDateTime(midData.SampleData.SendTime, String.Empty);
            patientInfo.SexType = midData.PatientData.Gender;
            // PatientInfo is attached before Info is built. The Info initializer reuses its
            // ReferenceGropup, falls back to "CDR" when AnalyseMode is empty, and sets ShelfNo and
            // TubeNo to -1.
            detCouData.PatientInfo = patientInfo;

            // 常规结果
            // 基本信息
            detCouData.Info = new CommonCtrInfo()
            {
                AnalyzeDateTime = StringToNativeDateTime(midData.SampleData.AuditTime, time),
                AnalyzeMode = (midData.SampleData.AnalyseMode == string.Empty ? "CDR" : midData.SampleData.AnalyseMode), // 等待机台发送来值
                BloodMode = ConvertBloodMode(midData.SampleData.Mode),
                IvdType = InstrumentType.INSTRUMENT_BC5000_VET,
                SampleId = midData.SampleData.SampleID,
                Tester = midData.PatientData.Tester,

                ReferenceGroup = patientInfo.ReferenceGropup,
                SampleItemType = CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_BLOOD,
                SerialNo = midData.InstrumentData.SerialNo,
                ShelfNo = -1,
                TubeNo = -1,
            };

            // 参数
            CommonCtrParam param = new CommonCtrParam();
            // Count with an always-true predicate counts every element, so ValidCount equals the
            // number of parameters received.
            param.ValidCount = midData.Params.ParaArray.Count(lamda => true);
            param.Result = new CommonParam[param.ValidCount];
            for (int i = 0; i < param.ValidCount; i++)
            {
                param.Result[i].High = midData.Params.ParaArray[i].High;
                param.Result[i].Low = midData.Params.ParaArray[i].Low;
                // Names are normalized through ConvertParam, so "WBC#" is stored as "wbccount".
                param.Result[i].ParamName = ConvertParam(midData.Params.ParaArray[i].Name);
                param.Result[i].ReportValue = midData.Params.ParaArray[i].Value;
                param.Result[i].Unit = midData.Params.ParaArray[i].Unit;
                // Only a "?" abnormal flag is carried over, written as "R"; every other source
                // flag leaves Flag at its default value.
                if (midData.Params.ParaArray[i].AbnormalFlag == "?")
                {
                    param.Result[i].Flag = "R";
                }
            }
            detCouData.Param = param;

            // 图形
            CommonCtrHisto histo = new CommonCtrHisto();
            MidCommLib_Common.PicResult picRes = new MidCommLib_Common.PicResult();
            InitPicResult(ref picRes);
            // The PicResult returned here is built from the binary and BMP inputs of all seven
            // graph kinds and replaces the local value. Its presence flags, lengths and arrays
            // drive every branch below.
            picRes =
                MidCommLib_Common.ExtractPicResult(
                    midData.WbcInBin
                    , midData.RbcInBin
                    , midData.PltInBin
                    , midData.EosInBin
                    , midData.DiffInBin
                    , midData.BasoInBin
                    , midData.RetInBin
                    // 图形
                    , midData.WbcBmp
                    , midData.RbcBmp
                    , midData.PltBmp
                    , midData.EosBmp
                    , midData.DiffInBMP
                    , midData.BasoInBMP
                    , midData.RetInBMP);

            // The array length equals the number of present histograms, and nHistoIdx advances
            // only inside a present block, so present graphs fill consecutive slots. With only RBC
            // and PLT present, RBC takes slot 0 and PLT slot 1.
            histo.ValidCount = CalcHistoCount(picRes);
            histo.Histo = new CommonHistoInfo[histo.ValidCount];

            int nHistoIdx = 0;
            // Metalen 1 is set on every histogram graph, BMP or not.
            const int memLen = 1;
            // Byte count allocated and copied for non-BMP WBC, RBC and EOS data. Each of those
            // source arrays must hold at least 1024 bytes, or Marshal.Copy throws
            // ArgumentOutOfRangeException.
            int nWbcLen = 1024;
            /* 白细胞图 */
            if (picRes.bContainWbcHistoData)
            {
                // A BMP histogram gets only its type, the "bmp" marker in Reserve1 and the raw
                // image bytes. Total, UnitaryHeight, MaxWidth and the boundary lines keep their
                // default values.
                if (picRes.bIsWbcHistoInBmp)
                {
                    // (1) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_WBC;

                    // (3) BMP图形
                    histo.Histo[nHistoIdx].Reserve1 = "bmp";
                    // The buffer is sized by nWbcHistoDataLen and filled from WbcHistoBmpData. It
                    // stays allocated after this method returns and is reachable only through the
                    // returned graph.
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = picRes.nWbcHistoDataLen,
                        Data = Marshal.AllocHGlobal(picRes.nWbcHistoDataLen)
                    };
                    Marshal.Copy(picRes.WbcHistoBmpData, 0, graph.Data, graph.Len);
                    histo.Histo[nHistoIdx].Data = graph;
                }
                else
                {
                    // (1) 长宽
                    histo.Histo[nHistoIdx].Total = picRes.nWbcTotal;
                    // A non-BMP WBC histogram gets height 256, MaxWidth 0 and two boundary lines
                    // taken from nWbcLeft and nWbcRight.
                    histo.Histo[nHistoIdx].UnitaryHeight = unitaryHeight;
                    histo.Histo[nHistoIdx].MaxWidth = maxWidth_WBC;

                    // (2) 分界线数数量和位置
                    histo.Histo[nHistoIdx].ValidLineCount = histoLineCount;
                    histo.Histo[nHistoIdx].Lines = new int[histoLineCount];
                    histo.Histo[nHistoIdx].Lines[0] = picRes.nWbcLeft;
                    histo.Histo[nHistoIdx].Lines[1] = picRes.nWbcRight;

                    // (3) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_WBC;

                    // (4) 单一图形数据
                    CommonCtrGraph histoData = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = histoDataLen,
                        Data = Marshal.AllocHGlobal(nWbcLen)
                    };
                    // Copies nWbcLen (1024) bytes rather than graph Len, so the allocation and the
                    // copy use the same size.
                    Marshal.Copy(picRes.WbcHistoData, 0, histoData.Data, nWbcLen);
                    histo.Histo[nHistoIdx].Data = histoData;
                }
                nHistoIdx++;
            }
            /* 红细胞图 */
            if (picRes.bContainRbcHistoData)
            {
                // RBC follows the same layout as WBC. Only the source fields and MaxWidth 256
                // differ, and its non-BMP copy also uses the 1024-byte nWbcLen.
                if (picRes.bIsRbcHistoInBmp)
                {
                    // (1) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_RBC;

                    // (3) BMP图形
                    histo.Histo[nHistoIdx].Reserve1 = "bmp";
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = picRes.nRbcHistoDataLen,
                        Data = Marshal.AllocHGlobal(picRes.nRbcHistoDataLen)
                    };
                    Marshal.Copy(picRes.RbcHistoBmpData, 0, graph.Data, graph.Len);
                    histo.Histo[nHistoIdx].Data = graph;
                }
                else
                {
                    // (1) 长宽
                    histo.Histo[nHistoIdx].Total = picRes.nRbcTotal;
                    histo.Histo[nHistoIdx].UnitaryHeight = unitaryHeight;
                    histo.Histo[nHistoIdx].MaxWidth = maxWidth_RBC;

                    // (2) 分界线数数量和位置
                    histo.Histo[nHistoIdx].ValidLineCount = histoLineCount;
                    histo.Histo[nHistoIdx].Lines = new int[histoLineCount];
                    histo.Histo[nHistoIdx].Lines[0] = picRes.nRbcLeft;
                    histo.Histo[nHistoIdx].Lines[1] = picRes.nRbcRight;

                    // (3) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_RBC;

                    // (4) 单一图形数据
                    CommonCtrGraph histoData = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = histoDataLen,
                        Data = Marshal.AllocHGlobal(nWbcLen)
                    };
                    Marshal.Copy(picRes.RbcHistoData, 0, histoData.Data, nWbcLen);
                    histo.Histo[nHistoIdx].Data = histoData;
                }
                // The index advances after either branch, so slot numbering does not depend on BMP
                // mode.
                nHistoIdx++;
            }
            /* 血小板图 */
            if (picRes.bContainPltHistoData)
            {
                // PLT differs from the other histograms: its non-BMP buffer is histoDataLen (256)
                // bytes, both allocated and copied, and its MaxWidth is 40.
                if (picRes.bIsPltHistoInBmp)
                {
                    // (1) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_PLT;

                    // (3) BMP图形
                    histo.Histo[nHistoIdx].Reserve1 = "bmp";
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = picRes.nPltHistoDataLen,
                        Data = Marshal.AllocHGlobal(picRes.nPltHistoDataLen)
                    };
                    Marshal.Copy(picRes.PltHistoBmpData, 0, graph.Data, graph.Len);
                    histo.Histo[nHistoIdx].Data = graph;
                }
                else
                {
                    // (1) 长宽
                    histo.Histo[nHistoIdx].Total = picRes.nPltTotal;
                    histo.Histo[nHistoIdx].UnitaryHeight = unitaryHeight;
                    histo.Histo[nHistoIdx].MaxWidth = maxWidth_PLT;

                    // (2) 分界线数数量和位置
                    histo.Histo[nHistoIdx].ValidLineCount = histoLineCount;
                    histo.Histo[nHistoIdx].Lines = new int[histoLineCount];
                    histo.Histo[nHistoIdx].Lines[0] = picRes.nPltLeft;
                    histo.Histo[nHistoIdx].Lines[1] = picRes.nPltRight;

                    // (3) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_PLT;

                    // (4) 单一图形数据
                    CommonCtrGraph histoData = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = histoDataLen,
                        Data = Marshal.AllocHGlobal(histoDataLen)
                    };
                    // The copy length comes from histoData.Len, so PltHistoData needs at least 256
                    // bytes.
                    Marshal.Copy(picRes.PltHistoData, 0, histoData.Data, histoData.Len);
                    histo.Histo[nHistoIdx].Data = histoData;
                }
                nHistoIdx++;
            }
            /* 嗜酸性图 */
            if (picRes.bContainEosHistoData)
            {
                // EOS reuses maxWidth_WBC and the 1024-byte nWbcLen, and its boundary lines come
                // from nEosLeft and nEosRight.
                if (picRes.bIsEosHistoInBmp)
                {
                    // (1) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_EOS;

                    // (3) BMP图形
                    histo.Histo[nHistoIdx].Reserve1 = "bmp";
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = memLen,
                        Len = picRes.nEosHistoDataLen,
                        Data = Marshal.AllocHGlobal(picRes.nEosHistoDataLen)
                    };
                    Marshal.Copy(picRes.EosHistoBmpData, 0, graph.Data, graph.Len);
                    histo.Histo[nHistoIdx].Data = graph;
                }
                else
                {
                    // (1) 长宽
                    histo.Histo[nHistoIdx].Total = picRes.nEosTotal;
                    histo.Histo[nHistoIdx].UnitaryHeight = unitaryHeight;
                    histo.Histo[nHistoIdx].MaxWidth = maxWidth_WBC;

                    // (2) 分界线数数量和位置
                    histo.Histo[nHistoIdx].ValidLineCount = histoLineCount;
                    histo.Histo[nHistoIdx].Lines = new int[histoLineCount];
                    histo.Histo[nHistoIdx].Lines[0] = picRes.nEosLeft;
                    histo.Histo[nHistoIdx].Lines[1] = picRes.nEosRight;

                    // (3) 图形类型 
                    histo.Histo[nHistoIdx].HistoType = HistoType.HISTO_EOS;

                    // (4) 单一图形数据
                    CommonCtrGraph histoData = new CommonCtrGraph()
                    {
                        Len = histoDataLen,
                        Metalen = 1,
                        Data = Marshal.AllocHGlobal(nWbcLen)
                    };
                    Marshal.Copy(picRes.EosHistoData, 0, histoData.Data, nWbcLen);
                    histo.Histo[nHistoIdx].Data = histoData;
                }
                nHistoIdx++;
            }

            // 图形数据赋值操作完成
            detCouData.Histo = histo;

            // 分类图赋值操作
            CommonCtrScatterInfo scatterInfo = new CommonCtrScatterInfo();
            // Scatter slots are sized and packed the same way as the histograms, in DIFF, BASO,
            // RET order. nHistoIdx is reset to 0 below and reused as the scatter slot index.
            scatterInfo.ValidCount = CalcScatterCount(picRes);
            scatterInfo.Scatter = new CommonCtrScatter[scatterInfo.ValidCount];

            nHistoIdx = 0;
            const int nMetaLen = 1;

            /*分类图*/
            if (picRes.bContainDiffScatterData)
            {
                // The single flag bIsScatterInBmp selects BMP or point data for all three scatter
                // kinds; no per-kind BMP flag is read.
                if (picRes.bIsScatterInBmp)
                {
                    // (1) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_DIFF;

                    // (2) BMP图形
                    scatterInfo.Scatter[nHistoIdx].Reserve1 = "bmp";
                    // In BMP mode, nDiffNumber is used directly as the byte length of
                    // DiffScatterBmpData.
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nDiffNumber,
                        Data = Marshal.AllocHGlobal(picRes.nDiffNumber)
                    };
                    Marshal.Copy(picRes.DiffScatterBmpData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                /* 分类3 -> 分类5 */
                else
                {
                    // (1) 维度数量和对应维度长度
                    scatterInfo.Scatter[nHistoIdx].ValidDimensionCount = diffDimentionCount;
                    // Dimension holds one entry fewer than the dimension count, 4 for DIFF, each
                    // set to 256. DimensionSeq gets all five entries of arrDimentionSeq starting
                    // at index 0.
                    scatterInfo.Scatter[nHistoIdx].Dimension = new int[diffDimentionCount - 1];
                    scatterInfo.Scatter[nHistoIdx].DimensionSeq = new int[diffDimentionCount];
                    int startPos = 0;
                    // One loop fills both arrays. The guard i < count - 1 keeps the shorter
                    // Dimension array in bounds on the last pass.
                    for (int i = 0; i < diffDimentionCount; ++i)
                    {
                        if (i < diffDimentionCount - 1)
                        {
                            scatterInfo.Scatter[nHistoIdx].Dimension[i] = dimention;
                        }
                        scatterInfo.Scatter[nHistoIdx].DimensionSeq[i] = arrDimentionSeq[i + startPos];
                    }

                    // (2) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_DIFF;

                    // (3) 单一图形数据
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nDiffNumber / 3 * 5,
                        Data = Marshal.AllocHGlobal(picRes.nDiffNumber / 3 * 5)
                    };
                    // The graph Len nDiffNumber / 3 * 5 equals the length GetDiffScatter returns,
                    // so the copy moves exactly the expanded array. For example, 300 input bytes
                    // become 100 points and 500 bytes.
                    byte[] tmpDiffData = GetDiffScatter(picRes.DiffScatterData, picRes.nDiffNumber);
                    Marshal.Copy(tmpDiffData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                nHistoIdx++;
            }
            /*嗜碱图*/
            if (picRes.bContainBasoScatterData)
            {
                // In BMP mode, nBasoNumber is used directly as the byte length of
                // BasoScatterBmpData.
                if (picRes.bIsScatterInBmp)
                {
                    // (1) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_BASO;

                    // (2) BMP图形
                    scatterInfo.Scatter[nHistoIdx].Reserve1 = "bmp";
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nBasoNumber,
                        Data = Marshal.AllocHGlobal(picRes.nBasoNumber)
                    };
                    Marshal.Copy(picRes.BasoScatterBmpData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                /* 嗜碱散点图 */
                else
                {
                    // (1) 维度数量和对应维度长度
                    scatterInfo.Scatter[nHistoIdx].ValidDimensionCount = basoDimentionCount;
                    // BASO uses four dimensions and, with startPos 1, the sequence 5, 1, 2, 6.
                    scatterInfo.Scatter[nHistoIdx].Dimension = new int[basoDimentionCount - 1];
                    scatterInfo.Scatter[nHistoIdx].DimensionSeq = new int[basoDimentionCount];
                    int startPos = 1;
                    for (int i = 0; i < basoDimentionCount; ++i)
                    {
                        if (i < basoDimentionCount - 1)
                        {
                            scatterInfo.Scatter[nHistoIdx].Dimension[i] = dimention;
                        }
                        scatterInfo.Scatter[nHistoIdx].DimensionSeq[i] = arrDimentionSeq[i + startPos];
                    }

                    // (2) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_BASO;

                    // (3) 单一图形数据
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nBasoNumber / 3 * basoDimentionCount,
                        Data = Marshal.AllocHGlobal(picRes.nBasoNumber / 3 * basoDimentionCount)
                    };
                    // BASO point data is expanded with GetRetScatter, giving the same four-byte
                    // layout as RET: the constant 10, the second input byte, the first, then the
                    // third.
                    byte[] tmpDiffData = GetRetScatter(picRes.BasoScatterData, picRes.nBasoNumber);
                    Marshal.Copy(tmpDiffData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                nHistoIdx++;
            }
            /*网织图*/
            if (picRes.bContainRetScatterData)
            {
                // In BMP mode, RET uses nRetNumber and RetScatterBmpData in the same way.
                if (picRes.bIsScatterInBmp)
                {
                    // (1) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_RET;

                    // (2) BMP图形
                    scatterInfo.Scatter[nHistoIdx].Reserve1 = "bmp";
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nRetNumber,
                        Data = Marshal.AllocHGlobal(picRes.nRetNumber)
                    };
                    Marshal.Copy(picRes.RetScatterBmpData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                /* 网织图 */
                else
                {
                    // (1) 维度数量和对应维度长度
                    scatterInfo.Scatter[nHistoIdx].ValidDimensionCount = retDimentionCount;
                    scatterInfo.Scatter[nHistoIdx].Dimension = new int[retDimentionCount - 1];
                    scatterInfo.Scatter[nHistoIdx].DimensionSeq = new int[retDimentionCount];
                    // The same startPos and four-dimension layout as BASO, giving the sequence 5,
                    // 1, 2, 6.
                    int startPos = 1;
                    for (int i = 0; i < retDimentionCount; ++i)
                    {
                        if (i < retDimentionCount - 1)
                        {
                            scatterInfo.Scatter[nHistoIdx].Dimension[i] = dimention;
                        }
                        scatterInfo.Scatter[nHistoIdx].DimensionSeq[i] = arrDimentionSeq[i + startPos];
                    }

                    // (2) 图形类型 
                    scatterInfo.Scatter[nHistoIdx].Type = ScatterType.SCATTER_RET;

                    // (3) 单一图形数据
                    CommonCtrGraph graph = new CommonCtrGraph()
                    {
                        Metalen = nMetaLen,
                        Len = picRes.nRetNumber / 3 * 4,
                        Data = Marshal.AllocHGlobal(picRes.nRetNumber / 3 * 4)
                    };
                    // The graph length nRetNumber / 3 * 4 matches the output of GetRetScatter, so
                    // 90 input bytes give 30 points and 120 bytes.
                    byte[] tmpDiffData = GetRetScatter(picRes.RetScatterData, picRes.nRetNumber);
                    Marshal.Copy(tmpDiffData, 0, graph.Data, graph.Len);
                    scatterInfo.Scatter[nHistoIdx].Data = graph;
                }
                nHistoIdx++;
            }
            // 分类图数据赋值操作完成
            detCouData.Scatter = scatterInfo;

            // 异常警示
            detCouData.Alert = ConvertAlert(midData.SampleData.AlertFlag);

            // 扩展字段
            detCouData.PatientInfoFlag = 1;
            // Before this return, Alert is filled from ConvertAlert and PatientInfoFlag is fixed
            // at 1 for every sample result converted here.
            return detCouData;
        }

        /// <summary>
        /// 常见质控结果转换
        /// </summary>
        /// <param name="midData"></param>
        /// <returns></returns>
        public static EvtCommonQcr ConvertDataStruct(MidCommLib_Common.QcrResult midData)
        {
            // The header fields are copied with direct enum casts, which do not check values, so
            // the numeric codes must line up between the two enum sets.
            EvtCommonQcr qcResult = new EvtCommonQcr();
            qcResult.Info = new CommonQcrInfo()
            {
                FileNo = midData.info.FileNo,
                InnerId = midData.info.InnerId,
                Level = (QcLevel)midData.info.Level,
                LotNo = midData.info.LotNo,
                QcChannelType = (IVDQcChannelType)midData.info.IVDQcChannelType,
                Serialno = midData.info.Serialno,
                TestDateTime = StringToNativeDateTime(midData.info.TestDateTime, String.Empty),
                Tester = midData.info.Tester,
                Type = (QcType)midData.info.Type
            };
            CommonChannelsQcr chResult = new CommonChannelsQcr();
            chResult.ValidCount = 1; // EDC上传质控通道仅有一个 "IVD_HEMATOLOGY" 
            chResult.ChannelsParam = new CommonChannelQcr[chResult.ValidCount];
            CommonCtrParam param = new CommonCtrParam();
            // Result is sized by ValidCount, but the loop fills at most 120 entries; slots past
            // index 119 keep their default values.
            param.ValidCount = midData.result.ValidCount;
            param.Result = new CommonParam[param.ValidCount];
            for (int i = 0; i < param.ValidCount && i < 120; i++)
            {
                param.Result[i].Flag = midData.result.QcParams[i].Flag;
                // Names go through the same ConvertParam mapping as sample results, and the flag
                // is copied as received.
                param.Result[i].ParamName = ConvertParam(midData.result.QcParams[i].Name);
                param.Result[i].ReferenceValue = midData.result.QcParams[i].ReferenceValue;
                param.Result[i].High = midData.result.QcParams[i].High;
                param.Result[i].Low = midData.result.QcParams[i].Low;
                param.Result[i].ReportValue = midData.result.QcParams[i].Value;
                param.Result[i].Unit = midData.result.QcParams[i].Unit;
            }
            // Every parameter is placed in the single channel at index 0.
            chResult.ChannelsParam[0].ChannelParam = param;

            qcResult.Result = chResult;
            return qcResult;
        }

        /// <summary>
        /// 数据更新时间转换
        /// </summary>
        /// <param name="midData"></param>
        /// <returns></returns>
        public static ProxyEvtNotify ConvertDataStruct(ProxyEvtNotify midData)
        {
            // Only the QC-rule update notification is rewritten; every other event type is
            // returned unchanged.
            switch (midData.evtType)
            {
                // 常见质控规则列表更新 
                case ProxyEvtType.EVT_COMMON_UPDATEQCSET_NOTIFY_ARRIVED:
                    // Reads the limit structure out of the unmanaged memory that midData.data
                    // points to.
                    CmdSetCommonQcLjSingleFile commonLimit = InteropHelper.PtrToStructure<CmdSetCommonQcLjSingleFile>(midData.data);
                    if (commonLimit.ChannelValidCount > 0)
                    {
                        // Only the first channel's limits are renamed with ConvertParam, so a
                        // limit for "NEU%" becomes "neupercent".
                        for (int i = 0; i < commonLimit.ChannelsLimitInfo[0].ValidCount; i++)
                        {
                            commonLimit.ChannelsLimitInfo[0].Limits[i].Param = ConvertParam(commonLimit.ChannelsLimitInfo[0].Limits[i].Param);
                        }
                    }
                    // Writes the edited structure back into the same memory with fDeleteOld false,
                    // so the caller sees the new names through the unchanged pointer. This runs
                    // even when ChannelValidCount is zero.
                    Marshal.StructureToPtr(commonLimit, midData.data, false);
                    break;
            }
            return midData;
        }
    }
}
