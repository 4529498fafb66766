/*
 * Checks a quality-control material lot number against one of four fixed layouts, picked by its
 * prefix and the channel type. When every check passes, it fills a summary with the lot number,
 * material level, a LIS ID and an analyze mode. ParserQCLotNo calls ValidateQCLotNo, which hands
 * off to the blood-routine or CRP validator. Each validator sets separate flags on the result, and
 * IsAllValid combines them into IsParserOK. GetMaterialLevel, GetLisID and GetAnalyzeMode run only
 * after that, so they can assume the layout already matched. The instrument-type lists are built
 * once, by the constructor of the single shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控品批号解析。
    /// </summary>
    public class QCLotNoParser
    {
        const string bc_6dQCMaterialPrefix = "MB";
        const string bc_retQCMaterialPrefix = "ME";
        const string br60QCMaterialPrefix = "BC";

        static readonly string[] bloodRoutinePrefix = new string[] { bc_6dQCMaterialPrefix, 
            bc_retQCMaterialPrefix, br60QCMaterialPrefix };
        /// <summary>
        /// CRP lot numbers are recognised by their first character alone, which is compared against
        /// this one-character string.
        /// </summary>
        static readonly string[] crpPrefix = new string[] { "0" };
        static readonly string[] qcLevels = new string[] { "L", "N", "H" };
        /// <summary>
        /// RET levels are the last two characters of the lot number, so "ME1234-2" reads level
        /// "-2".
        /// </summary>
        static readonly string[] retQCLevels = new string[] { "-1", "-2", "-3" };
        /// <summary>
        /// Only the BR-60 layout checks its month against this list; the other layouts accept any
        /// two digits there.
        /// </summary>
        static readonly string[] validMonths = new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" };
        static readonly string[] crpLevels = new string[] { "1", "2" };
        /// <summary>
        /// These models are kept out of bloodRoutineInsTypes so GetAnalyzeMode can give them their
        /// own modes.
        /// </summary>
        static readonly InstrumentType[] bc6800Series = new InstrumentType[] { InstrumentType.InternalBC6800, 
            InstrumentType.BC6800Plus, InstrumentType.InternationalBC6800 };
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below bc6800Series. The
        /// constructor calls InitInstrumentTypesList, which passes bc6800Series to Except, and that
        /// would fail if the instance were created while the array was still null.
        /// </summary>
        static QCLotNoParser instance = new QCLotNoParser();

        InstrumentType[] bloodRoutineInsTypes = new InstrumentType[] { };
        InstrumentType[] crpInsTypes = new InstrumentType[] { };

        QCLotNoParser()
        {
            InitInstrumentTypesList();
        }

        /// <summary>
        /// 质控品批号解析实例。
        /// </summary>
        public static QCLotNoParser Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 质控品批号解析。
        /// </summary>
        /// <param name="strLotNo">质控品批号。</param>
        /// <param name="insType">实验室仪器型号。</param>
        /// <param name="serialNo">仪器序列号。</param>
        /// <param name="instrumentQCChannelType">质控通道类型。</param>
        /// <returns>质控品批号解析结果信息。</returns>
        public QCLotNoParserResultInfo ParserQCLotNo(string strLotNo, InstrumentType insType, string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            // A null or empty lot number yields null rather than a result object; every other
            // input gets a result, even when validation fails.
            if (string.IsNullOrEmpty(strLotNo))
            {
                return null;
            }
            
            QCLotNoParserResultInfo info = new QCLotNoParserResultInfo();

            // Validation only sets flags on info. A failing lot number comes back with IsParserOK
            // false and with whichever flags passed still true, so a caller can tell which part
            // was wrong; Summary keeps its blank defaults.
            ValidateQCLotNo(strLotNo, info, insType, instrumentQCChannelType);

            if (info.IsParserOK)
            {
                info.Summary.QCUserIdentifier.SampleID = strLotNo;

                // GetMaterialLevel and GetAnalyzeMode slice the string at fixed offsets, which
                // only holds once the layout has matched. GetLisID needs the level, so it must
                // come after GetMaterialLevel.
                QCMaterialLevel materialLevel = GetMaterialLevel(strLotNo);
                info.Summary.QCMaterialInfo.Level = materialLevel;

                info.Summary.QCUserIdentifier.LisID = GetLisID(materialLevel, serialNo, instrumentQCChannelType);

                info.Summary.QCCountInfo.AnalyzeMode = GetAnalyzeMode(strLotNo, insType);
            }

            return info;
        }

        void ValidateQCLotNo(string strLotNo, QCLotNoParserResultInfo info, InstrumentType insType, InstrumentQCChannelType instrumentQCChannelType)
        {
            // A lot number shorter than two characters leaves every flag false, because the prefix
            // test below takes two characters.
            if (string.IsNullOrEmpty(strLotNo) || strLotNo.Length < 2)
            {
                return;
            }

            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Blood-routine parsing needs only the BloodRoutine bit, so a combined channel value
            // still qualifies; CRP parsing needs the channel to equal CRP exactly. A prefix that
            // fits neither branch, or one paired with the wrong channel, returns with all flags
            // false.
            if (bloodRoutinePrefix.Contains(strLotNo.Substring(0, 2)) && ((instrumentQCChannelType & InstrumentQCChannelType.BloodRoutine) == InstrumentQCChannelType.BloodRoutine))
            {
                ValidateBloodRoutineQCLotNo(strLotNo, info, insType);
            }
            else if (crpPrefix.Contains(strLotNo.Substring(0, 1)) && instrumentQCChannelType == InstrumentQCChannelType.CRP)
            {
                ValidateCRPQCLotNo(strLotNo, info, insType);
            }
        }

        void ValidateBloodRoutineQCLotNo(string lotNo, QCLotNoParserResultInfo info, InstrumentType insType)
        {
            // Seven is the shortest length of any blood-routine layout; below it even IsCodeValid
            // stays false.
            if (string.IsNullOrEmpty(lotNo) || lotNo.Length < 7)
            {
                return;
            }

            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Support is decided before the layout is examined. Because IsAllValid requires it, a
            // lot from an unlisted instrument type never parses, even when its format is correct.
            if (bloodRoutineInsTypes.Contains(insType) || bc6800Series.Contains(insType))
            {
                info.IsSupportInstrumentTypes = true;
            }

            string flag = lotNo.Substring(0, 2);
            switch (flag)
            {
                //BC-6D/BC-6D plus三水平质控品和PDF三水平质控品
                case bc_6dQCMaterialPrefix:
                    info.IsCodeValid = true;
                    // BC-6D accepts length 7 or 8. In "MB5678N" the month is "56" and the year
                    // "78"; both pass because only digits are checked, and the level is the last
                    // character, "N".
                    if (!BC_6DQCMaterialStruct.ValidLength.Contains(lotNo.Length))
                    {
                        return;
                    }

                    info.IsLengthValid = true;

                    if (Regex.IsMatch(lotNo.Substring(BC_6DQCMaterialStruct.MonthBeginIndex, BC_6DQCMaterialStruct.MonthLength), "^\\d+$"))
                    {
                        info.IsMonthValid = true;
                    }

                    if (Regex.IsMatch(lotNo.Substring(BC_6DQCMaterialStruct.YearBeginIndex, BC_6DQCMaterialStruct.YearLength), "^\\d+$"))
                    {
                        info.IsYearValid = true;
                    }

                    if (qcLevels.Contains(lotNo.Substring(lotNo.Length - BC_6DQCMaterialStruct.QCLevelLength, BC_6DQCMaterialStruct.QCLevelLength)))
                    {
                        info.IsLevelValid = true;
                    }

                    // This layout has no further fields, so the flag is set outright and
                    // IsAllValid depends only on the others.
                    info.IsOtherInfoValid = true;
                    info.IsParserOK = IsAllValid(info);

                    break;

                //BC-Ret三水平质控品和RET三水平质控品
                case bc_retQCMaterialPrefix:
                    info.IsCodeValid = true;
                    // BC-Ret accepts length 8 or 9, with month and year at the same offsets as
                    // BC-6D and the level in the last two characters.
                    if (!BC_RETQCMaterialStruct.ValidLength.Contains(lotNo.Length))
                    {
                        return;
                    }

                    info.IsLengthValid = true;

                    if (Regex.IsMatch(lotNo.Substring(BC_RETQCMaterialStruct.MonthBeginIndex, BC_RETQCMaterialStruct.MonthLength), "^\\d+$"))
                    {
                        info.IsMonthValid = true;
                    }

                    if (Regex.IsMatch(lotNo.Substring(BC_RETQCMaterialStruct.YearBeginIndex, BC_RETQCMaterialStruct.YearLength), "^\\d+$"))
                    {
                        info.IsYearValid = true;
                    }

                   if (retQCLevels.Contains(lotNo.Substring(lotNo.Length - BC_RETQCMaterialStruct.QCLevelLength, BC_RETQCMaterialStruct.QCLevelLength)))
                    {
                        info.IsLevelValid = true;
                    }

                    info.IsOtherInfoValid = true;
                    info.IsParserOK = IsAllValid(info);

                    break;

                //BR-60
                case br60QCMaterialPrefix:
                    info.IsCodeValid = true;
                    // BR-60 must be exactly 10 characters: prefix at 0-1, an unchecked character
                    // at 2, month at 3-4 (01 to 12), year at 5-6, level at 7, "-" at 8 and one
                    // digit at 9, as in "BCx0734H-2".
                    if (lotNo.Length != BR60QCMaterialStruct.ValidLength)
                    {
                        return;
                    }

                    info.IsLengthValid = true;

                    if (validMonths.Contains(lotNo.Substring(BR60QCMaterialStruct.MonthBeginIndex, BR60QCMaterialStruct.MonthLength)))
                    {
                        info.IsMonthValid = true;
                    }

                    if (Regex.IsMatch(lotNo.Substring(BR60QCMaterialStruct.YearBeginIndex, BR60QCMaterialStruct.YearLength), "^\\d+$"))
                    {
                        info.IsYearValid = true;
                    }

                    if (qcLevels.Contains(lotNo.Substring(BR60QCMaterialStruct.QCLevelBeginIndex, BR60QCMaterialStruct.QCLevelLength)))
                    {
                        info.IsLevelValid = true;
                    }

                    // The trailing digit is checked only when the separator is present; if either
                    // check fails, IsOtherInfoValid stays false.
                    if (lotNo.Substring(BR60QCMaterialStruct.SymbolBeginIndex, BR60QCMaterialStruct.SymbolLength) == "-")
                    {
                        if (Regex.IsMatch(lotNo.Substring(BR60QCMaterialStruct.SerialNoBeginIndex, BR60QCMaterialStruct.SerialNoLength), "^\\d+$")) 
                        {
                            info.IsOtherInfoValid = true;
                        } 
                    }
                    
                    info.IsParserOK = IsAllValid(info);

                    break;

                default:
                    // not supported prefix
                    break;
            }
        }

        void ValidateCRPQCLotNo(string lotNo, QCLotNoParserResultInfo info, InstrumentType insType)
        {
            // CRP must be exactly 10 characters, and any other length returns with every flag
            // false. In "0xyz123451", "0" is the code, "xyz" is not checked, "12" is the year,
            // "345" the batch and "1" the level.
            if (string.IsNullOrEmpty(lotNo) || lotNo.Length != CRPQCMaterialStruct.ValidLength)
            {
                return;
            }

            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.IsLengthValid = true;

            if (crpInsTypes.Contains(insType))
            {
                info.IsSupportInstrumentTypes = true;
            }

            if (crpLevels.Contains(lotNo.Substring(CRPQCMaterialStruct.QCLevelBeginIndex, CRPQCMaterialStruct.QCLevelLength)))
            {
                info.IsLevelValid = true;
            }

            if (crpPrefix.Contains(lotNo.Substring(CRPQCMaterialStruct.CodeBeginIndex, CRPQCMaterialStruct.CodeLength)) && Regex.IsMatch(lotNo.Substring(CRPQCMaterialStruct.ProductionBatchBeginIndex, CRPQCMaterialStruct.ProductionBatchLength), "^\\d+$"))
            {
                info.IsOtherInfoValid = true;
            }

            if (Regex.IsMatch(lotNo.Substring(CRPQCMaterialStruct.ProductionYearBeginIndex, CRPQCMaterialStruct.ProductionYearLength), "^\\d+$"))
            {
                info.IsYearValid = true;
            }

            // The CRP layout has no month, and its code was already matched by ValidateQCLotNo, so
            // both flags are set unconditionally.
            info.IsCodeValid = true;
            info.IsMonthValid = true;

            info.IsParserOK = IsAllValid(info);
        }

        bool IsAllValid(QCLotNoParserResultInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Parsing succeeds only when all seven flags are true; a single false flag fails it.
            return info.IsCodeValid && info.IsLengthValid && info.IsLevelValid && info.IsMonthValid && info.IsYearValid && info.IsOtherInfoValid && info.IsSupportInstrumentTypes;
        }

        QCMaterialLevel GetMaterialLevel(string lotNo)
        {
            //默认质控品水平
            QCMaterialLevel materialLevel = default(QCMaterialLevel);

            // The first two characters pick the layout; the BC-6D code offsets serve all three
            // blood-routine prefixes because they share them.
            if (bloodRoutinePrefix.Contains(lotNo.Substring(BC_6DQCMaterialStruct.CodeBeginIndex, BC_6DQCMaterialStruct.CodeLength)))
            {
                switch (lotNo.Substring(BC_6DQCMaterialStruct.CodeBeginIndex, BC_6DQCMaterialStruct.CodeLength))
                {
                    case bc_6dQCMaterialPrefix:
                        if (lotNo.Substring(lotNo.Length - BC_6DQCMaterialStruct.QCLevelLength, BC_6DQCMaterialStruct.QCLevelLength) == qcLevels[0])
                        {
                            materialLevel = QCMaterialLevel.Low;
                        }
                        else if (lotNo.Substring(lotNo.Length - BC_6DQCMaterialStruct.QCLevelLength, BC_6DQCMaterialStruct.QCLevelLength) == qcLevels[1])
                        {
                            materialLevel = QCMaterialLevel.Normal;
                        }
                        else if (lotNo.Substring(lotNo.Length - BC_6DQCMaterialStruct.QCLevelLength, BC_6DQCMaterialStruct.QCLevelLength) == qcLevels[2])
                        {
                            materialLevel = QCMaterialLevel.High;
                        }
                        break;
                    case bc_retQCMaterialPrefix:
                        if (lotNo.Substring(lotNo.Length - BC_RETQCMaterialStruct.QCLevelLength, BC_RETQCMaterialStruct.QCLevelLength) == retQCLevels[0])
                        {
                            materialLevel = QCMaterialLevel.Low;
                        }
                        else if (lotNo.Substring(lotNo.Length - BC_RETQCMaterialStruct.QCLevelLength, BC_RETQCMaterialStruct.QCLevelLength) == retQCLevels[1])
                        {
                            materialLevel = QCMaterialLevel.Normal;
                        }
                        else if (lotNo.Substring(lotNo.Length - BC_RETQCMaterialStruct.QCLevelLength, BC_RETQCMaterialStruct.QCLevelLength) == retQCLevels[2])
                        {
                            materialLevel = QCMaterialLevel.High;
                        }
                        break;
                    case br60QCMaterialPrefix:
                        if (lotNo.Substring(BR60QCMaterialStruct.QCLevelBeginIndex, BR60QCMaterialStruct.QCLevelLength) == qcLevels[0])
                        {
                            materialLevel = QCMaterialLevel.Low;
                        }
                        else if (lotNo.Substring(BR60QCMaterialStruct.QCLevelBeginIndex, BR60QCMaterialStruct.QCLevelLength) == qcLevels[1])
                        {
                            materialLevel = QCMaterialLevel.Normal;
                        }
                        else if (lotNo.Substring(BR60QCMaterialStruct.QCLevelBeginIndex, BR60QCMaterialStruct.QCLevelLength) == qcLevels[2])
                        {
                            materialLevel = QCMaterialLevel.High;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (crpPrefix.Contains(lotNo.Substring(CRPQCMaterialStruct.CodeBeginIndex, CRPQCMaterialStruct.CodeLength)))
            {
                if (lotNo.Substring(CRPQCMaterialStruct.QCLevelBeginIndex, CRPQCMaterialStruct.QCLevelLength) == crpLevels[0])
                {
                    materialLevel = QCMaterialLevel.Crl1;
                }
                else if (lotNo.Substring(CRPQCMaterialStruct.QCLevelBeginIndex, CRPQCMaterialStruct.QCLevelLength) == crpLevels[1])
                {
                    materialLevel = QCMaterialLevel.Crl2;
                }
            }

            return materialLevel;
        }

        string GetAnalyzeMode(string lotNo, InstrumentType insType)
        {
            string analyzeMode = string.Empty;

            if (bloodRoutinePrefix.Contains(lotNo.Substring(BC_6DQCMaterialStruct.CodeBeginIndex, BC_6DQCMaterialStruct.CodeLength)))
            {
                switch (lotNo.Substring(BC_6DQCMaterialStruct.CodeBeginIndex, BC_6DQCMaterialStruct.CodeLength))
                {
                    case bc_6dQCMaterialPrefix:
                        // The mode depends on both material and instrument group. For "MB", listed
                        // blood-routine types get "CD" and the BC-6800 series gets "CDN"; CRP lots
                        // and other types keep the empty string.
                        if (bloodRoutineInsTypes.Contains(insType))
                        {
                            analyzeMode = "CD";
                        }
                        else if (bc6800Series.Contains(insType))
                        {
                            analyzeMode = "CDN";
                        }
                        break;
                    case bc_retQCMaterialPrefix:
                        if (bloodRoutineInsTypes.Contains(insType))
                        {
                            analyzeMode = "R";
                        }
                        else if (bc6800Series.Contains(insType))
                        {
                            analyzeMode = "CDR";
                        }
                        break;
                    case br60QCMaterialPrefix:
                        if (bloodRoutineInsTypes.Contains(insType))
                        {
                            analyzeMode = "CDR";
                        } 
                        else if (bc6800Series.Contains(insType))
                        {
                            analyzeMode = "CDNR";
                        }
                        break;
                    default:
                        break;
                }
            }

            return analyzeMode;
        }

        string GetLisID(QCMaterialLevel level, string serialNo, InstrumentQCChannelType instrumentQCChannelType)
        {
            string lisID = string.Empty;

            // Looks up existing set summaries for this serial number and channel type; a null
            // reply leaves the ID empty.
            List<QCSetSummary> sets = LJQCBatchesQuerier.Instance.QuerySetSummaries(serialNo, instrumentQCChannelType);
            if (sets != null)
            {
                // Only sets of the parsed level count, and tiny whole blood sets are ignored.
                sets = sets.Where(q => q.QCMaterialInfo.Level == level && q.QCCountInfo.BloodMode != BloodMode.TinyWholeBlood).ToList();
                if (sets.Count > 0)
                {
                    // Among sets sharing the latest ValidDate, the first in the order returned by
                    // the querier supplies the ID.
                    DateTime dt = sets.Select(q => q.QCMaterialInfo.ValidDate).Max();
                    List<QCSetSummary> maxValidDateSets = sets.Where(q => q.QCMaterialInfo.ValidDate == dt).ToList();
                    lisID = maxValidDateSets.Select(q => q.QCUserIdentifier.LisID).ToList()[0];
                }
            }

            return lisID;
        }

        void InitInstrumentTypesList()
        {
            // Except removes the BC-6800 models from the blood-routine group, so the two lists
            // never overlap.
            bloodRoutineInsTypes = InstrumentTypeHelper.GetInstrumentTypes(AnalyzeModeGroup.BloodRoutine).Except(bc6800Series).ToArray();
            crpInsTypes = InstrumentTypeHelper.GetInstrumentTypes(AnalyzeModeGroup.Crp);
        }
    }
}
