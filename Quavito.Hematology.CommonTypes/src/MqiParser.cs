/*
 * Reads MQI/MCI files through the CsharpMqiMciParser library and turns their contents into this
 * program's QC types. GetMqiInfo parses a file into an MqiMciContent. GetBloodRoutineMqiContent
 * then picks the machine section that lists a given instrument's model code, GetQCMaterialInfo
 * extracts lot, expiry and level, and GetRefLimis turns the chosen section's parameter rows into
 * reference values and limits converted to the caller's units. The static constructor fills the
 * library's NameTable with mappings from the file's parameter keys to this program's parameter
 * names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsharpMqiMciParser;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class MqiParser
    {
        /// <summary>
        /// C# runs this once, before the first use of any static member, so the name table is
        /// filled before any public method here calls into the parser.
        /// </summary>
        static MqiParser()
        {
            InitNameMap();
        }

        /// <summary>
        /// Returns null when the file is missing or the parser reports a nonzero result; only after
        /// a zero result is ToDisplayName applied and the content returned.
        /// </summary>
        public static MqiMciContent? GetMqiInfo(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }

            var content = new MqiMciContent();
            // The parser fills content through the ref argument, and a return value of 0 is
            // treated as success.
            if (CsharpMqiMciParser.CsharpMqiMciParser.ParseMqiMciFile(file, ref content) == 0)
            {
                CsharpMqiMciParser.CsharpMqiMciParser.ToDisplayName(ref content);
                return content;
            }

            return null;
        }

        /// <summary>
        /// Returns the first machine section, in array order, whose machine list contains the
        /// instrument's code, or null if none does.
        /// </summary>
        public static MachineContent? GetBloodRoutineMqiContent(MqiMciContent mqi, InstrumentType type)
        {
            // An unlisted type gives an empty code. RemoveEmptyEntries never yields empty pieces,
            // so in that case no section matches and the result is null.
            var code = GetInstrumentCode(type);
            for (int i = 0; i < mqi.machines.Length; i++)
            {
                // A machine field may list several models separated by ASCII or full-width commas.
                // Pieces are not trimmed, so a space after a comma stays part of the name.
                // Example: "BC-6000,bc-6100" for BC6100 gives the code "BC-6100", which matches
                // the second piece ignoring case.
                var machines = mqi.machines[i].machine.Split(new[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
                if (machines.FirstOrDefault(m => string.Equals(m, code, StringComparison.CurrentCultureIgnoreCase)) != null)
                {
                    return mqi.machines[i];
                }
            }

            return null;
        }

        public static QCMaterialInfo GetQCMaterialInfo(MqiMciContent mqi)
        {
            QCMaterialInfo info = new QCMaterialInfo();
            DateTime dt = DateTime.MinValue;
            // ValidDate is set only when the use-life text parses; otherwise it keeps whatever a
            // new QCMaterialInfo starts with.
            if (DateTimeHelper.TryParse(mqi.uselife, out dt))
            {
                info.ValidDate = dt;
            }
            info.LotNo = mqi.lot;
            // Level letters are case-sensitive: "L" and "H" map to Low and High, while "M", any
            // other text and null all map to Middle.
            switch (mqi.level)
            {
                case "L":
                    info.Level = QCMaterialLevel.Low;
                    break;

                case "M":
                    info.Level = QCMaterialLevel.Middle;
                    break;

                case "H":
                    info.Level = QCMaterialLevel.High;
                    break;

                default:
                    info.Level = QCMaterialLevel.Middle;
                    break;
            }
            return info;
        }

        public static List<QCParamRefLimit> GetRefLimis(MachineContent content, Dictionary<string, string> curParamUnitDic)
        {
            List<QCParamRefLimit> refLimits = new List<QCParamRefLimit>();
            // Rows with a null or empty parameter name are skipped; every other row yields one
            // entry, in file order.
            foreach (var param in content.paramitems)
            {
                if (!string.IsNullOrEmpty(param.paramname))
                {
                    var qcItem = new QCParamRefLimit();
                    qcItem.ParamName = param.paramname;
                    // RefValue and Limit are null when their text does not parse as a number.
                    qcItem.RefValue = GetMqiParamValue(curParamUnitDic, param.paramname, param.unit, param.refvalue);
                    qcItem.Limit = GetMqiParamValue(curParamUnitDic, param.paramname, param.unit, param.reflimit);
                    // The unit comes from the caller's dictionary for this parameter, or is empty
                    // text when the dictionary is null or lacks the name.
                    qcItem.Unit = curParamUnitDic != null && curParamUnitDic.ContainsKey(qcItem.ParamName) ? curParamUnitDic[qcItem.ParamName] : string.Empty;
                    refLimits.Add(qcItem);
                }
            }

            return refLimits;
        }

        private static double? GetMqiParamValue(Dictionary<string, string> curParamUnitDic, string paramName, string paramUnit, string paramValue)
        {
            double value;
            // Parses with the invariant culture and allows a sign, decimal point, exponent,
            // thousands separators and surrounding spaces. For example, " 1,234.5 " gives 1234.5
            // and "1.2e3" gives 1200, while null or other text returns null.
            if (!Double.TryParse(paramValue,
                NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent |
                NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite
                , CultureInfo.InvariantCulture, out value))
            {
                return null;
            }

            // The parsed number, the unit the file gave, the parameter name and the caller's unit
            // map all go to UnitConvertor.UnitConvert, whose result is returned.
            return UnitConvertor.UnitConvert(curParamUnitDic, paramName, paramUnit, value);
        }

        private static void InitNameMap()
        {
            // Keys are lowercase names with underscores, and each value is this program's
            // parameter name for that key, for example neu_num to NeuCount and rdw_cv to RdwCV.
            var nameMap = CsharpMqiMciParser.CsharpMqiMciParser.NameTable;
            nameMap["wbc"] = "Wbc";
            nameMap["neu_num"] = "NeuCount";
            nameMap["lym_num"] = "LymCount";
            nameMap["mon_num"] = "MonCount";
            nameMap["eos_num"] = "EosCount";
            nameMap["bas_num"] = "BasCount";
            nameMap["neu_per"] = "NeuPercent";
            nameMap["lym_per"] = "LymPercent";
            nameMap["mon_per"] = "MonPercent";
            nameMap["eos_per"] = "EosPercent";
            nameMap["bas_per"] = "BasPercent";

            nameMap["rbc"] = "Rbc";
            nameMap["hgb"] = "Hgb";
            nameMap["hct"] = "Hct";
            nameMap["mcv"] = "Mcv";
            nameMap["mch"] = "Mch";
            nameMap["mchc"] = "Mchc";
            nameMap["rdw_cv"] = "RdwCV";
            nameMap["rdw_sd"] = "RdwSD";

            nameMap["plt"] = "Plt";
            nameMap["mpv"] = "Mpv";
            nameMap["pdw"] = "Pdw";
            nameMap["pct"] = "Pct";
            nameMap["p_lcc"] = "Plcc";
            nameMap["p_lcr"] = "Plcr";

            nameMap["ret_num"] = "RetCount";
            nameMap["ret_per"] = "RetPercent";
            nameMap["irf"] = "Irf";
            nameMap["lfr"] = "Lfr";
            nameMap["mfr"] = "Mfr";
            nameMap["hfr"] = "Hfr";

            nameMap["nrbc_num"] = "NrbcCount";
            nameMap["nrbc_per"] = "NrbcPercent";

            nameMap["hfc_num"] = "HfcCount";
            nameMap["hfc_per"] = "HfcPercent";

            nameMap["rbc_o"] = "RbcO";
            nameMap["plt_o"] = "PltO";
            nameMap["plt_i"] = "PltI";

            nameMap["wbc_r"] = "WbcR";
            nameMap["wbc_d"] = "WbcD";
            nameMap["wbc_b"] = "WbcB";
            nameMap["wbc_n"] = "WbcN";

            nameMap["ipf"] = "Ipf";
            nameMap["img_num"] = "ImgCount";
            nameMap["img_per"] = "ImgPercent";
            nameMap["rhe"] = "Rhe";

            nameMap["crp"] = "Crp";
            nameMap["hscrp"] = "HSCrp";
            nameMap["concrp"] = "ConCrp";
            nameMap["tnc_b"] = "TncB";

            nameMap["saa"] = "SAA";
        }

        /// <summary>
        /// Maps an instrument type to the model text searched for in machine lists. InternalBC6800,
        /// InternationalBC6800 and BC6900 all share "BC-6800", and any type not listed returns an
        /// empty string.
        /// </summary>
        public static string GetInstrumentCode(InstrumentType type)
        {
            switch (type)
            {
                case InstrumentType.InternalBC6800:
                case InstrumentType.InternationalBC6800:
                case InstrumentType.BC6900:
                    return "BC-6800";
                case InstrumentType.BC60R_VET:
                    return "BC-60R Vet";
                case InstrumentType.BC5000_VET:
                    return "BC-5000 Vet";
                case InstrumentType.BC75R_VET:
                    return "BC-75R Vet";
                case InstrumentType.BC6000:
                    return "BC-6000";
                case InstrumentType.BC6000Plus:
                    return "BC-60RPlus";
                case InstrumentType.BC6100:
                    return "BC-6100";
                case InstrumentType.BC6100Plus:
                    return "BC-6100Plus";
                case InstrumentType.BC6200:
                    return "BC-6200";
                case InstrumentType.BC6800Plus:
                    return "BC-6800Plus";
                case InstrumentType.CRP:
                    return "CRP-M100";
                case InstrumentType.BC7500B:
                    return "BC-7500[B]";
                case InstrumentType.BC7500N:
                    return "BC-7500[N]";
                case InstrumentType.BC7500R:
                    return "BC-7500[R]";
                case InstrumentType.BC7500NR:
                    return "BC-7500[NR]";
                case InstrumentType.BC7500CRP:
                    return "BC-7500[B] CRP";
                case InstrumentType.BC7500NCRP:
                    return "BC-7500[N] CRP";
                case InstrumentType.BC7500RCRP:
                    return "BC-7500[R] CRP";
                case InstrumentType.BC7500NRCRP:
                    return "BC-7500[NR] CRP";
                case InstrumentType.BC7300BCRP:
                    return "BC-7300[B] CRP";
                case InstrumentType.BC7300NCRP:
                    return "BC-7300[N] CRP";
                case InstrumentType.BC7300RCRP:
                    return "BC-7300[R] CRP";
                case InstrumentType.BC7300NRCRP:
                    return "BC-7300[NR] CRP";
                case InstrumentType.BC7300NCS:
                    return "BC-7300[N] CS";
                case InstrumentType.BC7300NRCS:
                    return "BC-7300[NR] CS";
                case InstrumentType.BC7500BCS:
                    return "BC-7500[B] CS";
                case InstrumentType.BC7500NCS:
                    return "BC-7500[N] CS";
                case InstrumentType.BC7500RCS:
                    return "BC-7500[R] CS";
                case InstrumentType.BC7500NRCS:
                    return "BC-7500[NR] CS";
                case InstrumentType.BC7600NCS:
                    return "BC-7600[N] CS";
                case InstrumentType.BC7600NRCS:
                    return "BC-7600[NR] CS";
                default:
                    return string.Empty;
            }
        }
    }
}
