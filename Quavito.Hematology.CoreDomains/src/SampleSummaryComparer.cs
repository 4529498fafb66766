/*
 * Orders SampleSummary objects using a chain of comparison functions supplied by the caller. Each
 * function receives the two samples and one shared CompareParameters value. Compare runs the
 * functions in list order and returns the first non-zero result, so earlier functions act as
 * primary keys and later ones break ties. If every function returns zero, or the list is empty,
 * the samples compare equal. The static Compare* methods fit the ComparisonWithParameter delegate
 * and can be passed to the constructor as keys. Only ComparePatientName reads the parameters; the
 * others ignore them.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 标本比较器
    /// </summary>
    internal class SampleSummaryComparer : IComparer<SampleSummary>
    {
        /// <summary>
        /// 比较函数定义。注意比较结果应该具有反对称性
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="compareParams">比较参数</param>
        /// <returns></returns>
        public delegate int ComparisonWithParameter<in T>(T x, T y,CompareParameters compareParams);

        /// <summary>
        /// The ordered list of keys. It is kept as the reference that was passed in, so changes to
        /// the caller's list or array after construction change the ordering.
        /// </summary>
        private IList<ComparisonWithParameter<SampleSummary>> functions;

        /// <summary>
        /// 比较参数
        /// </summary>
        private CompareParameters compareParameters = new CompareParameters(MRLanguageType.English, PersonNameFormat.Default);

        /// <summary>
        /// 比较器构造
        /// </summary>
        /// <param name="srcCompareParameters">比较参数</param>
        /// <param name="srcFunctions">比较函数列表</param>
        /// <remarks> 低版本netframework不支持构造函数参数默认值，故提供构造函数重载来实现类似功能</remarks>
        public SampleSummaryComparer(CompareParameters srcCompareParameters, params ComparisonWithParameter<SampleSummary>[] srcFunctions)
            : this(srcFunctions, srcCompareParameters)
        {

        }

        /// <summary>
        /// 比较器构造
        /// </summary>
        /// <param name="srcFunctions">比较函数列表</param>
        /// <param name="srcCompareParameters">比较参数</param>
        /// <remarks>保持同构造函数逻辑完整性，提供构造</remarks>
        public SampleSummaryComparer(IList<ComparisonWithParameter<SampleSummary>> srcFunctions, CompareParameters srcCompareParameters)
        {
            // A null list is rejected because Compare enumerates it on every call. An empty list
            // is accepted and makes every pair compare equal.
            if (srcFunctions == null)
            {
                throw new ArgumentNullException("srcFunctions");
            }

            functions = srcFunctions;
            // This replaces the field's initial English/Default value even when the argument is
            // null. ComparePatientName copes with null by falling back to the same English/Default
            // pair.
            compareParameters = srcCompareParameters;
        }


        /// <summary>
        /// 按样本产生时间排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int CompareTime(SampleSummary x, SampleSummary y)
        {
            // The earlier CreateTime sorts first: a sample created at 08:00 against one created at
            // 09:30 gives a negative result.
            return DateTime.Compare(x.CreateTime, y.CreateTime);
        }


        /// <summary>
        /// 按样本产生时间排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="compareParameters"></param>
        /// <returns></returns>
        /// <remarks>作为本类型比较时的与方向相关的比较函数</remarks>
        public static int CompareTime(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {
            // Wraps the two-argument overload in the delegate's shape so that creation time can be
            // placed in the key list. The parameters are ignored.
            return CompareTime(x, y);
        }

        /// <summary>
        /// 按样本号排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int CompareSampleID(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {         
            // String.Compare without a culture argument uses the current culture, and a null ID
            // sorts before any non-null one.
            return String.Compare(x.SampleID, y.SampleID);
        }     

        /// <summary>
        /// 按病人号排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int ComparePatientID(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {           
            // Uses the same current-culture, null-first string ordering as the sample ID key.
            return String.Compare(x.PatientID, y.PatientID);
        }      

        /// <summary>
        /// 按样本序列号排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int CompareSerialNo(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {                 
            // Compares ComparableSerialNo, not SerialNo, with the same current-culture string
            // ordering as the other string keys.
            return String.Compare(x.ComparableSerialNo, y.ComparableSerialNo);
        }
       
        /// <summary>
        /// 按试管位置排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int CompareTubePosition(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {
            //rackIdentify不相等且rackid相等时，按试管架创建时间比较
            if (!x.LastestTestRackIdentifier.Equals(y.LastestTestRackIdentifier) && x.LastestTestRackID.Equals(y.LastestTestRackID))
            {
                // Reached when both samples have the same rack number but different rack
                // identifiers, so the rack's creation time decides the order. A sample without a
                // RackSummary sorts first, and two samples without one tie.
                if (x.RackSummary == null && y.RackSummary != null)
                    return -1;
                if (x.RackSummary != null && y.RackSummary == null)
                    return 1;
                if (x.RackSummary == null && y.RackSummary == null)
                    return 0;
                // Both RackSummary values exist at this point. Their RackCreateTime values are
                // compared through ObjectHelper using DateTime.Compare.
                return ObjectHelper.CompareNullableNullNoprior(x.RackSummary.RackCreateTime, y.RackSummary.RackCreateTime, DateTime.Compare);
            }

            // Otherwise samples are ordered by whether their position is known, then by rack
            // number, then by tube number.
            int? xRackID = x.LastestTestRackID;
            int? yRackID = y.LastestTestRackID;
            int? xTubeID = x.LastestTestTubeID;
            int? yTubeID = y.LastestTestTubeID;

            // A position counts as known only when both the rack number and the tube number have
            // values.
            bool xTubePositionValid = xRackID.HasValue && xTubeID.HasValue;
            bool yTubePositionValid = yRackID.HasValue && yTubeID.HasValue;

            // xTubeValid为false时xValue赋值0，xTubeValid为True时赋值1
            int xValue = xTubePositionValid ? 1 : 0;
            int yValue = yTubePositionValid ? 1 : 0;
            // 无效的排在前面。其余按试管位置
            int result = xValue - yValue;
            // If x has no known position (0) and y has one (1), the result is -1, so samples
            // without a position come first.
            if (result != 0)
            {
                return result;
            }
            else if (!xTubePositionValid && !yTubePositionValid)
            {
                // Two samples without positions tie here, which leaves the decision to the next
                // key in the chain.
                return 0;
            }
            // Both positions have values from here on. For example, rack 3 against rack 5 gives
            // -2, so x sorts first.
            result = xRackID.Value - yRackID.Value;
            if (result != 0)
            {
                return result;
            }

            // Same rack: tube 5 against tube 2 gives 3, so x sorts after y.
            result = xTubeID.Value - yTubeID.Value;
            return result;
        }
        

        /// <summary>
        /// 按姓名排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="compareParameters"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向相关的比较函数
        /// </remarks>
        public static int ComparePatientName(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {
            String xName = x.PatientName;
            String yName = y.PatientName;
            // These defaults apply when no parameters were supplied.
            MRLanguageType language = MRLanguageType.English;
            PersonNameFormat nameFormat = PersonNameFormat.Default;
            if (compareParameters != null)
            {
                language = compareParameters.CurrentLanguage;
                nameFormat = compareParameters.NameFormat;
            }
            //如果为缺省的显示方式
            if (nameFormat == PersonNameFormat.Default)
            {
                // A Default name format is turned into a concrete format, based on the language
                // and the thread's current culture, before any name is formatted.
                nameFormat = CultureHelper.GetDefaultNameFormat(language, System.Globalization.CultureInfo.CurrentCulture);
            }

            // Both names are rebuilt from first and last name in the same format. The values read
            // at the top are replaced, so the ordering follows the displayed full name rather than
            // PatientName alone.
            xName = CultureHelper.FormatPersonName(language, x.PatientName, x.PatientLastName, nameFormat);
            yName = CultureHelper.FormatPersonName(language, y.PatientName, y.PatientLastName, nameFormat);

            // The formatted names are compared with the current culture; a null name sorts first.
            return String.Compare(xName, yName);
        }
        

        /// <summary>
        /// 按仪器排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks>
        /// 作为本类型比较时的与方向无关的比较函数
        /// </remarks>
        public static int CompareInstrumentName(SampleSummary x, SampleSummary y, CompareParameters compareParameters)
        {              
            // Instrument names are compared with the current culture; a null name sorts first.
            return String.Compare(x.InstrumentName, y.InstrumentName);
        }


        /// <summary>
        /// 比较两个对象
        /// </summary>
        /// <param name="x">参与比较的对象</param>
        /// <param name="y">参与比较的对象</param>
        /// <returns>如果&lt; 0,则x小于y，等于0则x与y相等, &gt;0则x大于y</returns>
        public int Compare(SampleSummary x, SampleSummary y)
        {
            // For example, with the list [CompareTubePosition, CompareTime], two samples in the
            // same rack and tube fall back to comparing creation time.
            foreach (ComparisonWithParameter<SampleSummary> i in functions)
            {
                int result = i(x, y, compareParameters);
                if (result != 0)
                {
                    return result;
                }
            }
            // Returns zero when every key ties or when the list is empty.
            return 0;
        }
    }
}
