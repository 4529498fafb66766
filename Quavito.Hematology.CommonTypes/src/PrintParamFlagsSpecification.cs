/*
 * Holds six switches that decide which result flags are printed beside parameter values: high-low,
 * temperature, correction, edit, over-limit and dubitable. Filter applies them to a ParamFlag
 * value, and CreateDefaultSpecification supplies the starting set used by PrintDetails and
 * PrintParamFlagsConfig. Equality compares all six switches, and ToString renders the enabled ones
 * as short marks.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用于进行参数打印的数据类型
    /// </summary>
    [DataContract(Namespace = Constant.ContractNameSpace)]
    public class PrintParamFlagsSpecification
    {
        /// <summary>
        /// Backing fields. Filter, Equals and ToString read them directly rather than through the
        /// properties.
        /// </summary>
        private bool printingHighlowFlag;
        private bool printingTemperatureFlag;
        private bool printingCorrectFlag;
        private bool printingEditFlag;
        private bool printingOverlimitFlag;
        private bool printingDubitableFlag;

        /// <summary>
        /// 所有参数都不打印
        /// </summary>
        private PrintParamFlagsSpecification()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintParamFlagsSpecification(
            bool srcPrintingHighlowFlag,
            bool srcPrintingTemperatureFlag,
            bool srcPrintingCorrectFlag,
            bool srcPrintingEditFlag,
            bool srcPrintingOverlimitFlag,
            bool srcPrintingDubitableFlag)
        {
            // Each argument sets the flag in the same position, with no defaults or checks.
            this.printingHighlowFlag = srcPrintingHighlowFlag;
            this.printingTemperatureFlag = srcPrintingTemperatureFlag;
            this.printingCorrectFlag = srcPrintingCorrectFlag;
            this.printingEditFlag = srcPrintingEditFlag;
            this.printingOverlimitFlag = srcPrintingOverlimitFlag;
            this.printingDubitableFlag = srcPrintingDubitableFlag;
        }

        /// <summary>
        /// 是否打印高低标志
        /// </summary>
        [DataMember]
        public bool PrintingHighlowFlag
        {
            get { return this.printingHighlowFlag; }
            set { this.printingHighlowFlag = value; }
        }

        /// <summary>
        /// 打印温校标志
        /// </summary>
        [DataMember]
        public bool PrintingTemperatureFlag
        {
            get { return this.printingTemperatureFlag; }
            set { this.printingTemperatureFlag = value; }
        }

        /// <summary>
        /// 打印校正标志
        /// </summary>
        [DataMember]
        public bool PrintingCorrectFlag
        {
            get { return this.printingCorrectFlag; }
            set { this.printingCorrectFlag = value; }
        }

        /// <summary>
        /// 打印手、审标志
        /// </summary>
        [DataMember]
        public bool PrintingEditFlag
        {
            get { return this.printingEditFlag; }
            set { this.printingEditFlag = value; }
        }

        /// <summary>
        /// 打印超限标志
        /// </summary>
        [DataMember]
        public bool PrintingOverlimitFlag
        {
            get { return this.printingOverlimitFlag; }
            set { this.printingOverlimitFlag = value; }
        }

        /// <summary>
        /// 打印可疑标志
        /// </summary>
        [DataMember]
        public bool PrintingDubitableFlag
        {
            get { return this.printingDubitableFlag; }
            set { this.printingDubitableFlag = value; }
        }

        /// <summary>
        /// 创建一个默认配置 
        /// </summary>
        /// <returns></returns>
        public static PrintParamFlagsSpecification CreateDefaultSpecification()
        {
            // Enables the high-low, edit and dubitable switches and disables temperature,
            // correction and over-limit. ToString of this result is HL Ee ?.
            return new PrintParamFlagsSpecification()
            {
                printingHighlowFlag = true,
                printingTemperatureFlag = false,
                printingCorrectFlag = false,
                printingEditFlag = true,
                printingOverlimitFlag = false,
                printingDubitableFlag = true
            };
        }

        #region 重载操作
        /// <summary>
        /// 重载 ==
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(PrintParamFlagsSpecification obj1, PrintParamFlagsSpecification obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载!=
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(PrintParamFlagsSpecification obj1, PrintParamFlagsSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        /// <summary>
        /// 过滤参数标志
        /// </summary>
        /// <param name="originFlags"></param>
        /// <returns></returns>
        public ParamFlag Filter(ParamFlag originFlags)
        {
            // Each disabled switch applies ParamFlag.Filter with its mask, and each enabled switch
            // passes the value on unchanged. The high-low switch is not read here. Example with
            // the default specification: the TempAlarm, Corrected and OverLimit masks are applied,
            // while Modify, Modified, Dubitable and ReagentOverdue are left alone.
            var filterFlag = originFlags;
            filterFlag = printingTemperatureFlag ? filterFlag : filterFlag.Filter(ParamFlag.TempAlarm);
            filterFlag = printingCorrectFlag ? filterFlag : filterFlag.Filter(ParamFlag.Corrected);
            // The edit switch covers Modify and Modified in one mask.
            filterFlag = printingEditFlag ? filterFlag : filterFlag.Filter(ParamFlag.Modify | ParamFlag.Modified);
            filterFlag = printingOverlimitFlag ? filterFlag : filterFlag.Filter(ParamFlag.OverLimit);
            // The dubitable switch also governs ReagentOverdue.
            filterFlag = printingDubitableFlag ? filterFlag : filterFlag.Filter(ParamFlag.Dubitable | ParamFlag.ReagentOverdue);
            return filterFlag;
        }

        #region 继承的函数
        /// <summary>
        /// 是否相等
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PrintParamFlagsSpecification other)
        {
            // A null argument, or an object of another type passed through the object overload,
            // compares unequal.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return (this.printingHighlowFlag == other.printingHighlowFlag) &&
                   (this.printingTemperatureFlag == other.printingTemperatureFlag) &&
                   (this.printingCorrectFlag == other.printingCorrectFlag) &&
                   (this.printingEditFlag == other.printingEditFlag) &&
                   (this.printingOverlimitFlag == other.printingOverlimitFlag) &&
                   (this.printingDubitableFlag == other.printingDubitableFlag) 
                   ;
        }

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PrintParamFlagsSpecification);
        }

        /// <summary>
        /// 获取HashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes only the edit switch. Equal specifications always share it, so this agrees
            // with Equals, but every specification falls into one of just two hash values.
            return printingEditFlag.GetHashCode();
        }

        /// <summary>
        /// 以string类型显示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Marks follow the field order, and disabled ones become empty strings that the query
            // below drops. All-false gives an empty string, and single spaces separate the
            // remaining marks.
            var marks = new string[] 
            {
                printingHighlowFlag ? "HL" : string.Empty,
                printingTemperatureFlag ? "T" : string.Empty,
                printingCorrectFlag ? "&" : string.Empty,
                printingEditFlag ? "Ee" : string.Empty,
                printingOverlimitFlag ? "@" : string.Empty,
                printingDubitableFlag ? "?" : string.Empty
            };

            return string.Join(" ", from p in marks where !string.IsNullOrEmpty(p) select p);
        }
        #endregion
    }
}
